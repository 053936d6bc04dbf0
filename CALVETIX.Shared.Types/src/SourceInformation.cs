/*
 * Turns source and bus enum values into display text, using the member name except where the
 * displayed text has characters an identifier cannot hold.
 */
namespace CALVETIX.Shared.Types
{
    /// <summary>
    /// Defines Method for Source Information
    /// </summary>
    public static class SourceInformation
    {
        public static string GetSourceTypeString(SourceType type)
        {
            if (type == SourceType.IO)
            {
                return "I/O";
            }
            else
            {
                // Enum ToString gives the member name, so BUS becomes "BUS"; an undeclared value
                // such as (SourceType)9 gives "9".
                return type.ToString();
            }
        }

        public static string GetBusTypeString(BusType type)
        {
            if (type == BusType.KLINE)
            {
                // KLINE is the only bus type whose display text, "K-LINE", differs from its member
                // name.
                return "K-LINE";
            }
            else
            {
                return type.ToString();
            }
        }
    }
}
