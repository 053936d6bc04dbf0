/*
 * Backs the licence page: Next is enabled only once the licence is accepted, and the button's
 * label depends on whether later wizard steps are still visible in other root view models. The
 * licence text is chosen from the thread UI culture, which the language selection view model sets,
 * so the language must be applied before the text is fetched.
 */
namespace CALVETIX.Bootstrapper
{
    using System.Threading;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    public class LicenseInstallVariableViewModel : BaseViewModel
    {
        private bool acceptLicense;

        public LicenseInstallVariableViewModel(RootViewModel root)
            : base(root)
        {
            // Assigned through the setter, so a NavigateNextEnabled notification already fires
            // during construction.
            this.AcceptLicense = false;
        }

        public LicenseInstallVariableViewModel LicenseInstallViewModel
        {
            // Returns the instance the root holds, not necessarily this object.
            get { return this.root.LicenseInstallViewModel; }
        }

        public bool AcceptLicense
        {
            get { return this.acceptLicense; }
            set
            {
                this.acceptLicense = value;
                // NavigateNextEnabled is derived from this flag, so without this notification the
                // bound Next button would not enable after the user accepts.
                this.OnPropertyChanged("NavigateNextEnabled");
            }
        }

        /// <summary>
        /// True when no type, scope or bundle-update step can follow and the install type is not
        /// Custom: Next then installs.
        /// </summary>
        public bool InstallFollows
        {
            get
            {
                // For example, if the scope selection is still visible, the result is false and
                // the button keeps its Next label.
                return !this.root.InstallationTypeViewModel.IsSelectionVisible
                    && this.root.InstallationType != InstallationTypeEnum.Custom
                    && !this.root.InstallationScopeViewModel.IsSelectionVisible
                    && !this.root.InstallationViewModel.DoBundleUpdateVisible;
            }
        }

        public string NextButtonContent
        {
            get 
            {
                var content = string.Format(CALVETIX.Bootstrapper.Resources.Strings.Next);

                // The button reads "Install" only when the installation follows.
                if (this.InstallFollows)
                {
                    content = string.Format(CALVETIX.Bootstrapper.Resources.Strings.Install_Content);
                }

                return content;
            }
        }

        public bool NavigateNextEnabled
        {
            get { return this.AcceptLicense; }
        }

        public bool NavigateBackEnabled
        {
            get { return true; }
        }

        public byte[] GetLicenseTextByteArray()
        {
            byte[] license;
            // Exact, case-sensitive comparison against the UI culture name; every culture other
            // than de-DE and fr-FR gets the English licence.
            string currentCulture = Thread.CurrentThread.CurrentUICulture.ToString();

            // English is assigned first so it stays the result whenever neither comparison below
            // matches.
            license = Properties.Resources.Licence_en_US;

            if (string.Compare(currentCulture, "de-DE") == 0)
            {
                license = Properties.Resources.Licence_de_DE;
            }
            else if (string.Compare(currentCulture, "fr-FR") == 0)
            {
                license = Properties.Resources.Licence_fr_FR;
            }

            return license;
        }
    }
}
