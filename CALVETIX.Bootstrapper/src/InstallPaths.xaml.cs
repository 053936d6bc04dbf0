/*
 * Shows the configured installation paths, bound to the shared root model, and fills the details
 * browser with the HTML page of a path. At construction it shows the first page that displays, and
 * later the page of whichever entry the pointer enters. Keys pressed in the browser are filtered
 * so only Ctrl+C reaches it.
 */
namespace CALVETIX.Bootstrapper
{
    using System.Windows.Controls;
    using System.Windows.Input;
    using ERGOSIGN.XControls;

    public partial class InstallPaths : Page
    {
        RootViewModel ViewModel;

        public InstallPaths()
        {
            SetModel();
            this.InitializeComponent();

            // Null entries are skipped, and the loop stops at the first path whose page displays,
            // so later paths are not tried.
            foreach (InstallationPath ip in this.ViewModel.Configuration.InstallPaths.InstallPath)
            {
                if (ip != null && RootViewModel.DisplayDetailsHtmlPage(ip.DetailsHtmlPage, this.DetailsHtmlView))
                {
                    break;
                }
            }
        }

        private void SetModel()
        {
            this.ViewModel = Bootstrapper.RootModel;
            this.DataContext = ViewModel;
        }

        private void tvi_OnMouseEnter(object sender, MouseEventArgs e)
        {
            BrowseForFile txb = sender as BrowseForFile;
            InstallationPath instPath = txb.DataContext as InstallationPath;

            if (instPath != null)
            {
                // Load resource HTML files and display them in the described systems detail window
                RootViewModel.DisplayDetailsHtmlPage(instPath.DetailsHtmlPage, this.DetailsHtmlView);
            }
        }

        private void DetailsHtmlView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool isAllowedKey = false;
            isAllowedKey |= (Key.C == e.Key) && (ModifierKeys.Control == e.KeyboardDevice.Modifiers);
            e.Handled = !isAllowedKey;
        }
    }
}
