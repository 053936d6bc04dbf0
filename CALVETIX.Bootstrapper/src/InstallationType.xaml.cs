/*
 * Code-behind for a WPF page where the user picks an installation type (full, typical or custom),
 * a per-machine or per-user scope, and whether installed versions are kept or removed. Each
 * constructor stores the root view model as field and DataContext, builds the controls, then runs
 * Init. Init checks one radio button per group from the model's current state and calls the click
 * handler directly, which writes that choice back to the view models. The mouse-enter handler
 * loads a matching HTML page into DetailsHtmlView, and a key filter on that view passes only
 * Ctrl+C.
 */
using System;
using System.Drawing.Drawing2D;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using ERGOSIGN.XControls;
using CALVETIX.Bootstrapper.Resources;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;

namespace CALVETIX.Bootstrapper
{
    public partial class InstallationType : Page
    {
        /// <summary>
        /// Shared model for this page; set once by SetModel before any handler can run.
        /// </summary>
        RootViewModel root;

        /// <summary>
        /// Without an argument the page uses the model held in Bootstrapper.RootModel.
        /// </summary>
        public InstallationType()
        {
            // The model must be set before Init, which reads root. InitializeComponent must
            // precede Init because Init uses the named controls it creates.
            SetModel(Bootstrapper.RootModel);
            InitializeComponent();
            Init();
        }
        public InstallationType(RootViewModel model)
        {
            SetModel(model);
            InitializeComponent();
            Init();
        }
        /// <summary>
        /// Restores the three radio groups from the model. The details pane shows the type group's
        /// page if that selection is visible, else the scope group's page if that one is visible,
        /// else the installed-versions page.
        /// </summary>
        private void Init()
        {
            XRadioButton selectedInstallType = null;
            if (root.InstallationTypeViewModel.IsVisible)
            {
                switch (root.InstallationType)
                {
                    case InstallationTypeEnum.Full:
                        selectedInstallType = Full_Content;
                        break;
                    case InstallationTypeEnum.Typical:
                        selectedInstallType = Typical_Content;
                        break;
                    // Any value other than Full or Typical falls through to Custom.
                    default:
                    case InstallationTypeEnum.Custom:
                        selectedInstallType = Custom_Content;
                        break;
                }
            }
            else
            {
                // When the type choice is hidden, Full is checked whatever root.InstallationType
                // holds, and the click below sets the model to Full.
                selectedInstallType = Full_Content;
            }
            if (selectedInstallType != null)
            {
                selectedInstallType.IsChecked = true;
                // The click handler ignores its event args, so null is passed. The call updates
                // the view model, the path browser's visibility and the Next label.
                RadioButton_OnClick(selectedInstallType,null);
                if (root.InstallationTypeViewModel.IsSelectionVisible)
                {
                    RadioButton_OnMouseEnter(selectedInstallType,null);
                }
            }

            selectedInstallType = null;
            switch (root.InstallationScope)
            {
                case InstallationScopeEnum.perUser:
                    selectedInstallType = PerUser_Installation;
                    break;
                // The default branch covers perMachine and any other value, so only perUser
                // selects the per-user button.
                default:
                    selectedInstallType = PerMachine_Installation; 
                    break;
            }
            if (selectedInstallType != null)
            {
                selectedInstallType.IsChecked = true;
                RadioButton_OnClick(selectedInstallType,null);
                if (!root.InstallationTypeViewModel.IsSelectionVisible && root.InstallationScopeViewModel.IsSelectionVisible)
                {
                    RadioButton_OnMouseEnter(selectedInstallType,null);
                }
            }

            selectedInstallType = null;
            // When the keep/remove choice is hidden, no button is checked and DoBundleUpdate keeps
            // its current value.
            if (root.InstallationViewModel.DoBundleUpdateVisible)
            {
                if (root.InstallationViewModel.DoBundleUpdate)
                {
                    selectedInstallType = InstalledVersions_Remove;
                }
                else
                {
                    selectedInstallType = InstalledVersions_Keep;
                }
                if (selectedInstallType != null)
                {
                    selectedInstallType.IsChecked = true;
                    RadioButton_OnClick(selectedInstallType,null);
                    if (!root.InstallationTypeViewModel.IsSelectionVisible && !root.InstallationScopeViewModel.IsSelectionVisible)
                    {
                        RadioButton_OnMouseEnter(selectedInstallType,null);
                    }
                }
            }
        }
        private void SetModel(RootViewModel model)
        {
            root = model;
            DataContext = root;
        }

        /// <summary>
        /// Compares sender by reference with each named control. The first match loads its page and
        /// returns, and an unmatched sender shows nothing. pageToDisplay is used only by the last
        /// three cases.
        /// </summary>
        private void RadioButton_OnMouseEnter(object sender, MouseEventArgs e)
        {
            String pageToDisplay = String.Empty;
            if (sender == Full_Content)
            {
                RootViewModel.DisplayDetailsHtmlPage("InstallTypes_Full.html", DetailsHtmlView);
                return;
            }
            if (sender == Typical_Content)
            {
                RootViewModel.DisplayDetailsHtmlPage("InstallTypes_Typical.html", DetailsHtmlView);
                return;
            }
            if (sender == Custom_Content)
            {
                RootViewModel.DisplayDetailsHtmlPage("InstallTypes_Custom.html", DetailsHtmlView);
                return;
            }
            if (sender == PerMachine_Installation)
            {
                RootViewModel.DisplayDetailsHtmlPage("InstallScope_AllUsers.html", DetailsHtmlView);
                return;
            }
            if (sender == PerUser_Installation)
            {
                RootViewModel.DisplayDetailsHtmlPage("InstallScope_JustMe.html", DetailsHtmlView);
                return;
            }
            if (sender == InstalledVersions_Keep)
            {
                pageToDisplay = "InstalledVersions_Keep.html";
                // A DetailsHtmlPage from configuration replaces the default file name only when
                // InstalledVersions, Keep and the page are all non-null.
                if (root.Configuration.InstalledVersions != null &&
                    root.Configuration.InstalledVersions.Keep != null &&
                    root.Configuration.InstalledVersions.Keep.DetailsHtmlPage != null)
                {
                    pageToDisplay = root.Configuration.InstalledVersions.Keep.DetailsHtmlPage;
                }
                RootViewModel.DisplayDetailsHtmlPage(pageToDisplay, DetailsHtmlView);
                return;
            }
            if (sender == InstalledVersions_Remove)
            {
                pageToDisplay = "InstalledVersions_Remove.html";
                // The same override rule applies, read from InstalledVersions.Remove.
                if (root.Configuration.InstalledVersions != null &&
                    root.Configuration.InstalledVersions.Remove != null &&
                    root.Configuration.InstalledVersions.Remove.DetailsHtmlPage != null)
                {
                    pageToDisplay = root.Configuration.InstalledVersions.Remove.DetailsHtmlPage;
                }
                RootViewModel.DisplayDetailsHtmlPage(pageToDisplay, DetailsHtmlView);
                return;
            }
            // The path browser's page comes from its DataContext. If that is not an
            // IDetailsHtmlPage, the pane is left unchanged.
            if (sender == BrowserForPath)
            {
                BrowseForFile browserForPath;
                browserForPath = sender as BrowseForFile;
                if (browserForPath != null)
                {
                    IDetailsHtmlPage dataContext = browserForPath.DataContext as IDetailsHtmlPage;
                    if (dataContext != null)
                    {
                        pageToDisplay = (dataContext).DetailsHtmlPage;
                        RootViewModel.DisplayDetailsHtmlPage(pageToDisplay, DetailsHtmlView);
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Each group enforces single selection by hand: it clears its sibling buttons and then
        /// updates the matching view model. Buttons in other groups are not touched.
        /// </summary>
        private void RadioButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender == Full_Content)
            {
                Typical_Content.IsChecked = false;
                Custom_Content.IsChecked = false;
                
                root.InstallationTypeViewModel.SetFullInstallation();
                // Read after the type is set on the view model, so the visibility matches the new
                // type.
                BrowserForPath.Visibility = root.InstallationViewModel.MainInstallationPathOnOptionsPageVisibility;
                Next.Content = String.Format(Strings.Install_Content);

            }
            else if (sender == Typical_Content)
            {
                Full_Content.IsChecked = false;
                Custom_Content.IsChecked = false;

                root.InstallationTypeViewModel.SetTypicalInstallation();
                BrowserForPath.Visibility = root.InstallationViewModel.MainInstallationPathOnOptionsPageVisibility;
                Next.Content = String.Format(Strings.Install_Content);
            }
            else if (sender == Custom_Content)
            {
                Full_Content.IsChecked = false;
                Typical_Content.IsChecked = false;

                root.InstallationTypeViewModel.SetCustomInstallation();
                BrowserForPath.Visibility = root.InstallationViewModel.MainInstallationPathOnOptionsPageVisibility;
                // For Custom, the Next label reads Install only when the main installation path is
                // shown on the options page.
                if (root.InstallationViewModel.DisplayMainInstallationPathOnOptionsPage){
                    Next.Content = String.Format(Strings.Install_Content);
                }else{
                    Next.Content = String.Format(Strings.Next);
                }
            }
            else if (sender == PerMachine_Installation)
            {
                PerUser_Installation.IsChecked = false;
                root.InstallationScopeViewModel.SetPerMachineInstallation();
            }
            else if (sender == PerUser_Installation)
            {
                PerMachine_Installation.IsChecked = false;
                root.InstallationScopeViewModel.SetPerUserInstallation();
            }
            else if (sender == InstalledVersions_Keep)
            {
                InstalledVersions_Remove.IsChecked = false;
                root.InstallationViewModel.DoBundleUpdate = false;
            }
            else if (sender == InstalledVersions_Remove)
            {
                InstalledVersions_Keep.IsChecked = false;
                root.InstallationViewModel.DoBundleUpdate = true;
            }
            // Re-checks the sender, so clicking an already checked button cannot leave its group
            // with nothing selected.
            if (sender is XRadioButton)
            {
                (sender as XRadioButton).IsChecked = true;
            }
        }

        /// <summary>
        /// Marks every key as handled except Ctrl+C, which blocks the details view from taking
        /// keyboard input. For example, Ctrl+Shift+C gives Control|Shift, which is not exactly
        /// Control, so that key is blocked.
        /// </summary>
        private void DetailsHtmlView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Boolean allowCopy = false;
            allowCopy |= (e.Key == Key.C && e.KeyboardDevice.Modifiers == ModifierKeys.Control);
            e.Handled = !allowCopy;
        }
    }
}
