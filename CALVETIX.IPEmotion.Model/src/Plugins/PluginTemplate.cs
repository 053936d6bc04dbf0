/*
 * Holds one plugin template: an object whose captions, flags and symbol are kept as named values,
 * whose child lists hold properties, parameters, functions, commands, template children and UI tab
 * links, and whose TypeId encodes a class type. The expected call order is Init with the owning
 * description first. Init parses the class type and initializes the children and tab links.
 * BuildRuntimeData then fills the lookup maps from the template's own lists, its base-template
 * chain and the class list, and the Find methods read those maps. Add and Remove methods edit the
 * stored lists, Validate reports structural errors, and Save, LoadSettings and SaveSettings move
 * data to and from XML files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using CALVETIX.IPEmotion.Model.Plugins.Interfaces;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    // ReSharper disable once ClassCanBeSealed.Global
    public class PluginTemplate : PluginObjectWithType
    {
        /// <summary>
        /// Source of ConfigurationAssembly and ConfigurationNamespace, which BuildRuntimeData
        /// reads. Init assigns the description only while this is still null, so a value set
        /// beforehand is kept.
        /// </summary>
        public IPluginAssemblyOwner AssemblyOwner { get; set; }
        /// <summary>
        /// Version number passed to every XmlModelReader and XmlModelWriter created here, whether
        /// for the settings file, the script file or the template file.
        /// </summary>
        public const int ModelVersion = 1;

        /// <summary>
        /// Keys of the named values this template stores. Each property below reads one of them
        /// with GetValue and a default and writes it with ChangeValue, and AddBaseTemplateData
        /// copies several of them down from base templates.
        /// </summary>
        public const string PARAMETER_SYMBOL = "symbol";
        public const string PARAMETER_CAPTION = "caption";
        public const string PARAMETER_CREATION_CAPTION = "creationCaption";
        public const string PARAMETER_COMPONENT_CAPTION = "componentCaption";
        public const string PARAMETER_CREATION_NAME = "creationName";
        public const string PARAMETER_DESCRIPTION = "description";
        public const string PARAMETER_CONFIGURATION_CLASS = "configurationClass";
        public const string PARAMETER_BASE_TEMPLATE_TYPE_ID = "baseTemplateTypeId";
        public const string PARAMETER_ABSTRACT_CLASS = "abstractClass";
        public const string PARAMETER_BASE_CLASS = "baseClass";
        public const string PARAMETER_VISIBLE = "visible";
        public const string PARAMETER_INTERNAL = "internal";
        public const string PARAMETER_VIRTUAL = "virtual";
        public const string PARAMETER_CHANGEABLE = "changeable";
        public const string PARAMETER_CHANGE_VALIDATION = "changeValidation";
        public const string PARAMETER_PASTE_NOTIFICATION = "pasteNotification";
        public const string PARAMETER_SELECTED_NOTIFICATION = "selectedNotification";
        public const string PARAMETER_CHANNEL_NAMES_UNIQUE = "channelNamesUnique";
        public const string PARAMETER_OPTIONS = "options";
        public const string PARAMETER_TYPE_RECOGNITION = "typeRecognition";
        public const string PARAMETER_DEFAULT_PRIORITY = "defaultPriority";
        public const string PARAMETER_INFO_LEVEL = "infoLevel";
        public const string PARAMETER_REF_TYPE_NAME = "refTypeName";
        public const string PARAMETER_SOURCE_TYPE = "sourceType";

        /// <summary>
        /// Bound reported by MaxSubSystemCount and MaxChannelCount when no child list exists. It
        /// equals the largest ushort value, and MaxSubSystemCount also caps larger stored values to
        /// it.
        /// </summary>
        public const int maxSubSystemCountMax = 65535;
        
        //
        //--- old than version two
        //
        public const string PARAMETER_ACQUISITION_CLASS = "acquisitionClass";

        /// <summary>
        /// Extension used by LoadSettings and SaveSettings after TypeName. Derived templates can
        /// override it. By default it returns the same text as ClassTemplateFileExtension.
        /// </summary>
        protected virtual string SettingsFileExtension()
        {
            return ".IMS";
        }

        /// <summary>
        /// Extension that Save appends to TypeName when it builds the template file name.
        /// </summary>
        protected virtual string ClassTemplateFileExtension()
        {
            return ".IMS";
        }

        /// <summary>
        /// Extension of the script file that ScriptFunctionList looks up through
        /// MalDescription.FindFile.
        /// </summary>
        protected virtual string ScriptXXXFileExtension()
        {
            return ".ISD";
        }

        /// <summary>
        /// Owning description, set by Init. It supplies TemplateList for base-template lookups, the
        /// factory for XML reading, UiList for tab links and MalDefinition for symbol sizing.
        /// </summary>
        PluginDescription malDescription;
        /// <summary>
        /// Runtime lookup maps. BuildRuntimeData creates all of them anew; they are null before it
        /// runs and stay null for abstract templates. memberMap merges properties, parameters and
        /// functions into one name space.
        /// </summary>
        Dictionary<string, PluginMember> memberMap;
        Dictionary<string, PluginProperty> propertyMap;
        Dictionary<string, PluginParameter> parameterMap;
        Dictionary<string, PluginFunction> functionMap;
        Dictionary<string, PluginCommand> commandMap;
        /// <summary>
        /// Maps each template child's TypeId to its template. BuildRuntimeData fills it, and
        /// AddBaseTemplateData extends it with inherited children.
        /// </summary>
        Dictionary<string, PluginTemplate> templateChildMap;
        /// <summary>
        /// Flat list of template children taken from GetCompleteTemplateChildList. Init and
        /// SetDefaultServiceTemplateChild refill it, Validate fills it when it is still null, and
        /// AddNewTemplateChild and AddBaseTemplateData append to it.
        /// </summary>
        List<PluginTemplateChild> templateChildList;
        /// <summary>
        /// Maps UI tab link TypeIds to their links, built in BuildRuntimeData. Inherited links are
        /// also appended to this template's own UiLinkList.
        /// </summary>
        Dictionary<string, PluginUiTabLink> uiLinkMap;
        Assembly configurationAssembly;
        /// <summary>
        /// Per-template settings that carry the priority. LoadSettings replaces this instance and
        /// SaveSettings writes it out.
        /// </summary>
        private PluginTemplateSettings settings = new PluginTemplateSettings();
        /// <summary>
        /// Both fields are parsed from TypeId by InitClassTypes: classType holds the full 16-bit
        /// value and baseClassType only its low byte.
        /// </summary>
        PluginClassType classType;
        PluginClassType baseClassType;
        /// <summary>
        /// Namespace-qualified configuration class name. BuildRuntimeData sets it only when both
        /// the owner namespace and ConfigurationClass are non-empty; otherwise it keeps its
        /// previous value.
        /// </summary>
        private string configurationClass = string.Empty;
        /// <summary>
        /// First suitable child found by SetDefaultServiceTemplateChild, or a value taken over from
        /// a base template in AddBaseTemplateData.
        /// </summary>
        PluginTemplateChild defaultServiceTemplateChild;
        /// <summary>
        /// Backing store of SymbolIndex, -1 until it is set.
        /// </summary>
        private int symbolIndex = -1;
        /// <summary>
        /// Backing store of AcquisitionBaseClass. It is held in a field, not as a named value.
        /// </summary>
        private string aquisitionBaseClass = string.Empty;
        //
        //
        //
        public bool IsConfiguration()
        {
            // Compares the string ExtractBaseClassTypeId derives from TypeId with the string
            // GetBaseClassTypeIdString yields for MalConfiguration. The other TypeId-based Is
            // checks follow this pattern and read TypeId directly rather than the fields set by
            // InitClassTypes.
            return ExtractBaseClassTypeId(TypeId) ==
                   GetBaseClassTypeIdString(PluginClassType.MalConfiguration);
        }

        public bool IsSystem()
        {
            return ExtractBaseClassTypeId(TypeId) ==
                   GetBaseClassTypeIdString(PluginClassType.MalSystem);
        }

        public bool IsDevice()
        {
            return ExtractBaseClassTypeId(TypeId) ==
                   GetBaseClassTypeIdString(PluginClassType.MalDevice);
        }

        public bool IsConnector()
        {
            return ExtractBaseClassTypeId(TypeId) ==
                   GetBaseClassTypeIdString(PluginClassType.MalConnector);
        }

        public bool IsModule()
        {
            return ExtractBaseClassTypeId(TypeId) ==
                   GetBaseClassTypeIdString(PluginClassType.MalModule);
        }

        public bool IsPacket()
        {
            return ExtractBaseClassTypeId(TypeId) ==
                   GetBaseClassTypeIdString(PluginClassType.MalPacket);
        }

        public bool IsChannel()
        {
            // Unlike the TypeId-based checks, this reads the parsed baseClassType. It is true for
            // any class type whose low byte equals MalPacket or MalSignal, and it depends on
            // InitClassTypes having run.
            return ((baseClassType == PluginClassType.MalPacket) ||
                    (baseClassType == PluginClassType.MalSignal));
        }

        public bool IsChannelLinkContainer()
        {
            return ExtractBaseClassTypeId(TypeId) ==
                   GetBaseClassTypeIdString(PluginClassType.MalChannelLinkContainer);
        }

        public bool IsChannelLink()
        {
            return ExtractBaseClassTypeId(TypeId) ==
                   GetBaseClassTypeIdString(PluginClassType.MalChannelLink);
        }

        public bool IsEcuConfiguration()
        {
            return ExtractBaseClassTypeId(TypeId) ==
                   GetBaseClassTypeIdString(PluginClassType.MalEcuConfiguration);
        }

        public bool IsService()
        {
            // Also uses the parsed baseClassType, so derived class types whose low byte equals
            // MalService count as services too. Before Init it compares the field's default value.
            return baseClassType == PluginClassType.MalService;
        }

        /// <summary>
        /// An explicitly stored changeable value wins regardless of canDelete. Otherwise deletion
        /// must be allowed and the base class must be system or device. Example: with no changeable
        /// value and canDelete true, a device template gives true; with canDelete false it gives
        /// false.
        /// </summary>
        public bool IsSuitableForChangeComponent(bool canDelete)
        {
            if (HasValue(PARAMETER_CHANGEABLE))
                return (bool) GetValue(PARAMETER_CHANGEABLE);

            if (!canDelete)
                return false;

            string baseClassTypeId = ExtractBaseClassTypeId(TypeId);
            return baseClassTypeId == GetBaseClassTypeIdString(PluginClassType.MalSystem) ||
                   baseClassTypeId == GetBaseClassTypeIdString(PluginClassType.MalDevice);
        }

        /// <summary>
        /// Returns false for every listed class type and true for all others. The match is on the
        /// exact ClassType, so a type is excluded only when it is listed itself. This list equals
        /// the one in IsOwnSymbolSuggested, except that it also holds MalPacket, MalSignal,
        /// MalProtocol and MalMessage and lacks the four MalDiagnostic types.
        /// </summary>
        public virtual bool CanClassTypeHavePriority()
        {
            switch (ClassType)
            {
                case PluginClassType.MalDaqList:
                case PluginClassType.MalOdt:
                case PluginClassType.MalOdtEntry:
                case PluginClassType.MalPacket:
                case PluginClassType.MalSignal:

                case PluginClassType.MalChannelLink:
                case PluginClassType.MalEcuConfiguration:
                case PluginClassType.MalEcu:
                case PluginClassType.MalProtocol:
                case PluginClassType.MalMessageListCanDb:
                case PluginClassType.MalMessage:

                case PluginClassType.MalProjectSettings:
                case PluginClassType.MalProjectParameter:
                case PluginClassType.MalCalibrationCcp:
                case PluginClassType.MalTransmissionClassGmLan:

                case PluginClassType.MalSignalCanDb:
                case PluginClassType.MalProtocolFreerunning:
                case PluginClassType.MalMessageCanDb:
                case PluginClassType.MalCalibrationXcp:

                case PluginClassType.MalSignalKwpOnCan:
                case PluginClassType.MalProtocolKwpOnCan:
                case PluginClassType.MalFrameFlexRay:

                case PluginClassType.MalDaqListCcp:
                case PluginClassType.MalSignalCcp:
                case PluginClassType.MalProtocolCcp:
                case PluginClassType.MalMessageJ1939:

                case PluginClassType.MalDaqListXcp:
                case PluginClassType.MalSignalXcp:
                case PluginClassType.MalProtocolLin:
                case PluginClassType.MalSignalUds:
                case PluginClassType.MalProtocolXcp:

                case PluginClassType.MalSignalFlexRay:
                case PluginClassType.MalProtocolUds:
                case PluginClassType.MalSignalJ1939:
                case PluginClassType.MalProtocolFlexRay:
                case PluginClassType.MalSignalGmLan:
                case PluginClassType.MalProtocolJ1939:
                case PluginClassType.MalProtocolGmLan:
                case PluginClassType.MalMessageCanDbMasked:
                case PluginClassType.MalMessageJ1939Diagnostic:
                case PluginClassType.MalDaqListXcpCan:
                case PluginClassType.MalSignalXcpFx:
                case PluginClassType.MalProtocolXcpCan:
                case PluginClassType.MalSignalJ1939DiagnosticStatus:
                case PluginClassType.MalDaqListXcpPredefined:
                case PluginClassType.MalProtocolXcpUdp:
                case PluginClassType.MalSignalJ1939DiagnosticFmi:
                case PluginClassType.MalProtocolXcpFlexRay:
                case PluginClassType.MalSignalJ1939DiagnosticOc:
                case PluginClassType.MalProtocolXcpTcp:
                case PluginClassType.MalProtocolXcpTcpFx:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Uses the same exact-type switch as CanClassTypeHavePriority. Validate uses a true result
        /// to require a non-blank CreationCaption on non-abstract templates.
        /// </summary>
        public virtual bool IsOwnSymbolSuggested()
        {
            switch (ClassType)
            {
                case PluginClassType.MalDaqList:
                case PluginClassType.MalOdt:
                case PluginClassType.MalOdtEntry:
                case PluginClassType.MalChannelLink:

                case PluginClassType.MalEcuConfiguration:
                case PluginClassType.MalEcu:
                case PluginClassType.MalMessageListCanDb:
                case PluginClassType.MalDiagnosticUnit:
                case PluginClassType.MalDiagnosticJobSequence:
                case PluginClassType.MalDiagnosticJob:
                case PluginClassType.MalDiagnosticJobParameter:

                case PluginClassType.MalProjectSettings:
                case PluginClassType.MalProjectParameter:
                case PluginClassType.MalCalibrationCcp:
                case PluginClassType.MalTransmissionClassGmLan:

                case PluginClassType.MalSignalCanDb:
                case PluginClassType.MalProtocolFreerunning:
                case PluginClassType.MalMessageCanDb:
                case PluginClassType.MalCalibrationXcp:

                case PluginClassType.MalSignalKwpOnCan:
                case PluginClassType.MalProtocolKwpOnCan:
                case PluginClassType.MalFrameFlexRay:

                case PluginClassType.MalDaqListCcp:
                case PluginClassType.MalSignalCcp:
                case PluginClassType.MalProtocolCcp:
                case PluginClassType.MalMessageJ1939:

                case PluginClassType.MalDaqListXcp:
                case PluginClassType.MalSignalXcp:
                case PluginClassType.MalProtocolLin:
                case PluginClassType.MalSignalUds:
                case PluginClassType.MalProtocolXcp:

                case PluginClassType.MalSignalFlexRay:
                case PluginClassType.MalProtocolUds:
                case PluginClassType.MalSignalJ1939:
                case PluginClassType.MalProtocolFlexRay:
                case PluginClassType.MalSignalGmLan:
                case PluginClassType.MalProtocolJ1939:
                case PluginClassType.MalProtocolGmLan:
                case PluginClassType.MalMessageCanDbMasked:
                case PluginClassType.MalMessageJ1939Diagnostic:
                case PluginClassType.MalDaqListXcpCan:
                case PluginClassType.MalSignalXcpFx:
                case PluginClassType.MalProtocolXcpCan:
                case PluginClassType.MalSignalJ1939DiagnosticStatus:
                case PluginClassType.MalDaqListXcpPredefined:
                case PluginClassType.MalProtocolXcpUdp:
                case PluginClassType.MalSignalJ1939DiagnosticFmi:
                case PluginClassType.MalProtocolXcpFlexRay:
                case PluginClassType.MalSignalJ1939DiagnosticOc:
                case PluginClassType.MalProtocolXcpTcp:
                case PluginClassType.MalProtocolXcpTcpFx:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Both values come from InitClassTypes and stay at their field defaults until Init runs.
        /// </summary>
        public PluginClassType ClassType => classType;

        public PluginClassType BaseClassType => baseClassType;

        /// <summary>
        /// Parses the class-type part of TypeId as hexadecimal. Example: a part of "1A05" gives
        /// iClassType 0x1A05, so classType is 0x1A05 and baseClassType is 0x05. A part that is not
        /// valid hex sets both fields to Invalid.
        /// </summary>
        void InitClassTypes()
        {
            int iClassType;

            bool ok = int.TryParse(ExtractClassTypeId(TypeId), NumberStyles.AllowHexSpecifier, null,
                                   out iClassType);
            if (!ok)
            {
                classType = PluginClassType.Invalid;
                baseClassType = PluginClassType.Invalid;
                return;
            }

            // The ushort cast keeps only the low 16 bits, so a parsed 0x12345 becomes 0x2345.
            classType = (PluginClassType) (ushort) iClassType;
            // Masking with 0x00ff keeps only the low byte. IsChannel and IsService compare against
            // this value.
            baseClassType = (PluginClassType) (ushort) (iClassType & 0x00ff);
        }

        //
        // standard parameters
        //
        /// <summary>
        /// malDescription
        /// </summary>
        public PluginDescription MalDescription => malDescription;
        /// <summary>
        /// symbol
        /// </summary>
        public Byte[] Symbol
        {
            // Returns null when no symbol is stored. The setter stores the given array under the
            // symbol key.
            get => (Byte[]) GetValue(PARAMETER_SYMBOL, null);
            set => ChangeValue(PARAMETER_SYMBOL, value);
        }

        /// <summary>
        /// Base64 text form of Symbol, empty when no symbol is stored.
        /// </summary>
        public string SymbolString
        {
            get
            {
                if (Symbol == null)
                    return string.Empty;
                return Convert.ToBase64String(Symbol);
            }
            // Decodes base64 text. Malformed text throws FormatException and null throws
            // ArgumentNullException before anything is stored.
            set => Symbol = Convert.FromBase64String(value);
        }

        /// <summary>
        /// Square of 16 pixels made by PluginHelper.GetStretchedGlyph from the stored bytes.
        /// </summary>
        public Bitmap SmallSymbol => PluginHelper.GetStretchedGlyph(Symbol, 16);

        public Bitmap LargeSymbol
        {
            get
            {
                // Descriptions with MalDefinition below 14 get the symbol stretched to 32 pixels;
                // the others get GetGlyph applied to the bytes. Both branches dereference
                // malDescription, so Init must have run.
                if (malDescription.MalDefinition < 14)
                    return PluginHelper.GetStretchedGlyph(Symbol, 32);

                return GetGlyph(Symbol);
            }
        }

        public Bitmap OptimalSymbol
        {
            get
            {
                // Uses GetGlyph output for MalDefinition 14 and above, otherwise the 16-pixel
                // SmallSymbol. Like LargeSymbol, it needs malDescription.
                return malDescription.MalDefinition >= 14
                    ? GetGlyph(Symbol)
                    : SmallSymbol;
            }
        }

        // Create bitmap for overlay on original size of picture
        public Bitmap GetStretchedDefaultGlyph(int size)
        {
            // Scales the image from GetDefaultGlyph into a new bitmap of size by size pixels. The
            // caller receives a new Bitmap on each call.
            Bitmap result = new Bitmap((Image) GetDefaultGlyph(), new Size(size,
                                                                           size));
            return result;
        }

        protected override Bitmap GetDefaultGlyph()
        {
            // This class supplies no default glyph of its own.
            return null;
        }

        /// <summary>
        /// caption
        /// </summary>
        public string Caption
        {
            // Empty when no caption is stored. AddBaseTemplateData fills a missing caption from
            // the base-template chain.
            get => (string) GetValue(PARAMETER_CAPTION, string.Empty);
            set => ChangeValue(PARAMETER_CAPTION, value);
        }
        /// <summary>
        /// creationCaption
        /// </summary>
        public string CreationCaption
        {
            get => (string) GetValue(PARAMETER_CREATION_CAPTION, string.Empty);
            set => ChangeValue(PARAMETER_CREATION_CAPTION, value);
        }
        /// <summary>
        /// componentCaption
        /// </summary>
        public string ComponentCaption
        {
            // Falls back to CreationCaption, which is passed as the default to GetValue, when no
            // component caption is stored.
            get => (string) GetValue(PARAMETER_COMPONENT_CAPTION, CreationCaption);
            set => ChangeValue(PARAMETER_COMPONENT_CAPTION, value);
        }
        /// <summary>
        /// creationName
        /// </summary>
        public string CreationName
        {
            // Falls back to CreationCaption in the same way, so changing CreationCaption also
            // changes the name of templates that lack their own creationName.
            get => (string) GetValue(PARAMETER_CREATION_NAME, CreationCaption);
            set => ChangeValue(PARAMETER_CREATION_NAME, value);
        }
        /// <summary>
        /// description
        /// </summary>
        public string Description
        {
            get => (string) GetValue(PARAMETER_DESCRIPTION, string.Empty);
            set => ChangeValue(PARAMETER_DESCRIPTION, value);
        }
        /// <summary>
        /// configurationClass
        /// </summary>
        public string ConfigurationClass
        {
            get => (string) GetValue(PARAMETER_CONFIGURATION_CLASS, string.Empty);
            set
            {
                // Blank or whitespace input removes the stored value, so the getter then returns
                // the empty default rather than the whitespace.
                if (string.IsNullOrWhiteSpace(value))
                    RemoveValue(PARAMETER_CONFIGURATION_CLASS);
                else
                    ChangeValue(PARAMETER_CONFIGURATION_CLASS, value);
            }
        }
        /// <summary>
        /// baseTemplateTypeId
        /// </summary>
        public string BaseTemplateTypeId
        {
            // Empty means no base template. BuildRuntimeData, BaseTemplate and Validate follow
            // this id along the inheritance chain.
            get => (string) GetValue(PARAMETER_BASE_TEMPLATE_TYPE_ID, string.Empty);
            set => ChangeValue(PARAMETER_BASE_TEMPLATE_TYPE_ID, value);
        }
        /// <summary>
        /// abstratClass
        /// </summary>
        public bool AbstractClass
        {
            // Abstract templates are skipped by BuildRuntimeData and rejected by
            // IsPossibleTemplateChild, and Validate reports them when they are used as a child.
            get => (bool) GetValue(PARAMETER_ABSTRACT_CLASS, false);
            set => ChangeValue(PARAMETER_ABSTRACT_CLASS, value);
        }
        /// <summary>
        /// baseClass
        /// </summary>
        public bool BaseClass
        {
            get => (bool) GetValue(PARAMETER_BASE_CLASS, false);
            set => ChangeValue(PARAMETER_BASE_CLASS, value);
        }
        /// <summary>
        /// visible
        /// </summary>
        public bool Visible
        {
            // Defaults to true when nothing is stored.
            get => (bool) GetValue(PARAMETER_VISIBLE, true);
            set
            {
                // Setting false is always allowed. Setting true throws
                // ParameterValueInvalidException while Virtual is true, which keeps a virtual
                // template hidden.
                if (!value || !Virtual)
                    ChangeValue(PARAMETER_VISIBLE, value);
                else
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
            }
        }
        /// <summary>
        /// internal
        /// </summary>
        public bool Internal
        {
            get => (bool) GetValue(PARAMETER_INTERNAL, false);
            set => ChangeValue(PARAMETER_INTERNAL, value);
        }
        /// <summary>
        /// virtual
        /// </summary>
        public bool Virtual
        {
            get => (bool) GetValue(PARAMETER_VIRTUAL, false);
            set
            {
                // Turning Virtual on also stores Visible as false. Turning it off leaves Visible
                // as it was, so the template stays hidden until Visible is set again.
                ChangeValue(PARAMETER_VIRTUAL, value);
                if (value)
                    ChangeValue(PARAMETER_VISIBLE, false);
            }
        }
        
        public string PasteNotification
        {
            get => (string) GetValue(PARAMETER_PASTE_NOTIFICATION, string.Empty);
            set => ChangeValue(PARAMETER_PASTE_NOTIFICATION, value);
        }
        public string SelectedNotification
        {
            get => (string) GetValue(PARAMETER_SELECTED_NOTIFICATION, string.Empty);
            set => ChangeValue(PARAMETER_SELECTED_NOTIFICATION, value);
        }

        public bool ChannelNamesUnique
        {
            get => (bool) GetValue(PARAMETER_CHANNEL_NAMES_UNIQUE, false);
            set => ChangeValue(PARAMETER_CHANNEL_NAMES_UNIQUE, value);
        }

        public TemplateOptions Options
        {
            // Defaults to TemplateOptions.None; the cast requires the stored value to be a
            // TemplateOptions.
            get => (TemplateOptions) GetValue(PARAMETER_OPTIONS, TemplateOptions.None);
            set => ChangeValue(PARAMETER_OPTIONS, value);
        }

        /// <summary>
        /// True only when a typeRecognition value is stored and it is null or empty. This lets
        /// callers tell an explicitly cleared value from a missing one, which TypeRecognition
        /// treats the same.
        /// </summary>
        public bool HasEmptyTypeRecognition()
        {
            return HasValue(PARAMETER_TYPE_RECOGNITION) &&
                   string.IsNullOrEmpty((string) GetValue(PARAMETER_TYPE_RECOGNITION));
        }

        public string TypeRecognition
        {
            get
            {
                // Falls back to TypeName both when no value is stored and when the stored value is
                // empty.
                if (!HasValue(PARAMETER_TYPE_RECOGNITION))
                    return TypeName;
                var value = (string) GetValue(PARAMETER_TYPE_RECOGNITION);
                if (string.IsNullOrEmpty(value))
                    return TypeName;
                return value;
            }
            set => ChangeValue(PARAMETER_TYPE_RECOGNITION, value);
        }
        //
        // special ParamList
        //
        public PluginPropertyList PropertyList
        {
            get
            {
                // Scans ChildList on every call and returns the first PluginPropertyList, or null
                // when there is none. The other list accessors below work the same way for their
                // own list types, so each use inside a loop rescans the children.
                foreach (ParamObject param in ChildList)
                {
                    if (param is PluginPropertyList)
                        return (param as PluginPropertyList);
                }
                return null;
            }
        }

        public PluginParameterList ParameterList
        {
            get
            {
                foreach (ParamObject param in ChildList)
                {
                    if (param is PluginParameterList)
                        return (param as PluginParameterList);
                }
                return null;
            }
        }

        public PluginFunctionList FunctionList
        {
            get
            {
                foreach (ParamObject param in ChildList)
                {
                    if (param is PluginFunctionList)
                        return (param as PluginFunctionList);
                }
                return null;
            }
        }

        public PluginCommandList CommandList
        {
            get
            {
                foreach (ParamObject param in ChildList)
                {
                    if (param is PluginCommandList)
                        return (param as PluginCommandList);
                }
                return null;
            }
        }

        /// <summary>
        /// The stored list of children and groups. TemplateChildList holds its flattened children
        /// once Init or another refill has run.
        /// </summary>
        public PluginTemplateChildList TemplateChildAndGroupList
        {
            get
            {
                foreach (ParamObject param in ChildList)
                {
                    if (param is PluginTemplateChildList)
                        return (param as PluginTemplateChildList);
                }
                return null;
            }
        }

        public PluginUiTabLinkList UiLinkList
        {
            get
            {
                foreach (ParamObject param in ChildList)
                {
                    if (param is PluginUiTabLinkList)
                        return (param as PluginUiTabLinkList);
                }
                return null;
            }
        }
        //
        // standard collections
        //
        public Dictionary<string, PluginProperty> PropertyMap => propertyMap;

        /// <summary>
        /// These return the maps built by BuildRuntimeData as they are. Callers get null before the
        /// build and on abstract templates, and they share the same dictionary instances.
        /// </summary>
        public Dictionary<string, PluginParameter> ParameterMap => parameterMap;

        public Dictionary<string, PluginFunction> FunctionMap => functionMap;

        public Dictionary<string, PluginCommand> CommandMap => commandMap;

        public List<PluginTemplateChild> TemplateChildList => templateChildList;
        
        //
        // special standard member access
        //
        [Obsolete]
        public int MinSubSystemCount
        {
            get
            {
                // Reports 0 when there is no child list. The setter below creates the list on
                // demand.
                if (TemplateChildAndGroupList == null)
                    return 0;

                return TemplateChildAndGroupList.MinChildNodeCount;
            }
            set
            {
                if (TemplateChildAndGroupList == null)
                {
                    // The list is created through ChildList.Add and then found again by the
                    // scanning accessor. If it still cannot be found, the value is dropped
                    // silently.
                    ChildList.Add(new PluginTemplateChildList());
                    if (TemplateChildAndGroupList == null)
                        return;
                }

                TemplateChildAndGroupList.MinChildNodeCount = value;
            }
        }
        [Obsolete]
        public int MaxSubSystemCount
        {
            get
            {
                if (TemplateChildAndGroupList == null)
                    return maxSubSystemCountMax;

                // Values above 65535 are reported as 65535. Example: a stored 100000 reads as
                // 65535, while the setter stores any value unchanged.
                if (TemplateChildAndGroupList.MaxChildNodeCount > maxSubSystemCountMax)
                    return maxSubSystemCountMax;
                return TemplateChildAndGroupList.MaxChildNodeCount;
            }
            set
            {
                if (TemplateChildAndGroupList == null)
                {
                    ChildList.Add(new PluginTemplateChildList());
                    if (TemplateChildAndGroupList == null)
                        return;
                }

                TemplateChildAndGroupList.MaxChildNodeCount = value;
            }
        }
        [Obsolete]
        public int MaxChannelCount
        {
            get
            {
                if (TemplateChildAndGroupList == null)
                    return maxSubSystemCountMax;

                // Unlike MaxSubSystemCount, the stored channel count is returned without capping.
                return TemplateChildAndGroupList.MaxChannelCount;
            }
            set
            {
                if (TemplateChildAndGroupList == null)
                {
                    ChildList.Add(new PluginTemplateChildList());
                    if (TemplateChildAndGroupList == null)
                        return;
                }

                TemplateChildAndGroupList.MaxChannelCount = value;
            }
        }
        [Obsolete]
        public string ChangeValidation
        {
            get => (string) GetValue(PARAMETER_CHANGE_VALIDATION, string.Empty);
            set => ChangeValue(PARAMETER_CHANGE_VALIDATION, value);
        }
        [Obsolete]
        public string ChangeComponentNotification
        {
            get
            {
                // Empty when there is no child list; otherwise the value comes from the child
                // list.
                if (TemplateChildAndGroupList == null)
                    return string.Empty;

                return TemplateChildAndGroupList.ChangeComponentNotification;
            }
            set
            {
                if (TemplateChildAndGroupList == null)
                {
                    ChildList.Add(new PluginTemplateChildList());
                    if (TemplateChildAndGroupList == null)
                        return;
                }

                TemplateChildAndGroupList.ChangeComponentNotification = value;
            }
        }
        [Obsolete]
        public int SymbolIndex
        {
            get => symbolIndex;
            set => symbolIndex = value;
        }
        //
        // runtime method
        //
        public PluginTemplateChild DefaultServiceTemplateChild => defaultServiceTemplateChild;

        /// <summary>
        /// Walks the flattened children in order and picks the first whose template is a service. A
        /// child that is not a service but has MinCount of at least 1 is picked when a recursive
        /// search of its own template finds a service child. In that case the stored value is the
        /// direct child that leads to the service, not the nested one. Returns false and keeps the
        /// previous value when nothing matches.
        /// </summary>
        public bool SetDefaultServiceTemplateChild()
        {
            if (TemplateChildAndGroupList == null)
                return false;

            // Refreshes templateChildList as a side effect, which replaces entries that
            // AddNewTemplateChild or AddBaseTemplateData appended.
            templateChildList = TemplateChildAndGroupList.GetCompleteTemplateChildList();
            foreach (PluginTemplateChild tChild in templateChildList)
            {
                // Children without a resolved template are skipped.
                if (tChild.Template == null) continue;
                if (tChild.Template.IsService())
                {
                    defaultServiceTemplateChild = tChild;
                    return true;
                }

                // Only children with MinCount of at least 1 are searched deeper.
                if (tChild.MinCount < 1) continue;
                if (!tChild.Template.SetDefaultServiceTemplateChild()) continue;
                defaultServiceTemplateChild = tChild;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Binds the template to a description. It stores the description, defaults AssemblyOwner,
        /// parses the class type, flattens and initializes the template children, and then
        /// initializes each UI tab link against description.UiList. A second call with the same
        /// description returns true at once and does nothing.
        /// </summary>
        public bool Init(PluginDescription description)
        {
            if (malDescription == description)
                return true;

            malDescription = description;
            if (AssemblyOwner == null)
                AssemblyOwner = description;
            InitClassTypes();
            if (TemplateChildAndGroupList != null)
            {
                templateChildList = TemplateChildAndGroupList.GetCompleteTemplateChildList();

                foreach (PluginTemplateChild tChild in templateChildList)
                {
                    // Stops at the first child whose Init fails and returns false. The remaining
                    // children and all tab links are then left uninitialized.
                    if (!tChild.Init(description))
                        return false;
                }
            }

            if (UiLinkList != null)
            {
                foreach (PluginUiTabLink tabLink in UiLinkList)
                {
                    if (tabLink.Init(description.UiList) == false)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds all lookup maps in a fixed order: own properties, parameters, functions,
        /// commands, template children and tab links, then the base-template chain, then the
        /// properties of the matching class in classList. Later steps add only names that are still
        /// missing, so own entries take precedence over inherited ones and inherited entries over
        /// class-level ones. Init must run first, because this method needs malDescription,
        /// templateChildList and AssemblyOwner.
        /// </summary>
        public bool BuildRuntimeData(PluginClassList classList)
        {
            // Abstract templates get no maps at all, so the Find methods and map properties must
            // not be used on them.
            if (AbstractClass)
                return true;

            memberMap = new Dictionary<string, PluginMember>();
            propertyMap = new Dictionary<string, PluginProperty>();
            parameterMap = new Dictionary<string, PluginParameter>();
            functionMap = new Dictionary<string, PluginFunction>();
            commandMap = new Dictionary<string, PluginCommand>();
            templateChildMap = new Dictionary<string, PluginTemplate>();
            uiLinkMap = new Dictionary<string, PluginUiTabLink>();

            if (PropertyList != null)
            {
                foreach (PluginProperty property in PropertyList)
                {
                    // Dictionary.Add throws ArgumentException on a duplicate key, and memberMap is
                    // shared. A property, parameter and function with the same name, or two
                    // entries with one name in a single list, therefore make this method throw.
                    propertyMap.Add(property.Name, property);
                    memberMap.Add(property.Name, property);
                }
            }

            if (ParameterList != null)
            {
                foreach (PluginParameter parameter in ParameterList)
                {
                    parameterMap.Add(parameter.Name, parameter);
                    memberMap.Add(parameter.Name, parameter);
                }
            }

            if (FunctionList != null)
            {
                foreach (PluginFunction function in FunctionList)
                {
                    functionMap.Add(function.Name, function);
                    memberMap.Add(function.Name, function);
                }
            }

            if (CommandList != null)
            {
                foreach (PluginCommand command in CommandList)
                {
                    // Commands go only into commandMap, so FindMember never returns a command.
                    commandMap.Add(command.Name, command);
                }
            }

            if (templateChildList != null)
            {
                foreach (PluginTemplateChild tChild in templateChildList)
                {
                    // Keyed by TypeId with the default case-sensitive comparer; two children with
                    // the same TypeId make Add throw.
                    templateChildMap.Add(tChild.TypeId, tChild.Template);
                }
            }

            if (UiLinkList != null)
            {
                foreach (PluginUiTabLink tabLink in UiLinkList)
                {
                     uiLinkMap.Add(tabLink.TypeId, tabLink);
                }
            }

            // A base template id that matches no template is only traced as an error, and the
            // build continues without inherited data. A failure further up the chain makes the
            // method return false.
            if (BaseTemplateTypeId != string.Empty)
            {
                PluginTemplate baseTemplate = FindBaseClass(BaseTemplateTypeId,
                                                            malDescription.TemplateList);
                if (baseTemplate != null)
                {
                    if (!AddBaseTemplateData(baseTemplate,
                                             malDescription.TemplateList))
                        return false;
                }
                else
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.MalContent,
                                   IpeTrace.Component.MAL,
                                   "{0}: BaseTemplate {1} wurde nicht gefunden",
                                   TypeName, BaseTemplateTypeId);
                }
            }

            // AssemblyOwner is dereferenced here without a check, so it must have been set by the
            // caller or by Init.
            configurationAssembly = AssemblyOwner.ConfigurationAssembly;
            // Example of qualification: namespace "Vendor.Config" and class "DeviceForm" give
            // "Vendor.Config.DeviceForm".
            if (AssemblyOwner.ConfigurationNamespace != string.Empty &&
                ConfigurationClass != string.Empty)
                configurationClass = AssemblyOwner.ConfigurationNamespace + "." +
                                     ConfigurationClass;

            // Class-level properties come last and are skipped when any member already uses the
            // name, including a parameter or function.
            PluginClass pClass = classList.FindClass(ClassType);
            if (pClass != null)
            {
                foreach (PluginProperty property in pClass.PropertyList)
                {
                    if (!memberMap.ContainsKey(property.Name))
                    {
                        memberMap.Add(property.Name, property);
                        propertyMap.Add(property.Name, property);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Merges one base template into this one and then recurses to that base's own base. Named
        /// values are copied only when this template has none, so the nearest template in the chain
        /// wins. Example: if this template and its base have no caption and the base's base has
        /// "Input", the first call copies nothing and the recursive call copies "Input".
        /// </summary>
        bool AddBaseTemplateData(PluginTemplate baseTemplate,
                                 List<PluginTemplate> templateList)
        {
            // AddValue writes into this template's own values, so HasValue reports them afterwards
            // and deeper merges in the chain leave them alone.
            if (!HasValue(PARAMETER_CAPTION) && baseTemplate.HasValue(PARAMETER_CAPTION))
                AddValue(PARAMETER_CAPTION, baseTemplate.GetValue(PARAMETER_CAPTION));

            if (!HasValue(PARAMETER_CREATION_CAPTION) &&
                baseTemplate.HasValue(PARAMETER_CREATION_CAPTION))
                AddValue(PARAMETER_CREATION_CAPTION,
                         baseTemplate.GetValue(PARAMETER_CREATION_CAPTION));

            if (!HasValue(PARAMETER_DESCRIPTION) && baseTemplate.HasValue(PARAMETER_DESCRIPTION))
                AddValue(PARAMETER_DESCRIPTION, baseTemplate.GetValue(PARAMETER_DESCRIPTION));

            if (!HasValue(PARAMETER_SYMBOL) && baseTemplate.HasValue(PARAMETER_SYMBOL))
                AddValue(PARAMETER_SYMBOL, baseTemplate.GetValue(PARAMETER_SYMBOL));

            if (!HasValue(PARAMETER_CONFIGURATION_CLASS) &&
                baseTemplate.HasValue(PARAMETER_CONFIGURATION_CLASS))
                AddValue(PARAMETER_CONFIGURATION_CLASS,
                         baseTemplate.GetValue(PARAMETER_CONFIGURATION_CLASS));

            if (!HasValue(PARAMETER_SELECTED_NOTIFICATION) &&
                baseTemplate.HasValue(PARAMETER_SELECTED_NOTIFICATION))
                AddValue(PARAMETER_SELECTED_NOTIFICATION,
                         baseTemplate.GetValue(PARAMETER_SELECTED_NOTIFICATION));

            //
            //--- old than version 2
            //
            if (!HasValue(PARAMETER_DEFAULT_PRIORITY) &&
                baseTemplate.HasValue(PARAMETER_DEFAULT_PRIORITY))
                AddValue(PARAMETER_DEFAULT_PRIORITY,
                         baseTemplate.GetValue(PARAMETER_DEFAULT_PRIORITY));

            if (!HasValue(PARAMETER_INFO_LEVEL) && baseTemplate.HasValue(PARAMETER_INFO_LEVEL))
                AddValue(PARAMETER_INFO_LEVEL, baseTemplate.GetValue(PARAMETER_INFO_LEVEL));

            if (!HasValue(PARAMETER_CHANNEL_NAMES_UNIQUE) &&
                baseTemplate.HasValue(PARAMETER_CHANNEL_NAMES_UNIQUE))
                AddValue(PARAMETER_CHANNEL_NAMES_UNIQUE,
                         baseTemplate.GetValue(PARAMETER_CHANNEL_NAMES_UNIQUE));


            // Properties and parameters are checked only against their own map before being added
            // to that map and to memberMap. A base property whose name is already a member of
            // another kind therefore reaches memberMap.Add, which throws.
            if (baseTemplate.PropertyList != null)
            {
                foreach (PluginProperty property in baseTemplate.PropertyList)
                {
                    if (!propertyMap.ContainsKey(property.Name))
                    {
                        propertyMap.Add(property.Name, property);
                        memberMap.Add(property.Name, property);
                    }
                }
            }

            if (baseTemplate.ParameterList != null)
            {
                foreach (PluginParameter parameter in baseTemplate.ParameterList)
                {
                    if (!parameterMap.ContainsKey(parameter.Name))
                    {
                        parameterMap.Add(parameter.Name, parameter);
                        memberMap.Add(parameter.Name, parameter);
                    }
                }
            }

            // Functions are merged in two passes. The first fills memberMap only when no member of
            // any kind has the name; the second fills functionMap when no function has it. A
            // function name already held in memberMap by a property can therefore still be found
            // by FindFunction.
            if (baseTemplate.FunctionList != null)
            {
                foreach (PluginFunction function in baseTemplate.FunctionList)
                {
                    if (!memberMap.ContainsKey(function.Name))
                    {
                        memberMap.Add(function.Name, function);
                    }
                }
            }

            if (baseTemplate.FunctionList != null)
            {
                foreach (PluginFunction function in baseTemplate.FunctionList)
                {
                    if (!functionMap.ContainsKey(function.Name))
                    {
                        functionMap.Add(function.Name, function);
                    }
                }
            }

            if (baseTemplate.CommandList != null)
            {
                foreach (PluginCommand command in baseTemplate.CommandList)
                {
                    if (!commandMap.ContainsKey(command.Name))
                    {
                        commandMap.Add(command.Name, command);
                    }
                }
            }

            if (baseTemplate.TemplateChildAndGroupList != null)
            {
                // Only direct PluginTemplateChild entries of the base list are inherited; other
                // objects in that list are skipped. Each new child is recorded in
                // templateChildMap, in templateChildList and in this template's own child list.
                foreach (PluginObject pObj in baseTemplate.TemplateChildAndGroupList)
                {
                    if (pObj is PluginTemplateChild)
                    {
                        PluginTemplateChild tChild = pObj as PluginTemplateChild;
                        if (!templateChildMap.ContainsKey(tChild.TypeId))
                        {
                            templateChildMap.Add(tChild.TypeId, tChild.Template);
                            if (templateChildList == null)
                                templateChildList = new List<PluginTemplateChild>();
                            templateChildList.Add(tChild);
                            if (TemplateChildAndGroupList == null)
                            {
                                // Creates the child list when this template had none and looks it
                                // up again, returning false if it still cannot be found.
                                ChildList.Add(new PluginTemplateChildList());
                                if (TemplateChildAndGroupList == null)
                                    return false;
                            }

                            TemplateChildAndGroupList.ChildList.Add(pObj);
                        }
                    }
                }
            }

            if (baseTemplate.UiLinkList != null)
            {
                foreach (PluginUiTabLink uiLink in baseTemplate.UiLinkList)
                {
                    if (!uiLinkMap.ContainsKey(uiLink.TypeId))
                    {
                        uiLinkMap.Add(uiLink.TypeId, uiLink);

                        // AddUiLink also appends the base link to this template's UiLinkList and
                        // marks the template modified.
                        AddUiLink(uiLink);
                    }
                }
            }

            // A non-null default service child of a base replaces this template's own. Deeper
            // bases are processed later and overwrite it again when they have one.
            if (baseTemplate.defaultServiceTemplateChild != null)
                defaultServiceTemplateChild = baseTemplate.defaultServiceTemplateChild;

            // The recursion ends at a template with no base id. An unresolved id further up traces
            // an error and returns false, unlike the first-level lookup in BuildRuntimeData, which
            // only traces it.
            if (baseTemplate.BaseTemplateTypeId == string.Empty)
                return true;

            baseTemplate = FindBaseClass(baseTemplate.BaseTemplateTypeId, templateList);
            if (baseTemplate == null)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.MalContent,
                               IpeTrace.Component.MAL, "{0}: Basisklasse nicht gefunden",
                               TypeName);
                return false;
            }

            return AddBaseTemplateData(baseTemplate, templateList);
        }

        public virtual void LoadSettings(String pathName)
        {
            // Concatenates pathName, TypeName and the extension with no separator inserted, so
            // pathName must end in one.
            string fileName = pathName + TypeName +
                              SettingsFileExtension();
            if (!File.Exists(fileName))
            {
                // When no file exists, fresh settings are used. In every path the settings'
                // default priority is taken from the template's defaultPriority value.
                settings = new PluginTemplateSettings();
                settings.DefaultPriority = DefaultPriority;
                return;
            }

            try
            {
                XmlModelReader reader = new XmlModelReader(fileName, ModelVersion);

                // Needs MalDescription for the factory, so Init has to run first. Read errors and
                // an object that is not PluginTemplateSettings are both caught below.
                settings = (PluginTemplateSettings) reader.Read(MalDescription.Factory);
                settings.DefaultPriority = DefaultPriority;
            }
            catch (Exception)
            {
                // data was corrupt or of another version
                settings = new PluginTemplateSettings();
                settings.DefaultPriority = DefaultPriority;
            }
        }

        public virtual void SaveSettings(String pathName)
        {
            // Writes nothing when the settings hold no parameters, so an untouched settings object
            // leaves any existing file as it is. Like LoadSettings, this method expects pathName
            // to end in a separator. Exceptions from the writer reach the caller.
            if (settings.ParamList.Count <= 0)
                return;

            string fileName = pathName + TypeName +
                              SettingsFileExtension();

            XmlModelWriter writer = new XmlModelWriter(fileName,
                                                       DocumentType.MalTemplateSettings,
                                                       ModelVersion);
            // The writer is closed once the settings object has been written.
            writer.Write(settings);
            writer.Close();
        }

        //
        // Plugin.xml/.dmt:templateSettings
        //
        public ConfigurationPriority Priority
        {
            // Reads and writes the settings object, not the template's own values. LoadSettings
            // replaces that object, so a priority set before loading is lost.
            get => settings.Priority;
            set => settings.Priority = value;
        }

        public ConfigurationPriority DefaultPriority
        {
            // Template-level default, Standard when nothing is stored. AddBaseTemplateData
            // inherits it when it is missing, and LoadSettings copies it into the settings each
            // time it runs.
            get => (ConfigurationPriority) GetValue(PARAMETER_DEFAULT_PRIORITY,
                                   ConfigurationPriority.Standard);
            set => ChangeValue(PARAMETER_DEFAULT_PRIORITY, value);
        }

        public string PriorityString
        {
            get => settings.PriorityString;
            set => settings.PriorityString = value;
        }
        
        public int InfoLevel
        {
            // Defaults to 1, and is inherited from the base chain by AddBaseTemplateData when
            // missing.
            get => (int) GetValue(PARAMETER_INFO_LEVEL, 1);
            set => ChangeValue(PARAMETER_INFO_LEVEL, value);
        }

        // old references to malDescription
        public string RefTypeName
        {
            // Falls back to TypeName when no reference name is stored.
            get => (string) GetValue(PARAMETER_REF_TYPE_NAME, TypeName);
            set => ChangeValue(PARAMETER_REF_TYPE_NAME, value);
        }

        public string SourceType
        {
            get => (string) GetValue(PARAMETER_SOURCE_TYPE, string.Empty);
            set => ChangeValue(PARAMETER_SOURCE_TYPE, value);
        }

        public virtual bool ReferencePart
        {
            get
            {
                // True only for the listed exact class types; derived templates can override this.
                switch (ClassType)
                {
                    case PluginClassType.MalSystem:
                    case PluginClassType.MalSlot:
                    case PluginClassType.MalDevice:
                    case PluginClassType.MalConnector:
                    case PluginClassType.MalSystemAcquisition:
                    case PluginClassType.MalSystemLogger:
                    case PluginClassType.MalConnectorCan:
                    case PluginClassType.MalConnectorKLine:
                    case PluginClassType.MalConnectorLin:
                    case PluginClassType.MalConnectorEth:
                    case PluginClassType.MalConnectorFlexRay:
                    case PluginClassType.MalConnectorCanFd:
                    case PluginClassType.MalEcu:
                    case PluginClassType.MalMessageCanDb:
                    case PluginClassType.MalMessageCanDbMasked:
                    case PluginClassType.MalMessageJ1939:
                    case PluginClassType.MalMessageJ1939Diagnostic:
                    case PluginClassType.MalFrameFlexRay:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Joins ApplicationDataDirectory directly with TypeName, so that directory must end in a
        /// separator. It also needs malDescription from Init.
        /// </summary>
        public virtual string DefaultTemplateFileName =>
            $"{malDescription.ApplicationDataDirectory}{TypeName}.dmt";

        public PluginTemplate FindBaseClass(string typeId,
                                            List<PluginTemplate> templateList)
        {
            // Linear search with exact, case-sensitive equality, whereas BaseTemplate and
            // BaseTemplateTypeName compare ids ignoring case. Returns the first match or null.
            foreach (PluginTemplate template in templateList)
            {
                if (typeId == template.TypeId)
                    return template;
            }

            return null;
        }

        public bool HasDialogTab(IPluginNodeIPEmotion ipeNode, int tabIndex)
        {
            // The first tab link whose tab has the given global index decides the result, by
            // evaluating its UI condition on ipeNode. Later links with the same index are never
            // consulted, and the result is false when there is no match or no list.
            if (UiLinkList == null)
                return false;
            foreach (PluginUiTabLink tabLink in UiLinkList)
            {
                if (tabIndex == tabLink.UiTab.GlobalTabDialogIndex)
                    return tabLink.UiTab.UiCondition.IsTrue(ipeNode);
            }
            return false;
        }

        public PluginMember FindMember(string memberName)
        {
            // The Find methods read the BuildRuntimeData maps with case-sensitive keys and return
            // null for unknown names. They require the maps to exist.
            if (!memberMap.TryGetValue(memberName, out var pluginMember))
                return null;
            return pluginMember;
        }

        public PluginProperty FindProperty(string propertyName)
        {
            if (!propertyMap.TryGetValue(propertyName, out var property))
                return null;
            return property;
        }

        public PluginParameter FindParameter(string parameterName)
        {
            if (!parameterMap.TryGetValue(parameterName, out var parameter))
                return null;
            return parameter;
        }

        public PluginFunction FindFunction(string functionName)
        {
            return functionMap.TryGetValue(functionName, out var function) ? function : null;
        }

        public PluginCommand FindCommand(string commandName)
        {
            return commandMap.TryGetValue(commandName, out var command) ? command : null;
        }

        public PluginTemplate FindChild(string childTypeId, bool withDescendant)
        {
            if (templateChildList == null)
                return null;

            // Searches the flattened children by TypeId, ignoring case, and returns the template
            // of the first match.
            foreach (PluginTemplateChild tChild in templateChildList)
            {
                if (string.Compare(childTypeId, tChild.TypeId, true) == 0)
                    return tChild.Template;
            }

            return null;
        }

        public PluginTemplate FindChild(string childTypeName)
        {
            if (templateChildList == null)
                return null;

            // Same search, this time by TypeName, also ignoring case.
            foreach (PluginTemplateChild tChild in templateChildList)
            {
                if (string.Compare(childTypeName, tChild.TypeName, true) == 0)
                    return tChild.Template;
            }

            return null;
        }

        public PluginTemplate FindChildFromClass(PluginClassType classType,
                                                 bool withDescendant)
        {
            if (templateChildList == null)
                return null;

            // Depth-first search in which each child's template is tested before the search
            // descends into it. A nested match under an earlier child therefore wins over a later
            // direct match. Example: with children A then B, where B has the class and A has a
            // descendant with it, withDescendant true returns the descendant under A.
            foreach (PluginTemplateChild tChild in templateChildList)
            {
                if (classType == tChild.Template.ClassType)
                    return tChild.Template;
                if (!withDescendant) continue;
                PluginTemplate template = tChild.Template.FindChildFromClass(classType, true);
                if (template != null)
                    return template;
            }

            return null;
        }

        public PluginTemplateChild FindTemplateChildFromClass(PluginClassType classType,
                                                              bool withDescendant)
        {
            if (templateChildList == null)
                return null;

            // Uses the same order as FindChildFromClass but returns the PluginTemplateChild entry,
            // which may belong to a nested template.
            foreach (PluginTemplateChild tChild in templateChildList)
            {
                if (classType == tChild.Template.ClassType)
                    return tChild;
                if (!withDescendant) continue;
                PluginTemplateChild childOfChild = tChild.Template.FindTemplateChildFromClass(classType, true);
                if (childOfChild != null)
                    return childOfChild;
            }

            return null;
        }

        public PluginTemplateChild FindTemplateChildFromClassAndUser(
            PluginClassType classType, string userTypeId)
        {
            if (templateChildList == null)
                return null;

            // Prefers a direct child that matches both the class type and UserTypeId, ignoring
            // case. If none matches, it falls back to the first direct child of that class type
            // regardless of its user type.
            foreach (PluginTemplateChild tChild in templateChildList)
            {
                if (classType == tChild.Template.ClassType &&
                    string.Compare(userTypeId, tChild.Template.UserTypeId, true) == 0)
                    return tChild;
            }

            return FindTemplateChildFromClass(classType, false);
        }

        public PluginTemplateChild FindTemplateChildFromMaskedClass(
            PluginClassType classType, int classMask)
        {
            if (templateChildList == null)
                return null;

            // Compares class types after masking both with classMask. Example: classType 0x0305
            // with mask 0x00ff gives 0x05, so a child of class 0x1A05 matches and 0x1A06 does not.
            // Only direct children are searched.
            int maskedClassType = (ushort) classType & classMask;

            foreach (PluginTemplateChild tChild in templateChildList)
            {
                int childClassType = (ushort) tChild.Template.ClassType;
                int maskedChildClassType = childClassType & classMask;
                if (maskedClassType == maskedChildClassType)
                    return tChild;
            }

            return null;
        }

        public PluginTemplateChild FindTemplateChild(string childTypeId)
        {
            if (templateChildList == null)
                return null;

            // Returns the child entry rather than its template; the TypeId match ignores case.
            foreach (PluginTemplateChild tChild in templateChildList)
            {
                if (string.Compare(childTypeId, tChild.TypeId, true) == 0)
                    return tChild;
            }

            return null;
        }

        public List<PluginParameter> MappingParameterList
        {
            get
            {
                // Parameters flagged as Mapping take precedence. Only when none is flagged are
                // parameters chosen whose names contain serialNumber or frontNumber, matched
                // case-sensitively. A new list, possibly empty, is built on each access from the
                // map built by BuildRuntimeData.
                List<PluginParameter> mappingParameterList = new List<PluginParameter>();
                foreach (var parameter in ParameterMap.Values)
                {
                    if (parameter.Mapping)
                        mappingParameterList.Add(parameter);
                }

                if (mappingParameterList.Count > 0)
                    return mappingParameterList;

                foreach (var parameter in ParameterMap.Values)
                {
                    if (parameter.Name.Contains("serialNumber") ||
                        parameter.Name.Contains("frontNumber"))
                        mappingParameterList.Add(parameter);
                }

                return mappingParameterList;
            }
        }

        public PluginParameter GetKeyValueParameter(int keyValueIndex)
        {
            // Returns the first parameter with the given KeyValueIndex in dictionary enumeration
            // order, or null when none has it.
            foreach (var parameter in ParameterMap.Values)
            {
                if (parameter.KeyValueIndex == keyValueIndex)
                    return parameter;
            }

            return null;
        }

        public PluginFunctionList ScriptFunctionList
        {
            get
            {
                // Looks up TypeName plus the script extension through the description and reads
                // the file anew on every access. A missing file, a read error or a model that is
                // not a PluginFunctionList all yield null, because the cast failure is caught as
                // well.
                var fileName = MalDescription.FindFile(TypeName +
                                                       ScriptXXXFileExtension());
                if (string.IsNullOrEmpty(fileName))
                    return null;
                try
                {
                    XmlModelReader reader = new XmlModelReader(fileName, ModelVersion);
                    var model = reader.Read(MalDescription.Factory);

                    return (PluginFunctionList) model;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// Enum name of the parsed class type; a value with no enum name gives its number as text.
        /// </summary>
        public string ClassIdTypeName => ClassType.ToString();

        protected override void TypeIdChanged(string oldTypeId, string newTypeId)
        {
            // Keeps references across the description in step after this template's TypeId
            // changes. Every template whose base id equals the old id, ignoring case, gets the new
            // id. In each template's flattened children only the first child with the old TypeId
            // is updated. Does nothing before Init.
            if (malDescription == null)
                return;
            foreach (PluginTemplate template in malDescription.TemplateList)
            {
                if (string.Compare(template.BaseTemplateTypeId, oldTypeId, true) == 0)
                    template.BaseTemplateTypeId = newTypeId;
                if (template.TemplateChildAndGroupList != null)
                {
                    List<PluginTemplateChild> tChildren =
                        template.TemplateChildAndGroupList.GetCompleteTemplateChildList();
                    foreach (PluginTemplateChild tChild in tChildren)
                    {
                        if (string.Compare(oldTypeId, tChild.TypeId, true) == 0)
                        {
                            tChild.TypeId = newTypeId;
                            break;
                        }
                    }
                }
            }
        }

        protected override void TypeNameChanged(string oldTypeName, string newTypeName)
        {
            // Same propagation for TypeName, touching only template children, since base
            // references are held by id.
            if (malDescription == null)
                return;
            foreach (PluginTemplate template in malDescription.TemplateList)
            {
                if (template.TemplateChildAndGroupList != null)
                {
                    List<PluginTemplateChild> tChildren =
                        template.TemplateChildAndGroupList.GetCompleteTemplateChildList();
                    foreach (PluginTemplateChild tChild in tChildren)
                    {
                        if (string.Compare(oldTypeName, tChild.TypeName, true) == 0)
                        {
                            tChild.TypeName = newTypeName;
                            break;
                        }
                    }
                }
            }
        }

        public string BaseTemplateTypeName
        {
            get
            {
                // Resolves the stored base id to a TypeName, ignoring case. The result is empty
                // when the template is unbound, has no base id or the id does not resolve.
                if (malDescription == null)
                    return string.Empty;
                foreach (PluginTemplate template in malDescription.TemplateList)
                {
                    if (string.Compare(BaseTemplateTypeId, template.TypeId, true) == 0)
                        return template.TypeName;
                }

                return string.Empty;
            }
            set
            {
                // Null or empty clears the base reference. A name that matches no template leaves
                // the stored id unchanged without any error. The search needs malDescription, so
                // this setter requires Init.
                if (string.IsNullOrEmpty(value))
                {
                    RemoveValue(PARAMETER_BASE_TEMPLATE_TYPE_ID);
                    return;
                }

                foreach (PluginTemplate template in malDescription.TemplateList)
                {
                    if (string.Compare(value, template.TypeName, true) == 0)
                    {
                        BaseTemplateTypeId = template.TypeId;
                        return;
                    }
                }
            }
        }

        PluginTemplate BaseTemplate
        {
            get
            {
                // Resolves one step of inheritance, ignoring case; Validate walks these steps to
                // detect cycles.
                if (string.IsNullOrEmpty(BaseTemplateTypeId))
                    return null;
                if (malDescription == null)
                    return null;
                foreach (PluginTemplate template in malDescription.TemplateList)
                {
                    if (string.Compare(BaseTemplateTypeId, template.TypeId, true) == 0)
                        return template;
                }

                return null;
            }
        }

        [Obsolete]
        public string AcquisitionClass
        {
            get => (string) GetValue(PARAMETER_ACQUISITION_CLASS, string.Empty);
            set => ChangeValue(PARAMETER_ACQUISITION_CLASS, value);
        }

        public string AcquisitionBaseClass
        {
            get => aquisitionBaseClass;
            set => aquisitionBaseClass = value;
        }

        //
        //--- PluginTemplate Methodik
        //
        public bool CanHavePropertyList()
        {
            // Configuration templates may not hold properties; all other templates may.
            return !IsConfiguration();
        }

        public bool AddProperty(PluginProperty property)
        {
            // Creates the property list on first use through AddChild and reads it again,
            // returning false if it cannot be found. It then adds the property and marks the
            // template modified. The BuildRuntimeData maps are not updated, so FindProperty sees
            // the property only after a rebuild. The other Add methods follow the same pattern.
            if (PropertyList == null)
            {
                AddChild(new PluginPropertyList());
                if (PropertyList == null)
                    return false;
            }

            PropertyList.AddChild(property);
            SetModified();
            return true;
        }

        public bool RemoveProperty(PluginProperty property)
        {
            // Returns true whenever the list exists, without reporting whether the property was in
            // it, and marks the template modified either way. The other Remove methods behave
            // alike.
            if (PropertyList == null)
                return false;

            PropertyList.RemoveChild(property);
            SetModified();
            return true;
        }

        public bool AddParameter(PluginParameter parameter)
        {
            if (ParameterList == null)
            {
                AddChild(new PluginParameterList());
                if (ParameterList == null)
                    return false;
            }

            ParameterList.AddChild(parameter);
            SetModified();
            return true;
        }

        public bool RemoveParameter(PluginParameter parameter)
        {
            if (ParameterList == null)
                return false;

            ParameterList.RemoveChild(parameter);
            SetModified();
            return true;
        }

        public bool AddFunction(PluginFunction function)
        {
            if (FunctionList == null)
            {
                AddChild(new PluginFunctionList());
                if (FunctionList == null)
                    return false;
            }

            FunctionList.AddChild(function);
            SetModified();
            return true;
        }

        public bool RemoveFunction(PluginFunction function)
        {
            if (FunctionList == null)
                return false;

            FunctionList.RemoveChild(function);
            SetModified();
            return true;
        }

        public bool AddCommand(PluginCommand command)
        {
            if (CommandList == null)
            {
                AddChild(new PluginCommandList());
                if (CommandList == null)
                    return false;
            }

            CommandList.AddChild(command);
            SetModified();
            return true;
        }

        public bool RemoveCommand(PluginCommand command)
        {
            if (CommandList == null)
                return false;

            CommandList.RemoveChild(command);
            SetModified();
            return true;
        }

        public bool IsPossibleTemplateChild(PluginTemplate template)
        {
            // Applies the hierarchy rules in order. A template cannot be its own child and
            // abstract templates are refused. A configuration accepts only systems, a system is
            // accepted only by a configuration, and a channel-link container accepts only channel
            // links. Finally no TypeId may appear twice, compared ignoring case. Example: a device
            // template offered to a configuration is refused by the configuration rule.
            if (template == this)
                return false;

            if (template.AbstractClass)
                return false;

            if (IsConfiguration())
                return template.IsSystem();
            if (template.IsSystem())
                return false;
            if (IsChannelLinkContainer() && !template.IsChannelLink())
                return false;

            if (TemplateChildAndGroupList == null)
                return true;

            var tChildren = TemplateChildAndGroupList.GetCompleteTemplateChildList();
            foreach (PluginTemplateChild tChild in tChildren)
            {
                if (string.Compare(template.TypeId, tChild.TypeId, true) == 0)
                    return false;
            }

            return true;
        }

        public bool AddNewTemplateChild(PluginTemplate template)
        {
            // Adds a new child entry wrapping template to the stored list and to
            // templateChildList, but not to templateChildMap. It does not call
            // IsPossibleTemplateChild, so callers check first.
            if (TemplateChildAndGroupList == null)
            {
                AddChild(new PluginTemplateChildList());
                if (TemplateChildAndGroupList == null)
                    return false;
            }

            if (templateChildList == null)
                templateChildList = new List<PluginTemplateChild>();

            PluginTemplateChild tChild = new PluginTemplateChild
                                         {
                                             Template = template
                                         };
            TemplateChildAndGroupList.AddChild(tChild);
            templateChildList.Add(tChild);

            SetModified();
            return true;
        }

        public bool AddUiLink(PluginUiTabLink uiTabLink)
        {
            // AddBaseTemplateData also uses this method for inherited links.
            if (UiLinkList == null)
            {
                AddChild(new PluginUiTabLinkList());
                if (UiLinkList == null)
                    return false;
            }

            UiLinkList.AddChild(uiTabLink);
            SetModified();
            return true;
        }

        public bool IsPossibleNewUiLink(PluginUiTab uiTab)
        {
            // Configurations never get tab links. Any other template accepts a tab when no
            // existing link has its TypeId, ignoring case.
            if (IsConfiguration())
                return false;
            if (UiLinkList == null)
                return true;

            foreach (PluginUiTabLink uiLink in UiLinkList)
            {
                if (string.Compare(uiLink.TypeId, uiTab.TypeId, true) == 0)
                    return false;
            }

            return true;
        }

        public bool AddNewUiLink(PluginUiTab uiTab)
        {
            if (UiLinkList == null)
            {
                AddChild(new PluginUiTabLinkList());
                if (UiLinkList == null)
                    return false;
            }

            // Wraps the tab in a new link and adds it without the IsPossibleNewUiLink checks.
            // Validate later fills the link's TypeId and TypeName from the tab.
            PluginUiTabLink uiLink = new PluginUiTabLink();
            uiLink.UiTab = uiTab;

            UiLinkList.AddChild(uiLink);
            SetModified();
            return true;
        }

        public bool RemoveUiLink(PluginUiTabLink uiLink)
        {
            if (UiLinkList == null)
                return false;

            UiLinkList.RemoveChild(uiLink);
            SetModified();
            return true;
        }

        public override bool Validate()
        {
            // Starts from the base validation and continues after each error, so one call reports
            // every problem it finds; the result is false if any check failed. It also writes
            // derived data, since child and link TypeId and TypeName are refreshed from their
            // templates and tabs. It requires Init, because it reads malDescription.TemplateList.
            bool result = base.Validate();

            // A blank creation caption is an error only for non-abstract templates whose class
            // type suggests an own symbol.
            if (!AbstractClass && string.IsNullOrWhiteSpace(CreationCaption))
            {
                if (IsOwnSymbolSuggested())
                {
                    AddValidationError(PluginValidationErrorType.CREATION_NAME_INVALID,
                                       string.Empty);
                    result = false;
                }
            }

            // Walks the base chain. Reaching this template again reports a cycle, and so does
            // taking more steps than there are templates, which also stops cycles that never pass
            // through this template. Example: with 3 templates and the chain A to B to C to B, the
            // walk aborts when idx reaches 4.
            PluginTemplate baseTemp = BaseTemplate;
            int idx = 0;
            int count = malDescription.TemplateList.Count;
            while (baseTemp != null)
            {
                if (baseTemp == this)
                {
                    AddValidationError(PluginValidationErrorType.WRONG_CLASS_AS_BASE_CLASS,
                                       string.Empty);
                    result = false;
                    break;
                }

                idx++;
                if (idx > count)
                {
                    AddValidationError(PluginValidationErrorType.WRONG_CLASS_AS_BASE_CLASS,
                                       string.Empty);
                    result = false;
                    break;
                }

                baseTemp = baseTemp.BaseTemplate;
            }

            if (TemplateChildAndGroupList != null)
            {
                Dictionary<string, PluginTemplateChild> uniqueTemplateChildMap =
                    new Dictionary<string, PluginTemplateChild>();

                // Fills templateChildList when Init has not done so, so that the checks run on the
                // flattened children.
                if (templateChildList == null)
                    templateChildList =
                        TemplateChildAndGroupList.GetCompleteTemplateChildList();

                foreach (PluginTemplateChild tChild in TemplateChildList)
                {
                    if (tChild.Template != null)
                    {
                        // TypeId and TypeName are copied from the child's template before the
                        // duplicate check, so the check uses the template's current id.
                        tChild.TypeId = tChild.Template.TypeId;
                        tChild.TypeName = tChild.Template.TypeName;
                        if (tChild.Template.AbstractClass)
                        {
                            AddValidationError(PluginValidationErrorType.ABSTRACT_CLASS_AS_CHILD,
                                               tChild.TypeId).SourceName = tChild.Name;
                            result = false;
                        }
                    }

                    if (!tChild.Validate())
                        result = false;

                    // Duplicates are found with the default case-sensitive comparer, whereas
                    // IsPossibleTemplateChild refuses ids that differ only in case. Only the
                    // second and later occurrences are reported.
                    if (uniqueTemplateChildMap.ContainsKey(tChild.TypeId))
                    {
                        AddValidationError(PluginValidationErrorType.CHILD_TYPE_ID_MULTIPLE,
                                           tChild.TypeId).SourceName = tChild.Name;
                        result = false;
                        continue;
                    }

                    uniqueTemplateChildMap.Add(tChild.TypeId, tChild);
                }
            }

            if (PropertyList != null)
            {
                // Channel templates may not declare an Active property as read-only. The error
                // carries the property's zero-based position in PropertyList.
                if (IsChannel())
                {
                    int ii = -1;
                    foreach (PluginProperty property in PropertyList)
                    {
                        ii++;
                        if (property.Name == "Active" &&
                            property.ReadOnly)
                        {
                            AddValidationError(
                                PluginValidationErrorType.PROPERTY_READ_ONLY_NOT_ALLOWED,
                                ii.ToString()).SourceName = property.Name;
                            result = false;
                        }
                    }
                }
            }

            if (ParameterList != null)
            {
                Dictionary<string, PluginParameter> uniqueParameterMap =
                    new Dictionary<string, PluginParameter>();
                int idx1 = 0;
                foreach (PluginParameter parameter in ParameterList)
                {
                    // Parameter names must be non-empty and unique; the error carries the
                    // parameter's zero-based position.
                    if (parameter.Name == string.Empty)
                    {
                        AddValidationError(PluginValidationErrorType.PARAMETER_NAME_INVALID,
                                           idx1.ToString());
                        result = false;
                    }
                    else if (uniqueParameterMap.ContainsKey(parameter.Name))
                    {
                        AddValidationError(PluginValidationErrorType.PARAMETER_NAME_MULTIPLE,
                                           idx1.ToString()).SourceName = parameter.Name;
                        result = false;
                    }
                    else
                    {
                        uniqueParameterMap.Add(parameter.Name, parameter);
                    }

                    idx1++;
                }
            }

            if (FunctionList != null)
            {
                Dictionary<string, PluginFunction> uniqueFunctionMap =
                    new Dictionary<string, PluginFunction>();
                int idx2 = 0;
                foreach (PluginFunction function in FunctionList)
                {
                    // Function names follow the same rules, with the function's ToString text as
                    // the error detail.
                    if (function.Name == string.Empty)
                    {
                        AddValidationError(PluginValidationErrorType.FUNCTION_NAME_INVALID,
                                           function.ToString());
                        result = false;
                    }
                    else if (uniqueFunctionMap.ContainsKey(function.Name))
                    {
                        AddValidationError(PluginValidationErrorType.FUNCTION_NAME_MULTIPLE,
                                           function.ToString()).SourceName = function.Name;
                        result = false;
                    }
                    else
                    {
                        uniqueFunctionMap.Add(function.Name, function);
                    }

                    idx2++;
                }
            }

            if (CommandList != null)
            {
                // Maps command names to codes so that both can be checked for uniqueness. A
                // command with a duplicate name or code is not recorded, so later commands are
                // compared only with the first holder. Example: commands (A,1), (B,1) and (C,1)
                // report a code clash for B and for C, both against A.
                Dictionary<string, uint> uniqueCommandMap = new Dictionary<string, uint>();
                int idx3 = 0;
                foreach (PluginCommand command in CommandList)
                {
                    if (command.Name == string.Empty)
                    {
                        AddValidationError(PluginValidationErrorType.COMMAND_NAME_INVALID,
                                           idx3.ToString()).SourceName = idx3.ToString();
                        result = false;
                    }
                    else
                    {
                        bool newCommand = true;
                        if (uniqueCommandMap.ContainsKey(command.Name))
                        {
                            AddValidationError(PluginValidationErrorType.COMMAND_NAME_MULTIPLE,
                                               command.Name).SourceName = idx3.ToString();
                            result = false;
                            newCommand = false;
                        }

                        if (uniqueCommandMap.ContainsValue(command.Code))
                        {
                            AddValidationError(PluginValidationErrorType.COMMAND_CODE_MULTIPLE,
                                               command.Code.ToString()).SourceName = idx3.ToString();
                            result = false;
                            newCommand = false;
                        }

                        if (newCommand)
                            uniqueCommandMap.Add(command.Name, command.Code);
                    }

                    // The caption check runs even for commands whose name failed, so one command
                    // can add several errors.
                    if (command.Caption == string.Empty)
                    {
                        AddValidationError(PluginValidationErrorType.COMMAND_CAPTION_INVALID,
                                           idx3.ToString());
                        result = false;
                    }

                    idx3++;
                }
            }

            if (UiLinkList != null)
            {
                Dictionary<string, PluginUiTabLink> uniqueUiLinkMap =
                    new Dictionary<string, PluginUiTabLink>();
                foreach (PluginUiTabLink uiLink in UiLinkList)
                {
                    // A link without a tab keeps its stored TypeId and TypeName.
                    if (uiLink.UiTab != null)
                    {
                        uiLink.TypeId = uiLink.UiTab.TypeId;
                        uiLink.TypeName = uiLink.UiTab.TypeName;
                    }

                    if (!uiLink.Validate())
                        result = false;

                    if (uniqueUiLinkMap.ContainsKey(uiLink.TypeId))
                    {
                        // Duplicate-link errors are recorded on the link itself, with this
                        // template's TypeName as the source.
                        uiLink.AddValidationError(PluginValidationErrorType.TYPE_ID_MULTIPLE,
                                                  string.Empty).SourceName = TypeName;
                        result = false;
                        continue;
                    }

                    uniqueUiLinkMap.Add(uiLink.TypeId, uiLink);
                }
            }

            return result;
        }

        public bool Save(string newPathName)
        {
            // Adds a trailing separator when it is missing, then writes the whole template to
            // newPathName plus TypeName plus the class template extension and closes the writer.
            // Always returns true; writer errors surface as exceptions.
            if (!newPathName.EndsWith(Path.DirectorySeparatorChar.ToString()))
                newPathName += Path.DirectorySeparatorChar;
            XmlModelWriter writer = new XmlModelWriter(
                newPathName + TypeName +
                ClassTemplateFileExtension(),
                DocumentType.MalTemplate,
                ModelVersion);
            writer.Write(this);
            writer.Close();
            return true;
        }
    }
}
