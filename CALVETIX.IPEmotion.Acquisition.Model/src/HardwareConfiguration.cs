/*
 * Holds one MalConfiguration child per plug-in type, and most lookups match children by TypeId
 * without regard to case. The node keeps an online rate setting and imports a system from an ISF
 * file, plain or zipped, optionally together with a workspace ibf file. Sync merges a plug-in's
 * connection list into the children, and paste and compare pair children by TypeId. The node also
 * tracks which child is selected. Some members read childList directly and others go through
 * MalConfigurationArray, which returns that same list. For scripting, onlineRate is mapped to
 * OnlineRate, and recorded ImportSystemFromIsf calls become a VBScript line under the
 * ".HardwareConfiguration" path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Ionic.Zip;

using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class HardwareConfiguration : AcquisitionNode
    {
        #region Private Constants

        /// <summary>
        /// Bounds for OnlineRate: the minimum is exclusive, while the maximum is inclusive and also
        /// serves as the default.
        /// </summary>
        private const double ONLINE_RATE_MIN = 0.01;
        private const double ONLINE_RATE_MAX = 100;

        #endregion Private Constants

        #region Private Properties

        /// <summary>
        /// Built on the first read of KnownProperties; commandListInited, not a null check, marks
        /// it as filled.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited;

        #endregion Private Properties

        #region Public Properties

        public double OnlineRate
        {
            // Falls back to 100 when no rate is stored.
            get { return (double)GetValue("onlineRate", ONLINE_RATE_MAX); }
            set
            {
                if (value == OnlineRate)
                    return;

                // With these checks, 0.01 itself throws, 0.02 passes, 100 passes and 100.1 throws.
                if (value <= ONLINE_RATE_MIN)
                    throw new ParameterValueInvalidException(string.Format(Resources.MIN_VALUE, ONLINE_RATE_MIN));
                if (value > ONLINE_RATE_MAX)
                    throw new ParameterValueInvalidException(string.Format(Resources.MAX_VALUE, ONLINE_RATE_MAX));

                // The value is stored through the recordable setter first, and then a
                // ConfiguredRtInit change is raised.
                SetOrAddRecordableValue("onlineRate", value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Returns the child list itself, so Insert and Add through this property change the node's
        /// children directly.
        /// </summary>
        public IList MalConfigurationArray => childList;

        public MalConfiguration SelectedMalConfiguration => GetSelectedMalConfiguration();

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Reads the file here only to learn the system's TypeId. The first configuration whose
        /// template knows that type then performs the actual import from the same file name.
        /// Returns null if the reader yields nothing.
        /// </summary>
        public MalSystem ImportSystemFromIsf(string fileName, bool complete)
        {
            try
            {
                XmlModelReader reader;

                string ibfFilePathWorkspace = string.Empty;
                // A zip archive must hold an "IPEmotion.isf" entry. It is extracted to a temporary
                // file, parsed, and the file is deleted right after parsing.
                if (ZipFile.IsZipFile(fileName))
                {
                    ZipFile zip = new ZipFile(fileName);
                    zip.Password = "<ZIP_PASSWORD>";

                    ZipEntry entry_isf = zip["IPEmotion.isf"];
                    string tempFile = Path.GetTempFileName();
                    Stream file_isf = File.Create(tempFile);
                    entry_isf.Extract(file_isf);
                    file_isf.Close();
                    reader = new XmlModelReader(tempFile, AcquisitionConfiguration.ModelVersion);
                    File.Delete(tempFile);

                    // With complete set, an optional "IPEmotion.ibf" entry is extracted to a
                    // temporary file that is kept until a matching configuration has finished its
                    // import.
                    if (complete)
                    {
                        ZipEntry entry_ibf = zip["IPEmotion.ibf"];
                        if (entry_ibf != null)
                        {
                            ibfFilePathWorkspace = Path.GetTempFileName();
                            Stream file_ibf = File.Create(ibfFilePathWorkspace);
                            entry_ibf.Extract(file_ibf);
                            file_ibf.Close();
                        }
                    }
                }
                else
                    reader = new XmlModelReader(fileName, AcquisitionConfiguration.ModelVersion);

                // If the file's root is not a MalSystem, the cast throws, and the general catch
                // below turns that into an InvalidOperationException.
                MalSystem importNode = (MalSystem)reader.Read(AcquisitionConfiguration.Factory);

                if (importNode == null)
                    return null;

                foreach (MalConfiguration malConfiguration in MalConfigurationArray)
                {
                    MalTemplateChild templateChild = malConfiguration.MalTemplate.FindTemplateChild(importNode.TypeId);

                    if (templateChild != null && templateChild.Template != null)
                    {
                        // The configuration receives the original file name, whether or not it is
                        // a zip archive.
                        MalSystem resultSystem = malConfiguration.ImportSystemFromIsf(fileName);

                        object[] parameter = new object[] { fileName };
                        // Recorded only after a matching configuration was found and its import
                        // returned.
                        RecordCommand("ImportSystemFromIsf", parameter);

                        // The workspace is opened only on this path, and its temporary file is
                        // removed afterwards.
                        if (!string.IsNullOrEmpty(ibfFilePathWorkspace))
                        {
                            Configuration.ApplicationData.OpenWorkspaceFromIbf(ibfFilePathWorkspace);
                            File.Delete(ibfFilePathWorkspace);
                        }


                        return resultSystem;
                    }
                }
            }
            catch (IncompatibleMalVersionException exception)
            {
                // Version incompatibilities leave as their own exception types; every other
                // exception becomes an InvalidOperationException that carries only its message.
                throw exception;
            }
            catch (IncompatibleVersionException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw new InvalidOperationException(exception.Message);
            }

            // Reached when a system was read but no configuration's template contains its type.
            throw new InvalidOperationException(Resources.NO_SUITABLE_MAL_FOR_SYSTEM_FOUND);
        }

        public override AcquisitionNodeType AcquisitionNodeType => AcquisitionNodeType.NODE_TYPE_HARDWARE_CONFIGURATION;

        public override string Name => Resources.HARDWARE_CONFIGURATION;

        protected override void PatchAfterLoad(int versionNumber)
        {
        }

        /// <summary>
        /// Each source configuration is pasted into the first destination with the same TypeId,
        /// ignoring case. Sources without a match are skipped, and a source node that is not a
        /// HardwareConfiguration does nothing.
        /// </summary>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            HardwareConfiguration hardwareConfiguration = sourceNode as HardwareConfiguration;
            if (hardwareConfiguration == null)
                return;

            foreach (MalConfiguration sourceMalConfiguration in hardwareConfiguration.MalConfigurationArray)
            {
                foreach (MalConfiguration destMalConfiguration in MalConfigurationArray)
                {
                    if (string.Compare(sourceMalConfiguration.TypeId, destMalConfiguration.TypeId, true) == 0)
                    {
                        destMalConfiguration.EditPaste(sourceMalConfiguration, insertIndex);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Pairs children by TypeId, ignoring case. Each pair is compared recursively and the
        /// partner is removed from the compare list, so whatever remains afterwards is reported as
        /// Added. Unpaired local children are reported as Removed. Example: local {A, B} against
        /// {B, C} gives A Removed, B compared, C Added.
        /// </summary>
        public override void CompareNode(IpeMotionNode compareNode, List<NodeDifference> differenceList)
        {
            IParamObjectList MalConfigurationList = GetChildListWithType(typeof(MalConfiguration), false);
            IParamObjectList compareMalConfigurationList = compareNode.GetChildListWithType(typeof(MalConfiguration), false);

            foreach (MalConfiguration malConfiguration in MalConfigurationList)
            {
                MalConfiguration compareMalConfiguration = null;

                foreach (MalConfiguration curCompareMalConfiguration in compareMalConfigurationList)
                {
                    if (string.Compare(malConfiguration.TypeId, curCompareMalConfiguration.TypeId, true) == 0)
                    {
                        malConfiguration.CompareNode(curCompareMalConfiguration, differenceList);
                        compareMalConfiguration = curCompareMalConfiguration;
                        break;
                    }
                }

                if (compareMalConfiguration != null)
                {
                    compareMalConfigurationList.Remove(compareMalConfiguration);
                }
                else
                {
                    NodeDifference diff = new NodeDifference();
                    diff.ObjectId = this.Name;
                    diff.Name = malConfiguration.Name;
                    diff.Difference = DifferenceType.Removed;
                    diff.ComparisonValue = "\"" + malConfiguration.Name + "\" " + Resources.DELETED;
                    differenceList.Add(diff);
                }
            }

            foreach (IpeMotionNode malConfiguration in compareMalConfigurationList)
            {
                NodeDifference diff = new NodeDifference();
                diff.ObjectId = this.Name;
                diff.Name = malConfiguration.Name;
                diff.Difference = DifferenceType.Added;
                diff.ComparisonValue = "\"" + malConfiguration.Name + "\" " + Resources.ADDED;
                differenceList.Add(diff);
            }
        }

        public int MalSystemCount
        {
            // Sums SystemCount over all configurations; the result is 0 when there are none.
            get
            {
                int result = 0;

                foreach (MalConfiguration malConfiguration in MalConfigurationArray)
                {
                    result += malConfiguration.SystemCount;
                }

                return result;
            }
        }

        /// <summary>
        /// True as soon as any configuration has a connection marked active.
        /// </summary>
        public bool IsActivePlugInAvailable()
        {
            foreach (MalConfiguration malConfiguration in MalConfigurationArray)
            {
                if (malConfiguration.MalConnection != null && malConfiguration.MalConnection.Active)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Diese Methode mergt eine Konfiguration in diese Hardware-Konfiguration.
        /// </summary>
        /// <param name="malSetup">Die einzubindende Konfiguration (vom Plugin).</param>
        public void Sync(MalSetup malSetup)
        {
            // For an inactive connection, a matching configuration that still has MalNode
            // descendants keeps them; the descendants and the configuration lose their templates,
            // and the connection is detached. A matching configuration with no MalNode descendants
            // is removed. For an active connection, a missing configuration is created, and then
            // the connection is attached.
            foreach (MalConnection malConnection in malSetup.ConnectionList)
            {
                MalConfiguration destination = FindMalConfiguration(malConnection);
                if (!malConnection.Active)
                {
                    if (destination != null)
                    {
                        IParamObjectList pNodes = destination.GetChildListWithType(typeof(MalNode), true);
                        if (pNodes.Count > 0)
                        {
                            foreach (MalNode pNode in pNodes)
                            {
                                pNode.UnsetTemplate();
                            }

                            destination.MalConnection = null;
                            destination.UnsetTemplate();
                        }
                        else
                            RemoveChild(destination);
                    }
                }
                else
                {
                    if (destination == null)
                    {// neue Mal-Konfiguration hinzufuegen
                        // The new configuration takes its type, model version, name and selection
                        // from the connection.
                        destination = new MalConfiguration(documentIdServer);
                        destination.SetAttribute("typeId", malConnection.TypeId);
                        destination.SetAttribute("versionModel", malConnection.VersionModel);
                        destination.SetOrAddValue("name", malConnection.Name);
                        destination.SetOrAddValue("selected", malConnection.Selected);
                        // AddMalConfiguration inserts into the list directly, so Parent is
                        // assigned separately afterwards.
                        AddMalConfiguration(destination);
                        destination.Parent = this;
                    }
                    destination.MalConnection = malConnection;
                }
            }
        }

        public MalConfiguration FindMalConfiguration(MalConnection mal)
        {
            // Returns the first configuration whose TypeId equals the connection's, ignoring case,
            // or null if there is none.
            foreach (MalConfiguration mc in MalConfigurationArray)
            {
                if (string.Compare(mal.TypeId, mc.TypeId, true) == 0)
                {
                    return mc;
                }
            }

            return null;
        }

        /// <summary>
        /// Keeps the list ordered by TypeId: the new item goes before the first entry that compares
        /// equal or greater, otherwise at the end. Example: A, C plus B gives A, B, C. Unlike the
        /// lookups, this comparison is case-sensitive.
        /// </summary>
        private void AddMalConfiguration(MalConfiguration newMalConfiguration)
        {
            for (int index = 0; index < MalConfigurationArray.Count; index++)
            {
                MalConfiguration malConfiguration = (MalConfiguration)MalConfigurationArray[index];
                if (string.Compare(malConfiguration.TypeId, newMalConfiguration.TypeId) >= 0)
                {
                    MalConfigurationArray.Insert(index, newMalConfiguration);
                    return;
                }
            }

            MalConfigurationArray.Add(newMalConfiguration);
        }

        /// <summary>
        /// Returns -1 when there are no children, otherwise the index of the first selected child,
        /// or 0 when none is selected.
        /// </summary>
        public int GetIndexSelectedMalConfiguration()
        {
            if (this.childList.Count <= 0)
                return -1;

            for (int index = 0; index < this.childList.Count; index++)
            {
                if (((AcquisitionNode)this.childList[index]).Selected == true)
                    return index;
            }

            return 0;
        }

        public MalConfiguration GetSelectedMalConfiguration()
        {
            // A negative index means there are no children, so null is returned.
            int selIndex = GetIndexSelectedMalConfiguration();
            if (selIndex < 0)
                return null;

            return (MalConfiguration)MalConfigurationArray[selIndex];
        }

        /// <summary>
        /// Marks only the child at selectedIndex as selected and copies the same flag to its
        /// connection; an out-of-range index deselects all.
        /// </summary>
        public void SetSelectedMalConfiguration(int selectedIndex)
        {
            for (int index = 0; index < this.childList.Count; index++)
            {
                MalConfiguration malConfiguration = (MalConfiguration)childList[index];
                malConfiguration.Selected = (index == selectedIndex);
                if (malConfiguration.MalConnection != null)
                    malConfiguration.MalConnection.Selected = (index == selectedIndex);
            }
        }

        /// <summary>
        /// Fuegt die system-Node im entsprechenden Mal-Knoten als Child hinzu.
        /// </summary>
        /// <param name="template">Template des Knotens, der hinzugefuegt werden soll.</param>
        public MalNode AddSystem(MalTemplate template)
        {
            // Tries, in list order, each configuration whose template has a child of this
            // template's type, and moves on while one returns null.
            foreach (MalConfiguration malConfiguration in this.childList)
            {
                if (malConfiguration.MalTemplate != null && malConfiguration.MalTemplate.FindChild(template.TypeId, false) != null)
                {
                    MalNode malNode = malConfiguration.AddSystem(template);
                    if (malNode != null)
                        return malNode;
                }
            }

            return null;
        }

        public void SetPhysicalRanges(bool checkIfUnitExists)
        {
            // Collects MalPacket nodes from the whole subtree and sets each physical range from
            // its sensor range.
            IParamObjectList channels = GetChildListWithType(typeof(MalPacket), true);

            foreach (MalPacket channel in channels)
            {
                channel.SetPhysicalRangeFromSensorRange(checkIfUnitExists);
            }
        }

        public void DeleteMalConfiguration(MalConfiguration malConfiguration)
        {
            // Deletes the systems from last to first. The configuration then raises Deleted before
            // it is detached from this node.
            for (int i = malConfiguration.ChildList.Count - 1; i >= 0; i--)
            {
                MalSystem malSystem = (MalSystem)malConfiguration.ChildList[i];
                malSystem.EditDelete();
            }
            malConfiguration.FireNodeChange(ConfigurationActions.Deleted);
            this.RemoveChild(malConfiguration);
        }

        public List<string> GetLocalProjectFiles()
        {
            // Returns null when no project settings exist.
            IParamObjectList projectSettingsList = GetChildListWithType(typeof(MalProjectSettings), true);
            if (projectSettingsList.Count <= 0)
                return null;

            Dictionary<string, string> tempGuidPathList = new Dictionary<string, string>();
            List<string> result = new List<string>();
            foreach (MalProjectSettings pro in projectSettingsList)
            {
                // Each distinct TemplatePathAbsolute adds two file paths once. The file name is
                // appended directly, with no separator added.
                if (!tempGuidPathList.ContainsKey(pro.TemplatePathAbsolute))
                {
                    tempGuidPathList.Add(pro.TemplatePathAbsolute, pro.TemplatePathAbsolute);
                    result.Add(pro.TemplatePathAbsolute + "projectPar.xml");
                    result.Add(pro.TemplatePathAbsolute + "projectData.xml");
                }
            }

            return result;
        }
        #endregion Public Methods

        #region IScriptRecording-Member

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("onlineRate", "OnlineRate");
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// Only VBScript yields a path, and an empty parent path stays empty; otherwise
        /// ".HardwareConfiguration" is appended.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            String result = string.Empty;

            IParamObject parent = Parent;
            if (parent != null)
            {
                ScriptLanguage lang = ScriptRecorder.Language;
                switch (lang)
                {
                    case ScriptLanguage.VBScript:
                        result = ((IMacroRecording)parent).HierarchieToScriptCode();
                        if (result.Length > 0)
                            result += ".HardwareConfiguration";
                        break;
                }
            }
            return result;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            String result = string.Empty;

            // Only ImportSystemFromIsf produces code; any other command gives an empty string.
            // Example: hier "H" and file "a.isf" give: Set x = H.ImportSystemFromIsf("a.isf").
            switch (command)
            {
                case "ImportSystemFromIsf":
                    result = "Set x = " + hier + ".ImportSystemFromIsf(\"" + (string)parameter[0] + "\")";
                    break;
            }
            return result;
        }
        #endregion IScriptRecording-Member
    }
}
