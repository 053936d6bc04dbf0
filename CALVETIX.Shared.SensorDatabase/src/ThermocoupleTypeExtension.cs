/*
 * Converts thermocouple types to display names and back: Invalid and None both show as "-", the
 * custom type as "User defined", and each letter type as "Type" plus its enum name, so K gives
 * "Type K"; the reverse lookup tries every value and compares names.
 */
using System;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Maps ThermocoupleType to and from its display name ("Type K"...).
    /// </summary>
    public static class ThermocoupleTypeExtension
    {
        public static string GetThermocoupleTypeName(this ThermocoupleType type)
        {
            switch (type)
            {
                case ThermocoupleType.Invalid:
                case ThermocoupleType.None:
                    return "-";
                case ThermocoupleType.CustomUserDefined:
                    return "User defined";
                default:
                    return "Type " + type;
            }
        }

        /// <summary>
        /// Unknown names give Invalid.
        /// </summary>
        public static ThermocoupleType GetThermocoupleType(string name)
        {
            // Invalid is skipped so that "-" maps back to None rather than to Invalid.
            foreach (ThermocoupleType type in Enum.GetValues(typeof(ThermocoupleType)))
                if (type != ThermocoupleType.Invalid && GetThermocoupleTypeName(type) == name)
                    return type;
            return ThermocoupleType.Invalid;
        }
    }
}
