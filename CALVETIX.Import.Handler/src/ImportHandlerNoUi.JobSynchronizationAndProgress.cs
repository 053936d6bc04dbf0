/*
 * Part of the non-UI import handler: it carries diagnostic job sequences from an ECU already on
 * the bus connector into a diagnostic unit, copies FlexRay parameters onto the bus connector, and
 * routes messages and progress. PrepareJobSynchronization narrows the importer's protocols to the
 * UDS variants and, when both UDS and UDS on CAN FD remain, lets the ECU with the given key on
 * BusConnector choose one. It then runs the import and stamps the source file name and directory
 * on each imported ECU. SetupJobSequencesFromOldEcu rebuilds a unit's sequences from the old
 * unit's, using CloneExistingJobSequence to lay old names, settings and values over copies of the
 * unit's own jobs matched by key. Missing jobs become one warning through FireErrorMessage, which
 * reaches listeners via ErrorMessageHandler, while progress calls go to noUiProgress when it is
 * set.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.PDXImporter;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using ASAP2_Importer = CALVETIX.Import.ASAP2Importer.ASAP2Importer;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// Replaces every job sequence of diagnosticUnit with clones of the sequences held by the
        /// diagnostic units of oldEcu's protocols, built against the jobs diagnosticUnit already
        /// holds. Init, deinit and sign-of-life sequences are re-pointed to the clones of their old
        /// counterparts. If no protocol yields a diagnostic unit, the list is still cleared and
        /// stays empty.
        /// </summary>
        private void SetupJobSequencesFromOldEcu(IEcu oldEcu, IDiagnostic diagnosticUnit)
        {
            // step 1: collect list of supported jobs
            IGenericParamObjectCollection<IDiagnosticJobSequence> tmpJobList = new GenericImportedParamObjectCollection<IDiagnosticJobSequence>();

            // Each protocol is handled on its own, so the sequences of several protocols that have
            // diagnostic units all end up in the combined list, in protocol order.
            foreach (IProtocol protocol in oldEcu.Protocols)
            {
                IUdsProtocolBase udsProtocol = protocol as IUdsProtocolBase;
                IKwpOnCanProtocol kwpOnCanProtocol = protocol as IKwpOnCanProtocol;
                IDiagnostic oldDiagnosticUnit = null;
                // KWP on CAN is tested first, so a protocol implementing both interfaces uses its
                // KWP DiagnosticUnit; any other protocol type leaves oldDiagnosticUnit null and is
                // skipped.
                if (kwpOnCanProtocol != null)
                {                    
                    oldDiagnosticUnit = kwpOnCanProtocol.DiagnosticUnit;
                }
                else if (udsProtocol != null)
                {
                    oldDiagnosticUnit = udsProtocol.DiagnosticUnit;
                }
                
                if (oldDiagnosticUnit != null)
                {
                    // The lookup pool is rebuilt for each protocol from diagnosticUnit's
                    // sequences, which are only cleared after all protocols are done. Jobs are
                    // deduplicated by Name, first seen wins: sequences holding A, B and A, C give
                    // the pool A, B, C. CloneExistingJobSequence matches by JobKey, so a later job
                    // sharing a name but with another key cannot be matched.
                    List<IDiagnosticJob> allServices = new List<IDiagnosticJob>();
                    foreach (IDiagnosticJobSequence doneByNew in diagnosticUnit.JobSequenceList)
                        foreach (IDiagnosticJob oldService in doneByNew.JobList)
                            if (!allServices.Exists(o => o.Name.Equals(oldService.Name)))
                                allServices.Add(oldService);

                    foreach (IDiagnosticJobSequence oldSequence in oldDiagnosticUnit.JobSequenceList)
                    {
                        // Every old sequence is cloned, whether or not it fills one of the special
                        // roles below.
                        ImportedDiagnosticJobSequence tmpJobSequence = CloneExistingJobSequence(oldSequence, allServices);
                       
                        
                        // These are reference comparisons: a role is set only when the old
                        // sequence object is the one the old unit designates. One clone can fill
                        // several roles, and with several protocols a later match overwrites an
                        // earlier one.
                        if (oldSequence == oldDiagnosticUnit.InitSequence)
                        {
                            diagnosticUnit.InitSequence = tmpJobSequence;
                        }
                        if (oldSequence == oldDiagnosticUnit.DeinitSequence)
                        {
                            diagnosticUnit.DeinitSequence = tmpJobSequence;
                        }
                        if (oldSequence == oldDiagnosticUnit.SignOfLifeSequence)
                        {
                            diagnosticUnit.SignOfLifeSequence = tmpJobSequence;
                        }
                        tmpJobList.Add(tmpJobSequence);
                    }
                }
            }

            // remove existing sequences
            diagnosticUnit.JobSequenceList.Clear();

            // import extended sequences
            foreach (IDiagnosticJobSequence iport in tmpJobList)
            {
                // The pool used above was taken from the sequences just cleared, so the clones now
                // stand in for them, in the order collected.
                diagnosticUnit.JobSequenceList.Add(iport);
            }
        }

        /// <summary>
        /// Builds a new sequence from seq in which each job is a copy of the first job in services
        /// with the same JobKey, carrying seq's job name, Active flag, Mode and request rate.
        /// Parameters and responses are iterated from the services job, so ones found only in seq's
        /// job are dropped and ones found only in the services job keep their own settings. Jobs
        /// with no key match are skipped, which can leave the sequence with fewer jobs or none.
        /// </summary>
        public static ImportedDiagnosticJobSequence CloneExistingJobSequence(IDiagnosticJobSequence seq, List<IDiagnosticJob> services)
        {
            ImportedDiagnosticJobSequence jobSequence = new ImportedDiagnosticJobSequence(seq, false);

            foreach (IDiagnosticJob job in seq.JobList)
            {
                // search matching job in existing services
                IDiagnosticJob foundJob = services.Find(o => o.JobKey.Equals(job.JobKey));
                // A null from Find means no job in services has this key, and the old job is left
                // out of the clone.
                if (foundJob != null) // if found, add custumized job to sequence
                {
                    // Only these four properties come from seq's job; everything else on the copy
                    // starts from foundJob.
                    ImportedDiagnosticJob tmp = new ImportedDiagnosticJob(foundJob, false)
                    {
                        Name = job.Name,
                        Active = job.Active,
                        Mode = job.Mode,
                        JobRequestRate = job.JobRequestRate
                    };

                    #region copy parameter from existing/old job

                    // The parameter set and order come from foundJob; each parameter is looked up
                    // in seq's job by JobParameterKey, first match wins.
                    foreach (IDiagnosticJobParameter parameter in foundJob.ParameterList)
                    {
                        // try to find corresponding job parameter from new job configuration
                        IDiagnosticJobParameter doneByNew = null;
                        // Linear search per parameter, so the cost grows with the product of the
                        // two parameter counts.
                        foreach (IDiagnosticJobParameter oldParameter in job.ParameterList)
                            if (oldParameter.JobParameterKey.Equals(parameter.JobParameterKey))
                            { doneByNew = oldParameter; break; }

                        ImportedDiagnosticJobParameter clonedParameter = new ImportedDiagnosticJobParameter(parameter);
                        // On a match the name always comes from the old parameter. A null value on
                        // the copy is filled from the old one, and a non-null value is replaced
                        // only if the copy is not read-only. Example: copy 5, read-only, old 7
                        // keeps 5; copy 5, writable, old 7 gets 7; copy null, read-only, old 7
                        // gets 7. Unmatched parameters keep the copied name and value.
                        if (doneByNew != null) // parameter exists -> configure cloned parameter
                        {
                            clonedParameter.Name = doneByNew.Name;
                            // keep value from new configration or use old one as fallback
                            if (clonedParameter.Value == null)
                            {
                                clonedParameter.Value = doneByNew.Value;
                            }
                            else if (!clonedParameter.ReadOnly)
                            {
                                clonedParameter.Value = doneByNew.Value;
                            }
                        }

                        tmp.AddParameter(clonedParameter);
                    }

                    #endregion

                    #region copy postive response from existing job

                    // Responses are matched by ResponseKey against seq's job, first match wins.
                    foreach (IDiagnosticPositiveResponse response in foundJob.PositiveResponseList)
                    {
                        // try to find corresponding  response from new job configuration
                        IDiagnosticPositiveResponse doneByNew = null;
                        foreach (IDiagnosticPositiveResponse oldResponse in job.PositiveResponseList)
                            if (response.ResponseKey.Equals(oldResponse.ResponseKey))
                            { doneByNew = oldResponse; break; }

                        IDiagnosticPositiveResponse ret;
                        // A matched response is created with false and gets its parameters added
                        // one by one, each renamed after the old parameter with the same
                        // SignalKey. An unmatched one is created with true, and no name or
                        // parameters are set on it here.
                        if (doneByNew != null) // custom response name given
                        {
                            ret = new ImportedDiagnosticPositiveResponse(response, false);
                            ret.Name = doneByNew.Name;

                            foreach (IDiagnosticResponseParameter rep in response.ParameterList)
                            {
                                // find matching custom name in new response configuration
                                IImportedSignal doneByNewParam = null;
                                // Old parameters are read as IImportedSignal here but as
                                // IDiagnosticResponseParameter in the negative branch; only
                                // SignalKey and Name are used either way.
                                foreach (IImportedSignal newRep in doneByNew.ParameterList)
                                    if (rep.SignalKey.Equals(newRep.SignalKey))
                                    { doneByNewParam = newRep; break; }

                                IDiagnosticResponseParameter paramRet = new ImportedDiagnosticResponseParameter(rep);
                                if (doneByNewParam != null) // custom name given
                                {
                                    paramRet.Name = doneByNewParam.Name;
                                }
                                ret.AddParameter(paramRet);
                            }
                        }
                        else
                        {
                            ret = new ImportedDiagnosticPositiveResponse(response, true); // use existing response
                        }

                        tmp.AddPositiveResponse(ret);
                    }

                    #endregion

                    #region copy negative response from old configuration

                    // Same matching and renaming as for the positive responses, applied to the
                    // negative response lists.
                    foreach (IDiagnosticNegativeResponse response in foundJob.NegativeResponseList)
                    {
                        // try to find corresponding  response from new job configuration
                        IDiagnosticNegativeResponse doneByNew = null;
                        foreach (IDiagnosticNegativeResponse oldResponse in job.NegativeResponseList)
                            if (response.ResponseKey.Equals(oldResponse.ResponseKey))
                            { doneByNew = oldResponse; break; }

                        IDiagnosticNegativeResponse ret;
                        if (doneByNew != null) // custom response name given
                        {
                            ret = new ImportedDiagnosticNegativeResponse(response, false);
                            ret.Name = doneByNew.Name;

                            foreach (IDiagnosticResponseParameter rep in response.ParameterList)
                            {
                                // find matching custom name in new response configuration
                                IDiagnosticResponseParameter doneByNewParam = null;
                                foreach (IDiagnosticResponseParameter newRep in doneByNew.ParameterList)
                                    if (rep.SignalKey.Equals(newRep.SignalKey))
                                    { doneByNewParam = newRep; break; }

                                IDiagnosticResponseParameter paramRet = new ImportedDiagnosticResponseParameter(rep);
                                if (doneByNewParam != null) // custom name given
                                {
                                    paramRet.Name = doneByNewParam.Name;
                                }
                                ret.AddParameter(paramRet);
                            }
                        }
                        else
                        {
                            ret = new ImportedDiagnosticNegativeResponse(response, true); // use existing response
                        }

                        tmp.AddNegativeResponse(ret);
                    }

                    #endregion

                    // Jobs enter the clone in seq's job order, skipping the ones with no match.
                    jobSequence.AddJob(tmp);
                }
            }

            return jobSequence;
        }

        /// <summary>
        /// Runs the importer with a narrowed protocol set and labels the resulting ECUs with
        /// oldFileName. Throws ApplicationException when no UDS variant survives the masks, or when
        /// both UDS and UDS on CAN FD survive and no ECU with key ecuKey on BusConnector has a
        /// protocol of either UDS type.
        /// </summary>
        protected void PrepareJobSynchronization(string oldFileName, string ecuKey)
        {
            // The prescan comes before AvailableProtocols is read; the full import only runs
            // further down with the narrowed set.
            Importer.PrescanFile();
			
			ProtocolTypes available = Importer.AvailableProtocols;

			// remove unsupported protocols
			available &= supportedProtocols;
            // remove unsupported ISO and VW TP config logical channel from import
			available &= ProtocolTypes.UDS | ProtocolTypes.UDSonEthernet | ProtocolTypes.UDSonCANFD;

			// Example: a file offering no UDS variant ends as None and throws; one offering only
			// UDSonEthernet passes.
			if (available == ProtocolTypes.None)
            {
                throw new ApplicationException(Handler.Properties.Resources.ERROR_NO_SUPPORTED_PROTOCOL_FOUND);
            }

			// Both UDS and UDSonCANFD survived the masks, so the ECU already on the bus connector
			// decides which one is kept. The first matching ECU whose protocol list holds a CAN FD
			// UDS protocol keeps only UDSonCANFD, and a plain UDS protocol keeps only UDS; the CAN
			// FD test comes first.
			if ((available & (ProtocolTypes.UDS | ProtocolTypes.UDSonCANFD)) == (ProtocolTypes.UDS | ProtocolTypes.UDSonCANFD)) {
                bool foundUds = false;
				// Matching ECUs are checked in list order, and one whose protocols hold neither
				// type does not stop the search. Either mask also clears UDSonEthernet: UDS |
				// UDSonEthernet | UDSonCANFD with a plain UDS protocol becomes UDS alone.
				foreach (IEcu ecu in BusConnector.EcuList) {
					if (ecu.EcuKey.Equals(ecuKey)) {
						foreach (IProtocol protocol in ecu.Protocols) {
							if (protocol is IUdsProtocolCanFd) {
								available &= ProtocolTypes.UDSonCANFD;
                                foundUds = true;
								break;
							}
							else if (protocol is IUdsProtocol) {
								available &= ProtocolTypes.UDS;
                                foundUds = true;
								break;
							}
						}
					}
                    // foundUds is set by either protocol type and ends the ECU loop at the first
                    // ECU that decides.
                    if (foundUds) {
                        break;
                    }
				}

                if (!foundUds) {
                    throw new ApplicationException(Handler.Properties.Resources.ERROR_NO_SUPPORTED_PROTOCOL_FOUND);
                }
			}
			
            PDXImporter.PDXImporter pdxImporter = Importer as PDXImporter.PDXImporter;
			// Only the PDX importer is told the mask and the ECU key, and only when the key is
			// non-empty; other importers get the mask through Import alone.
			if (pdxImporter != null && ! string.IsNullOrEmpty(ecuKey)) {
				pdxImporter.ProtocolToImport = available;
				pdxImporter.ElementToImport = ecuKey;
			}

			Importer.Import(available);

            // copy file information to imported ecus since empty due to temporary import files
            foreach (IEcu ecu in Importer.ImportedEcuList)
            {
                // Example: oldFileName "data/ecu.pdx" gives A2LFile "ecu.pdx" and SourcePath
                // "data".
                ecu.A2LFile = Path.GetFileName(oldFileName);
                ecu.SourcePath = Path.GetDirectoryName(oldFileName);
            }            
        }

        /// <summary>
        /// Gets from DetectExistingJobs the jobs of importedJobList that are left over, joins their
        /// names with ", " and raises a single warning with them; the same list is returned.
        /// Example: leftovers named A and B give "A, B". An empty result raises nothing.
        /// </summary>
        protected List<IDiagnosticJob> CollectMissingJobs(List<IDiagnosticJob> importedJobList)
        {
            // check imported signals/parameters
            List<IDiagnosticJob> signalsLeft = DetectExistingJobs(importedJobList);
            string signals = string.Empty;
            if (signalsLeft.Count > 0)
            {
                foreach (IDiagnosticJob s in signalsLeft)
                {
                    // The separator goes before every name but the first.
                    if (signals != string.Empty)
                        signals += ", ";
                    signals += s.Name;
                }
            }

            // report missing signals/parameters
            if (signalsLeft.Count > 0)
            {
                string msg = string.Format(Handler.Properties.Resources.ERROR_SIGNALS_NOT_FOUND_DURING_SYNC, signals);
                FireErrorMessage(msg, MessageType.Warning);
            }

            return signalsLeft;
        }

        /// <summary>
        /// Same report as CollectMissingJobs, but detection runs through DetectExistingJobsFromEcu
        /// with both ECUs, and the progress maximum is first sized from the jobs gathered from
        /// oldEcu.
        /// </summary>
        protected List<IDiagnosticJob> CollectMissingJobsFromEcu(List<IDiagnosticJob> importedJobList, IEcu importedEcu, IEcu oldEcu)
        {
            // get current configuration
            Dictionary<string, IDiagnosticJob> currentConfig = new Dictionary<string, IDiagnosticJob>();
            List<IProtocol> protocolList = new List<IProtocol>();
            // GetAllExistingJobs fills the collections from oldEcu; the dictionary's count sizes
            // the progress below.
            GetAllExistingJobs(oldEcu, currentConfig, protocolList);

            if (currentConfig.Count > 0)
            {
                // Integer division: 25 jobs give a maximum of 2, and fewer than 10 give 0. With no
                // jobs neither progress call is made.
                SetProgressMaximum( currentConfig.Count/10);

                // SetProgressStatus is empty in this class, so the text shows only where a
                // subclass overrides it.
                this.SetProgressStatus(Handler.Properties.Resources.PROGRESS_TEXT_SERCHING_JOBS);
            }

            // check file (imported) signals/parameters
			int _dummy_progress = 0;
            List<IDiagnosticJob> signalsLeft = DetectExistingJobsFromEcu(importedJobList, importedEcu, oldEcu, ref _dummy_progress, false);
            string signals = string.Empty;
            if (signalsLeft.Count > 0)
            {
                foreach (IDiagnosticJob s in signalsLeft)
                {
                    if (signals != string.Empty)
                        signals += ", ";
                    signals += s.Name;
                }
            }

            // report missing signals/parameters
            if (signalsLeft.Count > 0)
            {
                string msg = string.Format(Handler.Properties.Resources.ERROR_SIGNALS_NOT_FOUND_DURING_SYNC, signals);
                FireErrorMessage(msg, MessageType.Warning);
            }

            return signalsLeft;
        }

        #region parameter transfer

        /// <summary>
        /// Copies FlexRay cluster and controller timing from ArFlexRayCluster and
        /// ArFlexRayCommunicationController onto BusConnector. It returns without changes if either
        /// argument is null or BusConnector does not implement IFlexRayConnectorImporter.
        /// </summary>
        protected void TransferFlexRayParameter(ArFlexRayCluster cluster, ArFlexRayCommunicationController controller, string fileName)
        {
            if ((cluster == null) || (controller == null))
                return;

            IFlexRayConnectorImporter fr = BusConnector as IFlexRayConnectorImporter;
            if (fr == null)
                return;

            fr.Baudrate = cluster.Speed;

            fr.ChannelRef = cluster.ChannelRef;
            fr.ColdStartAttempts = cluster.ColdStartAttempts;
            fr.ListenNoise = cluster.ListenNoise;
            fr.MacroPerCycle = cluster.MacroPerCycle;
            fr.MaxWithoutClockCorrectionFatal = cluster.MaxWithoutClockCorrectionFatal;
            fr.MaxWithoutClockCorrectionPassive = cluster.MaxWithoutClockCorrectionPassive;
            fr.NetworkManagementVectorLength = cluster.NetworkManagementVectorLength;
            fr.NumberOfMinislots = cluster.NumberOfMinislots;
            fr.NumberOfStaticSlots = cluster.NumberOfStaticSlots;
            fr.OffsetCorrectionStart = cluster.OffsetCorrectionStart;
            fr.PayloadLengthStatic = cluster.PayloadLengthStatic;
            fr.SyncNodeMax = cluster.SyncNodeMax;
            fr.ActionPointOffset = cluster.ActionPointOffset;
            fr.CasRxLowMax = cluster.CasRxLowMax;
            fr.DynamicSlotIdlePhase = cluster.DynamicSlotIdlePhase;
            fr.Macrotick = cluster.MacrotickDuration;
            fr.Minislot = cluster.MinislotDuration;
            fr.MinislotActionPointOffset = cluster.MinislotActionPointOffset;
            fr.Nit = cluster.NetworkIdleTime;
            fr.StaticSlot = cluster.StaticSlotDuration;
            fr.SymbolWindow = cluster.SymbolWindow;
            fr.TssTransmitter = cluster.TransmissionStartSequenceDuration;
            fr.WakeupSymbolRxIdle = cluster.WakeUpSymbolRxIdle;
            fr.WakeupSymbolRxLow = cluster.WakeUpSymbolRxLow;
            fr.WakeupSymbolRxWindow = cluster.WakeUpSymbolRxWindow;
            fr.WakeupSymbolTxIdle = cluster.WakeUpSymbolTxIdle;
            fr.WakeupSymbolTxLow = cluster.WakeUpSymbolTxLow;
            // Only this overload casts Cycle to UInt16; the FibexImporter overload assigns it
            // directly.
            fr.Cycle = (UInt16)cluster.Cycle;
            fr.MaxInitializationError = cluster.MaxInitializationError;
            fr.SampleClockPeriod = cluster.SampleClockPeriod;
            fr.AllowHaltDueToClock = controller.AllowHaltDueToClock;
            fr.AllowPassiveToActive = controller.AllowPassiveToActive;
            fr.ClusterDriftDamping = controller.ClusterDriftDamping;
            fr.DecodingCorrection = controller.DecodingCorrection;
            fr.DelayCompensationA = controller.DelayCompensationA;
            fr.DelayCompensationB = controller.DelayCompensationB;
            fr.ExternOffsetCorrection = controller.ExternOffsetCorrection;
            fr.ExternRateCorrection = controller.ExternRateCorrection;
            fr.KeySlotId = controller.KeySlotId;
            fr.KeySlotUsedForStartup = controller.KeySlotUsedForStartUp;
            fr.KeySlotUsedForSync = controller.KeySlotUsedForSync;
            fr.LatestTx = controller.LatestTx;
            fr.MacroInitialOffsetA = controller.MacroInitialOffsetA;
            fr.MacroInitialOffsetB = controller.MacroInitialOffsetB;
            fr.MicroInitialOffsetA = controller.MicroInitialOffsetA;
            fr.MicroInitialOffsetB = controller.MicroInitialOffsetB;
            fr.MaxPayloadLengthDynamic = controller.MaximumDynamicPayloadLength;
            fr.MicroPerCycle = controller.MicroPerCycle;
            fr.OffsetCorrectionOut = controller.OffsetCorrectionOut;
            fr.RateCorrectionOut = controller.RateCorrectionOut;
            fr.SamplesPerMicrotick = controller.SamplesPerMicrotick;
            fr.SingleSlotEnabled = controller.SingleSlotEnabled;
            // WakeupChannel is fixed to ChannelA in both overloads instead of being read from the
            // inputs.
            fr.WakeupChannel = FlexRayChannelRef.ChannelA;
            fr.WakeupPattern = controller.WakeUpPattern;
            fr.AcceptedStartupRange = controller.AcceptedStartupRange;
            fr.ListenTimeout = controller.ListenTimeout;
            fr.MaxDrift = controller.MaxDrift;
            fr.Microtick = controller.MicrotickDuration;
            fr.MicroPerMacroNom = controller.MicroPerMacroNom;
            // KeySlotUsage gets the same KeySlotId value as KeySlotId, in both overloads.
            fr.KeySlotUsage = controller.KeySlotId;

            // In both overloads FibexFile stores only the file name part of fileName, without the
            // directory.
            fr.FibexFile = Path.GetFileName(fileName);
        }

        /// <summary>
        /// Same transfer for FibexImporter's FlexRayCluster and FlexRayController; it differs in
        /// the baud rate conversion, the channel derivation and some source property names.
        /// </summary>
        protected void TransferFlexRayParameter(FlexRayCluster cluster, FlexRayController controller, string fileName)
        {
            if ((cluster == null) || (controller == null))
                return;

            IFlexRayConnectorImporter fr = BusConnector as IFlexRayConnectorImporter;
            if (fr == null)
                return;

            // If Speed is a number outside UInt32's range, Convert.ToUInt32 throws
            // OverflowException here, before any connector property is set.
            fr.Baudrate = Convert.ToUInt32(cluster.Speed);
            // The channel reference is computed from the cluster by FibexImporter.ChannelsOf
            // instead of being read from a property.
            fr.ChannelRef = FibexImporter.FibexImporter.ChannelsOf(cluster);
            fr.ColdStartAttempts = cluster.ColdStartAttempts;
            fr.ListenNoise = cluster.ListenNoise;
            fr.MacroPerCycle = cluster.MacroPerCycle;
            fr.MaxWithoutClockCorrectionFatal = cluster.MaxWithoutClockCorrectionFatal;
            fr.MaxWithoutClockCorrectionPassive = cluster.MaxWithoutClockCorrectionPassive;
            fr.NetworkManagementVectorLength = cluster.NetworkManagementVectorLength;
            fr.NumberOfMinislots = cluster.NumberOfMinislots;
            fr.NumberOfStaticSlots = cluster.NumberOfStaticSlots;
            fr.OffsetCorrectionStart = cluster.OffsetCorrectionStart;
            fr.PayloadLengthStatic = cluster.PayloadLengthStatic;
            fr.SyncNodeMax = cluster.SyncNodeMax;
            fr.ActionPointOffset = cluster.ActionPointOffset;
            fr.CasRxLowMax = cluster.CasRxLowMax;
            fr.DynamicSlotIdlePhase = cluster.DynamicSlotIdlePhase;
            fr.Macrotick = cluster.Macrotick;
            fr.Minislot = cluster.Minislot;
            fr.MinislotActionPointOffset = cluster.MinislotActionPointOffset;
            fr.Nit = cluster.Nit;
            fr.StaticSlot = cluster.StaticSlot;
            fr.SymbolWindow = cluster.SymbolWindow;
            fr.TssTransmitter = cluster.TssTransmitter;
            fr.WakeupSymbolRxIdle = cluster.WakeupSymbolRxIdle;
            fr.WakeupSymbolRxLow = cluster.WakeupSymbolRxLow;
            fr.WakeupSymbolRxWindow = cluster.WakeupSymbolRxWindow;
            fr.WakeupSymbolTxIdle = cluster.WakeupSymbolTxIdle;
            fr.WakeupSymbolTxLow = cluster.WakeupSymbolTxLow;
            fr.Cycle = cluster.Cycle;
            fr.MaxInitializationError = cluster.MaxInitializationError;
            fr.SampleClockPeriod = cluster.SampleClockPeriod;

            fr.AllowHaltDueToClock = controller.AllowHaltDueToClock;
            fr.AllowPassiveToActive = controller.AllowPassiveToActive;
            fr.ClusterDriftDamping = controller.ClusterDriftDamping;
            fr.DecodingCorrection = controller.DecodingCorrection;
            fr.DelayCompensationA = controller.DelayCompensationA;
            fr.DelayCompensationB = controller.DelayCompensationB;
            fr.ExternOffsetCorrection = controller.ExternOffsetCorrection;
            fr.ExternRateCorrection = controller.ExternRateCorrection;
            fr.KeySlotId = controller.KeySlotId;
            fr.KeySlotUsedForStartup = controller.KeySlotUsedForStartup;
            fr.KeySlotUsedForSync = controller.KeySlotUsedForSync;
            fr.LatestTx = controller.LatestTx;
            fr.MacroInitialOffsetA = controller.MacroInitialOffsetA;
            fr.MacroInitialOffsetB = controller.MacroInitialOffsetB;
            fr.MicroInitialOffsetA = controller.MicroInitialOffsetA;
            fr.MicroInitialOffsetB = controller.MicroInitialOffsetB;
            fr.MaxPayloadLengthDynamic = controller.MaxPayloadLengthDynamic;
            fr.MicroPerCycle = controller.MicroPerCycle;
            fr.OffsetCorrectionOut = controller.OffsetCorrectionOut;
            fr.RateCorrectionOut = controller.RateCorrectionOut;
            fr.SamplesPerMicrotick = controller.SamplesPerMicrotick;
            fr.SingleSlotEnabled = controller.SingleSlotEnabled;
            fr.WakeupChannel = FlexRayChannelRef.ChannelA;
            fr.WakeupPattern = controller.WakeupPattern;
            fr.AcceptedStartupRange = controller.AcceptedStartupRange;
            fr.ListenTimeout = controller.ListenTimeout;
            fr.MaxDrift = controller.MaxDrift;
            fr.Microtick = controller.Microtick;
            fr.MicroPerMacroNom = controller.MicroPerMacroNom;
            fr.KeySlotUsage = controller.KeySlotId;

            fr.FibexFile = Path.GetFileName(fileName);
        }

        #endregion

        #region error / output / progress

        /// <summary>
        /// Single outgoing channel for importer and handler messages; both raisers below check for
        /// subscribers, and a message with none is dropped.
        /// </summary>
        public event MessageEvent ErrorMessageHandler;

        /// <summary>
        /// Meant to be attached to an importer's message event: it forwards the same args but with
        /// this handler as the sender.
        /// </summary>
        protected void ImporterErrorMessageHandler(object sender, MessageEventArgs e)
        {
            if (ErrorMessageHandler != null) ErrorMessageHandler(this, e);
        }

        /// <summary>
        /// Wraps msg in a LogMessage stamped with local time and the import source text. With
        /// addToGrid, ExtendedMessageEventArgs also target the output window and trace sinks;
        /// otherwise plain MessageEventArgs are sent. CollectMissingJobs, for example, calls it
        /// with Warning and the default false.
        /// </summary>
        public void FireErrorMessage(string msg, MessageType type, bool addToGrid = false)
        {
            LogMessage m = new LogMessage(DateTime.Now, type, msg, Handler.Properties.Resources.MESSAGE_SOURCE_IMPORT);
            MessageEventArgs e = (addToGrid) ? new ExtendedMessageEventArgs(m, MsgSink.MsgSinkOutputWindow | MsgSink.MsgSinkTrace) : new MessageEventArgs(m);
            if (ErrorMessageHandler != null) ErrorMessageHandler(this, e);
        }

        /// <summary>
        /// Each progress event from an importer advances progress by one step; sender and args are
        /// ignored.
        /// </summary>
        protected void ImporterProgressHandler(object sender, EventArgs e)
        {
            PerformStep();
        }

        /// <summary>
        /// Forwards to noUiProgress when it is set; otherwise the step is ignored. Virtual, so a
        /// subclass can show progress another way.
        /// </summary>
        public virtual void PerformStep()
        {
            if (noUiProgress != null) noUiProgress.PerformStep();
        }

        /// <summary>
        /// Empty here, so a caption has an effect only through an override.
        /// </summary>
        public virtual void SetProgressCaption(string captionText)
        {
        }

        /// <summary>
        /// Empty here, so status texts such as the job-search text have an effect only through an
        /// override.
        /// </summary>
        public virtual void SetProgressStatus(string statusText)
        {
        }

        /// <summary>
        /// Same forwarding rule as PerformStep; the value is passed unchanged, so a 0 from
        /// CollectMissingJobsFromEcu reaches noUiProgress as 0.
        /// </summary>
        public virtual void SetProgressMaximum(int max)
        {
            if (noUiProgress != null) noUiProgress.SetProgressMaximum(max);
        }

        #endregion
    }
}
