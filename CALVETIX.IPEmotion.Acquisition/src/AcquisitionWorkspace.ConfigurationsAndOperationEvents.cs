using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.IPEmotion.ViewBase.Model;
using CALVETIX.IPEmotion.ViewOnline.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition
{
    #region class AcquisitionWorkspace

    /// <summary>
    /// This class is made for connecting the acquisition (IPEmotion.Acquisition) with 
    /// the measurement environment (IPEmotion, IPEmotion.Project).
    /// </summary>
    public partial class AcquisitionWorkspace : IAcquisitionWorkspace, IScopeWorkspace, ITrafficAnalyzerWorkspace, ITrafficGeneratorWorkspace, IMacroRecording
    {
        /// <summary>
        /// Cancellable operation prior to <see cref="AcquisitionWorkspace.InitHardware"/>
        /// </summary>
        /// <param name="cancel"></param>
        /// <param name="reason">Reason why to cancel initialization. Can be NULL.</param>
        public delegate void OperationPreInitialize(out bool cancel, out string reason);

        /// <summary>
        /// Cancellable operation after successful <see cref="AcquisitionWorkspace.InitHardware"/>
        /// </summary>
        public delegate void OperationPostInitialize();

        /// <summary>
        /// Cancellable operation prior to <see cref="AcquisitionWorkspace.StartAcquisition"/>
        /// </summary>
        /// <param name="cancel"></param>
        /// <param name="reason">Reason why to cancel start of measurement. Can be NULL.</param>
        public delegate void OperationPreStartAcquisition(out bool cancel, out string reason);

        /// <summary>
        /// Cancellable operation after successful <see cref="AcquisitionWorkspace.StartAcquisition"/>
        /// </summary>
        public delegate void OperationPostStartAcquisition();

        /// <summary>
        /// Cancellable operation prior to <see cref="AcquisitionWorkspace.SyncHardware"/>
        /// </summary>
        /// <param name="cancel"></param>
        /// <param name="reason">Reason why to cancel synchronization. Can be NULL.</param>
        public delegate void OperationPreSyncHardware(out bool cancel, out string reason);

        /// <summary>
        /// Cancellable operation after <see cref="AcquisitionWorkspace.SyncHardware"/>, already called 
        /// Configuration update can no longer be canceled.
        /// </summary>
        public delegate void OperationPostSyncHardware();

        /// <summary>
        /// Cancellable operation prior to <see cref="AcquisitionWorkspace.StopAcquisition"/>
        /// </summary>
        /// <param name="cancel"></param>
        /// <param name="reason">Reason why to cancel stop of measurement. Can be NULL.</param>
        public delegate void OperationPreStopAcquisition(out bool cancel, out string reason);

        /// <summary>
        /// Cancellable operation after successful <see cref="AcquisitionWorkspace.StopAcquisition"/>
        /// </summary>
        public delegate void OperationPostStopAcquisition();

        /// <summary>
        /// Cancellable operation prior to <see cref="AcquisitionWorkspace.DetectHardware"/>
        /// </summary>
        /// <param name="cancel"></param>
        /// <param name="reason">Reason why to cancel hardware detection. Can be NULL.</param>
        public delegate void OperationPreDetectHardware(out bool cancel, out string reason);

        /// <summary>
        /// Cancellable operation after <see cref="AcquisitionWorkspace.DetectHardware"/>, already called 
        /// Configuration update can no longer be canceled.
        /// </summary>
        public delegate void OperationPostDetectHardware();

        #region Private members

        /// <summary>
        /// Each handler is kept in a static readonly field so one delegate instance lives as long
        /// as the type. A delegate handed to unmanaged code as a callback must not be garbage
        /// collected while that code can still call it.
        /// </summary>
        private static readonly HardwareChangeCallbackHandler hardwareChangeCallbackHandler = HandleHardwareChangeCallback;
        private static readonly MessageCallbackHandler messageCallbackHandler = HandleMessageCallback;
        private static readonly LimitCallbackHandler limitCallbackHandler = HandleLimitCallback;
        private static readonly HardwareStatusCallbackHandler hardwareStatusCallbackHandler = HandleHardwareStatusCallback;
        private static readonly OutputDataCallbackHandler outputDataCallbackHandler = HandleOutputDataCallback;

        /// <summary>
        /// Determines whether to ignore hardware change events from the driver prior to 
        /// initializing the acquisition.
        /// </summary>
        private static bool hardwareChangeCallbackDisabled = false;

        private enum RemoteMode
        {
            /// <summary>
            /// The values keep their declaration order.
            /// </summary>
            NoRemote,
            PipeRemote,
            IpRemote
        }

        #endregion

        #region IAcquisitionWorkspace Members

        /// <summary>
        /// Loads an online view configuration for the scope.
        /// </summary>
        /// <param name="fileName">Name of scope configuration file.</param>
        /// <param name="isTempFile">Determines whether the given file name 
        /// is a temporary file.</param>
        /// <param name="clearOnTempFile">Determines whether to remove the 
        /// temporary file on File-Close (see <paramref name="isTempFile"/>)</param>
        public void LoadOnlineViewConfiguration(string fileName, bool isTempFile, bool clearOnTempFile)
        {
            // Lade Dokumentinhalte
            onlineViewDocument.Open(fileName, isTempFile, clearOnTempFile);

            try
            {
                // Change notifications are held back while the loaded configuration is wired to
                // this workspace and initialized. ResumeConfigurationChange in finally always
                // releases them, even if the load or the handlers throw.
                OnlineViewConfiguration.SuspendConfigurationChange();
                onlineViewDocument.Configuration.AcquisitionWorkspace = this;
                onlineViewDocument.Configuration.AcquisitionTrafficAnalyzerWorkspace = this;
                onlineViewDocument.Configuration.AcquisitionTrafficGeneratorWorkspace = this;
                // The acquisition configuration must be assigned before InitAfterLoad, which runs
                // afterwards on the fully wired configuration.
                onlineViewDocument.Configuration.AcquisitionConfiguration = acquisitionDocument.Configuration;
            
                onlineViewDocument.Configuration.ApplicationData = ApplicationData;
                
                if (viewConfigurationChangedEvent != null)
                {
                    OnlineViewConfiguration.ConfigurationChanged += viewConfigurationChangedEvent;
                }
                // InitAfterLoad runs after all references are set and before the loaded event
                // fires, so listeners see an initialized configuration.
                onlineViewDocument.Configuration.InitAfterLoad();
        
                FireOnlineViewConfigurationLoaded();
            }
            finally
            {
                OnlineViewConfiguration.ResumeConfigurationChange();
            }

            // Loeschen des Undo-Buffers erst hier, da es z.B. zum Aufuegen der
            // Applikationseinstellungen (UserSettings_Load) kommen kann, die sonst im Undo-Puffer landen wuerden.
            if (OnlineViewConfiguration.UndoManager != null)
            {
                // The undo buffer is cleared only after change notifications resume, so edits made
                // while loading cannot be undone back to a half-loaded state.
                OnlineViewConfiguration.UndoManager.Clear();
            }

            // The load is recorded only if opening and wiring did not throw.
            RecordCommand("LoadOnlineViewConfiguration", new object[] { fileName });
        }

        /// <summary>
        /// Saves the current online view configuration of the scope. 
        /// </summary>
        /// <param name="fileName">Name of scope configuration file.</param>
        /// <param name="isTempFile">Determines whether the given file name is a temporary file.</param>
        /// <param name="resetModifiedIfTempFile">Determines whether to reset the modified flag for every format
        /// after saving a temporary file.</param>
        public void SaveOnlineViewConfiguration(string fileName, bool isTempFile, bool resetModifiedIfTempFile)
        {
            // document is saved
            onlineViewDocument.Save(fileName, isTempFile, resetModifiedIfTempFile);

            RecordCommand("SaveOnlineViewConfiguration", new object[] { fileName });
        }

        /// <summary>
        /// The project configuration (ProjectParameters.ipp)
        /// </summary>
        public ProjectConfiguration ProjectConfiguration
        {
            get { return projectParameterDocument.Configuration; }
        }

        /// <summary>
        /// Create a new project configuration with default logging.
        /// </summary>
        public void NewProjectConfiguration()
        {
            // The parameterless overload always asks for default logging.
            projectParameterDocument.New();
            if (projectConfigurationChangedEvent != null)
            {
                projectParameterDocument.Configuration.ConfigurationChanged += projectConfigurationChangedEvent;
            }
            if (null != acquisitionDocument.Configuration)
            {
                projectParameterDocument.Configuration.SetStatusMessages();
                acquisitionDocument.Configuration.ProjectConfiguration = projectParameterDocument.Configuration;
            }
            ProjectConfiguration.FireConfigurationChange(false);
            RecordCommand("NewProjectConfiguration", null);
        }

        /// <summary>
        /// Loads the project configuration for the active acquisition configuration.
        /// </summary>
        /// <param name="fileName">Name of project configuration file.</param>
        /// <param name="isTempFile">Determines whether the given file name 
        /// is a temporary file.</param>
        /// <param name="clearOnTempFile">Determines whether to remove the 
        /// temporary file on File-Close (see <paramref name="isTempFile"/>)</param>
        public void LoadProjectConfiguration(string fileName, bool isTempFile, bool clearOnTempFile)
        {
            // save field to restore
            bool recorderActive = ScriptRecorder.RecorderActive;
            // The recorder flag is saved and restored in finally. The recording state is therefore
            // unchanged after the call even when opening the file throws.
            try
            {
                // do not log the internal project/acquisition neighboring
                ScriptRecorder.RecorderActive = false;

                projectParameterDocument.Open(fileName, isTempFile, clearOnTempFile);

                if (projectConfigurationChangedEvent != null)
                {
                    projectParameterDocument.Configuration.ConfigurationChanged += projectConfigurationChangedEvent;
                }

                // The project configuration is linked to the acquisition configuration only when
                // both exist. Otherwise the acquisition side keeps its previous project reference.
                if (null != projectParameterDocument && null != projectParameterDocument.Configuration
                    && null != acquisitionDocument.Configuration)
                {
                    projectParameterDocument.Configuration.SetStatusMessages();
                    acquisitionDocument.Configuration.ProjectConfiguration = projectParameterDocument.Configuration;
                }

                // A change is fired with suspension turned off, so listeners update after the link
                // is made.
                ProjectConfiguration.FireConfigurationChange(false);
            }
            finally
            {
                // restore field to enable recording again
                ScriptRecorder.RecorderActive = recorderActive;
            }

            // Loeschen des Undo-Buffers erst hier, da es z.B. zum Aufuegen der
            // Applikationseinstellungen (UserSettings_Load) kommen kann, die sonst im Undo-Puffer landen wuerden.
            if (ProjectConfiguration.UndoManager != null)
            {
                // The undo buffer is cleared after the load completes and recording is restored,
                // so the load itself cannot be undone.
                ProjectConfiguration.UndoManager.Clear();
            }

            // The command is recorded only after the load succeeded. It runs outside the try
            // block, where recording has already been restored.
            RecordCommand("LoadProjectConfiguration", new object[] { fileName });
        }

        /// <summary>
        /// Saves the project configuration of the active acquisition configuration.
        /// </summary>
        /// <param name="fileName">Name of project configuration file.</param>
        /// <param name="isTempFile">Determines whether the given file name 
        /// is a temporary file.</param>
        /// <param name="resetModifiedIfTempFile">Determines whether to reset the modified flag for every format
        /// after saving a temporary file.</param>
        public void SaveProjectConfiguration(string fileName, bool isTempFile, bool resetModifiedIfTempFile)
        {
            // document is saved
            projectParameterDocument.Save(fileName, isTempFile, resetModifiedIfTempFile);

            RecordCommand("SaveProjectConfiguration", new object[] { fileName });
        }

        /// <summary>
        /// creates a new massive configuration of all transducers that have an entry in the sensor
        /// database ( property SensorTypeId matches with the id from the databse ) and applies the 
        /// values from the sensor database
        /// 
        /// note: the configuration instance has to be updated from hardware (DetectHardware) prior
        /// to calling this method.
        /// </summary>
        public void AdjustConfigurationToSensorDatabase()
        {
            StringBuilder currentOperation = new StringBuilder(256);
            OperationProgressEventArgs progress =
                new OperationProgressEventArgs(Properties.Resources.ADJUST_TO_SENSOR_DATABASE, Properties.Resources.ADJUST_TO_SENSOR_DATABASE);
            // This is a background thread, so it cannot keep the process alive on exit. The
            // calling thread stays on this method until the worker ends.
            Thread workerThread = new Thread(AdjustConfigurationToSensorDatabaseThread);
            workerThread.IsBackground = true;
            ThreadExchangeData cmd = new ThreadExchangeData();
            string lastCurrentOperation;

            try
            {
                isInRtKernel = false;
                // Change notifications stay suspended while the worker thread rewrites the
                // configuration, and they resume in finally whether or not it succeeded.
                AcquisitionConfiguration.SuspendConfigurationChange();

                // Ignore any unknown messages from hardware
                foreach (MalConfiguration malConfiguration in AcquisitionConfiguration.HardwareConfiguration.MalConfigurationArray)
                {
                    // Limit evaluation results are blocked on every hardware configuration for the
                    // whole adjustment. EndBlockOperation in the finally block lifts the block
                    // with the same action and arguments.
                    malConfiguration.BeginBlockOperation(MalConfigurationAction.AdjustToSensorDatabase,
                        null, null, malConfiguration);
                }

                if (operationProgressEvent != null)
                {
                    operationProgressEvent(this, progress);         // show wait dialog
                }
                progress.State = OperationProgressStates.OPERATION_RUNNING;
                // The worker gets the cmd object. Its Result is read in the finally block below,
                // so a non-zero value set by either the worker or the catch block leads to the
                // exception.
                workerThread.Start(cmd);                            // start thread
                 
                // The UI thread waits here and pumps messages every 500 ms so the wait dialog
                // keeps redrawing. Because of Application.DoEvents, other UI events can run
                // re-entrantly while the worker thread is active.
                while (workerThread.IsAlive)					    // until done...
                {	
                    Thread.Sleep(500);                              // 
                    Application.DoEvents();                         // let events finish - like redraw
                    // The progress text is polled only while the worker runs. A return of zero
                    // means a current operation was read into the buffer. The dialog is updated
                    // only when the text is non-empty and differs from the step already shown, so
                    // repeated polls do not redraw the same step.
                    if (GetCurrentOperation(currentOperation, 256) == 0)
                    {   // check for pending operation
                        lastCurrentOperation = currentOperation.ToString();
                        if (lastCurrentOperation != progress.Step && lastCurrentOperation != string.Empty)
                        {   // show new operation
                            progress.Step = lastCurrentOperation;
                            if (operationProgressEvent != null)
                            {
                                operationProgressEvent(this, progress);       // show updated operation
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "AcquisitionWorkspace: AdjsutSesnors: {0}", e.ToString());
                // 0x80004005 is the generic COM failure code (E_FAIL). Any non-zero Result makes
                // the finally block throw, even though the exception itself is only traced here.
                cmd.Result = 0x80004005; // notify error handling
            }
            finally
            {
                // This must match the BeginBlockOperation call for every configuration. It runs in
                // finally so hardware messages are not left blocked when the worker or the polling
                // fails.
                foreach (MalConfiguration malConfiguration in AcquisitionConfiguration.HardwareConfiguration.MalConfigurationArray)
                {
                    malConfiguration.EndBlockOperation(MalConfigurationAction.AdjustToSensorDatabase, null, null, malConfiguration);
                }
                // This pairs with SuspendConfigurationChange above and always runs, even on
                // failure.
                AcquisitionConfiguration.ResumeConfigurationChange();

                progress.State = OperationProgressStates.OPERATION_FINISHED;
                if (operationProgressEvent != null)
                {
                    operationProgressEvent(this, progress);                    //show completed message
                }

                // The error is raised only after the configurations are unblocked and the progress
                // is marked OPERATION_FINISHED, so the wait dialog is closed before the exception
                // propagates.
                if (cmd.Result != 0) // something went wrong (don't want UI element for that)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "AcquisitionWorkspace: AdjsutSensor failed: {0}", cmd.Result);
                    ThrowRtRuntimeException(Properties.Resources.ERROR_ADJUSTING_SENSOR_DATABASE);
                }
            }
        }

        /// <summary>
        /// Gets the current value for a <see cref="Channel"/> of the acquisition
        /// configuration.
        /// </summary>
        /// <param name="channelName">The name of the <see cref="Channel"/>.</param>
        /// <returns>The the current double value of the channel.</returns>
        public double GetNumericalChannelValue(string channelName)
        {
            // Without an active acquisition mode no live values exist, so NaN is returned and the
            // name cache is left untouched.
            if (AcquisitionMode.ACQUISITION_MODE_UNDEFINED == AcquisitionMode)
            {
                return double.NaN;
            }

            Channel channel;
            // Lookups are cached by name, including misses. A stored null means the name was not
            // found earlier, and it gives NaN without searching the configuration again.
            if (channelNameMap.TryGetValue(channelName, out channel)) 
            {
                return null != channel ? channel.GetActualValueAsDouble() : double.NaN;
            }

            // Name is currently not mapped
            channel = AcquisitionConfiguration.GetChannelByIdAndName(-1, channelName, null);
            // Add (not the indexer) is used because this point is reached only when TryGetValue
            // found no entry, so the key cannot already exist. A null channel is cached too, so an
            // unknown name is searched only once.
            channelNameMap.Add(channelName, channel);
            
            return null != channel ? channel.GetActualValueAsDouble() : double.NaN;
        }

        /// <summary>
        /// Sets the current value for a <see cref="Channel"/> of the acquisition
        /// configuration. Throws <see cref="MalException"/> if synchronization cannot
        /// be done.
        /// </summary>
        /// <param name="channelName">The name of the <see cref="Channel"/>.</param>
        /// <param name="newValue">The new double value.</param>
        public void SetNumericalChannelValue(string channelName, double newValue)
        {
            // Writes are silently ignored when there is no acquisition mode, and nothing is
            // cached.
            if (AcquisitionMode.ACQUISITION_MODE_UNDEFINED == AcquisitionMode)
            {
                return;
            }

            Channel c;
            // A cached null channel turns the write into a no-op for an unknown name.
            if (channelNameMap.TryGetValue(channelName, out c)) 
            {
                if (null != c)
                {
                    c.SetNumericalActualValue(newValue);
                }
                return;
            }

            // Name is currently not mapped
            c = AcquisitionConfiguration.GetChannelByIdAndName(-1, channelName, null);
            // A null result is cached as well, so later writes to the same unknown name return at
            // once.
            channelNameMap.Add(channelName, c);

            if (null != c)
            {
                c.SetNumericalActualValue(newValue);
            }
        }

        /// <summary>
        /// Gets the current value for a <see cref="Channel"/> of the acquisition
        /// configuration. Throws <see cref="MalException"/> if synchronization cannot
        /// be done.
        /// </summary>
        /// <param name="channelName">The name of the <see cref="Channel"/>.</param>
        /// <returns>The the current string value of the channel.</returns>
        public string GetTextChannelValue(string channelName)
        {
            // With no acquisition mode, an empty string is returned, matching the result for an
            // unknown name.
            if (AcquisitionMode.ACQUISITION_MODE_UNDEFINED == AcquisitionMode)
            {
                return String.Empty;
            }

            Channel c;
            if (channelNameMap.TryGetValue(channelName, out c))
            {
                return null != c ? c.GetActualValueAsString(false) : String.Empty;
            }

            // Name is currently not mapped
            c = AcquisitionConfiguration.GetChannelByIdAndName(-1, channelName, null);
            // An unknown name is cached as null and afterwards gives String.Empty.
            channelNameMap.Add(channelName, c);

            return null != c ? c.GetActualValueAsString(false) : String.Empty;
        }

        /// <summary>
        /// Sets the current value for a <see cref="Channel"/> of this online view
        /// configuration. Throws <see cref="MalException"/> if synchronization cannot
        /// be done.
        /// </summary>
        /// <param name="channelName">The name of the <see cref="Channel"/>.</param>
        /// <param name="newValue">The new string value.</param>
        public void SetTextChannelValue(string channelName, string newValue)
        {
            // Text writes are ignored with no acquisition mode, just as numeric writes are.
            if (AcquisitionMode.ACQUISITION_MODE_UNDEFINED == AcquisitionMode)
            {
                return;
            }

            Channel c;
            if (channelNameMap.TryGetValue(channelName, out c))
            {
                if (null != c)
                {
                    c.SetActualValueFromString(newValue);
                }
                return;
            }

            // Name is currently not mapped
            c = AcquisitionConfiguration.GetChannelByIdAndName(-1, channelName, null);
            // The cache is shared with the numeric accessors, so a name resolved here is reused by
            // them too.
            channelNameMap.Add(channelName, c);

            if (null != c)
            {
                c.SetActualValueFromString(newValue);
            }
        }

        #region Operation events

        /// <summary>
        /// Cancellable operation prior to <see cref="AcquisitionWorkspace.InitHardware"/>
        /// </summary>
        public event OperationPreInitialize OnPreInitialize
        {
            add
            {
                // Handlers are combined into a private multicast delegate instead of
                // compiler-generated event storage. The add and remove accessors are not
                // synchronized.
                operationPreInitializeEvent = (OperationPreInitialize)Delegate.Combine(operationPreInitializeEvent, value);
            } 
            remove
            {
                operationPreInitializeEvent = (OperationPreInitialize)Delegate.Remove(operationPreInitializeEvent, value);
            }
        }

        /// <summary>
        /// Cancellable operation after successful <see cref="AcquisitionWorkspace.InitHardware"/>
        /// </summary>
        public event OperationPostInitialize OnPostInitialize
        {
            add
            {
                operationPostInitializeEvent = (OperationPostInitialize)Delegate.Combine(operationPostInitializeEvent, value);
            }
            remove
            {
                operationPostInitializeEvent = (OperationPostInitialize)Delegate.Remove(operationPostInitializeEvent, value);
            }
        }

        /// <summary>
        /// Cancellable operation prior to <see cref="AcquisitionWorkspace.StartAcquisition"/>
        /// </summary>
        public event OperationPreStartAcquisition OnPreStartAcquisition
        {
            add
            {
                operationPreStartAcquisitionEvent = (OperationPreStartAcquisition)Delegate.Combine(operationPreStartAcquisitionEvent, value);
            }
            remove
            {
                operationPreStartAcquisitionEvent = (OperationPreStartAcquisition)Delegate.Remove(operationPreStartAcquisitionEvent, value);
            }
        }

        /// <summary>
        /// Cancellable operation after successful <see cref="AcquisitionWorkspace.StartAcquisition"/>
        /// </summary>
        public event OperationPostStartAcquisition OnPostStartAcquisition
        {
            add
            {
                operationPostStartAcquisitionEvent = (OperationPostStartAcquisition)Delegate.Combine(operationPostStartAcquisitionEvent, value);
            }
            remove
            {
                operationPostStartAcquisitionEvent = (OperationPostStartAcquisition)Delegate.Remove(operationPostStartAcquisitionEvent, value);
            }
        }

        /// <summary>
        /// Cancellable operation prior to <see cref="AcquisitionWorkspace.SyncHardware"/>
        /// </summary>
        public event OperationPreSyncHardware OnPreSyncHardware
        {
            add
            {
                operationPreSyncHardwareEvent = (OperationPreSyncHardware)Delegate.Combine(operationPreSyncHardwareEvent, value);
            }
            remove
            {
                operationPreSyncHardwareEvent = (OperationPreSyncHardware)Delegate.Remove(operationPreSyncHardwareEvent, value);
            }
        }

        /// <summary>
        /// Configuration update can no longer be canceled.
        /// </summary>
        public event OperationPostSyncHardware OnPostSyncHardware
        {
            add
            {
                operationPostSyncHardwareEvent = (OperationPostSyncHardware)Delegate.Combine(operationPostSyncHardwareEvent, value);
            }
            remove
            {
                operationPostSyncHardwareEvent = (OperationPostSyncHardware)Delegate.Remove(operationPostSyncHardwareEvent, value);
            }
        }

        /// <summary>
        /// Cancellable operation prior to <see cref="AcquisitionWorkspace.StopAcquisition"/>
        /// </summary>
        public event OperationPreStopAcquisition OnPreStopAcquisition
        {
            add
            {
                operationPreStopAcquisitionEvent = (OperationPreStopAcquisition)Delegate.Combine(operationPreStopAcquisitionEvent, value);
            }
            remove
            {
                operationPreStopAcquisitionEvent = (OperationPreStopAcquisition)Delegate.Remove(operationPreStopAcquisitionEvent, value);
            }
        }

        /// <summary>
        /// Cancellable operation after successful <see cref="AcquisitionWorkspace.StopAcquisition"/>
        /// </summary>
        public event OperationPostStopAcquisition OnPostStopAcquisition
        {
            add
            {
                operationPostStopAcquisitionEvent = (OperationPostStopAcquisition)Delegate.Combine(operationPostStopAcquisitionEvent, value);
            }
            remove
            {
                operationPostStopAcquisitionEvent = (OperationPostStopAcquisition)Delegate.Remove(operationPostStopAcquisitionEvent, value);
            }
        }

        /// <summary>
        /// Cancellable operation prior to <see cref="AcquisitionWorkspace.DetectHardware"/>
        /// </summary>
        public event OperationPreDetectHardware OnPreDetectHardware
        {
            add
            {
                operationPreDetectHardwareEvent = (OperationPreDetectHardware)Delegate.Combine(operationPreDetectHardwareEvent, value);
            }
            remove
            {
                operationPreDetectHardwareEvent = (OperationPreDetectHardware)Delegate.Remove(operationPreDetectHardwareEvent, value);
            }
        }

        /// <summary>
        /// Configuration update can no longer be canceled.
        /// </summary>
        public event OperationPostDetectHardware OnPostDetectHardware
        {
            add
            {
                operationPostDetectHardwareEvent = (OperationPostDetectHardware)Delegate.Combine(operationPostDetectHardwareEvent, value);
            }
            remove
            {
                operationPostDetectHardwareEvent = (OperationPostDetectHardware)Delegate.Remove(operationPostDetectHardwareEvent, value);
            }
        }

        #endregion

        #region Scope

        /// <summary>
        /// Creates an instance of a <see cref="CALVETIX.IPEmotion.Acquisition.Base.IScopeChannel"/>.
        /// </summary>
        /// <returns>A new instance of a <see cref="CALVETIX.IPEmotion.Acquisition.Base.IScopeChannel"/>.</returns>
        public IScopeChannel CreateScopeChannel()
        {
            return new ScopeChannel();
        }

        /// <summary>
        /// Creates and appends a new <see cref="CALVETIX.IPEmotion.Acquisition.Base.IScope"/> 
        /// to the internal list of <see cref="CALVETIX.IPEmotion.Acquisition.Base.IScope"/> objects
        /// and returns it to the caller.
        /// </summary>
        /// <param name="trigger">The configuration object of the scope's trigger.</param>
        /// <returns></returns>
        public IScope AddScope(out ITrigger trigger)
        {
            Scope scope = new Scope();
            trigger = scope.TriggerFormulaChannel;
            // The trigger formula is registered with the acquisition configuration, and
            // RemoveScope unregisters it again.
            acquisitionDocument.Configuration.AddExternalFormula(scope.TriggerFormulaChannel);
            scopeList.Add(scope);

            // Hint: Scopes must be transferred (i.e. available in hardware) prior to wiring;
            //  In case of scopes created while running, Start() will take care of wiring, too;
            //  Please note: "Transferred" refers to hardware object, "Started" refers to software object.
            if (IsAcquisitionRunning())
            {
                scope.Transfer();
            }

            return scope;
        }

        /// <summary>
        /// Removes a  <see cref="CALVETIX.IPEmotion.Acquisition.Base.IScope"/> from the
        /// internal list of <see cref="CALVETIX.IPEmotion.Acquisition.Base.IScope"/> objects.
        /// </summary>
        /// <param name="scopeToRemove">Instance of <see cref="CALVETIX.IPEmotion.Acquisition.Base.IScope"/> 
        /// which should be removed.</param>
        public void RemoveScope(IScope scopeToRemove)
        {
            // Hint: Scopes must be reset (i.e. destroyed in hardware) prior to removal 
            Scope scope = scopeToRemove as Scope;
            if (scope != null)
            {
                // The trigger formula is removed and the hardware object is reset before the scope
                // leaves the list. A scope that is not of type Scope is only removed from the
                // list.
                AcquisitionConfiguration.RemoveExternalFormula(scope.TriggerFormulaChannel);
                scope.Reset();
            }

            // Removing an instance that is not in the list has no effect.
            scopeList.Remove(scopeToRemove);
        }

        /// <summary>
        /// Transfers all scopes.
        /// </summary>
        private void TransferScopes()
        {
            foreach (Scope s in scopeList)
            {
                s.Transfer();
            }
        }

        /// <summary>
        /// Resets all scopes.
        /// </summary>
        private void ResetScopes()
        {
            foreach (Scope s in scopeList)
            {
                s.Reset();
            }
        }
        #endregion

        #region TrafficAnalyzer

        /// <summary>
        /// Creates and appends a new <see cref="CALVETIX.IPEmotion.Acquisition.Base.ITrafficAnalyzer"/> 
        /// to the internal list of <see cref="CALVETIX.IPEmotion.Acquisition.Base.ITrafficAnalyzer"/> objects
        /// and returns it to the caller.
        /// </summary>
        /// <returns>The created instance of <see cref="CALVETIX.IPEmotion.Acquisition.Base.ITrafficAnalyzer"/>.</returns>
        public ITrafficAnalyzer AddTrafficAnalyzer()
        {
            TrafficAnalyzer trafficAnalyzer = new TrafficAnalyzer(this);
            // The list is created on first use, so it may be null until the first analyzer is
            // added.
            if (trafficAnalyzerList == null)
            { 
                trafficAnalyzerList = new List<ITrafficAnalyzer>();
            }
            trafficAnalyzerList.Add(trafficAnalyzer);

            return trafficAnalyzer;
        }

        /// <summary>
        /// Removes a <see cref="CALVETIX.IPEmotion.Acquisition.Base.ITrafficAnalyzer"/> from the
        /// internal list of <see cref="CALVETIX.IPEmotion.Acquisition.Base.ITrafficAnalyzer"/> objects.
        /// </summary>
        /// <param name="trafficAnalyzerToRemove">Instance of <see cref="CALVETIX.IPEmotion.Acquisition.Base.ITrafficAnalyzer"/> 
        /// which should be removed.</param>
        public void RemoveTrafficAnalyzer(ITrafficAnalyzer trafficAnalyzerToRemove)
        {
            if (trafficAnalyzerToRemove != null)
            {
                // A null argument is ignored.
                trafficAnalyzerList.Remove(trafficAnalyzerToRemove);
            }
        }

        #endregion
        #endregion // IAcquisitionWorkspace members
    }
    #endregion // public class AcquisitionWorkspace
}
