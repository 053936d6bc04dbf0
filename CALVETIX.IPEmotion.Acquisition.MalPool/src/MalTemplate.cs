/*
 * Models one device-description template: scalar settings are named parameters read and written
 * through GetValue, ChangeValue and HasValue, while structured parts (property, parameter,
 * function, command and external-format lists, child templates, UI links, format and sensor
 * definitions) are child objects found by scanning ChildList. Init binds the template to its
 * MalDescription, derives ClassType from the TypeId and initializes child templates and UI links.
 * BuildRuntimeData then fills the name-keyed dictionaries that the Find methods read, merging
 * members inherited along the BaseTemplateTypeId chain and from the MalClassList entry for the
 * class type. Editing methods change the child lists and call SetModified; Validate records
 * naming, duplicate and base-cycle errors, and Save writes the template as XML. Per-template
 * priority settings live apart from the template in an .IMS file handled by LoadSettings and
 * SaveSettings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using System.Globalization;
using System.Reflection;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// TypeId, TypeName, the parameter store (GetValue, ChangeValue, HasValue, AddValue,
    /// RemoveValue) and glyph helpers are inherited and not declared here; this class adds
    /// classification, inheritance merging, lookups and editing of its child lists.
    /// </summary>
    public class MalTemplate: MalPoolObjectWithType
    {
        /// <summary>
        /// Passed as the model version to every XmlModelReader and XmlModelWriter here: the .IMS
        /// settings file, the .ISD script file and the .IMT template file.
        /// </summary>
        public const int ModelVersion = 1;

        #region Parameter

        #region public Const String PARAMETER_SYMBOL =
        /// <summary>
        /// Parameter Name zur Bestimmung des Objektsymbols
        /// </summary>
        public const string PARAMETER_SYMBOL                     = "symbol";
        #endregion
        #region public Const String PARAMETER_CAPTION =
        /// <summary>
        /// Parameter Name zur Bestimmung des Captions der Instanz
        /// </summary>
        public const string PARAMETER_CAPTION                    = "caption";
        #endregion
        #region public Const String PARAMETER_CREATION_CAPTION =
        /// <summary>
        /// Parameter Name zur Bestimmung des Captions des Templates
        /// </summary>
        public const string PARAMETER_CREATION_CAPTION           = "creationCaption";
        #endregion
        #region public Const String PARAMETER_COMPONENT_CAPTION =
        /// <summary>
        /// Parameter Name zur Bestimmung des Captions der Instanz fuer die Komponentenliste
        /// </summary>
        public const string PARAMETER_COMPONENT_CAPTION          = "componentCaption";
        #endregion
        #region public Const String PARAMETER_CREATION_NAME  =
        /// <summary>
        /// Parameter Name zur Bestimmung des Namen des Templates für neue Kanäle
        /// </summary>
        public const string PARAMETER_CREATION_NAME              = "creationName";
        #endregion
        #region public Const String PARAMETER_DESCRIPTION =
        /// <summary>
        /// Parameter Name zur Bestimmung der Beschreibung eines Templates
        /// </summary>
        public const string PARAMETER_DESCRIPTION                = "description";
        #endregion
        #region public Const String PARAMETER_CONFIGURATION_CLASS =
        /// <summary>
        /// Parameter Name zur Bestimmung der Konfigurationsklasse
        /// </summary>
        public const string PARAMETER_CONFIGURATION_CLASS        = "configurationClass";
        #endregion
        #region public Const String PARAMETER_BASE_TEMPLATE_TYPE_ID =
        /// <summary>
        /// Parameter Name zur Bestimmung der TypeIDs im DMT-File
        /// </summary>
        public const string PARAMETER_BASE_TEMPLATE_TYPE_ID      = "baseTemplateTypeId";
        #endregion
        #region public Const String PARAMETER_ABSTRACT_CLASS =
        /// <summary>
        /// Parameter Name zur Bestimmung des Typs eines Templates
        /// </summary>
        public const string PARAMETER_ABSTRACT_CLASS             = "abstractClass";
        #endregion
        #region public Const String PARAMETER_BASE_CLASS =
        /// <summary>
        /// Parameter Name zur Bestimmung des Typs eines Templates
        /// </summary>
        public const string PARAMETER_BASE_CLASS                 = "baseClass";
        #endregion
        #region public Const String PARAMETER_VISIBLE =
        /// <summary>
        /// Der Parameter definiert, ob es ein sichtbarer Knoten ist
        /// </summary>
        public const string PARAMETER_VISIBLE                    = "visible";
        #endregion
        #region public Const String PARAMETER_INTERNAL =
        /// <summary>
        /// Der Parameter definiert, ob es ein interner Knoten ist
        /// </summary>
        public const string PARAMETER_INTERNAL                   = "internal";
        #endregion
        #region public Const String PARAMETER_VIRTUAL =
        /// <summary>
        /// Der Parameter definiert, ob es ein virtueller Knoten ist
        /// </summary>
        public const string PARAMETER_VIRTUAL                    = "virtual";
        #endregion
        #region public Const String PARAMETER_CHANGEABLE =
        /// <summary>
        /// Parameter Name zur Bestimmung, was alles in der System Elemente Verwaltung angezeigt werden soll
        /// </summary>
        public const string PARAMETER_CHANGEABLE                 = "changeable";
        #endregion
        #region public Const String PARAMETER_CHANGE_VALIDATION =
        /// <summary>
        /// Key of the string returned by ChangeValidation; the getter yields an empty string when
        /// the key is absent.
        /// </summary>
        public const string PARAMETER_CHANGE_VALIDATION          = "changeValidation";
        #endregion
        #region public Const String PARAMETER_PASTE_NOTIFICATION =
        /// <summary>
        /// Key of the string returned by PasteNotification; the getter yields an empty string when
        /// the key is absent.
        /// </summary>
        public const string PARAMETER_PASTE_NOTIFICATION         = "pasteNotification";
        #endregion
        #region public Const String PARAMETER_SELECTED_NOTIFICATION =
        /// <summary>
        /// Parameter Name zur Bestimmung, was beim Selektieren eines Objekts ausgeführt wird
        /// </summary>
        public const string PARAMETER_SELECTED_NOTIFICATION      = "selectedNotification";
        #endregion
        #region public Const String PARAMETER_CHANNEL_NAMES_UNIQUE =
        /// <summary>
        /// Parameter Name zur Bestimmung, ob die Namen aller Kanäle im Projekt eindeutig sein müssen
        /// </summary>
        public const string PARAMETER_CHANNEL_NAMES_UNIQUE       = "channelNamesUnique";
        #endregion
        #region public Const String PARAMETER_OPTIONS =
        /// <summary>
        /// Paramtername zur Bestimmung des Templates
        /// </summary>
        public const string PARAMETER_OPTIONS                    = "options";
        #endregion
        #region public Const String PARAMETER_TYPE_RECOGNITION =
        /// <summary>
        /// Paramtername zur Bestimmung des PARAMETER_TYPE_RECOGNITIONs:
        /// Der Parameter enthaelt den Namen, an dem ein Typ-String im Projektfile erkannt wird.
        /// (Wenn Type-Recognition="" => dieses Template wird nicht erkannt.)
        /// </summary>
        public const string PARAMETER_TYPE_RECOGNITION           = "typeRecognition";
        #endregion
        #region public Const String PARAMETER_DEFAULT_PRIORITY =
        /// <summary>
        /// Prioritaet des Templates
        /// </summary>
        public const string PARAMETER_DEFAULT_PRIORITY           = "defaultPriority";
        #endregion
        #region public Const String PARAMETER_INFO_LEVEL =
        /// <summary>
        /// InfoLevel des Templates, festgelegt im DMT-File
        /// </summary>
        public const string PARAMETER_INFO_LEVEL                 = "infoLevel";
        #endregion
        #region public Const String PARAMETER_REF_TYPE_NAME =
        /// <summary>
        /// Name des Elements im Templatefile, von dem dieses Template abgeleitet wird,
        /// nur fuer die Erzeugung des Templates durch die Ressourcen im Code und die Erzeugung der Datenmodells gedacht
        /// </summary>
        public const string PARAMETER_REF_TYPE_NAME              = "refTypeName";
        #endregion
        #region public Const String PARAMETER_SOURCE_TYPE =
        /// <summary>
        ///Parameter Name zur Bestimmung fuer die Erzeugung des Datenmodells
        /// </summary>
        public const string PARAMETER_SOURCE_TYPE                = "sourceType";
        #endregion
        #region public Const String PARAMETER_ACQUISITION_CLASS =
        /// <summary>
        /// Parameter Name zur Bestimmung der Erfassungsklasse
        /// </summary>
        public const string PARAMETER_ACQUISITION_CLASS          = "acquisitionClass";
        #endregion

        #endregion

        #region public const Int32 maxSubSystemCountMax =
        /// <summary>
        /// Ceiling used when no child list exists: MaxSubSystemCount and MaxChannelCount return it
        /// then, and MaxSubSystemCount also lowers any larger stored value to it.
        /// </summary>
        public const int maxSubSystemCountMax                    = 65535;
        #endregion

        #region public IMalAssemblyOwner AssemblyOwner

        /// <summary>
        /// Supplies ConfigurationAssembly and ConfigurationNamespace to BuildRuntimeData. Init
        /// assigns the description only while this is still null, so an owner set before Init is
        /// kept; BuildRuntimeData dereferences it, so it must be set by then.
        /// </summary>
        public IMalAssemblyOwner AssemblyOwner { get; set; }

        #endregion

#region public Methoden

        #region public Bool IsConfiguration()
        /// <summary>
        /// Prueft, ob das Template eine Konfiguration ist
        /// </summary>
        /// <returns>True falls Konfiguration</returns>
        public bool IsConfiguration()
        {
            // Compares the base-class part of TypeId as a string with the id string for
            // MalConfiguration. It reads TypeId directly rather than the cached baseClassType, so
            // it gives a meaningful answer even before Init has run; the other string-based Is
            // methods below work the same way.
            return (MalPoolObjectWithType.ExtractBaseClassTypeId(TypeId) == GetBaseClassTypeIdString(MalClassType.MalConfiguration));
        }
        #endregion
        #region public Bool IsSystem()
        /// <summary>
        /// Prueft, ob das Template ein System ist
        /// </summary>
        /// <returns>True falls System</returns>
        public bool IsSystem()
        {
            return (MalPoolObjectWithType.ExtractBaseClassTypeId(TypeId) == GetBaseClassTypeIdString(MalClassType.MalSystem));
        }
        #endregion
        #region public Bool IsDevice()
        /// <summary>
        /// Prueft, ob das Template ein Device ist
        /// </summary>
        /// <returns>True falls Device</returns>
        public bool IsDevice()
        {
            return (MalPoolObjectWithType.ExtractBaseClassTypeId(TypeId) == GetBaseClassTypeIdString(MalClassType.MalDevice));
        }
        #endregion
        #region public Bool IsConnector()
        /// <summary>
        /// Prueft, ob das Template ein Connector ist
        /// </summary>
        /// <returns>True falls Connector</returns>
        public bool IsConnector()
        {
            return (MalPoolObjectWithType.ExtractBaseClassTypeId(TypeId) == GetBaseClassTypeIdString(MalClassType.MalConnector));
        }
        #endregion
        #region public Bool IsModule()
        /// <summary>
        /// Prueft, ob das Template ein Module ist
        /// </summary>
        /// <returns>True falls Module</returns>
        public bool IsModule()
        {
            return (MalPoolObjectWithType.ExtractBaseClassTypeId(TypeId) == GetBaseClassTypeIdString(MalClassType.MalModule));
        }
        #endregion
        #region public Bool IsPacket()
        /// <summary>
        /// Prueft, ob das Template ein Paket ist
        /// </summary>
        /// <returns>True falls Paket</returns>
        public bool IsPacket()
        {
            return (MalPoolObjectWithType.ExtractBaseClassTypeId(TypeId) == GetBaseClassTypeIdString(MalClassType.MalPacket));
        }
        #endregion
        #region public Bool IsChannel()
        /// <summary>
        /// Prueft, ob das Element ein Kanal ist
        /// </summary>
        /// <returns>True falls Channel, False, falls irgendwas anderes</returns>
        public bool IsChannel()
        {
            // Unlike the string-based checks, this reads the cached baseClassType, so it reflects
            // only what InitClassTypes last computed; until Init runs, the field holds the enum's
            // default value.
            return (baseClassType == MalClassType.MalPacket ||
                    baseClassType == MalClassType.MalSignal);
        }
        #endregion
        #region public Bool IsChannelLinkContainer()
        /// <summary>
        /// String comparison of the base-class part of TypeId; IsPossibleTemplateChild uses it to
        /// restrict what a link container may hold.
        /// </summary>
        public bool IsChannelLinkContainer()
        {
            return (MalPoolObjectWithType.ExtractBaseClassTypeId(TypeId) == GetBaseClassTypeIdString(MalClassType.MalChannelLinkContainer));
        }
        #endregion
        #region public Bool IsChannelLink()
        /// <summary>
        /// String comparison of the base-class part of TypeId; a channel link container accepts
        /// templates that pass this check.
        /// </summary>
        public bool IsChannelLink()
        {
            return (MalPoolObjectWithType.ExtractBaseClassTypeId(TypeId) == GetBaseClassTypeIdString(MalClassType.MalChannelLink));
        }
        #endregion
        #region public Bool IsEcuConfiguration()
        /// <summary>
        /// Prueft, ob das Template eine Service Ecu Konfiguration ist
        /// </summary>
        /// <returns>True falls Konfiguration</returns>
        public bool IsEcuConfiguration()
        {
            // Same string-based comparison as IsConfiguration, against the id string for
            // MalEcuConfiguration.
            return (MalPoolObjectWithType.ExtractBaseClassTypeId(TypeId) == GetBaseClassTypeIdString(MalClassType.MalEcuConfiguration));
        }
        #endregion

        #region public Bool IsService()
        public bool IsService()
       {
           // Reads the cached baseClassType, so it depends on Init; SetDefaultServiceTemplateChild
           // relies on it to find service children.
           return baseClassType == MalClassType.MalService;
       }
        #endregion

        #region public Bool IsSuitableForChangeComponent(Bool canDelete)
        /// <summary>
        /// Liefert zurück, ob die Komponente über den Change-Component-Dialog ausgewählt werden kann.
        /// </summary>
        /// <returns>Bool</returns>
        public bool IsSuitableForChangeComponent(bool canDelete)
        {
            // An explicit "changeable" parameter overrides both canDelete and the class type; the
            // unboxing cast requires the stored value to be a bool.
            if (HasValue(PARAMETER_CHANGEABLE))
                return (bool)GetValue(PARAMETER_CHANGEABLE);
            
            // Without an explicit parameter, a component that cannot be deleted is never offered
            // for change.
            if (canDelete == false)
                return false;

            // Otherwise only systems and devices qualify. Example: a device template with no
            // "changeable" value gives true for canDelete true and false for canDelete false; a
            // module template gives false either way.
            string baseClassTypeId = MalPoolObjectWithType.ExtractBaseClassTypeId(TypeId);
            return (baseClassTypeId == GetBaseClassTypeIdString(MalClassType.MalSystem) ||
                    baseClassTypeId == GetBaseClassTypeIdString(MalClassType.MalDevice));
        }
        #endregion

        #region public Bool CanClassTypeHavePriority()
        /// <summary>
        /// Switches on the full ClassType, not the base type, so specialized variants must be
        /// listed on their own. Every listed type returns false; any unlisted value, including
        /// Invalid, returns true.
        /// </summary>
        public bool CanClassTypeHavePriority()
        {
            switch (ClassType)
            {
                case MalClassType.MalDaqList:
                case MalClassType.MalOdt:
                case MalClassType.MalOdtEntry:
                case MalClassType.MalPacket:
                case MalClassType.MalSignal:

	            case MalClassType.MalChannelLink:
	            case MalClassType.MalEcuConfiguration:
	            case MalClassType.MalEcu:
					case MalClassType.MalProtocol:
					case MalClassType.MalMessageListCanDb:
					case MalClassType.MalMessage:

	            case MalClassType.MalProjectSettings:
	            case MalClassType.MalProjectParameter:
	            case MalClassType.MalCalibrationCcp:
					case MalClassType.MalTransmissionClassGmLan:

	            case MalClassType.MalSignalCanDb:
					case MalClassType.MalProtocolFreerunning:
	            case MalClassType.MalMessageCanDb:
				case MalClassType.MalCalibrationXcp:

	            case MalClassType.MalSignalKwpOnCan:
					case MalClassType.MalProtocolKwpOnCan:
	            case MalClassType.MalFrameFlexRay:
	            case MalClassType.MalDaqListCcp:

	            case MalClassType.MalSignalCcp:
					case MalClassType.MalProtocolCcp:
	            case MalClassType.MalMessageJ1939:
	            case MalClassType.MalDaqListXcp:

	            case MalClassType.MalSignalXcp:
				case MalClassType.MalProtocolLin:
	            case MalClassType.MalSignalUds:
				case MalClassType.MalProtocolXcp:
	            case MalClassType.MalSignalFlexRay:

	            case MalClassType.MalSignalJ1939:
				case MalClassType.MalProtocolUds:
	            case MalClassType.MalMessageCanDbMasked:
	            case MalClassType.MalMessageJ1939Diagnostic:

	            case MalClassType.MalProtocolXcpCan:
				case MalClassType.MalProtocolFlexRay:
				case MalClassType.MalProtocolJ1939:
				case MalClassType.MalProtocolGmLan:
	            case MalClassType.MalDaqListXcpCan:
	            case MalClassType.MalDaqListXcpPredefined:
	            case MalClassType.MalSignalXcpFx:
				case MalClassType.MalProtocolXcpUdp:
				case MalClassType.MalProtocolXcpTcp:
				case MalClassType.MalProtocolXcpTcpFx:

				case MalClassType.MalProtocolXcpFlexRay:
	            case MalClassType.MalSignalJ1939DiagnosticStatus:
	            case MalClassType.MalSignalJ1939DiagnosticFmi:
	            case MalClassType.MalSignalJ1939DiagnosticOc:
	            case MalClassType.MalSignalGmLan:
					return false;
                default:
                    return true;
            }
        }
        #endregion

        #region public Bool IsOwnSymbolSuggested()
        /// <summary>
        /// Validate uses this to demand a non-blank CreationCaption. The list differs from
        /// CanClassTypeHavePriority: plain packets, signals, protocols and messages return true
        /// here, while the four diagnostic types return false here but true there.
        /// </summary>
        public bool IsOwnSymbolSuggested()
        {
			switch (ClassType)
			{
				case MalClassType.MalDaqList:
				case MalClassType.MalOdt:
				case MalClassType.MalOdtEntry:
				case MalClassType.MalChannelLink:

				case MalClassType.MalEcuConfiguration:
				case MalClassType.MalEcu:
				case MalClassType.MalMessageListCanDb:
				case MalClassType.MalDiagnosticUnit:
				case MalClassType.MalDiagnosticJobSequence:
				case MalClassType.MalDiagnosticJob:
				case MalClassType.MalDiagnosticJobParameter:

				case MalClassType.MalProjectSettings:
				case MalClassType.MalProjectParameter:
				case MalClassType.MalCalibrationCcp:
				case MalClassType.MalTransmissionClassGmLan:

				case MalClassType.MalSignalCanDb:
				case MalClassType.MalProtocolFreerunning:
				case MalClassType.MalMessageCanDb:
				case MalClassType.MalCalibrationXcp:

				case MalClassType.MalSignalKwpOnCan:
				case MalClassType.MalProtocolKwpOnCan:
				case MalClassType.MalFrameFlexRay:
				case MalClassType.MalDaqListCcp:

				case MalClassType.MalSignalCcp:
				case MalClassType.MalProtocolCcp:
				case MalClassType.MalMessageJ1939:
				case MalClassType.MalDaqListXcp:

				case MalClassType.MalSignalXcp:
				case MalClassType.MalProtocolLin:
				case MalClassType.MalSignalUds:
				case MalClassType.MalProtocolXcp:
				case MalClassType.MalSignalFlexRay:

				case MalClassType.MalProtocolUds:
				case MalClassType.MalSignalJ1939:
				case MalClassType.MalProtocolFlexRay:
				case MalClassType.MalSignalGmLan:
				case MalClassType.MalProtocolJ1939:
				case MalClassType.MalProtocolGmLan:
				case MalClassType.MalMessageCanDbMasked:
				case MalClassType.MalMessageJ1939Diagnostic:
				case MalClassType.MalDaqListXcpCan:
				case MalClassType.MalSignalXcpFx:

				case MalClassType.MalProtocolXcpCan:
				case MalClassType.MalSignalJ1939DiagnosticStatus:
				case MalClassType.MalDaqListXcpPredefined:
				case MalClassType.MalProtocolXcpUdp:

				case MalClassType.MalSignalJ1939DiagnosticFmi:
				case MalClassType.MalProtocolXcpFlexRay:
				case MalClassType.MalSignalJ1939DiagnosticOc:
				case MalClassType.MalProtocolXcpTcp:
				case MalClassType.MalProtocolXcpTcpFx:
					return false;
				default:
					return true;
			}
		}
		#endregion
		#endregion

		#region ClassType

		#region public MalClassType ClassType
		/// <summary>
		/// Cached by InitClassTypes from the TypeId; it holds the default enum value until Init has
		/// run and is not refreshed automatically when TypeId changes.
		/// </summary>
		public MalClassType ClassType
		{
			get { return classType; }
        }
        #endregion
        #region public MalClassType BaseClassType
        public MalClassType BaseClassType
        {
            get { return baseClassType; }
        }
        #endregion
        #region private Void InitClassTypes()
        /// <summary>
        /// Bestimmt ClassType und BaseClassType anhand von TypeId.
        /// </summary>
        private void InitClassTypes()
        {
			// The class part of TypeId is parsed as bare hexadecimal digits; with
			// AllowHexSpecifier a "0x" prefix fails to parse. Any parse failure sets both class
			// types to Invalid.
			int intTypeId;
            if (!Int32.TryParse(ExtractClassTypeId(TypeId), NumberStyles.AllowHexSpecifier, null, out intTypeId))
            {
                classType = MalClassType.Invalid;
                baseClassType = MalClassType.Invalid;
            }
            else
            {
                // The full class type keeps the low 16 bits and the base class type the low 8
                // bits. Example: parsed value 0x1234 gives classType 0x1234 and baseClassType
                // 0x34; 0x12345 gives classType 0x2345. Two class types sharing the low byte
                // therefore share a base class type.
                classType = (MalClassType)(intTypeId & 0xFFFF);
                baseClassType = (MalClassType)(intTypeId & 0x00FF);
            }
        }
        #endregion

		#endregion

		#region MalDescription

		#region public MalDescription MalDescription
		/// <summary>
		/// Set only by Init; null before that, and several members (LargeSymbol, OptimalSymbol,
		/// BuildRuntimeData, Validate, DefaultTemplateFileName) dereference it.
		/// </summary>
		public MalDescription MalDescription
		{
			get { return malDescription; }
		}
		#endregion

		#endregion

		#region Symbol

		#region public Byte[] Symbol
		public byte[] Symbol
		{
			// Raw image bytes stored under "symbol"; the getter returns null when the parameter is
			// absent, and the unboxing cast expects a byte array.
			get { return (byte[])GetValue(PARAMETER_SYMBOL, null); }
			set { ChangeValue(PARAMETER_SYMBOL, value); }
		}
		#endregion
		#region public String SymbolString
		public string SymbolString												// in base64
        {
			// Empty string when no symbol is stored; the setter decodes with
			// Convert.FromBase64String, which throws FormatException on malformed input and
			// ArgumentNullException on null.
			get { return Symbol==null ? String.Empty : Convert.ToBase64String(Symbol); }
            set { Symbol = Convert.FromBase64String(value); }
        }
		#endregion
		#region publi Bitmap SmallSymbol
		public Bitmap SmallSymbol
        {
            // Scales the stored symbol to 16 by 16 pixels through the inherited GetStretchedGlyph.
            get { return GetStretchedGlyph(Symbol, 16); }
        }
		#endregion
		#region public Bitmap LargeSymbol
		public Bitmap LargeSymbol
        {
            get
            {
				// Requires Init, because it reads the description's MalDefinition. Definitions
				// below 14 stretch the symbol to 32 pixels; newer ones return it unscaled through
				// GetGlyph.
				if (malDescription.MalDefinition < 14)
                    return GetStretchedGlyph(Symbol, 32);
                return GetGlyph(Symbol);
            }
        }
		#endregion
		#region public Bitmap OptimalSymbol
		public Bitmap OptimalSymbol
        {
            get
            {
				// Same threshold as LargeSymbol, but older definitions get the 16-pixel
				// SmallSymbol instead of a 32-pixel one.
				if (malDescription.MalDefinition < 14)
					return SmallSymbol;
                return GetGlyph(Symbol);
            }
        }
		#endregion
		#region public Bitmap GetStretchedDefaultGlyph(Int32 size)
		/// <summary>
        /// Liefert die Vorgabe-Grafik, in einer Skalierung zurück
        /// </summary>
        /// <param name="size">Größe der Grafik in Pixel</param>
        /// <returns></returns>
        public Bitmap GetStretchedDefaultGlyph(int size)
        {
            // Builds a new scaled Bitmap on each call from the class-type default image, so the
            // caller owns the result and should dispose it.
            return new Bitmap(GetDefaultGlyph(), new Size(size, size));
        }
		#endregion
        #region protected override Bitmap GetDefaultGlyph()
        /// <summary>
		/// Liefert die Vorgabe-Grafik zurück (Ab MAL-Defintion 14 bzw. Delphi 4.0). (readonly)
		/// </summary>
		/// <returns></returns>
		protected override Bitmap GetDefaultGlyph()
		{
			// Maps the full ClassType to an embedded resource image; several types share one
			// image, and any type not listed, including Invalid, yields null.
			switch (ClassType)
			{
				case MalClassType.MalSystem:
				case MalClassType.MalSystemAcquisition:
				case MalClassType.MalSystemLogger:
					return Properties.Resources.Hardware;
				case MalClassType.MalSlot:
					return Properties.Resources.PCISymbol;
				case MalClassType.MalDevice:
					return Properties.Resources.Scale;
				case MalClassType.MalModule:
					return Properties.Resources.Formula;
				case MalClassType.MalFeature:
					return Properties.Resources.Extras;
				case MalClassType.MalConnector:
				case MalClassType.MalConnectorCan:
				case MalClassType.MalConnectorLin:
				case MalClassType.MalConnectorKLine:
				case MalClassType.MalConnectorFlexRay:
				case MalClassType.MalConnectorCanFd:
					return Properties.Resources.Input_2;
				case MalClassType.MalConnectorEth:
					return Properties.Resources.EthernetPort;
                case MalClassType.MalEcuConfiguration:
                case MalClassType.MalEcu:
					return Properties.Resources.Ecu;
                case MalClassType.MalProtocol:
					return Properties.Resources.Protocol;
				case MalClassType.MalProtocolCcp:
					return Properties.Resources.ProtocolXCPonCCP;
                case MalClassType.MalProtocolFreerunning:
					return Properties.Resources.ProtocolFree;
				case MalClassType.MalProtocolKwpOnCan:
					return Properties.Resources.ProtocolKWP;
                case MalClassType.MalProtocolLin:
					return Properties.Resources.ProtocolLin;
                case MalClassType.MalProtocolUds:
					return Properties.Resources.ProtocolUDS;
                case MalClassType.MalProtocolXcp:
					return Properties.Resources.ProtocolXCP;
                case MalClassType.MalProtocolXcpCan:
					return Properties.Resources.ProtocolXCP;
                case MalClassType.MalProtocolXcpUdp:
					return Properties.Resources.ProtocolXcpOnUdIp;
				case MalClassType.MalProtocolXcpTcp:
					return Properties.Resources.ProtocolXcpOnUdIp;
				case MalClassType.MalProtocolXcpTcpFx:
					return Properties.Resources.ProtocolTCPfx;
				case MalClassType.MalProtocolXcpFlexRay:
					return Properties.Resources.ProtocolXcpOnUdIp;
                case MalClassType.MalProtocolFlexRay:
					return Properties.Resources.ProtocolRAY;
                case MalClassType.MalProtocolJ1939:
					return Properties.Resources.ProtocolJ1939;
                case MalClassType.MalProtocolGmLan:
					return Properties.Resources.ProtocolGML;
                case MalClassType.MalMessageListCanDb:
                case MalClassType.MalMessage:
                case MalClassType.MalMessageCanDb:
                case MalClassType.MalMessageCanDbMasked:
                case MalClassType.MalMessageJ1939:
                case MalClassType.MalFrameFlexRay:
					return Properties.Resources.SignalSource;
                case MalClassType.MalDiagnosticUnit:
                case MalClassType.MalDiagnosticJobSequence:
                case MalClassType.MalDiagnosticJob:
                case MalClassType.MalMessageJ1939Diagnostic:
					return Properties.Resources.DiagnosticJob;
				case MalClassType.MalDiagnosticJobParameter:
					return Properties.Resources.DiagnosticJobParameter;
                case MalClassType.MalDaqList:
                case MalClassType.MalOdt:
                case MalClassType.MalOdtEntry:
                case MalClassType.MalTransmissionClassGmLan:
                case MalClassType.MalDaqListCcp:
                case MalClassType.MalDaqListXcp:
                case MalClassType.MalDaqListXcpCan:
                case MalClassType.MalDaqListXcpPredefined:
					return Properties.Resources.DaqList;
                case MalClassType.MalCalibrationCcp:
					return Properties.Resources.CalibrationCcp16;
                case MalClassType.MalCalibrationXcp:
					return Properties.Resources.CalibrationXcp16;
                case MalClassType.MalPacket:
                case MalClassType.MalSignal:
					return Properties.Resources.Signal;
                case MalClassType.MalSignalCanDb:
					return Properties.Resources.CANChannel;
				case MalClassType.MalSignalKwpOnCan:
					return Properties.Resources.ProtocolKWP;
                case MalClassType.MalSignalCcp:
					return Properties.Resources.ProtocolXCPonCCP;
                case MalClassType.MalSignalXcp:
					return Properties.Resources.ProtocolXCP;
                case MalClassType.MalSignalXcpFx:
					return Properties.Resources.ProtocolTCPfx;
                case MalClassType.MalSignalUds:
					return Properties.Resources.ProtocolUDS;
                case MalClassType.MalSignalFlexRay:
					return Properties.Resources.ProtocolRAY;
                case MalClassType.MalSignalJ1939:
					return Properties.Resources.ProtocolJ1939;
                case MalClassType.MalSignalJ1939DiagnosticStatus:
				case MalClassType.MalSignalJ1939DiagnosticFmi:
				case MalClassType.MalSignalJ1939DiagnosticOc:
					return Properties.Resources.StatusSignal;
                case MalClassType.MalSignalGmLan:
					return Properties.Resources.ProtocolGML;
				case MalClassType.MalServiceXcpOnEthernet:
				case MalClassType.MalServiceXcpOnEthernetDisplay:
					return Properties.Resources.ServiceXCP;
				case MalClassType.MalService:
					return Properties.Resources.Communication1;
				case MalClassType.MalChannelLinkContainer:
					return Properties.Resources.SignalImport;
				case MalClassType.MalChannelLink:
					return Properties.Resources.SignalSource;
				case MalClassType.MalProjectSettings:
					return Properties.Resources.ProjectView;
				case MalClassType.MalProjectParameter:
					return Properties.Resources.ProjectView;
				default:
					return null;
            }
		}
		#endregion

		#endregion

		#region Caption

		#region public String Caption
		public string Caption
		{
			// Empty string when the "caption" parameter is absent.
			get { return GetValue(PARAMETER_CAPTION, String.Empty); }
			set { ChangeValue(PARAMETER_CAPTION, value); }
		}
		#endregion
		#region public String CreationCaption
		public string CreationCaption
        {
			// Empty string when unset; ComponentCaption and CreationName fall back to this value.
			get { return GetValue(PARAMETER_CREATION_CAPTION, String.Empty); }
			set { ChangeValue(PARAMETER_CREATION_CAPTION, value); }
        }
		#endregion
		#region public String ComponentCaption
		public string ComponentCaption
		{
			// Falls back to CreationCaption when unset. Example: creationCaption "Input" with no
			// componentCaption gives "Input"; with neither set, the result is empty.
			get { return GetValue(PARAMETER_COMPONENT_CAPTION, CreationCaption); }
			set { ChangeValue(PARAMETER_COMPONENT_CAPTION, value); }
		}
		#endregion
		#region public String CreationName
		public string CreationName
        {
			// Same fallback chain as ComponentCaption: creationName, then creationCaption, then an
			// empty string.
			get { return GetValue(PARAMETER_CREATION_NAME, CreationCaption); }
			set { ChangeValue(PARAMETER_CREATION_NAME, value); }
        }
		#endregion

		#endregion

		#region Description

		#region public String Description
		public string Description
		{
			// Empty string when the "description" parameter is absent; AddBaseTemplateData copies
			// it from the base when missing.
			get { return GetValue(PARAMETER_DESCRIPTION, String.Empty); }
			set { ChangeValue(PARAMETER_DESCRIPTION, value); }
		}
		#endregion

		#endregion

		#region ConfigurationClass

		#region public String ConfigurationClass =
		public string ConfigurationClass
		{
			get { return GetValue(PARAMETER_CONFIGURATION_CLASS, String.Empty); }
            set
            {
                // Null, empty or whitespace-only input removes the parameter instead of storing
                // it, so the getter returns an empty string and BuildRuntimeData then builds no
                // qualified class name.
                if(String.IsNullOrWhiteSpace(value))
                {
                    RemoveValue(PARAMETER_CONFIGURATION_CLASS);
                }
                else
                {
                    ChangeValue(PARAMETER_CONFIGURATION_CLASS, value);
                }
            }
        }
		#endregion
		#region public String BaseTemplateTypeId
		public string BaseTemplateTypeId
        {
			// Empty means no base template; BuildRuntimeData compares against String.Empty and
			// only then starts the inheritance merge.
			get { return GetValue(PARAMETER_BASE_TEMPLATE_TYPE_ID, String.Empty); }
			set { ChangeValue(PARAMETER_BASE_TEMPLATE_TYPE_ID, value); }
        }
		#endregion
		#region public Boolean AbstractClass
		public bool AbstractClass
        {
			// Abstract templates return early from BuildRuntimeData, are refused by
			// IsPossibleTemplateChild and are reported by Validate when used as a child.
			get { return GetValue(PARAMETER_ABSTRACT_CLASS, false); }
			set { ChangeValue(PARAMETER_ABSTRACT_CLASS, value); }
        }
		#endregion
		#region public Boolean BaseClass
		public bool BaseClass
		{
			get { return GetValue(PARAMETER_BASE_CLASS, false); }
			set { ChangeValue(PARAMETER_BASE_CLASS, value); }
		}
		#endregion
		#region public Boolean Visible
		public bool Visible
		{
			// Defaults to true when the "visible" parameter is absent.
			get { return GetValue(PARAMETER_VISIBLE, true); }
			set
			{
				// Making a virtual template visible throws; setting false is accepted in every
				// case.
				if (value && Virtual)
					throw new ParameterValueInvalidException(string.Format(Properties.Resources.VALUE_NOT_AVAILABLE));
				ChangeValue(PARAMETER_VISIBLE, value);
			}
		}
		#endregion
		#region public Boolean Internal
		public bool Internal
		{
			get { return GetValue(PARAMETER_INTERNAL, false); }
			set { ChangeValue(PARAMETER_INTERNAL, value); }
		}
		#endregion
		#region public Boolean Virtual
		public bool Virtual
		{
			get { return GetValue(PARAMETER_VIRTUAL, false); }
			set 
			{
				// Setting Virtual to true also writes visible=false directly through ChangeValue,
				// bypassing the Visible setter; setting it to false leaves visibility unchanged.
				ChangeValue(PARAMETER_VIRTUAL, value);
				if (value)
					ChangeValue(PARAMETER_VISIBLE, false);
			}
		}
		#endregion
		#region public String PasteNotification
		public string PasteNotification
		{
			get { return GetValue(PARAMETER_PASTE_NOTIFICATION, String.Empty); }
			set { ChangeValue(PARAMETER_PASTE_NOTIFICATION, value); }
		}
		#endregion
		#region public String SelectedNotification
		public string SelectedNotification
		{
			get { return GetValue(PARAMETER_SELECTED_NOTIFICATION, String.Empty); }
			set { ChangeValue(PARAMETER_SELECTED_NOTIFICATION, value); }
		}
		#endregion
		#region public Boolean ChannelNamesUnique
		public bool ChannelNamesUnique
		{
			get { return GetValue(PARAMETER_CHANNEL_NAMES_UNIQUE, false); }
			set { ChangeValue(PARAMETER_CHANNEL_NAMES_UNIQUE, value); }
		}
		#endregion
		#region public TemplateOptions Options
		public TemplateOptions Options
		{
			// TemplateOptions.None when the "options" parameter is absent.
			get { return GetValue(PARAMETER_OPTIONS, TemplateOptions.None); }
			set { ChangeValue(PARAMETER_OPTIONS, value); }
		}
		#endregion
		#region public String TypeRecognition
		/// <summary>
		/// Tells an explicitly empty recognition value apart from an absent one, which
		/// TypeRecognition cannot do. Example: absent gives false, "" gives true, "X" gives false.
		/// </summary>
		public bool HasEmptyTypeRecognition()
		{
			if (!HasValue(PARAMETER_TYPE_RECOGNITION))
				return false;
			return String.IsNullOrEmpty((String)GetValue(PARAMETER_TYPE_RECOGNITION));
		}
		public string TypeRecognition
		{
			get 
			{
				// Both an absent and an empty value fall back to TypeName, so a caller that must
				// detect the explicit empty case has to use HasEmptyTypeRecognition.
				if (!HasValue(PARAMETER_TYPE_RECOGNITION))
					return TypeName;
				string value = (String)GetValue(PARAMETER_TYPE_RECOGNITION);
				if (String.IsNullOrEmpty(value))
					return TypeName;
				return value;
			}
			set { ChangeValue(PARAMETER_TYPE_RECOGNITION, value); }
		}
		#endregion

		#region public MalPropertyList PropertyList
		public MalPropertyList PropertyList 
		{ 
			get 
			{ 
				// Linear scan of ChildList that returns the first MalPropertyList found, or null;
				// the list getters below use the same first-match pattern, so a second list of the
				// same type is not seen.
				foreach (ParamObject child in ChildList) 
					if (child is MalPropertyList) 
						return child as MalPropertyList; 
				
				return null; 
			} 
		} 
		#endregion
		#region public MalParameterList ParameterList
		public MalParameterList ParameterList 
		{ 
			get 
			{
				// First MalParameterList among the children, or null; it is scanned again on each
				// access.
				foreach (ParamObject child in ChildList) 
					if (child is MalParameterList) 
						return child as MalParameterList;

				return null; 
			} 
		} 
		#endregion
		#region public MalFunctionList FunctionList
		public MalFunctionList FunctionList 
		{ 
			get 
			{
				// First MalFunctionList among the children, or null; BuildRuntimeData reads it
				// twice per build.
				foreach (ParamObject child in ChildList)
					if (child is MalFunctionList) 
						return child as MalFunctionList;

				return null; 
			} 
		} 
		#endregion
		#region public MalCommandList CommandList
		public MalCommandList CommandList 
		{ 
			get 
			{
				// First MalCommandList among the children, or null.
				foreach (ParamObject child in ChildList)
					if (child is MalCommandList) 
						return child as MalCommandList;

				return null; 
			} 
		} 
		#endregion
		#region public MalExternalFormatList ExternalFormatList
		public MalExternalFormatList ExternalFormatList 
		{ 
			get 
			{
				// First MalExternalFormatList among the children, or null; the Move methods
				// reorder its ChildList directly.
				foreach (ParamObject child in ChildList)
					if (child is MalExternalFormatList) 
						return child as MalExternalFormatList;

				return null; 
			} 
		} 
		#endregion
		#region public MalTemplateChildList TemplateChildAndGroupList
		public MalTemplateChildList TemplateChildAndGroupList
		{
			get
			{
				// First MalTemplateChildList, the tree that holds child templates and child
				// groups; GetCompleteTemplateChildList flattens it into templateChildList.
				foreach (ParamObject child in ChildList)
					if (child is MalTemplateChildList)
						return child as MalTemplateChildList;

				return null;
			}
		}
		#endregion
		#region public MalUiTabLinkList UiLinkList
		public MalUiTabLinkList UiLinkList 
		{ 
			get 
			{
				// First MalUiTabLinkList among the children, or null; HasDialogTab and Init
				// iterate it.
				foreach (ParamObject child in ChildList)
					if (child is MalUiTabLinkList) 
						return child as MalUiTabLinkList;

				return null; 
			} 
		} 
		#endregion
		#region public Dictionary<String, MalProperty> PropertyMap
		public Dictionary<string, MalProperty> PropertyMap
        {
            // Null until BuildRuntimeData runs and still null afterwards for abstract templates;
            // it is rebuilt from scratch on each build.
            get { return propertyMap; }
        }
		#endregion
		#region public Dictionary<String, MalParameter> ParameterMap
		public Dictionary<string, MalParameter> ParameterMap
        {
            // Filled by BuildRuntimeData; MappingParameterList and GetKeyValueParameter enumerate
            // it, so they need a completed build.
            get { return parameterMap; }
        }
		#endregion
		#region public Dictionary<String, MalFunction> FunctionMap =
		public Dictionary<string, MalFunction> FunctionMap
		{
			get { return functionMap; }
        }
		#endregion
		#region public Dictionary<String, MalCommand> CommandMap
		public Dictionary<string, MalCommand> CommandMap
        {
            get { return commandMap; }
        }
		#endregion
		#region public Dictionary<String, MalExternalFormat> ExternalFormatMap
		public Dictionary<string, MalExternalFormat> ExternalFormatMap
        {
            get { return externalFormatMap; }
        }
		#endregion
		#region public List<MalTemplateChild> TemplateChildList
		/// <summary>
		/// Flattened cache of child entries, refreshed by Init, SetDefaultServiceTemplateChild,
		/// RemoveTemplateChild and Validate and appended to by the add methods; it may be null when
		/// no child list exists.
		/// </summary>
		public List<MalTemplateChild> TemplateChildList
        {
            get { return templateChildList; }
        }
		#endregion
		#region public MalSensorDefinition SensorDefinition
		public MalSensorDefinition SensorDefinition 
		{ 
			get 
			{
				// First MalSensorDefinition among the children; the sensor wrapper methods below
				// return defaults when it is null.
				foreach (ParamObject child in ChildList)
					if (child is MalSensorDefinition) 
						return child as MalSensorDefinition;

				return null; 
			} 
		} 
		#endregion
		#region public MalFormatDefinition FormatDefinition
		public MalFormatDefinition FormatDefinition 
		{ 
			get 
			{
				// First MalFormatDefinition among the children; BuildRuntimeData takes data-type
				// and direction properties from it.
				foreach (ParamObject child in ChildList)
					if (child is MalFormatDefinition) 
						return child as MalFormatDefinition;

				return null; 
			} 
		} 
		#endregion
		#region public MalSubPlugInDefinition SubPlugInDefinition
		public MalSubPlugInDefinition SubPlugInDefinition 
		{ 
			get 
			{
				foreach (ParamObject child in ChildList)
					if (child is MalSubPlugInDefinition) 
						return child as MalSubPlugInDefinition;

				return null; 
			} 
		} 
		#endregion
		#region public MalUiColumnConfiguration ColumnConfiguration
		public MalUiColumnConfiguration ColumnConfiguration 
		{ 
			get 
			{
				foreach (ParamObject child in ChildList)
					if (child is MalUiColumnConfiguration) 
						return child as MalUiColumnConfiguration;

				return null; 
			} 
		} 
		#endregion
		#region public Int32 MinSubSystemCount
		public int MinSubSystemCount
        {
            get
            {
				// Reports 0 when no child list exists; the value itself is kept on the child list,
				// not as a template parameter.
				if (TemplateChildAndGroupList == null)
                    return 0;
				return TemplateChildAndGroupList.MinChildNodeCount;
            }
            set
			{
				// The setter creates the child list on demand, then re-reads it and returns
				// silently if it still cannot be found; the same pattern recurs in the setters
				// below.
				if (TemplateChildAndGroupList == null)
					ChildList.Add(new MalTemplateChildList());
				if (TemplateChildAndGroupList == null)
					return;
				TemplateChildAndGroupList.MinChildNodeCount = value;
            }
        }
		#endregion
		#region public Int32 MaxSubSystemCount
		public int MaxSubSystemCount
		{
			get
			{
				// No child list gives the 65535 ceiling, and a stored larger value is reported as
				// 65535. Example: a stored 100000 reads as 65535, while the setter stores values
				// unclamped.
				if (TemplateChildAndGroupList == null)
					return maxSubSystemCountMax;
				if (TemplateChildAndGroupList.MaxChildNodeCount > maxSubSystemCountMax)
					return maxSubSystemCountMax;
				return TemplateChildAndGroupList.MaxChildNodeCount;
			}
			set
			{
				if (TemplateChildAndGroupList == null)
					ChildList.Add(new MalTemplateChildList());
				if (TemplateChildAndGroupList == null)
					return;
				TemplateChildAndGroupList.MaxChildNodeCount = value;
			}
		}
		#endregion
		#region public Int32 MaxChannelCount
		public int MaxChannelCount
		{
			get
			{
				// Returns the ceiling only when there is no child list; unlike MaxSubSystemCount,
				// a stored value is returned without clamping.
				if (TemplateChildAndGroupList == null)
					return maxSubSystemCountMax;
				return TemplateChildAndGroupList.MaxChannelCount;
			}
			set
			{
				if (TemplateChildAndGroupList == null)
					ChildList.Add(new MalTemplateChildList());
				if (TemplateChildAndGroupList == null)
					return;
				TemplateChildAndGroupList.MaxChannelCount = value;
			}
		}
		#endregion
        #region public String ChangeValidation
        public string ChangeValidation
		{
			get { return GetValue(PARAMETER_CHANGE_VALIDATION, String.Empty); }
			set { ChangeValue(PARAMETER_CHANGE_VALIDATION, value); }
		}
		#endregion
		#region public String ChangeComponentNotification
		public string ChangeComponentNotification
		{
			get 
			{
				// Empty string when no child list exists; the setter creates the list first, as in
				// the count setters.
				if (TemplateChildAndGroupList == null)
					return String.Empty;
				return TemplateChildAndGroupList.ChangeComponentNotification; 
			}
			set 
			{
				if (TemplateChildAndGroupList == null)
					ChildList.Add(new MalTemplateChildList());
				if (TemplateChildAndGroupList == null)
					return;
				TemplateChildAndGroupList.ChangeComponentNotification = value;
			}
		}
		#endregion
		#region public Int32 SymbolIndex
		public int SymbolIndex
		{
			// Plain field starting at -1; it is not stored as a template parameter, so Save does
			// not go through the parameter store for it.
			get { return symbolIndex; }
			set { symbolIndex = value; }
		}
		#endregion
		#region public MalTemplateChild DefaultServiceTemple
		public MalTemplateChild DefaultServiceTemplateChild
		{
			// Set by SetDefaultServiceTemplateChild or copied from a base template in
			// AddBaseTemplateData; null when neither found one.
			get { return defaultServiceTemplateChild; }
		}
		#region public Boolean SetDefaultServiceTemplateChild
		public bool SetDefaultServiceTemplateChild()
        {
			if (TemplateChildAndGroupList == null)
				return false;

            // As a side effect, refreshes the flattened child cache from the current child and
            // group tree.
            templateChildList = TemplateChildAndGroupList.GetCompleteTemplateChildList();

            foreach (MalTemplateChild child in templateChildList)
            {
				if (child.Template == null)
					continue;
				// A direct service child wins as soon as it is met in list order.
				if (child.Template.IsService())
				{
					defaultServiceTemplateChild = child;
					return true;
				}
				// Otherwise it searches mandatory children (MinCount of at least 1) recursively
				// and records the intermediate child here. Example: system, then device with
				// MinCount 1, then service: the system's default is the device entry and the
				// device's default is the service entry. When nothing is found, the earlier
				// default stays unchanged.
				if (child.MinCount >= 1 && child.Template.SetDefaultServiceTemplateChild())
				{
					defaultServiceTemplateChild = child;
					return true;
				}
            }
            return false;
        }
		#endregion

		#endregion

		#region public Boolean Init(MalDescription description)
		public bool Init(MalDescription description)
		{
			// Repeating Init with the same description returns true without doing any work;
			// because the description is assigned before the child loops, this holds even if an
			// earlier call returned false part-way.
			if (malDescription == description)
				return true;

			malDescription = description;

			if (AssemblyOwner == null)
				AssemblyOwner = description;

			// Class types are derived from the TypeId current at Init time.
			InitClassTypes();

			if (TemplateChildAndGroupList != null)
			{
				// Flattens groups so that every child entry, grouped or not, is initialized with
				// the same description; the first failure stops the loop and returns false.
				templateChildList = TemplateChildAndGroupList.GetCompleteTemplateChildList();
				foreach (MalTemplateChild child in templateChildList)
				{
					if (!child.Init(description))
						return false;
				}
			}
			if (UiLinkList != null)
			{
				foreach (MalUiTabLink uiLink in UiLinkList)
				{
					// UI links are resolved against the description's UiList; one failed link
					// makes Init return false.
					if (!uiLink.Init(description.UiList))
						return false;
				}
			}
			return true;
		}
		#endregion

		#region public Boolean BuildRuntimeData(MalClassList classList)
		public bool BuildRuntimeData(MalClassList classList)
		{
			// Abstract templates are skipped and count as success, leaving their maps in whatever
			// state they had, null if never built.
			if (AbstractClass)
				return true;

            // All maps are recreated on every call, so a rebuild after edits discards stale
            // entries and later FindX calls see only the new data.
            memberMap = new Dictionary<string, MalMember>();
            propertyMap = new Dictionary<string, MalProperty>();
            parameterMap = new Dictionary<string, MalParameter>();
            functionMap = new Dictionary<string, MalFunction>();
            commandMap = new Dictionary<string, MalCommand>();
            externalFormatMap = new Dictionary<string, MalExternalFormat>();
            templateChildMap = new Dictionary<string, MalTemplate>();
            uiLinkMap = new Dictionary<string, MalUiTabLink>();

            if (PropertyList != null)
            {
                foreach (MalProperty property in PropertyList)
                {
                    // Dictionary.Add throws ArgumentException on a repeated key, so two own
                    // properties with one name, or a property and a parameter sharing a name in
                    // memberMap, abort the build with an exception.
                    propertyMap.Add(property.Name, property);
                    memberMap.Add(property.Name, property);
                }
            }
            if (ParameterList != null)
            {
                foreach (MalParameter parameter in ParameterList)
                {
                    parameterMap.Add(parameter.Name, parameter);
                    memberMap.Add(parameter.Name, parameter);
                }
            }
			if (FunctionList != null)
			{
				foreach (MalFunction function in FunctionList)
				{
					// Functions enter memberMap in this first pass and functionMap in the
					// following separate pass over the same list.
					memberMap.Add(function.Name, function);
				}
			}
			if (FunctionList != null)
            {
                foreach (MalFunction function in FunctionList)
                {
                    functionMap.Add(function.Name, function);
                }
            }
            if (CommandList != null)
            {
                foreach (MalCommand command in CommandList)
                {
                    commandMap.Add(command.Name, command);
                }
            }
            if (ExternalFormatList != null)
            {
                foreach (MalExternalFormat format in ExternalFormatList)
                {
                    // External formats are keyed by TypeName, not Name, so two formats of one type
                    // collide.
                    externalFormatMap.Add(format.TypeName, format);
                }
            }
            if (templateChildList != null)
            {
                foreach (MalTemplateChild child in templateChildList)
                {
                    // Child templates are keyed by the entry's TypeId from the cache Init built;
                    // the map later lets AddBaseTemplateData and AddBaseTemplateGroup skip or
                    // reject inherited duplicates.
                    templateChildMap.Add(child.TypeId, child.Template);
                }
            }
			if (UiLinkList != null)
            {
                foreach (MalUiTabLink uiLink in UiLinkList)
                {
                    uiLinkMap.Add(uiLink.TypeId, uiLink);
                }
            }

			// The base merge runs after own members are registered, and AddBaseTemplateData only
			// adds names not yet present, so own definitions override inherited ones. A missing
			// direct base is only traced at Info level and the build continues.
			if (BaseTemplateTypeId != String.Empty)
            {
                MalTemplate templateBaseClass = FindBaseClass(BaseTemplateTypeId, malDescription.TemplateList);
                if (templateBaseClass != null)
                {
                    if (!AddBaseTemplateData(templateBaseClass, malDescription.TemplateList))
                        return false;
                }
                else
                {
                    IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "MAL",
                        "{0}: BaseTemplate {1} wurde nicht gefunden", TypeName, BaseTemplateTypeId);
                }
            }

            // Requires AssemblyOwner to be set, normally by Init. The qualified name joins
            // namespace and class, e.g. "Ns" and "Cfg" give "Ns.Cfg"; if either is empty, the
            // field keeps its earlier value, initially empty.
            configurationAssembly = AssemblyOwner.ConfigurationAssembly;
            if (AssemblyOwner.ConfigurationNamespace != String.Empty && ConfigurationClass != String.Empty)
                configurationClass = AssemblyOwner.ConfigurationNamespace + "." + ConfigurationClass;

            // Properties defined for the whole class type are added last, and only for names that
            // no own or inherited member has taken.
            MalClass malClass = classList.FindClass(ClassType);
            if (malClass != null)
            {
                foreach (MalProperty property in malClass.PropertyList)
                {
                    if (!memberMap.ContainsKey(property.Name))
                    {
                        memberMap.Add(property.Name, property);
                        propertyMap.Add(property.Name, property);
                    }
                }
            }
            // The format definition builds its own data first; then its data-type, direction,
            // input and output properties are registered under fixed names unless a property of
            // that name exists. The check looks only at propertyMap while memberMap.Add still
            // throws if a non-property member already uses the name.
            if (FormatDefinition != null)
            {
                FormatDefinition.BuildRuntimeData();
                if (!propertyMap.ContainsKey("DataTypeValue"))
                {
                    MalPropertyDataType property = FormatDefinition.DataTypeProperty;
                    memberMap.Add("DataTypeValue", property);
                    propertyMap.Add("DataTypeValue", property);
                }
                if (!propertyMap.ContainsKey("DataDirectionValue"))
                {
                    MalPropertyInt32 property = FormatDefinition.DataDirectionProperty;
                    memberMap.Add("DataDirectionValue", property);
                    propertyMap.Add("DataDirectionValue", property);
                }
                if (!propertyMap.ContainsKey("Input"))
                {
                    MalPropertyBoolean property = FormatDefinition.InputProperty;
                    memberMap.Add("Input", property);
                    propertyMap.Add("Input", property);
                }
                if (!propertyMap.ContainsKey("Output"))
                {
                    MalPropertyBoolean property = FormatDefinition.OutputProperty;
                    memberMap.Add("Output", property);
                    propertyMap.Add("Output", property);
                }
            }
            if (SensorDefinition != null)
            {
                // The sensor-mode property is handled like the format properties; range and
                // physical-range entries are created fresh with only a notification set.
                SensorDefinition.BuildRuntimeData();
                if (!propertyMap.ContainsKey("SensorModeValue"))
                {
                    MalPropertySensorMode property = SensorDefinition.SensorModeProperty;
                    memberMap.Add("SensorModeValue", property);
                    propertyMap.Add("SensorModeValue", property);
                }
                if (SensorDefinition.SensorRangeNotification != String.Empty && !propertyMap.ContainsKey("SensorRange"))
                {
                    MalPropertyDouble property = new MalPropertyDouble();
                    property.Notification = SensorDefinition.SensorRangeNotification;
                    // These two entries go into propertyMap only, so FindProperty finds them while
                    // FindMember does not.
                    propertyMap.Add("SensorRange", property);
                }
                if (SensorDefinition.PhysicalRangeNotification != String.Empty && !propertyMap.ContainsKey("PhysicalRange"))
                {
                    MalPropertyDouble property = new MalPropertyDouble();
                    property.Notification = SensorDefinition.PhysicalRangeNotification;
                    propertyMap.Add("PhysicalRange", property);
                }
            }
			return true;
		}
		#endregion
		#region private Boolean AddBaseTemplateData(MalTemplate baseTemplate)
		/// <summary>
		/// Each call merges one ancestor and then recurses to that ancestor's own base, adding only
		/// what is still missing, so nearer ancestors take precedence. Only the parameters listed
		/// below are inherited; others such as visible, options or abstractClass are not.
		/// </summary>
		private bool AddBaseTemplateData(MalTemplate baseTemplate, List<MalTemplate> templateList)
        {
            // parameters
            if (!HasValue(PARAMETER_CAPTION) && baseTemplate.HasValue(PARAMETER_CAPTION))
                AddValue(PARAMETER_CAPTION, baseTemplate.GetValue(PARAMETER_CAPTION));
            // AddValue is used only when the key is absent here, so an own value, even an empty
            // one, is never overwritten.
            if (!HasValue(PARAMETER_CREATION_CAPTION) && baseTemplate.HasValue(PARAMETER_CREATION_CAPTION))
                AddValue(PARAMETER_CREATION_CAPTION, baseTemplate.GetValue(PARAMETER_CREATION_CAPTION));
            if (!HasValue(PARAMETER_DESCRIPTION) && baseTemplate.HasValue(PARAMETER_DESCRIPTION))
                AddValue(PARAMETER_DESCRIPTION, baseTemplate.GetValue(PARAMETER_DESCRIPTION));
            if (!HasValue(PARAMETER_SYMBOL) && baseTemplate.HasValue(PARAMETER_SYMBOL))
                AddValue(PARAMETER_SYMBOL, baseTemplate.GetValue(PARAMETER_SYMBOL));
            if (!HasValue(PARAMETER_CONFIGURATION_CLASS) && baseTemplate.HasValue(PARAMETER_CONFIGURATION_CLASS))
                AddValue(PARAMETER_CONFIGURATION_CLASS, baseTemplate.GetValue(PARAMETER_CONFIGURATION_CLASS));

            // Notification, priority, info level and channel-name uniqueness are inherited the
            // same way as the caption values above.
            if (!HasValue(PARAMETER_SELECTED_NOTIFICATION) && baseTemplate.HasValue(PARAMETER_SELECTED_NOTIFICATION))
	            AddValue(PARAMETER_SELECTED_NOTIFICATION, baseTemplate.GetValue(PARAMETER_SELECTED_NOTIFICATION));
            if (!HasValue(PARAMETER_DEFAULT_PRIORITY) && baseTemplate.HasValue(PARAMETER_DEFAULT_PRIORITY))
                AddValue(PARAMETER_DEFAULT_PRIORITY, baseTemplate.GetValue(PARAMETER_DEFAULT_PRIORITY));
            if (!HasValue(PARAMETER_INFO_LEVEL) && baseTemplate.HasValue(PARAMETER_INFO_LEVEL))
                AddValue(PARAMETER_INFO_LEVEL, baseTemplate.GetValue(PARAMETER_INFO_LEVEL));
            if (!HasValue(PARAMETER_CHANNEL_NAMES_UNIQUE) && baseTemplate.HasValue(PARAMETER_CHANNEL_NAMES_UNIQUE))
                AddValue(PARAMETER_CHANNEL_NAMES_UNIQUE, baseTemplate.GetValue(PARAMETER_CHANNEL_NAMES_UNIQUE));

            // PropertyList
            if (baseTemplate.PropertyList != null)
            {
                // Inherited properties are skipped when the name is already in propertyMap;
                // memberMap.Add can still throw if an own parameter or function uses that name.
                foreach (MalProperty property in baseTemplate.PropertyList)
                {
                    if (!propertyMap.ContainsKey(property.Name))
                    {
                        propertyMap.Add(property.Name, property);
                        memberMap.Add(property.Name, property);
                    }
                }
            }

            // ParameterList
            if (baseTemplate.ParameterList != null)
            {
                // Inherited parameters follow the same rule, keyed on parameterMap.
                foreach (MalParameter parameter in baseTemplate.ParameterList)
                {
                    if (!parameterMap.ContainsKey(parameter.Name))
                    {
                        parameterMap.Add(parameter.Name, parameter);
                        memberMap.Add(parameter.Name, parameter);
                    }
                }
            }
			// FunctionList
			if (baseTemplate.FunctionList != null)
			{
				foreach (MalFunction function in baseTemplate.FunctionList)
				{
					// Functions join memberMap only when no member of any kind has the name;
					// functionMap is filled in its own pass below, keyed on functionMap alone.
					if (!memberMap.ContainsKey(function.Name))
					{
						memberMap.Add(function.Name, function);
					}
				}
			}
			// FunctionList
			if (baseTemplate.FunctionList != null)
            {
                foreach (MalFunction function in baseTemplate.FunctionList)
                {
                    // Because this pass checks only functionMap, a base function can enter
                    // functionMap even when memberMap already holds a different member of that
                    // name.
                    if (!functionMap.ContainsKey(function.Name))
                    {
                        functionMap.Add(function.Name, function);
                    }
                }
            }
            // CommandList
            if (baseTemplate.CommandList != null)
            {
                foreach (MalCommand command in baseTemplate.CommandList)
                {
                    // Commands are keyed by name in commandMap only; they never enter memberMap.
                    if (!commandMap.ContainsKey(command.Name))
                    {
                        commandMap.Add(command.Name, command);
                    }
                }
            }
            // ExternalFormatList
            if (baseTemplate.ExternalFormatList != null)
            {
                foreach (MalExternalFormat format in baseTemplate.ExternalFormatList)
                {
                    // Formats are keyed by TypeName, matching the own-format registration in
                    // BuildRuntimeData.
                    if (!externalFormatMap.ContainsKey(format.TypeName))
                    {
                        externalFormatMap.Add(format.TypeName, format);
                    }
                }
            }
			// TemplateChildAndGroupList																// only for subsystems
			if (baseTemplate.TemplateChildAndGroupList != null)
            {
                // Inherited child entries are attached to this template's own child tree, creating
                // the tree if needed, so later flattening and Save include them.
                foreach (MalPoolObject child in baseTemplate.TemplateChildAndGroupList)
				{
					if (child is MalTemplateChild)
					{
						MalTemplateChild templateChild = child as MalTemplateChild;
						// The base's child object itself, not a copy made here, is added; entries
						// whose TypeId is already mapped are skipped silently, while duplicate
						// groups are an error.
						if (!templateChildMap.ContainsKey(templateChild.TypeId))
						{
							templateChildMap.Add(templateChild.TypeId, templateChild.Template);
							if (templateChildList == null)
								templateChildList = new List<MalTemplateChild>();
							templateChildList.Add(templateChild);
							if (TemplateChildAndGroupList == null)
								ChildList.Add(new MalTemplateChildList());
							if (TemplateChildAndGroupList == null)
								return false;
							TemplateChildAndGroupList.ChildList.Add(child);
						}
					}
					else if (child is MalTemplateChildGroup)
					{
						// Groups are merged all-or-nothing by AddBaseTemplateGroup; a rejected
						// group makes the whole build fail.
						if (!AddBaseTemplateGroup(child as MalTemplateChildGroup))
							return false;
					}
                }
            }
            // UiLinkList
            if (baseTemplate.UiLinkList != null)
            {
                foreach (MalUiTabLink uiLink in baseTemplate.UiLinkList)
                {
                    if (!uiLinkMap.ContainsKey(uiLink.TypeId))
                    {
                        uiLinkMap.Add(uiLink.TypeId, uiLink);
                        // AddUiLink also calls SetModified, so inheriting a UI link marks this
                        // template as modified.
                        AddUiLink(uiLink);
                    }
                }
            }
            // DefaultServiceTemplate
            if (baseTemplate.defaultServiceTemplateChild != null)
            {
                // Any non-null base default replaces the current one, and the recursion continues
                // upward, so the most distant ancestor that has a default decides the final value.
                defaultServiceTemplateChild = baseTemplate.defaultServiceTemplateChild;
            }

            // FormatDefinition
            if (FormatDefinition == null && baseTemplate.FormatDefinition != null)
                childList.Add(baseTemplate.FormatDefinition);

            // An ancestor with no base of its own ends the chain successfully.
            if (baseTemplate.BaseTemplateTypeId == String.Empty)
                return true;

            // Further ancestors are found by exact, case-sensitive TypeId match; a missing
            // ancestor here returns false and so fails BuildRuntimeData, whereas a missing direct
            // base only logs.
            baseTemplate = FindBaseClass(baseTemplate.BaseTemplateTypeId, templateList);
            if (baseTemplate == null)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "MAL",
                        "{0}: Basisklasse nicht gefunden", TypeName);
                return false;
            }
            return AddBaseTemplateData(baseTemplate, templateList);
        }
        #endregion

        #region public Void LoadSettings(String pathName)
        public void LoadSettings(String pathName)
        {
            // The path is concatenated as given, so pathName needs a trailing separator; "dir/"
            // with type "Abc" gives "dir/Abc.IMS".
            String fileName = pathName + TypeName + ".IMS";
            if (!File.Exists(fileName))
            {
                // A missing file yields fresh settings; every exit path applies the template's
                // DefaultPriority to the settings object.
                settings = new MalTemplateSettings();
                settings.DefaultPriority = DefaultPriority;         // updates settings priority
                return;
            }
            try
            {
                XmlModelReader modelReader = new XmlModelReader(fileName, ModelVersion);
                // Any read or cast failure is swallowed and replaced by fresh settings, so a
                // corrupt file loses its stored values silently.
                settings = (MalTemplateSettings)modelReader.Read(MalPoolObject.Factory);
                settings.DefaultPriority = DefaultPriority;         // updates settings priority
            }
            catch (Exception)
            {
                settings = new MalTemplateSettings();
                settings.DefaultPriority = DefaultPriority;         // updates settings priority
            }
        }
        #endregion
        #region public Void SaveSettings(String pathName)
        public void SaveSettings(String pathName)
        {
            // Settings without any parameters are not written, so an existing file is left
            // untouched in that case.
            if (settings.ParamList.Count <= 0)
                return;

            // Unlike Save, no directory separator is appended here, so pathName must already end
            // with one.
            String fileName = pathName + TypeName + ".IMS";
            XmlModelWriter modelWriter = new XmlModelWriter(fileName, DocumentType.MalTemplateSettings, ModelVersion);
            modelWriter.Write(settings);
        }
        #endregion

        #region public ConfigurationPriority Priority
        public ConfigurationPriority Priority
        {
            // Reads the settings object, which starts as a new instance, so it works before
            // LoadSettings but holds no loaded values yet.
            get { return settings.Priority; }
            set { settings.Priority = value; }
        }
        #endregion
        #region public ConfigurationPriority DefaultPriority
        public ConfigurationPriority DefaultPriority
        {
            // Standard when the "defaultPriority" parameter is absent; LoadSettings copies this
            // value into the settings.
            get { return GetValue(PARAMETER_DEFAULT_PRIORITY, ConfigurationPriority.Standard); }
            set { ChangeValue(PARAMETER_DEFAULT_PRIORITY, value); }
        }
        #endregion
        #region public String PriorityString
        public string PriorityString
        {
            get { return settings.PriorityString; }
            set { settings.PriorityString = value; }
        }
        #endregion
        #region public Int32 InfoLevel
        public int InfoLevel
        {
            // Defaults to 1 when unset; AddBaseTemplateData copies the value from the base when
            // missing here.
            get { return GetValue(PARAMETER_INFO_LEVEL, 1); }
            set { ChangeValue(PARAMETER_INFO_LEVEL, value); }
        }
        #endregion
        #region public String RefTypeName
        public string RefTypeName
        {
            // Falls back to TypeName when unset.
            get { return GetValue(PARAMETER_REF_TYPE_NAME, TypeName); }
            set { ChangeValue(PARAMETER_REF_TYPE_NAME, value); }
        }
        #endregion
        #region public String SourceType
        public string SourceType
        {
            get { return GetValue(PARAMETER_SOURCE_TYPE, String.Empty); }
            set { ChangeValue(PARAMETER_SOURCE_TYPE, value); }
        }
        #endregion
        #region public Boolean ReferencePart
        public bool ReferencePart
        {
            get
            {
                // True for systems, slots, devices, every connector variant listed, ECUs, FlexRay
                // frames and the listed CAN and J1939 message types; every other class type gives
                // false.
                switch (ClassType)
                {
                    case MalClassType.MalSystem:
                    case MalClassType.MalSlot:
                    case MalClassType.MalDevice:
                    case MalClassType.MalConnector:
                    case MalClassType.MalSystemAcquisition:
                    case MalClassType.MalSystemLogger:
                    case MalClassType.MalConnectorCan:
                    case MalClassType.MalConnectorLin:
                    case MalClassType.MalConnectorKLine:
                    case MalClassType.MalConnectorEth:
                    case MalClassType.MalConnectorFlexRay:
					case MalClassType.MalConnectorCanFd:
                    case MalClassType.MalEcu:
                    case MalClassType.MalFrameFlexRay:
                    case MalClassType.MalMessageCanDb:
                    case MalClassType.MalMessageCanDbMasked:
                    case MalClassType.MalMessageJ1939:
                    case MalClassType.MalMessageJ1939Diagnostic:
                        return true;
                    default:
                        return false;
                }
            }
        }
        #endregion

        #region public String DefaultTemplateFileName
        public String DefaultTemplateFileName
        {
            get
            {
                // The directory is used as a prefix without adding a separator; "appdata/" and
                // type "Abc" give "appdata/Abc.dmt". Requires Init.
                return String.Format("{0}{1}.dmt", malDescription.ApplicationDataDirectory, TypeName);
            }
        }
        #endregion

		#region public MalTemplate FindBaseClass(String typeId, List<MalTemplate> templateList)
		public MalTemplate FindBaseClass(string typeId, List<MalTemplate> templateList)
        {
            // Exact, case-sensitive TypeId match and the first hit wins, unlike BaseTemplate and
            // BaseTemplateTypeName, which ignore case.
            foreach (MalTemplate template in templateList)
                if (typeId == template.TypeId)
                    return template;
            return null;
        }
		#endregion
		#region public Boolean HasDialogTab(IMalNodeIPEmotion ipeNode, Int32 tabIndex)
		public bool HasDialogTab(IMalNodeIPEmotion ipeNode, int tabIndex)
		{
			if (UiLinkList == null)
				return false;
			foreach (MalUiTabLink uiLink in UiLinkList)
			{
				// Only the first link whose tab has the requested global index decides, through
				// its UI condition evaluated on the node; later links with the same index are not
				// consulted.
				if (tabIndex != uiLink.UiTab.GlobalTabDialogIndex)
					continue;
				return uiLink.UiTab.UiCondition.IsTrue(ipeNode);
			}
			return false;
		}
		#endregion
		#region public MalMember FindMember(String memberName)
		public MalMember FindMember(string memberName)
		{
			MalMember member;
			// Requires BuildRuntimeData, since memberMap is null before it; an unknown name gives
			// null instead of throwing.
			if (!memberMap.TryGetValue(memberName, out member))
				return null;
			return member;
		}
		#endregion
		#region public MalProperty FindProperty(String propertyName)
		public MalProperty FindProperty(string propertyName)
		{
            MalProperty property;
            // Also reaches properties inherited from base templates, the MalClassList and the
            // format and sensor definitions, because BuildRuntimeData merged them into
            // propertyMap.
            if (!propertyMap.TryGetValue(propertyName, out property))
                return null;
            return property;
        }
		#endregion
		#region public MalParameter FindParameter(String parameterName)
		public MalParameter FindParameter(string parameterName)
		{
            MalParameter parameter;
            if (!parameterMap.TryGetValue(parameterName, out parameter))
                return null;
            return parameter;
        }
		#endregion
		#region public MalFunction FindFunction(String functionName)
		public MalFunction FindFunction(string functionName)
        {
            MalFunction function;
            // Same lookup pattern on functionMap, which holds own and inherited functions.
            if (functionMap.TryGetValue(functionName, out function))
                return function;
            return null;
        }
		#endregion
		#region public MalCommand FindCommand(String commandName)
		public MalCommand FindCommand(string commandName)
        {
            MalCommand command;
            if (commandMap.TryGetValue(commandName, out command))
                return command;
            return null;
        }
		#endregion
		#region public MalTemplate FindChild(String childTypeId, Boolean withDescendant)
		public MalTemplate FindChild(string childTypeId, bool withDescendant)
		{
			if (templateChildList == null)
				return null;
			// Case-insensitive TypeId match over the flattened direct child list only; the
			// matching entry's Template is returned.
			foreach (MalTemplateChild child in templateChildList)
			{
				if (String.Compare(childTypeId, child.TypeId, true) == 0)
					return child.Template;
			}
			return null;
		}
		#endregion
		#region public MalTemplate FindChild(String childTypeName)
		public MalTemplate FindChild(string childTypeName)
		{
			if (templateChildList == null)
				return null;
			foreach (MalTemplateChild child in templateChildList)
			{
				// Same search by TypeName, also ignoring case.
				if (String.Compare(childTypeName, child.TypeName, true) == 0)
					return child.Template;
			}
			return null;
		}
		#endregion
		#region public MalTemplate FindChildFromClass(MalClassType classType, Boolean withDescendant)
		public MalTemplate FindChildFromClass(MalClassType classType, bool withDescendant)
		{
			if (templateChildList == null)
				return null;

			// Depth-first: each direct child is checked, then its descendants when withDescendant
			// is set, before the next sibling. Example: children A (ECU with protocol P) and B
			// (protocol) searched for protocol return P from under A.
			foreach (MalTemplateChild templateChild in templateChildList)
			{
				if (classType == templateChild.Template.ClassType)
					return templateChild.Template;

				if (withDescendant)
				{
					MalTemplate template = templateChild.Template.FindChildFromClass(classType, true);
					if (template != null)
						return template;
				}
			}
			return null;
		}
		#endregion
		#region public MalTemplateChild FindTemplateChildFromClass(MalClassType classType, Boolean withDescendant)
		public MalTemplateChild FindTemplateChildFromClass(MalClassType classType, bool withDescendant)
		{
			if (templateChildList == null)
				return null;

			// Same depth-first order as FindChildFromClass, returning the child entry rather than
			// its template.
			foreach (MalTemplateChild templateChild in templateChildList)
			{
				if (classType == templateChild.Template.ClassType)
					return templateChild;

				if (withDescendant)
				{
					MalTemplateChild templateChild2 = templateChild.Template.FindTemplateChildFromClass(classType, true);
					if (templateChild2 != null)
						return templateChild2;
				}
			}
			return null;
		}
		#endregion
		#region public MalTemplateChild FindTemplateChildFromClassAndUser(MalClassType classType, String userTypeId)
		public MalTemplateChild FindTemplateChildFromClassAndUser(MalClassType classType, string userTypeId)
		{
			if (templateChildList == null)
				return null;

			foreach (MalTemplateChild templateChild in templateChildList)
			{
				// Prefers a direct child whose class and user type id (ignoring case) both match;
				// otherwise it falls back to the first direct child of that class regardless of
				// user id.
				if (classType == templateChild.Template.ClassType && string.Compare(userTypeId, templateChild.Template.UserTypeId, true) == 0)
					return templateChild;
			}

			return FindTemplateChildFromClass(classType, false);
		}
		#endregion
		#region public MalTemplateChild FindTemplateChildFromMaskedClass(MalClassType classType, Int32 classMask)
		public MalTemplateChild FindTemplateChildFromMaskedClass(MalClassType classType, int classMask)
		{
			if (templateChildList == null)
				return null;

			// Only masked bits are compared, among direct children. Example: class 0x1234 with
			// mask 0x00FF gives 0x34 and matches any child whose class type has low byte 0x34.
			int maskedClassType = (int)classType & classMask;

			foreach (MalTemplateChild templateChild in templateChildList)
			{
				int templateClassType = (int)templateChild.Template.ClassType & classMask;
				if (maskedClassType == templateClassType)
					return templateChild;
			}
			return null;
		}
		#endregion
		#region public MalTemplateChild FindTemplateChild(String childTypeId)
		public MalTemplateChild FindTemplateChild(string childTypeId)
		{
			if (templateChildList == null)
				return null;
			// Returns the entry rather than its template; same case-insensitive TypeId rule as
			// FindChild.
			foreach (MalTemplateChild child in templateChildList)
			{
				if (String.Compare(childTypeId, child.TypeId, true) == 0)
					return child;
			}
			return null;
		}
		#endregion
		#region public MalTemplate FindEcu(ProtocolTypes protocolType)
		public MalTemplate FindEcu(ProtocolTypes protocolType)
		{
			if (templateChildList == null)
				return null;

			// Returns the first direct ECU child that offers a direct protocol child for every
			// flag set in protocolType. Example: CCP plus UDS requires both protocol children; no
			// flags set returns the first ECU.
			foreach (MalTemplateChild templateChild in templateChildList)
			{
				if (templateChild.Template.ClassType != MalClassType.MalEcu)
					continue;

				if ((protocolType & ProtocolTypes.FreeRunning) != 0 && templateChild.Template.FindChildFromClass(MalClassType.MalProtocolFreerunning, false) == null)
					continue;
				if ((protocolType & ProtocolTypes.CCP) != 0 && templateChild.Template.FindChildFromClass(MalClassType.MalProtocolCcp, false) == null)
					continue;
				if ((protocolType & ProtocolTypes.XCPonCAN) != 0 && templateChild.Template.FindChildFromClass(MalClassType.MalProtocolXcpCan, false) == null)
					continue;
				if ((protocolType & ProtocolTypes.XCPonUDP) != 0 && templateChild.Template.FindChildFromClass(MalClassType.MalProtocolXcpUdp, false) == null)
					continue;
				if ((protocolType & ProtocolTypes.XCPonTCP) != 0 && templateChild.Template.FindChildFromClass(MalClassType.MalProtocolXcpTcp, false) == null)
					continue;
				if ((protocolType & ProtocolTypes.XCPonTCPfx) != 0 && templateChild.Template.FindChildFromClass(MalClassType.MalProtocolXcpTcpFx, false) == null)
					continue;
				if ((protocolType & ProtocolTypes.XCPonFlexRay) != 0 && templateChild.Template.FindChildFromClass(MalClassType.MalProtocolXcpFlexRay, false) == null)
					continue;
				if ((protocolType & ProtocolTypes.KWPonCAN) != 0 && templateChild.Template.FindChildFromClass(MalClassType.MalProtocolKwpOnCan, false) == null)
					continue;
				if ((protocolType & ProtocolTypes.UDS) != 0 && templateChild.Template.FindChildFromClass(MalClassType.MalProtocolUds, false) == null)
					continue;
				if ((protocolType & ProtocolTypes.LIN) != 0 && templateChild.Template.FindChildFromClass(MalClassType.MalProtocolLin, false) == null)
					continue;
				if ((protocolType & ProtocolTypes.J1939) != 0 && templateChild.Template.FindChildFromClass(MalClassType.MalProtocolJ1939, false) == null)
					continue;
				if ((protocolType & ProtocolTypes.GMLan) != 0 && templateChild.Template.FindChildFromClass(MalClassType.MalProtocolGmLan, false) == null)
					continue;
				return templateChild.Template;
			}
			return null;
		}
		#endregion
		#region public MalPropertyDouble GetSampleRateProperty()
		public MalPropertyDouble GetSampleRateProperty()
		{
			// The cast succeeds on null but throws InvalidCastException if a "SampleRate" property
			// of another type exists. When none is found here, children are searched depth-first
			// in list order.
			MalPropertyDouble property = (MalPropertyDouble)FindProperty("SampleRate");
			if (property != null)
				return property;

			if (templateChildList == null)
				return null;

			foreach (MalTemplateChild templateChild in templateChildList)
			{
				property = templateChild.Template.GetSampleRateProperty();
				if (property != null)
					return property;
			}
			return null;
		}
		#endregion

		#region private Boolean AddBaseTemplateGroup(MalTemplateChildGroup baseTemplateChildGroup)
		private bool AddBaseTemplateGroup(MalTemplateChildGroup baseTemplateChildGroup)
		{
			// check identity
			foreach (MalPoolObject child2 in baseTemplateChildGroup.ChildList)
			{
				if (child2 is MalTemplateChildGroup && child2.Name == baseTemplateChildGroup.Name)
				{
					IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL",
						"{0}: Child-Group {1} ist mehrfach definiert", TypeName, child2.Name);
					return false;
				}
			}
			// This local shadows the field; "this." below refers to the template's cache. Every
			// child is checked for a TypeId clash before anything is changed, so a rejection
			// leaves this template untouched.
			List<MalTemplateChild> templateChildList = baseTemplateChildGroup.GetCompleteTemplateChildList();
			foreach (MalTemplateChild child in templateChildList)
			{
				if (templateChildMap.ContainsKey(child.TypeId))
				{
					IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL",
						"{0}: Child {1} ist mehrfach definiert", TypeName, child.TypeName);
					return false;
				}
			}
			// add group
			if (TemplateChildAndGroupList == null)
				ChildList.Add(new MalTemplateChildList());
			if (TemplateChildAndGroupList == null)
				return false;
			// The group object is attached to this template's tree, and its flattened children are
			// added to the map and cache so lookups see them.
			TemplateChildAndGroupList.ChildList.Add(baseTemplateChildGroup);
			// add childs
			if (this.templateChildList == null)
				this.templateChildList = new List<MalTemplateChild>();
			foreach (MalTemplateChild child in templateChildList)
			{
				templateChildMap.Add(child.TypeId, child.Template);
				this.templateChildList.Add(child);
			}
			return true;
		}
		#endregion
		#region public MalDataType GetDefaultDataType()
		public MalDataType GetDefaultDataType()
		{
			if (FormatDefinition == null || FormatDefinition.DataTypeList.Count <= 0)
				return null;

			// The first data type in the format definition is the default, which is why the
			// data-type move methods below change what this returns.
			return (MalDataType)FormatDefinition.DataTypeList[0];
		}
		#endregion
		#region public MalDataType FindDataType(DataType newDataType)
		public MalDataType FindDataType(DataType newDataType)
		{
			if (FormatDefinition == null)
				return null;
			// Returns the first entry whose DataType equals the requested one, or null when none
			// matches or no format definition exists.
			foreach (MalDataType dataType in FormatDefinition.DataTypeList)
			{
				if (dataType.DataType == newDataType)
					return dataType;
			}
			return null;
		}
		#endregion
		#region public MalSensorMode GetDefaultSensorMode()
		public MalSensorMode GetDefaultSensorMode()
		{
			if (SensorDefinition == null)
				return null;

			// Null when the template has no sensor definition; otherwise the choice is made by the
			// sensor definition.
			return SensorDefinition.GetDefaultSensorMode();
		}
		#endregion
		#region public Boolean FindSensorRangeByMin(SensorMode mode, Double minValue, Double maxValue, String unit, out Double newMinValue, out Double newMaxValue, out String newUnit)
		public bool FindSensorRangeByMin(SensorMode mode, double minValue, double maxValue, string unit, out double newMinValue, out double newMaxValue, out string newUnit)
		{
			// The sensor wrappers share this shape: without a sensor definition the out values
			// become 0 and the empty string and the result is false; otherwise the call is passed
			// on unchanged.
			if (SensorDefinition == null)
			{
				newMinValue = 0;
				newMaxValue = 0;
				newUnit = String.Empty;
				return false;
			}
			return SensorDefinition.FindSensorByMin(mode, minValue, maxValue, unit, out newMinValue, out newMaxValue, out newUnit);
		}
		#endregion
		#region public Boolean FindSensorRangeByMax(SensorMode mode, Double minValue, Double maxValue, String unit, out Double newMinValue, out Double newMaxValue, out String newUnit)
		public bool FindSensorRangeByMax(SensorMode mode, double minValue, double maxValue, string unit, out double newMinValue, out double newMaxValue, out string newUnit)
		{
			if (SensorDefinition == null)
			{
				newMinValue = 0;
				newMaxValue = 0;
				newUnit = String.Empty;
				return false;
			}
			return SensorDefinition.FindSensorByMax(mode, minValue, maxValue, unit, out newMinValue, out newMaxValue, out newUnit);
		}
		#endregion
		#region public Boolean FindSensorRangeByUnit(SensorMode mode, Double minValue, Double maxValue, String unit, out Double newMinValue, out Double newMaxValue)
		public bool FindSensorRangeByUnit(SensorMode mode, double minValue, double maxValue, string unit, out double newMinValue, out double newMaxValue)
		{
			if (SensorDefinition == null)
			{
				newMinValue = 0;
				newMaxValue = 0;
				return false;
			}
			return SensorDefinition.FindSensorByUnit(mode, minValue, maxValue, unit, out newMinValue, out newMaxValue);
		}
		#endregion
		#region public Boolean FindSensorRangeByMode(SensorMode mode, Double minValue, Double maxValue, String unit, out Double newMinValue, out Double newMaxValue, out String newUnit)
		public bool FindSensorRangeByMode(SensorMode mode, double minValue, double maxValue, string unit, out double newMinValue, out double newMaxValue, out string newUnit)
		{
			if (SensorDefinition == null)
			{
				newMinValue = 0;
				newMaxValue = 0;
				newUnit = String.Empty;
				return false;
			}
			return SensorDefinition.FindSensorByMode(mode, minValue, maxValue, unit, out newMinValue, out newMaxValue, out newUnit);
		}
		#endregion

		#region public Boolean FindBestSensorRange(SensorMode mode, Double minValue, Double maxValue, String unit, out SensorMode newMode, out Double newMinValue, out Double newMaxValue)
		public bool FindBestSensorRange(SensorMode mode, double minValue, double maxValue, string unit, out SensorMode newMode, out double newMinValue, out double newMaxValue)
		{
			if (SensorDefinition == null)
			{
				newMode = SensorMode.Undefined;
				newMinValue = 0;
				newMaxValue = 0;
				return false;
			}
			// Single-mode variant; with no sensor definition the mode out value becomes Undefined.
			return SensorDefinition.FindBestSensorRange(mode, minValue, maxValue, unit, out newMode, out newMinValue, out newMaxValue);
		}
		#endregion
		#region public Boolean FindBestSensorRange(IList<SensorMode> modes, Double minValue, Double maxValue, String unit, out SensorMode newMode, out Double newMinValue, out Double newMaxValue)
		public bool FindBestSensorRange(IList<SensorMode> modes, double minValue, double maxValue, string unit, out SensorMode newMode, out double newMinValue, out double newMaxValue)
		{
			if (SensorDefinition == null)
			{
				newMode = SensorMode.Undefined;
				newMinValue = 0;
				newMaxValue = 0;
				return false;
			}
			// Variant taking a list of candidate modes; the choice among them is made by the
			// sensor definition.
			return SensorDefinition.FindBestSensorRange(modes, minValue, maxValue, unit, out newMode, out newMinValue, out newMaxValue);
		}
		#endregion
		#region public Boolean FindMaxSensorRange(SensorMode mode, Double minValue, Double maxValue, out SensorMode newMode, out Double newMinValue, out Double newMaxValue)
		public bool FindMaxSensorRange(SensorMode mode, double minValue, double maxValue, out SensorMode newMode, out double newMinValue, out double newMaxValue)
		{
			if (SensorDefinition == null)
			{
				newMode = SensorMode.Undefined;
				newMinValue = 0;
				newMaxValue = 0;
				return false;
			}
			// With no sensor definition, Undefined and zeros are returned with false, as in the
			// other wrappers.
			return SensorDefinition.FindMaxSensorRange(mode, minValue, maxValue, out newMode, out newMinValue, out newMaxValue);
		}
		#endregion
		#region public Boolean FindMaxSensorRange(IList<SensorMode> modes, Double minValue, Double maxValue, out SensorMode newMode, out Double newMinValue, out Double newMaxValue)
		public bool FindMaxSensorRange(IList<SensorMode> modes, double minValue, double maxValue, out SensorMode newMode, out double newMinValue, out double newMaxValue)
		{
			if (SensorDefinition == null)
			{
				newMode = SensorMode.Undefined;
				newMinValue = 0;
				newMaxValue = 0;
				return false;
			}
			return SensorDefinition.FindMaxSensorRange(modes, minValue, maxValue, out newMode, out newMinValue, out newMaxValue);
		}
		#endregion

		#region public Boolean HasSensorSupply()
		public bool HasSensorSupply()
		{
			// False without a sensor definition, otherwise the sensor definition decides.
			if (SensorDefinition == null)
				return false;
			return SensorDefinition.HasSensorSupply();
		}
		#endregion
		#region public Double GetDefaultSensorSupply()
		public double GetDefaultSensorSupply()
		{
			// Returns 0 when there is no sensor definition.
			if (SensorDefinition == null)
				return 0;
			return SensorDefinition.GetDefaultSensorSupply();
		}
		#endregion
		#region public Boolean FindSensorSupply(Double value)
		public bool FindSensorSupply(double value)
		{
			if (SensorDefinition == null)
				return false;
			return SensorDefinition.FindSensorSupply(value);
		}
		#endregion
		#region public Boolean CanBeInput()
		public bool CanBeInput()
		{
			MalFormatDefinition formatDefinition = FormatDefinition;
			if (formatDefinition == null)
				return false;
			// A format that allows both directions counts as input; no format definition means
			// false.
			return (formatDefinition.Input || formatDefinition.InputOutput);
		}
		#endregion
		#region public Boolean CanBeOutput()
		public bool CanBeOutput()
		{
			MalFormatDefinition formatDefinition = FormatDefinition;
			if (formatDefinition == null)
				return false;
			// Mirrors CanBeInput for the output direction.
			return (formatDefinition.Output || formatDefinition.InputOutput);
		}
		#endregion
		#region public Boolean CanBeCyclicOrEventControlled()
		public bool CanBeCyclicOrEventControlled()
		{
			// True only when a "Cyclic" property exists, own or inherited, and is writable; it
			// needs BuildRuntimeData to have run.
			MalProperty property = FindProperty("Cyclic");// special, this method is only misused for data channels
			if (property == null)
				return false;
			if (property.ReadOnly)
				return false;
			return true;
		}
		#endregion
		#region public Boolean IsNoValueValueFixed()
		public bool IsNoValueValueFixed()
		{
			MalFormatDefinition formatDefinition = FormatDefinition;
			if (formatDefinition == null)
				return false;
			// False when there is no format definition.
			return formatDefinition.NoValueValueFixed;
		}
		#endregion
		#region public IMalNodeExtension CreateMalNodeExtension()
		public IMalNodeExtension CreateMalNodeExtension()
        {
            // Both the assembly and the qualified class name come from BuildRuntimeData, so
            // without a build this returns null.
            if (configurationAssembly == null)
                return null;
            if (configurationClass == String.Empty)
                return null;
            try
            {
                // Assembly.CreateInstance returns null when the type is not found; a failure in
                // the constructor or a failed cast is caught, traced at Info level and turned into
                // null.
                return (IMalNodeExtension)configurationAssembly.CreateInstance(configurationClass);
            }
            catch (Exception exception)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "MAL_POOL",
                        "Error creating MalNodeExtension {0}-{1}: {2}", Name, configurationClass, exception.ToString());
                return null;
            }
        }
        #endregion

        #region public List<MalParameter> MappingParameterList
        public List<MalParameter> MappingParameterList
        {
            get
            {
                // check additional property
                List<MalParameter> parameterList = new List<MalParameter>();
                // Parameters flagged for mapping win; the name-based pass runs only when none is
                // flagged. A new list is built on each access and it needs ParameterMap from a
                // build.
                foreach (MalParameter parameter in ParameterMap.Values)
                {
                    if (parameter.Mapping == true)
                        parameterList.Add(parameter);
                }
                if (parameterList.Count > 0)
                    return parameterList;

                // fallback: old templates or templates with false mapping
                foreach (MalParameter parameter in ParameterMap.Values)
                {
                    // The fallback is a case-sensitive substring match. Example:
                    // "deviceSerialNumber" does not contain "serialNumber" because of the capital
                    // S, while "serialNumberA" does.
                    if (parameter.Name.Contains("serialNumber") || parameter.Name.Contains("frontNumber"))
                        parameterList.Add(parameter);
                }
                return parameterList;
            }
        }
        #endregion
        #region public MalParameter GetKeyValueParameter(Int32 keyValueIndex)
        public MalParameter GetKeyValueParameter(int keyValueIndex)
        {
            // Returns the first parameter, in dictionary enumeration order, with the given
            // key-value index, or null.
            foreach (MalParameter parameter in ParameterMap.Values)
            {
                if (parameter.KeyValueIndex == keyValueIndex)
                    return parameter;
            }
            return null;
        }
        #endregion
        #region public MalFunctionList ScriptFunctionList
        public MalFunctionList ScriptFunctionList
        {
            get
            {
                // Reads the .ISD file on every access and returns a new list each time; a missing
                // file or any read failure yields null.
                String fileName = MalDescription.FindFile(TypeName + ".ISD");
                if (String.IsNullOrEmpty(fileName))
                    return null;
                try
                {
                    XmlModelReader modelReader = new XmlModelReader(fileName, ModelVersion);
                    return (MalFunctionList)modelReader.Read(MalPoolObject.Factory);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        #endregion

        #region public String ClassIdTypeName
        public String ClassIdTypeName
        {
            get
            {
                // Enum name of ClassType, or its number when the value has no named member.
                return ClassType.ToString();
            }
        }
        #endregion
        #region protected override void TypeIdChanged(String oldTypeId, String newTypeId)
        protected override void TypeIdChanged(String oldTypeId, String newTypeId)
        {
            // Without a description there are no other templates to update.
            if(malDescription == null)
                return;

            foreach(MalTemplate template in malDescription.TemplateList)
            {
                // Rewrites, ignoring case, every template whose base id equals the old id, and in
                // each template only the first child entry that references it.
                if(String.Compare(template.BaseTemplateTypeId, oldTypeId, true) == 0)
                {
                    template.BaseTemplateTypeId = newTypeId;
                } 
                if(template.TemplateChildAndGroupList != null)
                {
                    List<MalTemplateChild> templateChildList = template.TemplateChildAndGroupList.GetCompleteTemplateChildList();
                    foreach(MalTemplateChild templateChild in templateChildList)
                    {
                        if(String.Compare(oldTypeId, templateChild.TypeId, true) == 0)
                        {
                            templateChild.TypeId = newTypeId;
                            break;
                        }
                    }
                }
            }
        }
        #endregion
        #region protected override void TypeNameChanged(String oldTypeName, String newTypeName)
        protected override void TypeNameChanged(String oldTypeName, String newTypeName)
        {
            if(malDescription == null)
                return;

            // Only child-entry names are rewritten here; base references are stored by TypeId and
            // are not affected by a name change.
            foreach(MalTemplate template in malDescription.TemplateList)
            {
                if(template.TemplateChildAndGroupList != null)
                {
                    List<MalTemplateChild> templateChildList = template.TemplateChildAndGroupList.GetCompleteTemplateChildList();
                    foreach(MalTemplateChild templateChild in templateChildList)
                    {
                        if(String.Compare(oldTypeName, templateChild.TypeName, true) == 0)
                        {
                            templateChild.TypeName = newTypeName;
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        #region public String BaseTemplateTypeName
        public String BaseTemplateTypeName
        {
            get
            {
                if(malDescription == null)
                    return String.Empty;

                // Resolves the base id to a name ignoring case; no description or no match gives
                // an empty string.
                foreach(MalTemplate template in malDescription.TemplateList)
                {
                    if(String.Compare(BaseTemplateTypeId, template.TypeId, true) == 0)
                        return template.TypeName;
                }
                return String.Empty;
            }
            set
            {
                // Null or empty removes the base reference. A name without a matching template
                // leaves the reference unchanged without error; the lookup needs a description.
                if(String.IsNullOrEmpty(value))
                {
                    RemoveValue(PARAMETER_BASE_TEMPLATE_TYPE_ID);
                    return;
                }

                foreach(MalTemplate template in malDescription.TemplateList)
                {
                    if(String.Compare(value, template.TypeName, true) == 0)
                    {
                        BaseTemplateTypeId = template.TypeId;
                        return;
                    }
                }
            }
        }
        #endregion
        #region private MalTemplate BaseTemplate
        private MalTemplate BaseTemplate
        {
            get
            {
                // Resolves the base id ignoring case; Validate follows this chain to detect loops.
                if(String.IsNullOrEmpty(BaseTemplateTypeId))
                    return null;

                if(malDescription == null)
                    return null;

                foreach(MalTemplate template in malDescription.TemplateList)
                {
                    if(String.Compare(BaseTemplateTypeId, template.TypeId, true) == 0)
                        return template;
                }
                return null;
            }
        }
        #endregion

        #region public String AcquisitionClass
        public String AcquisitionClass
        {
            // Empty string when the "acquisitionClass" parameter is absent.
            get { return GetValue(PARAMETER_ACQUISITION_CLASS, String.Empty); }
            set { ChangeValue(PARAMETER_ACQUISITION_CLASS, value); }
        }
        #endregion
        #region public String AcquisitionBaseClass
        public String AcquisitionBaseClass
        {
            // Plain field, not a template parameter, starting empty.
            get { return aquisitionBaseClass; }
            set
            {
                aquisitionBaseClass = value;
            }
        }
        #endregion

        #region public Boolean CanHavePropertyList()
        public Boolean CanHavePropertyList()
        {
            // Configurations cannot carry a property list; every other template can.
            return !IsConfiguration();
        }
        #endregion
        #region public Boolean AddProperty(MalProperty property)
        public Boolean AddProperty(MalProperty property)
        {
            // The list is created on demand. The new property reaches PropertyMap and FindProperty
            // only after BuildRuntimeData runs again.
            if(this.PropertyList == null)
            {
                this.AddChild(new MalPropertyList());
                if(this.PropertyList == null)
                    return false;
            }
            this.PropertyList.AddChild(property);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean RemoveProperty(MalProperty property)
        public Boolean RemoveProperty(MalProperty property)
        {
            if(this.PropertyList == null)
                return false;
            // Returns true whenever a list exists, whether or not the property was in it, and
            // marks the template modified.
            this.PropertyList.RemoveChild(property);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean AddParameter(MalParameter parameter)
        public Boolean AddParameter(MalParameter parameter)
        {
            if(this.ParameterList == null)
            {
                // Same on-demand creation as AddProperty; ParameterMap is refreshed only by a new
                // build.
                this.AddChild(new MalParameterList());
                if(this.ParameterList == null)
                    return false;
            }
            this.ParameterList.AddChild(parameter);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean RemoveParameter(MalParameter parameter)
        public Boolean RemoveParameter(MalParameter parameter)
        {
            if(this.ParameterList == null)
                return false;
            // Returns true whenever a list exists, as RemoveProperty does.
            this.ParameterList.RemoveChild(parameter);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean AddFunction(MalFunction function)
        public Boolean AddFunction(MalFunction function)
        {
            if(this.FunctionList == null)
            {
                // Same pattern as the parameter methods; functionMap and memberMap change only on
                // rebuild.
                this.AddChild(new MalFunctionList());
                if(this.FunctionList == null)
                    return false;
            }
            this.FunctionList.AddChild(function);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean RemoveFunction(MalFunction function)
        public Boolean RemoveFunction(MalFunction function)
        {
            if(this.FunctionList == null)
                return false;
            // Returns true whenever a function list exists.
            this.FunctionList.RemoveChild(function);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean AddCommand(MalCommand command)
        public Boolean AddCommand(MalCommand command)
        {
            if(CommandList == null)
            {
                // Commands enter commandMap only after the next BuildRuntimeData.
                AddChild(new MalCommandList());
                if(CommandList == null)
                    return false;
            }
            CommandList.AddChild(command);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean RemoveCommand(MalCommand command)
        public Boolean RemoveCommand(MalCommand command)
        {
            if(CommandList == null)
                return false;
            // Returns true whenever a command list exists.
            CommandList.RemoveChild(command);
            SetModified();
            return true;
        }
        #endregion

        #region public Boolean AddExternalFormat(MalExternalFormat format)
        public Boolean AddExternalFormat(MalExternalFormat format)
        {
            if(ExternalFormatList == null)
            {
                // The list is created on demand; externalFormatMap changes only on rebuild.
                AddChild(new MalExternalFormatList());
                if(ExternalFormatList == null)
                    return false;
            }
            ExternalFormatList.AddChild(format);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean MoveUpExternalFormat(MalExternalFormat formatToMove)
        public Boolean MoveUpExternalFormat(MalExternalFormat formatToMove)
        {
            if(ExternalFormatList == null)
                return false;
            // Starts at index 1, so the first format cannot move up; not found or already first
            // returns false. Example: moving the format at index 2 places it at index 1.
            for(int i = 1; i < ExternalFormatList.ChildList.Count; i++)
            {
                MalExternalFormat format = (MalExternalFormat)ExternalFormatList.ChildList[i];
                if(format == formatToMove)
                {
                    ExternalFormatList.ChildList.RemoveAt(i);
                    ExternalFormatList.ChildList.Insert(i-1, formatToMove);
                    SetModified();
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region public Boolean MoveDownExternalFormat(MalExternalFormat formatToMove)
        public Boolean MoveDownExternalFormat(MalExternalFormat formatToMove)
        {
            if(ExternalFormatList == null)
                return false;
            // Stops before the last index, so the last format cannot move down.
            for(int i = 0; i < ExternalFormatList.ChildList.Count-1; i++)
            {
                MalExternalFormat format = (MalExternalFormat)ExternalFormatList.ChildList[i];
                if(format == formatToMove)
                {
                    ExternalFormatList.ChildList.RemoveAt(i);
                    ExternalFormatList.ChildList.Insert(i+1, formatToMove);
                    SetModified();
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region public Boolean RemoveExternalFormat(MalExternalFormat format)
        public Boolean RemoveExternalFormat(MalExternalFormat format)
        {
            if(ExternalFormatList == null)
                return false;
            // Returns true whenever a format list exists.
            ExternalFormatList.RemoveChild(format);
            SetModified();
            return true;
        }
        #endregion

        #region public Boolean IsPossibleTemplateChild(MalTemplate template)
        public Boolean IsPossibleTemplateChild(MalTemplate template)
        {
            // Checks run in order: self and abstract templates are refused first, then the
            // configuration and system rules, the link-container rule and finally duplicates.
            if(template == this)
                return false;
            if(template.AbstractClass)
                return false;

            // A configuration accepts only systems, and a system is accepted only under a
            // configuration.
            if(this.IsConfiguration())
                return template.IsSystem();
            if(template.IsSystem())
                return false;

			// A channel link container accepts only channel links or further containers.
			if (this.IsChannelLinkContainer() && !template.IsChannelLink() && !template.IsChannelLinkContainer())
				return false;

			if (this.TemplateChildAndGroupList == null)
                return true;

            // The duplicate check ignores case and covers grouped children through the flattened
            // list.
            List<MalTemplateChild> templateChildList = this.TemplateChildAndGroupList.GetCompleteTemplateChildList();
            foreach(MalTemplateChild templateChild in templateChildList)
            {
                if(String.Compare(template.TypeId, templateChild.TypeId, true) == 0)
                    return false;
            }
            return true;
        }
        #endregion
        #region public Boolean AddNewTemplateChild(MalTemplate template)
        public Boolean AddNewTemplateChild(MalTemplate template)
        {
            // Does not call IsPossibleTemplateChild, so callers must check first. The new entry's
            // TypeId is not set here; Validate later copies it from the template, and
            // templateChildMap changes only on rebuild.
            if(TemplateChildAndGroupList == null)
            {
                this.AddChild(new MalTemplateChildList());
                if(TemplateChildAndGroupList == null)
                    return false;
            }
            if(this.templateChildList == null)
                this.templateChildList = new List<MalTemplateChild>();

            MalTemplateChild templateChild = new MalTemplateChild();
            templateChild.Template = template;
            TemplateChildAndGroupList.AddChild(templateChild);
            this.templateChildList.Add(templateChild);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean AddTemplateChildGroup(MalTemplateChildGroup childGroup)
        public Boolean AddTemplateChildGroup(MalTemplateChildGroup childGroup)
        {
            // The group's children are not added to the flattened cache here; they appear after
            // the next re-flatten, such as in Init, SetDefaultServiceTemplateChild or
            // RemoveTemplateChild.
            if(TemplateChildAndGroupList == null)
            {
                this.AddChild(new MalTemplateChildList());
                if(TemplateChildAndGroupList == null)
                    return false;
            }
            TemplateChildAndGroupList.AddChild(childGroup);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean MoveUpTemplateChild(MalTemplateChild childToMove)
        public Boolean MoveUpTemplateChild(MalTemplateChild childToMove)
        {
            if(childToMove.Parent == null)
                return false;
            // Moves the entry one slot within its parent's raw ChildList, which is either the top
            // child list or a group, so a neighbouring group counts as one slot. The flattened
            // cache is not refreshed.
            if(childToMove.Parent is MalPoolObject)
            {
                MalPoolObject parentPoolObject = childToMove.Parent as MalPoolObject;
                for(int i = 1; i < parentPoolObject.ChildList.Count; i++)
                {
                    MalPoolObject child = (MalPoolObject)parentPoolObject.ChildList[i];
                    if(child is MalTemplateChild)
                    {
                        MalTemplateChild templateChild = (MalTemplateChild)child;
                        if(templateChild == childToMove)
                        {
                            parentPoolObject.ChildList.RemoveAt(i);
                            parentPoolObject.ChildList.Insert(i-1, childToMove);
                            SetModified();
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
        #region public Boolean MoveUpTemplateChildGroup(MalTemplateChildGroup groupToMove)
        public Boolean MoveUpTemplateChildGroup(MalTemplateChildGroup groupToMove)
        {
            if(groupToMove.Parent == null)
                return false;
            // Same one-slot move for a group inside its parent's ChildList; index 0 cannot move
            // up.
            if(groupToMove.Parent is MalPoolObject)
            {
                MalPoolObject parentPoolObject = groupToMove.Parent as MalPoolObject;
                for(int i = 1; i < parentPoolObject.ChildList.Count; i++)
                {
                    MalPoolObject child = (MalPoolObject)parentPoolObject.ChildList[i];
                    if(child is MalTemplateChildGroup)
                    {
                        MalTemplateChildGroup templateChildGroup = (MalTemplateChildGroup)child;
                        if(templateChildGroup == groupToMove)
                        {
                            parentPoolObject.ChildList.RemoveAt(i);
                            parentPoolObject.ChildList.Insert(i-1, groupToMove);
                            SetModified();
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
        #region public Boolean MoveDownTemplateChild(MalTemplateChild childToMove)
        public Boolean MoveDownTemplateChild(MalTemplateChild childToMove)
        {
            if(childToMove.Parent == null)
                return false;
            // Mirror of MoveUpTemplateChild; the last slot cannot move down.
            if(childToMove.Parent is MalPoolObject)
            {
                MalPoolObject parentPoolObject = childToMove.Parent as MalPoolObject;
                for(int i = 0; i < parentPoolObject.ChildList.Count-1; i++)
                {
                    MalPoolObject child = (MalPoolObject)parentPoolObject.ChildList[i];
                    if(child is MalTemplateChild)
                    {
                        MalTemplateChild templateChild = (MalTemplateChild)child;
                        if(templateChild == childToMove)
                        {
                            parentPoolObject.ChildList.RemoveAt(i);
                            parentPoolObject.ChildList.Insert(i+1, childToMove);
                            SetModified();
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
        #region public Boolean MoveDownTemplateChildGroup(MalTemplateChildGroup groupToMove)
        public Boolean MoveDownTemplateChildGroup(MalTemplateChildGroup groupToMove)
        {
            if(groupToMove.Parent == null)
                return false;
            // Mirror of MoveUpTemplateChildGroup; the last slot cannot move down.
            if(groupToMove.Parent is MalPoolObject)
            {
                MalPoolObject parentPoolObject = groupToMove.Parent as MalPoolObject;
                for(int i = 0; i < parentPoolObject.ChildList.Count-1; i++)
                {
                    MalPoolObject child = (MalPoolObject)parentPoolObject.ChildList[i];
                    if(child is MalTemplateChildGroup)
                    {
                        MalTemplateChildGroup templateChildGroup = (MalTemplateChildGroup)child;
                        if(templateChildGroup == groupToMove)
                        {
                            parentPoolObject.ChildList.RemoveAt(i);
                            parentPoolObject.ChildList.Insert(i+1, groupToMove);
                            SetModified();
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
        #region public Boolean RemoveTemplateChild(MalTemplateChild child)
        public Boolean RemoveTemplateChild(MalTemplateChild child)
        {
            // Removes the entry from whichever parent holds it, then re-flattens so the cache no
            // longer lists it.
            if(child.Parent == null)
                return false;
            ((ParamObject)child.Parent).RemoveChild(child);
            if(TemplateChildAndGroupList != null)
                templateChildList = TemplateChildAndGroupList.GetCompleteTemplateChildList();
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean RemoveTemplateChildGroup(MalTemplateChildGroup childGroup)
        public Boolean RemoveTemplateChildGroup(MalTemplateChildGroup childGroup)
        {
            // Unlike RemoveTemplateChild, the flattened cache is not rebuilt here, so the group's
            // children stay cached until the next re-flatten.
            if(childGroup.Parent == null)
                return false;
            ((ParamObject)childGroup.Parent).RemoveChild(childGroup);
            SetModified();
            return true;
        }
        #endregion

        #region public Boolean AddUiLink(MalUiTabLink uiTabLink)
        public Boolean AddUiLink(MalUiTabLink uiTabLink)
        {
            // Used both for editing and for inherited links in AddBaseTemplateData; the list is
            // created on demand.
            if(UiLinkList == null)
            {
                this.AddChild(new MalUiTabLinkList());
                if(UiLinkList == null)
                    return false;
            }
			UiLinkList.AddChild(uiTabLink);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean IsPossibleNewUiLink(MalUiTab uiTab)
        public Boolean IsPossibleNewUiLink(MalUiTab uiTab)
        {
            // Configurations take no UI links; otherwise a tab may be linked once, compared by
            // TypeId ignoring case.
            if(this.IsConfiguration())
                return false;
            if(this.UiLinkList == null)
                return true;

            foreach(MalUiTabLink uiLink in this.UiLinkList)
            {
                if(String.Compare(uiLink.TypeId, uiTab.TypeId, true) == 0)
                    return false;
            }
            return true;
        }
        #endregion
        #region public Boolean AddNewUiLink(MalUiTab uiTab)
        public Boolean AddNewUiLink(MalUiTab uiTab)
        {
            // Wraps the tab in a new link; the link's TypeId is filled in later by Validate from
            // its tab.
            if(UiLinkList == null)
            {
                this.AddChild(new MalUiTabLinkList());
                if(UiLinkList == null)
                    return false;
            }
			MalUiTabLink uiLink = new MalUiTabLink();
			uiLink.UiTab = uiTab;
            UiLinkList.AddChild(uiLink);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean RemoveUiLink(MalUiTabLink uiLink)
        public Boolean RemoveUiLink(MalUiTabLink uiLink)
        {
            if(UiLinkList == null)
                return false;
            // Returns true whenever a link list exists.
            UiLinkList.RemoveChild(uiLink);
            SetModified();
            return true;
        }
        #endregion

        #region public Boolean AddUiColumn(MalUiColumn newColumn)
        public Boolean AddUiColumn(MalUiColumn newColumn)
        {
            // Creates both the column configuration and its column list on demand before
            // appending.
            if(ColumnConfiguration == null)
            {
                this.AddChild(new MalUiColumnConfiguration());
                if(ColumnConfiguration == null)
                    return false;
            }
            if(ColumnConfiguration.UiColumnList == null)
            {
                ColumnConfiguration.AddChild(new MalUiColumnList());
                if(ColumnConfiguration.UiColumnList == null)
                    return false;
            }
            ColumnConfiguration.UiColumnList.AddChild(newColumn);
            SetModified();
            return true;
        }
        #endregion

        #region public Boolean AddDataType(MalDataType type)
        public Boolean AddDataType(MalDataType type)
        {
            // Appends to the end, so the first added type stays the default reported by
            // GetDefaultDataType until reordered.
            if(this.FormatDefinition == null)
            {
                this.AddChild(new MalFormatDefinition());
                if(this.FormatDefinition == null)
                    return false;
            }
            this.FormatDefinition.DataTypeList.Add(type);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean MoveUpDataType(MalDataType typeToMove)
        public Boolean MoveUpDataType(MalDataType typeToMove)
        {
            if(FormatDefinition == null)
                return false;
            // Moving an entry to index 0 makes it the new default data type.
            for(int i = 1; i < FormatDefinition.DataTypeList.Count; i++)
            {
                MalDataType type = (MalDataType)FormatDefinition.DataTypeList[i];
                if(type == typeToMove)
                {
                    FormatDefinition.DataTypeList.RemoveAt(i);
                    FormatDefinition.DataTypeList.Insert(i-1, typeToMove);
                    SetModified();
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region public Boolean MoveDownDataType(MalDataType typeToMove)
        public Boolean MoveDownDataType(MalDataType typeToMove)
        {
            if(FormatDefinition == null)
                return false;
            // The last entry cannot move down; not found returns false.
            for(int i = 0; i < FormatDefinition.DataTypeList.Count-1; i++)
            {
                MalDataType type =(MalDataType)FormatDefinition.DataTypeList[i];
                if(type == typeToMove)
                {
                    FormatDefinition.DataTypeList.RemoveAt(i);
                    FormatDefinition.DataTypeList.Insert(i+1, typeToMove);
                    SetModified();
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region public Boolean RemoveDataType(MalDataType type)
        public Boolean RemoveDataType(MalDataType type)
        {
            if(this.FormatDefinition == null)
                return false;
            // Returns true whenever a format definition exists, even if the type was not in the
            // list.
            this.FormatDefinition.DataTypeList.Remove(type);
            SetModified();
            return true;
        }
        #endregion

        #region public Boolean AddSensorMode(MalSensorMode mode)
        public Boolean AddSensorMode(MalSensorMode mode)
        {
            // The sensor definition is created on demand and the mode appended to its mode list.
            if(this.SensorDefinition == null)
            {
                this.AddChild(new MalSensorDefinition());
                if(this.SensorDefinition == null)
                    return false;
            }
            this.SensorDefinition.SensorModeList.ModeList.Add(mode);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean MoveUpSensorMode(MalSensorMode modeToMove)
        public Boolean MoveUpSensorMode(MalSensorMode modeToMove)
        {
            if(SensorDefinition == null)
                return false;
            // Same index-1 start as the other move-up methods.
            for(int i = 1; i < SensorDefinition.SensorModeList.ModeList.Count; i++)
            {
                MalSensorMode mode = (MalSensorMode)SensorDefinition.SensorModeList.ModeList[i];
                if(mode == modeToMove)
                {
                    SensorDefinition.SensorModeList.ModeList.RemoveAt(i);
                    SensorDefinition.SensorModeList.ModeList.Insert(i-1, modeToMove);
                    SetModified();
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region public Boolean MoveDownSensorMode(MalSensorMode modeToMove)
        public Boolean MoveDownSensorMode(MalSensorMode modeToMove)
        {
            if(SensorDefinition == null)
                return false;
            // Same last-index limit as the other move-down methods.
            for(int i = 0; i < SensorDefinition.SensorModeList.ModeList.Count-1; i++)
            {
                MalSensorMode mode =(MalSensorMode)SensorDefinition.SensorModeList.ModeList[i];
                if(mode == modeToMove)
                {
                    SensorDefinition.SensorModeList.ModeList.RemoveAt(i);
                    SensorDefinition.SensorModeList.ModeList.Insert(i+1, modeToMove);
                    SetModified();
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region public Boolean RemoveSensorMode(MalSensorMode mode)
        public Boolean RemoveSensorMode(MalSensorMode mode)
        {
            if(SensorDefinition == null)
                return false;
            // Returns true whenever a sensor definition exists.
            SensorDefinition.SensorModeList.ModeList.Remove(mode);
            SetModified();
            return true;
        }
        #endregion

        #region public Boolean AddSensorRange(MalSensorMode mode, MalSensorRange range)
        public Boolean AddSensorRange(MalSensorMode mode, MalSensorRange range)
        {
            // The mode need not belong to this template, yet SetModified marks this template as
            // changed.
            if(mode.SensorRangeList == null)
            {
                mode.AddChild(new MalSensorRangeList());
                if(mode.SensorRangeList == null)
                    return false;
            }
            mode.SensorRangeList.AddChild(range);
            SetModified();
            return true;
        }
        #endregion
        #region public Boolean MoveUpSensorRange(MalSensorRange rangeToMove)
        public Boolean MoveUpSensorRange(MalSensorRange rangeToMove)
        {
            // Expects the chain range, then range list, then sensor mode; any other parent shape
            // returns false.
            if(rangeToMove.Parent == null)
                return false;
            if(rangeToMove.Parent.Parent == null)
                return false;
            if(!(rangeToMove.Parent.Parent is MalSensorMode))
                return false;
            MalSensorMode mode = (MalSensorMode)rangeToMove.Parent.Parent;
            for(int i = 1; i < mode.SensorRangeList.ChildList.Count; i++)
            {
                MalSensorRange range = (MalSensorRange)mode.SensorRangeList.ChildList[i];
                if(range == rangeToMove)
                {
                    mode.SensorRangeList.ChildList.RemoveAt(i);
                    mode.SensorRangeList.ChildList.Insert(i-1, rangeToMove);
                    SetModified();
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region public Boolean MoveDownSensorRange(MalSensorRange rangeToMove)
        public Boolean MoveDownSensorRange(MalSensorRange rangeToMove)
        {
            // Same parent checks as MoveUpSensorRange.
            if(rangeToMove.Parent == null)
                return false;
            if(rangeToMove.Parent.Parent == null)
                return false;
            if(!(rangeToMove.Parent.Parent is MalSensorMode))
                return false;
            MalSensorMode mode = (MalSensorMode)rangeToMove.Parent.Parent;
            for(int i = 0; i < mode.SensorRangeList.ChildList.Count-1; i++)
            {
                MalSensorRange range = (MalSensorRange)mode.SensorRangeList.ChildList[i];
                if(range == rangeToMove)
                {
                    mode.SensorRangeList.ChildList.RemoveAt(i);
                    mode.SensorRangeList.ChildList.Insert(i+1, rangeToMove);
                    SetModified();
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region public Boolean RemoveSensorRange(MalSensorRange range)
        public Boolean RemoveSensorRange(MalSensorRange range)
        {
            if(SensorDefinition == null)
                return false;
            // Same parent checks; after removal, an empty range list leads to clearing the mode's
            // whole child list, so the empty list object is dropped as well.
            if(range.Parent == null || range.Parent.Parent == null || !(range.Parent.Parent is MalSensorMode))
                return false;
            MalSensorMode mode = (MalSensorMode)range.Parent.Parent;
            mode.SensorRangeList.RemoveChild(range);
            if(mode.SensorRangeList.ChildList.Count <= 0)
                mode.ClearChildList();
            SetModified();
            return true;
        }
        #endregion

        #region public override Boolean Validate()
        public override Boolean Validate()
        {
            // Errors are accumulated and checking continues after each, so one run reports all
            // problems found; the result is false if any check failed.
            Boolean noError = true;

            if(!base.Validate())
            {
                noError = false;
            }
            // Concrete templates of types for which IsOwnSymbolSuggested is true need a non-blank
            // CreationCaption.
            if(!AbstractClass && String.IsNullOrWhiteSpace(CreationCaption) && IsOwnSymbolSuggested())
            {
                AddValidationError(MalPoolValidationErrorType.CREATION_NAME_INVALID, String.Empty);
                noError = false;
            }

            // Requires Init, since malDescription is read. Reaching this template again along the
            // base chain is a cycle; more steps than there are templates means a loop further up.
            // Example: A to B to C to B never reaches A, so the count stops it.
            int loopCount = 0;
            int templateCount = malDescription.TemplateList.Count;
            MalTemplate malTemplateLoop = BaseTemplate;
            while(malTemplateLoop != null)
            {
                if(malTemplateLoop == this)
                {
                    AddValidationError(MalPoolValidationErrorType.WRONG_CLASS_AS_BASE_CLASS, String.Empty);
                    noError = false;
                    break;
                }
                loopCount++;
                if(loopCount > templateCount)
                {
                    AddValidationError(MalPoolValidationErrorType.WRONG_CLASS_AS_BASE_CLASS, String.Empty);
                    noError = false;
                    break;
                }
                malTemplateLoop = malTemplateLoop.BaseTemplate;
            }
            if(TemplateChildAndGroupList != null)
            {
                Dictionary<String, MalTemplateChild> typeIdMap = new Dictionary<String, MalTemplateChild>();
                // The loop below reads TemplateChildList, which returns the same field, so the
                // cache is filled first when missing.
                if(templateChildList == null)
                    templateChildList = TemplateChildAndGroupList.GetCompleteTemplateChildList();
                foreach(MalTemplateChild templateChild in TemplateChildList)
                {
                    if(templateChild.Template != null)
                    {
                        // Validation also writes: each child's TypeId and TypeName are refreshed
                        // from its referenced template before checking.
                        templateChild.TypeId = templateChild.Template.TypeId;
                        templateChild.TypeName = templateChild.Template.TypeName;
                        if(templateChild.Template.AbstractClass)
                        {
                            this.AddValidationError(MalPoolValidationErrorType.ABSTRACT_CLASS_AS_CHILD, templateChild.TypeId).SourceName = templateChild.Name;
                            noError = false;
                        }
                    }
                    if(!templateChild.Validate())
                    {
                        noError = false;
                    }
                    // Duplicate detection here is case-sensitive, whereas IsPossibleTemplateChild
                    // compares ignoring case.
                    if(typeIdMap.ContainsKey(templateChild.TypeId))
                    {
                        AddValidationError(MalPoolValidationErrorType.CHILD_TYPE_ID_MULTIPLE, templateChild.TypeId).SourceName = templateChild.Name;
                        noError =  false;
                    }
                    else
                    {
                        typeIdMap.Add(templateChild.TypeId, templateChild);
                    }
                }
            }
            // For channels an "Active" property may not be read-only; the reported index is
            // zero-based.
            if(PropertyList != null && this.IsChannel())
            {
                int index = -1;
                foreach(MalProperty property in PropertyList)
                {
                    index++;
                    if(property.Name == "Active" && property.ReadOnly)
                    {
                        AddValidationError(MalPoolValidationErrorType.PROPERTY_READ_ONLY_NOT_ALLOWED, index.ToString()).SourceName = property.Name;
                        noError = false;
                    }
                }
            }
            if(ParameterList != null)
            {
                // This local map shadows the field and is used only for duplicate detection. Empty
                // names and repeated names are reported with their index, and the first occurrence
                // is kept.
                Dictionary<String, MalParameter> parameterMap = new Dictionary<String, MalParameter>();
                int index = 0;
                foreach(MalParameter parameter in ParameterList)
                {
                    if(parameter.Name == String.Empty)
                    {
                        AddValidationError(MalPoolValidationErrorType.PARAMETER_NAME_INVALID, index.ToString());
                        noError = false;
                    }
                    else if(parameterMap.ContainsKey(parameter.Name))
                    {
                        AddValidationError(MalPoolValidationErrorType.PARAMETER_NAME_MULTIPLE, index.ToString()).SourceName = parameter.Name;
                        noError = false;
                    }
                    else
                    {
                        parameterMap.Add(parameter.Name, parameter);
                    }
                    index++;
                }
            }
            if(FunctionList != null)
            {
                // Same checks as for parameters, applied to function names.
                Dictionary<String, MalFunction> functionMap = new Dictionary<String, MalFunction>();
                int index = 0;
                foreach(MalFunction function in FunctionList)
                {
                    if(function.Name == String.Empty)
                    {
                        AddValidationError(MalPoolValidationErrorType.FUNCTION_NAME_INVALID, index.ToString());
                        noError = false;
                    }
                    else if(functionMap.ContainsKey(function.Name))
                    {
                        AddValidationError(MalPoolValidationErrorType.FUNCTION_NAME_MULTIPLE, index.ToString()).SourceName = function.Name;
                        noError = false;
                    }
                    else
                    {
                        functionMap.Add(function.Name, function);
                    }
                    index++;
                }
            }
            if(CommandList != null)
            {
                // Names and codes must both be unique. Example: A with code 1, then B with code 1,
                // flags B as a duplicate code and leaves it out of the map.
                Dictionary<String, UInt32> commandMap = new Dictionary<String, uint>();
                int index = 0;
                foreach(MalCommand command in CommandList)
                {
                    if(command.Name == String.Empty)
                    {
                        AddValidationError(MalPoolValidationErrorType.COMMAND_NAME_INVALID, index.ToString()).SourceName = index.ToString();
                        noError = false;
                    }
                    else
                    {
                        Boolean addToMap = true;
                        if(commandMap.ContainsKey(command.Name))
                        {
                            AddValidationError(MalPoolValidationErrorType.COMMAND_NAME_MULTIPLE, command.Name).SourceName = index.ToString();
                            noError = false;
                            addToMap = false;
                        }
                        if(commandMap.ContainsValue(command.Code))
                        {
                            AddValidationError(MalPoolValidationErrorType.COMMAND_CODE_MULTIPLE, command.Code.ToString()).SourceName = index.ToString();
                            noError = false;
                            addToMap = false;
                        }
                        if(addToMap)
                        {
                            commandMap.Add(command.Name, command.Code);
                        }
                    }
                    // The caption check runs for every command, including those whose name was
                    // already reported.
                    if(command.Caption == String.Empty)
                    {
                        AddValidationError(MalPoolValidationErrorType.COMMAND_CAPTION_INVALID, index.ToString());
                        noError = false;
                    }
                    index++;
                }
            }
            if(UiLinkList != null)
            {
                Dictionary<String, MalUiTabLink> uiLinkMap = new Dictionary<String, MalUiTabLink>();
                foreach(MalUiTabLink uiLink in UiLinkList)
                {
                    // Link ids are refreshed from their tab before checking, and a duplicate is
                    // recorded on the link itself with this template's name as source.
                    if(uiLink.UiTab != null)
                    {
						uiLink.TypeId = uiLink.UiTab.TypeId;
						uiLink.TypeName = uiLink.UiTab.TypeName;
                    }
                    if(!uiLink.Validate())
                    {
                        noError = false;
                    }
                    if(uiLinkMap.ContainsKey(uiLink.TypeId))
                    {
                        uiLink.AddValidationError(MalPoolValidationErrorType.TYPE_ID_MULTIPLE, String.Empty).SourceName = this.TypeName;
                        noError = false;
                    }
                    else
                    {
                        uiLinkMap.Add(uiLink.TypeId, uiLink);
                    }
                }
            }
            return noError;
        }
        #endregion

		#region public Boolean Save(String newPathName)
		public Boolean Save(String newPathName)
		{
            // A separator is appended when missing, so "dir" and "dir/" both give "dir/" plus
            // TypeName plus ".IMT". Writer exceptions propagate; otherwise the result is true.
            if(!newPathName.EndsWith(Path.DirectorySeparatorChar.ToString()))
                newPathName = newPathName + Path.DirectorySeparatorChar;
            XmlModelWriter modelWriter = new XmlModelWriter(newPathName + TypeName + ".IMT", DocumentType.MalTemplate, ModelVersion);
            modelWriter.Write(this);
            modelWriter.Close();
            return true;
        }
        #endregion

		#endregion

		#region Members

		#region private MalDescription malDescription
		/// <summary>
		/// Set by Init; null before it.
		/// </summary>
		private MalDescription malDescription;
        /// <summary>
        /// Union of properties, parameters and functions by name, read by FindMember; commands and
        /// external formats are not included.
        /// </summary>
        private Dictionary<String, MalMember> memberMap;
        private Dictionary<String, MalProperty> propertyMap;
		private Dictionary<String, MalParameter> parameterMap;
		private Dictionary<String, MalFunction> functionMap;
		private Dictionary<String, MalCommand> commandMap;
		private Dictionary<String, MalExternalFormat> externalFormatMap;
		private Dictionary<String, MalTemplate> templateChildMap;
		private Dictionary<String, MalUiTabLink> uiLinkMap;
		/// <summary>
		/// Flattened view of the child tree, including entries from groups and inherited children.
		/// </summary>
		private List<MalTemplateChild> templateChildList;
        /// <summary>
        /// Starts as an empty settings object; LoadSettings replaces it.
        /// </summary>
        private MalTemplateSettings settings = new MalTemplateSettings();
        private Assembly configurationAssembly;
        /// <summary>
        /// Fully qualified class name built by BuildRuntimeData; empty means CreateMalNodeExtension
        /// returns null.
        /// </summary>
        private String configurationClass = String.Empty;
		private MalClassType classType;
		private MalClassType baseClassType;
		private MalTemplateChild defaultServiceTemplateChild;
        /// <summary>
        /// -1 until SymbolIndex is assigned.
        /// </summary>
        private int symbolIndex = -1;
        private String aquisitionBaseClass = String.Empty;
		#endregion

		#endregion
	}
}
