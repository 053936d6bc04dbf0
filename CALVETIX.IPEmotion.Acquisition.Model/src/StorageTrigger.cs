using System;
using System.Collections.Generic;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using System.Globalization;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Representing a storage trigger
    /// </summary>
    public class StorageTrigger : AcquisitionNode
    {
        /// <summary>
        /// Parameter for pre trigger status.
        /// </summary>
        public const string PARAMETER_PRE_TRIGGER_STATUS = "preTriggerStatus";
        /// <summary>
        /// Parameter for pre trigger duration.
        /// </summary>
        public const string PARAMETER_PRE_TRIGGER_DURATION = "preTriggerDuration";
        /// <summary>
        /// Parameter for post trigger status.
        /// </summary>
        public const string PARAMETER_POST_TRIGGER_STATUS = "postTriggerStatus";
        /// <summary>
        /// Parameter for post trigger duration.
        /// </summary>
        public const string PARAMETER_POST_TRIGGER_DURATION = "postTriggerDuration";
        /// <summary>
        /// Parameter for start trigger status.
        /// </summary>
        public const string PARAMETER_START_TRIGGER_STATUS = "startTriggerStatus";
        /// <summary>
        /// Parameter for start trigger condition.
        /// </summary>
        public const string PARAMETER_START_TRIGGER_CONDITION = "startTriggerCondition";
        /// <summary>
        /// Parameter for start trigger edge.
        /// </summary>
        public const string PARAMETER_START_TRIGGER_EDGE = "startTriggerEdge";
        /// <summary>
        /// Parameter for stop trigger status.
        /// </summary>
        public const string PARAMETER_STOP_TRIGGER_STATUS = "stopTriggerStatus";
        /// <summary>
        /// Parameter for stop trigger condition.
        /// </summary>
        public const string PARAMETER_STOP_TRIGGER_CONDITION = "stopTriggerCondition";
        /// <summary>
        /// Parameter for stop trigger edge.
        /// </summary>
        public const string PARAMETER_STOP_TRIGGER_EDGE = "stopTriggerEdge";

        /// <summary>
        /// Shared by all instances and filled once on first read; the lazy fill has no lock.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public StorageTrigger() : base() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="idServer"></param>
        public StorageTrigger(IDServer idServer)
            : base(idServer)
        {
        }

        /// <summary>
        /// Overridden base class value
        /// </summary>
        /// <returns>AcquisitionNodeType.NODE_TYPE_STORAGE_TRIGGER</returns>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_STORAGE_TRIGGER; }
        }

        /// <summary>
        /// Get the start trigger.
        /// </summary>
        public ChannelFormulaTriggerStart StartTrigger
        {
            get
            {
                foreach (IParamObject param in ChildList)
                {
                    if (param is ChannelFormulaTriggerStart)
                    {
                        return param as ChannelFormulaTriggerStart;
                    }
                }
                return null;
            }
        }


        /// <summary>
        /// Get the stop trigger.
        /// </summary>
        public ChannelFormulaTriggerStop StopTrigger
        {
            get
            {
                foreach (IParamObject param in ChildList)
                {
                    if (param is ChannelFormulaTriggerStop)
                    {
                        return param as ChannelFormulaTriggerStop;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// True if pre-trigger is used
        /// </summary>
        public bool PreTriggerStatus
        {
            get
            {
                // Stored values are unboxed directly, so a stored value of another type throws
                // InvalidCastException.
                return (bool)GetValue(PARAMETER_PRE_TRIGGER_STATUS, false);
            }
            set
            {
                // Each setter records the value and then tells the parent to re-init the
                // configuration; the parent must be an AcquisitionNode or the cast throws.
                SetOrAddRecordableValue(PARAMETER_PRE_TRIGGER_STATUS, value);
                ((AcquisitionNode)parent).FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Duration of pre trigger (100 ns units)
        /// </summary>
        public long PreTriggerDuration
        {
            get
            {
                // Defaults to 10,000,000 units of 100 ns, which is 1 s.
                return (long)GetValue(PARAMETER_PRE_TRIGGER_DURATION, 10000000L);
            }
            set
            {
                SetOrAddRecordableValue(PARAMETER_PRE_TRIGGER_DURATION, value);
                ((AcquisitionNode)parent).FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// True if post-trigger is used
        /// </summary>
        public bool PostTriggerStatus
        {
            get
            {
                return (bool)GetValue(PARAMETER_POST_TRIGGER_STATUS, false);
            }
            set
            {
                SetOrAddRecordableValue(PARAMETER_POST_TRIGGER_STATUS, value);
                ((AcquisitionNode)parent).FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Duration of post trigger (100 ns units)
        /// </summary>
        public long PostTriggerDuration
        {
            get
            {
                // Defaults to 100,000,000 units of 100 ns, which is 10 s.
                return (long)GetValue(PARAMETER_POST_TRIGGER_DURATION, 100000000L);
            }
            set
            {
                SetOrAddRecordableValue(PARAMETER_POST_TRIGGER_DURATION, value);
                ((AcquisitionNode)parent).FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// True if start trigger is used
        /// </summary>
        public bool StartTriggerStatus
        {
            get
            {
                return (bool)GetValue(PARAMETER_START_TRIGGER_STATUS, false);
            }
            set
            {
                SetOrAddRecordableValue(PARAMETER_START_TRIGGER_STATUS, value);
                // The start formula child must exist, since a missing ChannelFormulaTriggerStart
                // makes StartTrigger null and this throws.
                StartTrigger.Active = value;
                ((AcquisitionNode)parent).FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Start trigger edge (false for low edge, true for high edge)
        /// </summary>
        public bool StartTriggerEdge
        {
            get
            {
                // Start edge defaults to high (true) while the stop edge defaults to low (false).
                return (bool)GetValue(PARAMETER_START_TRIGGER_EDGE, true);
            }
            set
            {
                SetOrAddRecordableValue(PARAMETER_START_TRIGGER_EDGE, value);
                ((AcquisitionNode)parent).FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Trigger condition
        /// </summary>
        public string StartTriggerCondition
        {
            get
            {
                // The condition is not stored as a parameter on this node but lives in the formula
                // child, so it throws when that child is missing.
                return StartTrigger.Formula;
            }
            set
            {
                StartTrigger.Formula = value;
                ((AcquisitionNode)parent).FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// True if stop trigger is used
        /// </summary>
        public bool StopTriggerStatus
        {
            get
            {
                return (bool)GetValue(PARAMETER_STOP_TRIGGER_STATUS, false);
            }
            set
            {
                SetOrAddRecordableValue(PARAMETER_STOP_TRIGGER_STATUS, value);
                // Needs the ChannelFormulaTriggerStop child; StopTrigger returns null without it.
                StopTrigger.Active = value;
                ((AcquisitionNode)parent).FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Trigger condition
        /// </summary>
        public string StopTriggerCondition
        {
            get
            {
                return StopTrigger.Formula;
            }
            set
            {
                StopTrigger.Formula = value;
                ((AcquisitionNode)parent).FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Stop trigger edge (false for low edge, true for high edge)
        /// </summary>
        public bool StopTriggerEdge
        {
            get
            {
                return (bool)GetValue(PARAMETER_STOP_TRIGGER_EDGE, false);
            }
            set
            {
                SetOrAddRecordableValue(PARAMETER_STOP_TRIGGER_EDGE, value);
                ((AcquisitionNode)parent).FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #region KnownProperties

        /// <summary>
        /// Overriding base class property
        /// </summary>
        /// <returns>Storage trigger properties</returns>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();

                    commands.Add(PARAMETER_PRE_TRIGGER_STATUS, "PreTriggerStatus");
                    commands.Add(PARAMETER_PRE_TRIGGER_DURATION, "PreTriggerDuration");
                    commands.Add(PARAMETER_POST_TRIGGER_STATUS, "PostTriggerStatus");
                    commands.Add(PARAMETER_POST_TRIGGER_DURATION, "PostTriggerDuration");
                    commands.Add(PARAMETER_START_TRIGGER_STATUS, "StartTriggerStatus");
                    commands.Add(PARAMETER_START_TRIGGER_CONDITION, "StartTriggerCondition");
                    // The edge parameters map to an empty name, unlike the other entries, which
                    // name their property.
                    commands.Add(PARAMETER_START_TRIGGER_EDGE, "");
                    commands.Add(PARAMETER_STOP_TRIGGER_STATUS, "StopTriggerStatus");
                    commands.Add(PARAMETER_STOP_TRIGGER_CONDITION, "StopTriggerCondition");
                    commands.Add(PARAMETER_STOP_TRIGGER_EDGE, "");

                    commandListInited = true;
                }
                return commands;
            }
        }
        #endregion KnownProperties

        #region MacroRecording
        /// <summary>
        /// Overriding HierarchieToScriptCode
        /// </summary>
        /// <returns>String to call this node in a script, see <see cref="IMacroRecording.HierarchieToScriptCode"/></returns>
        public override string HierarchieToScriptCode()
        {
            string program = string.Empty;
            IParamObject parent = Parent;
            if (parent != null)
            {
                // Only VBScript recording yields a path; other languages get an empty string.
                if (Shared.ScriptRecorder.Language == ScriptLanguage.VBScript)
                {
                    program = ((IMacroRecording)parent).HierarchieToScriptCode();

                    // An empty parent path stays empty, so no bare ".StorageTrigger" is produced.
                    if (program.Length > 0)
                    {
                        program += ".StorageTrigger";
                    }
                }
            }
            return program;
        }

        /// <summary>
        /// Overriding ValueToVBScriptCode
        /// </summary>
        protected override string ValueToVBScriptCode(string keyString, object obj)
        {
            string programString;
            if (keyString == PARAMETER_PRE_TRIGGER_DURATION || keyString == PARAMETER_POST_TRIGGER_DURATION)
            {
                // Durations are recorded in seconds, e.g. 25,000,000 ticks becomes "2.5", with an
                // invariant decimal point regardless of UI culture.
                programString = ((long)obj / 10000000.0).ToString("g", CultureInfo.InvariantCulture);
            }
            else
            {
                programString = base.ValueToVBScriptCode(keyString, obj);
            }

            return programString;
        }



        /// <summary>
        /// Overriding <see cref="AcquisitionNode.CommandToVBScriptCode"/>
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // No command of this node is recorded as script code.
            string program = string.Empty;

            return program;
        }
        #endregion MacroRecording
    }
}
