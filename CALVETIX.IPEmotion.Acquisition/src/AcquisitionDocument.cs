/*
 * Holds one acquisition configuration and manages its life: building it from a template file or
 * built-in defaults, loading it from and saving it to XML model files, and dropping it again. New
 * and Open both begin with Clear, then read a configuration, restart the ID server just above the
 * highest ID read, and finish through InitConfiguration, which attaches the workspace and undo
 * manager and assigns IDs last. The workspace and undo manager given to SetWorkspaceData reach the
 * configuration only when New or Open runs next. The AddNew methods forward to the matching
 * sub-configuration and need a loaded configuration.
 */
using System;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition
{
    // -------------------------------------------------------------------------
    // AcquisitionDocument
    // -------------------------------------------------------------------------
    //
    public class AcquisitionDocument : BaseDocument
    {
        #region Attribs

        /// <summary>
        /// Null before the first New or Open, after Clear, and after Open on a missing file; Save
        /// and the AddNew methods use it without a null check.
        /// </summary>
        private AcquisitionConfiguration configuration = null;
        /// <summary>
        /// Empty means the document has no file name; set by Save and Open for non-temp files,
        /// emptied by New and by Open on a temp file when asked to.
        /// </summary>
        private string documentFileName = string.Empty;
        private IAcquisitionWorkspace acquisitionWorkspace;
        private UndoManager undoManager;

        /// <summary>
        /// Hands out object IDs; New and Open restart it so new IDs continue above every ID already
        /// in the loaded configuration.
        /// </summary>
        private readonly IDServer idServer = new IDServer(1);

        #endregion

        #region Properties

        // ---------------------------------------------------------------------
        // UndoManager (readonly)
        // ---------------------------------------------------------------------
        //
        public UndoManager UndoManager
        {
            get
            {
                return undoManager;
            }
        }

        // ---------------------------------------------------------------------
        // Configuration (readonly)
        // ---------------------------------------------------------------------
        //
        public AcquisitionConfiguration Configuration
        {
            get
            {
                return configuration;
            }
        }

        // ---------------------------------------------------------------------
        // FileName (readonly)
        // ---------------------------------------------------------------------
        //
        public string FileName
        {
            get
            {
                return documentFileName;
            }
        }

        public void SetWorkspaceData(IAcquisitionWorkspace workspace, UndoManager manager)
        {
            // Only stored here; the configuration receives these objects through
            // InitConfiguration, so a configuration loaded earlier keeps the ones it was given
            // then.
            acquisitionWorkspace = workspace;
            undoManager = manager;
        }

        // ---------------------------------------------------------------------
        // New
        // ---------------------------------------------------------------------
        //
        public void New()
        {
            // Drops the current configuration first, so everything below starts from a null
            // configuration.
            Clear();

            // Joined by plain concatenation, so TemplatePath must already end with a directory
            // separator.
            string pathname = ApplicationSettings.TemplatePath + "AcquisitionDocument.xml";

            bool hidden = configuration != null && configuration.Hidden;

            if (!File.Exists(pathname))
            {
                // No template: IDs start at 1 and the configuration is built by its own
                // Initialize.
                idServer.SetStartId(1);
                configuration = new AcquisitionConfiguration();
                configuration.Initialize();
            }
            else
            {
                XmlModelReader modelReader = new XmlModelReader(pathname, AcquisitionConfiguration.ModelVersion);
                configuration = (AcquisitionConfiguration)modelReader.Read(AcquisitionConfiguration.Factory);
                // A template whose highest ID is 57 makes the next handed-out ID 58, so nothing
                // added later collides with template objects.
                idServer.SetStartId(modelReader.MaxID + 1);
            }

            // InitConfiguration must run before the storage group is added, because it attaches
            // the workspace, undo manager and IDs the new configuration works with.
            InitConfiguration(hidden);

            // add a default groupd for storage ( min sample mode )
            AddNewStorageGroup();

            // A new document has no file name until a non-temp Save or Open sets one.
            documentFileName = string.Empty;

            // Reset last so the new document reports IsDirty false even after the steps above.
            configuration.Modified = false;
        }

        // ---------------------------------------------------------------------
        // Open
        // ---------------------------------------------------------------------
        //
        public void Open(string fileName, bool isTempFile, bool clearOnTempFile)
        {
            Clear();

            // A missing file leaves the document empty, since Clear has already run; the file name
            // is left as it was.
            if (!File.Exists(fileName))
            {
                return;
            }

            XmlModelReader modelReader = new XmlModelReader(fileName, AcquisitionConfiguration.ModelVersion);

            bool hidden = configuration != null && configuration.Hidden;

            configuration = (AcquisitionConfiguration)modelReader.Read(AcquisitionConfiguration.Factory);
            // Keeps the file version the reader found, which can differ from the ModelVersion the
            // reader was created with.
            configuration.Version = modelReader.Version;

            // Same rule as in New: IDs continue after the highest ID in the file.
            idServer.SetStartId(modelReader.MaxID + 1);

            // inits
            InitConfiguration(hidden);

            // A temp file never becomes the document's file name; on a temp load the previous name
            // is kept unless clearOnTempFile empties it.
            if (!isTempFile)
            {
                documentFileName = fileName;
            }
            else
            {
                if (clearOnTempFile)
                {
                    documentFileName = string.Empty;
                }
            }
        }

        // ---------------------------------------------------------------------
        // InitConfiguration
        // ---------------------------------------------------------------------
        //
        private void InitConfiguration(bool hidden)
        {
            // Shared last step of New and Open; hides the configuration when hidden is true.
            if (hidden)
            {
                configuration.Hide();
            }

            if (undoManager != null)
            {
                // Clears any undo history from before the load so no undo step remains from the
                // discarded configuration.
                undoManager.Clear();
            }

            configuration.SetWorkspaceData(acquisitionWorkspace, undoManager);

            // must be after all setting are done!
            //
            configuration.InitId(idServer);
        }

        // ---------------------------------------------------------------------
        // Sync
        // ---------------------------------------------------------------------
        //
        public void Sync(MalSetup malSetup)
        {
            // create a document if not open
            if (configuration == null || configuration.HardwareConfiguration == null)
            {
                // Builds a default document when no configuration or hardware configuration
                // exists; if New still yields none, there is nothing to sync and the call ends.
                New();
                if (configuration == null || configuration.HardwareConfiguration == null)
                {
                    return;
                }
                // A freshly created document takes its application data from the workspace before
                // the hardware is synced.
                Configuration.ApplicationData = acquisitionWorkspace.ApplicationData;
            }

            // Passes the setup on to the hardware configuration, which does the actual sync.
            configuration.HardwareConfiguration.Sync(malSetup);
        }

        // ---------------------------------------------------------------------
        // Save
        // ---------------------------------------------------------------------
        //
        public void Save(string fileName, bool isTempFile, bool resetModifiedIfTempFile)
        {
            // The writer is closed right after writing, before any document state changes.
            XmlModelWriter modelWriter = new XmlModelWriter(fileName, DocumentType.AcquisitionConfiguration, AcquisitionConfiguration.ModelVersion);
            modelWriter.Write(configuration);
            modelWriter.Close();

            // A real save takes over the file name and marks the document clean.
            if (!isTempFile)
            {
                documentFileName = fileName;
                configuration.Modified = false;
            }
            else
            {
                // A temp save keeps the file name; the document stays dirty unless
                // resetModifiedIfTempFile is true, so IsDirty still reports unsaved changes.
                if (resetModifiedIfTempFile)
                {
                    configuration.Modified = false;
                }
            }
        }

        // ---------------------------------------------------------------------
        // Clear
        // ---------------------------------------------------------------------
        //
        public void Clear()
        {
            // Nothing to release when no configuration is loaded.
            if (configuration == null)
            {
                return;
            }

            try
            {
                // Event unregistration can throw; any exception is traced below and swallowed, so
                // Clear itself does not throw from here.
                configuration.MonitoringConfiguration.UnregisterEvents();

                ControlConfiguration control = configuration.ControlConfiguration;

                if (control != null)
                {
                    control.UnregisterEvents();
                }
            }
            catch (Exception e)
            {
                // Logs the failure with its full exception text; the document still ends up
                // cleared through the finally block.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "Unregister: {0}", e.ToString());
            }
            finally
            {
                // may contain a lot of dlegates, that dont get released.
                // release all data and let the .NET do the rest.

                configuration = null;
            }
        }

        // ---------------------------------------------------------------------
        // IsDirty
        // ---------------------------------------------------------------------
        //
        public override bool IsDirty
        {
            get
            {
                // With no configuration loaded there is nothing unsaved, so the document counts as
                // clean.
                if (configuration == null)
                {
                    return false;
                }

                return configuration.Modified;
            }
        }

        // ---------------------------------------------------------------------
        // AddNewFormula
        // ---------------------------------------------------------------------
        //
        public ChannelFormula AddNewFormula()
        {
            // Each AddNew method walks from the current configuration to the owning
            // sub-configuration and lets it create the item; with no configuration loaded they
            // throw NullReferenceException.
            return configuration.CalculationConfiguration.FormulaConfiguration.AddNewFormula();
        }

        // ---------------------------------------------------------------------
        // AddNewScaling
        // ---------------------------------------------------------------------
        //
        public ChannelScaling AddNewScaling()
        {
            return configuration.CalculationConfiguration.ScalingConfiguration.AddNewScaling();
        }

        // ---------------------------------------------------------------------
        // AddNewFft
        // ---------------------------------------------------------------------
        //
        public Fft AddNewFft()
        {
            return configuration.AnalysisConfiguration.FftConfiguration.AddNewFft();
        }

        // ---------------------------------------------------------------------
        // AddNewFunctionGenerator
        // ---------------------------------------------------------------------
        //
        public FunctionGenerator AddNewFunctionGenerator(FunctionGeneratorSignalType type)
        {
            return configuration.ControlConfiguration.FunctionGeneratorConfiguration.AddNewFunctionGenerator(type);
        }

        // ---------------------------------------------------------------------
        // AddNewPidController
        // ---------------------------------------------------------------------
        //
        public PidController AddNewPidController()
        {
            return configuration.ControlConfiguration.PidControllerConfiguration.AddNewPidController();
        }

        // ---------------------------------------------------------------------
        // AddNewSequenceControl
        // ---------------------------------------------------------------------
        //
        public SequenceControl AddNewSequenceControl()
        {
            return configuration.ControlConfiguration.SequenceControlConfiguration.AddNewSequenceControl();
        }

        // ---------------------------------------------------------------------
        // AddNewProfileGenerator
        // ---------------------------------------------------------------------
        //
        public ProfileGeneratorBase AddNewProfileGenerator(ProfileGeneratorType profileType)
        {
            return configuration.ControlConfiguration.ProfileGeneratorConfiguration.AddNewProfileGenerator(profileType);
        }

        // ---------------------------------------------------------------------
        // AddRouter
        // ---------------------------------------------------------------------
        //
        public Router AddRouter()
        {
            return configuration.ControlConfiguration.RouterConfiguration.AddNewRouter();
        }

        // ---------------------------------------------------------------------
        // AddNewTrafficSimulation
        // ---------------------------------------------------------------------
        //
        public TrafficSimulation AddNewTrafficSimulation()
        {
            return configuration.TrafficSimulationConfiguration.AddNewTrafficSimulation();
        }

        // ---------------------------------------------------------------------
        // AddNewVariable
        // ---------------------------------------------------------------------
        //
        public ChannelVariable AddNewVariable(DataType dataType)
        {
            // Only three data types have a variable configuration: FLOAT32 goes to the double
            // variables, BIT to the status variables, TEXT to the text variables; any other type
            // returns null and adds nothing.
            switch (dataType)
            {
                case DataType.FLOAT32:
                    return configuration.VariableConfiguration.VariableDoubleConfiguration.AddNewVariable();
                case DataType.BIT:
                    return configuration.VariableConfiguration.VariableStatusConfiguration.AddNewVariable();
                case DataType.TEXT:
                    return configuration.VariableConfiguration.VariableTextConfiguration.AddNewVariable();
                default:
                    return null;
            }
        }

        // ---------------------------------------------------------------------
        // AddNewStorageGroup
        // ---------------------------------------------------------------------
        //
        public StorageGroup AddNewStorageGroup()
        {
            return configuration.StorageConfiguration.AddNewStorageGroup();
        }

        // ---------------------------------------------------------------------
        // AddChannelToStorageGroup
        // ---------------------------------------------------------------------
        //
        public void AddChannelToStorageGroup(StorageGroup group, Channel channel)
        {
            group.AddChannel(channel, -1);
        }

        // ---------------------------------------------------------------------
        // AddNewLimit
        // ---------------------------------------------------------------------
        //
        public Limit AddNewLimit()
        {
            return configuration.MonitoringConfiguration.LimitConfiguration.AddNewLimit();
        }

        // ---------------------------------------------------------------------
        // AddNewRange
        // ---------------------------------------------------------------------
        //
        public Range AddNewRange()
        {
            return configuration.MonitoringConfiguration.RangeConfiguration.AddNewRange();
        }

        #endregion
    }
}
