/*
 * Draws a Function onto a Canvas. Two-dimensional and two-dimensional parametric functions are
 * drawn as a white Polyline over labelled axes, and three-dimensional parametric surfaces as a
 * Kit3D mesh inside a Viewport3D with a camera, lights and an Arcball. The caller first calls
 * Initialize with the host Grid, sets CanvasWidth and CanvasHeight, and then calls Plot with a
 * canvas and a Function. Plot stores both, so Scale, Reset3D and the drawing helpers work on them
 * afterwards. The drawing itself runs later through the canvas Dispatcher: the limit text is
 * checked to be constant, and then the method for the function's type samples the expressions by
 * defining the shared variable x or t in VariableExpression, maps the values to pixels and
 * replaces the canvas children. Exceptions during drawing are caught and dropped, so a bad
 * function leaves no new plot rather than raising an error.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Kit3D.Windows.Controls;
using Kit3D.Windows.Media.Media3D;


namespace GraphingClaculator.Graphics
{
    /// <summary>
    /// Holds one current function and canvas at a time; each call to the two-argument Plot replaces
    /// both.
    /// </summary>
    public class Plotter
    {
        #region Fields

        /// <summary>
        /// Created by Initialize and reused by every 3D plot, which replaces its children and
        /// lights each time.
        /// </summary>
        Kit3D.Windows.Controls.Viewport3D _viewport;
        /// <summary>
        /// Replaced by CreateCameraAndLight on every 3D plot.
        /// </summary>
        Kit3D.Windows.Media.Media3D.PerspectiveCamera _camera;
        /// <summary>
        /// Rebuilt on every 3D plot and added to the viewport ahead of the directional lights.
        /// </summary>
        Kit3D.Windows.Media.Media3D.AmbientLight ambientLight = null;

        // UI variable
        System.Windows.Controls.Grid _screen;
        /// <summary>
        /// The canvas last passed to Plot; DrawAxes, DrawLine and DrawText add their elements to
        /// it, so they need an earlier Plot call.
        /// </summary>
        System.Windows.Controls.Canvas _screenCanvas;
        /// <summary>
        /// Created by Initialize and attached to the Screen grid; reset before each 3D plot and by
        /// Reset3D, and null before Initialize.
        /// </summary>
        private Arcball arcball = null;
        private ModelVisual3D modelVisual;

        /// <summary>
        /// Null until the first 3D plot, which fills it with four lights.
        /// </summary>
        List<Kit3D.Windows.Media.Media3D.DirectionalLight> _directionalLights = null;
        /// <summary>
        /// The Function last passed to Plot, read by every limit property; because Function is a
        /// class, Scale changes the caller's object itself, not a copy.
        /// </summary>
        Function _function;
        /// <summary>
        /// Pixel size of the plotting area; both start at 0 and are set only from outside this
        /// class, so they must be set before plotting.
        /// </summary>
        double _canvasWidth = 0;
        double _canvasHeight = 0;

        #endregion

        #region Events

        /// <summary>
        /// Raised on the dispatcher thread with a null sender and null arguments, after sampling
        /// succeeds but before the canvas is cleared and redrawn.
        /// </summary>
        public event EventHandler OnPlottingCompleted;

        #endregion

        #region Method

        /// <summary>
        /// Initialize the plotter with an input canvas. Canvas allow us to move, reshape
        /// and re-arrangge the graph.
        /// </summary>
        /// <param name="ScreenGrid">Property to be set</param>
        public void Initialize(Grid ScreenGrid)
        {
            Screen = ScreenGrid;

            // The viewport is created only here, and GraphScene3DP reads it without a null check,
            // so before Initialize a 3D plot throws inside its own try and draws nothing.
            viewport = new Viewport3D()
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalAlignment = System.Windows.VerticalAlignment.Stretch
            };

            // Initialize Arcball
            arcball = new Arcball();
            arcball.DisableScaling = false;
            arcball.Viewports.Add(viewport);
            arcball.Attach(Screen);
            arcball.Enabled = true;

            arcball.OnModelUpdated += new EventHandler(OnModelUpdated);
        }

        void OnModelUpdated(object sender, EventArgs e)
        {
            UpdateView(arcball.RotationAxis);
        }

        public void UpdateView(Vector3D Direction)
        {
        }

        public void UpdateView(Vector3D Direction, Color Color)
        {
        }

        /// <summary>
        /// Create camaera
        /// </summary>
        /// <param name="BoundingBox">
        /// The bounding box of function. It use to calculate the constant field
        /// of view of the camera.
        /// </param>
        void CreateCameraAndLight(Point3D BoundingBox)
        {
            camera = new PerspectiveCamera();
            // Halves each extent of the box passed in; only the Z half is used below.
            Point3D Center = new Point3D(BoundingBox.X * 0.5, BoundingBox.Y * 0.5, BoundingBox.Z * 0.5);
            int FieldOfView = 60;
            // Math.PI * 60 / 360 is π/6 radians, whose sine is 0.5, so the distance equals the box
            // depth: a depth of 4 gives 4.
            double CameraDistance = (BoundingBox.Z * 0.5) / Math.Sin((Math.PI * FieldOfView) / 360);
            // The camera sits on the z axis: with a depth of 4, Center.Z is 2 and the position is
            // 5 * (2 + 4) = 30.
            camera.Position = new Point3D(0, 0, 5 * (Center.Z + CameraDistance));
            // Looks toward the origin along -z, with +y as up.
            camera.LookDirection = new Vector3D(0, 0, -10);
            camera.UpDirection = new Vector3D(0, 1, 0);
            camera.NearPlaneDistance = 1;
            camera.FarPlaneDistance = 100;
            camera.FieldOfView = FieldOfView;
            viewport.Camera = camera;

            // Fixed grey ambient light, so faces that no directional light reaches still show.
            ambientLight = new AmbientLight(System.Windows.Media.Color.FromArgb(255, 104, 104, 104));

            // A new list on each call, so the previous plot's lights are replaced rather than
            // added to.
            DirectionalLights = new List<DirectionalLight>();
            var color = ColorConverter.ConvertFromString("FFF5F4DA");

            // Four lights share one colour and point along the diagonals of the XY plane, one
            // toward each quadrant, with no z component.
            DirectionalLights.Add(new DirectionalLight(color, new Vector3D(0.8, 0.8, 0)));
            DirectionalLights.Add(new DirectionalLight(color, new Vector3D(0.8, -0.8, 0)));
            DirectionalLights.Add(new DirectionalLight(color, new Vector3D(-0.8, 0.8, 0)));
            DirectionalLights.Add(new DirectionalLight(color, new Vector3D(-0.8, -0.8, 0)));
        }

        /// <summary>
        /// Scale the function by a defined scale
        /// </summary>
        /// <param name="scale">
        /// The value of new scaling in new plotting. 
        /// The limits of new plotting is new scale times the older limits.
        /// </param>
        public void Scale(double scale)
        {
            // Returns without changing anything if no function is stored or its limits fail
            // validation.
            if (!ValidateLimits())
                return;

            // Only the x and y limits are scaled; the t limits and grid counts stay as they are.
            // The new values are written back as text: xMin -2 and xMax 2 with a scale of 2 become
            // -4 and 4, a wider view, while 0.5 gives -1 and 1.
            _Function.xMin = (XMin * scale).ToString();
            _Function.xMax = (XMax * scale).ToString();
            _Function.yMin = (YMin * scale).ToString();
            _Function.yMax = (YMax * scale).ToString();

           // Redraws with the rescaled limits, which Plot's queued work validates again.
           Plot();
        }
        public void Reset3D()
        {
            // Arcball is null until Initialize runs, so the reset is skipped in that case.
            if (arcball != null)
                arcball.Reset();

            // Replots the stored function, which needs an earlier Plot(Canvas, Function) call;
            // otherwise Plot throws for the missing function.
            Plot();
        }

        /// <summary>
        /// Draw a graph base on current parameters.
        /// </summary>
        void Plot()
        {
            // Reuses the canvas and function from the last call to the two-argument Plot.
            Plot(screenCanvas, _Function);
        }     
      
        /// <summary>
        /// Draw a graph on a defined canevas with a input function
        /// </summary>
        /// <param name="ScreenCanvas">
        ///  The canvas that contains the graph.
        ///  If the scope of graph covers plotting area, the graph should
        ///  be fit to saturate the area.
        /// </param>
        /// <param name="function">
        /// The Function contain information of type, expression and limits of plotted graph.
        /// </param>
        public void Plot(Canvas ScreenCanvas, Function function)
        {
            // Both arguments are checked synchronously, before any work is queued.
            if (function == null)
                throw new Exception("No functions to plot.");

            if (ScreenCanvas == null)
                throw new Exception("Graphics canvas is empty.");

            try
            {
                // Stored before queuing, so the queued drawing and later Scale or Reset3D calls
                // use them; the queued delegate reads these members when it runs, so a second Plot
                // call made before the first one runs makes both drawings use the newer values.
                _Function = function;
                screenCanvas = ScreenCanvas;

                // Drawing is queued on the canvas dispatcher and runs later, so this method
                // returns before anything is drawn, and exceptions raised inside the queued work
                // are not thrown from here.
                ScreenCanvas.Dispatcher.BeginInvoke(delegate
                {
                    // Invalid limits make the queued work return without touching the canvas, so
                    // the previous plot stays visible.
                    if (!ValidateLimits())
                        return;

                    switch (_Function.type)
                    {
                        case FunctionType.TwoD:
                            GraphScene2D(screenCanvas, _Function);
                            break;

                        case FunctionType.TwoDP:
                            GraphScene2DP(screenCanvas, _Function);
                            break;

                        case FunctionType.ThreeDP:
                            GraphScene3DP(screenCanvas, _Function);
                            break;

                        case FunctionType.Polar:

                            break;

                        case FunctionType.IsoSurface:

                            break;
                    }
                });
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
     
        /// <summary>
        /// Draw y = f(x) with x as the domain and the corend axes.
        /// </summary>
        /// <param name="ScreenCanvas"></param>
        /// <param name="function"></param>
        void GraphScene2D(Canvas ScreenCanvas, Function function)
        {
            // Any exception from parsing, evaluating or drawing is caught and dropped below, so a
            // bad expression simply produces no new curve.
            try
            {
                // Only yExpression is parsed; x is the sampling variable.
                IExpression fx = FunctionParser.Parse(_Function.yExpression);

                double Width = CanvasWidth;
                double Height = CanvasHeight;

                // The offsets move the origin so that XMin maps to pixel 0 and YMax maps to pixel
                // 0, because canvas y grows downward.
                double xoffset = -XMin;
                double yoffset = YMax;

                // The scaling of this graph is width and height of plotting area devided to actuall function limit.
                double xScale = Width / (XMax - XMin);
                // Pixels per unit in each direction: a width of 400 with x from -2 to 2 gives an
                // xScale of 100, and a height of 300 with y from -1 to 2 gives a yScale of 100.
                double yScale = Height / (YMax - YMin);

                PointCollection points = new PointCollection();

                double xs = XMin;

                // Steps by one pixel's worth of x, so each pixel column gets one sample: an xScale
                // of 100 gives a step of 0.01 and about 400 samples from -2 up to 2.
                for (; xs < XMax; xs += (1 / xScale))
                {
                    // VariableExpression holds x as shared state, so fx.Evaluate reads this value;
                    // the variable is removed after the loop.
                    VariableExpression.Define("x", xs);

                    // Traced with the numbers above: xs = 0 gives x = (0 + 2) * 100 = 200, the
                    // middle, and f = 2 with YMax 2 gives y = 0, the top edge.
                    double x = (xs + xoffset) * xScale;
                    double y = (yoffset - fx.Evaluate()) * yScale;
                    // Clamping keeps infinities and NaN, produced at poles or undefined points,
                    // out of the polyline.
                    points.Add(ClampedPoint(x, y));
                }

                if (OnPlottingCompleted != null)
                    OnPlottingCompleted(null, null);

                VariableExpression.Undefine("x");

                // The canvas is cleared only after sampling finishes, so an exception during
                // parsing or evaluation leaves the old plot in place.
                screenCanvas.Children.Clear();

                // Draw two axes and the value of x and z saturate edges.
                DrawAxes();

                // Draw graph
                Polyline poly = new Polyline();
                poly.Stroke = new SolidColorBrush(Colors.White);
                poly.StrokeThickness = 1;
                poly.Points = points;

                // Added after the axes, so the curve draws on top of them.
                screenCanvas.Children.Add(poly);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draw parametric graph in 2D based on given parametric functions with an input domain.
        /// </summary>
        /// <param name="ScreenCanvas"></param>
        /// <param name="function"></param>
        void GraphScene2DP(Canvas ScreenCanvas, Function function)
        {
            try{
                // Both coordinates come from expressions in the shared variable t.
                IExpression x = FunctionParser.Parse(_Function.xExpression);
                IExpression y = FunctionParser.Parse(_Function.yExpression);

                double Width = CanvasWidth;
                double Height = CanvasHeight;

                // The scaling of this graph is width and height of plotting area devided to actuall function limit.
                double xScale = Width / (XMax - XMin);
                // Same pixel mapping as the 2D graph; for this type ValidateLimits also checks the
                // y and t limits before drawing starts.
                double yScale = Height / (YMax - YMin);

                double xOffset = -XMin;
                double yOffset = YMax;

                PointCollection points = new PointCollection();


                // The loop includes TMax: the 1e-6 slack lets the last sample count even when
                // repeatedly adding TStep lands slightly above TMax, so t from 0 to 1 with a step
                // of 0.1 gives 11 samples. CheckTLimits has already rejected steps of zero or
                // below, which would never end the loop.
                for (double i = TMin; i <= TMax + 0.000001; i += TStep)
                {
                    VariableExpression.Define("t", i);          
                    double xvaltemp = x.Evaluate();
                    double yvaltemp = y.Evaluate();
                    double xvalshift = (xvaltemp + xOffset) * xScale;
                    double yvalshift = (yOffset - yvaltemp) * yScale;
                    points.Add(ClampedPoint(xvalshift, yvalshift));
                }

                if (OnPlottingCompleted != null)
                    OnPlottingCompleted(null, null);

                // Removes t only after every sample has been evaluated.
                VariableExpression.Undefine("t");

                screenCanvas.Children.Clear();

                // Draw two axes and the value of x and z saturate edges.
                DrawAxes();

                // Draw graph
                Polyline poly = new Polyline();
                poly.Stroke = new SolidColorBrush(Colors.White);
                poly.StrokeThickness = 1;
                poly.Points = points;

                screenCanvas.Children.Add(poly);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draw parametric graph in 3D based on given parametric functions with an 
        /// input domain in X and Y directions.
        /// </summary>
        /// <param name="ScreenCanvas"></param>
        /// <param name="function"></param>
        void GraphScene3DP(Canvas ScreenCanvas, Function function)
        {
            try
            {
                // The arcball is reset for each new surface and is null before Initialize.
                if (arcball != null)
                {
                    arcball.Reset();
                }

                IExpression x = FunctionParser.Parse(_Function.xExpression);
                IExpression y = FunctionParser.Parse(_Function.yExpression);
                IExpression z = FunctionParser.Parse(_Function.zExpression);
                Model3DGroup group = new Model3DGroup();

                // The mesh receives the three expression texts and the x and y limits.
                FunctionMesh Mesh = new FunctionMesh(_Function.xExpression, _Function.yExpression, _Function.zExpression, XMin, XMax, YMin, YMax);

                GeometryModel3D model = new GeometryModel3D();
                // One is added to each grid count; CheckGridXY has already required both counts to
                // be above 0, so each argument is at least 2.
                model.Geometry = Mesh.CreateMesh(XGrid + 1, YGrid + 1);

                SolidColorBrush brush = new SolidColorBrush(
                ColorConverter.ConvertFromString("FF9CE6DD"));
                // The back faces get their own material and colour, so the two sides of the
                // surface can be told apart.
                SolidColorBrush backBrush = new SolidColorBrush(
                    ColorConverter.ConvertFromString("FFFCCC6F"));

                model.Material = new DiffuseMaterial(new Kit3DBrush(brush));
                model.BackMaterial = new DiffuseMaterial(new Kit3DBrush(backBrush));
                model.SeamSmoothing = 1;

                group.Children.Add(model);

                // if rendering the path for a second time, copy the original rotation into the new graph
                if (viewport.Children.Count > 0)
                {
                    // we want to keep the same angle, so we copy the transform
                    group.Transform = ((Model3DGroup)((ModelVisual3D)viewport.Children[0]).Content).Transform;
                }

                // Cleared only after the old transform is read above; in the reverse order the
                // previous rotation would be lost. The cast above holds because, in this class,
                // viewport children are added only by this method, always as a ModelVisual3D
                // wrapping a Model3DGroup.
                viewport.Children.Clear();
                // Camera and lights are rebuilt from the mesh's AbsMaximum, which serves as the
                // box extent.
                CreateCameraAndLight(Mesh.AbsMaximum);

                // Add Lights in the scene, in place of the last plot's
                viewport.Lights.Clear();
                // The ambient light goes in first, then each directional light, each wrapped in
                // its own ModelVisual3D.
                viewport.Lights.Add(new ModelVisual3D() { Content = ambientLight });

                foreach (DirectionalLight d in DirectionalLights)
                    viewport.Lights.Add(new ModelVisual3D() { Content = d });

                modelVisual = new ModelVisual3D();
                modelVisual.Content = group;

                viewport.Children.Add(new ModelVisual3D() { Content = group });

                // Sized to the canvas pixel size, because the viewport is placed directly on the
                // canvas.
                viewport.Width = CanvasWidth;
                viewport.Height = CanvasHeight;

                if (OnPlottingCompleted != null)
                    OnPlottingCompleted(null, null);


                // For a 3D plot the canvas holds only the viewport, so the axes and curve of an
                // earlier 2D plot are removed.
                screenCanvas.Children.Clear();
                screenCanvas.Children.Add(viewport);
            }
            catch
            {
            }
        }

        #endregion

        #region Utillities
    
        /// <summary>
        /// Clamps x into the range -CanvasWidth to 2·CanvasWidth and y into -CanvasHeight to
        /// 2·CanvasHeight. Positive infinity goes to the upper bound, and negative infinity and NaN
        /// go to the lower bound. With a height of 300, a function value of +∞ maps to y = -∞ and
        /// becomes -300, so the line still leaves through the top edge.
        /// </summary>
        private Point ClampedPoint(double x, double y)
        {
            if (double.IsPositiveInfinity(x) || x > CanvasWidth * 2)
                x = CanvasWidth * 2;
            else if (double.IsNegativeInfinity(x) || x < -CanvasWidth)
                x = -CanvasWidth;
            else if (double.IsNaN(x))
                x = -CanvasWidth;

            if (double.IsPositiveInfinity(y) || y > CanvasHeight * 2)
                y = CanvasHeight * 2;
            else if (double.IsNegativeInfinity(y) || y < -CanvasHeight)
                y = -CanvasHeight;
            else if (double.IsNaN(y))
                y = -CanvasHeight;

            return new Point(x, y);
        }
  
        /// <summary>
        /// Generate a linear gradient brush across the limits of the function.
        /// </summary>
        /// <returns></returns>
        LinearGradientBrush LinearBrush()
        {
            // The gradient runs from the point (XMin, YMin) to (XMax, YMax), going from the stop
            // at offset 0 to the stop at offset 1; Pad extends the end colours beyond those
            // points.
            LinearGradientBrush brush = new LinearGradientBrush();
            brush.StartPoint = new Point(XMin, YMin);
            brush.EndPoint = new Point(XMax, YMax);
            GradientStop front = new GradientStop();
            front.Color = ColorConverter.ConvertFromString("FF3C0406");
            front.Offset = 0;
            GradientStop back = new GradientStop();
            back.Color = ColorConverter.ConvertFromString("FFC79B69");
            back.Offset = 1;
           
            brush.GradientStops.Add(front);
            brush.GradientStops.Add(back);
            brush.SpreadMethod = GradientSpreadMethod.Pad;
            brush.Opacity = 1;
            return brush;
        }
     
        RadialGradientBrush RadialBrush()
        {
            RadialGradientBrush brush = new RadialGradientBrush();
            // The centre is half of each range: x from -2 to 2 gives a centre x of 2, and the
            // radius is half of XMax; Reflect mirrors the gradient outward past the radius.
            brush.Center = new Point((XMax - XMin) / 2, (YMax - YMin) / 2);
            brush.GradientOrigin = brush.Center;
            brush.RadiusX = XMax / 2;
            brush.RadiusY = YMax / 2;

            GradientStop front = new GradientStop();
            front.Color = ColorConverter.ConvertFromString("FF3C0406");
            front.Offset = 0;
            GradientStop back = new GradientStop();
            back.Color = ColorConverter.ConvertFromString("FFC79B69");
            back.Offset = 1;
            brush.GradientStops.Add(front);
            brush.GradientStops.Add(back);
            brush.SpreadMethod = GradientSpreadMethod.Reflect;
            brush.Opacity = 1;
            return brush;
        }
    
        /// <summary>
        /// Accepts limit text only if it parses and simplifies to a ConstantExpression. Text that
        /// still holds a variable, or that fails to parse, raises InvalidExpressionException, and a
        /// parse failure keeps the parser's message.
        /// </summary>
        void ValidateOption(string value)
        {
            try
            {
                IExpression exp = FunctionParser.Parse(value).Simplify();

                if (!(exp is ConstantExpression))
                    throw new InvalidExpressionException("The input expression must be constant");
            }
            catch (FunctionParserException exc)
            {
                throw new InvalidExpressionException(exc.Message);
            }
        }
   
        /// <summary>
        /// Returns false when no function is stored or any check throws, and the exception message
        /// is dropped here. TwoD checks only xMin and xMax, and types other than the three listed
        /// pass with no checks.
        /// </summary>
        bool ValidateLimits()
        {
            try
            {
                if (_Function != null)
                {
                    switch (_Function.type)
                    {
                        case FunctionType.TwoD:

                            ValidateOption(_Function.xMin);
                            ValidateOption(_Function.xMax);

                            CheckXLimits();

                            break;

                        case FunctionType.TwoDP:

                            ValidateOption(_Function.xMin);
                            ValidateOption(_Function.xMax);
                            ValidateOption(_Function.yMin);
                            ValidateOption(_Function.yMax);
                            ValidateOption(_Function.tMin);
                            ValidateOption(_Function.tMax);
                            ValidateOption(_Function.tStep);

                            CheckXLimits();
                            CheckYLimits();
                            CheckTLimits();

                            break;

                        case FunctionType.ThreeDP:

                            ValidateOption(_Function.xMin);
                            ValidateOption(_Function.xMax);
                            ValidateOption(_Function.yMin);
                            ValidateOption(_Function.yMax);
                            ValidateOption(_Function.xGrid);
                            ValidateOption(_Function.yGrid);

                            CheckXLimits();
                            CheckYLimits();
                            CheckGridXY();

                            break;
                    }

                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rejects equal limits, which would give a zero range in the pixel-scale divisions, and
        /// reversed limits; the messages quote the limit text.
        /// </summary>
        void CheckXLimits()
        {
            if (XMax == XMin)
                throw new InvalidExpressionException("\"" + _Function.xMin +
                    "\" and \"" + _Function.xMax + "\" cannot have the same value.");
            else if (XMax < XMin)
                throw new InvalidExpressionException("\"" + _Function.xMin + "\" must be less than \"" + _Function.xMax + "\"");
        }

        void CheckYLimits()
        {
            if (YMax == YMin)
                throw new InvalidExpressionException("\"" + _Function.yMin +
                    "\" and \"" + _Function.yMax + "\" cannot have the same value.");
            else if (YMax < YMin)
                throw new InvalidExpressionException("\"" + _Function.yMin + "\" must be less than \"" + _Function.yMax + "\"");
        }

        void CheckTLimits()
        {
            if (TMax == TMin)
                throw new InvalidExpressionException("\"" + _Function.tMin +
                    "\" and \"" + _Function.tMax + "\" cannot have the same value");
            else if (TMax < TMin)
                throw new InvalidExpressionException("\"" + _Function.tMin + "\" must be less than \"" + _Function.tMax + "\"");

            // A step of zero or below would never carry the parametric loop past TMax.
            if (TStep <= 0)
                throw new InvalidExpressionException("\"" + _Function.tStep + "\" must be greater than 0");
        }

        /// <summary>
        /// Each grid count must be at least 1.
        /// </summary>
        void CheckGridXY()
        {
            if (XGrid <= 0)
                throw new InvalidExpressionException("\"" + _Function.xGrid + "\" must be greater than 0");

            if (YGrid <= 0)
                throw new InvalidExpressionException("\"" + _Function.yGrid + "\" must be greater than 0");
        }

        #endregion

        #region Drawing axes

        /// <summary>
        /// Draw two axes Z and X axes zero and 2 axes saturate edge, base on the
        /// input parameter
        /// </summary>
        public void DrawAxes()
        {
            double xRange = XMax - XMin;
            double yRange = YMax - YMin;

            // Fraction of the width where x = 0 lies, held at an edge when zero is outside the
            // range: XMin ≥ 0 puts the axis at the left and XMax ≤ 0 at the right. With x from -2
            // to 6 the fraction is 2/8 = 0.25, which is pixel 100 on a 400-wide canvas.
            double X = (XMin >= 0) ? 0 : (XMax <= 0) ? 1 : -XMin / xRange;
            // Same idea for y, measured from the top because canvas y grows downward: YMin ≥ 0
            // puts the axis at the bottom and YMax ≤ 0 at the top. With y from -1 to 3 the
            // fraction is 3/4, which is pixel 225 on a 300-high canvas.
            double Y = (YMin >= 0) ? 1 : (YMax <= 0) ? 0 : YMax / yRange;

            // Floored to whole pixels.
            X = Math.Floor(X * CanvasWidth);
            Y = Math.Floor(Y * CanvasHeight);

            // The horizontal axis is labelled with XMin at its left end and XMax 30 pixels in from
            // the right.
            DrawLine(0, Y, CanvasWidth, Y, false);
            DrawText(XMin, new Point(0, Y), "FFFFA800");
            DrawText(XMax, new Point(CanvasWidth - 30, Y), "FFFFA800");

            // The vertical axis is labelled 2 pixels to its right, with YMin 20 pixels above the
            // bottom and YMax at the top.
            DrawLine(X, 0, X, CanvasHeight, false);
            DrawText(YMin, new Point(X + 2, CanvasHeight - 20), "FFFFA800");
            DrawText(YMax, new Point(X + 2, 0), "FFFFA800");
        }

        void DrawLine(double x1, double y1,
            double x2, double y2, bool dotted)
        {
            Line l = new Line();
            l.X1 = x1;
            l.Y1 = y1;
            l.X2 = x2;
            l.Y2 = y2;

            l.Stroke = new SolidColorBrush(
                ColorConverter.ConvertFromString("FFEBEBEB"));

            l.StrokeThickness = 0.3;

            // Dotted lines alternate 3 units on and 3 off; the axes pass false and are drawn
            // solid.
            if (dotted)
            {
                DoubleCollection dashes = new DoubleCollection();
                dashes.Add(3);
                dashes.Add(3);
                l.StrokeDashArray = dashes;
            }

            screenCanvas.Children.Add(l);
        }

        public void DrawText(string text, Point position)
        {
            DrawText(text, position, System.Windows.Media.Colors.White);
        }

        public void DrawText(string text, Point position, System.Windows.Media.Color color)
        {
            TextBlock tb = new TextBlock();
            tb.Text = text.Trim();
            // Positioned through the top-left margin rather than Canvas.Left and Canvas.Top.
            tb.Margin = new Thickness(position.X, position.Y, 0, 0);
            tb.Foreground = new SolidColorBrush(color);
            screenCanvas.Children.Add(tb);
        }

        public void DrawText(string text, Point position, string colorString)
        {
            TextBlock tb = new TextBlock();
            tb.Text = text.Trim();
            tb.Margin = new Thickness(position.X, position.Y, 0, 0);
            tb.Foreground = new SolidColorBrush(
                ColorConverter.ConvertFromString(colorString));
            screenCanvas.Children.Add(tb);
        }

        public void DrawText(double value, Point position, string colorString)
        {
            TextBlock tb = new TextBlock();
            // Rounded to two decimals before display, so 3.14159 shows as 3.14.
            tb.Text = Math.Round(value, 2).ToString().Trim();
            tb.Margin = new Thickness(position.X, position.Y, 0, 0);
            tb.Foreground = new SolidColorBrush(
                ColorConverter.ConvertFromString(colorString));
            screenCanvas.Children.Add(tb);
        }
        #endregion

        #region Properties & Sub - functions

        public Kit3D.Windows.Controls.Viewport3D viewport
        {
            get { return _viewport; }
            set { _viewport = value; }
        }

        public Kit3D.Windows.Media.Media3D.PerspectiveCamera camera
        {
            get { return _camera; }
            set { _camera = value; }
        }

        public Grid Screen
        {
            get { return _screen; }
            private set { _screen = value; }
        }

        public Canvas screenCanvas
        {
            get { return _screenCanvas; }
            set { _screenCanvas = value; }
        }

        public List<DirectionalLight> DirectionalLights
        {
            get { return _directionalLights; }
            private set { _directionalLights = value; }
        }

        /// <summary>
        /// Private; the limit properties below read through it and throw NullReferenceException
        /// while no function is stored.
        /// </summary>
        Function _Function
        {
            get { return _function; }
            set { _function = value; }
        }

        public double CanvasWidth
        {
            get { return _canvasWidth; }
            set { _canvasWidth = value; }
        }

        public double CanvasHeight
        {
            get { return _canvasHeight; }
            set { _canvasHeight = value; }
        }

        /// <summary>
        /// The numeric limits come from the Function object itself, while ValidateLimits checks the
        /// matching text fields.
        /// </summary>
        double XMin
        {
            get
            {
                return _Function.XMin;
            }
        }

        double XMax
        {
            get
            {
                return _Function.XMax;
            }
        }

        double YMin
        {
            get
            {
                return _Function.YMin;
            }
        }

        double YMax
        {
            get
            {
                return _Function.YMax;
            }
        }

        double TMin
        {
            get
            {
                return _Function.TMin;
            }
        }

        double TMax
        {
            get
            {
                return _Function.TMax;
            }
        }

        double TStep
        {
            get
            {
                return _Function.TStep;
            }
        }

        int XGrid
        {
            get
            {
                return _Function.XGrid;
            }
        }

        int YGrid
        {
            get
            {
                return _Function.YGrid;
            }
        }

        #endregion
    }
}
