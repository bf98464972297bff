// Stand-in for the netDxf library (no registry here serves it): a drawing that saves as ASCII DXF.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using netDxf.Entities;

namespace netDxf
{
    /// <summary>
    /// The entities added to one drawing, saved in the order they were added, all on layer 0.
    /// </summary>
    public class DxfDocument
    {
        private readonly List<Entity> entities = new List<Entity>();

        public void AddEntity(Entity entity)
        {
            entities.Add(entity);
        }

        /// <summary>
        /// Writes an AutoCAD 2000 (AC1015) file: a header with the version and the next free
        /// handle, then the entities section.
        /// </summary>
        public void Save(string file)
        {
            using (StreamWriter stream = new StreamWriter(file))
            {
                DxfWriter writer = new DxfWriter(stream);
                writer.Write(0, "SECTION");
                writer.Write(2, "HEADER");
                writer.Write(9, "$ACADVER");
                writer.Write(1, "AC1015");
                writer.Write(9, "$HANDSEED");
                writer.Write(5, (entities.Count + 1).ToString("X"));
                writer.Write(0, "ENDSEC");
                writer.Write(0, "SECTION");
                writer.Write(2, "ENTITIES");
                for (int i = 0; i < entities.Count; i++)
                {
                    writer.Write(0, entities[i].DxfName);
                    writer.Write(5, (i + 1).ToString("X"));
                    writer.Write(100, "AcDbEntity");
                    writer.Write(8, "0");
                    entities[i].WriteGroups(writer);
                }
                writer.Write(0, "ENDSEC");
                writer.Write(0, "EOF");
            }
        }
    }

    /// <summary>
    /// Writes DXF group code and value pairs, each on its own line, numbers in invariant culture.
    /// </summary>
    internal class DxfWriter
    {
        private readonly TextWriter stream;

        public DxfWriter(TextWriter stream)
        {
            this.stream = stream;
        }

        public void Write(int code, string value)
        {
            stream.WriteLine(code.ToString(CultureInfo.InvariantCulture));
            stream.WriteLine(value);
        }

        public void Write(int code, double value)
        {
            Write(code, value.ToString("R", CultureInfo.InvariantCulture));
        }
    }
}
