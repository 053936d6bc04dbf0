/*
 * Carries FlexRay cluster settings together with a FibexFile path and the generic bus connector
 * members. It derives from IBusConnectorParameter rather than IFlexRayConnectorParameter, so the
 * members below are separate declarations that only share names with that interface, and their
 * value ranges are documented there. Code that copies values between the two must map each member
 * by hand.
 */
using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Describes a FlexRay connector with its cluster parameters, as imported from an external definition file.
	/// </summary>
	public interface IFlexRayConnectorImporter : IBusConnectorImporter, IBusConnector, IConnector, ISignalList, IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject, IMLogConnector, IBusConnectorParameter
    {
        /// <summary>
        /// Path to a external definition file describing cluster parameters of FlexRay network (*.xml)
        /// </summary>
        string FibexFile { get; set; }

        /// <summary>
        /// Same FlexRayChannelRef type as in the parameter interface, so it can be assigned across
        /// directly.
        /// </summary>
        FlexRayChannelRef ChannelRef { get; set; }
        byte ColdStartAttempts { get; set; }
        byte ListenNoise { get; set; }
        ushort MacroPerCycle { get; set; }
        byte MaxWithoutClockCorrectionFatal { get; set; }
        byte MaxWithoutClockCorrectionPassive { get; set; }
        byte NetworkManagementVectorLength { get; set; }
        ushort NumberOfMinislots { get; set; }
        ushort NumberOfStaticSlots { get; set; }
        ushort OffsetCorrectionStart { get; set; }
        byte PayloadLengthStatic { get; set; }
        byte SyncNodeMax { get; set; }
        byte ActionPointOffset { get; set; }
        byte CasRxLowMax { get; set; }
        byte DynamicSlotIdlePhase { get; set; }
        /// <summary>
        /// A double, matching the parameter interface, where its range is given as 0.5 to 16.
        /// </summary>
        double Macrotick { get; set; }
        byte Minislot { get; set; }
        byte MinislotActionPointOffset { get; set; }
        ushort Nit { get; set; }
        ushort StaticSlot { get; set; }
        byte SymbolWindow { get; set; }
        byte TssTransmitter { get; set; }
        byte WakeupSymbolRxIdle { get; set; }
        byte WakeupSymbolRxLow { get; set; }
        ushort WakeupSymbolRxWindow { get; set; }
        byte WakeupSymbolTxIdle { get; set; }
        byte WakeupSymbolTxLow { get; set; }
        /// <summary>
        /// A ushort here but a double in IFlexRayConnectorParameter, so copying from there needs an
        /// explicit cast that drops any fractional part.
        /// </summary>
        ushort Cycle { get; set; }
        double MaxInitializationError { get; set; }
        double SampleClockPeriod { get; set; }
        bool AllowHaltDueToClock { get; set; }
        /// <summary>
        /// A byte flag here, as in the parameter interface, unlike the bool flags around it.
        /// </summary>
        byte AllowPassiveToActive { get; set; }
        byte ClusterDriftDamping { get; set; }
        byte DecodingCorrection { get; set; }
        byte DelayCompensationA { get; set; }
        byte DelayCompensationB { get; set; }
        byte ExternOffsetCorrection { get; set; }
        byte ExternRateCorrection { get; set; }
        bool KeySlotUsedForStartup { get; set; }
        bool KeySlotUsedForSync { get; set; }
        ushort LatestTx { get; set; }
        byte MacroInitialOffsetA { get; set; }
        byte MacroInitialOffsetB { get; set; }
        byte MaxPayloadLengthDynamic { get; set; }
        uint MicroPerCycle { get; set; }
        ushort OffsetCorrectionOut { get; set; }
        byte SamplesPerMicrotick { get; set; }
        bool SingleSlotEnabled { get; set; }
        /// <summary>
        /// Spelled WakeUpChannel in the parameter interface, so any name-based mapping must account
        /// for the different casing.
        /// </summary>
        FlexRayChannelRef WakeupChannel { get; set; }
        byte WakeupPattern { get; set; }
        ushort AcceptedStartupRange { get; set; }
        uint ListenTimeout { get; set; }
        ushort MaxDrift { get; set; }
        /// <summary>
        /// Bit flags whose meaning per bit is listed on IFlexRayConnectorParameter.KeySlotUsage.
        /// </summary>
        ushort KeySlotUsage { get; set; }
        ushort KeySlotId { get; set; }
        byte MicroInitialOffsetA { get; set; }
        byte MicroInitialOffsetB { get; set; }
        double Microtick { get; set; }
        double MicroPerMacroNom { get; set; }
        ushort RateCorrectionOut { get; set; }
    }
}
