/*
 * Connects the acquisition workspace to the connection setup and the acquisition document. It
 * copies configuration options between active connections and settings groups and forwards channel
 * output requests to the Rt calls. Static handlers turn incoming callbacks into events, log
 * messages, popups and status entries. New, detect and load all replace the configuration in the
 * same order: pause script recording, detach the change handler from the old configuration,
 * ExitConfiguration, create or open, Sync with malSetup, reattach the handler, reset the mode to
 * OFF, clear undo, restore recording and record the command.
 */
namespace CALVETIX.IPEmotion.Acquisition
{
    using CALVETIX.IPEmotion.Acquisition.Model;
    using System;

    public partial class AcquisitionWorkspace : Base.IAcquisitionWorkspace, Base.IScopeWorkspace, Base.ITrafficAnalyzerWorkspace, Base.ITrafficGeneratorWorkspace, Shared.IMacroRecording
    {
        /// <summary>
        /// Applies stored settings to options. Each active connection is matched to the settings
        /// group named by its TagName, and each option flagged Configuration that has an entry in
        /// that group is set from the stored string. Connections without a group, and options
        /// without an entry, keep their current values.
        /// </summary>
        public void ReadConfigurationOptions(Shared.CommonSettings settings)
        {
            foreach (MalPool.MalConnection connection in this.malSetup.ConnectionList)
            {
                if ((connection.Active && settings.HasGroup(connection.TagName)) && (connection.MalDescription.Options.OptionList != null))
                {
                    foreach (MalPool.MalOption option in connection.MalDescription.Options.OptionList)
                    {
                        if (option.Configuration && settings.HasEntry(connection.TagName, option.Name))
                        {
                            // The current value is read only to test for null; an option whose
                            // member is currently null is skipped, as is a null stored entry.
                            object memberValue = option.GetMemberValue(connection.MalDescription.OptionsSettings);
                            object entry = settings.GetEntry(connection.TagName, option.Name, null);
                            if ((memberValue != null) && (entry != null))
                            {
                                // A conversion failure is traced and the loop moves on, so one bad
                                // entry does not stop the remaining options from loading.
                                try
                                {
                                    option.SetMemberValueFromInvariantCultureString(connection.MalDescription.OptionsSettings, entry);
                                }
                                catch (Exception exception)
                                {
                                    Shared.Base.ErrorHandling.IpeTrace.Trace(Shared.Base.ErrorHandling.IpeTrace.Severity.Error, Shared.Base.ErrorHandling.IpeTrace.Filter.Base, "IO", "ReadConfigurationptions {0} failed: {1}", option.Name, exception.ToString());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The inverse of ReadConfigurationOptions. It writes every Configuration option of each
        /// active connection, whether or not an entry already exists. Values are stored as
        /// invariant-culture strings, so they parse the same way when read back under any UI
        /// culture.
        /// </summary>
        public void WriteConfigurationOptions(Shared.CommonSettings settings)
        {
            foreach (MalPool.MalConnection connection in this.malSetup.ConnectionList)
            {
                if (connection.Active && (connection.MalDescription.Options.OptionList != null))
                {
                    foreach (MalPool.MalOption option in connection.MalDescription.Options.OptionList)
                    {
                        if (option.Configuration)
                        {
                            settings.MakeEntry(connection.TagName, option.Name, option.GetMemberValueAsInvariantCultureString(connection.MalDescription.OptionsSettings).ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// channelOutputHandle is passed by ref so the runtime call can write the handle; that
        /// handle is what RemoveChannelOutput later expects.
        /// </summary>
        public void AddChannelOutput(ref int channelOutputHandle, uint channelId, ushort dataSize, byte[] data, double frequency)
        {
            RtAddChannelOutput(ref channelOutputHandle, channelId, dataSize, data, frequency);
        }

        public void RemoveChannelOutput(int channelOutputHandle)
        {
            RtRemoveChannelOutput(channelOutputHandle);
        }

        /// <summary>
        /// Setting true first calls the handler with mode 0xffffffff, id 0 and no description while
        /// the flag still holds its old value. Subscribers therefore get that call only when
        /// callbacks were enabled before. The flag is then set to disable them. Setting false only
        /// re-enables and sends nothing.
        /// </summary>
        private static bool HardwareChangeCallbackState
        {
            get
            {
                return hardwareChangeCallbackDisabled;
            }
            set
            {
                if (value)
                {
                    HandleHardwareChangeCallback(0xffffffff, 0, null);
                }
                hardwareChangeCallbackDisabled = value;
            }
        }

        /// <summary>
        /// Raises hardwareChangeEvent with a null sender; calls arriving while there are no
        /// subscribers or while callbacks are disabled are dropped.
        /// </summary>
        private static void HandleHardwareChangeCallback(uint mode, uint id, string description)
        {
            if ((hardwareChangeEvent != null) && !hardwareChangeCallbackDisabled)
            {
                hardwareChangeEvent(null, new HardwareChangeEventArgs(mode, id, description));
            }
        }

        /// <summary>
        /// fileTime is a Windows file time, and FromFileTime converts it to local time. An
        /// out-of-range value, or a failure in the log handler, is traced here instead of being
        /// thrown out of the callback.
        /// </summary>
        private static void HandleMessageCallback(long fileTime, ushort type, string message, string source)
        {
            try
            {
                DateTime time = DateTime.FromFileTime(fileTime);
                Shared.Base.ErrorHandling.LogMessageHandler.AddMessage(time, (Shared.Base.ErrorHandling.MessageType)type, message, source);
            }
            catch (Exception exception)
            {
                Shared.Base.ErrorHandling.IpeTrace.Trace(Shared.Base.ErrorHandling.IpeTrace.Severity.Error, Shared.Base.ErrorHandling.IpeTrace.Filter.Base, "SYSTEM", "HandleMessageCallback: {0}", exception.ToString());
            }
        }

        /// <summary>
        /// Limit ids not found in limitCallbackMap are ignored. For a known node, the actual and
        /// comparison values are formatted with the source channel's physical-value formatting, and
        /// direction is turned into an operator string before the message is queued as a popup.
        /// </summary>
        private static void HandleLimitCallback(int limitId, long fileTime, double actualValue, double comparisonValue, int direction)
        {
            MonitoringNode node;
            if (MonitoringNode.limitCallbackMap.TryGetValue(limitId, out node))
            {
                DateTime time = DateTime.FromFileTime(fileTime);
                Base.IPopupElement element = new Base.LimitMessage(time, node.Name, node.MessageText, node.MessageType, node.SourceChannelName, node.SourceChannel.GetPhysicalValueAsString(actualValue), node.GetComparisonOperatorString(direction), node.SourceChannel.GetPhysicalValueAsString(comparisonValue), node.Color);
                Base.PopupElementHandler.AddElement(element);
            }
        }

        private static void HandleHardwareStatusCallback(int id, ushort type, string message, string source)
        {
            Shared.Base.ErrorHandling.ObjectStatusHandler.SetHardwareStatus(new Shared.Base.ErrorHandling.HardwareStatusInfo((Shared.Types.StatusType)type, message, source, id));
        }

        /// <summary>
        /// An objectId of uint.MaxValue means no source object. Any other id is looked up in the
        /// kernel workspace configuration, and if no node matches, the message is still logged with
        /// an empty source.
        /// </summary>
        private static void HandleOutputDataCallback(long fileTime, ushort type, string message, uint objectId)
        {
            DateTime time = DateTime.FromFileTime(fileTime);
            string source = string.Empty;
            if (objectId < uint.MaxValue)
            {
                MalNode malNodeById = kernelWorkspace.AcquisitionConfiguration.GetMalNodeById((int)objectId);
                if (malNodeById != null)
                {
                    source = malNodeById.Name;
                }
            }
            Shared.Base.ErrorHandling.LogMessageHandler.AddMessage(Shared.Base.ErrorHandling.MsgSink.All, time, (Shared.Base.ErrorHandling.MessageType)type, message, source);
        }

        /// <summary>
        /// Assigned to each configuration that New, Detect and Load create, so a configuration
        /// replaced later still sees the same application data.
        /// </summary>
        public IPEmotion.Model.IApplicationData ApplicationData { get; set; }

        public AcquisitionConfiguration AcquisitionConfiguration
        {
            get
            {
                return this.acquisitionDocument.Configuration;
            }
        }

        public void NewAcquisitionConfiguration()
        {
            // Recording is switched off so internal steps are not captured as script commands. The
            // finally block restores it, and RecordCommand runs only after a successful reset
            // because an exception skips it.
            bool flag = Shared.ScriptRecorder.RecorderActive;
            try
            {
                Shared.ScriptRecorder.RecorderActive = false;
                // The handler is detached from the old configuration before it is replaced, so the
                // discarded object can no longer raise changes into this workspace.
                if ((acquisitionConfigurationChangedEvent != null) && (acquisitionDocument.Configuration != null))
                {
                    acquisitionDocument.Configuration.ConfigurationChanged -= acquisitionConfigurationChangedEvent;
                }
                ExitConfiguration();
                acquisitionDocument.New();
                this.acquisitionDocument.Sync(this.malSetup);
                if (acquisitionConfigurationChangedEvent != null)
                {
                    // The full change notification is raised directly, before the handler is
                    // attached to the new configuration, so listeners hear about the reset exactly
                    // once.
                    acquisitionConfigurationChangedEvent(null, new AcquisitionConfigurationChangedEventArgs(AcquisitionNodeGroups.All, ConfigurationActions.All));
                }
                if (acquisitionConfigurationChangedEvent != null)
                {
                    acquisitionDocument.Configuration.ConfigurationChanged += acquisitionConfigurationChangedEvent;
                }
                if ((this.projectParameterDocument != null) && (this.projectParameterDocument.Configuration != null))
                {
                    acquisitionDocument.Configuration.ProjectConfiguration = this.projectParameterDocument.Configuration;
                }
                // Raised before AcquisitionMode is set to OFF, so the arguments still include the
                // mode that was in effect before the reset.
                this.FireAcquisitionModeChanged(this, new AcquisitionModeChangeEventArgs(AcquisitionMode.ACQUISITION_MODE_OFF, this.AcquisitionMode));
                acquisitionDocument.Configuration.ApplicationData = ApplicationData;
                this.AcquisitionMode = AcquisitionMode.ACQUISITION_MODE_OFF;
                if (this.channelStatusChangedEvent != null)
                {
                    this.channelStatusChangedEvent(this, null);
                }
                if (this.AcquisitionConfiguration.UndoManager != null)
                {
                    this.AcquisitionConfiguration.UndoManager.Clear();
                }
            }
            finally
            {
                Shared.ScriptRecorder.RecorderActive = flag;
            }
            RecordCommand("NewAcquisitionConfiguration", null);
        }


        public void DetectHardware()
        {
            // Hardware-change callbacks stay suppressed for the whole detection. Both the cancel
            // path below and the finally block re-enable them.
            HardwareChangeCallbackState = true;

            // A pre-detect subscriber can veto detection. Its message becomes an error status on
            // the current configuration, and the method returns before that configuration is
            // reset.
            if (operationPreDetectHardwareEvent != null)
            {
                bool cancelled;
                string message;
                operationPreDetectHardwareEvent(out cancelled, out message);
                if (cancelled)
                {
                    AcquisitionConfiguration.AddConfigurationStatusInfo(new Shared.Base.ErrorHandling.ConfigurationStatusInfo(Shared.Types.StatusType.STATUS_ERROR, "COM", message, this));
                    HardwareChangeCallbackState = false;
                    return;
                }
            }

            // The buffer is reused for every poll, and 256 is passed as its capacity to
            // GetCurrentOperation.
            System.Text.StringBuilder operation = new System.Text.StringBuilder(256);
            IPEmotion.Base.OperationProgressEventArgs e = new IPEmotion.Base.OperationProgressEventArgs(Properties.Resources.HARDWARE_DETECTION, Properties.Resources.HARDWARE_DETECTION);
            e.AbortHandler = OnOperationCanceled;
            // Reset so that a cancel from an earlier operation does not abort this detection at
            // once.
            cancelOperationHandle.Reset();
            ThreadExchangeData data = new ThreadExchangeData();
            bool recorderActive = Shared.ScriptRecorder.RecorderActive;
            // The file is deleted before detection, so a file found in the finally block was
            // written by this run. It is reopened as a workspace only when exactly one system was
            // detected.
            string applicationDataPath = Shared.ApplicationSettings.ApplicationDataPath + "IPEmotion.ibf";
            try
            {
                Shared.ScriptRecorder.RecorderActive = false;
                if ((acquisitionConfigurationChangedEvent != null) && (acquisitionDocument.Configuration != null))
                {
                    acquisitionDocument.Configuration.ConfigurationChanged -= acquisitionConfigurationChangedEvent;
                }
                ExitConfiguration();
                acquisitionDocument.New();
                this.acquisitionDocument.Sync(this.malSetup);
                if (acquisitionConfigurationChangedEvent != null)
                {
                    acquisitionDocument.Configuration.ConfigurationChanged += acquisitionConfigurationChangedEvent;
                }
                if (System.IO.File.Exists(applicationDataPath))
                {
                    System.IO.File.Delete(applicationDataPath);
                }
                acquisitionDocument.Configuration.PreDetectHardware();
                acquisitionDocument.Configuration.ApplicationData = ApplicationData;
                if (operationProgressEvent != null)
                {
                    operationProgressEvent(this, e);
                }
                e.State = IPEmotion.Base.OperationProgressStates.OPERATION_RUNNING;
                // Detection runs on a background thread, which does not keep the process alive.
                // This thread polls every 500 ms and pumps the UI message loop with DoEvents, so
                // the window stays responsive and the abort handler can run. A progress event is
                // sent only when the operation text is non-empty and differs from the last step.
                System.Threading.Thread thread1 = new System.Threading.Thread(DetectHardwareThread);
                thread1.IsBackground = true;
                thread1.Start(data);
                while (thread1.IsAlive)
                {
                    System.Threading.Thread.Sleep(500);
                    System.Windows.Forms.Application.DoEvents();
                    if (GetCurrentOperation(operation, 256) == 0)
                    {
                        string op = operation.ToString();
                        if ((op != e.Step) && (op != string.Empty))
                        {
                            e.Step = op;
                            if (operationProgressEvent != null)
                            {
                                operationProgressEvent(this, e);
                            }
                        }
                    }
                }
                // Recording is restored before RecordCommand so the DetectHardware call itself is
                // recorded; finally restores it again for the failure path.
                Shared.ScriptRecorder.RecorderActive = recorderActive;
                RecordCommand("DetectHardware", null);

                if (operationPostDetectHardwareEvent != null)
                {
                    operationPostDetectHardwareEvent();
                }
            }
            catch
            {
                // Any exception leaves a nonzero result, so the finally block reports a detection
                // error instead of letting the original exception escape.
                data.Result = 0x80004005;
            }
            finally
            {
                // Progress always ends in OPERATION_FINISHED with an empty title, whether
                // detection succeeded, failed or was cancelled.
                e.Title = string.Empty;
                e.State = IPEmotion.Base.OperationProgressStates.OPERATION_FINISHED;
                if (operationProgressEvent != null)
                {
                    operationProgressEvent(this, e);
                }
                if (System.IO.File.Exists(applicationDataPath) && (acquisitionDocument.Configuration.GetSystemList().Count == 1))
                {
                    try
                    {
                        acquisitionDocument.Configuration.ApplicationData.OpenWorkspaceFromIbf(applicationDataPath);
                    }
                    catch (Shared.Base.ErrorHandling.IncompatibleVersionException exception)
                    {
                        Shared.Base.ErrorHandling.LogMessageHandler.AddMessage(Shared.Base.ErrorHandling.MsgSink.All, DateTime.Now, Shared.Base.ErrorHandling.MessageType.Warning, exception.Message, Shared.ApplicationSettings.ApplicationName);
                    }
                    catch (Exception exception)
                    {
                        Shared.Base.ErrorHandling.IpeTrace.Trace(Shared.Base.ErrorHandling.IpeTrace.Severity.Error, Shared.Base.ErrorHandling.IpeTrace.Filter.Base, "ACQUISITION", "OpenWorkspaceFromIbf: {0}", exception.ToString());
                    }
                }
                // One full change notification is sent after detection and any workspace reload,
                // so views rebuild from the final configuration.
                acquisitionDocument.Configuration.FireConfigurationChange(AcquisitionNodeGroups.All, ConfigurationActions.All);
                if (acquisitionDocument.UndoManager != null)
                {
                    AcquisitionConfiguration.UndoManager.Clear();
                }
                AcquisitionMode = AcquisitionMode.ACQUISITION_MODE_OFF;
                Shared.ScriptRecorder.RecorderActive = recorderActive;
                HardwareChangeCallbackState = false;
                // A cancel is only logged as information. Any other nonzero result throws from
                // finally with the device detection error.
                if (data.Result == OperationCanceled)
                {
                    Shared.Base.ErrorHandling.LogMessageHandler.AddMessage(DateTime.Now, Shared.Base.ErrorHandling.MessageType.Info, Properties.Resources.OPERATION_CANCELED, Properties.Resources.HARDWARE_DETECTION);
                }
                else if (data.Result != 0)
                {
                    ThrowRtRuntimeException(Properties.Resources.ERROR_DEVICE_DETECTION);
                }
            }
        }

        /// <summary>
        /// Opens a configuration file in place of the current one. Temporary files are opened the
        /// same way but are never recorded as script commands.
        /// </summary>
        public void LoadAcquisitionConfiguration(string fileName, bool isTempFile, bool clearOnTempFile)
        {
            bool recorderActive = Shared.ScriptRecorder.RecorderActive;
            try
            {
                Shared.ScriptRecorder.RecorderActive = false;
                if ((acquisitionConfigurationChangedEvent != null) && (acquisitionDocument.Configuration != null))
                {
                    acquisitionDocument.Configuration.ConfigurationChanged -= acquisitionConfigurationChangedEvent;
                }
                ExitConfiguration();
                acquisitionDocument.Open(fileName, isTempFile, clearOnTempFile);
                if (acquisitionConfigurationChangedEvent != null)
                {
                    acquisitionDocument.Configuration.ConfigurationChanged += acquisitionConfigurationChangedEvent;
                }
                if ((this.projectParameterDocument != null) && (this.projectParameterDocument.Configuration != null))
                {
                    acquisitionDocument.Configuration.ProjectConfiguration = this.projectParameterDocument.Configuration;
                }
                acquisitionDocument.Configuration.ApplicationData = ApplicationData;
                // Change notifications are held back while Sync, InitAfterLoad and the status
                // marking below run. They are then announced by the single FireConfigurationChange
                // before ResumeConfigurationChange.
                acquisitionDocument.Configuration.SuspendConfigurationChange();
                this.acquisitionDocument.Sync(this.malSetup);
                acquisitionDocument.Configuration.InitAfterLoad();
                foreach (MalConfiguration configuration in acquisitionDocument.Configuration.HardwareConfiguration.MalConfigurationArray)
                {
                    // A configuration left without a connection after Sync is marked not active if
                    // its type id exists in malSetup but is unbound, and not available if no
                    // connection of that type exists.
                    if (configuration.MalConnection == null)
                    {
                        if (this.malSetup.FindMalConnection(configuration.TypeId) != null)
                        {
                            configuration.AddStatusInformation(Properties.Resources.MAL_NOT_ACTIVE);
                        }
                        else
                        {
                            configuration.AddStatusInformation(Properties.Resources.MAL_NOT_AVAILABLE);
                        }
                    }
                }
                acquisitionDocument.Configuration.FireConfigurationChange(AcquisitionNodeGroups.All, ConfigurationActions.All);
                acquisitionDocument.Configuration.ResumeConfigurationChange();
                this.FireAcquisitionModeChanged(this, new AcquisitionModeChangeEventArgs(AcquisitionMode.ACQUISITION_MODE_OFF, this.AcquisitionMode));
                this.AcquisitionMode = AcquisitionMode.ACQUISITION_MODE_OFF;
                if (this.channelStatusChangedEvent != null)
                {
                    this.channelStatusChangedEvent(this, null);
                }
                if (this.AcquisitionConfiguration.UndoManager != null)
                {
                    this.AcquisitionConfiguration.UndoManager.Clear();
                }
                // Cleared last so that the loading steps above do not leave a freshly opened
                // configuration flagged as unsaved.
                this.AcquisitionConfiguration.Modified = false;
            }
            finally
            {
                Shared.ScriptRecorder.RecorderActive = recorderActive;
            }
            if (!isTempFile)
            {
                RecordCommand("LoadAcquisitionConfiguration", new object[] { fileName });
            }
        }
    }
}
