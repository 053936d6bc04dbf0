/*
 * Converts a diagnostic trouble code record between its binary form and a space-separated text.
 * The binary layout is a 256-byte field with a zero-terminated UTF-16 short name, then a 4-byte
 * identifier, then a zero-terminated UTF-16 description and FMI description, then a final one-byte
 * value. ToString reads this layout and GetBytes writes it. For any other data type ToString
 * returns string.Empty and GetBytes returns null.
 */
namespace CALVETIX.Shared.Base
{
    using System;
    using System.Text;

    using CALVETIX.Shared.Types;

    public static class DiagnosticTroubleCodeInterpreter
    {
        /// <summary>
        /// Size of the short name field in bytes, which is 128 UTF-16 characters including the
        /// terminator.
        /// </summary>
        private const int MaxShortNameLength = 256;

        public static string ToString(byte[] buffer, int actualValueOffset, DataType type)
        {
            if (type != Types.DataType.DiagnosticTroubleCode)
            {
                return string.Empty;
            }

            string result = string.Empty;

            ushort value;
            int pos;

            // variable length strings first
            int tempOffset = actualValueOffset;

            // second value is the short name
            string shortName = string.Empty;
            // Stops at the terminator or at the end of the field, so a short name without a
            // terminator is cut at 128 characters.
            for (pos = tempOffset; pos < actualValueOffset + MaxShortNameLength; pos += 2)
            {
                value = BitConverter.ToUInt16(buffer, pos);
                if (value == 0)
                {
                    break;
                }

                shortName += ((char)value).ToString();
            }

            result += shortName;
            result += " ";
            // The identifier always starts after the full fixed field, however short the name is.
            tempOffset += MaxShortNameLength;

            // third value is the dtcId
            string dtcId = BitConverter.ToUInt32(buffer, tempOffset).ToString();
            result += dtcId;
            result += " ";
            tempOffset += 4;

            // fourth value is the dtcDescription
            string dtcDescription = string.Empty;
            // The descriptions have no fixed size; each runs to its terminator, and pos + 2 then
            // skips that terminator.
            for (pos = tempOffset; pos < buffer.Length; pos += 2)
            {
                value = BitConverter.ToUInt16(buffer, pos);
                if (value == 0)
                {
                    break;
                }

                dtcDescription += ((char)value).ToString();
            }

            tempOffset = pos + 2;
            result += dtcDescription;
            result += " ";

            // 5th value is the fmiDescription
            string fmiDescription = string.Empty;
            for (pos = tempOffset; pos < buffer.Length; pos += 2)
            {
                value = BitConverter.ToUInt16(buffer, pos);
                tempOffset += 2;
                if (value == 0)
                {
                    break;
                }

                fmiDescription += ((char)value).ToString();
            }

            tempOffset = pos + 2;
            result += fmiDescription;
            result += " ";

            // last value is the value - just use the low byte
            string bla = buffer[tempOffset].ToString();
            result += bla;

            return result;
        }

        public static byte[] GetBytes(string valueString, DataType type)
        {
            if (type != Types.DataType.DiagnosticTroubleCode)
            {
                return null;
            }

            // Splitting on every space means the short name and description cannot contain spaces.
            // All tokens between the description and the last one are joined back into the FMI
            // description. Example: "ECU 1234 Desc Low voltage 7" gives name ECU, id 1234,
            // description Desc, FMI "Low voltage" and value 7.
            string[] values = valueString.Split(' ');
            if (values.Length < 5)
            {
                return null;
            }

            byte[] shortName = Encoding.Unicode.GetBytes(values[0] + "\0");
            int shortNameByteCount = shortName.Length;
            // An over-long name is cut to the field size, with its last two bytes zeroed so it
            // stays terminated.
            if (shortNameByteCount > MaxShortNameLength)
            {
                shortName[MaxShortNameLength - 2] = 0;
                shortName[MaxShortNameLength - 1] = 0;
                shortNameByteCount = MaxShortNameLength;
            }

            if (!uint.TryParse(values[1], out uint dtcId))
            {
                return null;
            }

            byte[] dtcIdBytes = BitConverter.GetBytes(dtcId);

            byte[] dtcDescription = Encoding.Unicode.GetBytes("\0");
            // An empty description token, as produced by two spaces in a row, still writes its
            // terminator.
            if (!string.IsNullOrEmpty(values[2]))
            {
                dtcDescription = Encoding.Unicode.GetBytes(values[2] + "\0");
            }

            string fmiDescriptionString = string.Empty;

            for (int i = 3; i < values.Length - 1; i++)
            {
                fmiDescriptionString = fmiDescriptionString + values[i] + " ";
            }

            fmiDescriptionString = fmiDescriptionString.TrimEnd();

            byte[] fmiDescription = Encoding.Unicode.GetBytes(fmiDescriptionString + "\0");

            // The value must be 0 to 255; anything else returns null.
            if (!byte.TryParse(values[values.Length - 1], out byte actualValue))
            {
                return null;
            }

            // Sized for the fixed name field, the identifier, both terminated strings and the
            // value byte. A shorter name leaves zeros in the rest of its field.
            byte[] buffer = new byte[MaxShortNameLength + 4 + dtcDescription.Length + fmiDescription.Length + 1];

            int pos = 0;
            Array.Copy(shortName, 0, buffer, pos, shortNameByteCount);
            pos += MaxShortNameLength;
            Array.Copy(dtcIdBytes, 0, buffer, pos, dtcIdBytes.Length);
            pos += dtcIdBytes.Length;
            Array.Copy(dtcDescription, 0, buffer, pos, dtcDescription.Length);
            pos += dtcDescription.Length;
            Array.Copy(fmiDescription, 0, buffer, pos, fmiDescription.Length);
            pos += fmiDescription.Length;

            buffer[pos] = actualValue;

            return buffer;
        }
    }
}
