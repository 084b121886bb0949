namespace GraphingClaculator
{
    public class DivideExpression : BinaryExpression
    {
        public DivideExpression(IExpression left, IExpression right)
            : base(left, right)
        {
        }

        public override IExpression Differentiate(string byVar)
        {
            // Quotient rule: (f'g - fg') / g^2.
            return new DivideExpression(
                new SubtractExpression(
                    new MultiplyExpression(Left.Differentiate(byVar), Right),
                    new MultiplyExpression(Left, Right.Differentiate(byVar))),
                new PowerExpression(Right, new ConstantExpression(2)));
        }

        protected override double Compute(double left, double right)
        {
            return left / right;
        }

        protected override IExpression Simplify(IExpression left, IExpression right)
        {
            // 0/x becomes the constant 0 without looking at x; x/1 becomes x.
            if (ConstantExpression.Is(left, 0))
                return left;
            if (ConstantExpression.Is(right, 1))
                return left;
            return new DivideExpression(left, right);
        }

        public override string ToString()
        {
            // The right side is bracketed at 3, so a/(b*c) keeps its brackets while a*b/c needs
            // none.
            return FunctionParser.Wrap(Left, 2) + "/" + FunctionParser.Wrap(Right, 3);
        }
    }
}
