using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    ///     Class for a sequence control step
    /// </summary>
    public abstract class SequenceControlStep : AcquisitionNode
    {
        #region Parameter Constants

        public const string PARAMETER_TIME_OFFSET = "timeOffset";

        /// <summary>
        ///     Parameter name for break on error attribute
        /// </summary>
        public const string PARAMETER_BREAK_ON_ERROR = "breakOnError";

        /// <summary>
        /// Parameter name for timeout of task
        /// </summary>
        public const string PARAMETER_WAIT_TIMEOUT = "waitTimeout";

        public const string PARAMETER_CUSTOMER_STEP = "customerStep";

        #endregion //Parameter Constants

        #region Accessors

        /// <summary>
        /// Value of blockpart
        /// </summary>
        public abstract string StepValue { get; set; }

        /// <summary>
        /// TimeSpan of blockpart
        /// </summary>
        public TimeSpan TimeRelative
        {
            get
            {
                return TimeSpan.FromSeconds(TimeOffset);
            }
            set
            {
                TimeOffset = value.TotalSeconds;
            }
        }

        /// <summary>
        /// Get time of blockpart
        /// </summary>
        public TimeSpan TimeAbsolute
        {
            get
            {
                // The time adds up the offsets in the parent's step list up to and including this
                // step. Each earlier block link adds its own offset plus all the steps of its
                // linked block, once per loop. A step whose parent is neither list gets zero.
                TimeSpan time = new TimeSpan(0, 0, 0);
                IList stepDefinition = null;

                SequenceControlStepArray stepArray = this.Parent as SequenceControlStepArray;
                if (stepArray == null)
                {
                    if (Parent is SequenceControlBlock)
                    {
                        stepDefinition = (Parent as SequenceControlBlock).StepList;
                    }
                }
                else
                {
                    stepDefinition = stepArray.StepList;
                }

                if (stepDefinition == null)
                {
                    return time;
                }

                foreach (SequenceControlStep step in stepDefinition)
                {
                    SequenceControlStepBlockLink link = step as SequenceControlStepBlockLink;
                    if (link != null)
                    {
                        uint loopCount = link.LoopCount;
                        // For a link that is this step, the loop count only decides whether its
                        // own offset is added. A count of 0 adds nothing; uint makes the "<= 0"
                        // test the same as "== 0".
                        if (step == this)
                        {
                            if (loopCount <= 0)
                            {
                                // block has no loop set,
                                // linked block is used lateron
                                break;
                            }
                            else
                            {
                                time += step.TimeRelative;
                                break;
                            }
                        }
                        else
                        {
                            SequenceControlBlock controlBlock = link.LinkedBlock;
                            // An earlier link with LoopCount 0 adds nothing at all, not even its
                            // own offset. For example, offset 1 s, 2 loops and block steps adding
                            // up to 3 s give 8 s.
                            for (uint linkLoopIndex = 0; linkLoopIndex < loopCount; linkLoopIndex++)
                            {
                                time += step.TimeRelative;

                                // continue iteration
                                // get the internal steps of the block link loop
                                foreach (SequenceControlStep blpStep in controlBlock.StepList)
                                {
                                    time += blpStep.TimeRelative;
                                }
                            }
                        }
                    }
                    else
                    {
                        time += step.TimeRelative;
                        if (step == this)
                        {
                            break;
                        }
                    }
                }

                return time;
            }
        }

        /// <summary>
        /// Flag, if sequence control shall break on error
        /// </summary>
        public virtual bool BreakOnError
        {
            get
            {
                return (bool)GetValue(PARAMETER_BREAK_ON_ERROR, false);
            }

            set
            {
                if (value == this.BreakOnError)
                {
                    return;
                }

                SetOrAddRecordableValue(PARAMETER_BREAK_ON_ERROR, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        ///     Timeout in seconds, the sequence control waits for the task
        /// </summary>
        public virtual double WaitTimeout
        {
            get
            {
                return (double)GetValue(PARAMETER_WAIT_TIMEOUT, WaitTimeOutDefault);
            }
            set
            {
                if (value == this.WaitTimeout)
                {
                    return;
                }

                // Offsets above 10 days are rejected. TimeSpan.FromSeconds throws
                // OverflowException for very large values or NaN.
                if (TimeSpan.FromSeconds(value) > TimeSpan.FromDays(10))
                {
                    throw new ParameterValueInvalidException(string.Format(Resources.VALUE_SMALLER_REFERENCE_VALUE, TimeSpan.FromDays(10)));
                }

                SetOrAddRecordableValue(PARAMETER_WAIT_TIMEOUT, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        ///     Flag, if this step starts a new customer step
        /// </summary>
        public bool CustomerStep
        {
            get
            {
                // Under a sequence control the stored flag is normalised on read, using
                // oldStateCustomerStep. The first child is forced to true, and once, a later step
                // is forced to false. The reads write to the stored value, so a getter can change
                // state.
                bool customerStep = (bool)GetValue(PARAMETER_CUSTOMER_STEP, true);

                // The first step of a block has always the new state
                // The first step of a sequence control has always the old state 
                if (GetParentForPaste is SequenceControl)    
                {
                    if (customerStep && this.oldStateCustomerStep)
                    {
                        return true;
                    }
                    else if (this.Parent.GetChildIndex(this) == 0)
                    {
                        SetOrAddValue(PARAMETER_CUSTOMER_STEP, true);
                        this.oldStateCustomerStep = false;
                        customerStep = true;
                    }
                    else if (this.oldStateCustomerStep == false)
                    {
                        SetOrAddValue(PARAMETER_CUSTOMER_STEP, false);
                        this.oldStateCustomerStep = true;
                    }
                }
                return customerStep;
            }

            set
            {
                if (value == CustomerStep)
                {
                    return;
                }

                // The first step under a sequence control always starts a customer step, so
                // changes to it are ignored.
                if (GetParentForPaste is SequenceControl &&
                    Parent.GetChildIndex(this) == 0)
                {
                    return;
                }

                SetOrAddRecordableValue(PARAMETER_CUSTOMER_STEP, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        private bool oldStateCustomerStep = true;
        #endregion //Accessors

        /// <summary>
        ///     Set Status info at SequenceControlStep and its childnodes
        /// </summary>
        public virtual void SetStatus()
        {
            this.SetConfigurationStatusInfo(null);
        }

        /// <summary>
        ///     Sequence control step must register itself
        /// </summary>
        public virtual void RegisterEvents()
        {
        }

        /// <summary>
        ///     Sequence control step must unregister itself
        /// </summary>
        public virtual void UnRegisterEvents()
        {
        }

        /// <summary>
        /// here it returns the type to be added to the TreeNode
        /// </summary>
        /// <remarks>
        /// not static, but all overriden methods are
        /// </remarks>
        public virtual string StepTypeName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// here it returns the Type of the Seqeunce control Step that
        /// can be used to populate a select list where user can select
        /// a sequence control step type to insert.
        /// </summary>
        public virtual StepType StepType
        {
            get { return StepType.BlockLink; }
        }

        /// <summary>
        /// get the node group
        /// </summary>
        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get { return AcquisitionNodeGroups.SequenceControl; }
        }

        /// <summary>
        /// get the node type
        /// </summary>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_SEQUENCE_CONTROL_STEP; }
        }

        /// <summary>
        /// Notify that a command was undone or redone
        /// </summary>
        /// <param name="command">the undone/redone command</param>
        public override void NotifyUndoRedo(CALVETIX.Shared.Base.UndoRedo.ICommand command)
        {
            this.SetStatus();
            base.NotifyUndoRedo(command);
        }

        public override GroupType GetGroup()
        {
            return GroupType.SequenceControlStep;
        }

        /// <summary>
        ///     Time offset of the step in seconds
        /// </summary>
        public virtual double TimeOffset
        {
            get
            {
                return (double)GetValue(PARAMETER_TIME_OFFSET, 0.0);
            }
            set
            {
                // Returning early on an equal value avoids a change event and a recorded script
                // line.
                if (value == TimeOffset)
                {
                    return;
                }

                if (TimeSpan.FromSeconds(value) > TimeSpan.FromDays(10))
                {
                    throw new ParameterValueInvalidException(string.Format(Resources.VALUE_SMALLER_REFERENCE_VALUE, TimeSpan.FromDays(10)));
                }

                SetOrAddRecordableValue(PARAMETER_TIME_OFFSET, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Decides whether this node can be deleted
        /// </summary>
        /// <remarks>
        /// overridden method. All SequenceControlSteps can be deleted.
        /// </remarks>
        /// <returns>
        /// true, if deletable, else false
        /// </returns>
        public override bool CanDelete()
        {
            return true;
        }

        /// <summary>
        /// Delete node
        /// </summary>
        public override void EditDelete()
        {
            SequenceControlStepArray stepForDelete = this.parent as SequenceControlStepArray;
            if (stepForDelete != null)
            {
                SequenceControl sequenceControl = stepForDelete.Parent as SequenceControl;
                if (sequenceControl != null)
                {
                    sequenceControl.DeleteSequenceControlStep(this);
                }

                return;
            }

            if (this.Parent is SequenceControlBlock)
            {
                ((SequenceControlBlock)this.Parent).DeleteSequenceControlStep(this);
            }
        }

        /// <summary>
        /// maintain copy and paste for a step as target for paste different steps
        /// </summary>
        /// <param name="sourceNode">node for source of paste</param>
        /// <param name="sequenceControlStep">
        /// step at where to paste
        /// </param>
        public virtual void PasteDifferentSteps(IpeMotionNode sourceNode, SequenceControlStep sequenceControlStep)
        {
            // Replaces this step with a new step of the source's type at the same position:
            // insert, paste into it, then delete this step. Deleting last keeps the insert index
            // valid.
            int insertIndex = 0;
            SequenceControlStep newStep = null;

            SequenceControlStepArray stepForDelete = this.parent as SequenceControlStepArray;
            if (stepForDelete == null)
            {
                if (this.Parent is SequenceControlBlock)
                {
                    insertIndex = ((SequenceControlBlock)this.Parent).GetChildIndex(this);
                    newStep = ((SequenceControlBlock)this.Parent).InsertSequenceControlStep(insertIndex, sequenceControlStep.StepType);
                    newStep.EditPaste(sourceNode, -1);
                    ((SequenceControlBlock)this.Parent).DeleteSequenceControlStep(this);
                    return;
                }
            }
            else
            {
                // Assumes the step array's parent is a SequenceControl; the cast throws otherwise.
                SequenceControl parentForInsert = (SequenceControl)stepForDelete.Parent;
                insertIndex = stepForDelete.GetChildIndex(this);
                newStep = parentForInsert.InsertSequenceControlStep(insertIndex, sequenceControlStep.StepType);
                newStep.EditPaste(sourceNode, -1);
                parentForInsert.DeleteSequenceControlStep(this);
            }
        }

        /// <summary>
        /// used when paste nodes to find the parent to paste
        /// </summary>
        public override IpeMotionNode GetParentForPaste
        {
            get
            {
                if (this.parent is SequenceControlStepArray)
                {
                    return this.parent.Parent as IpeMotionNode;
                }
                else
                {
                    return base.GetParentForPaste;
                }
            }
        }

        /// <summary>
        /// to implement in derived classes
        /// </summary>
        /// <param name="list">List to add this step to</param>
        /// <param name="stepIndex">Index of sequence step</param>
        /// <param name="loopIndex">Index of loop</param>
        /// <param name="timeAbsolute">absolute time of sequence step</param>
        /// <param name="timeRelative">relative time of sequence step</param>
        /// <param name="blockName">Name of sequence control block</param>
        /// <param name="blockLoopIndex">Index of sequence control block</param>
        public virtual void AddToCompleteStepList(List<SequenceControlStepLink> list, 
                                                  ref uint stepIndex,
                                                  uint loopIndex,
                                                  ref TimeSpan timeAbsolute,
                                                  ref TimeSpan timeRelative,
                                                  string blockName,
                                                  uint blockLoopIndex)
        { 
            // Inactive steps add neither time nor an index.
            if (!Active)
            {
                return;
            }

            timeAbsolute += this.TimeRelative;
            // A customer step starts a new step number and resets the relative time; other steps
            // add to the current customer step's time.
            if (CustomerStep)
            {
                // new step count
                stepIndex++;
                timeRelative = this.TimeRelative;
            }
            else
            {
                timeRelative += this.TimeRelative;
            }

            SequenceControlStepLink link = new SequenceControlStepLink(this,
                                                                       stepIndex,
                                                                       loopIndex,
                                                                       blockName,
                                                                       blockLoopIndex,
                                                                       timeAbsolute,
                                                                       timeRelative);

            list.Add(link);
        }

        public virtual String TaskDescription
        {
            get
            {
                return string.Empty;
            }
        }

        public TimeSpan WaitTimeOutTimeSpan
        {
            get
            {
                return TimeSpan.FromSeconds(WaitTimeout);
            }
            set
            {
                WaitTimeout = value.TotalSeconds;
            }
        }

        public virtual double WaitTimeOutDefault
        {
            get { return 0; }
        }

        /// <summary>
        /// One-based position of the step within its parent
        /// </summary>
        public int Index
        {
            get
            {
                if (this.parent == null)
                {
                    return 0;
                }

                // One-based; 0 means the step has no parent.
                return ((AcquisitionNode)this.parent).ChildList.IndexOf(this) + 1;
            }
            set
            {
                int oldIndex = Index;
                if (value == oldIndex)
                {
                    return;
                }

                if (this.parent == null)
                {
                    return;
                }

                AcquisitionNode parentNode = (AcquisitionNode)this.parent;

                // convert to zero based positions
                oldIndex--;
                // Clamped to a valid zero-based slot. A value at or above the count moves the step
                // to the end, so a one-based value equal to the count also lands last.
                if (value <= 0)
                {
                    value = 0;
                }
                else if (value >= parentNode.ChildList.Count)
                {
                    value = parentNode.ChildList.Count - 1;
                }
                else
                {
                    value--;
                }

                // After the move, the node now at the old slot is selected and this step is
                // deselected.
                parentNode.ChildList.RemoveAt(oldIndex);
                parentNode.ChildList.Insert(value, this);
                this.Selected = false;
                ((AcquisitionNode)parentNode.ChildList[oldIndex]).Selected = true;
                FireNodeChange(ConfigurationActions.Created | ConfigurationActions.Deleted);
            }
        }

        #region static top elments for dialogs
        public static SequenceControlStepSetChannel ReadSequenceControlStepSetChannelFromTemplate()
        {
            return (SequenceControlStepSetChannel)ReadSequenceControlStepFromTemplate("SequenceControlStepSetChannel.xml");
        }

        public static SequenceControlStepCheckChannel ReadSequenceControlStepCheckChannelFromTemplate()
        {
            return (SequenceControlStepCheckChannel)ReadSequenceControlStepFromTemplate("SequenceControlStepCheckChannel.xml");
        }

        static private SequenceControlStep ReadSequenceControlStepFromTemplate(string templateName)
        {
            // read the step from the template file

            string dir = ApplicationSettings.TemplatePath + templateName;
            if (!File.Exists(dir))
            {
                return null;
            }

            // A constant passed to the XML reader; a missing template file gives null.
            CALVETIX.IPEmotion.Model.XmlModelReader reader = new CALVETIX.IPEmotion.Model.XmlModelReader(dir, AcquisitionConfiguration.ModelVersion);
            return (SequenceControlStep)reader.Read(AcquisitionConfiguration.Factory);
        }

        #endregion


        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;
        /// <summary>
        /// properties of IMacroRecording
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (commandListInited == false)
                {
                    // Maps parameter names to the property names used in scripts; built once for
                    // all steps.
                    commands = new Dictionary<string, string>();

                    commands.Add("name", "Name");
                    commands.Add(PARAMETER_ACTIVE, "Active");
                    commands.Add("comment", "Description");
                    commands.Add(PARAMETER_TIME_OFFSET, "Time");
                    commands.Add(PARAMETER_BREAK_ON_ERROR, "BreakOnError");
                    commands.Add(PARAMETER_WAIT_TIMEOUT, "Timeout");
                    commandListInited = true;
                }

                return commands;
            }
        }

        /// <summary>
        ///     methode to get the hierarchie of a object as a string
        /// </summary>
        /// <returns>easy macro recording access string</returns>
        public override string HierarchieToScriptCode()
        {
            string returnValue = string.Empty;
            // get a reference to the controller object
            IParamObject parentConfiguration = this.Parent;
            if (parentConfiguration != null)
            {
                // get the hirarchie of the parent
                SequenceControlStepArray parentStepArray = parentConfiguration as SequenceControlStepArray;
                IList stepList = parentStepArray != null ? parentStepArray.StepList
                    : parentConfiguration is SequenceControlBlock ? ((SequenceControlBlock)parentConfiguration).StepList : null;
                if (stepList == null)
                {
                    return string.Empty;
                }

                int index = stepList.IndexOf(this);
                if (index < 0)
                {
                    return string.Empty;
                }

                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        returnValue = ((IMacroRecording)parentConfiguration).HierarchieToScriptCode();
                        if (returnValue.Length > 0)
                        {
                            if (parentConfiguration.Parent is ProfileGeneratorBase)
                            {
                                // in an profilegenerator
                                returnValue += ".ProfileGeneratorSteps.Item(" + index + ")";
                            }
                            else
                            {
                                // obviously not in an profilegenerator
                                returnValue += ".SequenceControlSteps.Item(" + index + ")";
                            }
                        }
                        break;
                }

            }
            return returnValue;
        }

        /// <summary>
        /// do the recording
        /// </summary>
        /// <param name="command">command to record</param>
        /// <param name="parameter">parameters to record</param>
        /// <param name="hier">header for easy macro recording code</param>
        /// <returns>the recorded code line</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Steps record no commands of their own.
            return string.Empty;
        }

        public override int SelectNode()
        {
            if (Configuration == null)
            {
                return -1;
            }

            Configuration.UnselectInAcquisitionTree();
            // unselect other steps
            SequenceControl controlParent = this.parent.Parent as SequenceControl;
            if (controlParent != null)
            {
                foreach (SequenceControlStep step in controlParent.SequenceControlStepArray)
                {
                    step.Selected = false;
                }
                controlParent.Selected = true;
            }
            this.Selected = true;
            this.FireNodeChange(ConfigurationActions.StatusChanged);
            // 2 is returned when the step is selected, -1 when there is no configuration.
            return 2;
        }

        public virtual bool HasPropertyBreakOnError
        {
            get
            {
                return true;
            }
        }

        public virtual bool HasPropertyWaitTimeout
        {
            get
            {
                return true;
            }
        }

        #region string representations
        public string TimeOffsetString
        {
            get
            {
                return TimeOffset.ToString();
            }
            set
            {
                if (value == TimeOffsetString)
                {
                    return;
                }

                double timeOffset;
                try
                {
                    timeOffset = Convert.ToDouble(value);
                }
                catch
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }

                TimeOffset = timeOffset;
            }
        }
        #endregion

        public override bool IsReadOnlyMember(string fieldName)
        {
            switch (fieldName)
            {
                case "WaitTimeOutTimeSpan":
                    return !this.HasPropertyWaitTimeout;
                case "BreakOnError":
                    return !this.HasPropertyBreakOnError;
            }
            return false;
        }
    }
}
