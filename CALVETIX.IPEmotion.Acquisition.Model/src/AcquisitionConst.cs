using System;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Holds only constants; the class is abstract and its constructor private, so it can never be
    /// instantiated or usefully derived.
    /// </summary>
    public abstract class AcquisitionConst
    {
        /// <summary>
        /// Name(string)
        /// </summary>
        public const string PARAMETER_NAME = "name";

        /// <summary>
        ///Comment(string)
        /// </summary>
        public const string PARAMETER_COMMENT = "comment";

        /// <summary>
        /// Selected(bool)
        /// </summary>
        public const string PARAMETER_SELECTED = "selected";

        /// <summary>
        ///Expanded(bool)
        /// </summary>
        public const string PARAMETER_EXPANDED = "expanded";

        /// <summary>
        /// Version Model(string)
        /// </summary>
        public const string PARAMETER_VERSION_MODEL = "versionModel";


        /// <summary>
        /// Group(string)
        /// </summary>
        public const string PARAMETER_GROUP = "group";

        /// <summary>
        /// Online Rate
        /// </summary>
        public const string PARAMETER_ONLINE_RATE = "onlineRate";

        /// <summary>
        /// ChannelId
        /// </summary>
        public const string PARAMETER_CHANNEL_ID = "channelId";

        /// <summary>
        /// Negative marker for hiding a node; kept below zero so it cannot collide with a
        /// non-negative value.
        /// </summary>
        public const int nodeInvisible = -1;

        /// <summary>
        /// Distinct from nodeInvisible (-1): this marker hides the node together with its whole
        /// subtree.
        /// </summary>
        public const int nodeAndChildrenInvisible = -2;

        private AcquisitionConst()
        {
        }
    }
}
