using System.IO;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;

namespace CALVETIX.Tests.Shared
{
    /// <summary>
    /// The application settings are static: the tests that use them share one workspace, a temp
    /// folder whose Workspace.bin keeps the settings (XmlPath) in the folder itself.
    /// </summary>
    internal static class TestWorkspace
    {
        private static string folder;

        public static string Open()
        {
            if (folder == null)
            {
                folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(folder);
                File.WriteAllText(folder + "Workspace.bin", "<Workspace><Version><major>2</major><minor>1</minor></Version><XmlPath>" + folder + "</XmlPath><Cultures><culture>en-US</culture></Cultures></Workspace>");
                File.WriteAllText(folder + "Settings.xml", "<Settings Version=\"1\"><TraceSettings><categoryFilter>FF</categoryFilter></TraceSettings></Settings>");
                ApplicationSettings.SetWorkspaceFile(folder, "Workspace.bin");
                ApplicationSettings.Init();
            }
            return folder;
        }

        /// <summary>Opens the workspace without its plug-in database folder (removed if there) and returns that folder.</summary>
        public static string OpenWithoutPlugIns()
        {
            Open();
            string pool = CALVETIX.IPEmotion.Base.Settings.MalDatabasePath;
            if (Directory.Exists(pool))
                Directory.Delete(pool, true);
            return pool;
        }

        /// <summary>A data file in the folder of the calling test's source file.</summary>
        public static string DataFile(string name, [System.Runtime.CompilerServices.CallerFilePath] string here = "")
        {
            return Path.Combine(Path.GetDirectoryName(here), name);
        }

        /// <summary>Saves the acquisition configuration to a new temp file, as the program writes it, and returns the file.</summary>
        public static string SaveConfiguration(AcquisitionConfiguration configuration)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            XmlModelWriter writer = new XmlModelWriter(file, DocumentType.AcquisitionConfiguration, AcquisitionConfiguration.ModelVersion);
            writer.Write(configuration);
            writer.Close();
            return file;
        }
    }
}
