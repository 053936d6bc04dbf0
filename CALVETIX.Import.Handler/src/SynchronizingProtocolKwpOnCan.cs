/*
 * Builds the synchronization node for a KWP-on-CAN protocol by comparing a newly imported protocol
 * with the existing one. The constructor first records differences in nine scalar settings through
 * CompareProperty. It then pairs the signals of both protocols by SignalKey into
 * SynchronizingSignalKwpOnCan children. Finally it adds SynchronizingMissingSignal children for
 * old signals whose key no longer occurs. ResetProperty writes a recorded old value back into the
 * importer object, matching on the same name constants that TestProperties passes to
 * CompareProperty. Progress is sized by the old signal count and advanced once per old signal in
 * AddMissingSignals.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;


namespace CALVETIX.Import.Handler
{
    public class SynchronizingProtocolKwpOnCan : SynchronizingProtocol
    {
        /// <summary>
        /// ResetProperty switches on these strings, so each must be identical to the name given to
        /// CompareProperty in TestProperties and listed in supportedProperties.
        /// </summary>
        private const string PROPERTY_ADDRESSING_MODE = "AddressingMode";
        private const string PROPERTY_BAUDRATE = "BaudRate";
        private const string PROPERTY_ECU_ADDRESS = "EcuAddr";
        private const string PROPERTY_EXT_RESPONSE_TIMEOUT = "ExtResponseTimeoutMs";
        private const string PROPERTY_RESPONSE_TIMEOUT_MS = "ResponseTimeoutMs";
        private const string PROPERTY_TESTER_ADDRESS = "TesterAddr";
        private const string PROPERTY_TESTER_RX_CAN_ID = "TesterRxCanID";
        private const string PROPERTY_TESTER_TX_CAN_ID = "TesterTxCanID";
        private const string PROPERTY_VERSION = "Version";

        /// <summary>
        /// oldProtocol is read directly for its properties and signal list, so it must be non-null.
        /// Both signal lists are copied into SignalArray instances before matching.
        /// </summary>
        public SynchronizingProtocolKwpOnCan(SynchronizingEcu ecu, IKwpOnCanProtocol protocol, IKwpOnCanProtocol oldProtocol, MissingSignalHandling missingSignalHandling)
            : base(protocol, ecu, oldProtocol as ISynchronizableImporterObject, ImporterObjectType.PROTOCOL_KWP)
        {
            objectTypeName = Resources.PROPERTY_GRID_CAPTION_PROTOCOL_KWP_CAN;
            TestProperties(protocol, oldProtocol);

            // Signals the two protocols have in common are matched by their signal key.
            ISignalArray oldSignals = new SignalArray();
            var signals = oldProtocol.GetSignalList();
            oldSignals.AddRange(signals);

            // The progress total equals the old signal count because AddMissingSignals calls
            // PerformProgressStep once per old signal. New signals do not advance it.
            ecu.SetupProgress(oldSignals.Count);

            ISignalArray newSignals = new SignalArray();
            signals = protocol.GetSignalList();
            newSignals.AddRange(signals);

            var oldSignalMap = new Dictionary<string, IKwpOnCanSignal>();
            // On duplicate keys the first old signal wins and later ones are ignored. For example,
            // two old signals with key K map K to the first. Both still stay in oldSignals, so
            // neither is reported missing while K exists in the new list.
            foreach (IKwpOnCanSignal oldSignal in oldSignals)
            {
                if (!oldSignalMap.ContainsKey(oldSignal.SignalKey))
                {
                    oldSignalMap.Add(oldSignal.SignalKey, oldSignal);
                }
            }

            // The foreach casts each element to ImportedKwpOnCanSignal, so the new list must hold
            // only that type. A new signal whose key has no old counterpart is skipped and gets no
            // child in this class.
            foreach (ImportedKwpOnCanSignal newSignal in newSignals)
            {
                if (!oldSignalMap.ContainsKey(newSignal.SignalKey))
                {
                    continue;
                }

                // With SetOnlyVTabIdentifier set, a signal that names a verbal table takes its
                // scaling from the handler's VerbalTables. If no scaling is found, the imported
                // OptScaling stays as it is.
                if (!string.IsNullOrEmpty(newSignal.VTabIdentifier) && ecu.Handler.SetOnlyVTabIdentifier)
                {
                    IVTabScalingImporter vTabScaling = SynchronizingSignal.GetVerbalTableScaling(newSignal, ecu.Handler.VerbalTables);
                    if (vTabScaling != null)
                    {
                        newSignal.OptScaling = vTabScaling;
                    }
                }

                childs.Add(new SynchronizingSignalKwpOnCan(this, newSignal, oldSignalMap[newSignal.SignalKey]));
            }

            // Runs after the pairing loop, so matched signal children come before missing-signal
            // children in childs.
            AddMissingSignals(ecu, oldSignals, newSignals, missingSignalHandling);

        }



        /// <summary>
        /// Each old signal whose key is absent from the new list becomes a
        /// SynchronizingMissingSignal, handled according to missingSignalHandling. Keys are
        /// gathered into a List, so each Contains is a linear scan over the new keys.
        /// </summary>
        private void AddMissingSignals(SynchronizingEcu ecu, ISignalArray oldSignalList, ISignalArray newSignalList, MissingSignalHandling missingSignalHandling)
        {
            List<string> newSignalKeys = new List<string>();
            foreach (IKwpOnCanSignal newSignal in newSignalList)
            {
                newSignalKeys.Add(newSignal.SignalKey);
            }

            foreach (IKwpOnCanSignal oldSignal in oldSignalList)
            {
                ecu.PerformProgressStep();
                if (!newSignalKeys.Contains(oldSignal.SignalKey))
                {
                    childs.Add(new SynchronizingMissingSignal(oldSignal, this, ImporterObjectType.SIGNAL_KWP, missingSignalHandling));
                }
            }
        }

        private static readonly string[] supportedProperties =
        {
            PROPERTY_ADDRESSING_MODE,
            PROPERTY_BAUDRATE,
            PROPERTY_ECU_ADDRESS,
            PROPERTY_EXT_RESPONSE_TIMEOUT,
            PROPERTY_RESPONSE_TIMEOUT_MS,
            PROPERTY_TESTER_ADDRESS,
            PROPERTY_TESTER_RX_CAN_ID,
            PROPERTY_TESTER_TX_CAN_ID,
            PROPERTY_VERSION,
        };

        /// <summary>
        /// Builds a fresh List from the static array on every read, so a caller changing the result
        /// does not alter supportedProperties.
        /// </summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                var list = new List<string>();
                foreach (string prop in supportedProperties)
                    list.Add(prop);
                return list;
            }
        }

        /// <summary>
        /// Restores one recorded old value on the object held by prop, which must be an
        /// IKwpOnCanProtocol. OldValue is cast to uint, or to int for Version, matching each
        /// property's type. A name not listed here leaves the object unchanged.
        /// </summary>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            switch (prop.Property)
            {
                case PROPERTY_ADDRESSING_MODE:
                    ((IKwpOnCanProtocol)prop.ImporterObject).AddressingMode = (uint)prop.OldValue;
                    break;
                case PROPERTY_BAUDRATE:
                    ((IKwpOnCanProtocol)prop.ImporterObject).Baudrate = (uint)prop.OldValue;
                    break;
                case PROPERTY_ECU_ADDRESS:
                    ((IKwpOnCanProtocol)prop.ImporterObject).EcuAddr = (uint)prop.OldValue;
                    break;
                case PROPERTY_EXT_RESPONSE_TIMEOUT:
                    ((IKwpOnCanProtocol)prop.ImporterObject).ExtResponseTimeoutMs = (uint)prop.OldValue;
                    break;
                case PROPERTY_RESPONSE_TIMEOUT_MS:
                    ((IKwpOnCanProtocol)prop.ImporterObject).ResponseTimeoutMs = (uint)prop.OldValue;
                    break;
                case PROPERTY_TESTER_ADDRESS:
                    ((IKwpOnCanProtocol)prop.ImporterObject).TesterAddr = (uint)prop.OldValue;
                    break;
                case PROPERTY_TESTER_RX_CAN_ID:
                    ((IKwpOnCanProtocol)prop.ImporterObject).TesterRxCanID = (uint)prop.OldValue;
                    break;
                case PROPERTY_TESTER_TX_CAN_ID:
                    ((IKwpOnCanProtocol)prop.ImporterObject).TesterTxCanID = (uint)prop.OldValue;
                    break;
                case PROPERTY_VERSION:
                    ((IKwpOnCanProtocol)prop.ImporterObject).Version = (int)prop.OldValue;
                    break;
            }
        }

        private void TestProperties(IKwpOnCanProtocol protocol, IKwpOnCanProtocol oldProtocol)
        {
            CompareProperty(PROPERTY_ADDRESSING_MODE, oldProtocol.AddressingMode,
                            protocol.AddressingMode, Resources.PROPERTY_GRID_PROTO_PROP_ADDRESSING_MODE);

            // Baud rate is compared only when the new value is above zero, so an import with baud
            // rate 0 records no baud-rate difference.
            if (protocol.Baudrate > 0)
            {
                CompareProperty(PROPERTY_BAUDRATE, oldProtocol.Baudrate,
                                protocol.Baudrate, Resources.PROPERTY_GRID_PROTO_PROP_CAN_BAUDRATE, PropertyValueDisplayFormat.BaudRate);
            }

            // Addresses and CAN IDs use the Hex32 display format and timeouts use TimeMs.
            // Addressing mode and version use the default format.
            CompareProperty(PROPERTY_ECU_ADDRESS, oldProtocol.EcuAddr,
                            protocol.EcuAddr, Resources.PROPERTY_GRID_PROTO_PROP_ECU_ADDRESS, PropertyValueDisplayFormat.Hex32);
            CompareProperty(PROPERTY_EXT_RESPONSE_TIMEOUT, oldProtocol.ExtResponseTimeoutMs,
                            protocol.ExtResponseTimeoutMs, Resources.PROPERTY_GRID_PROTO_PROP_EXTENDED_RESPONSE_TIMEOUT_MS, PropertyValueDisplayFormat.TimeMs);
            CompareProperty(PROPERTY_RESPONSE_TIMEOUT_MS, oldProtocol.ResponseTimeoutMs,
                            protocol.ResponseTimeoutMs, Resources.PROPERTY_GRID_PROTO_PROP_RESPONSE_TIMOUT_MS, PropertyValueDisplayFormat.TimeMs);
            CompareProperty(PROPERTY_TESTER_ADDRESS, oldProtocol.TesterAddr,
                            protocol.TesterAddr, Resources.PROPERTY_GRID_PROTO_PROP_TESTER_ADDRESS, PropertyValueDisplayFormat.Hex32);
            CompareProperty(PROPERTY_TESTER_RX_CAN_ID, oldProtocol.TesterRxCanID,
                            protocol.TesterRxCanID, Resources.PROPERTY_GRID_PROTO_PROP_TESTER_RX_CAN_ID, PropertyValueDisplayFormat.Hex32);
            CompareProperty(PROPERTY_TESTER_TX_CAN_ID, oldProtocol.TesterTxCanID,
                            protocol.TesterTxCanID, Resources.PROPERTY_GRID_PROTO_PROP_TESTER_TX_CAN_ID, PropertyValueDisplayFormat.Hex32);
            CompareProperty(PROPERTY_VERSION, oldProtocol.Version,
                            protocol.Version, Resources.PROPERTY_GRID_PROTO_PROP_VERSION);
        }
    }
}
