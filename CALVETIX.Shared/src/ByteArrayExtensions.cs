/*
 * Adds an equality test for byte arrays: CompareTo returns true only when both arrays have the
 * same length and identical bytes at every index.
 */
using System;

namespace CALVETIX.Shared
{
    public static class ByteArrayExtensions
    {
        public static bool CompareTo(this Byte[] first, Byte[] second)
        {
            if(first.Length != second.Length)
            {
                return false;
            }

            for(int i = 0, len = first.Length; i<len; i++)
            {
                if (first[i] != second[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
