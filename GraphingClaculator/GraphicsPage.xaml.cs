/*
 * Drives the graphing page. It keeps one current Function per plot kind in the data forms Data2D,
 * Data2DP and Data3D, and ActiveFunctionType chooses which one CurrentFunction reads and writes.
 * Choosing a sample or finishing an edit stores the function in that slot and calls Plot, which
 * draws on a BackgroundWorker while the busy indicator shows. Switching tabs reloads the sample
 * list for the new kind. The same 2D function also feeds the x evaluator and the root finder, and
 * the mouse wheel zooms through the shared Plotter.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using GraphingClaculator.Graphics;
using MathTools;
using MathTools.Graphics;
using SyntaxHighlighting;
using System.Threading;

namespace GraphingClaculator
{
    public partial class GraphicsPage : UserControl
    {
        private IExpression lastAnswer;

        /// <summary>
        /// Written directly by the tab handler's Enum.TryParse call, and read by the
        /// CurrentFunction switch and the wheel handler.
        /// </summary>
        private FunctionType ActiveFunctionType = FunctionType.TwoD;
        /// <summary>
        /// Stays false until Loaded has run, so tab changes raised while the XAML is being built do
        /// not load samples before the plotter exists.
        /// </summary>
        private bool IsLoaded = false;
        private FunctionCollection SampleCollection;
        /// <summary>
        /// Replaced on every Plot call, so each plot gets its own handlers.
        /// </summary>
        private BackgroundWorker worker = new BackgroundWorker();
        private Plotter plotter = new Plotter();

        public GraphicsPage()
        {
            InitializeComponent();
            lastAnswer = new ConstantExpression(0);
            // Canvas sizes are read here because ActualWidth and ActualHeight are only valid after
            // layout. The plotter is initialized before the samples load because setting
            // SelectedIndex in PopulateSamples can raise the sample selection handler, which
            // plots.
            this.Loaded += (s, e) =>
            {
                IsLoaded = true;
                plotter.CanvasHeight = screenCanvas.ActualHeight;
                plotter.CanvasWidth = screenCanvas.ActualWidth;
                plotter.Initialize(screen);
                CurrentFunction = new Function();
                PopulateSamples(FunctionType.TwoD);
            };
        }

        void ShowErrors(string Message)
        {
        }

        private void ResetPlot(object sender, RoutedEventArgs e)
        {
            Reset();
            Plot();
        }

        private void ResetLimits(object sender, RoutedEventArgs e)
        {
            Reset();
        }

        private void Reset()
        {
            CurrentFunction = new Function();
            PopulateSamples(ActiveFunctionType);
        }

        private Function FindSample(Function function)
        {
            // Single throws unless exactly one sample matches the name, ignoring case.
            return SampleCollection.Where(p => string.Compare(p.Name, function.Name, StringComparison.OrdinalIgnoreCase) == 0).Single();
        }

        private void PopulateSamples(FunctionType sampleCategory)
        {
            SampleCollection = Samples.Load(sampleCategory);
            // Sorting by name means index 0 is the alphabetically first sample of the loaded
            // category.
            comboSamples.ItemsSource = from sample in SampleCollection
                                           orderby sample.Name
                                           select sample;
            comboSamples.SelectedIndex = 0;
        }

        private void comboSamples_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new ItemsSource can clear the selection to -1, and that case is ignored.
            if (comboSamples.SelectedIndex != -1)
            {
                LoadSample((Function)comboSamples.SelectedItem);
                Evaluate2D();
            }
        }

        private void LoadSample(Function function)
        {
            CurrentFunction = function;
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
                rootsListBox.ItemsSource = null;
                ShowErrors("Failed to find roots.");
            }
        }

        private void FindRoots()
        {
            if (CurrentFunction == null)
                throw new Exception("Current function cannot be null");

            RealFunction realFunction = new RealFunction(CurrentFunction.yExpression);
            RealRootFinder.Tolerance = 0.000001;
            // Searches only between the function's XMin and XMax, with the shared static tolerance
            // set just before. When this throws, the click handler clears the list.
            rootsListBox.ItemsSource = RealRootFinder.FindFirstFiveRoots(realFunction, CurrentFunction.XMin, CurrentFunction.XMax);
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
                Function currentFunction = CurrentFunction;
                // Rejects a t, u or v that stands alone, not next to another letter. For example
                // "sin(t)" is refused, while "tan(x)" passes because its t is followed by a.
                if (Regex.IsMatch(currentFunction.yExpression, @"(?<!\p{L})[tuv](?!\p{L})", RegexOptions.IgnoreCase))
                {
                    ShowErrors("Only variable 'x' is accepted in 2D functions.");
                    return;
                }

                IExpression input = FunctionParser.Parse(evalInputTextBox.Text);
                IExpression function = FunctionParser.Parse(currentFunction.yExpression);
                // Expressions evaluate without arguments, so x is bound as a global variable for
                // this one evaluation and removed afterwards.
                VariableExpression.Define("x", input.Evaluate());
                evalOutputTextBox.Text = function.Evaluate().ToString();
                VariableExpression.Undefine("x");
            }
            catch
            {
            }
        }

        private void Plot()
        {
            try
            {
                plotBusyIndicator.IsBusy = true;

                Function function = CurrentFunction;

                // Copies the function into a local first, because the DoWork lambda runs on
                // another thread.
                worker = new BackgroundWorker();
                worker.RunWorkerCompleted += (s, e) =>
                    {
                        if (e.Error != null)
                            ShowErrors(e.Error.Message);
                        // Marshals back through the dispatcher before clearing the busy flag,
                        // since the indicator belongs to the UI thread.
                        plotBusyIndicator.Dispatcher.BeginInvoke(() => plotBusyIndicator.IsBusy = false);
                    };
                
                worker.DoWork += (s, e) =>
                    {
                        DoPlot(function);
                        // Keeps the busy indicator on for one second after drawing ends.
                        Thread.Sleep(1000);
                    };
                worker.RunWorkerAsync();
            }
            catch (FunctionParserException ex)
            {
                string message = ex.Message;
                if (ex.InnerException != null)
                    message = message + "\n" + ex.InnerException.Message;

                ShowErrors("Failed to graph equation.\n" + message);
            }
        }

        private void DoPlot(Function  function)
        {
            plotter.Plot(screenCanvas, function);
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            //for 3D plot zooming via mouse wheel won't work because of the event wiring to control the point of view.
            if (ActiveFunctionType == FunctionType.ThreeDP)  
                return;
            
            double boost = 1;
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control ||
                (Keyboard.Modifiers & ModifierKeys.Apple) == ModifierKeys.Apple)
                boost = 0.5;

            // One wheel step of 120 gives e, about 2.718. With Ctrl or Apple held, a step up
            // passes 1.359, and a step down passes 0.368 divided by 0.5, which is 0.736.
            double zoomFactor = Math.Exp(e.Delta / 120.0); //120 is the mouse wheel's step width
            if (e.Delta > 0)
                Zoom(zoomFactor * boost);
            else
                Zoom(zoomFactor / boost);

            e.Handled = true;
        }

        private void Zoom(double scale)
        {
            // The plotter gets the inverse factor, so a factor of 2.718 becomes Scale(0.368).
            plotter.Scale(1 / scale);
        }

        private string ScaleString(double value, double scale)
        {
            // For example, value 2.5 with scale 4 returns "10".
            return (value * scale).ToString();
        }

        private void graphicsTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded)
                return;

            // Tab 3 would parse as Polar, so this return keeps Polar from ever becoming the active
            // kind.
            if (graphicsTabControl.SelectedIndex == 3)
                return;

            // The index text parses as the enum's numeric value: 0 is TwoD, 1 is TwoDP, 2 is
            // ThreeDP and 4 is IsoSurface.
            if (Enum.TryParse<FunctionType>(graphicsTabControl.SelectedIndex.ToString(), out ActiveFunctionType))
                PopulateSamples(ActiveFunctionType);
        }

        private Function CurrentFunction 
        {
            get
            {
                // Kinds without a data form (Polar, IsoSurface, Unknown) read as null, and setting
                // them has no effect.
                switch (ActiveFunctionType)
                {
                    case FunctionType.TwoD: return Data2D.CurrentItem as Function;
                    case FunctionType.TwoDP: return Data2DP.CurrentItem as Function;
                    case FunctionType.ThreeDP: return Data3D.CurrentItem as Function;
                }
                return null;
            }
            set
            {
                switch (ActiveFunctionType)
                {
                    case FunctionType.TwoD: Data2D.CurrentItem = value; break;
                    case FunctionType.TwoDP: Data2DP.CurrentItem = value; break;
                    case FunctionType.ThreeDP: Data3D.CurrentItem = value; break;
                }
            }
        }

        private void DataForm_EditEnded(object sender, DataFormEditEndedEventArgs e)
        {
            DataForm form = sender as DataForm;
            // Stores the edited item into whichever slot ActiveFunctionType selects, then plots
            // it.
            if (form != null)
                CurrentFunction = form.CurrentItem as Function;

            Plot();
        }

    }
}
