/*
 * Measure quantity of an XCP DAQ list. Its ECU address, address extension, transmission rate,
 * array index and event-number settings are keyed node values, read through GetValue with a
 * default and written through SetOrAddValue or SetOrAddRecordableValue. The *Ui properties check
 * user input before they pass it to the stored properties. When Active changes, or after an undo
 * or redo, the parent DaqList, if there is one, recomputes its fill level. KnownProperties and
 * GetPropertySet are built into static caches on first use. The key-value listing adds the DAQ
 * list name at index 5 and the XCP version at index 6.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using ParameterValueInvalidException = CALVETIX.Shared.Base.ErrorHandling.ParameterValueInvalidException;


namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Measure quantity acquired in a XCP-DAQ list. Has a physical address in the ECU and a scaling method.
    /// </summary>
    public class SignalXcp : SignalEcu, IXcpSignal, IMalSignalXcp
    {
        /// <summary>
        /// Keys of the stored node values. The first four are also registered in KnownProperties;
        /// the last two are only returned as key-value keys.
        /// </summary>
        private const string PARAMETER_ADDRESS = "address";
        private const string PARAMETER_ADDRESS_EXT = "addressExt";
        private const string PARAMETER_TRANSMISSION_RATE = "transmissionRate";
        private const string PARAMETER_ARRAY_INDEX = "arrayIndex";
        private const string PARAMETER_DAQ_LIST = "daqList";
        private const string PARAMETER_PROTOCOL_VERSION = "protocolVersion";

        /// <summary>
        /// ArrayIndex returns this value while no array index is stored.
        /// </summary>
        private const int defaultArrayIndex = -1;

        /// <summary>
        /// Static, so one dictionary and one property set serve all instances, including
        /// SignalXcpFx, which overrides neither member.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited;
        private static IpeMotionNodePropertySet propertySetSignalXcp;



        /// <summary>
        /// Konstruktor
        /// </summary>
        public SignalXcp()
        {
        }
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        public SignalXcp(IDServer idServer)
            : base(idServer)
        {
        }

        /// <summary>
        /// Task symbol for signal
        /// </summary>
        public override Bitmap Symbol
        {
            get
            {
                // Falls back to the XCP-on-CAN icon when there is no template or when the template
                // has no small symbol.
                if (malTemplate == null) return Resources.ProtocolXCPonCAN16;
                return malTemplate.SmallSymbol ?? Resources.ProtocolXCPonCAN16;
            }
        }

        public override bool Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                // Returning early on an unchanged value skips the base setter and the fill-level
                // recomputation.
                if (value == Active) return;
                base.Active = value;
                // Activating or deactivating a signal changes what the DAQ list must carry, so a
                // parent DaqList recomputes its fill level; other parents are left alone.
                DaqList daqList = parent as DaqList;
                if (daqList != null)
                {
                    daqList.UpdateFillLevelStatus();
                 
                }
            }
        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base copy runs first. If the source is not a SignalXcp, only those base values
            // are taken.
            base.EditPaste(sourceNode, insertIndex);

            SignalXcp source = sourceNode as SignalXcp;
            if (source == null) return;

            // A setter that throws is traced as a warning and the exception is swallowed. The
            // fields after it are then not copied: if Address throws, AddressExt, TransmissionRate
            // and ArrayIndex keep their old values.
            try
            {
                Address = source.Address;
                AddressExt = source.AddressExt;
                TransmissionRate = source.TransmissionRate;
                ArrayIndex = source.ArrayIndex;
            }
            catch (Exception ee)
            {
                IpeTrace.Trace(Shared.Base.ErrorHandling.IpeTrace.Severity.Warning,
                    Shared.Base.ErrorHandling.IpeTrace.Filter.Base, "CONFIGURATION",
                    "Paste-SignalCcp {0}: {1}", Name, ee.ToString());
            }
        }

        public override bool CanDelete()
        {
            return true;
        }

        public override void NotifyUndoRedo(ICommand command)
        {
            // Undo or redo can restore values without going through the Active setter, so the
            // parent DaqList's fill level is recomputed here as well.
            base.NotifyUndoRedo(command);
            DaqList daqList = parent as DaqList;
            if (daqList != null)
            {
                daqList.UpdateFillLevelStatus();
            }
        }


        public uint Address
        {
            // Reads 0 when nothing is stored. The cast requires any stored value to be a uint.
            get { return (uint) GetValue(PARAMETER_ADDRESS, (uint) 0); }
            set
            {
                // An equal value returns before anything is recorded or any event is fired.
                if (value == Address) return;

                SetOrAddRecordableValue(PARAMETER_ADDRESS, value);
                // Of the four pasted values, only an address change fires a change event, and it
                // uses ConfiguredRtInit.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public int AddressExt
        {
            get { return (int) GetValue(PARAMETER_ADDRESS_EXT, 0); }
            // No equality check and no change event, unlike Address.
            set { SetOrAddRecordableValue(PARAMETER_ADDRESS_EXT, value); }
        }

        public double TransmissionRate
        {
            get { return (double) GetValue(PARAMETER_TRANSMISSION_RATE, 0.0); }
            // Written with SetOrAddValue rather than the recordable variant that Address and
            // AddressExt use.
            set { SetOrAddValue(PARAMETER_TRANSMISSION_RATE, value); }
        }

        public int ArrayIndex
        {
            get { return (int) GetValue(PARAMETER_ARRAY_INDEX, defaultArrayIndex); }
            set { SetOrAddValue(PARAMETER_ARRAY_INDEX, value); }
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string SplittedName
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// liefert die Beschreibung der Eigenschaften des Objektes
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    // Copies the base entries into a new dictionary, then adjusts the copy.
                    commands = new Dictionary<string, string>(base.KnownProperties);

                    // The indexer overwrites or inserts without throwing. The Add calls below
                    // throw if the base already holds any of their keys.
                    commands[PARAMETER_SAMPLE_RATE] = string.Empty;

                    commands.Add(PARAMETER_ADDRESS, "Address");
                    commands.Add(PARAMETER_ADDRESS_EXT, "AddressExt");
                    // An empty display name marks an entry as hidden from script, as the trailing
                    // comments say.
                    commands.Add(PARAMETER_TRANSMISSION_RATE, "");// hidden from script, adressed via sample rate
                    commands.Add(PARAMETER_ARRAY_INDEX, "");// hidden from script,

                    commandListInited = true;
                }
                return commands;
            }
        }

        #region macro recording
        /// <summary>
        /// Appends ".SignalList.Item(i)" to the parent's script path, where i is this signal's
        /// child index; a parent path P and index 3 give "P.SignalList.Item(3)". The result is
        /// empty when there is no parent, when the parent's path is empty, or when the language is
        /// not VBScript. A parent that does not implement IMacroRecording causes an
        /// InvalidCastException.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string tempString = string.Empty;
            IParamObject samplegroup = this.Parent;
            if (samplegroup != null)
            {
                int index;
                switch(ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        tempString = ((IMacroRecording)samplegroup).HierarchieToScriptCode();
                        if (tempString.Length > 0)
                        {
                            index = samplegroup.GetChildIndex(this);
                            tempString += ".SignalList.Item(" + index + ")";
                        }
                        break;
                }
            }
            return tempString;
        }

        /// <summary>
        /// Wandelt signalSpesifische Br.Xxx.Xxx-Kommandos in ihr VBScript-Pendant um
        /// </summary>
        /// <param name="command">Das umzuwandelnde Kommando</param>
        /// <param name="parameter">ggf. Parameter dasselben</param>
        /// <param name="hier">Aufrufpfad</param>
        /// <returns>entstandenes String-Fragment</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Always returns an empty string, so no command is turned into script at this level.
            string tempCode = string.Empty;

            return tempCode;
        }

        #endregion


        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // Built on the first call and then shared by all instances.
            if (propertySetSignalXcp != null) return propertySetSignalXcp;

            // Each setable entry names a property and then its UI counterpart, such as Address
            // with AddressUi below, so edits go through the checks in the *Ui setters.
            propertySetSignalXcp = new IpeMotionNodePropertySet("SignalXcp");

            IpeMotionNodePropertyGroup mainGroup =
                new IpeMotionNodePropertyGroup(Resources.GROUP_SIGNAL, Resources.GROUP_SIGNAL);

            mainGroup.AddNode(new IpeMotionNodeProperty("SignalKey", Resources.PROPERTY_SIGNAL_KEY,
                Resources.PROPERTY_DESCRIPTION_SIGNAL_KEY));
            mainGroup.AddNode(new IpeMotionNodePropertySetable("ByteOrder", "ByteOrderUi",
                Resources.PROPERTY_BYTE_ORDER,
                Resources.PROPERTY_DESCRIPTION_BYTE_ORDER, ControlType.DropDown));
            mainGroup.AddNode(new IpeMotionNodePropertySetable("BitCount", "BitCountUi", Resources.PROPERTY_BIT_COUNT,
                Resources.PROPERTY_DECSRIPTION_BIT_COUNT));
            mainGroup.AddNode(new IpeMotionNodePropertySetable("StartBit", "StartBitUi", Resources.PROPERTY_STARTBIT,
                Resources.PROPERTY_DESCRIPTION_START_BIT));
            mainGroup.AddNode(new IpeMotionNodePropertySetable("BitMask", "BitMaskUi", Resources.PROPERTY_BIT_MASK,
                Resources.PROPERTY_DESCRIPTION_BIT_MASK));
            mainGroup.AddNode(
                new IpeMotionNodeProperty("ArrayIndex", Resources.PROPERTY_ARRAY_INDEX,
                    Resources.PROPERTY_DESCRIPTION_ARRAY_INDEX));
            mainGroup.AddNode(new IpeMotionNodePropertySetable("Address", "AddressUi", Resources.PROPERTY_ADDRESS,
                Resources.PROPERTY_DESCRIPTION_ADDRESS, ControlType.IntegerEdit));
            mainGroup.AddNode(new IpeMotionNodePropertySetable("AddressExt", "AddressExtensionUi",
                Resources.PROPERTY_ADDRESS_EXTENSION, Resources.PROPERTY_DESCRIPTION_ADDRESS_EXTENSION,
                ControlType.IntegerEdit));

            // The main group holds the addressing and bit layout of the signal; the scaling group
            // below holds the physical range and unit.
            propertySetSignalXcp.AddGroup(mainGroup);

            IpeMotionNodePropertyGroup displayGroup = new IpeMotionNodePropertyGroup(Resources.GROUP_SCALING,
                Resources.GROUP_SCALING);

            displayGroup.AddNode(new IpeMotionNodePropertySetable("PhysicalMinString", "PhysicalMinString",
                Resources.PROPERTY_PHYSICAL_MIN, Resources.PROPERTY_DECRIPTION_PHYS_MIN, true));
            displayGroup.AddNode(new IpeMotionNodePropertySetable("PhysicalMaxString", "PhysicalMaxString",
                Resources.PROPERTY_PHYSICAL_MAX, Resources.PROPERTY_DECRIPTION_PHYS_MAX, true));
            displayGroup.AddNode(new IpeMotionNodePropertySetable("PhysicalUnit", "PhysicalUnit",
                Resources.PROPERTY_PHYSICAL_UNIT, Resources.PROPERTY_DECSRIPTION_UNIT, true));

            propertySetSignalXcp.AddGroup(displayGroup);

            // Init runs only after both groups have been added.
            propertySetSignalXcp.Init();
            var protocolChannelConfiguration = Settings.ProtocolChannelConfiguration;
            return propertySetSignalXcp;
        }

        public int StartBitUi
        {
            get { return StartBit;}
            set
            {
                // The allowed range is 0 to 63; for example, 64 throws.
                if (value < 0 || value > 63) throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                StartBit = value;
            }
        }

        public string BitMaskUi
        {
            // Shown as uppercase hex without a prefix; a mask of 255 reads "FF".
            get { return BitMask.ToString("X"); }
            set
            {
                ulong bitMask;
                // AllowHexSpecifier accepts hex digits only, so "1F" stores 31 and "0x1F" throws
                // INVALID_FORMAT.
                if (!ulong.TryParse(value, NumberStyles.AllowHexSpecifier, null, out bitMask))
                    throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
                if (bitMask > ulong.MaxValue) throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                BitMask = bitMask;
            }
        }
        public uint AddressUi
        {
            get { return Address; }
            set
            {
                if (value > uint.MaxValue) throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                Address = value;
            }
        }
        public int AddressExtensionUi
        {
            get { return AddressExt; }
            set
            {
                // Values up to 0xFF (255) pass; 256 throws.
                if (value > 0xff) throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                AddressExt = value;
            }
        }

        public override string GetKeyValueKey(int index)
        {
            // Must stay in step with GetKeyValueValue, which serves the same indexes 5 and 6.
            switch (index)
            {
                case 5: return PARAMETER_DAQ_LIST;
                case 6: return PARAMETER_PROTOCOL_VERSION;
                default: return base.GetKeyValueKey(index);
            }
        }

        public override string GetKeyValueValue(int index)
        {
            switch (index)
            {
                // Name of the parent node, which is the DAQ list, or empty when there is no
                // parent.
                case 5: return parent != null ? parent.Name : string.Empty;
                case 6: return XcpVersion;
                default: return base.GetKeyValueValue(index);
            }
        }

        string XcpVersion
        {
            get
            {
                // The version is taken from the grandparent only when that node is a ProtocolXcp;
                // otherwise it is empty.
                if (parent == null) return string.Empty;
                ProtocolXcp xcp = parent.Parent as ProtocolXcp;
                if (xcp == null) return string.Empty;
                return xcp.VersionUi;
            }
        }

        public bool EventNumberFixed
        {
            // The event-number settings are stored under literal keys and default to false and 0.
            get { return (bool)GetValue("eventNumberFixed", false); }
            set { SetOrAddRecordableValue("eventNumberFixed", value); }
        }

        public uint PreferedEventNumber
        {
            get { return (uint)GetValue("preferedEventNumber", 0u); }
            set { SetOrAddRecordableValue("preferedEventNumber", value); }
        }

        public IList<uint> AssignableEventNumbers
        {
            // Every read returns a new list, empty when nothing is stored, so changing the
            // returned list changes nothing until it is assigned back.
            get { return new List<uint>((uint[])GetValue("assignableEventNumbers", new uint[0])); }
            // Stored as an array made from the assigned list.
            set { SetOrAddValue("assignableEventNumbers", value.ToArray()); }
        }

        public ICharacteristicDescription CharacteristicDescription
        {
            // Null until a description is assigned.
            get { return (ICharacteristicDescription)GetValue("characteristicDescription", null); }
            set { SetOrAddValue("characteristicDescription", value); }
        }
    }
}
