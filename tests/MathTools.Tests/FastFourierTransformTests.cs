/*
 * Tests FastFourierTransform against bins worked out by hand: an impulse, a cosine plus a sine,
 * and a refused count of 6.
 */
using System;
using Xunit;

namespace MathTools.Tests
{
    /// <summary>
    /// The transform behind the FFT page.
    /// </summary>
    public class FastFourierTransformTests
    {
        static void AssertBins(double[] expected, double[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int k = 0; k < expected.Length; k++)
                Assert.Equal(expected[k], actual[k], 12);
        }

        [Fact]
        public void AnImpulseHasEveryBinOne()
        {
            double[] real, imaginary;
            // A single 1 at n=0 adds 1 to every bin with no phase, so each real part is 1 and each
            // imaginary part is 0.
            FastFourierTransform.Transform(new double[] { 1, 0, 0, 0, 0, 0, 0, 0 }, out real, out imaginary);

            AssertBins(new double[] { 1, 1, 1, 1, 1, 1, 1, 1 }, real);
            AssertBins(new double[8], imaginary);
        }

        [Fact]
        public void ACosineAndASineFillTheirBins()
        {
            double[] samples = new double[8];
            for (int n = 0; n < 8; n++)
                samples[n] = Math.Cos(2 * Math.PI * n / 8) + Math.Sin(2 * Math.PI * 3 * n / 8);

            double[] real, imaginary;
            FastFourierTransform.Transform(samples, out real, out imaginary);

            AssertBins(new double[] { 0, 4, 0, 0, 0, 0, 0, 4 }, real);
            AssertBins(new double[] { 0, 0, 0, -4, 0, 4, 0, 0 }, imaginary);
        }

        [Fact]
        public void ACountThatIsNotAPowerOfTwoIsRefused()
        {
            double[] real, imaginary;
            // 6 is neither zero nor a power of two, since 6 & 5 = 4.
            Assert.Throws<ArgumentException>(() => FastFourierTransform.Transform(new double[6], out real, out imaginary));
        }
    }
}
