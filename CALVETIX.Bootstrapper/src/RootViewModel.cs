namespace CALVETIX.Bootstrapper
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Windows.Controls;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using WPFLocalizeExtension.Engine;

    /// <summary>
    /// The state all pages share: the setup description, the user's choices, the command line and
    /// the page view models.
    /// </summary>
    public class RootViewModel : INotifyPropertyChanged
    {
        private InstallationState state;
        private bool canceled;
        private UninstallationTypeEnum uninstallAction;
        private InstallationTypeEnum installationType;

        /// <summary>
        /// Reads the command line and BootstrapperConfig.xml beside the bootstrapper, drops the
        /// features whose active condition is false, then makes the page view models.
        /// </summary>
        public RootViewModel()
        {
            this.CommandLineSwitches = new List<string>();
            this.CommandLineRequestInstallState = new Dictionary<string, bool>();
            // "/Name" is a switch; "Name=Present" or "Name=Absent" asks for a feature's state.
            foreach (string arg in Model.Command.GetCommandLineArgs())
            {
                string[] parts = arg.TrimStart('/', '-').Split(new[] { '=' }, 2);
                if (parts.Length == 1)
                {
                    this.CommandLineSwitches.Add(parts[0]);
                }
                else if (string.Compare(parts[1], "Present", true) == 0 || string.Compare(parts[1], "Absent", true) == 0)
                {
                    this.CommandLineRequestInstallState[parts[0]] = string.Compare(parts[1], "Present", true) == 0;
                }
            }

            // The maintenance action starts as the command line asks (/repair, /uninstall, /modify).
            this.uninstallAction = Model.Command.Action == LaunchAction.Repair ? UninstallationTypeEnum.Repair :
                Model.Command.Action == LaunchAction.Uninstall ? UninstallationTypeEnum.Remove : UninstallationTypeEnum.Modify;

            this.Configuration = BootstrapperConfig.LoadFromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BootstrapperConfig.xml"));
            this.Configuration.Product.EvaluateActiveConditions();
            this.Configuration.Product.RemoveInactiveSubFeatures();
            this.Configuration.Product.Initialize();

            this.ProgressViewModel = new ProgressViewModel(this);
            this.InstallationTypeViewModel = new InstallationTypeVariableViewModel(this);
            this.InstallationScopeViewModel = new InstallationScopeVariableViewModel(this);
            this.InstallationViewModel = new InstallationVariableViewModel(this);
            this.LicenseInstallViewModel = new LicenseInstallVariableViewModel(this);
            this.LanguageSelectionViewModel = new LanguageSelectionVariableViewModel(this);

            // On install or modify, each package named like a feature is installed or removed as
            // the feature is checked; repair and remove keep the engine's request.
            Model.Bootstrapper.PlanPackageBegin += (s, e) =>
            {
                FeatureType feature = this.Configuration.GetFeatureById(e.PackageId);
                if (feature != null && !feature.HasChildren &&
                    (this.IsInstallSequence || this.UninstallAction == UninstallationTypeEnum.Modify))
                {
                    e.State = feature.InstallState ? RequestState.Present : RequestState.Absent;
                }
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private static BootstrapperApplicationModel Model
        {
            get { return Bootstrapper.Model; }
        }

        public BootstrapperConfig Configuration { get; private set; }

        public List<string> CommandLineSwitches { get; private set; }

        public Dictionary<string, bool> CommandLineRequestInstallState { get; private set; }

        public ProgressViewModel ProgressViewModel { get; private set; }

        public InstallationTypeVariableViewModel InstallationTypeViewModel { get; private set; }

        public InstallationScopeVariableViewModel InstallationScopeViewModel { get; private set; }

        public InstallationVariableViewModel InstallationViewModel { get; private set; }

        public LicenseInstallVariableViewModel LicenseInstallViewModel { get; private set; }

        public LanguageSelectionVariableViewModel LanguageSelectionViewModel { get; private set; }

        /// <summary>
        /// Full and Typical check the features for that type; Custom keeps the user's checks.
        /// </summary>
        public InstallationTypeEnum InstallationType
        {
            get { return this.installationType; }
            set
            {
                this.installationType = value;
                if (value == InstallationTypeEnum.Full)
                {
                    this.Configuration.Product.SetFullContent();
                }
                else if (value == InstallationTypeEnum.Typical)
                {
                    this.Configuration.Product.SetTypicalContent();
                }
            }
        }

        public InstallationScopeEnum InstallationScope { get; set; }

        public InstallationState State
        {
            get { return this.state; }
            set
            {
                this.state = value;
                this.OnPropertyChanged("State");
            }
        }

        public bool Canceled
        {
            get { return this.canceled; }
            set
            {
                this.canceled = value;
                this.OnPropertyChanged("Canceled");
            }
        }

        public UninstallationTypeEnum UninstallAction
        {
            get { return this.uninstallAction; }
            set
            {
                this.uninstallAction = value;
                this.OnPropertyChanged("UninstallAction");
            }
        }

        /// <summary>
        /// Passive, quiet and embedded runs show no pages.
        /// </summary>
        public bool IsPassiveUI
        {
            get { return Model.Command.Display != Display.Full; }
        }

        /// <summary>
        /// True until the bundle is installed; then the maintenance actions apply.
        /// </summary>
        public bool IsInstallSequence
        {
            get { return !Model.Engine.NumericVariables.Contains("WixBundleInstalled") || Model.Engine.NumericVariables["WixBundleInstalled"] == 0; }
        }

        public string UIProductName
        {
            get { return Model.Engine.FormatString("[WixBundleName]"); }
        }

        public string UIProductShortName
        {
            get { return this.UIProductName; }
        }

        /// <summary>
        /// The engine's user interface language, or null when it has none.
        /// </summary>
        public string UiCulture
        {
            get
            {
                string culture = null;
                if (Model.Engine.NumericVariables.Contains("UserUILanguageID"))
                {
                    culture = new CultureInfo((int)Model.Engine.NumericVariables["UserUILanguageID"]).Name;
                }
                return culture;
            }
        }

        /// <summary>
        /// The action that the plan is made for: Install until the bundle is installed, then the
        /// chosen maintenance action.
        /// </summary>
        public LaunchAction PlannedAction
        {
            get
            {
                return this.IsInstallSequence ? LaunchAction.Install :
                    this.UninstallAction == UninstallationTypeEnum.Repair ? LaunchAction.Repair :
                    this.UninstallAction == UninstallationTypeEnum.Remove ? LaunchAction.Uninstall : LaunchAction.Modify;
            }
        }

        /// <summary>
        /// The page that Next leads to from the given one. Where no choice is left (the page's Next
        /// reads "Install", or a maintenance action is chosen), the plan for PlannedAction is made
        /// and the progress page follows; Exit ends the setup (null).
        /// </summary>
        public SetupPage? NextPage(SetupPage page)
        {
            switch (page)
            {
                case SetupPage.LanguageSelection:
                    return SetupPage.LicenceInstall;
                case SetupPage.LicenceInstall:
                    if (!this.LicenseInstallViewModel.InstallFollows)
                    {
                        return SetupPage.InstallationType;
                    }
                    break;
                case SetupPage.InstallationType:
                    if (this.InstallationType == InstallationTypeEnum.Custom && !this.InstallationViewModel.DisplayMainInstallationPathOnOptionsPage)
                    {
                        return SetupPage.InstallPaths;
                    }
                    break;
                case SetupPage.RepairUninstall:
                    if (this.UninstallAction == UninstallationTypeEnum.Exit)
                    {
                        return null;
                    }
                    if (this.UninstallAction == UninstallationTypeEnum.Modify)
                    {
                        return SetupPage.InstallationType;
                    }
                    break;
                case SetupPage.ProgressWithText:
                    return null;
            }

            Model.Engine.Plan(this.PlannedAction);
            return SetupPage.ProgressWithText;
        }

        /// <summary>
        /// Takes the feature names and help pages from the chosen culture's BootstrapperConfig.xml.
        /// </summary>
        public void UpdateDefaultLanguages()
        {
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LocalizeDictionary.Instance.Culture.Name, "BootstrapperConfig.xml");
            if (File.Exists(fileName))
            {
                this.Configuration.Product.SelectInstallationLanguage(BootstrapperConfig.LoadFromFile(fileName).Product);
            }
        }

        public void UpdateDisplayedStrings()
        {
            if (this.ProgressViewModel != null)
            {
                this.ProgressViewModel.UpdateDisplayedStrings();
            }
        }

        /// <summary>
        /// Shows a help page from the chosen culture's folder, else from the bootstrapper's folder;
        /// false when there is no such file.
        /// </summary>
        public static bool DisplayDetailsHtmlPage(string page, WebBrowser browser)
        {
            if (string.IsNullOrEmpty(page))
            {
                return false;
            }

            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LocalizeDictionary.Instance.Culture.Name, page);
            if (!File.Exists(fileName))
            {
                fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, page);
            }
            if (!File.Exists(fileName))
            {
                return false;
            }

            browser.Navigate(new Uri(fileName));
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
