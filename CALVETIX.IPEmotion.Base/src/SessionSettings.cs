using System;
using System.Collections.Generic;
using System.IO;
using CALVETIX.Shared;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>Session depending paths.</summary>
    /// <date>2013-02-22</date>
    public class SessionSettings
    {
        #region public const

        /// <summary>Tag for the user level, that is visible to override the own user saved picture directory.</summary>
        public const string NODE_NAME_IMAGE_DIRECTORY = "Pictures";

        /// <summary>Tag for the user level, that is visible to override the own user map directory.</summary>
        public const string NODE_NAME_MAP_DIRECTORY = "Map";

        /// <summary>Tag for the user level, that is visible to override the own user traffic directory.</summary>
        public const string NODE_NAME_TRAFFIC_DIRECTORY = "Traffic";

        /// <summary>Tag for the user level, that is visible to override the own user 3d model directory.</summary>
        public const string NODE_NAME_3DMODEL_DIRECTORY = "3DModels";

        #endregion public const

        #region public static methods

        /// <summary>
        /// Cache from tag to path for the process lifetime; it is shared static state with no
        /// locking.
        /// </summary>
        private static readonly Dictionary<string, string> sessionPathList = new Dictionary<string, string>();

        /// <summary>
        /// Retrieves the path of the corresponding user data directory tag.
        /// </summary>
        /// <param name="tag">The user data directory tag.</param>
        /// <returns>The corresponding directory or an empty string.</returns>
        public static string GetUserDataDirectory(string tag)
        {
            if (!sessionPathList.ContainsKey(tag))
            {
                sessionPathList.Add(tag, ApplicationSettings.GetUserDataDirectory(tag));
            }

            return sessionPathList[tag];
        }

        /// <summary>
        /// Set the user data directory, and add it to the session paths.
        /// </summary>
        /// <param name="tag">The user data directory tag.</param>
        /// <param name="path">The directory path.</param>
        public static void SetUserDataDirectory(string tag, string path)
        {
            if (!sessionPathList.ContainsKey(tag))
            {
                sessionPathList.Add(tag, path);
            }
            else
            {
                sessionPathList[tag] = path;
            }
        }

        /// <summary>
        /// Retrieves the path of the corresponding user data directory tag.
        /// If the parent folder tag changes, or the folder tag directory doesn't exist, 
        /// the directory will be created.
        /// </summary>
        /// <param name="tag">The user data directory tag.</param>
        /// <param name="parentFolderTag">The parent path folder.</param>
        /// <returns>The corresponding directory, the parent folder or an empty string.</returns>
        public static string GetUserDataDirectory(string tag, string parentFolderTag)
        {
            if (string.IsNullOrEmpty(tag) || string.IsNullOrEmpty(parentFolderTag))
            {
                return string.Empty;
            }

            string parentFolder = ApplicationSettings.GetUserDataDirectory(parentFolderTag);

            // Invalid parent folder.
            if (string.IsNullOrEmpty(parentFolder))
            {
                return string.Empty;
            }

            // A trailing separator is needed so the string comparison with the saved initial path
            // works.
            if (!parentFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                parentFolder += Path.DirectorySeparatorChar;
            }
            
            if (!sessionPathList.ContainsKey(tag))
            {
                // Create new map entry.
                string initialPath = parentFolder;
                
                string path = parentFolder + tag + Path.DirectorySeparatorChar;

                try
                {
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    // The tag path is added and the parent's initial path is set; if the tag key
                    // already exists, Add throws, the catch runs, and the parent folder is
                    // returned.
                    sessionPathList.Add(tag, path);
                    // Records which parent folder the tag path was built from, to detect a later
                    // change.
                    sessionPathList[parentFolderTag + "_INITIAL_PATH"] = initialPath;
                }
                catch (Exception)
                {
                    return parentFolder;
                }

                return path;
            }           
            else  
            {
                // Goes through the one-argument lookup, so a missing initial-path key is filled
                // from ApplicationSettings.
                string initialPath = GetUserDataDirectory(parentFolderTag + "_INITIAL_PATH");

                if (!initialPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    initialPath += Path.DirectorySeparatorChar;
                }

                // If the parent path changes, or the initial path differs create a new path and change the map entry.
                if (!initialPath.Equals(parentFolder))
                {
                    // Create new map entry.
                    sessionPathList[parentFolderTag + "_INITIAL_PATH"] = parentFolder;

                    // Rebuilt below the new parent, e.g. "D:\New\" plus "Map" gives "D:\New\Map\".
                    parentFolder += tag + Path.DirectorySeparatorChar;

                    // Only a missing directory is caught here; other IO errors reach the caller.
                    try
                    {
                        if (!Directory.Exists(parentFolder))
                        {
                            Directory.CreateDirectory(parentFolder);
                        }

                        sessionPathList[tag] = parentFolder;
                    }
                    catch (DirectoryNotFoundException)
                    {
                        return string.Empty;
                    }

                    return parentFolder;
                }
                else 
                {
                // Everything is fine.
                return sessionPathList[tag];
                }


            }
        
        }
        #endregion public static methods
    }
}
