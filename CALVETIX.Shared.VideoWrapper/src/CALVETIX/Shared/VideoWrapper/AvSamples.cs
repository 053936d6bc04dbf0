/*
 * Holds audio samples in one of several formats, with a channel count and a sample rate. Each
 * constructor fills the one array that matches its format. Count, BitsPerSample, slicing and
 * concatenation pick the array by that format. Only 16-bit signed samples can be sliced or joined.
 */
using System;
using System.Linq;

namespace CALVETIX.Shared.VideoWrapper
{
	public class AvSamples
	{
		AudioFormat format;
		byte[] byteSamples;
		short[] shortSamples;
		int[] intSamples;
		float[] floatSamples;
		int channels;
		int sampleRate;
		int bitsPerSample;

		public int Count
		{
			get
			{
				// Counts the elements of the array for the current format. Signed24 and Signed32
				// share the int array, and an unknown format gives 0.
				switch (format)
				{
					case AudioFormat.Unsigned8:
						return byteSamples.Length;
					case AudioFormat.Signed16:
						return shortSamples.Length;
					case AudioFormat.Signed24:
						return intSamples.Length;
					case AudioFormat.Signed32:
						return intSamples.Length;
					case AudioFormat.Float:
						return floatSamples.Length;
					default:
						return 0;
				}
			}
		}

		public AudioFormat Format
		{
			get { return format; }
		}

		public short[] ShortSamples
		{
			get { return shortSamples; }
		}

		public int SampleRate
		{
			get { return sampleRate; }
		}

		public int Channels
		{
			get { return channels; }
		}

		public int BitsPerSample
		{
			get
			{
				// The value is derived from the format, not from the stored field, and Float
				// reports 32.
				switch (format)
				{
					case AudioFormat.Unsigned8:
						return 8;
					case AudioFormat.Signed16:
						return 16;
					case AudioFormat.Signed24:
						return 24;
					case AudioFormat.Signed32:
						return 32;
					case AudioFormat.Float:
						return 32;
					default:
						return 0;
				}
			}
		}

		public AvSamples(float[] samples, int channels, int samplerate)
		{
			this.format = AudioFormat.Float;
			this.floatSamples = samples;
			this.channels = channels;
			this.sampleRate = samplerate;
		}

		public AvSamples(int[] samples, int channels, int samplerate, AudioFormat format)
		{
			this.format = format;
			this.intSamples = samples;
			this.sampleRate = samplerate;
			this.channels = channels;
		}

		public AvSamples(short[] samples, int channels, int samplerate)
		{
			this.format = AudioFormat.Signed16;
			this.shortSamples = samples;
			this.channels = channels;
			this.sampleRate = samplerate;
		}

		public AvSamples(byte[] samples, int channels, int samplerate)
		{
			this.format = AudioFormat.Unsigned8;
			this.byteSamples = samples;
			this.channels = channels;
			this.sampleRate = samplerate;
		}

		public AvSamples GetSamples(int start, int length)
		{
			// Copies from the short array only, so this needs Signed16 samples; for example, start
			// 10 and length 4 copy elements 10 to 13.
			short[] newSamples = new short[length];
			Array.Copy(this.shortSamples, start, newSamples, 0, length);

			return new AvSamples(newSamples, this.channels, this.sampleRate);
		}

		public static AvSamples operator +(AvSamples left, AvSamples right)
		{
			// Both operands must agree in format, channels and sample rate, or an
			// ArgumentException is thrown.
			if (left.format != right.format || left.channels != right.channels || left.sampleRate != right.sampleRate)
			{
				throw new ArgumentException();
			}

			switch (left.format)
			{
				case AudioFormat.Signed16:
					// Left samples come first and right samples follow at offset left.Count, so 3
					// and 5 samples give 8 with the right ones starting at index 3. Any other
					// format throws.
					short[] newSamples = new short[left.Count + right.Count];
					Array.Copy(left.shortSamples, newSamples, left.Count);
					Array.Copy(right.shortSamples, 0, newSamples, left.Count, right.Count);
					return new AvSamples(newSamples, left.channels, left.sampleRate);
			}

			throw new ArgumentException();
		}
	}
}
