/*
 * Copies the job sequences of an imported diagnostic unit into the model unit held by a container.
 * Work runs down from sequences to jobs, then to each job's parameters and its positive and
 * negative responses. At each level, model objects are matched to source objects by key, reused
 * when found and created through Factory when not. A sync flag passes down and is forced true for
 * newly created objects, so objects that already exist only have their properties overwritten when
 * the caller asks for it. The handledJobs field is shared by all levels: it is reset per unit,
 * counted per job and drives PerformStep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// Reconciles proto.DiagnosticUnit with the active sequences of diagnosticUnit. Model
        /// sequences are indexed by key, matched ones are taken out of the index, and new ones are
        /// created for source sequences with no match. When removeMissingJobsequences is true,
        /// every model sequence whose key matched no active source sequence is deleted at the end.
        /// </summary>
        private void TransferJobSequencesToModel(IDiagnostic diagnosticUnit, IDiagnosticUnitContainer proto, bool removeMissingJobsequences, bool sync)
        {
            // Creates the model unit on first import so that every later step has a target to
            // write into.
            if (proto.DiagnosticUnit == null)
                proto.DiagnosticUnit = Factory.CreateDiagnostic();

            // The source's special sequences are captured as references. The branch under
            // syncSequence compares by reference against them to decide which special slot a model
            // sequence fills. When the source has no init sequence, the model's init slot is
            // cleared.
            IDiagnosticJobSequence initSequenceOld = diagnosticUnit.InitSequence;
            if (initSequenceOld == null && proto.DiagnosticUnit.InitSequence != null)
                proto.DiagnosticUnit.InitSequence = null;

            IDiagnosticJobSequence deinitSequenceOld = diagnosticUnit.DeinitSequence;
            if (deinitSequenceOld == null && proto.DiagnosticUnit.DeinitSequence != null)
                proto.DiagnosticUnit.DeinitSequence = null;

            IDiagnosticJobSequence signOfLifeSequenceOld = diagnosticUnit.SignOfLifeSequence;
            if (signOfLifeSequenceOld == null && proto.DiagnosticUnit.SignOfLifeSequence != null)
                proto.DiagnosticUnit.SignOfLifeSequence = null;


            // Keyed by JobSequenceKey. Dictionary.Add throws ArgumentException if two model
            // sequences share a key.
            Dictionary<string, IDiagnosticJobSequence> oldSequenceList = new Dictionary<string, IDiagnosticJobSequence>();
            foreach (IDiagnosticJobSequence sequence in proto.DiagnosticUnit.JobSequenceList)
            {
                oldSequenceList.Add(sequence.JobSequenceKey, sequence);
            }

            // Restarts the progress counter for this unit. TransferJobToModel increments it for
            // each job.
            handledJobs = 0;

            foreach (IDiagnosticJobSequence sequence in diagnosticUnit.JobSequenceList)
            {
                // Inactive source sequences are skipped. Their model counterparts therefore stay
                // in oldSequenceList and are removed when removeMissingJobsequences is true.
                if (sequence.Active)
                {
                    bool syncSequence = sync;

                    IDiagnosticJobSequence sourceSequence = null;
                    // A matched entry is removed so that, after the loop, the dictionary holds
                    // only model sequences with no active source counterpart.
                    if (oldSequenceList.ContainsKey(sequence.JobSequenceKey))
                    {
                        sourceSequence = oldSequenceList[sequence.JobSequenceKey];
                        oldSequenceList.Remove(sequence.JobSequenceKey);
                    }

                    // A sequence held only in a special slot is not in JobSequenceList, so it is
                    // matched here by key against the init, deinit and sign-of-life slots, in that
                    // order.
                    if (sourceSequence == null && proto.DiagnosticUnit.InitSequence != null && proto.DiagnosticUnit.InitSequence.JobSequenceKey.Equals(sequence.JobSequenceKey))
                        sourceSequence = proto.DiagnosticUnit.InitSequence;

                    if (sourceSequence == null && proto.DiagnosticUnit.DeinitSequence != null && proto.DiagnosticUnit.DeinitSequence.JobSequenceKey.Equals(sequence.JobSequenceKey))
                        sourceSequence = proto.DiagnosticUnit.DeinitSequence;

                    if (sourceSequence == null && proto.DiagnosticUnit.SignOfLifeSequence != null && proto.DiagnosticUnit.SignOfLifeSequence.JobSequenceKey.Equals(sequence.JobSequenceKey))
                        sourceSequence = proto.DiagnosticUnit.SignOfLifeSequence;


                    // The new sequence is added to the unit before its name is set. A failing name
                    // setter is reported as a warning and the import continues. syncSequence is
                    // forced true so a new sequence always receives its comment, order and slot.
                    if (sourceSequence == null)
                    {
                        sourceSequence = Factory.CreateDiagnosticJobSequence();
                        proto.DiagnosticUnit.AddDiagnosticJobSequence(sourceSequence);
                        sourceSequence.Active = true;

                        try
                        {
                            sourceSequence.Name = sequence.Name;
                        }
                        catch (Exception ex)
                        {
                            string message = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_JOB_SEQUENCE_NAME, sequence.Name, sourceSequence.Name, ex.Message);
                            FireErrorMessage(message, MessageType.Warning, false);
                        }

                        sourceSequence.JobSequenceKey = sequence.JobSequenceKey;

                        syncSequence = true;
                    }

                    if (syncSequence)
                    {
                        // A null or empty source comment is stored as an empty string.
                        sourceSequence.Comment = string.IsNullOrEmpty(sequence.Comment) ? string.Empty : sequence.Comment;
                        sourceSequence.InsOrder = sequence.InsOrder;

                        // Reference comparison against the captured source sequences. Each model
                        // sequence takes at most one special slot, tested in the order init,
                        // deinit, sign of life.
                        if (sequence == initSequenceOld)
                            proto.DiagnosticUnit.InitSequence = sourceSequence;
                        else if (sequence == deinitSequenceOld)
                            proto.DiagnosticUnit.DeinitSequence = sourceSequence;
                        else if (sequence == signOfLifeSequenceOld)
                            proto.DiagnosticUnit.SignOfLifeSequence = sourceSequence;
                    }

                    // Jobs are reconciled even when syncSequence is false, so new source jobs are
                    // still added to a matched sequence.
                    TransferJobsToModel(sequence, sourceSequence, syncSequence);

                    // A sequence left with no jobs is dropped from the model. This happens when
                    // the source sequence has no jobs or when every job failed configuration and
                    // was removed.
                    if (sourceSequence.JobList.Count < 1)
                        proto.DiagnosticUnit.RemoveDiagnosticJobSequence(sourceSequence);
                }
            }

            if (removeMissingJobsequences)
            {
                // Only leftovers are removed: model sequences with no matching active source
                // sequence.
                foreach (KeyValuePair<string, IDiagnosticJobSequence> left in oldSequenceList)
                {
                    proto.DiagnosticUnit.RemoveDiagnosticJobSequence(left.Value);
                }
            }
        }

        /// <summary>
        /// Groups the model jobs by JobKey into lists, because several model jobs may share a key.
        /// Model jobs whose key does not appear in the source are deleted. Each source job is then
        /// passed on in source order, together with the grouping it draws existing jobs from.
        /// </summary>
        private void TransferJobsToModel(IDiagnosticJobSequence sequence, IDiagnosticJobSequence destSequence, bool sync)
        {
            Dictionary<string, List<IDiagnosticJob>> oldJobList = new Dictionary<string, List<IDiagnosticJob>>();
            List<IDiagnosticJob> toRemove = new List<IDiagnosticJob>();
            foreach (IDiagnosticJob job in destSequence.JobList)
            {
                if (oldJobList.ContainsKey(job.JobKey))
                {
                    oldJobList[job.JobKey].Add(job);
                }
                else
                {
                    oldJobList.Add(job.JobKey, new List<IDiagnosticJob> { job });
                }

                // Linear scan of the source jobs for each model job. The cost grows with the
                // product of the two list sizes.
                bool contained = false;
                foreach (IDiagnosticJob check in sequence.JobList)
                {
                    if (check.JobKey.Equals(job.JobKey))
                    {
                        contained = true;
                        break;
                    }
                }
                if (!contained)
                {
                    toRemove.Add(job);
                }
            }

            // Removal runs after the scan so that JobList is not changed while it is being
            // enumerated. The removed jobs stay in oldJobList, but their keys never occur in the
            // source, so no source job is matched to them.
            foreach (IDiagnosticJob job in toRemove)
            {
                destSequence.RemoveJob(job);
            }

            int index = 0;
            foreach (IDiagnosticJob job in sequence.JobList)
            {
                TransferJobToModel(destSequence, job, oldJobList, sync, index);
                index++;
            }


        }

        /// <summary>
        /// Finds or creates the model job for one source job and syncs its properties, DTC DOPs and
        /// ODX functional classes. It then transfers parameters and responses, removes the job if
        /// that transfer throws, and advances progress.
        /// </summary>
        private void TransferJobToModel(IDiagnosticJobSequence destSequence, IDiagnosticJob job, Dictionary<string, List<IDiagnosticJob>> oldJobList, bool sync, int jobIndex)
        {
            bool syncJob = sync;

            IDiagnosticJob destJob = null;

            if (oldJobList.ContainsKey(job.JobKey))
            {
                // Duplicate keys are consumed in model order. For example, with two model jobs
                // keyed "A" and three source jobs keyed "A", the first two source jobs reuse them
                // (the key's entry is dropped after the second), and the third finds no entry and
                // creates a new job.
                if (oldJobList[job.JobKey].Count > 1)
                {
                    destJob = oldJobList[job.JobKey][0];
                    oldJobList[job.JobKey].Remove(destJob);
                }
                else
                {
                    destJob = oldJobList[job.JobKey][0];
                    oldJobList.Remove(job.JobKey);
                }
            }

            // A new job is added to the sequence before its name is set. A name-setter failure is
            // only a warning, and syncJob is forced true so all properties are filled.
            if (destJob == null)
            {
                destJob = Factory.CreateDiagnosticJob();
                destSequence.AddJob(destJob);

                try
                {
                    destJob.Name = job.Name;
                }
                catch (Exception ex)
                {
                    string message = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_JOB_NAME, job.Name, destJob.Name, ex.Message);
                    FireErrorMessage(message, MessageType.Warning, false);
                }

                destJob.JobKey = job.JobKey;

                syncJob = true;
            }

            if (syncJob)
            {
                destJob.Comment = string.IsNullOrEmpty(job.Comment) ? string.Empty : job.Comment;
                destJob.JobIdent = job.JobIdent;

                // The rate is copied only when positive. A zero or negative source rate leaves the
                // model job's current rate in place.
                if (job.JobRequestRate > 0)
                {
                    destJob.JobRequestRate = job.JobRequestRate;
                }

                destJob.JobType = job.JobType;

                destJob.Mode = job.Mode;

                // DTC DOPs are rebuilt from scratch on each sync. New DOP and trouble-code objects
                // are built through Factory, and any source DOP whose code list is null or empty
                // is skipped entirely.
                if (destJob.DtcDops != null)
                    destJob.ClearDtcDops();
                if (job.DtcDops != null)
                {

                    foreach (IDtcDop dop in job.DtcDops)
                    {

                        if (dop.DiagnosticTroubleCodeList != null && dop.DiagnosticTroubleCodeList.Count >= 1)
                        {

                            IDtcDop destDop = Factory.CreateDtcDop();
                            destDop.Name = dop.Name;
                            destDop.ShortName = dop.ShortName;

                            foreach (IDiagnosticTroubleCode code in dop.DiagnosticTroubleCodeList)
                            {
                                IDiagnosticTroubleCode destCode = Factory.CreateDiagnosticTroubleCode();
                                destCode.Name = code.Name;
                                destCode.Level = code.Level;
                                destCode.Text = code.Text;
                                destCode.TroubleCode = code.TroubleCode;
                                destDop.AddDtc(destCode);
                            }

                            destJob.AddDtcDop(destDop);
                        }

                    }

                }

                IOdxDiagnosticJob odxDestJob = destJob as IOdxDiagnosticJob;
                IOdxDiagnosticJob jobOdxJob = job as IOdxDiagnosticJob;
                // Functional classes are replaced only when both jobs are ODX jobs and the model
                // job's collection already exists.
                if (jobOdxJob != null && odxDestJob != null)
                {
                    if (odxDestJob.FunctionalClasses != null)
                    {
                        odxDestJob.FunctionalClasses.Clear();
                        foreach (string functionalClassName in jobOdxJob.FunctionalClasses)
                        {
                            odxDestJob.FunctionalClasses.Add(functionalClassName);
                        }
                    }
                }

            }

            // Any exception from parameter or response transfer is reported as an error, and the
            // job is removed from the sequence. The job still counts toward progress below.
            try
            {
                TransferJobParameterToModel(job, destJob, syncJob);

                TransferJobResponseMessagesToModel(job, destJob, syncJob);
            }
            catch (Exception ex)
            {
                string message = string.Format(Properties.Resources.ERROR_JOB_CONFIGURATION_FAILED, destJob.Name, ex.Message);
                FireErrorMessage(message, MessageType.Error, false);
                destSequence.RemoveJob(destJob);

            }


            // handledJobs is a field reset only at the start of a unit, so the count carries
            // across sequences. Every tenth job triggers one PerformStep; for 25 jobs that is two
            // steps, with 5 jobs left uncounted.
            handledJobs++;
            if (handledJobs >= 10)
            {
                PerformStep();
                handledJobs = 0;
            }
        }



        /// <summary>
        /// Reconciles the job's parameters by JobParameterKey. Missing parameters are created,
        /// matched ones are synced when asked, and model parameters with no source counterpart are
        /// deleted regardless of sync. Support for signal parameters is probed by asking Factory
        /// for one; the object it returns is not used.
        /// </summary>
        private void TransferJobParameterToModel(IDiagnosticJob job, IDiagnosticJob destJob, bool sync)
        {
            bool signalSupport = Factory.CreateDiagnosticJobParameterSignal() != null;

            // Dictionary.Add throws on a duplicate JobParameterKey. Because the caller runs this
            // inside its try block, such a job is then reported and removed.
            Dictionary<string, IDiagnosticJobParameter> oldParameterList = new Dictionary<string, IDiagnosticJobParameter>();
            foreach (IDiagnosticJobParameter param in destJob.ParameterList)
            {
                oldParameterList.Add(param.JobParameterKey, param);
            }

            foreach (IDiagnosticJobParameter param in job.ParameterList)
            {
                bool syncParam = sync;

                IDiagnosticJobParameter destParam = null;
                if (oldParameterList.ContainsKey(param.JobParameterKey))
                {
                    destParam = oldParameterList[param.JobParameterKey];
                    oldParameterList.Remove(param.JobParameterKey);
                }


                if (destParam == null)
                {
                    // Writable parameters become signals when the factory supports them. Read-only
                    // parameters, and all parameters when signals are unsupported, fall back to
                    // plain parameters.
                    if (param.ReadOnly == false && signalSupport)
                    {
                        destParam = Factory.CreateDiagnosticJobParameterSignal();
                    }

                    if (destParam == null)
                    {
                        destParam = Factory.CreateDiagnosticJobParameter();
                    }


                    destJob.AddParameter(destParam);

                    try
                    {
                        destParam.Name = param.Name;
                    }
                    catch (Exception ex)
                    {
                        string message = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_JOB_PARAMETER_NAME, param.Name, destParam.Name, ex.Message);
                        FireErrorMessage(message, MessageType.Warning, false);
                    }

                    destParam.JobParameterKey = param.JobParameterKey;



                    syncParam = true;
                }

                if (syncParam)
                {
                    // Unlike jobs and sequences, the parameter comment is copied as is, including
                    // null.
                    destParam.Comment = param.Comment;
                    destParam.DataCategory = param.DataCategory;
                    // An UNDEFINED source type is inferred from the category and byte length. Any
                    // defined type is copied unchanged.
                    if (param.DataType == DataType.UNDEFINED)
                    {
                        if (param.DataCategory == DataCategory.BLOCK)
                        {
                            // For BLOCK parameters a positive length gives BLOCK, and zero
                            // gives BLOCK_FIXED.
                            destParam.DataType = param.LengthInByteStreamLong > 0 ? DataType.BLOCK : DataType.BLOCK_FIXED;
                        }
                        else
                        {
                            // Integer types are picked from the byte length: 0 is UNDEFINED, 1 is 8
                            // bit, 2 is 16 bit, 3 to 4 is 32 bit, 5 to 8 is 64 bit, and 9 or more
                            // is FLOAT64. For example a length of 4 maps to U_INT32.
                            if (param.LengthInByteStreamLong == 0)
                            {
                                destParam.DataType = DataType.UNDEFINED;
                            }
                            else if (param.LengthInByteStreamLong == 1)
                            {
                                destParam.DataType = DataType.U_INT8;
                            }
                            else if (param.LengthInByteStreamLong == 2)
                            {
                                destParam.DataType = DataType.U_INT16;
                            }
                            else if (param.LengthInByteStreamLong < 5)
                            {
                                destParam.DataType = DataType.U_INT32;
                            }
                            else if (param.LengthInByteStreamLong < 9)
                            {
                                destParam.DataType = DataType.U_INT64;
                            }
                            else
                            {
                                destParam.DataType = DataType.FLOAT64;
                            }
                        }
                    }
                    else
                        destParam.DataType = param.DataType;
                    // Byte order applies only to signal parameters. A non-ODX source gives
                    // NO_ORDER, and an ODX source with INVALID is also stored as NO_ORDER.
                    if (destParam is ISignal)
                    {
                        IOdxDiagnosticParam odxParam = param as IOdxDiagnosticParam;
                        ((ISignal)destParam).ByteOrder = odxParam == null ? ByteOrder.NO_ORDER : (odxParam.ByteOrder == ByteOrder.NO_ORDER || odxParam.ByteOrder == ByteOrder.INVALID) ? ByteOrder.NO_ORDER : odxParam.ByteOrder;
                    }
                    destParam.LengthInByteStreamLong = param.LengthInByteStreamLong;
                    // The range is copied only when min and max differ. For example, min 0 and max
                    // 0 leave the model parameter's existing range unchanged.
                    if (param.MaxValue != param.MinValue)
                    {
                        destParam.MaxValue = param.MaxValue;
                        destParam.MinValue = param.MinValue;
                    }
                    destParam.OffsetInByteStreamLong = param.OffsetInByteStreamLong;
                    destParam.SubJobName = param.SubJobName;
                    // A missing value is replaced by a zero-filled buffer of the parameter's byte
                    // length. For example, a length of 4 gives new byte[4].
                    if (param.Value == null)
                    {
                        destParam.Value = new byte[param.LengthInByteStreamLong];
                    }
                    else
                    {
                        destParam.Value = param.Value;
                    }
                    destParam.ReadOnly = param.ReadOnly;
                }
            }

            // Entries still in the dictionary had no source parameter with the same key.
            foreach (KeyValuePair<string, IDiagnosticJobParameter> removedParam in oldParameterList)
                destJob.RemoveParameter(removedParam.Value);
        }



        /// <summary>
        /// Indexes the model job's positive and negative responses by ResponseKey, then transfers
        /// each source response against its index. Dictionary.Add throws on a duplicate
        /// ResponseKey.
        /// </summary>
        private void TransferJobResponseMessagesToModel(IDiagnosticJob job, IDiagnosticJob destJob, bool sync)
        {
            Dictionary<string, IDiagnosticPositiveResponse> oldPositiveList = new Dictionary<string, IDiagnosticPositiveResponse>();
            foreach (IDiagnosticPositiveResponse response in destJob.PositiveResponseList)
            {
                oldPositiveList.Add(response.ResponseKey, response);
            }

            foreach (IDiagnosticPositiveResponse response in job.PositiveResponseList)
            {
                TransferJobPositiveResponse(job, response, destJob, oldPositiveList, sync);
            }

            Dictionary<string, IDiagnosticNegativeResponse> oldNegativeList = new Dictionary<string, IDiagnosticNegativeResponse>();
            foreach (IDiagnosticNegativeResponse response in destJob.NegativeResponseList)
            {
                oldNegativeList.Add(response.ResponseKey, response);
            }

            foreach (IDiagnosticNegativeResponse response in job.NegativeResponseList)
            {
                TransferJobNegativeResponse(response, destJob, oldNegativeList, sync);
            }
        }


        /// <summary>
        /// Finds or creates the model response for a source response. The response is then filled
        /// in one of three ways: the DTC block path, the single non-fixed block path, or a
        /// per-parameter transfer. If the result has no children, it is removed from the job.
        /// </summary>
        private void TransferJobPositiveResponse(IDiagnosticJob job, IDiagnosticPositiveResponse positiveResponse, IDiagnosticJob destJob, Dictionary<string, IDiagnosticPositiveResponse> oldMessageList, bool sync)
        {
            bool syncResponse = sync;

            IDiagnosticPositiveResponse destResponse = null;

            if (oldMessageList.ContainsKey(positiveResponse.ResponseKey))
            {
                destResponse = oldMessageList[positiveResponse.ResponseKey];
                oldMessageList.Remove(positiveResponse.ResponseKey);
            }

            if (destResponse == null)
            {
                destResponse = Factory.CreateDiagnosticPositiveResponse();
                // If the factory gives no positive response, this source response is skipped and
                // nothing is added.
                if (destResponse == null)
                {
                    return;
                }
                destJob.AddPositiveResponse(destResponse);


                try
                {
                    destResponse.Name = positiveResponse.Name;
                }
                catch (Exception ex)
                {
                    string message = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_JOB_POSITIVE_RESPONSE_NAME, positiveResponse.Name, destResponse.Name, ex.Message);
                    FireErrorMessage(message, MessageType.Warning, false);
                }
                destResponse.ResponseKey = positiveResponse.ResponseKey;

                syncResponse = true;
            }

            if (syncResponse)
            {
                destResponse.Comment = string.IsNullOrEmpty(positiveResponse.Comment) ? string.Empty : positiveResponse.Comment;
            }

            // For jobs that pass IsReadDtcInformationService, the DTC block path is tried first.
            // When it reports success, the per-parameter transfer is skipped.
            bool sync2 = false;
            if (IsReadDtcInformationService(job))
            {
                sync2 = TransferJobPositiveResponseDtcSignal(job, positiveResponse, destResponse, sync);
            }

            if (sync2)
                return;

            // Keyed by SignalKey. Dictionary.Add throws on duplicates.
            Dictionary<string, IDiagnosticResponseParameter> oldParameterList = new Dictionary<string, IDiagnosticResponseParameter>();
            foreach (IDiagnosticResponseParameter param in destResponse.ParameterList)
            {
                oldParameterList.Add(param.SignalKey, param);
            }

            bool nonFixedBlock = false;
            List<IDiagnosticResponseParameter> newResponseParameters = new List<IDiagnosticResponseParameter>();
            foreach (IDiagnosticResponseParameter responseParameter in positiveResponse.ParameterList)
            {
                bool fixedLength;
                // A non-null result with fixedLength set is collected for adding. A null result
                // marks the response as needing the single-block path. A non-null result without
                // fixedLength is neither collected nor flagged.
                IDiagnosticResponseParameter destParam = TryTransferJobResponseParameter(responseParameter, oldParameterList, sync, out fixedLength);
                if (fixedLength || destParam == null)
                {
                    if (destParam != null)
                    {
                        newResponseParameters.Add(destParam);
                    }
                    else
                    {
                        nonFixedBlock = true;
                    }
                }
            }
            if (nonFixedBlock)
            {
                //response contains parameter with undefined len or parameter is not set dynamic
                //only one parameter allowed in this case and handled as one block
                sync2 = TransferJobPositiveResponseNonFixedBlockSignal(job, positiveResponse, destResponse, sync);
                if (sync2)
                    return;
            }


            // Collected parameters are added only after the block check, so none of them are added
            // when the block path has handled the response.
            foreach (IDiagnosticResponseParameter parameter in newResponseParameters)
            {
                destResponse.AddParameter(parameter);
            }



            // A response left with no children is removed so the job does not keep empty
            // responses.
            if (destResponse.GetChildCount() < 1)
            {
                destJob.RemovePositiveResponse(destResponse);

            }
        }

        /// <summary>
        /// Masks JobIdent to its low byte and compares it with 0x19. For example, 0x2219 gives true
        /// and 0x1900 gives false.
        /// </summary>
        private bool IsReadDtcInformationService(IDiagnosticJob job)
        {
            return (job.JobIdent & 0xFF) == 0x19;
        }

        private IOdxDiagnosticParam TryGetSubfunctionParameter(IDiagnosticJob job)
        {
            foreach (IOdxDiagnosticParam param in job.ParameterList.OfType<IOdxDiagnosticParam>())
            {
                // The first ODX parameter with SERVICE_ID semantics and exactly one value byte is
                // used as the sub-function.
                if (param.Semantic == OdxParamSemantic.SERVICE_ID &&
                    param.Value != null && param.Value.Length == 1)
                {
                    return param;
                }
            }
            return null;
        }

        private bool TransferJobPositiveResponseDtcSignal(IDiagnosticJob job, IDiagnosticPositiveResponse positiveResponse,
            IDiagnosticPositiveResponse destResponse, bool sync)
        {
            // Without a one-byte SERVICE_ID parameter the DTC path is not taken, and the caller
            // falls back to the parameter list.
            IOdxDiagnosticParam subFunctionParam = TryGetSubfunctionParameter(job);
            if (subFunctionParam == null)
                return false;


            // Only these sub-function values of the first SERVICE_ID byte take the single
            // block-signal path; any other value returns false and the response is built from its
            // parameter list.
            if (subFunctionParam.Value[0] == 0x02 || subFunctionParam.Value[0] == 0x0A || subFunctionParam.Value[0] == 0x0B
                || subFunctionParam.Value[0] == 0x0C || subFunctionParam.Value[0] == 0x0D || subFunctionParam.Value[0] == 0x0E
                || subFunctionParam.Value[0] == 0x0F || subFunctionParam.Value[0] == 0x13)
            {
                // Reuses the first existing BLOCK child of the model response, or passes null when
                // there is none. Only the first source parameter is transferred as the block. A
                // source response with no parameters returns false.
                IDiagnosticResponseParameter destSignal = GetDiagnosticResponseParameterByDataType(destResponse, DataType.BLOCK);
                if (positiveResponse.ParameterList.Count > 0)
                {
                    IDiagnosticResponseParameter param = positiveResponse.ParameterList[0];
                    return TransferJobPositiveResponseBlockSignal(job, param, destSignal, destResponse, DataType.BLOCK, true, sync);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first child whose data type matches, or null when no child matches.
        /// </summary>
        private static IDiagnosticResponseParameter GetDiagnosticResponseParameterByDataType(IDiagnosticPositiveResponse destResponse, DataType dataType)
        {
            IDiagnosticResponseParameter destSignal = null;
            foreach (IDiagnosticResponseParameter signal in destResponse.GetChildList())
            {
                if (signal.DataType == dataType)
                {
                    destSignal = signal;
                    break;
                }
            }
            return destSignal;
        }

        /// <summary>
        /// Like the lookup by data type alone, but the child's SignalKey must also equal
        /// serviceKey.
        /// </summary>
        private static IDiagnosticResponseParameter GetDiagnosticResponseParameterByDataTypeAndServiceKey(IDiagnosticPositiveResponse destResponse, DataType dataType, string serviceKey)
        {
            IDiagnosticResponseParameter destSignal = null;
            foreach (IDiagnosticResponseParameter signal in destResponse.GetChildList())
            {
                if (signal.DataType == dataType && signal.SignalKey.Equals(serviceKey))
                {
                    destSignal = signal;
                    break;
                }
            }
            return destSignal;
        }

        /// <summary>
        /// Transfers only the first source parameter as one UNDEFINED-typed block. Returns false
        /// when the source response has no parameters, so the caller goes on to add the collected
        /// parameters.
        /// </summary>
        private bool TransferJobPositiveResponseNonFixedBlockSignal(IDiagnosticJob job, IDiagnosticPositiveResponse positiveResponse,
            IDiagnosticPositiveResponse destResponse, bool sync)
        {


            if (positiveResponse.ParameterList.Count > 0)
            {
                IDiagnosticResponseParameter param = positiveResponse.ParameterList[0];

                IOdxDiagnosticParam subFunctionParam = TryGetSubfunctionParameter(job);

                // The existing block is looked up by the job's key with the UNDEFINED data type, so
                // each job reuses its own block signal.
                IDiagnosticResponseParameter destSignal = GetDiagnosticResponseParameterByDataTypeAndServiceKey(destResponse, DataType.UNDEFINED, job.JobKey);

                return TransferJobPositiveResponseBlockSignal(job, param, destSignal, destResponse, DataType.UNDEFINED, false, sync);
            }
            return false;
        }

    }
}
