/*
 * Models a FlexRay bus connector whose cluster and controller settings are stored as named
 * parameter values. It exposes them as typed properties, as range-checked *Ui wrappers for
 * editing, and through a lazily built property set split into global and local groups. Values
 * arrive three ways: pasted from another connector of the same type, copied from a parsed FIBEX
 * cluster and its ECU controller, or typed in through a *Ui setter, which rejects bad input before
 * the plain setter runs. DoImportFibex writes the parameters, clears the node, then rebuilds one
 * ECU list, ECU and FlexRay protocol holding a frame per frame triggering and its signals.
 */
#region [Using directives]

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.Import.FibexImporter;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

#endregion

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// BUS connector for Flexray.
    /// </summary>
    public class MalConnectorFlexRay : MalConnectorBus, IMalConnectorFlexRay
    {
        #region IPEmotionNodeEditingInterfaces

        /// <summary>
        /// Paste BusMaster parameters from other connector
        /// </summary>
        /// <param name="sourceNode">The other node.</param>
        /// <param name="insertIndex">The insert index.</param>
        public override void EditPaste( IpeMotionNode sourceNode, int insertIndex )
        {
            // The base class handles its own part of the paste first. The FlexRay values below are
            // copied only after it returns, and only when the source is also a
            // MalConnectorFlexRay; a source of any other type leaves this connector's FlexRay
            // parameters as they were.
            base.EditPaste( sourceNode, insertIndex );
            // The safe cast yields null for a foreign node type, which is the signal to stop after
            // the base paste rather than an error.
            MalConnectorFlexRay otherNode = sourceNode as MalConnectorFlexRay;
            if ( otherNode == null )
                return;

            // Each assignment goes through the target's own setter, so a value equal to the
            // current one is neither stored again nor announced. If any setter throws, the catch
            // below logs it and every later assignment in the block is skipped, leaving a partly
            // copied connector: values earlier in the list are already stored and their node
            // changes already fired.
            try
            {
                // The baud rate travels through the uint Baudrate property of the source, so it is
                // truncated to a whole number before it lands in the double BaudRate. For the four
                // rates BaudRateUi accepts nothing is lost, e.g. 1.25e6 reads as 1250000 and is
                // written back as 1250000.0.
                this.BaudRate = otherNode.Baudrate;
                // ChannelRef is copied as is, unlike the FIBEX import, which derives it from the
                // channel names it finds. FibexFile and FibexFileConnected are not copied at all,
                // so after a paste the target keeps its own file name next to parameters that may
                // come from another file.
                this.ChannelRef = otherNode.ChannelRef;
                // From here through SampleClockPeriod the copied values are the same set that
                // DoImportFlexRayParameter reads from the cluster object and that GetPropertySet
                // lists in the global group.
                this.ColdStartAttempts = otherNode.ColdStartAttempts;
                this.ListenNoise = otherNode.ListenNoise;
                this.MacroPerCycle = otherNode.MacroPerCycle;
                this.MaxWithoutClockCorrectionFatal = otherNode.MaxWithoutClockCorrectionFatal;
                this.MaxWithoutClockCorrectionPassive = otherNode.MaxWithoutClockCorrectionPassive;
                this.NetworkManagementVectorLength = otherNode.NetworkManagementVectorLength;
                this.NumberOfMinislots = otherNode.NumberOfMinislots;
                this.NumberOfStaticSlots = otherNode.NumberOfStaticSlots;
                this.OffsetCorrectionStart = otherNode.OffsetCorrectionStart;
                this.PayloadLengthStatic = otherNode.PayloadLengthStatic;
                this.SyncNodeMax = otherNode.SyncNodeMax;
                this.ActionPointOffset = otherNode.ActionPointOffset;
                this.CasRxLowMax = otherNode.CasRxLowMax;
                this.DynamicSlotIdlePhase = otherNode.DynamicSlotIdlePhase;
                this.Macrotick = otherNode.Macrotick;
                this.Minislot = otherNode.Minislot;
                this.MinislotActionPointOffset = otherNode.MinislotActionPointOffset;
                this.Nit = otherNode.Nit;
                this.StaticSlot = otherNode.StaticSlot;
                this.SymbolWindow = otherNode.SymbolWindow;
                this.TssTransmitter = otherNode.TssTransmitter;
                this.WakeupSymbolRxIdle = otherNode.WakeupSymbolRxIdle;
                this.WakeupSymbolRxLow = otherNode.WakeupSymbolRxLow;
                this.WakeupSymbolRxWindow = otherNode.WakeupSymbolRxWindow;
                this.WakeupSymbolTxIdle = otherNode.WakeupSymbolTxIdle;
                this.WakeupSymbolTxLow = otherNode.WakeupSymbolTxLow;
                this.Cycle = otherNode.Cycle;
                this.MaxInitializationError = otherNode.MaxInitializationError;
                this.SampleClockPeriod = otherNode.SampleClockPeriod;
                // From AllowHaltDueToClock through KeySlotUsage the values are the ones
                // DoImportFlexRayParameter reads from the controller and that GetPropertySet lists
                // in the local group; together with the block above this covers every stored
                // FlexRay parameter except Bit and FibexFile.
                this.AllowHaltDueToClock = otherNode.AllowHaltDueToClock;
                this.AllowPassiveToActive = otherNode.AllowPassiveToActive;
                this.ClusterDriftDamping = otherNode.ClusterDriftDamping;
                this.DecodingCorrection = otherNode.DecodingCorrection;
                this.DelayCompensationA = otherNode.DelayCompensationA;
                this.DelayCompensationB = otherNode.DelayCompensationB;
                this.ExternOffsetCorrection = otherNode.ExternOffsetCorrection;
                this.ExternRateCorrection = otherNode.ExternRateCorrection;
                this.KeySlotId = otherNode.KeySlotId;
                this.KeySlotUsedForStartup = otherNode.KeySlotUsedForStartup;
                this.KeySlotUsedForSync = otherNode.KeySlotUsedForSync;
                this.LatestTx = otherNode.LatestTx;
                this.MacroInitialOffsetA = otherNode.MacroInitialOffsetA;
                this.MacroInitialOffsetB = otherNode.MacroInitialOffsetB;
                this.MicroInitialOffsetA = otherNode.MicroInitialOffsetA;
                this.MicroInitialOffsetB = otherNode.MicroInitialOffsetB;
                this.MaxPayloadLengthDynamic = otherNode.MaxPayloadLengthDynamic;
                this.MicroPerCycle = otherNode.MicroPerCycle;
                this.OffsetCorrectionOut = otherNode.OffsetCorrectionOut;
                this.RateCorrectionOut = otherNode.RateCorrectionOut;
                this.SamplesPerMicrotick = otherNode.SamplesPerMicrotick;
                this.SingleSlotEnabled = otherNode.SingleSlotEnabled;
                this.WakeupChannel = otherNode.WakeupChannel;
                this.WakeupPattern = otherNode.WakeupPattern;
                this.AcceptedStartupRange = otherNode.AcceptedStartupRange;
                this.ListenTimeout = otherNode.ListenTimeout;
                this.MaxDrift = otherNode.MaxDrift;
                this.Microtick = otherNode.Microtick;
                this.MicroPerMacroNom = otherNode.MicroPerMacroNom;
                // KeySlotUsage is last both here and in the import, so the two copy lists can be
                // compared line by line when a parameter is added or removed.
                this.KeySlotUsage = otherNode.KeySlotUsage;
            }
            catch ( Exception ex )
            {
                // The failure is logged at error severity together with this connector's Name and
                // is not rethrown, so the caller gets a normal return even when the copy stopped
                // part way through.
                IpeTrace.Trace( IpeTrace.Severity.Error, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-ConnectorFlexRay {0}: {1}", Name, ex.ToString() );
            }
        }

        #endregion

        #region intern

        /// <summary>
        /// Initializes a new instance of the class <see cref="T:CALVETIX.IPEmotion.Acquisition.Model.MalConnectorFlexRay"/>.
        /// </summary>
        public MalConnectorFlexRay() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MalConnectorFlexRay"/>
        /// class.
        /// </summary>
        /// <param name="idServer"> Unique server for creating identification. </param>
        public MalConnectorFlexRay( IDServer idServer )
            : base( idServer )
        {
        }

        #endregion

        #region IPEmotionNode

        /// <summary>
        /// Returns the connection index of this connector within its parent.
        /// </summary>
        /// <value>
        /// The connection index.
        /// </value>
        public override string ConnectionIndex
        {
            // The index is one-based and counted only among siblings of exactly this connector
            // type, so connectors of other kinds under the same parent do not shift it.
            get
            {
                // A connector without a parent has no position to report, so it yields an empty
                // string instead of a numbered label.
                if ( Parent == null )
                    return string.Empty;
                // IndexOf returns -1 when this node is not in the list, which the + 1 turns into
                // 0. Example: for the second FlexRay connector under a parent, IndexOf gives 1, so
                // index is 2 and the label becomes the GROUP_FLEXRAY resource text followed by -2.
                int index = ( Parent.GetChildListWithType( typeof( MalConnectorFlexRay ), false ) as IList ).IndexOf( this ) + 1;
                return Properties.Resources.GROUP_FLEXRAY + "-" + index.ToString();
            }
        }

        #endregion

        #region Import / Export

        /// <summary>
        /// Determines whether this instance is suitable for import of FlexRay parameters.
        /// </summary>
        /// <returns>Always <c>true</c>.</returns>
        public override bool IsSuitableForImportFlexRayParameter()
        {
            // This class accepts a FlexRay parameter import without any condition, independent of
            // its template, of IsSuitableForImport and of SupportedProtocols.
            return true;
        }

        /// <summary>
        /// Determines whether this instance is suitable for import fibex.
        /// </summary>
        /// <returns><c>true</c> if this instance is suitable for import fibex; otherwise, <c>false</c>.</returns>
        public override bool IsSuitableForImportFibex()
        {
            // Defers entirely to the inherited IsSuitableForImport check; unlike the AUTOSAR and
            // A2L checks below, it adds no condition on SupportedProtocols.
            return IsSuitableForImport();
        }

        /// <summary>
        /// Determines whether this instance is suitable for import autosar.
        /// </summary>
        /// <returns><c>true</c> if this instance is suitable for import autosar; otherwise, <c>false</c>.</returns>
        public override bool IsSuitableForImportAutosar()
        {
            // Starts from the inherited check, so a connector that fails it stays unsuitable
            // whatever protocol flags its template reports.
            var returnValue = IsSuitableForImport();
            // AUTOSAR import additionally needs the FlexRay flag, which SupportedProtocols sets
            // only when the template has a MalFrameFlexRay below it.
            if ( returnValue && !( ( SupportedProtocols & ProtocolTypes.FlexRay ) == ProtocolTypes.FlexRay ) )
                returnValue = false;
            // Outcomes: base false gives false; base true with the FlexRay bit set gives true;
            // base true with only FreeRunning or None gives false.
            return returnValue;
        }

        /// <summary>
        /// Determines whether this instance is suitable for import a2l.
        /// </summary>
        /// <returns><c>true</c> if this instance is suitable for import a2l; otherwise, <c>false</c>.</returns>
        public override bool IsSuitableForImportA2l()
        {
            // Same pattern as the AUTOSAR check: the inherited test must pass first, and
            // SupportedProtocols, which walks the template tree on each read, is only evaluated
            // when it does.
            var returnValue = IsSuitableForImport();
            if ( returnValue )
            {
                // A2L import here is tied to the FreeRunning flag, which SupportedProtocols sets when the
                // template contains a MalMessageCanDb.
                var cur = CALVETIX.Shared.Types.ProtocolTypes.FreeRunning;
                // The mask test is true only when the FreeRunning bit is set; the FlexRay bit
                // neither helps nor hurts. Example: FreeRunning | FlexRay masked with FreeRunning
                // equals FreeRunning, so true; FlexRay alone masks to None, so false.
                returnValue = ( SupportedProtocols & cur ) == cur;
            }
            return returnValue;
        }

        /// <summary>
        /// Gets the supported protocols.
        /// </summary>
        /// <value>
        /// The supported protocols.
        /// </value>
        public override ProtocolTypes SupportedProtocols
        {
            // Nothing is cached: every read searches the template tree again and builds the flags
            // from scratch, so the result follows the template as it is at that moment.
            get
            {
                ProtocolTypes returnValue = ProtocolTypes.None;
                // Both searches below start from the MalEcuConfiguration child of this node's
                // template, not from the template itself.
                var template = MalTemplate.FindChildFromClass( MalClassType.MalEcuConfiguration, false );
                // Only whether each search finds something matters; the found nodes themselves are
                // not used beyond the null test.
                var cur = template.FindChildFromClass( MalClassType.MalMessageCanDb, true );
                // The flags are independent. A template with both child templates reports FreeRunning |
                // FlexRay, one with neither reports None.
                if ( cur != null )
                    returnValue |= ProtocolTypes.FreeRunning;
                // cur is reused for the second search; the first result has already been folded
                // into returnValue, so overwriting it loses nothing.
                cur = template.FindChildFromClass( MalClassType.MalFrameFlexRay, true );
                if ( cur != null )
                    returnValue |= ProtocolTypes.FlexRay;
                return returnValue;
            }
        }

        /// <summary>
        /// Does the import flex ray parameter.
        /// </summary>
        /// <param name="cluster">The cluster.</param>
        /// <param name="controller">The controller.</param>
        /// <param name="fileName">Name of the file.</param>
        public void DoImportFlexRayParameter( FlexRayCluster cluster, FlexRayController controller, string fileName )
        {
            // The null test sits inside the try, so a missing cluster or controller returns before
            // any parameter is touched and nothing is traced.
            try
            {
                if ( cluster == null || controller == null )
                    return;

                // The FIBEX cluster speed is stored unchanged in the double BaudRate; the plain
                // setter does no range check, so a rate outside the four that BaudRateUi accepts
                // is kept as imported. The same holds for every value below, which bypass the *Ui
                // bounds.
                this.BaudRate = cluster.Speed;
                // ChannelRef is not read from the file here; it is set to ChannelA. DoImportFibex
                // overwrites it after its channel loop with the combination of channel names it
                // found, so only a caller using this method on its own keeps ChannelA.
                this.ChannelRef = FlexRayChannelRef.ChannelA;
                this.ColdStartAttempts = cluster.ColdStartAttempts;
                this.ListenNoise = cluster.ListenNoise;
                this.MacroPerCycle = cluster.MacroPerCycle;
                this.MaxWithoutClockCorrectionFatal = cluster.MaxWithoutClockCorrectionFatal;
                this.MaxWithoutClockCorrectionPassive = cluster.MaxWithoutClockCorrectionPassive;
                this.NetworkManagementVectorLength = cluster.NetworkManagementVectorLength;
                this.NumberOfMinislots = cluster.NumberOfMinislots;
                this.NumberOfStaticSlots = cluster.NumberOfStaticSlots;
                this.OffsetCorrectionStart = cluster.OffsetCorrectionStart;
                this.PayloadLengthStatic = cluster.PayloadLengthStatic;
                this.SyncNodeMax = cluster.SyncNodeMax;
                this.ActionPointOffset = cluster.ActionPointOffset;
                this.CasRxLowMax = cluster.CasRxLowMax;
                this.DynamicSlotIdlePhase = cluster.DynamicSlotIdlePhase;
                this.Macrotick = cluster.Macrotick;
                this.Minislot = cluster.Minislot;
                this.MinislotActionPointOffset = cluster.MinislotActionPointOffset;
                this.Nit = cluster.Nit;
                this.StaticSlot = cluster.StaticSlot;
                this.SymbolWindow = cluster.SymbolWindow;
                this.TssTransmitter = cluster.TssTransmitter;
                this.WakeupSymbolRxIdle = cluster.WakeupSymbolRxIdle;
                this.WakeupSymbolRxLow = cluster.WakeupSymbolRxLow;
                this.WakeupSymbolRxWindow = cluster.WakeupSymbolRxWindow;
                this.WakeupSymbolTxIdle = cluster.WakeupSymbolTxIdle;
                this.WakeupSymbolTxLow = cluster.WakeupSymbolTxLow;
                this.Cycle = cluster.Cycle;
                this.MaxInitializationError = cluster.MaxInitializationError;
                this.SampleClockPeriod = cluster.SampleClockPeriod;
                // From AllowHaltDueToClock onward every value comes from the controller rather
                // than the cluster. DoImportFibex passes cluster.EcuController here, so a cluster
                // without an ECU controller returns at the null test and no parameter is written.
                this.AllowHaltDueToClock = controller.AllowHaltDueToClock;
                this.AllowPassiveToActive = controller.AllowPassiveToActive;
                this.ClusterDriftDamping = controller.ClusterDriftDamping;
                this.DecodingCorrection = controller.DecodingCorrection;
                this.DelayCompensationA = controller.DelayCompensationA;
                this.DelayCompensationB = controller.DelayCompensationB;
                this.ExternOffsetCorrection = controller.ExternOffsetCorrection;
                this.ExternRateCorrection = controller.ExternRateCorrection;
                this.KeySlotId = controller.KeySlotId;
                this.KeySlotUsedForStartup = controller.KeySlotUsedForStartup;
                this.KeySlotUsedForSync = controller.KeySlotUsedForSync;
                this.LatestTx = controller.LatestTx;
                this.MacroInitialOffsetA = controller.MacroInitialOffsetA;
                this.MacroInitialOffsetB = controller.MacroInitialOffsetB;
                this.MicroInitialOffsetA = controller.MicroInitialOffsetA;
                this.MicroInitialOffsetB = controller.MicroInitialOffsetB;
                this.MaxPayloadLengthDynamic = controller.MaxPayloadLengthDynamic;
                this.MicroPerCycle = controller.MicroPerCycle;
                this.OffsetCorrectionOut = controller.OffsetCorrectionOut;
                this.RateCorrectionOut = controller.RateCorrectionOut;
                this.SamplesPerMicrotick = controller.SamplesPerMicrotick;
                this.SingleSlotEnabled = controller.SingleSlotEnabled;
                this.WakeupChannel = controller.WakeupChannel;
                this.WakeupPattern = controller.WakeupPattern;
                this.AcceptedStartupRange = controller.AcceptedStartupRange;
                this.ListenTimeout = controller.ListenTimeout;
                this.MaxDrift = controller.MaxDrift;
                this.Microtick = controller.Microtick;
                this.MicroPerMacroNom = controller.MicroPerMacroNom;
                this.KeySlotUsage = controller.KeySlotUsage;
                // Path.GetFileName drops the directory part, so a file at data/net/cluster.xml is
                // stored as cluster.xml. This is the last assignment, so a throw in any earlier
                // setter leaves FibexFile at its previous value, and its setter raises Configured
                // rather than ConfiguredRtInit.
                this.FibexFile = Path.GetFileName( fileName );
            }
            catch ( Exception ex )
            {
                // A failure here is traced as a warning, not an error, and swallowed;
                // DoImportFibex goes on to build frames and signals after this method returns,
                // whatever happened inside it.
                IpeTrace.Trace( IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "DoImportFlexRayParameter: {0}", ex.ToString() );
            }
        }

        /// <summary>
        /// Does the import fibex.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void DoImportFibex( string fileName )
        {
            // The whole import, from the starting event to the final ChannelRef decision, runs
            // inside one try, so any step that throws skips all later steps but never skips the
            // finishing event.
            try
            {
                // The starting event fires before the file is read. Any exception from here on,
                // including a failed read, reaches the catch, is traced as an error, and
                // still reaches the finishing event.
                FireImportStartingEvent( new CALVETIX.IPEmotion.Acquisition.MalApi.ImportStartingEventArgs() );

                // A fresh reader is created for every import, so nothing from a previously read
                // file can leak into the cluster read here.
                FlexRayImport import = new FlexRayImport();
                import.ReadFromFile( fileName );

                // A file that yields no cluster ends the import here. Because the return is inside
                // the try, the finally still fires the finishing event, and since EditClear has
                // not yet run, the connector keeps its old parameters and children.
                FlexRayCluster cluster = import.Cluster;
                if ( null == cluster )
                    return;

                // Parameters are written before the node is cleared and rebuilt. The ChannelRef
                // this call sets is only provisional and is replaced once every channel has been
                // seen.
                DoImportFlexRayParameter( cluster, cluster.EcuController, fileName );

                // create FLEXRAY-Protocol 
                EditClear();
                // One factory creates every node of the new tree; its result is cast to
                // AcquisitionNodeCreator because AddSignalsFromSignalInstanceList takes that type.
                AcquisitionNodeCreator factory = CreateAcquisitionFactory() as AcquisitionNodeCreator;

                // create signals and frames
                IEcuList ecuList = factory.CreateEcuList();
                // The ECU list is attached to the connector before it is filled, then the ECU is
                // attached to the list and the protocol to the ECU, so every frame created later
                // goes into an already attached protocol.
                AddEcuList( ecuList );
                IEcu ecu = factory.CreateEcu();
                ecuList.AddEcu( ecu );
                // The ECU and the protocol both take the bare file name, the same text stored in
                // FibexFile, so one import yields exactly one ECU named after its file.
                ecu.Name = Path.GetFileName( fileName );
                IFlexRayProtocol protocol = factory.CreateFlexRayProtocol();
                ecu.AddProtocol( protocol );
                protocol.Name = ecu.Name;

                // These flags record which channel names occurred anywhere in the cluster; they
                // are read only after the loop, when ChannelRef is decided.
                var channelA = false;
                var channelB = false;

                // Every channel is processed the same way, so a frame triggered on both A and B
                // produces two separate frames, one tagged with each channel.
                var channelList = cluster.ChannelList;
                foreach ( FlexRayChannel channel in channelList )
                {
                    // Starts at ChannelA, so a channel with any name other than A or B still
                    // produces frames tagged ChannelA but sets neither flag, and so does not
                    // influence the final ChannelRef.
                    var channelRef = FlexRayChannelRef.ChannelA;
                    if ( channel.FlexRayChannelName == "A" )
                    {
                        channelRef = FlexRayChannelRef.ChannelA;
                        channelA = true;
                    }
                    else if ( channel.FlexRayChannelName == "B" )
                    {
                        channelRef = FlexRayChannelRef.ChannelB;
                        channelB = true;
                    }

                    // Each frame triggering becomes its own frame; the same FIBEX frame triggered
                    // in several slots therefore yields several frames with the same name but
                    // different slot ids.
                    var frameTriggerList = channel.FrameTriggeringList;
                    foreach ( FlexRayFrameTriggering ft in frameTriggerList )
                    {
                        // Triggerings whose frame is not a FlexRayFrame, and those for which the
                        // factory returns null, are skipped without a trace entry, so the frame
                        // count can be lower than the triggering count.
                        var originalFrame = ft.Frame as FlexRayFrame;
                        if ( null == originalFrame )
                            continue;

                        var newFrame = factory.CreateFlexRayFrame();
                        if ( null == newFrame )
                            continue;

                        newFrame.Name = originalFrame.ShortName;
                        newFrame.Length = originalFrame.ByteLength;
                        // Slot id, base cycle and cycle repetition come from the triggering, while
                        // name, length and frame type come from the referenced frame; this split
                        // is what lets one frame appear in several slots.
                        newFrame.FrameID = ft.SlotId;
                        newFrame.BaseCycle = ft.BaseCycle;
                        newFrame.CycleRepetition = ft.CycleRepetition;
                        newFrame.ChannelRef = channelRef;

                        // The frame rate comes from the triggering and the cluster's cycle value
                        // from the file, not from the stored Cycle parameter. RefreshTime is its
                        // reciprocal and stays unset for a rate of zero or below; e.g. a rate of
                        // 200 gives 1.0 / 200 = 0.005.
                        var sampleRateFrame = ft.GetCycleFrequency( cluster.Cycle );
                        if ( sampleRateFrame > 0 )
                            newFrame.RefreshTime = 1.0 / sampleRateFrame;
                        newFrame.FrameType = originalFrame.FrameType;

                        // The frame is attached to the protocol before any signal is created.
                        // Signals placed directly in the frame are added next with bit offset 0,
                        // update bit position -1 and the frame's own rate, before any PDU is
                        // looked at.
                        protocol.AddFrame( newFrame );

                        // add signals

                        AddSignalsFromSignalInstanceList( factory, newFrame,  originalFrame .SignalInstanceList, 0, -1, sampleRateFrame );

                        // Each PDU instance of the frame is matched against this channel's PDU
                        // triggerings; the match can change the refresh time and the rate before
                        // that PDU's signals are added at the PDU's bit position.
                        foreach ( FlexRayPduInstance pduInstance in originalFrame.PduInstanceList )
                        {
                            // Only the first triggering whose Pdu is the same object as the
                            // instance's Pdu is used, since every path after a match ends in
                            // break. If no triggering matches, rate and refresh time stay as they
                            // were and the signals still get added.
                            foreach ( FlexRayPduTriggering pt in channel.PduTriggeringList )
                            {
                                if ( pt.Pdu != pduInstance.Pdu )
                                    continue;

                                // A matched PDU without a positive rate gives no usable timing, so
                                // the frame's refresh time and rate are kept as they are.
                                var sampleRatePdu = pt.GetCycleFrequency();
                                if ( sampleRatePdu <= 0 )
                                    break;

                                // When the frame itself had no usable rate, the PDU's rate sets
                                // the refresh time. sampleRateFrame is not updated on this path,
                                // so the signals of this PDU still receive no sample rate.
                                if ( sampleRateFrame <= 0 )
                                {
                                    newFrame.RefreshTime = 1.0 / sampleRatePdu;
                                    break;
                                }

                                // Equal rates leave refresh time and rate untouched; the break
                                // avoids recomputing the same values.
                                if ( sampleRateFrame == sampleRatePdu )
                                    break; // same as frame saveguard

                                // RefreshTime keeps the shorter of the two periods, while the rate
                                // always takes the PDU's value, higher or lower. Example: frame
                                // 100 Hz (0.01) and PDU 200 Hz give RefreshTime 0.005 and rate
                                // 200; frame 100 Hz and PDU 50 Hz keep RefreshTime 0.01 but set
                                // the rate to 50.
                                newFrame.RefreshTime = System.Math.Min( newFrame.RefreshTime, 1.0 / sampleRatePdu );
                                // sampleRateFrame is declared per frame triggering, not per PDU,
                                // so the rate set here is also the starting point for later PDU
                                // instances of the same frame and is what their signals receive.
                                sampleRateFrame = sampleRatePdu;
                                break;
                            }

                            // pduInstance.BitPosition moves every signal start bit from PDU
                            // coordinates into frame coordinates, and the PDU's UpdateBitPosition
                            // is written to each signal whose template defines that parameter.
                            AddSignalsFromSignalInstanceList( factory, newFrame, pduInstance.Pdu.SignalInstanceList, pduInstance.BitPosition, pduInstance.UpdateBitPosition, sampleRateFrame );
                        }
                    }
                }

                // The connector channel is derived from the channels actually found. A and B give
                // ChannelAB, B alone gives ChannelB, and A alone, none, or only other names
                // give ChannelA. This replaces the ChannelA that DoImportFlexRayParameter wrote.
                if ( channelA && channelB != false )
                    this.ChannelRef = FlexRayChannelRef.ChannelAB;
                else if ( channelB )
                    this.ChannelRef = FlexRayChannelRef.ChannelB;
                else
                    this.ChannelRef = FlexRayChannelRef.ChannelA;

            }
            catch ( Exception ex )
            {
                // The exception text is traced with the file name at error severity and swallowed.
                // Whatever was built before the failure stays attached, since nothing is rolled
                // back, and ChannelRef keeps the provisional ChannelA if the loop did not finish.
                IpeTrace.Trace( IpeTrace.Severity.Error, IpeTrace.Filter.Base, "CONFIGURATION", "DoImportFibex {0}: {1}", fileName, ex.ToString() );
            }
            finally
            {
                // Runs on every exit path, including the null-cluster return and any exception, so
                // each starting event is followed by a finishing event.
                FireImportFinishingEvent( new CALVETIX.IPEmotion.Acquisition.MalApi.ImportFinishingEventArgs() );
            }
        }

        /// <summary>
        /// Adds the signals from signal instance list.
        /// </summary>
        /// <param name="factory">The factory.</param>
        /// <param name="newFrame">The new frame.</param>
        /// <param name="signalInstanceList">The signal instance list.</param>
        /// <param name="bitOffset">The bit offset.</param>
        /// <param name="updateBitPosition">The update bit position.</param>
        /// <param name="sampleRate">The sample rate.</param>
        private void AddSignalsFromSignalInstanceList( AcquisitionNodeCreator factory, IFlexRayFrame newFrame, IList signalInstanceList, ushort bitOffset, int updateBitPosition, double sampleRate )
        {
            // Each instance contributes either its own signal or, when it has none, every signal
            // of its signal group; an instance with neither adds nothing and leaves no trace
            // entry.
            foreach ( FlexRaySignalInstance si in signalInstanceList )
            {
                var originalSignal = si.Signal as FlexRaySignal;
                if ( null == originalSignal )
                {
                    // Signal groups are only consulted when the instance carries no plain
                    // FlexRaySignal; an instance never contributes both.
                    if ( null != si.SignalGroup )
                    {
                        // Group members take their bit position and byte order from the
                        // ordered-signal entry, not from the instance, and are added in the order
                        // the group lists them.
                        foreach ( FibexOrderedSignal orderedSignal in si.SignalGroup.OrderedSignal )
                        {
                            originalSignal = orderedSignal.Signal as FlexRaySignal;
                            if ( null == originalSignal )
                                continue;

                            // A member with an undefined data type is traced as an error and
                            // skipped; the other members of the same group are still processed.
                            if ( originalSignal.Coding.DataType == DataType.UNDEFINED )
                            {
                                IpeTrace.Trace( IpeTrace.Severity.Error, IpeTrace.Filter.Base, "CONFIGURATION", "OrderedSignal not imported : {0}", originalSignal.ShortName );
                                continue; // unbekannte Daten sind sinnlos ...
                            }

                            // The factory result must be a SignalFlexRay; a null or a different
                            // type is skipped silently.
                            var newSignal = factory.CreateFlexRaySignal() as SignalFlexRay;
                            if ( null == newSignal )
                                continue;

                            newSignal.Name = originalSignal.ShortName;
                            // Imported signals start inactive. The short name serves as both
                            // display name and signal key, so two signals with the same short name
                            // get the same key.
                            newSignal.Active = false;
                            newSignal.SignalKey = originalSignal.ShortName;
                            newSignal.DataType = originalSignal.Coding.DataType;
                            newSignal.Factor = originalSignal.Coding.Factor;
                            newSignal.Offset = originalSignal.Coding.Offset;
                            newSignal.PhysicalUnit = originalSignal.Coding.Unit;
                            // Start bit is the member's position plus the offset passed in: 0 for
                            // signals placed in the frame, the PDU's bit position otherwise.
                            // Example: a member at bit 8 of a PDU placed at bit 32 starts at 40.
                            newSignal.StartBit = orderedSignal.BitPosition + bitOffset;
                            newSignal.BitCount = originalSignal.Coding.BitLength;
                            // High-low byte order in the file maps to MOTOROLA, anything else to
                            // INTEL.
                            if ( orderedSignal.IsHighLowByteOrder )
                                newSignal.ByteOrder = ByteOrder.MOTOROLA;
                            else
                                newSignal.ByteOrder = ByteOrder.INTEL;

                            // The update bit position is written only when the signal's template
                            // defines an updateBitPosition parameter; for signals placed directly
                            // in the frame the value passed is -1.
                            var par = newSignal.MalTemplate.FindParameter( "updateBitPosition" );
                            if ( null != par )
                                newSignal.SetParameter( "updateBitPosition", updateBitPosition );

                            // The signal is added to the frame before its sample rate is set, so a
                            // failing rate assignment below still leaves the signal in the frame.
                            newFrame.AddSignal( newSignal );

                            try
                            {
                                // Only a positive rate is applied; zero or negative leaves the
                                // signal's rate as the factory created it. An exception is traced
                                // per signal as a warning and the loop goes on with the next
                                // member.
                                if ( sampleRate > 0 )
                                    newSignal.SetBestMatchingSampleRate( sampleRate );
                            }
                            catch ( Exception ex )
                            {
                                IpeTrace.Trace( IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "FlexRaySignal1-SampleRate {0}: {1}", newSignal.Name, ex.ToString() );
                            }
                        }
                    }
                }
                else
                {
                    // This branch repeats the group branch step for step, except that bit position
                    // and byte order come from the signal instance itself.
                    if ( originalSignal.Coding.DataType == DataType.UNDEFINED )
                    {
                        IpeTrace.Trace( IpeTrace.Severity.Error, IpeTrace.Filter.Base, "CONFIGURATION", "Signal not imported : {0}", originalSignal.ShortName );
                        continue; // unbekannte Daten sind sinnlos ...
                    }

                    // As in the group branch, a factory result that is null or not a SignalFlexRay
                    // is skipped without tracing.
                    var newSignal = factory.CreateFlexRaySignal() as SignalFlexRay;
                    if ( null == newSignal )
                        continue;

                    newSignal.Name = originalSignal.ShortName;
                    newSignal.Active = false;
                    newSignal.SignalKey = originalSignal.ShortName;
                    newSignal.DataType = originalSignal.Coding.DataType;
                    newSignal.Factor = originalSignal.Coding.Factor;
                    newSignal.Offset = originalSignal.Coding.Offset;
                    newSignal.PhysicalUnit = originalSignal.Coding.Unit;
                    // Example: an instance at bit 5 placed in the frame (offset 0) starts at 5;
                    // the same instance at bit 5 of a PDU placed at bit 64 starts at 69.
                    newSignal.StartBit = si.BitPosition + bitOffset;
                    newSignal.BitCount = originalSignal.Coding.BitLength;
                    // A high-low byte order flag maps to MOTOROLA and its absence to INTEL, the
                    // same rule the group branch applies per member.
                    if ( si.IsHighLowByteOrder )
                        newSignal.ByteOrder = ByteOrder.MOTOROLA;
                    else
                        newSignal.ByteOrder = ByteOrder.INTEL;

                    // Same template test as in the group branch: signals whose template has no
                    // updateBitPosition parameter never receive the value.
                    var par = newSignal.MalTemplate.FindParameter( "updateBitPosition" );
                    if ( null != par )
                        newSignal.SetParameter( "updateBitPosition", updateBitPosition );

                    // Added before the rate is set, so a signal stays in the frame even when its
                    // rate cannot be matched.
                    newFrame.AddSignal( newSignal );

                    try
                    {
                        if ( sampleRate > 0 )
                            newSignal.SetBestMatchingSampleRate( sampleRate );
                    }
                    catch ( Exception ex )
                    {
                        // Traced under a different label than the group branch, so the log shows
                        // which path created the signal that failed.
                        IpeTrace.Trace( IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "FlexRaySignal-SampleRate {0}: {1}", newSignal.Name, ex.ToString() );
                    }
                }
            }
        }

        #endregion

        #region MalParameter

        /// <summary>
        /// Get Parameter FibexFile
        /// </summary>
        public string FibexFile
        {
            // Read with an empty string as fallback, so a connector that never imported a file
            // reports an empty name rather than null.
            get { return ( string ) this.GetValue( PARAMETER_FIBEX_FILE, string.Empty ); }
            set
            {
                // Comparing with the current value skips both the store and the notification when
                // nothing changes, e.g. when the same file is imported again.
                if ( value == this.FibexFile )
                    return;

                // The only setter in this class that raises Configured instead of
                // ConfiguredRtInit, so listeners can tell a file-name change apart from a change
                // of a FlexRay timing value.
                this.SetOrAddRecordableValue( PARAMETER_FIBEX_FILE, value );
                this.FireNodeChange( ConfigurationActions.Configured );
            }
        }

        /// <summary>
        /// Get the NameOfFibex with which the fibex parameter were originally used.
        /// The fibex parameter can be changed in importet or threw editing the configuration.
        /// </summary>
        public string FibexFileConnected
        {
            // Plain auto-property: it is not kept in the parameter store, raises no node change,
            // and is neither set by import nor copied by paste in this class.
            get;
            set;
        }


        /// <summary>
        /// Get Parameter Baudrate.
        /// </summary>
        public double BaudRate
        {
            // Stored in Hz as a double with 10e6 as fallback. The plain setter takes any value;
            // only BaudRateUi restricts input to the four listed rates.
            get { return ( double ) this.GetValue( PARAMETER_BAUD_RATE, 10.0e6 ); }
            set
            {
                // Exact double comparison; an equal value returns before the store, so no
                // ConfiguredRtInit is raised.
                if ( value == BaudRate )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_BAUD_RATE, value );
                // Every FlexRay timing parameter in this class raises ConfiguredRtInit after
                // storing, the same action for all of them.
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Gets or sets the baudrate.
        /// </summary>
        /// <value>
        /// The baudrate.
        /// </value>
        public override uint Baudrate
        {
            // The cast truncates toward zero, e.g. a stored 2.5e6 reads as 2500000; paste copies
            // through this property.
            get { return ( uint ) this.BaudRate; }
            // Multiplying by 1.0 turns the uint into a double; the write goes through BaudRate, so
            // it gets the same equality check and notification.
            set { this.BaudRate = value * 1.0; }
        }

        /// <summary>
        /// Get Parameter ChannelRef.
        /// </summary>
        public FlexRayChannelRef ChannelRef
        {
            // Fallback ChannelAB. Unlike the other parameters, the value is stored as its int code
            // through SetOrAddValue rather than SetOrAddRecordableValue, and read back by casting
            // to the enum.
            get { return ( FlexRayChannelRef ) this.GetValue( PARAMETER_CHANNEL_REF, defaultChannelRef ); }
            set
            {
                if ( value == ChannelRef )
                    return;

                this.SetOrAddValue( PARAMETER_CHANNEL_REF, ( int ) value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter ColdStartAttempts.
        /// </summary>
        public byte ColdStartAttempts
        {
            // Byte with fallback 16; set from the cluster on import, while edits through
            // ColdStartAttemptsUi must lie in 2..31.
            get { return ( byte ) this.GetValue( PARAMETER_COLD_START_ATTEMPTS, defaultColdStartAttempts ); }
            set
            {
                if ( value == ColdStartAttempts )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_COLD_START_ATTEMPTS, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter ListenNoise.
        /// </summary>
        public byte ListenNoise
        {
            // Byte with fallback 8; ListenNoiseUi limits edits to 2..16 inclusive.
            get { return ( byte ) this.GetValue( PARAMETER_LISTEN_NOISE, defaultListenNoise ); }
            set
            {
                if ( value == ListenNoise )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_LISTEN_NOISE, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MacroPerCycle.
        /// </summary>
        public ushort MacroPerCycle
        {
            // ushort with fallback 8000; MacroPerCycleUi allows 10..16000, the same bounds as
            // CycleUi.
            get { return ( ushort ) this.GetValue( PARAMETER_MACRO_PER_CYCLE, defaultMacroPerCycle ); }
            set
            {
                if ( value == MacroPerCycle )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MACRO_PER_CYCLE, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MaxWithoutClockCorrectionFatal.
        /// </summary>
        public byte MaxWithoutClockCorrectionFatal
        {
            // The fatal and passive limits share type, fallback 1 and the UI range 1..15, but are
            // stored under separate keys and copied separately.
            get { return ( byte ) this.GetValue( PARAMETER_MAX_WITHOUT_CLOCK_CORRECTION_FATAL, defaultMaxWithoutClockCorrectionFatal ); }
            set
            {
                if ( value == MaxWithoutClockCorrectionFatal )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MAX_WITHOUT_CLOCK_CORRECTION_FATAL, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MaxWithoutClockCorrectionPassive.
        /// </summary>
        public byte MaxWithoutClockCorrectionPassive
        {
            // Read with fallback 1, like its fatal counterpart, and written under its own key.
            get { return ( byte ) this.GetValue( PARAMETER_MAX_WITHOUT_CLOCK_CORRECTION_PASSIVE, defaultMaxWithoutClockCorrectionPassive ); }
            set
            {
                if ( value == MaxWithoutClockCorrectionPassive )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MAX_WITHOUT_CLOCK_CORRECTION_PASSIVE, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter NetworkManagementVectorLength.
        /// </summary>
        public byte NetworkManagementVectorLength
        {
            // Byte with fallback 0; NetworkManagementVectorLengthUi only rejects values above 12,
            // so the fallback passes the check.
            get { return ( byte ) this.GetValue( PARAMETER_NETWORK_MANAGEMENT_VECTOR_LENGTH, defaultNetworkManagementVectorLength ); }
            set
            {
                if ( value == NetworkManagementVectorLength )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_NETWORK_MANAGEMENT_VECTOR_LENGTH, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter NumberOfMinislots.
        /// </summary>
        public ushort NumberOfMinislots
        {
            // ushort with fallback 4096; the UI rejects values above 7986 and sets no lower limit.
            get { return ( ushort ) this.GetValue( PARAMETER_NUMBER_OF_MINISLOTS, defaultNumberOfMinislots ); }
            set
            {
                if ( value == NumberOfMinislots )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_NUMBER_OF_MINISLOTS, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter NumberOfStaticSlots.
        /// </summary>
        public ushort NumberOfStaticSlots
        {
            // ushort with fallback 512; edits must lie in 2..1023.
            get { return ( ushort ) this.GetValue( PARAMETER_NUMBER_OF_STATIC_SLOTS, defaultNumberOfStaticSlots ); }
            set
            {
                if ( value == NumberOfStaticSlots )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_NUMBER_OF_STATIC_SLOTS, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter OffsetCorrectionStart.
        /// </summary>
        public ushort OffsetCorrectionStart
        {
            // ushort with fallback 8192; the UI range is 9..15999, so the fallback lies inside it.
            get { return ( ushort ) this.GetValue( PARAMETER_OFFSET_CORRECTION_START, defaultOffsetCorrectionStart ); }
            set
            {
                if ( value == OffsetCorrectionStart )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_OFFSET_CORRECTION_START, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter PayloadLengthStatic.
        /// </summary>
        public byte PayloadLengthStatic
        {
            // Byte with fallback 64; the UI only rejects values above 127.
            get { return ( byte ) this.GetValue( PARAMETER_PAYLOAD_LENGTH_STATIC, defaultPayloadLengthStatic ); }
            set
            {
                if ( value == PayloadLengthStatic )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_PAYLOAD_LENGTH_STATIC, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter SyncNodeMax.
        /// </summary>
        public byte SyncNodeMax
        {
            // Byte with fallback 8; the UI range is 2..15.
            get { return ( byte ) this.GetValue( PARAMETER_SYNC_NODE_MAX, defaultSyncNodeMax ); }
            set
            {
                if ( value == SyncNodeMax )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_SYNC_NODE_MAX, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter ActionPointOffset.
        /// </summary>
        public byte ActionPointOffset
        {
            // Byte with fallback 32; the UI range is 1..63.
            get { return ( byte ) this.GetValue( PARAMETER_ACTION_POINT_OFFSET, defaultActionPointOffset ); }
            set
            {
                if ( value == ActionPointOffset )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_ACTION_POINT_OFFSET, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter CasRxLowMax.
        /// </summary>
        public byte CasRxLowMax
        {
            // Byte with fallback 0; CasRxLowMaxUi accepts only 67..99.
            get { return ( byte ) this.GetValue( PARAMETER_CAS_RX_LOW_MAX, defaultCasRxLowMax ); }
            set
            {
                if ( value == CasRxLowMax )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_CAS_RX_LOW_MAX, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter DynamicSlotIdlePhase.
        /// </summary>
        public byte DynamicSlotIdlePhase
        {
            // Byte with fallback 0; the UI accepts 0, 1 or 2.
            get { return ( byte ) this.GetValue( PARAMETER_DYNAMIC_SLOT_IDLE_PHASE, defaultDynamicSlotIdlePhase ); }
            set
            {
                if ( value == DynamicSlotIdlePhase )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_DYNAMIC_SLOT_IDLE_PHASE, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter Macrotick.
        /// </summary>
        public double Macrotick
        {
            // Double with fallback 1.0; MacrotickUi accepts any value from 1.0 to 6.0 inclusive,
            // fractions included.
            get { return ( double ) this.GetValue( PARAMETER_MACROTICK, defaultMacrotick ); }
            set
            {
                if ( value == Macrotick )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MACROTICK, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter Minislot.
        /// </summary>
        public byte Minislot
        {
            // Byte with fallback 16; the UI range is 2..63.
            get { return ( byte ) this.GetValue( PARAMETER_MINISLOT, defaultMinislot ); }
            set
            {
                if ( value == Minislot )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MINISLOT, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MinislotActionPointOffset.
        /// </summary>
        public byte MinislotActionPointOffset
        {
            // Byte with fallback 2; the UI range is 1..31.
            get { return ( byte ) this.GetValue( PARAMETER_MINISLOT_ACTION_POINT_OFFSET, defaultMinislotActionPointOffset ); }
            set
            {
                if ( value == MinislotActionPointOffset )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MINISLOT_ACTION_POINT_OFFSET, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter Nit.
        /// </summary>
        public ushort Nit
        {
            // ushort with fallback 256; the UI range is 2..805.
            get { return ( ushort ) this.GetValue( PARAMETER_NIT, defaultNit ); }
            set
            {
                if ( value == Nit )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_NIT, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter StaticSlot.
        /// </summary>
        public ushort StaticSlot
        {
            // ushort with fallback 512; the UI range is 4..661.
            get { return ( ushort ) this.GetValue( PARAMETER_STATIC_SLOT, defaultStaticSlot ); }
            set
            {
                if ( value == StaticSlot )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_STATIC_SLOT, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter SymbolWindow.
        /// </summary>
        public byte SymbolWindow
        {
            // Byte with fallback 1; the UI only rejects values above 142.
            get { return ( byte ) this.GetValue( PARAMETER_SYMBOL_WINDOW, defaultSymbolWindow ); }
            set
            {
                if ( value == SymbolWindow )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_SYMBOL_WINDOW, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter TssTransmitter.
        /// </summary>
        public byte TssTransmitter
        {
            // Byte with fallback 5; the UI range is 3..15.
            get { return ( byte ) this.GetValue( PARAMETER_TSS_TRANSMITTER, defaultTssTransmitter ); }
            set
            {
                if ( value == TssTransmitter )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_TSS_TRANSMITTER, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter WakeupSymbolRxIdle.
        /// </summary>
        public byte WakeupSymbolRxIdle
        {
            // The wakeup symbol parameters are bytes except RxWindow, which is a ushort. RxIdle
            // falls back to 59, the top of its UI range 14..59.
            get { return ( byte ) this.GetValue( PARAMETER_WAKEUP_SYMBOL_RX_IDLE, defaultWakeupSymbolRxIdle ); }
            set
            {
                if ( value == WakeupSymbolRxIdle )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_WAKEUP_SYMBOL_RX_IDLE, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter WakeupSymbolRxLow.
        /// </summary>
        public byte WakeupSymbolRxLow
        {
            // Byte with fallback 55, the top of its UI range 10..55.
            get { return ( byte ) this.GetValue( PARAMETER_WAKEUP_SYMBOL_RX_LOW, defaultWakeupSymbolRxLow ); }
            set
            {
                if ( value == WakeupSymbolRxLow )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_WAKEUP_SYMBOL_RX_LOW, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter WakeupSymbolRxWindow.
        /// </summary>
        public ushort WakeupSymbolRxWindow
        {
            // ushort with fallback 301, the top of its UI range 76..301.
            get { return ( ushort ) this.GetValue( PARAMETER_WAKEUP_SYMBOL_RX_WINDOW, defaultWakeupSymbolRxWindow ); }
            set
            {
                if ( value == WakeupSymbolRxWindow )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_WAKEUP_SYMBOL_RX_WINDOW, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter WakeupSymbolTxIdle.
        /// </summary>
        public byte WakeupSymbolTxIdle
        {
            // Byte with fallback 180, the top of its UI range 45..180.
            get { return ( byte ) this.GetValue( PARAMETER_WAKEUP_SYMBOL_TX_IDLE, defaultWakeupSymbolTxIdle ); }
            set
            {
                if ( value == WakeupSymbolTxIdle )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_WAKEUP_SYMBOL_TX_IDLE, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter WakeupSymbolTxLow.
        /// </summary>
        public byte WakeupSymbolTxLow
        {
            // Byte with fallback 60, the top of its UI range 15..60.
            get { return ( byte ) this.GetValue( PARAMETER_WAKEUP_SYMBOL_TX_LOW, defaultWakeupSymbolTxLow ); }
            set
            {
                if ( value == WakeupSymbolTxLow )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_WAKEUP_SYMBOL_TX_LOW, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter Bit.
        /// </summary>
        public double Bit
        {
            // Read-only: it has no setter, is neither imported nor pasted, and is not in the
            // property set, so it reads the stored value or the private fallback 0.
            get { return ( double ) this.GetValue( PARAMETER_BIT, defaultBit ); }
        }

        /// <summary>
        /// Get Parameter Cycle.
        /// </summary>
        public ushort Cycle
        {
            // ushort with fallback 8192, imported from cluster.Cycle. The frame rates in
            // DoImportFibex are computed from the cluster's own value, not from this stored one.
            // The UI range is 10..16000.
            get { return ( ushort ) this.GetValue( PARAMETER_CYCLE, defaultCycle ); }
            set
            {
                if ( value == Cycle )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_CYCLE, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MaxInitializationError.
        /// </summary>
        public double MaxInitializationError
        {
            // Double with fallback 0.0; the UI range is 0.0..11.7 inclusive.
            get { return ( double ) this.GetValue( PARAMETER_MAX_INITIALIZATION_ERROR, defaultMaxInitializationError ); }
            set
            {
                if ( value == MaxInitializationError )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MAX_INITIALIZATION_ERROR, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter SampleClockPeriod.
        /// </summary>
        public double SampleClockPeriod
        {
            // Double with fallback 0.0125; SampleClockPeriodUi accepts only three exact values.
            get { return ( double ) this.GetValue( PARAMETER_SAMPLE_CLOCK_PERIOD, defaultSampleClockPeriod ); }
            set
            {
                if ( value == SampleClockPeriod )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_SAMPLE_CLOCK_PERIOD, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter AllowHaltDueToClock.
        /// </summary>
        public bool AllowHaltDueToClock
        {
            // Bool with fallback true; edited as a check box without a Ui wrapper, so every value
            // is accepted.
            get { return ( bool ) this.GetValue( PARAMETER_ALLOW_HALT_DUE_TO_CLOCK, defaultAllowHaltDueToClock ); }
            set
            {
                if ( value == AllowHaltDueToClock )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_ALLOW_HALT_DUE_TO_CLOCK, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter AllowPassiveToActive.
        /// </summary>
        public byte AllowPassiveToActive
        {
            // Byte with fallback 0; there is no Ui wrapper, so the property set binds this
            // property directly and no range is checked.
            get { return ( byte ) this.GetValue( PARAMETER_ALLOW_PASSIVE_TO_ACTIVE, defaultAllowPassiveToActive ); }
            set
            {
                if ( value == AllowPassiveToActive )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_ALLOW_PASSIVE_TO_ACTIVE, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter ClusterDriftDamping.
        /// </summary>
        public byte ClusterDriftDamping
        {
            // Byte with fallback 0; the UI accepts up to 20.
            get { return ( byte ) this.GetValue( PARAMETER_CLUSTER_DRIFT_DAMPING, defaultClusterDriftDamping ); }
            set
            {
                if ( value == ClusterDriftDamping )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_CLUSTER_DRIFT_DAMPING, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter DecodingCorrection.
        /// </summary>
        public byte DecodingCorrection
        {
            // Byte with fallback 28; the UI range is 14..143.
            get { return ( byte ) this.GetValue( PARAMETER_DECODING_CORRECTION, defaultDecodingCorrection ); }
            set
            {
                if ( value == DecodingCorrection )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_DECODING_CORRECTION, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter DelayCompensationA.
        /// </summary>
        public byte DelayCompensationA
        {
            // A and B are stored under separate keys, both with fallback 1 and a UI limit of 200.
            get { return ( byte ) this.GetValue( PARAMETER_DELAY_COMPENSATION_A, defaultDelayCompensationA ); }
            set
            {
                if ( value == DelayCompensationA )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_DELAY_COMPENSATION_A, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter DelayCompensationB.
        /// </summary>
        public byte DelayCompensationB
        {
            // Same fallback and bounds as DelayCompensationA; paste and import copy both.
            get { return ( byte ) this.GetValue( PARAMETER_DELAY_COMPENSATION_B, defaultDelayCompensationB ); }
            set
            {
                if ( value == DelayCompensationB )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_DELAY_COMPENSATION_B, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter ExternOffsetCorrection.
        /// </summary>
        public byte ExternOffsetCorrection
        {
            // Byte with fallback 0; the UI allows at most 7, the same limit as
            // ExternRateCorrection.
            get { return ( byte ) this.GetValue( PARAMETER_EXTERN_OFFSET_CORRECTION, defaultExternOffsetCorrection ); }
            set
            {
                if ( value == ExternOffsetCorrection )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_EXTERN_OFFSET_CORRECTION, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter ExternRateCorrection.
        /// </summary>
        public byte ExternRateCorrection
        {
            // Byte with fallback 0; the UI allows at most 7.
            get { return ( byte ) this.GetValue( PARAMETER_EXTERN_RATE_CORRECTION, defaultExternRateCorrection ); }
            set
            {
                if ( value == ExternRateCorrection )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_EXTERN_RATE_CORRECTION, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter KeySlotId.
        /// </summary>
        public ushort KeySlotId
        {
            // ushort with fallback 1; no Ui wrapper, so the property set edits it directly without
            // a range check.
            get { return ( ushort ) this.GetValue( PARAMETER_KEY_SLOT_ID, defaultKeySlotId ); }
            set
            {
                if ( value == KeySlotId )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_KEY_SLOT_ID, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter KeySlotUsedForStartup.
        /// </summary>
        public bool KeySlotUsedForStartup
        {
            // Bool with fallback false, edited as a check box; KeySlotUsedForSync below follows
            // the same pattern under its own key.
            get { return ( bool ) this.GetValue( PARAMETER_KEY_SLOT_USED_FOR_STARTUP, defaultKeySlotUsedForStartup ); }
            set
            {
                if ( value == KeySlotUsedForStartup )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_KEY_SLOT_USED_FOR_STARTUP, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter KeySlotUsedForSync.
        /// </summary>
        public bool KeySlotUsedForSync
        {
            // Bool with fallback false, stored separately from the startup flag, so either can be
            // set without the other.
            get { return ( bool ) this.GetValue( PARAMETER_KEY_SLOT_USED_FOR_SYNC, defaultKeySlotUsedForSync ); }
            set
            {
                if ( value == KeySlotUsedForSync )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_KEY_SLOT_USED_FOR_SYNC, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter LatestTx.
        /// </summary>
        public ushort LatestTx
        {
            // ushort with fallback 249; the UI range is 0..7980.
            get { return ( ushort ) this.GetValue( PARAMETER_LATEST_TX, defaultLatestTx ); }
            set
            {
                if ( value == LatestTx )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_LATEST_TX, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MacroInitialOffsetA.
        /// </summary>
        public byte MacroInitialOffsetA
        {
            // The macro offsets A and B both fall back to 2 and accept 2..68 in the UI.
            get { return ( byte ) this.GetValue( PARAMETER_MACRO_INITIAL_OFFSET_A, defaultMacroInitialOffsetA ); }
            set
            {
                if ( value == MacroInitialOffsetA )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MACRO_INITIAL_OFFSET_A, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MacroInitialOffsetB.
        /// </summary>
        public byte MacroInitialOffsetB
        {
            // Same fallback and UI bounds as MacroInitialOffsetA.
            get { return ( byte ) this.GetValue( PARAMETER_MACRO_INITIAL_OFFSET_B, defaultMacroInitialOffsetB ); }
            set
            {
                if ( value == MacroInitialOffsetB )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MACRO_INITIAL_OFFSET_B, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MicroInitialOffsetA.
        /// </summary>
        public byte MicroInitialOffsetA
        {
            // The micro offsets A and B both fall back to 0 and accept up to 239.
            get { return ( byte ) this.GetValue( PARAMETER_MICRO_INITIAL_OFFSET_A, defaultMicroInitialOffsetA ); }
            set
            {
                if ( value == MicroInitialOffsetA )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MICRO_INITIAL_OFFSET_A, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MicroInitialOffsetB.
        /// </summary>
        public byte MicroInitialOffsetB
        {
            // Same fallback and UI bounds as MicroInitialOffsetA.
            get { return ( byte ) this.GetValue( PARAMETER_MICRO_INITIAL_OFFSET_B, defaultMicroInitialOffsetB ); }
            set
            {
                if ( value == MicroInitialOffsetB )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MICRO_INITIAL_OFFSET_B, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MaxPayloadLengthDynamic.
        /// </summary>
        public byte MaxPayloadLengthDynamic
        {
            // Byte with fallback 127, which is also the UI maximum.
            get { return ( byte ) this.GetValue( PARAMETER_MAX_PAYLOAD_LENGTH_DYNAMIC, defaultMaxPayloadLengthDynamic ); }
            set
            {
                if ( value == MaxPayloadLengthDynamic )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MAX_PAYLOAD_LENGTH_DYNAMIC, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MicroPerCycle.
        /// </summary>
        public uint MicroPerCycle
        {
            // uint, since the UI accepts up to 640000; fallback 6400, UI minimum 640.
            get { return ( uint ) this.GetValue( PARAMETER_MICRO_PER_CYCLE, defaultMicroPerCycle ); }
            set
            {
                if ( value == MicroPerCycle )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MICRO_PER_CYCLE, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter OffsetCorrectionOut.
        /// </summary>
        public ushort OffsetCorrectionOut
        {
            // ushort with fallback 8192; the UI range is 13..15567.
            get { return ( ushort ) this.GetValue( PARAMETER_OFFSET_CORRECTION_OUT, defaultOffsetCorrectionOut ); }
            set
            {
                if ( value == OffsetCorrectionOut )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_OFFSET_CORRECTION_OUT, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter RateCorrectionOut.
        /// </summary>
        public ushort RateCorrectionOut
        {
            // ushort with fallback 2; the UI range is 2..1923, the same as MaxDrift.
            get { return ( ushort ) this.GetValue( PARAMETER_RATE_CORRECTION_OUT, defaultRateCorrectionOut ); }
            set
            {
                if ( value == RateCorrectionOut )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_RATE_CORRECTION_OUT, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter SamplesPerMicrotick.
        /// </summary>
        public byte SamplesPerMicrotick
        {
            // Byte with fallback 2; SamplesPerMicrotickUi accepts only 1, 2 or 4.
            get { return ( byte ) this.GetValue( PARAMETER_SAMPLES_PER_MICROTICK, defaultSamplesPerMicrotick ); }
            set
            {
                if ( value == SamplesPerMicrotick )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_SAMPLES_PER_MICROTICK, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter SingleSlotEnabled.
        /// </summary>
        public bool SingleSlotEnabled
        {
            // Bool with fallback false, a check box without range check.
            get { return ( bool ) this.GetValue( PARAMETER_SINGLE_SLOT_ENABLED, defaultSingleSlotEnabled ); }
            set
            {
                if ( value == SingleSlotEnabled )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_SINGLE_SLOT_ENABLED, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter WakeupChannel.
        /// </summary>
        public FlexRayChannelRef WakeupChannel
        {
            // Stored through SetOrAddRecordableValue as the enum value itself, unlike ChannelRef,
            // which is stored as an int; fallback ChannelAB and no Ui wrapper.
            get { return ( FlexRayChannelRef ) this.GetValue( PARAMETER_WAKEUP_CHANNEL, defaultWakeupChannel ); }
            set
            {
                if ( value == WakeupChannel )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_WAKEUP_CHANNEL, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter WakeupPattern.
        /// </summary>
        public byte WakeupPattern
        {
            // Byte with fallback 32; the UI range is 2..63.
            get { return ( byte ) this.GetValue( PARAMETER_WAKEUP_PATTERN, defaultWakeupPattern ); }
            set
            {
                if ( value == WakeupPattern )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_WAKEUP_PATTERN, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter AcceptedStartupRange.
        /// </summary>
        public ushort AcceptedStartupRange
        {
            // ushort with fallback 212; the UI accepts at most 1875.
            get { return ( ushort ) this.GetValue( PARAMETER_ACCEPTED_STARTUP_RANGE, defaultAcceptedStartupRange ); }
            set
            {
                if ( value == AcceptedStartupRange )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_ACCEPTED_STARTUP_RANGE, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter ListenTimeout.
        /// </summary>
        public uint ListenTimeout
        {
            // uint with fallback 401202; the UI range is 1284..1283846.
            get { return ( uint ) this.GetValue( PARAMETER_LISTEN_TIMEOUT, defaultListenTimeout ); }
            set
            {
                if ( value == ListenTimeout )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_LISTEN_TIMEOUT, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MaxDrift.
        /// </summary>
        public ushort MaxDrift
        {
            // ushort with fallback 32; the UI range is 2..1923.
            get { return ( ushort ) this.GetValue( PARAMETER_MAX_DRIFT, defaultMaxDrift ); }
            set
            {
                if ( value == MaxDrift )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MAX_DRIFT, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter Microtick.
        /// </summary>
        public double Microtick
        {
            // Double with fallback 0.0125; MicrotickUi accepts five exact values.
            get { return ( double ) this.GetValue( PARAMETER_MICROTICK, defaultMicrotick ); }
            set
            {
                if ( value == Microtick )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MICROTICK, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter MicroPerMacroNom.
        /// </summary>
        public double MicroPerMacroNom
        {
            // Double with fallback 20.0, which is also the UI minimum; the maximum is 240.0.
            get { return ( double ) this.GetValue( PARAMETER_MICRO_PER_MACRO_NOM, defaultMicroPerMacroNom ); }
            set
            {
                if ( value == MicroPerMacroNom )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_MICRO_PER_MACRO_NOM, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        /// <summary>
        /// Get Parameter KeySlotUsage.
        /// </summary>
        public ushort KeySlotUsage
        {
            // ushort with fallback 0; no Ui wrapper, so the property set binds it directly and any
            // ushort is accepted.
            get { return ( ushort ) this.GetValue( PARAMETER_KEY_SLOT_USAGE, defaultKeySlotUsage ); }
            set
            {
                if ( value == KeySlotUsage )
                    return;

                this.SetOrAddRecordableValue( PARAMETER_KEY_SLOT_USAGE, value );
                this.FireNodeChange( ConfigurationActions.ConfiguredRtInit );
            }
        }

        #endregion

        #region constants, default values

        /// Parameter FIBEX_FILE
        public const string PARAMETER_FIBEX_FILE = "fibexFile";
        /// Parameter BAUD_RATE
        public const string PARAMETER_BAUD_RATE = "baudRate";
        /// Parameter CHANNEL_REF
        public const string PARAMETER_CHANNEL_REF = "channelRef";
        /// Parameter COLD_START_ATTEMPTS
        public const string PARAMETER_COLD_START_ATTEMPTS = "coldStartAttempts";
        /// Parameter LISTEN_NOISE
        public const string PARAMETER_LISTEN_NOISE = "listenNoise";
        /// Parameter MACRO_PER_CYCLE
        public const string PARAMETER_MACRO_PER_CYCLE = "macroPerCycle";
        /// Parameter MAX_WITHOUT_CLOCK_CORRECTIONFATAL
        public const string PARAMETER_MAX_WITHOUT_CLOCK_CORRECTION_FATAL = "maxWithoutClockCorrectionFatal";
        /// Parameter MAX_WITHOUT_CLOCK_CORRECTIONPASSIVE
        public const string PARAMETER_MAX_WITHOUT_CLOCK_CORRECTION_PASSIVE = "maxWithoutClockCorrectionPassive";
        /// Parameter NETWORK_MANAGEMENTVECTOR_LENGTH
        public const string PARAMETER_NETWORK_MANAGEMENT_VECTOR_LENGTH = "networkManagementVectorLength";
        /// Parameter NUMBER_OF_MINISLOTS
        public const string PARAMETER_NUMBER_OF_MINISLOTS = "numberOfMinislots";
        /// Parameter NUMBER_OF STATIC SLOTS
        public const string PARAMETER_NUMBER_OF_STATIC_SLOTS = "numberOfStaticSlots";
        /// Parameter OFFSET_CORRECTION_START
        public const string PARAMETER_OFFSET_CORRECTION_START = "offsetCorrectionStart";
        /// Parameter PAYLOADLENGTH_STATIC
        public const string PARAMETER_PAYLOAD_LENGTH_STATIC = "payloadLengthStatic";
        /// Parameter SYNC_NODE_MAX
        public const string PARAMETER_SYNC_NODE_MAX = "syncNodeMax";
        /// Parameter ACTIONPOINT OFFSET
        public const string PARAMETER_ACTION_POINT_OFFSET = "actionPointOffset";
        /// Parameter CAS_RX_LOW_MAX
        public const string PARAMETER_CAS_RX_LOW_MAX = "casRxLowMax";
        /// Parameter DYNAMIC_SLOT_IDLE_PHASE
        public const string PARAMETER_DYNAMIC_SLOT_IDLE_PHASE = "dynamicSlotIdlePhase";
        /// Parameter MACROTICK
        public const string PARAMETER_MACROTICK = "macrotick";
        /// Parameter PARAMETER_MINISLOT
        public const string PARAMETER_MINISLOT = "minislot";
        /// Parameter MINISLOT ACTIONPOINT OFFSET
        public const string PARAMETER_MINISLOT_ACTION_POINT_OFFSET = "minislotActionPointOffset";
        /// Parameter PARAMETER_NIT
        public const string PARAMETER_NIT = "nit";
        /// Parameter STATIC SLOT
        public const string PARAMETER_STATIC_SLOT = "staticSlot";
        /// Parameter SYMBOL WINDOW
        public const string PARAMETER_SYMBOL_WINDOW = "symbolWindow";
        /// Parameter TSS_TRANSMITTER
        public const string PARAMETER_TSS_TRANSMITTER = "tssTransmitter";
        /// Parameter WAKEUPSYMBOLRX_IDLE
        public const string PARAMETER_WAKEUP_SYMBOL_RX_IDLE = "wakeupSymbolRxIdle";
        /// Parameter WAKEUPSYMBOLRX_LOW
        public const string PARAMETER_WAKEUP_SYMBOL_RX_LOW = "wakeupSymbolRxLow";
        /// Parameter WAKEUPSYMBOLRX_WINDOW
        public const string PARAMETER_WAKEUP_SYMBOL_RX_WINDOW = "wakeupSymbolRxWindow";
        /// Parameter WAKEUPSYMOBL TX_IDLE
        public const string PARAMETER_WAKEUP_SYMBOL_TX_IDLE = "wakeupSymbolTxIdle";
        /// Parameter WAKEUP SYMBOL TX_LOW
        public const string PARAMETER_WAKEUP_SYMBOL_TX_LOW = "wakeupSymbolTxLow";
        /// Parameter PARAMETER_BIT
        public const string PARAMETER_BIT = "bit";
        /// Parameter CYCLE
        public const string PARAMETER_CYCLE = "cycle";
        /// Parameter MAX_INITIALIZATION_ERROR
        public const string PARAMETER_MAX_INITIALIZATION_ERROR = "maxInitializationError";
        /// Parameter SAMPLE_CLOCK_PERIOD
        public const string PARAMETER_SAMPLE_CLOCK_PERIOD = "sampleClockPeriod";
        /// Parameter ALLOW_HALT_DUE_TO_CLOCK
        public const string PARAMETER_ALLOW_HALT_DUE_TO_CLOCK = "allowHaltDueToClock";
        /// Parameter ALLOW_PASSIVE_TO_ACTIVE
        public const string PARAMETER_ALLOW_PASSIVE_TO_ACTIVE = "allowPassiveToActive";
        /// Parameter CLUSTER_DRIFT_DAMPING
        public const string PARAMETER_CLUSTER_DRIFT_DAMPING = "clusterDriftDamping";
        /// Parameter DECODING_CORRECTION
        public const string PARAMETER_DECODING_CORRECTION = "decodingCorrection";
        /// Parameter DELAY_COMPENSATIONA
        public const string PARAMETER_DELAY_COMPENSATION_A = "delayCompensationA";
        /// Parameter DELAY_COMPENSATIONB
        public const string PARAMETER_DELAY_COMPENSATION_B = "delayCompensationB";
        /// Parameter EXTERN_OFFSET_CORRECTION
        public const string PARAMETER_EXTERN_OFFSET_CORRECTION = "externOffsetCorrection";
        /// Parameter EXTERN_RATE_CORRECTION
        public const string PARAMETER_EXTERN_RATE_CORRECTION = "externRateCorrection";
        /// Parameter KEY_SLOT_ID
        public const string PARAMETER_KEY_SLOT_ID = "keySlotId";
        /// Parameter KEY_SLOT_USED_FOR_STARTUP
        public const string PARAMETER_KEY_SLOT_USED_FOR_STARTUP = "keySlotUsedForStartup";
        /// Parameter KEY_SLOT_USED_FOR_SYNC
        public const string PARAMETER_KEY_SLOT_USED_FOR_SYNC = "keySlotUsedForSync";
        /// Parameter LATEST_TX
        public const string PARAMETER_LATEST_TX = "latestTx";
        /// Parameter MACROINITITAL OFFSETA
        public const string PARAMETER_MACRO_INITIAL_OFFSET_A = "macroInitialOffsetA";
        /// Parameter MACROINITITAL OFFSETB
        public const string PARAMETER_MACRO_INITIAL_OFFSET_B = "macroInitialOffsetB";
        /// Parameter MICROINITITAL OFFSETA
        public const string PARAMETER_MICRO_INITIAL_OFFSET_A = "microInitialOffsetA";
        /// Parameter MICROINITITAL OFFSETB
        public const string PARAMETER_MICRO_INITIAL_OFFSET_B = "microInitialOffsetB";
        /// Parameter MAX_PAYLOADLENGTH_DYNAMIC
        public const string PARAMETER_MAX_PAYLOAD_LENGTH_DYNAMIC = "maxPayloadLengthDynamic";
        /// Parameter MICRO_PER_CYCLE
        public const string PARAMETER_MICRO_PER_CYCLE = "microPerCycle";
        /// Parameter OFFSET_CORRECTION_OUT
        public const string PARAMETER_OFFSET_CORRECTION_OUT = "offsetCorrectionOut";
        /// Parameter RATE_CORRECTION_OUT
        public const string PARAMETER_RATE_CORRECTION_OUT = "rateCorrectionOut";
        /// Parameter SAMPLES_PER_MICROTICK
        public const string PARAMETER_SAMPLES_PER_MICROTICK = "samplesPerMicrotick";
        /// Parameter SINGLE_SLOT_ENABLED
        public const string PARAMETER_SINGLE_SLOT_ENABLED = "singleSlotEnabled";
        /// Parameter WAKEUP_CHANNEL
        public const string PARAMETER_WAKEUP_CHANNEL = "wakeupChannel";
        /// Parameter WAKEUP_PATTERN
        public const string PARAMETER_WAKEUP_PATTERN = "wakeupPattern";
        /// Parameter ACCEPTED_STARTUP_RANGE
        public const string PARAMETER_ACCEPTED_STARTUP_RANGE = "acceptedStartupRange";
        /// Parameter LISTEN_TIMEOUT
        public const string PARAMETER_LISTEN_TIMEOUT = "listenTimeout";
        /// Parameter MAX_DRIFT
        public const string PARAMETER_MAX_DRIFT = "maxDrift";
        /// Parameter MICROTICK
        public const string PARAMETER_MICROTICK = "microtick";
        /// Parameter MICRO_PER_MACRO_NOM
        public const string PARAMETER_MICRO_PER_MACRO_NOM = "microPerMacroNom";
        /// Parameter KEY_SLOT_USAGE
        public const string PARAMETER_KEY_SLOT_USAGE = "keySlotUsage";

        /// <summary>
        /// Readonly parameter
        /// </summary>
        public const string PARAMETER_ECU_CONFIGURATION = "ecuConfiguration";

        /// <summary>
        /// Fallbacks that the matching getters pass to GetValue. They are internal, so other
        /// classes in the same assembly can reuse them; each constant's type matches the getter's
        /// cast.
        /// </summary>
        internal const byte defaultColdStartAttempts = 16;
        internal const byte defaultListenNoise = 8;
        internal const ushort defaultMacroPerCycle = 8000;
        internal const byte defaultMaxWithoutClockCorrectionFatal = 1;
        internal const byte defaultMaxWithoutClockCorrectionPassive = 1;
        internal const byte defaultNetworkManagementVectorLength = 0;
        internal const ushort defaultNumberOfMinislots = 4096;
        internal const ushort defaultNumberOfStaticSlots = 512;
        internal const ushort defaultOffsetCorrectionStart = 8192;
        internal const byte defaultPayloadLengthStatic = 64;
        internal const byte defaultSyncNodeMax = 8;
        internal const byte defaultActionPointOffset = 32;
        internal const byte defaultCasRxLowMax = 0;
        internal const byte defaultDynamicSlotIdlePhase = 0;
        internal const double defaultMacrotick = 1.0;
        internal const byte defaultMinislot = 16;
        internal const byte defaultMinislotActionPointOffset = 2;
        internal const ushort defaultNit = 256;
        internal const ushort defaultStaticSlot = 512;
        internal const byte defaultSymbolWindow = 1;
        internal const byte defaultTssTransmitter = 5;
        internal const byte defaultWakeupSymbolRxIdle = 59;
        internal const byte defaultWakeupSymbolRxLow = 55;
        internal const ushort defaultWakeupSymbolRxWindow = 301;
        internal const byte defaultWakeupSymbolTxIdle = 180;
        internal const byte defaultWakeupSymbolTxLow = 60;
        /// <summary>
        /// Private, unlike the others, because only the read-only Bit getter uses it.
        /// </summary>
        private const double defaultBit = 0;
        internal const ushort defaultCycle = 8192;
        internal const double defaultMaxInitializationError = 0.0;
        internal const double defaultSampleClockPeriod = 0.0125;
        internal const bool defaultAllowHaltDueToClock = true;
        internal const byte defaultAllowPassiveToActive = 0;
        internal const byte defaultClusterDriftDamping = 0;
        internal const byte defaultDecodingCorrection = 28;
        internal const byte defaultDelayCompensationA = 1;
        internal const byte defaultDelayCompensationB = 1;
        internal const byte defaultExternOffsetCorrection = 0;
        internal const byte defaultExternRateCorrection = 0;
        internal const ushort defaultKeySlotId = 1;
        internal const bool defaultKeySlotUsedForStartup = false;
        internal const bool defaultKeySlotUsedForSync = false;
        internal const ushort defaultLatestTx = 249;
        internal const byte defaultMacroInitialOffsetA = 2;
        internal const byte defaultMacroInitialOffsetB = 2;
        internal const byte defaultMicroInitialOffsetA = 0;
        internal const byte defaultMicroInitialOffsetB = 0;
        internal const byte defaultMaxPayloadLengthDynamic = 127;
        internal const uint defaultMicroPerCycle = 6400;
        internal const ushort defaultOffsetCorrectionOut = 8192;
        internal const ushort defaultRateCorrectionOut = 2;
        internal const byte defaultSamplesPerMicrotick = 2;
        internal const bool defaultSingleSlotEnabled = false;
        /// <summary>
        /// Both channel fallbacks are ChannelAB, so a connector without stored values reports both
        /// channels until an import, paste or edit sets one.
        /// </summary>
        internal const FlexRayChannelRef defaultWakeupChannel = FlexRayChannelRef.ChannelAB;
        internal const byte defaultWakeupPattern = 32;
        internal const ushort defaultAcceptedStartupRange = 212;
        internal const uint defaultListenTimeout = 401202;
        internal const ushort defaultMaxDrift = 32;
        internal const double defaultMicrotick = 0.0125;
        internal const double defaultMicroPerMacroNom = 20.0;
        internal const ushort defaultKeySlotUsage = 0;
        /// <summary>
        /// ChannelRef falls back to ChannelAB, whereas DoImportFlexRayParameter sets ChannelA and
        /// DoImportFibex then derives the final value from the channel names.
        /// </summary>
        internal const FlexRayChannelRef defaultChannelRef = FlexRayChannelRef.ChannelAB;

        #endregion

        #region GUI

        /// <summary>
        /// The property set of the FlexRay connector.
        /// </summary>
        private static IpeMotionNodePropertySet propertySetConnectorFlexRay;

        /// <summary>
        /// Get the Property-Set for this object
        /// </summary>
        /// <returns></returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // The set is built on the first call and kept in the static field, so every connector
            // instance afterwards receives the same object.
            if ( propertySetConnectorFlexRay == null )
            {
                // The set is named ConnectorFlexRay; groups are added global first, then local,
                // and Init runs only after both are in place.
                propertySetConnectorFlexRay = new IpeMotionNodePropertySet( "ConnectorFlexRay" );

                // Global Parameter
                var globalParametersGroup = new IpeMotionNodePropertyGroup( Properties.Resources.GROUP_GLOBAL_PARAMETER, Properties.Resources.GROUP_GLOBAL_PARAMETER );

                // Each entry names the model property and the property bound for editing: the *Ui
                // wrapper where one exists, so edits pass its range check. The global group lists
                // the values DoImportFlexRayParameter takes from the cluster, plus ChannelRef.
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "BaudRate", "BaudRateUi", Properties.Resources.PROPERTY_BAUDRATE, Properties.Resources.PROPERTY_DESCRIPTION_BAUDRATE ) );
                // ChannelRef has no Ui wrapper, so it is named twice and edited without a range
                // check.
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "ChannelRef", "ChannelRef", Properties.Resources.PROPERTY_CHANNEL_REF, Properties.Resources.PROPERTY_DESCRIPTION_CHANNEL_REF ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "ColdStartAttempts", "ColdStartAttemptsUi", Properties.Resources.PROPERTY_COLD_START_ATTEMPTS, Properties.Resources.PROPERTY_DESCRIPTION_COLD_START_ATTEMPTS ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "ListenNoise", "ListenNoiseUi", Properties.Resources.PROPERTY_LISTEN_NOISE, Properties.Resources.PROPERTY_DESCRIPTION_LISTEN_NOISE ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MacroPerCycle", "MacroPerCycleUi", Properties.Resources.PROPERTY_MACRO_PER_CYCLE, Properties.Resources.PROPERTY_DESCRIPTION_MACRO_PER_CYCLE ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MaxWithoutClockCorrectionFatal", "MaxWithoutClockCorrectionFatalUi", Properties.Resources.PROPERTY_MAX_WITHOUT_CLOCK_CORRECTION_FATAL, Properties.Resources.PROPERTY_DESCRIPTION_MAX_WITHOUT_CLOCK_CORRECTION_FATAL ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MaxWithoutClockCorrectionPassive", "MaxWithoutClockCorrectionPassiveUi", Properties.Resources.PROPERTY_MAX_WITHOUT_CLOCK_CORRECTION_PASSIVE, Properties.Resources.PROPERTY_DESCRIPTION_MAX_WITHOUT_CLOCK_CORRECTION_PASSIVE ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "NetworkManagementVectorLength", "NetworkManagementVectorLengthUi", Properties.Resources.PROPERTY_NETWORK_MANAGEMENT_LENGTH, Properties.Resources.PROPERTY_DESCRIPTION_NETWORK_MANAGEMENT_LENGTH ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "NumberOfMinislots", "NumberOfMinislotsUi", Properties.Resources.PROPERTY_NUMBER_OF_MINISLOTS, Properties.Resources.PROPERTY_DESCRIPTION_NUMBER_OF_MINISLOTS ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "NumberOfStaticSlots", "NumberOfStaticSlotsUi", Properties.Resources.PROPERTY_NUMBER_OF_STATIC_SLOTS, Properties.Resources.PROPERTY_DESCRIPTION_NUMBER_OF_STATIC_SLOTS ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "OffsetCorrectionStart", "OffsetCorrectionStartUi", Properties.Resources.PROPERTY_OFFSET_CORRECTION_START, Properties.Resources.PROPERTY_DESCRIPTION_OFFSET_CORRECTION_START ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "PayloadLengthStatic", "PayloadLengthStaticUi", Properties.Resources.PROPERTY_PAYLOAD_LENGTH_STATIC, Properties.Resources.PROPERTY_DESCRIPTION_PAYLOAD_LENGTH_STATIC ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "SyncNodeMax", "SyncNodeMaxUi", Properties.Resources.PROPERTY_SYNC_NODE_MAX, Properties.Resources.PROPERTY_DESCRIPTION_SYNC_NODE_MAX ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "ActionPointOffset", "ActionPointOffsetUi", Properties.Resources.PROPERTY_ACTION_POINT_OFFSET, Properties.Resources.PROPERTY_DESCRIPTION_ACTION_POINT_OFFSET ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "CasRxLowMax", "CasRxLowMaxUi", Properties.Resources.PROPERTY_CAS_RX_LOW_MAX, Properties.Resources.PROPERTY_DESCRIPTION_CAS_RX_LOW_MAX ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "DynamicSlotIdlePhase", "DynamicSlotIdlePhaseUi", Properties.Resources.PROPERTY_DYNAMIC_SLOT_IDLE_PHASE, Properties.Resources.PROPERTY_DESCRIPTION_DYNAMIC_SLOT_IDLE_PHASE ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "Macrotick", "MacrotickUi", Properties.Resources.PROPERTY_MACROTICK, Properties.Resources.PROPERTY_DESCRIPTION_MACROTICK ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "Minislot", "MinislotUi", Properties.Resources.PROPERTY_MINISLOT, Properties.Resources.PROPERTY_DESCRIPTION_MINISLOT ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MinislotActionPointOffset", "MinislotActionPointOffsetUi", Properties.Resources.PROPERTY_MINISLOT_ACTION_POINT_OFFSET, Properties.Resources.PROPERTY_DESCRIPTION_MINISLOT_ACTION_POINT_OFFSET ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "Nit", "NitUi", Properties.Resources.PROPERTY_NIT, Properties.Resources.PROPERTY_DESCRIPTION_NIT ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "StaticSlot", "StaticSlotUi", Properties.Resources.PROPERTY_STATIC_SLOT, Properties.Resources.PROPERTY_DESCRIPTION_STATIC_SLOT ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "SymbolWindow", "SymbolWindowUi", Properties.Resources.PROPERTY_SYMBOL_WINDOW, Properties.Resources.PROPERTY_DESCRIPTION_SYMBOL_WINDOW ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "TssTransmitter", "TssTransmitterUi", Properties.Resources.PROPERTY_TSS_TRANSMITTER, Properties.Resources.PROPERTY_DESCRIPTION_TSS_TRANSMITTER ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "WakeupSymbolRxIdle", "WakeupSymbolRxIdleUi", Properties.Resources.PROPERTY_WAKEUP_SYMBOL_RX_IDLE, Properties.Resources.PROPERTY_DESCRIPTION_WAKEUP_SYMBOL_RX_IDLE ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "WakeupSymbolRxLow", "WakeupSymbolRxLowUi", Properties.Resources.PROPERTY_WAKEUP_SYMBOL_RX_LOW, Properties.Resources.PROPERTY_DESCRIPTION_WAKEUP_SYMBOL_RX_LOW ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "WakeupSymbolRxWindow", "WakeupSymbolRxWindowUi", Properties.Resources.PROPERTY_WAKEUP_SYMBOL_RX_WINDOW, Properties.Resources.PROPERTY_DESCRIPTION_WAKEUP_SYMBOL_RX_WINDOW ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "WakeupSymbolTxIdle", "WakeupSymbolTxIdleUi", Properties.Resources.PROPERTY_WAKEUP_SYMBOL_TX_IDLE, Properties.Resources.PROPERTY_DESCRIPTION_WAKEUP_SYMBOL_TX_IDLE ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "WakeupSymbolTxLow", "WakeupSymbolTxLowUi", Properties.Resources.PROPERTY_WAKEUP_SYMBOL_TX_LOW, Properties.Resources.PROPERTY_DESCRIPTION_WAKEUP_SYMBOL_TX_LOW ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "Cycle", "CycleUi", Properties.Resources.PROPERTY_CYCLE, Properties.Resources.PROPERTY_DESCRIPTION_CYCLE ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MaxInitializationError", "MaxInitializationErrorUi", Properties.Resources.PROPERTY_MAX_INITIALIZATION_ERROR, Properties.Resources.PROPERTY_DESCRIPTION_MAX_INITIALIZATION_ERROR ) );
                globalParametersGroup.AddNode( new IpeMotionNodePropertySetable( "SampleClockPeriod", "SampleClockPeriodUi", Properties.Resources.PROPERTY_SAMPLE_CLOCK_PERIOD, Properties.Resources.PROPERTY_DESCRIPTION_SAMPLE_CLOCK_PERIOD ) );
                // The global group is complete once SampleClockPeriod is added, matching the end
                // of the cluster block in the import.
                propertySetConnectorFlexRay.AddGroup( globalParametersGroup );

                // Local Parameter
                var localParametersGroup = new IpeMotionNodePropertyGroup( Properties.Resources.GROUP_LOCAL_PARAMETER, Properties.Resources.GROUP_LOCAL_PARAMETER );
                // The local group holds the controller values. Bool properties get check boxes,
                // and entries whose second name has no Ui suffix are bound straight to the plain
                // property.
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "AllowHaltDueToClock", "AllowHaltDueToClock", Properties.Resources.PROPERTY_ALLOW_HALT_DUE_TO_CLOCK, Properties.Resources.PROPERTY_DESCRIPTION_ALLOW_HALT_DUE_TO_CLOCK, ControlType.CheckBox ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "AllowPassiveToActive", "AllowPassiveToActive", Properties.Resources.PROPERTY_ALLOW_PASSIVE_TO_ACTIVE, Properties.Resources.PROPERTY_DESCRIPTION_ALLOW_PASSIVE_TO_ACTIVE ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "ClusterDriftDamping", "ClusterDriftDampingUi", Properties.Resources.PROPERTY_CLUSTER_DRIFT_DUMPING, Properties.Resources.PROPERTY_DESCRIPTION_CLUSTER_DRIFT_DUMPING ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "DecodingCorrection", "DecodingCorrectionUi", Properties.Resources.PROPERTY_DECODING_CORRECTION, Properties.Resources.PROPERTY_DESCRIPTION_DECODING_CORRECTION ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "DelayCompensationA", "DelayCompensationAUi", Properties.Resources.PROPERTY_DELAY_COMPENSATION_A, Properties.Resources.PROPERTY_DESCRIPTION_DELAY_COMPENSATION_A ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "DelayCompensationB", "DelayCompensationBUi", Properties.Resources.PROPERTY_DELAY_COMPENSATION_B, Properties.Resources.PROPERTY_DESCRIPTION_DELAY_COMPENSATION_B ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "ExternOffsetCorrection", "ExternOffsetCorrectionUi", Properties.Resources.PROPERTY_EXTERN_OFFSET_CORRECTION, Properties.Resources.PROPERTY_DESCRIPTION_EXTERN_OFFSET_CORRECTION ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "ExternRateCorrection", "ExternRateCorrectionUi", Properties.Resources.PROPERTY_EXTERN_RATE_CORRECTION, Properties.Resources.PROPERTY_DESCRIPTION_EXTERN_RATE_CORRECTION ) );
                // KeySlotId is bound directly, so any ushort can be entered.
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "KeySlotId", "KeySlotId", Properties.Resources.PROPERTY_KEY_SLOT_ID, Properties.Resources.PROPERTY_DESCRIPTION_KEY_SLOT_ID ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "KeySlotUsedForStartup", "KeySlotUsedForStartup", Properties.Resources.PROPERTY_KEY_SLOT_USED_FOR_STARTUP, Properties.Resources.PROPERTY_DESCRIPTION_KEY_SLOT_USED_FOR_STARTUP, ControlType.CheckBox ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "KeySlotUsedForSync", "KeySlotUsedForSync", Properties.Resources.PROEPRTY_KEY_SLOT_USED_FOR_SYNC, Properties.Resources.PROPERTY_DESCRIPTION_KEY_SLOT_USED_FOR_SYNC, ControlType.CheckBox ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "LatestTx", "LatestTxUi", Properties.Resources.PROPERTY_LATEST_TX, Properties.Resources.PROPERTY_DESCRIPTION_LATEST_TX ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MacroInitialOffsetA", "MacroInitialOffsetAUi", Properties.Resources.PROPERTY_MACRO_INITIAL_OFFSET_A, Properties.Resources.PROPERTY_DESCRIPTION_MACRO_INITIAL_OFFSET_A ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MacroInitialOffsetB", "MacroInitialOffsetBUi", Properties.Resources.PROPERTY_MACRO_INITIAL_OFFSET_B, Properties.Resources.PROPERTY_DESCRIPTION_MACRO_INITIAL_OFFSET_B ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MicroInitialOffsetA", "MicroInitialOffsetAUi", Properties.Resources.PROPERTY_MICRO_INITIAL_OFFSET_A, Properties.Resources.PROPERTY_DESCRIPTION_MICRO_INITIAL_OFFSET_A ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MicroInitialOffsetB", "MicroInitialOffsetBUi", Properties.Resources.PROPERTY_MICRO_INITIAL_OFFSET_B, Properties.Resources.PROPERTY_DESCRIPTION_MICRO_INITIAL_OFFSET_B ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MaxPayloadLengthDynamic", "MaxPayloadLengthDynamicUi", Properties.Resources.PROPERTY_MAX_PAYLOAD_LENGTH_DYNAMIC, Properties.Resources.PROPERTY_DESCRIPTION_MAX_PAYLOAD_LENGTH_DYNAMIC ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MicroPerCycle", "MicroPerCycleUi", Properties.Resources.PROPERTY_MICRO_PER_CYCLE, Properties.Resources.PROPERTY_DESCRIPTION_MICRO_PER_CYCLE ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "OffsetCorrectionOut", "OffsetCorrectionOutUi", Properties.Resources.PROPERTY_OFFSET_CORRECTION_OUT, Properties.Resources.PROPERTY_DESCRIPTION_OFFSET_CORRECTION_OUT ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "RateCorrectionOut", "RateCorrectionOutUi", Properties.Resources.PROPERTY_RATE_CORRECTION_OUT, Properties.Resources.PROPERTY_DESCRIPTION_RATE_CORRECTION_OUT ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "SamplesPerMicrotick", "SamplesPerMicrotickUi", Properties.Resources.PROPERTY_SAMPLES_PER_MICROTICK, Properties.Resources.PROPERTY_DESCRIPTION_SAMPLES_PER_MICROTICK ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "SingleSlotEnabled", "SingleSlotEnabled", Properties.Resources.PROPERTY_SINGLE_SLOT_ENABLED, Properties.Resources.PROPERTY_DESCRIPTION_SINGLE_SLOT_ENABLED, ControlType.CheckBox ) );
                // WakeupChannel is bound directly to its enum property, without a Ui wrapper.
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "WakeupChannel", "WakeupChannel", Properties.Resources.PROPERTY_WAKEUP_CHANNEL, Properties.Resources.PROPERTY_DESCRIPTION_WAKEUP_CHANNEL ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "WakeupPattern", "WakeupPatternUi", Properties.Resources.PROPERTY_WAKEUP_PATTERN, Properties.Resources.PROPERTY_DESCRIPTION_WAKEUP_PATTERN ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "AcceptedStartupRange", "AcceptedStartupRangeUi", Properties.Resources.PROPERTY_ACCEPTED_STARTUP_RANGE, Properties.Resources.PROPERTY_DESCRIPTION_ACCEPTED_STARTUP_RANGE ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "ListenTimeout", "ListenTimeoutUi", Properties.Resources.PROPERTY_LISTEN_TIMEOUT, Properties.Resources.PROPERTY_DESCRIPTION_LISTEN_TIMEOUT ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MaxDrift", "MaxDriftUi", Properties.Resources.PROPERTY_MAX_DRIFT, Properties.Resources.PROPERTY_DESCRIPTION_MAX_DRIFT ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "Microtick", "MicrotickUi", Properties.Resources.PROEPRTY_MICROTICK, Properties.Resources.PROPERTY_DESCRIPTION_MICROTICK ) );
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "MicroPerMacroNom", "MicroPerMacroNomUi", Properties.Resources.PROPERTY_MICRO_PER_MACRO_NOM, Properties.Resources.PROPERTY_DESCRIPTION_MICRO_PER_MACRO_NOM ) );
                // KeySlotUsage closes the local group, as it closes the copy lists in paste and
                // import.
                localParametersGroup.AddNode( new IpeMotionNodePropertySetable( "KeySlotUsage", "KeySlotUsage", Properties.Resources.PROPERTY_KEY_SLOT_USAGE, Properties.Resources.PROPERTY_DESCRIPTION_KEY_SLOT_USAGE ) );
                propertySetConnectorFlexRay.AddGroup( localParametersGroup );

                // Init runs once, after both groups have been added.
                propertySetConnectorFlexRay.Init();
            }

            return propertySetConnectorFlexRay;
        }

        #endregion

        #region stuff

        /// <summary>
        /// Get Parameter BaudRate for UI.
        /// </summary>
        [Description( "Baudrate" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Baudrate" )]
        [RefreshProperties( RefreshProperties.All )]
        public string BaudRateUi
        {
            set
            {
                // The text is scanned as a frequency, so a unit suffix may be part of the input; a
                // NaN result is treated as unreadable and throws INVALID_FORMAT.
                double tempBaudRate = CALVETIX.Shared.Base.UnitConverter.ScanUnitString( value, PhysicalDimensionTypes.Frequency );

                if ( double.IsNaN( tempBaudRate ) )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.INVALID_FORMAT );

                // Only four exact rates pass: 1.25e6, 2.5e6, 5.0e6 and 10.0e6. Example: a scan
                // giving 2.5e6 is stored; one giving 3e6 throws VALUE_NOT_AVAILABLE and leaves
                // BaudRate unchanged.
                if ( tempBaudRate != 1.25e6 && tempBaudRate != 2.5e6 && tempBaudRate != 5.0e6 && tempBaudRate != 10.0e6 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );
                BaudRate = tempBaudRate;
            }
            get
            {
                // Formats the stored Hz value for display in the same frequency dimension the
                // setter scans.
                return CALVETIX.Shared.Base.UnitConverter.PhysicalValueToDisplayString( BaudRate, PhysicalDimensionTypes.Frequency );
            }
        }

        /// <summary>
        /// Get Parameter ColdStartAttempts for UI.
        /// </summary>
        [Description( "Cold start attempts" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Cold start attempts" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte ColdStartAttemptsUi
        {
            set
            {
                // The check runs before the write, so a rejected value throws and leaves both the
                // stored parameter and its notifications untouched. Example: 1 and 32 throw, while
                // 2 and 31 are stored.
                if ( value < 2 || value > 31 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.ColdStartAttempts = value;
            }
            get
            {
                return this.ColdStartAttempts;
            }
        }

        /// <summary>
        /// Get Parameter ListenNoise for UI.
        /// </summary>
        [Description( "Value is inclusive" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Listen noise" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte ListenNoiseUi
        {
            set
            {
                // Bounds are inclusive: 2 and 16 pass, 17 throws.
                if ( value < 2 || value > 16 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.ListenNoise = value;
            }
            get
            {
                return this.ListenNoise;
            }
        }

        /// <summary>
        /// Get Parameter MacroPerCycle for UI.
        /// </summary>
        [Description( "Macro per Cycle" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Macro per cycle" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort MacroPerCycleUi
        {
            set
            {
                // Inclusive bounds 10..16000, the same as CycleUi.
                if ( value < 10 || value > 16000 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MacroPerCycle = value;
            }
            get
            {
                return this.MacroPerCycle;
            }
        }

        /// <summary>
        /// Get Parameter MaxWithoutClockCorrectionFatal for UI.
        /// </summary>
        [Description( "Maximum missing cluster clock" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Max without clock correction fatal" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte MaxWithoutClockCorrectionFatalUi
        {
            set
            {
                // Inclusive 1..15; 0 throws.
                if ( value < 1 || value > 15 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MaxWithoutClockCorrectionFatal = value;
            }
            get
            {
                return this.MaxWithoutClockCorrectionFatal;
            }
        }

        /// <summary>
        /// Get Parameter MaxWithoutClockCorrectionPassive for UI.
        /// </summary>
        [Description( "Maximum missing cluster clock" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Max without clock correctionpassive" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte MaxWithoutClockCorrectionPassiveUi
        {
            set
            {
                // Same bounds as the fatal limit, checked separately.
                if ( value < 1 || value > 15 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MaxWithoutClockCorrectionPassive = value;
            }
            get
            {
                return this.MaxWithoutClockCorrectionPassive;
            }
        }

        /// <summary>
        /// Get Parameter NetworkManagementVectorLength for UI.
        /// </summary>
        [Description( "Length in bytes" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Network managementvector length" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte NetworkManagementVectorLengthUi
        {
            set
            {
                // Only an upper bound is checked: any value from 0 to 12 passes.
                if ( value > 12 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.NetworkManagementVectorLength = value;
            }
            get
            {
                return this.NetworkManagementVectorLength;
            }
        }

        /// <summary>
        /// Get Parameter NumberOfMinislots for UI.
        /// </summary>
        [Description( "Number Of Minislots" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Number of minislots" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort NumberOfMinislotsUi
        {
            set
            {
                // Only an upper bound of 7986 is checked.
                if ( value > 7986 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.NumberOfMinislots = value;
            }
            get
            {
                return this.NumberOfMinislots;
            }
        }

        /// <summary>
        /// Get Parameter NumberOfStaticSlots for UI.
        /// </summary>
        [Description( "Number Of Static Slots" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Number of static slots" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort NumberOfStaticSlotsUi
        {
            set
            {
                // Inclusive 2..1023; 1 and 1024 throw.
                if ( value < 2 || value > 1023 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.NumberOfStaticSlots = value;
            }
            get
            {
                return this.NumberOfStaticSlots;
            }
        }

        /// <summary>
        /// Get Parameter OffsetCorrectionStart for UI.
        /// </summary>
        [Description( "Macroticks" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Offset correction start" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort OffsetCorrectionStartUi
        {
            set
            {
                // Inclusive 9..15999.
                if ( value < 9 || value > 15999 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.OffsetCorrectionStart = value;
            }
            get
            {
                return this.OffsetCorrectionStart;
            }
        }

        /// <summary>
        /// Get Parameter PayloadLengthStatic for UI.
        /// </summary>
        [Description( "Payload within a static segment of the frame" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Payload length static" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte PayloadLengthStaticUi
        {
            set
            {
                // Only values above 127 are rejected.
                if ( value > 127 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.PayloadLengthStatic = value;
            }
            get
            {
                return this.PayloadLengthStatic;
            }
        }

        /// <summary>
        /// Get Parameter SyncNodeMax for UI.
        /// </summary>
        [Description( "Max sync nodes" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Sync node max" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte SyncNodeMaxUi
        {
            set
            {
                // Inclusive 2..15.
                if ( value < 2 || value > 15 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.SyncNodeMax = value;
            }
            get
            {
                return this.SyncNodeMax;
            }
        }

        /// <summary>
        /// Get Parameter ActionPointOffset for UI.
        /// </summary>
        [Description( "Action point offset" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Action point offset" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte ActionPointOffsetUi
        {
            set
            {
                // Inclusive 1..63; 0 throws.
                if ( value < 1 || value > 63 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.ActionPointOffset = value;
            }
            get
            {
                return this.ActionPointOffset;
            }
        }

        /// <summary>
        /// Get Parameter CasRxLowMax for UI.
        /// </summary>
        [Description( "Maximum Collision Avoidance Sequence (CAS) low time" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Cas rxlowmax" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte CasRxLowMaxUi
        {
            set
            {
                // Inclusive 67..99; 66 and 100 throw.
                if ( value < 67 || value > 99 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.CasRxLowMax = value;
            }
            get
            {
                return this.CasRxLowMax;
            }
        }

        /// <summary>
        /// Get Parameter DynamicSlotIdlePhase for UI.
        /// </summary>
        [Description( "Minislots" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Dynamic slot idle phase" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte DynamicSlotIdlePhaseUi
        {
            set
            {
                // Only 0, 1 or 2 pass.
                if ( value > 2 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.DynamicSlotIdlePhase = value;
            }
            get
            {
                return this.DynamicSlotIdlePhase;
            }
        }

        /// <summary>
        /// Get Parameter Macrotick for UI.
        /// </summary>
        [Description( "Macrotick in µs" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Macrotick" )]
        [RefreshProperties( RefreshProperties.All )]
        public double MacrotickUi
        {
            set
            {
                // Double range 1.0..6.0 inclusive, so 1.5 passes and 6.5 throws.
                if ( value < 1.0 || value > 6.0 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.Macrotick = value;
            }
            get
            {
                return this.Macrotick;
            }
        }

        /// <summary>
        /// Get Parameter Minislot for UI.
        /// </summary>
        [Description( "Macroticks" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Minislot" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte MinislotUi
        {
            set
            {
                // Inclusive 2..63.
                if ( value < 2 || value > 63 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.Minislot = value;
            }
            get
            {
                return this.Minislot;
            }
        }

        /// <summary>
        /// Get Parameter MinislotActionPointOffset for UI.
        /// </summary>
        [Description( "Macroticks" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Minislot action point offset" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte MinislotActionPointOffsetUi
        {
            set
            {
                // Inclusive 1..31.
                if ( value < 1 || value > 31 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MinislotActionPointOffset = value;
            }
            get
            {
                return this.MinislotActionPointOffset;
            }
        }

        /// <summary>
        /// Get Parameter Nit for UI.
        /// </summary>
        [Description( "Macroticks inclusive" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Nit" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort NitUi
        {
            set
            {
                // Inclusive 2..805.
                if ( value < 2 || value > 805 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.Nit = value;
            }
            get
            {
                return this.Nit;
            }
        }

        /// <summary>
        /// Get Parameter StaticSlot for UI.
        /// </summary>
        [Description( "Macroticks" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Static slot" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort StaticSlotUi
        {
            set
            {
                // Inclusive 4..661.
                if ( value < 4 || value > 661 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.StaticSlot = value;
            }
            get
            {
                return this.StaticSlot;
            }
        }

        /// <summary>
        /// Get Parameter SymbolWindow for UI.
        /// </summary>
        [Description( "Macroticks" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Symbol window" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte SymbolWindowUi
        {
            set
            {
                // Only values above 142 are rejected.
                if ( value > 142 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.SymbolWindow = value;
            }
            get
            {
                return this.SymbolWindow;
            }
        }

        /// <summary>
        /// Get Parameter TssTransmitter for UI.
        /// </summary>
        [Description( "Number of bit" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Tss transmitter" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte TssTransmitterUi
        {
            set
            {
                // Inclusive 3..15.
                if ( value < 3 || value > 15 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.TssTransmitter = value;
            }
            get
            {
                return this.TssTransmitter;
            }
        }

        /// <summary>
        /// Get Parameter WakeupSymbolRxIdle for UI.
        /// </summary>
        [Description( "Gdcycles" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Wakeup symbol rx idle" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte WakeupSymbolRxIdleUi
        {
            set
            {
                // Inclusive 14..59.
                if ( value < 14 || value > 59 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.WakeupSymbolRxIdle = value;
            }
            get
            {
                return this.WakeupSymbolRxIdle;
            }
        }

        /// <summary>
        /// Get Parameter WakeupSymbolRxLow for UI.
        /// </summary>
        [Description( "Gdcycles" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Wakeup symbol rx low" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte WakeupSymbolRxLowUi
        {
            set
            {
                // Inclusive 10..55.
                if ( value < 10 || value > 55 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.WakeupSymbolRxLow = value;
            }
            get
            {
                return this.WakeupSymbolRxLow;
            }
        }

        /// <summary>
        /// Get Parameter WakeupSymbolRxWindow for UI.
        /// </summary>
        [Description( "Gdcycles" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Wakeup symbol rx window" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort WakeupSymbolRxWindowUi
        {
            set
            {
                // Inclusive 76..301.
                if ( value < 76 || value > 301 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.WakeupSymbolRxWindow = value;
            }
            get
            {
                return this.WakeupSymbolRxWindow;
            }
        }

        /// <summary>
        /// Get Parameter WakeupSymbolTxIdle for UI.
        /// </summary>
        [Description( "Gdcycles" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Wakeup symbol tx idle" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte WakeupSymbolTxIdleUi
        {
            set
            {
                // Inclusive 45..180.
                if ( value < 45 || value > 180 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.WakeupSymbolTxIdle = value;
            }
            get
            {
                return this.WakeupSymbolTxIdle;
            }
        }

        /// <summary>
        /// Get Parameter WakeupSymbolTxLow for UI.
        /// </summary>
        [Description( "Gdcycles" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Wakeup symbol tx low" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte WakeupSymbolTxLowUi
        {
            set
            {
                // Inclusive 15..60.
                if ( value < 15 || value > 60 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.WakeupSymbolTxLow = value;
            }
            get
            {
                return this.WakeupSymbolTxLow;
            }
        }

        /// <summary>
        /// Get Parameter Cycle for UI.
        /// </summary>
        [Description( "Duration of one complete communication cycle in macrotick" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Cycle" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort CycleUi
        {
            set
            {
                // Inclusive 10..16000.
                if ( value < 10 || value > 16000 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.Cycle = value;
            }
            get
            {
                return this.Cycle;
            }
        }

        /// <summary>
        /// Get Parameter MaxInitializationError for UI.
        /// </summary>
        [Description( "[µs]" )]
        [Category( "Global Parameters" )]
        [DisplayName( "Max initialization error" )]
        [RefreshProperties( RefreshProperties.All )]
        public double MaxInitializationErrorUi
        {
            set
            {
                // Double range 0.0..11.7 inclusive.
                if ( value < 0.0 || value > 11.7 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MaxInitializationError = value;
            }
            get
            {
                return this.MaxInitializationError;
            }
        }

        /// <summary>
        /// Get Parameter SampleClockPeriod for UI.
        /// </summary>
        [Description( "Resolution for PDU based sampling:   PDU interpretation. " )]
        [Category( "Global Parameters" )]
        [DisplayName( "Sample clock period" )]
        [RefreshProperties( RefreshProperties.All )]
        public double SampleClockPeriodUi
        {
            set
            {
                // Exact double equality: only the literals 0.0125, 0.025 and 0.05 pass, so a value
                // merely close to one of them throws.
                if ( value != 0.0125 && value != 0.025 && value != 0.05 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.SampleClockPeriod = value;
            }
            get
            {
                return this.SampleClockPeriod;
            }
        }

        /// <summary>
        /// Get Parameter ClusterDriftDamping for UI.
        /// </summary>
        [Description( "max 20" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Cluster drift damping" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte ClusterDriftDampingUi
        {
            set
            {
                // Accepts 0..20.
                if ( value < 0 || value > 20 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.ClusterDriftDamping = value;
            }
            get
            {
                return this.ClusterDriftDamping;
            }
        }

        /// <summary>
        /// Get Parameter DecodingCorrection for UI.
        /// </summary>
        [Description( "min 14" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Decoding correction" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte DecodingCorrectionUi
        {
            set
            {
                // Inclusive 14..143.
                if ( value < 14 || value > 143 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.DecodingCorrection = value;
            }
            get
            {
                return this.DecodingCorrection;
            }
        }

        /// <summary>
        /// Get Parameter DelayCompensationA for UI.
        /// </summary>
        [Description( "bit times; max 200" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Delay compensation a" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte DelayCompensationAUi
        {
            set
            {
                // Accepts up to 200.
                if ( value < 0 || value > 200 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.DelayCompensationA = value;
            }
            get
            {
                return this.DelayCompensationA;
            }
        }

        /// <summary>
        /// Get Parameter DelayCompensationB for UI.
        /// </summary>
        [Description( "bit times; max 200" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Delay compensation b" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte DelayCompensationBUi
        {
            set
            {
                // Accepts up to 200, the same as channel A.
                if ( value < 0 || value > 200 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.DelayCompensationB = value;
            }
            get
            {
                return this.DelayCompensationB;
            }
        }

        /// <summary>
        /// Get Parameter ExternOffsetCorrection for UI.
        /// </summary>
        [Description( "mictoticks; max 7" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Extern offset correction" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte ExternOffsetCorrectionUi
        {
            set
            {
                // Accepts up to 7.
                if ( value < 0 || value > 7 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.ExternOffsetCorrection = value;
            }
            get
            {
                return this.ExternOffsetCorrection;
            }
        }

        /// <summary>
        /// Get Parameter ExternRateCorrection for UI.
        /// </summary>
        [Description( "mictoticks; max 7" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Extern rate correction" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte ExternRateCorrectionUi
        {
            set
            {
                // Accepts up to 7.
                if ( value < 0 || value > 7 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.ExternRateCorrection = value;
            }
            get
            {
                return this.ExternRateCorrection;
            }
        }

        /// <summary>
        /// Get Parameter LatestTx for UI.
        /// </summary>
        [Description( "min mct" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Latest tx" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort LatestTxUi
        {
            set
            {
                // Accepts up to 7980.
                if ( value < 0 || value > 7980 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.LatestTx = value;
            }
            get
            {
                return this.LatestTx;
            }
        }

        /// <summary>
        /// Get Parameter MacroInitialOffsetA for UI.
        /// </summary>
        [Description( "macrotick; min 2" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Macro initialoffset a" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte MacroInitialOffsetAUi
        {
            set
            {
                // Inclusive 2..68.
                if ( value < 2 || value > 68 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MacroInitialOffsetA = value;
            }
            get
            {
                return this.MacroInitialOffsetA;
            }
        }

        /// <summary>
        /// Get Parameter MacroInitialOffsetB for UI.
        /// </summary>
        [Description( "macrotick; min 2" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Macro initialoffset b" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte MacroInitialOffsetBUi
        {
            set
            {
                // Inclusive 2..68, the same as offset A.
                if ( value < 2 || value > 68 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MacroInitialOffsetB = value;
            }
            get
            {
                return this.MacroInitialOffsetB;
            }
        }

        /// <summary>
        /// Get Parameter MicroInitialOffsetA for UI.
        /// </summary>
        [Description( "macrotick" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Micro initial offset a" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte MicroInitialOffsetAUi
        {
            set
            {
                // Accepts up to 239.
                if ( value < 0 || value > 239 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MicroInitialOffsetA = value;
            }
            get
            {
                return this.MicroInitialOffsetA;
            }
        }

        /// <summary>
        /// Get Parameter MicroInitialOffsetB for UI.
        /// </summary>
        [Description( "macrotick" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Micro initial offset b" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte MicroInitialOffsetBUi
        {
            set
            {
                // Accepts up to 239.
                if ( value < 0 || value > 239 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MicroInitialOffsetB = value;
            }
            get
            {
                return this.MicroInitialOffsetB;
            }
        }

        /// <summary>
        /// Get Parameter MaxPayloadLengthDynamic for UI.
        /// </summary>
        [Description( "payload within a  dynamic segment of the frame" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Max payload length dynamic" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte MaxPayloadLengthDynamicUi
        {
            set
            {
                // Accepts up to 127.
                if ( value < 0 || value > 127 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MaxPayloadLengthDynamic = value;
            }
            get
            {
                return this.MaxPayloadLengthDynamic;
            }
        }

        /// <summary>
        /// Get Parameter MicroPerCycle for UI.
        /// </summary>
        [Description( "microticks" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Micro per cycle" )]
        [RefreshProperties( RefreshProperties.All )]
        public uint MicroPerCycleUi
        {
            set
            {
                // Inclusive 640..640000.
                if ( value < 640 || value > 640000 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MicroPerCycle = value;
            }
            get
            {
                return this.MicroPerCycle;
            }
        }

        /// <summary>
        /// Get Parameter OffsetCorrectionOut for UI.
        /// </summary>
        [Description( "microticks" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Offset correction out" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort OffsetCorrectionOutUi
        {
            set
            {
                // Inclusive 13..15567.
                if ( value < 13 || value > 15567 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.OffsetCorrectionOut = value;
            }
            get
            {
                return this.OffsetCorrectionOut;
            }
        }

        /// <summary>
        /// Get Parameter RateCorrectionOut for UI.
        /// </summary>
        [Description( "microticks" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Rate correction out" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort RateCorrectionOutUi
        {
            set
            {
                // Inclusive 2..1923.
                if ( value < 2 || value > 1923 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.RateCorrectionOut = value;
            }
            get
            {
                return this.RateCorrectionOut;
            }
        }

        /// <summary>
        /// Get Parameter SamplesPerMicrotick for UI.
        /// </summary>
        [Description( "Count of samples taken in a microtick. (total count -  normal and fast)  MicroTick ( 1 oder 2  oder 4 )" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Samples per microtick" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte SamplesPerMicrotickUi
        {
            set
            {
                // Only 1, 2 or 4 pass; 3 throws.
                if ( value != 1 && value != 2 && value != 4 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.SamplesPerMicrotick = value;
            }
            get
            {
                return this.SamplesPerMicrotick;
            }
        }

        /// <summary>
        /// Get Parameter WakeupPattern for UI.
        /// </summary>
        [Description( "number of times that a node must send its wakeup pattern" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Wakeup pattern" )]
        [RefreshProperties( RefreshProperties.All )]
        public byte WakeupPatternUi
        {
            set
            {
                // Inclusive 2..63.
                if ( value < 2 || value > 63 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.WakeupPattern = value;
            }
            get
            {
                return this.WakeupPattern;
            }
        }

        /// <summary>
        /// Get Parameter AcceptedStartupRange for UI.
        /// </summary>
        [Description( "gdMicrotick" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Accepted startup range" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort AcceptedStartupRangeUi
        {
            set
            {
                // Accepts up to 1875.
                if ( value < 0 || value > 1875 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.AcceptedStartupRange = value;
            }
            get
            {
                return this.AcceptedStartupRange;
            }
        }

        /// <summary>
        /// Get Parameter ListenTimeout for UI.
        /// </summary>
        [Description( "gdMicrotick" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Listen timeout" )]
        [RefreshProperties( RefreshProperties.All )]
        public uint ListenTimeoutUi
        {
            set
            {
                // Inclusive 1284..1283846.
                if ( value < 1284 || value > 1283846 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.ListenTimeout = value;
            }
            get
            {
                return this.ListenTimeout;
            }
        }

        /// <summary>
        /// Get Parameter MaxDrift for UI.
        /// </summary>
        [Description( "microticks" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Max drift" )]
        [RefreshProperties( RefreshProperties.All )]
        public ushort MaxDriftUi
        {
            set
            {
                // Inclusive 2..1923.
                if ( value < 2 || value > 1923 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MaxDrift = value;
            }
            get
            {
                return this.MaxDrift;
            }
        }

        /// <summary>
        /// Get Parameter Microtick for UI.
        /// </summary>
        [Description( "clock period of the local oscillator;     [µs]" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Microtick" )]
        [RefreshProperties( RefreshProperties.All )]
        public double MicrotickUi
        {
            set
            {
                // Five exact values, each twice the one before, from 0.0125 to 0.2; anything else,
                // including values between them, throws.
                if ( value != 0.0125 && value != 0.025 && value != 0.05 && value != 0.1 && value != 0.2 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.Microtick = value;
            }
            get
            {
                return this.Microtick;
            }
        }

        /// <summary>
        /// Get Parameter MicroPerMacroNom for UI.
        /// </summary>
        [Description( "Number of microticks in a nominal (not vary by + or - 1 microtick for clock correction) macrotick.  not: nominal macrotick, when called from TReadCluster!!!!" )]
        [Category( "Local Parameters" )]
        [DisplayName( "Micro per macro nom" )]
        [RefreshProperties( RefreshProperties.All )]
        public double MicroPerMacroNomUi
        {
            set
            {
                // Inclusive 20.0..240.0; the fallback 20.0 sits on the lower bound.
                if ( value < 20.0 || value > 240.0 )
                    throw new ParameterValueInvalidException( CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.VALUE_NOT_AVAILABLE );

                this.MicroPerMacroNom = value;
            }
            get
            {
                return this.MicroPerMacroNom;
            }
        }

        #endregion
    }
}
