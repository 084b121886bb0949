using System;

namespace GraphingClaculator
{
    public class FactorialExpression : UnaryExpression
    {
        public FactorialExpression(IExpression operand)
            : base(operand)
        {
        }

        public override IExpression Differentiate(string byVar)
        {
            throw new FunctionParserException("A factorial has no derivative.");
        }

        /// <summary>
        /// The factorial of a whole number, NaN for any other.
        /// </summary>
        protected override double Compute(double value)
        {
            // Negative and fractional values give NaN, and so does NaN, which never equals its
            // floor.
            if (value < 0 || value != Math.Floor(value))
                return double.NaN;

            double result = 1;
            // The loop stops once the product overflows: 171! is already infinite, so 1E300 ends
            // early.
            for (int i = 2; i <= value && !double.IsInfinity(result); i++)
                result *= i;
            return result;
        }

        protected override IExpression Simplify(IExpression operand)
        {
            return new FactorialExpression(operand);
        }

        public override string ToString()
        {
            return FunctionParser.Wrap(Operand, 5) + "!";
        }
    }
}
