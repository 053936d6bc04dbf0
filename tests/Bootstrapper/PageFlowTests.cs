/*
 * Drives the bootstrapper UI's page flow against a fake Burn engine. BurnEngine keeps variables in
 * dictionaries, returns strings unformatted and records each planned action. Start gives the
 * application this engine and a command line through reflection on non-public WiX members, then
 * publishes the model and root view model through static properties. The test walks the pages of a
 * fresh install with and without the InstallationType variable, and those of an installed bundle
 * through the maintenance page.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using CALVETIX.Bootstrapper;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace CALVETIX.Tests.Bootstrapper
{
    public class PageFlowTests
    {
        /// <summary>
        /// These HRESULTs do not fit in an int, so unchecked is needed for the cast.
        /// </summary>
        private const int E_NOTFOUND = unchecked((int)0x80070490);
        private const int E_MOREDATA = unchecked((int)0x800700EA);

        /// <summary>
        /// Burn's side of the installer as the test plays it: variables, formatted strings as they are, and the
        /// actions that the UI plans.
        /// </summary>
        private class BurnEngine : IBootstrapperEngine
        {
            public readonly Dictionary<string, string> Strings = new Dictionary<string, string>();
            public readonly Dictionary<string, long> Numbers = new Dictionary<string, long>();
            public readonly List<LaunchAction> Planned = new List<LaunchAction>();

            /// <summary>
            /// Follows the engine's size protocol: the count includes the terminating NUL. A
            /// missing or short buffer gets the needed size and E_MOREDATA. For example, "Full"
            /// with a count of 4 sets the count to 5. On success the string is copied with its NUL
            /// and the count is set to the length without it.
            /// </summary>
            public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue)
            {
                string value;
                if (!this.Strings.TryGetValue(wzVariable, out value))
                {
                    // A name held only as a number answers E_MOREDATA rather than not found, and
                    // the count is left unchanged.
                    return this.Numbers.ContainsKey(wzVariable) ? E_MOREDATA : E_NOTFOUND;
                }
                if (wzValue == IntPtr.Zero || pcchValue <= value.Length)
                {
                    pcchValue = value.Length + 1;
                    return E_MOREDATA;
                }
                Marshal.Copy((value + "\0").ToCharArray(), 0, wzValue, value.Length + 1);
                pcchValue = value.Length;
                return 0;
            }

            /// <summary>
            /// The value is read as a Unicode string from the pointer.
            /// </summary>
            public void SetVariableString(string wzVariable, IntPtr wzValue) { this.Strings[wzVariable] = Marshal.PtrToStringUni(wzValue); }

            public int GetVariableNumeric(string wzVariable, out long pllValue) { return this.Numbers.TryGetValue(wzVariable, out pllValue) ? 0 : E_NOTFOUND; }

            /// <summary>
            /// Returns the input unchanged, with the same size rule as GetVariableString. On
            /// success the count is left as given.
            /// </summary>
            public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut)
            {
                if (pcchOut <= wzIn.Length)
                {
                    pcchOut = wzIn.Length + 1;
                    return E_MOREDATA;
                }
                wzOut.Append(wzIn);
                return 0;
            }

            public void Plan(LaunchAction action) { this.Planned.Add(action); }

            public void Log(LogLevel level, string wzMessage) { }
            public void Apply(IntPtr hwndParent) { }
            public void CloseSplashScreen() { }
            public void Detect(IntPtr hwndParent) { }
            public int Elevate(IntPtr hwndParent) { return 0; }
            /// <summary>
            /// Escaping is played as formatting: the text passes through as it is.
            /// </summary>
            public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut) { return FormatString(wzIn, wzOut, ref pcchOut); }
            /// <summary>
            /// Every condition is true.
            /// </summary>
            public void EvaluateCondition(string wzCondition, out bool pf) { pf = true; }
            public void GetPackageCount(out int pcPackages) { pcPackages = 1; }
            public int GetVariableVersion(string wzVariable, out long pqwValue) { pqwValue = 0; return E_NOTFOUND; }
            public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout) { }
            public void Quit(int dwExitCode) { }
            public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult) { pnResult = 0; }
            public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult) { pnResult = 0; }
            public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword) { }
            public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath) { }
            public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash) { }
            public void SetVariableNumeric(string wzVariable, long llValue) { this.Numbers[wzVariable] = llValue; }
            public void SetVariableVersion(string wzVariable, long qwValue) { }
        }

        /// <summary>
        /// Hands the bootstrapper application its engine and command line as Burn does, and makes the root model
        /// as Run does (with the shipped BootstrapperConfig.xml beside the UI).
        /// </summary>
        private static RootViewModel Start(BurnEngine burn, LaunchAction action)
        {
            // The Engine constructor and the Command fields are non-public instance members, so
            // they are reached with these flags.
            const BindingFlags inside = BindingFlags.NonPublic | BindingFlags.Instance;
            CALVETIX.Bootstrapper.Bootstrapper app = new CALVETIX.Bootstrapper.Bootstrapper();
            typeof(BootstrapperApplication).GetProperty("Engine").SetValue(app, Activator.CreateInstance(typeof(Engine), inside, null, new object[] { burn }, null));
            // Kept boxed so that each FieldInfo.SetValue changes this one box. On an unboxed
            // struct it would change a temporary copy. The cast below then copies the filled value
            // out.
            object command = new Command();
            typeof(Command).GetField("action", inside).SetValue(command, action);
            typeof(Command).GetField("display", inside).SetValue(command, Display.Full);
            typeof(BootstrapperApplication).GetProperty("Command").SetValue(app, (Command)command);

            // Static properties, so no target object is passed. The model is published before the
            // root view model is created.
            typeof(CALVETIX.Bootstrapper.Bootstrapper).GetProperty("Model").SetValue(null, new BootstrapperApplicationModel(app));
            RootViewModel root = new RootViewModel();
            typeof(CALVETIX.Bootstrapper.Bootstrapper).GetProperty("RootModel").SetValue(null, root);
            // Refreshed last, once the engine, command, model and root model are all in place.
            root.InstallationTypeViewModel.Refresh();
            return root;
        }

        [Fact]
        public void PagesLeadToThePlanOfTheChosenAction()
        {
            // Install: language, licence, the options page (the type variable is offered), then the plan.
            BurnEngine burn = new BurnEngine();
            // With this variable present, the options page is offered after the licence.
            burn.Strings["InstallationType"] = "Full";
            RootViewModel root = Start(burn, LaunchAction.Install);
            Assert.Equal(SetupPage.LicenceInstall, root.NextPage(SetupPage.LanguageSelection));
            Assert.Equal(SetupPage.InstallationType, root.NextPage(SetupPage.LicenceInstall));
            // Nothing is planned until the options page is left.
            Assert.Empty(burn.Planned);
            Assert.Equal(SetupPage.ProgressWithText, root.NextPage(SetupPage.InstallationType));
            Assert.Equal(new[] { LaunchAction.Install }, burn.Planned.ToArray());

            // No options to offer: the licence page plans at once.
            burn = new BurnEngine();
            root = Start(burn, LaunchAction.Install);
            Assert.Equal(SetupPage.ProgressWithText, root.NextPage(SetupPage.LicenceInstall));
            Assert.Equal(new[] { LaunchAction.Install }, burn.Planned.ToArray());

            // Installed: the maintenance page plans the chosen action, Modify goes through the options, Exit ends.
            burn = new BurnEngine();
            // An installed bundle starts on the maintenance page, and the Repair command sets the
            // initial choice to Repair.
            burn.Numbers["WixBundleInstalled"] = 1;
            root = Start(burn, LaunchAction.Repair);
            Assert.Equal(UninstallationTypeEnum.Repair, root.UninstallAction);
            Assert.Equal(SetupPage.ProgressWithText, root.NextPage(SetupPage.RepairUninstall));
            root.UninstallAction = UninstallationTypeEnum.Remove;
            // Remove plans an uninstall.
            Assert.Equal(SetupPage.ProgressWithText, root.NextPage(SetupPage.RepairUninstall));
            root.UninstallAction = UninstallationTypeEnum.Modify;
            // Modify leads back to the options page and plans nothing yet.
            Assert.Equal(SetupPage.InstallationType, root.NextPage(SetupPage.RepairUninstall));
            root.UninstallAction = UninstallationTypeEnum.Exit;
            // Exit has no next page and plans nothing.
            Assert.Null(root.NextPage(SetupPage.RepairUninstall));
            // Exactly two plans were made, Repair and then Uninstall, with Modify and Exit adding
            // none.
            Assert.Equal(new[] { LaunchAction.Repair, LaunchAction.Uninstall }, burn.Planned.ToArray());
        }
    }
}
