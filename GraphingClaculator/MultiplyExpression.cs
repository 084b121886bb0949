/*
 * Builds products in the expression tree: Differentiate applies the product rule, Compute
 * multiplies two evaluated operands, and Simplify reduces a product that has a constant 0 or 1 as
 * an operand.
 */
namespace GraphingClaculator
{
    public class MultiplyExpression : BinaryExpression
    {
        public MultiplyExpression(IExpression left, IExpression right)
            : base(left, right)
        {
        }

        public override IExpression Differentiate(string byVar)
        {
            // Product rule (uv)' = u'v + uv'; the result is not simplified here, so callers such
            // as the tests call Simplify on it afterwards.
            return new AddExpression(
                new MultiplyExpression(Left.Differentiate(byVar), Right),
                new MultiplyExpression(Left, Right.Differentiate(byVar)));
        }

        protected override double Compute(double left, double right)
        {
            return left * right;
        }

        protected override IExpression Simplify(IExpression left, IExpression right)
        {
            // A zero factor gives 0 whatever the other side is, so 0*x becomes 0 even with x
            // undefined, as in the test where 0*x+x^0 simplifies to 1.
            if (ConstantExpression.Is(left, 0) || ConstantExpression.Is(right, 0))
                return new ConstantExpression(0);
            if (ConstantExpression.Is(left, 1))
                return right;
            if (ConstantExpression.Is(right, 1))
                return left;
            return new MultiplyExpression(left, right);
        }

        public override string ToString()
        {
            return FunctionParser.Wrap(Left, 2) + "*" + FunctionParser.Wrap(Right, 3);
        }
    }
}
