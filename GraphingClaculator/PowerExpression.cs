/*
 * Builds powers in the expression tree: Compute uses Math.Pow, Simplify drops exponents 0 and 1,
 * and Differentiate uses the power rule when the exponent's derivative simplifies to 0 and the
 * exponential form otherwise.
 */
using System;

namespace GraphingClaculator
{
    public class PowerExpression : BinaryExpression
    {
        public PowerExpression(IExpression left, IExpression right)
            : base(left, right)
        {
        }

        public override IExpression Differentiate(string byVar)
        {
            IExpression dLeft = Left.Differentiate(byVar);
            IExpression dRight = Right.Differentiate(byVar);

            // a^n with n constant: n*a^(n-1)*a'
            if (ConstantExpression.Is(dRight.Simplify(), 0))
                return new MultiplyExpression(
                    new MultiplyExpression(Right,
                        new PowerExpression(Left, new SubtractExpression(Right, new ConstantExpression(1)))),
                    dLeft);

            // a^b = e^(b*ln(a)): a^b*(b'*ln(a)+b*a'/a)
            return new MultiplyExpression(this,
                new AddExpression(
                    new MultiplyExpression(dRight, new FunctionExpression(TokenType.Log, Left)),
                    new DivideExpression(new MultiplyExpression(Right, dLeft), Left)));
        }

        protected override double Compute(double left, double right)
        {
            return Math.Pow(left, right);
        }

        protected override IExpression Simplify(IExpression left, IExpression right)
        {
            // x^0 becomes 1 for any x, even one that is undefined.
            if (ConstantExpression.Is(right, 0))
                return new ConstantExpression(1);
            if (ConstantExpression.Is(right, 1))
                return left;
            return new PowerExpression(left, right);
        }

        public override string ToString()
        {
            return FunctionParser.Wrap(Left, 5) + "^" + FunctionParser.Wrap(Right, 3);
        }
    }
}
