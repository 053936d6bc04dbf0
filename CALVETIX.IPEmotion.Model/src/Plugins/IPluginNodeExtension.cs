namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Interface beeing supported by an optional node specific object.
    /// </summary>
    public interface IPluginNodeExtension
    {
        /// <summary>
        /// Save the owning node.
        /// Called after the object is created.
        /// </summary>
        IPluginNode Node { get; set; }

        /// <summary>
        /// Called after the node was created by the user ("New plugin node").
        /// At this point the Node, it's parameters, children and calls have been added.
        /// This function is optional.
        /// </summary>
        void InitAfterUserCreate();

        /// <summary>
        /// Called after the node was loaded by IPEmotion. When opening a document with this node in it.
        /// At this point the Node, it's parameters, children and calls have been added.
        /// This function is optional.
        /// </summary>
        void InitAfterLoad();

        /// <summary>
        /// Called after the node has to be deleted by the user.
        /// This function is optional.
        /// </summary>
        void CleanupBeforeUserDelete();  
    }
}
