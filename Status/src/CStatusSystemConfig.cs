// ReSharper disable once RedundantUsingDirective
using CALVETIX.IPEmotion.Acquisition.MalApi;
// ReSharper disable once RedundantUsingDirective
using Status.Configuration.Properties;

namespace Status
{
    // ReSharper disable once InconsistentNaming
    public class CStatusSystemConfig : IMalNodeExtension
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
            // Returns null until the tree assigns the node.
            get { return malNode; }
            set { malNode = value; }
        }
    }
}
