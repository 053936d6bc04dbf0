/*
 * Compares a FlexRay protocol being imported with the protocol already held for the same ECU, and
 * builds a tree of synchronizing child nodes from the differences. The constructor first records
 * every protocol-level setting as a property comparison through the inherited CompareProperty. It
 * then builds children in one of two ways: per frame, pairing old and new frames by name, or per
 * signal through SynchronizingSignalsByName and MapSignals. The property keys are shared by three
 * places that must agree: the supportedProperties array, TestProperties, and the ResetProperty
 * switch, which writes a stored old value back onto the protocol object. All children go into the
 * inherited childs list.
 */
using System;
using System.Collections.Generic;

using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.Handler.Properties;

namespace CALVETIX.Import.Handler
{
	/// <summary>
	/// Synchronizing node for one FlexRay protocol. Both the new and the old protocol must be
	/// non-null, because TestProperties reads every setting from each of them before any children
	/// are built.
	/// </summary>
	public class SynchronizingProtocolFlexRay : SynchronizingProtocol
	{
		#region  Private constants 
		
		/// <summary>
		/// The property keys are const so they can serve as case labels in ResetProperty. Each
		/// string must also appear in supportedProperties and in a CompareProperty call in
		/// TestProperties. A key that is missing from the switch is still compared, but
		/// ResetProperty silently ignores it.
		/// </summary>
		private const string PROPERTY_BAUDRATE                               = "BaudRate";
		private const string PROPERTY_ACCEPTED_STARTUP_RANGE                 = "AcceptedStartupRange";
		private const string PROPERTY_ACTION_POINT_OFFSET                    = "ActionPointOffset";
		private const string PROPERTY_ALLOW_HALT_DUE_TO_CLOCK                = "AllowHaltDueToClock";
		private const string PROPERTY_ALLOW_PASSIVE_TO_ACTIVE                = "AllowPassiveToActive";
		private const string PROPERTY_CAS_RX_LOW_MAX                         = "CasRxLowMax";
		private const string PROPERTY_CHANNEL_REF                            = "ChannelRef";
		private const string PROPERTY_CLUSTER_DRIFT_DAMPING                  = "ClusterDriftDamping";
		private const string PROPERTY_COLD_START_ATTEMPTS                    = "ColdStartAttempts";
		private const string PROPERTY_CYCLE                                  = "Cycle";
		private const string PROPERTY_DECODING_CORRECTION                    = "DecodingCorrection";
		private const string PROPERTY_DELAY_COMPENSATION_A                   = "DelayCompensationA";
		private const string PROPERTY_DELAY_COMPENSATION_B                   = "DelayCompensationB";
		private const string PROPERTY_DYNAMIC_SLOT_IDLE_PHASE                = "DynamicSlotIdlePhase";
		private const string PROPERTY_EXTERN_OFFSET_CORRECTION               = "ExternOffsetCorrection";
		private const string PROPERTY_EXTERN_RATE_CORRECTION                 = "ExternRateCorrection";
		private const string PROPERTY_KEY_SLOT_ID                            = "KeySlotId";
		private const string PROPERTY_KEY_SLOT_USAGE                         = "KeySlotUsage";
		private const string PROPERTY_KEY_SLOT_USED_FOR_STARTUP              = "KeySlotUsedForStartup";
		private const string PROPERTY_KEY_SLOT_USED_FOR_SYNC                 = "KeySlotUsedForSync";
		private const string PROPERTY_LATEST_TX                              = "LatestTx";
		private const string PROPERTY_LISTEN_NOISE                           = "ListenNoise";
		private const string PROPERTY_LISTEN_TIMEOUT                         = "ListenTimeout";
		private const string PROPERTY_MACRO_INITIAL_OFFSET_A                 = "MacroInitialOffsetA";
		private const string PROPERTY_MACRO_INITIAL_OFFSET_B                 = "MacroInitialOffsetB";
		private const string PROPERTY_MACRO_PER_CYCLE                        = "MacroPerCycle";
		private const string PROPERTY_MACROTICK                              = "Macrotick";
		private const string PROPERTY_MAX_DRIFT                              = "MaxDrift";
		private const string PROPERTY_MAX_INITIALIZATION_ERROR               = "MaxInitializationError";
		private const string PROPERTY_MAX_PAYLOAD_LENGTH_DYNAMIC             = "MaxPayloadLengthDynamic";
		private const string PROPERTY_MAX_WITHOUT_CLOCK_CORRECTION_FATAL     = "MaxWithoutClockCorrectionFatal";
		private const string PROPERTY_MAX_WITHOUT_CLOCK_CORRECTION_PASSIVE   = "MaxWithoutClockCorrectionPassive";
		private const string PROPERTY_MICRO_INITIAL_OFFSET_A                 = "MicroInitialOffsetA";
		private const string PROPERTY_MICRO_INITIAL_OFFSET_B                 = "MicroInitialOffsetB";
		private const string PROPERTY_MICRO_PER_CYCLE                        = "MicroPerCycle";
		private const string PROPERTY_MICRO_PER_MACRO_NOM                    = "MicroPerMacroNom";
		private const string PROPERTY_MICROTICK                              = "Microtick";
		private const string PROPERTY_MINISLOT                               = "Minislot";
		private const string PROPERTY_MINISLOT_ACTION_POINT_OFFSET           = "MinislotActionPointOffset";
		private const string PROPERTY_NETWORK_MANAGEMENT_VECTOR_LENGTH       = "NetworkManagementVectorLength";
		private const string PROPERTY_NIT                                    = "Nit";
		private const string PROPERTY_NUMBER_OF_MINISLOTS                    = "NumberOfMinislots";
		private const string PROPERTY_NUMBER_OF_STATIC_SLOTS                 = "NumberOfStaticSlots";
		private const string PROPERTY_OFFSET_CORRECTION_OUT                  = "OffsetCorrectionOut";
		private const string PROPERTY_OFFSET_CORRECTION_START                = "OffsetCorrectionStart";
		private const string PROPERTY_PAYLOAD_LENGTH_STATIC                  = "PayloadLengthStatic";
		private const string PROPERTY_RATE_CORRECTION_OUT                    = "RateCorrectionOut";
		private const string PROPERTY_SAMPLE_CLOCK_PERIOD                    = "SampleClockPeriod";
		private const string PROPERTY_SAMPLES_PER_MICROTICK                  = "SamplesPerMicrotick";
		private const string PROPERTY_SINGLE_SLOT_ENABLED                    = "SingleSlotEnabled";
		private const string PROPERTY_STATIC_SLOT                            = "StaticSlot";
		private const string PROPERTY_SYMBOL_WINDOW                          = "SymbolWindow";
		private const string PROPERTY_SYNC_NODE_MAX                          = "SyncNodeMax";
		private const string PROPERTY_TSS_TRANSMITTER                        = "TssTransmitter";
		private const string PROPERTY_WAKEUP_CHANNEL                         = "WakeUpChannel";
		private const string PROPERTY_WAKEUP_PATTERN                         = "WakeupPattern";
		private const string PROPERTY_WAKEUP_SYMBOL_RX_IDLE                  = "WakeupSymbolRxIdle";
		private const string PROPERTY_WAKEUP_SYMBOL_RX_LOW                   = "WakeupSymbolRxLow";
		private const string PROPERTY_WAKEUP_SYMBOL_RX_WINDOW                = "WakeupSymbolRxWindow";
		private const string PROPERTY_WAKEUP_SYMBOL_TX_IDLE                  = "WakeupSymbolTxIdle";
		private const string PROPERTY_WAKEUP_SYMBOL_TX_LOW                   = "WakeupSymbolTxLow";

		/// <summary>
		/// Master list of keys reported through SupportedProperties, with one entry per constant
		/// above, in the same order. It is never handed out directly, because the getter copies it.
		/// </summary>
		private static readonly string[] supportedProperties = new string[]
		{
			PROPERTY_BAUDRATE,
			PROPERTY_ACCEPTED_STARTUP_RANGE,
			PROPERTY_ACTION_POINT_OFFSET,
			PROPERTY_ALLOW_HALT_DUE_TO_CLOCK,
			PROPERTY_ALLOW_PASSIVE_TO_ACTIVE,
			PROPERTY_CAS_RX_LOW_MAX,
			PROPERTY_CHANNEL_REF,
			PROPERTY_CLUSTER_DRIFT_DAMPING,
			PROPERTY_COLD_START_ATTEMPTS,
			PROPERTY_CYCLE,
			PROPERTY_DECODING_CORRECTION,
			PROPERTY_DELAY_COMPENSATION_A,
			PROPERTY_DELAY_COMPENSATION_B,
			PROPERTY_DYNAMIC_SLOT_IDLE_PHASE,
			PROPERTY_EXTERN_OFFSET_CORRECTION,
			PROPERTY_EXTERN_RATE_CORRECTION,
			PROPERTY_KEY_SLOT_ID,
			PROPERTY_KEY_SLOT_USAGE,
			PROPERTY_KEY_SLOT_USED_FOR_STARTUP,
			PROPERTY_KEY_SLOT_USED_FOR_SYNC,
			PROPERTY_LATEST_TX,
			PROPERTY_LISTEN_NOISE,
			PROPERTY_LISTEN_TIMEOUT,
			PROPERTY_MACRO_INITIAL_OFFSET_A,
			PROPERTY_MACRO_INITIAL_OFFSET_B,
			PROPERTY_MACRO_PER_CYCLE,
			PROPERTY_MACROTICK,
			PROPERTY_MAX_DRIFT,
			PROPERTY_MAX_INITIALIZATION_ERROR,
			PROPERTY_MAX_PAYLOAD_LENGTH_DYNAMIC,
			PROPERTY_MAX_WITHOUT_CLOCK_CORRECTION_FATAL,
			PROPERTY_MAX_WITHOUT_CLOCK_CORRECTION_PASSIVE,
			PROPERTY_MICRO_INITIAL_OFFSET_A,
			PROPERTY_MICRO_INITIAL_OFFSET_B,
			PROPERTY_MICRO_PER_CYCLE,
			PROPERTY_MICRO_PER_MACRO_NOM,
			PROPERTY_MICROTICK,
			PROPERTY_MINISLOT,
			PROPERTY_MINISLOT_ACTION_POINT_OFFSET,
			PROPERTY_NETWORK_MANAGEMENT_VECTOR_LENGTH,
			PROPERTY_NIT,
			PROPERTY_NUMBER_OF_MINISLOTS,
			PROPERTY_NUMBER_OF_STATIC_SLOTS,
			PROPERTY_OFFSET_CORRECTION_OUT,
			PROPERTY_OFFSET_CORRECTION_START,
			PROPERTY_PAYLOAD_LENGTH_STATIC,
			PROPERTY_RATE_CORRECTION_OUT,
			PROPERTY_SAMPLE_CLOCK_PERIOD,
			PROPERTY_SAMPLES_PER_MICROTICK,
			PROPERTY_SINGLE_SLOT_ENABLED,
			PROPERTY_STATIC_SLOT,
			PROPERTY_SYMBOL_WINDOW,
			PROPERTY_SYNC_NODE_MAX,
			PROPERTY_TSS_TRANSMITTER,
			PROPERTY_WAKEUP_CHANNEL,
			PROPERTY_WAKEUP_PATTERN,
			PROPERTY_WAKEUP_SYMBOL_RX_IDLE,
			PROPERTY_WAKEUP_SYMBOL_RX_LOW,
			PROPERTY_WAKEUP_SYMBOL_RX_WINDOW,
			PROPERTY_WAKEUP_SYMBOL_TX_IDLE,
			PROPERTY_WAKEUP_SYMBOL_TX_LOW
		};
		
		#endregion  Private constants
		#region  C'TOR/D'TOR 
		
		/// <summary>
		/// Builds the node in a fixed order: base registration, display caption, property
		/// comparisons, then children. syncByNameOnly chooses between signal-level matching in
		/// SynchronizingSignalsByName and frame-level matching by frame name. The base receives
		/// oldProtocol through an as cast, so an object that does not implement
		/// ISynchronizableImporterObject arrives there as null, while the rest of the constructor
		/// still dereferences oldProtocol directly.
		/// </summary>
		protected internal SynchronizingProtocolFlexRay(SynchronizingEcu ecu, IFlexRayProtocol protocol, IFlexRayProtocol oldProtocol, 
														MissingSignalHandling missingSignalHandling, bool syncByNameOnly) :
														base(protocol, ecu, oldProtocol as ISynchronizableImporterObject, SynchronizingObject.ImporterObjectType.PROTOCOL_FLEXRAY)
		{
			objectTypeName = Resources.PROPERTY_GRID_CAPTION_PROTOCOL_FLEXRAY;

			// Runs before any child is created, so the comparisons for the protocol's own settings
			// are recorded ahead of any frame or signal node.
			TestProperties(protocol, oldProtocol);

			if (syncByNameOnly)
			{
				// The call has already added child nodes for the mapped, missing and conflicting
				// signals. Only the conflicting ones come back, so this block does nothing but
				// build the user message.
				List<IFlexRaySignal> conflictingSignals = SynchronizingSignalsByName(ecu, protocol, oldProtocol, missingSignalHandling);
				if (conflictingSignals.Count > 0)
				{
					// Joins the conflicting signal names, putting a comma and space before every
					// name but the first; for signals A, B and C the result is "A, B, C".
					string strConflictingSignals = string.Empty;
					foreach (ISignal sig in conflictingSignals)
					{
						if (strConflictingSignals != string.Empty)
						{
							strConflictingSignals += ", ";
						}
						strConflictingSignals += sig.Name;
					}
					// The joined names fill the placeholder of the resource text. The ECU raises
					// the text with MessageType.Info, so it is reported as information rather than
					// as an error.
					string strMsg = string.Format(Resources.INFORMATION_SIGNALS_NOT_SYNCHRONIZED, strConflictingSignals);

					ecu.FireErrorMessage(strMsg, MessageType.Info, true);
				}
			}
			else
			{
				// Frame-level matching is driven by the old protocol's frames alone. Each old
				// frame yields exactly one child, and a frame that exists only in the new protocol
				// gets no child in this loop.
				foreach (IFlexRayFrameImporter o in oldProtocol.FrameList)
				{
					bool bWasContained = false;
					// Linear search over the new frames for each old frame; with 10 old and 12 new
					// frames this makes at most 120 name comparisons.
					foreach (IFlexRayFrameImporter n in protocol.FrameList)
					{
						// Names are compared with ordinal, case-sensitive string equality. Because
						// of the break, the first new frame with a matching name wins if a name
						// repeats.
						if (n.Name == o.Name)
						{
							childs.Add(new SynchronizingFlexRayFrame(this, n, o, missingSignalHandling));
							bWasContained = true;
							break;
						}
					}
					// No new frame has this name, so the old frame is passed in the new-object
					// position with null as its old counterpart. The missing-signal handling is
					// still passed along.
					if (!bWasContained)
					{
						childs.Add(new SynchronizingFlexRayFrame(this, o, null, missingSignalHandling));
					}
				}
			}
		}

		#endregion  C'TOR/D'TOR 

		#region  Public methods

		/// <summary>
		/// Name-only synchronization. MapSignals pairs the old signals with new ones; then this
		/// method adds one frame node per distinct new parent frame that also exists by name in the
		/// old protocol, and one signal node per mapped pair. Every missing or conflicting old
		/// signal gets a missing-signal node. All nodes are appended to this protocol's childs
		/// list, and the conflicting signals are returned so the caller can report them.
		/// </summary>
		public List<IFlexRaySignal> SynchronizingSignalsByName(SynchronizingEcu ecu, IFlexRayProtocol protocol, IFlexRayProtocol oldProtocol,
			MissingSignalHandling missingSignalHandling)
		{
			// Search signals by name only
			List<IFlexRaySignal> missingSignals;
			List<IFlexRaySignal> conflictingSignals;
			// MapSignals fills both out lists. Every old signal ends up in exactly one of three
			// places: the mapping keys, missingSignals or conflictingSignals.
			Dictionary<IFlexRaySignal, IFlexRaySignal> signalMapping = MapSignals(protocol, oldProtocol, out missingSignals, out conflictingSignals);
			// Remembers the new frames that already had their old counterpart looked up, so
			// several mapped signals in one frame produce at most one frame node. Contains uses
			// the frame objects' own equality.
			List<IFlexRayFrame> createdFrameList = new List<IFlexRayFrame>();
			
			// The loop follows the dictionary's enumeration order, so the order of the frame and
			// signal children comes from that order, not from the frame layout.
			foreach (IFlexRaySignal oldSignal in signalMapping.Keys)
			{
				// The frame is taken from the new signal's Parent, so frame nodes are keyed on
				// where the signal sits in the new protocol. The cast throws InvalidCastException
				// if that parent is not an IFlexRayFrameImporter.
				IFlexRayFrameImporter frame = (IFlexRayFrameImporter)signalMapping[oldSignal].Parent;
				if (!createdFrameList.Contains(frame))
				{
					// The old frame is found by ordinal name equality with the new parent frame.
					// If no old frame matches, no frame node is created for that frame.
					foreach (IFlexRayFrameImporter oldFrame in oldProtocol.FrameList)
					{
						if (oldFrame.Name.Equals(frame.Name))
						{
							// This constructor overload takes no missing-signal handling, unlike
							// the frame nodes built in the constructor's frame-level path.
							childs.Add(new SynchronizingFlexRayFrame(this, frame, oldFrame));
							break;
						}
					}
					// Marked after the search whether or not an old frame matched, so later
					// signals of the same frame never repeat the search or add a second frame
					// node.
					createdFrameList.Add(frame);
				}
				// The signal node gets an explicitly typed null frame, which selects the
				// constructor overload that takes a SynchronizingFlexRayFrame. The node is added
				// straight to this protocol's children, not to the frame node created above.
				childs.Add(new SynchronizingSignalFlexRay((SynchronizingFlexRayFrame)null, signalMapping[oldSignal], oldSignal));
			}
			
			// Old signals whose key no new signal has become missing-signal nodes of type
			// SIGNAL_FLEXRAY, carrying the caller's handling.
			foreach (IFlexRaySignal sig in missingSignals)
			{
				childs.Add(new SynchronizingMissingSignal(sig, this, SynchronizingObject.ImporterObjectType.SIGNAL_FLEXRAY, missingSignalHandling));
			}

			// Conflicting signals get the same kind of missing-signal node as truly missing ones,
			// so in the child tree the two look alike. They are told apart only by the message the
			// constructor raises from the returned list.
			foreach (IFlexRaySignal sig in conflictingSignals)
			{
				childs.Add(new SynchronizingMissingSignal(sig, this, SynchronizingObject.ImporterObjectType.SIGNAL_FLEXRAY,
					missingSignalHandling));
			}
			
			// An empty list means every old signal was either mapped or missing, and the
			// constructor then raises no message.
			return conflictingSignals;
		}
		
		/// <summary>
		/// Pairs each signal of the old protocol with a signal of the new one, touching no instance
		/// state, so it is static and needs no node. Old signals are read from the protocol-level
		/// signal list, new ones by walking every frame of the new protocol, and each lookup is
		/// handed to ImportHandlerNoUi.FindSignal. Returns the old-to-new mapping and sorts the
		/// unmatched old signals into the missing and conflicting out lists.
		/// </summary>
		internal static Dictionary<IFlexRaySignal, IFlexRaySignal> MapSignals(IFlexRayProtocol protocol, IFlexRayProtocol oldProtocol, out List<IFlexRaySignal> missingSignals, out List<IFlexRaySignal> conflictingSignals)
		{
			// Both out parameters get fresh lists on every call, so after a normal return the
			// caller never sees null, even when the old protocol has no signals.
			conflictingSignals = new List<IFlexRaySignal>();
			// get all signals in old protocol
			List<IFlexRaySignal> oldProtocolSignals = new List<IFlexRaySignal>();
			IEnumerable<ISignal> listOfOldSignals = oldProtocol.GetSignalList();
			// The foreach casts each ISignal to IFlexRaySignal, so a list element of another
			// signal type throws InvalidCastException here; the same holds for the new-signal loop
			// below.
			foreach (IFlexRaySignal sig in listOfOldSignals)
			{
				oldProtocolSignals.Add(sig);
			}
			
			// The new side is gathered frame by frame, unlike the protocol-level list used for the
			// old side. A frame without signals adds nothing.
			List<IFlexRaySignal> protocolSignals = new List<IFlexRaySignal>();
			foreach (IFlexRayFrame frame in protocol.FrameList)
			{
				IEnumerable<ISignal> listOfSignals = frame.GetSignalList();
				foreach (IFlexRaySignal sig in listOfSignals)
				{
					protocolSignals.Add(sig);
				}
			}
			
			// Keyed by the old signal. Dictionary.Add throws ArgumentException if the same old
			// signal object appears twice in the old list.
			Dictionary<IFlexRaySignal, IFlexRaySignal> signalMapping = new Dictionary<IFlexRaySignal, IFlexRaySignal>();
			missingSignals = new List<IFlexRaySignal>();
			foreach (IFlexRaySignal oldSignal in oldProtocolSignals)
			{
				// Set by FindSignal through its out parameter when no new signal has the old
				// signal's key; it decides whether the old signal is treated as missing before sig
				// is examined.
				bool missing;
				// Counts the old signals sharing this signal's SignalKey, this signal included.
				// With three old signals on one key the count is 3 and hasDuplicates is true for
				// each of them, while a unique key gives 1 and false. The FindAll scan runs once
				// per old signal, so the loop compares every pair of old signals.
				bool hasDuplicates = oldProtocolSignals.FindAll(o => o.SignalKey.Equals(oldSignal.SignalKey)).Count > 1;
				// FindSignal searches the full list of new signals and receives the duplicate
				// flag; from this call the third argument is always true.
				IFlexRaySignal sig = ImportHandlerNoUi.FindSignal(protocolSignals, oldSignal, true, hasDuplicates, out missing);
				// An old signal whose key no new signal has is reported as missing, not mapped.
				if (missing)
				{
					missingSignals.Add(oldSignal);
					continue;
				}
				// Once missing is false, the returned signal decides between a mapping and a
				// conflict.
				if (sig != null)
				{
					signalMapping.Add(oldSignal, sig);
				}
				else
				{
					// Old signals whose key is found but whose frame or PDU differs become
					// conflicting signals; the caller reports them to the user by name.
					conflictingSignals.Add(oldSignal);
				}
			}
			// Old signals that are absent from the mapping are exactly the ones placed in the two
			// out lists.
			return signalMapping;
		}
		
		#endregion  Public methods

		#region  Overridden methods 
		
		/// <summary>
		/// Builds a new list on every read, copied from the static array, so a caller that adds or
		/// removes entries cannot change the keys that other nodes see.
		/// </summary>
		protected override List<string> SupportedProperties
		{
			get
			{
				List<string> props = new List<string>();
				foreach (string s in supportedProperties)
				{
					props.Add(s);
				}
				return props;
			}
		}

		/// <summary>
		/// Reverts one compared property by writing its OldValue back onto the importer object;
		/// that object must be an IFlexRayProtocol, or the cast throws InvalidCastException. The
		/// casts on OldValue are unboxing conversions, so the stored value must be boxed as exactly
		/// the type named in its case. A value stored as byte and read as uint throws
		/// InvalidCastException, and a null OldValue throws NullReferenceException. A key with no
		/// case matches nothing, and the protocol stays unchanged.
		/// </summary>
		public override void ResetProperty(SynchronizingProperty prop)
		{
			// Switches on the string keys declared above, with exact, case-sensitive matching.
			switch (prop.Property)
			{
				// Baudrate is unboxed as uint, while the next case uses UInt16; each case's type
				// must match the value stored for that key.
				case PROPERTY_BAUDRATE:
					{
						((IFlexRayProtocol)prop.ImporterObject).Baudrate = (uint)prop.OldValue;
						break;
					}
				case PROPERTY_ACCEPTED_STARTUP_RANGE:
					{
						((IFlexRayProtocol)prop.ImporterObject).AcceptedStartupRange = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_ACTION_POINT_OFFSET:
					{
						((IFlexRayProtocol)prop.ImporterObject).ActionPointOffset = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_ALLOW_HALT_DUE_TO_CLOCK:
					{
						((IFlexRayProtocol)prop.ImporterObject).AllowHaltDueToClock = (bool)prop.OldValue;
						break;
					}
				case PROPERTY_ALLOW_PASSIVE_TO_ACTIVE:
					{
						((IFlexRayProtocol)prop.ImporterObject).AllowPassiveToActive = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_CAS_RX_LOW_MAX:
					{
						((IFlexRayProtocol)prop.ImporterObject).CasRxLowMax = (byte)prop.OldValue;
						break;
					}
				// ChannelRef is cast to FlexRayChannelRef, the same type used for WakeUpChannel
				// further down.
				case PROPERTY_CHANNEL_REF:
					{
						((IFlexRayProtocol)prop.ImporterObject).ChannelRef = (FlexRayChannelRef)prop.OldValue;
						break;
					}
				case PROPERTY_CLUSTER_DRIFT_DAMPING:
					{
						((IFlexRayProtocol)prop.ImporterObject).ClusterDriftDamping = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_COLD_START_ATTEMPTS:
					{
						((IFlexRayProtocol)prop.ImporterObject).ColdStartAttempts = (byte)prop.OldValue;
						break;
					}
				// Cycle is one of six double-valued settings, with Macrotick,
				// MaxInitializationError, MicroPerMacroNom, Microtick and SampleClockPeriod; a
				// stored float would fail to unbox here.
				case PROPERTY_CYCLE:
					{
						((IFlexRayProtocol)prop.ImporterObject).Cycle = (double)prop.OldValue;
						break;
					}
				case PROPERTY_DECODING_CORRECTION:
					{
						((IFlexRayProtocol)prop.ImporterObject).DecodingCorrection = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_DELAY_COMPENSATION_A:
					{
						((IFlexRayProtocol)prop.ImporterObject).DelayCompensationA = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_DELAY_COMPENSATION_B:
					{
						((IFlexRayProtocol)prop.ImporterObject).DelayCompensationB = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_DYNAMIC_SLOT_IDLE_PHASE:
					{
						((IFlexRayProtocol)prop.ImporterObject).DynamicSlotIdlePhase = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_EXTERN_OFFSET_CORRECTION:
					{
						((IFlexRayProtocol)prop.ImporterObject).ExternOffsetCorrection = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_EXTERN_RATE_CORRECTION:
					{
						((IFlexRayProtocol)prop.ImporterObject).ExternRateCorrection = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_KEY_SLOT_ID:
					{
						((IFlexRayProtocol)prop.ImporterObject).KeySlotId = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_KEY_SLOT_USAGE:
					{
						((IFlexRayProtocol)prop.ImporterObject).KeySlotUsage = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_KEY_SLOT_USED_FOR_STARTUP:
					{
						((IFlexRayProtocol)prop.ImporterObject).KeySlotUsedForStartup = (bool)prop.OldValue;
						break;
					}
				case PROPERTY_KEY_SLOT_USED_FOR_SYNC:
					{
						((IFlexRayProtocol)prop.ImporterObject).KeySlotUsedForSync = (bool)prop.OldValue;
						break;
					}
				case PROPERTY_LATEST_TX:
					{
						((IFlexRayProtocol)prop.ImporterObject).LatestTx = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_LISTEN_NOISE:
					{
						((IFlexRayProtocol)prop.ImporterObject).ListenNoise = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_LISTEN_TIMEOUT:
					{
						((IFlexRayProtocol)prop.ImporterObject).ListenTimeout = (uint)prop.OldValue;
						break;
					}
				case PROPERTY_MACRO_INITIAL_OFFSET_A:
					{
						((IFlexRayProtocol)prop.ImporterObject).MacroInitialOffsetA = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_MACRO_INITIAL_OFFSET_B:
					{
						((IFlexRayProtocol)prop.ImporterObject).MacroInitialOffsetB = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_MACRO_PER_CYCLE:
					{
						((IFlexRayProtocol)prop.ImporterObject).MacroPerCycle = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_MACROTICK:
					{
						((IFlexRayProtocol)prop.ImporterObject).Macrotick = (double)prop.OldValue;
						break;
					}
				case PROPERTY_MAX_DRIFT:
					{
						((IFlexRayProtocol)prop.ImporterObject).MaxDrift = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_MAX_INITIALIZATION_ERROR:
					{
						((IFlexRayProtocol)prop.ImporterObject).MaxInitializationError = (double)prop.OldValue;
						break;
					}
				case PROPERTY_MAX_PAYLOAD_LENGTH_DYNAMIC:
					{
						((IFlexRayProtocol)prop.ImporterObject).MaxPayloadLengthDynamic = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_MAX_WITHOUT_CLOCK_CORRECTION_FATAL:
					{
						((IFlexRayProtocol)prop.ImporterObject).MaxWithoutClockCorrectionFatal = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_MAX_WITHOUT_CLOCK_CORRECTION_PASSIVE:
					{
						((IFlexRayProtocol)prop.ImporterObject).MaxWithoutClockCorrectionPassive = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_MICRO_INITIAL_OFFSET_A:
					{
						((IFlexRayProtocol)prop.ImporterObject).MicroInitialOffsetA = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_MICRO_INITIAL_OFFSET_B:
					{
						((IFlexRayProtocol)prop.ImporterObject).MicroInitialOffsetB = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_MICRO_PER_CYCLE:
					{
						((IFlexRayProtocol)prop.ImporterObject).MicroPerCycle = (uint)prop.OldValue;
						break;
					}
				case PROPERTY_MICRO_PER_MACRO_NOM:
					{
						((IFlexRayProtocol)prop.ImporterObject).MicroPerMacroNom = (double)prop.OldValue;
						break;
					}
				case PROPERTY_MICROTICK:
					{
						((IFlexRayProtocol)prop.ImporterObject).Microtick = (double)prop.OldValue;
						break;
					}
				case PROPERTY_MINISLOT:
					{
						((IFlexRayProtocol)prop.ImporterObject).Minislot = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_MINISLOT_ACTION_POINT_OFFSET:
					{
						((IFlexRayProtocol)prop.ImporterObject).MinislotActionPointOffset = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_NETWORK_MANAGEMENT_VECTOR_LENGTH:
					{
						((IFlexRayProtocol)prop.ImporterObject).NetworkManagementVectorLength = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_NIT:
					{
						((IFlexRayProtocol)prop.ImporterObject).Nit = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_NUMBER_OF_MINISLOTS:
					{
						((IFlexRayProtocol)prop.ImporterObject).NumberOfMinislots = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_NUMBER_OF_STATIC_SLOTS:
					{
						((IFlexRayProtocol)prop.ImporterObject).NumberOfStaticSlots = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_OFFSET_CORRECTION_OUT:
					{
						((IFlexRayProtocol)prop.ImporterObject).OffsetCorrectionOut = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_OFFSET_CORRECTION_START:
					{
						((IFlexRayProtocol)prop.ImporterObject).OffsetCorrectionStart = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_PAYLOAD_LENGTH_STATIC:
					{
						((IFlexRayProtocol)prop.ImporterObject).PayloadLengthStatic = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_RATE_CORRECTION_OUT:
					{
						((IFlexRayProtocol)prop.ImporterObject).RateCorrectionOut = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_SAMPLE_CLOCK_PERIOD:
					{
						((IFlexRayProtocol)prop.ImporterObject).SampleClockPeriod = (double)prop.OldValue;
						break;
					}
				case PROPERTY_SAMPLES_PER_MICROTICK:
					{
						((IFlexRayProtocol)prop.ImporterObject).SamplesPerMicrotick = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_SINGLE_SLOT_ENABLED:
					{
						((IFlexRayProtocol)prop.ImporterObject).SingleSlotEnabled = (bool)prop.OldValue;
						break;
					}
				case PROPERTY_STATIC_SLOT:
					{
						((IFlexRayProtocol)prop.ImporterObject).StaticSlot = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_SYMBOL_WINDOW:
					{
						((IFlexRayProtocol)prop.ImporterObject).SymbolWindow = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_SYNC_NODE_MAX:
					{
						((IFlexRayProtocol)prop.ImporterObject).SyncNodeMax = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_TSS_TRANSMITTER:
					{
						((IFlexRayProtocol)prop.ImporterObject).TssTransmitter = (byte)prop.OldValue;
						break;
					}
				// Matching is case-sensitive, so the key must keep the capital U of WakeUpChannel,
				// while the wake-up pattern and symbol keys below spell it Wakeup.
				case PROPERTY_WAKEUP_CHANNEL:
					{
						((IFlexRayProtocol)prop.ImporterObject).WakeUpChannel = (FlexRayChannelRef)prop.OldValue;
						break;
					}
				case PROPERTY_WAKEUP_PATTERN:
					{
						((IFlexRayProtocol)prop.ImporterObject).WakeupPattern = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_WAKEUP_SYMBOL_RX_IDLE:
					{
						((IFlexRayProtocol)prop.ImporterObject).WakeupSymbolRxIdle = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_WAKEUP_SYMBOL_RX_LOW:
					{
						((IFlexRayProtocol)prop.ImporterObject).WakeupSymbolRxLow = (byte)prop.OldValue;
						break;
					}
				case PROPERTY_WAKEUP_SYMBOL_RX_WINDOW:
					{
						((IFlexRayProtocol)prop.ImporterObject).WakeupSymbolRxWindow = (UInt16)prop.OldValue;
						break;
					}
				case PROPERTY_WAKEUP_SYMBOL_TX_IDLE:
					{
						((IFlexRayProtocol)prop.ImporterObject).WakeupSymbolTxIdle = (byte)prop.OldValue;
						break;
					}
				// Last case. A key added to supportedProperties needs a case here as well, or
				// resetting it does nothing.
				case PROPERTY_WAKEUP_SYMBOL_TX_LOW:
					{
						((IFlexRayProtocol)prop.ImporterObject).WakeupSymbolTxLow = (byte)prop.OldValue;
						break;
					}
			}
		}
		#endregion  Overridden methods

		#region  Private methods 
		
		/// <summary>
		/// Records one comparison per protocol setting through the inherited CompareProperty. Each
		/// call passes the key, then the old value, then the new value, then the display label from
		/// Resources. Every key in supportedProperties is compared, in the same order as in that
		/// array, and the baud rate is the only conditional entry.
		/// </summary>
		private void TestProperties(IFlexRayProtocol protocol, IFlexRayProtocol oldProtocol)
		{
			// A new protocol whose baud rate is 0 gets no baud-rate comparison, whatever the old
			// rate is; old 500000 against new 0 records nothing. This is also the only call that
			// passes a display format, BaudRate.
			if (protocol.Baudrate != 0)
			{
				CompareProperty(PROPERTY_BAUDRATE,
					oldProtocol.Baudrate,
					protocol.Baudrate,
					Resources.PROPERTY_GRID_PROTO_PROP_CAN_BAUDRATE, PropertyValueDisplayFormat.BaudRate);
			}
			
			// From here on every setting is compared unconditionally, including values of 0 or
			// false.
			CompareProperty(PROPERTY_ACCEPTED_STARTUP_RANGE,
				oldProtocol.AcceptedStartupRange,
				protocol.AcceptedStartupRange,
				Resources.PROPERTY_GRID_PROTO_PROP_ACCEPTED_STARTUP_RANGE);
			CompareProperty(PROPERTY_ACTION_POINT_OFFSET,
				oldProtocol.ActionPointOffset,
				protocol.ActionPointOffset,
				Resources.PROPERTY_GRID_PROTO_PROP_ACTION_POINT_OFFSET);
			CompareProperty(PROPERTY_ALLOW_HALT_DUE_TO_CLOCK,
				oldProtocol.AllowHaltDueToClock,
				protocol.AllowHaltDueToClock,
				Resources.PROPERTY_GRID_PROTO_PROP_ALLOW_HALT_DUE_TO_CLOCK);
			CompareProperty(PROPERTY_ALLOW_PASSIVE_TO_ACTIVE,
				oldProtocol.AllowPassiveToActive,
				protocol.AllowPassiveToActive,
				Resources.PROPERTY_GRID_PROTO_PROP_ALLOW_PASSIVE_TO_ACTIVE);
			CompareProperty(PROPERTY_CAS_RX_LOW_MAX,
				oldProtocol.CasRxLowMax,
				protocol.CasRxLowMax,
				Resources.PROPERTY_GRID_PROTO_PROP_CAS_RX_LOW_MAX);
			CompareProperty(PROPERTY_CHANNEL_REF,
				oldProtocol.ChannelRef,
				protocol.ChannelRef,
				Resources.PROPERTY_GRID_PROTO_PROP_CHANNEL_REF);
			CompareProperty(PROPERTY_CLUSTER_DRIFT_DAMPING,
				oldProtocol.ClusterDriftDamping,
				protocol.ClusterDriftDamping,
				Resources.PROPERTY_GRID_PROTO_PROP_CLUSTER_DRIFT_DAMPING);
			CompareProperty(PROPERTY_COLD_START_ATTEMPTS,
				oldProtocol.ColdStartAttempts,
				protocol.ColdStartAttempts,
				Resources.PROPERTY_GRID_PROTO_PROP_COLD_START_ATTEMPTS);
			// Cycle is compared as a double, so CompareProperty receives both values with no
			// rounding done here.
			CompareProperty(PROPERTY_CYCLE,
				oldProtocol.Cycle,
				protocol.Cycle,
				Resources.PROPERTY_GRID_PROTO_PROP_CYCLE);
			CompareProperty(PROPERTY_DECODING_CORRECTION,
				oldProtocol.DecodingCorrection,
				protocol.DecodingCorrection,
				Resources.PROPERTY_GRID_PROTO_PROP_DECODING_CORRECTION);
			CompareProperty(PROPERTY_DELAY_COMPENSATION_A,
				oldProtocol.DelayCompensationA,
				protocol.DelayCompensationA,
				Resources.PROPERTY_GRID_PROTO_DELAY_COMPENSATION_A);
			CompareProperty(PROPERTY_DELAY_COMPENSATION_B,
				oldProtocol.DelayCompensationB,
				protocol.DelayCompensationB,
				Resources.PROPERTY_GRID_PROTO_DELAY_COMPENSATION_B);
			CompareProperty(PROPERTY_DYNAMIC_SLOT_IDLE_PHASE,
				oldProtocol.DynamicSlotIdlePhase,
				protocol.DynamicSlotIdlePhase,
				Resources.PROPERTY_GRID_PROTO_DYNAMIC_SLOT_IDLE_PHASE);
			CompareProperty(PROPERTY_EXTERN_OFFSET_CORRECTION,
				oldProtocol.ExternOffsetCorrection,
				protocol.ExternOffsetCorrection,
				Resources.PROPERTY_GRID_PROTO_EXTERN_OFFSET_CORRECTION);
			CompareProperty(PROPERTY_EXTERN_RATE_CORRECTION,
				oldProtocol.ExternRateCorrection,
				protocol.ExternRateCorrection,
				Resources.PROPERTY_GRID_PROTO_EXTERN_RATE_CORRECTION);
			CompareProperty(PROPERTY_KEY_SLOT_ID,
				oldProtocol.KeySlotId,
				protocol.KeySlotId,
				Resources.PROPERTY_GRID_PROTO_KEY_SLOT_ID);
			CompareProperty(PROPERTY_KEY_SLOT_USAGE,
				oldProtocol.KeySlotUsage,
				protocol.KeySlotUsage,
				Resources.PROPERTY_GRID_PROTO_KEY_SLOT_USAGE);
			CompareProperty(PROPERTY_KEY_SLOT_USED_FOR_STARTUP,
				oldProtocol.KeySlotUsedForStartup,
				protocol.KeySlotUsedForStartup,
				Resources.PROPERTY_GRID_PROTO_KEY_SLOT_USED_FOR_STARTUP);
			CompareProperty(PROPERTY_KEY_SLOT_USED_FOR_SYNC,
				oldProtocol.KeySlotUsedForSync,
				protocol.KeySlotUsedForSync,
				Resources.PROPERTY_GRID_PROTO_KEY_SLOT_USED_FOR_SYNC);
			CompareProperty(PROPERTY_LATEST_TX,
				oldProtocol.LatestTx,
				protocol.LatestTx,
				Resources.PROPERTY_GRID_PROTO_LATEST_TX);
			CompareProperty(PROPERTY_LISTEN_NOISE,
				oldProtocol.ListenNoise,
				protocol.ListenNoise,
				Resources.PROPERTY_GRID_PROTO_LISTEN_NOISE);
			CompareProperty(PROPERTY_LISTEN_TIMEOUT,
				oldProtocol.ListenTimeout,
				protocol.ListenTimeout,
				Resources.PROPERTY_GRID_PROTO_LISTEN_TIMEOUT);
			CompareProperty(PROPERTY_MACRO_INITIAL_OFFSET_A,
				oldProtocol.MacroInitialOffsetA,
				protocol.MacroInitialOffsetA,
				Resources.PROPERTY_GRID_PROTO_MACRO_INITIAL_OFFSET_A);
			CompareProperty(PROPERTY_MACRO_INITIAL_OFFSET_B,
				oldProtocol.MacroInitialOffsetB,
				protocol.MacroInitialOffsetB,
				Resources.PROPERTY_GRID_PROTO_MACRO_INITIAL_OFFSET_B);
			CompareProperty(PROPERTY_MACRO_PER_CYCLE,
				oldProtocol.MacroPerCycle,
				protocol.MacroPerCycle,
				Resources.PROPERTY_GRID_PROTO_MACRO_PER_CYCLE);
			CompareProperty(PROPERTY_MACROTICK,
				oldProtocol.Macrotick,
				protocol.Macrotick,
				Resources.PROPERTY_GRID_PROTO_MACROTICK);
			CompareProperty(PROPERTY_MAX_DRIFT,
				oldProtocol.MaxDrift,
				protocol.MaxDrift,
				Resources.PROPERTY_GRID_PROTO_MAX_DRIFT);
			CompareProperty(PROPERTY_MAX_INITIALIZATION_ERROR,
				oldProtocol.MaxInitializationError,
				protocol.MaxInitializationError,
				Resources.PROPERTY_GRID_PROTO_MAX_INITIALIZATION_ERROR);
			CompareProperty(PROPERTY_MAX_PAYLOAD_LENGTH_DYNAMIC,
				oldProtocol.MaxPayloadLengthDynamic,
				protocol.MaxPayloadLengthDynamic,
				Resources.PROPERTY_GRID_PROTO_MAX_DYNAMIC_PAYLOAD_LENGTH);
			CompareProperty(PROPERTY_MAX_WITHOUT_CLOCK_CORRECTION_FATAL,
				oldProtocol.MaxWithoutClockCorrectionFatal,
				protocol.MaxWithoutClockCorrectionFatal,
				Resources.PROPERTY_GRID_PROTO_MAX_WITHOUT_CLOCK_CORRECTION_FATAL);
			CompareProperty(PROPERTY_MAX_WITHOUT_CLOCK_CORRECTION_PASSIVE,
				oldProtocol.MaxWithoutClockCorrectionPassive,
				protocol.MaxWithoutClockCorrectionPassive,
				Resources.PROPERTY_GRID_PROTO_MAX_WITHOUT_CLOCK_CORRECTION_PASSIVE);
			CompareProperty(PROPERTY_MICRO_INITIAL_OFFSET_A,
				oldProtocol.MicroInitialOffsetA,
				protocol.MicroInitialOffsetA,
				Resources.PROPERTY_GRID_PROTO_MICRO_INITIAL_OFFSET_A);
			CompareProperty(PROPERTY_MICRO_INITIAL_OFFSET_B,
				oldProtocol.MicroInitialOffsetB,
				protocol.MicroInitialOffsetB,
				Resources.PROPERTY_GRID_PROTO_MICRO_INITIAL_OFFSET_B);
			CompareProperty(PROPERTY_MICRO_PER_CYCLE,
				oldProtocol.MicroPerCycle,
				protocol.MicroPerCycle,
				Resources.PROPERTY_GRID_PROTO_MICRO_PER_CYCLE);
			CompareProperty(PROPERTY_MICRO_PER_MACRO_NOM,
				oldProtocol.MicroPerMacroNom,
				protocol.MicroPerMacroNom,
				Resources.PROPERTY_GRID_PROTO_MICRO_PER_MACRO_NOM);
			CompareProperty(PROPERTY_MICROTICK,
				oldProtocol.Microtick,
				protocol.Microtick,
				Resources.PROPERTY_GRID_PROTO_MICROTICK_DURATION);
			CompareProperty(PROPERTY_MINISLOT,
				oldProtocol.Minislot,
				protocol.Minislot,
				Resources.PROPERTY_GRID_PROTO_MINISLOT);
			CompareProperty(PROPERTY_MINISLOT_ACTION_POINT_OFFSET,
				oldProtocol.MinislotActionPointOffset,
				protocol.MinislotActionPointOffset,
				Resources.PROPERTY_GRID_PROTO_MINISLOT_ACTION_OFFSET);
			CompareProperty(PROPERTY_NETWORK_MANAGEMENT_VECTOR_LENGTH,
				oldProtocol.NetworkManagementVectorLength,
				protocol.NetworkManagementVectorLength,
				Resources.PROPERTY_GRID_PROTO_NETWORK_MANAGEMENT_VECTOR_LENGTH);
			CompareProperty(PROPERTY_NIT,
				oldProtocol.Nit,
				protocol.Nit,
				Resources.PROPERTY_GRID_PROTO_NIT);
			CompareProperty(PROPERTY_NUMBER_OF_MINISLOTS,
				oldProtocol.NumberOfMinislots,
				protocol.NumberOfMinislots,
				Resources.PROPERTY_GRID_PROTO_NUMBER_OF_MINISLOTS);
			CompareProperty(PROPERTY_NUMBER_OF_STATIC_SLOTS,
				oldProtocol.NumberOfStaticSlots,
				protocol.NumberOfStaticSlots,
				Resources.PROPERTY_GRID_PROTO_NUMBER_OF_STATIC_SLOTS);
			CompareProperty(PROPERTY_OFFSET_CORRECTION_OUT,
				oldProtocol.OffsetCorrectionOut,
				protocol.OffsetCorrectionOut,
				Resources.PROPERTY_GRID_PROTO_OFFSET_CORRECTION_OUT);
			CompareProperty(PROPERTY_OFFSET_CORRECTION_START,
				oldProtocol.OffsetCorrectionStart,
				protocol.OffsetCorrectionStart,
				Resources.PROPERTY_GRID_PROTO_OFFSET_CORRECTION_START);
			CompareProperty(PROPERTY_PAYLOAD_LENGTH_STATIC,
				oldProtocol.PayloadLengthStatic,
				protocol.PayloadLengthStatic,
				Resources.PROPERTY_GRID_PROTO_PAYLOAD_LENGTH_STATIC);
			CompareProperty(PROPERTY_RATE_CORRECTION_OUT,
				oldProtocol.RateCorrectionOut,
				protocol.RateCorrectionOut,
				Resources.PROPERTY_GRID_PROTO_RATE_CORRECTION_OUT);
			CompareProperty(PROPERTY_SAMPLE_CLOCK_PERIOD,
				oldProtocol.SampleClockPeriod,
				protocol.SampleClockPeriod,
				Resources.PROPERTY_GRID_PROTO_SAMPLE_CLOCK_PERIOD);
			CompareProperty(PROPERTY_SAMPLES_PER_MICROTICK,
				oldProtocol.SamplesPerMicrotick,
				protocol.SamplesPerMicrotick,
				Resources.PROPERTY_GRID_PROTO_SAMPLES_PER_MICROTICK);
			CompareProperty(PROPERTY_SINGLE_SLOT_ENABLED,
				oldProtocol.SingleSlotEnabled,
				protocol.SingleSlotEnabled,
				Resources.PROPERTY_GRID_PROTO_SINGLE_SLOT_ENABLED);
			CompareProperty(PROPERTY_STATIC_SLOT,
				oldProtocol.StaticSlot,
				protocol.StaticSlot,
				Resources.PROPERTY_GRID_PROTO_STATIC_SLOT_DURATION);
			CompareProperty(PROPERTY_SYMBOL_WINDOW,
				oldProtocol.SymbolWindow,
				protocol.SymbolWindow,
				Resources.PROPERTY_GRID_PROTO_SYMBOL_WINDOW);
			CompareProperty(PROPERTY_SYNC_NODE_MAX,
				oldProtocol.SyncNodeMax,
				protocol.SyncNodeMax,
				Resources.PROPERTY_GRID_PROTO_SYNC_NODE_MAX);
			CompareProperty(PROPERTY_TSS_TRANSMITTER,
				oldProtocol.TssTransmitter,
				protocol.TssTransmitter,
				Resources.PROPERTY_GRID_PROTO_TSS_TRANSMITTER);
			// The wake-up channel is compared through the same FlexRayChannelRef type that
			// ResetProperty casts back to.
			CompareProperty(PROPERTY_WAKEUP_CHANNEL,
				oldProtocol.WakeUpChannel,
				protocol.WakeUpChannel,
				Resources.PROPERTY_GRID_PROTO_WAKEUP_CHANNEL);
			CompareProperty(PROPERTY_WAKEUP_PATTERN,
				oldProtocol.WakeupPattern,
				protocol.WakeupPattern,
				Resources.PROPERTY_GRID_PROTO_WAKEUP_PATTERN);
			CompareProperty(PROPERTY_WAKEUP_SYMBOL_RX_IDLE,
				oldProtocol.WakeupSymbolRxIdle,
				protocol.WakeupSymbolRxIdle,
				Resources.PROPERTY_GRID_PROTO_WAKEUP_SYMBOL_RX_IDLE);
			CompareProperty(PROPERTY_WAKEUP_SYMBOL_RX_LOW,
				oldProtocol.WakeupSymbolRxLow,
				protocol.WakeupSymbolRxLow,
				Resources.PROPERTY_GRID_PROTO_WAKEUP_SYMBOL_RX_LOW);
			CompareProperty(PROPERTY_WAKEUP_SYMBOL_RX_WINDOW,
				oldProtocol.WakeupSymbolRxWindow,
				protocol.WakeupSymbolRxWindow,
				Resources.PROPERTY_GRID_PROTO_WAKEUP_SYMBOL_RX_WINDOW);
			CompareProperty(PROPERTY_WAKEUP_SYMBOL_TX_IDLE,
				oldProtocol.WakeupSymbolTxIdle,
				protocol.WakeupSymbolTxIdle,
				Resources.PROPERTY_GRID_PROTO_WAKEUP_SYMBOL_TX_IDLE);
			// Last comparison. ResetProperty holds a matching case for every key compared in this
			// method.
			CompareProperty(PROPERTY_WAKEUP_SYMBOL_TX_LOW,
				oldProtocol.WakeupSymbolTxLow,
				protocol.WakeupSymbolTxLow,
				Resources.PROPERTY_GRID_PROTO_WAKEUP_SYMBOL_TX_LOW);
		}
		
		#endregion  Private methods
	}
}
