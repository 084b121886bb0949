// Stand-in for Kit3D, the Silverlight 3D renderer library that Plotter uses and that no
// registry serves: only the members MathTools calls, and it draws nothing. Reference the real
// Kit3D library in its place to draw the surfaces. This file holds the scene's Silverlight types.
using System.Collections.Generic;
using System.Windows.Media;

namespace Kit3D.Windows.Media.Media3D
{
    public class PerspectiveCamera
    {
        public Point3D Position { get; set; }
        public Vector3D LookDirection { get; set; }
        public Vector3D UpDirection { get; set; }
        public double NearPlaneDistance { get; set; }
        public double FarPlaneDistance { get; set; }
        public double FieldOfView { get; set; }
    }

    public class ModelVisual3D
    {
        public Model3D Content { get; set; }
    }

    public abstract class Model3D
    {
        public Transform3D Transform { get; set; }
    }

    public class Model3DGroup : Model3D
    {
        public Model3DGroup()
        {
            Children = new List<Model3D>();
        }

        public List<Model3D> Children { get; private set; }
    }

    public class GeometryModel3D : Model3D
    {
        public MeshGeometry3D Geometry { get; set; }
        public Material Material { get; set; }
        public Material BackMaterial { get; set; }
        public double SeamSmoothing { get; set; }
    }

    public class AmbientLight : Model3D
    {
        public AmbientLight(Color color)
        {
        }
    }

    public class DirectionalLight : Model3D
    {
        public DirectionalLight(Color color, Vector3D direction)
        {
        }
    }

    public abstract class Material
    {
    }

    public class DiffuseMaterial : Material
    {
        public DiffuseMaterial(Kit3DBrush brush)
        {
        }
    }

    /// <summary>
    /// A Silverlight brush to paint a surface with.
    /// </summary>
    public class Kit3DBrush
    {
        public Kit3DBrush(Brush brush)
        {
        }
    }

    public abstract class Transform3D
    {
    }

    public class Transform3DGroup : Transform3D
    {
        public Transform3DGroup()
        {
            Children = new List<Transform3D>();
        }

        public List<Transform3D> Children { get; private set; }
    }

    public class ScaleTransform3D : Transform3D
    {
        public double ScaleX { get; set; }
        public double ScaleY { get; set; }
        public double ScaleZ { get; set; }
    }

    public class RotateTransform3D : Transform3D
    {
        public AxisAngleRotation3D Rotation { get; set; }
    }

    public class AxisAngleRotation3D
    {
        /// <param name="angle">In degrees.</param>
        public AxisAngleRotation3D(Vector3D axis, double angle)
        {
        }
    }
}
