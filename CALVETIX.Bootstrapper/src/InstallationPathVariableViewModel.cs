/*
 * Gives the path-selection page the configured install paths and a localized headline.
 * InstallPaths returns the configuration's own list, so changes made through it reach the root's
 * configuration.
 */
using System;
using System.Collections.Generic;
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
    public class InstallationPathVariableViewModel : BaseViewModel
    {
        public InstallationPathVariableViewModel(RootViewModel root) : base(root) {}

		public List<InstallationPath> InstallPaths { get { return root.Configuration.InstallPaths.InstallPath; } }

		/// <summary>
		/// Headline to display
		/// </summary>
		public string Headline
		{
			get
			{
                // With no format arguments, the resource text must contain no placeholder such as
                // {0}, or String.Format throws FormatException.
                return String.Format(Strings.PATH_SELECTION_HEADLINE);
			}
		}
    }
}
