namespace GraphingClaculator
{
    /// <summary>
    /// The functions each kind of graph starts with, with the calculator's first limits.
    /// Each read gives a new Function.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Samples.Load puts one of these first in each category's list. All three share the name
        /// "Default".
        /// </summary>
        public static Function default2D
        {
            get { return new Function("Default", "x", "-10", "10", "-10", "10"); }
        }

        public static Function default2DP
        {
            get { return new Function("Default", "t", "t", "-10", "10", "-10", "10", "0", "10pi", "pi/24"); }
        }

        public static Function default3DP
        {
            get { return new Function("Default", "u", "v", "u", "-10", "10", "-10", "10", "24", "48", 0); }
        }
    }
}
