/*
 * Lets the user pick one maintenance action (Modify, Repair, Uninstall or Exit), stores it in the
 * shared root model's UninstallAction, and shows an HTML page describing the action the pointer is
 * over. Init runs after InitializeComponent so that the radio buttons exist. It turns the stored
 * action into the checked button, then calls the click and mouse-enter handlers itself so the
 * model, the Next caption and the details page start out consistent. Only Ctrl+C reaches the
 * details browser.
 */
namespace CALVETIX.Bootstrapper
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ERGOSIGN.XControls;

    public partial class RepairUninstall : Page
    {
        RootViewModel root;

        public RepairUninstall()
        {
            this.SetModel(Bootstrapper.RootModel);
            this.InitializeComponent();
            Init();
        }

        public void SetModel(RootViewModel model)
        {
            this.root = model;
            this.DataContext = root;
        }

        private void Init()
        {
            var defaultRadioButton = default(XRadioButton);
            // Any value outside the four listed cases falls back to the Uninstall button.
            switch (this.root.UninstallAction)
            {
                case UninstallationTypeEnum.Modify:
                    defaultRadioButton = this.Modify;
                    break;

                case UninstallationTypeEnum.Repair:
                    defaultRadioButton = this.Repair;
                    break;

                case UninstallationTypeEnum.Remove:
                    defaultRadioButton = this.Uninstall;
                    break;

                case UninstallationTypeEnum.Exit:
                    defaultRadioButton = this.Exit;
                    break;

                default:
                    defaultRadioButton = this.Uninstall;
                    break;
            }

            defaultRadioButton.IsChecked = true;
            // The handlers are called directly with null event args, which neither of them reads.
            this.RadioButton_OnClick(defaultRadioButton, null);
            this.RadioButton_OnMouseEnter(defaultRadioButton, null);
        }

        /// <summary>
        /// Each button maps to a fixed page name; any other sender leaves the details view
        /// unchanged.
        /// </summary>
        private void RadioButton_OnMouseEnter(object sender, MouseEventArgs e)
        {
            if (sender == this.Modify)
            {
                RootViewModel.DisplayDetailsHtmlPage("Maintenance_Modify.html", this.DetailsHtmlView);
            }
            else if (sender == this.Repair)
            {
                RootViewModel.DisplayDetailsHtmlPage("Maintenance_Repair.html", this.DetailsHtmlView);
            }
            else if (sender == this.Uninstall)
            {
                RootViewModel.DisplayDetailsHtmlPage("Maintenance_Uninstall.html", this.DetailsHtmlView);
            }
            else if (sender == this.Exit)
            {
                RootViewModel.DisplayDetailsHtmlPage("Maintenance_Exit.html", this.DetailsHtmlView);
            }
        }

        /// <summary>
        /// Every branch unchecks the other three buttons itself before checking the chosen one and
        /// storing its action, so exactly one of the four stays checked. Uninstall maps to
        /// UninstallationTypeEnum.Remove.
        /// </summary>
        private void RadioButton_OnClick(object sender, RoutedEventArgs e)
        {
            XRadioButton rb = sender as XRadioButton;

            if (rb == this.Modify)
            {
                this.Repair.IsChecked = false;
                this.Uninstall.IsChecked = false;
                this.Exit.IsChecked = false;

                this.Modify.IsChecked = true;
                this.root.UninstallAction = UninstallationTypeEnum.Modify;
            }
            else if (rb == this.Repair)
            {
                this.Modify.IsChecked = false;
                this.Uninstall.IsChecked = false;
                this.Exit.IsChecked = false;

                this.Repair.IsChecked = true;
                this.root.UninstallAction = UninstallationTypeEnum.Repair;
            }
            else if (rb == this.Uninstall)
            {
                this.Modify.IsChecked = false;
                this.Repair.IsChecked = false;
                this.Exit.IsChecked = false;

                this.Uninstall.IsChecked = true;
                this.root.UninstallAction = UninstallationTypeEnum.Remove;
            }
            else if (rb == this.Exit)
            {
                this.Modify.IsChecked = false;
                this.Repair.IsChecked = false;
                this.Uninstall.IsChecked = false;

                this.Exit.IsChecked = true;
                this.root.UninstallAction = UninstallationTypeEnum.Exit;
            }

            if (rb != null)
            {
                // The Next button takes the chosen button's content, so its caption matches the
                // selected action.
                this.Next.Content = rb.Content;
            }
        }

        private void goBackButton_Click(object sender, RoutedEventArgs e)
        {
            // GoBack is called only when the navigation journal holds an earlier page.
            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
            }
        }

        private void DetailsHtmlView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool isAllowedKey = false;
            // Modifiers must equal Control exactly, so Ctrl+Shift+C is blocked as well. Every
            // other key is marked handled and never reaches the browser.
            isAllowedKey |= (Key.C == e.Key) && (ModifierKeys.Control == e.KeyboardDevice.Modifiers);

            e.Handled = !isAllowedKey;
        }
    }
}
