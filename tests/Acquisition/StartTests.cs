/*
 * Runs the real program under mono from a temporary copy of its build folder, clicking any OK
 * message box with xdotool. It then checks the exit code and the MAL.xml file the start writes.
 * ProgramBuild finds the build folder relative to the tests' output folder and copies folder
 * trees, which the shipped plug-in tests also use. The last test drives hardware init, reset and
 * sync on a workspace loaded from a saved empty configuration.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CALVETIX.IPEmotion.Acquisition;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.Acquisition
{
    /// <summary>The program's build folder beside the tests' (same configuration), and copies of folders from it.</summary>
    internal static class ProgramBuild
    {
        /// <summary>tests/bin/&lt;configuration&gt;/../../../Program/bin/&lt;configuration&gt;</summary>
        public static string Folder
        {
            get
            {
                // TrimEnd drops the trailing separator so that GetFileName returns the
                // configuration folder; for example, ".../tests/bin/Debug/" gives "Debug" and the
                // path ".../tests/bin/Debug/../../../Program/bin/Debug".
                string tests = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
                return Path.Combine(tests, "..", "..", "..", "Program", "bin", Path.GetFileName(tests));
            }
        }

        /// <summary>Copies every file below the folder, keeping its subfolders, into the target folder (which ends with a separator).</summary>
        public static void CopyTree(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // Skips the root and the separator after it: from "/b/MAL" and file
                // "/b/MAL/x/y.xml" this gives "x/y.xml", appended to the target, which therefore
                // must end with a separator.
                string target = to + file.Substring(from.Length + 1);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // File.Copy without overwrite throws if the target file already exists.
                File.Copy(file, target);
            }
        }
    }

    /// <summary>
    /// The program's start, run as a user runs it from a copy of its build folder, and the
    /// hardware steps of the acquisition workspace that the start creates.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class StartTests
    {
        private static string ProgramCopy()
        {
            // A random folder under the temp path, ending with a separator as CopyTree requires.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            ProgramBuild.CopyTree(ProgramBuild.Folder, folder);
            return folder;
        }

        /// <summary>Runs the program; a message box it shows is confirmed with its OK button.</summary>
        private static int Run(string folder, out bool confirmed)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "CALVETIX.IPEmotion.exe") { WorkingDirectory = folder, UseShellExecute = false };
            // MONO_IOMAP=all lets mono resolve file paths regardless of case and separator style.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            confirmed = false;
            using (Process program = Process.Start(start))
            {
                // Polls once a second until the program exits; at 60 seconds it is killed, and the
                // loop ends on the next wait.
                for (int second = 0; !program.WaitForExit(1000); second++)
                {
                    if (second == 60)
                        program.Kill();
                    // Looks for a visible window titled exactly "OK", moves the mouse to 5,5
                    // inside it and clicks; exit code 0 counts as a click.
                    using (Process click = Process.Start("xdotool", "search --onlyvisible --name ^OK$ mousemove --window %1 5 5 click 1"))
                    {
                        click.WaitForExit();
                        // The OR keeps confirmed true once any round has clicked.
                        confirmed |= click.ExitCode == 0;
                    }
                }
                return program.ExitCode;
            }
        }

        [Fact]
        public void StartLoadsTheExtensionPlugInsOfTheDatabaseFolder()
        {
            string folder = ProgramCopy();
            bool confirmed;

            Assert.Equal(0, Run(folder, out confirmed));

            var connections = XDocument.Load(folder + "MAL.xml").Descendants("MalConnection").Select(c => c.Element("ParameterList")).ToList();
            // The connections must appear in this exact order.
            Assert.Equal(new[] { "Optris", "Serial", "Status" }, connections.Select(c => c.Element("name").Value));
            // The Lite edition keeps one plug-in active.
            Assert.Single(connections, c => c.Element("active").Value == "true");
        }

        [Fact]
        public void StartWithoutWorkspaceFileTellsTheUserAndEndsWithAnError()
        {
            string folder = ProgramCopy();
            // Without Workspace.bin the start is expected to show a message and then exit with
            // code 1.
            File.Delete(folder + "Workspace.bin");
            bool confirmed;

            Assert.Equal(1, Run(folder, out confirmed));
            Assert.True(confirmed);
        }

        [Fact]
        public void HardwareIsInitializedResetAndSynchronizedThroughTheKernel()
        {
            TestWorkspace.Open();
            AcquisitionConfiguration saved = new AcquisitionConfiguration();
            saved.Initialize();
            string file = TestWorkspace.SaveConfiguration(saved);
            AcquisitionWorkspace workspace = new AcquisitionWorkspace();
            workspace.Init(new UndoManager());
            // An online view configuration is created before the acquisition configuration is
            // loaded.
            workspace.NewOnlineViewConfiguration();
            workspace.LoadAcquisitionConfiguration(file, false, false);
            File.Delete(file);

            Assert.True(workspace.InitHardware(false));
            workspace.ResetHardware();
            workspace.SyncHardware();
        }
    }
}
