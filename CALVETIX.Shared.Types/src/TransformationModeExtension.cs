/*
 * Maps TransformationMode values to and from display names held as resource strings. Both
 * directions fall back to FactorOffset: an unrecognised name parses as FactorOffset, and an
 * unlisted mode is named as FactorOffset.
 */
using System;

namespace CALVETIX.Shared.Types
{
    public static class TransformationModeExtension
    {
        public static TransformationMode GetMode(string modeName)
        {
            // string.Compare without options is case- and culture-sensitive, so a name must match
            // a resource string exactly. Checks run in order and the first match wins.
            if (string.Compare(modeName, CALVETIX.Shared.Types.Properties.Resources.FACTOR_OFFSET) == 0)
                return TransformationMode.FactorOffset;
            if (string.Compare(modeName, CALVETIX.Shared.Types.Properties.Resources.INTERPOLATION_TABLE) == 0)
                return TransformationMode.InterpolationTable;
            if (string.Compare(modeName, CALVETIX.Shared.Types.Properties.Resources.VERBAL_TABLE) == 0)
                return TransformationMode.VerbalTable;
            if (string.Compare(modeName, CALVETIX.Shared.Types.Properties.Resources.VERBAL_TABLE_RANGE) == 0)
                return TransformationMode.VerbalTableRange;
            if (string.Compare(modeName, CALVETIX.Shared.Types.Properties.Resources.TIME_SPAN) == 0)
                return TransformationMode.TimeSpan;
            if (string.Compare(modeName, CALVETIX.Shared.Types.Properties.Resources.TIME_ABSOLUTE) == 0)
                return TransformationMode.TimeAbsolute;

            // Any name matching none of the six strings, including null, yields FactorOffset
            // rather than an error.
            return TransformationMode.FactorOffset;
        }

        public static string GetModeName(TransformationMode mode)
        {
            // Each listed mode returns the same resource string GetMode tests for, so
            // GetMode(GetModeName(m)) returns m for these six modes as long as their strings
            // differ.
            switch (mode)
            {
                case TransformationMode.FactorOffset:
                    return CALVETIX.Shared.Types.Properties.Resources.FACTOR_OFFSET;
                case TransformationMode.InterpolationTable:
                    return CALVETIX.Shared.Types.Properties.Resources.INTERPOLATION_TABLE;
                case TransformationMode.VerbalTable:
                    return CALVETIX.Shared.Types.Properties.Resources.VERBAL_TABLE;
                case TransformationMode.VerbalTableRange:
                    return CALVETIX.Shared.Types.Properties.Resources.VERBAL_TABLE_RANGE;
                case TransformationMode.TimeSpan:
                    return CALVETIX.Shared.Types.Properties.Resources.TIME_SPAN;
                case TransformationMode.TimeAbsolute:
                    return CALVETIX.Shared.Types.Properties.Resources.TIME_ABSOLUTE;
            }
            // A value outside the six cases, such as an undefined integer cast to the enum, is
            // named as FactorOffset.
            return CALVETIX.Shared.Types.Properties.Resources.FACTOR_OFFSET;
        }
    }
}
