using System;
using System.Xml.Serialization;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// parameter set for a FlexRay connector
	/// </summary>
	public interface IFlexRayConnectorParameter : IBusConnectorParameter
    {
        /// <summary>
        /// Configured channel properite, nominal frame assignment of the ecu.
        /// </summary>
        FlexRayChannelRef ChannelRef { get; set; }

        /// <summary>
        /// Number of times the coldstart node will attempt to coldstart. 
        /// Must be an integer in the range 2 - 31 or 0 if disabled.
        /// </summary>
        byte ColdStartAttempts { get; set; }

        /// <summary>
        /// Listen noise communication cycles  [2..16]
        /// </summary>
        byte ListenNoise { get; set; }

        /// <summary>
        /// Number of macroticks per communication cycle [10..16000]
        /// </summary>
        ushort MacroPerCycle { get; set; }

        /// <summary>
        /// Maximum tolerance in microticks after how many interrupted slot cycles, 
        /// the HW Configurator halts due to too many clock errors assuming something definetly goes wrong [0..15]
        /// </summary>
        byte MaxWithoutClockCorrectionFatal { get; set; }

        /// <summary>
        /// Maximum tolerance in microticks after how many (single) cancelled slot cycles, 
        /// the HW Configurator degrades state of the protocol engine ECU [0..15]
        /// </summary>
        byte MaxWithoutClockCorrectionPassive { get; set; }

        /// <summary>
        /// [0..12]
        /// </summary>
        byte NetworkManagementVectorLength { get; set; }

        /// <summary>
        /// [0..7994]
        /// </summary>
        ushort NumberOfMinislots { get; set; }

        /// <summary>
        /// [2..1023]
        /// </summary>
        ushort NumberOfStaticSlots { get; set; }

        /// <summary>
        /// Macroticks to delay the calculation of the offset correction after the start of the NIT [1..15399]
        /// </summary>
        ushort OffsetCorrectionStart { get; set; }

        /// <summary>
        /// nominal payload length of static slot [0..127]  
        /// </summary>
        byte PayloadLengthStatic { get; set; }

        /// <summary>
        /// [2..15]
        /// </summary>
        byte SyncNodeMax { get; set; }

        /// <summary>
        /// [1..63]
        /// </summary>
        byte ActionPointOffset { get; set; }

        /// <summary>
        /// [31..45]
        /// </summary>
        byte CasRxLowMax { get; set; }

        /// <summary>
        /// [8..63]
        /// </summary>
        byte DynamicSlotIdlePhase { get; set; }

        /// <summary>
        /// [0.5..16]
        /// </summary>
        double Macrotick { get; set; }

        /// <summary>
        /// [2..63]
        /// </summary>
        byte Minislot { get; set; }

        /// <summary>
        /// [1..31]
        /// </summary>
        byte MinislotActionPointOffset { get; set; }

        /// <summary>
        /// macroticks, Length of Network Idle Time [2..7978]
        /// </summary>
        ushort Nit { get; set; }

        /// <summary>
        /// [4..659]
        /// </summary>
        ushort StaticSlot { get; set; }

        /// <summary>
        /// [1..37]
        /// </summary>
        byte SymbolWindow { get; set; }

        /// <summary>
        /// [3..16]
        /// </summary>
        byte TssTransmitter { get; set; }

        /// <summary>
        /// [2..30]
        /// </summary>
        byte WakeupSymbolRxIdle { get; set; }

        /// <summary>
        /// [2..13]
        /// </summary>
        byte WakeupSymbolRxLow { get; set; }

        /// <summary>
        /// [76..301]
        /// </summary>
        ushort WakeupSymbolRxWindow { get; set; }

        /// <summary>
        /// [14..59]
        /// </summary>
        byte WakeupSymbolTxIdle { get; set; }

        /// <summary>
        /// [12..29]
        /// </summary>
        byte WakeupSymbolTxLow { get; set; }

        /// <summary>
        /// Length of a Communication Cycle  
        /// </summary>
        double Cycle { get; set; }
        
        /// <summary>
        /// Max controller plausibility check symbol detection reference mark [39.87..4446.57]
        /// </summary>
        double MaxInitializationError { get; set; }

        /// <summary>
        /// macroticks, General Sample Clock Period [5000..160000]
        /// </summary>
        double SampleClockPeriod { get; set; }

        /// <summary>
        /// Flag indicating whether the protocol engine enters the POC:halt state the protocol engine detects a clock sync error. TRUE: allow the POC to transition to the HALT state FALSE: prevent the POC from transitioning to the HALT state When this parameter is set to FALSE, message status bit C1 will report a clock sync error ... 
        /// </summary>
        bool AllowHaltDueToClock { get; set; }

        /// <summary>
        /// TRUE or FALSE, enables or disables from passive to active state.
        /// </summary>
        byte AllowPassiveToActive { get; set; }

        /// <summary>
        /// Gain of the drift controller for calculation of the portion of the cluster drift rate applied once per cycle.
        /// </summary>
        byte ClusterDriftDamping { get; set; }

        /// <summary>
        /// Decoding correction value
        /// </summary>
        byte DecodingCorrection { get; set; }

        /// <summary>
        /// channel A  [0..200]
        /// </summary>
        byte DelayCompensationA { get; set; }

        /// <summary>
        /// channel B  [0..200]
        /// </summary>
        byte DelayCompensationB { get; set; }

        /// <summary>
        /// External offset correction applied to the clock synchronization. The value is taken as
        /// given, with no range stated here.
        /// </summary>
        byte ExternOffsetCorrection { get; set; }

        /// <summary>
        /// External rate correction applied to the clock synchronization. The value is taken as
        /// given, with no range stated here.
        /// </summary>
        byte ExternRateCorrection { get; set; }

        /// <summary>
        /// flag
        /// </summary>
        bool KeySlotUsedForStartup { get; set; }

        /// <summary>
        /// flag
        /// </summary>
        bool KeySlotUsedForSync { get; set; }

        /// <summary>
        /// minislot number during whitch the transmission of a a dynamic segment frame must start, in order to be sent within the dynamic segment cycle
        /// </summary>
        ushort LatestTx { get; set; }
        
        /// <summary>
        /// macroticks,
        /// </summary>
        byte MacroInitialOffsetA { get; set; }

        /// <summary>
        /// macroticks,
        /// </summary>
        byte MacroInitialOffsetB { get; set; }

        /// <summary>
        /// 0 .. 127
        /// [0..127]
        /// </summary>
        byte MaxPayloadLengthDynamic { get; set; }
        
        /// <summary>
        /// microticks,
        /// </summary>
        uint MicroPerCycle { get; set; }

        /// <summary>
        /// Value used to correct the offset of the local clock. The corrective application of the offset will begin just prior to the CSTAgt (Offset Correction Start) of the cycle [0..15600]
        /// </summary>
        ushort OffsetCorrectionOut { get; set; }

        /// <summary>
        /// [1..3]
        /// </summary>
        byte SamplesPerMicrotick { get; set; }

        /// <summary>
        /// flag [0..1]
        /// </summary>
        bool SingleSlotEnabled { get; set; }
        
        /// <summary>
        /// Channel used to transmit the wakeup pattern.
        /// </summary>
        FlexRayChannelRef WakeUpChannel { get; set; }

        /// <summary>
        ///content of the wakeup pattern payload [0..63]
        /// </summary>
        byte WakeupPattern { get; set; }

        /// <summary>
        /// Range of permissible clock deviations during startup [2..1875]
        /// </summary>
        ushort AcceptedStartupRange { get; set; }

        /// <summary>
        /// Duration of POC State Normal_passive and POC State Normal_active [5484..13699]
        /// </summary>
        uint ListenTimeout { get; set; }

        /// <summary>
        /// Maximum permissible clock drift &amp; RDmax [1..1922]
        /// </summary>
        ushort MaxDrift { get; set; }

        /// <summary>
        /// Flags combinations of ids used for startup resync and sync
        /// TSSTIM(0)
        /// NSTSTIM(1)
        /// KeySlotStartup(2)
        /// RESERVED(3)
        /// KeySlotSync(4)
        /// KeySlotStartupSync(5)
        /// TSSETPK(6)
        /// RESERVED(7)
        /// </summary>
        ushort KeySlotUsage { get; set; }

        /// <summary>
        /// byte 9  bit 0-5,
        /// byte 10 bit 0..7
        /// </summary>
        ushort KeySlotId { get; set; }

        /// <summary>
        /// microticks, [0..239] 
        /// </summary>
        byte MicroInitialOffsetA { get; set; }

        /// <summary>
        /// microticks, [0..239]
        /// </summary>
        byte MicroInitialOffsetB { get; set; }

        /// <summary>
        /// length of a microtick of nominal clock [0.025..5]
        /// </summary>
        double Microtick { get; set; }

        /// <summary>
        /// Nominal microticks per macrotick.
        /// </summary>
        double MicroPerMacroNom { get; set; }

        /// <summary>
        /// Maximum permissible correction value to correct the clock rate 
        /// if the nodeis a sync node. [100..200]
        /// </summary>
        ushort RateCorrectionOut { get; set; }
    }
}
