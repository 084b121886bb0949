using System;

namespace GraphingClaculator
{
    /// <summary>
    /// Thrown when a text is no expression, or an expression has no derivative.
    /// </summary>
    public class FunctionParserException : Exception
    {
        public FunctionParserException(string message)
            : base(message)
        {
        }

        public FunctionParserException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
