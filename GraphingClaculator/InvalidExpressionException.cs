using System;

namespace GraphingClaculator
{
    /// <summary>
    /// Thrown when a limit of a function to plot is not valid.
    /// </summary>
    public class InvalidExpressionException : Exception
    {
        /// <summary>
        /// Carries a message only; no inner exception is passed on.
        /// </summary>
        public InvalidExpressionException(string message)
            : base(message)
        {
        }
    }
}
