/*
 * Maps each ByteOrder value to a display name read from the project's string resources.
 */
namespace CALVETIX.Shared.Types
{
    public static class ByteOrderExtension
    {
        /// <summary>
        /// Extension method, so callers can write byteOrder.GetByteOrderName().
        /// </summary>
        public static string GetByteOrderName(this ByteOrder byteOrder)
        {
            switch (byteOrder)
            {
                case ByteOrder.INTEL:
                    return Properties.Resources.BYTE_ORDER_INTEL;
                case ByteOrder.MOTOROLA_BACK:
                    return Properties.Resources.BYTE_ORDER_MOTOROLA_BACKWARD;
                case ByteOrder.MOTOROLA_FORW:
                    return Properties.Resources.BYTE_ORDER_MOTOROLA_FORWARD;
                // Any other value, such as an integer cast to ByteOrder, falls back to the
                // undefined-data-type text.
                default:
                    return Properties.Resources.DATA_TYPE_UNDEFINED;
            }
        }
    }
}
