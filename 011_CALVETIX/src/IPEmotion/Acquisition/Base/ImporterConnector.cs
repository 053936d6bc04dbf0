using System;
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Types;
    using CALVETIX.IPEmotion.Base;

    /// <summary>
    /// Connector for imported bus databases; reports fixed limits and capabilities instead of
    /// hardware values.
    /// </summary>
    public abstract class ImporterConnector : ImporterObject, IBusConnector, IBusConnectorParameter, IBusConnectorImporter, IMLogConnector
    {
        #region implement IBusConnector
        public IEcuList EcuList // IBusConnector
        {
            get
            {
                // The ECU list is created on first access, so the getter never returns null.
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

        private readonly IAcquisitionFactory factory = new ImporterFactory();
        public IAcquisitionFactory Factory { // IBusConnector
            get
            {
                return factory;
            }
        }

        /// <summary>
        /// No channel or ECU limit is imposed by an imported database.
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

        public bool IsProtocolCombinationAllowed(ProtocolTypes proto) { // IBusConnector
            return true;
        }

        public abstract ProtocolTypes SupportedProtocols
        {  // IBusConnector 
            get;
        }

        /// <summary>
        /// One range covering 0 to 10,000,000 for every protocol.
        /// </summary>
        public IList<Shared.Base.DoubleValueRange> GetSupportedSampleRates(ProtocolTypes proto) { // IBusConnector
            var list = new List<Shared.Base.DoubleValueRange>();
            list.Add(new Shared.Base.DoubleValueRange(0, 10000000));
            return list;
        }
        /// <summary>
        /// Same list for every protocol; BINARY, FLOAT and DOUBLE are accepted next to the integer
        /// types.
        /// </summary>
        public ICollection<DataType> GetSupportedDataTypes(ProtocolTypes proto) { // IBusConnector
            var list = new List<DataType>();
            list.Add(DataType.SBYTE);
            list.Add(DataType.SWORD);
            list.Add(DataType.SLONG);
            list.Add(DataType.SLLONG);
            list.Add(DataType.UBYTE);
            list.Add(DataType.UWORD);
            list.Add(DataType.ULONG);
            list.Add(DataType.ULLONG);
            list.Add(DataType.BINARY);
            list.Add(DataType.FLOAT);
            list.Add(DataType.DOUBLE);
            return list;
        }
        public int GetMaxEcuCountByProtocol(ProtocolTypes proto) { // IBusConnector
            return 1;
        }
        public double GetDefaultSampleRate(ProtocolTypes proto, int index) { // IBusConnector
            return 1.0;
        }

        public uint Index { // IBusConnector
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Number is fixed at 1; the setter always throws.
        /// </summary>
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
        /// Always throws, so callers must not read baud rates from this connector.
        /// </summary>
        public uint[] SupportedBaudrates { // IBusConnector
            get
            {
                throw new IPEmotion.Base.NotAvailableException(this, "SupportedBaudrates");
            }
        }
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
        /// Always throws InvalidOperationException.
        /// </summary>
        public void EditClear() { // IBusConnector
            throw new InvalidOperationException("CanDbConnector.EditClear not implemented.");
        }

        /// <summary>
        /// No conflict or name checks are done; these always report nothing found.
        /// </summary>
        public IEcu CheckForConflicts(IEcu ecu, List<uint> canIdsToCheck) { // IBusConnector
            return null;
        }
        public IList<string> CheckForExistingSignalNames(IList<string> sigNames) { // IBusConnector
            return new List<string>();
        }
        public bool SignalNameExists(string sigName) { // IBusConnector
            return false;
        }
        public bool SupportsOutputSignals(ProtocolTypes protos, ImportedSignalType signalType)
        {
            return false;
        }

        #endregion
        #region implement IBusConnectorImporter
        public abstract void InitAfterImport();
        #endregion
    }
}
