/*
 * Gives each no-value kind its localized display name from the resources.
 */
namespace CALVETIX.Shared.Types
{
    public static class NoValueTypeExtension
    {
        /// <summary>
        /// Localized display name of a no-value kind.
        /// </summary>
        public static string GetNoValueTypeName(this NoValueType noValueType)
        {
            switch (noValueType)
            {
                case NoValueType.FullScaleNegative: return Properties.Resources.FULL_SCALE_NEGATIVE;
                case NoValueType.Thero: return Properties.Resources.THERO;
                case NoValueType.FullScalePositive: return Properties.Resources.FULL_SCALE_POSITIVE;
                case NoValueType.NaN: return Properties.Resources.NAN;
                // Kinds without a resource, such as UNKNOWN, show their enum identifier, so they
                // stay distinct but untranslated.
                default: return noValueType.ToString();
            }
        }
    }
}
