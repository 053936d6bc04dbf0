/*
 * Exposes the FlexRay timing and protocol parameters of a FIBEX cluster element as typed read-only
 * properties, and picks one controller to stand for the cluster. Every parameter getter passes
 * prefixFlexRay, an element name constant and a typed default to an inherited GetValueByte,
 * GetValueUshort or GetValueDouble helper, and nothing in this class stores the result. The
 * controller choice works differently: SetRefs walks every ECU in the elements it is given and
 * keeps the controller with the largest MaxPayloadLengthDynamic in ecuController. EcuController
 * then returns that controller.
 */
namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// Representation of a FlexRay cluster within file.
    /// </summary>
    public class FlexRayCluster : FibexCluster
    {
        /// <summary>
        /// Each name is passed together with prefixFlexRay to the inherited helpers and carries no
        /// prefix of its own. The wake-up names further down are the exception, because they embed
        /// the prefix in their second step.
        /// </summary>
        private const string coldStartAttemptsNodeName            = "COLD-START-ATTEMPTS";
        private const string listenNoiseNodeName                   = "LISTEN-NOISE";
        private const string macroPerCycleNodeName                 = "MACRO-PER-CYCLE";
        private const string maxWithoutClockCorrectionFatalNodeName   = "MAX-WITHOUT-CLOCK-CORRECTION-FATAL";
        private const string maxWithoutClockCorrectionPassiveNodeName = "MAX-WITHOUT-CLOCK-CORRECTION-PASSIVE";
        private const string networkManagementVectorLengthNodeName= "NETWORK-MANAGEMENT-VECTOR-LENGTH";
        private const string numberOfMinislotsNodeName             = "NUMBER-OF-MINISLOTS";
        private const string numberOfStaticSlotsNodeName           = "NUMBER-OF-STATIC-SLOTS";
        private const string offsetCorrectionStartNodeName         = "OFFSET-CORRECTION-START";
        private const string payloadLengthStaticNodeName           = "PAYLOAD-LENGTH-STATIC";
        private const string syncNodeMaxNodeName                   = "SYNC-NODE-MAX";
        private const string actionPointOffsetNodeName             = "ACTION-POINT-OFFSET";
        private const string casRxLowMaxNodeName                   = "CAS-RX-LOW-MAX";
        private const string dynamicSlotIdlePhaseNodeName          = "DYNAMIC-SLOT-IDLE-PHASE";
        private const string macrotickNodeName                     = "MACROTICK";
        private const string minislotNodeName                      = "MINISLOT";
        private const string minislotActionPointOffsetNodeName     = "MINISLOT-ACTION-POINT-OFFSET";
        private const string nitNodeName                           = "N-I-T";
        private const string staticSlotNodeName                    = "STATIC-SLOT";
        private const string symbolWindowNodeName                  = "SYMBOL-WINDOW";
        private const string tssTransmitterNodeName                = "T-S-S-TRANSMITTER";
        /// <summary>
        /// These paths include a child step, so they resolve only if the "flexray" prefix is
        /// registered, which FlexRayImport does before reading.
        /// </summary>
        private const string wakeupSymbolRxIdleNodeName            = "WAKE-UP/flexray:WAKE-UP-SYMBOL-RX-IDLE";
        /// <summary>
        /// All five wake-up names share the same WAKE-UP parent step, so a file without that parent
        /// gives none of the five properties a value from the file.
        /// </summary>
        private const string wakeupSymbolRxLowNodeName             = "WAKE-UP/flexray:WAKE-UP-SYMBOL-RX-LOW";
        private const string wakeupSymbolRxWindowNodeName          = "WAKE-UP/flexray:WAKE-UP-SYMBOL-RX-WINDOW";
        private const string wakeupSymbolTxIdleNodeName            = "WAKE-UP/flexray:WAKE-UP-SYMBOL-TX-IDLE";
        private const string wakeupSymbolTxLowNodeName             = "WAKE-UP/flexray:WAKE-UP-SYMBOL-TX-LOW";
        /// <summary>
        /// CYCLE is read through GetValueUshort, so Cycle is limited to 0 to 65535. Its default of
        /// 8192 matches OffsetCorrectionStart's default, but the two read separate elements.
        /// </summary>
        private const string cycleNodeName                         = "CYCLE";
        private const string maxInitializationErrorNodeName        = "MAX-INITIALIZATION-ERROR";
        private const string sampleClockPeriodNodeName             = "SAMPLE-CLOCK-PERIOD";

        /// <summary>
        /// Each default's type sets the property's range; a value in the file larger than byte or
        /// ushort allows depends on how the GetValue helpers convert it.
        /// </summary>
        private const byte   defaultColdStartAttempts                   = 16;
        /// <summary>
        /// Byte defaults such as 16 or 180 lie within 0 to 255, and ushort defaults such as 8000 or
        /// 4096 lie within 0 to 65535. Giving a constant a value too large for its type, for
        /// example 301 as a byte, stops the const from compiling.
        /// </summary>
        private const byte   defaultListenNoise                         = 8;
        private const ushort defaultMacroPerCycle                      = 8000;
        private const byte   defaultMaxWithoutClockCorrectionFatal      = 1;
        private const byte   defaultMaxWithoutClockCorrectionPassive    = 1;
        private const byte   defaultNetworkManagementVectorLength       = 0;
        /// <summary>
        /// NumberOfStaticSlots and StaticSlot both default to 512, but they read
        /// NUMBER-OF-STATIC-SLOTS and STATIC-SLOT respectively, so a file can give them different
        /// values.
        /// </summary>
        private const ushort defaultNumberOfMinislots                   = 4096;
        private const ushort defaultNumberOfStaticSlots                = 512;
        private const ushort defaultOffsetCorrectionStart              = 8192;
        private const byte   defaultPayloadLengthStatic                 = 64;
        private const byte   defaultSyncNodeMax                         = 8;
        private const byte   defaultActionPointOffset                   = 32;
        private const byte   defaultCasRxLowMax                         = 0;
        private const byte   defaultDynamicSlotIdlePhase                = 0;
        /// <summary>
        /// Macrotick and SampleClockPeriod are doubles; the defaults give 1 / 0.0125 = 80 sample
        /// clocks per macrotick.
        /// </summary>
        private const double defaultMacrotick                          = 1;
        private const byte   defaultMinislot                            = 16;
        private const byte   defaultMinislotActionPointOffset           = 2;
        private const ushort defaultNit                                = 256;
        private const ushort defaultStaticSlot                         = 512;
        private const byte   defaultSymbolWindow                        = 1;
        private const byte   defaultTssTransmitter                      = 5;
        private const byte   defaultWakeupSymbolRxIdle                  = 59;
        private const byte   defaultWakeupSymbolRxLow                   = 55;
        /// <summary>
        /// WakeupSymbolRxWindow is the only wake-up value typed ushort, because its default of 301
        /// would not fit in a byte. The other four wake-up defaults, 59, 55, 180 and 60, all fit.
        /// </summary>
        private const ushort defaultWakeupSymbolRxWindow               = 301;
        private const byte   defaultWakeupSymbolTxIdle                  = 180;
        private const byte   defaultWakeupSymbolTxLow                   = 60;
        private const ushort defaultCycle                              = 8192;
        /// <summary>
        /// MaxInitializationError, Macrotick and SampleClockPeriod are the only cluster values
        /// typed double, so they are the only ones here that can hold a fractional value such as
        /// 0.0125.
        /// </summary>
        private const double defaultMaxInitializationError             = 0.0;
        private const double defaultSampleClockPeriod                  = 0.0125;

        /// <summary>
        /// This stays null until SetRefs runs, and stays null afterwards if no ECU has a
        /// controller.
        /// </summary>
        private FlexRayController ecuController;

        /// <summary>
        /// Gets the ecu controller.
        /// </summary>
        /// <value>The ecu controller.</value>
        public FlexRayController EcuController
        {
            // The getter returns the same instance that sits in the owning ECU's ControllerList,
            // so reading its properties reads that controller's own element.
            get
            {
                return ecuController;
            }
        }

        /// <summary>
        /// Nothing in this class caches the helper's result, so reading this property, or any
        /// parameter below, twice calls the helper twice.
        /// </summary>
        public byte ColdStartAttempts
        {
            get
            {
                return GetValueByte(prefixFlexRay, coldStartAttemptsNodeName, defaultColdStartAttempts);
            }
        }

        public byte ListenNoise
        {
            get
            {
                return GetValueByte(prefixFlexRay, listenNoiseNodeName, defaultListenNoise);
            }
        }

        public ushort MacroPerCycle
        {
            get
            {
                return GetValueUshort(prefixFlexRay, macroPerCycleNodeName, defaultMacroPerCycle);
            }
        }

        public byte MaxWithoutClockCorrectionFatal
        {
            get
            {
                return GetValueByte(prefixFlexRay, maxWithoutClockCorrectionFatalNodeName, defaultMaxWithoutClockCorrectionFatal);
            }
        }

        public byte MaxWithoutClockCorrectionPassive
        {
            get
            {
                return GetValueByte(prefixFlexRay, maxWithoutClockCorrectionPassiveNodeName, defaultMaxWithoutClockCorrectionPassive);
            }
        }

        public byte NetworkManagementVectorLength
        {
            get
            {
                return GetValueByte(prefixFlexRay, networkManagementVectorLengthNodeName, defaultNetworkManagementVectorLength);
            }
        }

        public ushort NumberOfMinislots
        {
            get
            {
                return GetValueUshort(prefixFlexRay, numberOfMinislotsNodeName, defaultNumberOfMinislots);
            }
        }

        public ushort NumberOfStaticSlots
        {
            get
            {
                return GetValueUshort(prefixFlexRay, numberOfStaticSlotsNodeName, defaultNumberOfStaticSlots);
            }
        }

        public ushort OffsetCorrectionStart
        {
            get
            {
                return GetValueUshort(prefixFlexRay, offsetCorrectionStartNodeName, defaultOffsetCorrectionStart);
            }
        }

        public byte PayloadLengthStatic
        {
            get
            {
                return GetValueByte(prefixFlexRay, payloadLengthStaticNodeName, defaultPayloadLengthStatic);
            }
        }

        public byte SyncNodeMax
        {
            get
            {
                return GetValueByte(prefixFlexRay, syncNodeMaxNodeName, defaultSyncNodeMax);
            }
        }

        public byte ActionPointOffset
        {
            get
            {
                return GetValueByte(prefixFlexRay, actionPointOffsetNodeName, defaultActionPointOffset);
            }
        }

        public byte CasRxLowMax
        {
            get
            {
                return GetValueByte(prefixFlexRay, casRxLowMaxNodeName, defaultCasRxLowMax);
            }
        }

        public byte DynamicSlotIdlePhase
        {
            get
            {
                return GetValueByte(prefixFlexRay, dynamicSlotIdlePhaseNodeName, defaultDynamicSlotIdlePhase);
            }
        }

        public double Macrotick
        {
            get
            {
                return GetValueDouble(prefixFlexRay, macrotickNodeName, defaultMacrotick);
            }
        }

        public byte Minislot
        {
            get
            {
                return GetValueByte(prefixFlexRay, minislotNodeName, defaultMinislot);
            }
        }

        public byte MinislotActionPointOffset
        {
            get
            {
                return GetValueByte(prefixFlexRay, minislotActionPointOffsetNodeName, defaultMinislotActionPointOffset);
            }
        }

        public ushort Nit
        {
            get
            {
                return GetValueUshort(prefixFlexRay, nitNodeName, defaultNit);
            }
        }

 
        public ushort StaticSlot
        {
            get
            {
                return GetValueUshort(prefixFlexRay, staticSlotNodeName, defaultStaticSlot);
            }
        }

        public byte SymbolWindow
        {
            get
            {
                return GetValueByte(prefixFlexRay, symbolWindowNodeName, defaultSymbolWindow);
            }
        }

        public byte TssTransmitter
        {
            get
            {
                return GetValueByte(prefixFlexRay, tssTransmitterNodeName, defaultTssTransmitter);
            }
        }

        public byte WakeupSymbolRxIdle
        {
            get
            {
                return GetValueByte(prefixFlexRay, wakeupSymbolRxIdleNodeName, defaultWakeupSymbolRxIdle);
            }
        }

        public byte WakeupSymbolRxLow
        {
            get
            {
                return GetValueByte(prefixFlexRay, wakeupSymbolRxLowNodeName, defaultWakeupSymbolRxLow);
            }
        }

        public ushort WakeupSymbolRxWindow
        {
            get
            {
                return GetValueUshort(prefixFlexRay, wakeupSymbolRxWindowNodeName, defaultWakeupSymbolRxWindow);
            }
        }

        public byte WakeupSymbolTxIdle
        {
            get
            {
                return GetValueByte(prefixFlexRay, wakeupSymbolTxIdleNodeName, defaultWakeupSymbolTxIdle);
            }
        }
       
        public byte WakeupSymbolTxLow
        {
            get
            {
                return GetValueByte(prefixFlexRay, wakeupSymbolTxLowNodeName, defaultWakeupSymbolTxLow);
            }
        }

        public ushort Cycle
        {
            get
            {
                return GetValueUshort(prefixFlexRay, cycleNodeName, defaultCycle);
            }
        }

        public double MaxInitializationError
        {
            get
            {
                return GetValueDouble(prefixFlexRay, maxInitializationErrorNodeName, defaultMaxInitializationError);
            }
        }

        public double SampleClockPeriod
        {
            get
            {
                return GetValueDouble(prefixFlexRay, sampleClockPeriodNodeName, defaultSampleClockPeriod);
            }
        }


        /// <summary>
        /// Sets the object references and selects the controller with the largest dynamic payload length.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <param name="processingInformation">The processing information.</param>
        /// <param name="requirements">The requirements.</param>
        public override void SetRefs(FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
        {
            // base.SetRefs runs before the controller search, so anything the base resolves is
            // already in place when the search starts.
            base.SetRefs(elements, processingInformation, requirements);

            // Every ECU in the file is searched, not only those on this cluster, and the foreach
            // casts each ECU to FlexRayEcu, so an ECU of another type throws.
            foreach (FlexRayEcu ecu in elements.Ecus)
            {
                // An ECU with an empty ControllerList adds no candidates. If every ECU is empty,
                // ecuController keeps the value it had before this call, which is null on the
                // first call.
                if (ecu.ControllerList.Count > 0)
                {
                    // For example, with controllers reading 64, 127 and 100 in that order: 64 is
                    // taken because ecuController is null, 127 replaces it because 64 < 127, and
                    // 100 is passed over because 127 < 100 is false. The result is 127.
                    foreach (FlexRayController controller in ecu.ControllerList)
                    {
                        // The comparison is strictly less-than, so when several controllers share
                        // the largest MaxPayloadLengthDynamic the first one found is kept, for
                        // example 127 then 127 keeps the first.
                        if (ecuController == null || ecuController.MaxPayloadLengthDynamic < controller.MaxPayloadLengthDynamic)
                        {
                            // ecuController is not reset at the start of SetRefs. A second call on
                            // the same instance therefore compares against the controller chosen
                            // earlier, and can only replace it with one whose value is strictly
                            // larger.
                            ecuController = controller;
                        }
                    }
                }
            }
        }
    }
}
