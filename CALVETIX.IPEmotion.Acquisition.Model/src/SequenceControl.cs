/*
 * Models one sequence control: an ordered step list with a loop count and an optional cancel
 * block, plus the editing, pasting, status and script-recording behaviour of a configuration node.
 * The steps live in a SequenceControlStepArray child, which is created the first time it is read.
 * InsertSequenceControlStep and DeleteSequenceControlStep change that list, fire node changes,
 * refresh status messages and record commands, which CommandToVBScriptCode turns into VBScript
 * lines. For acquisition, PrepareAcquisition starts a background thread that runs scripts when
 * their handles are signalled, and FinishAcquisition stops it. The cancel block is found by ID and
 * name and watched through its NodeChanged event.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Threading;

    using CALVETIX.Shared.Types;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;

    /// <summary>
    /// Sequence control node; its steps are kept in a SequenceControlStepArray child rather than
    /// directly in ChildList.
    /// </summary>
    public class SequenceControl : ControlNode {

        //---------------------------------------------------------------------
        // Construction
        //---------------------------------------------------------------------

        public SequenceControl () {}

        //---------------------------------------------------------------------
        // Parameters
        //---------------------------------------------------------------------

        public const string PARAMETER_LOOP_COUNT = "loopCount";
        /// <summary>
        /// Parameter key for the numeric ID of the cancel block; kept together with the name key
        /// below, and LinkedCancelBlock uses both to find the block.
        /// </summary>
        public const string PARAMETER_CANCEL_BLOCK_ID  = "blockIdCancel";
        /// <summary>
        /// Parameter key for the cancel block name; it is stored as a recordable value, while the
        /// ID is stored without recording.
        /// </summary>
        public const string PARAMETER_CANCEL_BLOCK_NAME  = "blockNameCancel";

        /// <summary>
        /// Shared by all instances: the map is built once from the base KnownProperties of
        /// whichever instance first reads KnownProperties, and that same object is then returned
        /// for every sequence control.
        /// </summary>
        private static Dictionary<string, string> commands;
        /// <summary>
        /// Set once the shared command map has been filled, so later reads return the cached
        /// dictionary without rebuilding it.
        /// </summary>
        private static bool commandListInited;
        
        //---------------------------------------------------------------------
        // Helper
        //---------------------------------------------------------------------

        /// <summary>
        /// List of possible loop re-iterations
        /// </summary>
        public static List<string> LoopCountList = new List<string>() { Properties.Resources.CONTROL_LOOP_COUNT_ENDLESS, "1", "10", "100", "1000" };

        /// <summary>
        /// Prepares the acquisition for this SC.<BR />
        /// </summary>
        public virtual void PrepareAcquisition() 
        {
            // An inactive control prepares nothing: no handle list is built and no thread is
            // started.
            if (!Active)
                return;
            // The dictionary is used only to remove duplicates by script name; scriptHandleList
            // keeps the order in which each name first appears, and the thread relies on that
            // order.
            Dictionary<string, ScriptHandles> scriptHandleIndex = new Dictionary<string, ScriptHandles>();
            scriptHandleList = new List<ScriptHandles>();
            // Create the script handle list by iterating all RunScript steps
            foreach (object o in SequenceControlStepArray.StepList)
            {
                // Every entry in StepList is cast directly, so the list is expected to hold only
                // SequenceControlStep objects.
                SequenceControlStep step = (SequenceControlStep)o;
                // A run-script step directly in this control's list gets one handle set per
                // distinct script name; a second step that names the same script reuses the first
                // entry.
                if(step is SequenceControlStepRunScript)
                {
                    SequenceControlStepRunScript runStep = (SequenceControlStepRunScript)step;
                    if (!scriptHandleIndex.ContainsKey(runStep.ScriptName))
                    {
                        // The control id is passed with the script name; RunHandle, DoneHandle and
                        // ErrorHandle, used later, come from this object.
                        ScriptHandles scriptHandles = new ScriptHandles(id, runStep.ScriptName);
                        scriptHandleIndex.Add(runStep.ScriptName, scriptHandles);
                        scriptHandleList.Add(scriptHandles);
                    }
                }
                else if (step is SequenceControlStepBlockLink)
                {
                    // For a block link, only the steps held directly in the linked block are
                    // searched; block links inside that block are not followed here.
                    SequenceControlStepBlockLink blockStep = (SequenceControlStepBlockLink)step;
                    // A block link with no linked block adds no scripts.
                    if(null != blockStep.LinkedBlock)
                    {
                        // Scripts found inside a linked block share the same name index, so a
                        // script used both directly and inside a block gets a single handle set.
                        foreach(SequenceControlStep blockContentStep in blockStep.LinkedBlock.StepList)
                        {
                            if (blockContentStep is SequenceControlStepRunScript)
                            {
                                SequenceControlStepRunScript runStep = (SequenceControlStepRunScript)blockContentStep;
                                if (!scriptHandleIndex.ContainsKey(runStep.ScriptName))
                                {
                                    ScriptHandles scriptHandles = new ScriptHandles(id, runStep.ScriptName);
                                    scriptHandleIndex.Add(runStep.ScriptName, scriptHandles);
                                    scriptHandleList.Add(scriptHandles);
                                }
                            }
                        }

                    }
                }
            }
            // if no script steps defined don't start the thread
            if (scriptHandleList.Count < 1)
                return;

            // Slot 0 is the stop signal and slots 1..n map to scriptHandleList[0..n-1]; with two
            // distinct scripts the array has three entries.
            scriptThreadHandles = new EventWaitHandle[scriptHandleIndex.Count + 1];
            // Handle 0 terminates thread
            scriptThreadHandles[0] = new EventWaitHandle(false, EventResetMode.ManualReset);
            // Starts at 1 because slot 0 is already taken by the stop handle.
            int handleCount = 1;
            // Other handles are used to start one RunState
            foreach (ScriptHandles scriptHandles in scriptHandleList)
                scriptThreadHandles[handleCount++] = scriptHandles.RunHandle;

            // A background thread does not keep the process alive, and below-normal priority keeps
            // script runs behind the acquisition work.
            scriptThread = new Thread(ScriptThread) 
            {
                Name = "Acquisition.SequenceControl.ScriptThread",
                IsBackground = true,
                Priority = System.Threading.ThreadPriority.BelowNormal
            };
            // From here on, scripts run only when their RunHandle is signalled; FinishAcquisition
            // must set slot 0 to end this thread.
            scriptThread.Start();
        }
        /// <summary>
        /// Wait array for the script thread: slot 0 is created in PrepareAcquisition, and the other
        /// slots are the RunHandles of scriptHandleList. The thread closes all of them and sets
        /// this field to null when it stops.
        /// </summary>
        private EventWaitHandle[] scriptThreadHandles = null;
        /// <summary>
        /// Distinct scripts in first-seen order; index i belongs to wait slot i + 1.
        /// </summary>
        private List<ScriptHandles> scriptHandleList = null;
        /// <summary>
        /// The thread that runs ScriptThread; FinishAcquisition waits on it and then clears it.
        /// </summary>
        private Thread scriptThread = null;

        /// <summary>
        /// Thread waiting for RunState requests
        /// </summary>
        private void ScriptThread()
        {
            // Wait for handles, ends, if 0th handle is set
            while (true)
            {
                // WaitAny returns the lowest index among the signalled handles, so a stop request
                // in slot 0 is handled before any pending script request.
                int handleNo = WaitHandle.WaitAny(scriptThreadHandles);
                // Only slot 0 has a case; every other index falls through to running the matching
                // script.
                switch (handleNo)
                {
                    // Stop: every handle in the array is closed, the RunHandles owned by the
                    // ScriptHandles objects included, and the array is set to null before the
                    // thread returns.
                    case 0:
                        // Handles are closed only on this thread, so none of them is closed while
                        // the loop is still waiting on them.
                        foreach (EventWaitHandle ewh in scriptThreadHandles)
                            if (ewh != null)
                                ewh.Close();
                        // Clearing the field lets a later FinishAcquisition see that the thread
                        // has already released its handles.
                        scriptThreadHandles = null;
                        // Returning ends the thread, so FinishAcquisition's IsAlive polling can
                        // stop.
                        return;
                }
                // Run the script of the signaled handle
                scriptThreadHandles[handleNo].Reset();
                // The script is run only when a configuration with application data is reachable;
                // otherwise the requester is told through ErrorHandle.
                if (null != Configuration && null != Configuration.ApplicationData)
                {
                    // Runs synchronously on this thread, so scripts requested while another is
                    // running wait until it finishes; they are never run in parallel by this
                    // control.
                    Configuration.ApplicationData.RunProgram(scriptHandleList[handleNo - 1].ScriptName, string.Empty, ProgramType.Script, ProgramMode.Synchron);
                    // DoneHandle is set only after RunProgram returns, so a waiter on it sees the
                    // script as finished.
                    scriptHandleList[handleNo - 1].DoneHandle.Set();
                } 
                else 
                {
                    // Without application data the script is not run, and only ErrorHandle is
                    // signalled.
                    scriptHandleList[handleNo - 1].ErrorHandle.Set();
                }
            }
        }

        /// <summary>
        /// Called by acquisition impementation to finish the acquisition of this SC
        /// </summary>
        public void FinishAcquisition()
        {
            // Slot 1 exists only when PrepareAcquisition found at least one script and started the
            // thread, so this check skips controls that never started one.
            if(null != scriptThreadHandles && null != scriptThreadHandles[1]) 
            {
                // release thread
                if (!scriptThreadHandles[0].Set()) // Didn't work!
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "ACQUISITION", "Script handle not set");

                // Counts the milliseconds spent waiting in 100 ms steps.
                int timeElapsed = 0;
                // Polls until the script thread ends after it has seen the stop handle.
                while (scriptThread.IsAlive)
                {
                    // Each pass sleeps 100 ms; after 5 passes timeElapsed is 500 and the timeout
                    // branch runs.
                    Thread.Sleep(100);
                    timeElapsed += 100;
                    // wait maximally 0,5 seconds
                    if (timeElapsed >= 500)
                    {
                        // A script still running after 500 ms keeps the thread inside RunProgram,
                        // so the thread is aborted and the event is traced as an error.
                        scriptThread.Abort();
                        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "ACQUISITION", "Script thread aborted");
                    }
                }
                // Dropping the reference marks this control as having no script thread.
                scriptThread = null;
            }
        }

        //---------------------------------------------------------------------
        // Parameters
        //---------------------------------------------------------------------

        /// <summary>
        /// Number of control iterations
        /// </summary>
        public virtual uint LoopCount 
        {
            // Falls back to LoopCountDefault, 1 in this class, when no value is stored; the stored
            // object is cast straight to uint.
            get { return (uint)GetValue(PARAMETER_LOOP_COUNT, this.LoopCountDefault); }
            // Setting the current value returns early, so nothing is recorded and no change event
            // fires.
            set 
            {
                // The comparison uses the getter, so the default counts as the current value when
                // nothing is stored.
                if (value == this.LoopCount)
                    return;
                // Zero is rejected unless a subclass allows it through IsLoopCountZeroAllowed;
                // this class never does.
                if(!this.IsLoopCountZeroAllowed && 0 == value)
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_MUST_BE_POSITIVE);

                // Stored as a recordable value, so the change can be recorded as a script command.
                SetOrAddRecordableValue(PARAMETER_LOOP_COUNT, value);
                // ConfiguredRtInit marks the change as one that needs a runtime re-initialisation.
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// List of all SC steps
        /// Checking loop adds a new step array if no one exist
        /// </summary>
        public SequenceControlStepArray SequenceControlStepArray
        {
            // Reading this property can change the node: when no step array child exists, one is
            // created and added without an undo entry.
            get
            {
                // Returns the first SequenceControlStepArray child found; callers all work on that
                // one instance.
                foreach (IParamObject child in ChildList)
                {
                    if (child is SequenceControlStepArray)
                        return child as SequenceControlStepArray;
                }
                // None found, create a new one
                SequenceControlStepArray sequenceControlStepArray = new SequenceControlStepArray(documentIdServer);
                // Without undo, so a plain read never leaves an undo entry behind.
                AddWithoutUndo(sequenceControlStepArray);
                return sequenceControlStepArray;
            }
        }

        /// <summary>
        /// Adds a Run Script step to the step list of this SC and returns the added step
        /// </summary>
        public virtual SequenceControlStepRunScript AddSequenceControlStepRunScript()
        {
            // Using the current child count as the index appends the step at the end; with three
            // steps the new one goes in at index 3.
            int insertIndex = SequenceControlStepArray.GetChildCount();
            // InsertSequenceControlStep returns a base step type; the cast relies on it creating a
            // SequenceControlStepRunScript for StepType.RunScript.
            return (SequenceControlStepRunScript) InsertSequenceControlStep(insertIndex, StepType.RunScript);
        }

        /// <summary>
        /// Adds a Set Channel step to the step list of this SC and returns the added step
        /// </summary>
        public virtual SequenceControlStepSetChannel AddSequenceControlStepSetChannel()
        {
            // Appends at the end, like the run-script variant.
            int insertIndex = SequenceControlStepArray.GetChildCount();
            return (SequenceControlStepSetChannel) InsertSequenceControlStep(insertIndex, StepType.SetChannel);
        }

        /// <summary>
        /// Adds a Check Channel step to the step list of this SC and returns the added step
        /// </summary>
        public virtual SequenceControlStepCheckChannel AddSequenceControlStepCheckChannel()
        {
            // Appends at the end; the step itself is created from the check-channel template.
            int insertIndex = SequenceControlStepArray.GetChildCount();
            return (SequenceControlStepCheckChannel)InsertSequenceControlStep(insertIndex, StepType.CheckChannel);
        }

        /// <summary>
        /// Adds a Block Link step to the step list of this SC and returns the added step
        /// </summary>
        /// <param name="controlBlock">The linked block used for the block link step</param>
        public virtual SequenceControlStepBlockLink AddSequenceControlStepBlockLink(SequenceControlBlock controlBlock)
        {
            // Set inside the try; the method returns it only after recording the command.
            SequenceControlStepBlockLink sequenceControlStepBlockLink;
            
            // Check for correct group
            CALVETIX.IPEmotion.Model.GroupType group = controlBlock.GetGroup();
            // Anything that is not a sequence control block is refused with a null return and no
            // step is added.
            if (group != CALVETIX.IPEmotion.Model.GroupType.SequenceControlBlock) return null;

            // The recorder state is saved so it can be restored even if inserting or pasting
            // throws.
            bool storeRecorderActive = ScriptRecorder.RecorderActive;
            try
            {
                // The step is appended at the end; InsertSequenceControlStep records no command
                // for BlockLink, so this method records its own below.
                sequenceControlStepBlockLink = (SequenceControlStepBlockLink)InsertSequenceControlStep(this.SequenceControlStepArray.GetChildCount(), StepType.BlockLink);
                // The block contents are pasted into the step first, and LinkedBlock is assigned
                // afterwards.
                sequenceControlStepBlockLink.EditPaste(controlBlock, -1);
                // PrepareAcquisition later reads LinkedBlock to find run-script steps inside this
                // block.
                sequenceControlStepBlockLink.LinkedBlock = controlBlock;
            }
            finally
            {
                // Restores whatever recorder state was active when the method was entered.
                ScriptRecorder.RecorderActive = storeRecorderActive;
            }
            // The block itself is recorded, so CommandToVBScriptCode can emit the block's
            // hierarchy as the argument.
            object[] cmdParameter = new object[] { controlBlock };
            // Recorded only after the insert has succeeded; an exception above skips recording.
            this.RecordCommand("AddSequenceControlStepBlockLink", cmdParameter);
            return sequenceControlStepBlockLink;
        }


        /// <summary>
        /// Deletes a step from the step list of this SC
        /// </summary>
        /// <param name="deleteSequenceControlStep">The steo to delete</param>
        public virtual void DeleteSequenceControlStep(SequenceControlStep deleteSequenceControlStep)
        {
            // Matches by reference and walks from the end; only the first match from the end is
            // removed, and a step that is not in the list changes nothing.
            for (int index = this.SequenceControlStepArray.GetChildCount() - 1; index >= 0; index--)
            {
                // Each child is cast to SequenceControlStep, so the array is expected to hold only
                // steps.
                SequenceControlStep seqConStep = (SequenceControlStep)(this.SequenceControlStepArray.GetChildAt(index));
                if (deleteSequenceControlStep == seqConStep)
                {
                    // Create undo item before changes take place
                    object[] cmdParameter = new object[] { seqConStep };
                    // Recorded before any change, so the command still refers to the step while it
                    // is in the list.
                    this.RecordCommand("DeleteSequenceControlStep", cmdParameter);

                    // The step's event subscriptions are removed before it leaves the list.
                    deleteSequenceControlStep.UnRegisterEvents();
                    // Listeners of the step learn of its deletion before it is removed from the
                    // array.
                    deleteSequenceControlStep.FireNodeChange(ConfigurationActions.Deleted);
                    // Removes by the index found in the loop.
                    this.SequenceControlStepArray.RemoveChildAt(index);
                    // After the deletion this control becomes the selected node.
                    this.Selected = true;
                    // Recomputes this control's warnings; an emptied list now yields the no-step
                    // warning.
                    this.SetStatusMessages(null);
                    this.FireNodeChange(ConfigurationActions.Deleted);
                    // A deleted step with a warning or worse status could have raised the combined
                    // status, so a status change is announced as well.
                    if(deleteSequenceControlStep.ConfigurationStatusType >= StatusType.STATUS_WARNING)
                        this.FireNodeChange(ConfigurationActions.StatusChanged);
                    // Stops after the first match.
                    return;
                }
            }
        }

        /// <summary>
        /// The cancel block (block start always at channel fire)
        /// For users with version <= 6.0.0
        /// Use CancelBlockName!
        /// </summary>
        public SequenceControlBlock LinkedCancelBlock
        {
            // Returns null when there is no configuration, no control configuration or no matching
            // block.
            get 
            {
                // Without a configuration there are no blocks to search.
                if (null == Configuration)
                    return null;
                if (null == Configuration.ControlConfiguration)
                    return null;
                // Find the SequenceControlBlock
                foreach (SequenceControlBlock sequenceControlBlock in Configuration.ControlConfiguration.SequenceControlBlockConfiguration.SequenceControlBlockArray)
                {
                    // A block matching by ID is accepted only if no name is stored or the name
                    // also matches.
                    if(sequenceControlBlock.ID == CancelBlockId)
                    {
                        if(string.IsNullOrEmpty(CancelBlockName) || sequenceControlBlock.Name == CancelBlockName)
                            return sequenceControlBlock;
                    } 
                    // A block also matches by name alone, so a block found by name is returned
                    // even when the stored ID differs.
                    if(sequenceControlBlock.Name == CancelBlockName)
                    {
                        // Blocks are searched in array order and the first match is returned.
                        return sequenceControlBlock;
                    }
                }
                return null;
            }
            // Only the ID is set here; the CancelBlockId setter then updates the name and the
            // event subscription.
            set
            {
                // Without a configuration the value is ignored.
                if (null == Configuration)
                    return;
                // Clearing is skipped only when the stored ID is 0.
                if (null == value && 0 == CancelBlockId)
                    return;

                // Assigning the block that is already linked by ID changes nothing.
                if (null != value && CancelBlockId == value.ID)
                    return;
                
                // Null or a block with ID 0 is stored as -1, the same value the getter returns
                // when no ID is stored.
                if (null == value || 0 == value.ID)
                    CancelBlockId = -1;
                else
                    CancelBlockId = value.ID;
            }
        }

        /// <summary>
        /// Loop count used when none is stored; subclasses can override it.
        /// </summary>
        protected virtual uint LoopCountDefault
        {
            get { return 1; }
        }

        /// <summary>
        /// Subclasses can allow a loop count of zero; this class rejects it in the LoopCount
        /// setter.
        /// </summary>
        protected virtual bool IsLoopCountZeroAllowed
        {
            get { return false; }
        }
        //---------------------------------------------------------------------
        // Overrides from ControlNode
        //---------------------------------------------------------------------

        /// <summary>
        /// The type of the AcquisitionNode
        /// </summary>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_SEQUENCE_CONTROL; }
        }

        /// <summary>
        /// The group treatment type of the SequenceControl
        /// </summary>
        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get { return AcquisitionNodeGroups.SequenceControl; }
        }

        /// <summary>
        /// Tells node with which icon it should be shown in the AcquisitionConfig
        /// </summary>
        /// <returns>The node icon ID</returns>
        public override int ShownInSetupTree()
        {
            return 33;
        }

        /// <summary>
        /// Tells how many children the node has in the setup tree
        /// </summary>
        /// <returns>Number of children</returns>
        public override int SetupTreeChildNodeCount()
        {
            // One setup-tree child per step; reading it may create the step array.
            return this.SequenceControlStepArray.GetChildCount();
        }

        /// <summary>
        /// Tells if this SC is deletable
        /// </summary>
        /// <returns></returns>
        public override bool CanDelete()
        {
            return true;
        }

        /// <summary>
        /// Returns the group of the acquisition node.
        /// </summary>
        /// <returns>The group.</returns>
        public override CALVETIX.IPEmotion.Model.GroupType GetGroup()
        {
            return GroupType.SequenceControl;
        }

        /// <summary>
        /// Deletes this SC
        /// </summary>
        public override void EditDelete()
        {
            // Only a SequenceControlConfiguration parent can delete a control; any other parent
            // makes this a no-op.
            SequenceControlConfiguration configuration = parent as SequenceControlConfiguration;
            if (null == configuration)
                return;
            // Tell configuration, it has to delete me!
            configuration.DeleteSequenceControl(this);
        }

        /// <summary>
        /// Pasting is refused while an acquisition runs, and otherwise only steps and whole
        /// sequence controls are accepted.
        /// </summary>
        public override bool CanPaste(GroupType group)
        {
            // Configuration is read without a null check here.
            if (this.Configuration.IsAcquisitionRunning())
            {
                return false;
            }
            return (group == GroupType.SequenceControlStep || group == GroupType.SequenceControl);
        }

        /// <summary>
        /// Pastes a SequenceControlStep or a SequenceControl into the SC
        /// </summary>
        /// <param name="sourceNode">The node, which should be pasted into the SC</param>
        /// <param name="insertIndex">Index, where the node should be added to</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The branch depends on the source node's group; groups with no case paste nothing,
            // but the status refresh and change event below still run.
            switch (sourceNode.GetGroup())
            {
                // Pasting a whole sequence control: the base class copies the node-level settings,
                // then the steps are rebuilt.
                case CALVETIX.IPEmotion.Model.GroupType.SequenceControl:
                    {
                        // insertIndex is only passed on to the base class; the steps below are
                        // always appended.
                        base.EditPaste(sourceNode, insertIndex);

                        SequenceControl sequenceControl = sourceNode as SequenceControl;
                        if (null != sequenceControl)
                        {
                            // Existing steps are cleared without per-step events or undo before
                            // the copies are added.
                            this.SequenceControlStepArray.StepList.Clear();
                            
                            // Each source step becomes a fresh step of the same type, appended in
                            // source order, and its content is copied with the step's own
                            // EditPaste.
                            foreach (SequenceControlStep sequenceControlStepSub in sequenceControl.SequenceControlStepArray)
                            {
                                int insertIndexSub = this.SequenceControlStepArray.GetChildCount();
                                // New steps get their own IDs and generated names from
                                // InsertSequenceControlStep before EditPaste copies the source
                                // content.
                                SequenceControlStep sequenceControlStep = InsertSequenceControlStep(insertIndexSub, sequenceControlStepSub.StepType);
                                sequenceControlStep.EditPaste(sequenceControlStepSub, -1);
                            }
                        }
                        break;
                    }
                case CALVETIX.IPEmotion.Model.GroupType.SequenceControlStep:
                    // Pasting a single step creates a new step of the same type at insertIndex and
                    // copies the source into it.
                    SequenceControlStep sequenceControlStepSource = sourceNode as SequenceControlStep;
                    if (null != sequenceControlStepSource)
                    {
                        // Don't paste ReferenceValue-steps!
                        if (sequenceControlStepSource.StepType == StepType.ReferenceValue) return;

                        SequenceControlStep sequenceControlStepTarget = InsertSequenceControlStep(insertIndex, sequenceControlStepSource.StepType);
                        // -1 is passed on to the step's EditPaste as its insert index.
                        sequenceControlStepTarget.EditPaste(sourceNode, -1);
                    }
                    break;
                // Reference-value nodes and channels are left to the base class.
                case GroupType.SequenceControlStepReferenceValue:
                    base.EditPaste(sourceNode, insertIndex);
                    break;
                case GroupType.Channel:
                    base.EditPaste(sourceNode, insertIndex);
                    break;
            }
            // Recomputed after every handled paste, because the step count can change.
            this.SetStatusMessages(null);
            // ConfiguredRtInit marks the paste as needing a runtime re-initialisation.
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }

        /// <summary>
        /// Initializes the ID and observes the linked cancel block
        /// </summary>
        /// <param name="idServer">The ID server</param>
        public override void InitId(IDServer idServer)
        {
            // The base class assigns the ID first; the cancel block lookup below needs the
            // configuration.
            base.InitId(idServer);
            if (null != Configuration)
            {
                // LinkedCancelBlock is resolved again for each use; both uses resolve to the same
                // block unless the configuration changes in between.
                if (null != LinkedCancelBlock)
                {
                    // The handler is removed before it is added, so calling InitId repeatedly
                    // leaves only one subscription.
                    LinkedCancelBlock.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnBlockNodeChanged);
                    LinkedCancelBlock.NodeChanged += new AcquisitionNodeChangedEventHandler(OnBlockNodeChanged);
                }
                // Status is refreshed once a configuration is present, so a cancel block that is
                // now inactive gives a warning.
                SetStatusMessages(null);
            }
        }

        /// <summary>
        /// Checks if this SC is valid to acquire
        /// </summary>
        /// <returns>True, no issue found, otherways false</returns>
        public override bool ValidWithoutWarning
        {
            get 
            {
                // The base result is kept but returned only when no step has a warning or worse
                // status.
                bool valid = base.ValidWithoutWarning;

                // Steps are read from StepList as AcquisitionNode and judged by
                // StatusConsiderActive.
                foreach(AcquisitionNode acquisitionNode in SequenceControlStepArray.StepList)
                {
                    // StatusType is compared by order, so warning and anything ranked above it
                    // count as not valid.
                    if(acquisitionNode.StatusConsiderActive >= StatusType.STATUS_WARNING)
                    {
                        return false;
                    }
                }

                return valid;
            }
        }

        /// <summary>
        /// Inserts a SequenceControlStep in the step list of this SC
        /// </summary>
        /// <param name="insertIndex">Index of step</param>
        /// <param name="sequenceControlStepType">Type of step, which sould be inserted</param>
        /// <returns></returns>
        public virtual SequenceControlStep InsertSequenceControlStep(int insertIndex, StepType sequenceControlStepType)
        {
            // Based on the type, create the correct step
            SequenceControlStep controlStep = null;
            // Saved so it can be restored in the finally, even when creating the step throws.
            bool storeRecorderActive = ScriptRecorder.RecorderActive;
            // Recording is turned off while the step is built, so the property changes made during
            // setup are not recorded as separate commands.
            ScriptRecorder.RecorderActive = false;
            try
            {
                // Display prefix per step type; the sequence number is appended below.
                string name = "";
                // Set-channel and check-channel steps come from templates; the other three types
                // are created directly.
                switch (sequenceControlStepType)
                {
                    case StepType.SetChannel:
                        controlStep = SequenceControlStep.ReadSequenceControlStepSetChannelFromTemplate();
                        name = Properties.Resources.SEQUENCE_CONTROL_STEP_SET_OUTPUT_CHANNEL;
                        break;
                    case StepType.RunScript:
                        controlStep = new SequenceControlStepRunScript();
                        name = Properties.Resources.SEQUENCE_CONTROL_STEP_RUN_SCRIPT;
                        break;
                    case StepType.BlockLink:
                        controlStep = new SequenceControlStepBlockLink();
                        name = Properties.Resources.SEQUENCE_CONTROL_STEP_BLOCK;
                        break;
                    case StepType.CheckChannel:
                        controlStep = SequenceControlStep.ReadSequenceControlStepCheckChannelFromTemplate();
                        name = Properties.Resources.SEQUENCE_CONTROL_STEP_CHECK_CHANNEL;
                        break;
                    case StepType.ReferenceValue:
                        controlStep = new SequenceControlStepReferenceValue();
                        name = Properties.Resources.SEQUENCE_CONTROL_STEP_REFERENCE_VALUE;
                        break;
                }

                // The step gets its ID from the same server the step array was created with.
                controlStep.InitId(documentIdServer);
                // The new step is marked as selected, then the loop below clears the selection of
                // every step already in the list.
                controlStep.Selected = true;
                this.Selected = true;
                // Parent is set before insertion, so the step already belongs to the array when
                // the setup below runs.
                controlStep.Parent = this.SequenceControlStepArray;

                // Unselect all other SequenceControlSteps
                foreach (SequenceControlStep sequenceControlStep in this.SequenceControlStepArray)
                {
                    sequenceControlStep.Selected = false;
                }
                // The index is not clamped here, so it must be valid for the array.
                this.SequenceControlStepArray.InsertChildAt(insertIndex, controlStep);
                // add reference value to name
                controlStep.Name = string.Format("{0}-{1}", name, this.SequenceControlStepArray.GetChildCount());
                // The step's own status is set before this control's status is refreshed, so the
                // combined result sees the new step.
                controlStep.SetStatus();
                this.SetStatusMessages(null);
                // Listeners are told about the new step while recording is still off.
                controlStep.FireNodeChange(ConfigurationActions.Created);
            }
            finally
            {
                // Restores the saved recorder state, whether or not an exception occurred.
                ScriptRecorder.RecorderActive = storeRecorderActive;
            }

            // Record command at the end, after a possible exception
            if (null != controlStep)
            {
                object[] cmdParameter = new object[] { controlStep };
                // BlockLink has no branch, because AddSequenceControlStepBlockLink records its own
                // command with the block as parameter.
                if(sequenceControlStepType == StepType.CheckChannel)
                    this.RecordCommand("AddSequenceControlStepCheckChannel", cmdParameter);
                else if (sequenceControlStepType == StepType.RunScript)
                    this.RecordCommand("AddSequenceControlStepRunScript", cmdParameter);
                else if (sequenceControlStepType == StepType.SetChannel)
                    this.RecordCommand("AddSequenceControlStepSetChannel", cmdParameter);
                else if (sequenceControlStepType == StepType.ReferenceValue)
                    this.RecordCommand("AddSequenceControlStepReferenceValue", cmdParameter);
            }
            return controlStep;
        }

        /// <summary>
        /// List of cmplete steps (same steps at loop iteration more than once to show all orders)
        /// </summary>
        public List<SequenceControlStepLink> CompleteStepList
        {
            // Unrolls the loop: each iteration walks every step again, so a 3-step list with
            // LoopCount 2 calls AddToCompleteStepList six times, with iteration numbers
            // 1,1,1,2,2,2.
            get
            {
                List<SequenceControlStepLink> sequenceControlStepLinkList = new List<SequenceControlStepLink>();
                
                SequenceControlStepArray sequenceControlStepArray = this.SequenceControlStepArray;
                // The property getter creates an array when none exists.
                if (null == sequenceControlStepArray)
                    return sequenceControlStepLinkList;
                IList sequenceControlStepList = sequenceControlStepArray.StepList;
                // An empty step list returns an empty result whatever the loop count.
                if (sequenceControlStepList.Count == 0)
                    return sequenceControlStepLinkList;
                // A loop count of 0, possible only in subclasses that allow it, gives an empty
                // list.
                uint iterations = this.LoopCount;
                // The step number restarts each iteration, while startTime and the loop time carry
                // on across iterations through the ref parameters.
                uint stepNumber = 0;
                TimeSpan startTime = TimeSpan.FromSeconds(0);
                TimeSpan sequenceControlLoopTime = TimeSpan.FromSeconds(0);
                for (uint iteration = 0; iteration < iterations; iteration++)
                {
                    foreach (SequenceControlStep sequenceControlStep in sequenceControlStepList)
                    {
                        // Iterations are passed 1-based, and the two empty arguments are the
                        // starting text and level for the step's own entries.
                        sequenceControlStep.AddToCompleteStepList(sequenceControlStepLinkList, ref stepNumber, iteration+1, ref startTime, ref sequenceControlLoopTime, string.Empty, 0);
                    }
                    // Reset after every pass so each iteration numbers its steps from the start.
                    stepNumber = 0;
                }
                return sequenceControlStepLinkList;
            }
        }

        /// <summary>
        /// Creates the calculation channel cross reference for this SC
        /// </summary>
        /// <param name="channelCrossReferenceList"></param>
        public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
        {
            // Each entry is checked against the start, hold and stop triggers; a trigger counts
            // only when it is enabled and its formula includes the entry's source channel.
            foreach (ChannelCrossReference channelCrossReference in channelCrossReferenceList)
            {
                // if start trigger is used
                if (this.UseTriggerStart && this.TriggerStart.IsChannelIncluded(channelCrossReference.SourceChannel))
                {
                    // One cross reference per matching trigger, labelled as a sequence control and
                    // carrying the trigger formula as extra information.
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Properties.Resources.SEQUENCE_CONTROL;
                    crossReference.Task = Properties.Resources.STARTTRIGGER;
                    // The formula is shown so the user can see how the channel is used.
                    crossReference.AdditionalInformation = TriggerStart.Formula;
                    channelCrossReference.AddCrossReference(crossReference);
                }
                // if hold trigger is used
                if (this.UseTriggerHold && this.TriggerHold.IsChannelIncluded(channelCrossReference.SourceChannel))
                {
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Properties.Resources.SEQUENCE_CONTROL;
                    crossReference.Task = Properties.Resources.HOLDTRIGGER;
                    crossReference.AdditionalInformation = TriggerHold.Formula;
                    channelCrossReference.AddCrossReference(crossReference);
                }
                // if stop trigger is used
                if (this.UseTriggerStop && this.TriggerStop.IsChannelIncluded(channelCrossReference.SourceChannel))
                {
                    CrossReference crossReference = new CrossReference();
                    crossReference.TargetNode = this;
                    crossReference.Type = Properties.Resources.SEQUENCE_CONTROL;
                    crossReference.Task = Properties.Resources.STOPTRIGGER;
                    crossReference.AdditionalInformation = TriggerStop.Formula;
                    channelCrossReference.AddCrossReference(crossReference);
                }
            }
            // Each step walks the whole list itself, so it is called once, after the loop.
            foreach (SequenceControlStep seqConStep in this.SequenceControlStepArray)
            {
                // Each step receives the complete list and adds its own references.
                seqConStep.BuildChannelCrossReference(channelCrossReferenceList);
            }
        }

        //---------------------------------------------------------------------
        // Overrides from AcquisitionNode
        //---------------------------------------------------------------------

        /// <summary>
        /// The ConfigurationStatus of this SC
        /// </summary>
        public override StatusType ConfigurationStatusType
        {
            // The result is the most severe of the base status and the status of every active
            // step; inactive steps are ignored.
            get 
            {
                // The most severe ConfigurationStatus of all children is used
                StatusType combinedStatus = base.ConfigurationStatusType;
                // The array is enumerated directly and entries that are not steps are skipped.
                foreach (object o in this.SequenceControlStepArray)
                {
                    if (o is SequenceControlStep)
                    {
                        // A greater StatusType means a more severe status, so the maximum wins.
                        if (((SequenceControlStep)o).Active && ((SequenceControlStep)o).ConfigurationStatusType > combinedStatus)
                            combinedStatus = ((SequenceControlStep)o).ConfigurationStatusType;
                    }
                }
                return combinedStatus;
            }
        }

        /// <summary>
        /// ID of the block which should be started before control finishes 
        /// For users with version <= 6.0.0
        /// Use CancelBlockName!
        /// </summary>
        public int CancelBlockId
        {
            // -1 is returned when no ID is stored.
            get { return (int)GetValue(PARAMETER_CANCEL_BLOCK_ID, -1); }
            // Storing a new ID also refreshes the cancel block name and moves the NodeChanged
            // subscription to the new block.
            set
            {
                // Setting the same ID again returns early, with no event and no change of
                // subscription.
                if (value == CancelBlockId)
                    return;

                // The ID is stored without recording, while the name set below is recordable.
                SetOrAddValue(PARAMETER_CANCEL_BLOCK_ID, value);
                // The event fires before the subscription and name are updated.
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                // Without a configuration only the ID is stored; the name and subscription stay as
                // they were.
                if(null != Configuration)
                {
                    // LinkedCancelBlock is resolved here with the new ID already stored and the
                    // previous name still in place.
                    if (null != LinkedCancelBlock)
                        LinkedCancelBlock.NodeChanged -= new AcquisitionNodeChangedEventHandler(OnBlockNodeChanged);
                    // The block is looked up by the new ID; -1 or an unknown ID gives null.
                    SequenceControlBlock sequenceControlBlock = SequenceControlBlock.GetBlockById(value, Configuration);
                    // The name is cleared first, so an ID with no matching block leaves no name.
                    CancelBlockName = string.Empty;
                    if (null != sequenceControlBlock)
                    {
                        // The new block is observed, so later renames and deletions reach
                        // OnBlockNodeChanged.
                        sequenceControlBlock.NodeChanged += new AcquisitionNodeChangedEventHandler(OnBlockNodeChanged);
                        CancelBlockName = sequenceControlBlock.Name;
                    } 
                    // Recomputes warnings, for example for an inactive cancel block.
                    SetStatusMessages(null);
                }
            }
        }

        /// <summary>
        /// Name of the block which should be started before control finishes 
        /// </summary>
        public string CancelBlockName
        {
            // Falls back to an empty name when none is stored.
            get { return (string)GetValue(PARAMETER_CANCEL_BLOCK_NAME, string.Empty); }
            set
            {
                // Setting the same name returns early; no change event fires for a name change.
                if (value == CancelBlockName)
                    return;

                SetOrAddRecordableValue(PARAMETER_CANCEL_BLOCK_NAME, value);
            }
        }

        /// <summary>
        /// Keeps the stored cancel block data in step with the observed block.
        /// </summary>
        private void OnBlockNodeChanged(object sender, AcquisitionNodeChangedEventArgs e)
        {
            // Is it from the observed block?
            if (sender is SequenceControlBlock)
            {
                // A rename is checked first; when one event carries both a rename and a deletion,
                // only the rename is handled.
                if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
                {
                    // The stored name follows the block's new name, so LinkedCancelBlock still
                    // finds it by name.
                    CancelBlockName = (sender as SequenceControlBlock).Name;
                }
                else if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted)
                {
                    // Clearing the ID goes through its setter, which fires a change event and
                    // clears the name; the next line clears the name again.
                    CancelBlockId = -1;
                    CancelBlockName = string.Empty;
                }
                // Runs for every event from a block, so a block's change of active state updates
                // the warning.
                SetStatusMessages(null);
            }
        }

        /// <summary>
        /// Sets the status of the acquisition node to the corresponding values.
        /// </summary>
        /// <param name="invalidObject">Object, which status is invalid</param>
        public override void SetStatusMessages(object invalidObject = null)
        {
            // The argument is not used; the status is worked out only from this control's state.
            ConfigurationStatusInfo statusInfo = null;
            // At least one step has to be defined
            if (this.SequenceControlStepArray.GetChildCount() == 0)
            {
                statusInfo = new ConfigurationStatusInfo(StatusType.STATUS_WARNING, this.Name, 
                    Properties.Resources.SEQUENCE_CONTROL_STEP_NOT_DEFINED, this);
            } 
            else if (null != this.LinkedCancelBlock && !LinkedCancelBlock.Active)
            {
                statusInfo = new ConfigurationStatusInfo(StatusType.STATUS_WARNING, this.Name, 
                    Properties.Resources.SEQUENCE_CONTROL_STEP_BLOCK_REFERENCE_NOT_ACTIVE, this);
            }
            // When neither condition holds, null is passed.
            this.SetConfigurationStatusInfo(statusInfo);
        }

        /// <summary>
        /// Overrides the KnownParameters
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The flag is static, so the map is built on the first read by any instance.
                if (!commandListInited)
                {
                    // The base properties are copied into a new dictionary, so the additions below
                    // do not change the base map.
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    // The indexer replaces entries that are already present, and Add for the loop
                    // count would throw if the key were already in the map.
                    commands[COM_PARAMETER_USE_START_TRIGGER] = "UseStartTrigger";
                    commands[COM_PARAMETER_USE_STOP_TRIGGER] = "UseStopTrigger";
                    commands[COM_PARAMETER_USE_HOLD_TRIGGER] = "UseHoldTrigger";
                    commands[COM_PARAMETER_START_TRIGGER_FORMULA] = "StartTriggerFormula";
                    commands[COM_PARAMETER_STOP_TRIGGER_FORMULA] = "StopTriggerFormula";
                    commands[COM_PARAMETER_HOLD_TRIGGER_FORMULA] = "HoldTriggerFormula";
                    commands[PARAMETER_WORKING_FREQUENCY] = "WorkingFrequency";
                    commands.Add(PARAMETER_LOOP_COUNT, "LoopCount");
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// Creates the script command for this node (without the command itself).
        /// </summary>
        /// <returns>The hierarchy.</returns>
        public override string HierarchieToScriptCode()
        {
            // An empty result tells callers that the command cannot be placed in the script.
            string hierarchie = string.Empty;
            // Without a parent, or when the recorder is not using VBScript, an empty hierarchy
            // is returned. Callers skip recording when the hierarchy is empty.
            if (null != parent)
            {
                // The position among the parent's children becomes the Item index in the generated
                // path.
                int index = parent.GetChildIndex(this);
                if(ScriptLanguage.VBScript == ScriptRecorder.Language)
                {
                    // The parent is cast to IMacroRecording to build its own path first.
                    hierarchie = ((IMacroRecording)parent).HierarchieToScriptCode();
                    // The suffix is added only when the parent has a path; for a parent path P and
                    // index 2 the result is P.SequenceControls.Item(2).
                    if (hierarchie.Length > 0)
                        hierarchie += ".SequenceControls.Item(" + index + ")";
                }
            }
            return hierarchie;
        }

        /// <summary>
        /// Converts the command and the parameters to VBScript code.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="hier">The hierarchie.</param>
        /// <returns></returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Commands without a case, such as AddSequenceControlStepReferenceValue, produce an
            // empty string.
            string vbScript = string.Empty;
            switch (command)
            {
                case "AddSequenceControlStepBlockLink":
                    {
                        // The block's own path is used as the argument; without one no line is
                        // written.
                        string blockHier = ((SequenceControlBlock)parameter[0]).HierarchieToScriptCode();
                        if (string.IsNullOrEmpty(blockHier)) break;
                        // Assigns the new step to the script variable x.
                        vbScript = "Set x = " + hier + ".AddSequenceControlStepBlockLink(" + blockHier + ")";
                        break;
                    }
                case "AddSequenceControlStepCheckChannel":
                    {
                        // Step name and comparison value are written as quoted strings, and a
                        // missing source channel becomes Nothing.
                        SequenceControlStepCheckChannel sequenceControlStepCheckChannel = (SequenceControlStepCheckChannel)parameter[0];
                        vbScript = "Set x = " + hier + ".CreateSequenceControlStepCheckChannelWithName(\"" + sequenceControlStepCheckChannel.Name
                            + "\", " + ((sequenceControlStepCheckChannel.SourceChannel != null) ? sequenceControlStepCheckChannel.SourceChannel.HierarchieToScriptCode() : "Nothing") + ", \""
                            + sequenceControlStepCheckChannel.ComparisonValue + "\")";
                        break;
                    }
                case "AddSequenceControlStepSetChannel":
                    {
                        // A missing output channel becomes Nothing, and a missing output value
                        // becomes an empty byte array; otherwise the value goes through
                        // ParameterToVBScriptCode.
                        SequenceControlStepSetChannel sequenceControlStepSetChannel = (SequenceControlStepSetChannel)parameter[0];
                        vbScript = "Set x = " + hier + ".CreateSequenceControlStepSetChannelWithName(\"" + sequenceControlStepSetChannel.Name +"\", "
                            + ((sequenceControlStepSetChannel.OutputChannel != null) ? sequenceControlStepSetChannel.OutputChannel.HierarchieToScriptCode() : "Nothing") + ", " 
                            + ((sequenceControlStepSetChannel.OutputValue != null) ? ParameterToVBScriptCode("", sequenceControlStepSetChannel.OutputValue) : "CreateByteArray(\"\")") + ")";
                        break;
                    }
                case "AddSequenceControlStepRunScript":
                    {
                        // Only the step name and script name are written.
                        SequenceControlStepRunScript sequenceControlStepRunScript = (SequenceControlStepRunScript)parameter[0];
                        vbScript = "Set x = " + hier + ".CreateSequenceControlStepRunScriptWithName(\"" + sequenceControlStepRunScript.Name + "\", \""
                            + sequenceControlStepRunScript.ScriptName + "\")";
                        break;
                    }
                case "DeleteSequenceControlStep":
                    {
                        // The deleted step's path was read when the command was recorded, while
                        // the step was still in the list.
                        string stepHier = ((SequenceControlStep)parameter[0]).HierarchieToScriptCode();
                        if (!string.IsNullOrEmpty(stepHier))
                            vbScript = hier + ".DeleteSequenceControlStep(" + stepHier + ")";
                        break;
                    }
            }
            return vbScript;
        }

        /// <summary>
        /// Selects this node
        /// This method is called by the IPEmotion message manager to select a configuration
        /// node. If this succeeds, the selected node will be returned, otherwise -1 is
        /// returned.
        /// </summary>
        public override int SelectNode()
        {
            // Without a configuration selection fails and -1 is returned.
            if (null == this.Configuration)
                return -1;

            // Everything else in the acquisition tree is unselected before this node is marked as
            // selected.
            this.Configuration.UnselectInAcquisitionTree();
            this.Selected = true;
            // StatusChanged makes listeners redraw the selection.
            this.FireNodeChange(ConfigurationActions.StatusChanged);

            return 2;
        }

        /// <summary>
        /// Number of control iterations as text
        /// </summary>
        public virtual string LoopCountString
        {
            // Shown as plain decimal digits of the stored count.
            get { return LoopCount.ToString(); }
            set
            {
                // Compared as text, so "010" for a count of 10 is not treated as equal and goes on
                // to parsing.
                if (value == LoopCountString)
                    return;

                // Parsed as an unsigned 32-bit integer; text that is not a number, a negative
                // number or a value above 4294967295 makes Convert throw.
                uint uiValue;
                try
                {
                    // Convert.ToUInt32 returns 0 for a null string, so null reaches LoopCount as
                    // 0, which the setter rejects unless zero is allowed.
                    uiValue = Convert.ToUInt32(value);
                }
                catch
                {
                    // Any parse error is reported as one invalid-value exception; the original
                    // exception is not kept.
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                }
                // The LoopCount setter applies the zero rule, the recording and the change event.
                LoopCount = uiValue;
            }
        }
    }
}
