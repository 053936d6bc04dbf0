/*
 * SignalEcu extends Signal with a stored signal key and with access rules for editing and
 * scripting. Most sensor, physical and scaling fields are locked, and two fields depend on a
 * setting. The nearest Ecu ancestor supplies the ECU name and A2L file name, which are reported as
 * extra key/value pairs at indices 1 and 2. Whether it counts as a characteristic or a measurement
 * depends on whether its direct parent is a Calibration. It keeps its own cached scripting key
 * map, derived from Signal's. It also stores bit operation and array layout settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;
using CALVETIX.Import.Interfaces;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// A2L-Import
    /// </summary>
    public class SignalEcu : Signal, ISynchronizableImporterObject
    {
        #region Parameter constants

        /// <summary>
        /// Parametersammlung.
        /// </summary>
        private const string PARAMETER_SIGNAL_KEY = "signalKey";

        /// <summary>
        /// Speicherschlüssel für EcuName.
        /// </summary>
        public const string PARAMETER_ECU_NAME = "ecuName";
        /// <summary>
        /// Speicherschlüssel für den Namen der A2L-Datei.
        /// </summary>
        public const string PARAMETER_SOURCE_FILE = "sourceFile";

        #endregion

        #region Constructor

        /// <summary>
        /// CTOR
        /// </summary>
        public SignalEcu()
        {
        }

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="idServer"></param>
        public SignalEcu(IDServer idServer) : base(idServer)
        {
        }
        #endregion

        /// <summary>
        /// Testet ob das Objekt an einen bestimmten Nodetyp angeheftet werden kann (CopyPaste).
        /// </summary>
        /// <param name="group">Betreffender Nodetyp der getestet wird.</param>
        /// <returns></returns>
        public override bool CanPaste(GroupType group)
        {
            // Pasting is allowed only into channel groups, and only when the property set permits
            // it.
            if (group == GroupType.Channel && GetPropertySet().AllowPaste)
                return true;
            return false;
        }

        #region IpeMotionNode Members

        /// <summary>
        /// Fügt die Relation des übergebenen Objektes zum SignalKey diesem Objekt hinzu (CopyPaste).
        /// </summary>
        /// <param name="sourceNode">Quelle.</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // Signal.EditPaste has already copied the bit layout. This adds the signal key, and
            // any error is traced instead of thrown.
            base.EditPaste(sourceNode, insertIndex);
            SignalEcu signalToPaste = sourceNode as SignalEcu;
            if (signalToPaste == null)
                return;

            try
            {
                SignalKey = signalToPaste.SignalKey;
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base,
                    "CONFIGURATION", "Paste-SignalEcu {0}: {1}", Name, ex.ToString());
            }
        }

        /// <summary>
        /// A separate static cache for this class, built from Signal's map. Reading
        /// base.KnownProperties also fills Signal's own cache if it was empty.
        /// </summary>
        private static Dictionary<String, String> commands;

        private static bool commandListInited = false;

        /// <summary>
        /// Schlüssel für das Skripting.
        /// </summary>
        public override Dictionary<String, String> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    // The indexer overwrites or adds these entries with an empty string. The Add
                    // below, by contrast, throws if the signal key is already present.
                    commands[PARAMETER_DATA_TYPE] = string.Empty;
                    commands[PARAMETER_DATA_SIZE_MAX] = string.Empty;
                    commands[PARAMETER_SENSOR_MIN] = string.Empty;
                    commands[PARAMETER_SENSOR_MAX] = string.Empty;
                    commands[PARAMETER_SENSOR_UNIT] = string.Empty;
                    commands.Add(PARAMETER_SIGNAL_KEY, "");
                    // The display identifier is given the script name "DisplayIdentifier".
                    commands[PARAMETER_DISPLAY_IDENTIFIER] = "DisplayIdentifier";
                    commandListInited = true;
                }
                return commands;
            }

        }

        #endregion

        #region Eigenschaftsdeklarationen für den Parametereigenschaftseditor

        /// <summary>
        /// Signalschlüssel.
        /// </summary>
        public string SignalKey
        {
            get { return (string)GetValue(PARAMETER_SIGNAL_KEY, string.Empty); }
            set
            {
                SetOrAddValue(PARAMETER_SIGNAL_KEY, value);
                // There is no equality check, so each assignment stores the key and raises
                // ConfiguredRtInit, even when the value is unchanged.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// ISynchronizableImporterObject
        /// </summary>
        public ImportedSignalType SignalType
        {
            get
            {
                // Only the direct parent is checked, so a Calibration higher up still yields
                // Measurement.
                if (parent is Calibration)
                {
                    return ImportedSignalType.Characteristic;
                }
                return ImportedSignalType.Measurement;
            }
        }

        #endregion

        /// <summary>
        /// Gibt es Member, die nicht bearbeitet oder von Script verändert werden dürfen, wird das hier überprüft.
        /// </summary>
        /// <param name="fieldName">Also Ziel, welcher Parameter soll bearbeitet werden.</param>
        /// <returns></returns>
        public override bool IsReadOnlyMember(string fieldName)
        {
            // The listed sensor, physical and scaling fields are always read-only.
            // ScalingCalculator and TransformationModeString can be edited only while
            // Settings.ProtocolChannelConfiguration is true. All other names are left to the base
            // class.
            switch (fieldName)
            {
                case "DataTypeValue":
                case "DataTypeString":
                case "SensorModeValue":
                case "SensorModeString":
                case "SensorMinString":
                case "SensorMaxString":
                case "SensorUnit":
                case "SensorLowString":
                case "SensorHighString":
                case "PhysicalMinString":
                case "PhysicalMaxString":
                case "PhysicalUnit":
                case "PhysicalLowString":
                case "PhysicalHighString":
                case "Factor":
                case "Offset":
                case "SensorName":
                    return true;
                case "ScalingCalculator":
                case "TransformationModeString":
                    return !Settings.ProtocolChannelConfiguration;
            }
            return base.IsReadOnlyMember(fieldName);
        }

        /// <summary>
        /// SignalEcu.GetKeyValueKey()
        /// </summary>
        public override string GetKeyValueKey(int index)
        {
            // Indices 1 and 2 are replaced with the ECU entries, and all other indices come from
            // the base. GetKeyValueValue uses the same indices, so the keys and values stay
            // paired.
            switch (index)
            {
                case 1:
                    return PARAMETER_ECU_NAME;
                case 2:
                    return PARAMETER_SOURCE_FILE;
                default:
                    return base.GetKeyValueKey(index);
            }
        }

        /// <summary>
        /// SignalEcu.GetKeyValueValue()
        /// </summary>
        public override string GetKeyValueValue(int index)
        {
            switch (index)
            {
                case 1:
                    return EcuName;
                case 2:
                    return SourceFileName;
                default:
                    return base.GetKeyValueValue(index);
            }
        }

        /// <summary>
        /// Name des übergeordneten Steuergeräts.
        /// </summary>
        /// <returns></returns>
        protected string EcuName
        {
            get
            {
                // Walks up from the direct parent, and the first Ecu found supplies the name. If
                // there is no Ecu ancestor, an empty string is returned.
                IParamObject visitor = this.parent;
                while (visitor != null)
                {
                    if (visitor is Ecu)
                    {
                        return ((Ecu)visitor).Name;
                    }
                    visitor = visitor.Parent;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Name der A2L-Datei des übergeordneten Steuergeräts ohne Dateiendung.
        /// </summary>
        /// <returns></returns>
        private string SourceFileName
        {
            get
            {
                IParamObject visitor = this.parent;
                while (visitor != null)
                {
                    if (visitor is Ecu)
                    {
                        // Strips the directory and extension, so "maps/engine.a2l" gives "engine".
                        return Path.GetFileNameWithoutExtension(((Ecu)visitor).A2LFile);
                    }
                    visitor = visitor.Parent;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Prüft, ob die Eigenschaft bearbeitet werden darf.
        /// </summary>
        /// <param name="propName"></param>
        /// <returns></returns>
        public virtual bool IsPropertyEditable(string propName)
        {
            // The listed names get fixed answers. Any other name is looked up by exact match in
            // the property set's groups, and it is editable only if visible and settable. A name
            // that is not found gives false.
            switch (propName)
            {
                case "DigitsAfterDecimalPoint":
                    return true;
                case "Factor":
                    return true;
                case "Offset":
                    return true;
                case "Comment":
                    return true;
                case "DataType":
                    return false;
                case "DisplayIdentifier":
                    return true;
                default:
                    IpeMotionNodePropertySet propertySet = GetPropertySet();
                    foreach (IpeMotionNodePropertyGroup group in propertySet.GroupList)
                    {
                        foreach (IpeMotionNodeProperty entry in group.NodeList)
                        {
                            if (entry.Name.Equals(propName))
                            {
                                return !entry.Hidden && entry.Setable;
                            }
                        }
                    }
                    break;
            }
            return false;
        }

        public BitOperationMode BitOperationMode
        {
            // Defaults to NoOperation. This and the next two settings are stored with
            // SetOrAddRecordableValue, while the array settings below use SetOrAddValue.
            get { return (BitOperationMode)GetValue("bitOperationMode", (int)BitOperationMode.NoOperation); }
            set { SetOrAddRecordableValue("bitOperationMode", (int)value); }
        }

        public uint ShiftCount
        {
            get { return (uint)GetValue("shiftCount", 0u); }
            set { SetOrAddRecordableValue("shiftCount", value); }
        }

        public bool SignExtend
        {
            get { return (bool)GetValue("signExtend", false); }
            set { SetOrAddRecordableValue("signExtend", value); }
        }

        public int ArrayDimensionSizeX
        {
            // Each array dimension defaults to 1, and the setters do not check the values.
            get { return (int)GetValue("arrayDimensionSizeX", 1); }
            set { SetOrAddValue("arrayDimensionSizeX", value); }
        }

        public int ArrayDimensionSizeY
        {
            get { return (int)GetValue("arrayDimensionSizeY", 1); }
            set { SetOrAddValue("arrayDimensionSizeY", value); }
        }

        public int ArrayDimensionSizeZ
        {
            get { return (int)GetValue("arrayDimensionSizeZ", 1); }
            set { SetOrAddValue("arrayDimensionSizeZ", value); }
        }

        public IndexMode ArrayLayoutMode
        {
            // Layout defaults to RowDir.
            get { return (IndexMode)GetValue("arrayLayoutMode", (int)IndexMode.RowDir); }
            set { SetOrAddValue("arrayLayoutMode", (int)value); }
        }
    }
}
