/*
 * Holds the profile generators as child nodes and manages their lifetime. New generators are read
 * from XML template files, inserted at a given index, given a unique name and marked as selected.
 * Deletion removes a generator's channels from the configuration and fires the change events. In
 * both paths, one script command is recorded while the recorder is switched off for the internal
 * changes and then restored. Paste and clear use the same insert and delete paths. Undo and redo
 * notices are passed on to the affected control node. The VBScript members give the path and
 * command text for this container.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.License;


namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ProfileGeneratorConfiguration : AcquisitionNode
    {
        #region state

        /// <summary>
        /// Returns the childList object itself, so changes through this property change the
        /// children directly.
        /// </summary>
        public ArrayList ProfileGeneratorArray { get { return childList; } }

        public ProfileGeneratorBase AddNewProfileGenerator(ProfileGeneratorType profileType)
        {
            return InsertNewProfileGenerator(childList.Count, profileType);
        }

        /// <summary>
        /// Matching is by reference, and the return after the first match removes at most one
        /// entry. If nothing matches, nothing is recorded or removed. The command is recorded while
        /// the generator is still a child and before the recorder is turned off, so the script gets
        /// a single delete line. The finally block restores the recorder's previous state even if
        /// an exception is thrown.
        /// </summary>
        public void DeleteProfileGenerator(ProfileGeneratorBase deletedProfileGenerator)
        {
            foreach (ProfileGeneratorBase profileGenerator in ProfileGeneratorArray.OfType<ProfileGeneratorBase>().Where(profileGenerator => deletedProfileGenerator == profileGenerator))
            {
                bool recording = ScriptRecorder.RecorderActive;
                try
                {
                    object[] parameter = { profileGenerator };
                    RecordCommand("DeleteProfileGenerator", parameter);
                    ScriptRecorder.RecorderActive = false;

                    profileGenerator.ResetEvents();

                    foreach (Channel channel in deletedProfileGenerator.ChildList.OfType<Channel>())
                    {
                        // Without a Configuration, the channels are neither removed nor notified.
                        if (this.Configuration != null)
                        {
                            this.Configuration.RemoveVariable(channel);
                            channel.FireNodeChange(ConfigurationActions.Deleted);
                        }
                    }
                    deletedProfileGenerator.FireNodeChange(ConfigurationActions.Deleted);

                    RemoveChild(profileGenerator);

                    Selected = true;
                    FireNodeChange(ConfigurationActions.Deleted);
                    // The extra StatusChanged notice is fired only when the removed generator was
                    // at error level or worse.
                    if (deletedProfileGenerator.ConfigurationStatusType >= StatusType.STATUS_ERROR)
                        FireNodeChange(ConfigurationActions.StatusChanged);
                }
                finally
                {
                    ScriptRecorder.RecorderActive = recording;
                }

                return;
            }
        }

        #endregion


        #region state machine

        public ProfileGeneratorConfiguration()
        {
        }

        public ProfileGeneratorConfiguration(IDServer idServer) : base(idServer)
        {
        }

        #endregion


        #region user interface support

        /// <summary>
        /// Nothing can be pasted while acquisition is running. Only profile generator nodes are
        /// accepted, and Configuration must be non-null here.
        /// </summary>
        public override bool CanPaste(GroupType group)
        {
            if (Configuration.IsAcquisitionRunning())
                return false;

            return group == GroupType.ProfileGenerator;
        }

        /// <summary>
        /// Creates a new generator of the source's profile type from its template at insertIndex,
        /// then copies the source content into it. If the source is not a generator or the template
        /// is missing, the method returns without doing anything.
        /// </summary>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            GroupType group = sourceNode.GetGroup();
            switch (group)
            {
                case GroupType.ProfileGenerator:
                    Model.ProfileGeneratorBase toolSetup = sourceNode as Model.ProfileGeneratorBase;
                    if (toolSetup == null)
                        return;

                    Model.ProfileGeneratorBase newToolSetup;
                    newToolSetup = InsertNewProfileGenerator(insertIndex, toolSetup.ProfileType);
                    if (newToolSetup == null)
                        return;
                    newToolSetup.EditPaste(sourceNode, -1);

                    newToolSetup.Selected = true;
                    break;
            }
        }

        public override void EditClear()
        {
            // Runs backwards because each delete removes an entry from childList; a forward loop
            // would skip the element after each removed one. Each delete is recorded on its own.
            for (int i = childList.Count - 1; i >= 0; i--)
            {
                DeleteProfileGenerator(childList[i] as ProfileGeneratorBase);
            }
        }

        #endregion


        #region meta data

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TPE_PROFILE_GENERATOR_CONFIGURATION; }
        }

        public override string Name
        {
            get { return Properties.Resources.PROFILE_GENERATOR_CONFIGURATION; }
        }

        public override bool CanDelete()
        {
            return false;
        }

        /// <summary>
        /// Returns -1 when the license lacks instrumentation and control; otherwise returns 41.
        /// </summary>
        public override int ShownInSetupTree()
        {
            if (!IPEmotionLicense.InstrumentationAndControl)
                return -1;
            return 41;
        }

        #endregion


        #region static factory

        /// <summary>
        /// Unknown types and missing template files return null before anything is inserted or
        /// recorded. The template is read with the current model version and factory, then given
        /// IDs from this document's ID server.
        /// </summary>
        public ProfileGeneratorBase InsertNewProfileGenerator(int insertIndex, ProfileGeneratorType type)
        {
            string fileName;
            string newName;
            switch (type)
            {
                case ProfileGeneratorType.Step:
                    fileName = "ProfileGenerator.xml";
                    newName = Properties.Resources.PROFILE_GENERATOR;
                    break;
                case ProfileGeneratorType.File:
                    fileName = "ProfileGeneratorFile.xml";
                    newName = Properties.Resources.PROFILE_GENERATOR_FILE;
                    break;
                default:
                    return null;
            }

            fileName = ApplicationSettings.TemplatePath + fileName;
            if (!File.Exists(fileName))
                return null;

            XmlModelReader reader = new XmlModelReader(fileName, AcquisitionConfiguration.ModelVersion);
            ProfileGeneratorBase newGenerator = (ProfileGeneratorBase)reader.Read(AcquisitionConfiguration.Factory);

            bool recording = ScriptRecorder.RecorderActive;
            try
            {
                ScriptRecorder.RecorderActive = false;

                newGenerator.InitId(documentIdServer);
                Selected = false;
                newGenerator.Selected = true;
                newGenerator.Parent = this;
                // This runs before InsertChildAt, so the new generator is not yet in the list and
                // stays the only selected one.
                foreach (ProfileGeneratorBase profile in ProfileGeneratorArray)
                    profile.Selected = false;

                InsertChildAt(insertIndex, newGenerator);

                // Find valid name
                int cnt = 1;
                string name;
                // Tries suffixes 1, 2, 3 and so on until no generator has that name. Example: with
                // N-1 and N-3 present, the new one is named N-2.
                do
                {
                    name = String.Format("{0}-{1}", newName, cnt++);
                }
                while (FindProfileGenerator(name) != null);
                newGenerator.Name = name;
                // Template names of the triggers, formulas and tolerance formulas get "-" plus the
                // generator name appended. The reference value channel takes the generator name
                // itself. Both tolerance limits start inactive.
                newGenerator.TriggerStart.Name = newGenerator.TriggerStart.Name + "-" + newGenerator.Name;
                newGenerator.TriggerStop.Name = newGenerator.TriggerStop.Name + "-" + newGenerator.Name;
                newGenerator.TriggerHold.Name = newGenerator.TriggerHold.Name + "-" + newGenerator.Name;
                newGenerator.ViolationCountFormula.Name = newGenerator.ViolationCountFormula.Name + "-" + newGenerator.Name;
                newGenerator.ViolationTimeFormula.Name = newGenerator.ViolationTimeFormula.Name + "-" + newGenerator.Name;
                newGenerator.ReferenceValueChannel.Name = newGenerator.Name;
                newGenerator.ToleranceLowerFormula.Name = newGenerator.ToleranceLowerFormula.Name + "-" + newGenerator.Name;
                newGenerator.ToleranceUpperFormula.Name = newGenerator.ToleranceUpperFormula.Name + "-" + newGenerator.Name;
                newGenerator.ToleranceLowerLimit.Active = false;
                newGenerator.ToleranceUpperLimit.Active = false;
                newGenerator.SetStatusMessages(null);

                newGenerator.FireNodeChange(ConfigurationActions.Created);
            }
            finally
            {
                ScriptRecorder.RecorderActive = recording;
            }

            // Recorded after the recorder is restored, so only this one add command is scripted
            // and the setup steps are not.
            object[] param = { newGenerator };
            RecordCommand("AddNewProfileGenerator", param);

            return newGenerator;
        }

        object FindProfileGenerator(string name)
        {
            // Uses String.Compare, which is case-sensitive and culture-based; returns null when no
            // name matches.
            return ProfileGeneratorArray.Cast<ProfileGeneratorBase>().FirstOrDefault(generator => String.Compare(name, generator.Name) == 0);
        }

        #endregion


        #region undo / redo handling

        /// <summary>
        /// OnlineView is fired before the base handling. Collection-type commands stop after the
        /// base call; otherwise the command goes on to its source object when that object is a
        /// ControlNode.
        /// </summary>
        public override void NotifyUndoRedo(ICommand command)
        {
            FireNodeChange(ConfigurationActions.OnlineView);

            base.NotifyUndoRedo(command);

            if (command.GetActionType() == CommandActionType.Collection)
                return;

            ControlNode node = command.GetSourceObject() as ControlNode;
            if (node == null)
                return;

            node.NotifyUndoRedo(command);
        }

        #endregion


        #region support for macro scripting

        /// <summary>
        /// This static cache belongs to this class only, separate from ProfileGenerator's. It is
        /// built once and holds just the "name" entry.
        /// </summary>
        static Dictionary<string, string> commands;
        static bool commandListInited;
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Construct one time only.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("name", "");
                    commandListInited = true;
                }

                return commands;
            }
        }

        /// <summary>
        /// Appends the fixed member name to the parent's VBScript path. Gives an empty string when
        /// there is no IMacroRecording parent, the language is not VBScript or the parent path is
        /// empty.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string objCode = String.Empty;

            IMacroRecording parentNode = Parent as IMacroRecording;
            if (parentNode != null)
            {
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        objCode = parentNode.HierarchieToScriptCode();
                        if (objCode.Length != 0)
                            objCode += ".ProfileGeneratorConfiguration";
                        break;
                }
            }

            return objCode;
        }

        /// <summary>
        /// File-based generators map to the file-specific script calls and every other type maps to
        /// the plain ones. For delete, the generator's own script path is passed as the argument.
        /// An unknown command gives an empty string.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string code = string.Empty;
            switch (command)
            {
                case "AddNewProfileGenerator":
                    if (((ProfileGeneratorBase)parameter[0]).ProfileType == ProfileGeneratorType.File)
                        code = ("Set x = " + hier + ".CreateFileBasedProfileGenerator()");
                    else
                        code = ("Set x = " + hier + ".CreateProfileGenerator()");
                    break;

                case "DeleteProfileGenerator":
                    if (((ProfileGeneratorBase)parameter[0]).ProfileType == ProfileGeneratorType.File)
                        code = ("Call " + hier + ".DeleteFileBasedProfileGenerator(" + ((ProfileGeneratorBase)parameter[0]).HierarchieToScriptCode() + ")");
                    else
                        code = ("Call " + hier + ".DeleteProfileGenerator(" + ((ProfileGeneratorBase)parameter[0]).HierarchieToScriptCode() + ")");
                    break;
            }

            return code;
        }

        #endregion
    }
}
