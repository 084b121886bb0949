/*
 * Page that reads comma-separated samples, turns each one into a number through FunctionParser,
 * runs FastFourierTransform and prints one line for each frequency bin; parse errors and count
 * errors are shown as text.
 */
namespace MathTools
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using GraphingClaculator;

    public partial class FFTCalculatorPage : UserControl
    {
        public FFTCalculatorPage()
        {
            InitializeComponent();
        }

        private void Transform_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // each sample is read as the calculator reads a limit box
                string[] texts = samplesTextBox.Text.Split(',');
                double[] samples = new double[texts.Length];
                for (int i = 0; i < texts.Length; i++)
                {
                    // A sample counts only if it simplifies to a constant; an expression with an
                    // undefined variable stops the whole run with a message that names its text.
                    ConstantExpression sample = FunctionParser.Parse(texts[i]).Simplify() as ConstantExpression;
                    if (sample == null)
                    {
                        resultTextBlock.Text = "\"" + texts[i].Trim() + "\" is not a constant.";
                        return;
                    }
                    samples[i] = sample.Value;
                }

                double[] real, imaginary;
                // Throws ArgumentException when the count is not a power of two, for example 6
                // samples; that exception is caught below.
                FastFourierTransform.Transform(samples, out real, out imaginary);

                // a line a frequency bin, rounded as the roots are
                string output = "";
                for (int k = 0; k < real.Length; k++)
                    output += "X" + k + "  =" + Math.Round(real[k], 6)
                        + (Math.Round(imaginary[k], 6) < 0 ? " - " : " + ") + Math.Abs(Math.Round(imaginary[k], 6)) + "i" + Environment.NewLine;

                resultTextBlock.Text = output;
            }
            catch (FunctionParserException exception)
            {
                resultTextBlock.Text = exception.Message;
            }
            catch (ArgumentException exception)
            {
                resultTextBlock.Text = exception.Message;
            }
        }
    }
}
