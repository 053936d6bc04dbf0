using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a list of plugin versions.
    /// </summary>
    public class PluginVersionList
    {
        #region members

        /// <summary>
        /// List of plugin versions.
        /// </summary>
        private readonly List<PluginVersion> versionList = new List<PluginVersion>();
        #endregion
        
        #region methods
        /// <summary>
        /// Adds a version to the version list and sorts them.
        /// </summary>
        /// <param name="newVersion">The version to be added.</param>
        /// <returns>True if added, false if an equal version is already listed.</returns>
        public bool AddVersion(PluginVersion newVersion)
        {
            // insert sorted into main plugin list
            int index = -1;
            // The list is kept in descending order: newest first, compared by major, minor,
            // private, build.
            foreach (PluginVersion version in versionList)
            {
                // count index
                index++;

                // Diff in major 
                if (version.VersionMajor <= newVersion.VersionMajor)
                {
                    // add it here
                    if (version.VersionMajor < newVersion.VersionMajor)
                    {
                        // Inserts before the first entry that is smaller, so larger versions stay
                        // in front.
                        versionList.Insert(index, newVersion);
                        return true;
                    }

                    // check if minor is bigger
                    if (version.VersionMinor <= newVersion.VersionMinor)
                    {
                        // add it here
                        if (version.VersionMinor < newVersion.VersionMinor)
                        {
                            versionList.Insert(index, newVersion);
                            return true;
                        }

                        // check if private is bigger
                        if (version.VersionPrivate <= newVersion.VersionPrivate)
                        {
                            // add it here
                            if (version.VersionPrivate < newVersion.VersionPrivate)
                            {
                                versionList.Insert(index, newVersion);
                                return true;
                            }

                            // check if build is bigger
                            if (version.VersionBuild <= newVersion.VersionBuild)
                            {
                                // add it here
                                if (version.VersionBuild < newVersion.VersionBuild)
                                {
                                    versionList.Insert(index, newVersion);
                                    return true;
                                }

                                // all parts equal => do not add
                                return false;
                            }
                        }

                    }
                }
            }

            // otherwise => add it at the end
            versionList.Add(newVersion);
            return true;
        }

        /// <summary>
        /// adds an auto version to the version list.
        /// </summary>
        /// <returns>Returns if latest entry exists</returns>
        public bool AddAutoVersion()
        {
            // check if list is empty
            if (versionList.Count < 1)
            {
                return false;
            }
            else
            {
                // add an auto version for our latest release to the main version list.
                PluginVersion latest = versionList[0];
                var pluginVersion = new PluginVersion(latest);
                // The auto entry goes before the version it copies, so the list holds both.
                versionList.Insert(0, pluginVersion);
                return true;
            }
        }

        /// <summary>
        /// Updates the version list and sets the preferred version to the specified version.
        /// </summary>
        /// <param name="versionName">The version to be preferred.</param>
        /// <returns>True on success.</returns>
        public bool SetPreferredVersion(string versionName)
        {
            // find preferred version
            int index = -1;
            foreach (PluginVersion version in versionList)
            {
                index++;
                // Exact, case-sensitive match on VersionName, including any "=" suffix.
                if (versionName == version.VersionName)
                {
                    // remove it, and add it at the first position in the list
                    versionList.RemoveAt(index);
                    versionList.Insert(0, version);
                    return true;
                }
            }

            // preferred version unknown
            return false;
        }

        /// <summary>
        /// Returns the amount of stored versions.
        /// </summary>
        /// <returns>The amount of versions.</returns>
        public int GetVersionCount()
        {
            return versionList.Count;
        }

        /// <summary>
        /// Returns the plugin version.
        /// </summary>
        /// <param name="index">The index of the requested version.</param>
        /// <returns>The plugin version.</returns>
        public PluginVersion GetVersion(int index)
        {
            return versionList[index];
        }

        /// <summary>
        /// Removes the topmost version including all versions which were found in the same directory.
        /// </summary>
        /// <returns>Returns the amount of source versions which haven been deleted or 0 on failure.</returns>
        public int RemoveTopMostVersion()
        {
            // check if list is empty
            if (versionList.Count < 1)
            {
                return 0;
            }

            // remove the top most version
            PluginVersion latest = versionList[0];
            // Removes the front entry, which may be the auto entry or a preferred version, not
            // necessarily the newest.
            versionList.RemoveAt(0);

            // count source versions
            int retVal = 1;

            // remember whether an auto version has been removed
            bool oldAutoVersion = latest.AutoVersion;

            // test versions while reverse counting (because removing shifts elements left)
            for (int index = versionList.Count - 1; index >= 0; index--)
            {
                // get next version 
                PluginVersion next = versionList[index];

                // check if version is equal regarding path
                if (string.Compare(latest.VersionPath, next.VersionPath, true) == 0)
                {
                    oldAutoVersion |= next.AutoVersion;

                    // update list 
                    versionList.RemoveAt(index);

                    // count removed versions
                    retVal++;
                }
            }

            // update auto version if needed
            if (oldAutoVersion == true && AddAutoVersion() == true)
            {
                // For example, removing an auto entry and its fixed copy counts 2, then 1 after
                // the new auto entry.
                retVal--;
            }

            // return amount of removed versions, also ignoring auto version which has been added after
            return retVal;
        }
        #endregion
    }
}
