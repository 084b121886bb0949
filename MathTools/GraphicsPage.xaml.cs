/*
 * Drives a plotting page. Samples for the active function type fill a combo box, and picking one
 * makes it the current function, plots it and evaluates it. The current function is read from and
 * written to one of three forms, chosen by ActiveFunctionType. Plotting runs on a BackgroundWorker
 * through the shared Plotter, which mouse-wheel zoom also rescales. The Loaded handler must run
 * before sample loading, because it sizes and initializes the plotter.
 */
namespace MathTools
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using GraphingClaculator;
    using GraphingClaculator.Graphics;
    using MathTools.Graphics;
    
    public partial class GraphicsPage : UserControl
    {
        /// <summary>
        /// Selects which form CurrentFunction uses and which sample set loads. It changes only
        /// through the tab control.
        /// </summary>
        FunctionType ActiveFunctionType = FunctionType.TwoD;
        bool IsLoaded = false;
        FunctionCollection SampleCollection;
        IExpression lastAnswer;        
        /// <summary>
        /// A new worker replaces this one on every Plot call, so each plot has its own completion
        /// handler.
        /// </summary>
        BackgroundWorker worker = new BackgroundWorker();
        Plotter plotter = new Plotter();

        public GraphicsPage()
        {
            InitializeComponent();
            lastAnswer = new ConstantExpression(0);
            // Canvas ActualWidth and ActualHeight are only meaningful after layout, so plotter
            // setup waits for Loaded. The sizes are set before Initialize, and CurrentFunction is
            // set before samples load.
            this.Loaded += (s, e) =>
            {
                IsLoaded = true;
                plotter.CanvasHeight = screenCanvas.ActualHeight;
                plotter.CanvasWidth = screenCanvas.ActualWidth;
                plotter.Initialize(this.screen);
                CurrentFunction = new Function();
                PopulateSamples(FunctionType.TwoD);
            };
        }

        private void ShowErrors(string Message)
        {
        }

        private void ResetPlot(object sender, RoutedEventArgs e)
        {
            Reset();
            Plot();
        }

        private void ResetLimits(object sender, RoutedEventArgs e)
        {
            this.Reset();
        }

        /// <summary>
        /// Clears the current form's function, then reloads the samples. Reselecting the first
        /// sample replaces the blank function again.
        /// </summary>
        private void Reset()
        {
            this.CurrentFunction = new Function();
            PopulateSamples(this.ActiveFunctionType);
        }

        Function FindSample(Function function)
        {
            // The name match ignores case. Single throws when no sample or more than one sample
            // matches.
            return SampleCollection.Where(p => string.Compare(p.Name, function.Name, StringComparison.OrdinalIgnoreCase) == 0).Single();
        }

        private void PopulateSamples(FunctionType sampleCategory)
        {
            SampleCollection = Samples.Load(sampleCategory);
            this.comboSamples.ItemsSource = SampleCollection.OrderBy(sample => sample.Name);
            // When this changes the selection, comboSamples_SelectionChanged loads, plots and
            // evaluates the first sample by name order.
            this.comboSamples.SelectedIndex = 0;
        }

        private void comboSamples_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An index of -1 means nothing is selected, which happens while ItemsSource is being
            // replaced.
            if (this.comboSamples.SelectedIndex != -1)
            {
                LoadSample((Function)this.comboSamples.SelectedItem);
                Evaluate2D();
            }
        }

        void LoadSample(Function function)
        {            
            this.CurrentFunction = function;
            Plot();
        }

        private void rootFinder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FindRoots();
            }
            catch (Exception)
            {
                this.rootsListBox.ItemsSource = null;
                this.ShowErrors("Failed to find roots.");
            }
        }

        void FindRoots()
        {
            if (this.CurrentFunction == null)
                throw new Exception("Current function cannot be null");

            RealFunction realFunction = new RealFunction(CurrentFunction.yExpression);            
            // The tolerance is a static setting and must be set before the search. The search
            // covers XMin to XMax of the current function.
            RealRootFinder.Tolerance = 0.000001;
            rootsListBox.ItemsSource = RealRootFinder.FindFirstFiveRoots(realFunction, this.CurrentFunction.XMin, this.CurrentFunction.XMax);
        }

        private void evalInputTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            Evaluate2D();
        }

        private void Evaluate2D()
        {
            try
            {
                evalOutputTextBox.Text = string.Empty;
                var current = this.CurrentFunction;

                // Rejects expressions that use t, u or v as standalone letters, in either case.
                // For example, "sin(t)" is rejected, but "tan(x)" passes, because its t is
                // followed by a.
                if (Regex.IsMatch(current.yExpression, @"(?<!\p{L})[tuv](?!\p{L})", RegexOptions.IgnoreCase))
                {
                    this.ShowErrors("Only variable 'x' is accepted in 2D functions.");
                    return;
                }

                // The input text is evaluated as an expression first. Its value becomes x while
                // the function is evaluated. Any parse or evaluation failure leaves the output box
                // empty, because it was cleared above.
                IExpression expressionInput = FunctionParser.Parse(evalInputTextBox.Text);
                IExpression expressionFunction = FunctionParser.Parse(current.yExpression);
                VariableExpression.Define("x", expressionInput.Evaluate());
                evalOutputTextBox.Text = expressionFunction.Evaluate().ToString();
                VariableExpression.Undefine("x");
            }
            catch
            {
            }
        }

        void Plot()
        {
            try
            {
                this.plotBusyIndicator.IsBusy = true;
                // The function is captured on the UI thread, so the background work uses this
                // snapshot rather than reading the forms.
                Function function = this.CurrentFunction;
                worker = new BackgroundWorker();
                // Exceptions thrown in DoWork arrive here as e.Error, not in the catch below,
                // which only covers setting up the worker.
                worker.RunWorkerCompleted += (s, e) =>
                {
                    if (e.Error != null)
                        this.ShowErrors(e.Error.Message);
                    this.plotBusyIndicator.Dispatcher.BeginInvoke(new Action(() => this.plotBusyIndicator.IsBusy = false));
                };
                worker.DoWork += (s, e) =>
                {
                    DoPlot(function);
                    // Completion fires only after this pause, so the busy indicator stays on for
                    // at least one second after drawing.
                    Thread.Sleep(1000);
                };
                worker.RunWorkerAsync();
            }
            catch (FunctionParserException ex)
            {
                string errors = ex.Message;
                if (ex.InnerException != null)
                    errors += "\n" + ex.InnerException.Message;
                this.ShowErrors("Failed to graph equation.\n" + errors);
            }
        }

        private void DoPlot(Function function)
        {            
            plotter.Plot(screenCanvas, function);
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel zoom is ignored for the ThreeDP type.
            if (this.ActiveFunctionType == FunctionType.ThreeDP)
                return;

            double speedMargin = 1;

            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control || (Keyboard.Modifiers & ModifierKeys.Apple) == ModifierKeys.Apple )
                speedMargin = 0.5;
            // One notch (Delta 120) gives e ≈ 2.718, so Scale(0.368). With Control or Apple held,
            // 2.718 × 0.5 ≈ 1.359 gives Scale(0.736). Delta -120 gives 0.368 / 0.5 = 0.736, so
            // Scale(1.359).
            double scale = Math.Exp((double)e.Delta / 120);
            if (e.Delta > 0)
                this.Zoom(scale * speedMargin);
            else
                this.Zoom(scale / speedMargin);
            // Marking the event handled keeps the wheel from also reaching parent controls.
            e.Handled = true;
        }

        private void Zoom(double scale)
        {
            plotter.Scale(1 / scale);
        }

        string ScaleString(double value, double scale)
        {
            return (value * scale).ToString();
        }

        private void graphicsTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded)
            {
                // The fourth tab leaves the active type and samples unchanged.
                if (this.graphicsTabControl.SelectedIndex == 3)
                    return;

                FunctionType functiontype;
                // The tab index is parsed as the numeric value of FunctionType. Enum.TryParse
                // accepts any integer string, even one with no named member.
                if (Enum.TryParse<FunctionType>(graphicsTabControl.SelectedIndex.ToString(), out functiontype))
                {
                    ActiveFunctionType = functiontype;
                    PopulateSamples(ActiveFunctionType);
                }
            }
        }

        Function CurrentFunction
        {
            get
            {
                // Each supported type maps to its own form's CurrentItem. Unknown, Polar and
                // IsoSurface yield null.
                switch (this.ActiveFunctionType)
                {
                    case FunctionType.TwoD:
                        return this.Data2D.CurrentItem as Function;
                    case FunctionType.TwoDP:
                        return this.Data2DP.CurrentItem as Function;
                    case FunctionType.ThreeDP:
                        return this.Data3D.CurrentItem as Function;
                    case FunctionType.Unknown:
                        break;
                    case FunctionType.Polar:
                        break;
                    case FunctionType.IsoSurface:
                        break;
                    default:
                        break;
                }
                return null;
            }
            set
            {
                // Assignments for unsupported types are ignored, so the getter still returns null
                // for them.
                switch (this.ActiveFunctionType)
                {
                    case FunctionType.TwoD:
                        this.Data2D.CurrentItem = value;
                        break;
                    case FunctionType.TwoDP:
                        this.Data2DP.CurrentItem = value;
                        break;
                    case FunctionType.ThreeDP:
                        this.Data3D.CurrentItem = value;
                        break;
                    case FunctionType.Unknown:
                        break;
                    case FunctionType.Polar:
                        break;
                    case FunctionType.IsoSurface:
                        break;
                    default:
                        break;
                }
            }
        }

        private void DataForm_EditEnded(object sender, DataFormEditEndedEventArgs e)
        {
            var dataForm = sender as DataForm;
            if (dataForm != null)
                this.CurrentFunction = dataForm.CurrentItem as Function;
            this.Plot();
        }
    }
}
