/*
 * Exposes the FlexRay parameters of a FIBEX controller element as typed read-only properties;
 * FlexRayCluster.SetRefs compares their MaxPayloadLengthDynamic to pick the cluster's
 * EcuController. Every getter except WakeupChannel passes prefixFlexRay, one element name constant
 * and a typed default to an inherited GetValueBool, GetValueByte, GetValueUshort, GetValueUint or
 * GetValueDouble helper each time it is read. Nothing is stored in the class itself, so the
 * property values depend only on the element the base class holds and on those helpers.
 */
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// FlexRay controller element.
    /// </summary>
    public class FlexRayController : FibexController
    {
        /// <summary>
        /// Every name here is a single step with no prefix of its own. Unlike the cluster's wake-up
        /// names, none of them contains a child step.
        /// </summary>
        private const string allowHaltDueToClockNodeName      = "ALLOW-HALT-DUE-TO-CLOCK";
        private const string allowPassiveToActiveNodeName     = "ALLOW-PASSIVE-TO-ACTIVE";
        private const string clusterDriftDampingNodeName      = "CLUSTER-DRIFT-DAMPING";
        private const string decodingCorrectionNodeName       = "DECODING-CORRECTION";
        private const string delayCompensationANodeName       = "DELAY-COMPENSATION-A";
        private const string delayCompensationBNodeName       = "DELAY-COMPENSATION-B";
        private const string externOffsetCorrectionNodeName   = "EXTERN-OFFSET-CORRECTION";
        private const string externRateCorrectionNodeName     = "EXTERN-RATE-CORRECTION";
        /// <summary>
        /// KeySlotId, KeySlotUsedForStartup, KeySlotUsedForSync and KeySlotUsage all read the same
        /// KEY-SLOT-USAGE element, so they differ only in how that element is converted and in
        /// their defaults.
        /// </summary>
        private const string keySlotIdNodeName                = "KEY-SLOT-USAGE";
        /// <summary>
        /// Four constants hold the same string. Editing only one of them would move that property
        /// to a different element while the other three stay on KEY-SLOT-USAGE.
        /// </summary>
        private const string keySlotUsedForStartupNodeName    = "KEY-SLOT-USAGE";
        private const string keySlotUsedForSyncNodeName       = "KEY-SLOT-USAGE";
        private const string latestTxNodeName                 = "LATEST-TX";
        private const string macroInitialOffsetANodeName      = "MACRO-INITIAL-OFFSET-A";
        private const string macroInitialOffsetBNodeName      = "MACRO-INITIAL-OFFSET-B";
        private const string microInitialOffsetANodeName      = "MICRO-INITIAL-OFFSET-A";
        private const string microInitialOffsetBNodeName      = "MICRO-INITIAL-OFFSET-B";
        /// <summary>
        /// The element is named MAX-DYNAMIC-PAYLOAD-LENGTH, so the words come in a different order
        /// than in the property name. Searching a file for the property's wording will not find the
        /// element.
        /// </summary>
        private const string maxPayloadLengthDynamicNodeName  = "MAX-DYNAMIC-PAYLOAD-LENGTH";
        private const string microPerCycleNodeName            = "MICRO-PER-CYCLE";
        private const string offsetCorrectionOutNodeName      = "OFFSET-CORRECTION-OUT";
        private const string rateCorrectionOutNodeName        = "RATE-CORRECTION-OUT";
        private const string samplesPerMicrotickNodeName      = "SAMPLES-PER-MICROTICK";
        private const string singleSlotEnabledNodeName        = "SINGLE-SLOT-ENABLED";
        private const string wakeupPatternNodeName            = "WAKE-UP-PATTERN";
        private const string acceptedStartupRangeNodeName     = "ACCEPTED-STARTUP-RANGE";
        private const string listenTimeoutNodeName            = "LISTEN-TIMEOUT";
        private const string maxDriftNodeName                 = "MAX-DRIFT";
        private const string microtickNodeName                = "MICROTICK";
        private const string microPerMacroNomNodeName         = "MICRO-PER-MACRO-NOM";
        private const string keySlotUsageNodeName             = "KEY-SLOT-USAGE";

        /// <summary>
        /// AllowHaltDueToClock defaults to true, while the other three bool values,
        /// KeySlotUsedForStartup, KeySlotUsedForSync and SingleSlotEnabled, default to false.
        /// AllowPassiveToActive is a byte with default 0, not a bool.
        /// </summary>
        private const bool   defaultAllowHaltDueToClock         = true;
        private const byte   defaultAllowPassiveToActive        = 0;
        private const byte   defaultClusterDriftDamping         = 0;
        private const byte   defaultDecodingCorrection          = 28;
        private const byte   defaultDelayCompensationA          = 1;
        private const byte   defaultDelayCompensationB          = 1;
        private const byte   defaultExternOffsetCorrection      = 0;
        private const byte   defaultExternRateCorrection        = 0;
        /// <summary>
        /// KeySlotId and KeySlotUsage both read KEY-SLOT-USAGE through GetValueUshort, yet they
        /// pass different defaults: 1 for KeySlotId and 0 for KeySlotUsage.
        /// </summary>
        private const ushort defaultKeySlotId                   = 1;
        private const bool   defaultKeySlotUsedForStartup       = false;
        private const bool   defaultKeySlotUsedForSync          = false;
        private const ushort defaultLatestTx                    = 249;
        private const byte   defaultMacroInitialOffsetA         = 2;
        private const byte   defaultMacroInitialOffsetB         = 2;
        private const byte   defaultMicroInitialOffsetA         = 0;
        private const byte   defaultMicroInitialOffsetB         = 0;
        /// <summary>
        /// 127 fits in a byte. The byte type also caps any value this property can return at 255,
        /// which bounds the comparison in FlexRayCluster.SetRefs.
        /// </summary>
        private const byte   defaultMaxPayloadLengthDynamic     = 127;
        /// <summary>
        /// MicroPerCycle and ListenTimeout are uint because their defaults, 6400 and 401202, exceed
        /// or approach the ushort range.
        /// </summary>
        private const uint   defaultMicroPerCycle               = 6400;
        /// <summary>
        /// OffsetCorrectionOut defaults to 8192, the same number as the cluster's
        /// OffsetCorrectionStart and Cycle defaults, but each of them reads its own element.
        /// </summary>
        private const ushort defaultOffsetCorrectionOut         = 8192;
        private const ushort defaultRateCorrectionOut           = 2;
        private const byte   defaultSamplesPerMicrotick         = 2;
        private const bool   defaultSingleSlotEnabled           = false;
        private const byte   defaultWakeupPattern               = 32;
        private const ushort defaultAcceptedStartupRange        = 212;
        private const uint   defaultListenTimeout               = 401202;
        private const ushort defaultMaxDrift                    = 32;
        /// <summary>
        /// The default microtick is the default SamplesPerMicrotick of 2 times the cluster's default
        /// sample clock period of 0.0125.
        /// </summary>
        private const double defaultMicrotick                   = 0.025;
        /// <summary>
        /// MicroPerMacroNom defaults to 20, which together with Microtick 0.025 gives 0.5 for one
        /// macrotick, using the same units the cluster uses.
        /// </summary>
        private const double defaultMicroPerMacroNom            = 20;
        private const ushort defaultKeySlotUsage                = 0;

        public bool AllowHaltDueToClock
        {
            get
            {
                return GetValueBool(prefixFlexRay, allowHaltDueToClockNodeName, defaultAllowHaltDueToClock);
            }
        }

        public byte AllowPassiveToActive
        {
            get
            {
                return GetValueByte(prefixFlexRay, allowPassiveToActiveNodeName, defaultAllowPassiveToActive);
            }
        }

        public byte ClusterDriftDamping
        {
            get
            {
                return GetValueByte(prefixFlexRay, clusterDriftDampingNodeName, defaultClusterDriftDamping);
            }
        }

        public byte DecodingCorrection
        {
            get
            {
                return GetValueByte(prefixFlexRay, decodingCorrectionNodeName, defaultDecodingCorrection);
            }
        }

        public byte DelayCompensationA
        {
            get
            {
                return GetValueByte(prefixFlexRay, delayCompensationANodeName, defaultDelayCompensationA);
            }
        }

        public byte DelayCompensationB
        {
            get
            {
                return GetValueByte(prefixFlexRay, delayCompensationBNodeName, defaultDelayCompensationB);
            }
        }

        public byte ExternOffsetCorrection
        {
            get
            {
                return GetValueByte(prefixFlexRay, externOffsetCorrectionNodeName, defaultExternOffsetCorrection);
            }
        }

        public byte ExternRateCorrection
        {
            get
            {
                return GetValueByte(prefixFlexRay, externRateCorrectionNodeName, defaultExternRateCorrection);
            }
        }

        public ushort KeySlotId
        {
            get
            {
                return GetValueUshort(prefixFlexRay, keySlotIdNodeName, defaultKeySlotId);
            }
        }

        public bool KeySlotUsedForStartup
        {
            get
            {
                // Here GetValueBool reads the same element that KeySlotId reads with
                // GetValueUshort. How one KEY-SLOT-USAGE value turns into both a number and a bool
                // is decided entirely by the inherited helpers.
                return GetValueBool(prefixFlexRay, keySlotUsedForStartupNodeName, defaultKeySlotUsedForStartup);
            }
        }

        public bool KeySlotUsedForSync
        {
            get
            {
                return GetValueBool(prefixFlexRay, keySlotUsedForSyncNodeName, defaultKeySlotUsedForSync);
            }
        }

        public ushort LatestTx
        {
            get
            {
                return GetValueUshort(prefixFlexRay, latestTxNodeName, defaultLatestTx);
            }
        }

        public byte MacroInitialOffsetA
        {
            get
            {
                return GetValueByte(prefixFlexRay, macroInitialOffsetANodeName, defaultMacroInitialOffsetA);
            }
        }

        public byte MacroInitialOffsetB
        {
            get
            {
                return GetValueByte(prefixFlexRay, macroInitialOffsetBNodeName, defaultMacroInitialOffsetB);
            }
        }

        public byte MicroInitialOffsetA
        {
            get
            {
                return GetValueByte(prefixFlexRay, microInitialOffsetANodeName, defaultMicroInitialOffsetA);
            }
        }

        public byte MicroInitialOffsetB
        {
            get
            {
                return GetValueByte(prefixFlexRay, microInitialOffsetBNodeName, defaultMicroInitialOffsetB);
            }
        }

        /// <summary>
        /// The default of 127 is used whenever the element is absent, so controllers that lack it
        /// compare as 127 when the cluster chooses its EcuController.
        /// </summary>
        public byte MaxPayloadLengthDynamic
        {
            get
            {
                // FlexRayCluster.SetRefs reads this property on both controllers in each
                // comparison once ecuController is set. The helper therefore runs again for the
                // stored controller on every new candidate.
                return GetValueByte(prefixFlexRay, maxPayloadLengthDynamicNodeName, defaultMaxPayloadLengthDynamic);
            }
        }

        public uint MicroPerCycle
        {
            get
            {
                // GetValueUint widens the range to 0 to 4294967295, so both the default of 6400
                // and larger values fit without the ushort limit of 65535.
                return GetValueUint(prefixFlexRay, microPerCycleNodeName, defaultMicroPerCycle);
            }
        }

        public ushort OffsetCorrectionOut
        {
            get
            {
                return GetValueUshort(prefixFlexRay, offsetCorrectionOutNodeName, defaultOffsetCorrectionOut);
            }
        }

        public ushort RateCorrectionOut
        {
            get
            {
                return GetValueUshort(prefixFlexRay, rateCorrectionOutNodeName, defaultRateCorrectionOut);
            }
        }

        public byte SamplesPerMicrotick
        {
            get
            {
                return GetValueByte(prefixFlexRay, samplesPerMicrotickNodeName, defaultSamplesPerMicrotick);
            }
        }

        public bool SingleSlotEnabled
        {
            get
            {
                return GetValueBool(prefixFlexRay, singleSlotEnabledNodeName, defaultSingleSlotEnabled);
            }
        }

        /// <summary>
        /// This always returns channel A, whatever the file contains.
        /// </summary>
        public FlexRayChannelRef WakeupChannel
        {
            get
            {
                // No helper is called and no constant above names a wake-up channel element, so
                // neither the file nor a default constant influences this result.
                return FlexRayChannelRef.ChannelA;
            }
        }

        public byte WakeupPattern
        {
            get
            {
                return GetValueByte(prefixFlexRay, wakeupPatternNodeName, defaultWakeupPattern);
            }
        }

        public ushort AcceptedStartupRange
        {
            get
            {
                return GetValueUshort(prefixFlexRay, acceptedStartupRangeNodeName, defaultAcceptedStartupRange);
            }
        }

        public uint ListenTimeout
        {
            get
            {
                return GetValueUint(prefixFlexRay, listenTimeoutNodeName, defaultListenTimeout);
            }
        }

        public ushort MaxDrift
        {
            get
            {
                return GetValueUshort(prefixFlexRay, maxDriftNodeName, defaultMaxDrift);
            }
        }

        public double Microtick
        {
            get
            {
                return GetValueDouble(prefixFlexRay, microtickNodeName, defaultMicrotick);
            }
        }

        public double MicroPerMacroNom
        {
            get
            {
                // The property is typed double even though its default is the whole number 20, so
                // it can also hold a fractional nominal value.
                return GetValueDouble(prefixFlexRay, microPerMacroNomNodeName, defaultMicroPerMacroNom);
            }
        }

        public ushort KeySlotUsage
        {
            get
            {
                return GetValueUshort(prefixFlexRay, keySlotUsageNodeName, defaultKeySlotUsage);
            }
        }

    }
}
