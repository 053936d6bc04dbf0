/*
 * Shows the parameters of a diagnostic job in a grid and lets the user edit the values of those
 * that are not nodes. SetJob wraps each job parameter in a DiagnosticJobParameterProxy and refills
 * the list the grid is bound to. The proxies read through to the wrapped parameter, and
 * ValueString converts its raw byte array to and from a typed number or a hex string. While the
 * grid runs, CustomRowCellEdit picks an editor for each Value cell, ValidatingEditor checks typed
 * text through the proxy's ValidateInput, and CustomDrawCell marks editable cells by whether they
 * hold a value. A parameter whose MinValue equals MaxValue is treated as a node throughout: it is
 * shown as hex, drawn plainly and never written.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using CALVETIX.Import.Dialog.Properties;

namespace CALVETIX.Import.Dialog
{
    ///<summary>
    ///This class implements an editor for the Diagnostic Job Parameters.
    ///</summary>
    public partial class JobParametersEditor : XtraUserControl, ISkinAdaption
    {
        ///<summary>
        ///A proxy class for the diagnostic job parameters.
        ///</summary>
        public class DiagnosticJobParameterProxy
        {
            /// <summary>
            /// The wrapped parameter. Every property of the proxy reads from it, and the
            /// ValueString setter is the only member that writes back to it, by replacing its Value
            /// array.
            /// </summary>
            private readonly IDiagnosticJobParameter parameter;

            ///<summary>
            ///The constructor of the class.
            ///</summary>
            ///<param name="param">The diagnostic job parameter wrapped by this proxy</param>
            public DiagnosticJobParameterProxy(IDiagnosticJobParameter param)
            {
                parameter = param;
            }

            ///<summary>
            ///The name of the request parameter.
            ///</summary>
            public string Name
            {
                get
                {
                    return parameter.Name;
                }
            }

            ///<summary>
            ///The comment of the request parameter.
            ///</summary>
            public string Comment
            {
                get
                {
                    return parameter.Comment;
                }
            }

            ///<summary>
            ///The data category of the diagnostic data.
            ///</summary>
            public DataCategory DataCategory
            {
                get
                {
                    return parameter.DataCategory;
                }
            }

            ///<summary>
            ///The data type of the diagnostic data.
            ///</summary>
            public DataType DataType
            {
                get
                {
                    return parameter.DataType;
                }
            }

            ///<summary>
            ///The length of the diagnostic data.
            ///</summary>
            public uint LengthInByteStreamLong
            {
                get
                {
                    return parameter.LengthInByteStreamLong;
                }
            }

            ///<summary>
            ///The maximum value of the diagnostic data.
            ///</summary>
            public double MaxValue
            {
                get
                {
                    return parameter.MaxValue;
                }
            }

            ///<summary>
            ///The minimum value of the diagnostic data.
            ///</summary>
            public double MinValue
            {
                get
                {
                    return parameter.MinValue;
                }
            }

            ///<summary>
            ///The position of the first byte in the bytestream of the diagnostic data.
            ///</summary>
            public uint OffsetInByteStreamLong
            {
                get
                {
                    return parameter.OffsetInByteStreamLong;
                }
            }

            ///<summary>
            ///The value of the diagnostic data casted as an object.
            ///</summary>
            public object ValueString
            {
                get
                {
                    // A null or empty byte array counts as no value. CustomDrawCell draws such an
                    // editable cell in red, and the setter produces this state when it is given an
                    // empty string.
                    if (parameter.Value == null || parameter.Value.Length == 0)
                    {
                        return null;
                    }

                    // Node values are not decoded by type. Each stored byte becomes two uppercase
                    // hex digits in stored order, so {0x0A, 0xFF} reads "0AFF".
                    if (parameter.MinValue == parameter.MaxValue) // node
                    {
                        var sb = new StringBuilder();
                        foreach (byte b in parameter.Value)
                        {
                            sb.Append(String.Format("{0:X02}", b));
                        }
                        return sb.ToString();
                    }
                    else
                    {
                        // Stored bytes are taken as most significant first. Reversing them gives
                        // least-significant-first order, which BitConverter reads on a
                        // little-endian machine. Example: stored {0x12, 0x34} for U_INT16 becomes
                        // {0x34, 0x12} and reads as 0x1234 = 4660.
                        byte[] arr = Enumerable.Reverse(parameter.Value).ToArray();
                        switch (parameter.DataType)
                        {
                            case DataType.FLOAT32:
                                return BitConverter.ToSingle(arr, 0);
                            case DataType.FLOAT64:
                                return BitConverter.ToDouble(arr, 0);
                            case DataType.INT8:
                                // INT8 and U_INT8 read only the first stored byte, so they skip
                                // the reversed copy. INT8 reinterprets that byte as signed, so
                                // 0xFF shows as -1.
                                return (sbyte)parameter.Value[0];
                            case DataType.U_INT8:
                                return parameter.Value[0];
                            case DataType.U_INT16:
                            case DataType.INT16:
                                // The reversed bytes are copied into a zeroed buffer of the full
                                // type width, so a value stored in fewer bytes than its type gets
                                // zero high bytes. A one-byte {0xAB} reads as 0xAB.
                                var ushortArr = new byte[2];
                                for (int i = 0; i < arr.Length; i++)
                                {
                                    ushortArr[i] = arr[i];
                                }

                                if (parameter.DataType == DataType.INT16)
                                {
                                    return BitConverter.ToInt16(ushortArr, 0);
                                }
                                else
                                {
                                    return BitConverter.ToUInt16(ushortArr, 0);
                                }
                            case DataType.U_INT32:
                            case DataType.INT32:
                                // Same widening for 32 bits: a 3-byte stored {0xAB, 0xCD, 0xEF}
                                // becomes {EF, CD, AB, 00} and reads as 0xABCDEF.
                                var uintArr = new byte[4];
                                for (int i = 0; i < arr.Length; i++)
                                {
                                    uintArr[i] = arr[i];
                                }
                                if (parameter.DataType == DataType.INT32)
                                {
                                    return BitConverter.ToInt32(uintArr, 0);
                                }
                                else
                                {
                                    return BitConverter.ToUInt32(uintArr, 0);
                                }
                            case DataType.U_INT64:
                            case DataType.INT64:
                                // Same widening for 64 bits: a 5-byte stored {01, 02, 03, 04, 05}
                                // becomes {05, 04, 03, 02, 01, 0, 0, 0} and reads as 0x0102030405.
                                var ulongArr = new byte[8];
                                for (int i = 0; i < arr.Length; i++)
                                {
                                    ulongArr[i] = arr[i];
                                }

                                if (parameter.DataType == DataType.INT64)
                                {
                                    return BitConverter.ToInt64(ulongArr, 0);
                                }
                                else
                                {
                                    return BitConverter.ToUInt64(ulongArr, 0);
                                }
                            default:
                                // Any data type without its own case is shown the same way as a
                                // node, as hex digits in stored order.
                                var sb = new StringBuilder();
                                foreach (byte b in parameter.Value)
                                {
                                    sb.Append(string.Format("{0:X02}", b));
                                }
                                return sb.ToString();
                        }
                    }
                }
                set
                {
                    // Writes to nodes are dropped without notice. ValidateInput also accepts any
                    // input for them, so a node edit leaves the stored bytes unchanged.
                    if (parameter.MinValue == parameter.MaxValue)
                    {
                        return; // the value of a node cannot be set!
                    }

                    // An empty string clears the value to a zero-length array, which the getter
                    // then reports as null.
                    if (value is string && string.IsNullOrEmpty(value as string))
                    {
                        parameter.Value = new byte[0];
                        return;
                    }

                    switch (parameter.DataType)
                    {
                        // The numeric cases unbox value directly, so the boxed type must match the
                        // cast exactly: a float for FLOAT32 and a double for FLOAT64. Any other
                        // boxed type makes the unboxing throw InvalidCastException.
                        case DataType.FLOAT32:
                            parameter.Value = BitConverter.GetBytes((float)value);
                            break;
                        case DataType.FLOAT64:
                            parameter.Value = BitConverter.GetBytes((double)value);
                            break;
                        case DataType.INT8:
                            // Each integer case takes either a boxed value of its own type or a
                            // boxed ulong, and narrows the ulong to the width of the type.
                            if (value is byte) {
                                parameter.Value = new byte[] { (byte)value};
                            }
                            else {
                                // Masking with 0xFF keeps only the low byte, so 0x1FF stores
                                // {0xFF}.
                                parameter.Value = new byte[] { (byte)(((ulong)value) & 0xFF) };
                            }
                            break;
                        case DataType.INT16:
                            if (value is short)
                            {
                                parameter.Value = BitConverter.GetBytes((short)value);
                            }
                            else
                            {
                                // The ulong is truncated to 16 bits and its bit pattern is kept,
                                // so for INT16 the value 0xFFFF produces the bytes of -1.
                                parameter.Value = BitConverter.GetBytes((ushort)((ulong)value));
                            }
                            break;
                        case DataType.INT32:
                            if (value is int)
                            {
                                parameter.Value = BitConverter.GetBytes((int)value);
                            }
                            else
                            {
                                parameter.Value = BitConverter.GetBytes((uint)((ulong)value));
                            }
                            break;
                        case DataType.INT64:
                            if (value is long)
                            {
                                parameter.Value = BitConverter.GetBytes((long)value);
                            }
                            else
                            {
                                parameter.Value = BitConverter.GetBytes((ulong)value);
                            }
                            break;
                        case DataType.U_INT8:
                            if (value is byte)
                            {
                                parameter.Value = new byte[] { (byte)value };
                            }
                            else
                            {
                                parameter.Value = new byte[] { (byte)(((ulong)value) & 0xFF) };
                            }
                            break;
                        case DataType.U_INT16: 
                            if (value is ushort)
                            {
                                parameter.Value = BitConverter.GetBytes((ushort)value);
                            }
                            else
                            {
                                parameter.Value = BitConverter.GetBytes((ushort)((ulong)value));
                            }
                            break;
                        case DataType.U_INT32:
                            byte[] arr;
                            if(value is uint)
                            {
                                arr = BitConverter.GetBytes((uint)value);
                            }
                            else
                            {
                                arr = BitConverter.GetBytes((uint)((ulong)value));
                            }
                            // When the parameter occupies fewer than four bytes, only the first
                            // LengthInByteStreamLong bytes of the little-endian result are kept,
                            // which are the low-order ones. Example with length 3 and 0xABCDEF:
                            // GetBytes gives EF CD AB 00, the copy keeps EF CD AB, and the
                            // reversal after the switch stores AB CD EF.
                            if (parameter.LengthInByteStreamLong < 4)
                            {
                                parameter.Value = new byte[parameter.LengthInByteStreamLong];
                                Array.Copy(arr, parameter.Value, parameter.LengthInByteStreamLong);
                            }
                            else
                            {
                                parameter.Value = arr;
                            }
                            break;
                        case DataType.U_INT64:
                            if (value is ulong)
                            {
                                arr = BitConverter.GetBytes((ulong)value);
                            }
                            else
                            {
                                arr = BitConverter.GetBytes((ulong)value);
                            }
                            // Same truncation for 64 bits: a length of 5 keeps the five low-order
                            // bytes.
                            if (parameter.LengthInByteStreamLong < 8)
                            {
                                parameter.Value = new byte[parameter.LengthInByteStreamLong];
                                Array.Copy(arr, parameter.Value, parameter.LengthInByteStreamLong);
                            }
                            else
                            {
                                parameter.Value = arr;
                            }
                            break;
                        default:
                            // Hex text is decoded two characters per byte, starting from the left.
                            // An odd trailing character is dropped by the integer division; for
                            // example, "0A1F" gives bytelen 2.
                            int bytelen = ((string)value).Length / 2;
                            parameter.Value = new byte[bytelen];

                            for (int i = 0; i < bytelen; i++)
                            {
                                string strByte;
                                // While three or more characters remain, the first two are split
                                // off and the rest stay in value. The last pair is taken as it
                                // stands.
                                if (((string)value).Length < 3)
                                {
                                    strByte = ((string)value).ToUpper();
                                }
                                else
                                {
                                    strByte = ((string)value).Remove(2).ToUpper();
                                    value = ((string)value).Remove(0, 2);
                                }

                                char firstPart = strByte[0];
                                char secondPart = strByte[1];

                                // Each character maps to its digit value after ToUpper: '0' to '9'
                                // become 0 to 9, and letters become their offset from 'A' plus 10.
                                // So "1f" gives 1*16+15 = 0x1F. ValidateInput's default case
                                // rejects characters outside 0-9 and A-F.
                                int firstIndex = (firstPart > '9') ? firstPart - 'A' + 10 : firstPart - '0';
                                int sendIndex = (secondPart > '9') ? secondPart - 'A' + 10 : secondPart - '0';
                                
                                parameter.Value[i] = (byte)(firstIndex * 16 + sendIndex);
                            }
                            // Multi-byte results are reversed here and then once more by the
                            // shared step after the switch, so the bytes end up in the order they
                            // were typed. "0A1F" is stored as {0x0A, 0x1F}, which the getter's
                            // default case prints back as "0A1F".
                            if (parameter.Value.Length > 1)
                            {
                                parameter.Value = Enumerable.Reverse(parameter.Value).ToArray();
                            }
                            break;
                    }
                    // On a little-endian machine, numeric results from BitConverter come least
                    // significant first. Reversing them stores them most significant first, which
                    // is the order the getter expects. FLOAT64 1.0 is therefore stored as 3F F0 00
                    // 00 00 00 00 00.
                    if (parameter.Value.Length > 1)
                    {
                        parameter.Value = Enumerable.Reverse(parameter.Value).ToArray();
                    }
                }
            }

            ///<summary>
            ///If the diagnostic parameter is defined in a sub job, this property returns the name of the sub job.
            ///</summary>
            public string SubJobName
            {
                get
                {
                    return parameter.SubJobName;
                }
            }

            ///<summary>
            ///This function checks if a new value entered by the user fits the constraints of the parameter.
            ///</summary>
            ///<param name="newValue">The new input value</param>
            ///<param name="editor">the source editor object</param>
            ///<returns>An empty string if the new value is valid, an error message otherwise.</returns>
            public string ValidateInput(string newValue, BaseEdit editor)
            {
                // Nodes pass validation because the setter ignores writes to them anyway.
                if (parameter.MinValue == parameter.MaxValue)
                {
                    return string.Empty; // the value of a node cannot be set!
                }

                // Empty input counts as valid here. However, ValidatingEditor rejects empty text
                // before it calls this method, so for grid edits that earlier check decides.
                if (string.IsNullOrEmpty(newValue))
                {
                    return string.Empty; // empty values are allowed
                }

                // Editors other than the numeric hex editor deliver plain text. FLOAT32 and
                // FLOAT64 values are parsed as numbers, and any other type is checked as a hex
                // byte string.
                if (!(editor is IPEBinDecHexOctEdit))
                {
                    switch (DataType)
                    {
                        case DataType.FLOAT32:
                            // The bounds shown in the float message are clamped into the float
                            // range, so a double limit beyond it prints as float.MinValue or
                            // float.MaxValue instead of as infinity. The comparison below still
                            // uses the unclamped double limits.
                            var min = Convert.ToSingle(ValueInRange(MinValue, float.MinValue, float.MaxValue));
                            var max = Convert.ToSingle(ValueInRange(MaxValue, float.MinValue, float.MaxValue));

                            float value;
                            // float.TryParse without a culture argument uses the current culture,
                            // so the decimal separator follows the user's settings.
                            if (!float.TryParse(newValue, out value))
                            {
                                return Resources.ERROR_INVALID_FLOAT + " " + String.Format(Resources.ERROR_VALUE_OUT_OF_RANGE_DEC, min, max);
                            }
                            if (value < MinValue || value > MaxValue)
                            {
                                return String.Format(Resources.ERROR_VALUE_OUT_OF_RANGE_DEC, min, max);
                            }
                            break;
                        case DataType.FLOAT64:
                            double val;
                            if (!double.TryParse(newValue, out val))
                            {
                                return Resources.ERROR_INVALID_DOUBLE + " " + String.Format(Resources.ERROR_VALUE_OUT_OF_RANGE_DEC, MinValue, MaxValue);
                            }
                            if (val < MinValue || val > MaxValue)
                            {
                                return String.Format(Resources.ERROR_VALUE_OUT_OF_RANGE_DEC, MinValue, MaxValue);
                            }
                            break;
                        default:
                            // A hex byte string needs two digits per byte and exactly
                            // LengthInByteStreamLong bytes. For a 2-byte parameter, "0A1F" passes,
                            // "0A1" fails on odd length and "0A" fails on size.
                            if (newValue.Length % 2 != 0)
                            {
                                return Resources.ERROR_INVALID_BYTE_ARRAY;
                            }
                            if (newValue.Length / 2 != parameter.LengthInByteStreamLong)
                            {
                                return string.Format(Resources.ERROR_INVALID_BYTE_ARRAY_SIZE, parameter.LengthInByteStreamLong);
                            }
                            var hexDigits = newValue.ToUpper();
                            for (int i = 0; i < hexDigits.Length; i++)
                            {
                                var c = hexDigits[i];
                                // After ToUpper, only '0' to '9' and 'A' to 'F' pass. The message
                                // names the first character that fails.
                                if (c < '0' || c > 'F' || (c > '9' && c < 'A'))
                                {
                                    return string.Format(Resources.ERROR_INVALID_HEX_DIGIT, c);
                                }
                            }

                            break;

                    }
                    return string.Empty;
                }

                var edit = editor as IPEBinDecHexOctEdit;

                // The numeric editor starts in hex and can switch base. The text is parsed in
                // whichever base the editor shows at the moment, which is why the grid revalidates
                // when the base changes.
                var isHex = edit.NumericBase == 16;

                // Decimal text may carry a leading sign, and text in either base may carry
                // trailing white space. The result is the unsigned number as the user typed it.
                var enteredValue = ulong.Parse(newValue, isHex ? (System.Globalization.NumberStyles.HexNumber | System.Globalization.NumberStyles.AllowTrailingWhite) : (System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign), System.Globalization.CultureInfo.CurrentCulture);

                // The limits start as the parameter's range converted to ulong, already clamped to
                // what the type and byte length can hold.
                ulong lowerLimit = MinValueAsULong;
                ulong upperLimit = MaxValueAsULong;

                switch (DataType)
                {
                    case DataType.INT8:
                        // For a signed type with a negative minimum, the entered number is taken
                        // as a raw bit pattern of the full type width, so the allowed range
                        // becomes 0 to the unsigned maximum of that width. Example: INT16 with
                        // MinValue -100 accepts 0 through 65535 (0xFFFF), whatever MaxValue is.
                        if (MinValue < 0)
                        {
                            lowerLimit = 0;
                            upperLimit = byte.MaxValue;
                        }
                        break;
                    case DataType.INT16:
                        if (MinValue < 0)
                        {
                            lowerLimit = 0;
                            upperLimit = ushort.MaxValue;
                        }
                        break;
                    case DataType.INT32:
                        if (MinValue < 0)
                        {
                            lowerLimit = 0;
                            upperLimit = uint.MaxValue;
                        }
                        break;
                    case DataType.INT64:
                        if (MinValue < 0)
                        {
                            lowerLimit = 0;
                            upperLimit = ulong.MaxValue;
                        }
                        break;
                }

                // Both bounds are formatted with the error text that matches the base the editor
                // currently shows.
                if (enteredValue < lowerLimit || enteredValue > upperLimit)
                {
                    if (!isHex)
                    {
                        return String.Format(Resources.ERROR_VALUE_OUT_OF_RANGE_DEC, lowerLimit, upperLimit);
                    }
                    else
                    {
                        return String.Format(Resources.ERROR_VALUE_OUT_OF_RANGE_HEX, lowerLimit, upperLimit);
                    }
                }
                return string.Empty;
            }

            /// <summary>
            /// Clamps value into [min, max], and a value equal to min returns min itself. NaN fails
            /// both comparisons and is returned unchanged, which is why the callers test for NaN
            /// first.
            /// </summary>
            private double ValueInRange(double value, double min, double max)
            {
                if(value <= min)
                {
                    return min;
                }
                if(value > max)
                {
                    return max;
                }
                return value;
            }

            /// <summary>
            /// For U_INT64, the double minimum is clamped to [0, ulong.MaxValue], and NaN or
            /// negative infinity give 0. Other types reuse MinValueAsLong, and in the default
            /// unchecked context the cast turns a negative long into its two's-complement ulong, so
            /// -1 becomes 0xFFFFFFFFFFFFFFFF.
            /// </summary>
            internal ulong MinValueAsULong
            {
                get
                {                    
                    if (DataType == DataType.U_INT64)
                    {
                        if (double.IsNaN(MinValue) || double.IsNegativeInfinity(MinValue))
                        {
                            return 0;
                        }
                        if (double.IsPositiveInfinity(MinValue))
                        {
                            return ulong.MaxValue;
                        }
                        return Convert.ToUInt64(ValueInRange(MinValue, 0, ulong.MaxValue));
                    }
                    return (ulong)MinValueAsLong;
                }
            }

            internal ulong MaxValueAsULong
            {
                get
                {
                    if (DataType == DataType.U_INT64)
                    {
                        if (double.IsNaN(MaxValue) || double.IsPositiveInfinity(MaxValue))
                        {
                            return ulong.MaxValue;
                        }
                        // As a double, ulong.MaxValue rounds to 2^64. Catching values at or above
                        // it here keeps Convert.ToUInt64 from receiving 2^64, which would
                        // overflow. Example: MaxValue 1e20 returns ulong.MaxValue.
                        if(MaxValue >= ulong.MaxValue)
                        {
                            return ulong.MaxValue;
                        }
                        if (double.IsNegativeInfinity(MaxValue))
                        {
                            return 0;
                        }
                        return Convert.ToUInt64(ValueInRange(MaxValue, 0, ulong.MaxValue));
                    }
                    return (ulong)MaxValueAsLong;
                }
            }

            /// <summary>
            /// A NaN or infinite minimum maps to the matching type limit. A finite minimum is
            /// clamped to the limits from GetDataTypeLimits and rounded to the nearest whole number
            /// by Convert.ToInt64. Example: U_INT8 with MinValue -5 gives 0.
            /// </summary>
            internal long MinValueAsLong
            {
                get
                {
                    long typeMin, typeMax;
                    GetDataTypeLimits(out typeMin, out typeMax);

                    if (double.IsNaN(MinValue) || double.IsNegativeInfinity(MinValue))
                    {
                        return typeMin;
                    }
                    if (double.IsPositiveInfinity(MinValue))
                    {
                        return typeMax;
                    }
                    return Convert.ToInt64(ValueInRange(MinValue, typeMin, typeMax));
                }
            }

            /// <summary>
            /// Mirrors MinValueAsLong, with NaN or positive infinity giving typeMax. Example: INT16
            /// with length 1 and MaxValue 1000 gives 127.
            /// </summary>
            internal long MaxValueAsLong
            {
                get
                {
                    long typeMin, typeMax;
                    GetDataTypeLimits(out typeMin, out typeMax);

                    if (double.IsNaN(MaxValue) || double.IsPositiveInfinity(MaxValue))
                    {
                        return typeMax;
                    }
                    if (double.IsNegativeInfinity(MaxValue))
                    {
                        return typeMin;
                    }
                    return Convert.ToInt64(ValueInRange(MaxValue, typeMin, typeMax));
                }
            }

            /// <summary>
            /// The limits depend on the data type and narrow with LengthInByteStreamLong, so a
            /// parameter stored in fewer bytes than its type gets the range of its stored width.
            /// For example, U_INT32 with length 2 gives 0 to 65535, and INT64 with length 5 gives
            /// -0x8000000000 to 0x7fffffffff. Any type without a case, floats included, gets 0 and
            /// 0.
            /// </summary>
            private void GetDataTypeLimits(out long typeMin, out long typeMax)
            {
                switch (DataType)
                {
                    case DataType.U_INT8:
                        typeMin = 0;
                        typeMax = byte.MaxValue;
                        break;
                    case DataType.U_INT16:
                        typeMin = 0;
                        // Only a length of 1 narrows U_INT16; every other length keeps the full
                        // 16-bit range.
                        typeMax = LengthInByteStreamLong == 1 ? byte.MaxValue : ushort.MaxValue;
                        break;
                    case DataType.U_INT32:
                        typeMin = 0;
                        switch (LengthInByteStreamLong)
                        {
                            case 1:
                                typeMax = byte.MaxValue;
                                break;
                            case 2:
                                typeMax = ushort.MaxValue;
                                break;
                            case 3:
                                typeMax = 0x00ffffff;
                                break;
                            // A length of 0 or above 3 falls back to the full 32-bit range.
                            default:
                                typeMax = uint.MaxValue;
                                break;
                        }
                        break;
                    case DataType.INT8:
                        typeMin = sbyte.MinValue;
                        typeMax = sbyte.MaxValue;
                        break;
                    case DataType.INT16:
                        if (LengthInByteStreamLong == 1)
                        {
                            typeMin = sbyte.MinValue;
                            typeMax = sbyte.MaxValue;
                        }
                        else
                        {
                            typeMin = short.MinValue;
                            typeMax = short.MaxValue;
                        }
                        break;
                    case DataType.INT32:
                        switch (LengthInByteStreamLong)
                        {
                            case 1:
                                typeMin = sbyte.MinValue;
                                typeMax = sbyte.MaxValue;
                                break;
                            case 2:
                                typeMin = short.MinValue;
                                typeMax = short.MaxValue;
                                break;
                            case 3:
                                typeMin = -8388353;
                                typeMax = 0x007fffff;
                                break;
                            default:
                                typeMin = int.MinValue;
                                typeMax = int.MaxValue;
                                break;
                        }
                        break;
                    case DataType.INT64:
                        switch (LengthInByteStreamLong)
                        {
                            case 1:
                                typeMin = sbyte.MinValue;
                                typeMax = sbyte.MaxValue;
                                break;
                            case 2:
                                typeMin = short.MinValue;
                                typeMax = short.MaxValue;
                                break;
                            case 3:
                                typeMin = -8388353;
                                typeMax = 0x007fffff;
                                break;
                            case 4:
                                typeMin = int.MinValue;
                                typeMax = int.MaxValue;
                                break;
                            case 5:
                                typeMin = -0x8000000000;
                                typeMax = 0x7fffffffff;
                                break;
                            case 6:
                                typeMin = -0x800000000000;
                                typeMax = 0x7fffffffffff;
                                break;
                            case 7:
                                typeMin = -0x80000000000000;
                                typeMax = 0x7fffffffffffff;
                                break;
                            // A length of 0 or 8 and above falls back to the full 64-bit range.
                            default:
                                typeMin = long.MinValue;
                                typeMax = long.MaxValue;
                                break;
                        }
                        break;
                    default:
                        typeMin = 0;
                        typeMax = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// The grid's data source. SetJob clears and refills this same list instance, and row
        /// indices from GetDataSourceRowIndex index directly into it.
        /// </summary>
        private readonly List<DiagnosticJobParameterProxy> parameter = new List<DiagnosticJobParameterProxy>();

        // CTOR

        ///<summary>
        ///The constructor of the class.
        ///</summary>
        public JobParametersEditor()
        {
            // InitializeComponent has to run first, because it creates the grid this list is bound
            // to.
            InitializeComponent();

            // List<T> raises no change notifications, so changes to the list reach the grid only
            // through SetJob's BeginDataUpdate and EndDataUpdate pair.
            ipeGridRequestParameter.DataSource = parameter;
        }

        #region ISkinAdaption Members

        public virtual void AdaptToSkin(Skin currentSkin)
        {
            // Takes the back color from the skin and passes the skin on to each direct child that
            // implements an interface named ISkinAdaption, which is found by name through
            // reflection. Deeper controls receive the skin only if their parent forwards it.
            BackColor = IPEStyleGuide.GetControlBackColor(currentSkin);
            foreach (Control c in Controls)
            {
                if(c.GetType().GetInterface("ISkinAdaption") != null)
                {
                    (c as ISkinAdaption).AdaptToSkin(currentSkin);
                }
            }
        }
        #endregion

        ///<summary>
        ///This function accepts the definition of a new diagnostic job.
        ///</summary>
        ///<param name="job">The new job to display. May be null.</param>
        public void SetJob(IDiagnosticJob job)
        {
            // The update bracket holds back grid refreshes while the list is rebuilt.
            // EndDataUpdate sits in finally, so it also runs on the early return for a null job
            // and leaves the grid showing an empty list.
            ipeGridViewRequestParameter.BeginDataUpdate();
            try
            {
                parameter.Clear();

                if (job == null)
                {
                    return;
                }

                // Creates one proxy per parameter, in the order of the job's list. The proxies
                // hold the job's parameter objects, so value edits are written into those objects.
                foreach (var param in job.ParameterList)
                {
                    parameter.Add(new DiagnosticJobParameterProxy(param));
                }
            }
            finally
            {
                ipeGridViewRequestParameter.EndDataUpdate();
            }
        }

        ///<summary>
        ///This property returns the contained grid view for designer integration purposes.
        ///</summary>
        internal IPEGridView GridView
        {
            get
            {
                return ipeGridViewRequestParameter;
            }
        }

        /// <summary>
        /// The grid calls this for each cell that needs an editor. Only Value cells of data rows
        /// get a custom one; all other cells keep the column's default editor.
        /// </summary>
        private void ipeGridViewRequestParameter_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            int paramIndex = GetPropertyValueRowIndex(e.Column, e.RowHandle);
            if (paramIndex < 0)
            {
                return;
            }

            // Node cells still get an editor, but it is set up as read-only.
            bool editable = IsPropertyValueEditable(paramIndex);

            RepositoryItem item;
            
            var param = parameter[paramIndex];
            switch (param.DataType)
            {
                case DataType.U_INT8:
                case DataType.U_INT16:
                case DataType.U_INT32:
                case DataType.U_INT64:
                case DataType.INT8:
                case DataType.INT16:
                case DataType.INT32:
                case DataType.INT64:
                    // All integer types share the hex-capable numeric editor, with binary and
                    // octal turned off.
                    var decHexEdit = new IPERepositoryItemBinDecHexOctEdit
                        {
                            NumericBase = 16, // always default to hex
                            SupportsBinary = false,
                            SupportsOctal = false,
                            SupportsHex = true
                        };
                    decHexEdit.ValidateOnEnterKey = editable;
                    decHexEdit.ReadOnly = !editable;
                    // Enabled stays true even for read-only cells, while DisableTextEditor stops
                    // typing in them.
                    decHexEdit.Enabled = true;
                    decHexEdit.TextEditStyle = editable ? TextEditStyles.Standard : TextEditStyles.DisableTextEditor;

                    // A new editor item is created on every call, and the handler is attached to
                    // each of them.
                    decHexEdit.DisplayBaseChanged += decHexEdit_DisplayBaseChanged;

                    // calculate null text
                    if (param.DataType == DataType.INT8 ||
                        param.DataType == DataType.INT16 ||
                        param.DataType == DataType.INT32 ||
                        param.DataType == DataType.INT64)
                    {
                        // For signed types with a negative minimum, the hint text shows the
                        // unsigned bit-pattern range that ValidateInput applies, for example 0 to
                        // 255 for INT8. Each bound is passed twice.
                        if (param.MinValue < 0)
                        {
                            ulong min = 0, max = 0;
                            switch (param.DataType)
                            {
                                case DataType.INT8:
                                    max = byte.MaxValue;
                                    break;
                                case DataType.INT16:
                                    max = ushort.MaxValue;
                                    break;
                                case DataType.INT32:
                                    max = uint.MaxValue;
                                    break;
                                case DataType.INT64:
                                    max = ulong.MaxValue;
                                    break;;
                            }

                            decHexEdit.NullText = String.Format(Resources.MESSAGE_MISSING_NUMERIC_VALUE, min, min, max, max);
                        }
                        else
                        {
                            // Otherwise the hint uses the parameter's own clamped range, passing
                            // the long and ulong forms of each bound.
                            decHexEdit.NullText = String.Format(Resources.MESSAGE_MISSING_NUMERIC_VALUE, param.MinValueAsLong, param.MinValueAsULong, param.MaxValueAsLong, param.MaxValueAsULong);
                        }
                    }
                    else
                    {
                        // For unsigned types, each ulong bound is passed twice.
                        var min = param.MinValueAsULong;
                        var max = param.MaxValueAsULong;
                        decHexEdit.NullText = String.Format(Resources.MESSAGE_MISSING_NUMERIC_VALUE, min, min, max, max);
                    }
                    item = decHexEdit;
                    break;
                default:
                    // Other types get a plain text editor, whose text ValidateInput checks as a
                    // float or as a hex byte string.
                    var textEdit = new RepositoryItemTextEdit();
                    textEdit.NullText = Resources.MESSAGE_MISSING_VALUE;
                    textEdit.ValidateOnEnterKey = editable;
                    textEdit.ReadOnly = !editable;
                    textEdit.Enabled = editable;
                    item = textEdit;
                    // Enabled is false for node cells. The Enter handler sets Enabled again from
                    // ReadOnly whenever an editor built from this item gets focus.
                    item.Enter += TextEditOnEnter;            
                    break;
            }
            e.RepositoryItem = item;
        }

        /// <summary>
        /// Switching between hex and decimal changes how ValidateInput parses the same text, so the
        /// current editor is revalidated at once.
        /// </summary>
        void decHexEdit_DisplayBaseChanged(object source, DisplayBaseChangedEventArgs e)
        {
            ipeGridViewRequestParameter.ValidateEditor();
        }

        void TextEditOnEnter(object sender, EventArgs eventArgs)
        {
            var text = sender as TextEdit;
            if (text != null)
            {
                text.Enabled = !text.Properties.ReadOnly;
            }
        }

        /// <summary>
        /// The event args carry only the value, so the focused cell identifies the parameter. Edits
        /// outside the Value column or on non-data rows pass without checks.
        /// </summary>
        private void ipeGridViewRequestParameter_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            int index = GetPropertyValueRowIndex(ipeGridViewRequestParameter.FocusedColumn, ipeGridViewRequestParameter.FocusedRowHandle);

            if (index < 0)
            {
                return;
            }

            // Empty entries are rejected here even though ValidateInput accepts them, so this
            // editor never clears a value. A value that is not a string is rejected here too,
            // because the as-cast yields null.
            var val = e.Value as String;
            if (String.IsNullOrEmpty(val))
            {
                e.Valid = false;
                e.ErrorText = Resources.ERROR_EMPTY_REQUEST_PARAMETER_VALUE;
                return;
            }

            // ActiveEditor tells ValidateInput which parsing path to take.
            var errorText = parameter[index].ValidateInput(val, ipeGridViewRequestParameter.ActiveEditor);
            if (!String.IsNullOrEmpty(errorText))
            {
                e.Valid = false;
                e.ErrorText = errorText;
            }
        }

        private void ipeGridViewRequestParameter_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            int paramIndex = GetPropertyValueRowIndex(e.Column, e.RowHandle);
            if (paramIndex < 0)
            {
                return;
            }

            // Node cells keep the default look.
            if (!IsPropertyValueEditable(paramIndex))
            {
                return;
            }

            // Reading ValueString decodes the bytes again on every draw. Null means no value has
            // been set yet and is drawn in red; a set value is drawn in bold.
            if (parameter[paramIndex].ValueString == null)
            {
                e.Appearance.ForeColor = Color.Red;
                e.Appearance.Options.UseForeColor = true;
            }
            else
            {
                // Builds a new Font from the current family and size, with only the Bold style.
                e.Appearance.Font = new Font(e.Appearance.Font.FontFamily, e.Appearance.Font.Size, FontStyle.Bold);
                e.Appearance.Options.UseFont = true;
            }
        }

        /// <summary>
        /// Returns -1 for negative row handles, which the grid uses for non-data rows such as the
        /// auto-filter row enabled in the designer, and for any column other than Value. Otherwise
        /// it maps the visible row to its index in the list, which differs from the row position
        /// once rows are filtered.
        /// </summary>
        private int GetPropertyValueRowIndex(GridColumn column, int rowHandle)
        {
            if (rowHandle < 0)
            {
                return -1;
            }
            if (column != ipeGridColumnRequestPropertyValue)
            {
                return -1;
            }
            return ipeGridViewRequestParameter.GetDataSourceRowIndex(rowHandle);
        }

        /// <summary>
        /// Uses the same node rule as the proxy: a parameter is editable unless MinValue equals
        /// MaxValue. Two NaN values compare unequal, so such a parameter counts as editable.
        /// </summary>
        private bool IsPropertyValueEditable(int paramIndex)
        {
            var param = parameter[paramIndex];
            return !(param.MinValue == param.MaxValue);
        }

        // non-designer methods

        internal void PrepareForRestoreDialogLayout()
        {
            // Turns off the group panel and the row numbers, and hides every column except Name.
            ipeGridViewRequestParameter.OptionsView.ShowGroupPanel = false;
            ipeGridViewRequestParameter.OptionsView.ShowRowNumbersInIndicatorColumn = false;
            ipeGridColumnRequestPropertyValue.Visible = false;
            ipeGridColumnRequestPropertyBytePosition.Visible = false; 
            ipeGridColumnRequestPropertyBitCount.Visible = false;
            ipeGridColumnRequestPropertyComment.Visible = false; 
        }

        internal void PrepareForRestoreSaveLayout()
        {
            // Clears the grid view's active filter and its list of recently used filters.
            ipeGridViewRequestParameter.ActiveFilter.Clear();
            ipeGridViewRequestParameter.MRUFilters.Clear();
        }

    }
}
