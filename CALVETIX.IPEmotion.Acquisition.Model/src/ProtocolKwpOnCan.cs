/*
 * Models a KWP-on-CAN protocol node in the acquisition configuration tree. Each setting is kept as
 * a named value: it is read through GetValue with a default, and written through
 * SetOrAddRecordableValue followed by a ConfiguredRtInit node change. Child signals and a
 * diagnostic unit are attached in a fixed order: set the parent, initialise, add the child, then
 * announce it. Paste, comparison and defaulting copy or diff the same settings between two
 * protocol nodes. The property set and script map are built once into static fields shared by all
 * instances, and the Ui-suffixed properties check input before delegating to the plain ones.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Serves both IKwpOnCanProtocol and IMalProtcolKwpOnCan from one store of named values, so
    /// both views see the same settings.
    /// </summary>
    public class ProtocolKwpOnCan : Protocol, IKwpOnCanProtocol, IMalProtcolKwpOnCan
    {
        #region members
        /// <summary>
        /// Keys for the stored values. Getters and setters read and write by the same string, so
        /// renaming a key leaves values stored under the old one unreachable. A key need not match
        /// its property name, as noRequestDelay for RequestDelay shows.
        /// </summary>
        private const string PARAMETER_ADDRESSING_MODE = "addressingMode";
        private const string PARAMETER_DIAGNOSTIC_MODE = "diagnosticMode";
        private const string PARAMETER_ECU_ADDRESS = "ecuAddress";
        private const string PARAMETER_EXT_RESPONSE_TIMEOUT = "extReponseTimeout";
        private const string PARAMETER_REPEAT_REQUEST_TIME = "repeatRequestTime";
        private const string PARAMETER_REQUEST_DELAY = "noRequestDelay";
        private const string PARAMETER_RESPONSE_TIMEOUT = "responseTimeout";
        private const string PARAMETER_TESTER_ADDRESS = "testerAddress";
        private const string PARAMETER_TESTER_RX_CAN_ID = "testerRxCanId";
        private const string PARAMETER_TESTER_TX_CAN_ID = "testerTxCanId";
        private const string PARAMETER_USE_EPK = "useEpk";
        private const string PARAMETER_USE_MEMORY_TYPE_IDENTIFIER = "useMemoryTypeIdentifier";
        private const string PARAMETER_START_DIAGNOSTIC_SESSION = "useStartDiagnosticSession";
        private const string PARAMETER_USE_TESTER_PRESENT = "useTesterPresent";
        private const string PARAMETER_VERSION = "version";

        /// <summary>
        /// Returned by DiagnosticMode while no diagnosticMode value is stored.
        /// </summary>
        private const byte defaultDiagnosticMode = 0x86;//134

        #endregion

        #region constructors
        public ProtocolKwpOnCan() { }

        public ProtocolKwpOnCan(IDServer idServer) : base(idServer) { }
        #endregion

        #region AcquisitionNode interface
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL_KWP; }
        }

        public override int ShownInSetupTree()
        {
            return 16;
        }
        
        #region Copy&Paste
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base paste runs first. The KWP settings are copied only when the source is also
            // a ProtocolKwpOnCan; otherwise the method stops after the base part.
            base.EditPaste(sourceNode, insertIndex);

            ProtocolKwpOnCan sourceProtocol = sourceNode as ProtocolKwpOnCan;
            if (sourceProtocol == null)
            {
                return;
            }

            try
            {
                // Each assignment goes through the public setter, so each one can fire its own
                // ConfiguredRtInit change. If one throws, the error is traced and not rethrown, so
                // settings assigned before it stay in place and the rest stay unchanged.
                this.AddressingMode = sourceProtocol.AddressingMode;
                this.DiagnosticMode = sourceProtocol.DiagnosticMode;
                this.EcuAddr = sourceProtocol.EcuAddr;
                this.ExtResponseTimeoutMs = sourceProtocol.ExtResponseTimeoutMs;
                // Coming after ExtResponseTimeoutMs matters. When the source has no repeat time
                // stored, its getter yields its extended timeout, which now equals ours. The
                // setter's equality check then stores nothing, and this node keeps following its
                // own extended timeout.
                this.NegativeResponseBusyRepeatWaitTimeMs = sourceProtocol.NegativeResponseBusyRepeatWaitTimeMs;
                this.RequestDelay = sourceProtocol.RequestDelay;
                this.ResponseTimeoutMs = sourceProtocol.ResponseTimeoutMs;
                this.TesterAddr = sourceProtocol.TesterAddr;
                this.TesterRxCanID = sourceProtocol.TesterRxCanID;
                this.TesterTxCanID = sourceProtocol.TesterTxCanID;
                this.UseEpk = sourceProtocol.UseEpk;
                this.UseMemoryTypeIdentifier = sourceProtocol.UseMemoryTypeIdentifier;
                this.UseStartDiagnosticSession= sourceProtocol.UseStartDiagnosticSession;
                this.UseTesterPresent= sourceProtocol.UseTesterPresent;
                this.Version = sourceProtocol.Version;
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "Paste-ProtocolKwpOnCan {0}: {1}", this.Name, e.ToString());
            }
        }
        #endregion

        #region Compare Nodes
        /// <summary>
        /// This override adds one difference per mismatch for five settings, so a new setting needs
        /// its own block here to be reported. Booleans are turned into text by ConvertTool and
        /// DiagnosticMode by ToString, so 0x86 appears as 134.
        /// </summary>
        public override void CompareNode(IpeMotionNode compareNode, List<NodeDifference> differenceList)
        {
            base.CompareNode(compareNode, differenceList);
            ProtocolKwpOnCan protocol = compareNode as ProtocolKwpOnCan;
            if (protocol == null)
            {
                return;
            }

            {//UseStartDiagnosticSession
                if (this.UseStartDiagnosticSession != protocol.UseStartDiagnosticSession)
                {
                    NodeDifference diff = new NodeDifference();
                    diff.ObjectId = this.Name;
                    diff.DifferenceName = global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.USE_START_DIAGNOSTIC_SESSION;
                    diff.Difference = DifferenceType.ParameterChange;
                    diff.OriginalValue = ConvertTool.ConvertBooleanToString(UseStartDiagnosticSession);
                    diff.ComparisonValue = ConvertTool.ConvertBooleanToString(protocol.UseStartDiagnosticSession);
                    differenceList.Add(diff);
                }
            }

            {//DiagnosticMode
                if (this.DiagnosticMode != protocol.DiagnosticMode)
                {
                    NodeDifference diff = new NodeDifference();
                    diff.ObjectId = this.Name;
                    diff.DifferenceName = global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.DIAGNOSTIC_MODE;
                    diff.Difference = DifferenceType.ParameterChange;
                    diff.OriginalValue = this.DiagnosticMode.ToString();
                    diff.ComparisonValue = protocol.DiagnosticMode.ToString();
                    differenceList.Add(diff);
                }
            }

            {//UseTesterPresent
                if (this.UseTesterPresent != protocol.UseTesterPresent)
                {
                    NodeDifference diff = new NodeDifference();
                    diff.ObjectId = this.Name;
                    diff.DifferenceName = global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.USE_TESTER_PRESENT;
                    diff.Difference = DifferenceType.ParameterChange;
                    diff.OriginalValue = ConvertTool.ConvertBooleanToString(UseTesterPresent);
                    diff.ComparisonValue = ConvertTool.ConvertBooleanToString(protocol.UseTesterPresent);
                    differenceList.Add(diff);
                }
            }

            {//UseEpk
                if (this.UseEpk != protocol.UseEpk)
                {
                    NodeDifference diff = new NodeDifference();
                    diff.ObjectId = this.Name;
                    diff.DifferenceName = global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.USE_EPK;
                    diff.Difference = DifferenceType.ParameterChange;
                    diff.OriginalValue = ConvertTool.ConvertBooleanToString(UseEpk);
                    diff.ComparisonValue = ConvertTool.ConvertBooleanToString(protocol.UseEpk);
                    differenceList.Add(diff);
                }
            }

            {//UseMemoryTypeIdentifier
                if (this.UseMemoryTypeIdentifier != protocol.UseMemoryTypeIdentifier)
                {
                    NodeDifference diff = new NodeDifference();
                    diff.ObjectId = this.Name;
                    diff.DifferenceName = global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.USE_MEMORY_TYPE_IDENTIFIER;
                    diff.Difference = DifferenceType.ParameterChange;
                    diff.OriginalValue = ConvertTool.ConvertBooleanToString(UseMemoryTypeIdentifier);
                    diff.ComparisonValue = ConvertTool.ConvertBooleanToString(protocol.UseMemoryTypeIdentifier);
                    differenceList.Add(diff);
                }
            }
        }
        #endregion

        /// <summary>
        /// When the parent is an Ecu and this protocol holds at most one child, the protocol itself
        /// is removed from the Ecu with checkCanDelete forced to true, and the node argument is not
        /// used. Otherwise only the given child is removed through the base class.
        /// </summary>
        public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
        {
            //If it is the last protocol of an ECU
            if ((this.parent is Ecu) && (this.childList.Count <= 1))
            {
                ((Ecu)this.parent).DeleteChildNode(this, true);
            }
            else
            {
                base.DeleteChildNode(node, checkCanDelete);
            }
        }

        public override bool HasDialogTab(int tabIndex)
        {
            switch (tabIndex)
            {
                // Index 9 is enabled for this node regardless of state; every other index is
                // answered by the base class.
                case 9:
                    return true;
            }
            return base.HasDialogTab(tabIndex);
        }

        public override bool IsDiagnosticUnitContainer()
        {
            // True as soon as GetChildWithType, called with its second argument set to true, finds
            // a DiagnosticJob.
            return (GetChildWithType(typeof(DiagnosticJob), true) != null);
        }

        /// <summary>
        /// Fills in UseEpk and UseMemoryTypeIdentifier from the Ecu only when no value is stored
        /// yet, so values already set are kept. Example: an EpkAddress of 0 gives false and false.
        /// 0xFFFFFF gives true and false. 0x1000000, which no longer fits in 24 bits, gives true
        /// and true. Values are written with SetOrAddValue, so no node change fires.
        /// </summary>
        public override void InitNonImportMembers(Ecu ecu)
        {
            if (!this.HasValue(PARAMETER_USE_EPK))
            {
                this.SetOrAddValue(PARAMETER_USE_EPK, (ecu.EpkAddress != 0));
            }

            if (!this.HasValue(PARAMETER_USE_MEMORY_TYPE_IDENTIFIER))
            {
                this.SetOrAddValue(PARAMETER_USE_MEMORY_TYPE_IDENTIFIER, (ecu.EpkAddress > 0xFFFFFF));  
            }
        }

        /// <summary>
        /// Copies five settings from the default node, each only if the default node holds it.
        /// Settings the default node lacks keep their current value or the getter's default. Like
        /// InitNonImportMembers, this writes with SetOrAddValue and fires no node change.
        /// </summary>
        protected override void SetFromDefault(MalNode defaultNode)
        {
            if (defaultNode.HasValue(PARAMETER_USE_EPK))
            {
                SetOrAddValue(PARAMETER_USE_EPK, defaultNode.GetValue(PARAMETER_USE_EPK));
            }
            if (defaultNode.HasValue(PARAMETER_USE_MEMORY_TYPE_IDENTIFIER))
            {
                SetOrAddValue(PARAMETER_USE_MEMORY_TYPE_IDENTIFIER, defaultNode.GetValue(PARAMETER_USE_MEMORY_TYPE_IDENTIFIER));
            }
            if (defaultNode.HasValue(PARAMETER_START_DIAGNOSTIC_SESSION))
            {
                SetOrAddValue(PARAMETER_START_DIAGNOSTIC_SESSION, defaultNode.GetValue(PARAMETER_START_DIAGNOSTIC_SESSION));
            }
            if (defaultNode.HasValue(PARAMETER_DIAGNOSTIC_MODE))
            {
                SetOrAddValue(PARAMETER_DIAGNOSTIC_MODE, defaultNode.GetValue(PARAMETER_DIAGNOSTIC_MODE));
            }
            if (defaultNode.HasValue(PARAMETER_USE_TESTER_PRESENT))
            {
                SetOrAddValue(PARAMETER_USE_TESTER_PRESENT, defaultNode.GetValue(PARAMETER_USE_TESTER_PRESENT));
            }
        }


        //-----------  ICanBasedProtocol  --------------
        public override void GetCanIdsForConflictCheck(List<ProtocolRessource> canIdsForCheck)
        {
            // Only the Rx CAN id is registered for the conflict check, tagged FreeRunning and
            // paired with EcuAddr; the Tx id is not added here.
            canIdsForCheck.Add(new ProtocolRessource
                (TesterRxCanID, ProtocolTypes.FreeRunning, EcuAddr));
        }
        //------------ Member -------------
        public uint AddressingMode
        {
            get { return (uint)GetValue(PARAMETER_ADDRESSING_MODE, 0); }
            // An unset value reads as the given default. Every assignment, even of the current
            // value, stores and fires ConfiguredRtInit, unlike the setters further down that
            // compare first.
            set
            {
                SetOrAddRecordableValue(PARAMETER_ADDRESSING_MODE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public uint EcuAddr
        {
            get { return (uint)GetValue(PARAMETER_ECU_ADDRESS, (uint)0); }
            set
            {
                SetOrAddRecordableValue(PARAMETER_ECU_ADDRESS, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// in ms
        /// </summary>
        public uint ExtResponseTimeoutMs
        {
            get { return (uint)GetValue(PARAMETER_EXT_RESPONSE_TIMEOUT, 0); }
            set
            {
                SetOrAddRecordableValue(PARAMETER_EXT_RESPONSE_TIMEOUT, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public uint NegativeResponseBusyRepeatWaitTimeMs
        {
            // With no repeat time stored, the getter falls back to ExtResponseTimeoutMs. Example:
            // an extended timeout of 500 with nothing stored gives 500; once the extended timeout
            // becomes 800, it gives 800.
            get { return (uint)GetValue(PARAMETER_REPEAT_REQUEST_TIME, this.ExtResponseTimeoutMs); }
            set
            {
                // Compares with the effective value, fallback included. Assigning a value equal to
                // the current extended timeout while nothing is stored therefore writes nothing,
                // and the property keeps following the extended timeout.
                if (value == this.NegativeResponseBusyRepeatWaitTimeMs)
                {
                    return;
                }
                SetOrAddRecordableValue(PARAMETER_REPEAT_REQUEST_TIME, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public uint NoMissingResponseForReInit
        {
            // Fixed at 3; it is not backed by a stored value.
            get { return 3; }
            set { throw new Exception("The method or operation is not implemented."); }
        }
        
        public uint RequestDelay
        {
            get { return (uint)GetValue(PARAMETER_REQUEST_DELAY, 0); }
            set
            {
                SetOrAddRecordableValue(PARAMETER_REQUEST_DELAY, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// in ms
        /// </summary>
        public uint ResponseTimeoutMs
        {
            get { return (uint)GetValue(PARAMETER_RESPONSE_TIMEOUT, 0); }
            set
            {
                SetOrAddRecordableValue(PARAMETER_RESPONSE_TIMEOUT, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Another name for NegativeResponseBusyRepeatWaitTimeMs, so it shares that property's
        /// fallback and equality check.
        /// </summary>
        public uint RepeatRequestTimeMs
        {
            get { return this.NegativeResponseBusyRepeatWaitTimeMs; }
            set { this.NegativeResponseBusyRepeatWaitTimeMs = value; }
        }

        public uint TesterAddr
        {
            get { return (uint)GetValue(PARAMETER_TESTER_ADDRESS, 0); }
            set
            {
                SetOrAddRecordableValue(PARAMETER_TESTER_ADDRESS, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public uint TesterRxCanID
        {
            get { return (uint)GetValue(PARAMETER_TESTER_RX_CAN_ID, 0); }
            set
            {
                SetOrAddRecordableValue(PARAMETER_TESTER_RX_CAN_ID, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public uint TesterTxCanID
        {
            get { return (uint)GetValue(PARAMETER_TESTER_TX_CAN_ID, 0); }
            set
            {
                SetOrAddRecordableValue(PARAMETER_TESTER_TX_CAN_ID, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// The trace format is always standard, and assigning it always throws.
        /// </summary>
        public UDSTraceFormat TraceFormat
        {
            get { return UDSTraceFormat.standard; }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Fixed at 0 and read-only.
        /// </summary>
        public UInt32 TraceMode
        {
            get { return 0; }
        }

        [MalPropertyPublicBoolean(MalPropertyTarget.All)]
        public bool UseEpk
        {
            get { return (bool)GetValue(PARAMETER_USE_EPK, false); }
            set
            {
                // Skips storing and notification when the value is unchanged, so reassigning the
                // same flag causes no ConfiguredRtInit change; the next three setters do the same.
                if (value == this.UseEpk)
                {
                    return;
                }
                SetOrAddRecordableValue(PARAMETER_USE_EPK, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        [MalPropertyPublicBoolean(MalPropertyTarget.All)]
        public bool UseMemoryTypeIdentifier
        {
            get { return (bool)GetValue(PARAMETER_USE_MEMORY_TYPE_IDENTIFIER, false); }
            set
            {
                if (value == this.UseMemoryTypeIdentifier)
                {
                    return;
                }
                SetOrAddRecordableValue(PARAMETER_USE_MEMORY_TYPE_IDENTIFIER, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        [MalPropertyPublicBoolean(MalPropertyTarget.Nothing)]
        public bool UseStartDiagnosticSession
        {
            get { return (bool)GetValue(PARAMETER_START_DIAGNOSTIC_SESSION, false); }
            set
            {
                if (value == this.UseStartDiagnosticSession)
                {
                    return;
                }
                SetOrAddRecordableValue(PARAMETER_START_DIAGNOSTIC_SESSION, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        [MalPropertyPublicUInt8(MalPropertyTarget.Nothing)]
        public byte DiagnosticMode
        {
            // Falls back to defaultDiagnosticMode when nothing is stored; the stored value is cast
            // to byte.
            get { return (byte)GetValue(PARAMETER_DIAGNOSTIC_MODE, defaultDiagnosticMode); }
            set
            {
                if (value == this.DiagnosticMode)
                {
                    return;
                }
                SetOrAddRecordableValue(PARAMETER_DIAGNOSTIC_MODE, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
   
        [MalPropertyPublicBoolean(MalPropertyTarget.Nothing)]
        public bool UseTesterPresent
        {
            get { return (bool)GetValue(PARAMETER_USE_TESTER_PRESENT, false); }
            set
            {
                // No equality check here: each assignment stores and fires ConfiguredRtInit, even
                // with the current value.
                SetOrAddRecordableValue(PARAMETER_USE_TESTER_PRESENT, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public int Version
        {
            get { return (int)GetValue(PARAMETER_VERSION, 0); }
            set
            {
                SetOrAddRecordableValue(PARAMETER_VERSION, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        //-----------  IKwpOnCan  ---------
        public void AddSignal(IKwpOnCanSignal signal)
        {
            // The order is: set the parent, call InitAfterCreation, call AddChild, register with
            // the configuration when there is one, and send the Created notification last, once
            // the signal is in the child list. The casts require a SignalKwpOnCan; any other
            // IKwpOnCanSignal implementation throws InvalidCastException.
            signal.Parent = this;
            ((SignalKwpOnCan)signal).InitAfterCreation();

            AddChild(signal);

            // mark signals 
            if (Configuration != null)
            {
                // Logger channels are made local and the signal is registered through SetVariable
                // only when the node belongs to a configuration; a detached protocol just holds
                // the child.
                MakeLoggerChannelsLocal();
                Configuration.SetVariable(signal as Signal);
            }

            ((SignalKwpOnCan)signal).FireNodeChange(ConfigurationActions.Created);
        }

        public ISignalList SignalList
        {
            get
            {
                // A fresh list is built on every read, so adding to it or removing from it leaves
                // the children untouched.
                SignalList retSignalList = new SignalList();
                foreach (SignalKwpOnCan signal in childList)
                {
                    retSignalList.Add(signal);
                }
                return retSignalList;
            }
        }

        public void RemoveSignal(IKwpOnCanSignal signal)
        {
            ((Signal)signal).PrepareRemove();
            // PrepareRemove runs on the signal before it leaves the child list.
            RemoveChild(signal);
        }

        public IDiagnostic DiagnosticUnit
        {
            get { return (IDiagnostic)GetChildWithType(typeof(IDiagnostic)); }
            // Replaces any existing unit: the old one is prepared for removal and detached before
            // the new one is attached, initialised and announced. The value must be a non-null
            // DiagnosticUnit; a null value fails only after the old unit is already gone.
            set
            {
                if (this.DiagnosticUnit != null)
                {
                    ((DiagnosticUnit)this.DiagnosticUnit).PrepareRemove();
                    this.RemoveChild(this.DiagnosticUnit);
                }
                value.Parent = this;
                ((DiagnosticUnit)value).InitAfterCreation();
                AddChild(value);

                ((DiagnosticUnit)value).FireNodeChange(ConfigurationActions.Created);
            }
        }

        public List<IMalSignalKwpOnCan> SignalKwpOnCanList
        {
            get
            {
                // Unlike SignalList, this filters children by type, so a diagnostic unit or any
                // other child is skipped rather than cast.
                List<IMalSignalKwpOnCan> retSignalList = new List<IMalSignalKwpOnCan>();
                foreach (AcquisitionNode child in childList)
                {
                    if ((child as SignalKwpOnCan) != null)
                    {
                        retSignalList.Add((SignalKwpOnCan)child);
                    }
                }
                return retSignalList;
            }
        }

        // Diagnostic Unit
        public IMalDiagnosticUnit Diagnostic
        {
            // Looks up the child by IMalDiagnosticUnit, whereas DiagnosticUnit looks it up by
            // IDiagnostic.
            get { return (IMalDiagnosticUnit)GetChildWithType(typeof(IMalDiagnosticUnit)); }
        }
        /// <summary>
        /// BaudRate is reported editable without a lookup. Any other name must match a property in
        /// GetPropertySet exactly, using ordinal, case-sensitive comparison. A match is editable
        /// only if it is not hidden and is setable. Unknown names give false, including UseEpk,
        /// which is not in the set.
        /// </summary>
        public bool IsPropertyEditable(string propName)
        {
            switch (propName)
            {
                case "BaudRate":
                    return true;
            }

            IpeMotionNodePropertySet propList = this.GetPropertySet();
            foreach (IpeMotionNodePropertyGroup group in propList.GroupList)
            {
                foreach (IpeMotionNodeProperty prop in group.NodeList)
                {
                    if (prop.Name.Equals(propName))
                    {
                        return (!prop.Hidden) && (prop.Setable);
                    }
                }
            }
            return false;
        }
        #endregion

        #region Script Recording

        /// <summary>
        /// Shared by all instances and built once, on the first read of KnownProperties.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Built from a copy of the base map plus this class's key-to-script-name pairs.
                // Dictionary.Add throws ArgumentException if the base map already contains one of
                // these keys. The flag is set only after every Add succeeds, so a failed build
                // starts over from the base map on the next read.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add(PARAMETER_ADDRESSING_MODE, "AddressingMode");
                    commands.Add(PARAMETER_DIAGNOSTIC_MODE, "DiagnosticMode");
                    commands.Add(PARAMETER_ECU_ADDRESS, "EcuAddr");
                    commands.Add(PARAMETER_EXT_RESPONSE_TIMEOUT, "ExtResponseTimeoutMs");
                    commands.Add(PARAMETER_REQUEST_DELAY, "RequestDelay");
                    commands.Add(PARAMETER_RESPONSE_TIMEOUT, "ResponseTimeoutMs");
                    commands.Add(PARAMETER_TESTER_ADDRESS, "TesterAddr");
                    commands.Add(PARAMETER_TESTER_RX_CAN_ID, "TesterRxCanId");
                    commands.Add(PARAMETER_TESTER_TX_CAN_ID, "TesterTxCanId");
                    commands.Add(PARAMETER_USE_EPK, "UseEpk");
                    commands.Add(PARAMETER_USE_MEMORY_TYPE_IDENTIFIER, "UseMemoryTypeIdentifier");
                    commands.Add(PARAMETER_START_DIAGNOSTIC_SESSION, "UseStartDiagnosticSession");
                    commands.Add(PARAMETER_USE_TESTER_PRESENT, "UseTesterPresent");
                    commands.Add(PARAMETER_VERSION, "Version");

                    commandListInited = true;
                }
                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            // Only VBScript yields a path: the parent's path with .ProtocolKWPonCAN appended, so
            // A.B becomes A.B.ProtocolKWPonCAN. An empty parent path, no parent, or any other
            // language gives an empty string. The parent must implement IMacroRecording, or the
            // cast throws.
            string retVal = string.Empty;
            IParamObject parentNode = this.Parent;
            if (parentNode != null)
            {
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        retVal = ((IMacroRecording)parentNode).HierarchieToScriptCode();
                        if (retVal.Length > 0)
                        {
                            retVal += ".ProtocolKWPonCAN";
                        }
                        break;
                }
            }
            return retVal;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Returns an empty string for every command, so commands recorded against this node
            // produce no VBScript line.
            return string.Empty;
        }
        #endregion

        //------------ IMalProtocoll ----------
        public override string ProtocolTypeName
        {
            get { return "KWPonCAN"; }
        }

        /// <summary>
        /// Cached for all instances; the first call to GetPropertySet builds it.
        /// </summary>
        private static IpeMotionNodePropertySet propertySetProtocolKwpOnCan;
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // A single group holds every property, and Init runs only after that group has been
            // added. TesterAddr, both CAN ids and EcuAddr are registered with a second,
            // Ui-suffixed name that matches the checking wrappers below.
            if (propertySetProtocolKwpOnCan == null)
            {
                propertySetProtocolKwpOnCan = new IpeMotionNodePropertySet("ProtocolKwpOnCan");
                IpeMotionNodePropertyGroup group = new IpeMotionNodePropertyGroup(global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.GROUP_ECU, global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.GROUP_ECU);
                group.AddNode(new IpeMotionNodeProperty("ProtocolTypeName",
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_PROTOCOL_TYPE,
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_PROTOCOL_TYPE));
                group.AddNode(new IpeMotionNodePropertySetable("TesterAddr",
                    "TesterAddrUi",
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_TESTER_ADDRESS,
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_DESCRIPTION_TESTER_ADDRESS,
                    ControlType.IntegerEdit));
                group.AddNode(new IpeMotionNodePropertySetable("TesterTxCanID",
                    "TesterTxCanIDUi",
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_TX_CAN_ID,
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_DESCRIPTION_TX_CAN_ID,
                    ControlType.CanIdEdit));
                group.AddNode(new IpeMotionNodePropertySetable("TesterRxCanID",
                    "TesterRxCanIDUi",
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_RX_CAN_ID,
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_DESCRIPTION_RX_CAN_ID,
                    ControlType.CanIdEdit));
                group.AddNode(new IpeMotionNodePropertySetable("EcuAddr",
                    "EcuAddrUi",
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_ECU_ADDRESS,
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_DESCRIPTION_ECU_ADDRESS,
                    ControlType.IntegerEdit));
                group.AddNode(new IpeMotionNodePropertySetable("AddressingMode",
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_ADDRESSING_MODE,
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_DESCRIPTION_ADDRESSING_MODE));
                group.AddNode(new IpeMotionNodePropertySetable("RequestDelay",
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_REQUEST_DELAY,
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_DESCRIPTION_REQUEST_DELAY));
                group.AddNode(new IpeMotionNodePropertySetable("ResponseTimeoutMs",
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_RESPONSE_TIMEOUT,
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_DESCRIPTION_RESPONSE_TIMEOUT));
                group.AddNode(new IpeMotionNodePropertySetable("ExtResponseTimeoutMs",
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_EXT_RESPONSE_TIMEOUT,
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_DESCRIPTION_EXT_RESPONSE_TIMEOUT));
                group.AddNode(new IpeMotionNodePropertySetable("NegativeResponseBusyRepeatWaitTimeMs",
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_REPEAT_REQUEST_TIME,
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_DESCRIPTION_REPEAT_REQUEST_TIME));
                group.AddNode(new IpeMotionNodePropertySetable("Version",
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_VERSION,
                    global::CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.PROPERTY_DECRIPTION_PROTOCOL_VERSION));
                propertySetProtocolKwpOnCan.AddGroup(group);
                propertySetProtocolKwpOnCan.Init();
            }
            return propertySetProtocolKwpOnCan;
        }

        public uint TesterAddrUi
        {
            get
            {
                return this.TesterAddr;
            }
            set
            {
                if (value > UInt32.MaxValue)
                {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                }
                this.TesterAddr = value;

                // The address is stored first, so when the connector bus above this node, if there
                // is one, re-checks for conflicts, it sees the new address.
                MalConnectorBus connectorBus = (MalConnectorBus)this.GetAncestorWithType(typeof(MalConnectorBus));
                if (connectorBus != null)
                {
                    connectorBus.CheckForConflicts();
                }
            }
        }

        public uint TesterTxCanIDUi
        {
            get
            {
                return this.TesterTxCanID;
            }
            set
            {
                // Bit 31 marks an extended id, whose remaining bits must stay below 0x20000000,
                // which is 29 bits. Without bit 31, the id must be below 2048, which is 11 bits.
                // Example: 0x80000100 and 0x9FFFFFFF pass while 0xA0000000 throws; 0x7FF passes
                // while 0x800 throws. Nothing is stored when the check fails.
                if ((value & 0x80000000) > 0)
                {
                    if (((value & 0x7fffffff) >= 0x20000000))
                    {
                        throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                    }
                }
                else
                {
                    if (value >= 2048)
                    {
                        throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                    }
                }
                // Stored before the conflict check, so the bus compares against the new id.
                this.TesterTxCanID = value;

                MalConnectorBus connectorBus = (MalConnectorBus)this.GetAncestorWithType(typeof(MalConnectorBus));
                if (connectorBus != null)
                {
                    connectorBus.CheckForConflicts();
                }
            }
        }

        public uint TesterRxCanIDUi
        {
            get
            {
                return this.TesterRxCanID;
            }
            set
            {
                // Same 11-bit and 29-bit rule as TesterTxCanIDUi; this setter stores the id
                // without asking the bus for a conflict check.
                if ((value & 0x80000000) > 0)
                {
                    if (((value & 0x7fffffff) >= 0x20000000))
                    {
                        throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                    }
                }
                else
                {
                    if (value >= 2048)
                    {
                        throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                    }
                }
                this.TesterRxCanID = value;
            }
        }

        public uint EcuAddrUi
        {
            get { return this.EcuAddr; }
            set
            {
                if (value > UInt32.MaxValue)
                {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                }
                // Stored without a bus conflict check, unlike TesterAddrUi.
                this.EcuAddr = value;
            }
        }
    }
}
