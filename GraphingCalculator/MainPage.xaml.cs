/*
 * Runs a calculator and graphing page. Key presses and buttons build expression text in whichever
 * text box last had focus. FunctionParser parses that text, and the input and results are echoed
 * to a screen text box, with "ans" and a memory slot carrying values from one entry to the next.
 * The graphing menu switches among 2D, 2D parametric and 3D parametric modes only by showing or
 * collapsing input boxes, and Plot and Evaluate later work out the mode from that visibility.
 * Limits and grid sizes stay as expression text until properties such as XMin parse them, and
 * Plotter draws the active function onto a canvas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GraphingCalculator.Graphics;
using GraphingClaculator;
using GraphingClaculator.Graphics;
using MathTools;

namespace GraphingCalculator
{
	public partial class MainPage : UserControl
	{
		/// <summary>
		/// Target of the Buffer property. It starts as a detached TextBox that appears nowhere on
		/// the page, so Buffer reads and writes go there until OnTextBoxGotFocus replaces it with a
		/// real box.
		/// </summary>
		private TextBox focusedBox = new TextBox();
		/// <summary>
		/// Variable name under which the last constant result is defined in VariableExpression.
		/// Typing it into an expression reuses that result.
		/// </summary>
		const string answerKey = "ans";
		/// <summary>
		/// Fixed seed, so the sequence from AppendRandom is the same in every session. Reseeding
		/// from rnd.Next() does not change that, because each new seed also comes from this one.
		/// </summary>
		private Random rnd = new Random(5);

		/// <summary>
		/// Simplified result of the last successful ComputeAnswer; it may be non-constant. Only a
		/// constant result is copied into the "ans" variable.
		/// </summary>
		private IExpression lastAnswer;
		/// <summary>
		/// Running sum kept by MemoryAppend; null means empty, which MemoryRecall treats as nothing
		/// to insert.
		/// </summary>
		private IExpression memory;

		/// <summary>
		/// Set by OnTextBoxGotFocus; lets Enter compute when the immediate box is focused and plot
		/// otherwise.
		/// </summary>
		private bool immediateIsFocused;

		/// <summary>
		/// Type of the last successful plot. It decides which mode button reopens with the graphing
		/// menu and turns off wheel zoom after a 3D plot.
		/// </summary>
		FunctionType lastRendered = FunctionType.TwoD;

		/// <summary>
		/// Function built from the text boxes by the last Plot call. Reset looks up its sample by
		/// name.
		/// </summary>
		private Function ActiveFunction;
		private Plotter Plotter = new Plotter();

		#region Initialize
		/// <summary>
		/// Constructor
		/// </summary>
		public MainPage()
		{
			InitializeComponent();

			memory = null;
			lastAnswer = new ConstantExpression( 0.0 );
			// Defines "ans" as 0 at start, so an expression typed before any computation can still
			// refer to it.
			VariableExpression.Define( answerKey, 0.0 );

			Loaded += Main_Loaded;
			graphingMenuOnOffButton.IsChecked = false;
		}

		/// <summary>
		/// Called when this control is fully loaded
		/// </summary>
		private void Main_Loaded( object sender, RoutedEventArgs e )
		{
			immediate.Focus();

			screen.Background = new SolidColorBrush( 
				ColorConverter.ConvertFromString( "#ffeeeeee" )
			);

			// Plotter gets the screen here, before any Plot call can use it.
			Plotter.Initialize( screen );
			Initialize();
			PopulateSamples(FunctionType.TwoD);
			ShowScreenText();

		}

		private void Initialize()
		{
			// Defaults are expression text rather than numbers; "10pi" and "pi/24" reach a value
			// only when TMax2D or TStep2D parses them.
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
		#endregion

		#region Graphing Mode Selection

		private void ShowScreenCanvas()
		{
			screenCanvas.Visibility = Visibility.Visible;
			HideGraphicsMenu();

			immediate.Focus();
		}


		private void ShowScreenText()
		{
			screen.Background = new SolidColorBrush(
				ColorConverter.ConvertFromString( "#ffeeeeee" )
			);

			screenCanvas.Visibility = Visibility.Collapsed;
			HideGraphicsMenu();
		}


		private void HideScreenText()
		{
		}

		private void ShowGraphicsMenu()
		{
			screen.Background = new SolidColorBrush(
				ColorConverter.ConvertFromString( "#ffeeeeee" )
			);

			HideScreenText();

			screenCanvas.Visibility = Visibility.Collapsed;

			// Starts the opening animation only when the menu is collapsed, so switching between
			// modes while it is open does not replay it.
			if ( graphingMenu.Visibility == Visibility.Collapsed )
				graphMenuAnim.Begin();

			graphingMenu.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Starts the reverse animation and collapses the menu at once, so the menu is collapsed
		/// whether or not the animation has finished.
		/// </summary>
		private void HideGraphicsMenu()
		{
			graphMenuAnimRev.Begin();
			graphingMenu.Visibility = Visibility.Collapsed;
		}
		/// <summary>
		/// Plot and Evaluate choose the function kind from these Visible/Collapsed states, so each
		/// mode method must leave exactly its own boxes visible. In 2D, fxBox and fzBox are
		/// collapsed, so Plot falls through to the y=f(x) branch.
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
		/// Makes fxBox visible but not fzBox, which sends Plot to the parametric x(t), y(t)
		/// constructor using the t range boxes.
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
		/// The x and y limit boxes are relabelled as u and v ranges. fzBox being visible is what
		/// makes Plot build a 3D function.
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
		/// The three mode buttons act as a radio group: each one unchecks the other two by hand.
		/// </summary>
		private void btnGraphing2D_Click( object sender, RoutedEventArgs e )
		{
			ShowFunction2D();
			btnGraphing2DP.IsChecked = false;
			btnGraphing3DP.IsChecked = false;
		}
		private void btnGraphing2DP_Click( object sender, RoutedEventArgs e )
		{
			ShowFunction2DP();
			btnGraphing2D.IsChecked = false;
			btnGraphing3DP.IsChecked = false;
		}
		private void btnGraphing3DP_Click( object sender, RoutedEventArgs e )
		{
			ShowFunction3DP();
			btnGraphing2D.IsChecked = false;
			btnGraphing2DP.IsChecked = false;
		}


		private void graphNone_Selected( object sender, RoutedEventArgs e )
		{
			ShowScreenText();
		}

		#endregion

		#region General Handlers

		private void textModeButton_Click( object sender, RoutedEventArgs e )
		{
			ShowScreenText();
			graphingMenuOnOffButton.IsChecked = false;
		}

		private void graphingMenuOnOffButton_Checked( object sender, RoutedEventArgs e )
		{
			graphingMenuOnOffButton.Content = "«";
			textModeButton.Visibility = Visibility.Visible;
			resetButton.Visibility = Visibility.Visible;
			graphMenuAnim.Begin();

			// Reopens the menu in the mode last plotted successfully. The click handlers ignore
			// their arguments, which is why null is passed.
			switch ( lastRendered )
			{
				case FunctionType.TwoD:
					btnGraphing2D_Click( null, null );
					break;

				case FunctionType.TwoDP:
					btnGraphing2DP_Click( null, null );
					break;

				case FunctionType.ThreeDP:
					btnGraphing3DP_Click( null, null );
					break;
			}
		}

		private void graphingMenuOnOffButton_Unchecked( object sender, RoutedEventArgs e )
		{
			graphingMenuOnOffButton.Content = "»";
			textModeButton.Visibility = Visibility.Collapsed;
			resetButton.Visibility = Visibility.Collapsed;
			rootToolbarButton.Visibility = Visibility.Collapsed;
			graphMenuAnimRev.Begin();
			// Leaving the menu also returns to the text screen and unchecks nothing further,
			// because the button is already unchecked.
			textModeButton_Click( null, null );
		}

		/// <summary>
		/// Errors are appended to the screen text after the graph menu and canvas are hidden, so
		/// the message is always visible.
		/// </summary>
		private void ShowErrors( string Message )
		{
			graphMenuAnimRev.Begin();
			ShowScreenText();
			ScreenBuffer += ( "Error! " + Message + "\n" );
		}

		#endregion

		#region Igraph Reset Handlers
		/// <summary>
		/// Restores the sample's limits and then redraws. Plot rebuilds ActiveFunction from the
		/// boxes, so the restored text is what gets drawn.
		/// </summary>
		private void ResetPlot( object sender, RoutedEventArgs e )
		{
			Reset();
			Plot();
		}

		private void ResetLimits( object sender, RoutedEventArgs e )
		{
			Reset();
			screen.Background = new SolidColorBrush(
				ColorConverter.ConvertFromString( "#ffeeeeee" )
			);
		}

		/// <summary>
		/// Restores only limits and grid sizes, never expressions, from the sample whose name
		/// matches the active function. A user-titled function with no matching sample leaves every
		/// box unchanged. Polar and IsoSurface have no case bodies.
		/// </summary>
		private void Reset()
		{
			if (ActiveFunction != null)
			{
				Function sample = FindSample(ActiveFunction);
				if (sample == null)
					return;

				switch (ActiveFunction.type)
				{
					case FunctionType.TwoD:
						xMin.Text = sample.xMin;
						xMax.Text = sample.xMax;
						break;
					case FunctionType.TwoDP:
						xMin.Text = sample.xMin;
						xMax.Text = sample.xMax;
						yMin.Text = sample.yMin;
						yMax.Text = sample.yMax;
						tMin.Text = sample.tMin;
						tMax.Text = sample.tMax;
						tStep.Text = sample.tStep;
						break;
					case FunctionType.ThreeDP:
						xMin.Text = sample.xMin;
						xMax.Text = sample.xMax;
						yMin.Text = sample.yMin;
						yMax.Text = sample.yMax;
						uGrid.Text = sample.xGrid;
						vGrid.Text = sample.yGrid;
						// In 3D mode the plotter's own view state is also reset, beyond the text
						// boxes.
						Plotter.Reset3D();
						break;
					case FunctionType.Polar:
						break;
					case FunctionType.IsoSurface:
						break;
				}
			}
		}

		/// <summary>
		/// Reloads the sample list on every call and compares names case-insensitively; the first
		/// match wins, and null means no sample has that name.
		/// </summary>
		private Function FindSample(Function function)
		{
			List<Function> samples =
				Samples.Load(function.type);
			foreach (Function sample in samples)
				if (sample.Name.ToLower() == function.Name.ToLower())
					return sample;

			return null;
		}
		#endregion


		#region Button Handlers

		private void AppendSin( object sender, RoutedEventArgs args )
		{
			AppendText( "sin(" );
		}

		private void AppendCos( object sender, RoutedEventArgs args )
		{
			AppendText( "cos(" );
		}

		private void AppendTan( object sender, RoutedEventArgs args )
		{
			AppendText( "tan(" );
		}

		private void AppendPow2( object sender, RoutedEventArgs args )
		{
			AppendText( "^2" );
		}

		private void AppendPow( object sender, RoutedEventArgs args )
		{
			AppendText( "^" );
		}

		private void AppendPi( object sender, RoutedEventArgs args )
		{
			AppendText( "pi" );
		}

		private void AppendE( object sender, RoutedEventArgs args )
		{
			AppendText( "e" );
		}

		private void AppendFoo( object sender, RoutedEventArgs args )
		{
			AppendText( "foo" );
		}

		private void AppendX( object sender, RoutedEventArgs args )
		{
			AppendText( "x" );
		}

		private void AppendT( object sender, RoutedEventArgs args )
		{
			AppendText( "t" );
		}

		private void AppendU( object sender, RoutedEventArgs args )
		{
			AppendText( "u" );
		}

		private void AppendV( object sender, RoutedEventArgs args )
		{
			AppendText( "v" );
		}

		private void AppendLog( object sender, RoutedEventArgs e )
		{
			AppendText( "Log(" );
		}

		private void AppendLn( object sender, RoutedEventArgs e )
		{
			AppendText( "Ln(" );
		}

		private void AppendSinh( object sender, RoutedEventArgs e )
		{
			AppendText( "sinh(" );
		}

		private void AppendCosh( object sender, RoutedEventArgs e )
		{
			AppendText( "cosh(" );
		}

		private void AppendTanh( object sender, RoutedEventArgs e )
		{
			AppendText( "tanh(" );
		}

		private void AppendExp( object sender, RoutedEventArgs e )
		{
			AppendText( "e^(" );
		}

		private void AppendSgn( object sender, RoutedEventArgs e )
		{
			AppendText( "sgn(" );
		}

		private void AppendAbs( object sender, RoutedEventArgs e )
		{
			AppendText( "abs(" );
		}

		private void AppendPowTen( object sender, RoutedEventArgs e )
		{
			AppendText( "10^(" );
		}

		private void AppendInverse( object sender, RoutedEventArgs e )
		{
			AppendText( "^(-1)" );
		}

		private void AppendFactorial( object sender, RoutedEventArgs e )
		{
			AppendText( "!" );
		}

		private void AppendRandom( object sender, RoutedEventArgs e )
		{
			// Reseeds from the current generator and then appends one double in [0, 1) as text, in
			// the current culture's number format.
			rnd = new Random( rnd.Next() );
			AppendText( rnd.NextDouble().ToString() );
		}

		private void AppendRoot( object sender, RoutedEventArgs e )
		{
			AppendText( "^(0.5)" );
		}

		private void Append0( object sender, RoutedEventArgs args )
		{
			AppendText( "0" );
		}

		private void Append1( object sender, RoutedEventArgs args )
		{
			AppendText( "1" );
		}

		private void Append2( object sender, RoutedEventArgs args )
		{
			AppendText( "2" );
		}

		private void Append3( object sender, RoutedEventArgs args )
		{
			AppendText( "3" );
		}

		private void Append4( object sender, RoutedEventArgs args )
		{
			AppendText( "4" );
		}

		private void Append5( object sender, RoutedEventArgs args )
		{
			AppendText( "5" );
		}

		private void Append6( object sender, RoutedEventArgs args )
		{
			AppendText( "6" );
		}

		private void Append7( object sender, RoutedEventArgs args )
		{
			AppendText( "7" );
		}

		private void Append8( object sender, RoutedEventArgs args )
		{
			AppendText( "8" );
		}

		private void Append9( object sender, RoutedEventArgs args )
		{
			AppendText( "9" );
		}

		private void AppendLParen( object sender, RoutedEventArgs args )
		{
			AppendText( "(" );
		}

		private void AppendRParen( object sender, RoutedEventArgs args )
		{
			AppendText( ")" );
		}

		private void AppendMult( object sender, RoutedEventArgs args )
		{
			AppendText( "*" );
		}

		private void AppendDiv( object sender, RoutedEventArgs args )
		{
			AppendText( "/" );
		}

		private void AppendAdd( object sender, RoutedEventArgs args )
		{
			AppendText( "+" );
		}

		private void AppendMinus( object sender, RoutedEventArgs args )
		{
			AppendText( "-" );
		}

		private void AppendDecimal( object sender, RoutedEventArgs args )
		{
			AppendText( "." );
		}
		private void AppendNegate( object sender, RoutedEventArgs args )
		{
			// Toggles a trailing minus: if the buffer ends in '-', it is removed, otherwise "-" is
			// appended. On an empty buffer AppendText turns the append into "ans-".
			if ( Buffer.Length == 0 || ( Buffer[ Buffer.Length - 1 ] != '-' ) )
				AppendText( "-" );
			else
				Buffer = Buffer.Substring( 0, Buffer.Length - 1 );
		}

		private void AppendAns( object sender, RoutedEventArgs args )
		{
			AppendText( answerKey );
		}

		private void Clear( object sender, RoutedEventArgs args )
		{
			// The screen is cleared only when its SourceCode is non-null; the focused input buffer
			// is cleared in every case.
			if ( screenText.SourceCode != null )
			{
				screenText.Text = "";
			}
			Buffer = string.Empty;
		}

		private void MemoryAppend( object sender, RoutedEventArgs args )
		{
			if ( ComputeAnswer() )
			{
				// Only a constant answer can be added. A symbolic result, such as one with an
				// undefined x, prints a refusal and leaves memory unchanged.
				if ( lastAnswer is ConstantExpression )
				{
					if ( memory == null )
						memory = lastAnswer;
					else
					{
						// Memory grows as an AddExpression of the old total and the new answer,
						// simplified, so repeated presses keep a running sum.
						memory = new AddExpression( memory, lastAnswer );
						memory = memory.Simplify();
					}

					ScreenBuffer += ( memory.ToString() + "\n" );
				}
				else
				{
					ScreenBuffer += "Cannot store this value in memory\n";
				}
			}
		}

		/// <summary>
		/// Inserts the memory's text form into the focused box, where it is parsed again like typed
		/// input.
		/// </summary>
		private void MemoryRecall( object sender, RoutedEventArgs args )
		{
			if ( memory != null )
				AppendText( memory.ToString() );
		}

		private void MemoryClear( object sender, RoutedEventArgs args )
		{
			memory = null;
		}
		#endregion

		#region Application Initialization
		/// <summary>
		/// Replacing ItemsSource clears the selection, which raises SelectionChanged with index -1;
		/// that is why the handler checks for -1.
		/// </summary>
		private void PopulateSamples(FunctionType sampleCategory)
		{
			List<Function> samples = Samples.Load( sampleCategory );
			comboSamples.ItemsSource = samples
				.OrderBy(sample => sample.Name);
		}

		private void comboSamples_SelectionChanged( object sender, SelectionChangedEventArgs e )
		{
			if ( comboSamples.SelectedIndex != -1 )
				LoadSample( (Function) comboSamples.SelectedItem );
		}

		/// <summary>
		/// Fills only the boxes that belong to the sample's type. Boxes for other modes keep their
		/// old text, and nothing is plotted until Plot runs.
		/// </summary>
		private void LoadSample( Function function )
		{
			switch ( function.type )
			{
				case FunctionType.TwoD:
					yFunction.Text = function.yExpression;
					xMin.Text = function.xMin;
					xMax.Text = function.xMax;
					break;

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

			// A sample with an empty name leaves the current title as it is.
			if ( !string.IsNullOrEmpty( function.Name ) )
				titleTextBox.Text = function.Name;
		}

		/// <summary>
		/// Find roots
		/// </summary>
		private void rootFinder_Click( object sender, RoutedEventArgs e )
		{
			string roots;
			try
			{
				roots = FindRoots();
			}
			catch ( Exception )
			{
				ShowErrors( "Failed to find roots." );
				return;
			}

			if ( !string.IsNullOrEmpty( roots ) )
			{
				// The button that was clicked decides where the roots go. The toolbar button
				// switches to 2D, plots, and writes the roots on the canvas; any other button
				// appends them to the screen text. An empty result shows nothing.
				if ((sender as Button).Name == "rootToolbarButton")
				{
					ShowFunction2D();
					Plot();
					// Queued through the Dispatcher, so the text is drawn after the current
					// handler and the plot it started have finished.
					Dispatcher.BeginInvoke(() => Plotter.DrawText(roots, new Point(10.0, 10.0)));
				}
				else
				{
					ShowScreenText();
					ScreenBuffer += roots;
				}
			}
		}

		/// <summary>
		/// Uses the y= expression over the XMin..XMax range, so a limit box that does not simplify
		/// to a constant throws here, and rootFinder_Click reports that as a failure.
		/// </summary>
		private string FindRoots()
		{
			RealFunction fx = new RealFunction( yFunction.Text );

			// Tolerance is a static setting, so this value also applies to any other use of
			// RealRootFinder.
			RealRootFinder.Tolerance = 0.000001;

			// Find the first five roots
			var precomputedRoots = RealRootFinder.FindFirstFiveRoots( fx, XMin, XMax );

			// Return the roots in plain text format
			string output = "";
			int rootNumber = 1;
			// Each root is rounded to six decimals on its own line. For example, 1.4142136 becomes
			// "Root1  =1.414214".
			foreach ( double root in precomputedRoots )
				output += "Root" + rootNumber++ + "  =" + Math.Round( root, 6 ) + Environment.NewLine;

			return output;
		}
		#endregion

		#region Evaluate Functions 
		private void Evaluate( object sender, RoutedEventArgs e )
		{
			if ( fyBox.Visibility == Visibility.Visible )
			{
				Evaluate2D();
			}
		}

		/// <summary>
		/// Reports f(x) at both ends of the x range in the eval box. It does not search for a
		/// minimum or maximum between them.
		/// </summary>
		private void Evaluate2D()
		{
			try
			{
				evalMin.Text = string.Empty;
				evalMax.Text = string.Empty;
				// Rejects a standalone t, u or v that has no letter on either side, ignoring case.
				// "t*x" is refused while "tan(x)" and "sqrt(x)" pass, because their letters sit
				// next to other letters.
				if ( Regex.IsMatch( yFunction.Text, @"(?<!\p{L})[tuv](?!\p{L})", RegexOptions.IgnoreCase ) )
				{
					ShowErrors( "Only variable 'x' is accepted in 2D functions." );
					return;
				}
				IExpression fx = FunctionParser.Parse( yFunction.Text );
				// x is defined globally for evaluation, so both the success path and the catch
				// path undefine it. Later parses therefore do not see a stale value.
				VariableExpression.Define( "x", XMin );
				double min = fx.Evaluate();
				VariableExpression.Define( "x", XMax );
				double max = fx.Evaluate();

				evalMin.Text = min.ToString();
				evalMax.Text = max.ToString();
				evalBox.Visibility = Visibility.Visible;
				VariableExpression.Undefine( "x" );
			}
			catch
			{
				evalBox.Visibility = Visibility.Collapsed;
				VariableExpression.Undefine( "x" );
				ShowErrors( "Failed to evaluate the function." );
			}
		}
		#endregion

		#region Tools
		/// <summary>
		/// Each limit property parses its box, simplifies, and casts to ConstantExpression. Text
		/// that keeps a variable fails the cast and throws InvalidCastException, not
		/// FunctionParserException.
		/// </summary>
		private double XMin
		{
			get
			{
				IExpression ex = FunctionParser.Parse( xMin.Text ).Simplify();
				return ( ( ConstantExpression ) ex ).Value;
			}
		}

		private double XMax
		{
			get
			{
				IExpression ex = FunctionParser.Parse( xMax.Text ).Simplify();
				return ( ( ConstantExpression ) ex ).Value;
			}
		}

		private double YMin
		{
			get
			{
				IExpression ex = FunctionParser.Parse( yMin.Text ).Simplify();
				return ( ( ConstantExpression ) ex ).Value;
			}
		}

		private double YMax
		{
			get
			{
				IExpression ex = FunctionParser.Parse( yMax.Text ).Simplify();
				return ( ( ConstantExpression ) ex ).Value;
			}
		}

		private double TMin2D
		{
			get
			{
				IExpression ex = FunctionParser.Parse( tMin.Text ).Simplify();
				return ( ( ConstantExpression ) ex ).Value;
			}
		}

		private double TMax2D
		{
			get
			{
				IExpression ex = FunctionParser.Parse( tMax.Text ).Simplify();
				return ( ( ConstantExpression ) ex ).Value;
			}
		}

		private double TStep2D
		{
			get
			{
				IExpression ex = FunctionParser.Parse( tStep.Text ).Simplify();
				return ( ( ConstantExpression ) ex ).Value;
			}
		}

		/// <summary>
		/// Grid counts are truncated toward zero by the int cast, so "24.9" gives 24.
		/// </summary>
		private int XGrid
		{
			get
			{
				IExpression ex = FunctionParser.Parse( uGrid.Text ).Simplify();
				return ( int ) ( ( ConstantExpression ) ex ).Value;
			}
		}

		private int YGrid
		{
			get
			{
				IExpression ex = FunctionParser.Parse( vGrid.Text ).Simplify();
				return ( int ) ( ( ConstantExpression ) ex ).Value;
			}
		}

		/// <summary>
		/// Echoes the input as "» d/dx(...)", then prints the simplified derivative with respect to
		/// x. The buffer is cleared on success and on a parse error.
		/// </summary>
		private void Differentiate( object sender, RoutedEventArgs args )
		{
			ScreenBuffer += "\u00bb d/dx(" + Buffer.Trim() + ")\n";
			ShowScreenText();

			try
			{
				IExpression expression = FunctionParser.Parse( Buffer );
				expression = expression.Differentiate( "x" ).Simplify();
				ScreenBuffer += expression.ToString() + "\n";
				Buffer = string.Empty;
			}
			catch ( FunctionParserException )
			{
				ScreenBuffer += "Error!\n";
				Buffer = string.Empty;
			}
		}

		private void Compute( object sender, RoutedEventArgs e )
		{
			if ( ComputeAnswer() )
			{
				ScreenBuffer += lastAnswer.ToString().Trim() + "\n";
				Buffer = string.Empty;
			}
		}

		/// <summary>
		/// Shared by Compute and MemoryAppend. Returns true only when parsing gives an expression,
		/// and that expression becomes lastAnswer after simplifying.
		/// </summary>
		private bool ComputeAnswer()
		{
			immediate.Focus();

			Buffer = Buffer.Trim();
			// Empty input is read as "ans", so pressing Enter alone repeats the last result.
			if ( Buffer.Length == 0 )
				Buffer = answerKey;

			ScreenBuffer += "\u00bb " + Buffer.Trim() + "\n";
			ShowScreenText();

			try
			{
				IExpression expression = FunctionParser.Parse( Buffer );
				if ( expression != null )
				{
					lastAnswer = expression.Simplify();
					// A symbolic result is kept in lastAnswer for display, but "ans" keeps its
					// previous numeric value.
					if ( lastAnswer is ConstantExpression )
						VariableExpression.Define(
							answerKey,
							( ( ConstantExpression ) lastAnswer ).Value
						);

					return true;
				}
				// A null parse result prints nothing beyond the echoed input and leaves the buffer
				// in place.
				return false;
			}
			catch ( FunctionParserException )
			{
				// After a parse error, "ans" is reset to 0 and the buffer is cleared, so the next
				// entry does not reuse a bad value.
				ScreenBuffer += "Error!\n";
				lastAnswer = new ConstantExpression( 0.0 );
				VariableExpression.Define( answerKey, 0.0 );
				Buffer = string.Empty;

				return false;
			}
		}

		/// <summary>
		/// Runs before the focused box handles the key, so Enter and Escape never reach the text
		/// box itself.
		/// </summary>
		private void OnPreviewKeyDown( object sender, KeyEventArgs e )
		{
			switch ( e.Key )
			{
				case Key.Enter:
					// User can press "Return" key on the keyboard to compute
					if ( immediateIsFocused )
						Compute( sender, null );
					else
						Plot();

					e.Handled = true;
					break;

				case Key.Escape:
					Buffer = string.Empty;
					e.Handled = true;
					break;

				// Shift plus the 2 key is turned into "^2" and marked handled, so the character
				// the key would normally type is not inserted. The 2 key without Shift passes
				// through.
				case Key.D2:
					if ( ( Keyboard.Modifiers & ModifierKeys.Shift ) == ModifierKeys.Shift )
					{
						AppendPow2( sender, null );
						e.Handled = true;
					}
					break;
			}
		}

		/// <summary>
		/// Records every focused text box except the screen, so Buffer and the number buttons go to
		/// the last input the user touched.
		/// </summary>
		private void OnTextBoxGotFocus( object sender, RoutedEventArgs e )
		{
			immediateIsFocused = sender.Equals( immediate );

			// We don't want to let the user edit this text box directly!
			if ( sender.Equals( screenText ) )
				immediate.Focus();
			else
				focusedBox = ( TextBox ) sender;
		}

		/// <summary>
		/// Only 2D plots zoom: after a 3D plot, or while the menu is open, the wheel does nothing
		/// here.
		/// </summary>
		private void OnMouseWheel( object sender, MouseWheelEventArgs e )
		{
			if ( lastRendered == FunctionType.ThreeDP )
				return;
			if ( graphingMenu.Visibility == Visibility.Visible )
				return;

			// Ctrl or the Windows key halves the zoom factor, for finer steps.
			var scale = 1.0;
			if ( ( Keyboard.Modifiers & ModifierKeys.Control ) == ModifierKeys.Control ||
				( Keyboard.Modifiers & ModifierKeys.Windows ) == ModifierKeys.Windows ) scale = 0.5;

			// One notch is a delta of 120, giving e^1 ≈ 2.718, or 1.359 with Ctrl. One notch down
			// gives e^-1 ≈ 0.368, and dividing by 0.5 under Ctrl gives 0.736, so Ctrl softens both
			// directions.
			if ( e.Delta > 0 )
				Zoom( Math.Exp( e.Delta / 120.0 ) * scale );
			else
				Zoom( Math.Exp( e.Delta / 120.0 ) / scale );

			e.Handled = true;
		}

		private void Zoom( double scale )
		{
			// The factor is inverted before it multiplies the limits. Scrolling up by 2.718
			// becomes 0.368, so -10..10 shrinks to about -3.68..3.68 (zoom in); scrolling down
			// scales by 2.718.
			scale = 1.0 / scale;

			try
			{
				// The limits are multiplied, not moved about their centre, so the view scales
				// toward the origin. For example, 0..10 becomes 0..3.68. All four limits are read
				// before any is written, so a failure changes none of them.
				double xmin = XMin, xmax = XMax, ymin = YMin, ymax = YMax;
				xMin.Text = ( xmin * scale ).ToString();
				xMax.Text = ( xmax * scale ).ToString();
				yMax.Text = ( ymax * scale ).ToString();
				yMin.Text = ( ymin * scale ).ToString();
			}
			catch ( Exception )
			{
				return;	// a limit box holds no constant: no zoom
			}
			// Reached only when all four limits were constants; the plotter is scaled by the same
			// inverted factor.
			Plotter.Scale( scale );
		}

		#region "Mouse Zooming"
		private void OnCanvasMouseLeftButtonDown( object sender, MouseButtonEventArgs e )
		{

		}

		private void OnCanvasMouseMove( object sender, MouseEventArgs e )
		{

		}

		private void OnCanvasMouseLeftButtonUp( object sender, MouseButtonEventArgs e )
		{

		}

		private void OnCanvasRightClick( object sender, MouseEventArgs e )
		{

		}

		private void ZoomViewportTo( Rect canvasSelection )
		{

		}
		#endregion

		/// <summary>
		/// All buttons and key shortcuts insert text through this method, which appends to the end
		/// of the focused box's text.
		/// </summary>
		private void AppendText( string text )
		{
			if ( string.IsNullOrEmpty( text ) )
				return;

			// An operator typed into an empty buffer is prefixed with "ans". Pressing "+" first
			// gives "ans+", which continues from the last result.
			if ( string.IsNullOrEmpty( Buffer ) && ( text == "+" || text == "-" || text == "*" || text == "/" ) )
				text = answerKey + text;

			Buffer += text;
		}

		/// <summary>
		/// Builds ActiveFunction from the boxes and draws it on the canvas. On success it records
		/// the type and shows the canvas.
		/// </summary>
		private void Plot()
		{
			try
			{
				// The order of checks matters because the modes overlap. 3D shows fx, fy and fz;
				// 2D parametric shows fx and fy; 2D shows only fy. Testing fzBox first, then
				// fxBox, picks the richest mode that is visible.
				if ( fzBox.Visibility == Visibility.Visible )
					ActiveFunction = new Function(
							titleTextBox.Text,
							xFunction.Text,
							yFunction.Text,
							zFunction.Text,
							xMin.Text,
							xMax.Text,
							yMin.Text,
							yMax.Text,
							uGrid.Text,
							vGrid.Text,
							0
						);
				else if ( fxBox.Visibility == Visibility.Visible )
					ActiveFunction = new Function(
							titleTextBox.Text,
							xFunction.Text,
							yFunction.Text,
							xMin.Text,
							xMax.Text,
							yMin.Text,
							yMax.Text,
							tMin.Text,
							tMax.Text,
							tStep.Text
						);
				else if ( fyBox.Visibility == Visibility.Visible )
					ActiveFunction = new Function(
							titleTextBox.Text,
							yFunction.Text,
							xMin.Text,
							xMax.Text,
							yMin.Text,
							yMax.Text
						);
				else
				{
					ShowScreenText();
					ScreenBuffer += "There are no active functions to graph.\n";
					return;
				}

				// The canvas size is copied from the screen's current layout on every plot, so a
				// resize or full-screen switch takes effect on the next Plot.
				Plotter.CanvasWidth = screen.ActualWidth;
				Plotter.CanvasHeight = screen.ActualHeight;
				Plotter.Plot( screenCanvas, ActiveFunction );
				// lastRendered changes only after a successful plot, so a failed plot leaves wheel
				// zoom and menu reopening as they were.
				lastRendered = ActiveFunction.type;

				ShowScreenCanvas();
			}
			catch ( FunctionParserException exception )
			{
				// The inner exception's message is added on a second line when there is one. Other
				// exception types are not caught here.
				string Message = exception.Message;
				if ( exception.InnerException != null )
					Message += "\n" + exception.InnerException.Message;

				ShowErrors( "Failed to graph equation.\n" + Message );
			}
		}

		private void Graph( object sender, RoutedEventArgs args )
		{
			Plot();
		}

		/// <summary>
		/// Focused text box and focused
		/// </summary>
		private string Buffer
		{
			get
			{
				return focusedBox.Text;
			}
			// Setting the buffer also focuses the target box and puts the caret at the end, so
			// typing continues after the new text.
			set
			{
				focusedBox.Text = value;
				focusedBox.Focus();
				focusedBox.Select( value.Length, 0 );
			}
		}

		private string ScreenBuffer
		{
			get
			{
				return screenText.Text;
			}
			// Every "ScreenBuffer +=" reads the whole screen text, appends to it, and passes the
			// full result to FormatCode with the calculator syntax, so the entire history is
			// highlighted again on each update.
			set
			{
				screenText.FormatCode(value, SyntaxHighlighting.LanguageSyntax.GraphingCalculator);
			}
		}
		#endregion
		#region Full Screen
		private void fullscreenButton_Click( object sender, RoutedEventArgs e )
		{
			OnToggleFullScreen( sender, e );
		}

		private void OnToggleFullScreen( object sender, RoutedEventArgs e )
		{
			// IsChecked is a nullable bool; its value becomes the host's full-screen state.
			Application.Current.Host.Content.IsFullScreen = FullScreenButton.IsChecked.Value;
		}

		/// <summary>
		/// The setter moves the OnToggleFullScreen Click subscription from the old button to the
		/// new one. It unsubscribes before replacing, so the old button stops toggling full screen.
		/// </summary>
		private ToggleButton FullScreenButton
		{
			set
			{
				if ( fullscreenButton != null )
					fullscreenButton.Click -= OnToggleFullScreen;

				fullscreenButton = value;

				if ( fullscreenButton != null )
					fullscreenButton.Click += OnToggleFullScreen;
			}
			get
			{
				return fullscreenButton;
			}
		}
		#endregion
	}
}
