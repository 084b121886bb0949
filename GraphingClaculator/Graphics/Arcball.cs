using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Kit3D.Windows.Controls;
using Kit3D.Windows.Media.Media3D;

namespace GraphingClaculator.Graphics
{
    /// <summary>
    /// Turns and scales the models of its viewports with the mouse on the element it is attached to:
    /// a drag with the left button turns them about the axis the drag makes on a virtual sphere,
    /// the wheel scales them. All models share one transform, which Plotter copies into its next plot.
    /// </summary>
    public class Arcball
    {
        readonly List<Viewport3D> viewports = new List<Viewport3D>();
        readonly Transform3DGroup transform = new Transform3DGroup();
        readonly ScaleTransform3D scale = new ScaleTransform3D();
        readonly RotateTransform3D rotation = new RotateTransform3D();

        // the rotation as a unit quaternion
        double qw, qx, qy, qz;

        FrameworkElement element;
        bool dragging;
        Vector3D dragFrom;

        public Arcball()
        {
            transform.Children.Add(scale);
            transform.Children.Add(rotation);
            Reset();
        }

        /// <summary>
        /// Raised when a drag or the wheel changes the transform.
        /// </summary>
        public event EventHandler OnModelUpdated;

        public List<Viewport3D> Viewports
        {
            get { return viewports; }
        }

        public bool Enabled { get; set; }

        public bool DisableScaling { get; set; }

        /// <summary>
        /// The axis of the rotation.
        /// </summary>
        public Vector3D RotationAxis { get; private set; }

        public void Attach(FrameworkElement element)
        {
            this.element = element;
            element.MouseLeftButtonDown += OnMouseLeftButtonDown;
            element.MouseMove += OnMouseMove;
            element.MouseLeftButtonUp += OnMouseLeftButtonUp;
            element.MouseWheel += OnMouseWheel;
        }

        /// <summary>
        /// Back to no rotation and no scale.
        /// </summary>
        public void Reset()
        {
            qw = 1;
            qx = qy = qz = 0;
            scale.ScaleX = scale.ScaleY = scale.ScaleZ = 1;
            Apply();
        }

        void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!Enabled)
                return;

            dragging = element.CaptureMouse();
            dragFrom = OnSphere(e.GetPosition(element));
        }

        void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!Enabled || !dragging)
                return;

            Vector3D to = OnSphere(e.GetPosition(element));
            Vector3D axis = new Vector3D(
                dragFrom.Y * to.Z - dragFrom.Z * to.Y,
                dragFrom.Z * to.X - dragFrom.X * to.Z,
                dragFrom.X * to.Y - dragFrom.Y * to.X);
            double length = Math.Sqrt(axis.X * axis.X + axis.Y * axis.Y + axis.Z * axis.Z);
            if (length == 0)
                return;

            double cos = dragFrom.X * to.X + dragFrom.Y * to.Y + dragFrom.Z * to.Z;
            double half = Math.Acos(Math.Max(-1, Math.Min(1, cos))) / 2;
            double sin = Math.Sin(half) / length;

            // turn the rotation by the drag's: q = (cos, sin * axis) q
            double w = Math.Cos(half), x = axis.X * sin, y = axis.Y * sin, z = axis.Z * sin;
            double nw = w * qw - x * qx - y * qy - z * qz;
            double nx = w * qx + x * qw + y * qz - z * qy;
            double ny = w * qy - x * qz + y * qw + z * qx;
            double nz = w * qz + x * qy - y * qx + z * qw;
            double norm = Math.Sqrt(nw * nw + nx * nx + ny * ny + nz * nz);
            qw = nw / norm;
            qx = nx / norm;
            qy = ny / norm;
            qz = nz / norm;

            dragFrom = to;
            Update();
        }

        void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (dragging)
                element.ReleaseMouseCapture();
            dragging = false;
        }

        void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!Enabled || DisableScaling)
                return;

            double factor = e.Delta > 0 ? 1.1 : 1 / 1.1;
            scale.ScaleX *= factor;
            scale.ScaleY *= factor;
            scale.ScaleZ *= factor;
            Update();
        }

        /// <summary>
        /// The point of the virtual sphere under a point of the element, as a unit vector.
        /// </summary>
        Vector3D OnSphere(Point point)
        {
            double x = (2 * point.X - element.ActualWidth) / element.ActualWidth;
            double y = (element.ActualHeight - 2 * point.Y) / element.ActualHeight;
            double d = x * x + y * y;
            if (d > 1)
                return new Vector3D(x / Math.Sqrt(d), y / Math.Sqrt(d), 0);
            return new Vector3D(x, y, Math.Sqrt(1 - d));
        }

        void Update()
        {
            Apply();
            if (OnModelUpdated != null)
                OnModelUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the rotation and RotationAxis from the quaternion, and the transform on every model.
        /// </summary>
        void Apply()
        {
            double sin = Math.Sqrt(1 - Math.Min(1, qw * qw));
            RotationAxis = sin > 1e-12 ? new Vector3D(qx / sin, qy / sin, qz / sin) : new Vector3D(0, 1, 0);
            rotation.Rotation = new AxisAngleRotation3D(RotationAxis, 2 * Math.Acos(Math.Max(-1, Math.Min(1, qw))) * 180 / Math.PI);

            foreach (Viewport3D viewport in viewports)
                foreach (ModelVisual3D visual in viewport.Children)
                    visual.Content.Transform = transform;
        }
    }
}
