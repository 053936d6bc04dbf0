/*
 * Pulls a bit field out of eight raw bytes by mask and shift, treating a zero mask as shift-only,
 * and sign-extends it when the field's sign bit is set.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    internal class ValueStoreHelper
    {
        public static unsafe ulong Transform(byte* pbSource, ulong mask, int shift, ulong signBitAndMask)
        {
            var longV = (ulong) (*((long*) pbSource));

            if (mask != 0)
                longV = (longV & mask) >> shift;
            else
                longV >>= shift;

            if ((longV & signBitAndMask) != 0UL)
            {
                // Sets every bit from the sign bit upward. With signBitAndMask 0x800, the 12-bit
                // value 0xFFF becomes all ones, which is -1 as a long. A zero mask never enters
                // this branch.
                ulong signBitOrMask = ~(signBitAndMask - 1UL);

                longV |= signBitOrMask;
            }

            return longV;
        }
    }
}
