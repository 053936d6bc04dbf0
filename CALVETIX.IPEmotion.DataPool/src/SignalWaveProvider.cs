/*
 * Exposes a Signal's values to NAudio as a mono PCM stream by turning each physical value back
 * into a raw integer sample. The raw value is computed as (value − offset) / factor, and the
 * constructor derives the sample rate from the signal's time axis. NAudio must read WaveFormat
 * before calling Read, since the format is built there on the first read. Read emits one sample
 * per signal value, starting at ActualIndex and advancing it, and keeps repeating the last bytes
 * once the index runs past the data.
 */
using CALVETIX.Shared.Types;
using NAudio.Wave;
using System;

namespace CALVETIX.IPEmotion.DataPool
{
    public class SignalWaveProvider : IWaveProvider
    {
        /// <summary>
        /// Starts at -1, so Read produces zero-filled samples until a caller sets an index within
        /// the signal.
        /// </summary>
        public int ActualIndex { get; set; }

        public double ActualTime { get; set; }

        private WaveFormat waveFormat;

        private Signal audioSignal;

        private readonly int sampleBits;

        private readonly int sampleRate;

        public Signal Signal
        {
            get
            {
                return this.audioSignal;
            }
            set
            {
                this.audioSignal = value;
            }
        }

        private int SampleBits
        {
            get
            {
                return this.sampleBits;
            }
        }

        private int SampleRate
        {
            get
            {
                return this.sampleRate;
            }
        }

        private int ChannelCount
        {
            get
            {
                return 1;
            }
        }

        private double Factor { get; set; }

        private double Offset { get; set; }

        private CALVETIX.Shared.Types.DataType DataType { get; set; }

        public SignalWaveProvider(Signal audioSignal, int sampleBits, double offset, double factor)
        {
            this.DataType = audioSignal.DataFormatType;
            this.Factor = factor;
            this.Offset = offset;
            // The default of 1000 samples per second stays when the X axis is not a time axis, or
            // when no two adjacent valid time values exist.
            this.sampleRate = 1000;
            this.audioSignal = audioSignal;
            this.sampleBits = sampleBits;
            if (this.audioSignal.X.IsTimeFormat)
            {
                if (this.audioSignal.X.IsImplicit)
                {
                    // Ticks are 100 ns units, so 1E7 ticks make one second; an implicit step of 1
                    // ms (10,000 ticks) gives 1000 Hz.
                    this.sampleRate = (int)(1E+07 / audioSignal.X.GetValueAsTimeSpan(audioSignal.X.ImplicitDeltaValue).Ticks);
                }
                else
                {
                    // Only the first adjacent pair with both values present is used; for example,
                    // 0.0 s and 0.0005 s give 2000 Hz.
                    for (int i = this.audioSignal.X.Count, j = 0; j < i - 1; j++)
                    {
                        if (!this.audioSignal.X.IsNoValue(j) && !this.audioSignal.X.IsNoValue(j + 1))
                        {
                            double firstSeconds = this.audioSignal.X.GetValueAsRelativeSeconds(j);
                            double secondSeconds = this.audioSignal.X.GetValueAsRelativeSeconds(j + 1);
                            this.sampleRate = (int)(1.0 / (secondSeconds - firstSeconds));
                            break;
                        }
                    }
                }
            }
            this.ActualIndex = -1;
        }

        /// <summary>
        /// Inverts physical = raw × factor + offset. With factor 0.5 and offset 10, a value of 20
        /// becomes raw 20. The 8-bit case still yields two bytes, and Read keeps only as many bytes
        /// as a sample holds.
        /// </summary>
        private byte[] GetAudioBytes(double scaledValue)
        {
            switch (this.DataType)
            {
                case CALVETIX.Shared.Types.DataType.INT8:
                case CALVETIX.Shared.Types.DataType.U_INT8:
                    return BitConverter.GetBytes((short)((byte)((scaledValue - this.Offset) / this.Factor)));
                case CALVETIX.Shared.Types.DataType.BIT:
                case CALVETIX.Shared.Types.DataType.INT16:
                    return BitConverter.GetBytes((short)((scaledValue - this.Offset) / this.Factor));
                case CALVETIX.Shared.Types.DataType.INT32:
                case CALVETIX.Shared.Types.DataType.INT64:
                    return BitConverter.GetBytes((int)((scaledValue - this.Offset) / this.Factor));
                default:
                    throw new ApplicationException();
            }
        }

        /// <summary>
        /// Fills the buffer with count / bytesPerSample samples, written starting at offset in buffer.
        /// The WaveFormat property must have been read first,
        /// because waveFormat is created there and is null until then.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            if (this.audioSignal == null)
            {
                return 0;
            }
            // The sample size comes from the format built in WaveFormat, so a 16-bit mono format
            // gives 2 bytes, and a count of 4096 gives 2048 samples.
            int bytesPerSample = this.waveFormat.BitsPerSample / 8;
            byte[] sampleBytes = new byte[bytesPerSample];
            int sampleCount = count / (bytesPerSample * this.waveFormat.Channels);
            for (int i = 0; i < sampleCount; i++)
            {
                int index = this.ActualIndex;
                if (index >= 0 && index < this.audioSignal.Count)
                {
                    double value = this.audioSignal[index];
                    byte[] audioBytes = this.GetAudioBytes(value);
                    if (audioBytes != null)
                    {
                        Array.Copy(audioBytes, 0, sampleBytes, 0, sampleBytes.Length);
                    }
                    else
                    {
                        count--;
                        index = -1;
                    }
                }
                // When the index is outside the signal, sampleBytes still holds the previously
                // written sample, or zeros before the first one, and that is written again.
                sampleBytes.CopyTo(buffer, offset + i * bytesPerSample);
                if (index >= 0 && index < this.audioSignal.Count)
                {
                    this.ActualIndex++;
                }
            }
            return count;
        }

        public WaveFormat WaveFormat
        {
            get
            {
                if (this.waveFormat == null && this.audioSignal != null)
                {
                    // Built only once; assigning a different Signal later does not rebuild the
                    // format.
                    this.waveFormat = new WaveFormat(this.SampleRate, this.SampleBits, this.ChannelCount);
                }
                return this.waveFormat;
            }
        }
    }
}
