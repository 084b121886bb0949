/*
 * Tests that follow the calculator's own sequence of calls: computing an entry and keeping a
 * constant answer as ans, differentiating by x, adding to a memory, evaluating at the x limits,
 * and finding roots with RealRootFinder.
 */
using System;
using System.Collections.Generic;
using GraphingClaculator;
using MathTools;
using Xunit;

// VariableExpression's values are shared by every expression, as in the program
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MathTools.Tests
{
    /// <summary>
    /// What the calculator does, each through the calls GraphingCalculator.MainPage makes.
    /// </summary>
    public class CalculatorTests
    {
        // MainPage.ComputeAnswer: parse, simplify, a constant result becomes ans
        static IExpression Compute(string entry)
        {
            IExpression answer = FunctionParser.Parse(entry).Simplify();
            // Only a constant result replaces ans; a symbolic result such as x+1 leaves the
            // previous ans in place.
            if (answer is ConstantExpression)
                VariableExpression.Define("ans", ((ConstantExpression)answer).Value);
            return answer;
        }

        [Fact]
        public void ComputePrintsTheSimplifiedResultAndKeepsAConstantAsAns()
        {
            VariableExpression.Define("ans", 0.0);

            Assert.Equal("14", Compute("2+3*4").ToString());
            // 2+3*4 made ans 14, so ans*2 gives 28, which becomes the new ans.
            Assert.Equal("28", Compute("ans*2").ToString());
            // t is undefined, so only ans folds and the result stays symbolic; ans stays 28 for
            // the next line.
            Assert.Equal("t+28", Compute("t+ans").ToString());
            Assert.Equal("28", Compute("ans").ToString());
        }

        [Fact]
        public void DifferentiatePrintsTheSimplifiedDerivativeByX()
        {
            Assert.Equal("2*x", FunctionParser.Parse("x^2").Differentiate("x").Simplify().ToString());
            Assert.Equal("cos(x)", FunctionParser.Parse("sin(x)").Differentiate("x").Simplify().ToString());
        }

        [Fact]
        public void MemoryAddsConstantResults()
        {
            IExpression memory = Compute("6");
            memory = new AddExpression(memory, Compute("2*3")).Simplify();

            Assert.Equal("12", memory.ToString());
            // x is undefined here, so x+1 stays symbolic and does not become ans.
            Assert.IsNotType<ConstantExpression>(Compute("x+1"));
        }

        [Fact]
        public void EvaluateGivesYAtTheXLimits()
        {
            Function parabola = new Function("Parabola", "x^2", "-2pi", "3", "-10", "10");
            IExpression fx = FunctionParser.Parse(parabola.yExpression);

            VariableExpression.Define("x", parabola.XMin);
            // The x limit -2pi squares to 4pi^2, which is compared to 12 decimal places.
            Assert.Equal(4 * Math.PI * Math.PI, fx.Evaluate(), 12);
            VariableExpression.Define("x", parabola.XMax);
            Assert.Equal(9, fx.Evaluate());
            VariableExpression.Undefine("x");
        }

        [Fact]
        public void RootsAreFoundInTheLimitsAndLeaveXUndefined()
        {
            List<double> roots = RealRootFinder.FindFirstFiveRoots(new RealFunction("x^2-2"), 0, 5);

            // Between 0 and 5 the only root of x^2-2 is sqrt(2); -sqrt(2) lies outside the limits.
            Assert.Equal(new[] { 1.414214 }, roots.ConvertAll(root => Math.Round(root, 6)));
            // A bare x evaluates to NaN, which shows that the search left x undefined.
            Assert.True(double.IsNaN(FunctionParser.Parse("x").Evaluate()));
        }

        [Fact]
        public void RootsDoNotDependOnAnEarlierSearch()
        {
            // A search over a wider interval with several roots runs first; the next search must
            // still report just its one root.
            RealRootFinder.FindFirstFiveRoots(new RealFunction("sin(x)"), -10, 10);

            Assert.Single(RealRootFinder.FindFirstFiveRoots(new RealFunction("x^2-2"), 0, 5));
        }
    }
}
