/*
 * A run-list entry for one occurrence of a sequence-control step. The constructor captures the
 * step, its step and loop indices, the block name and loop index, and the times. Timeout,
 * BreakOnError, TypeName, TaskDescription and TimeRelative are not copied; they read the step each
 * time they are accessed.
 */
using System;

using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class SequenceControlStepLink
    {
        /// <summary>
        /// Leaves every value at its default and Step null, so the properties that read from Step
        /// need a step before they are used.
        /// </summary>
        public SequenceControlStepLink()
        {
        }

        /// <summary>
        /// StepName is copied here, so a later rename of the step does not change this entry.
        /// StepTime takes the timeRelative argument, whereas TimeRelative reads the step's current
        /// value.
        /// </summary>
        public SequenceControlStepLink(SequenceControlStep step, uint stepIndex, uint loopIndex, string blockName, uint blockLoopIndex, TimeSpan timeAbsolute, TimeSpan timeRelative)
        {
            this.Step = step;
            this.StepIndex = stepIndex;
            this.LoopIndex = loopIndex;
            this.StepTime = timeRelative;
            this.StepName = step.Name;
            this.BlockName = blockName;
            this.BlockLoopIndex = blockLoopIndex;
            this.TimeAbsolute = timeAbsolute;
        }


        #region Properties
        public SequenceControlStep Step
        {
            get;
            private set;
        }

        public UInt32 StepIndex
        {
            get;
            private set;
        }

        public UInt32 LoopIndex
        {
            get;
            private set;
        }

        public TimeSpan StepTime
        {
            get;
            private set;
        }

        public string StepName
        {
            get;
            private set;
        }

        public TimeSpan TimeAbsolute
        {
            get;
            private set;
        }

        public TimeSpan Timeout
        {
            get
            {
                return Step.WaitTimeOutTimeSpan;
            }
        }

        public bool BreakOnError 
        {
            get
            {
                return Step.BreakOnError;
            }
        }

        public string BlockName
        {
            get;
            private set;
        }

        public UInt32 BlockLoopIndex
        {
            get;
            private set;
        }

        /// <summary>
        /// A block loop index of 0 shows as empty; for example, 3 shows as "3".
        /// </summary>
        public string BlockLoopIndexName
        {
            get
            {
                if (BlockLoopIndex == 0)
                    return String.Empty;
                else
                    return BlockLoopIndex.ToString();
            }
        }

        public string TypeName
        {
            get
            {
                return Step.StepTypeName;
            }
        }

        public string TaskDescription
        {
            get
            {
                return Step.TaskDescription;
            }
        }

        public TimeSpan TimeRelative
        {
            get
            {
                return Step.TimeRelative;
            }
        }
        #endregion
    }
}
