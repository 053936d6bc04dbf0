using System;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I represent a list of ranges.</para>
    /// </summary>
    public class MalSensorRangeList : MalPoolObject
    {
        /// <summary>
        /// The first child is the default range; null when the list is empty.
        /// </summary>
        public MalSensorRange GetDefaultSensorRange()
        {
            if (childList.Count < 1)
            {
                return null;
            }

            return (MalSensorRange)childList[0];
        }
    }
}
