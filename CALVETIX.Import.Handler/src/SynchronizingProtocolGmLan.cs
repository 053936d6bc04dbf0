/*
 * Builds the synchronization tree for a GMLAN protocol by pairing a newly imported protocol with
 * the existing one and recording their differences as child nodes. The constructor first compares
 * scalar protocol settings through TestProperties. It then pairs transmission classes by category,
 * flattens the signals of all transmission classes on both sides and pairs those signals by
 * SignalKey. Old signals whose key no longer exists in the new protocol become missing-signal
 * nodes, handled according to the given MissingSignalHandling. ResetProperty writes an old value
 * back for any name in SupportedProperties.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using System.Collections.Generic;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.Import.Handler
{
    internal class SynchronizingProtocolGmLan : SynchronizingProtocol
    {
        /// <summary>
        /// Sample rates the ECU connector reports for GMLAN. It is filled only when the new
        /// protocol is an IImportedProtocolGmLan and is null otherwise.
        /// </summary>
        private readonly IList<DoubleValueRange> supportedSampleRates;

        public SynchronizingProtocolGmLan(SynchronizingEcu ecu, IGmLanProtocol protocol, IGmLanProtocol oldProtocol,
                                        MissingSignalHandling missingSignalHandling)
            : base(protocol, ecu, oldProtocol as ISynchronizableImporterObject, ImporterObjectType.PROTOCOL_GMLAN)
        {
            // The lookup happens only for imported protocols, so SupportedSampleRates stays null
            // for any other IGmLanProtocol.
            if (protocol is IImportedProtocolGmLan)
            {
                supportedSampleRates = ecu.Connector.GetSupportedSampleRates(ProtocolTypes.GMLan);
            }

            objectTypeName = Resources.PROPERTY_GRID_CAPTION_PROTOCOL_GMLAN;

            // Property differences are recorded before any child node is created.
            TestProperties(protocol, oldProtocol);

            // Each new transmission class is paired with the first old class of the same
            // TransmissionCategory. A new class with no counterpart gets no child node, and old
            // classes without a new counterpart are not reported here.
            foreach (ITransmissionClass newTransmissionClass in protocol.TransmissionClassList)
            {
                foreach (ITransmissionClass oldTransmissionClass in oldProtocol.TransmissionClassList)
                {
                    if (newTransmissionClass.TransmissionCategory == oldTransmissionClass.TransmissionCategory)
                    {
                        childs.Add(new SynchronizingTransmissionClassGmLan(this, newTransmissionClass, oldTransmissionClass));
                        break;
                    }
                }
            }

            // Signals from every old transmission class are flattened into one list, so signals
            // are matched across the whole protocol rather than per class.
            var oldSignalList = new SignalArray();
            foreach (ITransmissionClass transmissionClass in oldProtocol.TransmissionClassList)
            {
                ISignalArray signalList = transmissionClass.GetSignalList();
                oldSignalList.AddRange(signalList);
            }
            // The progress total is the old signal count because AddMissingSignals advances
            // progress exactly once per old signal.
            ecu.SetupProgress(oldSignalList.Count);

            var newSignalList = new SignalArray();
            foreach (ITransmissionClass transmissionClass in protocol.TransmissionClassList)
            {
                ISignalArray signalList = transmissionClass.GetSignalList();
                newSignalList.AddRange(signalList);
            }

            // Indexes old signals by SignalKey. When keys repeat, only the first occurrence is
            // kept, so a later old signal with the same key is never paired. Example: old keys A,
            // B, B give the map {A, first B}.
            var found = new Dictionary<string, IGmLanSignal>();
            foreach (IGmLanSignal fsx in oldSignalList)
            {
                if (!found.ContainsKey(fsx.SignalKey))
                {
                    found.Add(fsx.SignalKey, fsx);
                }
            }

            // The loop casts every new signal to ImportedGmLanSignal so that OptScaling can be
            // assigned. Only new signals whose key exists in the old protocol become paired nodes;
            // a new key with no old counterpart is skipped. Example: with old keys A, B and new
            // keys B, C, only B is paired.
            foreach (ImportedGmLanSignal fs in newSignalList)
            {
                if (found.ContainsKey(fs.SignalKey))
                {
                    // When the handler has SetOnlyVTabIdentifier set, a signal carrying a verbal
                    // table identifier gets its scaling replaced by the matching table from the
                    // handler. If no table is found, the existing scaling stays.
                    if (!string.IsNullOrEmpty(fs.VTabIdentifier) && ecu.Handler.SetOnlyVTabIdentifier)
                    {
                        IVTabScalingImporter veSc = SynchronizingSignal.GetVerbalTableScaling(fs, ecu.Handler.VerbalTables);
                        if (veSc != null)
                        {
                            fs.OptScaling = veSc;
                        }
                    }

                    // The scaling is set before this node is built, so the node is created from
                    // the adjusted new signal.
                    childs.Add(new SynchronizingSignalGmLan(this, fs, found[fs.SignalKey]));
                }
            }

            // Runs last, after all paired signal nodes, so missing-signal nodes follow them in
            // childs.
            AddMissingSignals(ecu, oldSignalList, newSignalList, missingSignalHandling);
        }

        /// <summary>
        /// Adds a missing-signal node for each old signal whose SignalKey does not occur among the
        /// new signals. Keys are looked up with List.Contains, so the cost grows with old count
        /// times new count. Duplicate old keys are not collapsed: old keys A, B, B against new key
        /// B yield one node for A, while old keys A, A against an empty new list yield two nodes.
        /// </summary>
        private void AddMissingSignals(SynchronizingEcu ecu, ISignalArray oldSignalList, ISignalArray newSignalList, MissingSignalHandling missingSignalHandling)
        {
            var keyList = new List<string>();
            foreach (IGmLanSignal sig in newSignalList)
            {
                keyList.Add(sig.SignalKey);
            }

            foreach (IGmLanSignal sig in oldSignalList)
            {
                // Progress advances for every old signal, matched or not, which matches the total
                // passed to SetupProgress.
                ecu.PerformProgressStep();
                if (!keyList.Contains(sig.SignalKey))
                {
                    childs.Add(new SynchronizingMissingSignal(sig, this, ImporterObjectType.SIGNAL_GMLAN, missingSignalHandling));
                }
            }
        }

        /// <summary>
        /// Names of the properties this node compares and can reset. A name without a case in
        /// ResetProperty would leave the protocol unchanged on reset.
        /// </summary>
        private static readonly string[] supportedProperties = new[] 
        {
            PROPERTY_BAUDRATE, 
            PROPERTY_ADDRESSING_MODE,
            PROPERTY_EXT_RESPONSE_TIMEOUT,
            PROPERTY_MEMORY_ADDRESS_SIZE_IN_BYTES,
            PROPERTY_MODE,
            PROPERTY_NO_MISSING_RESPONSE_FOR_RE_INIT,
            PROPERTY_PHYSICAL_REQUEST_CAN_ID,
            PROPERTY_REQUEST_DELAY_MS,
            PROPERTY_RESPONSE_TIMEOUT_MS,
            PROPERTY_USDT_RESPONSE_CAN_ID,
            PROPERTY_UUDT_RESPONSE_CAN_ID,
            PROPERTY_VERSION,
            PROPERTY_FREE_PID_RANGE_MIN,
            PROPERTY_FREE_PID_RANGE_MAX,
            PROPERTY_FREE_DPID_RANGE_MIN,
            PROPERTY_FREE_DPID_RANGE_MAX
        };

        /// <summary>
        /// Returns a new list on each call, so callers can modify it without altering the shared
        /// static array.
        /// </summary>
        protected override List<string> SupportedProperties
        {
            get 
            {
                var retVal = new List<string>();
                foreach (string s in supportedProperties)
                {
                    retVal.Add(s);
                }

                return retVal;
            }
        }

        private const string PROPERTY_BAUDRATE = "BaudRate";
        private const string PROPERTY_ADDRESSING_MODE = "AddressingMode";
        private const string PROPERTY_EXT_RESPONSE_TIMEOUT = "ExtResponseTimeoutMs";
        private const string PROPERTY_MEMORY_ADDRESS_SIZE_IN_BYTES = "MemoryAddressSizeInBytes";
        private const string PROPERTY_MODE = "Mode";
        private const string PROPERTY_NO_MISSING_RESPONSE_FOR_RE_INIT = "NoMissingResponseForReInit";
        private const string PROPERTY_PHYSICAL_REQUEST_CAN_ID = "PhysicalRequestCanId";
        private const string PROPERTY_REQUEST_DELAY_MS = "RequestDelayMs";
        private const string PROPERTY_RESPONSE_TIMEOUT_MS = "ResponseTimeoutMs";
        private const string PROPERTY_USDT_RESPONSE_CAN_ID = "UsdtResponseCanId";
        private const string PROPERTY_UUDT_RESPONSE_CAN_ID = "UudtResponseCanId";
        private const string PROPERTY_VERSION = "Version";
        private const string PROPERTY_FREE_PID_RANGE_MIN = "FreePidRangeMin";
        private const string PROPERTY_FREE_PID_RANGE_MAX = "FreePidRangeMax";
        private const string PROPERTY_FREE_DPID_RANGE_MIN = "FreeDpidRangeMin";
        private const string PROPERTY_FREE_DPID_RANGE_MAX = "FreeDpidRangeMax";

        /// <summary>
        /// Restores one property on the protocol from prop.OldValue, chosen by property name; names
        /// not listed here leave the protocol unchanged. OldValue is unboxed to the exact type each
        /// property takes: uint for most, byte for the memory address size and the PID/DPID ranges,
        /// int for Mode and ushort for Version. A value boxed as any other type throws
        /// InvalidCastException.
        /// </summary>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            switch (prop.Property)
            {
                case PROPERTY_BAUDRATE:
                    ((IGmLanProtocol)prop.ImporterObject).Baudrate = (uint)prop.OldValue;
                    break;
                case PROPERTY_ADDRESSING_MODE:
                    ((IGmLanProtocol)prop.ImporterObject).AddressingMode = (uint)prop.OldValue;
                    break;
                case PROPERTY_EXT_RESPONSE_TIMEOUT:
                    ((IGmLanProtocol)prop.ImporterObject).ExtResponseTimeoutMs = (uint)prop.OldValue;
                    break;
                case PROPERTY_MEMORY_ADDRESS_SIZE_IN_BYTES:
                    ((IGmLanProtocol)prop.ImporterObject).MemoryAddressSizeInBytes = (byte)prop.OldValue;
                    break;
                case PROPERTY_MODE:
                    ((IGmLanProtocol)prop.ImporterObject).Mode = (int)prop.OldValue;
                    break;
                case PROPERTY_NO_MISSING_RESPONSE_FOR_RE_INIT:
                    ((IGmLanProtocol)prop.ImporterObject).NoMissingResponseForReInit = (uint)prop.OldValue;
                    break;
                case PROPERTY_PHYSICAL_REQUEST_CAN_ID:
                    ((IGmLanProtocol)prop.ImporterObject).PhysicalRequestCanId = (uint)prop.OldValue;
                    break;
                case PROPERTY_REQUEST_DELAY_MS:
                    ((IGmLanProtocol)prop.ImporterObject).RequestDelayMs = (uint)prop.OldValue;
                    break;
                case PROPERTY_RESPONSE_TIMEOUT_MS:
                    ((IGmLanProtocol)prop.ImporterObject).ResponseTimeoutMs = (uint)prop.OldValue;
                    break;
                case PROPERTY_USDT_RESPONSE_CAN_ID:
                    ((IGmLanProtocol)prop.ImporterObject).UsdtResponseCanId = (uint)prop.OldValue;
                    break;
                case PROPERTY_UUDT_RESPONSE_CAN_ID:
                    ((IGmLanProtocol)prop.ImporterObject).UudtResponseCanId = (uint)prop.OldValue;
                    break;
                case PROPERTY_VERSION:
                    ((IGmLanProtocol)prop.ImporterObject).Version = (ushort)prop.OldValue;
                    break;
                case PROPERTY_FREE_PID_RANGE_MIN:
                    ((IGmLanProtocol)prop.ImporterObject).FreePidRangeMin = (byte)prop.OldValue;
                    break;
                case PROPERTY_FREE_PID_RANGE_MAX:
                    ((IGmLanProtocol)prop.ImporterObject).FreePidRangeMax = (byte)prop.OldValue;
                    break;
                case PROPERTY_FREE_DPID_RANGE_MIN:
                    ((IGmLanProtocol)prop.ImporterObject).FreeDpidRangeMin = (byte)prop.OldValue;
                    break;
                case PROPERTY_FREE_DPID_RANGE_MAX:
                    ((IGmLanProtocol)prop.ImporterObject).FreeDpidRangeMax = (byte)prop.OldValue;
                    break;
            }
        }

        /// <summary>
        /// Null when the protocol passed to the constructor was not an IImportedProtocolGmLan.
        /// </summary>
        internal IList<DoubleValueRange> SupportedSampleRates
        {
            get
            {
                return supportedSampleRates;
            }
        }

        /// <summary>
        /// Records differences between the old and new settings. Each difference carries its
        /// caption resource and, where given, a display format for baud rate, milliseconds or
        /// 32-bit hex CAN IDs.
        /// </summary>
        private void TestProperties(IGmLanProtocol protocol, IGmLanProtocol oldProtocol)
        {
            // A new baud rate of 0 is not compared at all, so a zero in the new protocol never
            // produces a baud rate difference and leaves nothing to reset.
            if (protocol.Baudrate != 0)
            {
                CompareProperty(PROPERTY_BAUDRATE, oldProtocol.Baudrate, protocol.Baudrate, Resources.PROPERTY_GRID_PROTO_PROP_CAN_BAUDRATE, PropertyValueDisplayFormat.BaudRate);
            }

            // The remaining settings are compared without such a guard, so a zero here counts as a
            // real value.
            CompareProperty(PROPERTY_ADDRESSING_MODE, oldProtocol.AddressingMode, protocol.AddressingMode, Resources.PROPERTY_GRID_PROTO_PROP_ADDRESSING_MODE);
            CompareProperty(PROPERTY_EXT_RESPONSE_TIMEOUT, oldProtocol.ExtResponseTimeoutMs, protocol.ExtResponseTimeoutMs, Resources.PROPERTY_GRID_PROTO_PROP_EXTENDED_RESPONSE_TIMEOUT_MS, PropertyValueDisplayFormat.TimeMs);
            CompareProperty(PROPERTY_MEMORY_ADDRESS_SIZE_IN_BYTES, oldProtocol.MemoryAddressSizeInBytes, protocol.MemoryAddressSizeInBytes, Resources.PROPERTY_GRID_PROTO_PROP_MEMORY_ADDRESS_SIZE_IN_BYTES);
            CompareProperty(PROPERTY_MODE, oldProtocol.Mode, protocol.Mode, Resources.PROPERTY_GRID_PROTO_PROP_MODE);
            CompareProperty(PROPERTY_NO_MISSING_RESPONSE_FOR_RE_INIT, oldProtocol.NoMissingResponseForReInit, protocol.NoMissingResponseForReInit, Resources.PROPERTY_GRID_PROTO_PROP_NO_MISSING_RESPONSE_FOR_REINIT);
            CompareProperty(PROPERTY_PHYSICAL_REQUEST_CAN_ID, oldProtocol.PhysicalRequestCanId, protocol.PhysicalRequestCanId, Resources.PROPERTY_GRID_PROTO_PROP_PHYSICAL_REQUEST_CAN_ID, PropertyValueDisplayFormat.Hex32);
            CompareProperty(PROPERTY_REQUEST_DELAY_MS, oldProtocol.RequestDelayMs, protocol.RequestDelayMs, Resources.PROPERTY_GRID_PROTO_PROP_REQUEST_DELAY_MS, PropertyValueDisplayFormat.TimeMs);
            CompareProperty(PROPERTY_RESPONSE_TIMEOUT_MS, oldProtocol.ResponseTimeoutMs, protocol.ResponseTimeoutMs, Resources.PROPERTY_GRID_PROTO_PROP_RESPONSE_TIMOUT_MS, PropertyValueDisplayFormat.TimeMs);
            CompareProperty(PROPERTY_USDT_RESPONSE_CAN_ID, oldProtocol.UsdtResponseCanId, protocol.UsdtResponseCanId, Resources.PROPERTY_GRID_PROTO_PROP_USDT_RESPONSE_CAN_ID, PropertyValueDisplayFormat.Hex32);
            CompareProperty(PROPERTY_UUDT_RESPONSE_CAN_ID, oldProtocol.UudtResponseCanId, protocol.UudtResponseCanId, Resources.PROPERTY_GRID_PROTO_PROP_UUDT_RESPONSE_CAN_ID, PropertyValueDisplayFormat.Hex32);
            CompareProperty(PROPERTY_VERSION, oldProtocol.Version, protocol.Version, Resources.PROPERTY_GRID_PROTO_PROP_VERSION);
            CompareProperty(PROPERTY_FREE_PID_RANGE_MIN, oldProtocol.FreePidRangeMin, protocol.FreePidRangeMin, Resources.PROPERTY_GRID_PROTO_PROP_FREE_PID_RANGE_MIN);
            CompareProperty(PROPERTY_FREE_PID_RANGE_MAX, oldProtocol.FreePidRangeMax, protocol.FreePidRangeMax, Resources.PROPERTY_GRID_PROTO_PROP_FREE_PID_RANGE_MAX);
            CompareProperty(PROPERTY_FREE_DPID_RANGE_MIN, oldProtocol.FreeDpidRangeMin, protocol.FreeDpidRangeMin, Resources.PROPERTY_GRID_PROTO_PROP_FREE_DPID_RANGE_MIN);
            CompareProperty(PROPERTY_FREE_DPID_RANGE_MAX, oldProtocol.FreeDpidRangeMax, protocol.FreeDpidRangeMax, Resources.PROPERTY_GRID_PROTO_PROP_FREE_DPID_RANGE_MAX);
        }
    }
}
