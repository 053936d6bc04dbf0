/*
 * Turns enum values into display text through extension methods. The five calibration enums each
 * switch over their named members to a localized string from the Resources table. Any other value,
 * such as an integer cast to the enum, falls back to an unknown or undefined entry. The three
 * string enums skip the resources and return the member name from ToString, so their text is not
 * localized and changes if a member is renamed.
 */
using CALVETIX.Acquisition.Model.Properties;

namespace CALVETIX.Acquisition.Model
{
    // Display names of the calibration and DLT string enums, as the import dialog shows them.

    public static class AxisTypeExtension
    {
        public static string GetAxisTypeName(this AxisType axisType)
        {
            switch (axisType)
            {
                case AxisType.StdAxis: return Resources.AXIS_TYPE_STD;
                case AxisType.FixAxis: return Resources.AXIS_TYPE_FIX;
                case AxisType.ComAxis: return Resources.AXIS_TYPE_COM;
                case AxisType.ResAxis: return Resources.AXIS_TYPE_RES;
                case AxisType.CurveAxis: return Resources.AXIS_TYPE_CURVE;
                // AxisType values without a case of their own, including undefined casts, show as
                // AXIS_TYPE_UNDEFINED instead of throwing.
                default: return Resources.AXIS_TYPE_UNDEFINED;
            }
        }
    }

    public static class AddressingTypeExtension
    {
        public static string GetAddressingTypeName(this AddressingType addressingType)
        {
            switch (addressingType)
            {
                case AddressingType.PByte: return Resources.ADDRESSING_TYPE_PBYTE;
                case AddressingType.PWord: return Resources.ADDRESSING_TYPE_PWORD;
                case AddressingType.PLong: return Resources.ADDRESSING_TYPE_PLONG;
                case AddressingType.PLongLong: return Resources.ADDRESSING_TYPE_PLONGLONG;
                case AddressingType.Direct: return Resources.ADDRESSING_TYPE_DIRECT;
                // Unlisted addressing values fall back to the UNKNOWN resource, so a new
                // AddressingType member needs a case here to get its own text.
                default: return Resources.ADDRESSING_TYPE_UNKNOWN;
            }
        }
    }

    public static class CalibrationAccessExtension
    {
        public static string GetCalibrationAccessName(this CalibrationAccess access)
        {
            switch (access)
            {
                case CalibrationAccess.CALIBRATION: return Resources.CALIBRATION_ACCESS_CALIBRATION;
                case CalibrationAccess.NO_CALIBRATION: return Resources.CALIBRATION_ACCESS_NO_CALIBRATION;
                case CalibrationAccess.NOT_IN_MCD_SYSTEM: return Resources.CALIBRATION_ACCESS_NOT_IN_MCD_SYSTEM;
                case CalibrationAccess.OFFLINE_CALIBRATION: return Resources.CALIBRATION_ACCESS_OFFLINE_CALIBRATION;
                // Every value not matched above, such as (CalibrationAccess)99, ends here.
                default: return Resources.CALIBRATION_ACCESS_UNKNOWN;
            }
        }
    }

    public static class DepositTypeExtension
    {
        public static string GetDepositTypeName(this DepositType depositType)
        {
            switch (depositType)
            {
                case DepositType.Absolute: return Resources.DEPOSIT_TYPE_ABSOLUTE;
                case DepositType.Difference: return Resources.DEPOSIT_TYPE_DIFFERENCE;
                // Only Absolute and Difference have their own text; every other value reads as
                // unknown.
                default: return Resources.DEPOSIT_TYPE_UNKNOWN;
            }
        }
    }

    public static class IndexModeExtension
    {
        public static string GetIndexModeName(this IndexMode indexMode)
        {
            switch (indexMode)
            {
                case IndexMode.ColumnDir: return Resources.INDEX_MODE_COLUMN_DIR;
                case IndexMode.RowDir: return Resources.INDEX_MODE_ROW_DIR;
                case IndexMode.AlternateWithX: return Resources.INDEX_MODE_ALTERNATE_WITH_X;
                case IndexMode.AlternateWithY: return Resources.INDEX_MODE_ALTERNATE_WITH_Y;
                case IndexMode.AlternateCurves: return Resources.INDEX_MODE_ALTERNATE_CURVES;
                default: return Resources.INDEX_MODE_UNKNOWN;
            }
        }
    }

    public static class StringTypeExtension
    {
        /// <summary>
        /// Enum.ToString gives the member name, so Utf8 gives "Utf8", while an undefined value such
        /// as (StringEncodingType)5 gives "5".
        /// </summary>
        public static string GetEncodingName(this StringEncodingType encoding) { return encoding.ToString(); }

        public static string GetStringLengthInfoName(this StringLengthInfoType lengthInfo) { return lengthInfo.ToString(); }

        /// <summary>
        /// Zero shows as "Zero", the member name, not a localized label.
        /// </summary>
        public static string GetStringTerminationName(this StringTerminationType termination) { return termination.ToString(); }
    }
}
