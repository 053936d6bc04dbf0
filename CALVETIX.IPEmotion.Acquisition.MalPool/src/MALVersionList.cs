/*
 * Keeps MalVersion entries sorted with the highest version first, compared by major, then minor,
 * then private, then build number, and treats index 0 as the top or preferred entry. AddVersion
 * keeps that order, while AddAutoVersion and SetPreferredVersion put an entry at the front
 * regardless of order. RemoveTopMostVersion takes off the front entry together with every entry
 * sharing its path, and rebuilds an auto entry from the new front when needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public class MalVersionList
    {
        # region fields

        /// <summary>
        /// list ordered by version: highest version first
        /// </summary>
        private readonly List<MalVersion> versionList = new List<MalVersion>();

        # endregion fields


        # region methoden

        public bool AddVersion(MalVersion newVersion)
        {
            int index = -1;
            foreach (MalVersion currentVersion in this.versionList)
            {
                // Each insert returns at once, so the foreach never continues over a list it has
                // changed.
                index++;

                // check major #
                if (currentVersion.VersionMajor > newVersion.VersionMajor)
                {
                    continue;
                }
                if (currentVersion.VersionMajor < newVersion.VersionMajor)
                {
                    this.versionList.Insert(index, newVersion);
                    return true;
                }

                // check minor #
                if (currentVersion.VersionMinor > newVersion.VersionMinor)
                {
                    continue;
                }
                if (currentVersion.VersionMinor < newVersion.VersionMinor)
                {
                    this.versionList.Insert(index, newVersion);
                    return true;
                }

                // check private #
                if (currentVersion.VersionPrivate > newVersion.VersionPrivate)
                {
                    continue;
                }
                if (currentVersion.VersionPrivate < newVersion.VersionPrivate)
                {
                    this.versionList.Insert(index, newVersion);
                    return true;
                }

                // check build #
                if (currentVersion.VersionBuild > newVersion.VersionBuild)
                {
                    continue;
                }
                if (currentVersion.VersionBuild < newVersion.VersionBuild)
                {
                    this.versionList.Insert(index, newVersion);
                    return true;
                }

                // same version is already in list!
                return false;
            }

            // add new version to end of list
            this.versionList.Add(newVersion);
            return true;
        }


        /// <summary>
        /// Fails on an empty list because there is no entry to build from.
        /// </summary>
        public bool AddAutoVersion()
        {
            if (this.versionList.Count < 1)
            {
                // this is not possible
                return false;
            }

            MalVersion newAuto = new MalVersion(this.versionList[0]);
            this.versionList.Insert(0, newAuto);
            return true;
        }


        /// <summary>
        /// set the preferred version manually by its name
        /// the prefered version must be inside the mal versions list
        /// </summary>
        /// <param name="versionName"></param>
        /// <returns></returns>
        public bool SetPreferredVersion(string versionName)
        {
            int index = -1;
            foreach (MalVersion currentVersion in this.versionList)
            {
                index++;

                // Only the first match is moved to the front, and the name comparison is
                // case-sensitive.
                if (versionName == currentVersion.VersionName)
                {
                    this.versionList.RemoveAt(index);
                    this.versionList.Insert(0, currentVersion);
                    return true;
                }
            }

            // not found
            return false;
        }


        public int GetVersionCount()
        {
            return this.versionList.Count;
        }


        /// <summary>
        /// The List indexer throws for an index outside 0 to count minus one.
        /// </summary>
        public MalVersion GetVersion(int index)
        {
            return this.versionList[index];
        }


        /// <summary>
        /// if AUTO version is in program then all corresponding versions will be removed
        /// </summary>
        /// <returns>number of removed versions</returns>
        public int RemoveTopMostVersion()
        {
            if (this.versionList.Count < 1)
            {
                return 0;
            }

            MalVersion curr = this.versionList[0];
            this.versionList.RemoveAt(0);
            int removedCounter = 1;
            bool containsAutoVersionThatNeedsToBeReadded = curr.AutoVersion;

            // Walks backwards so that RemoveAt does not shift entries that have not been checked
            // yet.
            for (int index = this.versionList.Count - 1; index >= 0; index--)
            {
                // Path matching ignores case, so "p" and "P" count as the same path.
                if (string.Compare(curr.VersionPath, this.versionList[index].VersionPath, true) == 0)
                {
                    containsAutoVersionThatNeedsToBeReadded |= this.versionList[index].AutoVersion;
                    this.versionList.RemoveAt(index);
                    removedCounter++;
                }
            }

            // Example: removing auto entry A with path p from [A, B(q), C(P)] also removes C. B
            // then becomes the front entry, and its copy is re-added, so the method returns 1.
            if (containsAutoVersionThatNeedsToBeReadded && this.AddAutoVersion())
            {
                removedCounter--;
            }

            return removedCounter;
        }

        # endregion methoden
    }
}
