// Stand-in for the netDxf library (no registry here serves it): the entities that 3DEDXF builds.
using System.Collections.Generic;

namespace netDxf.Entities
{
    /// <summary>
    /// What DxfDocument.AddEntity takes: each entity writes the groups that follow the common ones
    /// (type, handle, AcDbEntity, layer).
    /// </summary>
    public abstract class Entity
    {
        internal abstract string DxfName { get; }

        internal abstract void WriteGroups(DxfWriter writer);
    }

    /// <summary>
    /// A 2D polyline through its vertexes, in order; it is open, so a closed shape repeats its first vertex.
    /// </summary>
    public class LwPolyline : Entity
    {
        public List<LwPolylineVertex> Vertexes { get; } = new List<LwPolylineVertex>();

        internal override string DxfName => "LWPOLYLINE";

        internal override void WriteGroups(DxfWriter writer)
        {
            writer.Write(100, "AcDbPolyline");
            writer.Write(90, Vertexes.Count);
            writer.Write(70, 0);
            foreach (LwPolylineVertex vertex in Vertexes)
            {
                writer.Write(10, vertex.Position.X);
                writer.Write(20, vertex.Position.Y);
            }
        }
    }

    public class LwPolylineVertex
    {
        internal readonly Vector2 Position;

        public LwPolylineVertex(Vector2 position)
        {
            Position = position;
        }
    }

    /// <summary>
    /// A face through four corners in space.
    /// </summary>
    public class Face3d : Entity
    {
        public Vector3 FirstVertex { get; set; }
        public Vector3 SecondVertex { get; set; }
        public Vector3 ThirdVertex { get; set; }
        public Vector3 FourthVertex { get; set; }

        internal override string DxfName => "3DFACE";

        internal override void WriteGroups(DxfWriter writer)
        {
            writer.Write(100, "AcDbFace");
            Vector3[] corners = { FirstVertex, SecondVertex, ThirdVertex, FourthVertex };
            for (int i = 0; i < corners.Length; i++)
            {
                writer.Write(10 + i, corners[i].X);
                writer.Write(20 + i, corners[i].Y);
                writer.Write(30 + i, corners[i].Z);
            }
        }
    }

    public enum MTextAttachmentPoint
    {
        MiddleCenter
    }

    /// <summary>
    /// Multiline text. 3DEDXF never adds one to a document, so it is not drawn and keeps only what
    /// its callers read and set.
    /// </summary>
    public class MText
    {
        public MText(string text, Vector2 position, double height, double rectangleWidth, Tables.TextStyle style)
        {
            RectangleWidth = rectangleWidth;
            Style = style;
        }

        public double RectangleWidth { get; set; }
        public Tables.TextStyle Style { get; set; }
        public MTextAttachmentPoint AttachmentPoint { get; set; }
    }
}

namespace netDxf.Tables
{
    /// <summary>
    /// The text style that MText carries; nothing in 3DEDXF reads any of its settings.
    /// </summary>
    public class TextStyle
    {
    }
}
