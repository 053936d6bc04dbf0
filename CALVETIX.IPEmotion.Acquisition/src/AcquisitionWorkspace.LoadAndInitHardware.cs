/*
 * Replaces parts of the live acquisition setup with sections read from another configuration file,
 * and runs hardware initialization on a worker thread while the UI thread keeps pumping messages.
 * The two load methods share one pattern: switch off script recording, suspend configuration
 * change notifications, clear each target section and paste the template's nodes into it, then
 * resume in finally blocks. InitHardware first checks the license against the active systems. It
 * then lets an external pre-initialize handler cancel, and starts InitHardwareThread with a
 * ThreadExchangeData object. It polls the current operation text for progress events and turns the
 * result into a true/false return or an exception.
 */
namespace CALVETIX.IPEmotion.Acquisition
{
  using System;
  using System.Diagnostics;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Threading;
  using System.Windows.Forms;

  using CALVETIX.IPEmotion.Acquisition.Base;
  using CALVETIX.IPEmotion.Acquisition.Model;
  using CALVETIX.IPEmotion.Acquisition.Properties;
  using CALVETIX.IPEmotion.Base;
  using CALVETIX.IPEmotion.License;
  using CALVETIX.IPEmotion.Model;
  using CALVETIX.IPEmotion.ViewBase.Model;
  using CALVETIX.Shared;
  using CALVETIX.Shared.Base;
  using CALVETIX.Shared.Base.ErrorHandling;
  using CALVETIX.Shared.Model;

  using PidController = CALVETIX.IPEmotion.Acquisition.Model.PidController;
  using Router = CALVETIX.IPEmotion.Acquisition.Model.Router;

  #region [Documentation Area]

  /// <summary>
  /// This class provides functionality for manage all acquisition components.
  /// </summary>

  #endregion

  public partial class AcquisitionWorkspace : IScopeWorkspace, IAcquisitionWorkspace, ITrafficAnalyzerWorkspace,
                                      ITrafficGeneratorWorkspace, IMacroRecording
  {
    #region [Methods]

    /// <summary>
    /// Replaces the variable, calculation, control, storage, monitoring, analysis and simulation
    /// sections with those from fileName. Sections that are not copied keep their current content.
    /// </summary>
    public void LoadMeasurementConfiguration(string fileName)
    {
      // The recorder state is saved so it can be restored in the outer finally. The many
      // EditClear/EditPaste calls below then run with recording off, and only the single
      // LoadMeasurementConfiguration command is recorded at the end.
      Boolean oldRecorderState = ScriptRecorder.RecorderActive;
      try
      {
        ScriptRecorder.RecorderActive = false;
        // The inner try/finally pairs SuspendConfigurationChange with ResumeConfigurationChange,
        // so notifications resume even if opening the file or pasting throws.
        try
        {
          // Suspend model update
          AcquisitionConfiguration.SuspendConfigurationChange();

          // Load external configuration
          var templateDocument = new AcquisitionDocument();
          // The template document is loaded only as a source of nodes; the live configuration is
          // never replaced as a whole.
          templateDocument.Open(fileName, true, true);
          AcquisitionConfiguration templateConfiguration = templateDocument.Configuration;

          // Variable (Double)
          VariableDoubleConfiguration templateSection = templateConfiguration.VariableConfiguration.VariableDoubleConfiguration;
          VariableDoubleConfiguration sectionNode = AcquisitionConfiguration.VariableConfiguration.VariableDoubleConfiguration;
          // Each section is cleared before pasting, so its result is exactly the template's nodes,
          // not a merge. A template with an empty array leaves the section empty.
          sectionNode.EditClear();
          foreach (ChannelVariableDouble node in templateSection.VariableArray)
          {
            sectionNode.EditPaste(node, -1);
          }

          // Variable (Status)
          VariableStatusConfiguration templateStatusConfiguration = templateConfiguration.VariableConfiguration.VariableStatusConfiguration;
          VariableStatusConfiguration statusConfiguration = AcquisitionConfiguration.VariableConfiguration.VariableStatusConfiguration;
          statusConfiguration.EditClear();
          foreach (ChannelVariableStatus node in templateStatusConfiguration.VariableArray)
          {
            statusConfiguration.EditPaste(node, -1);
          }

          // Variable (Text)
          VariableTextConfiguration templateTextConfiguration = templateConfiguration.VariableConfiguration.VariableTextConfiguration;
          VariableTextConfiguration textConfiguration = AcquisitionConfiguration.VariableConfiguration.VariableTextConfiguration;
          textConfiguration.EditClear();
          foreach (ChannelVariableText node in templateTextConfiguration.VariableArray)
          {
            textConfiguration.EditPaste(node, -1);
          }

          // TreeView selection
          AcquisitionConfiguration.VariableConfiguration.UnselectInSetupTree();

          // ChannelGridView selection
          AcquisitionConfiguration.VariableConfiguration.UnselectInChannelGrid();

          // Formula
          FormulaConfiguration templateFormulaConfiguration = templateConfiguration.CalculationConfiguration.FormulaConfiguration;
          FormulaConfiguration formulaConfiguration = AcquisitionConfiguration.CalculationConfiguration.FormulaConfiguration;
          formulaConfiguration.EditClear();
          foreach (ChannelFormula node in templateFormulaConfiguration.FormulaArray)
          {
            formulaConfiguration.EditPaste(node, -1);
          }

          // TreeView selection
          AcquisitionConfiguration.CalculationConfiguration.UnselectInSetupTree();

          // ChannelGridView selection
          AcquisitionConfiguration.CalculationConfiguration.UnselectInChannelGrid();

          // License gating. InstrumentationAndControl copies all six control sections. Control
          // alone copies only routers. With neither, or with no control section in the template,
          // the live control configuration is left untouched.
          if (IPEmotionLicense.InstrumentationAndControl && templateConfiguration.ControlConfiguration != null)
          {
            // Function Generator
            FunctionGeneratorConfiguration templateFunctionGeneratorConfiguration =
              templateConfiguration.ControlConfiguration.FunctionGeneratorConfiguration;
            FunctionGeneratorConfiguration functionGeneratorConfiguration =
              AcquisitionConfiguration.ControlConfiguration.FunctionGeneratorConfiguration;
            functionGeneratorConfiguration.EditClear();
            foreach (FunctionGenerator node in templateFunctionGeneratorConfiguration.FunctionGeneratorArray)
            {
              functionGeneratorConfiguration.EditPaste(node, -1);
            }

            // PID Controller
            PidControllerConfiguration templatePidControllerConfiguration =
              templateConfiguration.ControlConfiguration.PidControllerConfiguration;
            PidControllerConfiguration pidControllerConfiguration =
              AcquisitionConfiguration.ControlConfiguration.PidControllerConfiguration;
            pidControllerConfiguration.EditClear();
            foreach (PidController node in templatePidControllerConfiguration.PidControllerArray)
            {
              pidControllerConfiguration.EditPaste(node, -1);
            }

            // Router
            RouterConfiguration templateRouterConfiguration =
              templateConfiguration.ControlConfiguration.RouterConfiguration;
            RouterConfiguration routerConfiguration =
              AcquisitionConfiguration.ControlConfiguration.RouterConfiguration;
            routerConfiguration.EditClear();
            foreach (Router node in templateRouterConfiguration.RouterArray)
            {
              routerConfiguration.EditPaste(node, -1);
            }

            // Sequence Control Block
            SequenceControlBlockConfiguration templateControlBlockConfiguration =
              templateConfiguration.ControlConfiguration.SequenceControlBlockConfiguration;
            SequenceControlBlockConfiguration controlBlockConfiguration =
              AcquisitionConfiguration.ControlConfiguration.SequenceControlBlockConfiguration;
            controlBlockConfiguration.EditClear();
            foreach (SequenceControlBlock node in templateControlBlockConfiguration.SequenceControlBlockArray)
            {
              controlBlockConfiguration.EditPaste(node, -1);
            }

            // Sequence
            SequenceControlConfiguration templateSequenceControlConfiguration =
              templateConfiguration.ControlConfiguration.SequenceControlConfiguration;
            SequenceControlConfiguration sequenceControlConfiguration =
              AcquisitionConfiguration.ControlConfiguration.SequenceControlConfiguration;
            sequenceControlConfiguration.EditClear();
            foreach (SequenceControl node in templateSequenceControlConfiguration.SequenceControlArray)
            {
              sequenceControlConfiguration.EditPaste(node, -1);
            }

            // Profile
            ProfileGeneratorConfiguration templateProfileGeneratorConfiguration =
              templateConfiguration.ControlConfiguration.ProfileGeneratorConfiguration;
            ProfileGeneratorConfiguration profileControlConfiguration =
              AcquisitionConfiguration.ControlConfiguration.ProfileGeneratorConfiguration;
            profileControlConfiguration.EditClear();
            // Profile generator nodes are enumerated as SequenceControl, so each element of
            // ProfileGeneratorArray must be castable to that type or the loop throws.
            foreach (SequenceControl node in templateProfileGeneratorConfiguration.ProfileGeneratorArray)
            {
              profileControlConfiguration.EditPaste(node, -1);
            }

            // TreeView selection
            AcquisitionConfiguration.ControlConfiguration.UnselectInSetupTree();

            // ChannelGridView selection
            AcquisitionConfiguration.ControlConfiguration.UnselectInChannelGrid();
          }
          else if (IPEmotionLicense.Control && templateConfiguration.ControlConfiguration != null)
          {
            // Router
            RouterConfiguration templateRouterConfiguration =
              templateConfiguration.ControlConfiguration.RouterConfiguration;
            RouterConfiguration routerConfiguration =
              AcquisitionConfiguration.ControlConfiguration.RouterConfiguration;
            routerConfiguration.EditClear();
            foreach (Router node in templateRouterConfiguration.RouterArray)
            {
              routerConfiguration.EditPaste(node, -1);
            }

            // TreeView selection
            AcquisitionConfiguration.ControlConfiguration.UnselectInSetupTree();

            // ChannelGridView selection
            AcquisitionConfiguration.ControlConfiguration.UnselectInChannelGrid();
          }

          // Storage
          StorageConfiguration templateStorageConfiguration = templateConfiguration.StorageConfiguration;
          // Storage and monitoring only clear the setup tree selection, while the other sections
          // also clear the channel grid selection.
          StorageConfiguration storageConfiguration = AcquisitionConfiguration.StorageConfiguration;
          storageConfiguration.EditClear();
          foreach (StorageGroup node in templateStorageConfiguration.StorageGroupArray)
          {
            storageConfiguration.EditPaste(node, -1);
          }

          // TreeView selection
          storageConfiguration.UnselectInSetupTree();

          // Monitoring
          MonitoringConfiguration templateMonitoringConfiguration = templateConfiguration.MonitoringConfiguration;
          MonitoringConfiguration monitoringConfiguration = AcquisitionConfiguration.MonitoringConfiguration;
          // Same clear-then-paste pattern; monitoring nodes replace the current ones wholesale.
          monitoringConfiguration.EditClear();
          foreach (MonitoringNode node in templateMonitoringConfiguration.MonitoringNodeArray)
          {
            monitoringConfiguration.EditPaste(node, -1);
          }

          // TreeView selection
          AcquisitionConfiguration.MonitoringConfiguration.UnselectInSetupTree();

          // FFT
          FftConfiguration templateFftConfiguration = templateConfiguration.AnalysisConfiguration.FftConfiguration;
          FftConfiguration fftConfiguration = AcquisitionConfiguration.AnalysisConfiguration.FftConfiguration;
          // FFT and classification are both children of AnalysisConfiguration, so one pair of
          // unselect calls below covers both.
          fftConfiguration.EditClear();
          foreach (Fft node in templateFftConfiguration.FftArray)
          {
            fftConfiguration.EditPaste(node, -1);
          }

          // Classification
          ClassificationConfiguration templateClassificationConfiguration =
            templateConfiguration.AnalysisConfiguration.ClassificationConfiguration;
          ClassificationConfiguration classificationConfiguration =
            AcquisitionConfiguration.AnalysisConfiguration.ClassificationConfiguration;
          classificationConfiguration.EditClear();
          foreach (Classification node in templateClassificationConfiguration.ClassificationArray)
          {
            classificationConfiguration.EditPaste(node, -1);
          }

          // TreeView selection
          AcquisitionConfiguration.AnalysisConfiguration.UnselectInSetupTree();

          // ChannelGridView selection
          AcquisitionConfiguration.AnalysisConfiguration.UnselectInChannelGrid();

          // Simulation
          TrafficSimulationConfiguration templateTrafficSimulationConfiguration =
            templateConfiguration.TrafficSimulationConfiguration;
          TrafficSimulationConfiguration trafficSimulationConfiguration =
            AcquisitionConfiguration.TrafficSimulationConfiguration;
          // Traffic simulation nodes are replaced like the other sections; the unselect calls that
          // follow act on AnalysisConfiguration.
          trafficSimulationConfiguration.EditClear();
          foreach (TrafficSimulation node in templateTrafficSimulationConfiguration.TrafficSimulationArray)
          {
            trafficSimulationConfiguration.EditPaste(node, -1);
          }

          // TreeView selection
          AcquisitionConfiguration.AnalysisConfiguration.UnselectInSetupTree();

          // ChannelGridView selection
          AcquisitionConfiguration.AnalysisConfiguration.UnselectInChannelGrid();

          // active calculation tab
          AcquisitionConfiguration.CalculationConfiguration.Selected = true;
        }
        finally
        {
          // Runs after every section has been replaced, so change processing sees the final state
          // rather than each intermediate paste.
          AcquisitionConfiguration.ResumeConfigurationChange();
        }
      }
      finally
      {
        // Restored before RecordCommand, so the command is recorded only if recording was active
        // when the call began. If loading throws, no command is recorded.
        ScriptRecorder.RecorderActive = oldRecorderState;
      }

      // Record command
      object[] parameters = {fileName};
      // Records the whole load as one macro step holding just the file name, so replaying it
      // reloads the same file.
      RecordCommand("LoadMeasurementConfiguration", parameters);
    }

    /// <summary>
    /// Replaces only the sequence control blocks and sequences with those from fileName. Without
    /// the InstrumentationAndControl license, or if the template has no control section, the file
    /// is still opened but nothing changes. Unlike LoadMeasurementConfiguration, this method
    /// records no command.
    /// </summary>
    public void LoadSequenceConfiguration(string fileName)
    {
      // Recording is switched off for the duration and restored afterwards, as in
      // LoadMeasurementConfiguration.
      Boolean oldRecorderState = ScriptRecorder.RecorderActive;
      try
      {
        ScriptRecorder.RecorderActive = false;
        try
        {
          // Suspend model update
          AcquisitionConfiguration.SuspendConfigurationChange();

          // Load external configuration
          var templateDocument = new AcquisitionDocument();
          templateDocument.Open(fileName, true, true);

          // The template's ControlConfiguration is checked for null before either sequence section
          // is read from it.
          if (IPEmotionLicense.InstrumentationAndControl && templateDocument.Configuration.ControlConfiguration != null)
          {
            SequenceControlBlockConfiguration templateConfiguration =
              templateDocument.Configuration.ControlConfiguration.SequenceControlBlockConfiguration;
            SequenceControlBlockConfiguration controlBlockConfiguration =
              AcquisitionConfiguration.ControlConfiguration.SequenceControlBlockConfiguration;

            SequenceControlConfiguration templateSequenceConfiguration =
              templateDocument.Configuration.ControlConfiguration.SequenceControlConfiguration;
            SequenceControlConfiguration sequenceControlConfiguration =
              AcquisitionConfiguration.ControlConfiguration.SequenceControlConfiguration;

            // Both sections are cleared before either is filled, so neither holds old and new
            // entries side by side while pasting.
            controlBlockConfiguration.EditClear();
            sequenceControlConfiguration.EditClear();

            foreach (SequenceControlBlock node in templateConfiguration.SequenceControlBlockArray)
            {
              controlBlockConfiguration.EditPaste(node, -1);
            }

            // Sequences are pasted after the control blocks.
            foreach (SequenceControl node in templateSequenceConfiguration.SequenceControlArray)
            {
              sequenceControlConfiguration.EditPaste(node, -1);
            }

            // TreeView selection
            AcquisitionConfiguration.ControlConfiguration.UnselectInSetupTree();

            // ChannelGridView selection
            AcquisitionConfiguration.ControlConfiguration.UnselectInChannelGrid();
          }
        }
        finally
        {
          // Resumes change notifications even when opening or pasting fails.
          AcquisitionConfiguration.ResumeConfigurationChange();
        }
      }
      finally
      {
        ScriptRecorder.RecorderActive = oldRecorderState;
      }
    }

    #region [Documentation Area]

    /// <summary>
    /// Call this method for hardware initialization.
    /// </summary>
    /// <param name="forceSystemReset">Set this flag to true to enforce a system configuration reset (detect hardware again).</param>
    /// <returns>Returns true, when the initialization was successful, false when the user canceled.</returns>

    #endregion

    public bool InitHardware(bool forceSystemReset)
    {
      // Set here and reset on the cancel path and in the finally block below. It stays true across
      // the whole initialization.
      HardwareChangeCallbackState = true;
      MemoryManagement.DoLargeObjectCleanup();

      // licenseSystemSerialNumber is set to 0 once an active system matches. A non-zero value
      // after the loop means no match and raises a license exception.
      uint licenseSystemSerialNumber = IPEmotionLicense.SystemSerialNumber;
      // The licensed device count is doubled before comparison. For example, a license for 4
      // devices accepts up to 8 detected devices, and 9 would throw.
      Int32 licenseDeviceCount = IPEmotionLicense.DeviceCount * 2;

      // Serial number exists?
      int detectedDeviceCount = 0;
      IParamObjectList malSystemList =
        AcquisitionConfiguration.GetChildListWithType(typeof (MalSystem), true);
      MalSystem licensedSystem = null;
      // Inactive systems are skipped, so they neither satisfy the serial number check nor add to
      // the device count.
      foreach (MalSystem node in malSystemList)
      {
        try
        {
          if (!node.Active)
          {
            continue;
          }

          // Check serial number
          string serialNumber = (string) node.GetParameter("serialNumber");
          // All non-digit characters are stripped before conversion. For example "SN-0123" becomes
          // "0123", which converts to 123.
          Regex regex = new Regex("[^0-9]");
          serialNumber = regex.Replace(serialNumber, "");
          // A result that is not a valid UInt32 throws here. The catch below only traces it, so
          // that system cannot match the license, and its devices are not counted because counting
          // comes after this line.
          uint nodesSerialNumberUint32 = Convert.ToUInt32(serialNumber);
          if (nodesSerialNumberUint32 == licenseSystemSerialNumber)
          {
            licenseSystemSerialNumber = 0;
            // The matching system is kept so that its Valid flag can be checked again after
            // initialization.
            licensedSystem = node;
          }

          // Count all devices for later license check
          int count = node.GetChildListWithType(typeof (MalDevice), false).Count;
          detectedDeviceCount += count;
        }
        catch (Exception ex)
        {
          IpeTrace.Trace(
            IpeTrace.Severity.Debug, IpeTrace.Filter.Warning,
            "ACQUISITION", "AcquisitionWorkspace: DetectDataforthHardware: {0}", ex.ToString());
        }
      }

      // License check
      if (licenseSystemSerialNumber != 0)
      {
        string message = string.Format(Resources.LICENSED_SERIAL_NUMBER_NOT_FOUND);
        IPEmotionLicenseException ex = new IPEmotionLicenseException(message);
        throw ex;
      }
      if (licenseDeviceCount < detectedDeviceCount)
      {
        string errorMessage = string.Format(Resources.LICENSED_DEVICE_COUNT, licenseDeviceCount, detectedDeviceCount);
        IPEmotionLicenseException ex = new IPEmotionLicenseException(errorMessage);
        throw ex;
      }

      // Pre-initialize external dependencies
      if (this.operationPreInitializeEvent != null)
      {
        bool cancel;
        string cancelReason;
        // Any subscriber can veto initialization. A cancel adds a status entry with the given
        // reason, clears HardwareChangeCallbackState and returns false before any thread is
        // started.
        operationPreInitializeEvent(out cancel, out cancelReason);
        if (cancel)
        {
          AcquisitionConfiguration.AddConfigurationStatusInfo(new ConfigurationStatusInfo("COM", cancelReason, this));
          HardwareChangeCallbackState = false;
          return false;
        }
      }

      StringBuilder buffer = new StringBuilder(256);
      OperationProgressEventArgs args = new OperationProgressEventArgs(
        Resources.HARDWARE_INIT, Resources.HARDWARE_INIT);
      {
        // The abort handler lets the progress UI cancel. The cancel handle is reset so that a
        // cancel signalled in an earlier operation does not stop this one at once.
        args.AbortHandler = OnOperationCanceled;
        this.cancelOperationHandle.Reset();
      }

      Thread thread = new Thread(InitHardwareThread);
      // As a background thread, the worker does not keep the process alive if the application
      // exits while initialization is still running.
      thread.IsBackground = true;
      if (this.operationProgressEvent != null)
      {
        // The first progress event is raised with args before its State is set to
        // OPERATION_STARTED.
        this.operationProgressEvent(this, args);
      }
      args.State = OperationProgressStates.OPERATION_STARTED;
      if (forceSystemReset)
      {
        // The system reset happens before configuration changes are suspended and before the
        // worker starts.
        ForceSystemReset();
      }

      // threadData is handed to the worker thread and read afterwards; its Result decides the
      // return value or the exception thrown in finally.
      ThreadExchangeData threadData = new ThreadExchangeData();
      {
        try
        {
          // Both configurations are suspended for the whole worker run and resumed in finally,
          // whatever the outcome.
          AcquisitionConfiguration.SuspendConfigurationChange();
          if (OnlineViewConfiguration != null)
          {
            OnlineViewConfiguration.SuspendConfigurationChange();
          }

          thread.Start(threadData);
          // The UI thread waits by polling every 500 ms and calling Application.DoEvents, so the
          // UI stays responsive and the abort handler can run during initialization.
          while (thread.IsAlive)
          {
            Thread.Sleep(500);
            Application.DoEvents();
            // A return of 0 is treated as a valid operation text in the 256-character buffer. A
            // progress event fires only when that text is non-empty and differs from the current
            // step, so repeated polls of the same step are not reported.
            if (GetCurrentOperation(buffer, 256) == 0)
            {
              string message = buffer.ToString();
              if (message != args.Step && message != string.Empty)
              {
                args.Step = message;
                if (this.operationProgressEvent != null)
                {
                  this.operationProgressEvent(this, args);
                }
              }
            }
          }

          // Recorded only when the worker has finished and nothing above threw.
          RecordCommand("InitHardware", null);

          if (licensedSystem != null)
          {
            // The licensed system is checked again after initialization. If it is no longer valid,
            // the exception is caught by the bare catch below, as is any exception from the
            // post-initialize event.
            if (!licensedSystem.Valid)
            {
              string message = string.Format(Resources.LICENSED_SERIAL_NUMBER_NOT_FOUND);
              IPEmotionLicenseException ex = new IPEmotionLicenseException(message);
              throw ex;
            }
          }

          if (operationPostInitializeEvent != null)
          {
            operationPostInitializeEvent();
          }
        }
        catch
        {
          // Initialization has failed with an unknown exception.
          threadData.Result = 0x80004005;
        }
        finally
        {
          MalConfiguration malConfiguration = AcquisitionConfiguration.HardwareConfiguration.GetSelectedMalConfiguration();
          if (malConfiguration != null)
          {
            // Modified is saved and restored around FireNodeChange, so announcing the configured
            // hardware does not mark the document as changed.
            bool savedModified = AcquisitionConfiguration.Modified;
            malConfiguration.FireNodeChange(ConfigurationActions.Configured);
            AcquisitionConfiguration.Modified = savedModified;
          }
          AcquisitionConfiguration.ResumeConfigurationChange();
          if (OnlineViewConfiguration != null)
          {
            OnlineViewConfiguration.ResumeConfigurationChange();
          }

          // The finished event goes out with an empty title and state OPERATION_FINISHED, after
          // configuration changes have resumed.
          args.Title = string.Empty;
          args.State = OperationProgressStates.OPERATION_FINISHED;
          if (this.operationProgressEvent != null)
          {
            this.operationProgressEvent(this, args);
          }

          if (acquisitionDocument.UndoManager != null)
          {
            // The undo history is cleared after initialization, so undo cannot step back across
            // configuration changes made before it.
            acquisitionDocument.Configuration.UndoManager.Clear();
          }

          // Cleared before the result checks, so an exception thrown below still leaves the flag
          // reset.
          HardwareChangeCallbackState = false;

          // Any result other than 0 or OperationCanceled throws. ErrorInMeasurementChain gets its
          // own message, and every other error code, including 0x80004005 from the catch, reports
          // a device initialization error.
          if (threadData.Result != OperationCanceled && threadData.Result != 0)
          {
            if (threadData.Result == ErrorInMeasurementChain)
            {
              ThrowRtRuntimeException(Resources.ERROR_MEASUREMENT_CHAIN);
            }
            else
            {
              ThrowRtRuntimeException(Resources.ERROR_DEVICE_INIT);
            }
          }
          if (threadData.Result == OperationCanceled)
          {
            // A cancel is logged as an info message rather than thrown.
            LogMessageHandler.AddMessage(
              DateTime.Now, MessageType.Info, Resources.OPERATION_CANCELED,
              Resources.HARDWARE_INIT);
          }
        }
        // Returns true for success and false only for OperationCanceled; every other failure has
        // already thrown in finally.
        return threadData.Result != OperationCanceled;
      }
    }

    #endregion
  }
}
