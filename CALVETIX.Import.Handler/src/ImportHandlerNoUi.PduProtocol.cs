/*
 * Merges an imported PDU protocol (IP transport layers, then messages, then signals) into an ECU's
 * model and reads the import settings that steer the merge. TransferPduProtocolToModel finds or
 * creates the ECU's PDU protocol, sets its baudrate and the sample-rate ranges, prunes inactive
 * signals and then hands each imported transport layer on. TransferPduSignalToModel creates or
 * updates a single signal. FindPduSignalInModel and FindSignal match an imported signal to an old
 * one, first by signal key and then by comparing the message, transport layer, protocol and ECU
 * above it. Matched entries are taken out of the shared oldSignalList, so each old signal is
 * reused at most once.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        #region Private Member

        /// <summary>
        /// Sample-rate ranges per protocol type. When this map is not empty,
        /// TransferPduProtocolToModel looks up the protocol's type here and copies the ranges into
        /// supportedProtocolSampleRates.
        /// </summary>
        private readonly Dictionary<ProtocolTypes, IList<DoubleValueRange>> supportedSampleRates = new Dictionary<ProtocolTypes, IList<DoubleValueRange>>();
        /// <summary>
        /// Old model signals grouped by signal key. FindPduSignalInModel removes each signal it
        /// matches and drops a key once its list is empty. OldSignalDictionary exposes this same
        /// instance.
        /// </summary>
        private readonly Dictionary<string, List<ISignal>> oldSignalList = new Dictionary<string, List<ISignal>>();
        private readonly List<MessageEventArgs> prescanMessages = new List<MessageEventArgs>();
        private readonly List<IDaqList> sortedDaqLists = new List<IDaqList>();

        #endregion

        #region Public Member

        /// <summary>
        /// Passes straight through to Importer, so it holds whatever verbal tables the current
        /// importer has collected.
        /// </summary>
        public Dictionary<string, IVTabImporter> VerbalTables { get { return Importer.VerbalTables; } }

        public bool SetOnlyVTabIdentifier { get { return Importer.SetOnlyVTabIdentifier; } }

        public bool SupportsSendingMessages
        {
            get;
            private set;
        }

        /// <summary>
        /// Starts as true; nothing in this file changes it.
        /// </summary>
        public bool SupportsMultidimensionalArrays { get; set; } = true;


        protected bool ChangeProtocolType
        {
            get;
            set;
        }

        public bool IgnoreBitMask
        {
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// Does nothing while warningsTexts is null, so warnings are only kept once that list
        /// exists.
        /// </summary>
        protected void AddImportantWarning(string warningText)
        {
            if (warningsTexts != null)
            {
                warningsTexts.Add(warningText);
            }
        }

        /// <summary>
        /// Brings one imported signal into pduMessage. When destSignal is null, a new signal is
        /// created, added to the message first and then named; sync is forced to true so all of its
        /// properties get copied. When destSignal is an existing signal, only the cyclic flag (if
        /// sync is false), the sample rate and, if sync is true, the full property set are updated.
        /// </summary>
        void TransferPduSignalToModel(ImportedPduSignal importedSignal, IPduMessage pduMessage, IPduSignal destSignal, bool sync)
        {
            if (destSignal == null)
            {
                destSignal = Factory.CreatePduSignal();
                pduMessage.AddSignal(destSignal);

                // The Name setter may throw, for example when the name is already taken. The catch
                // block then retries with a number appended.
                try
                {
                    destSignal.Name = importedSignal.Name;
                }
                catch (Exception e)
                {
                    // change signalName
                    int num = 0;
                    // The suffix starts at pduSignalIndex. If pduSignalIndex is 5, the candidates
                    // are the signal's current name followed by 5, then 6, 7 and so on, for up to
                    // 100 attempts.
                    string testName = destSignal.Name + (pduSignalIndex + num);

                    bool repeat = true;
                    while (repeat && num < 100)
                    {
                        try
                        {
                            destSignal.Name = testName;
                            repeat = false;
                            // The shared counter only moves forward after a name has been
                            // accepted, so a later clash starts from the next unused suffix.
                            pduSignalIndex++;
                        }
                        catch
                        {
                            num++;
                            testName = destSignal.Name + (pduSignalIndex + num);
                        }
                    }

                    // The warning is raised whether or not a retry worked, and it reports the key,
                    // the name the signal ended up with and the first error.
                    string warningText = String.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, importedSignal.SignalKey, destSignal.Name, e.Message);

                    FireErrorMessage(warningText, MessageType.Warning, false);
                }

                // A newly created signal is always turned active. A failure here is only reported
                // as a warning, so the import goes on.
                try
                {
                    destSignal.Active = true;
                }
                catch (Exception e)
                {
                    string warningText = String.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name, e.Message);

                    FireErrorMessage(warningText, MessageType.Warning, false);
                }

                if (supportsEventSignals)
                {
                    destSignal.Cyclic = importedSignal.Cyclic;
                }

                // A new signal has no earlier values to keep, so every property below must be
                // copied.
                sync = true;
            }

            IPduMessageImporter importPduMessage = pduMessage as IPduMessageImporter;
            // For an existing signal the cyclic flag is refreshed only when no full sync is done,
            // the message is an IPduMessageImporter and event signals are supported.
            if (!sync && importPduMessage != null && supportsEventSignals)
            {
                destSignal.Cyclic = importedSignal.Cyclic;
            }

            // A sample rate is only chosen for cyclic signals with a positive imported rate. A
            // rate of 0 or below leaves the current one unchanged.
            if (importedSignal.SamplingRate > 0 && destSignal.Cyclic)
            {
                SetBestMatchingSampleRate(destSignal, importedSignal.SamplingRate);
            }

            if (sync)
            {
                TransferSignalPropertiesToModel(importedSignal, destSignal);
                destSignal.MessageID = importedSignal.MessageId;
                destSignal.UpdateBitPosition = importedSignal.UpdateBitPosition;
                // An empty or null display identifier falls back to the imported name.
                destSignal.DisplayIdentifier = string.IsNullOrEmpty(importedSignal.DisplayIdentifier) ? importedSignal.Name : importedSignal.DisplayIdentifier;
                destSignal.SignalKey = importedSignal.SignalKey;
            }
        }

        /// <summary>
        /// The steps run in a fixed order: find the first PDU protocol on the ECU, return early
        /// when nothing is selected, create the protocol if needed, set the baudrate, pick the
        /// sample-rate ranges, prune inactive signals and transfer each transport layer. At the
        /// end, the protocol is dropped again if it has no transport layers left. Creating a new
        /// protocol forces sync to true.
        /// </summary>
        protected void TransferPduProtocolToModel(IPduProtocol importedPduProto, IEcu ecu, bool removeUnselectedSignals, bool sync)
        {
            IPduProtocol ecuPduProto = null;

            if (ecu.Protocols != null)
            {
                // Only the first PDU protocol found on the ECU is used; any later ones are
                // ignored.
                foreach (var protocol in ecu.Protocols)
                {
                    if (protocol is IPduProtocol)
                    {
                        ecuPduProto = (IPduProtocol)protocol;
                        break;
                    }
                }
            }

            // we only care about the selected signals
            bool selectedSignalFound = false;
            // The breaks below end only the signal and message loops. The flag stays set, so a
            // single selected signal anywhere is enough to go on.
            foreach (IPduIpTransportLayer tmpLayer in importedPduProto.TransportLayerList)
            {
                foreach (IPduMessage tmpMsg in tmpLayer.MessageList)
                {
                    foreach (IImportDialogSignal tmpSig in tmpMsg.GetSignalList())
                    {
                        if (tmpSig.Selected)
                        {
                            selectedSignalFound = true;
                            break;
                        }
                    }

                    if (selectedSignalFound)
                    {
                        break;
                    }
                }
            }

            // remove deselected protocols
            if (!selectedSignalFound)
            {
                // With no signal selected, an existing protocol is removed only when
                // removeUnselectedSignals is set. Either way nothing else is changed.
                if (ecuPduProto != null)
                {
                    if (removeUnselectedSignals)
                    {
                        ecu.RemoveProtocol(ecuPduProto);
                    }
                }

                return;
            }

            // create a new protocol in ecu who one does not exist
            if (ecuPduProto == null)
            {
                ecuPduProto = Factory.CreatePduProtocol(ecu);
                // A null result from the factory stops the whole import with an
                // ApplicationException instead of going on without a protocol.
                if (ecuPduProto == null)
                {
                    throw new ApplicationException(string.Format(Resources.ERROR_PROTOCOL_CREATION_FAILED, Resources.PROTOCOL_NAME_SOME_IP));
                }

                SetProtocolName(ecuPduProto, ecu.A2LFile);

                ecu.AddProtocol(ecuPduProto);
                sync = true;
            }

            // set baudrate
            if (sync && importedPduProto.Baudrate > 0)
            {
                try
                {
                    ecuPduProto.Baudrate = importedPduProto.Baudrate;
                }
                catch
                {
                    string warningText = String.Format(Resources.WARNING_CONNECTOR_UNSUPPORTED_BAUDRATE, importedPduProto.Baudrate);

                    FireErrorMessage(warningText, MessageType.Warning, false);
                }
            }

            ProtocolTypes protoType = ProtocolInterface2ProtocolType(ecuPduProto);
            // With no ranges registered, one range from 1e-6 to 1e9 allows almost any rate. With
            // ranges registered, the dictionary indexer requires an entry for this protocol type;
            // otherwise it throws KeyNotFoundException.
            supportedProtocolSampleRates = supportedSampleRates.Count > 0 ? supportedSampleRates[protoType] : new List<DoubleValueRange>() { new DoubleValueRange(1e-6, 1e9) };

            // set progress status
            SetProgressStatus(string.Format(Resources.MESSAGE_PROGRESS_PROTOCOL, Resources.PROTOCOL_NAME_SIGNAL_PDU));

            // Pruning runs before the imported layers are transferred, so it only touches signals
            // already in the model. It applies only to layers that match an imported layer, and
            // only when removeUnselectedSignals is set.
            if (sync && ecuPduProto.TransportLayerList != null)
            {
                var importedTransportLayers = importedPduProto.TransportLayerList.OfType<IPduIpTransportLayer>().ToList();
                foreach (IPduIpTransportLayer ecuTPL in ecuPduProto.TransportLayerList)
                {
                    var importedTPL = FindMatchingTransportLayerInLayerList(importedTransportLayers, ecuTPL);
                    if (importedTPL != null && removeUnselectedSignals)
                    {
                        RemoveDiabledSignals(ecuPduProto, ecuTPL);
                    }
                }
            }

            // add transport layer
            foreach (IPduIpTransportLayer transportLayer in importedPduProto.TransportLayerList)
            {
                TransferPduTransportLayerToModel(transportLayer, ecuPduProto, removeUnselectedSignals, sync);
            }

            // A protocol that ends up with no transport layers is not kept on the ECU. This also
            // undoes a protocol created above if no layer was added to it.
            if (ecuPduProto.TransportLayerList == null || ecuPduProto.TransportLayerList.Count < 1)
            {
                ecu.RemoveProtocol(ecuPduProto);
            }
        }

        /// <summary>
        /// Removes inactive signals from each message of the layer, and removes a message outright
        /// when none of its signals is active. Any missingSignalHandling value other than the two
        /// listed skips this pruning. The layer itself is still removed from the protocol once it
        /// has no children.
        /// </summary>
        private void RemoveDiabledSignals(IPduProtocol pduProto, IPduIpTransportLayer pduLayer)
        {
            switch (missingSignalHandling)
            {
                case MissingSignalHandling.KeepSignals:
                case MissingSignalHandling.RemoveMissingSignals:
                    foreach (IPduMessage message in pduLayer.MessageList)
                    {
                        List<IPduSignal> removeSignals = new List<IPduSignal>();

                        // Stays true only if every signal in the message is inactive, which
                        // includes a message with no signals at all.
                        bool removeMessage = true;

                        foreach (IPduSignal pduSignal in message.GetSignalList())
                        {
                            if (!pduSignal.Active)
                            {
                                removeSignals.Add(pduSignal);
                            }
                            else
                            {
                                removeMessage = false;
                            }
                        }

                        // A message that still has an active signal keeps its place; only its
                        // inactive signals are removed.
                        if (!removeMessage)
                        {
                            foreach (var pduSignal in removeSignals)
                            {
                                message.RemoveSignal(pduSignal);
                            }
                        }
                        else
                        {
                            pduLayer.RemoveMessage(message);
                        }
                    }
                    break;
            }

            if (pduLayer.GetChildCount() < 1)
            {
                pduProto.RemoveTransportLayer(pduLayer);
            }
        }


        /// <summary>
        /// Looks up the old signals stored under the imported signal's key and keeps only the PDU
        /// signals that sit three levels below a PDU protocol (signal, message, transport layer,
        /// protocol). FindSignal then picks one of them. Unless matching is by name only, the match
        /// is taken out of the list so another imported signal can't claim it.
        /// </summary>
        private static ISignal FindPduSignalInModel(IImportDialogSignal signal, IDictionary<string, List<ISignal>> oldSignalList, bool syncByNameOnly, bool duplicateName)
        {
            string signalKey = signal.SignalKey;
            if (!oldSignalList.TryGetValue(signalKey, out var signalsFound))
            {
                return null;
            }

            // An empty list left from earlier matches counts as no match.
            if (signalsFound.Count < 1)
            {
                return null;
            }

            List<IPduSignal> pduSignals = new List<IPduSignal>();

            foreach (ISignal tmpSignal in signalsFound)
            {
                var pduSig = tmpSignal as IPduSignal;
                if (pduSig != null && pduSig.Parent.Parent.Parent is IPduProtocol)
                {
                    pduSignals.Add(pduSig);
                }
            }

            bool missing;
            ISignal foundSignal = FindSignal(pduSignals, signal, syncByNameOnly, duplicateName, out missing);

            if (!syncByNameOnly && foundSignal != null)
            {
                signalsFound.Remove(foundSignal);
            }

            // Once a key has no old signals left, it is removed so later lookups return early.
            if (signalsFound.Count < 1)
            {
                oldSignalList.Remove(signalKey);
            }

            return foundSignal;
        }

        /// <summary>
        /// Matches by signal key with an ordinal comparison. missing is true only when no candidate
        /// has the key; it is false whenever the key exists, even if no candidate is picked and the
        /// result is null.
        /// </summary>
        public static IPduSignal FindSignal(List<IPduSignal> pduSignals, IImportedSignal signal, bool syncByNameOnly, bool duplicateName, out bool missing)
        {
            IPduSignal foundSignal = null;

            string sigKey = signal.SignalKey;
            List<IPduSignal> foundSignals = pduSignals.FindAll(o => o.SignalKey.Equals(sigKey, StringComparison.Ordinal));

            if (foundSignals.Count < 1)
            {
                missing = true;
                return null;
            }

            missing = false;
            // speed up search
            if (foundSignals.Count == 1)
            {
                if (syncByNameOnly)
                {
                    if (!duplicateName)
                    {
                        foundSignal = foundSignals[0];
                    }
                    else
                    {
                        if (signal.Parent.Name.Equals(foundSignals[0].Parent.Name, StringComparison.Ordinal))
                        {
                            foundSignal = foundSignals[0];
                        }
                    }
                }
                else
                {
                    IParamObject parentMsg = signal.Parent;
                    IParamObject parentOfOldMsg = foundSignals[0].Parent;
                    if (parentMsg.Name.Equals(parentOfOldMsg.Name, StringComparison.Ordinal))
                    {
                        IPduIpTransportLayer layer = parentMsg.Parent as IPduIpTransportLayer;
                        IPduIpTransportLayer oldLayer = foundSignals[0].Parent.Parent as IPduIpTransportLayer;
                        if (ComparePduIpTransportLayers(layer, oldLayer))
                        {
                            IPduProtocol proto = layer.Parent as IPduProtocol;
                            IPduProtocol oldProto = oldLayer.Parent as IPduProtocol;
                            IEcu ecu = proto.Parent as IEcu;
                            IEcu oldEcu = oldProto.Parent as IEcu;
                            if (ecu.EcuKey.Equals(oldEcu.EcuKey))
                            {
                                foundSignal = foundSignals[0];
                            }
                        }
                    }
                }
            }
            else
            {
                // many suitable signals in signalList
                // so take the best one
                List<IPduSignal> possibleSignals = foundSignals.FindAll(o => ComparePduMessages((IPduMessage)o.Parent, (IPduMessage)signal.Parent));
                if (possibleSignals.Count == 1)
                {
                    foundSignal = possibleSignals[0];
                }
                else
                {
                    List<IPduSignal> possibleSignalsWithSameBits = possibleSignals.FindAll(o => o.StartBit == signal.StartBit && o.BitCount == signal.BitCount);
                    if (possibleSignalsWithSameBits.Count == 1)
                    {
                        foundSignal = possibleSignalsWithSameBits[0];
                    }
                }
            }

            return foundSignal;
        }

        /// <summary>
        /// Layers are equal when type, port, address type, dynamic-port flag and address all match,
        /// and their parent protocols compare equal as well. Only layer2 is checked for null;
        /// layer1 must not be null.
        /// </summary>
        public static bool ComparePduIpTransportLayers(IPduIpTransportLayer layer1, IPduIpTransportLayer layer2)
        {
            if (layer2 == null)
            {
                return false;
            }
            if (layer1.TransportLayerType != layer2.TransportLayerType)
            {
                return false;
            }
            if (layer1.PortNumber != layer2.PortNumber)
            {
                return false;
            }
            if (layer1.AddressType != layer2.AddressType)
            {
                return false;
            }

            if (layer1.DynamicallyAssignedPortNumber != layer2.DynamicallyAssignedPortNumber)
            {
                return false;
            }

            // The address type decides which layer interface both layers are cast to; any type
            // other than IP4 is treated as IPv6.
            if (layer1.AddressType == EthernetAddressType.IP4)
            {
                if (((IPduIp4TransportLayer)layer1).Ip4Address != ((IPduIp4TransportLayer)layer2).Ip4Address)
                {
                    return false;
                }
            }
            else
            {
                // Two missing IPv6 addresses count as equal. A missing address on only one side
                // counts as different.
                if (((IPduIp6TransportLayer)layer1).Ip6Address == null)
                {
                    return ((IPduIp6TransportLayer)layer2).Ip6Address == null;
                }
                else
                {
                    if (((IPduIp6TransportLayer)layer2).Ip6Address == null)
                    {
                        return false;
                    }

                    // Exactly 16 bytes are compared, the length of an IPv6 address. Both arrays
                    // must hold at least that many bytes.
                    for (int i = 0; i < 16; i++)
                    {
                        if (((IPduIp6TransportLayer)layer1).Ip6Address[i] != ((IPduIp6TransportLayer)layer2).Ip6Address[i])
                        {
                            return false;
                        }
                    }
                }
            }

            IPduProtocol proto1 = layer1.Parent as IPduProtocol;
            IPduProtocol proto2 = layer2.Parent as IPduProtocol;
            return ComparePduProtocols(proto1, proto2);
        }

        /// <summary>
        /// Messages are equal when name (ordinal), message ID and transport layer all match. The
        /// transport layer check in turn compares the protocols and ECUs above them.
        /// </summary>
        private static bool ComparePduMessages(IPduMessage message1, IPduMessage message2)
        {
            if (message2 == null)
            {
                return false;
            }
            if (!message1.Name.Equals(message2.Name, StringComparison.Ordinal))
            {
                return false;
            }
            if (message1.MessageId != message2.MessageId)
            {
                return false;
            }

            IPduIpTransportLayer layer1 = message1.Parent as IPduIpTransportLayer;
            IPduIpTransportLayer layer2 = message2.Parent as IPduIpTransportLayer;
            return ComparePduIpTransportLayers(layer1, layer2);
        }

        /// <summary>
        /// Protocols are compared only by the ECUs they belong to, via CompareEcus.
        /// </summary>
        private static bool ComparePduProtocols(IPduProtocol proto1, IPduProtocol proto2)
        {
            if (proto2 == null)
            {
                return false;
            }
            IEcu ecu1 = proto1.Parent as IEcu;
            IEcu ecu2 = proto2.Parent as IEcu;
            return CompareEcus(ecu1, ecu2);
        }

        #region Settings

        public bool UseDisplayIdentifierAsName { get; private set; }

        public bool AddNotAssignedDaqList { get; private set; }

        public bool SplitFlexRaySignalNames { get; private set; }

        public bool UseFakeProtocols { get; private set; }

        public bool ProhibitDaqListOverfill { get; private set; }

        public bool AlwaysSplitArraySignals { get; private set; }

        public bool CheckForDuplicateSignalNames { get; private set; }

        public bool TraceLogging { get; private set; }

        public bool SynchronizeSignalsByName { get; protected set; }

        public EcuNameFormatType EcuNameFormat { get; protected set; }

        public bool DontMapCharacteristics { get; protected set; }

        /// <summary>
        /// Returns the internal dictionary itself, so callers that change it change the state
        /// FindPduSignalInModel works on.
        /// </summary>
        public Dictionary<string, List<ISignal>> OldSignalDictionary
        {
            get
            {
                return oldSignalList;
            }
        }

        #endregion

        #region Constructors
        public ImportHandlerNoUi()
        {
            // Assembly.Location is empty for an assembly loaded from bytes. In that case no
            // settings are read and every setting keeps its default: false, or the default
            // EcuNameFormatType value.
            if (string.IsNullOrEmpty(Assembly.GetExecutingAssembly().Location))
            {
                return;
            }

            // When no workspace file is set yet, a default name is chosen. If the application runs
            // from the shared base library path, that name is used as is. Otherwise the parent
            // directory of the application path is searched for it, and the file is used from
            // there if it exists. ApplicationSettings.Init runs only on this path.
            if (string.IsNullOrEmpty(ApplicationSettings.WorkspaceFile))
            {
                string appDir = AssemblyHelper.GetApplicationPath();
                if (appDir.Equals(AssemblyHelper.GetSharedBaseLibraryPath()))
                {
                    ApplicationSettings.SetWorkspaceFile("Workspace.bin", false);
                }
                else
                {
                    string workspaceDir = Path.GetDirectoryName(appDir);
                    // try to find the file in parent directories
                    if ((new FileInfo(workspaceDir + Path.DirectorySeparatorChar + "Workspace.bin")).Exists)
                    {
                        ApplicationSettings.SetWorkspaceFile(workspaceDir, "Workspace.bin", false);
                    }
                    else
                    {
                        ApplicationSettings.SetWorkspaceFile("Workspace.bin", false);
                    }
                }

                ApplicationSettings.Init();
            }

            // Each setting below follows the same rule: an entry that is missing or can't be
            // parsed falls back to false.
            if (!bool.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_IMPORT_DIALOG_SETTINGS, NODE_NAME_USE_DISPLAY_IDENTIFIER, "false"), out var useDisp))
            {
                useDisp = false;
            }

            UseDisplayIdentifierAsName = useDisp;

            if (!bool.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_IMPORT_DIALOG_SETTINGS, NODE_NAME_SPLIT_FLEXRAY_SIGNAL_NAMES, "false"), out var splitFrSigName))
            {
                splitFrSigName = false;
            }

            SplitFlexRaySignalNames = splitFrSigName;

            if (!bool.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_IMPORT_DIALOG_SETTINGS, NODE_NAME_USE_NOT_ASSIGNED_DAQ_LIST, "false"), out var useNotAssigned))
            {
                useNotAssigned = false;
            }

            AddNotAssignedDaqList = useNotAssigned;

            if (!bool.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_EXPERT_MODE, "false"), out bool expMode))
            {
                expMode = false;
            }

            // The fake-protocol and trace-logging options only apply in expert mode; outside it,
            // both are off whatever is stored.
            if (!expMode)
            {
                UseFakeProtocols = false;
                TraceLogging = false;
            }
            else
            {
                // The expert-mode entry is a bit mask, and bit 0 turns on fake protocols. A
                // missing or unparsable entry gives UInt16.MaxValue, whose bit 0 is set, so the
                // option is on. A stored "2" gives 2 & 1 = 0, so it is off.
                if (!uint.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_EXPERT_MODE_SETTINGS, UInt16.MaxValue.ToString()), out uint em))
                {
                    em = UInt16.MaxValue;
                }

                UseFakeProtocols = (em & 0x0001) != 0;

                if (!bool.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_IMPORT_DIALOG_SETTINGS, NODE_NAME_ENABLE_ERROR_LOG_FILE, "False"), out bool writeLog))
                {
                    writeLog = false;
                }

                TraceLogging = writeLog;
            }

            if (!bool.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_IMPORT_DIALOG_SETTINGS, NODE_NAME_PROHIBIT_DAQ_LIST_OVERFILL, "false"), out var prohibitDaqListOverfill))
            {
                prohibitDaqListOverfill = false;
            }

            ProhibitDaqListOverfill = prohibitDaqListOverfill;

            if (!bool.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_IMPORT_DIALOG_SETTINGS, NODE_NAME_CHECK_FOR_DUPLICATE_NAMES, "false"), out var checkForDuplicates))
            {
                checkForDuplicates = false;
            }

            CheckForDuplicateSignalNames = checkForDuplicates;

            if (!bool.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_IMPORT_DIALOG_SETTINGS, NODE_NAME_ALWAYS_SPLIT_ARRAY_SIGNALS, "false"), out var alwaysSplitArraySignals))
            {
                alwaysSplitArraySignals = false;
            }

            AlwaysSplitArraySignals = alwaysSplitArraySignals;

            if (!bool.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_IMPORT_DIALOG_SETTINGS, NODE_NAME_IGNORE_BIT_MASK, "false"), out var ignoreBitMasks))
            {
                ignoreBitMasks = false;
            }

            IgnoreBitMask = ignoreBitMasks;

            if (!bool.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_IMPORT_DIALOG_SETTINGS, NODE_NAME_SYNCHRONIZE_SIGNALS_BY_NAME, "false"), out var syncSig))
            {
                syncSig = false;
            }

            SynchronizeSignalsByName = syncSig;

            if (!int.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_IMPORT_DIALOG_SETTINGS, NODE_NAME_ECU_NAME_FORMAT, "0"), out var ecuNameFormat))
            {
                ecuNameFormat = 0;
            }
            // Only the value 1 selects EcuOrProjectAndModuleName; 0, any other number or an unparsable entry gives
            // EcuOrModuleName.
            EcuNameFormat = (ecuNameFormat == 1 ? EcuNameFormatType.EcuOrProjectAndModuleName : EcuNameFormatType.EcuOrModuleName);


            if (!bool.TryParse(ApplicationSettings.GetEntry(GROUP_NAME_IMPORT_DIALOG_SETTINGS, NODE_NAME_DONT_MAP_CHARACTERISTICS_TO_RAM, "false"), out var dontMapCharToRam))
            {
                dontMapCharToRam = false;
            }
            DontMapCharacteristics = dontMapCharToRam;
        }

        /// <summary>
        /// Reads all settings through the default constructor first, then turns off fake protocols,
        /// trace logging, the DAQ overfill limit, the duplicate-name check, bit-mask ignoring and
        /// sync by name. The display-identifier, FlexRay, not-assigned DAQ list, array split, ECU
        /// name format and characteristics settings keep the values read from the settings.
        /// </summary>
        public ImportHandlerNoUi(IImporterProgress progress) : this()
        {
            noUiProgress = progress;
            UseFakeProtocols = false;
            TraceLogging = false;
            ProhibitDaqListOverfill = false;
            CheckForDuplicateSignalNames = false;
            IgnoreBitMask = false;
            SynchronizeSignalsByName = false;
        }
        #endregion
    }
}
