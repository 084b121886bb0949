// Stand-in for Kit3D, the Silverlight 3D renderer library that Plotter uses and that no
// registry serves: only the members MathTools calls, and it draws nothing. Reference the real
// Kit3D library in its place to draw the surfaces.
using System.Collections.Generic;
using System.Windows.Controls;
using Kit3D.Windows.Media.Media3D;

namespace Kit3D.Windows.Controls
{
    /// <summary>
    /// The element a 3D scene is shown in: its camera, lights and models.
    /// </summary>
    public class Viewport3D : Control
    {
        public Viewport3D()
        {
            Lights = new List<ModelVisual3D>();
            Children = new List<ModelVisual3D>();
        }

        public PerspectiveCamera Camera { get; set; }
        public List<ModelVisual3D> Lights { get; private set; }
        public List<ModelVisual3D> Children { get; private set; }
    }
}
