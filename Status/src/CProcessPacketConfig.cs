// ReSharper disable once RedundantUsingDirective
using CALVETIX.IPEmotion.Acquisition.MalApi;
// ReSharper disable once RedundantUsingDirective
using Status.Configuration.Properties;

namespace Status
{
    // ReSharper disable once InconsistentNaming
    public class CProcessPacketConfig : IMalNodeExtension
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
            // A new channel inherits the module's rate, so it matches its siblings.
            MalNode.SampleRate = MalNode.ParentMalNode.SampleRate;
            var processName = (string) malNode.ParentMalNode.ReadParameterValue("processName", null);
            // Without a process name the default channel name is kept; ProcessModuleConfig later
            // renames it because its cached name is empty.
            if (!string.IsNullOrEmpty(processName))
            {
                // Uses the same "<name> <label>" form that ProcessModuleConfig matches when the
                // process is renamed.
                MalNode.Name = processName + " " + Resources.STATUS_PLUGIN_THREAD_COUNT;
            }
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

        /// <summary>
        /// Adapts the sample rate of the master node
        /// </summary>
        /// <param name="newValue">Sample Rate</param>
        public void SampleRateChanged(double newValue)
        {
            // The parent takes this channel's rate directly, even if lower, and the parent's
            // SampleRateChanged then copies it to every sibling.
            malNode.ParentMalNode.SampleRate = newValue;
        }
    }
}
