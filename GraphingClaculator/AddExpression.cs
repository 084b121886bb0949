namespace GraphingClaculator
{
    public class AddExpression : BinaryExpression
    {
        public AddExpression(IExpression left, IExpression right)
            : base(left, right)
        {
        }

        public override IExpression Differentiate(string byVar)
        {
            return new AddExpression(Left.Differentiate(byVar), Right.Differentiate(byVar));
        }

        protected override double Compute(double left, double right)
        {
            return left + right;
        }

        protected override IExpression Simplify(IExpression left, IExpression right)
        {
            // Adding zero on either side leaves the other operand: 0+x and x+0 both give x.
            if (ConstantExpression.Is(left, 0))
                return right;
            if (ConstantExpression.Is(right, 0))
                return left;
            return new AddExpression(left, right);
        }

        public override string ToString()
        {
            // The right side is bracketed at 2, so x+(y-z) keeps its grouping; a sum on the left
            // needs none.
            return FunctionParser.Wrap(Left, 1) + "+" + FunctionParser.Wrap(Right, 2);
        }
    }
}
