/*
 * Loads every stored sample and the built-in defaults for each function kind, and checks that
 * their limits are usable and that each expression gives a number at a midpoint of its range.
 * Expressions read variables that VariableExpression.Define binds globally, so the test binds x,
 * u, v and t before evaluating and unbinds them at the end. Other tests check that writing to a
 * folder that does not exist throws, and that changing a loaded default leaves the Settings copy
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GraphingClaculator;
using Xunit;

namespace MathTools.Tests
{
    /// <summary>
    /// The samples the calculator (GraphingCalculator.Graphics.Samples) and
    /// the Graphics page (MathTools.Graphics.Samples) load into their forms.
    /// </summary>
    public class SamplesTests
    {
        /// <summary>
        /// Feeds the three kinds to the theory one at a time.
        /// </summary>
        public static IEnumerable<object[]> Kinds()
        {
            yield return new object[] { FunctionType.TwoD };
            yield return new object[] { FunctionType.TwoDP };
            yield return new object[] { FunctionType.ThreeDP };
        }

        [Theory]
        [MemberData(nameof(Kinds))]
        public void EverySampleParsesAndItsLimitsReadAsNumbers(FunctionType kind)
        {
            List<Function> samples = GraphingCalculator.Graphics.Samples.Load(kind);
            samples.AddRange(MathTools.Graphics.Samples.Load(kind));

            // Both sample sets are combined, so the test requires at least two samples in total
            // for each kind.
            Assert.True(samples.Count > 1);
            foreach (Function sample in samples)
            {
                Assert.Equal(kind, sample.type);
                // The x range must have some width, but the y range may be a single value.
                Assert.True(sample.XMin < sample.XMax && sample.YMin <= sample.YMax, sample.Name);
                // Evaluates at the middle of each range, for example x = 0 when the range is -10
                // to 10.
                double x = (sample.XMin + sample.XMax) / 2;
                VariableExpression.Define("x", x);
                VariableExpression.Define("u", x);
                VariableExpression.Define("v", (sample.YMin + sample.YMax) / 2);
                if (kind == FunctionType.TwoDP)
                {
                    // t is set one step past TMin, a value the plot itself would reach.
                    Assert.True(sample.TMin < sample.TMax && sample.TStep > 0, sample.Name);
                    VariableExpression.Define("t", sample.TMin + sample.TStep);
                }
                if (kind == FunctionType.ThreeDP)
                    Assert.True(sample.XGrid > 0 && sample.YGrid > 0, sample.Name);

                // Expressions that are null are skipped; any other expression that evaluates to
                // NaN fails the test and reports the sample name.
                foreach (string text in new[] { sample.xExpression, sample.yExpression, sample.zExpression })
                    if (text != null)
                        Assert.False(double.IsNaN(FunctionParser.Parse(text).Evaluate()), sample.Name + ": " + text);
            }
            // The bindings are global, so they are removed to keep them from leaking into later
            // tests.
            foreach (string name in new[] { "x", "t", "u", "v" })
                VariableExpression.Undefine(name);
        }

        [Fact]
        public void AFunctionThatCannotBeWrittenThrows()
        {
            Function parabola = new Function("Parabola", "x^2", "0", "5", "-10", "10");
            // A new random folder name under the temp path does not exist, so creating the file
            // throws an IOException.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "parabola.xml");

            Assert.Throws<IOException>(() => parabola.WriteXML(missing));
        }

        [Fact]
        public void EachReadOfADefaultIsANewFunction()
        {
            Function zoomed = MathTools.Graphics.Samples.Load(FunctionType.TwoD).Single(sample => sample.Name == Settings.default2D.Name);
            // Changes only the copy that was loaded; the assertions below show that the defaults
            // in Settings keep their own values.
            zoomed.xMin = "-20";

            Assert.Equal(-10, Settings.default2D.XMin);
            Assert.Equal(10 * System.Math.PI, Settings.default2DP.TMax, 12);
            Assert.Equal(48, Settings.default3DP.YGrid);
        }
    }
}
