namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Interface for a IPEmotion plugin node.
    /// </summary>
    public interface IPluginNode
    {
        /// <summary>
        /// Get the node extension object.
        /// This object is specified in the node description. It can be null if not specified.
        /// The extension object is optional.
        /// </summary>
        object NodeExtension { get; }
    }
}
