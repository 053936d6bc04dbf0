namespace CALVETIX.Bootstrapper
{
    using System;

    /// <summary>
    /// View model for the per-machine / per-user choice; keeps root.InstallationScope and the
    /// engine variable named by InstallationScopeVariable in step.
    /// </summary>
    public class InstallationScopeVariableViewModel : BaseViewModel
    {
        public InstallationScopeVariableViewModel(RootViewModel root) : base(root) {}

        /// <summary>
        /// Name of the engine string variable that holds the scope, or null when the configuration
        /// has none.
        /// </summary>
        public String InstallationScope
        {
            get
            {
                return root.Configuration.InstallationScopeVariable != null ? root.Configuration.InstallationScopeVariable.Value : null;
            }
        }

        /// <summary>
        /// True only when the variable is configured visible and exists in the engine.
        /// </summary>
        public Boolean IsSelectionVisible
        {
            get
            {
                return !String.IsNullOrEmpty(InstallationScope) && root.Configuration.InstallationScopeVariable.Visible &&
                    Engine.StringVariables.Contains(InstallationScope);
            }
        }

        public void SetPerMachineInstallation()
        {
            SetInstallationScope(InstallationScopeEnum.perMachine);
        }

        public void SetPerUserInstallation()
        {
            SetInstallationScope(InstallationScopeEnum.perUser);
        }

        /// <summary>
        /// Writes the enum name, "perMachine" or "perUser", as the WiX InstallScope values read.
        /// </summary>
        private void SetInstallationScope(InstallationScopeEnum scope)
        {
            root.InstallationScope = scope;
            if (!String.IsNullOrEmpty(InstallationScope) && Engine.StringVariables.Contains(InstallationScope))
            {
                Engine.StringVariables[InstallationScope] = scope.ToString("G");
            }
        }
    }
}
