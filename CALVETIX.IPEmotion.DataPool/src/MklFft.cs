using System.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace CALVETIX.Shared.MathWrapper
{
    /// <summary>
    /// Forward complex FFT of a fixed size on interleaved (real, imaginary) float pairs, unscaled.
    /// </summary>
    public class MklFft
    {
        /// <summary>
        /// The buffer is reused by every call, so an instance handles one transform at a time.
        /// </summary>
        private readonly Complex[] samples;

        /// <summary>
        /// size counts complex samples: input and output must each hold at least 2 * size floats.
        /// </summary>
        public MklFft(int size)
        {
            samples = new Complex[size];
        }

        public void ComputeForward(float[] input, float[] output)
        {
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i] = new Complex(input[2 * i], input[2 * i + 1]);
            }
            // With NoScaling, a constant 1 over 4 samples gives 4 in bin 0 and 0 elsewhere.
            Fourier.Forward(samples, FourierOptions.NoScaling);
            for (int i = 0; i < samples.Length; i++)
            {
                output[2 * i] = (float)samples[i].Real;
                output[2 * i + 1] = (float)samples[i].Imaginary;
            }
        }
    }
}
