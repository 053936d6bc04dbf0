using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model.Plugins;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginHelper class definition
	/// </summary>
    public static class PluginHelper
    {
		/// <summary>
		/// length of a Plugin typeId
		/// </summary>
        public const int typeIdLength = 36;

		/// <summary>
		/// a typeId which is not used
		/// </summary>
        public const string invalidTypeId               = "00000000-0000-0000-0000-000000000000";

		/// <summary>
		/// a manufacturer typeId which is not used
		/// </summary>
        public const string invalidManufacturerTypeId   = "00000000";

		/// <summary>
		/// a product typeId which is not used
		/// </summary>
        public const string invalidProductTypeId        = "0000-000000000000";

		/// <summary>
		/// a class typeId which is not used
		/// </summary>
        public const string invalidClassTypeId = "0000";

		/// <summary>
		/// a user typeId which is not used
		/// </summary>
        public const string invalidUserTypeId = "0000";

		/// <summary>
		/// the typeId separator
		/// </summary>
        public const char typeIdSeparator = '-';

		/// <summary>
		/// the character used in the typeId
		/// </summary>
        public const string onePlugInOnlyChar = "=";

		/// <summary>
		/// the ending of a manufacturer typeId which allows one plugin only
		/// </summary>
		public const string onePlugInOnly = "61";

		/// <summary>
		///  the product typeId MOTION  as text
		/// </summary>
		public const string onePlugInOnlyProductTypeString = "MOTION  ";

		/// <summary>
		/// the product typeId MOTION  in hex
		/// </summary>
		public const string onePlugInOnlyProductTypeId = "4D4F-54494F4E2020";

		/// <summary>
		/// This method checkes if the given MAL code is valid
		/// </summary>
		/// <param name="malCode"></param>
		/// <returns></returns>
        public static bool IsValidMalTypeId(string malCode)
        {
			// check lenght of MAL code
			if (malCode.Length != typeIdLength)
			{
				// length is invalid
				return false;
			}

			// get manufacturer typeId from code
			string manufacturerTypeId = ExtractManufacturerTypeId(malCode);
			// A code is split by fixed positions: manufacturer 0-7, class 9-12, user 14-17 and
			// product 19-35, with the length already checked to be 36.
			if (manufacturerTypeId == PluginHelper.invalidManufacturerTypeId)
			{
				// the manufacturer typeId is invalid
				return false;
			}

			// check if the manufacturer typeId is not supported anymore
			switch (manufacturerTypeId)
			{
				// These manufacturer codes are rejected even when their checksum matches.
				case "334D5349":
				case "32434C41":
				case "324D4650":
				case "334B4C41":
				case "33572B57":
					IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Typical, "MAL", "Manufacturer no longer supported: {0}", manufacturerTypeId);
					return false;
				default:
					break;
			}

			// get the typeId of the plugin
			string productTypeId = ExtractProductTypeId(malCode);
			// A manufacturer code ending in onePlugInOnly is accepted only together with
			// onePlugInOnlyProductTypeId.
			if (productTypeId == PluginHelper.invalidProductTypeId)
			{
				// typeId is invalid
				return false;
			}
			else if ((string.Compare(manufacturerTypeId.Substring(6, 2), PluginHelper.onePlugInOnly) == 0)
				&& (productTypeId != PluginHelper.onePlugInOnlyProductTypeId))
			{
				// only one plugin is allowed
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Typical, "MAL", "One plugin only: {0}", manufacturerTypeId);
				// The user part has to equal the manufacturer checksum as four upper-case hex
				// digits. For example, "00000000" must have the user part "14D7".
				return false;
			}

			// generate the checksum
			string checksum = string.Format("{0:X4}", PluginHelper.CalcChecksum(manufacturerTypeId));
			// extract user typeId
			string userTypeId = ExtractUserTypeId(malCode);
			// verify checksum
			if (checksum != userTypeId)
			{
				// invalid user typeId/checksum
				return false;
			}

			// valid code
			return true;
        }

		/// <summary>
		/// This method returns the class typeId as string
		/// </summary>
		/// <param name="classTypeId"></param>
		/// <returns></returns>
	    public static string GetBaseClassTypeIdString(ushort classTypeId)
	    {
		    // Only the low byte is kept, so 0x0312 becomes "12".
		    return ((ushort)(classTypeId & 0xFF)).ToString("X2");
	    }

		/// <summary>
		/// This method check if the given typeId is valid and of the given enum type
		/// </summary>
		/// <param name="typeId"></param>
		/// <param name="enumType"></param>
		/// <returns></returns>
        public static bool IsValidTypeId(string typeId, Type enumType)
        {
            // check lenght of MAL code
            if (typeId.Length != typeIdLength)
            {
                // length is invalid
                return false;
            }

			// The pattern is not anchored. The length check above, together with requiring exactly
			// one match, ensures that the whole 36 characters follow the pattern.
			const string scheme = @"[0-9A-Fa-f]{8,8}-[0-9A-Fa-f]{4,4}-[0-9A-Fa-f]{4,4}-[0-9A-Fa-f]{4,4}-[0-9A-Fa-f]{12,12}";
            var matches = Regex.Matches(typeId, scheme);
            if (matches.Count != 1)
            {
                // not correct format (xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx) or too much matched
                return false;
            }
            // get manufacturer typeId from code
			string typeIdPart = ExtractManufacturerTypeId(typeId);
			if (typeIdPart == PluginHelper.invalidManufacturerTypeId)
			{
			    // the manufacturer typeId is invalid
			    return false;
			}

			// The class part must be one of the enum's values written as four upper-case hex
			// digits.
			typeIdPart = ExtractClassTypeId(typeId);
            if (!IsValidClassTypeId(typeIdPart, enumType))
            {
                // wrong class typeId
                return false;
            }

			// Here the user part only needs to be a nonzero hex value. It is not compared with the
			// checksum, unlike in IsValidMalTypeId.
			typeIdPart = ExtractUserTypeId(typeId);
            if (!IsValidUserTypeId(typeIdPart))
            {
                // wrong user typeId
                return false;
            }

            // get the typeId of the plugin
			typeIdPart = ExtractProductTypeId(typeId);
			if (typeIdPart == PluginHelper.invalidProductTypeId)
			{
			    // typeId is invalid
			    return false;
			}

			// all ok //
            return true;
        }

		/// <summary>
		/// This method check if the given classTypeId is valid
		/// </summary>
		/// <param name="classTypeId"></param>
		/// <param name="enumType"></param>
		/// <returns></returns>
        public static bool IsValidClassTypeId(string classTypeId, Type enumType)
        {
            // check if not undefined
            if (classTypeId == PluginHelper.invalidClassTypeId)
            {
                return false;
            }
            // get valid class typeIds 
            var validValues = Enum.GetValues(enumType);
	        // The enum's underlying type must be ushort, or the cast in this loop throws.
	        foreach (ushort classValue in validValues)
	        {
		        // The comparison is case-sensitive, so a lower-case hex class part never matches.
		        if (classTypeId == classValue.ToString("X4"))
		        {
			        return true;
		        }
	        }

			// classTypeId not found
            return false;
        }

		/// <summary>
		/// This method check if the given userTypeId is valid
		/// </summary>
		/// <param name="userTypeId"></param>
		/// <returns></returns>
        public static bool IsValidUserTypeId(string userTypeId)
        {
            if (userTypeId == PluginHelper.invalidUserTypeId)
            {
                return false;
            }
            // its a hex value
            long userId;
            // NumberStyles.AllowHexSpecifier accepts hex digits without a "0x" prefix. Four digits
            // can never exceed 0xFFFF, so in practice the range check only rejects zero.
            if (!long.TryParse(userTypeId, NumberStyles.AllowHexSpecifier, null, out userId))
            {
                return false;
            }
            // interval 0x0001(1) ... 0xffff(65535)
            return (userId >= 1 && userId <= 65535);
        }

		/// <summary>
		/// This method returns the manfufacturer part of the given typeId
		/// </summary>
		/// <param name="typeId"></param>
		/// <returns></returns>
		public static string ExtractManufacturerTypeId(string typeId)
        {
            // The caller must pass at least 8 characters, or Substring throws.
            return typeId.Substring(0, 8);
        }

		/// <summary>
		/// This method returns the class part of the given typeId
		/// </summary>
		/// <param name="typeId"></param>
		/// <returns></returns>
		public static string ExtractClassTypeId(string typeId)
        {
            return typeId.Substring(9, 4);
        }

		/// <summary>
		/// This method returns the group class of the given class Id
		/// </summary>
		/// <param name="typeId"></param>
		/// <returns></returns>
		public static string ExtractGroupClassTypeId(string typeId)
        {
            // This reads the last three characters of the class part.
            return typeId.Substring(10, 3);
        }

		/// <summary>
		/// This method returns the intermediat class of the given classTypeId
		/// </summary>
		/// <param name="typeId"></param>
		/// <returns></returns>
		public static string ExtractIntermediateClassTypeId(string typeId)
        {
            return typeId.Substring(10, 3);
        }

		/// <summary>
		/// This method returns the base class of the given classTypeId
		/// </summary>
		/// <param name="typeId"></param>
		/// <returns></returns>
		public static string ExtractBaseClassTypeId(string typeId)
        {
            // This reads the last two characters of the class part.
            return typeId.Substring(11, 2);
        }

		/// <summary>
		/// This method returns the user typeId of the given typeId
		/// </summary>
		/// <param name="typeId"></param>
		/// <returns></returns>
		public static string ExtractUserTypeId(string typeId)
        {
            return typeId.Substring(14, 4);
        }

		/// <summary>
		/// This method returns the product typeId of the given typeId
		/// </summary>
		/// <param name="typeId"></param>
		/// <returns></returns>
		public static string ExtractProductTypeId(string typeId)
        {
            // The 17 characters include the dash inside the product part.
            return typeId.Substring(19, 17);
        }

		/// <summary>
		/// This method returns the password for the plugin as string
		/// </summary>
		/// <param name="manufacturerCode"></param>
		/// <returns></returns>
        public static string CalcPasswordFromCode(string manufacturerCode)
        {
            // The result is always five characters: two letters, then three digits from '1' to
            // '8'. For checksum 5335 (0x14D7) this gives "pn865".
            UInt16 checksum = CalcChecksum(manufacturerCode);
            string password = string.Empty;
			Byte passwordCharacter = (Byte)((checksum & 0xF) + 'i');
			password += (char)passwordCharacter;
			// (5335 >> 3) & 0xF = 10, and 'd' + 10 = 'n'.
			passwordCharacter = (Byte)(((checksum >> 3) & 0xF) + 'd');
			password += (char)passwordCharacter;
	        // nibble takes the values 0, 4 and 8, so exactly three characters are added.
	        for (byte nibble = 0; nibble < 9; nibble += 4)
	        {
				passwordCharacter = (Byte)(((checksum >> nibble) & 7) + '1');
				password += (char)passwordCharacter;
	        }

	        return password;
        }

		/// <summary>
		/// This method returns calculates the password from the given manufacturername
		/// </summary>
		/// <param name="manufacturerName"></param>
		/// <returns></returns>
		public static string CalcPasswordFromName(string manufacturerName)
        {
            // Names shorter than 4 characters are padded with spaces, and only the first 4
            // characters are used. For example, "AB" becomes "41422020".
            while (manufacturerName.Length < 4)
            {
                manufacturerName += ' ';
            }
            string code = string.Empty;
            for (byte i = 0; i < 4; i++)
            {
                UInt16 c = manufacturerName[i];
                // A character above 0xFF produces more than two hex digits, which shifts the
                // characters that the checksum reads.
                code += String.Format("{0:X2}", c);
            }
            return CalcPasswordFromCode(code);
        }

		/// <summary>
		/// This method calculates the checksum of the given manufacturer code
		/// </summary>
		/// <param name="manufacturerCode"></param>
		/// <returns></returns>
		public static ushort CalcChecksum(string manufacturerCode)
        {
            // Short codes are padded with '0', and only the first 8 characters count toward the
            // sum.
            while (manufacturerCode.Length < 8)
            {
                manufacturerCode += '0';
            }
            // initial checksum
            UInt16 checksum = 4951;

	        // The sum wraps modulo 65536. For example, "00000000" gives 4951 + 8 * 48 = 5335.
	        for(byte i = 0; i < 8; ++i)
	        {
		        UInt16 c = manufacturerCode[i]; // = ASCII Character
                checksum += c;
            }
            return checksum;
        }

		/// <summary>
		/// This method returns true if a template can be added for the given classIdType
		/// </summary>
		/// <param name="classIdType"></param>
		/// <returns></returns>
		public static bool IsAddableTemplate(PluginClassType classIdType)
        {
            // Only the low byte decides: classes whose low byte is 0x10 or higher can take
            // templates.
            UInt32 fn = ((UInt32)classIdType) & 0xff;
            if (fn >= 0x10)
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// This method get the glyph with the given size
		/// </summary>
		/// <param name="symbolData"></param>
		/// <param name="size"></param>
		/// <returns></returns>
        public static Bitmap GetStretchedGlyph(byte[] symbolData, int size)
        {
			if (symbolData == null || symbolData.Length <= 0)
			{
				return null;
			}

			// Data that is not a readable image gives null instead of an exception.
			try
			{
                var glyph = new Bitmap(new MemoryStream(symbolData, 0, symbolData.Length));
                // The image is scaled to a square of size by size pixels, whatever its aspect
                // ratio.
                return new Bitmap(glyph, new Size(size, size));
			}
			catch
			{
				return null;
			}
        }

		/// <summary>
		/// This method returns the given glyph
		/// </summary>
		/// <param name="symbolData"></param>
		/// <returns></returns>
		public static Bitmap GetGlyph(byte[] symbolData)
        {
			if (symbolData == null || symbolData.Length <= 0)
			{
				return null;
			}

			try
			{
				return new Bitmap(new MemoryStream(symbolData, 0, symbolData.Length));
			}
			catch
			{
				return null;
			}
        }
    }
}
