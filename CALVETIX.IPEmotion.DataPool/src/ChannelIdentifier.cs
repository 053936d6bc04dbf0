/*
 * Builds channel keys from a name, a group and a numeric id, with value equality that prefers the
 * id and falls back to the names. Instances come only from Create because the constructor is
 * private, and -1 is the default id.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public class ChannelIdentifier
    {
        private readonly string channelName;
        private readonly string groupName;
        private readonly int channelId;

        private ChannelIdentifier(string channelName, string groupName, int channelId)
        {
            this.channelName = channelName;
            this.groupName = groupName;
            this.channelId = channelId;
        }

        public static ChannelIdentifier Create(string channelName, string groupName, int channelId = -1)
        {
            return new ChannelIdentifier(channelName, groupName, channelId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((ChannelIdentifier)obj);
        }

        protected bool Equals(ChannelIdentifier other)
        {
            // Ids 0 and -1 count as absent. Only when both sides carry another id are the ids
            // alone compared, so ids 7 and 7 are equal whatever the names.
            if (this.channelId != 0 && this.channelId != -1 &&
                other.channelId != 0 && other.channelId != -1)
                return this.channelId == other.channelId;

            // Otherwise the names must match exactly. A null or empty group on this instance
            // matches any group of the other, so the result can depend on which side the call is
            // made on.
            return string.Equals(this.channelName, other.channelName) &&
                   (string.IsNullOrEmpty(this.groupName) || string.Equals(this.groupName, other.groupName));
        }

        public override int GetHashCode()
        {
            var hashCode = (this.channelName != null ? this.channelName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (this.groupName != null ? this.groupName.GetHashCode() : 0);

            return hashCode;
        }
    }
}
