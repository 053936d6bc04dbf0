using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// class for profile generator file
    /// </summary>
    public class ProfileGeneratorFile : ProfileGeneratorBase, IFunctionGeneratorFile
    {
        /// <summary>
        /// Set only around calls that build the reference step or reload the file;
        /// InsertSequenceControlStep clears it when it admits a BlockLink, RunScript or
        /// ReferenceValue step, so each set admits one such insert.
        /// </summary>
        private bool internalFileUsed = false;

        /// <summary>
        /// Paste node from source node to profile generator file
        /// </summary>
        /// <param name="sourceNode">
        /// source node from copy and paste action
        /// </param>
        /// <param name="insertIndex">
        /// insert index in sequence control step array
        /// </param>
        /// <remarks>
        /// avoiding paste of reference value
        /// </remarks>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // A reference value step is never pasted, since this generator keeps one and places it
            // itself; other steps and other groups go to the base paste.
            if (sourceNode.GetGroup() == GroupType.SequenceControlStep)
            {
                SequenceControlStep step = sourceNode as SequenceControlStep;
                if (step == null)
                {
                    return;
                }
                if (step.StepType == StepType.ReferenceValue)
                {
                    return;
                }
            }

            base.EditPaste(sourceNode, insertIndex);
        }

        /// <summary>
        /// Profile type
        /// </summary>
        public override ProfileGeneratorType ProfileType
        {
            get { return ProfileGeneratorType.File; }
        }

        /// <summary>
        /// Profile type name
        /// </summary>
        public override string ProfileTypeName
        {
            get { return Resources.FILE; }
        }

        /// <summary>
        /// Decides whether this node is being shown in the Data Setup Tree.
        /// It is shown below "global definitions"/"Signal Generator"
        /// </summary>
        /// <returns></returns>
        public override int ShownInSetupTree()
        {
            // Nonzero places the node in the setup tree under the signal generator definitions.
            return 42;
        }

        /// <summary>
        /// set a status message at this object for a missing file or something else
        /// </summary>
        /// <param name="invalidObject">for example the datapool can used to check the length</param>
        public override void SetStatusMessages(object invalidObject)
        {
            // Clears the old status first so the list below replaces the previous messages and
            // does not add to them.
            SetConfigurationStatusInfo(null);
            List<ConfigurationStatusInfo> list = new List<ConfigurationStatusInfo>();
            if (String.IsNullOrEmpty(SourceChannelName))
            {
                // type source signal is not assigned
                list.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                                                                    Name,
                                                                    Resources.PROFILE_SOURCE_CHANNEL_NOT_ASSIGNED,
                                                                    this));
            }
            else if (SourceChannel != null && !SourceChannel.Active)
            {
                // source signal is not active
                list.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                                                                    Name,
                                                                    string.Format(Resources.SOURCE_CHANNEL_NOT_ACTIVE, SourceChannel.Name),
                                                                    this));
            }

            FunctionGeneratorFile fileprofile = FunctionGeneratorFile;

            // ExistingSignalFile is empty when no fallback file is found, so an empty result
            // covers both a missing file and an unset path.
            if (String.IsNullOrEmpty(fileprofile.ExistingSignalFile))
            {
                // file is missing or file name is empty
                if (SignalFilePath != string.Empty)
                {
                    list.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                                                        Name,
                                                        Resources.FGEN_FILE_NOT_FOUND,
                                                        this));
                }
                else
                {
                    list.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                                                        Name,
                                                        Resources.FGEN_NO_FILE_SELECTED,
                                                        this));
                }
            }
            else if (invalidObject is DataPool.DataPool &&
                     (invalidObject as DataPool.DataPool).GetNumericDataObject(SignalIndex) == null)
            {
                // numeric object null, file is not loadable
                list.Add(new ConfigurationStatusInfo(StatusType.STATUS_WARNING,
                                                     Name,
                                                     Resources.FGEN_FILE_EMPTY,
                                                     this));
            }
            AddRangeConfigurationStatusInfo(list);
        }

        /// <summary>
        /// Add step to sequence control
        /// </summary>
        /// <param name="insertIndex">
        /// index where Step is to be added
        /// </param>
        /// <param name="stepType">
        /// type of step
        /// </param>
        /// <returns>
        /// Step with stated index
        /// </returns>
        public override SequenceControlStep InsertSequenceControlStep(int insertIndex, StepType stepType)
        {
            // These three step types are refused unless an internal caller set internalFileUsed
            // just before; that caller is InitProfileSpecificValues, which adds the reference step
            // itself. The flag is reset here, so the next such insert throws again.
            switch (stepType)
            {
                case StepType.BlockLink:
                case StepType.RunScript:
                case StepType.ReferenceValue:
                    if (internalFileUsed)
                    {
                        internalFileUsed = false;
                    }
                    else
                    {
                        throw new ParameterValueInvalidException("Not supported step type");
                    }
                    break;
            }

            SequenceControlStep step = base.InsertSequenceControlStep(insertIndex, stepType);
            // Every inserted step reports its changes to this generator; InitProfileSpecificValues
            // unhooks the reference step while it sets that step's offset.
            step.NodeChanged += new AcquisitionNodeChangedEventHandler(this.OnSequenceStepNodeChanged);
            return step;
        }

        /// <summary>
        /// Add SequenceControlStepBlockLink to step array
        /// </summary>
        /// <param name="controlBlock">containing control block</param>
        /// <returns>
        /// new SequenceControlStepBlockLink
        /// </returns>
        /// <remarks>
        /// Not supported by the file generator.
        /// </remarks>
        public override SequenceControlStepBlockLink AddSequenceControlStepBlockLink(SequenceControlBlock controlBlock)
        {
            throw new ParameterValueInvalidException("Not supported method");
        }

        /// <summary>
        /// Add SequenceControlStepRunScript to step array
        /// </summary>
        /// <returns>
        /// new SequenceControlStepRunScript
        /// </returns>
        /// <remarks>
        /// Not supported by the file generator.
        /// </remarks>
        public override SequenceControlStepRunScript AddSequenceControlStepRunScript()
        {
            throw new ParameterValueInvalidException("Not supported method");
        }

        /// <summary>
        /// Init profile specific values
        /// </summary>
        protected override void InitProfileSpecificValues()
        {
            // Fired before the status check, so the reference channel is updated even when the
            // method then returns early on a warning.
            ReferenceValueChannel.FireNodeChange(ConfigurationActions.Configured);

            // With a warning or error there may be no usable file, so the value lists are left
            // untouched.
            if (ConfigurationStatusType >= StatusType.STATUS_WARNING)
            {
                return;
            }
            _lowerToleranceValues.Clear();
            _upperToleranceValues.Clear();

            // When internalFileUsed is set, the path or index has changed, so time and reference
            // values are read again from the file. The flag is reset only on success; on failure
            // the caller's finally clears it.
            if (internalFileUsed)
            {
                _timeValues.Clear();
                _referenceValues.Clear();
                if (!GetFilesReferenceValues())
                {
                    return;
                }

                internalFileUsed = false;
            }
            else
            {
                // Otherwise the reference values are reused and only the bands are rebuilt, unless
                // nothing has been loaded yet.
                if (_referenceValues.Count == 0 || _timeValues.Count == 0)
                {
                    // GetFilesReferenceValues appends the tolerance bands itself, so they are
                    // cleared here and the loop below builds one band per value. That loop also
                    // runs after a fresh load.
                    if (!GetFilesReferenceValues())
                    {
                        return;
                    }
                    _lowerToleranceValues.Clear();
                    _upperToleranceValues.Clear();
                }

                foreach (double referenceValue in _referenceValues)
                {
                    double value = (double)referenceValue;
                    switch (ToleranceMode)
                    {
                        case ProfileToleranceMode.Fixed:
                            _lowerToleranceValues.Add(value - ToleranceLowerFixed);
                            _upperToleranceValues.Add(value + ToleranceUpperFixed);
                            break;
                        case ProfileToleranceMode.Percentual:
                            // Percent bands scale with the value, for example value 10 and lower
                            // percent 0.1 give a lower bound of 9; for a negative value, lower and
                            // upper swap sides.
                            _lowerToleranceValues.Add(value - (value * ToleranceLowerPercent));
                            _upperToleranceValues.Add(value + (value * ToleranceUpperPercent));
                            break;
                    }
                }
            }

            // Adds up the offsets of every step except the reference step, and finds that step's
            // position; if no reference step is found, index stays at the end of the list.
            double offset = 0;
            SequenceControlStepReferenceValue refStep = null;
            int index = SequenceControlStepArray.GetChildCount();

            for (int i = 0; i < SequenceControlStepArray.GetChildCount(); i++)
            {
                var node = SequenceControlStepArray.ChildList[i];

                SequenceControlStep step = node as SequenceControlStep;
                if (step == null)
                {
                    continue;
                }

                if (step is SequenceControlStepReferenceValue)
                {
                    refStep = ((SequenceControlStepReferenceValue)step);
                    index = i;
                }
                else
                {
                    offset += step.TimeOffset;
                }
            }

            // With no reference step, one is added at the end. internalFileUsed lets it pass the
            // type check in InsertSequenceControlStep.
            if (refStep == null)
            {
                internalFileUsed = true;
                refStep = (SequenceControlStepReferenceValue)InsertSequenceControlStep(index, StepType.ReferenceValue);
                refStep.StepValue = "0";
            }
            else
            {
                // An existing reference step is moved to the last position, so it always runs
                // after every other step.
                SequenceControlStepArray.ChildList.RemoveAt(index);
                index = SequenceControlStepArray.GetChildCount();
                SequenceControlStepArray.ChildList.Insert(index, refStep);
            }

            // The last time stamp is the length of the file signal. An empty TimeValues list would
            // throw here.
            double timeOnFile = TimeValues[TimeValues.Count - 1];

            // Unhooked while the offset is set, so the generator's own change is not handled as a
            // user edit of the step.
            refStep.NodeChanged -= new AcquisitionNodeChangedEventHandler(this.OnSequenceStepNodeChanged);
            try
            {
                // If the reference step is alone, it covers the whole file; otherwise it takes the
                // file time left after the other steps, but never less than 0. For example, file
                // 10 s and other steps 4 s give 6 s.
                if (SequenceControlStepArray.GetChildCount() == 1)
                {
                    refStep.TimeOffset = timeOnFile;
                }
                else if (timeOnFile > offset)
                {
                    refStep.TimeOffset = timeOnFile - offset;
                }
                else
                {
                    refStep.TimeOffset = 0;
                }
            }
            finally
            {
                refStep.NodeChanged += new AcquisitionNodeChangedEventHandler(this.OnSequenceStepNodeChanged);
            }
        }

        /// <summary>
        /// Get reference values from signal file and so from the file fgen
        /// </summary>
        /// <returns>whether it was succesfull</returns>
        private bool GetFilesReferenceValues()
        {
            double time = 0;

            // The file is imported again on each call; the data pool is not kept.
            DataPool.DataPool fileData = FunctionGeneratorFile.ImportDataFiles(ExistingSignalFile, FileFilterId, FunctionGeneratorFile.SupportedImports);
            DataObject data = fileData.GetNumericDataObject(SignalIndex);

            INumericVector dataVector = data as INumericVector;
            if (dataVector == null)
            {
                return false;
            }

            int sampleCount = dataVector.Count;

            double sampleRate = TimeRangeTool.GetSampleRateOfNumericObject(data);
            // A NaN sample rate or an empty vector leaves the lists as they were and reports
            // failure.
            if (double.IsNaN(sampleRate) || sampleCount == 0)
            {
                return false;
            }

            // length of signal
            double signalLength = sampleCount / sampleRate;

            // cycle time
            double cycletime = (1 / sampleRate);

            // The step is the longer of the file period and the time channel period, so the replay
            // never samples faster than the time channel. For example, a file at 1000 Hz and a
            // channel at 100 Hz give a step of 0.01 s.
            if (sampleRate > TimeChannel.SampleRate)
            {
                cycletime = 1 / TimeChannel.SampleRate;
            }

            // The working frequency is the lower of the two rates.
            this.FunctionGeneratorFile.WorkingFrequency = TimeChannel.SampleRate;
            if (sampleRate < TimeChannel.SampleRate)
            {
                this.FunctionGeneratorFile.WorkingFrequency = sampleRate;
            }

            // actual sample index 
            int index = 0;
            // Each pass maps time to a file sample index by truncation. For example, at time 0.01
            // s and a file rate of 1000 Hz the index is 10, so with a slower time channel the
            // signal is decimated.
            while (time < signalLength && index < dataVector.Count)
            {
                _timeValues.Add(time);

                double value = dataVector[index];//floats
                _referenceValues.Add(value);

                switch (ToleranceMode)
                {
                    case ProfileToleranceMode.Fixed:
                        _lowerToleranceValues.Add(((double)value) - ToleranceLowerFixed);
                        _upperToleranceValues.Add(((double)value) + ToleranceUpperFixed);
                        break;
                    case ProfileToleranceMode.Percentual:
                        _lowerToleranceValues.Add(((double)value) - ((double)value * ToleranceLowerPercent));
                        _upperToleranceValues.Add(((double)value) + ((double)value * ToleranceUpperPercent));
                        break;
                }

                time += cycletime;
                index = (int)(time * sampleRate);
            }
            return true;
        }

        #region Implementation of IFunctionGeneratorFile

        private FunctionGeneratorFile FunctionGeneratorFile { get { return (FunctionGeneratorFile)FileGenerator; } }

        /// <summary>
        /// File name and path to use file based profile
        /// </summary>
        public string ExistingSignalFile
        {
            get
            {
                // Returns the stored path, or a fallback file found under the StorageData
                // category. The result can be empty.
                return ExternalFile.GetFallbackFile(FunctionGeneratorFile.SignalFilePath, "StorageData");
            }
        }

        /// <summary>
        /// GetExternalFiles
        /// </summary>
        /// <param name="fileNameList">List to return file</param>
        public override void GetExternalFiles(List<ExternalFile> fileNameList)
        {
            base.GetExternalFiles(fileNameList);
            if (!string.IsNullOrEmpty(ExistingSignalFile))
            {
                fileNameList.Add(new ExternalFile(ExistingSignalFile, "StorageData"));
            }
        }

        /// <summary>
        /// DataGroupAndChannelName
        /// </summary>
        public string DataGroupAndChannelName
        {
            get { return FunctionGeneratorFile.DataGroupAndChannelName; }
        }

        /// <summary>
        ///     File name and path to use file based profile
        /// </summary>
        public string SignalFilePath
        {
            get
            {
                return FunctionGeneratorFile.SignalFilePath;
            }
            set
            {
                // Status is refreshed even when the path does not change; values reload only when
                // it does.
                string oldSignalPath = FunctionGeneratorFile.SignalFilePath;

                FunctionGeneratorFile.SignalFilePath = value;
                SetStatusMessages(null);

                if (oldSignalPath == FunctionGeneratorFile.SignalFilePath)
                {
                    return;
                }

                bool recorderActiveBefore = ScriptRecorder.RecorderActive;
                try
                {
                    // Recording is switched off during the reload so the generated step edits are
                    // not written into the script; the previous recorder state is restored in the
                    // finally block.
                    ScriptRecorder.RecorderActive = false;
                    internalFileUsed = true;
                    InitProfileSpecificValues();
                }
                finally
                {
                    internalFileUsed = false;
                    ScriptRecorder.RecorderActive = recorderActiveBefore;
                }
            }
        }

        /// <summary>
        /// Name of the signal in the signal file
        /// </summary>
        public string SignalName
        {
            get
            {
                return FunctionGeneratorFile.SignalName;
            }
            set
            {
                FunctionGeneratorFile.SignalName = value;
            }
        }

        /// <summary>
        /// Name of data group in the signal file
        /// </summary>
        public string SignalDataGroup
        {
            get
            {
                return FunctionGeneratorFile.SignalDataGroup;
            }
            set
            {
                FunctionGeneratorFile.SignalDataGroup = value;
            }
        }

        /// <summary>
        /// File Filter Unique Id
        /// </summary>
        public string FileFilterId
        {
            get
            {
                return FunctionGeneratorFile.FileFilterId;
            }
            set
            {
                FunctionGeneratorFile.FileFilterId = value;
            }
        }

        /// <summary>
        /// Index of the signal in the signal file
        /// </summary>
        public int SignalIndex
        {
            get
            {
                return FunctionGeneratorFile.SignalIndex;
            }
            set
            {
                // Same pattern as SignalFilePath: status always refreshes, and values reload only
                // on a real change. The script recorder is not paused here.
                int oldValue = FunctionGeneratorFile.SignalIndex;
                FunctionGeneratorFile.SignalIndex = value;
                SetStatusMessages(null);

                if (oldValue == FunctionGeneratorFile.SignalIndex)
                {
                    return;
                }

                try
                {
                    internalFileUsed = true;
                    InitProfileSpecificValues();
                }
                finally
                {
                    internalFileUsed = false;
                }
            }
        }

        /// <summary>
        ///     Set name of data group and channel in the signal file
        /// </summary>
        /// <param name="filterName"></param>
        /// <param name="filename"></param>
        public void SetFileFilterName(string filterName, string filename)
        {
            FunctionGeneratorFile.SetFileFilterName(filterName, filename);
        }

        #endregion

        #region Implementation of IMacroRecording
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;
        /// <summary>
        /// properties of IMacroRecording
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> KnownProperties
        {
            get
            {
                // Built once and shared by all instances through static fields. The lazy setup has
                // no lock.
                if (commandListInited == false)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties)
                                   {
                                       {"signalParameterName", "ReferenceSignalName" },
                                       {"signalParameterDataGroup", "ReferenceSignalDataGroup" },
                                       // due to compatibility with the old script it has to be possible to set a signalFile 
                                       // without a signalName/signalDataGroup so the name is later detected
                                       {"signalParameterFilePath", "" },
                                   };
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
                int index = GetChildIndex((ProfileGeneratorConfiguration)parentConfiguration, this);
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        returnValue = ((IMacroRecording)parentConfiguration).HierarchieToScriptCode();
                        // An empty parent path gives an empty result, which means no script path.
                        if (returnValue.Length > 0)
                        {
                            returnValue += ".FileBasedProfileGenerators.Item(" + index + ")";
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
            string returnValue = string.Empty;
            // Unknown commands give an empty string, which means nothing is recorded.
            switch (command)
            {
                case "AddSequenceControlStepSetChannel":
                    returnValue = "Set x = " + hier + ".AddProfileGeneratorStepSetChannel()";
                    break;

                case "AddSequenceControlStepCheckChannel":
                    returnValue = "Set x = " + hier + ".AddProfileGeneratorStepCheckChannel()";
                    break;
                case "DeleteSequenceControlStep":
                    returnValue = "Call " + hier + ".DeleteProfileGeneratorStep(" + ((SequenceControlStep)parameter[0]).HierarchieToScriptCode() + ")";
                    break;
            }
            return returnValue;
        }
        #endregion //Implementation of IMacroRecording
    }
}
