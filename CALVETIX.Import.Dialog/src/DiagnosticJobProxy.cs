/*
 * Wraps one diagnostic job so a dialog can show and edit it as text. Mode, rate and identifier are
 * not cached: every read and write goes straight to the wrapped job, so changes made through
 * Service show up here at once. The constructor picks the mode-to-text table from the
 * editor-appearance flag. JobModeString and JobRequestFrequencyString turn the job's flag mode and
 * numeric rate into display strings and parse them back. SidName names the job's low identifier
 * byte from a per-protocol table. IsCyclic links mode and rate: the frequency text and the default
 * rate both depend on it.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Dialog
{

    internal class DiagnosticJobProxy
    {
      /// @brief Determines if the old editor appearance
      ///  \c oldEditorUserAppearance is set. Used to determine how to change the
      /// jobMode.
      private bool oldEditorUserAppearance;

      /// <summary>
      /// Chooses which service-name table SidName searches; it is fixed at construction.
      /// </summary>
      private readonly ProtocolTypes protocolType;

      /// <summary>
      /// Holds the wrapped job. It is set only in the constructor, and every property below reads
      /// or writes through it rather than keeping its own copy.
      /// </summary>
      private IDiagnosticJob service
      {
          get; set;
      }

      /// <summary>
      /// The job and protocol are stored unchanged. The flag decides which mode table is built, and
      /// it also stays in a field, because the JobModeString setter checks it again later.
      /// </summary>
      public DiagnosticJobProxy( IDiagnosticJob job, ProtocolTypes protocol , bool oldEditorUserAppearance )
      {
         service                  = job;
         protocolType             = protocol;
         this.oldEditorUserAppearance = oldEditorUserAppearance;
         // With the old appearance, six modes are offered, including the two combinations with
         // PeriodicallyRead. Otherwise only four are offered, so a job whose mode contains
         // PeriodicallyRead has no entry in the new table.
         if (oldEditorUserAppearance)
         {
            JobModes = new Dictionary<JobMode, string>()
            {
              { JobMode.BeginOfMea,                       Properties.Resources.JOB_MODE_BEGIN_OF_MEA         },
              { JobMode.EndOfMea,                      Properties.Resources.JOB_MODE_END_OF_MEA           },
              { JobMode.BeginOfMea | JobMode.PeriodicallyMea,                Properties.Resources.JOB_MODE_BEGIN_OF_MEA_CYCLIC  },
              { JobMode.EndOfMea | JobMode.PeriodicallyMea,               Properties.Resources.JOB_MODE_END_OF_MEA_CYCLIC    },
              { JobMode.BeginOfMea | JobMode.PeriodicallyRead,           Properties.Resources.JOB_MODE_BEGIN_OF_MEA_CYCLIC_READ },
              { JobMode.EndOfMea | JobMode.PeriodicallyRead,          Properties.Resources.JOB_MODE_END_OF_MEA_CYCLIC_READ }
            };
            // The early return keeps the four-entry table below from replacing the six-entry one
            // just built.
            return;

         }
         JobModes = new Dictionary<JobMode, string>()
         {
           { JobMode.BeginOfMea,                       Properties.Resources.JOB_MODE_START_MEASUREMENT         },
           { JobMode.EndOfMea,                      Properties.Resources.JOB_MODE_END_MEASUREMENT           },
           { JobMode.BeginOfMea | JobMode.PeriodicallyMea,                Properties.Resources.JOB_MODE_START_MEASUREMENT_AND_CYCLIC  },
           { JobMode.EndOfMea | JobMode.PeriodicallyMea,               Properties.Resources.JOB_MODE_END_MEASUREMENT_AND_CYCLIC    },

         };

      }

        #region INamedObject Members

        public string Name
      {
          // Explicitly casts the wrapped job to INamedObject, so a job that does not implement
          // that interface throws InvalidCastException here. ToString and any list display that
          // uses it would throw too.
          get { return ((INamedObject)this.service).Name; }
      }



        public string Comment
        {
            get { return service.Comment; }
        }

       

        #endregion

        #region Job Service implementation

        /// <summary>
        /// Only the low byte of the job's identifier is returned. For example, an identifier of
        /// 0x1234 gives 0x34. SidName masks the same way, so both present the same byte.
        /// </summary>
        public ushort JobIdent
        {
            get
            {
                 return (ushort)(service.JobIdent & 0xFF);
            }
           
        }

        /// <summary>
        /// Passes straight through to the wrapped job's mode, which is a flag combination. IsCyclic
        /// and JobModeString both depend on this value.
        /// </summary>
        public JobMode JobMode
        {
            get
            {
                return service.Mode;
            }
            set 
            {
                service.Mode = value;
               
            }
        }

        /// <summary>
        /// Passes straight through to the wrapped job. As the frequency text uses it, the displayed
        /// frequency is 1000 divided by this value.
        /// </summary>
        public uint JobRequestRate
        {
           get
           {
               return service.JobRequestRate;
           }
           set
           {
               service.JobRequestRate = value;
           }
        }

        /// <summary>
        /// Static and shared by all instances: four dimensionless values, 1, 10, 100 and 1000, in
        /// steps of ten. Under the rate conversion below they match rates of 1000, 100, 10 and 1.
        /// </summary>
        public static  readonly List<ValueWithUnit> JobFrequencyList =
            new List<ValueWithUnit>()
            {
                new ValueWithUnit(1d, PhysicalDimensionTypes.NONE),
                new ValueWithUnit(10d, PhysicalDimensionTypes.NONE), 
                new ValueWithUnit(100d, PhysicalDimensionTypes.NONE), 
                new ValueWithUnit(1000d, PhysicalDimensionTypes.NONE), 
              
            };

        public string JobRequestFrequencyString
        {
            get 
            {
                // A non-cyclic job has no rate to show, so the resource text is returned instead
                // of a number.
                if (!IsCyclic())
                {
                    return Properties.Resources.EVENT_CONTROLLED;
                }
                // The uint rate is turned into a double before dividing, so a rate of 0 gives
                // double infinity instead of throwing. A rate of 100 gives 10, and a rate of 3
                // gives 333.33… before ValueWithUnit formats it.
                return new  ValueWithUnit(1000d/JobRequestRate, PhysicalDimensionTypes.NONE).ToString();
            }
            set 
            {
                // If the text matches what the getter shows now, the rate is left as it is. This
                // also covers a non-cyclic job getting the event-controlled text back, which would
                // otherwise be handed to the number parser.
                if (value == JobRequestFrequencyString)
                {
                    return;
                }
                ValueWithUnit unit = new ValueWithUnit(value, PhysicalDimensionTypes.NONE);
                // The inverse of the getter, cut down to a whole number. "10" gives 100, "3" gives
                // 333 (not 333.33), and any value above 1000 gives less than 1, which is stored as
                // 0.
                JobRequestRate = (uint)(1000d / unit.Value);

            }
        }

        public string FunctionalClass
        {
            get 
            {
                // Only jobs that also implement IOdxDiagnosticJob have functional classes. For any
                // other job the result is an empty string.
                var dj  = this.service as IOdxDiagnosticJob;
                if (dj == null)
                {
                    return string.Empty;
                }
                // An empty string is returned both when there is no class and when there are
                // several, so a caller cannot tell those cases apart. Only a list of exactly one
                // gives a name.
                if (dj.FunctionalClasses.Count != 1)
                {
                    return string.Empty;
                }
                return dj.FunctionalClasses[(0)];
            }
        }

        /// <summary>
        /// Built once in the constructor with either four or six entries. The private setter keeps
        /// callers from swapping in a different table.
        /// </summary>
        public Dictionary<JobMode, string> JobModes { get; private set; }

        public string JobModeString
        {
            get 
            { 
                // The lookup uses the exact flag combination. A mode that is not a key, such as
                // EndOfMea with PeriodicallyRead in the four-entry table, shows as an empty string
                // instead of failing.
                if (!JobModes.ContainsKey(service.Mode))
                {
                    return string.Empty;
                }
                return JobModes[service.Mode]; 
            }
            set
            {
                // Text that matches no entry is ignored, so the job's mode and rate stay as they
                // were.
                if (!JobModes.ContainsValue(value))
                {
                    return;
                }
                // Searches the keys for the text that was given. If two modes ever had the same
                // text, the first one found in the enumeration would win.
                foreach (var jobMode in JobModes.Keys)
                {
                    if (JobModes[jobMode].Equals(value))
                    {
                        service.Mode = jobMode;
                        break;
                    }
                }

                // This runs after the mode is written, so IsCyclic sees the new mode. Only the
                // newer appearance fills in a rate. With the old appearance, a cyclic job can keep
                // a rate of 0, and its frequency text then comes from 1000 divided by 0.
                if (IsCyclic() && JobRequestRate == 0  && !oldEditorUserAppearance)
                {
                    // set a default fast rate
                    JobRequestRate = 100;
                }
             
            }
        }

        /// <summary>
        /// Static table from a service byte to its display name, used when the protocol is
        /// KWPonCAN. Keys are the low identifier byte that SidName extracts.
        /// </summary>
        public static  readonly Dictionary<byte, string> SidNamesKwp = new Dictionary<byte, string>
                                                                           {
                                                                               { 0x01, "Request current powertrain diagnostic data"},
                                                                               { 0x02, "Request powertrain freeze frame data"},
                                                                               { 0x03, "Request emission-related diagnostic trouble codes"},
                                                                               { 0x04, "Clear/reset emission-related diagnostic information"},
                                                                               { 0x05, "Request oxygen sensor monitoring test results"},
                                                                               { 0x06, "Request on-board monitoring test results for specific monitored systems"},
                                                                               { 0x07, "Request emission-related diagnostic trouble codes detected during current or last completed driving cycle"},
                                                                               { 0x08, "Request control of on-board device"},
                                                                               { 0x09, "Request vehicle information" },
                                                                               { 0x0a, "Request Emission-Related Diagnostic Trouble Codes with Permanent Status"},
                                                                               { 0x10, "StartDiagnosticSession" },
                                                                               { 0x11, "ECUReset" },
                                                                               { 0x12, "ReadFreezeFrameData" },
                                                                               { 0x13, "ReadDiagnosticTroubleCode" },
                                                                               { 0x14, "ClearDiagnosticInformation" },
                                                                               { 0x17, "ReadStatusOfDiagnosticTroubleCodes" },
                                                                               { 0x18, "ReadDiagnosticTroubleCodesByStatus" },
                                                                               { 0x1A, "ReadEcuIdentification" },
                                                                               { 0x20, "StopDiagnosticSession" },
                                                                               { 0x21, "ReadDataByLocalIdentifier" },
                                                                               { 0x22, "ReadDataByCommonIdentifier" },
                                                                               { 0x23, "ReadMemoryByAddress" },
                                                                               { 0x26, "SetDataRates" },
                                                                               { 0x27, "SecurityAccess" },
                                                                               { 0x28, "DisableNormalMessageTransmission" },
                                                                               { 0x29, "EnableNormalMessageTransmission" },
                                                                               { 0x2c, "DynamicallyDefineLocalIdentifier" },
                                                                               { 0x2e, "WriteDataByCommonIdentifier" },
                                                                               { 0x2f, "InputOutputControlByCommonIdentifier" },
                                                                               { 0x30, "InputOutputControlByLocalIdentifier" },
                                                                               { 0x31, "StartRoutineByLocalIdentifier" },
                                                                               { 0x32, "StopRoutineByLocalIdentifier" },
                                                                               { 0x33, "RequestRoutineResultsByLocalId" },
                                                                               { 0x34, "RequestDownload" },
                                                                               { 0x35, "RequestUpload" },
                                                                               { 0x36, "TransferData" },
                                                                               { 0x37, "RequestTransferExit" },
                                                                               { 0x38, "StartRoutineByAddress" },
                                                                               { 0x39, "StopRoutineByAddress" },
                                                                               { 0x3a, "RequestRoutineResultsByAddress" },
                                                                               { 0x3b, "WriteDataByLocalIdentifier" },
                                                                               { 0x3d, "WriteMemoryByAddress" },
                                                                               { 0x3e, "TesterPresent" },
                                                                               { 0x80, "EscapeCode" },
                                                                               { 0x81, "StartCommunication" },
                                                                               { 0x82, "StopCommunication" },
                                                                               { 0x83, "AccessTimingParameter" },
                                                                               { 0x84, "NetworkConfiguration" },
                                                                               { 0x85, "ControlDTCSetting" },
                                                                               { 0x86, "ResponseOnEvent" },
                                                                           };
        /// <summary>
        /// Static table used when the protocol is UDS. Some byte values appear in both tables under
        /// different names, so the protocol decides which name is shown.
        /// </summary>
        public static  readonly Dictionary<byte, string> SidNamesUds = new Dictionary<byte, string>
                                                                           {
                                                                               { 0x01, "Request current powertrain diagnostic data" },
                                                                               { 0x02, "Request powertrain freeze frame data" },
                                                                               { 0x03, "Request emission-related diagnostic trouble codes" },
                                                                               { 0x04, "Clear/reset emission-related diagnostic information" },
                                                                               { 0x05, "Request oxygen sensor monitoring test results" },
                                                                               { 0x06, "Request on-board monitoring test results for specific monitored systems" },
                                                                               { 0x07, "Request emission-related diagnostic trouble codes detected during current or last completed driving cycle" },
                                                                               { 0x08, "Request control of on-board device" },
                                                                               { 0x09, "Request vehicle information" },
                                                                               { 0x0a, "Request Emission-Related Diagnostic Trouble Codes with Permanent Status" },
                                                                               { 0x10, "DiagnosticSessionControl" },
                                                                               { 0x11, "ECUReset" },
                                                                               { 0x14, "ClearDiagnosticInformation" },
                                                                               { 0x19, "ReadDTCInformation" },
                                                                               { 0x22, "ReadDataByIdentifier" },
                                                                               { 0x23, "ReadMemoryByAddress" },
                                                                               { 0x24, "ReadScalingDataByIdentifier" },
                                                                               { 0x27, "SecurityAccess" },
                                                                               { 0x28, "CommunicationControl" },
                                                                               { 0x2a, "ReadDataByPeriodicIdentifier" },
                                                                               { 0x2c, "DynamicallyDefineDataIdentifier" },
                                                                               { 0x2e, "WriteDataByIdentifier" },
                                                                               { 0x2F, "InputOutputControlByIdentifier" },
                                                                               { 0x31, "RoutineControl" },
                                                                               { 0x34, "RequestDownload" },
                                                                               { 0x35, "RequestUpload" },
                                                                               { 0x36, "TransferData" },
                                                                               { 0x37, "RequestTransferExit" },
                                                                               { 0x3d, "WriteMemoryByAddress" },
                                                                               { 0x3e, "TesterPresent" },
                                                                               { 0x83, "AccessTimingParameter" },
                                                                               { 0x84, "SecuredDataTransmission" },
                                                                               { 0x85, "ControlDTCSetting" },
                                                                               { 0x86, "ResponseOnEvent" },
                                                                               { 0x87, "LinkControl" },
                                                                           };


        public string SidName
        {
            get
            {
                // Uses the same low-byte mask as JobIdent, so both show the same byte.
                var sid = (byte) (service.JobIdent & 0xFF);
                // Only two protocol values have a table. Any other protocol skips the switch and
                // goes straight to the generic text.
                switch (protocolType)
                {

                    case ProtocolTypes.KWPonCAN:
                        if (SidNamesKwp.ContainsKey(sid))
                        {
                         return SidNamesKwp[sid];
                        }
                        break;
                    case ProtocolTypes.UDS:
                        if (SidNamesUds.ContainsKey(sid))
                        {
                            return SidNamesUds[sid];
                        }
                        break;

                }
                // Used for unknown bytes and for protocols without a table. The two-digit
                // uppercase hex format turns 0xBA into "Service ID: 0xBA" and 0x5 into "Service
                // ID: 0x05".
                return "Service ID: 0x" + sid.ToString("X2");
            }
        }

        #endregion


        #region Overrides of Object

        /// <summary>
        /// Uses Name, so showing the proxy as text depends on the INamedObject cast working.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #endregion

        /// <summary>
        /// Gives callers the wrapped job itself. Changes made through it are seen here, because
        /// this proxy reads every value from it.
        /// </summary>
        public IDiagnosticJob Service
        {
          get { return service; }
        }

        #region ValueConversion

        /// <summary>
        /// True if either periodic flag is fully set, whatever else is in the mode. It reads
        /// through the JobMode property, so it always reflects the wrapped job's current mode. Both
        /// the frequency text and the default rate in JobModeString depend on it.
        /// </summary>
        internal bool IsCyclic()
        {
            return (JobMode & JobMode.PeriodicallyMea) == JobMode.PeriodicallyMea
                || (JobMode & JobMode.PeriodicallyRead) == JobMode.PeriodicallyRead;
        }

        #endregion
    }
}
