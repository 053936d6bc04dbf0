/*
 * Lists a directory's files or subdirectories, removes entries whose attributes overlap a
 * caller-supplied exclusion mask, and sorts the rest with StringSortingHelper.CompareNaturally on
 * their names. Both listing methods return null, not an empty array, when nothing remains or when
 * listing throws, because their catch blocks swallow every exception. UserCanOpenDirectory tests
 * access by trying to list subdirectories. ValidatePathName trims a path string and returns the
 * directory's full path only if it exists, otherwise an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVETIX.Shared;

namespace CALVETIX.Visual.Controls
{
    internal static class DirectoryInfoHelper
    {

        private static int CompareFilesHandler(FileInfo f1, FileInfo f2)
        {
            return StringSortingHelper.CompareNaturally(f1.Name, f2.Name);
        }

        private static int CompareDirectoriesHandler(DirectoryInfo d1, DirectoryInfo d2)
        {
            return StringSortingHelper.CompareNaturally(d1.Name, d2.Name);
        }

        internal static FileInfo[] GetNonHiddenFiles( DirectoryInfo dirInfo
            , FileAttributes fileExclusionAttributes)
        {
            FileInfo[] result = null;
            try
            {
                List<FileInfo> files = new List<FileInfo>(dirInfo.GetFiles());
                // A zero mask skips filtering entirely, so every file is kept.
                if (fileExclusionAttributes != 0)
                    for (int idx = files.Count - 1; idx >= 0; idx--)
                    {
                        FileInfo f = files[idx];
                        // Any shared bit excludes the file, e.g. with a mask of Hidden|System, a
                        // file marked Hidden|Archive gives a non-zero AND and is removed.
                        if ((f.Attributes & fileExclusionAttributes) != 0)
                            files.Remove(f);
                    }
                // When the list ends up empty, result stays null, so callers must check for null
                // rather than a zero-length array.
                if (files.Count > 0)
                {
                    files.Sort(new Comparison<FileInfo>(CompareFilesHandler) );
                    result = files.ToArray();
                }
            }
            catch (System.NotSupportedException )
            {
            }
            catch (System.IO.DirectoryNotFoundException )
            {
            }
            catch (System.UnauthorizedAccessException )
            {
            }
            catch (System.IO.IOException )
            {
            }
            catch (Exception )
            {
            }

            return result;
        }

        internal static DirectoryInfo[] GetNonHiddenDirectories( 
            DirectoryInfo dirInfo
            , FileAttributes directoryExclusionAttributes)
        {
            DirectoryInfo[] result = null;
            try
            {
                List<DirectoryInfo> directories = new List<DirectoryInfo>(dirInfo.GetDirectories());
                if (directoryExclusionAttributes != 0)
                    for (int idx = directories.Count - 1; idx >= 0; idx--)
                    {
                        DirectoryInfo d = directories[idx];
                        if ((d.Attributes & directoryExclusionAttributes) != 0)
                            directories.Remove(d);
                    }
                
                if (directories.Count > 0)
                {
                    directories.Sort(new Comparison<DirectoryInfo>(CompareDirectoriesHandler));
                    result = directories.ToArray();
                }
            }
            catch
            {
            }

            return result;
        }
        
        public static bool UserCanOpenDirectory( DirectoryInfo di )
        {
            try
            {
                // Success of this call is the whole test; any exception it throws leads to false.
                List<DirectoryInfo> directories = new List<DirectoryInfo>(di.GetDirectories());
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                // user does not have the permission to access that directory
            }
            catch (System.IO.DirectoryNotFoundException)
            {
            }
            catch (Exception)
            {
                // in nearly all cases we suppress exceptions here
                // to ensure reading dirs without exceptions..
            }
            return false;
        }

        internal static string ValidatePathName(string pathString)
        {
            string result = pathString;

            // Every trailing separator is stripped, so "D:\\" becomes "D:".
            while (result.EndsWith(new string(System.IO.Path.DirectorySeparatorChar, 1)) )
                result = result.Remove(result.Length-1);

            // A bare drive like "D:" gets its separator back, giving "D:\" so the drive root is
            // checked.
            if (result.Length == 2 && result[1] == System.IO.Path.VolumeSeparatorChar ) //root like 'D:'
                result = result + System.IO.Path.DirectorySeparatorChar;
            else if (result.Length > 2 && result.StartsWith(@"\\") && result.IndexOf(System.IO.Path.DirectorySeparatorChar, 2) < 2)
                return string.Empty;

            string final = string.Empty;

            // An input made only of separators is empty after trimming and falls through to the
            // empty result.
            if( result.Length > 0)
                try
                {
                    // Invalid path characters make the constructor throw, which the catch turns
                    // into an empty result.
                    System.IO.DirectoryInfo di = new DirectoryInfo(result);
                    if (di.Exists)
                       final = di.FullName;
                }
                catch
                {

                }
            

            return final;
        }

    }
}
