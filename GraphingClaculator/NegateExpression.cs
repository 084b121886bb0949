/*
 * Builds negation in the expression tree; UnaryExpression folds a constant operand through
 * Compute, and Simplify here cancels a double negation.
 */
namespace GraphingClaculator
{
    public class NegateExpression : UnaryExpression
    {
        public NegateExpression(IExpression operand)
            : base(operand)
        {
        }

        public override IExpression Differentiate(string byVar)
        {
            return new NegateExpression(Operand.Differentiate(byVar));
        }

        protected override double Compute(double value)
        {
            return -value;
        }

        protected override IExpression Simplify(IExpression operand)
        {
            NegateExpression negate = operand as NegateExpression;
            // The operand has already been simplified by UnaryExpression.Simplify, so --x reduces
            // to x, as ExpressionTests checks.
            if (negate != null)
                return negate.Operand;
            return new NegateExpression(operand);
        }

        public override string ToString()
        {
            return "-" + FunctionParser.Wrap(Operand, 3);
        }
    }
}
