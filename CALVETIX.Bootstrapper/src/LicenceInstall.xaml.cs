/*
 * Shows the license text as RTF in a rich text box and copies the state of the acceptance checkbox
 * into the license view model.
 */
namespace CALVETIX.Bootstrapper
{
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;

    public partial class LicenceInstall : Page
    {
        private LicenseInstallVariableViewModel viewModel;

        public LicenceInstall()
        {
            SetModel(Bootstrapper.RootModel.LicenseInstallViewModel);
            // Runs before LoadLicenseFile because LicenceDisplay exists only after the generated
            // InitializeComponent has connected it.
            this.InitializeComponent();
            LoadLicenseFile();
        }

        private void LoadLicenseFile()
        {
            byte[] license = viewModel.GetLicenseTextByteArray();
            var licenseStream = new MemoryStream(license);

            // The range spans the whole document, so loading replaces any existing content with
            // the RTF bytes from the model.
            TextRange textRange = new TextRange(LicenceDisplay.Document.ContentStart, LicenceDisplay.Document.ContentEnd);
            textRange.Load(licenseStream, System.Windows.DataFormats.Rtf);
        }

        public void SetModel(LicenseInstallVariableViewModel viewModel)
        {
            this.DataContext = viewModel;
            this.viewModel = viewModel;
        }

        private void AcceptLicence_Click(object sender, RoutedEventArgs e)
        {
            this.viewModel.AcceptLicense = this.AcceptLicence.IsChecked.Value;
        }
    }
}
