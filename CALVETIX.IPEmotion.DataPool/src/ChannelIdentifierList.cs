/*
 * Keeps channel identifiers, each built by ChannelIdentifier.Create from a channel name, a data
 * group name and an id. Callers can add, look up and remove them either from those three values or
 * from a DataObject's name, group name and id. Each lookup builds a new identifier and compares it
 * with the stored ones.
 */
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.DataPool
{
    public class ChannelIdentifierList : List<ChannelIdentifier>
    {
        public void Add(string channelName, string dataGroupName, int channelId = -1)
        {
            Add(ChannelIdentifier.Create(channelName, dataGroupName, channelId));
        }

        public void Add(DataObject dataObject)
        {
            Add(dataObject.Name, dataObject.DataGroup.Name, dataObject.Id);
        }

        public bool Contains(DataObject dataObject)
        {
            return Contains(dataObject.Name, dataObject.DataGroup.Name, dataObject.Id);
        }

        /// <summary>
        /// Linear scan using ChannelIdentifier.Equals. Omitting the id passes 0 here, while Add
        /// stores -1 when the id is omitted.
        /// </summary>
        public bool Contains(string channelName, string dataGroupName, int channelId = 0)
        {
            ChannelIdentifier channelIdentifier = ChannelIdentifier.Create(channelName, dataGroupName, channelId);
            foreach (ChannelIdentifier identifier in this)
            {
                if (channelIdentifier.Equals(identifier))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Relies on List&lt;T&gt;.Remove and the identifier's equality, and returns false when no
        /// entry matches.
        /// </summary>
        public bool Remove(string channelName, string dataGroupName, int channelId)
        {
            ChannelIdentifier channelIdentifier = ChannelIdentifier.Create(channelName, dataGroupName, channelId);
            return Remove(channelIdentifier);
        }
    }
}
