/*
 * A plain list of parameters with no node behaviour, usable wherever an IProjectPropertyList is
 * expected. Count and index access go straight to the list.
 */
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Project.Model
{
    /// <summary>
    /// Projektparmeterliste
    /// </summary>
    public class ProjectPropertyList : List<ProjectParameter>, IProjectPropertyList
    {
        #region IProjectPropertyList Members

        public int GetPropertyCount()
        {
            return this.Count;
        }

        public IProjectProperty GetProperty(int index)
        {
            return this[index];
        }

        #endregion
    }
}
