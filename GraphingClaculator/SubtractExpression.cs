/*
 * Builds differences in the expression tree: the derivative is the difference of the derivatives,
 * and Simplify drops a subtracted 0 and turns 0-x into a negation.
 */
namespace GraphingClaculator
{
    public class SubtractExpression : BinaryExpression
    {
        public SubtractExpression(IExpression left, IExpression right)
            : base(left, right)
        {
        }

        public override IExpression Differentiate(string byVar)
        {
            return new SubtractExpression(Left.Differentiate(byVar), Right.Differentiate(byVar));
        }

        protected override double Compute(double left, double right)
        {
            return left - right;
        }

        protected override IExpression Simplify(IExpression left, IExpression right)
        {
            if (ConstantExpression.Is(right, 0))
                return left;
            if (ConstantExpression.Is(left, 0))
                return new NegateExpression(right).Simplify();
            return new SubtractExpression(left, right);
        }

        public override string ToString()
        {
            return FunctionParser.Wrap(Left, 1) + "-" + FunctionParser.Wrap(Right, 2);
        }
    }
}
