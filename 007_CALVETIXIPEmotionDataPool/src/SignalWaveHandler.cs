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
                case CALVETIX.Shared.Types.DataType.CHAR:
                case CALVETIX.Shared.Types.DataType.BYTE:
                    bitsPerSample = 8;
                    // BYTE shares CHAR's raw range, so both map onto the same 8-bit span.
                    binaryMin = CALVETIX.Shared.Types.DataType.CHAR.BinaryMin();
                    binaryMax = CALVETIX.Shared.Types.DataType.CHAR.BinaryMax();
                    break;
                case CALVETIX.Shared.Types.DataType.BOOLEAN:
                case CALVETIX.Shared.Types.DataType.SHORT:
                case CALVETIX.Shared.Types.DataType.DIGITAL:
                    bitsPerSample = 16;
                    // BOOLEAN and DIGITAL are widened to 16-bit samples and use SHORT's raw range.
                    binaryMin = CALVETIX.Shared.Types.DataType.SHORT.BinaryMin();
                    binaryMax = CALVETIX.Shared.Types.DataType.SHORT.BinaryMax();
                    break;
                case CALVETIX.Shared.Types.DataType.INTEGER:
                case CALVETIX.Shared.Types.DataType.LONG:
                    bitsPerSample = 32;
                    // LONG is narrowed to 32-bit samples and uses INTEGER's raw range.
                    binaryMin = CALVETIX.Shared.Types.DataType.INTEGER.BinaryMin();
                    binaryMax = CALVETIX.Shared.Types.DataType.INTEGER.BinaryMax();
                    break;
                default:
                    return false;
            }
            double physicalMax = vector.PhysicalMax;
            double physicalMin = vector.PhysicalMin;
            // DIGITAL signals are scaled by their display range rather than their physical range.
            if (vector.DataFormatType == CALVETIX.Shared.Types.DataType.DIGITAL)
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
