using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace CALVETIX.Shared.Base
{
	/// <summary>
	/// Provides path of the calling assembly.
	/// </summary>
	public static class AssemblyHelper
	{
		#region Methods
		/// <summary>
		/// Gets the actual application path.
		/// </summary>
		/// <returns>Path of the actual application / assembly</returns>
		public static string GetApplicationPath()
		{
			return Path.GetDirectoryName(GetApplicationFileName());
		}

		/// <summary>
		/// Gets the actual application file name including it's path.
		/// </summary>
		/// <returns>File name and path of calling assembly.</returns>
		public static string GetApplicationFileName()
		{
			// Falls back to the executing assembly's location when the main module is unavailable
			// or its file name is empty; any exception from reading the process module is
			// swallowed.
			var applicationFileName = string.Empty;
			try
			{
				var moduleFileName = Process.GetCurrentProcess().MainModule;
				if (moduleFileName != null)
				{
					applicationFileName = moduleFileName.FileName;
				}
			}
			catch
			{
			}
			finally
			{
				// Runs in finally so the fallback applies both after an exception and after a null
				// or empty module name.
				if (string.IsNullOrEmpty(applicationFileName))
				{
					applicationFileName = Assembly.GetExecutingAssembly().Location;
				}
			}

			return applicationFileName;
		}

		/// <summary>
		/// Gets path of assembly path of this shared library.
		/// </summary>
		/// <returns>File name and path of shared library.</returns>
		public static string GetSharedBaseLibraryPath()
		{
			return Path.GetDirectoryName(GetSharedBaseLibraryFileName());
		}

		/// <summary>
		/// Gets path of assembly of this shared library.
		/// </summary>
		/// <returns>File name and path of shared library.</returns>
		public static string GetSharedBaseLibraryFileName()
		{
			// Location of this library's own assembly, which can differ from the application path
			// when the library is loaded from elsewhere.
			return Assembly.GetExecutingAssembly().Location;
		}
		#endregion
	}
}
