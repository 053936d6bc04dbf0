/*
 * Runs the interactive side of file import and synchronization on top of ImportHandlerNoUi. Public
 * entry points store the bus connector and acquisition factory, obtain an importer for the file
 * and hand over to internal methods. Those methods call Init, attach the importer's error and
 * progress handlers, prescan, let the user pick an element, protocol or XCP transport layer,
 * import, transfer the result into the model and detach the handlers in finally. The progress
 * field is the state these steps share: each phase acquires a threaded progress dialog, and the
 * selection dialogs release it first and acquire a fresh one afterwards. Synchronization matches
 * model ECUs to newly imported ones by their A2LFile name, collects the differing properties for a
 * SynchronizationDialog and reports missing signals or DAQ lists as warnings.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;

using CALVETIX.Import.Interfaces;
using CALVETIX.Import.Handler;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

using DevExpress.Skins;
using DevExpress.XtraEditors;

namespace CALVETIX.Import.Dialog {
    /// <summary>
    /// Interface to the Importer-Dlls.
    /// </summary>
    public class ImportHandler : ImportHandlerNoUi {
        /// <summary>
        /// Look and feel handed in by the entry points. Only its SkinAssemblies are used here: they
        /// are passed to each progress.Start call, and null is passed when no look and feel was
        /// set.
        /// </summary>
        internal RALVAZADefaultLookAndFeel defaultLookAndFeel;

        /// <summary>
        /// The threaded progress dialog currently held, or null. A phase acquires it with
        /// AcquireInstance, which may yield null (hence the checks), releases it in finally and
        /// sets the field back to null. The PerformStep and SetProgress overrides write to it only
        /// while it is non-null, so importer progress that arrives while a selection dialog is open
        /// has no effect.
        /// </summary>
        private IProgress progress;

        /// <summary>
        /// Form of the running synchronization, set at the start of the inner
        /// SynchronizeSignalsFromFileInternal. The variant and transport-layer selection helpers
        /// and the DetectTransportLayerForSynchronization override read it because they do not get
        /// the form as a parameter, so they rely on that assignment having happened first.
        /// </summary>
        private System.Windows.Forms.Form applicationForm;

        /// <summary>
        /// Asks the import dialog to close; does nothing while no dialog has been assigned to
        /// ImportDialog yet.
        /// </summary>
        protected void CloseDialog() {
            if (ImportDialog != null) {
                ImportDialog.CloseDialog();
            }
        }

        /// <summary>
        /// Set by OpenImportDialog to the ImportDialog it shows, so that CloseDialog can reach it
        /// while ShowDialog is running.
        /// </summary>
        protected ImportDialog ImportDialog { get; private set; }

        public bool ShowSaveAsCsvButtonInImportDialog { get; set; }

        #region --Public-Members-RALVAZAImportDlg-Interface-----------------------------

        /// <summary>
        /// Synchronizes without the synchronization dialog. Missing signals are kept (KeepSignals)
        /// and changeEcuVariant is false, so only A2L transport-layer choices can still open a
        /// dialog. The DialogResult of the inner call is dropped: the caller gets only the model
        /// signals that were not found in the new file, and an empty list when the new file does
        /// not exist.
        /// </summary>
        public List<ISignal> SynchronizeSignalsFromFile(System.Windows.Forms.Form form, RALVAZADefaultLookAndFeel lookAndFeel, string oldFileName, string newFileName, IBusConnectorImporter connector, IAcquisitionFactory destFactory) {
            BusConnector = connector;
            Factory = destFactory;

            // No protocol hint is passed, so the importer is chosen from the new file alone.
            Importer = GetImporter(newFileName, BusConnector, ProtocolTypes.None);
            // The connector's supported protocols are cached in the field before the internal
            // call, as in the other entry points.
            this.supportedProtocols = this.BusConnector.SupportedProtocols;

            // In the no-dialog branch this makes the missing signals active during the transfer;
            // their previous active state is put back afterwards.
            this.missingSignalHandling = MissingSignalHandling.KeepSignals;
            List<ISignal> missingSignals;
            SynchronizeSignalsFromFileInternal(form, lookAndFeel, oldFileName, newFileName, SyncDialogMode.NoDialog, out missingSignals, false);
            return missingSignals;
        }

        /// <summary>
        /// Same flow as SynchronizeSignalsFromFile, but the caller picks the dialog mode and the
        /// handling of missing signals, and decides whether a PDX variant, A2L transport layer or
        /// LDF element may be chosen again. importantWarnings is held in warningsTexts for the
        /// duration of the call, and the field is reset to null once the inner call returns.
        /// </summary>
        public DialogResult SynchronizeSignalsFromFileWithDialog(System.Windows.Forms.Form form, RALVAZADefaultLookAndFeel lookAndFeel, string oldFileName, string newFileName, IBusConnectorImporter connector, IAcquisitionFactory destFactory, SyncDialogMode mode, MissingSignalHandling signalHandling, out List<ISignal> missingSignals, List<string> importantWarnings, bool changeEcuVariant) {
            BusConnector = connector;
            Factory = destFactory;
            this.warningsTexts = importantWarnings;

            Importer = GetImporter(newFileName, BusConnector, ProtocolTypes.None);
            this.supportedProtocols = this.BusConnector.SupportedProtocols;

            this.missingSignalHandling = signalHandling;
            DialogResult res = SynchronizeSignalsFromFileInternal(form, lookAndFeel, oldFileName, newFileName, mode, out missingSignals, changeEcuVariant);
            warningsTexts = null;
            return res;
        }

        /// <summary>
        /// Interactive import entry point. A failure while obtaining the importer is not thrown: it
        /// is reported as a fatal message and turned into Cancel plus the exception text.
        /// Everything after that is handled by ImportViaDialogInternal, which maps its own errors
        /// to Cancel or Abort.
        /// </summary>
        public DialogResult ImportViaDialog(System.Windows.Forms.Form form, RALVAZADefaultLookAndFeel lookAndFeel, string fileName, ProtocolTypes protoToImport, string ecuKey, string scheduleTableName, IBusConnectorImporter connector, IAcquisitionFactory destFactory, bool clear, out string errorText) {
            BusConnector = connector;
            Factory = destFactory;

            try {
                Importer = GetImporter(fileName, BusConnector, protoToImport);
            } catch (Exception e) {
                FireErrorMessage(e.Message, MessageType.Fatal, false);
                errorText = e.Message;
                return DialogResult.Cancel;
            }
            this.supportedProtocols = this.BusConnector.SupportedProtocols;

            return ImportViaDialogInternal(form, lookAndFeel, fileName, protoToImport, ecuKey, scheduleTableName, clear, out errorText);
        }

        /// <summary>
        /// Shows the import dialog again for the importer and signal list left by an earlier
        /// import, without prescanning or importing the file again. Both SelectedProtocol and
        /// BusConnector must still hold the previous import's values; otherwise an
        /// ApplicationException is thrown before anything is touched.
        /// </summary>
        public DialogResult ReOpenImportDialog(System.Windows.Forms.Form form, string fileName, bool clear, out string errorText) {
            if (this.SelectedProtocol == ProtocolTypes.None) {
                throw new ApplicationException("INTERNAL ERROR: Previos import did not specify a protocol.");
            }
            if (this.BusConnector == null) {
                throw new ApplicationException("INTERNAL ERROR: Previos import did not specify a connector.");
            }

            DevExpress.XtraEditors.XtraForm xtraForm = form as DevExpress.XtraEditors.XtraForm;
            // Saved only to be written back in finally; this method does not switch to the wait
            // cursor itself.
            System.Windows.Forms.Cursor cursor = form.Cursor;

            List<IImportDialogSignal> importSignals = new List<IImportDialogSignal>();

            #region --Search-All-Signals-from an already open Importer----------------

            try {
                // AcquireInstance may return null; the signal search then runs without a progress
                // window.
                this.progress = IPEThreadedProgressDialog.AcquireInstance();
                if (this.progress != null) {
                    this.progress.AbortButtonEnabled = false;
                    this.progress.Caption = GetImporterProgressCaption();
                    this.progress.Delay = 1000;
                    // Maximum 0 selects the indefinite mode, as the parsing step further down
                    // notes.
                    this.progress.Maximum = 0;
                    this.progress.StatusTextLinesCount = 1;
                    this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_SERCHING_SIGNALS;
                    if (xtraForm != null) {
                        this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                    }
                    this.progress.Start(form, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                }

                // Every signal from the earlier import is cast to IImportDialogSignal and set
                // inactive, so DetectExistingSignals starts from inactive signals rather than from
                // the states the previous dialog left.
                foreach (IImportedSignal signal in signalList.AllSignals) {
                    ((IImportDialogSignal)signal).Active = false;
                }

                this.ChangeProtocolType = false;
                // Fills importSignals, the list the import dialog shows, for the previously
                // selected protocol.
                DetectExistingSignals(importSignals, this.SelectedProtocol, false);
            } finally {
                if (this.progress != null) {
                    this.progress.ReleaseInstance();
                }
                form.Cursor = cursor;
                this.progress = null;
            }
            #endregion

            // The default sample rate offered in the dialog comes from the connector for the
            // stored protocol, with 0 as the second argument, as in ImportViaDialogInternal.
            double defaultSampleRate = this.BusConnector.GetDefaultSampleRate(this.SelectedProtocol, 0);
            errorText = string.Empty;
            return OpenImportDialog(form, importSignals, cursor, defaultSampleRate, fileName, clear);
        }

        /// <summary>
        /// Imports a diagnostic file into the model. Unlike the other entry points, the importer is
        /// not chosen here: ImportDiagnosisFile picks a diagnostic importer itself. Returns an
        /// empty string on success or abort, or the text of an error that was reported.
        /// </summary>
        public string ImportDiagnosis(System.Windows.Forms.Form form, RALVAZADefaultLookAndFeel lookAndFeel, string fileName, ProtocolTypes protoToImport, IBusConnectorImporter connector, IAcquisitionFactory destFactory, string oldEcuKey) {
            if (form == null) {
                throw new ApplicationException("INTERNAL ERROR: Form not specified.");
            }

            this.BusConnector = connector;
            this.Factory = destFactory;

            this.supportedProtocols = this.BusConnector.SupportedProtocols;

            return ImportDiagnosisFile(form, lookAndFeel, fileName, protoToImport, oldEcuKey);
        }

        /// <summary>
        /// Synchronizes the diagnostic jobs of the model with a new diagnostic file and returns the
        /// missing jobs collected by CollectMissingJobs or CollectMissingJobsFromEcu. All four
        /// arguments are checked before any state is changed. A PDX importer takes a variant-aware
        /// path that works on one model ECU; other importers synchronize against the whole old
        /// file.
        /// </summary>
        public List<IDiagnosticJob> SynchronizeJobsFromIdfFile(System.Windows.Forms.Form form, RALVAZADefaultLookAndFeel lookAndFeel, string oldFileName, string newFileName, IBusConnectorImporter connector, IAcquisitionFactory destFactory, bool changeEcuVariant) {
            if (connector == null) {
                throw new ApplicationException("INTERNAL ERROR: Connector not specified.");
            }

            if (destFactory == null) {
                throw new ApplicationException("INTERNAL ERROR: AcquisitionFactory not specified.");
            }

            if (string.IsNullOrEmpty(oldFileName)) {
                throw new ApplicationException("INTERNAL ERROR: Old FileName not specified.");
            }

            if (string.IsNullOrEmpty(newFileName)) {
                throw new ApplicationException("INTERNAL ERROR: New FileName not specified.");
            }

            this.BusConnector = connector;
            this.Factory = destFactory;

            this.Importer = GetDiagnosticImporter(newFileName, BusConnector, ProtocolTypes.None);
            this.supportedProtocols = this.BusConnector.SupportedProtocols;

            DevExpress.XtraEditors.XtraForm xtraForm = form as DevExpress.XtraEditors.XtraForm;
            // Stays null when no form is given; the finally block touches the cursor only when
            // form is non-null.
            System.Windows.Forms.Cursor cursor = null;

            List<IDiagnosticJob> missingJobs;

            // Services are used only when the factory can create a diagnostic job parameter
            // signal; the answer decides how the new ImportedSignalList is built.
            bool useServices = this.Factory.CreateDiagnosticJobParameterSignal() != null;
            this.signalList = new ImportedSignalList(this.BusConnector, useServices);
            // Init runs before the handlers are attached and outside the try, so a failing Init
            // leaves no handler to detach.
            this.Importer.Init(newFileName, connector, this.signalList);
            this.Importer.ErrorMessageHandler += new EventHandler<MessageEventArgs>(this.ImporterErrorMessageHandler);
            this.Importer.ProgressHandler += new EventHandler<EventArgs>(this.ImporterProgressHandler);

            try {
                if (form != null) {
                    this.defaultLookAndFeel = lookAndFeel;
                    cursor = form.Cursor;
                    form.Cursor = Cursors.WaitCursor;

                    this.progress = IPEThreadedProgressDialog.AcquireInstance();
                    if (this.progress != null) {
                        this.progress.AbortButtonEnabled = false;
                        this.progress.Caption = Properties.Resources.PROGRESS_TEXT_SYNCHRONIZING_SIGNALS;
                        this.progress.Delay = 1000;
                        this.progress.Maximum = 0;
                        this.progress.StatusTextLinesCount = 1;
                        this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                        if (xtraForm != null) {
                            this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                        }
                        this.progress.Start(form, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                    }
                }

                // PDX files carry several ECU variants, so this branch matches one model ECU,
                // optionally lets the user switch its variant and synchronizes only that ECU.
                PDXImporter.PDXImporter pdxImporter = this.Importer as PDXImporter.PDXImporter;
                if (pdxImporter != null) {
                    // An ECU is returned only when exactly one model ECU came from the old file;
                    // with none or several, nothing is synchronized and an empty list comes back.
                    IEcu oldEcu = FindEcuToSynchronize(oldFileName);
                    if (oldEcu == null) {
                        return new List<IDiagnosticJob>();
                    }

                    // select EcuVariant
                    List<string> oldImportableElements = new List<string>();
                    // The keys of the ECUs the importer lists form the choices of the variant
                    // dialog.
                    foreach (IEcu importedEcu in this.Importer.ImportedEcuList) {
                        oldImportableElements.Add(importedEcu.EcuKey);
                    }

                    // Without a variant change the model ECU keeps its key.
                    string newEcuName = oldEcu.EcuKey;

                    if (changeEcuVariant) {
                        if (!SelectNewEcuVariant(oldImportableElements, form, cursor, pdxImporter, xtraForm, ref newEcuName)) {
                            return new List<IDiagnosticJob>();
                        }
                    }

                    // When another variant was picked, the model ECU takes the new key as both
                    // Name and EcuKey; for example, a model ECU keyed "VAR_A" becomes "VAR_B" when
                    // "VAR_B" is chosen.
                    if (!string.IsNullOrEmpty(newEcuName) && !oldEcu.EcuKey.Equals(newEcuName)) {
                        oldEcu.Name = newEcuName;
                        oldEcu.EcuKey = newEcuName;
                    }

                    // The PDX path returns here; the progress dialog and the handlers are still
                    // cleaned up by the finally below.
                    return SynchronizeJobsFromPdxFile(pdxImporter, oldEcu, oldFileName, newEcuName);
                }

                // Non-PDX files are prepared against the whole old file, with an empty ECU key.
                this.PrepareJobSynchronization(oldFileName, string.Empty);

                if (this.progress != null) {
                    this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_SERCHING_JOBS;
                }

                List<IDiagnosticJob> importableJobs = new List<IDiagnosticJob>();

                // importableJobs is passed in to be filled; its count then sizes the progress bar.
                missingJobs = this.CollectMissingJobs(importableJobs);

                if (this.progress != null) {
                    // One step per ten jobs with a floor of 1, because 0 would select the
                    // indefinite mode: 25 jobs give 2 steps, and 5 jobs give 1.
                    this.progress.Maximum = Math.Max(importableJobs.Count / 10, 1);
                    this.progress.StepValue = 0;
                }

                // The first argument of the transfer is false here, whereas the PDX path passes
                // true.
                this.TransferImportedJobsToModel(false, true);
            } catch (Exception e) {
                FireErrorMessage(e.Message, MessageType.Fatal, false);
                throw;
            } finally {
                // A new delegate for the same instance method compares equal to the one that was
                // added, so this removes the earlier subscription.
                this.Importer.ErrorMessageHandler -= new EventHandler<MessageEventArgs>(this.ImporterErrorMessageHandler);
                this.Importer.ProgressHandler -= new EventHandler<EventArgs>(this.ImporterProgressHandler);

                if (this.progress != null) {
                    this.progress.ReleaseInstance();
                }

                if (form != null) {
                    form.Cursor = cursor;
                }
                this.progress = null;
            }

            return missingJobs;
        }

        /// <summary>
        /// Select another ecu variant - if necesary
        /// </summary>
        /// <returns>false: selection aborted</returns>
        private bool SelectNewEcuVariant(List<string> importableElements,
            System.Windows.Forms.Form appMainForm, System.Windows.Forms.Cursor oldCursor,
            PDXImporter.PDXImporter pdxImporter, DevExpress.XtraEditors.XtraForm xtraForm, ref string newEcuName) {

            // With no variants there is nothing to choose: the method returns true and newEcuName
            // keeps the old key. Otherwise the progress dialog is released and the cursor
            // restored, so the modal ElementSelectionDlg can take input.
            if (importableElements.Count > 0) {
                if (this.progress != null) {
                    this.progress.ReleaseInstance();
                }

                if (appMainForm != null) {
                    appMainForm.Cursor = oldCursor;
                }
                this.progress = null;

                using (ElementSelectionDlg dlg = new ElementSelectionDlg() { ElementNames = importableElements, Text = pdxImporter.SelectDialogTitle, DescriptionText = pdxImporter.SelectDialogDescriptionText }) {
                    if (appMainForm != null && appMainForm.Icon != null) {
                        dlg.Icon = appMainForm.Icon;
                    }
                    if (xtraForm != null) {
                        dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                    }
                    // Returning false here leaves progress null and the cursor restored; the
                    // caller's finally handles a null progress field.
                    if (dlg.ShowDialog(appMainForm) != DialogResult.OK) {
                        return false; // user aborted
                    }
                    // newEcuName is a ref parameter, so the caller sees the chosen variant
                    // directly.
                    newEcuName = dlg.SelectedElement;
                }

                // The wait cursor and a new progress dialog (Delay 0) come back only when a form
                // exists; without a form the rest of the synchronization runs with no progress
                // window.
                if (appMainForm != null) {
                    appMainForm.Cursor = Cursors.WaitCursor;
                    this.progress = IPEThreadedProgressDialog.AcquireInstance();
                    if (this.progress != null) {
                        this.progress.AbortButtonEnabled = false;
                        this.progress.Caption = Properties.Resources.PROGRESS_TEXT_SYNCHRONIZING_SIGNALS;
                        this.progress.Delay = 0;
                        this.progress.Maximum = 0;
                        this.progress.StatusTextLinesCount = 1;
                        this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                        if (xtraForm != null) {
                            this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                        }
                        this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Splits the old path into file name and directory (an empty string when FileInfo has no
        /// directory) and asks FindOldEcusFromSameFile for the model ECUs from that file. Only a
        /// single match counts, so a file that was imported twice yields null.
        /// </summary>
        private IEcu FindEcuToSynchronize(string oldFileName) {
            IEcu oldEcu = null;
            if (this.BusConnector.EcuList != null) {
                FileInfo fi = new FileInfo(oldFileName);
                List<IEcu> oldEcus = this.FindOldEcusFromSameFile(fi.Name,
                    (fi.Directory != null) ? fi.Directory.FullName : string.Empty, true);
                if (oldEcus.Count == 1) {
                    oldEcu = oldEcus[0];
                }
            }
            return oldEcu;
        }

        /// <summary>
        /// Prepares synchronization under the old ECU's key, or its Name when the key is empty. The
        /// new file must deliver exactly one ECU; otherwise an empty list is returned after the
        /// preparation has already run.
        /// </summary>
        private List<IDiagnosticJob> SynchronizeJobsFromPdxFile(PDXImporter.PDXImporter pdxImporter, IEcu oldEcu, string oldFileName, string newEcuName) {
            this.PrepareJobSynchronization(oldFileName,
                string.IsNullOrEmpty(oldEcu.EcuKey) ? oldEcu.Name : oldEcu.EcuKey);

            List<IDiagnosticJob> missingJobs;

            if (pdxImporter.ImportedEcuList.Count != 1) {
                return new List<IDiagnosticJob>();
            }

            // we need only the job sequences and jobs for ecu
            IEcu newEcu = pdxImporter.ImportedEcuList[0];

            // The signal list's ECU list is reduced to the new ECU, so the later transfer acts on
            // this ECU only.
            this.signalList.EcuList.Clear();
            this.signalList.EcuList.Add(newEcu);

            if (this.progress != null) {
                this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_SERCHING_JOBS;
            }

            List<IDiagnosticJob> allJobs = new List<IDiagnosticJob>();
            missingJobs = this.CollectMissingJobsFromEcu(allJobs, newEcu, oldEcu);

            // set jobs to proto here
            IUdsProtocolBase udsProto = ((IList)newEcu.Protocols)[0] as IUdsProtocolBase;

            // Protocols is cast to IList so it can be indexed. Only the first protocol is
            // inspected: first as a UDS base protocol, then as KWP on CAN.
            IKwpOnCanProtocol kwpProto =
                ((IList)newEcu.Protocols)[0] as IKwpOnCanProtocol;

            // UDS wins when the first protocol implements both interfaces. Without a diagnostic
            // unit the missing jobs are returned and nothing is transferred.
            IDiagnostic diagnosticUnit = (udsProto != null) ? udsProto.DiagnosticUnit :
                (kwpProto != null) ? kwpProto.DiagnosticUnit : null;

            if (diagnosticUnit == null) {
                return missingJobs;
            }

            // choose the same job sequences as in ecu - save properties
            SetupJobSequencesFromOldEcu(oldEcu, diagnosticUnit);

            if (this.progress != null) {
                // Same ten-jobs-per-step scaling as the non-PDX path; allJobs was filled by
                // CollectMissingJobsFromEcu.
                this.progress.Maximum = Math.Max(allJobs.Count / 10, 1);
                this.progress.StepValue = 0;
            }

            this.TransferImportedJobsToModel(true, true);

            return missingJobs;
        }

        /// <summary>
        /// Rebuilds the job sequence list of the new diagnostic unit from the old ECU's sequences.
        /// For each old protocol with a diagnostic unit (KWP on CAN is checked before UDS), the
        /// distinct jobs of the new unit are collected and each old sequence is cloned against
        /// them; the init, deinit and sign-of-life clones are also assigned to the new unit. The
        /// new list is cleared and refilled only after all protocols are processed, which matters
        /// because usedJobs is read from that same list. When no old protocol has a diagnostic
        /// unit, the list ends up empty.
        /// </summary>
        private void SetupJobSequencesFromOldEcu(IEcu oldEcu, IDiagnostic diagnosticUnit) {
            IGenericParamObjectCollection<IDiagnosticJobSequence> sequences = new GenericImportedParamObjectCollection<IDiagnosticJobSequence>();

            foreach (IProtocol protocol in oldEcu.Protocols) {
                IUdsProtocol udsProto =
                    protocol as IUdsProtocol;

                IKwpOnCanProtocol kwpProto =
                    protocol as IKwpOnCanProtocol;

                IDiagnostic oldDiagnosticUnit = null;

                if (kwpProto != null) {
                    oldDiagnosticUnit = kwpProto.DiagnosticUnit;
                } else if (udsProto != null) {
                    oldDiagnosticUnit = udsProto.DiagnosticUnit;
                }

                if (oldDiagnosticUnit != null) {
                    // usedJobs is rebuilt for each old protocol from the new unit's current
                    // sequences.
                    List<IDiagnosticJob> usedJobs = new List<IDiagnosticJob>();
                    foreach (IDiagnosticJobSequence seq in diagnosticUnit.JobSequenceList) {
                        foreach (IDiagnosticJob job in seq.JobList) {
                            // Jobs are deduplicated by JobKey, keeping the first occurrence; a job
                            // used by three sequences appears once.
                            if (usedJobs.Find(o => o.JobKey.Equals(job.JobKey)) == null) {
                                usedJobs.Add(job);
                            }
                        }
                    }

                    // we only want sequences that use jobs from the idf
                    if (oldDiagnosticUnit.InitSequence != null) {
                        ImportedDiagnosticJobSequence seq = ImportHandlerNoUi.CloneExistingJobSequence(oldDiagnosticUnit.InitSequence, usedJobs);
                        diagnosticUnit.InitSequence = seq;
                        sequences.Add(seq);
                    }
                    if (oldDiagnosticUnit.DeinitSequence != null) {
                        ImportedDiagnosticJobSequence seq = ImportHandlerNoUi.CloneExistingJobSequence(oldDiagnosticUnit.DeinitSequence, usedJobs);
                        diagnosticUnit.DeinitSequence = seq;
                        sequences.Add(seq);
                    }
                    if (oldDiagnosticUnit.SignOfLifeSequence != null) {
                        ImportedDiagnosticJobSequence seq = ImportHandlerNoUi.CloneExistingJobSequence(oldDiagnosticUnit.SignOfLifeSequence, usedJobs);
                        diagnosticUnit.SignOfLifeSequence = seq;
                        sequences.Add(seq);
                    }

                    // The special sequences were cloned above, so they are skipped here, compared
                    // by reference, to avoid adding them twice.
                    foreach (IDiagnosticJobSequence seq in oldDiagnosticUnit.JobSequenceList) {
                        if (seq == oldDiagnosticUnit.InitSequence ||
                            seq == oldDiagnosticUnit.DeinitSequence ||
                            seq == oldDiagnosticUnit.SignOfLifeSequence) {
                            continue;
                        }
                        ImportedDiagnosticJobSequence newSeq = ImportHandlerNoUi.CloneExistingJobSequence(seq, usedJobs);
                        sequences.Add(newSeq);
                    }
                }
            }

            // all new sequences are here - add them to the diagnostic unit
            diagnosticUnit.JobSequenceList.Clear();

            // The clones are added in the order collected: per old protocol, init, deinit,
            // sign-of-life, then the remaining sequences.
            foreach (IDiagnosticJobSequence oldJobSequence in sequences) {
                diagnosticUnit.JobSequenceList.Add(oldJobSequence);
            }
        }


        /// <summary>
        /// Imports only FlexRay cluster and controller parameters from an AUTOSAR or FIBEX file
        /// through TransferFlexRayParameter; no signals are imported and Factory is not set.
        /// Argument and importer checks throw ApplicationException. An empty file or a file without
        /// FlexRay data is reported as a fatal message and the method returns without a transfer,
        /// as it also does when a selection dialog is cancelled.
        /// </summary>
        public void ImportFlexRayParameterViaDialog(System.Windows.Forms.Form form, RALVAZADefaultLookAndFeel lookAndFeel, string fileName, IBusConnectorImporter connector) {
            if (form == null) {
                throw new ApplicationException("INTERNAL ERROR: Form not specified.");
            }

            if (connector == null) {
                throw new ApplicationException("INTERNAL ERROR: Connector not specified.");
            }

            if (connector is IFlexRayConnectorImporter == false) {
                throw new ApplicationException("INTERNAL ERROR: Connector does not support IFlexRayConnectorParameter interface.");
            }

            if (string.IsNullOrEmpty(fileName)) {
                throw new ApplicationException("INTERNAL ERROR: FileName not specified.");
            }

            this.BusConnector = connector;

            // The FlexRay hint is passed to GetImporter; the result must then be one of the two
            // importer types checked below.
            this.Importer = GetImporter(fileName, this.BusConnector, ProtocolTypes.FlexRay);

            AutosarImporter.AutosarImporter arImporter = this.Importer as AutosarImporter.AutosarImporter;
            FibexImporter.FibexImporter fibexImporter = this.Importer as FibexImporter.FibexImporter;

            if (arImporter == null && fibexImporter == null) {
                throw new ApplicationException("INTERNAL ERROR: Importer is not our AutosarImporter or FibexImporter.");
            }

            this.supportedProtocols = this.BusConnector.SupportedProtocols;
            // supportedProtocols is a flag set, so the FlexRay bit is tested with a mask.
            if ((this.supportedProtocols & ProtocolTypes.FlexRay) == 0) {
                throw new ApplicationException("INTERNAL ERROR: FlexRay-Connector not supporting FlexRay-Protocol selected.");
            }

            // No diagnostic services are needed for parameter import, so the factory check of the
            // other paths is skipped.
            bool useServices = false;
            this.signalList = new ImportedSignalList(this.BusConnector, useServices);

            this.defaultLookAndFeel = lookAndFeel;

            DevExpress.XtraEditors.XtraForm xtraForm = form as DevExpress.XtraEditors.XtraForm;

            System.Windows.Forms.Cursor oldCursor = form.Cursor;

            // Init comes first, then the handlers; the finally of the following try detaches them.
            this.Importer.Init(fileName, this.BusConnector, this.signalList);
            this.Importer.ErrorMessageHandler += new EventHandler<MessageEventArgs>(this.ImporterErrorMessageHandler);
            this.Importer.ProgressHandler += new EventHandler<EventArgs>(this.ImporterProgressHandler);

            try {
                form.Cursor = Cursors.WaitCursor;

                this.progress = IPEThreadedProgressDialog.AcquireInstance();
                if (this.progress != null) {
                    this.progress.AbortButtonEnabled = false;
                    this.progress.Caption = GetImporterProgressCaption();
                    this.progress.Delay = 1000;
                    this.progress.Maximum = 0;
                    this.progress.StatusTextLinesCount = 1;
                    this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                    if (xtraForm != null) {
                        this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                    }
                    this.progress.Start(form, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                }

                // The prescan has to run before ImportableElements is read.
                this.Importer.PrescanFile();


                // This is a direct cast, so an importer lacking IImporterInterfaceMultipleElements
                // fails here with an InvalidCastException.
                IImporterInterfaceMultipleElements importer = (IImporterInterfaceMultipleElements)this.Importer;
                List<string> elementsToImport = importer.ImportableElements;
                // More than one element opens a selection dialog, no element is a fatal error, and
                // a single element is taken without asking.
                if (elementsToImport.Count > 1) {
                    #region --Element-Selection----------------------------------------

                    using (ElementSelectionDlg dlg = new ElementSelectionDlg() { ElementNames = elementsToImport, Text = importer.SelectDialogTitle, DescriptionText = importer.SelectDialogDescriptionText }) {

                        try {
                            // The progress window is closed before the modal dialog. The finally
                            // reopens it even when the user cancels, and the outer finally closes
                            // it again.
                            CloseProgressDialog(form, oldCursor);

                            if (form.Icon != null) {
                                dlg.Icon = form.Icon;
                            }

                            if (xtraForm != null) {
                                dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                            }

                            if (dlg.ShowDialog() != DialogResult.OK) {
                                return;
                            }
                            importer.ElementToImport = dlg.SelectedElement;
                        } finally {
                            ReopenProgressDialog(form);
                        }
                    }

                    #endregion
                } else if (elementsToImport.Count < 1) {
                    string message = string.Format( Properties.Resources.ERROR_NO_SIGNAL_FOUND_IN_FILE, fileName);
                    FireErrorMessage(message, MessageType.Fatal, false);
                    return;
                } else {
                    importer.ElementToImport = elementsToImport[0];
                }


                // The protocol is fixed to FlexRay for everything that reads SelectedProtocol
                // afterwards.
                this.SelectedProtocol = ProtocolTypes.FlexRay;

                if (arImporter != null) {
                    // AUTOSAR needs at least one FlexRay cluster and at least one FlexRay ECU.
                    if (arImporter.FlexRayClusters == null || arImporter.FlexRayClusters.Count < 1 ||
                        arImporter.FlexRayEcus == null || arImporter.FlexRayEcus.Count < 1) {
                        string message = string.Format(Properties.Resources.ERROR_AUTOSAR_FILE_CONTAINS_NO_FLEXRAY_PROTOCOL, fileName);
                        FireErrorMessage(message, MessageType.Fatal, false);
                        return;
                    }

                    // The controllers of all FlexRay ECUs are offered together in one list.
                    using (FormFlexRayControllerSelection dlg = new FormFlexRayControllerSelection()) {
                        // check for ComController-Channel found in ECUs
                        foreach (AutosarImporter.ArEcuInstance inst in arImporter.FlexRayEcus) {
                            foreach (AutosarImporter.ArFlexRayCommunicationController ctrl in inst.FlexRayCommunicationControllers) {
                                dlg.AvailableControllers.Add(ctrl);
                            }
                        }

                        AutosarImporter.ArFlexRayCommunicationController selectedCtrl;
                        // With more than one controller the user picks one; otherwise the first
                        // entry is taken.
                        if (dlg.AvailableControllers.Count > 1) {
                            #region --Controller-Selection-------------------------------------

                            try {
                                CloseProgressDialog(form, oldCursor);

                                if (form.Icon != null) {
                                    dlg.Icon = form.Icon;
                                }

                                if (xtraForm != null) {
                                    dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                                }

                                if (dlg.ShowDialog() != DialogResult.OK) {
                                    return;
                                }

                                selectedCtrl = dlg.SelectedController;
                            } finally {
                                ReopenProgressDialog(form);
                            }

                            #endregion
                        } else {
                            selectedCtrl = dlg.AvailableControllers[0];
                        }


                        // Only the first cluster is used, together with the chosen controller.
                        TransferFlexRayParameter(arImporter.FlexRayClusters[0], selectedCtrl, fileName);
                    }
                } else {
                    // FIBEX needs at least one cluster and at least one controller of any kind;
                    // the FlexRay type is filtered next.
                    if (fibexImporter.FlexRayClusters == null || fibexImporter.FlexRayClusters.Count < 1 ||
                        fibexImporter.Controllers == null || fibexImporter.Controllers.Count < 1) {
                        string message = string.Format(Properties.Resources.ERROR_FIBEX_FILE_CONTAINS_NO_FLEXRAY_PROTOCOL, fileName);
                        FireErrorMessage(message, MessageType.Fatal, false);
                        return;
                    }

                    // Fibex file can contain CAN and FlexRay controllers - we need it here.
                    // The first FlexRay controller is taken. If none is a FlexRay controller, the
                    // method returns without a transfer or message.
                    FibexImporter.FlexRayController flexRayCtrl = fibexImporter.Controllers.OfType<FibexImporter.FlexRayController>().FirstOrDefault();
                    if (flexRayCtrl != null) {
                        TransferFlexRayParameter(fibexImporter.FlexRayClusters[0], flexRayCtrl, fileName);
                    }
                }

            } finally {
                this.Importer.ErrorMessageHandler -= new EventHandler<MessageEventArgs>(this.ImporterErrorMessageHandler);
                this.Importer.ProgressHandler -= new EventHandler<EventArgs>(this.ImporterProgressHandler);

                // Closing the progress dialog also restores the cursor that was saved before the
                // wait cursor was set.
                CloseProgressDialog(form, oldCursor);
            }
        }

        /// <summary>
        /// Releases the held progress dialog, if any, and restores the given cursor; when progress
        /// is already null, only the cursor is set.
        /// </summary>
        private void CloseProgressDialog(System.Windows.Forms.Form appMainForm, System.Windows.Forms.Cursor oldCursor) {
            if (this.progress != null) {
                this.progress.ReleaseInstance();
            }

            appMainForm.Cursor = oldCursor;
            this.progress = null;
        }

        /// <summary>
        /// Sets the wait cursor and, only when no progress dialog is held, acquires and starts a
        /// new one with Delay 0 so it appears at once; a dialog that is already held is left as it
        /// is.
        /// </summary>
        private void ReopenProgressDialog(System.Windows.Forms.Form appMainForm) {
            appMainForm.Cursor = Cursors.WaitCursor;
            if (this.progress == null) {
                this.progress = IPEThreadedProgressDialog.AcquireInstance();
                if (this.progress != null) {
                    this.progress.AbortButtonEnabled = false;
                    this.progress.Caption = GetImporterProgressCaption();
                    this.progress.Delay = 0;
                    this.progress.Maximum = 0;
                    this.progress.StatusTextLinesCount = 1;
                    this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                    DevExpress.XtraEditors.XtraForm xtraForm = appMainForm as DevExpress.XtraEditors.XtraForm;
                    if (xtraForm != null) {
                        this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                    }
                    this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                }
            }
        }

        /// <summary>
        /// Folder remembered across synchronizations: it is passed into each SynchronizationDialog
        /// and read back after the dialog closes.
        /// </summary>
        public string ExportPath { get; set; }

        /// <summary>
        /// Prescans the file only so the user can pick an importable variant, and returns its name
        /// without importing. Returns an empty string when no importer is found, when the selection
        /// is not OK, or when an exception occurs; the exception is reported as a fatal message
        /// instead of being thrown. The empty ecuKey and null schedule table passed on rule out the
        /// automatic picks, so several variants lead to the dialog.
        /// </summary>
        public string SelectImportableVariant(System.Windows.Forms.Form form, RALVAZADefaultLookAndFeel lookAndFeel, string fileName, ProtocolTypes protoToImport, IBusConnectorImporter connector) {
            System.Windows.Forms.Form appMainForm = form;
            DevExpress.XtraEditors.XtraForm xtraForm = appMainForm as DevExpress.XtraEditors.XtraForm;

            System.Windows.Forms.Cursor oldCursor = appMainForm.Cursor;

            try {
                this.defaultLookAndFeel = lookAndFeel;

                appMainForm.Cursor = Cursors.WaitCursor;

                this.progress = IPEThreadedProgressDialog.AcquireInstance();
                if (this.progress != null) {
                    this.progress.AbortButtonEnabled = false;
                    this.progress.Caption = GetImporterProgressCaption();
                    this.progress.Delay = 1000;
                    // MinDisplayTime 10 keeps the window up briefly, as the flicker note says.
                    this.progress.MinDisplayTime = 10; //minimize flicker
                    this.progress.Maximum = 0;
                    this.progress.StatusTextLinesCount = 1;
                    this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                    if (xtraForm != null) {
                        this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                    }
                    this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                }

                IImporterInterfaceMultipleElements importer = this.DetectImportableVariant(fileName, protoToImport, connector);
                if (importer == null) {
                    return string.Empty;
                }

                string errorMessage;
                if (this.SelectElementToImport(importer, fileName, string.Empty, null, appMainForm, xtraForm, oldCursor, out errorMessage) != DialogResult.OK) {
                    return string.Empty;
                }

                // The element chosen in SelectElementToImport, or the single element it took
                // automatically.
                return importer.ElementToImport;
            } catch (Exception e) {
                this.FireErrorMessage(e.Message, MessageType.Fatal, false);
            } finally {
                if (this.progress != null) {
                    this.progress.ReleaseInstance();
                }
                appMainForm.Cursor = oldCursor;
                this.progress = null;
            }

            return string.Empty;
        }

        /// <summary>
        /// The base handler reports progress through these overrides. Each forwards to the held
        /// dialog and does nothing while none is held.
        /// </summary>
        public override void PerformStep() {
            if (this.progress != null) {
                this.progress.PerformStep();
            }
        }

        public override void SetProgressCaption(string captionText) {
            if (this.progress != null) {
                this.progress.Caption = captionText;
            }
        }

        public override void SetProgressStatus(string statusText) {
            if (this.progress != null) {
                this.progress.StatusText = statusText;
            }
        }

        /// <summary>
        /// Resets StepValue to 0 together with the new maximum, so a phase starts from an empty
        /// bar.
        /// </summary>
        public override void SetProgressMaximum(int max) {
            if (this.progress != null) {
                this.progress.Maximum = max;
                this.progress.StepValue = 0;
            }
        }

        #endregion

        /// <summary>
        /// Main entry to select, read, analyze and import a file.
        /// Show Import Dialog and handle user input.
        /// </summary>
        private DialogResult ImportViaDialogInternal(System.Windows.Forms.Form form, RALVAZADefaultLookAndFeel lookAndFeel,
            string fileName, ProtocolTypes protoToImport, string ecuKey, string scheduleTableName, bool clear, out string errorText) {

            // Drives a full interactive import. It validates the inputs, builds a fresh signal
            // list, prescans, resolves the element, protocol and XCP transport layer, imports,
            // matches the result against the model and opens the import dialog. A user cancel
            // raised as OperationCanceledException ends as a warning and Cancel; any other
            // exception is reported as fatal and ends as Abort. The importer handlers are detached
            // in the outermost finally on every path.
            if (form == null) {
                throw new ApplicationException("INTERNAL ERROR: Form not specified.");
            }

            if (this.BusConnector == null) {
                throw new ApplicationException("INTERNAL ERROR: Connector not specified.");
            }

            if (this.Factory == null) {
                throw new ApplicationException("INTERNAL ERROR: AcquisitionFactory not specified.");
            }

            if (string.IsNullOrEmpty(fileName)) {
                throw new ApplicationException("INTERNAL ERROR: FileName not specified.");
            }

            // Whether diagnostic services are used depends on the factory being able to create a
            // diagnostic job parameter signal.
            bool useServices = this.Factory.CreateDiagnosticJobParameterSignal() != null;
            this.signalList = new ImportedSignalList(this.BusConnector, useServices);

            this.defaultLookAndFeel = lookAndFeel;
            this.Importer.Init(fileName, this.BusConnector, this.signalList);
            this.Importer.ErrorMessageHandler += new EventHandler<MessageEventArgs>(this.ImporterErrorMessageHandler);
            this.Importer.ProgressHandler += new EventHandler<EventArgs>(this.ImporterProgressHandler);

            try {
                System.Windows.Forms.Form appMainForm = form;
                DevExpress.XtraEditors.XtraForm xtraForm = appMainForm as DevExpress.XtraEditors.XtraForm;

                System.Windows.Forms.Cursor oldCursor = appMainForm.Cursor;

                List<IImportDialogSignal> importSignals = new List<IImportDialogSignal>();

                // Reset so that only this import's choices decide the protocol.
                this.SelectedProtocol = ProtocolTypes.None;

                double defaultSampleRate;

                #region --Read-A2L--------------------------------------
                // This try covers everything from the prescan to the import. Its finally releases
                // the progress dialog and restores the cursor before the transport-layer prompts
                // and the import dialog run.
                try {
                    appMainForm.Cursor = Cursors.WaitCursor;

                    this.progress = IPEThreadedProgressDialog.AcquireInstance();
                    if (this.progress != null) {
                        this.progress.AbortButtonEnabled = false;
                        this.progress.Caption = GetImporterProgressCaption();
                        this.progress.Delay = 1000;
                        this.progress.Maximum = 0;
                        this.progress.StatusTextLinesCount = 1;
                        this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                        if (xtraForm != null) {
                            this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                        }
                        this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                    }

                    // using fake protocols must be enabled prior to prescan
                    if (this.UseFakeProtocols && this.Importer is ASAP2Importer.ASAP2Importer) {
                        ((ASAP2Importer.ASAP2Importer)this.Importer).ImportFakeXcpProtokoll = true;
                    }

                    // The prescan precedes every read of AvailableProtocols and of the importable
                    // elements below.
                    this.Importer.PrescanFile();

                    #region --Element-Selection----------------------------------------

                    // Only importers that offer several elements take part in element selection;
                    // the others go straight to protocol detection.
                    IImporterInterfaceMultipleElements importer = this.Importer as IImporterInterfaceMultipleElements;
                    if (importer != null) {
                        // ecuKey and scheduleTableName from the caller allow the choice to be made
                        // without a dialog. Any result other than OK ends the import with that
                        // result.
                        DialogResult result = this.SelectElementToImport(importer, fileName, ecuKey, scheduleTableName, appMainForm, xtraForm, oldCursor, out errorText);
                        if (result != DialogResult.OK) {
                            return result;
                        }
                    }
                    #endregion

                    #region --Protocol-Selection----------------------------------------

                    ProtocolTypes availProtocols = this.Importer.AvailableProtocols;
                    string elementToImport = (importer != null) ? importer.ElementToImport : string.Empty;

                    // For AUTOSAR files an empty element is passed to the protocol check instead
                    // of the chosen one.
                    if (importer != null && importer is AutosarImporter.AutosarImporter) {
                        elementToImport = string.Empty;
                    }

                    // Narrows the protocol bits the importer reported; false is passed here, and
                    // true on the diagnosis path.
                    availProtocols = this.CheckForValidProtocols(availProtocols, fileName, elementToImport, false);

                    // if a protocol was explicitly requested - check whether it was found
                    if (protoToImport != ProtocolTypes.None) {
                        // User request a certain protocol- Is this protocol avail.
                        if ((availProtocols & protoToImport) == ProtocolTypes.None) {
                            // Not avail. requested protocol not found
                            List<ProtocolTypes> requestedProtos = ImportHandlerNoUi.ProtocolValue2List(protoToImport);
                            // Builds the error text: several requested protocols are joined with
                            // ", ", while a single one is formatted directly. In both cases the
                            // import stops with Cancel, and the message is returned as errorText.
                            string message;
                            if (requestedProtos.Count > 1) {
                                // multiple protocols requested
                                string msgProtocolsTypes = string.Empty;
                                foreach (ProtocolTypes proto in requestedProtos) {
                                    if (!string.IsNullOrEmpty(msgProtocolsTypes)) {
                                        msgProtocolsTypes += ", ";
                                    }
                                    // The EProtocolToString object is appended to a string, so its
                                    // ToString supplies the text.
                                    msgProtocolsTypes += new EProtocolToString(proto, 0);
                                }
                                message = string.Format(Properties.Resources.ERROR_REQUESTED_PROTOCOLS_NOT_FOUND, msgProtocolsTypes, fileName);
                            } else {
                                // single protocol requested
                                message = string.Format(Properties.Resources.ERROR_REQUESTED_PROTOCOL_NOT_FOUND, new EProtocolToString(protoToImport, 0), fileName);
                            }

                            this.FireErrorMessage(message, MessageType.Fatal, false);
                            errorText = message;
                            return DialogResult.Cancel;
                        }
                        // When several of the requested protocols are available, the lowest bit
                        // wins, e.g. XCPonCAN|XCPonTCP with both present selects the one listed
                        // first by ProtocolValue2List.
                        List<ProtocolTypes> availableProtos = ImportHandlerNoUi.ProtocolValue2List(protoToImport & availProtocols);
                        this.SelectedProtocol = availableProtos[0];
                    }


                    // One entry per available protocol bit, as ProtocolValue2List returns them.
                    List<ProtocolTypes> protoList = ImportHandlerNoUi.ProtocolValue2List(availProtocols);
                    FileInfo fInfo = new FileInfo(fileName);
                    List<ProtocolTypes> conflictedProtocols = new List<ProtocolTypes>();

                    // For each protocol, the CAN IDs the importer would use are checked against
                    // the connector. A clash with an ECU whose A2LFile is a different file name
                    // marks that protocol as conflicted, and SelectProtocol then shows its dialog
                    // with the protocol flagged. A clash with an ECU from the same file name is
                    // not counted, so re-importing a file does not flag itself.
                    foreach (ProtocolTypes pType in protoList) {
                        List<uint> idsToCheck = this.Importer.CanIdsToCheck(pType);
                        if (idsToCheck.Count > 0) {
                            IEcu ecu = this.BusConnector.CheckForConflicts(null, idsToCheck);
                            if (ecu != null && ecu.A2LFile.Equals(fInfo.Name) == false) {
                                conflictedProtocols.Add(pType);
                            }
                        }
                        // When several protocols are offered, a model ECU that came from this
                        // FIBEX file under the same key as the file's first ECU preselects its DLT
                        // transport, so DltTcp or DltUdp is not asked for again.
                        if (protoList.Count > 1) {
                            if (this.BusConnector.EcuList != null && this.BusConnector.EcuList.GetChildCount() > 0) {
                                if (pType == ProtocolTypes.DltTcp) {
                                    foreach (IEcu ecu in this.BusConnector.EcuList) {
                                        if (ecu.A2LFile.Equals(fInfo.Name) && ecu.EcuKey.Equals(((FibexImporter.FibexImporter)this.Importer).Ecus[0].ShortName)) {
                                            if (((IList)ecu.Protocols)[0] is IDltProtocolTcp) {
                                                this.SelectedProtocol = ProtocolTypes.DltTcp;
                                            }
                                        }
                                        // The break stands outside the if, so only the first model
                                        // ECU is ever compared. The casts assume a FIBEX importer,
                                        // because only that one reports DltTcp or DltUdp
                                        // here.
                                        break;
                                    }
                                } else if (pType == ProtocolTypes.DltUdp) {
                                    foreach (IEcu ecu in this.BusConnector.EcuList) {
                                        if (ecu.A2LFile.Equals(fInfo.Name) && ecu.EcuKey.Equals(((FibexImporter.FibexImporter)this.Importer).Ecus[0].ShortName)) {
                                            if (((IList)ecu.Protocols)[0] is IDltProtocolUdp) {
                                                this.SelectedProtocol = ProtocolTypes.DltUdp;
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Select the protocol to import within the A2L-File
                    if (this.SelectedProtocol == ProtocolTypes.None) {
                        // SelectProtocol returns a single unconflicted protocol at once and opens
                        // the selection dialog otherwise; the conflicted protocols are passed
                        // along so they can be flagged.
                        if (protoList.Count < 1 && conflictedProtocols.Count < 1) {
                            // No recognized protocol found. Message already issued by A2L-Importer
                        } else {
                            // User chooses protocol from a list of available protocols
                            this.SelectedProtocol = this.SelectProtocol(availProtocols, appMainForm, conflictedProtocols);
                        }
                    }

                    // Reached when no protocol was found or the user left the protocol dialog
                    // without a choice; no further message is issued.
                    if (this.SelectedProtocol == ProtocolTypes.None) {
                        // Abort import.
                        errorText = string.Empty;
                        return DialogResult.Cancel;
                    }

                    #endregion

                    // Must run after the protocol is final and before Import.
                    this.SetupImporterFlags(this.SelectedProtocol);

                    #region --Select-Layer-for-XCP-formats-------------------------------

                    ASAP2Importer.ASAP2Importer a2lImporter = this.Importer as ASAP2Importer.ASAP2Importer;
                    // Only A2L files imported with one of the six XCP transports need a transport
                    // layer chosen.
                    if (a2lImporter != null) {
                        if (this.SelectedProtocol == ProtocolTypes.XCPonCAN || this.SelectedProtocol == ProtocolTypes.XCPonCANFD ||
                            this.SelectedProtocol == ProtocolTypes.XCPonFlexRay || this.SelectedProtocol == ProtocolTypes.XCPonTCPfx ||
                            this.SelectedProtocol == ProtocolTypes.XCPonTCP || this.SelectedProtocol == ProtocolTypes.XCPonUDP) {

                            // The layer names for the selected protocol are gathered and any
                            // earlier layer choice is cleared, so the choice below starts fresh.
                            a2lImporter.CollectTransportLayerInstanceNames(this.SelectedProtocol);

                            a2lImporter.ClearSelectedLayerNames();

                            // Import not possible. Try to select transport-layer.
                            if (!this.DetectSelectedTransportLayer(fileName, a2lImporter)) {

                                // Reached only when the model has no layer from this file to
                                // reuse. GetImpotableElements falls back to a related transport
                                // (CAN for CAN FD, and TCP and UDP for each other) when the
                                // selected one lists no layer.
                                List<string> importableElements = this.GetImpotableElements(a2lImporter, false);

                                if (importableElements != null && importableElements.Count > 0) {
                                    // Several layers lead to a dialog, a single layer is taken
                                    // directly, and no layer leaves the selection empty.
                                    if (importableElements.Count > 1) {

                                        #region --Element-Selection----------------------------------------

                                        using (ElementSelectionDlg dlg = new ElementSelectionDlg() { ElementNames = importableElements, Text = a2lImporter.SelectDialogTitle, DescriptionText = a2lImporter.SelectDialogDescriptionText }) {

                                            // The progress dialog is released for the modal choice
                                            // and recreated in the finally, also when the user
                                            // cancels and the method returns.
                                            try {
                                                appMainForm.Cursor = oldCursor;
                                                if (this.progress != null) {
                                                    this.progress.ReleaseInstance();
                                                }

                                                this.progress = null;

                                                if (appMainForm.Icon != null) {
                                                    dlg.Icon = appMainForm.Icon;
                                                }

                                                if (xtraForm != null) {
                                                    dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                                                }

                                                if (dlg.ShowDialog() != DialogResult.OK) {
                                                    errorText = string.Empty;
                                                    return DialogResult.Cancel; // user aborted
                                                }

                                                a2lImporter.SetSelectedLayerName(this.SelectedProtocol, dlg.SelectedElement);
                                            } finally {
                                                appMainForm.Cursor = Cursors.WaitCursor;
                                                if (this.progress == null) {
                                                    this.progress = IPEThreadedProgressDialog.AcquireInstance();
                                                    if (this.progress != null) {
                                                        this.progress.AbortButtonEnabled = false;
                                                        this.progress.Caption = GetImporterProgressCaption();
                                                        this.progress.Delay = 0;
                                                        this.progress.Maximum = 0;
                                                        this.progress.StatusTextLinesCount = 1;
                                                        this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                                                        if (xtraForm != null) {
                                                            this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                                                        }
                                                        this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                                                    }
                                                }
                                            }
                                        }

                                        #endregion
                                    } else {
                                        a2lImporter.SetSelectedLayerName(this.SelectedProtocol, importableElements[0]);
                                    }
                                }
                            }
                        }
                    }

                    #endregion

                    // The signal count read next may be negative for pseudo protocols (see the
                    // check after the import), so Math.Abs gives the size used for the progress
                    // bar.
                    if (this.progress != null) {
                        this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_PARSING_FILE;
                    }
                    // now that we have the protocol - pass to importer to get total amount of signals
                    int total = Math.Abs(this.Importer.ProtocolSignalCount(this.SelectedProtocol));

                    if (this.progress != null) {
                        AutosarImporter.AutosarImporter autosarIporter = this.Importer as AutosarImporter.AutosarImporter;
                        if (autosarIporter != null) {
                            // AUTOSAR with more than 100 signals reports in percent: for 2350
                            // signals, SignalsPerProgressStep is floor(2350/100) = 23 and the bar
                            // has 100 steps.
                            if (total > 100) {
                                autosarIporter.SignalsPerProgressStep = (int)Math.Floor((double)total / 100);
                                this.progress.Maximum = 100;
                            } else {
                                // Otherwise there is one step per 500 signals, with at least 1:
                                // 1200 signals give 2 steps, and 300 give 1.
                                this.progress.Maximum = Math.Max(total / 500, 1);
                            }
                        } else {
                            this.progress.Maximum = Math.Max(total / 500, 1);
                        }

                        this.progress.StepValue = 0;
                    }

                    // import lists of signals
                    this.Importer.UseNotAssignedDaqList = this.AddNotAssignedDaqList;

                    // Import fills the signal list that was handed to Init.
                    this.Importer.Import(this.SelectedProtocol);

                    // A protocol without usable signals ends the import with a warning and Cancel,
                    // and the message also serves as errorText.
                    if (this.signalList.AllSignals.Count < 1) {
                        errorText = string.Format( Properties.Resources.ERROR_SELECTED_PROTOCOL_DID_NOT_CONTAIN_A_VALID_SIGNAL,
                            new EProtocolToString(this.SelectedProtocol, 0), fileName);
                        FireErrorMessage(errorText, MessageType.Warning, true);
                        return DialogResult.Cancel;
                    }

                    // detect whether a signal with the same name already exists in the model
                    if (this.progress != null) {
                        this.progress.Maximum = 0; // go indefinite
                        this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_SERCHING_SIGNALS;
                    }

                    this.ChangeProtocolType = false;
                    // Fills importSignals with the dialog entries, checked against the signals
                    // already in the model.
                    DetectExistingSignals(importSignals, this.SelectedProtocol, false);

                    defaultSampleRate = this.BusConnector.GetDefaultSampleRate(this.SelectedProtocol, 0);

                    // take over the baudrate of the imported protocol for single-protocol ECUs
                    foreach (IEcu ecu in this.Importer.ImportedEcuList) {
                        // Only single-protocol ECUs whose parent is a DummyBusConnectorImporter
                        // take over a baudrate. The checks run in a fixed order and the first
                        // interface with a positive baudrate wins; XCP counts only on CAN. For
                        // example, a CAN-based protocol at 500000 sets the dummy connector to
                        // 500000 and skips the later checks.
                        if (ecu.Protocols.Count == 1) {
                            DummyBusConnectorImporter dummyConnector = ecu.Parent as DummyBusConnectorImporter;
                            if (dummyConnector != null) {
                                IImportedProtocol proto = ((IList)ecu.Protocols)[0] as IImportedProtocol;

                                if (proto != null) {
                                    IImportedProtocolCanBased canProto = proto as IImportedProtocolCanBased;
                                    IImportedProtocolSomeIp ethProto = proto as IImportedProtocolSomeIp;
                                    IImportedProtocolFlexRay flexRayProto = proto as IImportedProtocolFlexRay;
                                    IImportedProtocolEthernetBased ipProto = proto as IImportedProtocolEthernetBased;
                                    IImportedProtocolXcp xcpProto = proto as IImportedProtocolXcp;

                                    if (canProto != null && canProto.Baudrate > 0) {
                                        dummyConnector.Baudrate = canProto.Baudrate;
                                    } else if (ethProto != null && ethProto.Baudrate > 0) {
                                        dummyConnector.Baudrate = ethProto.Baudrate;
                                    } else if (flexRayProto != null && flexRayProto.Baudrate > 0) {
                                        dummyConnector.Baudrate = flexRayProto.Baudrate;
                                    } else if (ipProto != null && ipProto.Baudrate > 0) {
                                        dummyConnector.Baudrate = ipProto.Baudrate;
                                    } else if (xcpProto != null) {
                                        IImportedProtocolXcpOnCan canXcpProto = xcpProto as IImportedProtocolXcpOnCan;
                                        if (canXcpProto != null && canXcpProto.Baudrate > 0) {
                                            dummyConnector.Baudrate = canXcpProto.Baudrate;
                                        }
                                    }
                                }
                            }
                        }
                    }
                } finally {
                    // Released before the transport-layer prompts and the import dialog, which
                    // need user input.
                    if (this.progress != null) {
                        this.progress.ReleaseInstance();
                    }
                    appMainForm.Cursor = oldCursor;
                    this.progress = null;
                }
                #endregion

                // collect signals only if there are no pseudo protocols
                if (this.Importer.ProtocolSignalCount(this.SelectedProtocol) < 0) {
                    // A negative signal count marks a pseudo protocol. If none of its signals is
                    // selected, the transport-layer settings are asked for; for XCP on FlexRay the
                    // importer fills fallback values instead. Cancelling one of these prompts
                    // throws OperationCanceledException, which is handled below as Cancel.
                    bool atLeastOneSelectedSignal = false;
                    foreach(IImportDialogSignal importDialogSignal in importSignals) {
                        if(importDialogSignal.Selected) {
                            atLeastOneSelectedSignal = true;
                            break;
                        }
                    }

                    if (!atLeastOneSelectedSignal) {
                        #region --Issue user-dialog-----------------------------------------

                        // Protocols not listed in this switch need no prompt.
                        switch (this.SelectedProtocol) {
                            case ProtocolTypes.XCPonCAN:
                                AskForXcpOnCanTransportLayerProperties(form, importSignals[0].Protocol as ImportedProtocolXcpOnCan);
                                break;
                            case ProtocolTypes.XCPonCANFD:
                                AskForXcpOnCanFdTransportLayerProperties(form, importSignals[0].Protocol as ImportedProtocolXcpOnCanFd);
                                break;
                            case ProtocolTypes.XCPonTCP:
                                AskForXcpOnTcpTransportLayerProperties(form, importSignals[0].Protocol as ImportedProtocolXcpOnTcp);
                                break;
                            case ProtocolTypes.XCPonUDP:
                                AskForXcpOnUdpTransportLayerProperties(form, importSignals[0].Protocol as ImportedProtocolXcpOnUdp);
                                break;
                            case ProtocolTypes.XCPonFlexRay:
                                ((ASAP2Importer.ASAP2Importer)this.Importer).SetXcpOnFlexRayFallbackProperties(importSignals[0].Protocol as ImportedProtocolXcpOnFlexRay);
                                break;
                        }

                        #endregion
                    }
                }

                // Warnings the AUTOSAR importer gathered during the import are issued once, before
                // the dialog opens.
                AutosarImporter.AutosarImporter arImporter = this.Importer as AutosarImporter.AutosarImporter;
                if (arImporter != null) {
                    arImporter.IssueCollectedWarnings();
                }

                errorText = string.Empty;
                return OpenImportDialog(appMainForm, importSignals, oldCursor, defaultSampleRate, fileName, clear);
            } catch (OperationCanceledException ce) {
                this.FireErrorMessage(ce.Message, MessageType.Warning, true);
                errorText = ce.Message;
                return DialogResult.Cancel;
            } catch (Exception e) {
                this.FireErrorMessage(e.Message, MessageType.Fatal, false);
                errorText = e.Message;
                return DialogResult.Abort;
            } finally {
                this.Importer.ErrorMessageHandler -= new EventHandler<MessageEventArgs>(this.ImporterErrorMessageHandler);
                this.Importer.ProgressHandler -= new EventHandler<EventArgs>(this.ImporterProgressHandler);
            }
        }

        /// <summary>
        /// Returns the transport-layer names the A2L importer offers for SelectedProtocol. With
        /// forSync set, and a file that offers both XCP on CAN and XCP on CAN FD, the names of both
        /// are combined.
        /// </summary>
        private List<string> GetImpotableElements(ASAP2Importer.ASAP2Importer a2lImporter, bool forSync) {
            // Import not possible. Try to select transport-layer.
            List<string> importableElements = a2lImporter.GetImportableElements(this.SelectedProtocol);

            if (forSync) {
                if (this.SelectedProtocol == ProtocolTypes.XCPonCAN || this.SelectedProtocol == ProtocolTypes.XCPonCANFD) {
                    if ((this.Importer.AvailableProtocols & (ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD)) ==
                        (ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD)) {
                        List<string> otherImportableElements = a2lImporter.GetImportableElements(
                        this.SelectedProtocol == ProtocolTypes.XCPonCAN ? ProtocolTypes.XCPonCANFD : ProtocolTypes.XCPonCAN);

                        // A copy is made before AddRange, so the list returned by the importer is
                        // left unchanged.
                        importableElements = new List<string>(importableElements);
                        importableElements.AddRange(otherImportableElements);
                    }
                }
            }

            // special handling for unsupported protocols
            if (importableElements == null || importableElements.Count < 1) {
                // When nothing is offered for the selected transport, the layers of a related one
                // are reused: CAN layers for CAN FD, TCP layers for UDP, and UDP layers for TCP.
                // Each fallback collects the other transport's names, maps them onto the selected
                // protocol, clears earlier choices and queries again, returning that result even
                // when it is still empty.
                if (this.SelectedProtocol == ProtocolTypes.XCPonCANFD) {
                    a2lImporter.CollectTransportLayerInstanceNames(ProtocolTypes.XCPonCAN);
                    a2lImporter.UseXcpOnCanTransportLayerInstancesForXcpOnCanFd();
                    a2lImporter.ClearSelectedLayerNames();
                    importableElements = a2lImporter.GetImportableElements(this.SelectedProtocol);
                    return importableElements;
                }
            }

            if (importableElements == null || importableElements.Count < 1) {
                if (this.SelectedProtocol == ProtocolTypes.XCPonUDP) {
                    a2lImporter.CollectTransportLayerInstanceNames(ProtocolTypes.XCPonTCP);
                    a2lImporter.UseXcpOnTcpTransportLayerInstancesForXcpOnUdp();
                    a2lImporter.ClearSelectedLayerNames();
                    importableElements = a2lImporter.GetImportableElements(this.SelectedProtocol);
                    return importableElements;
                }
            }

            if (importableElements == null || importableElements.Count < 1) {
                if (this.SelectedProtocol == ProtocolTypes.XCPonTCP) {
                    a2lImporter.CollectTransportLayerInstanceNames(ProtocolTypes.XCPonUDP);
                    a2lImporter.UseXcpOnUdpTransportLayerInstancesForXcpOnTcp();
                    a2lImporter.ClearSelectedLayerNames();
                    importableElements = a2lImporter.GetImportableElements(this.SelectedProtocol);
                    return importableElements;
                }
            }

            return importableElements;
        }

        /// <summary>
        /// Tells the importer which element to import. When there are several elements, an
        /// automatic pick is made where possible and a dialog is shown otherwise. A single element
        /// is taken directly, after which an AUTOSAR LIN file also needs a physical channel and a
        /// schedule table; no element at all is a fatal error. Returns OK when an element is set or
        /// the importer lists null, Cancel when nothing can be chosen, and the dialog's own result
        /// when the user cancels.
        /// </summary>
        private DialogResult SelectElementToImport(IImporterInterfaceMultipleElements multiImporter,
            string fileName, string ecuKey, string scheduleTableName, System.Windows.Forms.Form appMainForm,
            DevExpress.XtraEditors.XtraForm xtraForm, System.Windows.Forms.Cursor oldCursor, out string errorText) {

            List<string> elementsToImport = multiImporter.ImportableElements;

            // If the file contains multiple ECUs we have to pass a filter to the Importer.
            PDXImporter.PDXImporter pdxImporter = multiImporter as PDXImporter.PDXImporter;
            // For PDX, the offered variants are narrowed through GetImportableVariants, using the
            // keys of the model ECUs from this file that carry no diagnostic protocol. Without an
            // ECU list, the importer's own list is used unchanged.
            if (pdxImporter != null) {
                List<string> ecuKeyFilter = new List<string>();
                if (this.BusConnector.EcuList != null) {
                    FileInfo fInfo = new FileInfo(fileName);
                    // a2lfile of PDX concatenates path and filename - imported ecu's do not
                    foreach (IEcu importedEcu in this.BusConnector.EcuList) {
                        if (importedEcu.A2LFile.Equals(fInfo.Name) && !EcuContainsDiagnosticProtocol(importedEcu)) {
                            ecuKeyFilter.Add(importedEcu.EcuKey);
                        }
                    }

                    elementsToImport = pdxImporter.GetImportableVariants(ecuKeyFilter);
                }
            }
            

            if (elementsToImport != null) {
                if (elementsToImport.Count > 1) {
                    #region --Element-Selection----------------------------------------

                    // A given ecuKey that is among the elements is taken without a dialog; one
                    // that is missing falls through to the dialog.
                    if (!string.IsNullOrEmpty(ecuKey)) {
                        if (elementsToImport.Contains(ecuKey)) {
                            multiImporter.ElementToImport = ecuKey;
                            errorText = string.Empty;
                            return DialogResult.OK;
                        }
                    } else if (multiImporter is LdfImporter.LdfImporter) {
                        // The LDF shortcut applies only when ecuKey is empty but not null and a
                        // schedule table name is given. For example, ecuKey "" with "TABLE_1" sets
                        // ElementToImport to "TABLE_1" without checking it against the list.
                        if (ecuKey != null && scheduleTableName != null) {
                            multiImporter.ElementToImport = scheduleTableName;
                            errorText = string.Empty;
                            return DialogResult.OK;
                        }
                    }

                    // The same release-and-recreate pattern around the modal dialog as elsewhere;
                    // the finally recreates the progress dialog even on cancel.
                    try {
                        appMainForm.Cursor = oldCursor;
                        if (this.progress != null) {
                            this.progress.ReleaseInstance();
                        }

                        this.progress = null;

                        using (ElementSelectionDlg dlg = new ElementSelectionDlg() { ElementNames = elementsToImport, Text = multiImporter.SelectDialogTitle, DescriptionText = multiImporter.SelectDialogDescriptionText }) {
                            if (appMainForm.Icon != null) {
                                dlg.Icon = appMainForm.Icon;
                            }

                            if (xtraForm != null) {
                                dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                            }

                            DialogResult result = dlg.ShowDialog();
                            if (result != DialogResult.OK) {
                                errorText = string.Empty;
                                return result; // user aborted
                            }
                            multiImporter.ElementToImport = dlg.SelectedElement;
                        }
                    } finally {
                        appMainForm.Cursor = Cursors.WaitCursor;
                        if (this.progress == null) {
                            this.progress = IPEThreadedProgressDialog.AcquireInstance();
                            if (this.progress != null) {
                                this.progress.AbortButtonEnabled = false;
                                this.progress.Caption = GetImporterProgressCaption();
                                this.progress.Delay = 0;
                                this.progress.Maximum = 0;
                                this.progress.StatusTextLinesCount = 1;
                                this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                                if (xtraForm != null) {
                                    this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                                }
                                this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                            }
                        }
                    }

                    // Returning here skips the LIN channel selection below, which runs only when a
                    // single element is offered.
                    errorText = string.Empty;
                    return DialogResult.OK;

                    #endregion
                }

                if (elementsToImport.Count < 1) {
                    string message = string.Format( Properties.Resources.ERROR_NO_SIGNAL_FOUND_IN_FILE, fileName);
                    FireErrorMessage(message, MessageType.Fatal, false);
                    errorText = message;
                    return DialogResult.Cancel;
                } else {
                    multiImporter.ElementToImport = elementsToImport[0];

                    // LIN: Select Physical Channel
                    AutosarImporter.AutosarImporter autosarImporter = multiImporter as AutosarImporter.AutosarImporter;
                    // Only AUTOSAR files whose available protocols are exactly LIN reach channel
                    // and schedule-table selection. The progress dialog is released first because
                    // up to two dialogs may follow.
                    if (autosarImporter != null && autosarImporter.AvailableProtocols == ProtocolTypes.LIN) {
                        try {
                            appMainForm.Cursor = oldCursor;
                            if (this.progress != null) {
                                this.progress.ReleaseInstance();
                            }
                            this.progress = null;

                            // Select the physical channel
                            List<string> physicalChannels = autosarImporter.PhysicalChannels;
                            // No physical channel ends with Cancel and no message, and so does an
                            // empty schedule-table list.
                            if (physicalChannels.Count < 1) {
                                errorText = string.Empty;
                                return DialogResult.Cancel;
                            }

                            if (physicalChannels.Count > 1) {
                                using (ElementSelectionDlg dlg = new ElementSelectionDlg() { ElementNames = physicalChannels, Text = autosarImporter.SelectPhysicalChannelDialogTitle, DescriptionText = autosarImporter.SelectPhysicalChannelDialogDescriptionText }) {
                                    if (appMainForm.Icon != null) {
                                        dlg.Icon = appMainForm.Icon;
                                    }
                                    if (xtraForm != null) {
                                        dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                                    }
                                    DialogResult result = dlg.ShowDialog();
                                    if (result != DialogResult.OK) {
                                        errorText = string.Empty;
                                        return result; // user aborted
                                    }
                                    autosarImporter.PhysicalChannelToImport = dlg.SelectedElement;
                                }
                            } else {
                                autosarImporter.PhysicalChannelToImport = physicalChannels[0];
                            }

                            // Select schedule table
                            List<string> importableScheduleTableNames = autosarImporter.ScheduleTables;
                            if (importableScheduleTableNames.Count < 1) {
                                errorText = string.Empty;
                                return DialogResult.Cancel;
                            }

                            // A schedule table name from the caller wins when the file has that
                            // table; otherwise several tables open a dialog and a single one is
                            // taken directly.
                            if (scheduleTableName != null && importableScheduleTableNames.Contains(scheduleTableName)) {
                                autosarImporter.ScheduleTableToImport = scheduleTableName;
                            } else if (importableScheduleTableNames.Count > 1) {
                                using (ElementSelectionDlg dlg = new ElementSelectionDlg() { ElementNames = importableScheduleTableNames, Text = autosarImporter.SelectScheduleTableDialogTitle, DescriptionText = autosarImporter.SelectScheduleTableDialogDescriptionText }) {
                                    if (appMainForm.Icon != null) {
                                        dlg.Icon = appMainForm.Icon;
                                    }
                                    if (xtraForm != null) {
                                        dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                                    }
                                    DialogResult result = dlg.ShowDialog();
                                    if (result != DialogResult.OK) {
                                        errorText = string.Empty;
                                        return result; // user aborted
                                    }
                                    autosarImporter.ScheduleTableToImport = dlg.SelectedElement;
                                }
                            } else {
                                autosarImporter.ScheduleTableToImport = importableScheduleTableNames[0];
                            }
                        } finally {
                            appMainForm.Cursor = Cursors.WaitCursor;
                            if (this.progress == null) {
                                this.progress = IPEThreadedProgressDialog.AcquireInstance();
                                if (this.progress != null) {
                                    this.progress.AbortButtonEnabled = false;
                                    this.progress.Caption = GetImporterProgressCaption();
                                    this.progress.Delay = 0;
                                    this.progress.Maximum = 0;
                                    this.progress.StatusTextLinesCount = 1;
                                    this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                                    if (xtraForm != null) {
                                        this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                                    }
                                    this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                                }
                            }
                        }
                    }
                }
            }

            errorText = string.Empty;
            return DialogResult.OK;
        }

        /// <summary>
        /// Returns the transport-layer name the model uses for this file. The first model ECU whose
        /// A2LFile equals the file name (without directory) is taken; among its protocols, the
        /// first XCP protocol of the type given by SelectedProtocol with a non-empty layer name
        /// supplies the result. The result is empty when there is no ECU list, no ECU from the file
        /// or no matching protocol, which includes any non-XCP SelectedProtocol.
        /// </summary>
        private string SelectedTransportLayer(string fileName) {
            // layer selection for xcp based protocols
            if (this.BusConnector.EcuList == null) {
                return string.Empty;
            }

            // search for the proper ecu
            IEcu usedEcu = null;
            FileInfo fInfo = new FileInfo(fileName);

            foreach (IEcu ecu in this.BusConnector.EcuList) {
                if (ecu.A2LFile.Equals(fInfo.Name)) {
                    usedEcu = ecu;
                    break;
                }
            }

            if (usedEcu == null) {
                return string.Empty;
            }

            // search for the protocol
            string usedLayer = string.Empty;
            foreach (IProtocol proto in usedEcu.Protocols) {
                switch (this.SelectedProtocol) {
                    case ProtocolTypes.XCPonCAN:
                        IXcpProtocolCan xcpCan = proto as IXcpProtocolCan;
                        if (xcpCan != null) {
                            usedLayer = xcpCan.TransportLayerName;
                        }
                        break;
                    case ProtocolTypes.XCPonCANFD:
                        IXcpProtocolCanFd xcpCanFd = proto as IXcpProtocolCanFd;
                        if (xcpCanFd != null) {
                            usedLayer = xcpCanFd.TransportLayerName;
                        }
                        break;
                    case ProtocolTypes.XCPonFlexRay:
                        IXcpProtocolFlexRay xcpFr = proto as IXcpProtocolFlexRay;
                        if (xcpFr != null) {
                            usedLayer = xcpFr.TransportLayerName;
                        }
                        break;
                    case ProtocolTypes.XCPonTCP:
                        IXcpProtocolTcp xcpTcp = proto as IXcpProtocolTcp;
                        if (xcpTcp != null) {
                            usedLayer = xcpTcp.TransportLayerName;
                        }
                        break;
                    case ProtocolTypes.XCPonTCPfx:
                        IXcpProtocolIxxatFlexRay xcpIxFr = proto as IXcpProtocolIxxatFlexRay;
                        if (xcpIxFr != null) {
                            usedLayer = xcpIxFr.TransportLayerName;
                        }
                        break;
                    case ProtocolTypes.XCPonUDP:
                        IXcpProtocolUdp xcpUdp = proto as IXcpProtocolUdp;
                        if (xcpUdp != null) {
                            usedLayer = xcpUdp.TransportLayerName;
                        }
                        break;
                }
                // An empty name from one protocol does not stop the search; the next protocol is
                // tried.
                if (!string.IsNullOrEmpty(usedLayer)) {
                    return usedLayer;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Selects in the importer the layer the model already uses for the file; false leaves the
        /// choice to the caller.
        /// </summary>
        private bool DetectSelectedTransportLayer(string fileName, ASAP2Importer.ASAP2Importer a2lImporter) {
            // layer selection for xcp based protocols
            string usedLayer = this.SelectedTransportLayer(fileName);
            if (string.IsNullOrEmpty(usedLayer)) {
                return false;
            }
            a2lImporter.SetSelectedLayerName(this.SelectedProtocol, usedLayer);
            return true;
        }

        /// <summary>
        /// Shows the import dialog for the prepared signals and, on OK, transfers the chosen ones
        /// into the model. Signals are first filtered by the data types the connector supports, and
        /// if none remain an ApplicationException is thrown. Any dialog result other than OK is
        /// returned without touching the model.
        /// </summary>
        private DialogResult OpenImportDialog(System.Windows.Forms.Form appMainForm,
            List<IImportDialogSignal> importedSignalList, System.Windows.Forms.Cursor oldCursor,
            double defaultSampleRate, string fileName, bool clear) {

            // Only inactive signals are switched to split arrays, and only those whose SplitArray
            // already has a value.
            if (this.AlwaysSplitArraySignals) {
                foreach (IImportDialogSignal signal in importedSignalList) {
                    if (!signal.Active) {
                        if (signal.SplitArray.HasValue) {
                            signal.SplitArray = true;
                        }
                    }
                }
            }

            using (ImportDialog importDlg = new ImportDialog(this)) {
                // Exposed for CloseDialog while the dialog runs.
                this.ImportDialog = importDlg;

                importDlg.HelpFilesPath = ApplicationSettings.HelpPath;

                if (appMainForm.Icon != null) {
                    importDlg.Icon = appMainForm.Icon;
                }

                // Sample intervals and dynamic DAQ-list limits already in the model replace the
                // freshly imported values before the dialog shows them.
                AdaptPollingAndAngularSyncDaqListSampleRates();

                List<IImportDialogSignal> filteredSignals = new List<IImportDialogSignal>();

                ICollection<DataType> supportedDataTypes = this.BusConnector.GetSupportedDataTypes(importedSignalList[0].ProtocolType);
                bool pollingAllowed = false;
                bool canAvailable = false;
                bool supportsXcpMeasurement = false;

                // The flags below are derived from the protocol of the first signal: CCP sets
                // supportsXcpMeasurement, and the XCP transports set canAvailable.
                if (importedSignalList.Count > 0) {
                    switch (importedSignalList[0].ProtocolType) {
                        case ProtocolTypes.CCP:
                            supportsXcpMeasurement = true;
                            break;
                        case ProtocolTypes.XCPonCAN:
                        case ProtocolTypes.XCPonFlexRay:
                        case ProtocolTypes.XCPonUDP:
                        case ProtocolTypes.XCPonTCP:
                        case ProtocolTypes.XCPonCANFD:
                            canAvailable = true;
                            break;
                    }

                    CharacteristicSupport charSupport = this.BusConnector.SupportsCharacteristics(importedSignalList[0].ProtocolType);
                    // Polling is allowed when characteristics are ignored or handled as
                    // characteristics, and the connector has at least one polling DAQ list for
                    // this protocol.
                    if (charSupport == CharacteristicSupport.Ignore || charSupport == CharacteristicSupport.AsCharacteristic) {
                        pollingAllowed = (this.BusConnector.NumberOfPollingDaqLists(importedSignalList[0].ProtocolType) > 0);
                    }

                    // As a last test, polling counts as allowed when the factory can create a CCP
                    // or XCP characteristic signal; a null result keeps it off.
                    if (!pollingAllowed && charSupport == CharacteristicSupport.Ignore) {
                        // if neither POLLING nor CHARACTERISTICS is allowed then it is still possible for cal-rams
                        ISignal parameterSignal = null;
                        if (supportsXcpMeasurement) {
                            parameterSignal = this.Factory.CreateCcpSignal(ImportedSignalType.Characteristic);
                        } else if (canAvailable) {
                            parameterSignal = this.Factory.CreateXcpSignal(ImportedSignalType.Characteristic);
                        }
                        pollingAllowed = (parameterSignal != null);
                    }
                }

                // TEXT signals pass for DLT, when polling is allowed, or when the protocol is
                // neither CCP nor XCP; other supported types always pass. An unsupported signal is
                // dropped unless it is UNDEFINED and the connector supports BLOCK, in which case
                // it is changed to BLOCK and kept. For example, an UNDEFINED signal on a connector
                // that lists BLOCK enters the dialog as BLOCK.
                foreach (IImportDialogSignal signal in importedSignalList) {
                    if (supportedDataTypes.Contains(signal.DataType)) {
                        if (signal.DataType == DataType.TEXT) {
                            if (signal.ProtocolType == ProtocolTypes.DltTcp ||
                                signal.ProtocolType == ProtocolTypes.DltUdp) {
                                filteredSignals.Add(signal);
                            } else if (pollingAllowed) {
                                filteredSignals.Add(signal);
                            } else {
                                if (!supportsXcpMeasurement && !canAvailable) {
                                    filteredSignals.Add(signal);
                                }
                            }
                        } else {
                            filteredSignals.Add(signal);
                        }
                    } else if (signal.DataType == DataType.UNDEFINED && supportedDataTypes.Contains(DataType.BLOCK)) {
                        // convert unknown data types to uint8 arrays and handle them here
                        ((ImportedSignal)signal).DataType = DataType.BLOCK;
                        filteredSignals.Add(signal);
                    }
                }

                if (filteredSignals.Count < 1) {
                    throw new ApplicationException(string.Format(Properties.Resources.ERROR_NO_SIGNAL_FOUND_IN_FILE, fileName));
                }

                // Project data come from the first imported ECU; EcuCount records how many ECUs
                // were imported.
                ProjectAndEcuProperties project = new ProjectAndEcuProperties(
                    this.Importer.ImportedEcuList[0], filteredSignals, defaultSampleRate, this) {
                    EcuCount = this.Importer.ImportedEcuList.Count,
                    ProjectNumber = this.Importer.ProjectNumber,
                    ProjectVersion = this.Importer.ProjectVersion,
                    ProjectComment = this.Importer.ProjectComment,
                    SourceFilename = fileName,
                    Connector = this.BusConnector
                };

                // Project and module names exist only for A2L files and stay empty otherwise.
                ASAP2Importer.ASAP2Importer importer = this.Importer as ASAP2Importer.ASAP2Importer;
                project.ProjectName = importer != null ? importer.ProjectName : string.Empty;
                project.ModuleName = importer != null ? importer.ModuleIdentifier : string.Empty;

                importDlg.Project = project;

                DevExpress.XtraEditors.XtraForm xtraForm = appMainForm as DevExpress.XtraEditors.XtraForm;
                if (xtraForm != null) {
                    importDlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                }

                DialogResult importDlgRes = importDlg.ShowDialog();

                // Cancel, or any other result, leaves the model unchanged.
                if (importDlgRes != DialogResult.OK) {
                    return importDlgRes;
                }

                #region -- Show Progress -- 

                // Counts the entries to be created: one per selected signal, plus one per status,
                // FMI or OC flag on a J1939 signal, counted whether or not that signal is
                // selected. Three selected J1939 signals with status and FMI flags give 3 + 6 = 9.
                int total = 0;

                foreach (IImportDialogSignal impSignal in this.signalList.AllSignals) {
                    if (impSignal.Selected) {
                        total++;
                    }

                    if (impSignal is IJ1939Signal) {
                        if (impSignal.CreateStatusSignal) {
                            total++;
                        }

                        if (impSignal.CreateFMISignal) {
                            total++;
                        }

                        if (impSignal.CreateOcSignal) {
                            total++;
                        }
                    }
                }

                // With clear set, an empty selection returns OK without clearing anything;
                // otherwise the connector is cleared before the transfer.
                if (clear) {
                    if (total < 1) {
                        return DialogResult.OK;
                    } else {
                        this.BusConnector.EditClear();
                    }
                }

                try {
                    appMainForm.Cursor = Cursors.WaitCursor;
                    this.progress = IPEThreadedProgressDialog.AcquireInstance();
                    if (this.progress != null) {
                        this.progress.AbortButtonEnabled = false;
                        this.progress.Caption = GetImporterProgressCaption();
                        this.progress.Delay = 1000;
                        // One progress step per 500 entries, with at least 1.
                        this.progress.Maximum = Math.Max(total / 500, 1);
                        this.progress.StepValue = 0;
                        this.progress.StatusTextLinesCount = 1;
                        if (xtraForm != null) {
                            this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                        }
                        this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                    }

                    // Stored in the field, so the setting stays on this instance after the import;
                    // the synchronization entry points set their own value.
                    this.missingSignalHandling = MissingSignalHandling.RemoveMissingSignals;
                    this.ChangeProtocolType = false;
                    // The third argument comes from the dialog's DAQ-list option.
                    this.TransferSelectedSignalsToModel(true, false, importDlg.ConfigViaDaqLists, false);
                } finally {
                    if (this.progress != null) {
                        this.progress.ReleaseInstance();
                    }
                    appMainForm.Cursor = oldCursor;
                    this.progress = null;
                }
                #endregion
            }
            return DialogResult.OK;
        }

        private DialogResult OpenPdxImportDialog(System.Windows.Forms.Form appMainForm,
            System.Windows.Forms.Cursor oldCursor, string fileName) {

            PDXImporter.PDXImporter importer = (PDXImporter.PDXImporter)this.Importer;
            IEcu ecu = this.Importer.ImportedEcuList[0];

            IUdsProtocol udsProto = null;
            foreach (object protocol in ecu.Protocols) {
                udsProto = protocol as IUdsProtocol;
                if (udsProto != null) {
                    break;
                }
            }
            if (udsProto == null) {
                return DialogResult.Cancel;
            }

            List<IDiagnosticJob> availableJobs = new List<IDiagnosticJob>();
            foreach (IDiagnosticJob jb in importer.ImportableJobs) {
                availableJobs.Add(jb);
            }

            List<IDiagnosticJobSequence> jobSequencesToAdd = new List<IDiagnosticJobSequence>();
            foreach (IDiagnosticJobSequence seq in udsProto.DiagnosticUnit.JobSequenceList) {
                if (seq != udsProto.DiagnosticUnit.InitSequence &&
                    seq != udsProto.DiagnosticUnit.DeinitSequence &&
                    seq != udsProto.DiagnosticUnit.SignOfLifeSequence) {
                    ImportedDiagnosticJobSequence newSeq = ImportHandlerNoUi.CloneExistingJobSequence(seq, availableJobs);
                    jobSequencesToAdd.Add(newSeq);
                }
            }

            #region --Element-Selection----------------------------------------
            using (JobSequencesDialog dlg = new JobSequencesDialog()) {
                dlg.Init(fileName, ProtocolTypes.UDS, jobSequencesToAdd, availableJobs, this.Factory);
                dlg.Text = Properties.Resources.DIALOG_CAPTION_IMPORT_PDX;
                if (this.BusConnector != null && !string.IsNullOrEmpty(this.BusConnector.Name)) {
                    dlg.Text += ": " + this.BusConnector.Name;
                }

                dlg.Icon = appMainForm.Icon;
                DevExpress.XtraEditors.XtraForm xtraForm = appMainForm as DevExpress.XtraEditors.XtraForm;
                if (xtraForm != null) {
                    dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                }
                if (dlg.ShowDialog(appMainForm) != DialogResult.OK) {
                    return DialogResult.Cancel; // user aborted
                }

                IDiagnostic diagnosticUnit = udsProto.DiagnosticUnit;
                diagnosticUnit.JobSequenceList.Clear();

                if (diagnosticUnit.InitSequence != null) {
                    diagnosticUnit.JobSequenceList.Add(diagnosticUnit.InitSequence);
                }
                if (diagnosticUnit.DeinitSequence != null) {
                    diagnosticUnit.JobSequenceList.Add(diagnosticUnit.DeinitSequence);
                }
                if (diagnosticUnit.SignOfLifeSequence != null) {
                    diagnosticUnit.JobSequenceList.Add(diagnosticUnit.SignOfLifeSequence);
                }

                foreach (IDiagnosticJobSequence seq in jobSequencesToAdd) {
                    diagnosticUnit.JobSequenceList.Add(seq);
                }
            #endregion

                try {
                    appMainForm.Cursor = Cursors.WaitCursor;
                    this.progress = IPEThreadedProgressDialog.AcquireInstance();
                    if (this.progress != null) {
                        this.progress.AbortButtonEnabled = false;
                        this.progress.Caption = GetImporterProgressCaption();
                        this.progress.Delay = 1000;
                        int signalCount = this.Importer.ProtocolSignalCount(ProtocolTypes.UDS);
                        this.progress.Maximum = Math.Max(signalCount / 10, 1);
                        this.progress.StepValue = 0;
                        this.progress.StatusTextLinesCount = 1;
                        if (xtraForm != null) {
                            this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                        }
                        this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                    }

                    this.TransferImportedJobsToModel(true, true);
                } finally {
                    if (this.progress != null) {
                        this.progress.ReleaseInstance();
                    }
                    if (appMainForm != null) {
                        appMainForm.Cursor = oldCursor;
                    }
                    this.progress = null;
                }
            }

            return DialogResult.OK;
        }

        /// <summary>
        /// Finds the model ECU for an imported one by exact A2LFile match. Diagnostic importers
        /// additionally need the same Name (ordinal comparison); a same-file ECU with another name
        /// is skipped and the search continues. Other importers take the first same-file ECU.
        /// </summary>
        private IEcu FindEcuInModel(IEcu importedEcu) {
            IEcu oldEcu = null;

            if (this.BusConnector.EcuList != null) {
                foreach (IEcu ecu in this.BusConnector.EcuList) {
                    if (ecu.A2LFile == importedEcu.A2LFile) {
                        oldEcu = ecu;
                        if (this.Importer is DiagnosticImporter.DiagnosticImporter) {
                            if (oldEcu.Name.Equals(importedEcu.Name, StringComparison.Ordinal)) {
                                break;
                            }
                            oldEcu = null;
                        } else {
                            break;
                        }
                    }
                }
            }
            return oldEcu;
        }

        /// <summary>
        /// Returns the first CCP protocol of the ECU, or null when it has none or no protocol
        /// collection.
        /// </summary>
        private ICcpProtocol FindCcpProtocolInModel(IEcu ecu) {
            if (ecu.Protocols != null) {
                foreach (object o in ecu.Protocols) {
                    ICcpProtocol ccpProto = o as ICcpProtocol;
                    if (ccpProto != null) {
                        return ccpProto;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Null when the model protocol has no DAQ lists; otherwise FindMatchingCcpDaqList does the
        /// matching.
        /// </summary>
        private ICcpDaqList FindCcpDaqListInModel(ICcpProtocol ccpProto, ICcpDaqList importedDaqList) {
            if (ccpProto.DaqLists == null) {
                return null;
            }
            return ImportHandlerNoUi.FindMatchingCcpDaqList(importedDaqList, ccpProto.DaqLists);
        }

        /// <summary>
        /// Returns the first XCP protocol of the ECU, or null.
        /// </summary>
        private IXcpProtocol FindXcpProtocolInModel(IEcu ecu) {
            if (ecu.Protocols != null) {
                foreach (object o in ecu.Protocols) {
                    IXcpProtocol xcpProto = o as IXcpProtocol;
                    if (xcpProto != null) {
                        return xcpProto;
                    }
                }
            }
            return null;
        }

        private IXcpDaqList FindXcpDaqListInModel(IXcpProtocol xcpProto, IXcpDaqList importedDaqList) {
            if (xcpProto.DaqListList == null) {
                return null;
            }
            return ImportHandlerNoUi.FindMatchingXcpDaqList(importedDaqList, xcpProto.DaqListList);
        }

        /// <summary>
        /// Copies settings from the model's DAQ lists onto matching imported ones. For CCP and XCP
        /// this is the sample interval of polling and angular-sync lists; for dynamic XCP lists it
        /// is also MaxOdt and MaxOdtEntries. Imported ECUs without a model counterpart keep their
        /// imported values.
        /// </summary>
        private void AdaptPollingAndAngularSyncDaqListSampleRates() {
            foreach (IEcu importedEcu in this.signalList.EcuList) {
                IEcu oldEcu = this.FindEcuInModel(importedEcu);
                if (oldEcu != null) {
                    foreach (IProtocol protocol in importedEcu.Protocols) {
                        ICcpProtocol ccpProto = protocol as ICcpProtocol;
                        if (ccpProto != null) {
                            ICcpProtocol oldProto = this.FindCcpProtocolInModel(oldEcu);
                            // continue ends this protocol's iteration, skipping the XCP check
                            // below as well.
                            if (oldProto == null) {
                                continue;
                            }
                            foreach (ICcpDaqList importedDaqList in ccpProto.DaqLists) {
                                ICcpDaqList oldDaqList = this.FindCcpDaqListInModel(oldProto, importedDaqList);
                                if (oldDaqList != null) {
                                    if ((oldDaqList.DaqType == DaqType.Polling) || (oldDaqList.DaqType == DaqType.AngularSync)) {
                                        importedDaqList.SampleInterval = oldDaqList.SampleInterval;
                                    }
                                }
                            }
                        }

                        IXcpProtocol xcpProto = protocol as IXcpProtocol;
                        if (xcpProto != null) {
                            IXcpProtocol oldProto = this.FindXcpProtocolInModel(oldEcu);
                            if (oldProto != null) {
                                foreach (IXcpDaqList importedDaqList in xcpProto.DaqListList) {
                                    IXcpDaqList oldDaqList = this.FindXcpDaqListInModel(oldProto, importedDaqList);
                                    if (oldDaqList != null) {
                                        if ((oldDaqList.DaqType == DaqType.Polling) || (oldDaqList.DaqType == DaqType.AngularSync)) {
                                            importedDaqList.SampleInterval = oldDaqList.SampleInterval;
                                        }

                                        if (oldDaqList.IsDynamic) {
                                            importedDaqList.MaxOdt = oldDaqList.MaxOdt;
                                            importedDaqList.MaxOdtEntries = oldDaqList.MaxOdtEntries;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the importer's flags for the protocol to import: XCP on CAN from an A2L file takes
        /// the fake XCP protocol, as the handler without dialog does.
        /// </summary>
        private void SetupImporterFlags(ProtocolTypes protocol) {
            // Other protocols or importers leave the flag untouched; with UseFakeProtocols it may
            // already have been set before the prescan.
            if (protocol == ProtocolTypes.XCPonCAN && this.Importer is ASAP2Importer.ASAP2Importer) {
                ((ASAP2Importer.ASAP2Importer)this.Importer).ImportFakeXcpProtokoll = true;
            }
        }

        /// <summary>
        /// Asks for the XCP on CAN transport settings, seeding the dialog from the protocol, and
        /// throws OperationCanceledException on cancel. On OK the values go to the protocol's
        /// TransportLayer, cast to ImportedProtocolXcpOnCan, with a maximum bus load of 90.
        /// </summary>
        private static void AskForXcpOnCanTransportLayerProperties(System.Windows.Forms.Form form, ImportedProtocolXcpOnCan proto) {
            using (XcpOnCanFdTransLayerProps dlg = new XcpOnCanFdTransLayerProps {
                Version = proto.Version,
                Baudrate = proto.Baudrate,
                CanIdMaster = proto.CanIDMaster,
                CanIdSlave = proto.CanIDSlave,
                MaxDlcRequired = proto.MaxDlcRequired
            }) {
                if (form is DevExpress.XtraEditors.XtraForm) {
                    dlg.AdaptToSkin(CommonSkins.GetSkin(((DevExpress.XtraEditors.XtraForm)form).LookAndFeel));
                }

                if (dlg.ShowDialog() != DialogResult.OK) {
                    throw new OperationCanceledException(Properties.Resources.WARNING_USER_ABORTED);
                }

                //For XCP 1.1 we need the transport layer to set msg ID
                ImportedProtocolXcpOnCan canProto = (ImportedProtocolXcpOnCan)proto.TransportLayer;
                // The version is written through the transport-layer interface; the other values
                // go through the cast object.
                proto.TransportLayer.TransportLayerVersion = dlg.Version;
                canProto.Baudrate = dlg.Baudrate;
                canProto.CanIDMaster = dlg.CanIdMaster;
                canProto.CanIDSlave = dlg.CanIdSlave;
                canProto.MaxDlcRequired = dlg.MaxDlcRequired;
                canProto.MaxBusLoad = 90d;

                // Each DAQ list except the angular-sync ones is treated as a CAN DAQ list. Lists
                // with CAN ID 0, or with the ID equal to proto.CanIDSlave, get the slave ID from
                // the dialog; for example, a list with ID 0 and a dialog slave ID of 0x7E9 ends
                // with 0x7E9. Lists with other IDs keep them.
                foreach (IXcpDaqList daqList in proto.DaqListList) {
                    if (daqList.DaqType != DaqType.AngularSync) {
                        IXcpDaqCan canDaqList = (IXcpDaqCan)daqList;
                        if (canDaqList.CanID == 0 || canDaqList.CanID == proto.CanIDSlave) {
                            canDaqList.CanID = canProto.CanIDSlave;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the CAN variant, but the dialog is seeded from the protocol object and the CAN
        /// FD timing values are copied as well.
        /// </summary>
        private static void AskForXcpOnCanFdTransportLayerProperties(System.Windows.Forms.Form form, ImportedProtocolXcpOnCanFd proto) {
            using (XcpOnCanFdTransLayerProps dlg = new XcpOnCanFdTransLayerProps(proto)) {
                if (form is DevExpress.XtraEditors.XtraForm) {
                    dlg.AdaptToSkin(CommonSkins.GetSkin(((DevExpress.XtraEditors.XtraForm)form).LookAndFeel));
                }

                if (dlg.ShowDialog() != DialogResult.OK) {
                    throw new OperationCanceledException(Properties.Resources.WARNING_USER_ABORTED);
                }

                ImportedProtocolXcpOnCanFd canFdProto = (ImportedProtocolXcpOnCanFd)proto.TransportLayer;

                proto.TransportLayer.TransportLayerVersion = dlg.Version;
                canFdProto.Baudrate = dlg.Baudrate;
                canFdProto.CanIDMaster = dlg.CanIdMaster;
                canFdProto.CanIDSlave = dlg.CanIdSlave;
                canFdProto.MaxDlcRequired = dlg.MaxDlcRequired;
                canFdProto.MaxBusLoad = 90d;

                canFdProto.FdTransferBaudrate = dlg.FdTransferBaudrate;
                canFdProto.FdMaxDlc = dlg.FdMaxDlc;
                canFdProto.FdMaxDlcRequired = dlg.FdMaxDlcRequired;
                canFdProto.FdSenderSamplePoint = dlg.FdSenderSamplePoint;
                canFdProto.FdBtlCycles = dlg.FdBtlCycles;
                canFdProto.FdReceiverSamplePoint = dlg.FdReceiverSamplePoint;
                canFdProto.FdSjw = dlg.FdSjw;
                canFdProto.FdSyncEdge = dlg.FdSyncEdge;
                canFdProto.FdTransceiverDelayCompensation = dlg.FdTransceiverDelayCompensation;

                foreach (IXcpDaqList daqList in proto.DaqListList) {
                    if (daqList.DaqType != DaqType.AngularSync) {
                        IXcpDaqCan canDaqList = (IXcpDaqCan)daqList;
                        if (canDaqList.CanID == 0 || canDaqList.CanID == proto.CanIDSlave) {
                            canDaqList.CanID = canFdProto.CanIDSlave;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up IPv6 support for XCP on TCP and hands over to the shared Ethernet prompt; the
        /// UDP variant below does the same for XCP on UDP.
        /// </summary>
        private void AskForXcpOnTcpTransportLayerProperties(System.Windows.Forms.Form form, ImportedProtocolXcpOnTcp proto) {
            bool supportsIPv6 = this.BusConnector.SupportsEthernetIpV6(ProtocolTypes.XCPonTCP);
            AskForXcpOnUdpTransportLayerProperties(form, proto, ProtocolTypes.XCPonTCP, supportsIPv6);
        }

        private void AskForXcpOnUdpTransportLayerProperties(System.Windows.Forms.Form form, ImportedProtocolXcpOnUdp proto) {
            bool supportsIPv6 = this.BusConnector.SupportsEthernetIpV6(ProtocolTypes.XCPonUDP);
            AskForXcpOnUdpTransportLayerProperties(form, proto, ProtocolTypes.XCPonUDP, supportsIPv6);
        }

        /// <summary>
        /// Shared Ethernet prompt, which throws OperationCanceledException on cancel. The protocol
        /// object must match protoType; a mismatch, or a type other than TCP or UDP, returns
        /// without writing anything.
        /// </summary>
        private static void AskForXcpOnUdpTransportLayerProperties(System.Windows.Forms.Form form, IProtocol proto, ProtocolTypes protoType, bool supportsIPv6) {
            using (XcpOnEthernetTransLayerProps dlg = new XcpOnEthernetTransLayerProps(protoType, proto)) {
                dlg.SupportsIPv6 = supportsIPv6;

                if (form is DevExpress.XtraEditors.XtraForm) {
                    dlg.AdaptToSkin(CommonSkins.GetSkin(((DevExpress.XtraEditors.XtraForm)form).LookAndFeel));
                }

                if (dlg.ShowDialog() != DialogResult.OK) {
                    throw new OperationCanceledException(Properties.Resources.WARNING_USER_ABORTED);
                }

                IXcpProtocolEthernet netProto = null;
                switch (protoType) {
                    case ProtocolTypes.XCPonUDP:
                        ImportedProtocolXcpOnUdp importedUdpProto = proto as ImportedProtocolXcpOnUdp;
                        if (importedUdpProto == null) {
                            return;
                        }
                        netProto = (ImportedProtocolXcpOnUdp)importedUdpProto.TransportLayer;
                        importedUdpProto.TransportLayer.TransportLayerVersion = dlg.Version;
                        break;
                    case ProtocolTypes.XCPonTCP:
                        ImportedProtocolXcpOnTcp importedTcpProto = proto as ImportedProtocolXcpOnTcp;
                        if (importedTcpProto == null) {
                            return;
                        }
                        netProto = (ImportedProtocolXcpOnTcp)importedTcpProto.TransportLayer;
                        importedTcpProto.TransportLayer.TransportLayerVersion = dlg.Version;
                        break;
                }

                if (netProto == null) {
                    return;
                }

                netProto.DestPort = dlg.DestPort;
                netProto.HostName = dlg.HostName;
                // MediaType is fixed to Auto, whatever the dialog showed.
                netProto.MediaType = MediaType.Auto;

                if (!string.IsNullOrEmpty(dlg.DestIpAddress)) {
                    netProto.DestIpAddress = dlg.DestIpAddress;
                    string[] ipBytes = netProto.DestIpAddress.Split('.');
                    netProto.SrcIpAddress = ipBytes[0] + "." + ipBytes[1] + "." + ipBytes[2] + "." + 254; // Ip4 default
                } else {
                    // An empty destination clears both IPv4 addresses.
                    netProto.DestIpAddress = string.Empty;
                    netProto.SrcIpAddress = string.Empty;
                }
                netProto.IpAddressType = dlg.IpAddressType;

                if (!string.IsNullOrEmpty(dlg.DestIPv6Address)) {
                    netProto.DestIPv6Address = dlg.DestIPv6Address;
                    // IPv6 gets the same treatment on its last byte, but only when the address
                    // parses to 16 bytes; otherwise the source address stays empty.
                    byte[] byteAddress = NetworkHelper.StringToIPv6Number(netProto.DestIPv6Address);
                    if (byteAddress != null && byteAddress.Length == 16) {
                        byteAddress[15] = 254; // Ip 6 default
                        netProto.SrcIPv6Address = NetworkHelper.IPv6NumberToString(byteAddress);
                    } else {
                        netProto.SrcIPv6Address = string.Empty;
                    }
                } else {
                    netProto.DestIPv6Address = string.Empty;
                    netProto.SrcIPv6Address = string.Empty;
                }
            }
        }

        private void SetXcpOnFlexRayFallbackProperties(System.Windows.Forms.Form form, ImportedProtocolXcpOnFlexRay proto) {
            proto.SeedAndKeyFilename = String.Empty;
            proto.AddressGranularity = 0x01;
            proto.AddrExtensionType = 0x00;
            proto.ByteOrder = ((ASAP2Importer.ASAP2Importer)this.Importer).ModCommon.ByteOrder;
            proto.CmdTimeout = 2000;
            proto.DaqConfigType = 1; // dynamic
            proto.GranularityOdtEntrySizeDaq = 0x01;
            proto.IdentificationFieldType = 0x00;
            proto.InitSlave = false;
            proto.MaxCto = 0x40;
            proto.MaxDaq = 0x00; // dynamic
            proto.MaxDto = 0x40;
            proto.MaxEventChannel = 0x0A;
            proto.MaxOdtEntrySizeDaq = 0x07;
            proto.MinDaq = 0x00;
            proto.OptimizationType = 0x00; // OM_DEFAULT
            proto.OptionalCmdList = new byte[] { 199, 211, 213, 214, 220, 221, 222, 223, 224, 225, 226, 227, 228, 234,
                235, 237, 238, 239, 240, 242, 243, 244, 245, 246, 247, 249, 250, 251 };
            proto.OverloadIndicationType = 0x01; // with identification field
            proto.PidOffSupported = false;
            proto.PrescalerSupported = false;
            proto.ResumeOn = false;
            proto.ResumeOnSupported = false;
            proto.SlaveInitData = new byte[0];
            proto.SlaveInitDataAddress = 0x00;
            proto.SlaveInitDataAdrExtension = 0x00;
            proto.TimeStampFixed = true;
            proto.TimeStampResolution = DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_1US;
            proto.TimeStampSize = 4;
            proto.TimeStampTicks = 1;
            proto.UseEpk = false;
            proto.UseNoValueTimeout = false;
            proto.Version = 0x0100;
            proto.WaitTimeAfterError = 0x0000;
            proto.OptionalLevel1CmdList = new byte[] { };
            proto.StoreDaqSupported = false;
        }

        /// <summary>
        /// Synchronizes the signals of the model with the signals of the new file.
        /// </summary>
        /// <returns>DialogResult</returns>
        private DialogResult SynchronizeSignalsFromFileInternal(string oldFileName, string newFileName,
            SyncDialogMode mode, System.Windows.Forms.Form appMainForm, out List<ISignal> missingSignals, bool changeEcuVariant) {

            // Does the synchronization proper; the outer overload has already set the wait cursor
            // and started the progress dialog. It detects the protocols to synchronize and decides
            // whether the A2L transport layer changed. It can choose the PDX variant, A2L layer or
            // LDF element again, collects the import and missing signals, shows or skips the
            // SynchronizationDialog, transfers, and then restores or disables the missing signals
            // and warns. A missing new file returns Ignore with an empty list before anything is
            // initialised. Errors are reported as fatal and rethrown, and a dialog cancel returns
            // its result with missingSignals empty.
            if (this.BusConnector == null) {
                throw new ApplicationException("INTERNAL ERROR: Connector not specified.");
            }

            if (this.Factory == null) {
                throw new ApplicationException("INTERNAL ERROR: AcquisitionFactory not specified.");
            }

            if (string.IsNullOrEmpty(oldFileName)) {
                throw new ApplicationException("INTERNAL ERROR: Old FileName not specified.");
            }

            if (string.IsNullOrEmpty(newFileName)) {
                throw new ApplicationException("INTERNAL ERROR: New FileName not specified.");
            }

            if (!File.Exists(newFileName)) {
                missingSignals = new List<ISignal>();
                return DialogResult.Ignore;
            }

            bool useServices = this.Factory.CreateDiagnosticJobParameterSignal() != null;
            this.signalList = new ImportedSignalList(this.BusConnector, useServices);

            // Init and the handler subscription happen after the file check, so the early return
            // needs no cleanup.
            this.Importer.Init(newFileName, this.BusConnector, this.signalList);
            this.Importer.ErrorMessageHandler += new EventHandler<MessageEventArgs>(this.ImporterErrorMessageHandler);
            this.Importer.ProgressHandler += new EventHandler<EventArgs>(this.ImporterProgressHandler);

            DevExpress.XtraEditors.XtraForm xtraForm = appMainForm as DevExpress.XtraEditors.XtraForm;

            // Stored for the selection helpers and for DetectTransportLayerForSynchronization,
            // which read the form from this field.
            this.applicationForm = appMainForm;

            DialogResult dlgResult = DialogResult.OK;
            System.Windows.Forms.Cursor oldCursor = this.applicationForm.Cursor;
            try {
                // Filled by PrepareSynchronizeSignalsFromFile and used by
                // MoveSignalsToDestinationMessages when synchronizing by name.
                Dictionary<ISignal, ISignal> signalReplaceList = new Dictionary<ISignal,ISignal>();

                // Goal: Get proto we need to sync
                ProtocolTypes protos = this.DetectProtocolsToSynchronize(oldFileName, changeEcuVariant);

                // DetectProtocolsToSynchronize may return several bits; the XCP switches below
                // match only when protos is exactly one XCP transport.
                this.SetProtocolToSynchronize(protos);

                PDXImporter.PDXImporter pdxImporter = this.Importer as PDXImporter.PDXImporter;
                ASAP2Importer.ASAP2Importer a2lImporter =
                    this.Importer as ASAP2Importer.ASAP2Importer;
                LdfImporter.LdfImporter ldfImporter = this.Importer as LdfImporter.LdfImporter;

                // Cleared here; within this method only the A2L branch below sets it, when the CAN
                // flavour or the layer's protocol changes.
                this.ChangeProtocolType = false;

                bool isA2lTransportLayerChange = false;

                #region --Transport-Layer for A2L-CAN-------------------------------------

                // Decides whether the model's transport layer still exists under the same protocol
                // in the new file. The proposed layer is looked up among the importable names:
                // absent, or present under another protocol name, counts as a change. For example,
                // a layer the model uses with XCP on CAN that the new file lists under XCP on CAN
                // FD is a change, which later opens the layer dialog, even without
                // changeEcuVariant, when more than one layer is offered.
                if (a2lImporter != null) {
                    switch (protos) {
                        case ProtocolTypes.XCPonCAN:
                        case ProtocolTypes.XCPonCANFD:
                        case ProtocolTypes.XCPonFlexRay:
                        case ProtocolTypes.XCPonTCPfx:
                        case ProtocolTypes.XCPonTCP:
                        case ProtocolTypes.XCPonUDP:
                            this.SelectedProtocol = protos;

                            string proposedLayer = this.SelectedTransportLayer(oldFileName);
                            string selectedProtoName = new EProtocolToString(this.SelectedProtocol, 0).ToString();

                            // When the file offers both CAN flavours their names are gathered
                            // together, so a move between them can be detected.
                            if ((this.Importer.AvailableProtocols & (ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD)) ==
                                (ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD)) {
                                a2lImporter.CollectTransportLayerInstanceNames(ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD);
                            } else {
                                a2lImporter.CollectTransportLayerInstanceNames(protos);
                            }
                            a2lImporter.ClearSelectedLayerNames();

                            Dictionary<string, string> importableTransportLayerNames = this.GetImportableTransportLayerNames(a2lImporter);

                            string txtProto = string.Empty;
                            // The dictionary maps each layer name to a protocol display text,
                            // which is compared with the text for SelectedProtocol.
                            if (importableTransportLayerNames.TryGetValue(proposedLayer, out txtProto)) {
                                if (txtProto != selectedProtoName) {
                                    isA2lTransportLayerChange = true;
                                }
                            } else {
                                isA2lTransportLayerChange = true;
                            }
                            break;
                    }
                }
                #endregion

                #region --Change the ECU-Variant-----------------------------------------

                if (pdxImporter != null) {
                    // The variant dialog appears only when a change is requested, the file has
                    // more than one variant and exactly one model ECU from this file lacks a
                    // diagnostic unit.
                    if (changeEcuVariant && pdxImporter.ImportableElements.Count > 1) {
                        List<IEcu> oldEcuVariants = this.CollectOldEcuVariantsFromPdx(oldFileName);
                        if (oldEcuVariants.Count == 1) {
                            dlgResult = this.SelectPdxVariantForSync(appMainForm, xtraForm, oldCursor, pdxImporter, protos, oldEcuVariants);
                            if (dlgResult != DialogResult.OK) {
                                // user abort
                                missingSignals = new List<ISignal>();
                                return dlgResult;
                            }
                        }
                    }

                    // Goal: Detect mandatory ecuKey
                    if (!this.DetectEcuForSynchronization(oldFileName)) {
                        // Without an ECU to synchronize against, the synchronization fails; the
                        // catch below reports the exception and rethrows it.
                        throw new ApplicationException(Properties.Resources.ERROR_NO_SIGNALS_FOUND_DURING_SYNC);
                    }
                } else if ((changeEcuVariant || isA2lTransportLayerChange) && a2lImporter != null) {
                    switch (protos) {
                        case ProtocolTypes.XCPonCAN:
                        case ProtocolTypes.XCPonCANFD:
                        case ProtocolTypes.XCPonFlexRay:
                        case ProtocolTypes.XCPonTCPfx:
                        case ProtocolTypes.XCPonTCP:
                        case ProtocolTypes.XCPonUDP:
                            this.SelectedProtocol = protos;

                            // Select/Change current layer for a2l import
                            if (this.SelectedProtocol == ProtocolTypes.XCPonCAN || this.SelectedProtocol == ProtocolTypes.XCPonCANFD) {
                                // If the model's CAN flavour is no longer offered but the other
                                // one is, the protocol switches to the offered one and
                                // ChangeProtocolType is set; for example, XCPonCAN in the model
                                // with only XCPonCANFD in the file selects XCPonCANFD.
                                if ((this.Importer.AvailableProtocols & (ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD)) != 0) {
                                    if ((this.Importer.AvailableProtocols & (ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD)) ==
                                        (ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD)) {
                                        a2lImporter.CollectTransportLayerInstanceNames(ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD);
                                    } else {
                                        if ((this.SelectedProtocol & this.Importer.AvailableProtocols) == ProtocolTypes.None) {
                                            protos = this.Importer.AvailableProtocols & (ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD);
                                            this.SelectedProtocol = protos;
                                            this.ChangeProtocolType = true;
                                        }
                                        a2lImporter.CollectTransportLayerInstanceNames(this.SelectedProtocol);
                                    }
                                } else {
                                    a2lImporter.CollectTransportLayerInstanceNames(this.SelectedProtocol);
                                }
                            } else {
                                a2lImporter.CollectTransportLayerInstanceNames(this.SelectedProtocol);
                            }
                            a2lImporter.ClearSelectedLayerNames();

                            Dictionary<string, string> importableTransportLayerNames = this.GetImportableTransportLayerNames(a2lImporter);
                            if (importableTransportLayerNames != null) {
                                // The layer dialog appears only for more than one layer; with one
                                // or none, nothing is chosen here.
                                if (importableTransportLayerNames.Count > 1) {
                                    string proposedLayer = this.SelectedTransportLayer(oldFileName);
                                    string selectedProtoName = new EProtocolToString(this.SelectedProtocol, 0).ToString();

                                    string selectedElement;
                                    dlgResult = this.SelectA2LTransportLayerForSync(appMainForm, xtraForm, oldCursor, a2lImporter, oldFileName, importableTransportLayerNames, new Tuple<string, string>(proposedLayer, selectedProtoName), out selectedElement);
                                    if (dlgResult != DialogResult.OK) {
                                        missingSignals = new List<ISignal>();
                                        return dlgResult;
                                    }

                                    // If SelectedProtocol differs from protos after the selection,
                                    // this is treated as a protocol change.
                                    if (protos != this.SelectedProtocol) {
                                        protos = this.SelectedProtocol;
                                        this.ChangeProtocolType = true;
                                    }
                                }
                            }
                            break;
                    }
                } else if (changeEcuVariant && ldfImporter != null && ldfImporter.ImportableElements.Count > 1) {
                    // always force change of element - even if it is empty
                    this.SelectedProtocol = protos;

                    // The out value receives the error text from SelectElementToImport.
                    string selectedElement;
                    string ecuKey = string.Empty;

                    //Diag or schedule tables are available for synchronization
                    dlgResult = this.SelectElementToImport(ldfImporter, newFileName, ecuKey, null, appMainForm, xtraForm, oldCursor, out selectedElement);
                    if (dlgResult != DialogResult.OK) {
                        missingSignals = new List<ISignal>();
                        return dlgResult;
                    }
                }
                #endregion

                // Get all missing signals (which are not selected by the importer)
                string missingSignalsText;
                // Returns the dialog signals and fills missingSignals with the model signals that
                // were not found, plus a text listing them for the final message.
                List<IImportDialogSignal> importSignals = this.PrepareSynchronizeSignalsFromFile(oldFileName, out missingSignals, out missingSignalsText, signalReplaceList, protos);

                #region -- Switch to DialogMode -- 

                // Records whether a progress dialog was running. If it was, its settings are saved
                // below so an identical one can be started after the dialog; otherwise the
                // defaults below are kept.
                bool cancelMainProgress = this.progress != null;
                bool oldAbortBt = false;
                string oldCaption = string.Empty;
                int oldDelay = 500;
                int oldMinTime = 500;
                string oldStatusText = string.Empty;
                int oldLinesCnt = 1;

                Dictionary<ISignal, bool> oldActiveStates = new Dictionary<ISignal, bool>();
                // Determined before the dialog, so the warning reflects the state before the
                // transfer.
                List<IDaqList> missingDaqLists = this.CheckForMissingDaqLists(importSignals);

                // Dialog mode: missing signals are made active, arrays are split when configured,
                // and the differing properties are collected for the dialog.
                if (mode != SyncDialogMode.NoDialog) {
                    if (cancelMainProgress) {
                        oldAbortBt = this.progress.AbortButtonEnabled;
                        oldCaption = this.progress.Caption;
                        oldDelay = this.progress.Delay;
                        oldMinTime = this.progress.MinDisplayTime;
                        oldStatusText = this.progress.StatusText;
                        oldLinesCnt = this.progress.StatusTextLinesCount;
                    }

                    // The previous active state of each missing signal is recorded, to be restored
                    // on cancel and after the transfer.
                    foreach (ISignal signal in missingSignals) {
                        oldActiveStates.Add(signal, signal.Active);
                        signal.Active = true;
                    }

                    // Unlike OpenImportDialog, every dialog signal with a SplitArray value is
                    // switched here, active or not.
                    if (this.AlwaysSplitArraySignals) {
                        foreach (IImportDialogSignal signal in importSignals) {
                            if (signal.SplitArray.HasValue) {
                                signal.SplitArray = true;
                            }
                        }
                    }

                    List<SynchronizingProperty> objectList = new List<SynchronizingProperty>();
                    // Filled with the properties whose old and new values differ.
                    this.InitObjectList(objectList);

                    using (SynchronizationDialog dlg = new SynchronizationDialog(objectList, this.ExportPath, RALVAZADefaultFileOpenDialog.UseStandardDialog)) {
                        // Released before the dialog whether or not differences exist; a new one
                        // is started further down from the saved settings.
                        if (cancelMainProgress) {
                            this.progress.ReleaseInstance();
                            this.progress = null;
                        }

                        if (dlg.ContainsDifferences) {
                            dlg.OldFileName = oldFileName;
                            dlg.NewFileName = newFileName;

                            if (appMainForm != null) {
                                dlg.Icon = appMainForm.Icon;
                            }

                            if (xtraForm != null) {
                                dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                            }

                            dlg.Opacity = 1; // first time must be visible
                            dlgResult = dlg.ShowDialog();
                            this.ExportPath = dlg.ExportPath;

                            // A cancel restores the active states, empties missingSignals and
                            // returns without transferring anything.
                            if (dlgResult != DialogResult.OK) {
                                // restore the previous state of the missing signals
                                foreach (ISignal signal in missingSignals) {
                                    signal.Active = oldActiveStates[signal];
                                }
                                missingSignals.Clear();
                                return dlgResult;
                            }

                            // Missing DAQ lists are only reported here; empty ones are not removed
                            // in dialog mode.
                            this.IssueMissingDaqListsWarning(missingDaqLists, false);
                        } else {
                            // With no differences there is no dialog, and Yes is returned at the
                            // end instead of OK.
                            dlgResult = DialogResult.Yes;
                        }
                    }
                } else {
                    // Without a dialog, empty missing DAQ lists are set to NotAssigned and
                    // reported, while lists still holding signals go to the important warnings.
                    this.IssueMissingDaqListsWarning(missingDaqLists, true);

                    // KeepSignals activates the missing signals for the transfer and
                    // RemoveMissingSignals deactivates them; DisableMissingSignals records nothing
                    // here and is handled after the transfer.
                    switch (this.missingSignalHandling) {
                        case MissingSignalHandling.KeepSignals:
                            foreach (ISignal signal in missingSignals) {
                                oldActiveStates.Add(signal, signal.Active);
                                signal.Active = true;
                            }
                            break;
                        case MissingSignalHandling.RemoveMissingSignals:
                            foreach (ISignal signal in missingSignals) {
                                oldActiveStates.Add(signal, signal.Active);
                                signal.Active = false;
                            }
                            break;
                    }
                }
                #endregion

                // The progress size covers the active import signals plus all missing signals, at
                // one step per 500: 900 active and 200 missing give 1100 / 500 = 2.
                int total = 0;
                foreach (IImportDialogSignal signal in importSignals) {
                    if (signal.Active) {
                        total++;
                    }
                }
                total += missingSignals.Count;

                if (this.progress != null) {
                    this.progress.Maximum = Math.Max(total / 500, 1);
                    this.progress.StepValue = 0;
                } else if (cancelMainProgress) {                    
                    // Reached when the progress dialog was released for the synchronization
                    // dialog: a new one starts with the saved settings. When none was running
                    // before, the transfer runs without one.
                    this.progress = IPEThreadedProgressDialog.AcquireInstance();
                    this.progress.Maximum = Math.Max(total / 500, 1);
                    this.progress.StepValue = 0;
                    this.progress.AbortButtonEnabled = oldAbortBt;
                    this.progress.Caption = oldCaption;
                    this.progress.Delay = oldDelay;
                    this.progress.MinDisplayTime = oldMinTime;
                    this.progress.StatusText = oldStatusText;
                    this.progress.StatusTextLinesCount = oldLinesCnt;
                    if (xtraForm != null) {
                        this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                    }
                    this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                }

                // retrieve signals of imported Ecus with the same name as imported one and move them to our Ecus
                if (this.SynchronizeSignalsByName) {
                    // When synchronizing by name, signals of imported ECUs are moved to the
                    // destination messages before the transfer.
                    this.MoveSignalsToDestinationMessages(signalReplaceList);
                }

                this.TransferSelectedSignalsToModel(true, true, true, false);

                if (missingSignals.Count > 0) {
                    foreach (ISignal signal in missingSignals) {
                        // Except with DisableMissingSignals, each missing signal gets back the
                        // state recorded earlier; DisableMissingSignals switches the remaining
                        // active ones off. Whenever the dictionary is read it holds an entry for
                        // every missing signal, because dialog mode records them all and, without
                        // a dialog, Keep and Remove do too.
                        if (this.missingSignalHandling != MissingSignalHandling.DisableMissingSignals) {
                            signal.Active = oldActiveStates[signal];
                        } else if (signal.Active) {
                            signal.Active = false;
                        }
                    }

                    string info = string.Empty;
                    // The final warning names the missing signals with a text that matches the
                    // handling; RemoveMissingSignals falls through to the default text.
                    switch (missingSignalHandling) {
                        case MissingSignalHandling.KeepSignals:
                            info = string.Format(Properties.Resources.INFORMATION_SIGNALS_NOT_FOUND_DURING_SYNC_KEEP, missingSignalsText);
                            break;
                        case MissingSignalHandling.DisableMissingSignals:
                            info = string.Format(Properties.Resources.INFORMATION_SIGNALS_NOT_FOUND_DURING_SYNC_DISABLE, missingSignalsText);
                            break;
                        default:
                            info = string.Format(Properties.Resources.INFORMATION_SIGNALS_NOT_FOUND_DURING_SYNC_REMOVE, missingSignalsText);
                            break;
                    }

                    this.FireErrorMessage(info, MessageType.Warning, true);
                }

                AutosarImporter.AutosarImporter autosarImporter = this.Importer as AutosarImporter.AutosarImporter;
                if (autosarImporter != null) {
                    autosarImporter.IssueCollectedWarnings();
                }
            } catch (Exception e) {
                this.FireErrorMessage(e.Message, MessageType.Fatal, false);
                throw;
            } finally {
                this.Importer.ErrorMessageHandler -= new EventHandler<MessageEventArgs>(this.ImporterErrorMessageHandler);
                this.Importer.ProgressHandler -= new EventHandler<EventArgs>(this.ImporterProgressHandler);
            }
            return dlgResult;
        }

        /// <summary>
        /// Reports model DAQ lists that the new file lacks. Names are built from the list and event
        /// numbers, using the XCP properties for XCP lists and the CCP ones for any other list.
        /// With removeEmptyDaqLists, empty lists are set to NotAssigned and reported as deleted,
        /// while non-empty ones are reported as kept; without it, only non-empty lists are
        /// reported.
        /// </summary>
        private void IssueMissingDaqListsWarning(List<IDaqList> missingDaqLists, bool removeEmptyDaqLists) {
            if (missingDaqLists.Count <= 0) {
                return;
            }

            string deleteParamsText = string.Empty;
            string forLocatingText = string.Empty;
            foreach (IDaqList daqList in missingDaqLists) {
                string daqName = daqList is IXcpDaqList ?
                    string.Format(Properties.Resources.DAQ_LIST_NAME_AND_NUMBERS, daqList.Name, ((IXcpDaqList)daqList).ListNo, ((IXcpDaqList)daqList).EventNo) :
                    string.Format(Properties.Resources.DAQ_LIST_NAME_AND_NUMBERS, daqList.Name, ((ICcpDaqList)daqList).ListNumber, ((ICcpDaqList)daqList).EventNumber);
                if (removeEmptyDaqLists) {
                    if (daqList.GetSignalList().Count < 1) {
                        deleteParamsText += string.Format(", {0}", daqName);
                        daqList.DaqType = DaqType.NotAssigned;
                    } else {
                        forLocatingText += string.Format(", {0}", daqName);
                    }
                } else if (daqList.GetSignalList().Count > 0) {
                    forLocatingText += string.Format(", {0}", daqName);
                }
            }

            if (!string.IsNullOrEmpty(deleteParamsText)) {
                // Each name was prefixed with ", ", so the first two characters are dropped: ",
                // DAQ1, DAQ2" becomes "DAQ1, DAQ2".
                deleteParamsText = deleteParamsText.Remove(0, 2);
                FireErrorMessage(String.Format(Properties.Resources.INFORMATION_DAQ_LISTS_NOT_FOUND_DURING_SYNC_DELETE, deleteParamsText), MessageType.Warning, true);
            }

            if (!string.IsNullOrEmpty(forLocatingText)) {
                forLocatingText = forLocatingText.Remove(0, 2);
                // The kept lists go to the important warnings rather than to the message stream.
                AddImportantWarning(String.Format(Properties.Resources.INFORMATION_DAQ_LISTS_NOT_FOUND_DURING_SYNC_KEEP, forLocatingText));
            }
        }

        /// <summary>
        /// Collects the model ECUs whose first protocol has no diagnostic unit and whose A2LFile
        /// equals the old file's name without its directory. An empty result throws
        /// ApplicationException, which the synchronization reports as fatal.
        /// </summary>
        private List<IEcu> CollectOldEcuVariantsFromPdx(string oldFileName) {
            List<IEcu> oldEcuVariants = new List<IEcu>();
            foreach (IEcu oldEcu in this.BusConnector.EcuList) {
                IDiagnosticUnitContainer udsProto = ((IList)oldEcu.Protocols)[0] as IDiagnosticUnitContainer;
                if (udsProto == null || udsProto.DiagnosticUnit == null) {
                    // ECUs without diagnostic unit imported from the same file
                    if (oldEcu.A2LFile == Path.GetFileName(oldFileName)) {
                        oldEcuVariants.Add(oldEcu);
                    }
                }
            }

            if (oldEcuVariants.Count < 1) {
                throw new ApplicationException(Properties.Resources.ERROR_NO_SIGNALS_FOUND_DURING_SYNC);
            }

            return oldEcuVariants;
        }

        /// <summary>
        /// Shows a plain element choice during synchronization. The cursor is reset and the
        /// progress dialog released first. In the finally the cursor goes back to oldCursor, and a
        /// progress dialog with Delay 0 is recreated whether the user chose or cancelled. Any
        /// result other than OK becomes Ignore with an empty selection.
        /// </summary>
        private DialogResult SelectVariantForSync(System.Windows.Forms.Form appMainForm,
            DevExpress.XtraEditors.XtraForm xtraForm,
            System.Windows.Forms.Cursor oldCursor,
            string dialogTitle,
            string dialogDescriptionText,
            List<string> importableElements,
            out string selectedElement) {

            try {
                if (appMainForm != null) {
                    // The cursor is set on applicationForm, which the synchronization set to the
                    // same form.
                    this.applicationForm.Cursor = Cursors.Default;
                }

                // during synchronization we MUST reset the ThreadedProgressDialog because
                // we need text input and the progress dialog can not handle this (including the user
                // pressing the abort button)
                if (this.progress != null) {
                    this.progress.ReleaseInstance();
                }

                this.progress = null;

                using (ElementSelectionDlg dlg = new ElementSelectionDlg() { ElementNames = importableElements, Text = dialogTitle, DescriptionText = dialogDescriptionText }) {
                    if (appMainForm != null && appMainForm.Icon != null) {
                        dlg.Icon = appMainForm.Icon;
                    }

                    if (xtraForm != null) {
                        dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                    }

                    DialogResult result = dlg.ShowDialog(appMainForm);
                    if (result != DialogResult.OK) {
                        selectedElement = string.Empty;
                        return DialogResult.Ignore; // user aborted
                    }

                    selectedElement = dlg.SelectedElement;
                }
            } finally {
                if (appMainForm != null) {
                    appMainForm.Cursor = oldCursor;
                }

                if (this.progress == null) {
                    this.progress = IPEThreadedProgressDialog.AcquireInstance();
                    if (this.progress != null) {
                        this.progress.AbortButtonEnabled = false;
                        this.progress.Caption = GetImporterProgressCaption();
                        this.progress.Delay = 0;
                        this.progress.Maximum = 0;
                        this.progress.StatusTextLinesCount = 1;
                        this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                        if (xtraForm != null) {
                            this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                        }
                        this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                    }
                }
            }

            return DialogResult.OK;
        }

        /// <summary>
        /// On OK, the PDX importer gets the protocols and the chosen variant, and the single old
        /// variant ECU takes the chosen variant as its EcuKey and Name.
        /// </summary>
        private DialogResult SelectPdxVariantForSync(System.Windows.Forms.Form appMainForm,
            DevExpress.XtraEditors.XtraForm xtraForm,
            System.Windows.Forms.Cursor oldCursor,
            PDXImporter.PDXImporter pdxImporter,
            ProtocolTypes protocols,
            List<IEcu> oldEcuVariants) {

            string proposedVariant;
            DialogResult result = SelectVariantForSync(appMainForm, xtraForm, oldCursor, pdxImporter.SelectDialogTitle,
                pdxImporter.SelectDialogDescriptionText, pdxImporter.ImportableElements, out proposedVariant);

            if (result == DialogResult.OK) {
                pdxImporter.ProtocolToImport = protocols;
                pdxImporter.ElementToImport = proposedVariant;
                oldEcuVariants[0].EcuKey = pdxImporter.ElementToImport;
                oldEcuVariants[0].Name = pdxImporter.ElementToImport;
            }
            return result;
        }

        /// <summary>
        /// Wraps the layer dialog with the A2L importer's titles; on OK,
        /// ChangeProtocolTransportLayerName records the chosen layer for the old file.
        /// </summary>
        private DialogResult SelectA2LTransportLayerForSync(System.Windows.Forms.Form appMainForm,
            DevExpress.XtraEditors.XtraForm xtraForm,
            System.Windows.Forms.Cursor oldCursor,
            ASAP2Importer.ASAP2Importer a2lImporter,
            string oldFileName,
            Dictionary<string, string> importableElements,
            Tuple<string, string> usedTransportLayer, 
            out string selectedElement) {

          selectedElement = string.Empty;

            DialogResult result = this.SelectTransportLayerForSync(appMainForm,
                                                                    xtraForm,
                                                                    oldCursor,
                                                                    a2lImporter.SelectDialogTitle,
                                                                    a2lImporter.SelectDialogDescriptionText,
                                                                    importableElements,
                                                                    usedTransportLayer,
                                                                    out selectedElement);
            if (result == DialogResult.OK) {
                this.ChangeProtocolTransportLayerName(oldFileName, selectedElement);
            }

            return result;
        }

        /// <summary>
        /// Returns the widest rendered width, in pixels, of the keys, measured single-line in the
        /// form's appearance font within the proposed size; returns 0 for an empty dictionary.
        /// </summary>
        private int MeasureMaxLength(DevExpress.XtraEditors.XtraForm xtraForm,
                                    Dictionary<string, string> importableElements,
                                    System.Drawing.Size proposedSize,
                                    System.Windows.Forms.TextFormatFlags flags) {
            int maxLength = 0;
            foreach (string element in importableElements.Keys) {
                System.Drawing.Size dispTextLayer = TextRenderer.MeasureText(element, xtraForm.Appearance.Font, proposedSize, flags);
                if (dispTextLayer.Width > maxLength) {
                    maxLength = dispTextLayer.Width;
                }
            }
            return maxLength;
        }

        /// <summary>
        /// Pads the text with spaces until its rendered width reaches maxLength, then appends four
        /// spaces and the protocol name in brackets. With a proportional font the brackets line up
        /// only to within one space width, and text already as wide as maxLength gets no padding.
        /// </summary>
        private string FormatTransportLayer(DevExpress.XtraEditors.XtraForm xtraForm,
                                            string dispText,
                                            string protoName,
                                            int maxLength,
                                            System.Drawing.Size proposedSize,
                                            System.Windows.Forms.TextFormatFlags flags) {

            System.Drawing.Size dispTextProto = TextRenderer.MeasureText(dispText, xtraForm.Appearance.Font, proposedSize, flags);
            while (dispTextProto.Width < maxLength) {
                dispText += " ";
                dispTextProto = TextRenderer.MeasureText(dispText, xtraForm.Appearance.Font, proposedSize, flags);
            }
            return string.Format("{0}    [{1}]", dispText, protoName);
        }

        /// <summary>
        /// Shows the transport-layer choice during synchronization, with each name followed by its
        /// protocol in an aligned column. The previously used layer is included in the measurement,
        /// so its formatted text, shown as the previous selection, lines up with the list. Display
        /// texts map back to raw layer names. A cancel gives Ignore, and the progress dialog is
        /// recreated in the finally either way.
        /// </summary>
        private DialogResult SelectTransportLayerForSync(System.Windows.Forms.Form appMainForm,
            DevExpress.XtraEditors.XtraForm xtraForm,
            System.Windows.Forms.Cursor oldCursor,
            string dialogTitle,
            string dialogDescriptionText,
            Dictionary<string, string> importableElements,
            Tuple<string, string> usedTransportLayer,
            out string selectedElement) {

            try {
                if (appMainForm != null) {
                    this.applicationForm.Cursor = Cursors.Default;
                }

                // during synchronization we MUST reset the ThreadedProgressDialog because
                // we need text input and the progress dialog can not handle this (including the user
                // pressing the abort button)
                if (this.progress != null) {
                    this.progress.ReleaseInstance();
                }

                this.progress = null;

                // TransportLayerSelection
                //: format transport layer names. First pass: compute maxLength
                //  Note! the maxLength of the used layer must be included for equal layout
                //  as the proposal is used as previous/current selection
                System.Drawing.Size proposedSize = new System.Drawing.Size(2048, 2048);
                // A copy, so adding the used layer does not change the caller's dictionary.
                Dictionary<string, string> preImportableElements = new Dictionary<string, string>(importableElements);
                if (!preImportableElements.ContainsKey(usedTransportLayer.Item1)) {
                    preImportableElements.Add(usedTransportLayer.Item1, usedTransportLayer.Item2);
                }
                System.Windows.Forms.TextFormatFlags flags = System.Windows.Forms.TextFormatFlags.SingleLine;
                int maxLength = this.MeasureMaxLength(xtraForm, preImportableElements, proposedSize, flags);

                // Second pass: format all names
                Dictionary<string, string> replaceNames = new Dictionary<string, string>();
                // Names with an empty protocol text are shown without padding or brackets.
                foreach (string layerName in importableElements.Keys) {
                    string dispText = layerName;
                    string protoName = importableElements[layerName];
                    if (!string.IsNullOrEmpty(protoName)) {
                        dispText = FormatTransportLayer(xtraForm, dispText, protoName, maxLength, proposedSize, flags);
                    }
                    replaceNames.Add(dispText, layerName);
                }

                // For comparison with proposedLayer - with same formatting as all other entries
                string formattedUsedLayer = FormatTransportLayer(xtraForm,
                                                usedTransportLayer.Item1,
                                                usedTransportLayer.Item2,
                                                maxLength,
                                                proposedSize,
                                                flags);

                using (ElementSelectionDlg dlg = new ElementSelectionDlg() {
                                ElementNames = replaceNames.Keys.ToList(),
                                Text = dialogTitle,
                                DescriptionText = dialogDescriptionText,
                                PreviousSelection = formattedUsedLayer
                })
                {
                    if (appMainForm != null && appMainForm.Icon != null) {
                        dlg.Icon = appMainForm.Icon;
                    }

                    if (xtraForm != null) {
                        dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                    }

                    DialogResult result = dlg.ShowDialog(appMainForm);
                    if (result != DialogResult.OK) {
                        selectedElement = string.Empty;
                        return DialogResult.Ignore; // user aborted
                    }

                    // The display text is translated back to the layer name the importer knows.
                    selectedElement = replaceNames[dlg.SelectedElement];
                }
            } finally {
                if (appMainForm != null) {
                    appMainForm.Cursor = oldCursor;
                }

                if (this.progress == null) {
                    this.progress = IPEThreadedProgressDialog.AcquireInstance();
                    if (this.progress != null) {
                        this.progress.AbortButtonEnabled = false;
                        this.progress.Caption = GetImporterProgressCaption();
                        this.progress.Delay = 0;
                        this.progress.Maximum = 0;
                        this.progress.StatusTextLinesCount = 1;
                        this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                        if (xtraForm != null) {
                            this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                        }
                        this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                    }
                }
            }

            return DialogResult.OK;
        }

        /// <summary>
        /// New transport-layer must be selected
        /// </summary>
        protected override bool DetectTransportLayerForSynchronization(string oldFileName, ProtocolTypes protocols) {
            // Runs during synchronization to make sure an XCP transport layer is selected in the
            // A2L importer. Returns false only when the user cancels the layer dialog. Non-A2L
            // importers, protocol sets without XCP, a missing ECU list and the absence of an ECU
            // from the old file all return true.
            ASAP2Importer.ASAP2Importer a2lImporter = this.Importer as ASAP2Importer.ASAP2Importer;
            if (a2lImporter == null) {
                return true;
            }

            // layer selection for xcp based protocols
            if ((protocols & (ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD |
                ProtocolTypes.XCPonFlexRay | ProtocolTypes.XCPonTCPfx |
                ProtocolTypes.XCPonUDP | ProtocolTypes.XCPonTCP)) == ProtocolTypes.None) {

                return true; // no xcp import file
            }

            // search for the proper ecu
            IEcu usedEcu = null;

            if (this.BusConnector.EcuList == null) {
                return true;
            }

            // The first model ECU from the old file, matched by file name only, is used.
            foreach (IEcu ecu in this.BusConnector.EcuList) {
                if (ecu.A2LFile == Path.GetFileName(oldFileName)) {
                    usedEcu = ecu;
                    break;
                }
            }

            // reset possibly selected transport layer from a mult-selection file
            // except for protocol change
            if (!this.ChangeProtocolType) {
                a2lImporter.ClearSelectedLayerNames();
            }

            // search for the protocol
            if (usedEcu == null) {
                return true;
            }

            // Only the first XCP transport-layer protocol of the ECU is handled; the break after
            // it ends the loop.
            foreach (IProtocol proto in usedEcu.Protocols) {
                if (proto is IXcpProtocolTransLayer) {
                    ProtocolTypes protoType = ImportHandlerNoUi.ProtocolInterface2ProtocolType(proto);
                    if (!this.ChangeProtocolType) {
                        // On a protocol change, the names are collected for both the model's type
                        // and the newly selected one.
                        a2lImporter.CollectTransportLayerInstanceNames(protoType);
                    } else {
                        a2lImporter.CollectTransportLayerInstanceNames(protoType | this.SelectedProtocol);
                    }

                    // SelectedProtocol is set to the model's type for the duration, because
                    // DetectSelectedTransportLayer and SetSelectedLayerName read it; the finally
                    // puts the old value back, also after a cancel.
                    ProtocolTypes oldProto = this.SelectedProtocol;
                    this.SelectedProtocol = protoType;
                    try {
                        if (!this.DetectSelectedTransportLayer(oldFileName, a2lImporter)) {
                            List<string> importableElements = a2lImporter.GetImportableElements(protoType);

                            // Several layers open a dialog; one or none leaves no layer selected
                            // here.
                            if (importableElements.Count > 1) {
                                #region --Element-Selection----------------------------------------

                                DevExpress.XtraEditors.XtraForm xtraForm = this.applicationForm as DevExpress.XtraEditors.XtraForm;
                                System.Windows.Forms.Cursor oldCursor = this.applicationForm.Cursor;
                                this.applicationForm.Cursor = Cursors.Default;
                                // Marks that the progress dialog was released, so the finally
                                // recreates one only in that case.
                                bool recreateProgress = false;
                                try {

                                    // The layer selection is the only dialog that may be shown during sync.
                                    // The progress-bar must be disabled and reenabled afterwards.

                                    if (this.progress != null) {
                                        this.progress.ReleaseInstance();
                                    }

                                    this.progress = null;
                                    recreateProgress = true;

                                    using (ElementSelectionDlg dlg = new ElementSelectionDlg() { ElementNames = importableElements, Text = a2lImporter.SelectDialogTitle, DescriptionText = a2lImporter.SelectDialogDescriptionText }) {
                                        if (this.applicationForm.Icon != null) {
                                            dlg.Icon = this.applicationForm.Icon;
                                        }

                                        if (xtraForm != null) {
                                            dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                                        }

                                        if (dlg.ShowDialog() != DialogResult.OK) {
                                            return false; // user aborted
                                        }

                                        a2lImporter.SetSelectedLayerName(this.SelectedProtocol, dlg.SelectedElement);
                                    }
                                } finally {
                                    this.applicationForm.Cursor = oldCursor;
                                    if (recreateProgress && this.progress == null) {
                                        this.progress = IPEThreadedProgressDialog.AcquireInstance();
                                        if (this.progress != null) {
                                            this.progress.AbortButtonEnabled = false;
                                            this.progress.Caption = GetImporterProgressCaption();
                                            this.progress.Delay = 0;
                                            this.progress.Maximum = 0;
                                            this.progress.StatusTextLinesCount = 1;
                                            this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                                            if (xtraForm != null) {
                                                this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                                            }
                                            this.progress.Start(this.applicationForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                                        }
                                    }
                                }

                                #endregion
                            }
                        }
                        break;
                    } finally {
                        this.SelectedProtocol = oldProto;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// For each imported ECU, finds its model counterpart by case-insensitive A2LFile match and
        /// adds the differing properties to the list the synchronization dialog shows. Importers
        /// that may carry several ECUs per file also compare keys, while other importers take the
        /// first same-file ECU. Imported ECUs without a counterpart add nothing.
        /// </summary>
        private void InitObjectList(List<SynchronizingProperty> properties) {
            foreach (IEcu importedEcu in this.Importer.ImportedEcuList) {
                IEcu oldEcu = null;
                if (this.BusConnector.EcuList != null) {
                    foreach (IEcu ecu in this.BusConnector.EcuList) {
                        if (ecu.A2LFile.Equals(importedEcu.A2LFile, StringComparison.OrdinalIgnoreCase)) {
                            oldEcu = ecu;
                            if (this.Importer is DiagnosticImporter.DiagnosticImporter ||
                                this.Importer is FibexImporter.FibexImporter ||
                                this.Importer is AutosarImporter.AutosarImporter) {
                                // there may be files containing multiple protocols/ECU-like a pdx or odx
                                // or ARXML or AUTOSAR_4::EcuCModelDevelopment - etc.
                                if (this.Importer.ImportedEcuList.Count == 1 && string.IsNullOrEmpty(oldEcu.EcuKey)) {
                                    break; // there is only one ECU to import -> there is only one ecu -> if old ecu has no key we have already found the one
                                }

                                // there are more than one ECU to import - check whether the found ECU equals the current one
                                string oldKey = string.IsNullOrEmpty(oldEcu.EcuKey) ? oldEcu.Name : oldEcu.EcuKey;
                                // Keys fall back to Name when empty and are compared ordinally: an
                                // old ECU without a key named "ECU1" matches an imported ECU keyed
                                // "ECU1".
                                string newKey = string.IsNullOrEmpty(importedEcu.EcuKey) ? importedEcu.Name : importedEcu.EcuKey;
                                if (oldKey.Equals(newKey, StringComparison.Ordinal)) {
                                    break; // gotcha!
                                }
                                oldEcu = null; // not found yet
                            } else {
                                break; // only one ecu can be imported per file -> do not compare keys
                            }
                        }
                    }
                }

                if (oldEcu != null) {
                    // The SynchronizingEcu built from both ECUs carries the current missing-signal
                    // handling, the name-matching setting and the protocol-change flag.
                    SynchronizingObject syncObj = new SynchronizingEcu(this, importedEcu, oldEcu, this.missingSignalHandling, this.SynchronizeSignalsByName, this.ChangeProtocolType);

                    // For CAN database and LDF imports, the ECU-level properties are left out and
                    // only the child objects contribute.
                    if (!(this.Importer is CanDbImporter.CanDbImporter) && !(this.Importer is LdfImporter.LdfImporter)) {
                        foreach (SynchronizingProperty syncProp in syncObj.Properties) {
                            if (syncProp.OldValue != syncProp.NewValue) {
                                properties.Add(syncProp);
                            }
                        }
                    }

                    foreach (SynchronizingObject syncChildObj in syncObj.Childs) {
                        AddChildProperties(syncChildObj, properties);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the synchronizing object tree depth-first, adding an object's differing properties
        /// before those of its children.
        /// </summary>
        private static void AddChildProperties(SynchronizingObject obj, ICollection<SynchronizingProperty> properties) {
            foreach (SynchronizingProperty syncProp in obj.Properties) {
                if (syncProp.OldValue != syncProp.NewValue) {
                    properties.Add(syncProp);
                }
            }

            foreach (SynchronizingObject syncChildObj in obj.Childs) {
                AddChildProperties(syncChildObj, properties);
            }
        }

        /// <summary>
        /// Outer layer of the synchronization: it requires a form, sets the wait cursor and starts
        /// a progress dialog captioned for synchronization, then runs the inner overload. The
        /// finally releases whichever progress dialog is held at the end, because the inner steps
        /// may have replaced it, and restores the cursor.
        /// </summary>
        private DialogResult SynchronizeSignalsFromFileInternal(System.Windows.Forms.Form form, RALVAZADefaultLookAndFeel lookAndFeel, string oldFileName, string newFileName, SyncDialogMode mode, out List<ISignal> missingSignals, bool changeEcuVariant) {
            if (form == null) {
                throw new ApplicationException("INTERNAL ERROR: Form not specified.");
            }

            this.defaultLookAndFeel = lookAndFeel;

            System.Windows.Forms.Form appMainForm = form;
            DevExpress.XtraEditors.XtraForm xtraForm = appMainForm as DevExpress.XtraEditors.XtraForm;
            System.Windows.Forms.Cursor oldCursor = appMainForm.Cursor;

            try {
                appMainForm.Cursor = Cursors.WaitCursor;

                this.progress = IPEThreadedProgressDialog.AcquireInstance();
                if (this.progress != null) {
                    this.progress.AbortButtonEnabled = false;
                    this.progress.Caption = Properties.Resources.PROGRESS_TEXT_SYNCHRONIZING_SIGNALS;
                    this.progress.Delay = 1000;
                    this.progress.Maximum = 0;
                    this.progress.StatusTextLinesCount = 1;
                    this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                    if (xtraForm != null) {
                        this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                    }
                    this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                }

                return this.SynchronizeSignalsFromFileInternal(oldFileName, newFileName, mode, appMainForm, out missingSignals, changeEcuVariant);
            } finally {
                if (this.progress != null) {
                    this.progress.ReleaseInstance();
                }

                appMainForm.Cursor = oldCursor;
                this.progress = null;
            }
        }

        /// <summary>
        /// Imports a diagnostic file into the model. Requires a connector, a factory and a file
        /// name, and accepts only DiagnosticImporter and PDXImporter. Errors inside the main try
        /// are reported and returned as text instead of thrown, whereas the checks before it throw.
        /// PDX files go on to a job-sequence dialog; other files are transferred directly.
        /// </summary>
        public string ImportDiagnosisFile(System.Windows.Forms.Form form, RALVAZADefaultLookAndFeel lookAndFeel, string fileName, ProtocolTypes protoToImport, string oldEcuKey) {
            if (this.BusConnector == null) {
                throw new ApplicationException("INTERNAL ERROR: Connector not specified.");
            }

            if (this.Factory == null) {
                throw new ApplicationException("INTERNAL ERROR: AcquisitionFactory not specified.");
            }

            if (string.IsNullOrEmpty(fileName)) {
                throw new ApplicationException("INTERNAL ERROR: FileName not specified.");
            }

            bool useServices = this.Factory.CreateDiagnosticJobParameterSignal() != null;
            this.signalList = new ImportedSignalList(this.BusConnector, useServices);


            this.defaultLookAndFeel = lookAndFeel;

            // GetDiagnosticImporter is used here rather than GetImporter, and its result is
            // checked before Init.
            this.Importer = this.GetDiagnosticImporter(fileName, this.BusConnector, ProtocolTypes.None);
            if (!(this.Importer is DiagnosticImporter.DiagnosticImporter) && !(this.Importer is PDXImporter.PDXImporter)) {
                throw new ApplicationException("INTERNAL ERROR: Unsupported diagnostic importer.");
            }
            this.Importer.Init(fileName, this.BusConnector, this.signalList);
            this.Importer.ErrorMessageHandler += new EventHandler<MessageEventArgs>(this.ImporterErrorMessageHandler);
            this.Importer.ProgressHandler += new EventHandler<EventArgs>(this.ImporterProgressHandler);

            PDXImporter.PDXImporter pdxImporter = this.Importer as PDXImporter.PDXImporter;

            System.Windows.Forms.Form appMainForm;
            DevExpress.XtraEditors.XtraForm xtraForm;
            System.Windows.Forms.Cursor oldCursor = null;

            IEcu oldEcu = null;

            int jobsToImport = 0;

            try {
                appMainForm = form;
                xtraForm = appMainForm as DevExpress.XtraEditors.XtraForm;
                // The form may be null; the cursor accesses below check for it.
                if (appMainForm != null) {
                    oldCursor = appMainForm.Cursor;
                }

                try {
                    if (appMainForm != null) {
                        appMainForm.Cursor = Cursors.WaitCursor;
                    }

                    this.progress = IPEThreadedProgressDialog.AcquireInstance();
                    if (this.progress != null) {
                        this.progress.AbortButtonEnabled = false;
                        this.progress.Caption = GetImporterProgressCaption();
                        this.progress.Delay = 1000;
                        this.progress.Maximum = 0;
                        this.progress.StatusTextLinesCount = 1;
                        this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                        if (xtraForm != null) {
                            this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                        }
                        this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                    }

                    this.Importer.PrescanFile();

                    #region --Element-Selection----------------------------------------
                    ProtocolTypes availProtocols = this.Importer.AvailableProtocols;
                    // check whether the ecu to import exists
                    availProtocols = this.CheckForValidProtocols(availProtocols, fileName, oldEcuKey, true);

                    // Unlike the dialog import, a requested protocol must be available in all of
                    // its bits: requesting UDS together with another protocol when only UDS is
                    // present is rejected here, and the message is returned as the result.
                    ProtocolTypes foundProtocol = ProtocolTypes.None;
                    if (protoToImport != ProtocolTypes.None) {
                        // User request a certain protocol- Is this protocol avail.
                        if ((availProtocols & protoToImport) != protoToImport) {
                            // Not avail. requested protocol not found
                            EProtocolToString protoStr = new EProtocolToString(protoToImport, 0);
                            string message = string.Format(Properties.Resources.ERROR_REQUESTED_PROTOCOL_NOT_FOUND, protoStr, fileName);
                            FireErrorMessage(message, MessageType.Fatal, false);
                            return message;
                        }
                        foundProtocol = protoToImport;
                    }

                    // if we still did not find a valid protocol we need to select the prtocol
                    List<ProtocolTypes> conflictedProtocols = new List<ProtocolTypes>();
                    // Without a form, all available protocol bits are imported together, and the
                    // ECU choice may still open its dialog without an owner; when nothing is
                    // available, an empty string is returned.
                    if (appMainForm == null) {
                        // Hey we are running INTERNALLY
                        foundProtocol = availProtocols;
                        if (foundProtocol == ProtocolTypes.None) {
                            return String.Empty;
                        }

                        if (!this.SelectDiagnosticEcuToImport(this.Importer as IImporterInterfaceMultipleElements, appMainForm, xtraForm, oldCursor, fileName, foundProtocol, oldEcuKey, out oldEcu)) {
                            return string.Empty; // user aborted
                        }
                    } else {
                        List<ProtocolTypes> protoList = new List<ProtocolTypes>();
                        // Splits the available set into single bits: a value with bits 0 and 3 set
                        // yields two entries.
                        for (int i = 0; i < 32; i++) {
                            ProtocolTypes testProto = availProtocols & (ProtocolTypes)(1 << i);
                            if (testProto != ProtocolTypes.None) {
                                protoList.Add(testProto);
                            }
                        }

                        // The same CAN ID conflict check as in the dialog import: a clash with an
                        // ECU from another file name flags the protocol.
                        foreach (ProtocolTypes testProto in protoList) {
                            List<uint> idsToCheck = this.Importer.CanIdsToCheck(testProto);
                            if (idsToCheck.Count > 0) {
                                IEcu ecu = this.BusConnector.CheckForConflicts(null, idsToCheck);
                                if (ecu != null) {
                                    FileInfo fInfo = new FileInfo(fileName);
                                    if (!ecu.A2LFile.Equals(fInfo.Name)) {
                                        conflictedProtocols.Add(testProto);
                                    }
                                }
                            }
                        }

                        // A single available protocol is taken when none was requested.
                        if (foundProtocol == ProtocolTypes.None && protoList.Count == 1) {
                            foundProtocol = protoList[0];
                        }

                        // The ECU choice comes before the protocol dialog; a cancel returns an
                        // empty string.
                        if (!this.SelectDiagnosticEcuToImport(this.Importer as IImporterInterfaceMultipleElements, appMainForm, xtraForm, oldCursor, fileName, foundProtocol, oldEcuKey, out oldEcu)) {
                            return string.Empty;
                        }

                        if (foundProtocol == ProtocolTypes.None) {
                            // If we still have multiple protocols or if thare are conflicts message box to user to select one
                            if (protoList.Count >= 1 || conflictedProtocols.Count > 0) {
                                // The protocol dialog covers the case of several protocols or any
                                // conflict; SelectProtocol returns a single unconflicted protocol
                                // directly.
                                foundProtocol = this.SelectProtocol(availProtocols, appMainForm, conflictedProtocols);
                            }

                            // The chosen protocol is handed to importers that import by element.
                            if (foundProtocol != ProtocolTypes.None && this.Importer is IImporterInterfaceMultipleElements) {
                                ((IImporterInterfaceMultipleElements)this.Importer).ProtocolToImport = foundProtocol;
                                ((IImporterInterfaceMultipleElements)this.Importer).ElementToImport =
                                    ((IImporterInterfaceMultipleElements)this.Importer).ElementToImport;
                            }
                        }
                    }
                    #endregion


                    // No protocol means nothing to import.
                    if (foundProtocol == ProtocolTypes.None) {
                        return string.Empty;
                    }

                    if (this.progress != null) {
                        this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_PARSING_IDF_FILE;
                    }

                    // now that we have the protocol - pass to importer to get total amount of signals
                    if (foundProtocol == ProtocolTypes.None) {
                        for (int i = 0; i < 32; i++) {
                            ProtocolTypes testProto = availProtocols & (ProtocolTypes)(1 << i);
                            if (testProto != ProtocolTypes.None) {
                                jobsToImport += this.Importer.ProtocolSignalCount(testProto);
                            }
                        }
                    } else {
                        // jobsToImport holds the signal count for the chosen protocol; it sizes
                        // both the parsing progress and the later transfer, at one step per ten.
                        jobsToImport += this.Importer.ProtocolSignalCount(foundProtocol);
                    }

                    if (this.progress != null) {
                        this.progress.Maximum = Math.Max(jobsToImport / 10, 1);
                        this.progress.StepValue = 0;
                    }

                    // import lists of signals
                    this.Importer.Import(foundProtocol);

                    // Set only after Import, so SelectedProtocol still holds its previous value
                    // during the import.
                    this.SelectedProtocol = foundProtocol;
                } finally {
                    if (this.progress != null) {
                        this.progress.ReleaseInstance();
                    }

                    if (appMainForm != null) {
                        appMainForm.Cursor = oldCursor;
                    }

                    this.progress = null;
                }

                // For PDX files, the first imported ECU must have a UDS diagnostic unit that
                // offers at least one service; otherwise an empty string is returned and nothing
                // is transferred.
                if (pdxImporter != null) {
                    if (this.signalList.EcuList.Count < 1) {
                        return string.Empty;
                    }
                    IEcu importedEcu = this.signalList.EcuList[0];

                    IDiagnostic importedDiagUnit = this.GetImportableDiagnosticUnit(importedEcu);
                    if (importedDiagUnit == null) {
                        return string.Empty;
                    }

                    List<IDiagnosticJob> availableJobs = this.CollectImportableServices(importedDiagUnit);
                    if (availableJobs.Count < 1) {
                        return string.Empty;
                    }
                    return this.ImportOdxDiagnostic(appMainForm, oldCursor, oldEcu, jobsToImport, importedDiagUnit, availableJobs);
                } else {
                    try {
                        if (appMainForm != null) {
                            appMainForm.Cursor = Cursors.WaitCursor;
                        }

                        this.progress = IPEThreadedProgressDialog.AcquireInstance();
                        if (this.progress != null) {
                            this.progress.AbortButtonEnabled = false;
                            this.progress.Caption = GetImporterProgressCaption();
                            this.progress.Delay = 1000;
                            this.progress.Maximum = Math.Max(jobsToImport / 10, 1);
                            this.progress.StepValue = 0;
                            this.progress.StatusTextLinesCount = 1;
                            if (xtraForm != null) {
                                this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                            }
                            this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                        }

                        this.TransferImportedJobsToModel(true, false);
                    } finally {
                        if (this.progress != null) {
                            this.progress.ReleaseInstance();
                        }

                        if (appMainForm != null) {
                            appMainForm.Cursor = oldCursor;
                        }

                        this.progress = null;
                    }
                }
            } catch (Exception e) {
                this.FireErrorMessage(e.Message, MessageType.Fatal, false);
                // The message is returned, so the caller gets the same text that was reported.
                return e.Message;
            } finally {
                this.Importer.ErrorMessageHandler -= new EventHandler<MessageEventArgs>(this.ImporterErrorMessageHandler);
                this.Importer.ProgressHandler -= new EventHandler<EventArgs>(this.ImporterProgressHandler);
            }

            return string.Empty;
        }

        /// <summary>
        /// Lets the user compose the job sequences for the imported UDS unit, starting from the
        /// user sequences the model ECU already had (cloned against the available services), then
        /// transfers the result. A cancel returns an empty string and leaves the model unchanged.
        /// </summary>
        private string ImportOdxDiagnostic(System.Windows.Forms.Form appMainForm,
            System.Windows.Forms.Cursor oldCursor, IEcu oldEcu, int jobsToImport,
                IDiagnostic importedDiagUnit, List<IDiagnosticJob> availableServices) {

            DevExpress.XtraEditors.XtraForm xtraForm = appMainForm as DevExpress.XtraEditors.XtraForm;

            if (this.signalList.EcuList.Count < 1) {
                return string.Empty;
            }
            IEcu importedEcu = this.signalList.EcuList[0];

            IDiagnosticJob backupInit = importedDiagUnit.InitSequence != null ? importedDiagUnit.InitSequence.JobList[0] : null;
            IDiagnosticJob backupDeinit = importedDiagUnit.DeinitSequence != null ? importedDiagUnit.DeinitSequence.JobList[0] : null;
            IDiagnosticJob backupSol = importedDiagUnit.SignOfLifeSequence != null ? importedDiagUnit.SignOfLifeSequence.JobList[0] : null;

            #region --Collect-oldSequnces---

            IUdsProtocolBase oldUdsProtocol = null;

            // The first UDS protocol of the model ECU that has a diagnostic unit is used; without
            // an old ECU the dialog starts with no sequences.
            if (oldEcu != null) {
                foreach (object prot in oldEcu.Protocols) {
                    IUdsProtocolBase udsProtocol = prot as IUdsProtocolBase;
                    if (udsProtocol != null && udsProtocol.DiagnosticUnit != null) {
                        oldUdsProtocol = udsProtocol;
                        break;
                    }
                }
            }

            List<IDiagnosticJobSequence> jobSequencesToAdd = new List<IDiagnosticJobSequence>();

            if (oldUdsProtocol != null) {
                foreach (IDiagnosticJobSequence seq in oldUdsProtocol.DiagnosticUnit.JobSequenceList) {
                    // The init, deinit and sign-of-life sequences are excluded by reference; the
                    // imported unit's own ones are added back below.
                    if (seq != oldUdsProtocol.DiagnosticUnit.InitSequence &&
                    seq != oldUdsProtocol.DiagnosticUnit.DeinitSequence &&
                    seq != oldUdsProtocol.DiagnosticUnit.SignOfLifeSequence) {
                        ImportedDiagnosticJobSequence newSeq = ImportHandlerNoUi.CloneExistingJobSequence(seq, availableServices);
                        jobSequencesToAdd.Add(newSeq);
                    }
                }
            }
            #endregion

            #region --Element-Selection----------------------------------------

            using (JobSequencesDialog dlg = new JobSequencesDialog()) {
                // The dialog receives the imported file's path, built from SourcePath, a backslash
                // and A2LFile.
                dlg.Init(importedEcu.SourcePath + "\\" + importedEcu.A2LFile, ProtocolTypes.UDS, jobSequencesToAdd, availableServices, this.Factory);
                dlg.Text = Properties.Resources.DIALOG_CAPTION_IMPORT_PDX;
                if (this.BusConnector != null && !string.IsNullOrEmpty(this.BusConnector.Name)) {
                    dlg.Text += ": " + this.BusConnector.Name;
                }
                if (appMainForm != null) {
                    dlg.Icon = appMainForm.Icon;
                }
                if (xtraForm != null) {
                    dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                }
                if (dlg.ShowDialog(appMainForm) != DialogResult.OK) {
                    return string.Empty; // user aborted
                }
            }
            #endregion

            // The imported unit's sequence list is rebuilt: its own init, deinit and sign-of-life
            // sequences first, then the sequences from the dialog list.
            IDiagnostic udsDiagnosticUnit = importedDiagUnit;
            udsDiagnosticUnit.JobSequenceList.Clear();

            if (udsDiagnosticUnit.InitSequence != null) {
                udsDiagnosticUnit.JobSequenceList.Add(udsDiagnosticUnit.InitSequence);
            }
            if (udsDiagnosticUnit.DeinitSequence != null) {
                udsDiagnosticUnit.JobSequenceList.Add(udsDiagnosticUnit.DeinitSequence);
            }
            if (udsDiagnosticUnit.SignOfLifeSequence != null) {
                udsDiagnosticUnit.JobSequenceList.Add(udsDiagnosticUnit.SignOfLifeSequence);
            }

            foreach (IDiagnosticJobSequence seq in jobSequencesToAdd) {
                udsDiagnosticUnit.JobSequenceList.Add(seq);
            }

            try {
                if (appMainForm != null) {
                    appMainForm.Cursor = Cursors.WaitCursor;
                }

                this.progress = IPEThreadedProgressDialog.AcquireInstance();
                if (this.progress != null) {
                    this.progress.AbortButtonEnabled = false;
                    this.progress.Caption = GetImporterProgressCaption();
                    this.progress.Delay = 1000;
                    this.progress.Maximum = Math.Max(jobsToImport / 10, 1);
                    this.progress.StepValue = 0;
                    this.progress.StatusTextLinesCount = 1;
                    if (xtraForm != null) {
                        this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                    }
                    this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                }

                this.TransferImportedJobsToModel(true, false);
            } finally {
                if (this.progress != null) {
                    this.progress.ReleaseInstance();
                }

                if (appMainForm != null) {
                    appMainForm.Cursor = oldCursor;
                }

                this.progress = null;
            }
            return string.Empty;
        }

        /// <summary>
        /// Takes the first protocol of the imported ECU. UDS on CAN is checked before UDS on
        /// Ethernet, and anything else gives null.
        /// </summary>
        private IDiagnostic GetImportableDiagnosticUnit(IEcu importedEcu) {
            IProtocol proto = ((IList)importedEcu.Protocols)[0] as IProtocol;
            ImportedProtocolUdsOnCan canProto = proto as ImportedProtocolUdsOnCan;
            ImportedProtocolUdsEth ethProto = proto as ImportedProtocolUdsEth;

            if (canProto == null && ethProto == null) {
                return null;
            }

            if (canProto == null) {
                return ethProto.DiagnosticUnit;
            }
            return canProto.DiagnosticUnit;
        }

        /// <summary>
        /// Returns the first job of each non-empty sequence, excluding the jobs that open the init,
        /// deinit and sign-of-life sequences, compared by reference. For example, sequences [J1] as
        /// init, [J2, J3] and [] give [J2].
        /// </summary>
        private List<IDiagnosticJob> CollectImportableServices(IDiagnostic diagnosticUnit) {
            List<IDiagnosticJob> availableServices = new List<IDiagnosticJob>();

            IDiagnosticJob initJob = diagnosticUnit.InitSequence != null ? diagnosticUnit.InitSequence.JobList[0] : null;
            IDiagnosticJob deinitJob = diagnosticUnit.DeinitSequence != null ? diagnosticUnit.DeinitSequence.JobList[0] : null;
            IDiagnosticJob solJob = diagnosticUnit.SignOfLifeSequence != null ? diagnosticUnit.SignOfLifeSequence.JobList[0] : null;

            foreach (IDiagnosticJobSequence seq in diagnosticUnit.JobSequenceList) {
                if (seq.JobList.Count >= 1 && seq.JobList[0] != initJob &&
                    seq.JobList[0] != deinitJob && seq.JobList[0] != solJob) {
                    availableServices.Add(seq.JobList[0]);
                }
            }
            return availableServices;
        }

        /// <summary>
        /// Sets the element to import for a multi-element diagnostic importer and finds the
        /// matching model ECU. Returns false only when the user cancels the dialog; importers
        /// without elements return true with oldEcu null.
        /// </summary>
        private bool SelectDiagnosticEcuToImport(IImporterInterfaceMultipleElements multiImporter, System.Windows.Forms.Form appMainForm, DevExpress.XtraEditors.XtraForm xtraForm, System.Windows.Forms.Cursor oldCursor, string fileName, ProtocolTypes selectedProto, string oldEcuKey, out IEcu oldEcu) {
            oldEcu = null;

            if (multiImporter == null) {
                return true;
            }

            List<string> elementsToImport = multiImporter.ImportableElements;
            if (elementsToImport == null) {
                return true;
            }

            FileInfo fi = new FileInfo(fileName);

            string oldEcuA2lFile = fi.Name;
            string oldEcuA2LPath = (fi.Directory != null) ? fi.Directory.FullName : string.Empty;

            // A known oldEcuKey is taken when the file still offers it; if the file does not, the
            // importer's element is left unchanged and no dialog appears.
            if (!string.IsNullOrEmpty(oldEcuKey)) {
                // set known ECU from old import
                if (elementsToImport.Contains(oldEcuKey)) {
                    multiImporter.ElementToImport = oldEcuKey;
                }
            } else {
                // If the A2L contains multiple ECUs we have to pass a filter to the Importer.
                if (elementsToImport.Count > 1) {
                    // For PDX, the variants are filtered with the keys of the model ECUs from this
                    // file that do have a diagnostic protocol, the opposite of the filter in
                    // SelectElementToImport.
                    PDXImporter.PDXImporter pdxImporter = multiImporter as PDXImporter.PDXImporter;
                    if (pdxImporter != null) {
                        List<string> ecuKeyFilter = new List<string>();
                        if (this.BusConnector.EcuList != null) {
                            // PDX: ECU is the a2lfile without path
                            foreach (IEcu importedEcu in this.BusConnector.EcuList) {
                                if (importedEcu.A2LFile.Equals(fi.Name) && this.EcuContainsDiagnosticProtocol(importedEcu)) {
                                    ecuKeyFilter.Add(importedEcu.EcuKey);
                                }
                            }
                            elementsToImport = pdxImporter.GetImportableVariants(ecuKeyFilter);
                        }
                    }

                    #region --Element-Selection----------------------------------------
                    // The progress dialog is released for the choice and recreated in the finally,
                    // also after a cancel.
                    try {
                        if (appMainForm != null) {
                            appMainForm.Cursor = oldCursor;
                        }

                        if (this.progress != null) {
                            this.progress.ReleaseInstance();
                        }

                        this.progress = null;

                        using (ElementSelectionDlg dlg = new ElementSelectionDlg() { ElementNames = elementsToImport, Text = multiImporter.SelectDialogTitle, DescriptionText = multiImporter.SelectDialogDescriptionText }) {
                            if (appMainForm != null && appMainForm.Icon != null) {
                                dlg.Icon = appMainForm.Icon;
                            }

                            if (xtraForm != null) {
                                dlg.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                            }

                            if (dlg.ShowDialog(appMainForm) != DialogResult.OK) {
                                return false; // user aborted
                            }

                            // The protocol is passed along with the element only when the element
                            // is chosen through the dialog.
                            multiImporter.ProtocolToImport = selectedProto;
                            multiImporter.ElementToImport = dlg.SelectedElement;
                        }
                    } finally {
                        if (appMainForm != null) {
                            appMainForm.Cursor = Cursors.WaitCursor;
                        }

                        if (this.progress == null) {
                            this.progress = IPEThreadedProgressDialog.AcquireInstance();
                            if (this.progress != null) {
                                this.progress.AbortButtonEnabled = false;
                                this.progress.Caption = GetImporterProgressCaption();
                                this.progress.Delay = 0;
                                this.progress.Maximum = 0;
                                this.progress.StatusTextLinesCount = 1;
                                this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_READING_FILE;
                                if (xtraForm != null) {
                                    this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                                }
                                this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                            }
                        }
                    }
                    #endregion
                } else {
                    // take the first element if we cannot decide on our own
                    multiImporter.ElementToImport = elementsToImport[0];
                }
            }

            // The model ECU must come from the same file name, carry the element as its key (or as
            // its Name when the key is empty), be among the offered elements and have a diagnostic
            // protocol. An ECU whose SourcePath equals the file's directory wins at once;
            // otherwise the last matching ECU from another directory is used.
            if (this.BusConnector.EcuList != null) {
                IEcu sameFileEcu = null;
                foreach (IEcu ecu in this.BusConnector.EcuList) {
                    if (ecu.A2LFile.Equals(oldEcuA2lFile)) {
                        string oldEcuKey2 = string.IsNullOrEmpty(ecu.EcuKey) ? ecu.Name : ecu.EcuKey;
                        if (multiImporter.ElementToImport.Equals(oldEcuKey2) && elementsToImport.Contains(oldEcuKey2) && this.EcuContainsDiagnosticProtocol(ecu)) {
                            if (ecu.SourcePath.Equals(oldEcuA2LPath)) {
                                // found ECU with same key AND same A2L-Path
                                oldEcu = ecu;
                                break;
                            }
                            // found ECU with same key but not the same A2L-Path - store it in case we do not find one with the same A2L path
                            sameFileEcu = ecu;
                        }
                    }
                }
                if (oldEcu == null && sameFileEcu != null) {
                    // there is at least one imported ECU with the same a2l file name but different path
                    // we will do a somehow mixed import - questionable for certain configs
                    oldEcu = sameFileEcu;
                }
            }

            return true; // done
        }

        /// <summary>
        /// Checks whether ambigous protocols exist
        /// Select one to be imported
        /// </summary>
        private ProtocolTypes SelectProtocol(ProtocolTypes protocols, System.Windows.Forms.Form appMainForm, List<ProtocolTypes> conflictedProtocols) {
            // Returns the single protocol when exactly one bit is set, no protocol is conflicted
            // and no fake-protocol pseudo count applies. Otherwise the user picks from a dialog
            // that lists each bit with its pseudo signal count and conflict flag. The dialog's
            // result code is not checked: whatever SelectedProtocol holds afterwards is returned,
            // and the callers stop when it is None.
            if (appMainForm == null) {
                throw new ApplicationException("INTERNAL ERROR: Form not specified.");
            }

            // count number of supported protocols
            int foundCount = 0;
            // Counts the set bits: a value with bits 0 and 2 set gives 2.
            for (int i = 0; i < 32; i++) {
                if (((int)protocols & (1 << i)) != 0) {
                    foundCount++;
                }
            }

            // Zero bits or several bits give None, which forces the dialog.
            ProtocolTypes selectedProtocol = (foundCount == 1) ? protocols : ProtocolTypes.None;

            // Thanks to short-circuit evaluation, ProtocolSignalCount is queried only for a single
            // unconflicted protocol, and only when fake protocols are on.
            if (selectedProtocol == ProtocolTypes.None || conflictedProtocols.Count > 0 || (this.UseFakeProtocols && this.Importer.ProtocolSignalCount(selectedProtocol) < 0)) {
                DevExpress.XtraEditors.XtraForm xtraForm = appMainForm as DevExpress.XtraEditors.XtraForm;

                // if more than one protocol found - select bitwise from the displayed list box
                using (ProtocolSelect protoSelect = new ProtocolSelect()) {
                    if (appMainForm.Icon != null) {
                        protoSelect.Icon = appMainForm.Icon;
                    }

                    protoSelect.AvailableProtocols.Clear();
                    for (int i = 0; i < 32; i++) {
                        ProtocolTypes testProto = protocols & (ProtocolTypes)(1 << i);
                        if (testProto != ProtocolTypes.None) {
                            int pseudoSignalCount = this.Importer.ProtocolSignalCount(testProto);

                            EProtocolToString protoStr = new EProtocolToString(testProto, pseudoSignalCount, conflictedProtocols.Contains(testProto));
                            protoSelect.AvailableProtocols.Add(protoStr);
                        }
                    }

                    // The progress dialog is released before the modal list; after the dialog a
                    // new one is started with Maximum 1 and the parsing status. Outside the dialog
                    // branch, the held progress dialog is left untouched.
                    if (this.progress != null) {
                        this.progress.ReleaseInstance();
                    }

                    if (xtraForm != null) {
                        protoSelect.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                    }

                    // Show the dialog.
                    protoSelect.ShowDialog(appMainForm);

                    // Get the Checklist Item that was picked.
                    selectedProtocol = protoSelect.SelectedProtocol;
                }

                this.progress = IPEThreadedProgressDialog.AcquireInstance();
                if (this.progress != null) {
                    this.progress.AbortButtonEnabled = false;
                    this.progress.Caption = GetImporterProgressCaption();
                    this.progress.Delay = 1000;
                    this.progress.Maximum = 1;
                    this.progress.StepValue = 0;
                    this.progress.StatusTextLinesCount = 1;
                    this.progress.StatusText = Properties.Resources.PROGRESS_TEXT_PARSING_FILE;
                    if (xtraForm != null) {
                        this.progress.AdaptToSkin(CommonSkins.GetSkin(xtraForm.LookAndFeel));
                    }
                    this.progress.Start(appMainForm, (this.defaultLookAndFeel != null) ? this.defaultLookAndFeel.SkinAssemblies : null);
                }
            }

            return selectedProtocol;
        }
    }
}
