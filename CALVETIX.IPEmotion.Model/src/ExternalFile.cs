/*
 * Pairs a file name with a user data directory and works out where that file lives. It either
 * builds an entry path under the directory, or falls back from the given path to a file of the
 * same name in the user data folder.
 */
using CALVETIX.Shared;
using System;
using System.IO;

namespace CALVETIX.IPEmotion.Model
{
	public class ExternalFile
	{
		public ExternalFile(string fileName, string userDataDirectory)
		{
			FileName = fileName;
			UserDataDirectory = userDataDirectory;

		}
 
		public string FileName { get; set; }

		public string UserDataDirectory { get; set; }

		public string GetEntryName()
		{
			var directory = UserDataDirectory;
			// Adds a separator only when one is missing, so "data" and "data\" both give
			// "data\a.cfg" for FileName "C:\in\a.cfg" on Windows.
			if (!directory.EndsWith(Path.DirectorySeparatorChar.ToString()))
				directory += Path.DirectorySeparatorChar;
			directory += Path.GetFileName(FileName);
			return directory;
		}

		public static string GetFallbackFile(string fileName, string userDataDirectory)
		{
			return GetFallbackFile(fileName, userDataDirectory, string.Empty);
		}

		public static string GetFallbackFile(string fileName, string userDataDirectory, string subDirectory)
		{
			if (!string.IsNullOrEmpty(fileName))
			{
				if (File.Exists(fileName))
					return fileName;
				else
				{
					var path = ApplicationSettings.GetUserDataDirectory(userDataDirectory);
					if (!string.IsNullOrEmpty(subDirectory))
						path = ApplicationSettings.GetUserDataSubDirectory(userDataDirectory, subDirectory);
					path += Path.GetFileName(fileName);
					if (File.Exists(path))
						return path;
				}
			}
			return string.Empty;
		}
	}
}
