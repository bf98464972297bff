// Stand-in for the netDxf library (no registry here serves it): the vector types that 3DEDXF uses.
namespace netDxf
{
    /// <summary>
    /// A 2D point; X and Y are settable so that Json.NET fills them from {"X": ..., "Y": ...}.
    /// </summary>
    public struct Vector2
    {
        public Vector2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X + b.X, a.Y + b.Y);
        }
    }

    /// <summary>
    /// A 3D point; X, Y and Z are settable so that Json.NET fills them from {"X": ..., "Y": ..., "Z": ...}.
    /// </summary>
    public struct Vector3
    {
        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
}
