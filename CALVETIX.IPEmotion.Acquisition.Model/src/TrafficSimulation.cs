using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Plays recorded bus traffic from a file into a traffic output channel; started, stopped and
    /// held by its trigger formulas like the other generators. The acquisition reads the traffic
    /// file as it is, so preparing the acquisition only resolves the file.
    /// </summary>
    public class TrafficSimulation : FunctionGeneratorFileBase
    {
        public const string PARAMETER_TRAFFIC_FILE_PATH = "trafficFilePath";

        public TrafficSimulation()
        {
        }

        /// <summary>
        /// Path of the recorded traffic; only existing files or an empty path are taken.
        /// </summary>
        public string TrafficFilePath
        {
            get { return (string)GetValue(PARAMETER_TRAFFIC_FILE_PATH, string.Empty); }
            set
            {
                if (value == TrafficFilePath || !(value == string.Empty || System.IO.File.Exists(value)))
                    return;
                SetOrAddRecordableValue(PARAMETER_TRAFFIC_FILE_PATH, value);
                firstInitOrNewFile = true;
                SetStatusMessages(null);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// The traffic file, or its copy beside the configuration; empty when neither exists.
        /// </summary>
        public string ExistingTrafficFile
        {
            get { return ExternalFile.GetFallbackFile(TrafficFilePath, "StorageData"); }
        }

        public override void PrepareAcquisitionFile()
        {
            binaryFileName = ExistingTrafficFile;
            firstInitOrNewFile = false;
        }

        public override GroupType GetGroup()
        {
            return GroupType.TrafficSimulation;
        }

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_TRAFFIC_SIMULATION; }
        }

        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get { return AcquisitionNodeGroups.TrafficSimulation; }
        }

        public override string HierarchieToScriptCode()
        {
            string code = string.Empty;
            if (Parent != null && ScriptRecorder.Language == ScriptLanguage.VBScript)
            {
                code = Parent.HierarchieToScriptCode();
                if (code.Length > 0)
                    code += ".TrafficSimulations.Item(" + Parent.GetChildIndex(this) + ")";
            }
            return code;
        }

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                Dictionary<string, string> commands = new Dictionary<string, string>(base.KnownProperties);
                commands[PARAMETER_TRAFFIC_FILE_PATH] = "TrafficFilePath";
                return commands;
            }
        }
    }
}
