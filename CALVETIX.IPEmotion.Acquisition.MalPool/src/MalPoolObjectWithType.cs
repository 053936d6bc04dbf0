/*
 * Adds to a pool object a type id and a type name, both kept as stored parameters read through
 * GetValue and written through ChangeValue. The type id is a 36-character, GUID-shaped string made
 * of manufacturer, class, user and product fields, which the static Extract methods cut out at
 * fixed offsets. The ClassTypeId and UserTypeId setters rebuild the whole id from the current
 * fields plus the new part, and store it only if IsValidTypeId accepts it. Validate refills the
 * error list from the id and name checks.
 */
using System;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using System.IO;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public class MalPoolObjectWithType : MalPoolObject
    {
        #region static public Members

        public const string PARAMETER_TYPE_ID = "typeId";
        public const string PARAMETER_TYPE_NAME = "typeName";

        /// <summary>
        /// 8+4+4+4+12 hex digits plus four separators give 36.
        /// </summary>
        public const int typeIdLength = 36;

        /// <summary>
        /// IsValidTypeId compares each field with these exact strings; a field equal to one of them
        /// marks the id as unset.
        /// </summary>
        public const string invalidTypeId = "00000000-0000-0000-0000-000000000000";
        public const string invalidManufacturerTypeId = "00000000";
        public const string invalidProductTypeId = "0000-000000000000";
        public const string invalidClassTypeId = "0000";
        public const string invalidUserTypeId = "0000";

        public const char typeIdSeparator = '-';

        #endregion

        #region public Members
        public string TypeId
        {
            // With no stored value the all-zero id is returned, so the fixed-offset Extract calls
            // in the setters still get 36 characters.
            get { return this.GetValue<string>(PARAMETER_TYPE_ID, invalidTypeId); }
            set { this.ChangeValue(PARAMETER_TYPE_ID, value); }
        }

        public string TypeName
        {
            get { return this.GetValue<string>(PARAMETER_TYPE_NAME, string.Empty); }
            set
            {
                // The old name is read before the change so the hook gets both values; it receives
                // the re-read stored value, not the argument.
                string oldValue = this.TypeName;
                this.ChangeValue(PARAMETER_TYPE_NAME, value);
                this.TypeNameChanged(oldValue, this.TypeName);
            }
        }

        public string ClassTypeId
        {
            get { return ExtractClassTypeId(TypeId); }
            set
            {
                string oldValue = this.TypeId;
                // Manufacturer, the new class part, user and product are joined with '-' in that
                // order. If the result fails validation, nothing is stored and TypeIdChanged is
                // not called.
                string newValue = ExtractManufacturerTypeId(TypeId) + typeIdSeparator + value +
                                  typeIdSeparator + ExtractUserTypeId(TypeId) + typeIdSeparator +
                                  ExtractProductTypeId(TypeId);
                if (IsValidTypeId(newValue))
                {
                    TypeId = newValue;
                    this.TypeIdChanged(oldValue, newValue);
                }
            }
        }

        public string BaseClassTypeId
        {
            get { return ExtractBaseClassTypeId(TypeId); }
        }

        /// <summary>
        /// Each MalClassType value is formatted as four uppercase hex digits, so only an exact
        /// match passes. A member 0x0102 matches "0102", but lowercase input such as "00ab" never
        /// matches.
        /// </summary>
        static public bool IsValidClassTypeId(string classTypeId)
        {
            if (classTypeId == invalidClassTypeId)
            {
                return false;
            }

            Array values = Enum.GetValues(typeof(MalClassType));
            foreach (ushort value in values)
            {
                if (classTypeId == value.ToString("X4"))
                {
                    return true;
                }
            }

            return false;
        }

        public static string GetClassTypeIdString(MalClassType classTypeId)
        {
            return ((ushort) classTypeId).ToString("X4");
        }

        /// <summary>
        /// Only the low byte is kept: 0x0213 gives "13", the same two digits ExtractBaseClassTypeId
        /// takes from the class field.
        /// </summary>
        public static string GetBaseClassTypeIdString(MalClassType classTypeId)
        {
            ushort value = (ushort) classTypeId;
            value &= 0xFF;
            return value.ToString("X2");
        }

        /// <summary>
        /// The input is read as plain hex without a "0x" prefix. A number that parses but names no
        /// member is still cast and returned.
        /// </summary>
        static public MalClassType GetClassTypeFromString(string classTypeIdString)
        {
            ushort parseValue;
            if (!ushort.TryParse(classTypeIdString, NumberStyles.AllowHexSpecifier, null, out parseValue))
            {
                return MalClassType.Invalid;
            }

            return (MalClassType) parseValue;
        }

        /// <summary>
        /// Unlike GetClassTypeFromString, a parse failure here yields 1.
        /// </summary>
        public static ushort GetClassTypeIdFromString(string classTypeIdString)
        {
            ushort parseValue;
            if (!ushort.TryParse(classTypeIdString, NumberStyles.AllowHexSpecifier, null, out parseValue))
            {
                return 1;
            }

            return parseValue;
        }

        /// <summary>
        /// "0000" is rejected first; any other text must parse as hex within 1..0xFFFF. For
        /// example, "FFFF" gives 65535 and passes, while "000" parses to 0 and fails.
        /// </summary>
        static public bool IsValidUserTypeId(string userTypeId)
        {
            if (userTypeId == invalidUserTypeId)
            {
                return false;
            }

            long parseValue;
            if (!long.TryParse(userTypeId, NumberStyles.AllowHexSpecifier, null, out parseValue))
            {
                return false;
            }

            return (parseValue >= 1) && (parseValue <= UInt16.MaxValue);
        }

        static public string ExtractManufacturerTypeId(string typeId)
        {
            // Offsets follow the layout "MMMMMMMM-CCCC-UUUU-PPPP-PPPPPPPPPPPP"; each Extract
            // method needs a string long enough for its slice.
            return typeId.Substring(0, 8);
        }

        static public string ExtractClassTypeId(string typeId)
        {
            return typeId.Substring(9, 4);
        }

        static public string ExtractGroupClassTypeId(string typeId)
        {
            // The last three digits of the class field, at offsets 10 to 12.
            return typeId.Substring(10, 3);
        }

        static public string ExtractIntermediateClassTypeId(string typeId)
        {
            return typeId.Substring(10, 3);
        }

        static public string ExtractBaseClassTypeId(string typeId)
        {
            return typeId.Substring(11, 2);
        }

        static public string ExtractUserTypeId(string typeId)
        {
            return typeId.Substring(14, 4);
        }

        static public string ExtractProductTypeId(string typeId)
        {
            // 17 characters: the fourth group, its separator and the last group.
            return typeId.Substring(19, 17);
        }

        public string UserTypeId
        {
            get
            {
                // An invalid id yields "0000" instead of a slice of it.
                if (!IsValidTypeId(this.TypeId))
                    return invalidUserTypeId;
                else
                    return ExtractUserTypeId(this.TypeId);
            }
            set
            {
                string oldValue = this.TypeId;
                string newValue = ExtractManufacturerTypeId(TypeId) + typeIdSeparator + ExtractClassTypeId(TypeId) +
                                  typeIdSeparator + value + typeIdSeparator + ExtractProductTypeId(TypeId);
                if (IsValidTypeId(newValue))
                {
                    this.TypeId = newValue;
                    this.TypeIdChanged(oldValue, newValue);
                }
            }
        }

        protected virtual void TypeIdChanged(string oldTypeId, string newTypeId)
        {
        }

        protected virtual void TypeNameChanged(string oldTypeName, string newTypeName)
        {
        }

        public List<MalPoolValidationError> ValidationErrorList
        {
            // The list itself is returned, so a caller's changes affect this object's errors.
            get { return validationErrorList; }
        }

        public MalPoolValidationError AddValidationError(MalPoolValidationErrorType initType, string initParameter)
        {
            MalPoolValidationError error = new MalPoolValidationError(initType, this, initParameter);
            this.validationErrorList.Add(error);
            return error;
        }

        public void ClearErrorList()
        {
            this.validationErrorList.Clear();
        }

        public override bool Validate()
        {
            bool validationResult = true;

            // Errors from earlier runs are dropped first. Both checks always run, so one call may
            // add two errors.
            this.validationErrorList.Clear();

            if (!IsValidTypeId(this.TypeId))
            {
                this.AddValidationError(MalPoolValidationErrorType.TYPE_ID_INVALID, string.Empty);
                validationResult = false;
            }

            // The name must be non-empty and contain no character that the platform forbids in
            // file names.
            if ((TypeName == string.Empty) || (TypeName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0))
            {
                this.AddValidationError(MalPoolValidationErrorType.TYPE_NAME_INVALID, string.Empty);
                validationResult = false;
            }

            return validationResult;
        }

        #endregion

        #region static Methods

        static public bool IsValidTypeId(string typeId)
        {
            // The length check comes first. The pattern below also spans exactly 36 characters, so
            // on a 36-character string a match has to cover the whole string.
            if (typeId.Length != typeIdLength)
            {
                return false;
            }

            MatchCollection guidCollection = Regex.Matches(typeId,
                @"[0-9A-Fa-f]{8,8}-[0-9A-Fa-f]{4,4}-[0-9A-Fa-f]{4,4}-[0-9A-Fa-f]{4,4}-[0-9A-Fa-f]{12,12}");
            if (guidCollection.Count != 1)
            {
                return false;
            }

            // After the format check, each field is tested separately: manufacturer and product
            // against their all-zero forms, and class and user through their own validators.
            string temp = ExtractManufacturerTypeId(typeId);
            if (temp == invalidManufacturerTypeId)
            {
                return false;
            }

            temp = ExtractClassTypeId(typeId);
            if (!IsValidClassTypeId(temp))
            {
                return false;
            }

            temp = ExtractUserTypeId(typeId);
            if (!IsValidUserTypeId(temp))

            {
                return false;
            }

            temp = ExtractProductTypeId(typeId);
            if (temp == invalidProductTypeId)
            {
                return false;
            }

            return true;
        }

        static public bool IsAddableTemplate(MalClassType classIdType)
        {
            // Only the low byte of the class type counts: 0x0213 gives 0x13 and is addable, while
            // 0x0205 gives 0x05 and is not.
            uint templateSetSignificance = (ushort) classIdType & 0xFFu;
            return templateSetSignificance >= 0x10;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// The list is created with the object and is never replaced, so the property and methods
        /// never see null.
        /// </summary>
        private List<MalPoolValidationError> validationErrorList = new List<MalPoolValidationError>();

        #endregion
    }
}
