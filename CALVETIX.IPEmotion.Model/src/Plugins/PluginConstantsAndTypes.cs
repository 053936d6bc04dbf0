using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Maps plugin node types to display categories. The three members must stay in step: each
    /// string returned by GetCategoryName must appear in GetCategoryNames, and GetCategoryImages is
    /// matched to GetCategoryNames by index.
    /// </summary>
    public static class PluginClassTypeExtension
    {
        /// <summary>
        /// Returns a descriptive name for a given plugin node type
        /// </summary>
        /// <param name="classType">The type of the plugin node.</param>
        /// <returns>A string for later (localized) display to the user.</returns>
        public static string GetCategoryName(PluginClassType classType)
        {
            // Several case labels sit under each category, so adding a new PluginClassType needs
            // no change here unless it belongs outside "Other". Unlisted types fall through to the
            // default branch.
            switch (classType)
            {
                // System
                case PluginClassType.MalSystem:
                case PluginClassType.MalSystemAcquisition:
                case PluginClassType.MalSystemLogger:
                    return "Properties.Resources.SYSTEM";               // Test System

                // Device
                case PluginClassType.MalDevice:
                    return "Properties.Resources.DEVICE";               // CHS 8.0, Tensor

                // Connector
                case PluginClassType.MalConnector:
                case PluginClassType.MalConnectorCan:
                case PluginClassType.MalConnectorLin:
                case PluginClassType.MalConnectorKLine:
                case PluginClassType.MalConnectorEth:
                case PluginClassType.MalConnectorFlexRay:
                case PluginClassType.MalConnectorCanFd:
                    return "Properties.Resources.CONNECTOR";             // CAN, LIN, FlexRay

                // Communication
                case PluginClassType.MalEcuConfiguration:
                case PluginClassType.MalEcu:
                case PluginClassType.MalProtocol:
                case PluginClassType.MalProtocolFreerunning:
                case PluginClassType.MalProtocolCcp:
                case PluginClassType.MalProtocolXcp:
                case PluginClassType.MalProtocolXcpCan:
                case PluginClassType.MalProtocolXcpUdp:
                case PluginClassType.MalProtocolXcpTcp:
                case PluginClassType.MalProtocolXcpTcpFx:
                case PluginClassType.MalProtocolXcpFlexRay:
                case PluginClassType.MalProtocolUds:
                case PluginClassType.MalProtocolKwpOnCan:
                case PluginClassType.MalProtocolFlexRay:
                case PluginClassType.MalProtocolJ1939:
                case PluginClassType.MalProtocolGmLan:
                case PluginClassType.MalProtocolLin:
                case PluginClassType.MalFrameFlexRay:
                case PluginClassType.MalMessageListCanDb:
                case PluginClassType.MalMessage:
                case PluginClassType.MalMessageCanDb:
                case PluginClassType.MalMessageCanDbMasked:
                case PluginClassType.MalMessageJ1939:
                case PluginClassType.MalMessageJ1939Diagnostic:
                case PluginClassType.MalDiagnosticUnit:
                case PluginClassType.MalDiagnosticJobSequence:
                case PluginClassType.MalDiagnosticJob:
                case PluginClassType.MalDiagnosticJobParameter:
                case PluginClassType.MalDaqList:
                case PluginClassType.MalDaqListCcp:
                case PluginClassType.MalDaqListXcp:
                case PluginClassType.MalDaqListXcpCan:
                case PluginClassType.MalDaqListXcpPredefined:
                case PluginClassType.MalOdt:
                case PluginClassType.MalOdtEntry:
                case PluginClassType.MalCalibrationCcp:
                case PluginClassType.MalCalibrationXcp:
                case PluginClassType.MalTransmissionClassGmLan:
                    return "Properties.Resources.COMMUNICATION";  // Protocol specific nodes, e.g. XCP, MCD-2MC, J1939

                // Channel
                case PluginClassType.MalSignal:
                case PluginClassType.MalSignalCanDb:
                case PluginClassType.MalSignalKwpOnCan:
                case PluginClassType.MalSignalCcp:
                case PluginClassType.MalSignalXcp:
                case PluginClassType.MalSignalXcpFx:
                case PluginClassType.MalSignalUds:
                case PluginClassType.MalSignalFlexRay:
                case PluginClassType.MalSignalJ1939:
                case PluginClassType.MalSignalJ1939DiagnosticStatus:
                case PluginClassType.MalSignalJ1939DiagnosticFmi:
                case PluginClassType.MalSignalJ1939DiagnosticOc:
                case PluginClassType.MalSignalGmLan:
                case PluginClassType.MalPacket:
                    return "Properties.Resources.CHANNEL";             // Actual signals/packets

                // Category with incomplete nodes that don't fit in another category
                case PluginClassType.MalSlot:
                case PluginClassType.MalChannelLinkContainer:
                case PluginClassType.MalChannelLink:
                case PluginClassType.MalService:
                case PluginClassType.MalModule:
                case PluginClassType.MalFeature:
                case PluginClassType.MalProjectSettings:
                case PluginClassType.MalProjectParameter:
                case PluginClassType.MalServiceXcpOnEthernet:
                case PluginClassType.MalServiceXcpOnEthernetDisplay:
                    return "Properties.Resources.OTHER";                         // can be all kinds of nodes

                // Every value not listed above, including Invalid, lands in "Other", so this
                // method never throws on an unknown value.
                default:
                    return "Properties.Resources.OTHER";                         // all still left nodes
            }
        }

        /// <summary>
        /// Returns a descriptive name for a given plugin node type.
        /// </summary>
        /// <returns>A string array with names for later (localized) display to the user.</returns>
        public static string[] GetCategoryNames()
        {
            // The order here is the display order. It must match GetCategoryImages index by index,
            // so reordering one array without the other pairs names with the wrong icons.
            return new string[] { "Properties.Resources.SYSTEM", 
                                  "Properties.Resources.DEVICE",
                                  "Properties.Resources.CONNECTOR",
                                  "Properties.Resources.COMMUNICATION", 
                                  "Properties.Resources.CHANNEL", 
                                  "Properties.Resources.OTHER"}; 
        }

        /// <summary>
        /// Returns a descriptive image for a given plugin node type
        /// </summary>
        /// <returns>A int array with images for later (localized) display to the user.</returns>
        public static int[] GetCategoryImages()
        {
            // These are image indexes, not resource handles. Entry i is the icon for entry i of
            // GetCategoryNames, so both arrays must keep the same length and order.
            return new int[] {1,    //Resources.iconSystem, 
                              3,    //Resources.iconDevice,
                              4,    //Resources.iconConnector
                              13,   //Resources.iconCommunication,
                              10,   //Resources.iconChannel,
                              23};  //Resources.iconOther
        }
    }

    /// <summary>
    /// A special plugin object with a type declaration.
    /// </summary>
    public class PluginObjectWithType : PluginObject
    {
        #region Constructors

        /// <summary>
        /// Creates a new MAL plugin object with type.
        /// </summary>
        public PluginObjectWithType()
        {
        }

        #endregion

        #region Constants

        /// <summary>
        /// The MAL plugin object's internal type parameter's name.
        /// </summary>
        public const string PARAMETER_TYPE_ID = "typeId";

        /// <summary>
        /// The MAL plugin object's internal type name parameter's name.
        /// </summary>
        public const string PARAMETER_TYPE_NAME = "typeName";

        /// <summary>
        /// The MAL plugin object's type definition length.
        /// TypeDef should look like:
        /// FFFFFFFF-CCCC-UUUU-PPPPPPPPPPPPPPPP
        /// where F is the manufacturer id, C is the plugin class type id, U is a user defined type id and P is the product id.
        /// </summary>
        public const int typeIdLength = 36;

        /// <summary>
        /// An invalid type ID for a MAL plugin object (32x '0').
        /// </summary>
        public const string invalidTypeId = "00000000-0000-0000-0000-000000000000";

        /// <summary>
        /// An invalid manufacturer type ID for a MAL plugin object (8x '0').
        /// </summary>
        public const string invalidManufacturerTypeId = "00000000";

        /// <summary>
        /// An invalid product type ID for a MAL plugin object (16x '0').
        /// </summary>
        public const string invalidProductTypeId = "0000-000000000000";

        /// <summary>
        /// An invalid class type ID for a MAL plugin object (4x '0').
        /// </summary>
        public const string invalidClassTypeId = "0000";

        /// <summary>
        /// An invalid user class type ID for a MAL plugin object (4x '0').
        /// </summary>
        public const string invalidUserTypeId = "0000";

        /// <summary>
        /// Type ID separator (TypeId looks like "MMMMMMMM-CCCC-UUUU-PPPP-PPPPPPPPPPPP" where M = manufacturer type, C = class type, U = user type, P = product type).
        /// The type name is not necessarily unique, so it should not be used for identifying objects internally.
        /// </summary>
        public const char typeIdSeparator = '-';

        #endregion

        #region Data interface

        /// <summary>
        /// The MAL plugin object's type definition (internal).
        /// </summary>
        public string TypeId
        {
            get
            {
                // A node without a stored type ID reports invalidTypeId rather than null, so the
                // Extract methods below can always take substrings of the result.
                return (string)GetValue(PARAMETER_TYPE_ID, invalidTypeId);
            }

            set
            {
                ChangeValue(PARAMETER_TYPE_ID, value);
            }
        }

        /// <summary>
        /// The MAL plugin object's type name.
        /// </summary>
        public string TypeName
        {
            get
            {
                return ((string)GetValue(PARAMETER_TYPE_NAME, string.Empty));
            }

            set
            {
                // The old name is read before ChangeValue so that TypeNameChanged gets both
                // values. The new value is read back through the getter, so a null assignment
                // arrives as the stored value rather than as the raw argument.
                string oldValue = TypeName;
                ChangeValue(PARAMETER_TYPE_NAME, value);
                TypeNameChanged(oldValue, TypeName);
            }
        }

        /// <summary>
        /// The MAL plugin object's class type ID.
        /// </summary>
        public string ClassTypeId
        {
            get
            {
                return ExtractClassTypeId(TypeId);
            }

            // This rebuilds the full ID with only the class part replaced, and assumes TypeId
            // already has the 36-character layout. For example, setting "0102" on
            // "AAAAAAAA-0001-0002-0000-000000000003" gives "AAAAAAAA-0102-0002-0000-000000000003".
            set
            {
                string oldValue = TypeId;
                string newValue = ExtractManufacturerTypeId(TypeId)
                    + typeIdSeparator
                    + value
                    + typeIdSeparator
                    + ExtractUserTypeId(TypeId)
                    + typeIdSeparator
                    + ExtractProductTypeId(TypeId);

                // If the rebuilt ID fails validation, the assignment is silently dropped. TypeId
                // stays unchanged and TypeIdChanged is not raised.
                if (PluginHelper.IsValidTypeId(newValue, typeof(PluginClassType)))
                {
                    TypeId = newValue;
                    TypeIdChanged(oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// The MAL plugin object's base class type ID.
        /// </summary>
        public string BaseClassTypeId
        {
            get
            {
                return ExtractBaseClassTypeId(TypeId);
            }
        }

        /// <summary>
        /// Returns true if the given class type ID corresponds to a valid entry in PluginClassType.
        /// </summary>
        public static bool IsValidClassTypeId(string classTypeId)
        {
            // The all-zero class ID is rejected even if PluginClassType happened to contain a zero
            // member.
            if (classTypeId == invalidClassTypeId)
            {
                return false;
            }

            // Get all valid classTypeIds for a plugin from the PluginClassType enum.
            Array PluginClassTypesArray = Enum.GetValues(typeof(PluginClassType));
            // This loop assumes PluginClassType has a ushort underlying type. Each member is
            // formatted as four uppercase hex digits, so a match is case-sensitive and needs
            // exactly four digits: "00ab" or "AB" would not match.
            foreach (ushort PluginClassType in PluginClassTypesArray)
            {
                if (classTypeId == PluginClassType.ToString("X4"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the class type id full 2 bytes (gg and t) as a string representation from the plugin node's PluginClassType.
        /// </summary>
        public static string GetClassTypeIdString(PluginClassType classTypeId)
        {
            // Formats the value as four uppercase hex digits, for example 0x0102 becomes "0102".
            // This is the same form IsValidClassTypeId compares against.
            return ((UInt16)classTypeId).ToString("X4");
        }

        /// <summary>
        /// Returns the base class type id part, first byte gg, as a string representation from the plugin node's PluginClassType.
        /// </summary>
        public static string GetBaseClassTypeIdString(PluginClassType classTypeId)
        {
            // Keeps only the low byte, for example 0x0102 gives "02". This matches
            // ExtractBaseClassTypeId, which takes the last two characters of the four-character
            // class field.
            UInt16 classTypeInt = (UInt16)((UInt16)classTypeId & 0xFF);
            return classTypeInt.ToString("X2");
        }

        /// <summary>
        /// Returns the plugin node type for a given class type id from a string representation.
        /// </summary>
        public static PluginClassType GetClassTypeFromString(string classTypeIdString)
        {
            UInt16 classTypeId;
            // Parsing is in hex with no "0x" prefix. Unparsable input maps to Invalid, but a
            // parsable value that is not a defined enum member is still cast through unchanged.
            if (!UInt16.TryParse(classTypeIdString, System.Globalization.NumberStyles.AllowHexSpecifier, null, out classTypeId))
            {
                return PluginClassType.Invalid;
            }

            return (PluginClassType)classTypeId;
        }

        /// <summary>
        /// Returns the class type id for a given class type id from a string representation.
        /// If the string cannot be parsed, 1 is returned.
        /// </summary>
        public static UInt16 GetClassTypeIdFromString(string classTypeIdString)
        {
            UInt16 classTypeId;

            // An unparsable string falls back to 1, not to an error value, so callers cannot tell
            // failure apart from a real ID of 1.
            if (!UInt16.TryParse(classTypeIdString, System.Globalization.NumberStyles.AllowHexSpecifier, null, out classTypeId))
            {
                classTypeId = 1;
            }

            return classTypeId;
        }

        /// <summary>
        /// Returns true if the given user type ID corresponds to a valid entry in PluginClassType.
        /// </summary>
        public static bool IsValidUserTypeId(string userTypeId)
        {
            if (userTypeId == invalidUserTypeId)
            {
                return false;
            }

            long userTypeIdInt;
            // Parsing is in hex, and the result must lie between 0x0001 and 0xFFFF inclusive.
            // Parsing into a long means that input longer than four digits is rejected by this
            // range check rather than by an overflow.
            if (!long.TryParse(userTypeId, System.Globalization.NumberStyles.AllowHexSpecifier, null, out userTypeIdInt))
            {
                return false;
            }

            return (userTypeIdInt >= 1 && userTypeIdInt <= 0xFFFF);
        }

        /// <summary>
        /// Splits the given type ID into its manufacturer type ID part.
        /// </summary>
        public static string ExtractManufacturerTypeId(string typeId)
        {
            // The offsets below assume the fixed "MMMMMMMM-CCCC-UUUU-PPPP-PPPPPPPPPPPP" layout. A
            // shorter string throws ArgumentOutOfRangeException, and nothing here checks the
            // separators.
            return typeId.Substring(0, 8);
        }

        /// <summary>
        /// Splits the given type ID into its plugin class type ID part.
        /// </summary>
        public static string ExtractClassTypeId(string typeId)
        {
            return typeId.Substring(9, 4);
        }

        /// <summary>
        /// Splits the given type ID into its plugin class type ID group part.
        /// </summary>
        public static string ExtractGroupClassTypeId(string typeId)
        {
            // This takes the last three characters of the class field at offsets 10 to 12, the
            // same range as ExtractIntermediateClassTypeId.
            return typeId.Substring(10, 3);
        }

        /// <summary>
        /// Splits the given type ID into its plugin class type ID intermediate part.
        /// </summary>
        public static string ExtractIntermediateClassTypeId(string typeId)
        {
            return typeId.Substring(10, 3);
        }

        /// <summary>
        /// Splits the given type ID into its plugin base class type ID part.
        /// </summary>
        public static string ExtractBaseClassTypeId(string typeId)
        {
            return typeId.Substring(11, 2);
        }

        /// <summary>
        /// Splits the given type ID into its user type ID part.
        /// </summary>
        public static string ExtractUserTypeId(string typeId)
        {
            return typeId.Substring(14, 4);
        }

        /// <summary>
        /// Splits the given type ID into its product type ID part.
        /// </summary>
        public static string ExtractProductTypeId(string typeId)
        {
            // The product part is 17 characters and includes the separator that sits inside it,
            // for example "0000-000000000003". It must be compared with invalidProductTypeId in
            // that form.
            return typeId.Substring(19, 17);
        }

        /// <summary>
        /// The MAL plugin object's user type ID.
        /// </summary>
        public string UserTypeId
        {
            get
            {
                // An invalid stored ID yields invalidUserTypeId instead of a substring, so this
                // getter does not throw on malformed IDs, unlike ClassTypeId.
                if (!PluginHelper.IsValidTypeId(TypeId, typeof(PluginClassType)))
                {
                    return invalidUserTypeId;
                }

                return ExtractUserTypeId(TypeId);
            }

            set
            {
                string oldValue = TypeId;
                string newValue = ExtractManufacturerTypeId(TypeId)
                    + typeIdSeparator
                    + ExtractClassTypeId(TypeId)
                    + typeIdSeparator
                    + value
                    + typeIdSeparator
                    + ExtractProductTypeId(TypeId);

                // As with ClassTypeId, an invalid result is dropped without notice and no change
                // event is raised.
                if (PluginHelper.IsValidTypeId(newValue, typeof(PluginClassType)))
                {
                    TypeId = newValue;
                    TypeIdChanged(oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Called when TypeId changer. The old/new type IDs are given as parameters.
        /// </summary>
        protected virtual void TypeIdChanged(string oldTypeId, string newTypeId)
        {
        }

        /// <summary>
        /// Called when TypeName changer. The old/new type names are given as parameters.
        /// </summary>
        protected virtual void TypeNameChanged(string oldTypeName, string newTypeName)
        {
        }

        #endregion

        #region NodeErrors

        /// <summary>
        /// The plugin node's errors.
        /// </summary>
        public List<PluginValidationError> ValidationErrorList
        {
            get
            {
                return validationErrorList;
            }
        }

        /// <summary>
        /// Adds a new error to the list of validation errors and returns it.
        /// </summary>
        public PluginValidationError AddValidationError(PluginValidationErrorType initType, string initParameter)
        {
            PluginValidationError errorInfo = new PluginValidationError(initType, this, initParameter);
            validationErrorList.Add(errorInfo);
            return errorInfo;
        }

        /// <summary>
        /// Clear the internal error list.
        /// </summary>
        public void ClearErrorList()
        {
            validationErrorList.Clear();
        }

        /// <summary>
        /// The plugin node's internal validator errors.
        /// </summary>
        private List<PluginValidationError> validationErrorList = new List<PluginValidationError>();

        #endregion

        #region Validation

        /// <summary>
        /// Validates this node.
        /// </summary>
        public override bool Validate()
        {
            bool returnValue = true;
            // Clearing first means the list only ever reflects the latest validation run.
            validationErrorList.Clear();

            if (!PluginHelper.IsValidTypeId(TypeId, typeof(PluginClassType)))
            {
                AddValidationError(PluginValidationErrorType.TYPE_ID_INVALID, String.Empty);
                returnValue = false;
            }

            // The type name must be usable as a file name. An empty name or any invalid file-name
            // character adds TYPE_NAME_INVALID, and both checks are reported independently.
            if (TypeName == string.Empty ||
                    TypeName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
            {
                AddValidationError(PluginValidationErrorType.TYPE_NAME_INVALID, String.Empty);
                returnValue = false;
            }

            return returnValue;
        }

        #endregion
    }
}
