/*
 * Converts CAN signal start bits between the Intel, forward Motorola and forward Motorola LSB
 * conventions, turns them into Intel-style bit ranges, maps CAN FD DLC codes to byte lengths,
 * estimates bus load, and tracks which payload bits signals occupy. The two offset tables drive
 * the Intel/Motorola conversions. GetBitRange and IsAnyBitUsed call those conversions to reach an
 * Intel position before they touch bit indices. Calling IsAnyBitUsed for each signal against one
 * shared array reports overlaps between signals.
 */
namespace CALVETIX.Shared.Base
{
    using System;

    using CALVETIX.Shared.Types;

    public static class CanMessageHelper
    {
        /// <summary>
        /// Indexed [length % 8, startBit % 8]. The entry, plus the whole-byte terms in
        /// MotorolaToIntelStartbit, gives the position of a signal's LSB from the position of its
        /// MSB.
        /// </summary>
        private static readonly int[,] MotorolaToIntelBitOffset =
            {
                {  1,  2,  3,  4,  5,  6,  7, -8},
                {  0,  1,  2,  3,  4,  5,  6,  7},
                { 15,  0,  1,  2,  3,  4,  5,  6},
                { 14, 15,  0,  1,  2,  3,  4,  5},
                { 13, 14, 15,  0,  1,  2,  3,  4},
                { 12, 13, 14, 15,  0,  1,  2,  3},
                { 11, 12, 13, 14, 15,  0,  1,  2},
                { 10, 11, 12, 13, 14, 15,  0,  1}
            };

        /// <summary>
        /// Indexed like the table above, but gives the Motorola MSB position from the Intel LSB
        /// position. Entries go negative where the MSB lands in an earlier byte.
        /// </summary>
        private static readonly int[,] IntelToMotorolaBitOffset =
            {
                { 15,  0,  1,  2,  3,  4,  5,  6},
                {  0,  1,  2,  3,  4,  5,  6,  7},
                {  1,  2,  3,  4,  5,  6,  7, -8},
                {  2,  3,  4,  5,  6,  7, -8, -7},
                {  3,  4,  5,  6,  7, -8, -7, -6},
                {  4,  5,  6,  7, -8, -7, -6, -5},
                {  5,  6,  7, -8, -7, -6, -5, -4},
                {  6,  7, -8, -7, -6, -5, -4, -3}
            };

        /// <summary>
        /// Returns the LSB bit index of a Motorola signal whose MSB is at startBit. Example:
        /// startBit 3 with length 4 picks entry [4, 3] = 0, so bits 3..0 of byte 0 give 0. Startbit
        /// 7 with length 16 gives -8 + 0 + 16 = 8.
        /// </summary>
        public static int MotorolaToIntelStartbit(int startBit, int length)
        {
            int startPosOffset = 0;

            // Motorola start bits can be negative, since IntelToMotorolaStartbit(0, 16) returns
            // -1. A C# remainder of a negative number is negative and would index outside the
            // table, so the value is shifted up by whole bytes and the shift is subtracted
            // afterwards. Example: -1 needs one byte and becomes 7; with length 16 that yields 8 -
            // 8 = 0.
            if (startBit < 0)
            {
                int bytesRequired = (-startBit / 8) + ((-startBit % 8) == 0 ? 0 : 1);
                startPosOffset = bytesRequired * 8;
                startBit += startPosOffset;
            }

            return MotorolaToIntelBitOffset[length % 8, startBit % 8] + (8 * (startBit / 8)) + (8 * (length / 8)) - startPosOffset;
        }

        /// <summary>
        /// Inverse of MotorolaToIntelStartbit. Intel 0 with length 4 gives entry 3, and with length
        /// 16 gives 15 - 16 = -1. startBit must not be negative, because there is no shift here and
        /// a negative remainder indexes outside the table.
        /// </summary>
        public static int IntelToMotorolaStartbit(int startBit, int length)
        {
            return IntelToMotorolaBitOffset[length % 8, startBit % 8] + (8 * (startBit / 8)) - (8 * (length / 8));
        }

        /// <summary>
        /// A signal that fits inside one byte has the same start bit in both conventions. Otherwise
        /// only whole, byte-aligned signals convert, and -1 marks the rest, which IsAnyBitUsed then
        /// handles bit by bit. Example: start 16, length 16 gives 16 - 8 = 8.
        /// </summary>
        public static int MotorolaForwardwardLsbToIntelStartbit(int startBit, int length)
        {
            if (length < 8 && startBit % 8 + length <= 8)
            {
                return startBit;
            }

            if (startBit % 8 != 0 || length % 8 != 0)
            {
                return -1;
            }

            return startBit - 8 * ((length / 8) - 1);
        }

        /// <summary>
        /// Inverse of MotorolaForwardwardLsbToIntelStartbit, with the same single-byte and -1
        /// rules: start 8, length 16 gives 16.
        /// </summary>
        public static int IntelToMotorolaForwardwardLsbStartbit(int startBit, int length)
        {
            if (length < 8 && startBit % 8 + length <= 8)
            {
                return startBit;
            }

            if (startBit % 8 != 0 || length % 8 != 0)
            {
                return -1;
            }

            return startBit + 8 * ((length / 8) - 1);
        }

        /// <summary>
        /// Yields the inclusive Intel-style bit range firstBit..lastBit. Any other byte order sets
        /// both to -1.
        /// </summary>
        public static void GetBitRange(int startBit, int bitCount, ByteOrder byteOrder, out int firstBit, out int lastBit)
        {
            switch (byteOrder)
            {
                case ByteOrder.INTEL:
                    firstBit = startBit;
                    lastBit = firstBit + bitCount - 1;
                    break;

                case ByteOrder.MOTOROLA_FORW:
                    firstBit = CanMessageHelper.MotorolaToIntelStartbit(startBit, bitCount);
                    lastBit = firstBit + bitCount - 1;
                    break;

                case ByteOrder.MotorolaForwardLsb:
                    firstBit = CanMessageHelper.MotorolaForwardwardLsbToIntelStartbit(startBit, bitCount);
                    lastBit = firstBit + bitCount - 1;
                    break;

                default:
                    firstBit = -1;
                    lastBit = -1;
                    break;
            }
        }

        /// <summary>
        /// CAN FD codes 9 to 15 stand for 12 to 64 bytes. Codes 0 to 8, and any value above 15,
        /// come back unchanged.
        /// </summary>
        public static byte GetCanFdLengthFromDlc(this byte dlc)
        {
            switch (dlc)
            {
                case 9:
                    return 12;
                case 10:
                    return 16;
                case 11:
                    return 20;
                case 12:
                    return 24;
                case 13:
                    return 32;
                case 14:
                    return 48;
                case 15:
                    return 64;
                default:
                    return dlc;
            }
        }

        /// <summary>
        /// Only exact CAN FD lengths map. Any other length, such as 10, returns 255 instead of
        /// rounding up to the next code.
        /// </summary>
        public static byte GetCanFdDlcFromLength(this byte length)
        {
            switch (length)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    return length;
                case 12:
                    return 9;
                case 16:
                    return 10;
                case 20:
                    return 11;
                case 24:
                    return 12;
                case 32:
                    return 13;
                case 48:
                    return 14;
                case 64:
                    return 15;
                default:
                    return 255;
            }
        }

        /// <summary>
        /// Counts bits per frame as 52 overhead, plus 20 for extended identifiers, plus 8 per data
        /// byte. It multiplies by sampleRate to get bits per second and divides by baudRate for a
        /// percentage. Example: dlc 8, standard frames, 100 frames at 500000 baud gives 11600 bits,
        /// 2.32 percent and 1450 bytes per second.
        /// </summary>
        public static void CalcBusLoad(byte dlc, bool isExtended, double sampleRate, double baudRate, out double busLoad, out double bytesPerSec)
        {
            const double OverheadBytes = 52;
            const double OverheadBytesExended = 20;

            double bytesPerFrame = OverheadBytes;

            if (isExtended)
            {
                bytesPerFrame += OverheadBytesExended;
            }

            bytesPerFrame += 8 * dlc;

            bytesPerFrame *= sampleRate;

            // A zero or negative baud rate would divide by zero or give a negative load, so
            // infinity is reported instead.
            if (baudRate <= 0)
            {
                busLoad = double.PositiveInfinity;
            }
            else
            {
                busLoad = bytesPerFrame / baudRate * 100;
            }

            // bytesPerFrame already includes the frame rate, so only bits are turned into bytes.
            bytesPerSec = bytesPerFrame / 8;
        }

        /// <summary>
        /// Same model as CalcBusLoad, except that data bits are sent at dataRate and counted as the
        /// nominal bit times they take at baudRate.
        /// </summary>
        public static void CalcCanFdBusLoad(byte dlc, bool isExtended, double sampleRate, double baudRate, double dataRate, out double busLoad, out double bytesPerSec)
        {
            const double OverheadBytes = 52;
            const double OverheadBytesExended = 20;

            double bytesPerFrame = OverheadBytes;

            if (isExtended)
            {
                bytesPerFrame += OverheadBytesExended;
            }

            // Example: 64 bytes at 500000 nominal and 2000000 data rate count as ceiling(512 *
            // 0.25) = 128 bits. Without two positive rates the unscaled 8 * dlc is used.
            int dataBits = (baudRate > 0 && dataRate > 0) ? (int)Math.Ceiling(8 * dlc * baudRate / dataRate) : 8 * dlc;
            bytesPerFrame += dataBits;

            bytesPerFrame *= sampleRate;

            if (baudRate <= 0)
            {
                busLoad = double.PositiveInfinity;
            }
            else
            {
                busLoad = bytesPerFrame / baudRate * 100;
            }

            bytesPerSec = bytesPerFrame / 8;
        }

        /// <summary>
        /// Returns the MSB position of a forward Motorola signal given by its LSB. Single-byte
        /// signals end at startBit + length - 1, so 2, 4 gives 5. Whole aligned bytes give startBit
        /// - length + 15, so 16, 16 gives 15.
        /// </summary>
        public static int MotorolaForwardLsbToMotorolaBackwardMsbStartbit(int startBit, int length)
        {
            if (length < 8 && startBit % 8 + length <= 8)
            {
                return (startBit + length) - 1;
            }

            if (startBit % 8 == 0 && length % 8 == 0)
            {
                return (startBit - length) + 15;
            }

            // General case: msbEndByte counts the bits left over after the LSB's byte is filled.
            // Example: start 12, length 10 fills bits 12..15 with 4 bits. msbEndByte is then 6,
            // which needs one more byte back, so the MSB is (1 - 1) * 8 + 5 = 5.
            int msbEndByte = (length - 8 + (startBit % 8));
            int remainder = msbEndByte % 8;
            int additionalByte = (msbEndByte / 8) + (remainder > 0 ? 1 : 0);

            return ((startBit / 8 - additionalByte) * 8) + ((msbEndByte - 1) % 8);
        }

        /// <summary>
        /// Marks every bit of the signal in bits and returns true if any of them was already
        /// marked. It keeps marking after a clash, so the array ends up holding the whole signal.
        /// Every position reached must lie inside bits, or indexing throws. Unknown byte orders
        /// mark nothing and return false.
        /// </summary>
        public static bool IsAnyBitUsed(int startBit, int bitCount, ByteOrder byteOrder, ref bool[] bits)
        {
            bool isAnyBitUsed = false;

            switch (byteOrder)
            {
                case ByteOrder.INTEL:
                    for (int i = startBit; i < startBit + bitCount; i++)
                    {
                        if (bits[i])
                        {
                            isAnyBitUsed = true;
                        }
                        else
                        {
                            bits[i] = true;
                        }
                    }

                    break;

                case ByteOrder.MOTOROLA_FORW:
                    // A Motorola signal of whole bytes that starts at bit 7 of a byte covers a
                    // contiguous Intel range. Example: start 7, length 16 gives LSB 8, and minus 8
                    // that is 0, so bits 0..15.
                    if (bitCount % 8 == 0 && ((startBit + 1) % 8 == 0))
                    {
                        // optimize if complete bytes are converted 
                        int firstBit = CanMessageHelper.MotorolaToIntelStartbit(startBit, bitCount) - (bitCount - 8);

                        for (int i = firstBit; i < firstBit + bitCount; i++)
                        {
                            if (bits[i])
                            {
                                isAnyBitUsed = true;
                            }
                            else
                            {
                                bits[i] = true;
                            }
                        }
                    }
                    else
                    {
                        // MotorolaToIntelStartbit with length i gives the LSB of an i-bit signal
                        // with the same MSB, which is the i-th bit counted from the MSB. For start
                        // 3 this gives 3, then 2, and so on.
                        for (int i = 1; i <= bitCount; i++)
                        {
                            int tempStart = MotorolaToIntelStartbit(startBit, i);

                            if (bits[tempStart])
                            {
                                isAnyBitUsed = true;
                            }
                            else
                            {
                                bits[tempStart] = true;
                            }
                        }
                    }

                    break;

                case ByteOrder.MotorolaForwardLsb:
                    int firstBitLsb = MotorolaForwardwardLsbToIntelStartbit(startBit, bitCount);

                    // Signals that MotorolaForwardwardLsbToIntelStartbit rejects with -1 are
                    // turned into their MSB start and then walked bit by bit like a forward
                    // Motorola signal.
                    if (firstBitLsb < 0)
                    {
                        int firstBitLsbMotorolaAlt = MotorolaForwardLsbToMotorolaBackwardMsbStartbit(startBit, bitCount);

                        for (int i = 1; i <= bitCount; i++)
                        {
                            int tempStart = MotorolaToIntelStartbit(firstBitLsbMotorolaAlt, i);

                            if (bits[tempStart])
                            {
                                isAnyBitUsed = true;
                            }
                            else
                            {
                                bits[tempStart] = true;
                            }
                        }
                    }
                    else
                    {
                        for (int i = firstBitLsb; i < firstBitLsb + bitCount; i++)
                        {
                            if (bits[i])
                            {
                                isAnyBitUsed = true;
                            }
                            else
                            {
                                bits[i] = true;
                            }
                        }
                    }

                    break;
            }

            return isAnyBitUsed;
        }
    }
}
