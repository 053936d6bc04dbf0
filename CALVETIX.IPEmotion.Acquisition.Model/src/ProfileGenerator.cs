/*
 * Implements a step-based profile generator whose sequence steps define a reference curve with
 * tolerance bands. Steps are added through InsertSequenceControlStep, which rejects unsupported
 * step types, subscribes to each new step's node changes and rebuilds the curve when a reference
 * value step is added. SetStatusMessages and ConfigurationStatusType decide validity, and
 * InitProfileSpecificValues skips the rebuild while that status is an error. The rebuild fills the
 * shared time, reference and tolerance lists from the active steps in order. The scripting members
 * turn recorded commands into VBScript lines that address this generator by its index in the
 * parent configuration.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;


namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ProfileGenerator : ProfileGeneratorBase
    {
        #region state

        public override ProfileGeneratorType ProfileType
        {
            get { return ProfileGeneratorType.Step; }
        }

        public override string ProfileTypeName
        {
            get { return Properties.Resources.STEPS; }
        }

        public override int ShownInSetupTree()
        {
            return 40;
        }

        /// <summary>
        /// Clears the old status, then tests the rules in order and reports only the first one that
        /// fails; if all pass, the status stays null. The reference value step count includes
        /// inactive steps, so two inactive reference steps are enough to pass here.
        /// </summary>
        public override void SetStatusMessages(object invalidObject)
        {
            SetConfigurationStatusInfo(null);

            ConfigurationStatusInfo status = null;
            if (String.IsNullOrEmpty(SourceChannelName))
            {
                status = new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name,
                    Properties.Resources.PROFILE_SOURCE_CHANNEL_NOT_ASSIGNED, this);
            }
            else if (SourceChannel != null && !SourceChannel.Active)
            {
                status = new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name,
                    String.Format(Properties.Resources.SOURCE_CHANNEL_NOT_ACTIVE, SourceChannel.Name), this);
            }
            else if (SequenceControlStepArray.GetChildCount() == 0)
            {
                status = new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name,
                    Properties.Resources.PROFILE_STEPS_NOT_DEFINED, this);
            }
            else if (SequenceControlStepArray.OfType<SequenceControlStepReferenceValue>().Count() < 2)
            {
                status = new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name,
                    Properties.Resources.PROFILE_REFERENCE_VALUE_STEP_NOT_DEFINED, this);
            }

            SetConfigurationStatusInfo(status);
        }

        /// <summary>
        /// Returns the most severe status of this generator and its active reference value steps,
        /// which relies on StatusType values rising with severity. Example: the generator itself is
        /// fine but one active reference step is in error, so the result is the error. Inactive
        /// steps are ignored.
        /// </summary>
        public override StatusType ConfigurationStatusType
        {
            get
            {
                StatusType statusType = configurationStatus.StatusType;
                foreach (SequenceControlStepReferenceValue refStep in SequenceControlStepArray.OfType<SequenceControlStepReferenceValue>())
                {
                    if (refStep.Active && refStep.ConfigurationStatusType > statusType)
                        statusType = refStep.ConfigurationStatusType;
                }

                return statusType;
            }
        }

        #endregion


        #region operations

        /// <summary>
        /// BlockLink and RunScript are rejected before the base insert runs, so nothing is added
        /// for them. Only a new reference value step triggers a rebuild of the curve. Every
        /// inserted step gets the NodeChanged handler.
        /// </summary>
        public override SequenceControlStep InsertSequenceControlStep(int insertIndex, StepType stepType)
        {
            switch (stepType)
            {
                case StepType.BlockLink:
                case StepType.RunScript:
                    throw new ParameterValueInvalidException("Not supported step type");
            }

            SequenceControlStep newObj = base.InsertSequenceControlStep(insertIndex, stepType);
            switch (stepType)
            {
                case StepType.ReferenceValue:
                    InitProfileSpecificValues();
                    break;
            }
            newObj.NodeChanged += OnSequenceStepNodeChanged;
            return newObj;
        }

        public override SequenceControlStepBlockLink AddSequenceControlStepBlockLink(SequenceControlBlock controlBlock)
        {
            throw new ParameterValueInvalidException("Not supported method");
        }

        public override SequenceControlStepRunScript AddSequenceControlStepRunScript()
        {
            throw new ParameterValueInvalidException("Not supported method");
        }

        /// <summary>
        /// The reference channel is notified before the status check, so it fires even when the
        /// rebuild is skipped, and in that case the previous lists are kept. The durations of all
        /// active steps add up, not just those of reference steps. Example: steps ref(2 s, 10), set
        /// channel(3 s), ref(5 s, 20) give times 2 and 10 and values 10 and 20; Fixed mode with
        /// lower 1 and upper 2 gives lower 9, 19 and upper 12, 22. Percentual mode multiplies by
        /// the percent value as a fraction. Any other mode leaves both tolerance lists empty.
        /// </summary>
        protected override void InitProfileSpecificValues()
        {
            ReferenceValueChannel.FireNodeChange(ConfigurationActions.Configured);

            IList steps = SequenceControlStepArray.StepList;
            if (ConfigurationStatusType >= StatusType.STATUS_ERROR)
                return;

            _timeValues.Clear();
            _referenceValues.Clear();
            _lowerToleranceValues.Clear();
            _upperToleranceValues.Clear();

            TimeSpan sumTime = TimeSpan.FromSeconds(0.0);
            foreach (SequenceControlStep step in steps.Cast<SequenceControlStep>().Where(step => step.Active))
            {
                if (step.Active)
                {
                    sumTime += step.TimeRelative;

                    if (step is SequenceControlStepReferenceValue)
                    {
                        _timeValues.Add(sumTime.TotalSeconds);
                        double refVal = (step as SequenceControlStepReferenceValue).ReferenceValueDouble;
                        _referenceValues.Add(refVal);
                        switch (ToleranceMode)
                        {
                            case ProfileToleranceMode.Fixed:
                                _lowerToleranceValues.Add(refVal - ToleranceLowerFixed);
                                _upperToleranceValues.Add(refVal + ToleranceUpperFixed);
                                break;
                            case ProfileToleranceMode.Percentual:
                                _lowerToleranceValues.Add(refVal - (refVal * ToleranceLowerPercent));
                                _upperToleranceValues.Add(refVal + (refVal * ToleranceUpperPercent));
                                break;
                        }
                    }
                }
            }

            // Correct initial time value, must always be 0 when time axis offset is active
            if (_timeValues.Count > 0)
            {
                // Only the first entry is reset: times [2, 10] become [0, 10], and later times are
                // not shifted by the removed offset.
                if (!_timeValues[0].Equals(0.0))
                    _timeValues[0] = 0.0;
            }
        }

        /// <summary>
        /// Appends at the end, since the child count is the next free index. Going through
        /// InsertSequenceControlStep keeps the curve rebuild and the event subscription.
        /// </summary>
        public SequenceControlStepReferenceValue AddProfileGeneratorStepReferenceValue()
        {
            int stepVactoryIndex = SequenceControlStepArray.GetChildCount();
            return (SequenceControlStepReferenceValue)InsertSequenceControlStep(stepVactoryIndex, StepType.ReferenceValue);
        }

        #endregion


        #region support for macro scripting

        /// <summary>
        /// The cache is static, so every instance of this class shares one dictionary. It is copied
        /// from base.KnownProperties on first access only and returned as the same object
        /// afterwards.
        /// </summary>
        static Dictionary<string, string> commands;
        static bool commandListInited;
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commandListInited = true;
                }

                return commands;
            }
        }

        /// <summary>
        /// Gives an empty string when the parent is not an IMacroRecording, the language is not
        /// VBScript or the parent path is empty. Otherwise it appends the generator's index in the
        /// parent to the parent path. The parent must be a ProfileGeneratorConfiguration, or the
        /// cast throws.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string objCode = String.Empty;
            IMacroRecording parentNode = Parent as IMacroRecording;
            if (parentNode != null)
            {
                int index = GetChildIndex((ProfileGeneratorConfiguration)parentNode, this);

                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        objCode = parentNode.HierarchieToScriptCode();
                        if (objCode.Length != 0)
                            objCode += ".ProfileGenerators.Item("+ index + ")";
                        break;
                }
            }

            return objCode;
        }

        /// <summary>
        /// Each known command assigns the new step to the script variable x. Delete passes the
        /// step's own script path, so parameter[0] must be a SequenceControlStep. An unknown
        /// command yields an empty string.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string code = string.Empty;
            switch (command)
            {
                case "AddSequenceControlStepReferenceValue":
                    code = ("Set x = " + hier + ".AddProfileGeneratorStepReferenceValue()");
                    break;

                case "AddSequenceControlStepSetChannel":
                    code = ("Set x = " + hier + ".AddProfileGeneratorStepSetChannel()");
                    break;

                case "AddSequenceControlStepCheckChannel":
                    code = ("Set x = " + hier + ".AddProfileGeneratorStepCheckChannel()");
                    break;

                case "DeleteSequenceControlStep":
                    code = ("Call " + hier + ".DeleteProfileGeneratorStep(" + ((SequenceControlStep)parameter[0]).HierarchieToScriptCode() + ")");
                    break;
            }

            return code;
        }

        #endregion
    }
}
