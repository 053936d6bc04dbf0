// A stand-in for the FlexRay cluster and controller settings that the AUTOSAR importer reads from
// a file, written from the import handler's (033) callers; the importer stands in without a parser, so
// nothing fills them.
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.AutosarImporter
{
    public class ArFlexRayCluster
    {
        public uint Speed { get; set; }
        public FlexRayChannelRef ChannelRef { get; set; }
        public byte ColdStartAttempts { get; set; }
        public byte ListenNoise { get; set; }
        public ushort MacroPerCycle { get; set; }
        public byte MaxWithoutClockCorrectionFatal { get; set; }
        public byte MaxWithoutClockCorrectionPassive { get; set; }
        public byte NetworkManagementVectorLength { get; set; }
        public ushort NumberOfMinislots { get; set; }
        public ushort NumberOfStaticSlots { get; set; }
        public ushort OffsetCorrectionStart { get; set; }
        public byte PayloadLengthStatic { get; set; }
        public byte SyncNodeMax { get; set; }
        public byte ActionPointOffset { get; set; }
        public byte CasRxLowMax { get; set; }
        public byte DynamicSlotIdlePhase { get; set; }
        public double MacrotickDuration { get; set; }
        public byte MinislotDuration { get; set; }
        public byte MinislotActionPointOffset { get; set; }
        public ushort NetworkIdleTime { get; set; }
        public ushort StaticSlotDuration { get; set; }
        public byte SymbolWindow { get; set; }
        public byte TransmissionStartSequenceDuration { get; set; }
        public byte WakeUpSymbolRxIdle { get; set; }
        public byte WakeUpSymbolRxLow { get; set; }
        public ushort WakeUpSymbolRxWindow { get; set; }
        public byte WakeUpSymbolTxIdle { get; set; }
        public byte WakeUpSymbolTxLow { get; set; }
        public uint Cycle { get; set; }
        public double MaxInitializationError { get; set; }
        public double SampleClockPeriod { get; set; }
    }

    public class ArFlexRayCommunicationController
    {
        public string ShortName { get; set; }
        public bool AllowHaltDueToClock { get; set; }
        public byte AllowPassiveToActive { get; set; }
        public byte ClusterDriftDamping { get; set; }
        public byte DecodingCorrection { get; set; }
        public byte DelayCompensationA { get; set; }
        public byte DelayCompensationB { get; set; }
        public byte ExternOffsetCorrection { get; set; }
        public byte ExternRateCorrection { get; set; }
        public ushort KeySlotId { get; set; }
        public bool KeySlotUsedForStartUp { get; set; }
        public bool KeySlotUsedForSync { get; set; }
        public ushort LatestTx { get; set; }
        public byte MacroInitialOffsetA { get; set; }
        public byte MacroInitialOffsetB { get; set; }
        public byte MicroInitialOffsetA { get; set; }
        public byte MicroInitialOffsetB { get; set; }
        public byte MaximumDynamicPayloadLength { get; set; }
        public uint MicroPerCycle { get; set; }
        public ushort OffsetCorrectionOut { get; set; }
        public ushort RateCorrectionOut { get; set; }
        public byte SamplesPerMicrotick { get; set; }
        public bool SingleSlotEnabled { get; set; }
        public byte WakeUpPattern { get; set; }
        public ushort AcceptedStartupRange { get; set; }
        public uint ListenTimeout { get; set; }
        public ushort MaxDrift { get; set; }
        public double MicrotickDuration { get; set; }
        public double MicroPerMacroNom { get; set; }
    }
}
