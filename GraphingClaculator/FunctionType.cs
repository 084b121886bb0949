/*
 * Names the plot kinds; GraphicsPage parses tab indexes 0 to 4 as these values.
 */
namespace GraphingClaculator
{
    public enum FunctionType : int
    {
        TwoD = 0,
        TwoDP = 1,
        ThreeDP = 2,
        Polar = 3,
        IsoSurface = 4,
        Unknown = -2,
    }
}
