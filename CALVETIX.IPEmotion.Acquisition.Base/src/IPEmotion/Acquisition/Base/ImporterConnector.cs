/*
 * Serves as the abstract base for connectors of imported bus databases and answers the
 * IBusConnector and importer queries with fixed values. It sets no count limits, allows one ECU
 * per protocol, gives one sample rate range and a fixed data type list, reports no conflicts or
 * name clashes, and returns false for the optional importer features. Some members throw
 * NotAvailableException or InvalidOperationException instead of answering. Subclasses supply the
 * supported protocols, characteristic, CAN FD and event-triggered answers, and InitAfterImport.
 */
using System;
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Types;
    using CALVETIX.IPEmotion.Base;

    public abstract class ImporterConnector : ImporterObject, IBusConnector, IBusConnectorParameter, IBusConnectorImporter, IMLogConnector
    {
        #region implement IBusConnector
        /// <summary>
        /// Only a direct child is searched for. If there is none, an ImporterEcuList is created and
        /// attached, so this never returns null and later reads return that same list.
        /// </summary>
        public IEcuList EcuList // IBusConnector
        {
            get
            {
                var list = GetChildWithType(typeof(ImporterEcuList), false) as ImporterEcuList;
                if (list == null)
                {
                    list = new ImporterEcuList();
                    AddChild(list);                    
                }
                return list;
            }
        }


        public void AddEcuList(IEcuList ecuListToAdd)
        {
            AddChild(ecuListToAdd);
        }
        public void RemoveEcuList(IEcuList ecuListToRemove)
        {
            RemoveChild(ecuListToRemove);
        }

        /// <summary>
        /// Each connector creates its own factory once, and Factory always returns that same
        /// instance.
        /// </summary>
        private readonly IAcquisitionFactory factory = new ImporterFactory();
        public IAcquisitionFactory Factory { // IBusConnector
            get
            {
                return factory;
            }
        }

        /// <summary>
        /// int.MaxValue here and in the next two limits means this connector imposes no limit.
        /// </summary>
        public int MaxChannelCountOnConnector { // IBusConnector
            get
            {
                return int.MaxValue;
            }
        }

        public int MaxChannelCountOnDevice { // IBusConnector 
            get
            {
                return int.MaxValue;
            }

        }

        public int MaxEcuCount {
            get
            {
                return int.MaxValue;
            }
        }

        public abstract CharacteristicSupport SupportsCharacteristics(ProtocolTypes proto);

        public abstract bool SupportsCanFD(ProtocolTypes proto);

        public abstract bool SupportsEventTriggeredSignals(ProtocolTypes protoType);

        /// <summary>
        /// Every protocol combination is allowed.
        /// </summary>
        public bool IsProtocolCombinationAllowed(ProtocolTypes proto) { // IBusConnector
            return true;
        }

        public abstract ProtocolTypes SupportedProtocols
        {  // IBusConnector 
            get;
        }

        /// <summary>
        /// Every protocol gets a single range from 0 to 10,000,000. A new list is built on each
        /// call, so callers may change it.
        /// </summary>
        public IList<Shared.Base.DoubleValueRange> GetSupportedSampleRates(ProtocolTypes proto) { // IBusConnector
            var list = new List<Shared.Base.DoubleValueRange>();
            list.Add(new Shared.Base.DoubleValueRange(0, 10000000));
            return list;
        }
        /// <summary>
        /// The same eleven types are returned whatever the protocol, in a new list on each call.
        /// </summary>
        public ICollection<DataType> GetSupportedDataTypes(ProtocolTypes proto) { // IBusConnector
            var list = new List<DataType>();
            list.Add(DataType.INT8);
            list.Add(DataType.INT16);
            list.Add(DataType.INT32);
            list.Add(DataType.INT64);
            list.Add(DataType.U_INT8);
            list.Add(DataType.U_INT16);
            list.Add(DataType.U_INT32);
            list.Add(DataType.U_INT64);
            list.Add(DataType.BIT);
            list.Add(DataType.FLOAT32);
            list.Add(DataType.FLOAT64);
            return list;
        }
        /// <summary>
        /// Per protocol only one ECU is allowed, even though MaxEcuCount reports no limit.
        /// </summary>
        public int GetMaxEcuCountByProtocol(ProtocolTypes proto) { // IBusConnector
            return 1;
        }
        /// <summary>
        /// Both arguments are ignored, and the result is always 1.0.
        /// </summary>
        public double GetDefaultSampleRate(ProtocolTypes proto, int index) { // IBusConnector
            return 1.0;
        }

        /// <summary>
        /// The connector always reports index 0 and number 1. Number cannot be set: assigning it
        /// throws NotAvailableException.
        /// </summary>
        public uint Index { // IBusConnector
            get
            {
                return 0;
            }
        }
        public int Number { // IBusConnector
            get
            {
                return 1;
            }
            set
            {
                throw new IPEmotion.Base.NotAvailableException(this, "Number");
            }
        }
        public int NumberOfPollingDaqLists(ProtocolTypes proto)
        { // IBusConnector
            return 0;
        }
        /// <summary>
        /// Reading this always throws, while Baudrate below is plain storage.
        /// </summary>
        public uint[] SupportedBaudrates { // IBusConnector
            get
            {
                throw new IPEmotion.Base.NotAvailableException(this, "SupportedBaudrates");
            }
        }
        /// <summary>
        /// Timeout, UseTimeout and Baudrate store whatever is assigned, with no checks.
        /// </summary>
        public uint Timeout { // IBusConnector
            get; set;
        }
        public bool UseTimeout { // IBusConnector
            get; set;
        }
        public uint Baudrate { // IBusConnector
            get; set;
        }

        /// <summary>
        /// Always throws, so callers must not use EditClear on an imported connector.
        /// </summary>
        public void EditClear() { // IBusConnector
            throw new InvalidOperationException("CanDbConnector.EditClear not implemented.");
        }

        /// <summary>
        /// A null result means no conflicting ECU, whatever ECU and IDs are passed.
        /// </summary>
        public IEcu CheckForConflicts(IEcu ecu, List<uint> canIdsToCheck) { // IBusConnector
            return null;
        }
        /// <summary>
        /// Reports no clashes: the list is always empty and SignalNameExists is always false.
        /// </summary>
        public IList<string> CheckForExistingSignalNames(IList<string> sigNames) { // IBusConnector
            return new List<string>();
        }
        public bool SignalNameExists(string sigName) { // IBusConnector
            return false;
        }
        /// <summary>
        /// Output signals are not supported for any protocol or signal type.
        /// </summary>
        public bool SupportsOutputSignals(ProtocolTypes protos, ImportedSignalType signalType)
        {
            return false;
        }

        #endregion
        #region implement IBusConnectorImporter
        public abstract void InitAfterImport();

        /// <summary>
        /// An imported database offers none of these features and keeps the default naming.
        /// </summary>
        public bool SupportsPackedDaqLists(ProtocolTypes proto) => false;
        public bool SupportsDynamicPdus(ProtocolTypes proto) => false;
        public bool UseShortNameAsDisplayIdentifier => false;
        public bool SupportsCombinedMultiCycleSignals => false;
        public bool AutosarUseSystemSignalName => false;
        public bool PdxExpandStructureMemberNames => false;
        public bool SupportsMultipleMultiplexerValuesPerSignal(ProtocolTypes proto) => false;
        public bool UseShortLabelInsteadOfVerbalTableText => false;
        public bool SupportsScanJ1939 => false;
        /// <summary>
        /// Always throws. SupportsScanJ1939 is false, so callers that check it first never get
        /// here.
        /// </summary>
        public bool ScanJ1939(uint baudRate, out List<uint> pgnList, out string resultMessage) => throw new IPEmotion.Base.NotAvailableException(this, "ScanJ1939");
        public bool SupportsSendingMessages(ProtocolTypes proto) => false;
        public bool SupportsEthernetIpV6(ProtocolTypes proto) => false;
        public bool SupportsPdusWithoutSender(ProtocolTypes proto) => false;
        public bool SupportsContainerPdusWithHeader(ProtocolTypes proto) => false;
        public bool ProtocolSupportsDiagnostic(ProtocolTypes proto) => false;
        #endregion
    }
}
