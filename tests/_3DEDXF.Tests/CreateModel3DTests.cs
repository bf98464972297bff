/*
 * Checks that CreateModel3D turns a serialized DatosPorticos2D in Data_element.dt into DXF
 * entities. Each test writes the JSON file into its own temporary working directory, runs Model3D
 * (and, for the frames test, Porticos on the same instance afterwards), saves the drawing, and
 * parses the saved DXF text back into entity types and point coordinates. The constructor creates
 * and enters the directory, and Dispose leaves and deletes it, so no test sees another's files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using netDxf;
using Newtonsoft.Json;
using Xunit;

namespace _3DEDXF.Tests
{
    /// <summary>
    /// Each test runs in its own empty working directory, where Model3D looks for Data_element.dt.
    /// </summary>
    public class CreateModel3DTests : IDisposable
    {
        private readonly string startDirectory = Directory.GetCurrentDirectory();
        /// <summary>
        /// A random name under the temp path gives each test instance its own directory.
        /// </summary>
        private readonly string workDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public CreateModel3DTests()
        {
            Directory.CreateDirectory(workDirectory);
            Directory.SetCurrentDirectory(workDirectory);
        }

        public void Dispose()
        {
            // Returns to the original directory first, so the work directory is no longer current
            // when it and its files are deleted.
            Directory.SetCurrentDirectory(startDirectory);
            Directory.Delete(workDirectory, true);
        }

        [Fact]
        public void Model3DSavesSixFacesThroughTheCornersOfEachElement()
        {
            // Corner i is (i, 10i, 100i), so every coordinate shows which corner it came from; for
            // example, c[3] is (3, 30, 300).
            Vector3[] c = Enumerable.Range(0, 8).Select(i => new Vector3(i, 10 * i, 100 * i)).ToArray();
            DatosPorticos2D data = new DatosPorticos2D();
            data.points3D.Add(new Points3D { p0 = c[0], p1 = c[1], p2 = c[2], p3 = c[3], p4 = c[4], p5 = c[5], p6 = c[6], p7 = c[7] });
            File.WriteAllText("Data_element.dt", JsonConvert.SerializeObject(data));

            DxfDocument doc = new DxfDocument();
            new CreateModel3D().Model3D(doc);

            // The corner indexes of each face in the order Model3D is expected to emit them, four
            // per face, flattened below in entity order.
            int[][] faces = { new[] { 0, 1, 2, 3 }, new[] { 7, 4, 0, 3 }, new[] { 4, 5, 1, 0 },
                              new[] { 6, 7, 3, 2 }, new[] { 5, 6, 2, 1 }, new[] { 7, 6, 5, 4 } };
            List<double[]> expected = faces.SelectMany(f => f.Select(i => new double[] { c[i].X, c[i].Y, c[i].Z })).ToList();
            AssertSaved(doc, "3DFACE", 6, expected);
        }

        [Fact]
        public void PorticosSavesFourOutlinesAnElementWithFramesSideBySide()
        {
            DatosPorticos2D data = new DatosPorticos2D();
            data.gripsX.Add(Frame(0, 500));
            data.gripsX.Add(new GripGrupo());
            data.gripsX.Add(Frame(100, 400));
            data.gripsY.Add(Frame(50, 80));
            File.WriteAllText("Data_element.dt", JsonConvert.SerializeObject(data));

            CreateModel3D createModel = new CreateModel3D();
            createModel.Model3D(new DxfDocument());
            DxfDocument doc2 = new DxfDocument();
            createModel.Porticos(doc2);

            // The empty frame adds nothing; each other frame starts its own minimum X 200 past the end
            // of the last one, so the frame spanning 100..400 is drawn at 700..1000.
            int[][] outlines = { new[] { 0, 1, 2, 3, 0 }, new[] { 4, 5, 6, 7, 4 }, new[] { 0, 1, 5, 4, 0 }, new[] { 3, 2, 6, 7, 3 } };
            // The first frame spans 0..500 and stays put. The empty frame is skipped. The 100..400
            // frame must start at 500 + 200 = 700, an offset of 600. The gripsY frame, spanning
            // 50..80, must start at 1000 + 200 = 1200, an offset of 1150.
            var framesAndOffsets = new[] { (Frame: data.gripsX[0], Offset: 0.0), (Frame: data.gripsX[2], Offset: 600.0), (Frame: data.gripsY[0], Offset: 1150.0) };
            List<double[]> expected = new List<double[]>();
            foreach (var frame in framesAndOffsets)
            {
                VectorViwe e = frame.Frame.gripGrupo[0];
                Vector2[] corners = { e.p0, e.p1, e.p2, e.p3, e.p4, e.p5, e.p6, e.p7 };
                // Each outline closes by repeating its first corner, so it has five points. Four
                // outlines for each of three frames gives the 12 polylines.
                expected.AddRange(outlines.SelectMany(o => o.Select(i => new double[] { corners[i].X + frame.Offset, corners[i].Y })));
            }
            AssertSaved(doc2, "LWPOLYLINE", 12, expected);
        }

        [Fact]
        public void Model3DThrowsWithoutADataFile()
        {
            // A fresh work directory holds no Data_element.dt.
            Assert.Throws<FileNotFoundException>(() => new CreateModel3D().Model3D(new DxfDocument()));
        }

        /// <summary>
        /// One element spanning x0..x1 and heights 0..300: p0..p3 its front outline, p4..p7 its
        /// back one, drawn 20 higher so the two can be told apart.
        /// </summary>
        private static GripGrupo Frame(double x0, double x1)
        {
            GripGrupo frame = new GripGrupo();
            frame.gripGrupo.Add(new VectorViwe
            {
                p0 = new Vector2(x0, 0), p1 = new Vector2(x1, 0), p2 = new Vector2(x1, 300), p3 = new Vector2(x0, 300),
                p4 = new Vector2(x0, 20), p5 = new Vector2(x1, 20), p6 = new Vector2(x1, 320), p7 = new Vector2(x0, 320)
            });
            return frame;
        }

        private static void AssertSaved(DxfDocument doc, string type, int count, List<double[]> points)
        {
            List<(string Type, List<double[]> Points)> saved = SaveAndRead(doc);
            Assert.All(saved, entity => Assert.Equal(type, entity.Type));
            Assert.Equal(count, saved.Count);
            // The points of all entities are compared in saved order, so both the corner order
            // within each entity and the entity order matter.
            Assert.Equal(points, saved.SelectMany(entity => entity.Points));
        }

        /// <summary>
        /// Saves the drawing and reads back each entity's type and points: a point starts at a
        /// group code 10 to 13 and takes the codes 20 to 23 and 30 to 33 that follow.
        /// </summary>
        private static List<(string Type, List<double[]> Points)> SaveAndRead(DxfDocument doc)
        {
            doc.Save("drawing.dxf");
            string[] lines = File.ReadAllLines("drawing.dxf");
            List<(string Type, List<double[]> Points)> entities = new List<(string, List<double[]>)>();
            bool inEntities = false;
            // The file alternates a group code line and a value line. The i + 1 bound stops at a
            // trailing unpaired line.
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                int code = int.Parse(lines[i]);
                string value = lines[i + 1];
                // Code 2 names the section being opened. Only ENTITIES turns collection on; any
                // other section name turns it off.
                if (code == 2) inEntities = value == "ENTITIES";
                else if (code == 0 && value == "ENDSEC") inEntities = false;
                else if (code == 0 && inEntities) entities.Add((value, new List<double[]>()));
                else if (inEntities && code >= 10 && code < 40 && code % 10 < 4)
                {
                    List<double[]> points = entities[entities.Count - 1].Points;
                    double number = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                    // An X code opens a new point, and each following Y or Z is appended to it. A
                    // LWPOLYLINE vertex therefore reads as [x, y] and a 3DFACE corner as [x, y,
                    // z].
                    if (code < 20) points.Add(new[] { number });
                    else points[points.Count - 1] = points[points.Count - 1].Append(number).ToArray();
                }
            }
            return entities;
        }
    }
}
