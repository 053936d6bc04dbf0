using CALVETIX.Shared.Types;
using NAudio.Wave;
using System.Runtime.CompilerServices;

namespace CALVETIX.IPEmotion.DataPool
{
    public class SignalWaveHandler
    {
        /// <summary>
        /// Derives the linear map physical = offset + raw * factor from the signal's physical range
        /// and the raw range of its sample width. Returns false, with bitsPerSample 0, factor 1 and
        /// offset 0, for any data type that cannot be played.
        /// </summary>
        public static bool TryGetBinaryProperties(NumericVector vector, out int bitsPerSample, out double offset, out double factor)
        {
            bitsPerSample = 0;
            factor = 1.0;
            offset = 0.0;
            double binaryMin;
            double binaryMax;
            switch (vector.DataFormatType)
            {
                case CALVETIX.Shared.Types.DataType.INT8:
                case CALVETIX.Shared.Types.DataType.U_INT8:
                    bitsPerSample = 8;
                    // U_INT8 shares INT8's raw range, so both map onto the same 8-bit span.
                    binaryMin = CALVETIX.Shared.Types.DataType.INT8.BinaryMin();
                    binaryMax = CALVETIX.Shared.Types.DataType.INT8.BinaryMax();
                    break;
                case CALVETIX.Shared.Types.DataType.BIT:
                case CALVETIX.Shared.Types.DataType.INT16:
                    bitsPerSample = 16;
                    // BIT is widened to 16-bit samples and uses INT16's raw range.
                    binaryMin = CALVETIX.Shared.Types.DataType.INT16.BinaryMin();
                    binaryMax = CALVETIX.Shared.Types.DataType.INT16.BinaryMax();
                    break;
                case CALVETIX.Shared.Types.DataType.INT32:
                case CALVETIX.Shared.Types.DataType.INT64:
                    bitsPerSample = 32;
                    // INT64 is narrowed to 32-bit samples and uses INT32's raw range.
                    binaryMin = CALVETIX.Shared.Types.DataType.INT32.BinaryMin();
                    binaryMax = CALVETIX.Shared.Types.DataType.INT32.BinaryMax();
                    break;
                default:
                    return false;
            }
            double physicalMax = vector.PhysicalMax;
            double physicalMin = vector.PhysicalMin;
            // BIT signals are scaled by their display range rather than their physical range.
            if (vector.DataFormatType == CALVETIX.Shared.Types.DataType.BIT)
            {
                physicalMax = vector.DisplayMax;
                physicalMin = vector.DisplayMin;
            }
            // Maps the raw span onto the physical span so that binaryMax lands on physicalMax. For
            // example, a raw span of 0..255 and a physical span of 0..10 give factor 10/255 and
            // offset 0. An empty raw span would divide by zero.
            factor = (physicalMax - physicalMin) / (binaryMax - binaryMin);
            offset = physicalMax - binaryMax * factor;
            return true;
        }
    }
}
