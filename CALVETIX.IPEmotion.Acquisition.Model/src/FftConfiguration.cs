/*
 * Keeps the list of FFT nodes under the acquisition configuration and the spectra each of them
 * holds. New FFTs are read from an Fft.xml template, placed at a given index, named with the first
 * free "<FFT>-n" number and made the only selected item. Add and delete are each recorded as one
 * script command, which CommandToVBScriptCode later turns into VBScript text. The pasteAction flag
 * is set only while EditPaste runs, so InsertNewFft then skips building status messages. The
 * static commands dictionary is built once and shared by every instance.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System;
    using System.Collections;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.IPEmotion.Acquisition.MalApiEx;
    using CALVETIX.IPEmotion.Project.Model;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Base.UndoRedo;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.SensorDatabase;
    using CALVETIX.Shared.Types;

    public class FftConfiguration : AcquisitionNode
    {
        /// <summary>
        /// True only between the start and end of EditPaste; the finally block there resets it even
        /// if the paste throws.
        /// </summary>
        private bool pasteAction = false;
        /// <summary>
        /// Built lazily by KnownProperties and shared by all instances, together with
        /// commandListInited.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> commands;
        private static bool commandListInited = false;

        public IList FftArray
        {
            get
            {
                return childList;
            }
        }

        /// <summary>
        /// Builds a new flat list on each call, walking each Fft in child order and appending its
        /// spectra in their own order.
        /// </summary>
        public IList SpectrumArray
        {
            get
            {
                IList specturList = new System.Collections.Generic.List<Spectrum>();
                foreach (Fft fft in FftArray)
                    foreach (Spectrum spectr in fft.SpectrumArray)
                        specturList.Add(spectr);
                return specturList;
            }
        }

        public Fft AddNewFft()
        {
            return InsertNewFft(childList.Count);
        }

        /// <summary>
        /// Returns null without changing anything when the template file is missing.
        /// </summary>
        public Fft InsertNewFft(int insertIndex)
        {
            string defaultMeasurementPath = ApplicationSettings.TemplatePath + @"Fft.xml";

            if (!System.IO.File.Exists(defaultMeasurementPath))
            {
                return null;
            }

            XmlModelReader reader = new XmlModelReader(defaultMeasurementPath, AcquisitionConfiguration.ModelVersion);
            Fft fft = (Fft)reader.Read(AcquisitionConfiguration.Factory);

            // The recorder is switched off while the node is set up, so the name and selection
            // writes below are not recorded; the finally block restores the earlier state even if
            // setup throws.
            bool scriptRecorderActive = ScriptRecorder.RecorderActive;
            try
            {
                ScriptRecorder.RecorderActive = false;
                fft.InitId(this.documentIdServer);
                fft.Selected = true;

                fft.Parent = this;

                // The new Fft is not a child yet, so this loop and the spectrum loop clear the
                // selection of every other item only, leaving the new node as the single selected
                // one.
                foreach (Fft singleFft in this.FftArray)
                {
                    singleFft.Selected = false;
                }

                foreach (Spectrum spectrum in this.SpectrumArray)
                {
                    spectrum.Selected = false;
                }

                // The node is inserted before it is named, so the search below also compares
                // against the name the new node brought from the template.
                this.InsertChildAt(insertIndex, fft);

                // Tries suffixes from 1 upward and keeps the first name no child already uses;
                // with "<FFT>-1" and "<FFT>-2" taken, the loop tries 1, then 2, and picks 3.
                int count = 1;
                string numberedFftName;
                do
                {
                    numberedFftName = string.Format("{0}-{1}", Properties.Resources.FFT, count++);
                }
                while (FindFft(numberedFftName) != null);

                fft.Name = numberedFftName;
                if (!pasteAction)
                {
                    fft.SetStatusMessages();
                }

                fft.FireNodeChange(ConfigurationActions.Created);
            }
            finally
            {
                ScriptRecorder.RecorderActive = scriptRecorderActive;
            }

            // Recorded after the recorder state is restored, so a script sees one AddNewFft step,
            // not the individual property writes.
            object[] parameter = new object[] { fft };
            this.RecordCommand("AddNewFft", parameter);
            return fft;
        }

        /// <summary>
        /// Removes the Fft only when it is this exact instance; an unknown or null argument leaves
        /// the list unchanged and records nothing.
        /// </summary>
        public void DeleteFft(Fft deleteFft)
        {
            for (int i = 0; i < FftArray.Count; i++)
            {
                Fft node = (Fft)FftArray[i];
                if (deleteFft == node)
                {
                    // The command is recorded before removal, while the node is still a child of
                    // this configuration.
                    object[] parameter = new object[] { node };
                    RecordCommand("DeleteFft", parameter);

                    deleteFft.FireNodeChange(ConfigurationActions.Deleted);
                    this.RemoveChildAt(i);
                    FireNodeChange(ConfigurationActions.Deleted);
                    // A node whose status was not OK also triggers StatusChanged, so status shown
                    // for the parent can be refreshed.
                    if (deleteFft.ConfigurationStatusType != StatusType.STATUS_OK)
                    {
                        FireNodeChange(ConfigurationActions.StatusChanged);
                    }

                    // After a delete, the configuration node itself becomes selected.
                    this.Selected = true;
                    break;
                }
            }
        }

        public System.Collections.Generic.List<Fft> GetSelectedFfts()
        {
            System.Collections.Generic.List<Fft> selectedFfts = new System.Collections.Generic.List<Fft>();

            IParamObjectList fftList = this.GetChildListWithType(typeof(Fft), false);
            foreach (Fft fft in fftList)
            {
                if (fft.Selected)
                {
                    selectedFfts.Add(fft);
                }
            }

            return selectedFfts;
        }

        public FftConfiguration()
        {
        }

        public FftConfiguration(IDServer idServer)
            : base(idServer)
        {
        }

        /// <summary>
        /// Pasting is refused while acquisition runs; otherwise only FFT sources are accepted.
        /// </summary>
        public override bool CanPaste(GroupType group)
        {
            if (Configuration.IsAcquisitionRunning())
            {
                return false;
            }

            return (group == GroupType.Fft);
        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            try
            {
                GroupType sourceType = sourceNode.GetGroup();
                if (sourceType == GroupType.Fft)
                {
                    this.Selected = false;
                    pasteAction = true;
                    Fft newFft = InsertNewFft(insertIndex);
                    newFft.EditPaste(sourceNode, -1);
                    newFft.Selected = true;
                }
            }
            finally
            {
                pasteAction = false;
            }
        }

        public override void EditClear()
        {
            // Runs from the last index down, because each DeleteFft call removes one child and
            // shifts the items after it.
            for (int i = childList.Count - 1; i >= 0; i--)
            {
                DeleteFft(childList[i] as Fft);
            }
        }

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_FFT_CONFIGURATION; }
        }

        public override string Name
        {
            get { return Properties.Resources.FFT_CONFIGURATION; }
        }

        /// <summary>
        /// Selection is read with a default of false and written through UpdateWithoutUndo instead
        /// of the SetOrAddValue path.
        /// </summary>
        public override bool Selected
        {
            get { return (bool)GetValue("selected", false); }
            set { this.UpdateWithoutUndo("selected", value); }
        }

        public override bool CanDelete()
        {
            return false;
        }

        public override int ShownInSetupTree()
        {
            return 12;
        }

        private Fft FindFft(string name)
        {
            foreach (Fft node in this.FftArray)
            {
                if (string.Compare(name, node.Name) == 0)
                {
                    return node;
                }
            }

            return null;
        }

        public void GetGlobalSpectrums(IList channelList)
        {
            foreach (Spectrum spectrum in SpectrumArray)
            {
                channelList.Add(spectrum);
            }
        }

        /// <summary>
        /// After undo or redo, at most one Fft stays selected, namely the first selected one in
        /// child order. The configuration node is selected only when it has no Fft children or none
        /// of them is selected.
        /// </summary>
        public override void NotifyUndoRedo(ICommand command)
        {
            FireNodeChange(ConfigurationActions.OnlineView);
            base.NotifyUndoRedo(command);

            if (FftArray.Count == 0)
            {
                this.Selected = true;
                return;
            }

            bool selectedFound = false;
            foreach (Fft fft in FftArray)
            {
                if (fft.Selected && !selectedFound)
                {
                    selectedFound = true;
                }
                else if (fft.Selected)
                {
                    fft.Selected = false;
                }
            }

            this.Selected = !selectedFound;
        }

        #region Script Support
        /// <summary>
        /// The dictionary holds a single "name" entry and is created on first access only.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new System.Collections.Generic.Dictionary<string, string>();
                    commands.Add("name", "");
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// For VBScript the result is the parent's path plus ".FftConfiguration"; it stays empty
        /// without a parent, when the parent path is empty, or for any other language.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string code = string.Empty;
            IParamObject parentObject = Parent;
            if (parentObject != null)
            {
                ScriptLanguage scriptLanguage = ScriptRecorder.Language;
                switch (scriptLanguage)
                {
                    case ScriptLanguage.VBScript:
                        {
                            code = ((IMacroRecording)parentObject).HierarchieToScriptCode();
                            if (code.Length > 0)
                            {
                                code += ".FftConfiguration";
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return code;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string code = string.Empty;

            switch (command)
            {
                case "AddNewFft":
                    // The name is quoted for VBScript by doubling each quote, so a name of My"Fft
                    // becomes "My""Fft"; a null name is written as an empty string.
                    code = "Set x = " + hier + ".AddNewFft()\r\nx.Name = \"" + (((Fft)parameter[0]).Name ?? string.Empty).Replace("\"", "\"\"") + "\"";
                    break;
                case "DeleteFft":
                    code = "Call " + hier + ".DeleteFft(" + ((Fft)parameter[0]).HierarchieToScriptCode() + ")";
                    break;
                default:
                    break;
            }

            return code;
        }
        #endregion
    }
}
