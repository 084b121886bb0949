namespace GraphingClaculator
{
    /// <summary>
    /// An expression of two operands.
    /// </summary>
    public abstract class BinaryExpression : IExpression
    {
        protected BinaryExpression(IExpression left, IExpression right)
        {
            Left = left;
            Right = right;
        }

        public IExpression Left { get; private set; }

        public IExpression Right { get; private set; }

        public double Evaluate()
        {
            return Compute(Left.Evaluate(), Right.Evaluate());
        }

        public IExpression Simplify()
        {
            // Operands are simplified first, so constants fold from the leaves up: (1+2)*x becomes
            // 3*x.
            IExpression left = Left.Simplify();
            IExpression right = Right.Simplify();
            // Two constant operands fold into one number, 2^3 into 8; anything else goes to the
            // subclass rule.
            if (left is ConstantExpression && right is ConstantExpression)
                return new ConstantExpression(Compute(left.Evaluate(), right.Evaluate()));
            return Simplify(left, right);
        }

        public abstract IExpression Differentiate(string byVar);

        protected abstract double Compute(double left, double right);

        /// <summary>
        /// The simplified expression of simplified operands that are not both constants.
        /// </summary>
        protected abstract IExpression Simplify(IExpression left, IExpression right);
    }
}
