using System;
using System.Windows.Forms;

using CALVETIX.IPEmotion.Acquisition;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;

namespace CALVETIX.IPEmotion
{
    /// <summary>
    /// The program's start: opens the settings from the workspace file beside the program (a
    /// missing one is told to the user), loads the unit list, stops an expired beta or release
    /// candidate, sets up the acquisition (its application object, plug-ins of the database
    /// folder, documents, device kernel) and shuts it down, and closes the settings again on exit.
    /// </summary>
    internal static class Program
    {
        private const string WORKSPACE_FILE = "Workspace.bin";

        [STAThread]
        private static int Main()
        {
            try
            {
                ApplicationSettings.SetWorkspaceFile(WORKSPACE_FILE);
            }
            catch (RuntimeException ex)
            {
                MessageBox.Show(ex.Message, ApplicationSettings.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }
            // Open runs ApplicationSettings.Init: settings file, culture, trace and message log.
            Settings.Open();
            // The built-in unit list: no unit file is named anywhere.
            UnitConverter.Init(string.Empty);
            try
            {
                int daysUsed, daysTotal;
                if (!ApplicationSettings.IsRelease() &&
                    ApplicationSettings.CheckBetaOrRcExpired(ApplicationSettings.WorkspaceFile, out daysUsed, out daysTotal))
                {
                    MessageBox.Show(string.Format("This {0} version has expired ({1} of {2} days used).",
                                                  ApplicationSettings.ProductVersionEdition, daysUsed, daysTotal),
                                    ApplicationSettings.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return 1;
                }
                // The acquisition: its application object, the plug-ins of the database folder, the documents,
                // the device kernel.
                AcquisitionWorkspace acquisition = new AcquisitionWorkspace();
                acquisition.ApplicationData = new ApplicationData(acquisition);
                acquisition.InitMalSetup(true, true);
                acquisition.Init(new UndoManager());
                acquisition.NewOnlineViewConfiguration();
                acquisition.InitDriver();
                acquisition.ExitDriver();
                return 0;
            }
            finally
            {
                // Close runs ApplicationSettings.Exit, which saves the settings if they changed.
                Settings.Close();
            }
        }
    }
}
