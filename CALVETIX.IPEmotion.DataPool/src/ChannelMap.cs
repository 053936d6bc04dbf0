using System.Collections.Generic;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Klasse welche eine Liste von DataObjects kapselt.
    /// </summary>
    public class ChannelMap : List<DataObject>
    {
        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        public bool TryGetValue(int id, out DataObject dataObject)
        {
            // Linear search from the front, so with duplicate ids the first matching item wins;
            // returns false and null when the list is empty or no id matches.
            dataObject = null;
            var returnValue = false;

            foreach (var item in this)
            {
                if(item.Id != id)
                    continue;
                returnValue = true;
                dataObject = item;
                break;
            }

            return returnValue;
        }
    }
}
