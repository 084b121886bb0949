namespace GraphingClaculator
{
    /// <summary>
    /// An expression of one operand.
    /// </summary>
    public abstract class UnaryExpression : IExpression
    {
        protected UnaryExpression(IExpression operand)
        {
            Operand = operand;
        }

        public IExpression Operand { get; private set; }

        public double Evaluate()
        {
            // NaN from an undefined variable passes through Compute.
            return Compute(Operand.Evaluate());
        }

        public IExpression Simplify()
        {
            IExpression operand = Operand.Simplify();
            // A constant operand is folded here, so the subclass Simplify never sees one. For
            // example, -(3) becomes the constant -3.
            if (operand is ConstantExpression)
                return new ConstantExpression(Compute(operand.Evaluate()));
            return Simplify(operand);
        }

        public abstract IExpression Differentiate(string byVar);

        protected abstract double Compute(double value);

        /// <summary>
        /// The simplified expression of a simplified operand that is not a constant.
        /// </summary>
        protected abstract IExpression Simplify(IExpression operand);
    }
}
