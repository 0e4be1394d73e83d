// Stand-in for AForge.Math (AForge.NET 2.2.5: Complex and FourierTransform), which NuGet does not
// serve here. It is written for this program from its callers (NSDemoDisplay/frmDemoDisplay
// .ChartToolbarAndCurveFilters.cs and .PeakFrequencyAndRainflow.cs) and has only the members
// they use: a complex number and an in-place radix-2 FFT whose
// forward transform divides by N and whose backward transform does not.
using System;

namespace AForge.Math
{
    public struct Complex
    {
        public double Re;
        public double Im;

        internal Complex(double re, double im)
        {
            Re = re;
            Im = im;
        }

        public double Magnitude
        {
            get { return System.Math.Sqrt(Re * Re + Im * Im); }
        }

        public static Complex operator *(Complex a, double b)
        {
            return new Complex(a.Re * b, a.Im * b);
        }
    }

    public static class FourierTransform
    {
        public enum Direction { Forward = 1, Backward = -1 }

        /// <summary>
        /// Transforms data in place; its length must be a power of two. Forward gives
        /// X[k] = (1/N) * sum x[n] * e^(-2*pi*i*k*n/N); Backward gives
        /// x[n] = sum X[k] * e^(+2*pi*i*k*n/N), so Backward undoes Forward.
        /// </summary>
        public static void FFT(Complex[] data, Direction direction)
        {
            int n = data.Length;
            if (n < 2 || (n & (n - 1)) != 0)
            {
                throw new ArgumentException("The data length must be a power of two, at least 2.", "data");
            }

            // Bit-reversal permutation, so the butterflies below can work in place.
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1)
                {
                    j ^= bit;
                }
                j ^= bit;

                if (i < j)
                {
                    Complex swap = data[i];
                    data[i] = data[j];
                    data[j] = swap;
                }
            }

            double sign = direction == Direction.Forward ? -1.0 : 1.0;
            for (int length = 2; length <= n; length <<= 1)
            {
                double angle = sign * 2.0 * System.Math.PI / length;
                int half = length >> 1;
                for (int start = 0; start < n; start += length)
                {
                    for (int k = 0; k < half; k++)
                    {
                        double wRe = System.Math.Cos(angle * k);
                        double wIm = System.Math.Sin(angle * k);
                        Complex even = data[start + k];
                        Complex odd = data[start + k + half];
                        double tRe = odd.Re * wRe - odd.Im * wIm;
                        double tIm = odd.Re * wIm + odd.Im * wRe;
                        data[start + k] = new Complex(even.Re + tRe, even.Im + tIm);
                        data[start + k + half] = new Complex(even.Re - tRe, even.Im - tIm);
                    }
                }
            }

            if (direction == Direction.Forward)
            {
                for (int i = 0; i < n; i++)
                {
                    data[i] = data[i] * (1.0 / n);
                }
            }
        }
    }
}
