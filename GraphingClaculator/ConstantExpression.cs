using System.Globalization;

namespace GraphingClaculator
{
    public class ConstantExpression : IExpression
    {
        public ConstantExpression(double value)
        {
            Value = value;
        }

        public double Value { get; private set; }

        public double Evaluate()
        {
            return Value;
        }

        public IExpression Differentiate(string byVar)
        {
            return new ConstantExpression(0);
        }

        public IExpression Simplify()
        {
            return this;
        }

        /// <summary>
        /// The "R" format keeps every digit and writes exponents as 1E-05, the form the tokenizer
        /// reads as a number.
        /// </summary>
        public override string ToString()
        {
            // adding 0 writes -0 as 0
            return (Value + 0.0).ToString("R", CultureInfo.InvariantCulture);
        }

        internal static bool Is(IExpression expression, double value)
        {
            ConstantExpression constant = expression as ConstantExpression;
            // Exact comparison: 1E-17 is not 0, and a NaN constant never matches.
            return constant != null && constant.Value == value;
        }
    }
}
