/*
 * A sequence-control step that runs a named script. The name is held in the step's value store.
 * The status is an error when no name is set, or, when the script configuration is valid, when no
 * script of that name exists. The step subscribes to the application's ScriptChanged event after
 * load and on every name change, so that it can react to scripts being deleted or renamed.
 */
using System;
using System.Collections.Generic;

using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class SequenceControlStepRunScript : SequenceControlStep
    {
        public const string PARAMETER_SCRIPT_NAME = "scriptName";

        #region Properties
        public string ScriptName
        {
            get { return (String)GetValue(PARAMETER_SCRIPT_NAME, String.Empty); }
            set
            {
                // After storing the name, this fires a node change, re-registers the script
                // handler and rebuilds the status.
                if (value == ScriptName) return;

                SetOrAddRecordableValue(PARAMETER_SCRIPT_NAME, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);

                RegisterEvents();
                SetStatus();
            }
        }

        public bool ScriptConfigurationIsValid
        {
            get
            {
                // Each link in the chain is null-checked, so a missing configuration reads as
                // invalid instead of throwing.
                return Configuration != null && Configuration.ApplicationData != null && Configuration.ApplicationData.IsScriptConfigValid;
            }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// At most one status entry is built, and null is passed when there is no error. The
        /// existence check runs only when the script configuration is valid; otherwise a named
        /// script gets no entry.
        /// </summary>
        public override void SetStatus()
        {
            ConfigurationStatusInfo statusInfo = null;
            if (ScriptName == String.Empty)
            {
                statusInfo = new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.SCRIPT_NOT_ASSIGNED, this);
            }
            if (ScriptName != String.Empty)
            {
                if (ScriptConfigurationIsValid && !Configuration.ApplicationData.ScriptExists(ScriptName))
                {
                    statusInfo = new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.LIMIT_INVALID_SCRIPT, this);
                }                
            }

            SetConfigurationStatusInfo(statusInfo);
        }

        public override void InitAfterLoad()
        {
            base.InitAfterLoad();
            RegisterEvents();
            SetStatus();
        }

        public override void EditPaste(CALVETIX.IPEmotion.Model.IpeMotionNode sourceNode, int insertIndex)
        {
            SequenceControlStep src = sourceNode as SequenceControlStep;
            if (src != null)
            {
                if (src.StepType != StepType.RunScript)
                {
                    this.PasteDifferentSteps(sourceNode, src);
                }
                else
                {
                    base.EditPaste(sourceNode, insertIndex);
                }
            }

            SetStatus();
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }

        /// <summary>
        /// Removing the handler before adding it keeps repeated calls from subscribing it twice.
        /// </summary>
        public override void RegisterEvents()
        {            
            if (Configuration.ApplicationData != null)
            {
                Configuration.ApplicationData.ScriptChanged -= OnScriptConfigChanged;
                Configuration.ApplicationData.ScriptChanged += OnScriptConfigChanged;
            }
        }

        /// <summary>
        /// A deletion only rebuilds the status. A rename of this step's script goes through the
        /// ScriptName setter, which records the value, fires a node change, re-registers the
        /// handler and rebuilds the status.
        /// </summary>
        void OnScriptConfigChanged(ScriptActionType type, ScriptChangedEventData data)
        {
            if (type == ScriptActionType.Deleted)
            {
                SetStatus();
            }
            if (type == ScriptActionType.NameChanged)
            {
                if (data.oldName == ScriptName)
                {
                    ScriptName = data.newName;
                }
            }            
        }

        public override void UnRegisterEvents()
        {
            Configuration.ApplicationData.ScriptChanged -= OnScriptConfigChanged;
        }
        #endregion Methods

        #region Properties override
        public override string TaskDescription
        {
            get
            {
                return String.Format("\"{0}\"", ScriptName);
            }
        }

        public override string StepValue
        {
            get { return ScriptName; }
            set { ScriptName = value; }
        }

        public override string StepTypeName
        {
            get { return Properties.Resources.SEQUENCE_CONTROL_STEP_TYPE_RUN_SCRIPT; }
        }

        public override StepType StepType
        {
            get { return StepType.RunScript; }
        }

        /// <summary>
        /// This step type overrides the base wait time-out default with 10.
        /// </summary>
        public override double WaitTimeOutDefault
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// Static, so all RunScript steps share one table. It is built on first access from the
        /// base table plus the script name key.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add(PARAMETER_SCRIPT_NAME, "ScriptName");
                    commandListInited = true;
                }

                return commands;
            }
        }

        /// <summary>
        /// Returns a path only for VBScript and only when the base path is non-empty.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            String sourceLine = base.HierarchieToScriptCode();
            if (sourceLine.Length < 1)
                return String.Empty;

            ScriptLanguage scriptLanguage = CALVETIX.Shared.ScriptRecorder.Language;
            if (scriptLanguage == ScriptLanguage.VBScript)
            {
                return sourceLine + ".GetInterface(\"ISequenceControlStepRunScript\")";
            }
            else
                return String.Empty;
        }
        #endregion Properties override
    }
}
