using System.Collections;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
  /// <summary>
  /// Acquisition representation for FlexRay protocol used to import protocols.
  /// </summary>
  public class ImportedProtocolFlexRay : ImportedProtocol, IFlexRayProtocol
  {

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportedProtocolFlexRay"/> class.
    /// </summary>
    public ImportedProtocolFlexRay()
      : base()
    {
      // The type is fixed at construction. Code elsewhere tells protocols apart by this value.
      ProtocolType = ProtocolTypes.FlexRay;
    }


    /// <summary>
    /// Adds a new child IFlexRayFrame to the current ImportedProtocolFlexRay
    /// </summary>
    /// <param name="frame"></param>
    public void AddFrame(IFlexRayFrame frame) {
      // The parent is set before the frame is added, so the frame already points to this protocol
      // once it is in the list.
      frame.Parent = this;
      childList.Add(frame);
    }

    /// <summary>
    /// Removes IFlexRayFrame
    /// </summary>
    /// <param name="frame"></param>
    public void RemoveFrame(IFlexRayFrame frame) {
      // This does not reset frame.Parent, so a removed frame still refers to this protocol.
      childList.Remove(frame);
    }

    /// <summary>
    /// Returns the list with the frames of the current ImportedProtocolFlexRay.
    /// </summary>
    public ArrayList FrameList
    {
      // Returns the live child list, not a copy. Adding to it directly skips the parent assignment
      // done in AddFrame.
      get { return childList; }
    }

    #region IFlexRayProtocol Member

    /// <summary>
    /// Bus speed in bit per second without any unit.
    /// </summary>
    public uint Baudrate
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the absolute value which is accepted in addition to vMicroPerCycle during integration.
    /// </summary>
    public ushort AcceptedStartupRange
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the offset, in macroticks, between the measurement or correction 
    /// of clock deviation and the action point of the static slot.
    /// </summary>
    public byte ActionPointOffset
    {
      get;
      set;
    }

    /// <summary>
    /// True for indicating whether the cold-start node halts if it has not detected startup or other synchronously operating nodes 
    /// within a given time frame after having attempted to cold start.
    /// </summary>
    public bool AllowHaltDueToClock
    {
      get;
      set;
    }



    /// <summary>
    /// Indicates the number of valid SyncFrames in the even and odd cycles of the communication cycle required by the node in order to make the transition 
    /// from the PassiveToActive sub-state to the NormalActive state.
    /// </summary>
    public byte AllowPassiveToActive
    {
      get;
      set;
    }


    /// <summary>
    /// Indicates the lower limit for the collision avoidance symbol.
    /// </summary>
    public byte CasRxLowMax
    {
      get;
      set;
    }

    /// <summary>
    /// Channel to which the frame or its dynamically assigned slots are assigned.
    /// </summary>
    public FlexRayChannelRef ChannelRef
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the damping factor used for the cluster clock synchronization. The value is selectable in the range of 0 to 15. 
    /// A value of 0 selects the default gain of 1, a value of 15 selects the lowest gain of 16.
    /// </summary>
    public byte ClusterDriftDamping
    {
      // Example from the summary: a stored 0 means gain 1 and 15 means gain 16, so gain is the
      // value plus 1.
      get;
      set;
    }

    /// <summary>
    /// Indicates the maximum number of times the node can attempt to enter into Normal Active state.
    /// </summary>
    public byte ColdStartAttempts
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the period, in seconds, of the communication cycles.
    /// </summary>
    public double Cycle
    {
      // Cycle, Macrotick, Microtick and SampleClockPeriod are in seconds, not milliseconds.
      get;
      set;
    }

    /// <summary>
    /// Indicates decoding correction in bit time.
    /// </summary>
    public byte DecodingCorrection
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the delay compensation in bit time.
    /// </summary>
    public byte DelayCompensationA
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the delay compensation in bit time.
    /// </summary>
    public byte DelayCompensationB
    {
      get;
      set;
    }
    /// <summary>
    /// The following key-slot and timing values are passed through from the import. No range is
    /// checked here.
    /// </summary>
    public byte DynamicSlotIdlePhase
    {
      get;
      set;
    }
    public byte ExternOffsetCorrection
    {
      get;
      set;
    }
    public byte ExternRateCorrection
    {
      get;
      set;
    }
    public ushort KeySlotId
    {
      get;
      set;
    }
    public ushort KeySlotUsage
    {
      get;
      set;
    }
    public bool KeySlotUsedForStartup
    {
      get;
      set;
    }
    public bool KeySlotUsedForSync
    {
      get;
      set;
    }
    public ushort LatestTx
    {
      get;
      set;
    }

    /// <summary>
    /// Indication of listen noise. The value has to be at least twice as much as vDecodingCorrection + 2.
    /// </summary>
    public byte ListenNoise
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the listen timeout, in microticks, for integration and SyncFrames. 
    /// The formula given fulfils the condition which is stipulated as ‘macro_Rate = vMacroPerCycle / vCycle’.
    /// </summary>
    public uint ListenTimeout
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the initial offset, in microticks, of the local communication cycle on channel A.
    /// </summary>
    public byte MacroInitialOffsetA
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the initial offset, in microticks, of the local communication cycle on channel B.
    /// </summary>
    public byte MacroInitialOffsetB
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the macrotick rate, per cycle.
    /// </summary>
    public ushort MacroPerCycle
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the macrotick period, in seconds.
    /// </summary>
    public double Macrotick
    {
      get;
      set;
    }

    /// <summary>
    /// Maximum drift offset of two nodes, in microticks.
    /// Has to be calculated as [vMicroPerCycle in microticks] – [nominal cycle time according to the period].
    /// The maximum drift offset can be in the range of 0 to 14 microticks. 
    /// It is calculated per macrotick, but transferred in microticks, because this value is used for calculation in the micro range.
    /// </summary>
    public ushort MaxDrift
    {
      // The summary gives a range of 0 to 14 microticks. The setter does not enforce it.
      get;
      set;
    }

    /// <summary>
    /// Indicates the maximum initialization error, in seconds, of a cold starting node choosing the 
    /// coldstart collision resolution initialization scheme 2.
    /// </summary>
    public double MaxInitializationError
    {
      get;
      set;
    }

    /// <summary>
    /// Maximum length of static frames, in 16-bit words.
    /// </summary>
    public byte MaxPayloadLengthDynamic
    {
      // The summary calls this the static length, but the name says dynamic. Both it and
      // PayloadLengthStatic count 16-bit words, so 8 words are 16 bytes.
      get;
      set;
    }

    /// <summary>
    /// Indicates the maximum number of allowed communication cycles without clock correction 
    /// before a node transits from the NormalActive state (i.e. from the active operation) to HALT state.
    /// </summary>
    public byte MaxWithoutClockCorrectionFatal
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the maximum number of allowed communication cycles without clock correction 
    /// before a node transits from the NormalActive state to the PassiveActive sub-state (i.e. to passive operation).
    /// </summary>
    public byte MaxWithoutClockCorrectionPassive
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the initial offset of the microtick node clock on channel A, in microticks.
    /// </summary>
    public byte MicroInitialOffsetA
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the initial offset of the microtick node clock on channel B, in microticks.
    /// </summary>
    public byte MicroInitialOffsetB
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the microtick rate per cycle.
    /// </summary>
    public uint MicroPerCycle
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the nominal number of microticks per macrotick. 
    /// As now the overall cycle is measured in microticks, this value must be an integer.
    /// </summary>
    public double MicroPerMacroNom
    {
      // Stored as a double even though the summary says the value must be a whole number. Nothing
      // here rounds it or checks it.
      get;
      set;
    }

    /// <summary>
    /// Indicates the microtick period, in seconds.
    /// </summary>
    public double Microtick
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the length, in macroticks, of the minislot.
    /// </summary>
    public byte Minislot
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the offset, in macroticks, between the ministlot boundary and
    /// the  action point of the minislot.
    /// </summary>
    public byte MinislotActionPointOffset
    {
      get;
      set;
    }

    public byte NetworkManagementVectorLength
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the length of the NIT.
    /// </summary>
    public ushort Nit
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the number of minislots in the dynamic phase.
    /// </summary>
    public ushort NumberOfMinislots
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the number of static slots in the static phase of the communication cycle.
    /// </summary>
    public ushort NumberOfStaticSlots
    {
      get;
      set;
    }

    /// <summary>
    /// Sets the offset correction term for the initialization nodes.
    /// </summary>
    public ushort OffsetCorrectionOut
    {
      get;
      set;
    }

    /// <summary>
    /// Sets the correction start of the communication cycle.
    /// </summary>
    public ushort OffsetCorrectionStart
    {
      get;
      set;
    }

    /// <summary>
    /// Length of payload in words (=two bytes words).
    /// </summary>
    public byte PayloadLengthStatic
    {
      get;
      set;
    }

    /// <summary>
    /// Sets the rate correction term for the initialization nodes.
    /// </summary>
    public ushort RateCorrectionOut
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the period, in seconds, of the sample clock.
    /// </summary>
    public double SampleClockPeriod
    {
      get;
      set;
    }

    public byte SamplesPerMicrotick
    {
      get;
      set;
    }

    /// <summary>
    /// Enables or disables the Single Slot mode.
    /// </summary>
    public bool SingleSlotEnabled
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the length, in macroticks, of the static slots.
    /// </summary>
    public ushort StaticSlot
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the length, in gd Symbol, of the Symbol Window.
    /// </summary>
    public byte SymbolWindow
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the maximum number of synchronized nodes which are accepted for the protocol operation.
    /// </summary>
    public byte SyncNodeMax
    {
      get;
      set;
    }

    /// <summary>
    /// Indicates the location of the first transmission. The value has to be 404 minimum, 
    /// in addition to Minislot and MinislotActionPointOffset.
    /// </summary>
    public byte TssTransmitter
    {
      // The byte type caps the stored value at 255.
      get;
      set;
    }

    /// <summary>
    /// Specifies on which channel the wakeup takes place.
    /// </summary>
    public FlexRayChannelRef WakeUpChannel
    {
      get;
      set;
    }

    /// <summary>
    /// Code of the wakeup symbol.
    /// </summary>
    public byte WakeupPattern
    {
      get;
      set;
    }

    /// <summary>
    /// Idle sequence duration within a window on reception.
    /// </summary>
    public byte WakeupSymbolRxIdle
    {
      get;
      set;
    }

    /// <summary>
    /// Duration of the low level within a symbol window on reception.
    /// </summary>
    public byte WakeupSymbolRxLow
    {
      get;
      set;
    }

    /// <summary>
    /// Length of the symbol window on reception.
    /// </summary>
    public ushort WakeupSymbolRxWindow
    {
      get;
      set;
    }

    /// <summary>
    /// Idle sequence duration within a window on transmission.
    /// </summary>
    public byte WakeupSymbolTxIdle
    {
      get;
      set;
    }

    /// <summary>
    /// Duration of the low sequence within a window on transmission.
    /// </summary>
    public byte WakeupSymbolTxLow
    {
      get;
      set;
    }
    #endregion
  }
}
