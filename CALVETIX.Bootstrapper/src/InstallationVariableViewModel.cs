namespace CALVETIX.Bootstrapper
{
    using System;
    using System.Windows;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// View model for the rest of the options page: whether older installed versions of the bundle
    /// are removed, and whether the main installation path is chosen on that page.
    /// </summary>
    public class InstallationVariableViewModel : BaseViewModel
    {
        private bool doBundleUpdate = true;
        private bool doBundleUpdateVisible;

        public InstallationVariableViewModel(RootViewModel root)
            : base(root)
        {
            Bootstrapper.Model.Bootstrapper.DetectRelatedBundle += DetectRelatedBundle;
            Bootstrapper.Model.Bootstrapper.PlanRelatedBundle += PlanRelatedBundle;
        }

        /// <summary>
        /// True once an older version of this bundle was detected, so it can be kept or removed.
        /// </summary>
        public bool DoBundleUpdateVisible
        {
            get { return this.doBundleUpdateVisible; }
        }

        /// <summary>
        /// True (the default) removes the older versions, as the upgrade would.
        /// </summary>
        public bool DoBundleUpdate
        {
            get { return this.doBundleUpdate; }
            set
            {
                this.doBundleUpdate = value;
                this.OnPropertyChanged("DoBundleUpdate");
            }
        }

        /// <summary>
        /// The main path is chosen on the options page when it is visible, unless a Custom
        /// installation has features or paths of its own to show on the following pages.
        /// </summary>
        public bool DisplayMainInstallationPathOnOptionsPage
        {
            get
            {
                return root.Configuration.InstallPaths.Main.Visible &&
                    (root.InstallationType != InstallationTypeEnum.Custom ||
                     (!root.Configuration.HasOptionalFeatures && !root.Configuration.HasVisiblePaths));
            }
        }

        public Visibility MainInstallationPathOnOptionsPageVisibility
        {
            get { return DisplayMainInstallationPathOnOptionsPage ? Visibility.Visible : Visibility.Collapsed; }
        }

        private void DetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            if (e.Operation == RelatedOperation.MajorUpgrade)
            {
                this.doBundleUpdateVisible = true;
                this.OnPropertyChanged("DoBundleUpdateVisible");
            }
        }

        /// <summary>
        /// Keeping the older versions leaves their upgrade unplanned.
        /// </summary>
        private void PlanRelatedBundle(object sender, PlanRelatedBundleEventArgs e)
        {
            if (!this.DoBundleUpdate)
            {
                e.State = RequestState.None;
            }
        }
    }
}
