/*
 * Converts between DLT log levels and their display names, which are read from the Resources
 * string table so that both directions use the same texts. GetMode parses a name and GetModeName
 * formats a level, so a name produced by GetModeName parses back to the same level. The two
 * methods fall back differently: an unknown name gives OFF, while an undefined level gives the ALL
 * name.
 */
using CALVETIX.Shared.Types.Properties;

namespace CALVETIX.Shared.Types
{
    /// <summary>
    /// Defines Method for conversion <see cref="DltMessageLogLevelType"/>
    /// </summary>
    public static class DltMessageLogLevelExtension
    {
        /// <summary>
        /// Tests the name against each level's resource string in a fixed order (ALL, OFF, FATAL up
        /// to VERBOSE), and the first exact match wins.
        /// </summary>
        public static DltMessageLogLevelType GetMode(string modeName)
        {
            // CompareOrdinal compares character codes, so matching is case-sensitive and
            // independent of culture: a name differing only in letter case from a resource text
            // does not match.
            if (string.CompareOrdinal(modeName, Resources.DLT_LOG_LEVEL_DLT_LOG_ALL) == 0)
            {
                return DltMessageLogLevelType.DLT_LOG_ALL;
            }
            else if (string.CompareOrdinal(modeName, Resources.DLT_LOG_LEVEL_DLT_LOG_OFF) == 0)
            {
                return DltMessageLogLevelType.DLT_LOG_OFF;
            }
            else if (string.CompareOrdinal(modeName, Resources.DLT_LOG_LEVEL_DLT_LOG_FATAL) == 0)
            {
                return DltMessageLogLevelType.DLT_LOG_FATAL;
            }
            else if (string.CompareOrdinal(modeName, Resources.DLT_LOG_LEVEL_DLT_LOG_ERROR) == 0)
            {
                return DltMessageLogLevelType.DLT_LOG_ERROR;
            }
            else if (string.CompareOrdinal(modeName, Resources.DLT_LOG_LEVEL_DLT_LOG_WARN) == 0)
            {
                return DltMessageLogLevelType.DLT_LOG_WARN;
            }
            else if (string.CompareOrdinal(modeName, Resources.DLT_LOG_LEVEL_DLT_LOG_INFO) == 0)
            {
                return DltMessageLogLevelType.DLT_LOG_INFO;
            }
            else if (string.CompareOrdinal(modeName, Resources.DLT_LOG_LEVEL_DLT_LOG_DEBUG) == 0)
            {
                return DltMessageLogLevelType.DLT_LOG_DEBUG;
            }
            else if (string.CompareOrdinal(modeName, Resources.DLT_LOG_LEVEL_DLT_LOG_VERBOSE) == 0)
            {
                return DltMessageLogLevelType.DLT_LOG_VERBOSE;
            }
            else
            {
                // Any name that matches no resource text, including a differently cased one, is
                // treated as logging switched off rather than raising an error.
                return DltMessageLogLevelType.DLT_LOG_OFF;
            }
        }
        /// <summary>
        /// Returns the resource text for the given level, the inverse of GetMode.
        /// </summary>
        public static string GetModeName(DltMessageLogLevelType mode)
        {
            switch (mode)
            {
                case DltMessageLogLevelType.DLT_LOG_ALL:
                    return Resources.DLT_LOG_LEVEL_DLT_LOG_ALL;
                case DltMessageLogLevelType.DLT_LOG_OFF:
                    return Resources.DLT_LOG_LEVEL_DLT_LOG_OFF;
                case DltMessageLogLevelType.DLT_LOG_FATAL:
                    return Resources.DLT_LOG_LEVEL_DLT_LOG_FATAL;
                case DltMessageLogLevelType.DLT_LOG_ERROR:
                    return Resources.DLT_LOG_LEVEL_DLT_LOG_ERROR;
                case DltMessageLogLevelType.DLT_LOG_WARN:
                    return Resources.DLT_LOG_LEVEL_DLT_LOG_WARN;
                case DltMessageLogLevelType.DLT_LOG_INFO:
                    return Resources.DLT_LOG_LEVEL_DLT_LOG_INFO;
                case DltMessageLogLevelType.DLT_LOG_DEBUG:
                    return Resources.DLT_LOG_LEVEL_DLT_LOG_DEBUG;
                case DltMessageLogLevelType.DLT_LOG_VERBOSE:
                    return Resources.DLT_LOG_LEVEL_DLT_LOG_VERBOSE;
               // Reached only for integers cast to the enum that match no declared member, for
               // example (DltMessageLogLevelType)7, which gets the ALL name.
               default:
                    return Resources.DLT_LOG_LEVEL_DLT_LOG_ALL;
            }
        }
    }
}
