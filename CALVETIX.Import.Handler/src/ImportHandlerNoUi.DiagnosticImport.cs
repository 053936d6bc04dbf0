#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

#endregion // Using

namespace CALVETIX.Import.Handler
{
    #region Class ImportHandlerNoUi

    ///<summary>
    ///  This class is the controller layer for the import system that can be used in a non-UI way.
    ///</summary>
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        #region Methods

	    /// <summary>
        /// Looks if a signal is moved to a new message.
        /// If the new message does not exists the message will be added to the protocol.
        /// </summary>
        /// <param name="signalsMoved">Contains all signals with their source and destination.</param>
        protected void MoveJ1939SignalsToDestinationMessages(Dictionary<ISignal, ISignal> signalsMoved)
        {
            // Old parents are collected before any signal moves, because moving changes each
            // signal's Parent and the original messages could no longer be found afterwards.
            List<IJ1939Message> oldMessages = new List<IJ1939Message>();
            
            // Listed only once per message even when several moved signals share it, so each
            // message is checked and removed at most once.
            foreach (ISignal oldSignal in signalsMoved.Keys)
            {
                IJ1939Message oldMessage = (IJ1939Message)oldSignal.Parent;
                if (!oldMessages.Contains(oldMessage))
	            {
		            oldMessages.Add(oldMessage);
	            }
            }

            foreach (IJ1939Signal oldSignal in signalsMoved.Keys)
            {
                // The destination name comes from the dictionary value's parent, while oldParent
                // below is the key's current parent. The value's message is only a template and is
                // never inserted itself.
                IJ1939Message oldMessage = (IJ1939Message)signalsMoved[oldSignal].Parent;
                string oldName = oldMessage.Name;
                // The cast requires the signal's current parent to be an importer-side message;
                // any other parent type throws InvalidCastException.
                IJ1939MessageImporter oldParent = (IJ1939MessageImporter)oldSignal.Parent;
                IJ1939Protocol protocol = (IJ1939Protocol)oldParent.Parent;
                IJ1939Message newMessage = null;

                //try to find the message
                foreach (IJ1939Message message in protocol.GetChildList())
	            {
                    // Matching is by exact, case-sensitive name within the same protocol only. The
                    // first message with that name wins.
                    if (message.Name.Equals(oldName))
	                {
                        newMessage = message;
                        break;
	                }
	            }

                //if the message doesn't exist, create a new one
                if (newMessage == null)
	            {
                    // The new message is built from the template and then given its properties, so
                    // a later signal with the same destination name finds it in the loop above
                    // instead of creating it again.
                    newMessage = CreateJ1939Message(protocol, oldMessage);
                    SyncJ1939MessageProperties(protocol, newMessage, oldMessage);
	            }

                //move the old signal the new message
                oldParent.MoveSignalToMessage(oldSignal, newMessage);

                // Reported as information only; the final false is passed on to FireErrorMessage
                // unchanged.
                FireErrorMessage(String.Format(Resources.INFORMATION_SIGNAL_MOVED_TO_MESSAGE, oldSignal.Name, oldParent.Name, newMessage.Name), MessageType.Info, false);
            }

            // Removal is split into a collect step and a remove step so that protocol children are
            // not changed while this list is being evaluated.
            List<IJ1939Message> messagesToRemove = new List<IJ1939Message>();
            foreach (IJ1939Message oldMessage in oldMessages)
            {
                // Only messages left with no signals are removed. A message that still holds
                // signals that were not moved stays.
                if (oldMessage.GetChildCount() < 1)
	            {
                    messagesToRemove.Add(oldMessage);	
	            }
            }

            foreach (IJ1939Message messageToRemove in messagesToRemove)
            {
                ((IJ1939Protocol)messageToRemove.Parent).RemoveJ1939Message(messageToRemove);
            }
        }

        /// <summary>
        /// Looks if a signal is moved to a new frame.
        /// If the new frame does not exists the frame will be added to the protocol.
        /// </summary>
        /// <param name="signalsMoved">Contains all signals with their source and destination.</param>
        protected void MoveFlexRaySignalsToDestinationFrames(Dictionary<ISignal, ISignal> signalsMoved)
        {
            // Same scheme as the J1939 case: source frames are recorded before the moves change
            // each signal's Parent.
            List<IFlexRayFrame> oldFrames = new List<IFlexRayFrame>();

            foreach (ISignal oldSignal in signalsMoved.Keys)
            {
                IFlexRayFrame oldFrame = (IFlexRayFrame)oldSignal.Parent;
                if (!oldFrames.Contains(oldFrame))
                {
                    oldFrames.Add(oldFrame);
                }
            }

            foreach (IFlexRaySignal oldSignal in signalsMoved.Keys)
            {
                // The destination frame name is taken from the value's parent. The value frame
                // only serves as the template when no frame of that name exists.
                IFlexRayFrame oldFrame = (IFlexRayFrame)signalsMoved[oldSignal].Parent;
                string oldName = oldFrame.Name;
                IFlexRayFrameImporter oldParent = (IFlexRayFrameImporter)oldSignal.Parent;
                IFlexRayProtocol protocol = (IFlexRayProtocol)oldParent.Parent;
                IFlexRayFrame newFrame = null;

                //try to find the frame
                foreach (IFlexRayFrame frame in protocol.GetChildList())
                {
                    // Exact, case-sensitive name match inside the same protocol; the first hit is
                    // used.
                    if (frame.Name.Equals(oldName))
                    {
                        newFrame = frame;
                        break;
                    }
                }

                //if the frame doesn't exist, create a new one
                if (newFrame == null)
                {
                    // Created once; later signals that target the same name find this frame in the
                    // search above.
                    newFrame = CreateFlexRayFrame(protocol, oldFrame);
                    SyncFlexRayFrameProperties(protocol, newFrame, oldFrame);
                }

                //move the old signal the new message
                oldParent.MoveSignalToFrame(oldSignal, newFrame);
                
                FireErrorMessage(String.Format(Resources.INFORMATION_SIGNAL_MOVED_TO_FRAME, oldSignal.Name, oldParent.Name, newFrame.Name), MessageType.Info, false);
            }

            List<IFlexRayFrame> framesToRemove = new List<IFlexRayFrame>();
            foreach (IFlexRayFrame oldFrame in oldFrames)
            {
                // A source frame is dropped only when the moves have emptied it completely.
                if (oldFrame.GetChildCount() < 1)
                {
                    framesToRemove.Add(oldFrame);
                }
            }

            foreach (IFlexRayFrame frameToRemove in framesToRemove)
            {
                ((IFlexRayProtocol)frameToRemove.Parent).RemoveFrame(frameToRemove);
            }
        }

        /// <summary>
        /// Checks if daq list configuration of the new ECU is missing daq lists compared to the version of the ECU to be updated and returns all daq lists which are missing.
        /// Currently this is only implemented for CCP/XCP updates.
        /// </summary>
        /// <param name="importedSignalList">list of imported signals to get imported ECU and the protocol information.</param>
        /// <returns>List of daq lists which are missing in the configuration for the new imported ECU</returns>
        protected List<IDaqList> CheckForMissingDaqLists(List<IImportDialogSignal> importedSignalList)
        {
            var missingDaqLists = new List<IDaqList>();
            // The first entry is taken as representative of the whole list, so the list must not
            // be empty; an empty list throws ArgumentOutOfRangeException here.
            var newSignalListProtocol = importedSignalList[0].Protocol;
            IXcpProtocol newXcp = null;
            ICcpProtocol newCcp = null;
            // Only CCP and the XCP transport variants are compared. Any other protocol type leaves
            // both null and yields an empty result.
            switch (newSignalListProtocol.ProtocolType)
            {
                case ProtocolTypes.CCP:
                    newCcp = newSignalListProtocol as ICcpProtocol;
                    break;
                case ProtocolTypes.XCPonCANFD:
                case ProtocolTypes.XCPonCAN:
                case ProtocolTypes.XCPonTCPfx:
                case ProtocolTypes.XCPonUDP:
                case ProtocolTypes.XCPonTCP:
                case ProtocolTypes.XCPonFlexRay:
                    newXcp = newSignalListProtocol as IXcpProtocol;
                    break;
            }
            if (newCcp == null && newXcp == null)
            {
                // in case of missing information return empty list
                return missingDaqLists;
            }
            // The existing ECU is found by the file name of the first imported ECU. The first
            // configured ECU with an equal name is used.
            IEcu newBusConnectorEcu = null;
            if (BusConnector != null && BusConnector.EcuList != null)
            {
                foreach (IEcu ecu in BusConnector.EcuList)
                {
                    if (ecu.A2LFile == Importer.ImportedEcuList[0].A2LFile)
                    {
                        newBusConnectorEcu = ecu;
                        break;
                    }
                }
            }
            if (newBusConnectorEcu == null)
            {
                // in case of missing information return empty list
                return missingDaqLists;
            }
            IXcpProtocol oldXcp = null;
            ICcpProtocol oldCcp = null;
            // For CCP, the loop skips non-CCP protocols until it finds the first CCP one. For XCP,
            // it takes the first protocol that casts to IXcpProtocol.
            foreach (IProtocol protocol in newBusConnectorEcu.Protocols)
            {
                if (newCcp != null)
                {
                    oldCcp = protocol as ICcpProtocol;
                    if (oldCcp == null)
                    {
                        continue;
                    }
                    break;
                }
                oldXcp = protocol as IXcpProtocol;
                if (oldXcp != null)
                {
                    break;
                }                
            }

            // No comparable protocol on the existing ECU means there is nothing to compare, so the
            // result is empty rather than an error.
            if (oldCcp == null && oldXcp == null)
            {
                // in case of missing information return empty list
                return missingDaqLists;
            }

            // oldCcp is only assigned when newCcp was set, so newCcp is non-null here. Likewise
            // newXcp is non-null in the else branch.
            if (oldCcp != null)
            {
                foreach (ICcpDaqList oldCcpDaqList in oldCcp.DaqLists)
                {
                    // Each old list that has no counterpart in the new configuration is reported;
                    // extra lists that exist only in the new configuration are ignored.
                    var matchingDaqList = FindMatchingCcpDaqList(oldCcpDaqList, newCcp.DaqLists);
                    if (matchingDaqList == null)
                    {
                        missingDaqLists.Add(oldCcpDaqList);
                    }
                }
            }
            else
            {
                foreach (var oldXcpDaqList in oldXcp.DaqListList)
                {
                    var matchingDaqList = FindMatchingXcpDaqList(oldXcpDaqList, newXcp.DaqListList);
                    if (matchingDaqList == null)
                    {
                        missingDaqLists.Add(oldXcpDaqList);
                    }
                }
            }
            return missingDaqLists;
        }

        /// <summary>
        /// Finds matching CCP daq list in new daq list configuration
        /// </summary>
        /// <param name="oldDaqList">daq list that should be matched against new daq list configuration</param>
        /// <param name="newDaqLists">configuration of new daq lists</param>
        /// <returns>matching daqlist in new daq list configuration</returns>
        public static ICcpDaqList FindMatchingCcpDaqList(ICcpDaqList oldDaqList, IParamObjectList newDaqLists)
        {
            // A match needs the same list number and the same event number. Dynamic lists only
            // match dynamic lists, and non-dynamic lists only match non-dynamic lists. For
            // example, old list 2 on event 5 (static) does not match new list 2 on event 5
            // (dynamic). The first qualifying entry is returned.
            foreach (ICcpDaqList newDaqList in newDaqLists)
            {
                if (oldDaqList.ListNumber == newDaqList.ListNumber && oldDaqList.EventNumber == newDaqList.EventNumber)
                {
                    // daq list can have dynamic DaqType, check this case with both lists
                    if (oldDaqList.DaqType == DaqType.TimeSync)
                    {
                        if (newDaqList.DaqType == DaqType.TimeSync)
                        {
                            // match of dynamic to dynamic daq lists are preferred
                            return newDaqList;
                        }                        
                    }
                    else
                    {
                        if (newDaqList.DaqType != DaqType.TimeSync)
                        {
                            // perfect match found
                            return newDaqList;
                        }
                    }
                }
            }
            // no match found
            return null;
        }

        /// <summary>
        /// Finds matching XCP daq list in new daq list configuration.
        /// </summary>
        /// <param name="oldDaqList">daq list that should be matched against new daq list configuration</param>
        /// <param name="newDaqLists">configuration of new daq lists</param>
        /// <returns>matching daqlist in new daq list configuration</returns>
        public static IXcpDaqList FindMatchingXcpDaqList(IXcpDaqList oldDaqList, IGenericParamObjectCollection<IXcpDaqList> newDaqLists)
        {
            // Same rule as for CCP: equal ListNo and EventNo, and the dynamic flag must agree on
            // both sides. The first qualifying entry wins.
            foreach (IXcpDaqList newDaqList in newDaqLists)
            {
                if (oldDaqList.ListNo == newDaqList.ListNo && oldDaqList.EventNo == newDaqList.EventNo)
                {
                    // daq list can have dynamic DaqType, check this case with both lists
                    if (oldDaqList.DaqType == DaqType.TimeSync)
                    {
                        if (newDaqList.DaqType == DaqType.TimeSync)
                        {
                            // match of dynamic to dynamic daq lists are preferred
                            return newDaqList;
                        }
                    }
                    else
                    {
                        if (newDaqList.DaqType != DaqType.TimeSync)
                        {
                            // perfect match found
                            return newDaqList;
                        }
                    }
                }
            }
            // no match found
            return null;
        }

        /// <summary>
        /// Import diagnostic file information (only jobs).
        /// </summary>
        private string ImportDiagnosisFile(string fileName, ProtocolTypes protoToImport, string oldEcuKey)
        {
            // The importer must exist before PrepareForImport, which initialises it and attaches
            // the handlers that the finally block detaches.
            Importer = GetDiagnosticImporter(fileName, BusConnector, protoToImport);
            PrepareForImport(fileName);

            try
            {
                // Prescanning fills AvailableProtocols, which is read next.
                Importer.PrescanFile();

                ProtocolTypes availableProtocols = Importer.AvailableProtocols;
                availableProtocols = CheckForValidProtocols(availableProtocols, fileName, oldEcuKey, true);

                ProtocolTypes importProtocols;

                if (protoToImport != ProtocolTypes.None)
                {
                    // Every requested flag must be available. For example, requesting XCP|CCP when
                    // only XCP is available fails, because the masked result XCP differs from the
                    // request.
                    if ((availableProtocols & protoToImport) != protoToImport)
                    {
                        EProtocolToString prot = new EProtocolToString(protoToImport);
                        string errorMsg = string.Format(Resources.ERROR_REQUESTED_PROTOCOL_NOT_FOUND, prot, fileName);
                        FireErrorMessage(errorMsg, MessageType.Error, false);
                        return errorMsg;
                    }
                    importProtocols = protoToImport;
                }
                else
                {
                    importProtocols = availableProtocols;
                }

                // Nothing left to import is not an error; an empty string signals success to the
                // caller.
                if (importProtocols == ProtocolTypes.None)
                {
                    return String.Empty;
                }

                Importer.ProtocolSignalCount(importProtocols);

                if (Importer is IImporterInterfaceMultipleElements multiEcuImporter)
                {
                    if (importProtocols != ProtocolTypes.None)
                    {
                        multiEcuImporter.ProtocolToImport = importProtocols;
                    }

                    // The key is written and then read back. A non-empty key that reads back empty
                    // means the file has no such element, which is reported as an error.
                    multiEcuImporter.ElementToImport = oldEcuKey;
                    if (!String.IsNullOrEmpty(oldEcuKey) && String.IsNullOrEmpty(multiEcuImporter.ElementToImport))
                    {
                        string errorMsg = string.Format(Resources.ERROR_REQUESTED_ECU_NOT_FOUND, oldEcuKey, fileName);
                        FireErrorMessage(errorMsg, MessageType.Error, false);
                        return errorMsg;
                    }
                }
                Importer.Import(importProtocols);

                //transfer selected signals to acquisition model
                SelectedProtocol = protoToImport;
                TransferImportedJobsToModel(false, false);
            }
            catch (Exception ex)
            {
                // Any failure is both reported and returned as text. An empty return value always
                // means success.
                FireErrorMessage(ex.Message, MessageType.Error, false);
                return ex.Message;
            }
            finally
            {
                // Unsubscribing here pairs with the subscription in PrepareForImport, so repeated
                // imports do not stack duplicate handlers on the importer.
                Importer.ErrorMessageHandler -= ImporterErrorMessageHandler;
                Importer.ProgressHandler -= ImporterProgressHandler;
            }

            return string.Empty;
        }

        /// <summary>
        /// Inits the states of the import handler.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        protected void PrepareForImport(string fileName)
        {
            // These checks run before any state is replaced, so a failed call leaves the previous
            // signalList untouched.
            if (BusConnector == null)
            {
                throw new ApplicationException("INTERNAL ERROR: Connector not specified.");
            }

            if (Factory == null)
            {
                throw new ApplicationException("INTERNAL ERROR: AcquisitionFactory not specified.");
            }

            if (String.IsNullOrEmpty(fileName))
            {
                throw new ApplicationException("INTERNAL ERROR: FileName not specified.");
            }

            // A null result from the factory means diagnostic job parameter signals are not
            // supported, and the signal list is built without them.
            bool diagParamSupported = Factory.CreateDiagnosticJobParameterSignal() != null;
            // A fresh list for every import keeps signals from an earlier file out of this one.
            signalList = new ImportedSignalList(BusConnector, diagParamSupported);          
            Importer.Init(fileName, BusConnector, signalList);
            Importer.ErrorMessageHandler += ImporterErrorMessageHandler;
            Importer.ProgressHandler += ImporterProgressHandler;
        }

        /// <summary>
        /// Finds all jobs in imported jobs that already exists in model.
        /// </summary>
        /// <param name="importedJobList">The imported diagnostic jobs.</param>
        /// <returns>
        /// The diagnostic jobs from model that should be removed because it isn't in imported diagJobs.
        /// </returns>
        protected List<IDiagnosticJob> DetectExistingJobs(ICollection<IDiagnosticJob> importedJobList)
        {
            //create dictionary to find find old jobs in O(1)
            var oldJobDict = new Dictionary<string, IDiagnosticJob>();

            //there could be more than one ecu in the model. Find all of them and collect all protocols from them to list
            List<IEcu> oldEcuList = FindOldEcusFromSameFile(Importer.ImportedEcuList[0].A2LFile, Importer.ImportedEcuList[0].SourcePath, true);

            // This pass fills the outer dictionary only to size the progress bar. The actual
            // matching rebuilds its own dictionary per ECU.
            foreach (IEcu oldEcu in oldEcuList)
            {
                var modelProtocols = new List<IProtocol>();
                GetAllExistingJobs(oldEcu, oldJobDict, modelProtocols);
            }

            if (oldJobDict.Count > 0)
            {
                // The progress maximum is one tenth of the job count, to match PerformStep being
                // called once per 10 found jobs. For example, 250 old jobs give 25 steps.
                SetProgressMaximum(oldJobDict.Count / 10);
                SetProgressStatus(Resources.PROGRESS_TEXT_SERCHING_JOBS);
            }

            List<IDiagnosticJob> jobsToRemove = new List<IDiagnosticJob>();
            int foundJobs = 0;
            foreach (IEcu importedEcu in Importer.ImportedEcuList)
            {
                // Imported and existing ECUs are paired by exact name. An imported ECU without a
                // counterpart contributes jobs but never removals.
                IEcu oldEcu = oldEcuList.Find((o) => { return o.Name.Equals(importedEcu.Name); });

                List<IDiagnosticJob> missingJobsFromEcu = DetectExistingJobsFromEcu(importedJobList, importedEcu, oldEcu, ref foundJobs, true);
                if (oldEcu != null)
                {
                    foreach (IDiagnosticJob missingJob in missingJobsFromEcu)
                    {
                        jobsToRemove.Add(missingJob);
                    }
                }
            }

            return jobsToRemove;
        }

        /// <summary>
        /// Finds all jobs from an ECU that already exist in the model.
        /// </summary>
        /// <param name="importedJobList">The imported jobs.</param>
        /// <param name="importedEcu">The current imported ECU.</param>
        /// <param name="oldEcu">The old ECU of the model corresponding to the newly imported ECU.</param>
        /// <param name="foundJobs">Counter for the number of found jobs.</param>
        /// <param name="addAllJobs">If true, add all jobs (add/remove mode), if false only add jobs also found in old ECU (diff mode).</param>
        /// <returns></returns>
        protected List<IDiagnosticJob> DetectExistingJobsFromEcu(ICollection<IDiagnosticJob> importedJobList, IEcu importedEcu, IEcu oldEcu, ref int foundJobs, bool addAllJobs)
        {
            //create dictionary to find find old jobs in O(1)
            var oldJobDict = new Dictionary<string, IDiagnosticJob>();

            var modelProtocols = new List<IProtocol>();

            // Without an old ECU the dictionary stays empty, so nothing is matched and nothing is
            // marked for removal.
            if (oldEcu != null)
            {
                GetAllExistingJobs(oldEcu, oldJobDict, modelProtocols);
            }

            //iterate over all imported jobs
            foreach (IProtocol importedProtocol in importedEcu.Protocols)
            {
                //detect only Diagnostic protocols
                IUdsProtocolBase uds = importedProtocol as IUdsProtocolBase;
                IKwpOnCanProtocol kwp = importedProtocol as IKwpOnCanProtocol;
                IDiagnostic dUnit = null;

                if (uds != null)
                {
                    dUnit = uds.DiagnosticUnit;
                }
                else if (kwp != null)
                {
                    dUnit = kwp.DiagnosticUnit;
                }

                if (dUnit != null)
                {
                    foreach (var jobSeq in dUnit.JobSequenceList)
                    {
                        foreach (IImportedDiagnosticJob job in jobSeq.JobList)
                        {
                            bool foundExistingJob = false;
                            // FindJobInModel removes each matched key from oldJobDict, so whatever
                            // remains after the loop is exactly the set of old jobs absent from
                            // the import. A second imported job with an already matched key is not
                            // counted again.
                            if (oldEcu != null && oldJobDict.Count > 0 && FindJobInModel(modelProtocols, job, oldJobDict) != null)
                            {
                                foundExistingJob = true;

                                foundJobs++;
                                // Steps once per 10 matches, in line with the progress maximum of
                                // count / 10.
                                if (foundJobs % 10 == 0)
                                {
                                    PerformStep();
                                }
                            }
                            // Add all jobs in add/remove mode, or if old job exists
                            if (addAllJobs || foundExistingJob)
                            {
                                // In diff mode (addAllJobs false), only jobs that already existed
                                // are passed on. The caller's collection is mutated in place.
                                importedJobList.Add(job);
                            }
                        }
                    }
                }
            }

            //all jobs that are left in the jobDict can be removed
            List<IDiagnosticJob> jobsToRemove = new List<IDiagnosticJob>();
            {
                // Leftover entries are the old jobs that the import did not match.
                foreach (var item in oldJobDict)
                {
                    jobsToRemove.Add(item.Value);
                }
            }
            return jobsToRemove;
        }

        /// <summary>
        /// Find the old ECUs that are based on the imported ECUs.
        /// </summary>
        /// <param name="fileName">Name of the file an ECU had been imported from.</param>
        /// <param name="path">Source path of database file containing diagnostic ECU.</param>
        /// <param name="diagnosticImport">True if the import is a diagnostic <remarks>Diagnostic</remarks> import.</param>
        public List<IEcu> FindOldEcusFromSameFile(string fileName, string path, bool diagnosticImport)
        {
            List<IEcu> oldOnes = new List<IEcu>();

            // A connector without an ECU list yields an empty result instead of an exception.
            if (BusConnector.EcuList == null)
            {
                return oldOnes;
            }

            foreach (IEcu oldEcu in BusConnector.EcuList)
            {
                // Only ECUs from the same file are candidates. ECUs without an EcuKey are always
                // taken.
                if (oldEcu.A2LFile.Equals(fileName))
                {
                    if (String.IsNullOrEmpty(oldEcu.EcuKey))
                    {
                        oldOnes.Add(oldEcu);
                    }
                    // Check if EcuKey matches - this is needed for ODX and PDX imports.
                    else if (Importer is DiagnosticImporter.DiagnosticImporter || Importer is PDXImporter.PDXImporter || Importer is FibexImporter.FibexImporter)
                    {
                        // Only the first protocol is inspected, so the existing ECU must have at
                        // least one protocol.
                        IProtocol oldEcuProtocol = oldEcu.Protocols[0] as IProtocol;
                        if (diagnosticImport)
                        {
                            // Check if the existing ECU was imported with the Diagnostic import type and has diagnostic protocols
                            if (!(oldEcuProtocol is IDiagnosticUnitContainer oldEcuProtocolDiag) || oldEcuProtocolDiag.DiagnosticUnit == null)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Check if the existing ECU was imported with the DiagnosticJobs import type and does not have any diagnostic protocols
                            if (oldEcuProtocol is IDiagnosticUnitContainer oldEcuProtocolDiag && oldEcuProtocolDiag.DiagnosticUnit != null)
                            {
                                continue;
                            }
                        }

                        // This re-prescans and re-imports into the shared importer and signal
                        // list, so ImportedEcuList below reflects the protocol of this old ECU.
                        if (diagnosticImport && Importer is PDXImporter.PDXImporter)
                        {
                            // For "Diagnostic" import of PDX protocol signal list is not cleared in Importer.PrescanFile() - do it here manually.
                            signalList.EcuList.Clear();
                            Importer.PrescanFile();
                            Importer.Import(ProtocolInterface2ProtocolType(oldEcuProtocol));
                        }

                        // Within one file, ECUs are told apart by EcuKey; the old ECU is added
                        // once, on the first equal key.
                        foreach (IEcu importedEcu in Importer.ImportedEcuList)
                        {
                            if (oldEcu.EcuKey.Equals(importedEcu.EcuKey))
                            {
                                oldOnes.Add(oldEcu);
                                break;
                            }
                        }
                    }
                    else
                    {
                        oldOnes.Add(oldEcu);
                    }
                }
            }
            return oldOnes;
        }

        /// <summary>
        /// Helper method for checking if an Ecu has a diagnostic protocol.
        /// </summary>
        /// <param name="testEcu">The test ECU.</param>
        protected bool EcuContainsDiagnosticProtocol(IEcu testEcu)
        {
            // Only UDS and KWP-on-CAN protocols with a diagnostic unit count as diagnostic.
            foreach (IProtocol protoForTest in testEcu.Protocols)
            {
                IUdsProtocol udsProto = protoForTest as IUdsProtocol;
                if (udsProto != null && udsProto.DiagnosticUnit != null)
                {
                    return true;
                }

                IKwpOnCanProtocol kwpProto = protoForTest as IKwpOnCanProtocol;
                if (kwpProto != null && kwpProto.DiagnosticUnit != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds a job in the model.
        /// </summary>
        /// <param name="modelProtocols">Collection of all protocols that can contain diagnostic jobs from the 
        /// leaving the import with the chosen ECU in the model.</param>
        /// <param name="job"> The imported diagnostic job.</param>
        /// <param name="oldJobList">Dictionary of supplied model protocols to search in.</param>
        /// <returns>Found model job.</returns>
        private static IDiagnosticJob FindJobInModel(IEnumerable<IProtocol> modelProtocols, IImportedDiagnosticJob job, IDictionary<string, IDiagnosticJob> oldJobList)
        {
            // KWP on CAN is preferred and UDS is the fallback. Either one only gates the lookup: the
            // job itself is looked up by key across all collected jobs.
            IDiagnosticUnitContainer oldDiagProtocol = FindDiagnosticProtocolInModel(modelProtocols, ProtocolTypes.KWPonCAN) as IDiagnosticUnitContainer;
            if (oldDiagProtocol == null)
            {
                oldDiagProtocol = FindDiagnosticProtocolInModel(modelProtocols, ProtocolTypes.UDS) as IDiagnosticUnitContainer;
            }

            if (oldDiagProtocol == null)
            {
                return null;
            }

            if (oldDiagProtocol.DiagnosticUnit != null)
            {
                string jobKey = job.JobKey;
                // A missing key is a new job, and the dictionary is left unchanged.
                if (!oldJobList.TryGetValue(jobKey, out IDiagnosticJob oldJob))
                {
                    return null;
                }
                // Removing the hit marks the old job as kept, so it is not returned later for
                // removal.
                oldJobList.Remove(jobKey);
                return oldJob;
            }

            return null;
        }

        /// <summary>
        /// Collects all model jobs.
        /// </summary>
        /// <param name="oldEcu">The old ECU.</param>
        /// <param name="oldJobList">Dictionary of supplied model protocols to search in.</param>
        /// <param name="modelProtocols"> The diagnostic protocols of the model.</param>
        private static void GetAllExistingJobs(IEcu oldEcu, IDictionary<string, IDiagnosticJob> oldJobList, ICollection<IProtocol> modelProtocols)
        {
            if (oldEcu != null)
            {
                //collect all jobs
                foreach (IProtocol oldProtocol in oldEcu.Protocols)
                {
                    //detect only Diagnostic protocols
                    IUdsProtocol uds = oldProtocol as IUdsProtocol;
                    IKwpOnCanProtocol kwp = oldProtocol as IKwpOnCanProtocol;
                    IDiagnostic oldDUnit = null;

                    // KWP-on-CAN is checked before UDS, so a protocol implementing both uses its
                    // KWP diagnostic unit.
                    if (kwp != null)
                    {
                        oldDUnit = kwp.DiagnosticUnit;
                    }
                    else if (uds != null)
                    {
                        oldDUnit = uds.DiagnosticUnit;
                    }

                    if (oldDUnit != null)
                    {
                        //collect all jobs all job sequences
                        foreach (IDiagnosticJobSequence jobSeq in oldDUnit.JobSequenceList)
                        {
                            foreach (IDiagnosticJob job in jobSeq.JobList)
                            {
                                // The first job seen for a key wins. Later duplicates from other
                                // sequences or ECUs are ignored rather than throwing.
                                if (!oldJobList.ContainsKey(job.JobKey))
                                {
                                    oldJobList.Add(job.JobKey, job);
                                }
                            }
                        }

                        if (oldDUnit.InitSequence != null)
                        {
                            //collect all jobs all job in the init sequence
                            foreach (IDiagnosticJob job in oldDUnit.InitSequence.JobList)
                            {
                                if (!oldJobList.ContainsKey(job.JobKey))
                                {
                                    oldJobList.Add(job.JobKey, job);
                                }
                            }
                        }

                        if (oldDUnit.DeinitSequence != null)
                        {
                            //collect all jobs all job in the deinit sequence
                            foreach (IDiagnosticJob job in oldDUnit.DeinitSequence.JobList)
                            {
                                if (!oldJobList.ContainsKey(job.JobKey))
                                {
                                    oldJobList.Add(job.JobKey, job);
                                }
                            }
                        }

                        if (oldDUnit.SignOfLifeSequence != null)
                        {
                            //collect all jobs all job in the signOfLife sequence
                            foreach (IDiagnosticJob job in oldDUnit.SignOfLifeSequence.JobList)
                            {
                                if (!oldJobList.ContainsKey(job.JobKey))
                                {
                                    oldJobList.Add(job.JobKey, job);
                                }
                            }
                        }
                        // Only protocols that have a diagnostic unit are recorded for
                        // FindJobInModel.
                        modelProtocols.Add(oldProtocol);
                    }
                }
            }
        }

        /// <summary>
        /// Transfers the selected signals of every imported ECU to the bus connector. The ECU
        /// configured from the same file (with the same EcuKey, else the first one) takes them;
        /// without one a new ECU is created, or, when synchronizing, the imported ECU is skipped.
        /// A new ECU that ends up without protocols is removed again.
        /// </summary>
        protected void TransferSelectedSignalsToModel(bool removeUnselectedSignals, bool sync, bool configViaDaqList, bool diagnosticImport)
        {
            foreach (IEcu importedEcu in signalList.EcuList)
            {
                List<IEcu> oldEcus = FindOldEcusFromSameFile(importedEcu.A2LFile, importedEcu.SourcePath, diagnosticImport);
                IEcu ecu = oldEcus.Find(o => o.EcuKey == importedEcu.EcuKey) ?? (oldEcus.Count > 0 ? oldEcus[0] : null);
                bool newEcu = ecu == null;
                if (newEcu)
                {
                    if (sync) continue;
                    ecu = Factory.CreateEcu(importedEcu.Protocols.Count > 0 ? ProtocolInterface2ProtocolType((IProtocol)importedEcu.Protocols[0]) : ProtocolTypes.None);
                    ecu.Name = importedEcu.Name;
                    ecu.A2LFile = importedEcu.A2LFile;
                    ecu.EcuKey = importedEcu.EcuKey;
                    ecu.SourcePath = importedEcu.SourcePath;
                    ecu.SourceDate = importedEcu.SourceDate;
                    ecu.Version = importedEcu.Version;
                    ecu.Epk = importedEcu.Epk;
                    ecu.EpkAddress = importedEcu.EpkAddress;
                    ecu.Sgbd = importedEcu.Sgbd;
                    ecu.EcuType = importedEcu.EcuType;
                    if (BusConnector.EcuList == null) BusConnector.AddEcuList(Factory.CreateEcuList());
                    BusConnector.EcuList.AddEcu(ecu);
                }

                foreach (IProtocol proto in importedEcu.Protocols)
                {
                    // What the connector supports for this protocol, read by the transfers below.
                    ProtocolTypes protoType = ProtocolInterface2ProtocolType(proto);
                    supportedSampleRates[protoType] = BusConnector.GetSupportedSampleRates(protoType);
                    supportsEventSignals = BusConnector.SupportsEventTriggeredSignals(protoType);
                    supportsPackedDaqLists = BusConnector.SupportsPackedDaqLists(protoType);
                    supportsMultipleMultiplexerValuesPerSignal = BusConnector.SupportsMultipleMultiplexerValuesPerSignal(protoType);
                    protocolSupportsOutputMeasurements = BusConnector.SupportsOutputSignals(protoType, ImportedSignalType.Measurement);
                    if (proto is ICcpProtocol ccp) TransferCcpProtocolToModel(ccp, ecu, removeUnselectedSignals, configViaDaqList, sync);
                    else if (proto is IXcpProtocol xcp) TransferXcpProtocolToModel(xcp, ecu, removeUnselectedSignals, configViaDaqList, sync);
                    else if (proto is IGmLanProtocol gmLan) TransferGmLanProtocolToModel(gmLan, ecu, removeUnselectedSignals, configViaDaqList, sync);
                    else if (proto is IKwpOnCanProtocol kwp) TransferKwpOnCanProtocolToModel(kwp, ecu, removeUnselectedSignals, sync);
                    else if (proto is IUdsProtocolBase uds) TransferUdsProtocolToModel(uds, ecu, removeUnselectedSignals, sync);
                    else if (proto is IJ1939Protocol j1939) TransferJ1939ProtocolToModel(j1939, ecu, removeUnselectedSignals, sync);
                    else if (proto is IFreeRunningProtocol freeRunning) TransferFreeRunningProtocolToModel(freeRunning, ecu, removeUnselectedSignals, sync);
                    else if (proto is ILinProtocol lin) TransferLinProtocolToModel(lin, ecu, removeUnselectedSignals, sync);
                    else if (proto is IFlexRayProtocol flexRay) TransferFlexRayProtocolToModel(flexRay, ecu, removeUnselectedSignals, sync);
                    else if (proto is ISomeIpProtocol someIp) TransferSomeIpProtocolToModel(someIp, ecu, removeUnselectedSignals, sync);
                    else if (proto is IPduProtocol pdu) TransferPduProtocolToModel(pdu, ecu, removeUnselectedSignals, sync);
                    else if (proto is IDltProtocol dlt) TransferDltProtocolToModel(dlt, ecu, removeUnselectedSignals, sync);
                }

                if (newEcu && ecu.Protocols.Count == 0)
                {
                    BusConnector.EcuList.RemoveEcu(ecu);
                }
            }
        }

        /// <summary>
        /// Transfer the imported diag jobs to the live model.
        /// </summary>
        /// <param name="removeMissingJobs">Determines if missing jobs should be removed</param>
        /// <param name="sync">True, if sync was executed - otherwise false.</param>
        protected void TransferImportedJobsToModel(bool removeMissingJobs, bool sync)
        {
            // Without any known rates, a wide default range is allowed, from 0.000001 up to
            // 1000000000. Otherwise SelectedProtocol must be a key in supportedSampleRates, or the
            // indexer throws KeyNotFoundException.
            supportedProtocolSampleRates = supportedSampleRates.Count > 0 ?
                supportedSampleRates[SelectedProtocol] : new List<DoubleValueRange> { new DoubleValueRange(0.000001, 1000000000) };

            // Signals missing from the import are kept rather than deleted, and the protocol type
            // is never changed by a job transfer.
            missingSignalHandling = MissingSignalHandling.KeepSignals;
            ChangeProtocolType = false;

            TransferSelectedSignalsToModel(removeMissingJobs, sync, false, true);
        }
        #endregion //Methods
    }
    #endregion //Class ImportHandlerNoUi
}
