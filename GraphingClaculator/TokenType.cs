/*
 * Token kinds built from bit values. Operators and the three basic trig functions each take one
 * bit, while the other functions combine bits shared with other members. For example, Sqrt is
 * 1792, the bits of Cosine, Tangent and OpenParen, so a test with & against Tangent also matches
 * Sqrt.
 */
namespace GraphingClaculator
{
    public enum TokenType : int
    {
        None        = 0,
        //Variables
        Constant    = 1,
        Variable    = 2,
        //Operators
        Plus        = 1 << 2,
        Minus       = 1 << 3,
        Multiply    = 1 << 4,
        Divide      = 1 << 5,
        Exponent    = 1 << 6,
        //Functions
        Sine        = 1 << 7,
        Cosine      = 1 << 8,
        Tangent     = 1 << 9,
        SineHyper = 1 << 4 | 1 << 7,
        CosineHyper = 1 << 4 | 1 << 8,
        TangentHyper = 1 << 4 | 1 << 9,
        Log         = 1 << 8 | 1 << 9,
        Log10       = 1 << 8 | 1 << 10,
        Sgn         = 1 << 9 | 1 << 10,
        Sqrt        = 1 << 8 | 1 << 9 | 1 << 10,
        Abs = 1 << 4 | 1 << 6 | 1 << 8 | 1 << 9 | 1 << 10 ,
        Factorial = 1 << 8 | 1 << 11,
        ArcCosine = 1 << 7 | 1 << 11,
        //Brackets
        OpenParen   = 1 << 10,
        CloseParen = 1 << 11,
        // EOF
        EOF = 1 << 12,
    }
}
