using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Ionic.Zip;

using CALVETIX.IPEmotion.Acquisition;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion
{
    /// <summary>
    /// The program's application object: its workspace (the documents of the acquisition
    /// workspace), its cloud settings and its loaded scripts. Scripts are VBScript, whose host
    /// (Windows Script Host) is not on this machine: running one is reported in the message log.
    /// </summary>
    public class ApplicationData : IApplicationData
    {
        // A workspace file (ibf) is a zip with one entry per document.
        private const string ACQUISITION_ENTRY = "AcquisitionConfiguration.xml";
        private const string PROJECT_ENTRY = "ProjectConfiguration.xml";
        private const string ONLINE_VIEW_ENTRY = "OnlineViewConfiguration.xml";

        private readonly AcquisitionWorkspace acquisition;
        private readonly CloudSettings cloudSettings = new CloudSettings();
        // The loaded scripts: name and file.
        private readonly Dictionary<string, string> scripts = new Dictionary<string, string>();

        public ApplicationData(AcquisitionWorkspace acquisition)
        {
            this.acquisition = acquisition;
            cloudSettings.Load();
        }

        public event ScriptChangedHandler ScriptChanged;

        public CloudSettings CloudSettings
        {
            get { return cloudSettings; }
        }

        public bool IsScriptConfigValid
        {
            get { return true; }
        }

        public void SaveWorkspace(string fileName)
        {
            SaveZip(fileName, folder =>
            {
                if (acquisition.AcquisitionConfiguration != null)
                {
                    acquisition.SaveAcquisitionConfiguration(folder + ACQUISITION_ENTRY, true, false);
                }
                if (acquisition.ProjectConfiguration != null)
                {
                    acquisition.SaveProjectConfiguration(folder + PROJECT_ENTRY, true, false);
                }
                if (acquisition.OnlineViewConfiguration != null)
                {
                    acquisition.SaveOnlineViewConfiguration(folder + ONLINE_VIEW_ENTRY, true, false);
                }
            });
        }

        public void OpenWorkspaceFromIbf(string fileName)
        {
            List<string> files = ZipFileHelper.ExtractZippedFiles(fileName, string.Empty, string.Empty, null);
            try
            {
                // The acquisition configuration first: the others link to it.
                string file = files.Find(f => Path.GetFileName(f) == ACQUISITION_ENTRY);
                if (file != null)
                {
                    acquisition.LoadAcquisitionConfiguration(file, true, true);
                }
                file = files.Find(f => Path.GetFileName(f) == PROJECT_ENTRY);
                if (file != null)
                {
                    acquisition.LoadProjectConfiguration(file, true, true);
                }
                file = files.Find(f => Path.GetFileName(f) == ONLINE_VIEW_ENTRY);
                if (file != null)
                {
                    acquisition.LoadOnlineViewConfiguration(file, true, true);
                }
            }
            finally
            {
                ZipFileHelper.RemoveTempraryFiles(files);
            }
        }

        /// <summary>
        /// The zip holds the service's own export (IPEmotion.xcpvt) and the workspace
        /// (IPEmotion.ibf); a file name without extension gets ".zip".
        /// </summary>
        public string ExportAppConfigurationOfXcpService(IServiceXcpOnEthernet service, string fileName)
        {
            if (!Path.HasExtension(fileName))
            {
                fileName += ".zip";
            }
            SaveZip(fileName, folder =>
            {
                service.ExportServiceConfiguration(folder + "IPEmotion.xcpvt");
                SaveWorkspace(folder + "IPEmotion.ibf");
            });
            return fileName;
        }

        public List<string> GetLoadedScripts()
        {
            return scripts.Keys.ToList();
        }

        /// <summary>
        /// The loaded scripts as pairs of name and file.
        /// </summary>
        public IList GetLoadedScriptObjects()
        {
            return scripts.ToList();
        }

        /// <summary>
        /// A script is named after its file; loading a file again under the same name replaces it.
        /// </summary>
        public string LoadScript(string filename)
        {
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException(string.Format("The script file {0} doesn't exist.", filename), filename);
            }
            string name = Path.GetFileNameWithoutExtension(filename);
            scripts[name] = Path.GetFullPath(filename);
            if (ScriptChanged != null)
            {
                ScriptChanged(ScriptActionType.ScriptChanged, new ScriptChangedEventData { oldName = name, newName = name });
            }
            return name;
        }

        public bool ScriptExists(string name)
        {
            return scripts.ContainsKey(name);
        }

        /// <summary>
        /// A program is started as a process, waited for in synchronous mode. A script (a loaded
        /// one or a script file) is reported as not run, since its host is missing.
        /// </summary>
        public void RunProgram(string name, string arguments, ProgramType type, ProgramMode mode)
        {
            if (type == ProgramType.Script || type == ProgramType.ScriptFile)
            {
                if (!ScriptExists(name) && !File.Exists(name))
                {
                    throw new ArgumentException(string.Format("The script {0} doesn't exist.", name), "name");
                }
                ReportScriptHostMissing(name);
                return;
            }
            if (!File.Exists(name))
            {
                throw new ArgumentException(string.Format("The program {0} doesn't exist.", name), "name");
            }
            Process program = Process.Start(new ProcessStartInfo(name, arguments) { UseShellExecute = false });
            if (mode == ProgramMode.Synchron)
            {
                program.WaitForExit();
            }
        }

        public object RunScriptWithResult(string name, string resultVariableName)
        {
            ReportScriptHostMissing(name);
            return null;
        }

        public bool ExecuteScriptFunction(string scriptName, string functionName, params object[] parameters)
        {
            ReportScriptHostMissing(scriptName);
            return false;
        }

        private static void ReportScriptHostMissing(string name)
        {
            LogMessageHandler.AddMessage(DateTime.Now, MessageType.Error,
                string.Format("The script {0} was not run: its host, the Windows Script Host, is not on this machine.", name), name);
        }

        /// <summary>
        /// Saves a zip of the files that <paramref name="write"/> writes into a temporary folder.
        /// </summary>
        private static void SaveZip(string fileName, Action<string> write)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            try
            {
                write(folder);
                using (ZipFile zip = new ZipFile())
                {
                    zip.AddDirectory(folder, string.Empty);
                    zip.Save(fileName);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
