/*
 * Turns a FIBEX file into the acquisition model through a fixed order of calls: Init, then
 * PrescanFile, then Import. PrescanFile reads the file through FlexRayImport and keeps its FlexRay
 * clusters, ECUs and controllers in three lists. AvailableProtocols, ImportableElements,
 * ProtocolSignalCount and Import all work from those lists, and Import also needs the factory and
 * file name stored by Init. Import picks one cluster through SelectedCluster, copies its timing
 * and controller values into a protocol, then walks channels, frame triggerings and PDU instances
 * to add frames and signals. A signal that cannot be built is reported through ErrorMessageHandler
 * and does not stop the import.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// Importer of FIBEX files (.xml). The engine drives it through IImporterInterface: Init,
    /// PrescanFile (reads the file with FlexRayImport; its FlexRay clusters are the elements to
    /// choose from), Import (builds the ECU, its FlexRay protocol with the cluster and controller
    /// parameters, the frames of the cluster's channels and their signals through the factory
    /// handed to Init). FlexRay is what the reader covers; a file without a FlexRay cluster offers
    /// nothing to import.
    /// </summary>
    public class FibexImporter : IImporterInterface, IImporterInterfaceMultipleElements
    {
        /// <summary>
        /// Set by Init. Import and its helpers create every ECU, protocol, frame, signal and
        /// scaling through it, so Import needs Init to have run first.
        /// </summary>
        private IAcquisitionFactory factory;

        /// <summary>
        /// Largest array signal the engine lets the importer offer (a setting of the import dialog).
        /// </summary>
        public int MaxImportableArraySize { get; set; }

        /// <summary>
        /// PrescanFile fills this with only the clusters that pass its protocol check.
        /// SelectedCluster, AvailableProtocols and ImportableElements all read it, so their answers
        /// change only after a new prescan.
        /// </summary>
        public List<FlexRayCluster> FlexRayClusters { get; } = new List<FlexRayCluster>();

        public List<FibexObject> Ecus { get; } = new List<FibexObject>();

        /// <summary>
        /// Holds the controllers of all ECUs, ECU by ECU, in the order
        /// FlexRayImport.EcuControllerList flattens them.
        /// </summary>
        public List<FibexController> Controllers { get; } = new List<FibexController>();

        public void Init(string fileName, IBusConnectorImporter inCanCon, IAcquisitionFactory inFactory)
        {
            // Only the file name and the factory are kept, and the file is not opened until
            // PrescanFile.
            SourceFileName = fileName;
            factory = inFactory;
        }

        /// <summary>
        /// Reads the file. The reader only traces what goes wrong, so a file it could not read
        /// (no FIBEX project) is reported here.
        /// </summary>
        public void PrescanFile()
        {
            FlexRayImport import = new FlexRayImport();
            import.ReadFromFile(SourceFileName);
            // This check comes before the lists are cleared, so a failed prescan leaves the
            // results of an earlier successful prescan in place.
            if (import.Project == null)
            {
                throw new ApplicationException(string.Format("The file {0} cannot be read as a FIBEX file.", SourceFileName));
            }

            // The lists are cleared before they are refilled, so prescanning again does not
            // duplicate entries.
            FlexRayClusters.Clear();
            Ecus.Clear();
            Controllers.Clear();
            foreach (FibexCluster cluster in import.Clusters)
            {
                // the reader reads every cluster as a FlexRay one; a cluster of another bus is left out
                if (cluster is FlexRayCluster flexRayCluster && (cluster.Protocol.Length == 0 || cluster.Protocol.Equals("FlexRay", StringComparison.OrdinalIgnoreCase)))
                {
                    // For example, a cluster with protocol "" or "flexray" is kept, while one with
                    // "CAN" is skipped. A cluster object that is not a FlexRayCluster is skipped
                    // as well.
                    FlexRayClusters.Add(flexRayCluster);
                }
            }
            foreach (FibexObject ecu in import.Ecus)
            {
                Ecus.Add(ecu);
            }
            foreach (FibexController controller in import.EcuControllerList)
            {
                Controllers.Add(controller);
            }
        }

        /// <summary>
        /// Builds the chosen cluster (the first one when none is chosen) as one ECU, named after the
        /// file, with one FlexRay protocol holding the frames of all its channels.
        /// </summary>
        public void Import(ProtocolTypes selectedProto)
        {
            // The list is cleared first, so repeated Import calls do not pile up ECUs. It stays
            // empty when the FlexRay flag is missing or no cluster matches.
            ImportedEcuList.Clear();
            // With ElementToImport empty, the first prescanned cluster is used. With a name such
            // as "Cluster2", only a cluster named exactly that is used, and null results when
            // there is none.
            FlexRayCluster cluster = SelectedCluster;
            // selectedProto is a set of flags, and FlexRay only needs to be one of its bits, so
            // FlexRay combined with other protocols still imports.
            if ((selectedProto & ProtocolTypes.FlexRay) == 0 || cluster == null)
            {
                return;
            }

            IEcu ecu = factory.CreateEcu(ProtocolTypes.FlexRay);
            // Path.GetFileName drops the directory, so a path ending in bus.xml names the ECU, the
            // A2L file and the protocol "bus.xml".
            ecu.Name = Path.GetFileName(SourceFileName);
            ecu.A2LFile = ecu.Name;
            IFlexRayProtocol protocol = factory.CreateFlexRayProtocol(ecu);
            protocol.Name = ecu.Name;
            // The parameters are copied before any frame is added. A null controller means only
            // the cluster values are taken over.
            TakeOverParameters(cluster, cluster.EcuController, protocol);
            ecu.AddProtocol(protocol);

            foreach (FlexRayChannel channel in cluster.ChannelList)
            {
                // Only a channel named exactly "B" maps to ChannelB. "A", "b" or any other name
                // maps to ChannelA.
                FlexRayChannelRef channelRef = channel.FlexRayChannelName == "B" ? FlexRayChannelRef.ChannelB : FlexRayChannelRef.ChannelA;
                foreach (FlexRayFrameTriggering triggering in channel.FrameTriggeringList)
                {
                    // A triggering whose frame is missing or is not a FlexRayFrame is skipped
                    // without any message.
                    FlexRayFrame originalFrame = triggering.Frame as FlexRayFrame;
                    if (originalFrame == null)
                    {
                        continue;
                    }

                    IFlexRayFrame frame = factory.CreateFlexRayFrame();
                    frame.Name = originalFrame.ShortName;
                    frame.Length = originalFrame.ByteLength;
                    frame.FrameID = triggering.SlotId;
                    frame.BaseCycle = triggering.BaseCycle;
                    frame.CycleRepetition = triggering.CycleRepetition;
                    frame.ChannelRef = channelRef;
                    frame.FrameType = originalFrame.FrameType;
                    // A positive rate is turned into its reciprocal, so 200 gives 0.005. A zero or
                    // negative rate leaves RefreshTime as the factory created it.
                    double rate = triggering.GetCycleFrequency(cluster.Cycle);
                    if (rate > 0)
                    {
                        frame.RefreshTime = 1.0 / rate;
                    }
                    protocol.AddFrame(frame);

                    // Signals placed directly in the frame keep their own bit position (offset 0)
                    // and get -1 as their update bit position. Signals of each PDU instance are
                    // shifted by that instance's bit position and carry its update bit position.
                    AddSignals(frame, originalFrame.SignalInstanceList, 0, -1);
                    foreach (FlexRayPduInstance pduInstance in originalFrame.PduInstanceList)
                    {
                        // For example, a signal at bit 4 inside a PDU instance at bit 32 gets
                        // start bit 36.
                        AddSignals(frame, pduInstance.Pdu.SignalInstanceList, pduInstance.BitPosition, pduInstance.UpdateBitPosition);
                    }
                }
            }
            // The ECU is added only after all its frames are built, so an exception part way
            // through leaves ImportedEcuList empty.
            ImportedEcuList.Add(ecu);
        }

        /// <summary>
        /// Adds the signals of the instances, a signal group by its ordered members; a signal whose
        /// coding gives no data type is reported and left out.
        /// </summary>
        private void AddSignals(IFlexRayFrame frame, IList signalInstanceList, int bitOffset, int updateBitPosition)
        {
            // The list is untyped, so the foreach casts each entry, and an entry of another type
            // throws InvalidCastException.
            foreach (FlexRaySignalInstance instance in signalInstanceList)
            {
                if (instance.Signal != null)
                {
                    // An instance that carries a signal is taken directly, and its signal group is
                    // looked at only when it has no signal, so one instance never yields both.
                    AddSignal(frame, instance.Signal, instance.BitPosition + bitOffset, instance.IsHighLowByteOrder, updateBitPosition);
                }
                else if (instance.SignalGroup != null)
                {
                    // A member's start bit is the member's own BitPosition plus the PDU offset.
                    // Members without a signal are skipped.
                    foreach (FibexOrderedSignal ordered in instance.SignalGroup.OrderedSignal)
                    {
                        if (ordered.Signal != null)
                        {
                            AddSignal(frame, ordered.Signal, ordered.BitPosition + bitOffset, ordered.IsHighLowByteOrder, updateBitPosition);
                        }
                    }
                }
            }
        }

        private void AddSignal(IFlexRayFrame frame, FibexSignal original, int startBit, bool highLowByteOrder, int updateBitPosition)
        {
            // The coding supplies the data type, bit length, unit, factor and offset. An UNDEFINED
            // data type stops this signal with a warning, while the frame keeps its other signals.
            FibexCoding coding = original.Coding;
            DataType dataType = coding.DataType;
            if (dataType == DataType.UNDEFINED)
            {
                // With no subscriber the warning is dropped. The message names the source file.
                ErrorMessageHandler?.Invoke(this, new MessageEventArgs(new LogMessage(DateTime.Now, MessageType.Warning,
                    string.Format("Signal {0} not imported: its coding gives no data type.", original.ShortName), SourceFileName)));
                return;
            }

            IFlexRaySignal signal = factory.CreateFlexRaySignal();
            signal.Name = original.ShortName;
            // Name and key both come from ShortName, so two signals with the same short name get
            // the same key.
            signal.SignalKey = original.ShortName;
            signal.Comment = original.Description;
            signal.DataType = dataType;
            signal.BitCount = coding.BitLength;
            signal.StartBit = startBit;
            // High-low (big-endian) order becomes MOTOROLA, and anything else becomes INTEL.
            signal.ByteOrder = highLowByteOrder ? ByteOrder.MOTOROLA : ByteOrder.INTEL;
            signal.Unit = coding.Unit;
            signal.UpdateBitPosition = updateBitPosition;
            signal.Cyclic = true;
            // Every signal gets a linear scaling taken straight from the coding. For example,
            // factor 0.1 and offset -40 map a raw 500 to 10.
            IFactorOffsetScaling scaling = factory.CreateFactorOffsetScaling();
            scaling.Factor = coding.Factor;
            scaling.Offset = coding.Offset;
            signal.OptScaling = scaling;
            frame.AddSignal(signal);
        }

        /// <summary>
        /// The cluster's timing and the controller's settings (when the file has one) go into the
        /// protocol, from where the engine takes them over into the connector.
        /// </summary>
        private static void TakeOverParameters(FlexRayCluster cluster, FlexRayController controller, IFlexRayProtocol protocol)
        {
            // A value outside the uint range makes Convert.ToUInt32 throw OverflowException, which
            // stops the whole import.
            protocol.Baudrate = Convert.ToUInt32(cluster.Speed);
            protocol.ChannelRef = ChannelsOf(cluster);
            protocol.ColdStartAttempts = cluster.ColdStartAttempts;
            protocol.ListenNoise = cluster.ListenNoise;
            protocol.MacroPerCycle = cluster.MacroPerCycle;
            protocol.MaxWithoutClockCorrectionFatal = cluster.MaxWithoutClockCorrectionFatal;
            protocol.MaxWithoutClockCorrectionPassive = cluster.MaxWithoutClockCorrectionPassive;
            protocol.NetworkManagementVectorLength = cluster.NetworkManagementVectorLength;
            protocol.NumberOfMinislots = cluster.NumberOfMinislots;
            protocol.NumberOfStaticSlots = cluster.NumberOfStaticSlots;
            protocol.OffsetCorrectionStart = cluster.OffsetCorrectionStart;
            protocol.PayloadLengthStatic = cluster.PayloadLengthStatic;
            protocol.SyncNodeMax = cluster.SyncNodeMax;
            protocol.ActionPointOffset = cluster.ActionPointOffset;
            protocol.CasRxLowMax = cluster.CasRxLowMax;
            protocol.DynamicSlotIdlePhase = cluster.DynamicSlotIdlePhase;
            protocol.Macrotick = cluster.Macrotick;
            protocol.Minislot = cluster.Minislot;
            protocol.MinislotActionPointOffset = cluster.MinislotActionPointOffset;
            protocol.Nit = cluster.Nit;
            protocol.StaticSlot = cluster.StaticSlot;
            protocol.SymbolWindow = cluster.SymbolWindow;
            protocol.TssTransmitter = cluster.TssTransmitter;
            protocol.WakeupSymbolRxIdle = cluster.WakeupSymbolRxIdle;
            protocol.WakeupSymbolRxLow = cluster.WakeupSymbolRxLow;
            protocol.WakeupSymbolRxWindow = cluster.WakeupSymbolRxWindow;
            protocol.WakeupSymbolTxIdle = cluster.WakeupSymbolTxIdle;
            protocol.WakeupSymbolTxLow = cluster.WakeupSymbolTxLow;
            protocol.Cycle = cluster.Cycle;
            protocol.MaxInitializationError = cluster.MaxInitializationError;
            protocol.SampleClockPeriod = cluster.SampleClockPeriod;
            // The cluster values above are always set, while the controller values below are set
            // only when a controller exists.
            if (controller == null)
            {
                return;
            }

            // The controller and cluster properties do not overlap, so nothing set from the
            // cluster is overwritten here.
            protocol.AllowHaltDueToClock = controller.AllowHaltDueToClock;
            protocol.AllowPassiveToActive = controller.AllowPassiveToActive;
            protocol.ClusterDriftDamping = controller.ClusterDriftDamping;
            protocol.DecodingCorrection = controller.DecodingCorrection;
            protocol.DelayCompensationA = controller.DelayCompensationA;
            protocol.DelayCompensationB = controller.DelayCompensationB;
            protocol.ExternOffsetCorrection = controller.ExternOffsetCorrection;
            protocol.ExternRateCorrection = controller.ExternRateCorrection;
            protocol.KeySlotId = controller.KeySlotId;
            protocol.KeySlotUsedForStartup = controller.KeySlotUsedForStartup;
            protocol.KeySlotUsedForSync = controller.KeySlotUsedForSync;
            protocol.KeySlotUsage = controller.KeySlotUsage;
            protocol.LatestTx = controller.LatestTx;
            protocol.MacroInitialOffsetA = controller.MacroInitialOffsetA;
            protocol.MacroInitialOffsetB = controller.MacroInitialOffsetB;
            protocol.MicroInitialOffsetA = controller.MicroInitialOffsetA;
            protocol.MicroInitialOffsetB = controller.MicroInitialOffsetB;
            protocol.MaxPayloadLengthDynamic = controller.MaxPayloadLengthDynamic;
            protocol.MicroPerCycle = controller.MicroPerCycle;
            protocol.OffsetCorrectionOut = controller.OffsetCorrectionOut;
            protocol.RateCorrectionOut = controller.RateCorrectionOut;
            protocol.SamplesPerMicrotick = controller.SamplesPerMicrotick;
            protocol.SingleSlotEnabled = controller.SingleSlotEnabled;
            protocol.WakeupPattern = controller.WakeupPattern;
            protocol.AcceptedStartupRange = controller.AcceptedStartupRange;
            protocol.ListenTimeout = controller.ListenTimeout;
            protocol.MaxDrift = controller.MaxDrift;
            protocol.Microtick = controller.Microtick;
            protocol.MicroPerMacroNom = controller.MicroPerMacroNom;
        }

        /// <summary>
        /// Channels A and B give AB, B alone gives B, anything else (an empty channel list too) A.
        /// The names are compared exactly, so "a" or "A " do not count.
        /// </summary>
        public static FlexRayChannelRef ChannelsOf(FlexRayCluster cluster)
        {
            bool channelA = false;
            bool channelB = false;
            foreach (FlexRayChannel channel in cluster.ChannelList)
            {
                // Because of |=, any matching channel sets its flag, so the order of the channels
                // and any duplicates make no difference.
                channelA |= channel.FlexRayChannelName == "A";
                channelB |= channel.FlexRayChannelName == "B";
            }
            if (channelA && channelB)
            {
                return FlexRayChannelRef.ChannelAB;
            }
            return channelB ? FlexRayChannelRef.ChannelB : FlexRayChannelRef.ChannelA;
        }

        private FlexRayCluster SelectedCluster
        {
            get
            {
                // When cluster names repeat, the first one in prescan order wins.
                foreach (FlexRayCluster cluster in FlexRayClusters)
                {
                    // The name comparison is exact and case-sensitive.
                    if (string.IsNullOrEmpty(ElementToImport) || cluster.Name == ElementToImport)
                    {
                        return cluster;
                    }
                }
                return null;
            }
        }

        public Dictionary<string, IVTabImporter> VerbalTables { get; } = new Dictionary<string, IVTabImporter>();

        public bool SetOnlyVTabIdentifier { get; }

        public ProtocolTypes AvailableProtocols
        {
            // Reports FlexRay as soon as one cluster has passed the prescan filter. Before any
            // prescan it reports None.
            get { return FlexRayClusters.Count > 0 ? ProtocolTypes.FlexRay : ProtocolTypes.None; }
        }

        /// <summary>
        /// The signal instances of the chosen cluster's frames, counted before the import for its
        /// progress.
        /// </summary>
        public int ProtocolSignalCount(ProtocolTypes proto)
        {
            int count = 0;
            FlexRayCluster cluster = SelectedCluster;
            // Uses the same cluster choice and flag test as Import, so the count and the import
            // concern the same cluster.
            if ((proto & ProtocolTypes.FlexRay) == 0 || cluster == null)
            {
                return 0;
            }
            foreach (FlexRayChannel channel in cluster.ChannelList)
            {
                foreach (FlexRayFrameTriggering triggering in channel.FrameTriggeringList)
                {
                    if (triggering.Frame != null)
                    {
                        // Each signal instance held directly by the frame counts once, and a
                        // signal-group instance also counts as one. Triggerings without a frame
                        // add nothing.
                        count += triggering.Frame.SignalInstanceList.Count;
                    }
                }
            }
            return count;
        }

        public IList<IEcu> ImportedEcuList { get; } = new List<IEcu>();

        public string ProjectVersion { get; } = string.Empty;

        public string ProjectNumber { get; } = string.Empty;

        public string ProjectComment { get; } = string.Empty;

        public List<uint> CanIdsToCheck(ProtocolTypes proto)
        {
            // A new empty list is returned on every call.
            return new List<uint>();
        }

        /// <summary>
        /// Raised by AddSignal for each signal it leaves out.
        /// </summary>
        public event EventHandler<MessageEventArgs> ErrorMessageHandler;

        public bool UseNotAssignedDaqList { get; set; }

        public string SourceFileName { get; private set; }

        /// <summary>
        /// Handlers are accepted and discarded, so subscribing has no effect and no progress event
        /// is ever raised.
        /// </summary>
        public event EventHandler<EventArgs> ProgressHandler { add { } remove { } }

        /// <summary>
        /// The names of the file's FlexRay clusters.
        /// </summary>
        public List<string> ImportableElements
        {
            // A new list is built on each get, in the same order as FlexRayClusters. Setting one
            // of these names as ElementToImport picks that cluster.
            get { return FlexRayClusters.ConvertAll(cluster => cluster.Name); }
        }

        /// <summary>
        /// Null or empty selects the first cluster, and a name no cluster has makes Import produce
        /// nothing.
        /// </summary>
        public string ElementToImport { get; set; }

        public string SelectDialogTitle { get; } = "Select cluster";

        public string SelectDialogDescriptionText { get; } = "Select the FlexRay cluster to import.";

        public ProtocolTypes ProtocolToImport { get; set; }
    }
}
