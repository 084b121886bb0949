using System;

namespace GraphingClaculator
{
    /// <summary>
    /// A function of the calculator (sin, cos, ln, ...) over its operand.
    /// </summary>
    public class FunctionExpression : UnaryExpression
    {
        public FunctionExpression(TokenType function, IExpression operand)
            : base(operand)
        {
            Function = function;
        }

        public TokenType Function { get; private set; }

        public override IExpression Differentiate(string byVar)
        {
            // Chain rule: f'(g) times g'.
            return new MultiplyExpression(Derivative(), Operand.Differentiate(byVar));
        }

        /// <summary>
        /// The derivative of the function by its operand.
        /// </summary>
        IExpression Derivative()
        {
            IExpression one = new ConstantExpression(1);
            IExpression two = new ConstantExpression(2);

            switch (Function)
            {
                case TokenType.Sine:
                    return new FunctionExpression(TokenType.Cosine, Operand);
                case TokenType.Cosine:
                    return new NegateExpression(new FunctionExpression(TokenType.Sine, Operand));
                case TokenType.Tangent:
                    return new DivideExpression(one,
                        new PowerExpression(new FunctionExpression(TokenType.Cosine, Operand), two));
                case TokenType.SineHyper:
                    return new FunctionExpression(TokenType.CosineHyper, Operand);
                case TokenType.CosineHyper:
                    return new FunctionExpression(TokenType.SineHyper, Operand);
                case TokenType.TangentHyper:
                    return new DivideExpression(one,
                        new PowerExpression(new FunctionExpression(TokenType.CosineHyper, Operand), two));
                case TokenType.Log:
                    // ln x gives 1/x.
                    return new DivideExpression(one, Operand);
                case TokenType.Log10:
                    // log10 x gives 1/(x ln 10); ln 10 stays a function node, not a number.
                    return new DivideExpression(one, new MultiplyExpression(Operand,
                        new FunctionExpression(TokenType.Log, new ConstantExpression(10))));
                case TokenType.Sqrt:
                    // Reuses this node: sqrt x gives 1/(2 sqrt x).
                    return new DivideExpression(one, new MultiplyExpression(two, this));
                case TokenType.Abs:
                    // abs x gives sgn x.
                    return new FunctionExpression(TokenType.Sgn, Operand);
                case TokenType.ArcCosine:
                    // acos x gives -1/sqrt(1-x^2).
                    return new NegateExpression(new DivideExpression(one, new FunctionExpression(TokenType.Sqrt,
                        new SubtractExpression(one, new PowerExpression(Operand, two)))));
                // Any kind without a case above, not only sgn, gets a zero derivative.
                default:
                    // sgn
                    return new ConstantExpression(0);
            }
        }

        protected override double Compute(double value)
        {
            switch (Function)
            {
                case TokenType.Sine: return Math.Sin(value);
                case TokenType.Cosine: return Math.Cos(value);
                case TokenType.Tangent: return Math.Tan(value);
                case TokenType.SineHyper: return Math.Sinh(value);
                case TokenType.CosineHyper: return Math.Cosh(value);
                case TokenType.TangentHyper: return Math.Tanh(value);
                case TokenType.Log: return Math.Log(value);
                case TokenType.Log10: return Math.Log10(value);
                // Math.Sign throws ArithmeticException on NaN, so NaN is passed through instead.
                case TokenType.Sgn: return double.IsNaN(value) ? value : Math.Sign(value);
                case TokenType.Sqrt: return Math.Sqrt(value);
                case TokenType.Abs: return Math.Abs(value);
                case TokenType.ArcCosine: return Math.Acos(value);
            }
            // A kind with no case above evaluates to NaN.
            return double.NaN;
        }

        protected override IExpression Simplify(IExpression operand)
        {
            return new FunctionExpression(Function, operand);
        }

        public override string ToString()
        {
            // The call brackets already group the operand, so it needs no Wrap.
            return FunctionParser.NameOf(Function) + "(" + Operand + ")";
        }
    }
}
