/*
 * Tests of parsing, evaluation, simplification, differentiation and printing: precedence and
 * grouping, implied multiplication, rejected input, NaN results, simplification rules, derivatives
 * both as text and as slopes, and printed text that parses back to the same expression.
 */
using System;
using GraphingClaculator;
using Xunit;

namespace MathTools.Tests
{
    /// <summary>
    /// The rules of FunctionParser and the expressions every page rests on.
    /// </summary>
    public class ExpressionTests
    {
        /// <summary>
        /// 7-2-1 and 8/4/2 group from the left, 2^3^2 groups from the right as 2^9 = 512, -2^2
        /// negates after the power to give -4, and 4!/3! is 24/6 = 4.
        /// </summary>
        [Theory]
        [InlineData("2+3*4-1", 13)]
        [InlineData("7-2-1", 4)]
        [InlineData("8/4/2", 1)]
        [InlineData("2^3^2", 512)]
        [InlineData("-2^2", -4)]
        [InlineData("2^-1", 0.5)]
        [InlineData("3-(-2)", 5)]
        [InlineData("4!/3!", 4)]
        [InlineData("2.+.5+1.5", 4)]
        [InlineData("1E-05*1E+05", 1)]
        [InlineData("3(2+1)(1+1)", 18)]
        [InlineData("(5-3)abs(-2)", 4)]
        [InlineData("Log(1000)+LN(e)+SQRT(9)", 7)]
        [InlineData("sgn(-3)+cosh(0)+acos(1)", 0)]
        public void ParseReadsOperatorsNumbersAndFunctions(string text, double value)
        {
            // Twelve decimal places allow for rounding in the math functions; mixed-case names
            // such as LN and SQRT read like lower case, so Log(1000)+LN(e)+SQRT(9) is 3+1+3.
            Assert.Equal(value, FunctionParser.Parse(text).Evaluate(), 12);
        }

        [Fact]
        public void ImpliedMultiplicationAndConstants()
        {
            // Defining t lets 4cos(t) evaluate; a number followed by pi or e multiplies, so 2pi is
            // 2*pi.
            VariableExpression.Define("t", 2);
            Assert.Equal(2 * Math.PI + 10 * Math.E, FunctionParser.Parse("2pi+10e").Evaluate(), 12);
            Assert.Equal(4 * Math.Cos(2), FunctionParser.Parse("4cos(t)").Evaluate(), 12);
            // 5t(t^2+1) reads as 5*t*(t^2+1), which is 5*2*5 = 50 with t = 2.
            Assert.Equal(5 * 2 * 5, FunctionParser.Parse("5t(t^2+1)").Evaluate(), 12);
            VariableExpression.Undefine("t");
        }

        /// <summary>
        /// Each text fails at a different point: empty input, an unclosed or extra bracket, an
        /// operator or function with no operand, an unknown sign, and two numbers with only a space
        /// between them.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("(x+1")]
        [InlineData("x+1)")]
        [InlineData("2*")]
        [InlineData("2^")]
        [InlineData("sin")]
        [InlineData("3#2")]
        [InlineData("1 2")]
        public void ParseRefusesWhatIsNoExpression(string text)
        {
            Assert.Throws<FunctionParserException>(() => FunctionParser.Parse(text));
        }

        [Fact]
        public void ParseRefusesANumberItCannotReadWithTheCause()
        {
            // A lone "." fails when it is read as a number, and the exception keeps the
            // FormatException as its inner cause.
            FunctionParserException exception = Assert.Throws<FunctionParserException>(() => FunctionParser.Parse("."));

            Assert.IsType<FormatException>(exception.InnerException);
        }

        [Fact]
        public void EvaluateGivesNaNForAnUndefinedVariableAndABrokenFactorial()
        {
            // q is never defined, and factorial gives NaN for an operand that is not a whole
            // number or is negative, instead of throwing.
            Assert.True(double.IsNaN(FunctionParser.Parse("q+1").Evaluate()));
            Assert.True(double.IsNaN(FunctionParser.Parse("2.5!").Evaluate()));
            Assert.True(double.IsNaN(FunctionParser.Parse("(-1)!").Evaluate()));
        }

        /// <summary>
        /// Each case rests on one rule: 0+ and *1 vanish, x^1 and -0 vanish, 0*x is 0 and x^0 is 1,
        /// 0/x drops out, 0-x becomes -x, two negations cancel, and a constant part folds.
        /// </summary>
        [Theory]
        [InlineData("0+x*1", "x")]
        [InlineData("x^1-0", "x")]
        [InlineData("0*x+x^0", "1")]
        [InlineData("0/x+1*x/1", "x")]
        [InlineData("0-x", "-x")]
        [InlineData("--x", "x")]
        [InlineData("2*3+x", "6+x")]
        public void SimplifyFoldsConstantsAndDropsNeutralParts(string text, string simplified)
        {
            Assert.Equal(simplified, FunctionParser.Parse(text).Simplify().ToString());
        }

        /// <summary>
        /// Derivatives by x, printed after Simplify; sinh(2x) shows the chain rule leaving the
        /// inner derivative 2 as the last factor, and t*x^3 keeps t as a factor because t is not x.
        /// </summary>
        [Theory]
        [InlineData("cos(x)", "-sin(x)")]
        [InlineData("tan(x)", "1/cos(x)^2")]
        [InlineData("ln(x)", "1/x")]
        [InlineData("1/x", "-1/x^2")]
        [InlineData("x*sin(x)", "sin(x)+x*cos(x)")]
        [InlineData("sqrt(x)", "1/(2*sqrt(x))")]
        [InlineData("abs(x)", "sgn(x)")]
        [InlineData("sinh(2x)", "cosh(2*x)*2")]
        [InlineData("t*x^3", "t*(3*x^2)")]
        public void DifferentiateFollowsTheRules(string text, string derivative)
        {
            Assert.Equal(derivative, FunctionParser.Parse(text).Differentiate("x").Simplify().ToString());
        }

        /// <summary>
        /// Slopes are checked by value, not by text: x^x at 2 is 4*(ln 2+1), 2^x at 3 is 8*ln 2,
        /// log(x) at 10 is 1/(10*ln 10), and acos at 0.6 is -1/0.8.
        /// </summary>
        [Theory]
        [InlineData("x^x", 2, 4 * (0.69314718055994529 + 1))]
        [InlineData("2^x", 3, 8 * 0.69314718055994529)]
        [InlineData("log(x)", 10, 0.043429448190325182)]
        [InlineData("acos(x)", 0.6, -1.25)]
        [InlineData("tanh(x)", 0, 1)]
        [InlineData("cosh(x)", 0, 0)]
        public void DifferentiateEvaluatesToTheSlope(string text, double x, double slope)
        {
            IExpression derivative = FunctionParser.Parse(text).Differentiate("x");

            VariableExpression.Define("x", x);
            Assert.Equal(slope, derivative.Evaluate(), 12);
            VariableExpression.Undefine("x");
        }

        [Fact]
        public void AFactorialHasNoDerivative()
        {
            // Differentiating a factorial throws FunctionParserException instead of returning an
            // expression.
            Assert.Throws<FunctionParserException>(() => FunctionParser.Parse("x!").Differentiate("x"));
        }

        /// <summary>
        /// Each case has brackets, signs or a right-nested power that, if lost in printing, would
        /// change the value.
        /// </summary>
        [Theory]
        [InlineData("(x+1)^2")]
        [InlineData("x-(t-u)")]
        [InlineData("x/(t*u)")]
        [InlineData("-(x+1)*t")]
        [InlineData("(-x)^2+x^-2")]
        [InlineData("(x+1)!")]
        [InlineData("2^(x^2)")]
        public void ToStringReadsBackToTheSameExpression(string text)
        {
            string written = FunctionParser.Parse(text).ToString();

            // Printing a second time must give the same text, and the printed form must have the
            // same value at x=1.5, t=2.5 and u=0.5.
            Assert.Equal(written, FunctionParser.Parse(written).ToString());
            VariableExpression.Define("x", 1.5);
            VariableExpression.Define("t", 2.5);
            VariableExpression.Define("u", 0.5);
            Assert.Equal(FunctionParser.Parse(text).Evaluate(), FunctionParser.Parse(written).Evaluate(), 12);
            VariableExpression.Undefine("x");
            VariableExpression.Undefine("t");
            VariableExpression.Undefine("u");
        }

        [Fact]
        public void AConstantWritesANumberThatReadsBack()
        {
            // 1/3+1E-05-pi folds to one constant, and its printed text must parse back to exactly
            // the same double, not a rounded one.
            IExpression third = FunctionParser.Parse("1/3+1E-05-pi").Simplify();

            Assert.Equal(((ConstantExpression)third).Value, FunctionParser.Parse(third.ToString()).Evaluate());
            // Negating 0 must print as "0", with no minus sign.
            Assert.Equal("0", FunctionParser.Parse("-0").Simplify().ToString());
        }
    }
}
