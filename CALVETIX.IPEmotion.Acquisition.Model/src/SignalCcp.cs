/*
 * Models a CCP signal as a configuration node whose address, address extension, transmission rate
 * and array index are stored as keyed values through the inherited GetValue/SetOrAdd helpers.
 * UI-facing wrapper properties validate input before writing to those stored values, and a shared
 * property set built once tells the editor which wrapper to bind for each field. Changes to
 * activation state and undo/redo both make the parent DaqList recompute its fill level. Script
 * generation produces only a VBScript path built from the parent's path plus this signal's index,
 * and the signal-list display adds the DAQ list name and the owning protocol's version.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using ImportLib = CALVETIX.Import.Interfaces;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    // die eigentliche Signalimplementation
    public class SignalCcp : SignalEcu, ICcpSignal, IMalSignalCcp
    {
        /// <summary>
        /// Keys under which the CCP-specific values are stored and looked up; the getters below
        /// cast the stored object, so each stored value must keep the type the property uses.
        /// </summary>
        private const string PARAMETER_ADDRESS = "address";
        private const string PARAMETER_ADDRESS_EXT = "addressExt";
        private const string PARAMETER_TRANSMISSION_RATE = "transmissionRate";
        private const string PARAMETER_ARRAY_INDEX = "arrayIndex";
        /// <summary>
        /// Used only as a display key for the signal list, not as a stored value.
        /// </summary>
        private const string PARAMETER_DAQ_LIST = "daqList";
        private const string PARAMETER_PROTOCOL_VERSION = "protocolVersion";
        /// <summary>
        /// Value reported by ArrayIndex when none has been stored.
        /// </summary>
        private const int defaultArrayIndex = -1;

        /// <summary>
        /// Static, so one dictionary is shared by every SignalCcp instance once KnownProperties has
        /// built it.
        /// </summary>
        private static Dictionary<string, string> commands;      // Liste die alle Parameter halte die im Skript verwendet werden können
        private static bool commandListInited = false;          // muss einmal initialisiert werden

        /// <summary>
        /// Built lazily by GetPropertySet and then reused for all instances.
        /// </summary>
        private static IpeMotionNodePropertySet propertySetSignalCcp;

        public SignalCcp()
        {

        }

        public SignalCcp(IDServer idServer)
            : base(idServer)
        {
        }

        #region public members

        public override bool Active
        {
            get
            {
                return base.Active;
            }

            set
            {
                // Returning early when the value is unchanged skips the fill-level recalculation
                // below.
                if (value == Active) return;

                base.Active = value;

                // den FillLevelStatus bei der DaqList neu setzen
                DaqList daqList = parent as DaqList;
                // Only a DaqList parent tracks a fill level; with any other parent or none, only
                // the base flag changes.
                if (daqList != null)
                {
                    // den Filllevel-Status in der DaqList neu berechnen.
                    daqList.UpdateFillLevelStatus();
                }
            }
        }

        public override Bitmap Symbol
        {
            get
            {
                // kann NULL sein, wenn er noch nie konfiguriert wurde.
                if (malTemplate == null) return Properties.Resources.ProtocolCCP16;

                // Falls back to the CCP icon both when no template exists and when the template
                // has no small symbol.
                return malTemplate.SmallSymbol ?? Properties.Resources.ProtocolCCP16;
            }
        }

        /// <summary>
        /// Einfuegen einer SignalCcp.
        /// </summary>
        /// <param name="sourceNode">Knoten des einzufuegenden Nodes</param>
        /// <param name="insertIndex">Einfuegeindex.</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base paste runs first, so the copied CCP values below land on a node the base
            // class has already updated.
            base.EditPaste(sourceNode, insertIndex);

            SignalCcp clipSignal = sourceNode as SignalCcp;
            // If the source is not a SignalCcp, only the base paste applies.
            if (clipSignal == null) return;

            // Konfigurierbare Werte nachträglich einstellen (wir machen einen Copy & Paste auf einen Signale)
            try
            {
                // All four assignments share one try block, so if one throws, the later ones keep
                // their previous values. For example, a failing AddressExt leaves TransmissionRate
                // and ArrayIndex unchanged.
                Address = clipSignal.Address;
                AddressExt = clipSignal.AddressExt;
                TransmissionRate = clipSignal.TransmissionRate;
                ArrayIndex = clipSignal.ArrayIndex;
            }
            catch (Exception ex)
            {
                // The error is traced and not rethrown, so the paste still counts as done for the
                // caller.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "CONFIGURATION", "Paste-SignalCcp {0}: {1}", Name, ex);
            }
        }

        public override bool CanDelete()
        {
            return true;
        }

        /// <summary>
        /// Notifiziert das Entfernen oder Einfügen eines Signales. Achtung wird auch bei der ProtocolView verwendet.
        /// </summary>
        /// <param name="command"></param>
        public override void NotifyUndoRedo(CALVETIX.Shared.Base.UndoRedo.ICommand command)
        {
            // Undo or redo can add or remove this signal, so the parent DaqList recomputes its
            // fill level after the base handling.
            base.NotifyUndoRedo(command);

            // den FillLevelStatus bei der DaqList neu setzen
            DaqList daqList = parent as DaqList;
            if (daqList != null)
            {
                // den Filllevel-Status in der DaqList neu berechnen.
                daqList.UpdateFillLevelStatus();
            }
        }

        public uint Address
        {
            get
            {
                // The default is 0u, not 0, because unboxing with (uint) needs a boxed uint; a
                // boxed int would make the cast throw.
                return (uint)GetValue(PARAMETER_ADDRESS, 0u);
            }
            set
            {
                // Skipping equal values avoids a node-change event with the real-time-init action
                // when nothing changed.
                if (value == this.Address) return;

                SetOrAddRecordableValue(PARAMETER_ADDRESS, value);
                // Only Address raises this notification; the other setters store their value
                // without firing a node change.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public int AddressExt
        {
            get
            {
                return (int)GetValue(PARAMETER_ADDRESS_EXT, 0);
            }
            set
            {
                SetOrAddRecordableValue(PARAMETER_ADDRESS_EXT, value);
            }
        }

        public double TransmissionRate
        {
            get
            {
                return (double) GetValue(PARAMETER_TRANSMISSION_RATE, 0.0);
            }
            set
            {
                SetOrAddValue(PARAMETER_TRANSMISSION_RATE, value);
            }
        }

        public int ArrayIndex
        {
            get
            {
                // Reports -1 until an index has been stored.
                return (int)GetValue(PARAMETER_ARRAY_INDEX, defaultArrayIndex);
            }
            set
            {
                SetOrAddValue(PARAMETER_ARRAY_INDEX, value);
            }
        }

        /// <summary>
        /// Name des Signals ohne den Datenblocknamen davor
        /// </summary>
        public string SplittedName
        {
            get
            {
                // Diese Funktionalität wird nicht mehr gebraucht, die Property ist fast schon obsolet.
                return string.Empty;
            }
        }

        /// <summary>
        /// Enthält die unterstützte Parameterliste für die Skript bzw. Al-Emotion
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The list is built on the first call and the same static dictionary is returned
                // afterwards.
                if (commandListInited == false)
                {
                    // take the command from SignalEcu
                    commands = new Dictionary<string, string>(base.KnownProperties);

                    // add the available property of a SignalCcp

                    commands[PARAMETER_SAMPLE_RATE] = string.Empty; // invalid command deactivate this entry
                    // The value is the property name exposed to scripts; the empty values given to
                    // the sample rate, transmission rate and array index mark those entries as not
                    // usable.
                    commands.Add(PARAMETER_ADDRESS, "Address");
                    commands.Add(PARAMETER_ADDRESS_EXT, "AddressExt");
                    commands.Add(PARAMETER_TRANSMISSION_RATE, "");
                    commands.Add(PARAMETER_ARRAY_INDEX, "");

                    commandListInited = true;
                }

                return commands;
            }
        }

        /// <summary>
        /// Erzeugt die Hierarchie dieses Knotens in VB-Script
        /// </summary>
        /// <returns></returns>
        public override string HierarchieToScriptCode()
        {
            string vbKeyStr = string.Empty;

            IParamObject sParent = Parent;
            if (sParent != null)
            {

                // Only VBScript produces a path; for any other language the method returns an
                // empty string.
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        {
                            vbKeyStr = ((IMacroRecording)sParent).HierarchieToScriptCode(); // was steht in unserem Parent
                            // An empty parent path yields an empty result. For example, a parent
                            // path P and a child index of 3 give P + ".SignalList.Item(3)".
                            if (vbKeyStr.Length > 0)
                            {
                                // DataBlock oder SenderRecieveBlock, wir sind in einer AbstractCollection -> also den Index bestimmen
                                int ourIndex = sParent.GetChildIndex(this);

                                vbKeyStr = vbKeyStr + ".SignalList.Item(" + ourIndex + ")";
                            }
                        }
                        break;
                }

            }

            return vbKeyStr;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // No VBScript is generated for any command on this node.
            return string.Empty;
        }

        /// <summary>
        /// Liste der änderbaren Properties eines SignalCcp
        /// </summary>
        /// <returns></returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // Every instance after the first gets the cached set; the groups below are built only
            // once.
            if (propertySetSignalCcp != null) return propertySetSignalCcp;

            // Create the node properties.

            propertySetSignalCcp = new IpeMotionNodePropertySet("SignalCcp");

            // signal group
            var groupSignalDefinition = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_SIGNAL,
                Properties.Resources.GROUP_SIGNAL);
            groupSignalDefinition.AddNode(new IpeMotionNodeProperty("SignalKey",
                Properties.Resources.PROPERTY_SIGNAL_KEY,
                Properties.Resources.PROPERTY_DESCRIPTION_SIGNAL_KEY));

            // The second name is the wrapper property the editor writes through, so edits go
            // through the validation in the Ui properties below (ByteOrder goes to ByteOrderUi,
            // Address to AddressUi).
            groupSignalDefinition.AddNode(new IpeMotionNodePropertySetable("ByteOrder", "ByteOrderUi",
                Properties.Resources.PROPERTY_BYTE_ORDER, Properties.Resources.PROPERTY_DESCRIPTION_BYTE_ORDER,
                ControlType.DropDown));

            groupSignalDefinition.AddNode(new IpeMotionNodePropertySetable("BitCount", "BitCountUi",
                Properties.Resources.PROPERTY_BIT_COUNT, Properties.Resources.PROPERTY_DECSRIPTION_BIT_COUNT));

            groupSignalDefinition.AddNode(new IpeMotionNodePropertySetable("StartBit", "StartBitUi",
                Properties.Resources.PROPERTY_STARTBIT, Properties.Resources.PROPERTY_DESCRIPTION_START_BIT));

            groupSignalDefinition.AddNode(new IpeMotionNodePropertySetable("BitMask", "BitMaskUi",
                Properties.Resources.PROPERTY_BIT_MASK, Properties.Resources.PROPERTY_DESCRIPTION_BIT_MASK));

            // ArrayIndex and SignalKey are registered without a separate Ui property name.
            groupSignalDefinition.AddNode(new IpeMotionNodeProperty("ArrayIndex",
                Properties.Resources.PROPERTY_ARRAY_INDEX,
                Properties.Resources.PROPERTY_DESCRIPTION_ARRAY_INDEX));

            groupSignalDefinition.AddNode(new IpeMotionNodePropertySetable("Address", "AddressUi",
                Properties.Resources.PROPERTY_ADDRESS, Properties.Resources.PROPERTY_DESCRIPTION_ADDRESS, ControlType.IntegerEdit));

            groupSignalDefinition.AddNode(new IpeMotionNodePropertySetable("AddressExt", "AddressExtensionUi",
                Properties.Resources.PROPERTY_ADDRESS_EXTENSION,
                Properties.Resources.PROPERTY_DESCRIPTION_ADDRESS_EXTENSION, ControlType.IntegerEdit));

            propertySetSignalCcp.AddGroup(groupSignalDefinition);

            // scaling group
            var groupScaling = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_SCALING,
                Properties.Resources.GROUP_SCALING);
            groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalMinString", "PhysicalMinString",
                Properties.Resources.PROPERTY_PHYSICAL_MIN, Properties.Resources.PROPERTY_DECRIPTION_PHYS_MIN, true));
            groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalMaxString", "PhysicalMaxString",
                Properties.Resources.PROPERTY_PHYSICAL_MAX, Properties.Resources.PROPERTY_DECRIPTION_PHYS_MAX, true));
            groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalUnit", "PhysicalUnit",
                Properties.Resources.PROPERTY_PHYSICAL_UNIT, Properties.Resources.PROPERTY_DECSRIPTION_UNIT, true));
            propertySetSignalCcp.AddGroup(groupScaling);

            // Init runs only after both groups have been added.
            propertySetSignalCcp.Init();

            return propertySetSignalCcp;
        }

        /// <summary>
        /// StartBit als int liefern zur vereinfachten Handhabung in der GUI
        /// </summary>
        public int StartBitUi
        {
            get
            {
                return StartBit;
            }
            set
            {
                // Accepts 0 through 63 inclusive; for example, 64 or -1 throws before StartBit
                // changes.
                if (value < 0 || value > 63)
                {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                }

                StartBit = value;
            }
        }

        /// <summary>
        /// BitMask als hex formatierten string liefern zur vereinfachten Handhabung in der GUI
        /// </summary>
        public string BitMaskUi
        {
            get
            {
                // Formats as uppercase hex without a prefix, so a mask of 255 shows as "FF".
                return BitMask.ToString("X");
            }
            set
            {
                ulong tmpMask;
                // AllowHexSpecifier parses bare hex digits only. "ff" gives 255, but "0xFF" or
                // surrounding spaces fail and raise the invalid-format error.
                if (!ulong.TryParse(value, NumberStyles.AllowHexSpecifier, null, out tmpMask))
                {
                    throw new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT);
                }

                if (tmpMask > ulong.MaxValue)
                {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                }

                BitMask = tmpMask;
            }
        }

        /// <summary>
        /// Die Adresse als uint liefern, zur vereinfachten Handhabung in der GUI
        /// </summary>
        public uint AddressUi
        { 
            get { return Address; }
            set
            {
                if (value > uint.MaxValue)
                {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                }

                Address = value;
            }
        }

        /// <summary>
        /// Address-Erweiterung als int liefern zur vereinfachten Handhabung in der GUI
        /// </summary>
        public int AddressExtensionUi
        { 
            get { return AddressExt; }
            set
            {
                // Values above defaultStatusId are rejected before AddressExt is written.
                if (value > defaultStatusId)
                {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                }

                AddressExt = value;
            }
        }

        /// <summary>
        /// Wird bei Anzeige in der Signalliste verwendet
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override string GetKeyValueKey(int index)
        {
            // Indexes 5 and 6 must match the cases in GetKeyValueValue so that each key stays
            // paired with its value; all other indexes go to the base signal.
            switch (index)
            {
                case 5: return PARAMETER_DAQ_LIST;
                case 6: return PARAMETER_PROTOCOL_VERSION;
                default:return base.GetKeyValueKey(index);
            }
        }

        public override string GetKeyValueValue(int index)
        {
            switch (index)
            {
                case 5:
                    // Shows the name of the direct parent, the DAQ list, or an empty string when
                    // the signal is detached.
                    return parent != null ? parent.Name : string.Empty;

                case 6:
                    return CcpVersion;

                default:
                    return base.GetKeyValueValue(index);
            }
        }

        #endregion
        #region private helpers

        /// <summary>
        /// Protocol Version des übergeordneten Protokolls.
        /// </summary>
        private string CcpVersion
        {
            get
            {
                // The protocol is looked up two levels up (signal, then its parent, then that
                // parent's parent), and any break in that chain gives an empty version string.
                if (parent == null) return string.Empty;
                ProtocolCcp protocol = parent.Parent as ProtocolCcp;
                if (protocol == null) return string.Empty;
                return protocol.VersionUi;
            }
        }
        
        #endregion
    }
}
