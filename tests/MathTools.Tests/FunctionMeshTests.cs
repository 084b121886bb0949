/*
 * Builds a 3D parametric surface over a small u,v grid and checks the mesh's point order, triangle
 * order and largest coordinates, where the z expression v/u divides by zero along u = 0.
 */
using System;
using GraphingClaculator;
using GraphingClaculator.Graphics;
using Kit3D.Windows.Media.Media3D;
using Xunit;

namespace MathTools.Tests
{
    /// <summary>
    /// The surface Plotter draws for a 3D parametric function.
    /// </summary>
    public class FunctionMeshTests
    {
        [Fact]
        public void MeshHoldsThePointsOfTheGridTwoTrianglesACellAndTheLargestFiniteCoordinates()
        {
            FunctionMesh mesh = new FunctionMesh("u", "v", "v/u", -1, 1, 0, 2);

            // Three columns of u (-1, 0, 1) and two rows of v (0, 2) give six points, listed
            // column by column with v changing fastest.
            MeshGeometry3D geometry = mesh.CreateMesh(3, 2);

            Assert.Equal(new[] { -1.0, -1, 0, 0, 1, 1 }, geometry.Positions.ConvertAll(point => point.X));
            Assert.Equal(new[] { 0.0, 2, 0, 2, 0, 2 }, geometry.Positions.ConvertAll(point => point.Y));
            // Point 1 is (u=-1, v=2), so z = 2 / -1 = -2; point 3 is (0, 2), so z = 2 / 0 is
            // positive infinity.
            Assert.Equal(-2, geometry.Positions[1].Z);
            Assert.Equal(double.PositiveInfinity, geometry.Positions[3].Z);
            // Each cell gives two triangles that share a diagonal, for example 0,2,3 and 0,3,1 for
            // the first cell.
            Assert.Equal(new[] { 0, 2, 3, 0, 3, 1, 2, 4, 5, 2, 5, 3 }, geometry.TriangleIndices);
            // Infinity and the NaN from 0/0 are left out, so the largest absolute z is 2.
            Assert.Equal(new Point3D(1, 2, 2), mesh.AbsMaximum);
            Assert.True(double.IsNaN(FunctionParser.Parse("u+v").Evaluate()));
        }
    }
}
