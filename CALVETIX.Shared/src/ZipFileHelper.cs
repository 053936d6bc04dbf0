/*
 * Extracts selected zip entries into the user's temp folder, returns their paths, and later
 * deletes such files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;

namespace CALVETIX.Shared
{
    public static class ZipFileHelper
    {
        /// <summary>
        /// Only the file name is lower-cased, so sourceFileExtension must be lower case, e.g.
        /// ".zip"; otherwise an empty list returns unopened.
        /// </summary>
        public static List<string> ExtractZippedFiles(string sourceFileName, string sourceFileExtension, string fileExtension, string password)
        {
            var extractedFiles = new List<string>();
            if (!sourceFileName.ToLower().EndsWith(sourceFileExtension))
            {
                return extractedFiles;
            }

            using (var file = ZipFile.Read(sourceFileName))
            {
                if (!string.IsNullOrEmpty(password))
                {
                    file.Password = password;
                }
                string destinationDirectory = System.IO.Path.GetTempPath();
                string destinationRoot = Path.GetFullPath(destinationDirectory);
                if (!destinationRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    destinationRoot += Path.DirectorySeparatorChar;
                }
                foreach (var f in file)
                {
                    // An empty fileExtension selects every entry; the suffix match ignores case.
                    if (string.IsNullOrEmpty(fileExtension) || f.FileName.EndsWith(fileExtension, StringComparison.InvariantCultureIgnoreCase))
                    {
                        string targetPath = Path.GetFullPath(Path.Combine(destinationRoot, f.FileName));
                        // Entries resolving outside the temp root, such as "..\x.txt", are
                        // skipped.
                        if (!targetPath.StartsWith(destinationRoot, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        f.Extract(destinationDirectory, ExtractExistingFileAction.OverwriteSilently);
                        // The path uses the entry name as stored, which may contain forward
                        // slashes.
                        extractedFiles.Add(destinationDirectory + f.FileName);
                    }
                }
            }

            return extractedFiles;
        }

        /// <summary>
        /// Clears read-only first, since File.Delete fails on such files; per-file errors are
        /// ignored so the rest are tried.
        /// </summary>
        public static void RemoveTempraryFiles(List<string> files)
        {
            foreach (var file in files)
            {
                try
                {
                    if ((File.GetAttributes(file) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        File.SetAttributes(file, FileAttributes.Normal);
                    }
                    File.Delete(file);
                }
                catch
                {
                }
            }
        }
    }
}
