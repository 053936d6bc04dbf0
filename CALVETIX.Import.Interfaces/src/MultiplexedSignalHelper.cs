/*
 * Builds byte-wise data filters that match a message only when its multiplexer field holds a given
 * value. The start bit is brought into Intel numbering, then a field mask and the shifted value
 * are built as 64-bit integers. Each payload byte the field touches gets one filter holding its
 * slice of both.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using System.Collections.Generic;


namespace CALVETIX.Import.Interfaces
{
    public class MultiplexedSignalHelper
    {
        public static IList<IDataFilter> CreateDataFilterForMultiplexedSignal(IAcquisitionFactory factory, IImportedMultiplexedSignal mltiplexerSignal, uint muxValue)
        {
            int correctStartBit = mltiplexerSignal.MultiplexerStartBit;
            // If signal is motorola (or inverse motorola) convert the start bit into intel then calculate the filter value
            if (mltiplexerSignal.MultiplexerByteOrder == Shared.Types.ByteOrder.MOTOROLA_BACK || mltiplexerSignal.MultiplexerByteOrder == Shared.Types.ByteOrder.MOTOROLA_FORW)
            {
                correctStartBit = CanMessageHelper.MotorolaToIntelStartbit(correctStartBit,
                                                                           mltiplexerSignal.MultiplexerBitCount);
            }

            // Bit offset inside the first byte. Example: Intel start bit 10 with 4 bits and value
            // 5 gives offset 2, mask 0x3C and value 0x14, in one filter at byte 1.
            int muxByteStartBit = correctStartBit & 7;
            ulong mask = ShiftUInt64Left(ShiftUInt64Left(1, mltiplexerSignal.MultiplexerBitCount) - 1, muxByteStartBit);
            ulong valueMask = ShiftUInt64Left(muxValue, muxByteStartBit);

            int firstFilterPos = correctStartBit / 8;
            // Counts the bytes from the first one to the one holding the last field bit: start bit
            // 6 with 4 bits gives (4+6+7)/8 - 0 = 2 filters, with masks 0xC0 and 0x03.
            int nrFilterBytes = ((mltiplexerSignal.MultiplexerBitCount + correctStartBit + 7) / 8) - firstFilterPos;

            List<IDataFilter> filterList = new List<IDataFilter>();
            for (int i = 0; i < nrFilterBytes; i++)
            {
                IDataFilter filter = factory.CreateDataFilter();
                if (mltiplexerSignal.MultiplexerByteOrder == Shared.Types.ByteOrder.MOTOROLA_BACK || mltiplexerSignal.MultiplexerByteOrder == Shared.Types.ByteOrder.MOTOROLA_FORW)
                {
                    // For Motorola orders the filters step to lower byte indexes, for all others
                    // to higher ones.
                    filter.FilterIndex = (byte)((correctStartBit / 8) - i);
                }
                else
                {
                    filter.FilterIndex = (byte)((correctStartBit / 8) + i);
                }
                filter.FilterValue = (byte)ShiftUInt64Right(valueMask, i * 8);
                filter.FilterMask = (byte)ShiftUInt64Right(mask, i * 8);

                filterList.Add(filter);
            }
            return filterList;
        }

        private static ulong ShiftUInt64Left(ulong value, int shift)
        {
            // C# uses only the low six bits of a ulong shift count, so a shift by 64 would leave
            // the value unchanged. This guard returns 0 instead.
            if (shift >= 64)
            {
                return 0;
            }
            return value << shift;
        }

        private static ulong ShiftUInt64Right(ulong value, int shift)
        {
            if (shift >= 64)
            {
                return 0;
            }
            return value >> shift;
        }
    }
}
