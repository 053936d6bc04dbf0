/*
 * Channel subclass that has its own sample rate, treats no field as read-only, and registers
 * itself with the variable configuration when its ID is initialized. Its key-value lookup returns
 * the parent's name for index 3, the grandparent's name for index 4, and empty text otherwise. The
 * Formula property reads as empty and discards writes unless a subclass overrides it.
 */
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Spezialisierung vom Channel, dieser Channeltyp benötigt keine eigene Sensoreninfo
    /// </summary>
    public class ChannelInternal : Channel
    {
        public ChannelInternal()
        {
        }

        public ChannelInternal(IDServer idServer)
            : base(idServer)
        {
        }

        #region IpeEmotionNodeOverride
        /// <summary>
        /// Registration happens only after base.InitId has run, and it is skipped when
        /// Configuration is null.
        /// </summary>
        public override void InitId(IDServer idServer)
        {
            base.InitId(idServer);

            // register in variable configuration if possible
            if (Configuration != null)
            {
                Configuration.SetVariable(this);
            }
        }

        /// <summary>
        /// Gets the parametrized content description.
        /// </summary>
        /// <returns></returns>
        public override string GetKeyValueValue(int index)
        {
            // Example: index 4 with a parent but no grandparent returns an empty string, as does
            // any index other than 3 or 4.
            switch (index)
            {
                case 3: // task name
                    if (parent != null)
                    {
                        return parent.Name;
                    }
                    else
                        return string.Empty;
                case 4: // project name
                    if (parent != null && parent.Parent != null)
                    {
                        return parent.Parent.Name;
                    }
                    else
                        return string.Empty;
                default:
                    return string.Empty;
            }
        }

        public override bool HasOwnSampleRate()
        {
            return true;
        }

        public override bool IsReadOnlyMember(string fieldName)
        {
            return false;
        }
        #endregion

        /// <summary>
        /// Gets or sets the channel formula.
        /// </summary>
        public virtual string Formula
        {
            get { return string.Empty; }
            set { }
        }
    }
}
