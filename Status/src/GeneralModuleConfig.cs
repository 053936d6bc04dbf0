// ReSharper disable once RedundantUsingDirective
using CALVETIX.IPEmotion.Acquisition.MalApi;
// ReSharper disable once RedundantUsingDirective
using Status.Configuration.Properties;

namespace Status
{
    /// <summary>
    /// Extension for a module whose lifecycle hooks need no action; it only holds the node the
    /// acquisition tree attaches it to.
    /// </summary>
    public class GeneralModuleConfig : IMalNodeExtension
    {
        /// <summary>
        /// Assigned through MalNode; stays null until the tree registers this extension.
        /// </summary>
        private IMalNode malNode;

        /// <summary>
        /// Called after a module was added to the MAL tree by the user
        /// </summary>
        public void InitAfterUserCreate()
        {
        }

        /// <summary>
        /// Called after a module was loaded from a *.dam file and all module parameters were initalized from file
        /// </summary>
        public void InitAfterLoad()
        {
        }

        /// <summary>
        /// Called before a module gets deleted by the user
        /// </summary>
        public void CleanupBeforeUserDelete()
        {
        }

        // ReSharper disable once ConvertToAutoProperty
        /// <summary>
        /// Registration of IMalNode extension
        /// </summary>
        public IMalNode MalNode
        {
            get { return malNode; }
            set { malNode = value; }
        }
    }
}
