namespace CALVETIX.IPEmotion.Acquisition
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Properties;
    using Base;
    using CALVETIX.IPEmotion.Base;
    using CALVETIX.IPEmotion.Acquisition.Model;
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.IPEmotion.Acquisition.MalApiEx;
    using CALVETIX.IPEmotion.Acquisition.MalPool;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.IPEmotion.License;
    using CALVETIX.IPEmotion.Project.Model;
    using CALVETIX.IPEmotion.ViewBase.Model;
    using CALVETIX.IPEmotion.ViewOnline.Model;
    using CALVETIX.GarleVia.Wrapper;
    using project = CALVETIX.IPEmotion.Project;
    using ipeModel = CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Base.ErrorHandling;

    public partial class AcquisitionWorkspace : IAcquisitionWorkspace, IScopeWorkspace, ITrafficAnalyzerWorkspace, ITrafficGeneratorWorkspace, IMacroRecording
    {
        /// <summary>
        /// Resets the hardware and reloads the hardware configuration.
        /// </summary>
        public void ResetHardware()
        {
            // callback interface must not call to ask for data
            // while hardware reset is running
            AcquisitionWorkspace.HardwareChangeCallbackState = true;

            StringBuilder status = new StringBuilder(256);
            OperationProgressEventArgs progressArgs = new OperationProgressEventArgs(Resources.HARDWARE_RESET,
                Resources.HARDWARE_RESET);
            progressArgs.AbortHandler = OnOperationCanceled;

            // The cancel handle is reset before the worker starts so that a cancel from an earlier
            // operation does not stop this one.
            this.cancelOperationHandle.Reset();
            Thread resetThread = new Thread(this.ResetHardwareThread);
            resetThread.IsBackground = true;

            // notify that the operation has started
            if (this.operationProgressEvent != null) 
            { 
                this.operationProgressEvent(this, progressArgs); 
            }
            progressArgs.State = OperationProgressStates.OPERATION_RUNNING;

            ThreadExchangeData data = new ThreadExchangeData();
            try
            {
                this.AcquisitionConfiguration.SuspendConfigurationChange();
                if (this.OnlineViewConfiguration != null)
                {
                    this.OnlineViewConfiguration.SuspendConfigurationChange();
                }

                // This pre reset step on the configuration runs before the worker thread starts.
                this.acquisitionDocument.Configuration.PreResetHardware();

                resetThread.Start(data);
                // The UI thread polls the worker every 500 ms and pumps Windows messages, so the
                // progress dialog stays responsive and its abort handler can fire while the worker
                // runs.
                while (resetThread.IsAlive)
                {
                    Thread.Sleep(500);
                    Application.DoEvents();
                    // A return value of 0 means the status buffer was filled. Progress is raised
                    // only when the step text changes and is not empty, so repeated polls do not
                    // flood subscribers.
                    if (GetCurrentOperation(status, 256) == 0)
                    {
                        string outp = status.ToString();
                        if (outp != progressArgs.Step && outp != String.Empty)
                        {
                            progressArgs.Step = outp;
                            if (this.operationProgressEvent != null) 
                            { 
                                this.operationProgressEvent(this, progressArgs); 
                            }
                        }
                    }
                }
                RecordCommand("ResetHardware", null);
            }
            catch (Exception)
            {
                data.Result = 0x80004005;
            }
            finally
            {
                // notify that the operation has ended
                progressArgs.Title = String.Empty;
                progressArgs.State = OperationProgressStates.OPERATION_FINISHED;
                if (this.operationProgressEvent != null) 
                { 
                    this.operationProgressEvent(this, progressArgs); 
                }

                // Configuration change notifications stay suspended until here, so subscribers see
                // one hardware change event only after the reset has finished.
                this.AcquisitionConfiguration.FireConfigurationChange(
                    AcquisitionNodeGroups.MalConfiguration,
                    ConfigurationActions.Configured);

                this.AcquisitionConfiguration.ResumeConfigurationChange();

                if (this.OnlineViewConfiguration != null)
                {
                    this.OnlineViewConfiguration.ResumeConfigurationChange();
                }

                if (this.acquisitionDocument.UndoManager != null)
                {
                    // The undo history refers to the configuration from before the reset, so it is
                    // dropped.
                    this.acquisitionDocument.Configuration.UndoManager.Clear();
                }
                AcquisitionWorkspace.HardwareChangeCallbackState = false;

                if (data.Result == AcquisitionWorkspace.OperationCanceled)
                {
                    LogMessageHandler.AddMessage(DateTime.Now, Shared.Base.ErrorHandling.MessageType.Info, Resources.OPERATION_CANCELED,
                        Resources.HARDWARE_RESET);
                }
                else if (data.Result != 0)
                {
                    // The worker's result is checked only after configuration changes are resumed
                    // and the callback state is cleared, so a failed reset never leaves
                    // notifications suspended. A cancel is logged instead of thrown.
                    ThrowRtRuntimeException(Resources.ERROR_DEVICE_INIT);
                }
            } // finally
        }

        /// <summary>
        /// Returns a formatted message naming the first MAL configuration whose description reports
        /// it cannot map. Returns an empty string when all can map; entries with no connection or
        /// description are skipped.
        /// </summary>
        public string IsMappingSupported()
        {
            string description;
            foreach (MalConfiguration malConfiguration in this.acquisitionDocument.Configuration.HardwareConfiguration.MalConfigurationArray)
            {
                if (malConfiguration.MalConnection != null &&
                    malConfiguration.MalConnection.MalDescription != null &&
                    !malConfiguration.MalConnection.MalDescription.CanMap)
                {
                    description = String.Format(CultureInfo.CurrentUICulture, Resources.MAPPING_NOT_SUPPORTED,
                        malConfiguration.Name);

                    return description;
                }
            }
            return String.Empty;
        }
        /// <summary>
        /// mappingConfiguration is null if the exception happens before it is created. Otherwise it
        /// holds the configuration the worker thread left in the exchange data.
        /// </summary>
        public void MapHardware(out AcquisitionConfiguration mappingConfiguration)
        {
            StringBuilder status = new StringBuilder(256);
            OperationProgressEventArgs progressArgs = new OperationProgressEventArgs(Resources.HARDWARE_DETECTION,
                Resources.HARDWARE_DETECTION);
            progressArgs.AbortHandler = OnOperationCanceled;

            this.cancelOperationHandle.Reset();
            ThreadExchangeDataMapHardware data = new ThreadExchangeDataMapHardware();

            // remember our current recording state
            bool recording = ScriptRecorder.RecorderActive;
            mappingConfiguration = null;

            try
            {
                // to prevent the recorder from catching unwanted actions
                ScriptRecorder.RecorderActive = false;

                this.AcquisitionConfiguration.SuspendConfigurationChange();

                // remove all malchannels from the scope display
                this.ExitConfiguration();

                // Create a mapping configuration
                IDServer idServer = new IDServer();
                // The mapping configuration gets its own ID server, so its IDs are assigned apart
                // from the live configuration.
                mappingConfiguration = new AcquisitionConfiguration();                
                mappingConfiguration.InitId(idServer);

                // initial synchronization (this has to be done before we can call PreDetectHardware()!)
                // The mapped MALs will replace the MALs in our local pool
                mappingConfiguration.HardwareConfiguration.Sync(this.MalSetup);

                // Pre-detect operation
                mappingConfiguration.PreDetectHardware();

                // notify that the operation has started
                if (this.operationProgressEvent != null) 
                { 
                    this.operationProgressEvent(this, progressArgs); 
                }
                progressArgs.State = OperationProgressStates.OPERATION_RUNNING;

                // Start the detection thread
                Thread resetThread = new Thread(this.MapHardwareThread);
                resetThread.IsBackground = true;
                data.MappingConfiguration = mappingConfiguration;
                resetThread.Start(data);

                while (resetThread.IsAlive)
                {
                    Thread.Sleep(500);
                    Application.DoEvents();
                    if (GetCurrentOperation(status, 256) == 0)
                    {
                        string outp = status.ToString();
                        if (outp != progressArgs.Step && outp != String.Empty)
                        {
                            progressArgs.Step = outp;
                            if (this.operationProgressEvent != null) 
                            { 
                                this.operationProgressEvent(this, progressArgs); 
                            }
                        }
                    }
                }

                // The worker may replace the configuration it was given, so the result is read
                // back from the exchange data rather than from the local variable.
                mappingConfiguration = data.MappingConfiguration;
            }
            catch (Exception)
            {
                data.Result = 0x80004005;
            }
            finally
            {
                // restore record state
                ScriptRecorder.RecorderActive = recording;

                // notify that the operation has ended
                progressArgs.Title = String.Empty;
                progressArgs.State = OperationProgressStates.OPERATION_FINISHED;
                if (this.operationProgressEvent != null) 
                { 
                    this.operationProgressEvent(this, progressArgs); 
                }

                this.AcquisitionConfiguration.ResumeConfigurationChange();

                if (data.Result == AcquisitionWorkspace.OperationCanceled)
                {
                    LogMessageHandler.AddMessage(DateTime.Now, Shared.Base.ErrorHandling.MessageType.Info, Resources.OPERATION_CANCELED,
                        Resources.HARDWARE_MAPPING);
                }
                else if (data.Result != 0)
                {
                    ThrowRtRuntimeException(Resources.ERROR_DEVICE_DETECTION);
                }
            } // finally
        }        

        /// <summary>
        /// Synchronize the configuration.
        /// </summary>
        public void SyncHardware()
        {
            // Callback interface must not call to ask for data while acquisition thread is running
            AcquisitionWorkspace.HardwareChangeCallbackState = true;

            // A pre sync handler can veto the sync. In that case its message is added as a status
            // entry and the callback state is cleared before returning, because the finally block
            // below is never reached.
            bool abortOperation;
            string message;
            if (this.operationPreSyncHardwareEvent != null)
            {
                this.operationPreSyncHardwareEvent(out abortOperation, out message);
                if (abortOperation)
                {
                    this.AcquisitionConfiguration.AddConfigurationStatusInfo(new ConfigurationStatusInfo("COM", message, this));
                    AcquisitionWorkspace.HardwareChangeCallbackState = false;
                    return;
                }
            }

            StringBuilder status = new StringBuilder(256);
            OperationProgressEventArgs progressArgs = new OperationProgressEventArgs(Resources.HARDWARE_SYNC,
                Resources.HARDWARE_SYNC);
            progressArgs.AbortHandler = OnOperationCanceled;

            // Reset state of environment
            this.cancelOperationHandle.Reset();

            // Create thread to synchronize the configuration
            Thread synchronizeThread = new Thread(this.SyncConfigurationThread);
            synchronizeThread.IsBackground = true;

            ThreadExchangeData data = new ThreadExchangeData();

            try
            {
                this.AcquisitionConfiguration.SuspendConfigurationChange();

                // Unlike ResetHardware, this assumes an online view configuration exists.
                this.OnlineViewConfiguration.SuspendConfigurationChange();

                this.acquisitionDocument.Configuration.PreSyncHardware();

                // notify that the operation has started
                if (this.operationProgressEvent != null) 
                { 
                    this.operationProgressEvent(this, progressArgs); 
                }
                progressArgs.State = OperationProgressStates.OPERATION_RUNNING;

                synchronizeThread.Start(data);
                while (synchronizeThread.IsAlive)
                {
                    Thread.Sleep(500);
                    Application.DoEvents();
                    if (GetCurrentOperation(status, 256) == 0)
                    {
                        string outp = status.ToString();
                        if (outp != progressArgs.Step && outp != String.Empty)
                        {
                            progressArgs.Step = outp;
                            if (this.operationProgressEvent != null) 
                            { 
                                this.operationProgressEvent(this, progressArgs); 
                            }
                        }
                    }
                }
                
                RecordCommand("SyncHardware", null);

                // This post sync handler runs only when the sync loop finished without an
                // exception.
                if (this.operationPostSyncHardwareEvent != null)
                {
                    this.operationPostSyncHardwareEvent();
                }
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "AcquisitionWorkspace: SyncHardware: {0}", ex.ToString());
                data.Result = 0x80004005;
            }
            finally
            {
                this.AcquisitionConfiguration.ResumeConfigurationChange();
                this.OnlineViewConfiguration.ResumeConfigurationChange();

                // notify that the operation has ended
                progressArgs.Title = String.Empty;
                progressArgs.State = OperationProgressStates.OPERATION_FINISHED;
                if (this.operationProgressEvent != null) 
                { 
                    this.operationProgressEvent(this, progressArgs); 
                }

                if (this.acquisitionDocument.UndoManager != null)
                {
                    this.acquisitionDocument.UndoManager.Clear();
                }

                AcquisitionWorkspace.HardwareChangeCallbackState = false;
                
                if (data.Result == AcquisitionWorkspace.OperationCanceled)
                {
                    LogMessageHandler.AddMessage(DateTime.Now, Shared.Base.ErrorHandling.MessageType.Info, Resources.OPERATION_CANCELED,
                        Resources.HARDWARE_SYNC);
                }
                else if (data.Result != 0)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "AcquisitionWorkspace: SyncHardware failed: {0}", data.Result);
                    ThrowRtRuntimeException(Resources.ERROR_DEVICE_INIT);
                }
            } // finally
        }

        public void SaveAcquisitionConfiguration(string fileName, bool isTempFile, bool resetModifiedIfTempFile)
        {
            this.acquisitionDocument.Save(fileName, isTempFile, resetModifiedIfTempFile);
            if (!isTempFile)
            {
                object[] param;
                param = new object[] { fileName };
                // The macro command depends on the file extension. ".imc" files are recorded as a
                // measurement configuration save. Temp file saves are never recorded.
                if (fileName.ToLower().EndsWith(".imc"))
                {
                    RecordCommand("SaveMeasurementConfiguration", param);
                }
                else
                {
                    RecordCommand("SaveAcquisitionConfiguration", param);
                }
            }
        }

        #region Acquisition Handling

        /// <summary>
        /// Gets or sets the state of the acquisition.
        /// </summary>
        public AcquisitionMode AcquisitionMode
        {
            get { return this.acquisitionMode; }
            // The mode is mirrored into the document configuration so both always hold the same
            // value.
            private set 
            { 
                this.acquisitionMode = value;
                this.acquisitionDocument.Configuration.AcquisitionMode = value;
            }
        }

        /// <summary>
        /// Gets whether an acquisition is running, as the acquisition configuration holds it.
        /// </summary>
        public bool IsAcquisitionRunning()
        {
            return this.acquisitionDocument.Configuration.IsAcquisitionRunning();
        }

        /// <summary>
        /// Sets up, starts and operates the acquisition.
        /// </summary>
        /// <param name="mode">The acquisition mode.</param>
        public void StartAcquisition(AcquisitionMode mode)
        {
            // callback interface must not call to ask for data while acquisition thread is running
            AcquisitionWorkspace.HardwareChangeCallbackState = true;

            // call the pre acquisition operation
            bool abortOperation;
            string message;
            if (this.operationPreStartAcquisitionEvent != null)
            {
                this.operationPreStartAcquisitionEvent(out abortOperation, out message);
                if (abortOperation)
                {
                    this.AcquisitionConfiguration.AddConfigurationStatusInfo(new ConfigurationStatusInfo("COM", message, this));
                    AcquisitionWorkspace.HardwareChangeCallbackState = false;
                    return;
                }
            }

            // notify monitoring thread so that plugins can initialize if needed
            this.AcquisitionConfiguration.CheckConfigurationState(null);

            StringBuilder status = new StringBuilder(256);
            // log state changes in the splash screen status
            OperationProgressEventArgs progressArgs = new OperationProgressEventArgs(Resources.ACQUISITION_START,
                Resources.ACQUISITION_START);
            AcquisitionModeChangeEventArgs modeChangedArgs = new AcquisitionModeChangeEventArgs(this.AcquisitionMode, this.AcquisitionMode);

            // determine if acquisition proceeds from idle state or trigger
            AcquisitionMode oldMode = this.AcquisitionMode;
            if (this.acquisitionDocument.Configuration.RtInitNeeded)
            {
                // init mal (this is needed before an acquisition)
                if (oldMode == AcquisitionMode.ACQUISITION_MODE_OFF || oldMode == AcquisitionMode.ACQUISITION_MODE_UNDEFINED)
                {
                    bool recording = ScriptRecorder.RecorderActive;
                    try
                    {
                        // don't record this call of InitHardware()
                        ScriptRecorder.RecorderActive = false;
                        // InitHardware is called with the recorder off, so a macro replays only
                        // StartAcquisition. If init fails, the listeners get an unchanged mode
                        // pair and the method returns.
                        if (this.InitHardware(false) == false)
                        {
                            this.FireAcquisitionModeChanged(this, modeChangedArgs);
                            AcquisitionWorkspace.HardwareChangeCallbackState = false;
                            return;
                        }
                    }
                    catch (RuntimeException ex)
                    {
                        this.FireAcquisitionModeChanged(this, modeChangedArgs);
                        AcquisitionWorkspace.HardwareChangeCallbackState = false;
                        // Both the old and new mode in these args are still the current mode, so
                        // listeners see that nothing changed before the exception propagates.
                        throw ex;
                    }
                    finally
                    {
                        ScriptRecorder.RecorderActive = recording;
                    }
                }
            }

            ThreadExchangeData data = new ThreadExchangeData();
            bool failedOnCheck = false;
            try
            {
                // Check project configuration state.
                if (this.ProjectConfiguration != null)
                {
                    foreach (project.Model.ProjectParameter projectParameter in this.ProjectConfiguration.Parameters.ChildList)
                    {
                        if (projectParameter.ConfigurationStatusType == Shared.Types.StatusType.STATUS_ERROR) 
                        {
                            // This flag survives the catch below, which swallows the exception, so
                            // finally can rethrow it as an InvalidOperationException instead of a
                            // device error.
                            failedOnCheck = true;
                            throw new RuntimeException(Resources.ERROR_PROJECT_PROPERTIES);
                        }
                    }
                }
                // Start acquisition thread.
                {
                    {                
                        // notify that the operation has started
                        if (this.operationProgressEvent != null) 
                        { 
                            this.operationProgressEvent(this, progressArgs); 
                        }
                        progressArgs.State = OperationProgressStates.OPERATION_RUNNING;

                        // Set mode state to idle. Needed in case of a change detection start/stop handling.
                        this.FireAcquisitionModeChanging(this, new AcquisitionModeChangeEventArgs(mode, AcquisitionMode.ACQUISITION_MODE_OFF));

                        // Create thread to start acquisition             
                        Thread startAcquisitionThread = new Thread(this.StartAcquisitionThread);
                        startAcquisitionThread.IsBackground = true;
                        data.Mode = (ushort)mode;

                        // don't let acquisition changes interfere..
                        this.AcquisitionConfiguration.SuspendConfigurationChange();

                        startAcquisitionThread.Start(data);            
                        while (startAcquisitionThread.IsAlive)
                        {
                            // give the thread some time for completion
                            Thread.Sleep(500);

                            // 
                            // handling change detection events 
                            // 
                            if (oldMode == AcquisitionMode.ACQUISITION_MODE_UNDEFINED || oldMode == AcquisitionMode.ACQUISITION_MODE_OFF)
                            {
                                // Only change detection needs Windows message processing during 
                                // acquisition setup. Other acquisition setups resp. their callback 
                                // procedure perform Windows message processing on their own.
                                Application.DoEvents();
                            }

                            // Logging must really be optional. Even tough calls to GetCurrentOperation() 
                            // are assumed to be very fast, they could influence acquisition setup.
                            if (GetCurrentOperation(status, 256) == 0)
                            {
                                string outp = status.ToString();
                                if (outp != progressArgs.Step && outp != String.Empty)
                                {
                                    progressArgs.Step = outp;
                                    if (this.operationProgressEvent != null) 
                                    { 
                                        this.operationProgressEvent(this, progressArgs); 
                                    }
                                }
                            }
                        }

                        // The mode is updated only on success. On failure the changed event below
                        // reports an unchanged mode pair.
                        if (data.Result == 0)
                        {                            
                            this.AcquisitionMode = mode;
                            modeChangedArgs.NewMode = mode;
                        }

                        {
                            object[] param;
                            param = new object[] { mode };
                            // The command is recorded even when the worker reported an error.
                            RecordCommand("StartAcquisition", param);

                            if (this.operationPostStartAcquisitionEvent != null)
                            {
                                this.operationPostStartAcquisitionEvent();
                            }
                        }
                    }
                }
            } // try
            catch (Exception ex)
            {
                data.Result = 0x80004005;
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.UserMessage, "ACQUISITION", "StartAcquisition: {0}", ex.ToString());
            } // catch
            finally
            {                       
                this.AcquisitionConfiguration.ResumeConfigurationChange();

                // notify that the operation has ended
                progressArgs.Title = String.Empty;
                progressArgs.State = OperationProgressStates.OPERATION_FINISHED;
                if (this.operationProgressEvent != null) 
                { 
                    this.operationProgressEvent(this, progressArgs); 
                }

                // The changed event is raised in finally, so listeners are told on success, on
                // failure and on a project check error alike.
                this.FireAcquisitionModeChanged(this, modeChangedArgs);
                AcquisitionWorkspace.HardwareChangeCallbackState = false;

                // The file from the auto loading won't be checked and the project path will be unknown.
                // Since the OnlineView (script) won't be compiled without project path and filter config.
                // -> Acquisition won't start, if there is something wrong with the project configuration.
                if (failedOnCheck == true)
                {                    
                    // This throw takes priority over the device error check below.
                    throw new InvalidOperationException(Resources.ERROR_PROJECT_PROPERTIES);
                }

                if (data.Result != 0)
                {
                    ThrowRtRuntimeException(Resources.ERROR_ACQUISITION_START);
                }
            } // finally
        }

        /// <summary>
        /// Calls the gage adjust on the acquisition pool adapter.
        /// </summary>
        public void RunOffsetAdjust(IEnumerable<IGrouping<MalConfiguration, IMalChannelOffsetAdjustExtension>> groupedChannels, bool initHardware, AcquisitionMode mode)
        {
            // callback interface must not call to ask for data while 
            // offset adjust is running
            AcquisitionWorkspace.HardwareChangeCallbackState = true;

            StringBuilder status = new StringBuilder(256);
            OperationProgressEventArgs progressArgs = new OperationProgressEventArgs(Resources.HARDWARE_RUN_OFFSET_ADJUST,
                Resources.HARDWARE_RUN_OFFSET_ADJUST);

            // Create thread to run offset adjust            
            Thread resetThread = new Thread(this.RunOffsetAdjustThread);
            resetThread.IsBackground = true;
            ThreadExchangeDataRunOffsetAdjust data = new ThreadExchangeDataRunOffsetAdjust();
            data.GroupedChannels = groupedChannels;

            try
            {

                // notify that the operation has started
                if (this.operationProgressEvent != null) 
                { 
                    this.operationProgressEvent(this, progressArgs); 
                }
                progressArgs.State = OperationProgressStates.OPERATION_RUNNING;

                // If the pool is not initialized, the CY-Check and the Shunt-Check 
                // will initialize the Malpool on their own. (pool runs into 'idle' state)
                // The Offset-adjust device will not accept an already running pool ('idle' state)!
                // Hence init the hardware here, because the operation won't succeeds otherwise.
                if (initHardware)
                {
                    if (InitHardware(false) == false)
                    {
                        return;
                    }
                }

                resetThread.Start(data);
                while (resetThread.IsAlive)
                {
                    Thread.Sleep(500);
                    Application.DoEvents();
                    if (GetCurrentOperation(status, 256) == 0)
                    {
                        string outp = status.ToString();
                        if (outp != progressArgs.Step && outp != String.Empty)
                        {
                            progressArgs.Step = outp;
                            if (this.operationProgressEvent != null) 
                            { 
                                this.operationProgressEvent(this, progressArgs); 
                            }
                        }
                    }
                }  

                // Restart the acquisition in the requested mode.
                if (mode != AcquisitionMode.ACQUISITION_MODE_OFF)
                {
                    // The acquisition is restarted inside the try. A failure there is swallowed
                    // and reported as an offset adjust device error.
                    this.StartAcquisition(mode);
                } // if
            }
            catch (Exception)
            {
                data.Result = 0x80004005;
            }
            finally
            {
                // notify that the operation has ended
                progressArgs.Title = String.Empty;
                progressArgs.State = OperationProgressStates.OPERATION_FINISHED;
                if (this.operationProgressEvent != null) 
                { 
                    this.operationProgressEvent(this, progressArgs); 
                }

                AcquisitionWorkspace.HardwareChangeCallbackState = false;

                // Forward only device relevant error messages.
                if (data.Result != 0)
                {
                    ThrowRtRuntimeException(Resources.ERROR_DEVICE_OFFSET_ADJUST);
                } 
            } // finally            
        }

        /// <summary>
        /// Calls the shunt check on the acquisition pool adapter.
        /// </summary>
        public void RunShuntCheck(IEnumerable<IGrouping<MalConfiguration, IMalNode>> groupedChannels, bool initHardware, AcquisitionMode mode)
        {
            // callback interface must not call to ask for data while 
            // shunt check is running
            AcquisitionWorkspace.HardwareChangeCallbackState = true;

            StringBuilder status = new StringBuilder(256);
            OperationProgressEventArgs progressArgs = new OperationProgressEventArgs(Resources.HARDWARE_RUN_SHUNT_CHECK,
                Resources.HARDWARE_RUN_SHUNT_CHECK);

            // Create thread to run shunt check            
            Thread resetThread = new Thread(this.RunShuntCheckThread);
            resetThread.IsBackground = true;
            ThreadExchangeDataRunShuntCheck data = new ThreadExchangeDataRunShuntCheck();
            data.GroupedChannels = groupedChannels;

            try
            {

                // notify that the operation has started
                if (this.operationProgressEvent != null) 
                { 
                    this.operationProgressEvent(this, progressArgs); 
                }
                progressArgs.State = OperationProgressStates.OPERATION_RUNNING;

                // If the pool is not initialized, the CY-Check and the Shunt-Check 
                // will initialize the Malpool on their own. (pool runs into 'idle' state)
                // The Shunt-Check device will not accept an already running pool ('idle' state)!
                // Hence init the hardware here, because the operation won't succeeds otherwise.
                if (initHardware)
                {
                    if (InitHardware(false) == false)
                    {
                        return;
                    }
                }

                // Change notifications are suspended only after the init succeeds, but finally
                // always resumes them, including on the early return above.
                this.AcquisitionConfiguration.SuspendConfigurationChange();

                this.OnlineViewConfiguration.SuspendConfigurationChange();

                resetThread.Start(data);
                while (resetThread.IsAlive)
                {
                    Thread.Sleep(500);
                    Application.DoEvents();
                    if (GetCurrentOperation(status, 256) == 0)
                    {
                        string outp = status.ToString();
                        if (outp != progressArgs.Step && outp != String.Empty)
                        {
                            progressArgs.Step = outp;
                            if (this.operationProgressEvent != null) 
                            { 
                                this.operationProgressEvent(this, progressArgs); 
                            }
                        }
                    }
                }  

                // Restart the acquisition in the requested mode.
                if (mode != AcquisitionMode.ACQUISITION_MODE_OFF)
                {
                    this.StartAcquisition(mode);
                } // if
            }
            catch (Exception)
            {
                data.Result = 0x80004005;
            }
            finally
            {
                this.AcquisitionConfiguration.ResumeConfigurationChange();

                this.OnlineViewConfiguration.ResumeConfigurationChange();

                // notify that the operation has ended
                progressArgs.Title = String.Empty;
                progressArgs.State = OperationProgressStates.OPERATION_FINISHED;
                if (this.operationProgressEvent != null) 
                { 
                    this.operationProgressEvent(this, progressArgs); 
                }

                AcquisitionWorkspace.HardwareChangeCallbackState = false;

                // Forward only device relevant error messages.
                if (data.Result != 0)
                {
                    // An error in the measurement chain gets its own message. Every other nonzero
                    // result is reported as a generic shunt check failure.
                    if (data.Result == ErrorInMeasurementChain)
                    {
                        ThrowRtRuntimeException(Resources.ERROR_MEASUREMENT_CHAIN);
                    }
                    else
                    {
                        ThrowRtRuntimeException(Resources.ERROR_DEVICE_SHUNT_CHECK);
                    }
                }
            } // finally                  
        }

        /// <summary>
        /// Stop the operation of the acquisition.
        /// </summary>
        public void StopAcquisition()
        {
            // callback interface must not call to ask for data while stop is running
            AcquisitionWorkspace.HardwareChangeCallbackState = true;

            // call the prestop function
            if (this.operationPreStopAcquisitionEvent != null)
            {
                bool abortOperation;
                string message;
                this.operationPreStopAcquisitionEvent(out abortOperation, out message);
                if (abortOperation)
                {
                    this.AcquisitionConfiguration.AddConfigurationStatusInfo(new ConfigurationStatusInfo("COM", message, this));
                    AcquisitionWorkspace.HardwareChangeCallbackState = false;
                    return;
                }
            }

            try
            {
                StringBuilder status = new StringBuilder(256);
                // log state changes in the splash screen status
                OperationProgressEventArgs progressArgs = new OperationProgressEventArgs(Resources.ACQUISITION_STOP,
                    Resources.ACQUISITION_STOP);

                // Set mode state to idle.
                AcquisitionMode oldMode = this.AcquisitionMode;
                // The changing event goes out before the worker starts, with ACQUISITION_MODE_OFF as the target
                // mode.
                this.FireAcquisitionModeChanging(this, new AcquisitionModeChangeEventArgs(AcquisitionMode.ACQUISITION_MODE_OFF, oldMode));

                // notify that the operation has started
                if (this.operationProgressEvent != null) 
                { 
                    this.operationProgressEvent(this, progressArgs); 
                }
                progressArgs.State = OperationProgressStates.OPERATION_RUNNING;

                // Create thread to stop acquisition                
                Thread stopAcquisitionThread = new Thread(this.StopAcquisitionThread);
                stopAcquisitionThread.Name = "StopAcquisitionThread";
                stopAcquisitionThread.IsBackground = true;
                ThreadExchangeData data = new ThreadExchangeData();

                // don't let acquisition changes interfere..
                this.AcquisitionConfiguration.SuspendConfigurationChange();

                stopAcquisitionThread.Start(data);
                while (stopAcquisitionThread.IsAlive)
                {
                    // give the thread some time for completion
                    Thread.Sleep(500);

                    Application.DoEvents();

                    // Logging must really be optional. Even tough calls to GetCurrentOperation() 
                    // are assumed to be very fast, they could influence the acquisition stream.
                    if (GetCurrentOperation(status, 256) == 0)
                    {
                        string outp = status.ToString();
                        if (outp != progressArgs.Step && outp != String.Empty)
                        {
                            progressArgs.Step = outp;
                            if (this.operationProgressEvent != null) 
                            { 
                                this.operationProgressEvent(this, progressArgs); 
                            }
                        }
                    }
                }

                // notify that the operation has ended
                progressArgs.Title = String.Empty;
                progressArgs.State = OperationProgressStates.OPERATION_FINISHED;
                if (this.operationProgressEvent != null) 
                { 
                    this.operationProgressEvent(this, progressArgs); 
                }

                AcquisitionModeChangeEventArgs modeChangedArgs = new AcquisitionModeChangeEventArgs(
                    AcquisitionMode.ACQUISITION_MODE_OFF, this.AcquisitionMode);

                // The mode becomes ACQUISITION_MODE_OFF even if the worker failed. The error is thrown only after
                // listeners and the recorder have seen the stop.
                this.AcquisitionMode = AcquisitionMode.ACQUISITION_MODE_OFF;
                this.FireAcquisitionModeChanged(this, modeChangedArgs);

                RecordCommand("StopAcquisition", null);

                if (data.Result != 0)
                {
                    ThrowRtRuntimeException(Resources.ERROR_ACQUISITION_STOP);
                }

                // wrap up the stop operation
                if (this.operationPostStopAcquisitionEvent != null)
                {
                    // The wrap up handler runs only when the stop succeeded, because the error
                    // check above throws first.
                    this.operationPostStopAcquisitionEvent();
                }
            }
            finally
            {
                // There is no catch here, so exceptions propagate. Change notifications and the
                // callback state are still restored.
                this.AcquisitionConfiguration.ResumeConfigurationChange();

                // callback interface must not call to ask for data while stop is running
                AcquisitionWorkspace.HardwareChangeCallbackState = false;
            } // finally
        }
        #endregion // Acquisition Handling

        #region Online Display
        /// <summary>
        /// Gets the online view configuration.
        /// </summary>
        public OnlineViewConfiguration OnlineViewConfiguration
        {
            get { return this.onlineViewDocument.Configuration; }
        }

        /// <summary>
        /// Creates and initializes a new online view configuration.
        /// </summary>
        public void NewOnlineViewConfiguration()
        {
            bool recording = ScriptRecorder.RecorderActive;
            try
            {
                // Recording is off while the view is built, so only the single
                // NewOnlineViewConfiguration command is recorded, after the recorder state has
                // been restored.
                ScriptRecorder.RecorderActive = false;

                this.onlineViewDocument.New();
                
                try
                {

                    this.OnlineViewConfiguration.SuspendConfigurationChange();
                    // The workspace and acquisition configuration are wired in before
                    // InitAfterLoad, so initialisation can reach them.
                    this.onlineViewDocument.Configuration.AcquisitionWorkspace = this;
                    this.onlineViewDocument.Configuration.AcquisitionTrafficAnalyzerWorkspace = this;
                    this.onlineViewDocument.Configuration.AcquisitionTrafficGeneratorWorkspace = this;
                    // connect to master to check the configuration state of scope configuration in view node
                    this.onlineViewDocument.Configuration.AcquisitionConfiguration = this.acquisitionDocument.Configuration;
                    this.onlineViewDocument.Configuration.ApplicationData = this.ApplicationData;
                    if (this.viewConfigurationChangedEvent != null)
                    {
                        // The handler is attached to the configuration that New just created.
                        this.OnlineViewConfiguration.ConfigurationChanged += this.viewConfigurationChangedEvent;
                    }

                    this.onlineViewDocument.Configuration.InitAfterLoad(); 
                    this.FireOnlineViewConfigurationLoaded();
                }
                finally
                {
                    this.OnlineViewConfiguration.ResumeConfigurationChange();
                }

                // clear undo history
                if (this.OnlineViewConfiguration.UndoManager != null)
                {
                    this.OnlineViewConfiguration.UndoManager.Clear();
                }
            }
            finally
            {
                ScriptRecorder.RecorderActive = recording;
            }
            // The command is recorded outside the try/finally, so it is recorded only when
            // creation did not throw.
            RecordCommand("NewOnlineViewConfiguration", null);
        }

        /// <summary>
        /// Gets the acquisition time.
        /// </summary>
        /// <returns>The acquisition time.</returns>
        public double GetAcquisitionTime()
        {
            byte[] buf = new byte[16];

            // The mapped buffer is read as one 16 byte block so the count and the divisor come
            // from the same read.
            onlineDataMmf.Read(buf, 0, 16);

            double measSegmentTime = BitConverter.ToDouble(buf, 8);
            if (measSegmentTime <= 0)
            {
                return 0.0;
            }

            // Bytes 0..7 hold an Int64 count and bytes 8..15 a double divisor; e.g. a count of
            // 5000 with a divisor of 1000.0 gives 5.0. A zero or negative divisor returns 0.0
            // instead of dividing by it.
            return BitConverter.ToInt64(buf, 0) / measSegmentTime;
        }
        #endregion // Online Display
    }
}
