using GraphingClaculator;

namespace MathTools
{
    /// <summary>
    /// A real function y(x) and its derivative, for RealRootFinder.
    /// </summary>
    public class RealFunction
    {
        readonly IExpression expression;
        readonly IExpression derivative;

        /// <exception cref="FunctionParserException">
        /// The text is no expression, or has no derivative.
        /// </exception>
        public RealFunction(string text)
        {
            expression = FunctionParser.Parse(text);
            // The derivative is taken once here and reused by every call to function.
            derivative = expression.Differentiate("x");
        }

        /// <summary>
        /// { f(x), f'(x) }; x is left undefined.
        /// </summary>
        public double[] function(double x)
        {
            // x is a shared static definition. Calls must not overlap with other code that defines
            // x.
            VariableExpression.Define("x", x);
            double[] values = { expression.Evaluate(), derivative.Evaluate() };
            VariableExpression.Undefine("x");
            return values;
        }
    }
}
