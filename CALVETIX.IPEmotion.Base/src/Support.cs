using System;
using Microsoft.Win32;
using System.Security.Cryptography;

using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Base
{
	/// <summary>
	/// Provided Support in the plugins.
	/// </summary>
	public static class Support
	{
#region Private members

		/// <summary>
		/// URL for English site of the portal.
		/// </summary>
		private const string MyIpeBaseUrlEn = "http://portal.example/en";
		
		/// <summary>
		/// URL for German site of the portal.
		/// </summary>
		private const string MyIpeBaseUrlDe = "http://portal.example";

		/// <summary>
		/// URL for English plugin site of the portal.
		/// </summary>
		private const string MyIpePluginUrlEn = MyIpeBaseUrlEn + "/plugins";

		/// <summary>
		/// URL for German plugin site of the portal.
		/// </summary>
		private const string MyIpePluginUrlDe = MyIpeBaseUrlDe + "/plugins";

		/// <summary>
		/// URL for English site of the portal support.
		/// </summary>
		private const string MyIpeSupportUrlEn = "https://portal.example/en/support";
		
		/// <summary>
		/// URL for German site of the portal support.
		/// </summary>
		private const string MyIpeSupportUrlDe = "https://portal.example/support";
		
		/// <summary>
		/// URL for English site of the portal license.
		/// </summary>
		private const string MyIpeLicenseUrlEn = "https://portal.example/en/license/app";
		
		/// <summary>
		/// URL for German site of the portal license.
		/// </summary>
		private const string MyIpeLicenseUrlDe = "https://portal.example/license/app";

		/// <summary>
		/// URL for unlocking the portal license.
		/// </summary>
        private const string MyIpeLicenseUnlockUrl = "http://portal.example/licence/api/get-unlock-code";

		/// <summary>
		/// Returns the current language as string.
		/// </summary>
		/// <returns>Current language</returns>
		private static string CurrentLanguage()
		{
			// Expects a culture name such as "de-DE", which gives "de". A culture without "-"
			// makes IndexOf return -1, and Substring then throws.
			string language = CALVETIX.Shared.ApplicationSettings.ApplicationCulture;
			return language.Substring(0, language.IndexOf("-"));
		}

#endregion Private members

#region Interface

		/// <summary>
		/// Get the Licence URL.
		/// </summary>
		/// <returns>URl. Placeholders in the url are empty.</returns>
		public static string GetLicenseUrl()
		{
			// Only "de" selects the German page. Every other language, such as "fr", falls back to
			// English.
			switch (CurrentLanguage())
			{
				case "de":
					return MyIpeLicenseUrlDe;

				default:
					return MyIpeLicenseUrlEn;
			}
		}

		/// <summary>
		/// Get the Support URL.
		/// </summary>
		/// <returns>URl. Placeholders in the url are empty.</returns>
		public static string GetSupportUrl()
		{
			// Same rule as the license URL: "de" gives German, anything else gives English.
			switch (CurrentLanguage())
			{
				case "de":
					return MyIpeSupportUrlDe;

				default:
					return MyIpeSupportUrlEn;
			}
		}

		/// <summary>
		/// Get the plugin URL.
		/// </summary>
		/// <returns>URl. Placeholders in the url are empty.</returns>
		public static string GetPluginUrl()
		{
			// The plugin URLs are the base URLs plus "/plugins", so changing a base URL moves
			// these too.
			switch (CurrentLanguage())
			{
				case "de":
					return MyIpePluginUrlDe;

				default:
					return MyIpePluginUrlEn;
			}
		}


		/// <summary>
		/// Get the home url.
		/// </summary>
		/// <returns>URL. Placeholders in the url are empty.</returns>
		public static string GetLicenseInfoUri()
		{
			// Returns the portal root for the language, not the license page from GetLicenseUrl.
			switch (CurrentLanguage())
			{
				case "de":
					return MyIpeBaseUrlDe;

				default:
					return MyIpeBaseUrlEn;
			}
		}


		/// <summary>
		/// Get the unlock url.
		/// </summary>
		/// <returns>URL</returns>
		public static string GetLicenseUnlockUrl()
		{
			string lang = CurrentLanguage();
			
			// One URL serves every language.
			return MyIpeLicenseUnlockUrl;
		}
#endregion Interface
	}
}
