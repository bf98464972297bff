/*
 * Reads a JSON file from the working directory into shared data and turns it into DXF entities:
 * eight-corner records become six 3D faces each, and grouped eight-point 2D records become closed
 * polylines placed side by side. Model3D loads the data field, so it must run before Porticos or
 * Pespectiva, which read it and would throw on null otherwise. Porticos keeps its running
 * horizontal offset and extent trackers in fields, so a second call on the same instance continues
 * from where the first ended. CreateListLine and CreateFace build the entities, and ShowText needs
 * textCopy set beforehand.
 */
using netDxf.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using netDxf;
using System.IO;
using netDxf.Entities;
using Newtonsoft.Json;

namespace _3DEDXF
{
    class CreateModel3D
    {
       
        /// <summary>
        /// Assigned in Model3D; Pespectiva and Porticos read it and need it non-null.
        /// </summary>
        public DatosPorticos2D data;
        List<Vector2> p = new List<Vector2>();
        /// <summary>
        /// Extent trackers for the frame being laid out. The minimums start very high and the
        /// maximums very low, so the first point always replaces them, and Porticos resets them to
        /// these values after each frame.
        /// </summary>
        double minX = 5e+10;
        double maxX = -5e+10;
        double minY = 5e+10;
        double maxY = -5e+10;
        /// <summary>
        /// Running horizontal offset added to every point Porticos draws; it grows by each
        /// non-empty frame's width plus separacion and is not reset inside the class.
        /// </summary>
        public double despieceX = 0;
        public double despieceY = 0;
        public double despiece = 0;
        StreamReader r;
        string json;
        /// <summary>
        /// Gap left between consecutive frames in the Porticos layout, in drawing units.
        /// </summary>
        double separacion = 200;
        /// <summary>
        /// Template for ShowText's rectangle width and text style; it must be assigned before
        /// ShowText is called.
        /// </summary>
        public MText textCopy;
     

        /// <summary>
        /// Reads Data_element.dt relative to the current working directory, replaces data, and adds
        /// six Face3d entities to doc for each eight-corner record. A missing file throws from the
        /// StreamReader, and an empty list adds nothing.
        /// </summary>
        public void Model3D(DxfDocument doc)
        {
            using (r = new StreamReader("Data_element.dt"))
                json = r.ReadToEnd();

            // Each call replaces any previously loaded data.
            data = JsonConvert.DeserializeObject<DatosPorticos2D>(json);

            for (int i = 0; i < data.points3D.Count; i++)
            {

             Vector3 p0 =  data.points3D[i].p0;
             Vector3 p1 =  data.points3D[i].p1;
             Vector3 p2 =  data.points3D[i].p2;
             Vector3 p3 =  data.points3D[i].p3;
             Vector3 p4 =  data.points3D[i].p4;
             Vector3 p5 =  data.points3D[i].p5;
             Vector3 p6 =  data.points3D[i].p6;
             Vector3 p7 =  data.points3D[i].p7;

                // p0-p3 form one quad and p4-p7 the opposite one, with p4..p7 paired with p0..p3
                // in order. The four side faces join the matching edges, and the last face lists
                // p7, p6, p5, p4 in reverse, so its vertex order runs opposite to the first face.
                doc.AddEntity(CreateFace(p0, p1, p2, p3));
                doc.AddEntity(CreateFace(p7, p4, p0, p3));
                doc.AddEntity(CreateFace(p4, p5, p1, p0));
                doc.AddEntity(CreateFace(p6, p7, p3, p2));
                doc.AddEntity(CreateFace(p5, p6, p2, p1));
                doc.AddEntity(CreateFace(p7, p6, p5, p4));
            }
        }

        /// <summary>
        /// For every flat eight-point record, draws two closed outlines from its first and last
        /// four points at their stored coordinates, with no offset applied; data must already be
        /// loaded.
        /// </summary>
        public void Pespectiva(DxfDocument doc2)
        {
            for (int i = 0; i < data.vectorViwe.Count; i++)
            {
                List<Vector2> thisFaceVectors = new List<Vector2>();
                thisFaceVectors.Add(data.vectorViwe[i].p0);
                thisFaceVectors.Add(data.vectorViwe[i].p1);
                thisFaceVectors.Add(data.vectorViwe[i].p2);
                thisFaceVectors.Add(data.vectorViwe[i].p3);
                thisFaceVectors.Add(data.vectorViwe[i].p0);
                // Repeating p0 as the fifth vertex closes the outline visually without setting the
                // polyline's closed flag.
                doc2.AddEntity(CreateListLine(thisFaceVectors, 0));
                thisFaceVectors.Clear();
                List<Vector2> thisFaceVectors2 = new List<Vector2>();
                thisFaceVectors2.Add(data.vectorViwe[i].p4);
                thisFaceVectors2.Add(data.vectorViwe[i].p5);
                thisFaceVectors2.Add(data.vectorViwe[i].p6);
                thisFaceVectors2.Add(data.vectorViwe[i].p7);
                thisFaceVectors2.Add(data.vectorViwe[i].p4);
                doc2.AddEntity(CreateListLine(thisFaceVectors2, 0));
                despiece += 100;
                thisFaceVectors.Clear();
            }      
        }

      
        /// <summary>
        /// Lays out each frame at the current offset, then advances by its width plus separacion.
        /// Each frame is shifted so that its own minimum X lands on the offset. Example: two frames
        /// spanning X 0..500 and 100..400 put the second one's original coordinates at 700..1000.
        /// </summary>
        public void Porticos(DxfDocument doc2)
        {
            for (int i = 0; i < data.gripsX.Count; i++)
            {
                // Lowest X over every point of the frame, or 0 when it has no records. Subtracting
                // it from the offset puts the frame's leftmost point exactly at the offset.
                // Example: with offset 0 and a frame spanning X 100..400, despieceX becomes -100,
                // so the frame is drawn at 0..300.
                double frameMinX = data.gripsX[i].gripGrupo.SelectMany(g => new[] { g.p0.X, g.p1.X, g.p2.X, g.p3.X, g.p4.X, g.p5.X, g.p6.X, g.p7.X }).DefaultIfEmpty(0).Min();
                despieceX -= frameMinX;
                for (int j = 0; j < data.gripsX[i].gripGrupo.Count; j++)
                {
                
                    // These accumulate the frame's X extent across all of its records; after the
                    // inner loop, maxX - minX is the frame width.
                    minX = Math.Min(data.gripsX[i].gripGrupo[j].p0.X, Math.Min(data.gripsX[i].gripGrupo[j].p1.X,  Math.Min(data.gripsX[i].gripGrupo[j].p2.X, Math.Min(data.gripsX[i].gripGrupo[j].p3.X, Math.Min(data.gripsX[i].gripGrupo[j].p4.X,  Math.Min(data.gripsX[i].gripGrupo[j].p5.X,  Math.Min(data.gripsX[i].gripGrupo[j].p6.X, Math.Min(data.gripsX[i].gripGrupo[j].p7.X, minX))))))));                   
                    maxX = Math.Max(data.gripsX[i].gripGrupo[j].p0.X, Math.Max(data.gripsX[i].gripGrupo[j].p1.X,  Math.Max(data.gripsX[i].gripGrupo[j].p2.X, Math.Max(data.gripsX[i].gripGrupo[j].p3.X, Math.Max(data.gripsX[i].gripGrupo[j].p4.X,  Math.Max(data.gripsX[i].gripGrupo[j].p5.X,  Math.Max(data.gripsX[i].gripGrupo[j].p6.X, Math.Max(data.gripsX[i].gripGrupo[j].p7.X, maxX))))))));                   
                    // Each record yields four closed outlines: p0-p3, p4-p7, and the two
                    // connecting quads p0,p1,p5,p4 and p3,p2,p6,p7. Only X is shifted; Y stays as
                    // stored.
                    List<Vector2> thisFaceVectors = new List<Vector2>();
                    thisFaceVectors.Add(data.gripsX[i].gripGrupo[j].p0 + new Vector2(despieceX,0));
                    thisFaceVectors.Add(data.gripsX[i].gripGrupo[j].p1 + new Vector2(despieceX, 0));
                    thisFaceVectors.Add(data.gripsX[i].gripGrupo[j].p2 + new Vector2(despieceX, 0));
                    thisFaceVectors.Add(data.gripsX[i].gripGrupo[j].p3 + new Vector2(despieceX, 0));
                    thisFaceVectors.Add(data.gripsX[i].gripGrupo[j].p0 + new Vector2(despieceX, 0));
                    doc2.AddEntity(CreateListLine(thisFaceVectors, 0));
                    thisFaceVectors.Clear();
                    
                    List<Vector2> thisFaceVectors2 = new List<Vector2>();
                    thisFaceVectors2.Add(data.gripsX[i].gripGrupo[j].p4 + new Vector2(despieceX, 0));
                    thisFaceVectors2.Add(data.gripsX[i].gripGrupo[j].p5 + new Vector2(despieceX, 0));
                    thisFaceVectors2.Add(data.gripsX[i].gripGrupo[j].p6 + new Vector2(despieceX, 0));
                    thisFaceVectors2.Add(data.gripsX[i].gripGrupo[j].p7 + new Vector2(despieceX, 0));
                    thisFaceVectors2.Add(data.gripsX[i].gripGrupo[j].p4 + new Vector2(despieceX, 0));
                    doc2.AddEntity(CreateListLine(thisFaceVectors2, 0));
                    thisFaceVectors2.Clear();
                    
                    List<Vector2> thisFaceVectors3 = new List<Vector2>();
                    thisFaceVectors3.Add(data.gripsX[i].gripGrupo[j].p0 + new Vector2(despieceX, 0));
                    thisFaceVectors3.Add(data.gripsX[i].gripGrupo[j].p1 + new Vector2(despieceX, 0));
                    thisFaceVectors3.Add(data.gripsX[i].gripGrupo[j].p5 + new Vector2(despieceX, 0));
                    thisFaceVectors3.Add(data.gripsX[i].gripGrupo[j].p4 + new Vector2(despieceX, 0));
                    thisFaceVectors3.Add(data.gripsX[i].gripGrupo[j].p0 + new Vector2(despieceX, 0));
                    doc2.AddEntity(CreateListLine(thisFaceVectors3, 0));
                    thisFaceVectors3.Clear();
                    
                    List<Vector2> thisFaceVectors4 = new List<Vector2>();
                    thisFaceVectors4.Add(data.gripsX[i].gripGrupo[j].p3 + new Vector2(despieceX, 0));
                    thisFaceVectors4.Add(data.gripsX[i].gripGrupo[j].p2 + new Vector2(despieceX, 0));
                    thisFaceVectors4.Add(data.gripsX[i].gripGrupo[j].p6 + new Vector2(despieceX, 0));
                    thisFaceVectors4.Add(data.gripsX[i].gripGrupo[j].p7 + new Vector2(despieceX, 0));
                    thisFaceVectors4.Add(data.gripsX[i].gripGrupo[j].p3 + new Vector2(despieceX, 0));
                    doc2.AddEntity(CreateListLine(thisFaceVectors4, 0));
                    thisFaceVectors4.Clear();

                }
                // Undo the shift, then advance past the frame. Continuing the example: -100 + 100
                // + (400 - 100) + 200 gives 500 for the next frame. An empty frame skips the
                // advance, because its untouched trackers would give a large negative width.
                despieceX += frameMinX;
                if (0 < data.gripsX[i].gripGrupo.Count) despieceX += (maxX - minX) + separacion;
                // Reset so the next frame's extent is measured on its own.
                minX = 5e+10;
                maxX = -5e+10;
            }

            // The second group list continues on the same row from the offset reached above. It
            // uses the same shift and advance steps with its own trackers, which also measure
            // extents on X.
            for (int i = 0; i < data.gripsY.Count; i++)
            {
                double frameMinY = data.gripsY[i].gripGrupo.SelectMany(g => new[] { g.p0.X, g.p1.X, g.p2.X, g.p3.X, g.p4.X, g.p5.X, g.p6.X, g.p7.X }).DefaultIfEmpty(0).Min();
                despieceX -= frameMinY;
                for (int j = 0; j < data.gripsY[i].gripGrupo.Count; j++)
                {

                    minY = Math.Min(data.gripsY[i].gripGrupo[j].p0.X, Math.Min(data.gripsY[i].gripGrupo[j].p1.X, Math.Min(data.gripsY[i].gripGrupo[j].p2.X, Math.Min(data.gripsY[i].gripGrupo[j].p3.X, Math.Min(data.gripsY[i].gripGrupo[j].p4.X, Math.Min(data.gripsY[i].gripGrupo[j].p5.X, Math.Min(data.gripsY[i].gripGrupo[j].p6.X, Math.Min(data.gripsY[i].gripGrupo[j].p7.X, minY))))))));
                    maxY = Math.Max(data.gripsY[i].gripGrupo[j].p0.X, Math.Max(data.gripsY[i].gripGrupo[j].p1.X, Math.Max(data.gripsY[i].gripGrupo[j].p2.X, Math.Max(data.gripsY[i].gripGrupo[j].p3.X, Math.Max(data.gripsY[i].gripGrupo[j].p4.X, Math.Max(data.gripsY[i].gripGrupo[j].p5.X, Math.Max(data.gripsY[i].gripGrupo[j].p6.X, Math.Max(data.gripsY[i].gripGrupo[j].p7.X, maxY))))))));
                    List<Vector2> thisFaceVectors = new List<Vector2>();
                    thisFaceVectors.Add(data.gripsY[i].gripGrupo[j].p0 + new Vector2(despieceX, 0));
                    thisFaceVectors.Add(data.gripsY[i].gripGrupo[j].p1 + new Vector2(despieceX, 0));
                    thisFaceVectors.Add(data.gripsY[i].gripGrupo[j].p2 + new Vector2(despieceX, 0));
                    thisFaceVectors.Add(data.gripsY[i].gripGrupo[j].p3 + new Vector2(despieceX, 0));
                    thisFaceVectors.Add(data.gripsY[i].gripGrupo[j].p0 + new Vector2(despieceX, 0));
                    doc2.AddEntity(CreateListLine(thisFaceVectors, 0));
                    thisFaceVectors.Clear();

                    List<Vector2> thisFaceVectors2 = new List<Vector2>();
                    thisFaceVectors2.Add(data.gripsY[i].gripGrupo[j].p4 + new Vector2(despieceX, 0));
                    thisFaceVectors2.Add(data.gripsY[i].gripGrupo[j].p5 + new Vector2(despieceX, 0));
                    thisFaceVectors2.Add(data.gripsY[i].gripGrupo[j].p6 + new Vector2(despieceX, 0));
                    thisFaceVectors2.Add(data.gripsY[i].gripGrupo[j].p7 + new Vector2(despieceX, 0));
                    thisFaceVectors2.Add(data.gripsY[i].gripGrupo[j].p4 + new Vector2(despieceX, 0));
                    doc2.AddEntity(CreateListLine(thisFaceVectors2, 0));
                    thisFaceVectors2.Clear();

                    List<Vector2> thisFaceVectors3 = new List<Vector2>();
                    thisFaceVectors3.Add(data.gripsY[i].gripGrupo[j].p0 + new Vector2(despieceX, 0));
                    thisFaceVectors3.Add(data.gripsY[i].gripGrupo[j].p1 + new Vector2(despieceX, 0));
                    thisFaceVectors3.Add(data.gripsY[i].gripGrupo[j].p5 + new Vector2(despieceX, 0));
                    thisFaceVectors3.Add(data.gripsY[i].gripGrupo[j].p4 + new Vector2(despieceX, 0));
                    thisFaceVectors3.Add(data.gripsY[i].gripGrupo[j].p0 + new Vector2(despieceX, 0));
                    doc2.AddEntity(CreateListLine(thisFaceVectors3, 0));
                    thisFaceVectors3.Clear();

                    List<Vector2> thisFaceVectors4 = new List<Vector2>();
                    thisFaceVectors4.Add(data.gripsY[i].gripGrupo[j].p3 + new Vector2(despieceX, 0));
                    thisFaceVectors4.Add(data.gripsY[i].gripGrupo[j].p2 + new Vector2(despieceX, 0));
                    thisFaceVectors4.Add(data.gripsY[i].gripGrupo[j].p6 + new Vector2(despieceX, 0));
                    thisFaceVectors4.Add(data.gripsY[i].gripGrupo[j].p7 + new Vector2(despieceX, 0));
                    thisFaceVectors4.Add(data.gripsY[i].gripGrupo[j].p3 + new Vector2(despieceX, 0));
                    doc2.AddEntity(CreateListLine(thisFaceVectors4, 0));
                    thisFaceVectors4.Clear();
                  
                }
                despieceX += frameMinY;
                if (0 < data.gripsY[i].gripGrupo.Count) despieceX += (maxY - minY) + separacion;
                minY = 5e+10;
                maxY = -5e+10;
            }
        }

      
       
        /// <summary>
        /// Builds a lightweight polyline with one vertex per point, in list order. A closed shape
        /// relies on the caller repeating the first point at the end.
        /// </summary>
        public LwPolyline CreateListLine(List<Vector2> pos, double grosor)
        {
            LwPolyline obj = new LwPolyline();

            List<LwPolylineVertex> vertAList = new List<LwPolylineVertex>();

            foreach (Vector2 p in pos)
            {
                vertAList.Add(new LwPolylineVertex(p));
            }

            obj.Vertexes.AddRange(vertAList);
            return obj;
        }
                       

        /// <summary>
        /// Returns a 3D face whose four corners follow the argument order, so the order in which
        /// callers pass the points sets the face's vertex order in the DXF.
        /// </summary>
        public Face3d CreateFace(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4)
        {
            Face3d obj = new Face3d();
            obj.FirstVertex = p1;
            obj.SecondVertex = p2;
            obj.ThirdVertex = p3;
            obj.FourthVertex = p4;
            return obj;
        }


        /// <summary>
        /// Creates multiline text centered on pos, taking its width and style from textCopy; it
        /// throws if textCopy was never assigned.
        /// </summary>
        public MText ShowText(Vector2 pos, string text, double Height)
        {
            MText obj = new MText(text, pos, Height, textCopy.RectangleWidth, textCopy.Style);
            obj.AttachmentPoint = MTextAttachmentPoint.MiddleCenter;
            return obj;
        }
    }
}
