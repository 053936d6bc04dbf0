/*
 * Builds the synchronization tree for a CCP protocol by comparing a newly imported protocol
 * against the existing one. The constructor first records property differences. It then adds one
 * child per old DAQ list, either paired with its new match or marked missing. Next it pairs the
 * signals from all DAQ lists and calibration pages of both sides by SignalKey. Finally it adds
 * missing-signal entries for old signals with no new counterpart, advancing the ECU progress bar
 * as it goes. ResetProperty reverts a compared property on the importer object to its old value,
 * using the same property-name constants that TestProperties registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;
using System.Collections;

namespace CALVETIX.Import.Handler
{
    //--------------------------------------------------------------------------
    public class SynchronizingProtocolCcp : SynchronizingProtocol
    {
        //---constructors---------------------------------------------------------
        #region Constructors

        public SynchronizingProtocolCcp(SynchronizingEcu ecu, ICcpProtocol protocol, ICcpProtocol oldProtocol, MissingSignalHandling missingSignalHandling)
            : base(protocol, ecu, oldProtocol as ISynchronizableImporterObject, SynchronizingObject.ImporterObjectType.PROTOCOL_CCP)
        {
            // Sample rates are fetched from the ECU connector only for imported CCP protocols; for
            // any other ICcpProtocol the field stays null, and so does SupportedSampleRates.
            if (protocol is IImportedProtocolCcp)
        	{
                this.supportedSampleRates = ecu.Connector.GetSupportedSampleRates(ProtocolTypes.CCP);
            }
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_PROTOCOL_CCP;
            // Property comparison runs before any children are built, passing old values first and
            // new values second.
            this.TestProperties(protocol, oldProtocol);
            ISignalArray allOldProtoSignals;
            // add DAQLIST SynchronizingDaqListCcp
            foreach (ICcpDaqList oldDaqList in oldProtocol.DaqLists)
            {
                // DaqLists must be non-null on both protocols because they are enumerated directly
                // here, whereas CalibrationPages are null-checked below.
                ICcpDaqList newDaqList = ImportHandlerNoUi.FindMatchingCcpDaqList(oldDaqList, protocol.DaqLists);
                if (newDaqList != null)
                {
                    this.childs.Add(new SynchronizingDaqListCcp(this, newDaqList, oldDaqList));
                }
                else
                {
                    // A missing DAQ list is flagged as relevant only when the old list held at
                    // least one signal; an empty old list is still added as a child, just with the
                    // flag false.
                    bool relevantSignals = oldDaqList.GetSignalList().Count > 0;
                    SynchronizingMissingDaqList m = new SynchronizingMissingDaqList(this, oldDaqList, SynchronizingObject.ImporterObjectType.DAQLIST_CCP,
                        relevantSignals);
                    this.childs.Add(m);
                }
            }
            // init signal list for progress bar
            allOldProtoSignals = new SignalArray();
            // Signals from every old DAQ list and calibration page go into one flat array. Its
            // count sizes the progress bar, and AddMissingSignals later takes exactly one progress
            // step per entry, so both must stay over the same collection.
            foreach (ICcpDaqList oldDaqList in oldProtocol.DaqLists)
            {
                ISignalArray l = oldDaqList.GetSignalList();
                allOldProtoSignals.AddRange(l);
            }
            // A null CalibrationPages list is treated as having no pages.
            if (oldProtocol.CalibrationPages != null)
            {
                foreach (ICcpCalibrationPage oldcp in oldProtocol.CalibrationPages)
                {
                    ISignalArray l = oldcp.GetSignalList();
                    allOldProtoSignals.AddRange(l);
                }
            }
            // add SIGNALs
            ecu.SetupProgress(allOldProtoSignals.Count);
            // The new side is collected the same way, DAQ lists first and then calibration pages,
            // so matched signal children follow this order.
            ISignalArray allNewProtoSignals = new SignalArray();
            foreach (ICcpDaqList newDaqList in protocol.DaqLists)
            {
                ISignalArray l = newDaqList.GetSignalList();
                allNewProtoSignals.AddRange(l);
            }
            if (protocol.CalibrationPages != null)
            {
                foreach (ICcpCalibrationPage oldcp in protocol.CalibrationPages)
                {
                    ISignalArray l = oldcp.GetSignalList();
                    allNewProtoSignals.AddRange(l);
                }
            }
            // The map holds the old protocol's signals keyed by SignalKey. When a key appears
            // twice, for example in a DAQ list and a calibration page, only the first occurrence
            // is kept, which is the DAQ list entry because those are added first.
            Dictionary<String, ICcpSignal> newSignalmap = new Dictionary<string, ICcpSignal>();
            foreach (ICcpSignal newSignal in allOldProtoSignals)
            {
                if (!newSignalmap.ContainsKey(newSignal.SignalKey))
                {
                    newSignalmap.Add(newSignal.SignalKey, newSignal);
                }
            }
            // add SynchronizingSignal for CCP signals.
            foreach (ImportedCcpSignal oldSignal in allNewProtoSignals)
            {
                // Here oldSignal iterates the new protocol's signals, and foreach casts each one
                // to ImportedCcpSignal, so a new-side signal of another type throws
                // InvalidCastException. Only new signals whose key also exists on the old side
                // become children; new-only signals get no child in this constructor.
                if (newSignalmap.ContainsKey(oldSignal.SignalKey))
                {
                    // When the handler has SetOnlyVTabIdentifier set and the new signal names a
                    // verbal table, its scaling is replaced by the matching verbal-table scaling;
                    // if the lookup returns null, the existing OptScaling is left as it is.
                    if (!string.IsNullOrEmpty(oldSignal.VTabIdentifier)
                        && ecu.Handler.SetOnlyVTabIdentifier)
                    {
                        IVTabScalingImporter vtabScaling = SynchronizingSignal.GetVerbalTableScaling(oldSignal, ecu.Handler.VerbalTables);
                        if (vtabScaling != null)
                        {
                            oldSignal.OptScaling = vtabScaling;
                        }
                    }

                    // The child gets the new signal first and the old signal with the same key
                    // second; duplicate keys on the new side each produce their own child, all
                    // paired with the same old signal.
                    this.childs.Add(new SynchronizingSignalCcp(this, oldSignal, newSignalmap[oldSignal.SignalKey]));
                }
            }
            // Runs last, so old signals without a new counterpart are added after all matched
            // children.
            this.AddMissingSignals(ecu, allOldProtoSignals, allNewProtoSignals, missingSignalHandling);
        }

        /// <summary>
        /// Collects every new key first, then walks every old signal, stepping progress once per
        /// old signal whether or not it is missing. It adds a SynchronizingMissingSignal for each
        /// old key absent from the new keys. Keys are matched with List.Contains, a linear scan per
        /// old signal, and duplicate old keys each get their own missing entry.
        /// </summary>
        private void AddMissingSignals(SynchronizingEcu ecu, ISignalArray oldSignalList, ISignalArray newSignalList, MissingSignalHandling missingSignalHandling)
        {
            List<string> NewSignalkeys = new List<string>();
            // determine objects not yet processed
            foreach (ICcpSignal newSignal in newSignalList)
            {
                NewSignalkeys.Add(newSignal.SignalKey);
            }
            foreach (ICcpSignal oldSignal in oldSignalList)
            {
                ecu.PerformProgressStep();
                if (!NewSignalkeys.Contains(oldSignal.SignalKey))
                {
                    this.childs.Add(new SynchronizingMissingSignal(oldSignal, this, SynchronizingObject.ImporterObjectType.SIGNAL_CCP, missingSignalHandling));
                }
            }
        }

        #endregion

        //--- methods -----------------------------------------------------------
        #region protected methods
        protected override List<string> SupportedProperties
        {
            // Returns a fresh copy of the static supportedProperties array on each call, so a
            // caller that changes the list does not affect the shared array.
            get
            {
                List<string> ret = new List<string>();
                foreach (string s in supportedProperties)
                {
                    ret.Add(s);
                }
                return ret;
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Restores one property on prop.ImporterObject, which must be an ICcpProtocol, by matching
        /// prop.Property against the constants that TestProperties used; an unknown name falls
        /// through and changes nothing. Each cast unboxes OldValue, so it must hold exactly the
        /// target type: a boxed uint baud rate such as 500000u works, while a boxed int 500000
        /// would throw InvalidCastException.
        /// </summary>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            string propName = prop.Property;
            if (propName == PROPERTY_BAUDRATE)
            {
                ((ICcpProtocol)prop.ImporterObject).Baudrate = (uint)prop.OldValue;
                return;
            }
            if (propName == PROPERTY_BYTE_ORDER)
            {
                ((ICcpProtocol)prop.ImporterObject).ByteOrder = (ByteOrder)prop.OldValue;
                return;
            }
            if (propName == PROPERTY_BYTES_ONLY)
            {
                ((ICcpProtocol)prop.ImporterObject).BytesOnly = (bool)prop.OldValue;
                return;
            }
            if (propName == PROPERTY_CRO)
            {
                ((ICcpProtocol)prop.ImporterObject).CRO = (uint)prop.OldValue;
                return;
            }
            if (propName == PROPERTY_DTO)
            {
                ((ICcpProtocol)prop.ImporterObject).DTO = (uint)prop.OldValue;
                return;
            }
            if (propName == PROPERTY_OPTIONAL_CMD_LIST)
            {
                ((ICcpProtocol)prop.ImporterObject).OptionalCmdList = (byte[])prop.OldValue;
                return;
            }
            if (propName == PROPERTY_SEED_AND_KEY_FILENAME)
            {
                ((ICcpProtocol)prop.ImporterObject).SeedAndKeyFilename = (string)prop.OldValue;
                return;
            }
            if (propName == PROPERTY_STATION_ID)
            {
                ((ICcpProtocol)prop.ImporterObject).StationID = (uint)prop.OldValue;
                return;
            }
            if (propName == PROPERTY_VERSION)
            {
                ((ICcpProtocol)prop.ImporterObject).Version = (ushort)prop.OldValue;
                return;
            }
            if (propName == PROPERTY_ADDRESS_EXTENSION_TYPE)
            {
                ((ICcpProtocol)prop.ImporterObject).AddrExtensionType = (byte)prop.OldValue;
                return;
            }
            if (propName == PROPERTY_MAX_BUS_LOAD)
            {
                ((ICcpProtocol)prop.ImporterObject).MaxBusLoad = (double)prop.OldValue;
                return;
            }
        }

        #endregion

         
        #region private constants

        /// <summary>
        /// Property names this class compares and can reset; each entry matches one CompareProperty
        /// call in TestProperties and one branch in ResetProperty.
        /// </summary>
        private static readonly string[] supportedProperties
            = new string[] {
                PROPERTY_BAUDRATE,
                PROPERTY_BYTE_ORDER,
                PROPERTY_BYTES_ONLY,
                PROPERTY_CRO,
                PROPERTY_DTO,
                PROPERTY_OPTIONAL_CMD_LIST,
                PROPERTY_SEED_AND_KEY_FILENAME,
                PROPERTY_STATION_ID,
                PROPERTY_VERSION,
                PROPERTY_ADDRESS_EXTENSION_TYPE,
                PROPERTY_MAX_BUS_LOAD
            };

        #endregion
        
        #region private member fields
        /// <summary>
        /// TestProperties and ResetProperty both refer to these constants, so changing a value here
        /// keeps the comparison key and the reset branch in step.
        /// </summary>
        private const string PROPERTY_BAUDRATE               = "BaudRate";
        private const string PROPERTY_BYTE_ORDER             = "ByteOrder";
        private const string PROPERTY_BYTES_ONLY             = "BytesOnly";
        private const string PROPERTY_CRO                    = "CRO";
        private const string PROPERTY_DTO                    = "DTO";
        private const string PROPERTY_OPTIONAL_CMD_LIST      = "OptionalCommandList";
        private const string PROPERTY_SEED_AND_KEY_FILENAME  = "SeedAndKey";
        private const string PROPERTY_STATION_ID             = "StationID";
        private const string PROPERTY_ADDRESS_EXTENSION_TYPE = "AddrExtensionType";
        private const string PROPERTY_VERSION                = "Version";
        /// <summary>
        /// Unlike the other keys, this one is protected, so derived classes can refer to it.
        /// </summary>
        protected const string PROPERTY_MAX_BUS_LOAD         = "MaxBusLoad";
        /// <summary>
        /// Assigned only in the constructor, and only for imported CCP protocols; otherwise it
        /// remains null.
        /// </summary>
        private readonly IList<DoubleValueRange> supportedSampleRates;
        #endregion

        #region properties
        /// <summary>
        /// Callers must handle null, because the value is only set when the protocol was an
        /// IImportedProtocolCcp.
        /// </summary>
        internal IList<DoubleValueRange> SupportedSampleRates
        {
            get
            {
                return this.supportedSampleRates;
            }
        }
        #endregion

        //---private-------------------------------------------------------------
        #region private methods

        private void TestProperties(ICcpProtocol protocol, ICcpProtocol oldProtocol)
        {
            // Baud rate is compared only when the new protocol gives a positive value; for
            // example, a new value of 0 against an old 500000 records no baud-rate difference.
            // Every other property below is compared unconditionally.
            if (protocol.Baudrate > 0)
            {
                this.CompareProperty(PROPERTY_BAUDRATE,
                        oldProtocol.Baudrate,
                        protocol.Baudrate,
                        Resources.PROPERTY_GRID_PROTO_PROP_CAN_BAUDRATE, PropertyValueDisplayFormat.BaudRate);
            }
            this.CompareProperty(PROPERTY_BYTE_ORDER,
                    oldProtocol.ByteOrder,
                    protocol.ByteOrder,
                    Resources.PROPERTY_GRID_PROTO_PROP_BYTE_ORDER
                    );
            this.CompareProperty(PROPERTY_BYTES_ONLY,
                    oldProtocol.BytesOnly,
                    protocol.BytesOnly,
                    Resources.PROPERTY_GRID_PROTO_PROP_BYTES_ONLY,
                    PropertyValueDisplayFormat.Boolean);
            this.CompareProperty(PROPERTY_CRO,
                    oldProtocol.CRO,
                    protocol.CRO,
                    Resources.PROPERTY_GRID_PROTO_PROP_CRO,
                    PropertyValueDisplayFormat.Hex32);
            this.CompareProperty(PROPERTY_DTO,
                    oldProtocol.DTO,
                    protocol.DTO,
                    Resources.PROPERTY_GRID_PROTO_PROP_DTO,
                    PropertyValueDisplayFormat.Hex32);
            this.CompareProperty(PROPERTY_OPTIONAL_CMD_LIST,
                    oldProtocol.OptionalCmdList,
                    protocol.OptionalCmdList,
                    Resources.PROPERTY_GRID_PROTO_PROP_OPTIONAL_COMMAND_LIST,
                    PropertyValueDisplayFormat.ByteArray);
            this.CompareProperty(PROPERTY_SEED_AND_KEY_FILENAME,
                    oldProtocol.SeedAndKeyFilename,
                    protocol.SeedAndKeyFilename,
                    Resources.PROPERTY_GRID_PROTO_PROP_SEED_AND_KEY
                    );
            this.CompareProperty(PROPERTY_STATION_ID,
                    oldProtocol.StationID,
                    protocol.StationID,
                    Resources.PROPERTY_GRID_PROTO_PROP_STATION_ID
                    );
            this.CompareProperty(PROPERTY_VERSION,
                    oldProtocol.Version,
                    protocol.Version,
                    Resources.PROPERTY_GRID_PROTO_PROP_VERSION
                    );
            this.CompareProperty(PROPERTY_ADDRESS_EXTENSION_TYPE,
                    oldProtocol.AddrExtensionType,
                    protocol.AddrExtensionType,
                    Resources.PROPERTY_GRID_PROTO_PROP_ADDRESS_EXTENSION_TYPE
                    );
            this.CompareProperty(PROPERTY_MAX_BUS_LOAD,
                oldProtocol.MaxBusLoad,
                protocol.MaxBusLoad,
                Resources.PROPERTY_GRID_PROTO_PROP_MAX_BUS_LOAD
                );
        }
        #endregion
    }
}
