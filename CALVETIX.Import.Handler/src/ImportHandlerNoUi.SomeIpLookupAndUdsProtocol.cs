/*
 * Reconciles imported SOME/IP and UDS protocol data with the ECU model held by the import handler.
 * For SOME/IP, inactive signals, then empty messages and then empty transport layers are pruned.
 * Imported signals are matched to existing model signals by key, then by message, transport layer,
 * protocol and ECU identity, and finally by bit position. The comparison helpers call each other
 * up the parent chain (message to transport layer to protocol to ECU), so a match at one level
 * also requires the levels above to match. For UDS, the modelled protocol is found or created on
 * the ECU, its settings are copied from the import when syncing and raised to minimum timeouts,
 * and then job sequences and signals go to the shared transfer methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acq = CALVETIX.Acquisition.Model;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Class for the import of the selected signals and ECUs
    /// </summary>
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        #region Methods

        /// <summary>
        /// Checks if there are missing signals and removes them
        /// </summary>
        /// <param name="someIpProto"></param>
        /// <param name="someIpLayer"></param>
        private void RemoveDiabledSignals(ISomeIpProtocol someIpProto, ISomeIpTransportLayer someIpLayer)
        {
            // Signals and messages are pruned only in these two missing-signal modes; in any other
            // mode messages are left as they are, but the empty-layer check below still runs.
            if ((missingSignalHandling == MissingSignalHandling.KeepSignals)
                || (missingSignalHandling == MissingSignalHandling.RemoveMissingSignals))
            {
                foreach (ISomeIpMessage msg in someIpLayer.SomeIpMessageList)
                {
                    // Inactive signals are gathered here and removed only after the loop over the
                    // signal list has finished.
                    List<ISomeIpSignal> removeList = new List<ISomeIpSignal>();
                    #region Remove signals
                    // Starts true so that a message with no signals at all, or with only inactive
                    // signals, is removed as a whole; a single active signal flips it to false.
                    bool removeMessage = true;
                    foreach (ISomeIpSignal signal in msg.GetSignalList())
                    {
                        if (!signal.Active)
                        {
                            removeList.Add(signal);
                        }
                        else
                        {
                            removeMessage = false;
                        }
                    }
                    // Example: a message with signal A active and B, C inactive keeps A and loses
                    // B and C; a message with only B and C is removed whole below instead.
                    if (!removeMessage)
                    {
                        foreach (ISomeIpSignal sig in removeList)
                        {
                            msg.RemoveSignal(sig);
                        }
                        continue;
                    }
                    #endregion // Remove signals
                    #region Remove message
                    someIpLayer.RemoveSomeIpMsg(msg);
                    #endregion // Remove message
                }
            }

            #region Remove layer

            // Runs in every mode: a layer left with no children, whether emptied above or already
            // empty, is detached from its protocol.
            if (someIpLayer.GetChildCount() < 1)
            {
                someIpProto.RemoveSomeIpTransportLayer(someIpLayer);
            }

            #endregion // Remove layer
        }

        /// <summary>
        /// Iterates the given dictionary and returns the signal if found
        /// </summary>
        /// <param name="signal"></param>
        /// <param name="oldSignalList"></param>
        /// <param name="syncByNameOnly"></param>
        /// <param name="duplicateName"></param>
        /// <returns></returns>
        private static ISignal FindSomeIpSignalInModel(IImportDialogSignal signal, IDictionary<string, List<ISignal>> oldSignalList, bool syncByNameOnly, bool duplicateName)
        {
            // The dictionary maps a signal key to all old model signals sharing it; a missing or
            // empty entry means no candidate, and null is returned.
            string uniqueName = signal.SignalKey;

            #region Find signal in old signals

            List<ISignal> sigList;
            if (!oldSignalList.TryGetValue(uniqueName, out sigList))
            {
                return null;
            }

            if (sigList.Count < 1)
            {
                return null;
            }

            // Only SOME/IP signals whose message's layer has a SOME/IP protocol as parent are
            // candidates; other signal kinds stored under the same key are skipped.
            List<ISomeIpSignal> filteredSigList = new List<ISomeIpSignal>();
            foreach (ISignal oldSignal in sigList)
            {
                ISomeIpSignal someIpSignal = oldSignal as ISomeIpSignal;
                if (someIpSignal != null)
                {
                    ISomeIpProtocol parentProto = someIpSignal.Parent.Parent.Parent as ISomeIpProtocol;
                    if (parentProto != null)
                    {
                        filteredSigList.Add(someIpSignal);
                    }
                }
            }

            bool missing;
            // The missing flag is not used here; a null result stands for both no key match and an
            // ambiguous match.
            ISignal localSignal = FindSignal(filteredSigList, signal, syncByNameOnly, duplicateName, out missing);
            // Taking a matched signal out of the list keeps a later imported signal with the same
            // key from claiming it again; with name-only matching it stays available for more
            // matches.
            if ((!syncByNameOnly) && (localSignal != null))//only remove for non-pdx import, because we can reference more than one result of the same type
            {
                sigList.Remove(localSignal);
            }
            // An empty list already returned above, so the list can only be empty here after the
            // removal, and then the key itself is dropped from the dictionary.
            if (sigList.Count < 1)
            {
                oldSignalList.Remove(uniqueName);
            }

            #endregion // Find signal in old signals

            return localSignal;
        }

        /// <summary>
        /// Resolves an imported signal to one model SOME/IP signal among the candidates, returning
        /// null when none or more than one fits. The out flag is true only when no candidate shares
        /// the signal key; an ambiguous or non-matching candidate set returns null with missing
        /// false.
        /// </summary>
        public static ISomeIpSignal FindSignal(List<ISomeIpSignal> someIpSignals, IImportedSignal signal, bool syncByNameOnly, bool duplicateName,
            out bool missing)
        {
            ISomeIpSignal localSignal = null;
            string sigKey = signal.SignalKey;

            // Exact, case-sensitive key comparison over the candidates.
            List<ISomeIpSignal> sigList = someIpSignals.FindAll(o => o.SignalKey.Equals(sigKey, StringComparison.Ordinal));

            if (sigList.Count < 1)
            {
                missing = true;
                return null;
            }
            missing = false;

            // A single key match must still pass identity checks; several matches are narrowed in
            // the else branch, where syncByNameOnly is not consulted.
            if (sigList.Count == 1)
            {
                #region Filter list

                // Name-only matching accepts the lone candidate unless the name is flagged as
                // duplicated, in which case the parent message names must also agree.
                if (syncByNameOnly)
                {
                    if (!duplicateName)
                    {
                        localSignal = sigList[0];
                    }
                    else if (signal.Parent.Name.Equals(sigList[0].Parent.Name, StringComparison.Ordinal))
                    {
                        localSignal = sigList[0];
                    }
                }
                else
                {
                    // Full matching needs equal message names, then equal transport layers;
                    // CompareSomeIpTransportLayers already walks up to the protocols and ECUs, and
                    // the ECU key is then compared once more with default string equality.
                    IParamObject message1 = signal.Parent;
                    IParamObject message2 = sigList[0].Parent;
                    if (message1.Name.Equals(message2.Name, StringComparison.Ordinal))
                    {
                        ISomeIpTransportLayer tl1 = message1.Parent as ISomeIpTransportLayer;
                        ISomeIpTransportLayer tl2 = sigList[0].Parent.Parent as ISomeIpTransportLayer;
                        if (CompareSomeIpTransportLayers(tl1, tl2))
                        {
                            ISomeIpProtocol proto1 = tl1.Parent as ISomeIpProtocol;
                            ISomeIpProtocol proto2 = tl2.Parent as ISomeIpProtocol;
                            IEcu ecu1 = proto1.Parent as IEcu;
                            IEcu ecu2 = proto2.Parent as IEcu;
                            if (ecu1.EcuKey.Equals(ecu2.EcuKey))
                            {
                                localSignal = sigList[0];
                            }
                        }
                    }
                }
            }
            else
            {
                // if the signal path is not unique: get all signals whose layers are unique
                var sigs = sigList.FindAll(o => CompareSomeIpMessages(o.Parent as ISomeIpMessage, signal.Parent as ISomeIpMessage));
                // sigs holds the candidates whose message has the same name, id, transport layer,
                // protocol and ECU as the imported signal's message; exactly one such candidate is
                // taken directly.
                if (sigs.Count == 1)
                {
                    // now return the first one
                    localSignal = sigs[0];
                }
                else
                {
                    // select signals that have the same start bit and the same bit count
                    var sig = sigs.FindAll(o => o.StartBit == signal.StartBit && o.BitCount == signal.BitCount);
                    // Example: two candidates at start bit 8 with 16 and 8 bits; an imported
                    // signal at start bit 8 with 8 bits selects the second. No candidate or a tie
                    // leaves the result null.
                    if (sig.Count == 1)
                    {
                        localSignal = sig[0];
                    }
                }
            }

            #endregion // Filter list

            return localSignal;
        }

        /// <summary>
        /// Two SOME/IP transport layers are equal when their settings and address match and their
        /// parent protocols and ECUs match too; only layer2 is checked for null, so layer1 must be
        /// non-null.
        /// </summary>
        public static bool CompareSomeIpTransportLayers(ISomeIpTransportLayer layer1, ISomeIpTransportLayer layer2)
        {
            #region Check null

            if (layer2 == null) return false;

            #endregion

            #region Check transport layer type

            // Scalar settings are compared first; the address type check also ensures both layers
            // are of the same address family before the casts below.
            if (layer1.TransportLayerType != layer2.TransportLayerType)
                return false;

            #endregion

            #region Check port number

            if (layer1.PortNumber != layer2.PortNumber)
                return false;

            #endregion

            #region Check address type

            if (layer1.AddressType != layer2.AddressType)
                return false;

            #endregion

            #region Check dynamically assigned port number

            if (layer1.DynamicallyAssignedPortNumber != layer2.DynamicallyAssignedPortNumber)
                return false;

            #endregion

            #region Check IP4

            // An IP4 address type is taken to mean both layers implement the IPv4 layer interface,
            // and any other type is cast to the IPv6 interface.
            if (layer1.AddressType == EthernetAddressType.IP4)
            {
                if (((ISomeIpV4TransportLayer)layer1).Ip4Address != ((ISomeIpV4TransportLayer)layer2).Ip4Address)
                    return false;
            }
            #endregion

            #region Check IP6

            else
            {
                // A null IPv6 address on one layer equals only a null address on the other, and the
                // protocol and ECU comparison still follows. When both layers have an address, all 16
                // bytes are compared.
                if (((ISomeIpV6TransportLayer) layer1).Ip6Address == null || ((ISomeIpV6TransportLayer) layer2).Ip6Address == null)
                {
                    if (((ISomeIpV6TransportLayer) layer1).Ip6Address != null || ((ISomeIpV6TransportLayer) layer2).Ip6Address != null)
                        return false;
                }
                else
                {
                    // Compares the 16 bytes of an IPv6 address in order; the first differing byte
                    // returns false.
                    for (var i = 0; i < 16; i++)
                    {
                        if (((ISomeIpV6TransportLayer)layer1).Ip6Address[i] != ((ISomeIpV6TransportLayer)layer2).Ip6Address[i])
                            return false;
                    }
                }
            }

            #endregion

            // Layers with identical settings still differ when they sit under protocols of
            // different ECUs; a layer2 parent that is not a SOME/IP protocol becomes null and
            // yields false.
            var proto1 = layer1.Parent as ISomeIpProtocol;
            var proto2 = layer2.Parent as ISomeIpProtocol;
            return CompareSomeIpProtocols(proto1, proto2);
        }

        /// <summary>
        /// Two messages match when the name (case-sensitive) and message id agree and their
        /// transport layers, protocols and ECUs also match through the chained comparisons.
        /// </summary>
        private static bool CompareSomeIpMessages(ISomeIpMessage message1, ISomeIpMessage message2)
        {
            #region Check null

            if (message2 == null) return false;

            #endregion

            #region Check name

            if (!message1.Name.Equals(message2.Name, StringComparison.Ordinal))
                return false;

            #endregion

            #region Check id

            if (message1.MessageId != message2.MessageId)
                return false;

            #endregion

            var layer1 = message1.Parent as ISomeIpTransportLayer;
            var layer2 = message2.Parent as ISomeIpTransportLayer;
            return CompareSomeIpTransportLayers(layer1, layer2);
        }

        /// <summary>
        /// Protocols have no settings of their own compared here; they match when the second exists
        /// and their parent ECUs match.
        /// </summary>
        private static bool CompareSomeIpProtocols(ISomeIpProtocol proto1, ISomeIpProtocol proto2)
        {
            if (proto2 == null) return false;
            var ecu1 = proto1.Parent as IEcu;
            var ecu2 = proto2.Parent as IEcu;
            return CompareEcus(ecu1, ecu2);
        }

        /// <summary>
        /// ECUs match on key, A2L file path and source path, each compared ordinally.
        /// </summary>
        private static bool CompareEcus(IEcu ecu1, IEcu ecu2)
        {
            #region Check null

            // A null second ECU matches only a null first ECU.
            if (ecu2 == null) return ecu1 == null;

            #endregion

            #region Check ECU key

            if (!ecu1.EcuKey.Equals(ecu2.EcuKey, StringComparison.Ordinal)) return false;

            #endregion

            #region Check path to file

            if (!ecu1.A2LFile.Equals(ecu2.A2LFile, StringComparison.Ordinal)) return false;

            #endregion

            #region Check source path

            return ecu1.SourcePath.Equals(ecu2.SourcePath, StringComparison.Ordinal);

            #endregion
        }
        #endregion

        /// <summary>
        /// Brings one imported UDS protocol into the ECU: checks whether anything is selected,
        /// removes or creates the modelled protocol, copies settings when syncing, validates them,
        /// then transfers jobs and signals. The sync flag is forced on for a newly created
        /// protocol.
        /// </summary>
        private void TransferUdsProtocolToModel(IUdsProtocolBase importedUdsProto, IEcu ecu, bool removeMissingJobsAndSignals, bool sync)
        {
            // When both casts give null, the import is neither CAN nor Ethernet UDS, and if no
            // modelled protocol exists, creation below throws.
            IUdsProtocol importedUdsProtoCan = importedUdsProto as IUdsProtocol;
            IUdsProtocolEth importedUdsProtoEth = importedUdsProto as IUdsProtocolEth;

            IUdsProtocolBase udsProto = null;
            #region Search modelled UDS protocol

            // The first UDS protocol of any kind on the ECU is used, whether or not its transport
            // matches the imported one.
            if (ecu.Protocols != null)
            {
                foreach (IProtocol modelledProtocol in ecu.Protocols)
                {
                    if (modelledProtocol is IUdsProtocolBase)
                    {
                        udsProto = (IUdsProtocolBase)modelledProtocol;
                        break;
                    }
                }
            }

            #endregion // Search modelled UDS protocol
            #region Check whether UDS request is complete

            // Jobs count only if the diagnostic unit has a non-empty job sequence list with at
            // least one active sequence; a list of only inactive sequences counts as no jobs.
            bool jobsAvailable = (importedUdsProto.DiagnosticUnit != null) && (importedUdsProto.DiagnosticUnit.JobSequenceList != null) && (importedUdsProto.DiagnosticUnit.JobSequenceList.Count > 0);
            if (jobsAvailable)//at least one job available
            {
                jobsAvailable = false;
                // check for at least one active job
                foreach (IDiagnosticJobSequence js in importedUdsProto.DiagnosticUnit.JobSequenceList)
                {
                    if (js.Active)
                    {
                        jobsAvailable = true;
                        break;
                    }
                }
            }

            bool signalsAvailable = false;
            // Each imported signal is cast to IImportDialogSignal; the first selected one is
            // enough.
            foreach (ISignal signal in importedUdsProto.GetSignalList())
            {
                if (((IImportDialogSignal)signal).Selected)
                {
                    signalsAvailable = true;
                    break;
                }
                if (signalsAvailable)
                    break;
            }

            // remove existing UDS protocol
            if (!jobsAvailable && !signalsAvailable)
            {
                // With nothing selected, an existing modelled protocol is removed only if removal
                // of missing items was requested; either way the method stops here, so an empty
                // selection never creates a protocol.
                if (udsProto != null)
                {
                    if (removeMissingJobsAndSignals)
                    {
                        // this is an incomplete request: remove existing
                        ecu.RemoveProtocol(udsProto);
                    }
                }
                return;
            }

            #endregion // Check whether UDS request is complete

            #region Create modelled UDS protocol (if necessary)

            if (udsProto == null)
            {

                #region Create modelled UDS protocol

                // The protocol kind follows the imported one: CAN FD, classic CAN or Ethernet.
                if (importedUdsProtoCan != null)
                {
                    if (importedUdsProtoCan is IUdsProtocolCanFd)
                    {
                        udsProto = Factory.CreateUdsProtocolCanFd(ecu);
                    }
                    else
                    {
                        udsProto = Factory.CreateUdsProtocol(ecu);
                    }

                }
                else if (importedUdsProtoEth != null)
                {
                    udsProto = Factory.CreateUdsProtocolEth(ecu);
                }

                if (udsProto == null)
                {
                    throw new ApplicationException(string.Format(Resources.ERROR_PROTOCOL_CREATION_FAILED, Resources.PROTOCOL_NAME_UDS));
                }

                #endregion // Create modelled UDS protocol

                // The new protocol is named from the ECU's A2L file and attached to the ECU before
                // the settings below are applied.
                SetProtocolName(udsProto, ecu.A2LFile);
                ecu.AddProtocol(udsProto);

                // must sync on new protocol
                sync = true;
            }

            #endregion // Create modelled UDS protocol (if necessary)
            #region Sync model with imported UDS protocol

            if (sync)
            {
                #region Sync protocol properties

                // Transport-specific settings are copied only when the modelled and imported
                // protocols share a transport; an existing Ethernet protocol with an imported CAN
                // one, or the reverse, receives only the common settings below.
                IUdsProtocol modUdsCanProtocol = udsProto as IUdsProtocol;
                IUdsProtocolEth modUdsEthProtocol = udsProto as IUdsProtocolEth;
                if (modUdsEthProtocol != null && importedUdsProtoEth != null)//sync eth
                {
                    modUdsEthProtocol.DoIPLogicalEcuAddress = importedUdsProtoEth.DoIPLogicalEcuAddress;
                    modUdsEthProtocol.DoIPLogicalFunctionalAddress = importedUdsProtoEth.DoIPLogicalFunctionalAddress;
                    modUdsEthProtocol.DoIPLogicalGatewayAddress = importedUdsProtoEth.DoIPLogicalGatewayAddress;
                    modUdsEthProtocol.DoIPLogicalTesterAddress = importedUdsProtoEth.DoIPLogicalTesterAddress;
                    modUdsEthProtocol.DoIPRoutingActivationTimeout = importedUdsProtoEth.DoIPRoutingActivationTimeout;
                    modUdsEthProtocol.DoIPRoutingActivationType = importedUdsProtoEth.DoIPRoutingActivationType;
                    modUdsEthProtocol.DoIPSecondaryLogicalECUResponseAddress = importedUdsProtoEth.DoIPSecondaryLogicalECUResponseAddress;
                    // A null or empty layer name is stored as an empty string rather than null.
                    modUdsEthProtocol.ECULayerShortName = !string.IsNullOrEmpty(importedUdsProtoEth.ECULayerShortName) ? importedUdsProtoEth.ECULayerShortName : String.Empty;
                    modUdsEthProtocol.DoIPNumberOfRetries = importedUdsProtoEth.DoIPNumberOfRetries;
                    modUdsEthProtocol.DoIPDiagnosticAckTimeout = importedUdsProtoEth.DoIPDiagnosticAckTimeout;
                    modUdsEthProtocol.DoIPRetryPeriod = importedUdsProtoEth.DoIPRetryPeriod;
                }
                else if (modUdsCanProtocol != null && importedUdsProtoCan != null)//sync can
                {
                    // A zero baud rate or sample point in the import keeps the modelled value
                    // instead of overwriting it.
                    if (importedUdsProtoCan.Baudrate > 0)
                    {
                        modUdsCanProtocol.Baudrate = importedUdsProtoCan.Baudrate;
                    }
                    if (importedUdsProtoCan.SamplePoint > 0d)
                    {
                        modUdsCanProtocol.SamplePoint = importedUdsProtoCan.SamplePoint;
                    }
                    modUdsCanProtocol.BlockSize = importedUdsProtoCan.BlockSize;
                    modUdsCanProtocol.BlockSizeOverride = importedUdsProtoCan.BlockSizeOverride;
                }

                udsProto.AddressingMode = importedUdsProto.AddressingMode;
                udsProto.ExtResponseTimeoutMs = importedUdsProto.ExtResponseTimeoutMs;
                udsProto.RequestDelay = importedUdsProto.RequestDelay;
                udsProto.ResponseTimeoutMs = importedUdsProto.ResponseTimeoutMs;
                if (modUdsCanProtocol != null && importedUdsProtoCan != null)//sync can
                {
                    modUdsCanProtocol.TesterAddr = importedUdsProtoCan.TesterAddr;
                    // set fd flag manually
                    IImportedProtocolUdsCanFd importedTxProtoCanFd = importedUdsProtoCan as IImportedProtocolUdsCanFd;
                    // Bit 30 (0x40000000) is ORed into the transmit CAN id only when the import is
                    // a CAN FD import of type XCPonCANFD; otherwise the id is copied unchanged.
                    // Example: 0x7E0 becomes 0x400007E0.
                    uint transmitCanIdAdditionalFlags = (importedTxProtoCanFd != null && importedTxProtoCanFd.ProtocolType == ProtocolTypes.XCPonCANFD) ? 0x40000000u : 0u;
                    modUdsCanProtocol.TesterTxCanID = (importedUdsProtoCan.TesterTxCanID | transmitCanIdAdditionalFlags);
                }
                udsProto.UseMemoryTypeIdentifier = importedUdsProto.UseMemoryTypeIdentifier;
                udsProto.Version = importedUdsProto.Version;
                udsProto.NegativeResponseBusyRepeatWaitTimeMs = importedUdsProto.NegativeResponseBusyRepeatWaitTimeMs;
                udsProto.MaxDlcRequired = importedUdsProto.MaxDlcRequired;
                udsProto.ReadMemoryByAddressSupported = importedUdsProto.ReadMemoryByAddressSupported;
                udsProto.FirstDynamicallyDefinableLocalId = importedUdsProto.FirstDynamicallyDefinableLocalId;
                udsProto.MaxDynamicallyDefinableLocalIds = importedUdsProto.MaxDynamicallyDefinableLocalIds;
                udsProto.MaxSignalCountInLocalId = importedUdsProto.MaxSignalCountInLocalId;
                #region Sync diagnostic unit properties

                udsProto.EcuAddr = importedUdsProto.EcuAddr;
                if (modUdsCanProtocol != null && importedUdsProtoCan != null)//sync can
                {
                    // set fd flag manually
                    IImportedProtocolUdsCanFd importedRxProtoCanFd = importedUdsProtoCan as IImportedProtocolUdsCanFd;
                    // The receive id follows the same flag rule as the transmit id above.
                    uint receiveCanIdAdditionalFlags = (importedRxProtoCanFd != null && importedRxProtoCanFd.ProtocolType == ProtocolTypes.XCPonCANFD) ? 0x40000000u : 0u;
                    udsProto.TesterRxCanID = (importedUdsProtoCan.TesterRxCanID | receiveCanIdAdditionalFlags);

                    // FD specific:
                    IUdsProtocolCanFd modUdsProtocolCanFd = udsProto as IUdsProtocolCanFd;
                    IUdsProtocolCanFd importedUdsProtocolCanFd = importedUdsProtoCan as IUdsProtocolCanFd;
                    // CAN FD data phase settings apply only when both sides are CAN FD; Datarate
                    // and FdMaxDlc are always copied, while non-positive sample points and SJW
                    // keep the modelled values.
                    if (modUdsProtocolCanFd != null && importedUdsProtocolCanFd != null)
                    {
                        modUdsProtocolCanFd.Datarate = importedUdsProtocolCanFd.Datarate;
                        modUdsProtocolCanFd.FdMaxDlc = importedUdsProtocolCanFd.FdMaxDlc;
                        if (importedUdsProtocolCanFd.FdReceiverSamplePoint > 0)
                        {
                            modUdsProtocolCanFd.FdReceiverSamplePoint = importedUdsProtocolCanFd.FdReceiverSamplePoint;
                        }
                        if (importedUdsProtocolCanFd.FdSjw > 0)
                        {
                            modUdsProtocolCanFd.FdSjw = importedUdsProtocolCanFd.FdSjw;
                        }
                        if (importedUdsProtocolCanFd.FdSenderSamplePoint > 0)
                        {
                            modUdsProtocolCanFd.FdSenderSamplePoint = importedUdsProtocolCanFd.FdSenderSamplePoint;
                        }
                    }
                }

                #endregion // Sync diagnostic unit properties

                // Do a final check of the UDS protocol parameter values
                CheckProtocolParameterValues(udsProto);

                #endregion // Sync protocol properties
            }

            #endregion // Sync model with imported UDS protocol
            #region Search and sync job sequences

            // Jobs and signals are transferred even when sync is false, so an existing protocol
            // keeps its settings but still gets its content updated.
            if (jobsAvailable)
            {
                #region Search and sync job sequences

                // Job sequences are always synced for PDX imports, otherwise only when sync is
                // set.
                TransferJobSequencesToModel(importedUdsProto.DiagnosticUnit, udsProto, true, (Importer is PDXImporter.PDXImporter) || sync);

                #endregion // Search and sync job sequences
            }
            #endregion // Search and sync job sequences

            #region Search and sync signals

            if (signalsAvailable)
            {
                #region Search and sync model signals

                // The modelled protocol is passed, which may have been created just above.
                TransferSignals(udsProto, removeMissingJobsAndSignals, sync);

                #endregion // Search and sync model signals
            }
            #endregion // Search and sync signals
        }

        /// <summary>
        /// Checks if the imported protocol contains values that break our model
        /// </summary>
        /// <param name="udsProto"></param>
        private void CheckProtocolParameterValues(IUdsProtocolBase udsProto)
        {
            #region Check response timeout
            // Raised first because the extended-timeout floors below depend on ResponseTimeoutMs;
            // the warning reports the raised value, 50.
            if (udsProto.ResponseTimeoutMs < 50u)
            {
                udsProto.ResponseTimeoutMs = 50u;
                FireErrorMessage(string.Format(Resources.WARNING_UDS_PROTOCOL_RESPONSE_TIMEOUT_INVALID, udsProto.ResponseTimeoutMs), MessageType.Warning, false);
            }
            #endregion // Check response timeout
            var udsProtoCan = udsProto as IUdsProtocol;
            var udsProtoEth = udsProto as IUdsProtocolEth;
            // Ethernet protocols are checked before CAN ones.
            if (udsProtoEth != null)
            {
                CheckUdcOnEthProtocolParameterValues(udsProtoEth);
            }
            else if (udsProtoCan != null)
            {
                CheckUdcOnCanProtocolParameterValues(udsProtoCan);
            }
        }

        private void CheckUdcOnCanProtocolParameterValues(IUdsProtocol udsProtoCan)
        {
            // On CAN the extended timeout floor is the larger of the response timeout and 5000 ms.
            // Example: response 50 with extended 3000 becomes 5000; response 8000 with extended
            // 6000 becomes 8000.
            if (udsProtoCan.ExtResponseTimeoutMs < Math.Max(udsProtoCan.ResponseTimeoutMs, 5000u))
            {
                udsProtoCan.ExtResponseTimeoutMs = Math.Max(udsProtoCan.ResponseTimeoutMs, 5000u);
                FireErrorMessage(string.Format(Resources.WARNING_UDS_PROTOCOL_EXT_RESPONSE_TIMEOUT_INVALID, udsProtoCan.ResponseTimeoutMs), MessageType.Warning, false);
            }

            #region Check CAN IDs

            // Only the low 29 bits, the extended CAN identifier range, are tested, so the flag in
            // bit 30 is ignored and an id of 0x40000000 alone is still reported. Zero ids are
            // reported as errors but not changed.
            if ((udsProtoCan.TesterTxCanID & 0x1FFFFFFFu) == 0u)
            {
                FireErrorMessage(Resources.ERROR_UDS_PROTOCOL_TRANSMIT_CAN_ID_INVALID, MessageType.Error, false);
            }

            if ((udsProtoCan.TesterRxCanID & 0x1FFFFFFFu) == 0u)
            {
                FireErrorMessage(Resources.ERROR_UDS_PROTOCOL_RECEIVE_CAN_ID_INVALID, MessageType.Error, false);
            }

            #endregion // Check CAN IDs
        }
        private void CheckUdcOnEthProtocolParameterValues(IUdsProtocolEth udsProtoEth)
        {
            #region Check extended response timeout
            // Ethernet uses a 2000 ms floor instead: response 50 with extended 1000 becomes 2000.
            if (udsProtoEth.ExtResponseTimeoutMs < Math.Max(udsProtoEth.ResponseTimeoutMs, 2000u))
            {
                udsProtoEth.ExtResponseTimeoutMs = Math.Max(udsProtoEth.ResponseTimeoutMs, 2000u);
                FireErrorMessage(string.Format(Resources.WARNING_UDS_PROTOCOL_EXT_RESPONSE_TIMEOUT_INVALID, udsProtoEth.ResponseTimeoutMs), MessageType.Warning, false);
            }

            #endregion // Check extended response timeout
        }
    }
}
