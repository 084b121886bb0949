/*
 * Runs a calculator and function plotter as one user control: keypad and keyboard handlers build
 * an expression string in whichever text box last had focus, and the immediate box evaluates it,
 * differentiates it or finds its roots, echoing results into a syntax-highlighted output area. A
 * shared "ans" variable and an in-memory total carry results between calculations. The graphing
 * side switches among 2D, 2D parametric and 3D parametric modes by showing or collapsing input
 * boxes. Plot later reads those visibilities to decide which kind of Function to build and hand to
 * Plotter, so the Show methods and Plot must stay in step. Zoom, reset and samples all rewrite the
 * same limit text boxes that Plot reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GraphingCalculator.Graphics;
using SyntaxHighlighting;

namespace GraphingCalculator
{
    public partial class Main : UserControl
    {
        /// <summary>
        /// Name of the variable that always holds the last constant result; AppendText and
        /// ComputeAnswer insert it into expressions so a calculation can continue from the previous
        /// one.
        /// </summary>
        private const string answerKey = "ans";

        /// <summary>
        /// Target of every Buffer read and write. It starts as a detached box and is replaced by
        /// the real text box on the first focus event, so keypad presses before any focus go
        /// nowhere visible.
        /// </summary>
        TextBox focusedBox = new TextBox();

        /// <summary>
        /// Simplified result of the last successful computation; reset to the constant 0 on a parse
        /// error.
        /// </summary>
        private IExpression lastAnswer;
        /// <summary>
        /// Running total for the memory keys; null means empty, which MemoryAppend and MemoryRecall
        /// test for.
        /// </summary>
        private IExpression memory;
        /// <summary>
        /// Set on every text box focus; decides whether Enter computes (immediate box) or plots
        /// (any other box).
        /// </summary>
        private bool immediateIsFocused;
        /// <summary>
        /// Function last built by Plot; Reset looks up its type and name among the samples.
        /// </summary>
        private Function ActiveFunction;
        /// <summary>
        /// Mode of the last successful plot; reopening the graphing menu returns to this mode, and
        /// the mouse wheel skips zooming when it is 3D.
        /// </summary>
        private FunctionType lastRendered;
        /// <summary>
        /// Fixed seed, so the random key produces the same sequence of numbers on every run.
        /// </summary>
        private Random rnd = new Random(5);


        public Main()
        {
            InitializeComponent();
            memory = null;
            lastAnswer = new ConstantExpression(0);

            // Defining "ans" as 0 up front lets an expression that uses it, or an operator pressed
            // on an empty buffer, evaluate before any answer exists.
            VariableExpression.Define(answerKey, 0);

            Loaded += Main_Loaded;
            graphingMenuOnOffButton.IsChecked = false;
        }

        /// <summary>
        /// General application load, stuff that needs the full load to have finished to work is done under this.
        /// </summary>
        private void Main_Loaded(object sender, RoutedEventArgs e)
        {
            //set focus to input box
            immediate.Focus();

            // Plotter.Initialize and the default limits run here rather than in the constructor
            // because they need the screen element fully loaded.
            screen.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFEEEEEE"));
            Plotter.Initialize(screen);
            Initialize();

            // The sample list starts in 2D mode to match the default graphing menu.
            PopulateSamples(FunctionType.TwoD);
            ShowScreenText();
        }

        /// <summary>
        /// Used by any form of initialization that does not fit with Main
        /// </summary>
        private void Initialize()
        {
            // Default limits are text, not numbers, because every limit box is parsed as an
            // expression; "10pi" and "pi/24" work only because the XMin-style getters simplify the
            // parsed text to a constant.
            xMin.Text = "-10";
            xMax.Text = "10";
            yMin.Text = "-10";
            yMax.Text = "10";
            tMin.Text = "0";
            tMax.Text = "10pi";
            tStep.Text = "pi/24";
            uGrid.Text = "24";
            vGrid.Text = "48";
        }

        private void ShowScreenCanvas()
        {
            screenCanvas.Visibility = Visibility.Visible;
            textScrollViewer.Visibility = Visibility.Collapsed;
            // Collapsing the graphing menu matters here: Plot decides the mode from which function
            // boxes are visible, not from the menu itself.
            HideGraphicsMenu();
            immediate.Focus();
        }

        private void ShowScreenText()
        {
            screen.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFEEEEEE"));

            screenCanvas.Visibility = Visibility.Collapsed;
            textScrollViewer.Visibility = Visibility.Visible;
            HideGraphicsMenu();
        }
        private void HideScreenText()
        {
            textScrollViewer.Visibility = Visibility.Collapsed;
        }

        private void ShowGraphicsMenu()
        {
            // The graphics menu shares the screen area, so both the text output and the plot
            // canvas are collapsed before it appears.
            screen.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFEEEEEE"));

            // hide the components unrelated to graphics
            HideScreenText();
            screenCanvas.Visibility = Visibility.Collapsed;

            // show the graphics menu
            if (graphingMenu.Visibility == Visibility.Collapsed)
            {
                graphMenuAnim.Begin();
            }
            graphingMenu.Visibility = Visibility.Visible;
        }

        private void HideGraphicsMenu()
        {
            // The reverse animation starts, but visibility is collapsed at once rather than when
            // the animation ends.
            graphMenuAnimRev.Begin();
            graphingMenu.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Only fyBox stays visible among the function boxes, which is how Plot recognises 2D mode;
        /// root finding and evaluation are offered only here.
        /// </summary>
        private void ShowFunction2D()
        {
            ShowGraphicsMenu();

            lblxMin.Text = "x|min";
            lblxMax.Text = "x|max";
            lblFy.Text = "y=";

            xBox.Visibility = Visibility.Visible;
            fyBox.Visibility = Visibility.Visible;
            rootToolbarButton.Visibility = Visibility.Visible;
            evaluateButton.Visibility = Visibility.Visible;
            rootNumPadButton.IsEnabled = true;

            fxBox.Visibility = Visibility.Collapsed;
            fzBox.Visibility = Visibility.Collapsed;
            yBox.Visibility = Visibility.Collapsed;
            tBox.Visibility = Visibility.Collapsed;
            gridBox.Visibility = Visibility.Collapsed;
            evalBox.Visibility = Visibility.Collapsed;
            PopulateSamples(FunctionType.TwoD);
        }

        /// <summary>
        /// fxBox and fyBox are visible but fzBox is collapsed, which Plot reads as 2D parametric
        /// mode; the x and y limit boxes are relabelled but still feed xMin, xMax, yMin and yMax.
        /// </summary>
        private void ShowFunction2DP()
        {
            ShowGraphicsMenu();

            lblxMin.Text = "x|min";
            lblxMax.Text = "x|max";
            lblyMin.Text = "y|min";
            lblyMax.Text = "y|max";
            lblFx.Text = "x( t )=";
            lblFy.Text = "y( t )=";

            yBox.Visibility = Visibility.Visible;
            xBox.Visibility = Visibility.Visible;
            tBox.Visibility = Visibility.Visible;
            fxBox.Visibility = Visibility.Visible;
            fyBox.Visibility = Visibility.Visible;
            rootNumPadButton.IsEnabled = false;

            rootToolbarButton.Visibility = Visibility.Collapsed;
            fzBox.Visibility = Visibility.Collapsed;
            gridBox.Visibility = Visibility.Collapsed;
            evalBox.Visibility = Visibility.Collapsed;
            evaluateButton.Visibility = Visibility.Collapsed;
            PopulateSamples(FunctionType.TwoDP);
        }

        /// <summary>
        /// fzBox is visible, which Plot checks first, so this mode wins over the others; the x and
        /// y limit boxes now carry u and v ranges and the grid box carries the mesh counts.
        /// </summary>
        private void ShowFunction3DP()
        {
            ShowGraphicsMenu();

            lblxMin.Text = "u|Min";
            lblxMax.Text = "u|Max";
            lblyMin.Text = "v|Min";
            lblyMax.Text = "v|Max";
            lblFx.Text = "x( u,v )=";
            lblFy.Text = "y( u,v )=";
            lblFz.Text = "z( u,v )=";

            yBox.Visibility = Visibility.Visible;
            xBox.Visibility = Visibility.Visible;
            gridBox.Visibility = Visibility.Visible;
            fxBox.Visibility = Visibility.Visible;
            fyBox.Visibility = Visibility.Visible;
            fzBox.Visibility = Visibility.Visible;
            rootNumPadButton.IsEnabled = false;

            rootToolbarButton.Visibility = Visibility.Collapsed;
            tBox.Visibility = Visibility.Collapsed;
            evalBox.Visibility = Visibility.Collapsed;
            evaluateButton.Visibility = Visibility.Collapsed;

            PopulateSamples(FunctionType.ThreeDP);
        }

        /// <summary>
        /// The three mode buttons act as a radio group by hand: each click unchecks the other two.
        /// </summary>
        private void btnGraphing2D_Click(object sender, RoutedEventArgs e)
        {
            ShowFunction2D();

            btnGraphing2DP.IsChecked = false;
            btnGraphing3DP.IsChecked = false;
        }

        private void btnGraphing2DP_Click(object sender, RoutedEventArgs e)
        {
            ShowFunction2DP();

            btnGraphing2D.IsChecked = false;
            btnGraphing3DP.IsChecked = false;
        }

        private void btnGraphing3DP_Click(object sender, RoutedEventArgs e)
        {
            ShowFunction3DP();
            btnGraphing2D.IsChecked = false;
            btnGraphing2DP.IsChecked = false;
        }

        private void graphNone_Selected(object sender, RoutedEventArgs e)
        {
            ShowScreenText();
        }

        private void textModeButton_Click(object sender, RoutedEventArgs e)
        {
            ShowScreenText();
            graphingMenuOnOffButton.IsChecked = false;
        }

        private void graphingMenuOnOffButton_Checked(object sender, RoutedEventArgs e)
        {
            graphingMenuOnOffButton.Content = "«";
            textModeButton.Visibility = Visibility.Visible;
            resetButton.Visibility = Visibility.Visible;

            // The handlers are called with null arguments because none of them reads sender or e;
            // an unmatched lastRendered leaves the menu open in its current mode.
            graphMenuAnim.Begin();
            switch (lastRendered)
            {
                case FunctionType.TwoD:
                    btnGraphing2D_Click(null, null);
                    break;
                case FunctionType.TwoDP:
                    btnGraphing2DP_Click(null, null);
                    break;
                case FunctionType.ThreeDP:
                    btnGraphing3DP_Click(null, null);
                    break;
            }
        }

        private void graphingMenuOnOffButton_Unchecked(object sender, RoutedEventArgs e)
        {
            graphingMenuOnOffButton.Content = "»";
            textModeButton.Visibility = Visibility.Collapsed;
            resetButton.Visibility = Visibility.Collapsed;
            rootToolbarButton.Visibility = Visibility.Collapsed;

            // textModeButton_Click sets IsChecked to false again, but the button is already
            // unchecked here, so this handler is not re-entered.
            graphMenuAnimRev.Begin();
            textModeButton_Click(null, null);
        }

        private void ShowErrors(string Message)
        {
            // Errors always drop back to the text screen so the message appended to the output is
            // visible.
            graphMenuAnimRev.Begin();
            ShowScreenText();
            ScreenBuffer += "Error! " + Message + "\n";
        }

        // methods that reset plot and set limits for plotting for each sample or function
        private void ResetPlot(object sender, RoutedEventArgs e)
        {
            // Reset only rewrites the limit boxes, so Plot is needed to redraw with them.
            Reset();
            Plot();
        }

        private void ResetLimits(object sender, RoutedEventArgs e)
        {
            Reset();
            screen.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFEEEEEE"));
        }

        private void Reset()
        {
            // Reset works only after something has been plotted and only when the plotted name
            // matches a stored sample; otherwise the limit boxes are left as they are.
            if (this.ActiveFunction == null) { return; }

            Function resetFunction = FindSample(this.ActiveFunction);

            if (resetFunction == null) { return; }

            // Only the fields that LoadSample fills for that type are restored; the expression
            // boxes are left unchanged, so edits to the formula survive a reset.
            switch (this.ActiveFunction.type)
            {
                case FunctionType.Polar: // same as IsoSurface
                case FunctionType.IsoSurface:
                    return;

                case FunctionType.TwoD:
                    xMin.Text = resetFunction.xMin;
                    xMax.Text = resetFunction.xMax;
                    break;

                case FunctionType.TwoDP:
                    xMin.Text = resetFunction.xMin;
                    xMax.Text = resetFunction.xMax;
                    yMin.Text = resetFunction.yMin;
                    yMax.Text = resetFunction.yMax;
                    tMin.Text = resetFunction.tMin;
                    tMax.Text = resetFunction.tMax;
                    tStep.Text = resetFunction.tStep;
                    break;

                case FunctionType.ThreeDP:
                    xMin.Text = resetFunction.xMin;
                    xMax.Text = resetFunction.xMax;
                    yMin.Text = resetFunction.yMin;
                    yMax.Text = resetFunction.yMax;
                    uGrid.Text = resetFunction.xGrid;
                    vGrid.Text = resetFunction.yGrid;
                    // For 3D the plotter's own view state is also reset, not just the text boxes.
                    Plotter.Reset3D();
                    break;
            }
        }

        /// <summary>
        /// Finds in the stored samples an exact match of this function. Samples are unique based on
        /// type (2D, 2DP, etc) and on name (with case insensitivity).
        /// </summary>
        /// <param name="function">A function we are looking for on the stored samples</param>
        /// <returns>Returns an exact match of this function from the stored samples</returns>
        private Function FindSample(Function function)
        {
            // Only samples of the same type are searched, and the first case-insensitive name
            // match is returned; the name comes from the title box that Plot copies into
            // ActiveFunction.
            foreach (Function sample in Samples.Load(function.type))
            {
                if (sample.Name.ToLower() == function.Name.ToLower())
                {
                    return sample;
                }
            }

            return null;
        }

        // below are append functions to append key value on screen
        private void AppendSin(object sender, RoutedEventArgs args) { AppendText("sin("); }
        private void AppendCos(object sender, RoutedEventArgs args) { AppendText("cos("); }
        private void AppendTan(object sender, RoutedEventArgs args) { AppendText("tan("); }
        private void AppendPow2(object sender, RoutedEventArgs args) { AppendText("^2"); }
        private void AppendPow(object sender, RoutedEventArgs args) { AppendText("^"); }
        private void AppendPi(object sender, RoutedEventArgs args) { AppendText("pi"); }
        private void AppendE(object sender, RoutedEventArgs args) { AppendText("e"); }
        private void AppendFoo(object sender, RoutedEventArgs args) { AppendText("foo"); }
        private void AppendX(object sender, RoutedEventArgs args) { AppendText("x"); }
        private void AppendT(object sender, RoutedEventArgs args) { AppendText("t"); }
        private void AppendU(object sender, RoutedEventArgs args) { AppendText("u"); }
        private void AppendV(object sender, RoutedEventArgs args) { AppendText("v"); }
        private void AppendLog(object sender, RoutedEventArgs e) { AppendText("Log("); }
        private void AppendLn(object sender, RoutedEventArgs e) { AppendText("Ln("); }
        private void AppendSinh(object sender, RoutedEventArgs e) { AppendText("sinh("); }
        private void AppendCosh(object sender, RoutedEventArgs e) { AppendText("cosh("); }
        private void AppendTanh(object sender, RoutedEventArgs e) { AppendText("tanh("); }
        private void AppendExp(object sender, RoutedEventArgs e) { AppendText("e^("); }
        private void AppendSgn(object sender, RoutedEventArgs e) { AppendText("sgn("); }
        private void AppendAbs(object sender, RoutedEventArgs e) { AppendText("abs("); }
        private void AppendPowTen(object sender, RoutedEventArgs e) { AppendText("10^("); }
        private void AppendInverse(object sender, RoutedEventArgs e) { AppendText("^(-1)"); }
        private void AppendFactorial(object sender, RoutedEventArgs e) { AppendText("!"); }
        /// <summary>
        /// The generator is reseeded from its own next value before each draw, and the number is
        /// inserted as its string form, so it parses back as an ordinary constant.
        /// </summary>
        private void AppendRandom(object sender, RoutedEventArgs e) { rnd = new Random(rnd.Next()); AppendText(rnd.NextDouble().ToString()); }
        /// <summary>
        /// Square root is entered as a power of one half, so it works through the power operator
        /// rather than a separate function.
        /// </summary>
        private void AppendRoot(object sender, RoutedEventArgs e) { AppendText("^(0.5)"); }

        private void Append0(object sender, RoutedEventArgs args) { AppendText("0"); }
        private void Append1(object sender, RoutedEventArgs args) { AppendText("1"); }
        private void Append2(object sender, RoutedEventArgs args) { AppendText("2"); }
        private void Append3(object sender, RoutedEventArgs args) { AppendText("3"); }
        private void Append4(object sender, RoutedEventArgs args) { AppendText("4"); }
        private void Append5(object sender, RoutedEventArgs args) { AppendText("5"); }
        private void Append6(object sender, RoutedEventArgs args) { AppendText("6"); }
        private void Append7(object sender, RoutedEventArgs args) { AppendText("7"); }
        private void Append8(object sender, RoutedEventArgs args) { AppendText("8"); }
        private void Append9(object sender, RoutedEventArgs args) { AppendText("9"); }
        private void AppendLParen(object sender, RoutedEventArgs args) { AppendText("("); }
        private void AppendRParen(object sender, RoutedEventArgs args) { AppendText(")"); }
        private void AppendMult(object sender, RoutedEventArgs args) { AppendText("*"); }
        private void AppendDiv(object sender, RoutedEventArgs args) { AppendText("/"); }
        private void AppendAdd(object sender, RoutedEventArgs args) { AppendText("+"); }
        private void AppendMinus(object sender, RoutedEventArgs args) { AppendText("-"); }
        private void AppendDecimal(object sender, RoutedEventArgs args) { AppendText("."); }

        private void AppendNegate(object sender, RoutedEventArgs args)
        {
            // Toggles a trailing minus: the first press appends "-", a second press straight after
            // removes it. On an empty buffer AppendText turns the minus into "ans-", and a second
            // press trims it back to "ans".
            if (Buffer.Length == 0 || Buffer[Buffer.Length - 1] != '-') //check if it is negative
            {
                AppendText("-");
            }
            else //we know we are negative
            {
                Buffer = Buffer.Substring(0, (Buffer.Length - 1));
            }
        }

        private void AppendAns(object sender, RoutedEventArgs args)
        {
            AppendText(answerKey);
        }

        private void Clear(object sender, RoutedEventArgs args)
        {
            // The output area is cleared only once it has content; the focused input is always
            // emptied.
            if (screenText.SourceCode != null)
            {
                screenText.Text = "";
            }
            Buffer = String.Empty;
        }

        private void MemoryAppend(object sender, RoutedEventArgs args)
        {
            // ComputeAnswer echoes and evaluates the current buffer (or "ans" when empty), so M+
            // also prints the input line before the running total.
            if (ComputeAnswer())
            {
                // only store constant expressions in memory
                if (lastAnswer is ConstantExpression)
                {
                    if (memory == null)
                    {
                        memory = lastAnswer;
                    }
                    else
                    {
                        // Adding and then simplifying keeps memory a single value rather than a
                        // growing chain of sums.
                        memory = new AddExpression(memory, lastAnswer);
                        memory = memory.Simplify();
                    }
                    ScreenBuffer = ScreenBuffer + memory.ToString() + "\n";
                }
                else
                {
                    ScreenBuffer += "Cannot store this value in memory\n";
                }
            }
        }

        private void MemoryRecall(object sender, RoutedEventArgs args)
        {
            if (memory != null)
            {
                AppendText(memory.ToString());
            }
        }

        private void MemoryClear(object sender, RoutedEventArgs args)
        {
            memory = null;
        }

        // used by various METHODS which need function selection from predefined functions
        private void PopulateSamples(FunctionType sampleCategory)
        {
            // The query is deferred, so Samples.Load runs when the combo box enumerates it;
            // sorting by name gives a stable listing per mode.
            comboSamples.ItemsSource = from sample in Samples.Load(sampleCategory)
                                       orderby sample.Name
                                       select sample;
        }

        private void comboSamples_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, for example after the item source has
            // been replaced by PopulateSamples.
            if (comboSamples.SelectedIndex != -1)
            {
                LoadSample((Function)comboSamples.SelectedItem);
            }
        }

        private void LoadSample(Function function)
        {
            // Each case fills only the boxes that the matching Show method makes visible; types
            // other than these three leave the boxes unchanged.
            switch (function.type)
            {
                // strictly for y(x) functions
                case FunctionType.TwoD:
                    yFunction.Text = function.yExpression;
                    xMin.Text = function.xMin;
                    xMax.Text = function.xMax;
                    break;

                // for x(t), y(t) parametric functions
                case FunctionType.TwoDP:
                    xFunction.Text = function.xExpression;
                    yFunction.Text = function.yExpression;
                    xMin.Text = function.xMin;
                    xMax.Text = function.xMax;
                    yMin.Text = function.yMin;
                    yMax.Text = function.yMax;
                    tMin.Text = function.tMin;
                    tMax.Text = function.tMax;
                    tStep.Text = function.tStep;
                    break;

                // for x(u,v), y(u,v), z(u,v) parametric functions
                case FunctionType.ThreeDP:
                    xFunction.Text = function.xExpression;
                    yFunction.Text = function.yExpression;
                    zFunction.Text = function.zExpression;
                    xMin.Text = function.xMin;
                    xMax.Text = function.xMax;
                    yMin.Text = function.yMin;
                    yMax.Text = function.yMax;
                    uGrid.Text = function.xGrid;
                    vGrid.Text = function.yGrid;
                    break;
            }

            // The title becomes the ActiveFunction name on the next plot, which is what Reset uses
            // to find this sample again.
            if (!String.IsNullOrEmpty(function.Name))
            {
                this.titleTextBox.Text = function.Name;
            }
        }

        private void rootFinder_Click(object sender, RoutedEventArgs e)
        {
            string rootText;
            try
            {
                // Any exception, including limits that do not simplify to constants, becomes a
                // single error message.
                rootText = FindRoots();
            }
            catch (Exception)
            {
                ShowErrors("Failed to find roots.");
                return;
            }
            // An empty string means no roots were found in the range, and nothing is shown.
            if (!String.IsNullOrEmpty(rootText))
            {
                // Both root buttons share this handler; the sender's name picks the output. The
                // toolbar button redraws the 2D graph and writes the roots onto it at the top
                // left, while the other button prints them to the text screen. The sender must be
                // a Button for the cast.
                if (((Button)sender).Name == "rootToolbarButton")
                {
                    ShowFunction2D();
                    Plot();
                    Plotter.DrawText(rootText, new Point(10, 10));
                }
                else
                {
                    ShowScreenText();
                    ScreenBuffer += rootText;
                }
            }
        }

        private string FindRoots()
        {
            RealFunction function = new RealFunction(yFunction.Text);

            // The tolerance is a shared static setting, so it is set before every search; results
            // are rounded to six places to match it.
            RealRootFinder.Tolerance = 0.000001;
            List<double> roots = RealRootFinder.FindFirstFiveRoots(function, XMin, XMax);
            string encoded = "";

            int rootCount = 1;
            foreach (double root in roots)
            {
                // Each root gets its own line, for example a root near 1.4142135 becomes "Root1
                // =1.414214".
                encoded += "Root" + rootCount++ + "  =" + Math.Round(root, 6) + Environment.NewLine;
            }
            return encoded;
        }

        private void Evaluate(object sender, RoutedEventArgs e)
        {
            // A visible fyBox is treated as 2D mode here, though the parametric modes also show
            // fyBox.
            if (fyBox.Visibility == Visibility.Visible)// mode 2D        
            {
                Evaluate2D();
            }
        }

        private void Evaluate2D()
        {
            try
            {
                evalMin.Text = string.Empty;
                evalMax.Text = string.Empty;

                // Rejects a standalone t, u or v in either case, meaning a letter with no letter
                // on either side: "sin(t)" is refused, while "tan(x)" passes because its t is
                // followed by a.
                if (Regex.IsMatch(yFunction.Text, @"(?<!\p{L})[tuv](?!\p{L})", RegexOptions.IgnoreCase))
                {
                    ShowErrors("Only variable 'x' is accepted in 2D functions.");
                    return;
                }

                // The expression is parsed once and evaluated twice, with x redefined between the
                // two evaluations to the current x limits.
                IExpression e2D = FunctionParser.Parse(yFunction.Text);
                VariableExpression.Define("x", this.XMin);
                double evalMin2D = e2D.Evaluate();
                VariableExpression.Define("x", this.XMax);
                double evalMax2D = e2D.Evaluate();

                evalMin.Text = evalMin2D.ToString();
                evalMax.Text = evalMax2D.ToString();

                evalBox.Visibility = Visibility.Visible;
                // x is undefined on both paths, so a failed evaluation does not leave x set to a
                // limit value.
                VariableExpression.Undefine("x");
            }
            catch
            {
                evalBox.Visibility = Visibility.Collapsed;
                VariableExpression.Undefine("x");
                ShowErrors("Failed to evaluate the function.");
            }
        }

        private void Graph(object sender, RoutedEventArgs args)
        {
            Plot();
        }
        private void Plot()
        {
            try
            {
                // Checks run from the mode with the most boxes down, because 3D also shows fxBox
                // and fyBox and 2D parametric also shows fyBox; reordering them would plot the
                // wrong kind of function.
                if (fzBox.Visibility == Visibility.Visible)
                {
                    ActiveFunction = new Function(titleTextBox.Text,
                        xFunction.Text, yFunction.Text, zFunction.Text,
                        xMin.Text, xMax.Text, yMin.Text, yMax.Text, uGrid.Text, vGrid.Text, 0);
                }
                else if (fxBox.Visibility == Visibility.Visible)
                {
                    ActiveFunction = new Function(titleTextBox.Text,
                        xFunction.Text, yFunction.Text,
                        xMin.Text, xMax.Text, yMin.Text, yMax.Text,
                        tMin.Text, tMax.Text, tStep.Text);
                }
                else if (fyBox.Visibility == Visibility.Visible)
                {
                    ActiveFunction = new Function(titleTextBox.Text,
                        yFunction.Text,
                        xMin.Text, xMax.Text, yMin.Text, yMax.Text);
                }
                else
                {
                    ShowScreenText();
                    ScreenBuffer += "There are no active functions to graph.\n";
                    return;
                }

                // lastRendered changes only after Plotter.Plot returns, so a failed plot keeps the
                // previous mode.
                Plotter.Plot(screenCanvas, ActiveFunction);
                lastRendered = ActiveFunction.type;
                ShowScreenCanvas();
            }
            catch (FunctionParserException message)
            {
                string mesg = message.Message;
                if (message.InnerException != null)
                {
                    mesg = mesg + "\n" + message.InnerException.Message;
                }
                ShowErrors("Failed to graph equation.\n" + mesg);
            }
        }

        /// <summary>
        /// Each limit getter parses its box afresh and simplifies it; the cast succeeds only when
        /// the result is a constant. For example "10pi" simplifies to about 31.4159, while "x+1"
        /// raises an invalid cast exception.
        /// </summary>
        private double XMin
        {
            get
            {
                IExpression xmin = FunctionParser.Parse(this.xMin.Text).Simplify();// parse xMin function
                return ((ConstantExpression)xmin).Value;
            }
        }
        private double XMax
        {
            get
            {
                IExpression xmax = FunctionParser.Parse(this.xMax.Text).Simplify();// parse xMax function
                return ((ConstantExpression)xmax).Value;
            }
        }
        private double YMin
        {
            get
            {
                IExpression ymin = FunctionParser.Parse(this.yMin.Text).Simplify();// parse yMin function
                return ((ConstantExpression)ymin).Value;
            }
        }
        private double YMax
        {
            get
            {
                IExpression ymax = FunctionParser.Parse(this.yMax.Text).Simplify(); // parse yMax function
                return ((ConstantExpression)ymax).Value;
            }
        }
        private double TMin2D
        {
            get
            {
                IExpression tmin = (FunctionParser.Parse(this.tMin.Text)).Simplify();
                return ((ConstantExpression)tmin).Value;
            }
        }
        private double TMax2D
        {
            get
            {
                IExpression tmax = (FunctionParser.Parse(this.tMax.Text)).Simplify();
                return ((ConstantExpression)tmax).Value;
            }
        }
        private double TStep2D
        {
            get
            {
                IExpression tstep = (FunctionParser.Parse(this.tStep.Text)).Simplify();
                return ((ConstantExpression)tstep).Value;
            }
        }
        private int XGrid
        {
            get
            {
                IExpression x = FunctionParser.Parse(this.uGrid.Text).Simplify();
                // The grid counts are truncated toward zero, so "24.9" gives 24.
                return (int)((ConstantExpression)x).Value;
            }
        }
        private int YGrid
        {
            get
            {
                IExpression y = FunctionParser.Parse(this.vGrid.Text).Simplify();
                return (int)((ConstantExpression)y).Value;
            }
        }

        // differentiates the current expression with respect to x
        private void Differentiate(object sender, RoutedEventArgs args)
        {
            // The input line is echoed before parsing, so it appears in the output even when
            // parsing fails.
            ScreenBuffer = ScreenBuffer + "» d/dx(" + Buffer.Trim() + ")\n";
            ShowScreenText();

            try
            {
                IExpression expression = FunctionParser.Parse(this.Buffer);
                // Differentiation is always with respect to x, whatever variables the expression
                // uses.
                expression = expression.Differentiate("x").Simplify();
                ScreenBuffer = ScreenBuffer + expression.ToString() + "\n";
                Buffer = String.Empty;
            }
            catch (FunctionParserException)
            {
                ScreenBuffer += "Error!\n";
                Buffer = String.Empty;
            }

        }

        private void Compute(object sender, RoutedEventArgs e)
        {
            if (ComputeAnswer())
            {
                // The buffer is cleared only on success; ComputeAnswer already clears it on a
                // parse error.
                ScreenBuffer = ScreenBuffer + lastAnswer.ToString().Trim() + "\n";
                Buffer = String.Empty;
            }
        }

        private bool ComputeAnswer()
        {
            // Calculations always run against the immediate box, so focus moves there before
            // Buffer is read.
            immediate.Focus();
            Buffer = Buffer.Trim();
            if (Buffer.Length <= 0)
            {
                // An empty input re-evaluates the last answer.
                Buffer = answerKey;
            }
            if (!string.IsNullOrEmpty(ScreenBuffer))
            {
                textScrollViewer.ScrollToBottom();
            }
            // The ScreenBuffer setter reformats the whole text each time, so every echo rewrites
            // the output area rather than appending to it.
            ScreenBuffer = ScreenBuffer + "» " + Buffer.Trim() + "\n";
            ShowScreenText();
            try
            {
                IExpression result = FunctionParser.Parse(Buffer);
                if (result != null)
                {
                    lastAnswer = result.Simplify();
                    // Only constant results update "ans"; a symbolic result is kept in lastAnswer
                    // but leaves the variable at its previous value.
                    if (lastAnswer is ConstantExpression)
                    {
                        VariableExpression.Define(answerKey, ((ConstantExpression)lastAnswer).Value);
                    }
                    return true;
                }
                else
                {
                    // A null parse result returns false without echoing an error or clearing the
                    // buffer.
                    return false;
                }
            }
            catch (FunctionParserException)
            {
                ScreenBuffer += "Error!\n";
                // A parse error resets both lastAnswer and the "ans" variable to 0, so later
                // calculations that use "ans" start from zero.
                lastAnswer = new ConstantExpression(0);
                VariableExpression.Define(answerKey, 0);
                Buffer = String.Empty;
                return false;
            }
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    if (immediateIsFocused)
                    {
                        Compute(sender, null);
                    }
                    else
                    {
                        Plot();
                    }
                    // Enter is marked handled so the text box does not also receive it.
                    e.Handled = true;
                    break;
                case Key.Escape:
                    Buffer = String.Empty;
                    e.Handled = true;
                    break;
                case Key.D2:
                    // With Shift held, the 2 key inserts "^2" and is marked handled, so the
                    // character the keyboard would type is suppressed.
                    if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        AppendPow2(sender, null);
                        e.Handled = true;
                    }
                    break;
            }
        }

        private void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            // Focus on the output area is bounced back to the immediate box, so the output never
            // becomes the Buffer target.
            immediateIsFocused = sender.Equals(immediate);
            if (sender.Equals(screenText))
            {
                immediate.Focus();
            }
            else
            {
                focusedBox = (TextBox)sender;
            }
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel does nothing while in 3D mode or while the graphing menu is open.
            if (this.lastRendered == FunctionType.ThreeDP)
            {
                return;     // do not scale 3D graph
            }
            if (graphingMenu.Visibility == Visibility.Visible)
            {
                return;
            }

            // Holding Ctrl or the Windows key halves the zoom step in both directions.
            double mul = 1;
            if (((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) || ((Keyboard.Modifiers & ModifierKeys.Windows) == ModifierKeys.Windows))
            {
                mul = 0.5;
            }

            // One notch of 120 gives exp(1) ≈ 2.718 and Zoom turns it into a factor of about 0.368
            // on every limit, zooming in. With Ctrl the factor is 1/(2.718·0.5) ≈ 0.736. A notch
            // down gives exp(-1)/0.5 ≈ 0.736, which becomes a factor of about 1.359.
            if (e.Delta > 0)
            {
                Zoom(Math.Exp((double)e.Delta / 120) * mul);
            }
            else
            {
                Zoom(Math.Exp((double)e.Delta / 120) / mul);
            }

            e.Handled = true;
        }

        private void Zoom(double scale)
        {
            // Inverting the scale makes a factor above one shrink the limits, so wheel up zooms
            // in.
            scale = 1 / scale; // output you way zoom into the graph intuitively

            try
            {
                // All four limits are read before any box is written, so a non-constant limit
                // aborts the zoom with every box unchanged.
                double xmin = this.XMin, xmax = this.XMax, ymin = this.YMin, ymax = this.YMax;
                // Limits are scaled about the origin rather than the window's centre, so an
                // off-centre window drifts toward zero as it zooms.
                this.xMin.Text = (xmin * scale).ToString();
                this.xMax.Text = (xmax * scale).ToString();
                this.yMax.Text = (ymax * scale).ToString();
                this.yMin.Text = (ymin * scale).ToString();
            }
            catch (Exception)
            {
                return;     // a limit box holds no constant: no zoom
            }
            // The plotter is rescaled only after the limit boxes hold the new values.
            Plotter.Scale(scale);
        }

        private void OnCanvasMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void OnCanvasMouseMove(object sender, MouseEventArgs e) { }

        private void OnCanvasMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void OnCanvasRightClick(object sender, MouseEventArgs e)
        {
        }

        private void ZoomViewportTo(Rect canvasSelection)
        {
        }

        private void AppendText(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return;
            }
            // An operator typed into an empty buffer is applied to the previous answer, so "+"
            // starts the buffer as "ans+".
            if (String.IsNullOrEmpty(Buffer))
            {
                if (text == "+" || text == "-" || text == "*" || text == "/")
                {
                    text = answerKey + text;
                }
            }
            Buffer += text;
        }

        private string Buffer
        {
            get { return this.focusedBox.Text; }
            set
            {
                // Writing also focuses the box and places the caret at the end, so keypad input
                // keeps appending.
                this.focusedBox.Text = value;
                this.focusedBox.Focus();
                this.focusedBox.Select(value.Length, 0);
            }
        }
        private string ScreenBuffer
        {
            get
            {
                return this.screenText.Text;
            }
            set
            {
                // The whole text is passed through the math syntax formatter, so the getter
                // returns the plain text that was last formatted.
                screenText.FormatCode(value, LanguageSyntax.Math);
            }
        }

        private void fullscreenButton_Click(object sender, RoutedEventArgs e)
        {
            OnToggleFullScreen(sender, e);
        }

        private void OnToggleFullScreen(object sender, RoutedEventArgs e)
        {
            // Full screen follows the button's checked state rather than flipping the current
            // state, so the two always agree after a click.
            Application.Current.Host.Content.IsFullScreen = FullScreenButton.IsChecked.Value;
        }

        private ToggleButton FullScreenButton
        {
            get
            {
                return fullscreenButton;
            }
            set
            {
                // The Click handler is detached from the old button before the field is replaced,
                // so a swapped-out button no longer toggles full screen.
                if (fullscreenButton != null)
                {
                    fullscreenButton.Click -= OnToggleFullScreen;
                }

                fullscreenButton = value;

                if (fullscreenButton != null)
                {
                    fullscreenButton.Click += OnToggleFullScreen;
                }
            }
        }

    }
}
