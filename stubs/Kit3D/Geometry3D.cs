// Stand-in for Kit3D, the Silverlight 3D renderer library that Plotter uses and that no
// registry serves: only the members MathTools calls, and it draws nothing. Reference the real
// Kit3D library in its place to draw the surfaces. This file holds the plain geometry types,
// which the platform-neutral core builds too.
using System.Collections.Generic;

namespace Kit3D.Windows.Media.Media3D
{
    public struct Point3D
    {
        public Point3D(double x, double y, double z)
            : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public struct Vector3D
    {
        public Vector3D(double x, double y, double z)
            : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    /// <summary>
    /// A triangle mesh: its points, and three indices of Positions a triangle.
    /// </summary>
    public class MeshGeometry3D
    {
        public MeshGeometry3D()
        {
            Positions = new List<Point3D>();
            TriangleIndices = new List<int>();
        }

        public List<Point3D> Positions { get; private set; }
        public List<int> TriangleIndices { get; private set; }
    }
}
