/*
 * Links the UI's installation type to an engine string variable whose name comes from the
 * configuration's InstallationTypeVariable. Refresh reads that variable and applies the matching
 * Set method. Each Set method stores the type on the root view model and, when the variable
 * exists, writes the enum name back. IsVisible and IsSelectionVisible decide whether the choice is
 * offered, and IsVisible logs when the named variable is missing.
 */
using System;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using ERGOSIGN.XControls;

using CALVETIX.Bootstrapper.Resources;
using System.Windows.Threading;

namespace CALVETIX.Bootstrapper
{
    public class InstallationTypeVariableViewModel : BaseViewModel
    {
        public InstallationTypeVariableViewModel(RootViewModel root) : base(root) {}
        /// <summary>
        /// Also clears root.Canceled. The comparisons are case-sensitive against the enum names, so
        /// a value such as "full" matches nothing and root.InstallationType stays unchanged. A
        /// missing name or variable selects Full.
        /// </summary>
        public void Refresh()
        {
            root.Canceled = false;

            if (!String.IsNullOrEmpty(InstallationType) &&
                (Engine.StringVariables.Contains(InstallationType)))
            {
                // FormatString resolves references inside the stored value before it is compared.
                String installationType = Engine.FormatString(Engine.StringVariables[InstallationType]);
                if (String.Compare(installationType, InstallationTypeEnum.Full.ToString("G"), false) == 0)
                {
                    SetFullInstallation();
                }
                if (String.Compare(installationType, InstallationTypeEnum.Typical.ToString("G"), false) == 0)
                {
                    SetTypicalInstallation();
                }
                if (String.Compare(installationType, InstallationTypeEnum.Custom.ToString("G"), false) == 0)
                {
                    SetCustomInstallation();
                }
            }
            else
            {
                SetFullInstallation();
            }
        }
        /// <summary>
        /// Returns the variable's name, not the chosen type, or null when no
        /// InstallationTypeVariable is configured.
        /// </summary>
        public String InstallationType
        {
            get
            {
                String installationType = null;
                if (root.Configuration.InstallationTypeVariable != null)
                {
                    installationType = root.Configuration.InstallationTypeVariable.Value;
                }
                return installationType;
            }
        }
        /// <summary>
        /// True only when the name is set, the engine knows the variable, and the configuration has
        /// optional features, visible paths or a visible main path.
        /// </summary>
        public Boolean IsVisible
        {
            get
            {
                Boolean result = false;
                if (root.Configuration.InstallationTypeVariable != null &&
                    !String.IsNullOrEmpty(root.Configuration.InstallationTypeVariable.Value))
                {
                    if (Engine.StringVariables.Contains(root.Configuration.InstallationTypeVariable.Value))
                    {
                        result = root.Configuration.HasOptionalFeatures || root.Configuration.HasVisiblePaths || root.Configuration.InstallPaths.Main.Visible;
                    }
                    else
                    {
                        //variable does not exist, log error
                        string message = string.Empty;
                        message = String.Format("'InstallationTypeVariable' found in setup description, but corresponding Variable with Name \"{0}\" not found.", InstallationType);
                        Engine.Log(LogLevel.Verbose,message);
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Requires IsVisible and the configuration entry's own Visible flag.
        /// </summary>
        public Boolean IsSelectionVisible
        {
            get
            {
                Boolean result = false;
                if (root.Configuration.InstallationTypeVariable != null)
                {
                    result = IsVisible && root.Configuration.InstallationTypeVariable.Visible;
                }
                return result;
            }
        }

        /// <summary>
        /// Headline to display
        /// </summary>
        public String Headline
        {
            get
            {
                return String.Format(Strings.INSTALLATION_TYPE_HEADLINE);
            }
        }

        /// <summary>
        /// root.InstallationType is updated even when the variable is missing. The written "G" name
        /// is the form Refresh compares against, so the value round-trips.
        /// </summary>
        public void SetFullInstallation()
        {
            root.InstallationType = InstallationTypeEnum.Full;
            if (!String.IsNullOrEmpty(InstallationType) && Engine.StringVariables.Contains(InstallationType))
            {
                Engine.StringVariables[InstallationType] = root.InstallationType.ToString("G");
            }
        }
        public void SetTypicalInstallation()
        {
            root.InstallationType = InstallationTypeEnum.Typical;
            if (!String.IsNullOrEmpty(InstallationType) && Engine.StringVariables.Contains(InstallationType))
            {
                Engine.StringVariables[InstallationType] = root.InstallationType.ToString("G");
            }
        }
        public void SetCustomInstallation()
        {
            root.InstallationType = InstallationTypeEnum.Custom;
            if (!String.IsNullOrEmpty(InstallationType) && Engine.StringVariables.Contains(InstallationType))
            {
                Engine.StringVariables[InstallationType] = root.InstallationType.ToString("G");
            }
        }
    }
}
