// Stand-in for the old alglib FFT API that MathLib.cs calls (alglib.fft.fftr1d, alglib.fft.fftc1dinv,
// AP.Complex). Only those members; the transforms are handed to MathNet.Numerics.
using System.Linq;
using MathNet.Numerics.IntegralTransforms;

namespace AP
{
    public struct Complex
    {
        public double x;
        public double y;
    }
}

namespace alglib
{
    public static class fft
    {
        /// <summary>
        /// Forward transform of the first n real points, unscaled, all n points returned.
        /// </summary>
        public static void fftr1d(ref double[] a, int n, ref AP.Complex[] f)
        {
            var data = a.Take(n).Select(v => new System.Numerics.Complex(v, 0)).ToArray();
            Fourier.Forward(data, FourierOptions.Matlab);
            f = data.Select(c => new AP.Complex { x = c.Real, y = c.Imaginary }).ToArray();
        }

        /// <summary>
        /// Inverse transform of the first n points in place, scaled by 1/n.
        /// </summary>
        public static void fftc1dinv(ref AP.Complex[] a, int n)
        {
            var data = a.Take(n).Select(c => new System.Numerics.Complex(c.x, c.y)).ToArray();
            Fourier.Inverse(data, FourierOptions.Matlab);
            for (int i = 0; i < n; i++)
            {
                a[i].x = data[i].Real;
                a[i].y = data[i].Imaginary;
            }
        }
    }
}
