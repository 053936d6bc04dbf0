/*
 * Fills a property grid's drop-down with the version names from the description of the connection
 * being edited; GetStandardValuesSupported switches the list on and GetStandardValues builds it.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Offers the versions found for the plug-in of a connection as its preferred version.
    /// </summary>
    public class VersionMatchingCriteriaConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<string> versionNames = new List<string>();
            // A null context, or an edited object that is not a MalConnection, gives an empty list
            // instead of an error.
            MalConnection connection = context == null ? null : context.Instance as MalConnection;
            MalVersionList versionList = connection == null || connection.MalDescription == null ? null : connection.MalDescription.VersionList;
            // The null check in the loop condition yields zero entries when the connection has no
            // description or version list.
            for (int i = 0; versionList != null && i < versionList.GetVersionCount(); i++)
                versionNames.Add(versionList.GetVersion(i).VersionName);
            return new StandardValuesCollection(versionNames);
        }
    }
}
