using System;

namespace MathTools
{
    /// <summary>
    /// The radix-2 fast Fourier transform of real samples.
    /// </summary>
    public class FastFourierTransform
    {
        /// <summary>
        /// Transforms real samples into frequency bins.
        /// </summary>
        /// <param name="samples">Real samples; their count must be a power of two.</param>
        /// <param name="real">The real part of each frequency bin.</param>
        /// <param name="imaginary">The imaginary part of each frequency bin.</param>
        /// <exception cref="ArgumentException">The count of samples is not a power of two.</exception>
        public static void Transform(double[] samples, out double[] real, out double[] imaginary)
        {
            int count = samples.Length;
            // count & (count-1) clears the lowest set bit, so it is 0 only for powers of two: 8 &
            // 7 = 0, while 6 & 5 = 4. Zero needs its own test.
            if (count == 0 || (count & (count - 1)) != 0)
                throw new ArgumentException("The count of samples must be a power of two.");

            // Bins are not scaled by 1/count. For real input, bin count-k is the conjugate of bin
            // k.
            real = new double[count];
            imaginary = new double[count];

            // the samples in bit-reversed order
            for (int i = 0; i < count; i++)
            {
                // Mirrors i's bits within log2(count) bits. For 8 samples, i = 1 (001) lands at 4
                // (100) and i = 3 at 6.
                int reversed = 0;
                for (int bit = 1; bit < count; bit <<= 1)
                    reversed = (reversed << 1) | ((i & bit) != 0 ? 1 : 0);
                real[reversed] = samples[i];
            }

            // butterflies over ever larger blocks
            for (int size = 2; size <= count; size <<= 1)
            {
                int half = size / 2;
                for (int start = 0; start < count; start += size)
                {
                    for (int k = 0; k < half; k++)
                    {
                        double angle = -2 * Math.PI * k / size;
                        double cos = Math.Cos(angle);
                        double sin = Math.Sin(angle);
                        int a = start + k;
                        int b = a + half;
                        double re = cos * real[b] - sin * imaginary[b];
                        double im = cos * imaginary[b] + sin * real[b];
                        // b is updated before a, since both new values need the old real[a] and
                        // imaginary[a].
                        real[b] = real[a] - re;
                        imaginary[b] = imaginary[a] - im;
                        real[a] += re;
                        imaginary[a] += im;
                    }
                }
            }
        }
    }
}
