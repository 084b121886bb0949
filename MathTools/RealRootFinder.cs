using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MathTools
{
    /// <summary>
    /// Methods and properties for finding the roots of a real function.
    /// </summary>
    public class RealRootFinder
    {
        /// <summary>
        /// Extend the upper and lower bounds by 50% until
        /// the root is found. Default is 500.
        /// Set to 0 to disable.
        /// </summary>
        public static int MaximumBoundsExtension { get; set; }

        /// <summary>
        /// Root found by iterative procedure.
        /// </summary>
        public static double root { get; private set; }

        /// <summary>
        /// Lower bound of the root.
        /// </summary>
        public static double LowerBound { private get; set; }
        /// <summary>
        /// Upper bound of the root.
        /// </summary>
        public static double UpperBound { private get; set; }
        /// <summary>
        /// The initial estimate of the root.
        /// </summary>
        public static double Estimate { private get; set; }

        /// <summary>
        /// Final maximum tolerance before finding the root.
        /// Default is 1e-9.
        /// This is the same as convergence.
        /// </summary>
        public static double Tolerance { get; set; }

        /// <summary>
        /// Maximum number of iterations. 
        /// Default is 4000.
        /// This stops the root finding procedure.
        /// </summary>
        public static int MaxIteration { get; set; }

        /// <summary>
        /// Counts steps of the current FindRoot call, compared with MaxIteration.
        /// </summary>
        private static int NumberIteration { get; set; }

        /// <summary>
        /// Set by CheckBounds only for symmetric bounds, and kept between calls. FindFirstFiveRoots
        /// resets it and skips past it.
        /// </summary>
        static double symmetry;

        static RealRootFinder()
        {
            Tolerance = 1e-9;
            MaxIteration = 4000;
            MaximumBoundsExtension = 500;
            FixedUpperBound = false;
            FixedLowerBound = false;
        }

        /// <summary>
        /// Returns false for equal bounds. Otherwise it adjusts them and leaves LowerBound below
        /// UpperBound.
        /// </summary>
        private static Boolean CheckBounds()
        {
            if (UpperBound == LowerBound)
                return false;
            // When Upper/Lower is an even integer, upper grows by 1% of that ratio. Lower 1 and
            // upper 4 give upper 4.04.
            if (UpperBound / LowerBound % 2 == 0)
                UpperBound += (UpperBound / LowerBound) * 0.01;

            double Negative = Math.Abs(LowerBound);

            // For bounds -5..5, symmetry is 1 and lower becomes -6, so the first midpoint is -0.5
            // instead of 0.
            if (Negative == UpperBound)
            {
                symmetry = (Negative + UpperBound) * 0.1;
                LowerBound -= symmetry;
            }

            if (UpperBound < LowerBound)
            {
                double BoundsCopy = UpperBound;
                UpperBound = LowerBound;
                LowerBound = BoundsCopy;
            }
            return true;
        }

        /// <summary>
        /// Finds a root on an expression within the specified bounds.
        /// </summary>
        /// <param name="equation">Real Function</param>
        /// <param name="lower">Lower bound</param>
        /// <param name="upper">Upper bound</param>
        /// <returns>A root of the expression or
        /// <c>NaN</c> if no root is found.
        /// </returns>
        public static double FindRoot(RealFunction equation, double lower, double upper)
        {
            // These static bounds are narrowed or widened below. FindRoot(equation) reuses
            // whatever they end as.
            LowerBound = lower;
            UpperBound = upper;

            if (!CheckBounds())
                return double.NaN;
            Boolean Unsolved = true;
            NumberIteration = 0;

            //find P and Q at the bounds
            double[] f = equation.function(UpperBound);
            double Q = f[0];
            f = equation.function(LowerBound);
            double P = f[0];

            if (double.IsNaN(P) || double.IsNaN(Q))
                return double.NaN;

            Boolean contLoop = true;
            int iterBound = 0;

            // The step stays half the original width. Bounds 0..2 widen to -1..3, then -2..4.
            double diff = (UpperBound - LowerBound) * 0.5;

            while (contLoop)
            {
                if (Q * P <= 0)//P*Q<=0
                    contLoop = false;
                else
                {
                    iterBound++;
                    //Extend bounds by 50%.
                    if (iterBound > MaximumBoundsExtension) return double.NaN;
                    if (!FixedLowerBound) { LowerBound -= diff; f = equation.function(LowerBound); P = f[0]; }
                    if (!FixedUpperBound) { UpperBound += diff; f = equation.function(UpperBound); Q = f[0]; }
                }
            }

            if (P == 0) { root = LowerBound; Unsolved = false; }
            if (Q == 0) { root = UpperBound; Unsolved = false; }
            double x0 = (LowerBound + UpperBound) * 0.5;
            double root2 = x0;
            f = equation.function(x0);
            // Newton step f/f'. A huge step falls outside the bracket and hands over to bisection.
            double error = (f[0] / f[1]);
            // root1 holds f at the latest point. DFx and root2 keep the last in-bracket value and
            // point for bisection.
            double root1 = f[0];
            double DFx = root1;
            double xn = x0;
            x0 -= error;
            bool Yaxis = true;
            bool UseNew = true;

            while (Unsolved)
            {
                // Done when f is exactly zero at xn, or when the last step was smaller than
                // Tolerance.
                if (root1 == 0 || Math.Abs(error) < Tolerance)
                {
                    Unsolved = false;
                    if (root1 == 0)
                        root = xn;
                    else if (Math.Abs(error) < Tolerance)
                        root = x0;
                }
                else
                {
                    // After a bisection step, the next pass tries Newton again.
                    Yaxis = UseNew;
                    if (Yaxis)
                    {
                        if (x0 < LowerBound || x0 > UpperBound)
                            UseNew = false;
                        else
                        {
                            DFx = root1; root2 = x0;
                        }
                    }
                    else UseNew = true;

                    if (UseNew) //Use udpated x0
                    {
                        f = equation.function(x0); root1 = f[0];
                        error = (f[0] / f[1]);
                        xn = x0; x0 -= error;
                    }
                    else  //x_k+1 out of bounds. Use Bisection.
                    {
                        root1 = DFx; x0 = root2;

                        // The end whose value has P's sign is replaced, so the sign change stays
                        // inside the bracket.
                        if (root1 * P > 0)
                        {
                            LowerBound = x0; P = root1;
                        }
                        else
                        {
                            UpperBound = x0; Q = root1;
                        }

                        xn = x0;
                        x0 = (LowerBound + UpperBound) * 0.5;
                        f = equation.function(x0); root1 = f[0];
                        // For bisection, the step length is compared against Tolerance.
                        error = (x0 - xn);
                        DFx = root1; root2 = x0;
                    }
                }

                NumberIteration++;
                // Past MaxIteration, the current x0 is returned even if it has not converged.
                if (NumberIteration > MaxIteration) //Converging too slow, find a root...
                {
                    root = x0;
                    Unsolved = false;
                    continue;
                }
            }
            return root;
        }

        /// <summary>
        /// Finds a root on an expression within bounds.
        /// </summary>
        /// <param name="equation">Real Function</param>
        /// <returns>
        /// A root of the expression,
        /// or <c>NaN</c> if no root is found.
        /// </returns>
        public static double FindRoot(RealFunction equation)
        {
            return FindRoot(equation, LowerBound, UpperBound);
        }

        private static Boolean FixedLowerBound { get; set; }

        public static Boolean FixedUpperBound { get; set; }

        /// <summary>
        /// Generates the first five roots of a real function
        /// within specified bounds.
        /// </summary>
        /// <param name="equation">Real Function.</param>
        /// <param name="lower">Lower bound</param>
        /// <param name="upper">Upper bound</param>
        /// <returns>
        /// First five roots in a List(double),
        /// or an empty list if no real roots are found.
        /// </returns>
        public static List<double> FindFirstFiveRoots(RealFunction equation,
                double lower, double upper)
        {
            List<double> Roots = new List<double>();
            symmetry = 0;

            // At most 100 searches, even if fewer than five roots are found.
            for (int i = 0; i < 100; i++)
            {
                double RootFound = RealRootFinder.FindRoot(equation, lower, upper);

                // NaN results and roots exactly equal to one already found are skipped.
                if (!double.IsNaN(RootFound) && !Roots.Contains(RootFound))
                {
                    // Widening may find roots outside the requested range. Those are dropped.
                    if (RootFound >= lower + symmetry && RootFound <= upper)
                    {
                        Roots.Add(RootFound);
                        // The next search starts just past this root. With root 1 and Tolerance
                        // 1e-6, lower becomes 1.000001.
                        lower = RootFound + symmetry + Tolerance;
                    }

                    if (Roots.Count >= 5)
                        break;
                }
            }
            return Roots;
        }

        /// <summary>
        /// Generates the first five roots of a real function,
        /// using the current bounds.
        /// </summary>
        /// <param name="equation">Real Function.</param>
        /// <returns>
        /// First five roots in a List(double),
        /// or an empty list if no real roots are found.
        /// </returns>
        public static List<double> FindFirstFiveRoots(RealFunction equation)
        {
            // Uses the bounds left by the last FindRoot call, which may have been widened or
            // narrowed.
            return FindFirstFiveRoots(equation, LowerBound, UpperBound);
        }

    }
}
