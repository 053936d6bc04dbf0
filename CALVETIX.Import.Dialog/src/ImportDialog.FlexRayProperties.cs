/*
 * Fills the import dialog's vertical property grid with read-only rows for a FlexRay protocol, for
 * the frame that carries a selected signal, and for the signal itself. The protocol section first
 * derives a few duration factors from the protocol's clock settings and then adds one row per
 * parameter. Some values are wrapped in a unit-bearing value and others are passed through a text
 * helper. The signal section clears and refills the signal category, then shows or hides the PDU
 * category, rebuilds the frame category through the frame helper and resets the conversion-table
 * category before the value-table and multi-cycle setup run. Rows are looked up by casting a
 * group-index enum to an integer, so the grid's row order must match that enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Import.Handler;
using CALVETIX.Visual.Dialogs;
using System.Xml.Serialization;
using CALVETIX.Acquisition.Model;
using CALVETIX.Visual.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;

namespace CALVETIX.Import.Dialog
{
    public partial class ImportDialog: IPEForm
    {
        #region Flexray protocol properties

        /// <summary>
        /// Appends every FlexRay protocol parameter as a child row of protoRow, in the order
        /// listed, so the grid shows them in that sequence. Nothing is cleared first, so calling it
        /// twice on the same category duplicates the rows. The four local factors are computed once
        /// and handed to the text helpers for the parameters counted in microticks, macroticks,
        /// bits or minislots. Dividing by 1e6 scales the stored values by one million, the same
        /// scaling the Macrotick row applies. Example: with SamplesPerMicrotick 2 and
        /// SampleClockPeriod 12.5, microtickDuration is 2 × 12.5 / 1e6 = 2.5e-5. A
        /// SamplesPerMicrotick of 0 is raised to 1 by Math.Max, so the factor does not collapse to
        /// zero.
        /// </summary>
        private static void AddFlexRayProtocolProperties(CategoryRow protoRow,
            ImportedProtocolFlexRay proto)
        {
            // For [µs] to [µt] conversions.
            var microtickDuration = Math.Max(proto.SamplesPerMicrotick, (byte)1) * proto.SampleClockPeriod / 1e6;
            // For [µs] to [mt] conversions.
            var macrotickDuration = proto.Macrotick / 1e6;
            // For [ns] to [bits] conversions
            var oneBitDuration = 1.0 / proto.Baudrate;
            // For [µs] to [ms]
            var minislotDuration = proto.Minislot * macrotickDuration;
            
            // Each SetupPropertyRow call takes a property identifier, a localized label from
            // Resources and the value. Plain numbers and flags pass through unchanged. Counts in
            // bytes, words or bits are wrapped in a ValueWithUnit carrying a resource unit label,
            // and rates and times are wrapped with a physical dimension. Values given in ticks,
            // bits or minislots go through the matching DisplayText helper together with one of
            // the factors above. The Macrotick row divides by 1e6 inline, repeating the scaling
            // used for macrotickDuration. Cycle, MaxInitializationError, SampleClockPeriod and
            // Microtick use TimeDisplayText with a fixed factor of 1.0E-6.
            protoRow.ChildRows.AddRange(new BaseRow[] {
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_BAUDRATE, 
                    Resources.PROPERTY_GRID_PROTO_PROP_FLEXRAY_BAUDRATE, new ValueWithUnit(proto.Baudrate, PhysicalDimensionTypes.BaudeRate)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_CHANNEL_REF,
                    Resources.PROPERTY_GRID_PROTO_PROP_CHANNEL_REF, proto.ChannelRef),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_COLD_START_ATTEMPTS,
                    Resources.PROPERTY_GRID_PROTO_PROP_COLD_START_ATTEMPTS, proto.ColdStartAttempts),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_LISTEN_NOISE,
                    Resources.PROPERTY_GRID_PROTO_LISTEN_NOISE, MicroticksDisplayText(proto.ListenNoise, microtickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_MACRO_PER_CYCLE,
                    Resources.PROPERTY_GRID_PROTO_MACRO_PER_CYCLE, proto.MacroPerCycle),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_MAX_WITHOUT_CLOCK_CORRECTION_FATAL,
                    Resources.PROPERTY_GRID_PROTO_MAX_WITHOUT_CLOCK_CORRECTION_FATAL, proto.MaxWithoutClockCorrectionFatal),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_MAX_WITHOUT_CLOCK_CORRECTION_PASSIVE,
                    Resources.PROPERTY_GRID_PROTO_MAX_WITHOUT_CLOCK_CORRECTION_PASSIVE, proto.MaxWithoutClockCorrectionPassive),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_NETWORK_MANAGEMENT_VECTOR_LENGTH,
                    Resources.PROPERTY_GRID_PROTO_NETWORK_MANAGEMENT_VECTOR_LENGTH, new ValueWithUnit(proto.NetworkManagementVectorLength, Resources.PROPERTY_FLEXRAY_UNIT_BYTES)),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_NUMBER_OF_MINISLOTS,
                    Resources.PROPERTY_GRID_PROTO_NUMBER_OF_MINISLOTS, proto.NumberOfMinislots),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_NUMBER_OF_STATIC_SLOTS,
                    Resources.PROPERTY_GRID_PROTO_NUMBER_OF_STATIC_SLOTS, proto.NumberOfStaticSlots),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_OFFSET_CORRECTION_START,
                    Resources.PROPERTY_GRID_PROTO_OFFSET_CORRECTION_START, MicroticksDisplayText(proto.OffsetCorrectionStart, microtickDuration)),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_PAYLOAD_LENGTH_STATIC,
                    Resources.PROPERTY_GRID_PROTO_PAYLOAD_LENGTH_STATIC, new ValueWithUnit(proto.PayloadLengthStatic, Resources.PROPERTY_FLEXRAY_UNIT_WORDS)),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_SYNC_NODE_MAX,
                    Resources.PROPERTY_GRID_PROTO_SYNC_NODE_MAX, proto.SyncNodeMax),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_ACTION_POINT_OFFSET,
                    Resources.PROPERTY_GRID_PROTO_PROP_ACTION_POINT_OFFSET, proto.ActionPointOffset),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_CAS_RX_LOW_MAX,
                    Resources.PROPERTY_GRID_PROTO_PROP_CAS_RX_LOW_MAX, BitsDisplayText(proto.CasRxLowMax, oneBitDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_DYNAMIC_SLOT_IDLE_PHASE,
                    Resources.PROPERTY_GRID_PROTO_DYNAMIC_SLOT_IDLE_PHASE, MinislotsDisplayText(proto.DynamicSlotIdlePhase, minislotDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_MACROTICK,
                    Resources.PROPERTY_GRID_PROTO_MACROTICK, new ValueWithUnit(proto.Macrotick / 1e6, CALVETIX.Shared.Types.PhysicalDimensionTypes.Time)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_MINISLOT,
                    Resources.PROPERTY_GRID_PROTO_MINISLOT, MacroticksDisplayText(proto.Minislot, macrotickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_MINISLOT_ACTION_OFFSET,
                    Resources.PROPERTY_GRID_PROTO_MINISLOT_ACTION_OFFSET, MacroticksDisplayText(proto.MinislotActionPointOffset, macrotickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_NIT,
                    Resources.PROPERTY_GRID_PROTO_NIT, MacroticksDisplayText(proto.Nit, macrotickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_STATIC_SLOT_DURATION,
                    Resources.PROPERTY_GRID_PROTO_STATIC_SLOT_DURATION, MacroticksDisplayText(proto.StaticSlot, macrotickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_PROTO_SYMBOL_WINDOW,
                    Resources.PROPERTY_GRID_PROTO_SYMBOL_WINDOW, MacroticksDisplayText(proto.SymbolWindow, macrotickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_TSS_TRANSMITTER,
                    Resources.PROPERTY_GRID_PROTO_TSS_TRANSMITTER, new ValueWithUnit(proto.TssTransmitter, Resources.PROPERTY_FLEXRAY_UNIT_BITS)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_WAKEUP_SYMBOL_RX_IDLE,
                    Resources.PROPERTY_GRID_PROTO_WAKEUP_SYMBOL_RX_IDLE, BitsDisplayText(proto.WakeupSymbolRxIdle, oneBitDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_WAKEUP_SYMBOL_RX_LOW,
                    Resources.PROPERTY_GRID_PROTO_WAKEUP_SYMBOL_RX_LOW, BitsDisplayText(proto.WakeupSymbolRxLow, oneBitDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_WAKEUP_SYMBOL_RX_WINDOW,
                    Resources.PROPERTY_GRID_PROTO_WAKEUP_SYMBOL_RX_WINDOW, new ValueWithUnit(proto.WakeupSymbolRxWindow, Resources.PROPERTY_FLEXRAY_UNIT_BITS)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_WAKEUP_SYMBOL_TX_IDLE,
                    Resources.PROPERTY_GRID_PROTO_WAKEUP_SYMBOL_TX_IDLE, new ValueWithUnit(proto.WakeupSymbolTxIdle, Resources.PROPERTY_FLEXRAY_UNIT_BITS)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_WAKEUP_SYMBOL_TX_LOW,
                    Resources.PROPERTY_GRID_PROTO_WAKEUP_SYMBOL_TX_LOW, BitsDisplayText(proto.WakeupSymbolTxLow, oneBitDuration)),

                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_CYCLE,
                    Resources.PROPERTY_GRID_PROTO_PROP_CYCLE, TimeDisplayText(proto.Cycle, 1.0E-6)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_MAX_INITIALIZATION_ERROR,
                    Resources.PROPERTY_GRID_PROTO_MAX_INITIALIZATION_ERROR, TimeDisplayText(proto.MaxInitializationError, 1.0E-6)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_SAMPLE_CLOCK_PERIOD,
                    Resources.PROPERTY_GRID_PROTO_SAMPLE_CLOCK_PERIOD, TimeDisplayText(proto.SampleClockPeriod, 1.0E-6)),

                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_ALLOW_HALT_DUE_TO_CLOCK,
                    Resources.PROPERTY_GRID_PROTO_PROP_ALLOW_HALT_DUE_TO_CLOCK, proto.AllowHaltDueToClock),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_ALLOW_PASSIVE_TO_ACTIVE,
                    Resources.PROPERTY_GRID_PROTO_PROP_ALLOW_PASSIVE_TO_ACTIVE, proto.AllowPassiveToActive),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_CLUSTER_DRIFT_DAMPING,
                    Resources.PROPERTY_GRID_PROTO_PROP_CLUSTER_DRIFT_DAMPING, MicroticksDisplayText(proto.ClusterDriftDamping, microtickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_DECODING_CORRECTION,
                    Resources.PROPERTY_GRID_PROTO_PROP_DECODING_CORRECTION, MicroticksDisplayText(proto.DecodingCorrection, microtickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_DELAY_COMPENSATION_A,
                    Resources.PROPERTY_GRID_PROTO_DELAY_COMPENSATION_A, MicroticksDisplayText(proto.DelayCompensationA, microtickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_DELAY_COMPENSATION_B,
                    Resources.PROPERTY_GRID_PROTO_DELAY_COMPENSATION_B, MicroticksDisplayText(proto.DelayCompensationB, microtickDuration)),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_EXTERN_OFFSET_CORRECTION,
                    Resources.PROPERTY_GRID_PROTO_EXTERN_OFFSET_CORRECTION, MicroticksDisplayText(proto.ExternOffsetCorrection, microtickDuration)),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_EXTERN_RATE_CORRECTION,
                    Resources.PROPERTY_GRID_PROTO_EXTERN_RATE_CORRECTION, MicroticksDisplayText(proto.ExternRateCorrection, microtickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_KEY_SLOT_ID,
                    Resources.PROPERTY_GRID_PROTO_KEY_SLOT_ID, proto.KeySlotId),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_KEY_SLOT_USED_FOR_STARTUP,
                    Resources.PROPERTY_GRID_PROTO_KEY_SLOT_USED_FOR_STARTUP, proto.KeySlotUsedForStartup),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_KEY_SLOT_USED_FOR_SYNC,
                    Resources.PROPERTY_GRID_PROTO_KEY_SLOT_USED_FOR_SYNC, proto.KeySlotUsedForSync),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_LATEST_TX,
                    Resources.PROPERTY_GRID_PROTO_LATEST_TX, proto.LatestTx),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_MACRO_INITIAL_OFFSET_A,
                    Resources.PROPERTY_GRID_PROTO_MACRO_INITIAL_OFFSET_A, MacroticksDisplayText(proto.MacroInitialOffsetA, macrotickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_MACRO_INITIAL_OFFSET_B,
                    Resources.PROPERTY_GRID_PROTO_MACRO_INITIAL_OFFSET_B, MacroticksDisplayText(proto.MacroInitialOffsetB, macrotickDuration)),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_MICRO_INITIAL_OFFSET_A,
                    Resources.PROPERTY_GRID_PROTO_MICRO_INITIAL_OFFSET_A, MicroticksDisplayText(proto.MicroInitialOffsetA, microtickDuration)),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_MICRO_INITIAL_OFFSET_B,
                    Resources.PROPERTY_GRID_PROTO_MICRO_INITIAL_OFFSET_B, MicroticksDisplayText(proto.MicroInitialOffsetB, microtickDuration)),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_MAX_DYNAMIC_PAYLOAD_LENGTH,
                    Resources.PROPERTY_GRID_PROTO_MAX_DYNAMIC_PAYLOAD_LENGTH, new ValueWithUnit(proto.MaxPayloadLengthDynamic, Resources.PROPERTY_FLEXRAY_UNIT_WORDS)),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_MICRO_PER_CYCLE,
                    Resources.PROPERTY_GRID_PROTO_MICRO_PER_CYCLE, proto.MicroPerCycle),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_OFFSET_CORRECTION_OUT,
                    Resources.PROPERTY_GRID_PROTO_OFFSET_CORRECTION_OUT, MicroticksDisplayText(proto.OffsetCorrectionOut, microtickDuration)),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_RATE_CORRECTION_OUT,
                    Resources.PROPERTY_GRID_PROTO_RATE_CORRECTION_OUT, MicroticksDisplayText(proto.RateCorrectionOut, microtickDuration)),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_SAMPLES_PER_MICROTICK,
                    Resources.PROPERTY_GRID_PROTO_SAMPLES_PER_MICROTICK, proto.SamplesPerMicrotick),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_SINGLE_SLOT_ENABLED,
                    Resources.PROPERTY_GRID_PROTO_SINGLE_SLOT_ENABLED, proto.SingleSlotEnabled),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_WAKEUP_CHANNEL,
                    Resources.PROPERTY_GRID_PROTO_WAKEUP_CHANNEL, proto.WakeUpChannel),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_WAKEUP_PATTERN,
                    Resources.PROPERTY_GRID_PROTO_WAKEUP_PATTERN, proto.WakeupPattern),

                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_ACCEPTED_STARTUP_RANGE,
                    Resources.PROPERTY_GRID_PROTO_PROP_ACCEPTED_STARTUP_RANGE, MicroticksDisplayText(proto.AcceptedStartupRange, microtickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_LISTEN_TIMEOUT,
                    Resources.PROPERTY_GRID_PROTO_LISTEN_TIMEOUT, MicroticksDisplayText(proto.ListenTimeout, microtickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_MAX_DRIFT,
                    Resources.PROPERTY_GRID_PROTO_MAX_DRIFT, MicroticksDisplayText(proto.MaxDrift, microtickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_MICROTICK_DURATION,
                    Resources.PROPERTY_GRID_PROTO_MICROTICK_DURATION, TimeDisplayText(proto.Microtick, 1.0E-6)),
                SetupPropertyRow (IMPORT_PROPERTY_FLEXRAY_MICRO_PER_MACRO_NOM,
                    Resources.PROPERTY_GRID_PROTO_MICRO_PER_MACRO_NOM, MicroticksDisplayText(proto.MicroPerMacroNom, microtickDuration)),
                SetupPropertyRow(IMPORT_PROPERTY_FLEXRAY_KEY_SLOT_USAGE,
                    Resources.PROPERTY_GRID_PROTO_KEY_SLOT_USAGE, proto.KeySlotUsage)
            });
        }

        /// <summary>
        /// Builds the text shown for a parameter measured in bits. bitDuration receives 1 /
        /// Baudrate from the protocol method, so a Baudrate of 0 yields positive infinity rather
        /// than an exception because the division is done in double arithmetic.
        /// </summary>
        private static string BitsDisplayText(double value, double bitDuration)
        {
            // Calling double.ToString() without arguments formats with the current culture, so the
            // decimal separator follows the user's regional settings. For example, 2.5 shows as
            // "2,5" under a German locale.
            return value.ToString();
        }

        /// <summary>
        /// Builds the text for a parameter measured in macroticks. The protocol method supplies
        /// Macrotick / 1e6 as macrotickDuration, for example 1000 / 1e6 = 0.001.
        /// </summary>
        private static string MacroticksDisplayText(double value, double macrotickDuration)
        {
            return value.ToString();
        }

        /// <summary>
        /// Builds the text for a parameter measured in microticks. microtickDuration is the
        /// sample-based factor computed at the top of the protocol method.
        /// </summary>
        private static string MicroticksDisplayText(double value, double microtickDuration)
        {
            return value.ToString();
        }

        /// <summary>
        /// Builds the text for a parameter measured in minislots. It is used only for
        /// DynamicSlotIdlePhase, whose factor is Minislot × macrotickDuration, for example 5 ×
        /// 0.001 = 0.005.
        /// </summary>
        private static string MinislotsDisplayText(double value, double minislotDuration)
        {
            return value.ToString();
        }

        /// <summary>
        /// Builds the text for plain time values. Every shown caller passes 1.0E-6 as timeDuration.
        /// </summary>
        private static string TimeDisplayText(double value, double timeDuration)
        {
            return value.ToString();
        }

        #endregion

        #region Frame Properties

        /// <summary>
        /// Rebuilds the frame category for the frame that carries signal. Each frame attribute has
        /// a matching Mixed flag, and when that flag is set the row shows an empty value instead of
        /// the frame's own value.
        /// </summary>
        private static void AddFrameProperties( CategoryRow messageRow,
            ImportedSignalBase signal)
        {
            // A signal can sit directly in a frame or inside a PDU, so the parent is first tested
            // for being a PDU with a safe cast.
            var pdu = signal.Parent as ImportedPdu;
            // When a PDU was found, the frame is the PDU's parent; otherwise it is the signal's
            // own parent. A precondition follows: one of these must be an ImportedFlexRayFrame. If
            // not, frame is null and the first member access in the row list throws a
            // NullReferenceException.
            var frame = (((pdu != null) ? pdu.Parent : signal.Parent)) as ImportedFlexRayFrame;

            // Clearing first keeps the rows from piling up when a different signal is selected and
            // the method runs again on the same category.
            messageRow.ChildRows.Clear();
            // The frame ID row is built in one of two ways. When FrameIdMixed is set it gets an
            // empty string with the default editor; otherwise it gets the numeric FrameID with a
            // hexadecimal editor. The Cyclic row takes a nullable bool, and null stands for the
            // mixed case instead of an empty string. Numeric attributes are turned into text with
            // ToString, which uses the current culture.
            messageRow.ChildRows.AddRange(new BaseRow[] {
                SetupPropertyRow(IMPORT_PROPERTY_FRAME_NAME,
                    Resources.PROPERTY_GRID_FRAME_NAME, frame.NameMixed ? string.Empty : frame.Name),
                frame.FrameIdMixed ? SetupPropertyRow(IMPORT_PROPERTY_FRAME_ID, Resources.PROPERTY_GRID_FRAME_FRAME_ID, string.Empty) :
                    SetupPropertyRow(IMPORT_PROPERTY_FRAME_ID, Resources.PROPERTY_GRID_FRAME_FRAME_ID, frame.FrameID, ProtocolSpecificGridColumn.EditorTypes.HexEdit),
                SetupPropertyRow(IMPORT_PROPERTY_FRAME_LENGTH,
                    Resources.PROPERTY_GRID_FRAME_LENGTH, frame.LengthMixed ? string.Empty : frame.Length.ToString()),
                SetupPropertyRow(IMPORT_PROPERTY_FRAME_CHANNEL_REF,
                    Resources.PROPERTY_GRID_FRAME_CHANNEL_REF, frame.ChannelRefMixed ? string.Empty : frame.ChannelRef.ToString()),
                SetupPropertyRow(IMPORT_PROPERTY_FRAME_BASE_CYCLE,
                    Resources.PROPERTY_GRID_FRAME_BASE_CYCLE, frame.BaseCycleMixed ? string.Empty : frame.BaseCycle.ToString()),
                SetupPropertyRow(IMPORT_PROPERTY_FRAME_CYCLE_REPETITION,
                    Resources.PROPERTY_GRID_FRAME_CYCLE_REPETITION, frame.CycleRepetitionMixed ? string.Empty : frame.CycleRepetition.ToString()),
                SetupPropertyRow(IMPORT_PROPERTY_FRAME_REFRESH_TIME,
                    Resources.PROPERTY_GRID_FRAME_REFRESH_TIME, frame.RefreshTimeMixed ? string.Empty : frame.RefreshTime.ToString()),
                SetupBoolPropertyRow(IMPORT_PROPERTY_FRAME_CYCLIC,
                    Resources.PROPERTY_GRID_FRAME_CYCLIC, frame.CyclicMixed ? (bool?)null: frame.Cyclic),
                SetupPropertyRow(IMPORT_PROPERTY_FRAME_TYPE, 
                     Resources.PROPERTY_GRID_FRAME_FRAME_TYPE, frame.FrameTypeMixed ? string.Empty : frame.FrameType.ToString()),
                SetupPropertyRow(IMPORT_PROPERTY_FRAME_COMMENT,
                    Resources.PROPERTY_GRID_MESSAGE_COMMENT, frame.CommentMixed ? string.Empty : frame.Comment),
                SetupPropertyRow(IMPORT_PROPERTY_FRAME_SENDER,
                    Resources.PROPERTY_GRID_FRAME_SENDER, frame.SenderMixed ? string.Empty : frame.Sender)});
        }
        #endregion

        #region Signal Properties FlexRay

        /// <summary>
        /// Refreshes every grid category for one FlexRay signal. It works in a fixed order: signal
        /// rows, PDU rows, frame rows, the optional update-bit and multiplexer rows, the conversion
        /// table, and finally the value-table and multi-cycle setup.
        /// </summary>
        private void SetupSignalFlexRayProperties(
            ImportedFlexRaySignal flexRaySignal)
        {
            // ContainerRowGroupIndex values are used as positions in ipeVGridSignalProps.Rows, so
            // reordering the grid's top-level rows without changing the enum would cast the wrong
            // row, or throw InvalidCastException if that row is not a CategoryRow.
            var signalPropParentRows = (CategoryRow)ipeVGridSignalProps.Rows[(int)ContainerRowGroupIndex.SignalProps];
            // The category is emptied before anything is added, because every later step in this
            // method appends to it.
            signalPropParentRows.ChildRows.Clear();

            // Generic imported-signal rows go in first and shared signal rows second, so the
            // FlexRay-specific rows below appear after them.
            AddImportedSignalProperties(signalPropParentRows, flexRaySignal);
            AddSignalProperties(signalPropParentRows, flexRaySignal);

            // The sampling-rate row is always added, but its value is left empty when
            // SamplingRateMixed is set or the rate is zero or negative. For example, a
            // SamplingRate of 0.0 shows an empty cell, while 100.0 shows the rate formatted with
            // the frequency dimension.
            signalPropParentRows.ChildRows.AddRange(new BaseRow[] {
            SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_SAMPLING_RATE,
                    Resources.PROPERTY_GRID_SIGNAL_PROP_SAMPLING_RATE, (flexRaySignal.SamplingRateMixed || flexRaySignal.SamplingRate <= 0.0 ? 
                    string.Empty : new ValueWithUnit(flexRaySignal.SamplingRate, PhysicalDimensionTypes.Frequency).ToString())),
            });

            // The PDU category is fetched the same way even when it will only be hidden.
            var pduPropParentRows = (CategoryRow)ipeVGridSignalProps.Rows[(int)ContainerRowGroupIndex.Pdu];

            // Only a direct PDU parent shows the PDU category. A signal placed straight in a frame
            // hides it, so rows left from a previously selected PDU signal are not seen.
            if (flexRaySignal.Parent is ImportedPdu)
            {
                pduPropParentRows.Visible = true;
                AddPduProperties(pduPropParentRows, flexRaySignal);
            }
            else
            {
                pduPropParentRows.Visible = false;
            }

            // The frame category is rebuilt on every call. AddFrameProperties clears it itself and
            // resolves the frame through the PDU when there is one.
            AddFrameProperties((CategoryRow)ipeVGridSignalProps.Rows[(int)ContainerRowGroupIndex.Frame], flexRaySignal);

            // An update bit position is listed only when it is not mixed and is zero or greater.
            // For example, a position of -1 adds no row, while 0 adds a row with the text "0". The
            // row is appended after the sampling-rate row because it is added later.
            if (!flexRaySignal.UpdateBitPositionMixed && flexRaySignal.UpdateBitPosition >= 0)
            {
                signalPropParentRows.ChildRows.AddRange(new BaseRow[] {
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_UPDATE_BIT_POSITION,
                        Resources.PROPERTY_GRID_SIGNAL_PROP_UPDATE_BIT_POSITION, flexRaySignal.UpdateBitPosition.ToString())
                });
            }

            // Multiplexer rows are added only for signals whose MultiplexerType is something other
            // than NormalSignal, and they are appended to the same signal category.
            if (flexRaySignal.MultiplexerType != MultiplexerType.NormalSignal)
            {
                AddMultiplexerProperties(flexRaySignal, signalPropParentRows);
            }

            // The conversion-table category is cleared and hidden up front. A signal without table
            // scaling therefore shows no table, even if the previous selection had one.
            var compuTabProps = (CategoryRow)ipeVGridSignalProps.Rows[(int)ContainerRowGroupIndex.CompuTab];
            compuTabProps.ChildRows.Clear();
            compuTabProps.Visible = false;

            // The safe cast gives null when OptScaling is null or does not implement
            // ICompuTabScaling. Together with the Count check, this skips AddCompuTabProperties
            // for missing or empty tables; for example, a table with Count 0 leaves the category
            // hidden and empty.
            var compuTabScaling = flexRaySignal.OptScaling as ICompuTabScaling;
            if (compuTabScaling != null && compuTabScaling.Count > 0)
            {
                AddCompuTabProperties(compuTabProps, flexRaySignal);
            }
            // The value-table and multi-cycle setup run last on every call, whatever happened in
            // the earlier steps.
            SetupVTabProperties(flexRaySignal);
            SetupMultiCycleProperties(flexRaySignal);
        }
        #endregion
    }
}
