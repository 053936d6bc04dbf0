/*
 * Models a sequence-control step that holds a reference value for the source channel of the
 * profile generator two levels above it. The value is stored twice as node values: as raw bytes
 * and as a double taken through the channel's string conversion. When the stored byte length no
 * longer matches the channel's data size, the getter rebuilds the bytes from that double.
 * ReferenceValueString and StepValue pass text through the channel into ReferenceValue, whose
 * setter refreshes SetStatus and fires a node change. SetStatus reports a missing value, or a
 * zero-offset step that lands on the same cumulative time as the previous reference-value step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class SequenceControlStepReferenceValue : SequenceControlStep
    {
        #region macro recording       

        /// <summary>
        /// Node value key for the raw output bytes; it is also the only one of the two keys
        /// recorded for macros.
        /// </summary>
        private const string PARAMETER_REFERENCE_VALUE = "referenceValue";
        /// <summary>
        /// Node value key for the double form, which the ReferenceValue getter uses to rebuild
        /// bytes after the channel's data size changes.
        /// </summary>
        private const string PARAMETER_REFERENCE_VALUE_DOUBLE = "referenceValueDouble";

        /// <summary>
        /// Static, so every instance shares one dictionary, built on the first KnownProperties
        /// read.
        /// </summary>
        static private Dictionary<string, string> commands;
        static private Boolean commandListInited = false;

        /// <summary>
        /// Gets or sets the reference value.
        /// </summary>
        /// <value>
        /// The reference value.
        /// </value>
        public byte[] ReferenceValue
        {
            get
            {
                // With no stored bytes the step has no value; SetStatus turns this null into an
                // error status.
                if (!HasValue(PARAMETER_REFERENCE_VALUE))
                {
                    return null;
                }

                byte[] referenceValue = (byte[])GetValue(PARAMETER_REFERENCE_VALUE);

                // The stored bytes are returned unchanged when there is no channel or when their
                // length already equals the channel's data size.
                if (Profile.SourceChannel == null || referenceValue.Length == Profile.SourceChannel.DataSize)
                {
                    // if channel does not exist or conversion is formula, 
                    // return the given byte array
                    return referenceValue;
                }

                // Length mismatch, for example 2 stored bytes while the channel's data size is 4.
                // The stored double goes back through the channel's string form to 4 bytes.
                // SetValue writes them back, so later reads take the direct path.
                string referenceValueDouble = GetValue(PARAMETER_REFERENCE_VALUE_DOUBLE).ToString();
                referenceValue = Profile.SourceChannel.GetOutputValueFromString(referenceValueDouble);
                
                SetValue(PARAMETER_REFERENCE_VALUE, referenceValue);

                return referenceValue;
            }
            set
            {
                // Compares references, so only the same array instance, or null when nothing is
                // stored, returns early. In that case there is no status update and no event.
                if (ReferenceValue == value)
                {
                    // don't use Equals because of byte[]
                    return;
                }

                // The channel check comes before the null test, so clearing the value also needs
                // an existing channel.
                if (Profile.SourceChannel == null)
                {
                    throw new ParameterValueInvalidException(Resources.CHANNEL_DOES_NOT_EXIST);
                }

                // Arrays shorter than the channel's data size are accepted; only longer ones are
                // rejected.
                if (value != null && Profile.SourceChannel != null && value.Length > Profile.SourceChannel.DataSize)
                {
                    throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
                }

                if (value != null)
                {
                    // The double is converted from the new value, filled up to the channel's data
                    // size, through the channel's string form and stored before the bytes.
                    byte[] fullValue = new byte[Profile.SourceChannel.DataSize];
                    // Example: 2 bytes with a data size of 4 are copied into a 4-byte array whose
                    // last two bytes are zero. Only the double is computed from that padded array.
                    // The 2 unpadded bytes are stored, so the next get sees a length mismatch and
                    // rebuilds 4 bytes from the double.
                    Array.Copy(value, fullValue, value.Length);
                    SetOrAddValue(PARAMETER_REFERENCE_VALUE_DOUBLE, Convert.ToDouble(Profile.SourceChannel.GetStringFromOutputValue(fullValue)));
                    SetOrAddRecordableValue(PARAMETER_REFERENCE_VALUE, value);
                }
                else
                {
                    // Null removes both the byte form and the double form.
                    ResetReferenceValue();
                }
                
                SetStatus();
                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Assignments are ignored because this step offers no wait timeout (HasPropertyWaitTimeout
        /// is false).
        /// </summary>
        public override double WaitTimeout
        {
            get { return base.WaitTimeout; }
            set { }
        }

        /// <summary>
        /// Assignments are ignored because this step offers no break-on-error option
        /// (HasPropertyBreakOnError is false).
        /// </summary>
        public override bool BreakOnError
        {
            get { return base.BreakOnError; }
            set { }
        }

        public override void SetStatus()
        {
            ConfigurationStatusInfo csi = null;
            if (ReferenceValue == null)
            {
                csi = new ConfigurationStatusInfo(Shared.Types.StatusType.STATUS_ERROR, Name, Resources.REFERENCE_VALUE_NOT_DEFINED, this);
            }
            else
            {
                // step time must not be equal to previous reference value step time
                if (TimeOffset.Equals(0) && Profile.SequenceControlStepArray.StepList.IndexOf(this) > 0)
                {
                    // The loop adds up each step's TimeRelative from the start of the list, and
                    // refTime keeps the time of the last reference-value step before this one.
                    // Example: A (reference, 1 s), B (other, 0 s), this (reference, 0 s). After A
                    // time is 1 and refTime becomes 1; B leaves it at 1. This step's time of 1
                    // equals refTime, which is an error. The equality test runs before the step ==
                    // this test, so this step is compared with the previous one.
                    double time = 0;
                    double refTime = Double.NaN;
                    foreach (SequenceControlStep step in Profile.SequenceControlStepArray.StepList.OfType<SequenceControlStep>())
                    {
                        time += step.TimeRelative.TotalSeconds;
                        if (step is SequenceControlStepReferenceValue)
                        {
                            if (time.Equals(refTime))
                            {
                                csi = new ConfigurationStatusInfo(Shared.Types.StatusType.STATUS_ERROR, Name,
                                    Resources.REFERENCE_VALUE_STEP_TIME_NOT_EQUAL_TO_PREVIOUS_STEP_TIME, this);
                                break;
                            }
                            if (step == this)
                            {
                                break;
                            }
                            refTime = time;
                        }
                    }
                }
            }
            // csi is still null when no problem was found.
            SetConfigurationStatusInfo(csi);
        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // A source that is not a SequenceControlStep is not pasted; only the status refresh
            // and the change event run.
            SequenceControlStep sourceStep = sourceNode as SequenceControlStep;
            if (sourceStep != null)
            {
                // A source of a different step type is handed to PasteDifferentSteps instead of
                // the base paste.
                if (sourceStep.StepType != Model.StepType.ReferenceValue)
                {
                    // a step MUST NOT be replaced by a reference value step INCLUDING SIBLINGS
                    PasteDifferentSteps(sourceNode, sourceStep);
                }
                else if (sourceStep.StepType != Model.StepType.SetChannel)
                {
                    // use defined paste method if not set channel step
                    base.EditPaste(sourceNode, insertIndex);
                }
                else
                {
                    return;
                }
            }

            SetStatus();
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }

        public override string TaskDescription
        {
            get
            {
                // Wraps the channel-formatted value in double quotes; it is empty when there is no
                // value or no channel.
                return !String.IsNullOrEmpty(ReferenceValueString) ? String.Format("\"{0}\"", ReferenceValueString) : String.Empty;
            }
        }

        /// <summary>
        /// Gets the name of the step type.
        /// </summary>
        /// <value>
        /// The name of the step type.
        /// </value>
        public override string StepTypeName
        {
            get { return Resources.STEP_REFERENCE_VALUE; }
        }

        /// <summary>
        /// Gets the type of the step.
        /// </summary>
        /// <value>
        /// The type of the step.
        /// </value>
        public override Model.StepType StepType
        {
            get { return Model.StepType.ReferenceValue; }
        }

        /// <summary>
        /// Gets the profile.
        /// </summary>
        private ProfileGeneratorBase Profile
        {
            get
            {
                // The cast throws if the grandparent is not a ProfileGeneratorBase.
                // HierarchieToScriptCode tests this before relying on it.
                return (ProfileGeneratorBase)Parent.Parent;
            }
        }
                
        /// <summary>
        /// Gets or sets the reference value string.
        /// </summary>
        /// <value>
        /// The reference value string.
        /// </value>
        public string ReferenceValueString
        {
            get
            {
                // Either no channel or no value yields an empty string, which TaskDescription then
                // shows as nothing.
                if (Profile.SourceChannel == null || ReferenceValue == null)
                {
                    return String.Empty;
                }
                
                return Profile.SourceChannel.GetStringFromOutputValue(ReferenceValue);
            }
            set
            {
                // Null or empty text clears the value through the ReferenceValue setter, which
                // still throws when the channel is missing.
                if (String.IsNullOrEmpty(value))
                {
                    ReferenceValue = null;
                    return;
                }

                if (Profile.SourceChannel == null)
                {
                    throw new ParameterValueInvalidException(Resources.CHANNEL_DOES_NOT_EXIST);
                }
                
                // The channel's conversion result then passes the setter's length check and its
                // double and status handling.
                ReferenceValue = Profile.SourceChannel.GetOutputValueFromString(value);
            }
        }

        public override bool HasPropertyBreakOnError
        {
            get { return false; }
        }

        public override bool HasPropertyWaitTimeout
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the step value.
        /// </summary>
        /// <value>
        /// The step value.
        /// </value>
        public override string StepValue
        {
            get
            {
                return ReferenceValueString;
            }
            set
            {
                ReferenceValueString = value;
            }
        }

        public double ReferenceValueDouble
        {
            get
            {
                if (ReferenceValue != null)
                {
                    return Convert.ToDouble(ReferenceValueString);
                }
                
                return 0.0;
            }
        }

        public String Unit
        {
            get
            {
                // Comes straight from the profile generator, like the channel itself.
                return Profile.SourceChannelUnit;
            }
        }

        /// <summary>
        /// Resets the reference value from database node.
        /// </summary>
        internal void ResetReferenceValue()
        {
            // can't RemoveValue RecordableValue here, 
            // because AcquisitionNodeDatabase calls parent method (EditPaste)
            // before setting the new parent
            // when node is pasted recordable values in destination need to be empty

            RemoveValue(PARAMETER_REFERENCE_VALUE);
            RemoveValue(PARAMETER_REFERENCE_VALUE_DOUBLE);
        }

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    // Starts as a copy of the base map. Break-on-error and wait-timeout are then
                    // mapped to an empty name. Add is used for the reference value, so a base
                    // entry with the same key would throw.
                    commands = new Dictionary<string, string>(base.KnownProperties);

                    commands[PARAMETER_BREAK_ON_ERROR] = String.Empty;
                    commands[PARAMETER_WAIT_TIMEOUT] = String.Empty;
                    commands.Add(PARAMETER_REFERENCE_VALUE, "ReferenceValue");

                    commandListInited = true;
                }
                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            string result = base.HierarchieToScriptCode();

            // With no base hierarchy code there is nothing to extend.
            if (result.Length < 1)
            {
                return string.Empty;
            }

            switch (ScriptRecorder.Language)
            {
                case ScriptLanguage.VBScript:
                    if (Parent.Parent is ProfileGeneratorBase)
                    {
                        // VBScript reaches the step's interface through GetInterface on the base
                        // reference, and only under a profile generator.
                        return result + ".GetInterface(\"IProfileGeneratorStepReferenceValue\")";
                    }
                    else
                    {
                        return string.Empty;
                    }
                default:
                    return string.Empty;
            }
        }
        #endregion
    }
}
