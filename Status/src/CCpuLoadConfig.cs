// ReSharper disable once RedundantUsingDirective
using CALVETIX.IPEmotion.Acquisition.MalApi;
// ReSharper disable once RedundantUsingDirective
using Status.Configuration.Properties;

namespace Status
{
    /// <summary>
    /// Channel extension that keeps the parent module's rate equal to the highest rate among its
    /// children.
    /// </summary>
    public class CCpuLoadConfig : IMalNodeExtension
    {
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

        /// <summary>
        /// Adapts the sample rate of the master node
        /// </summary>
        /// <param name="newValue">Sample Rate</param>
        public void SampleRateChanged(double newValue)
        {
            /* Finding highest sample rate */
            double sampleRateDomain = double.MinValue;
            // Reads the siblings' stored rates, including this node's own. The value in newValue
            // is not used, so the result depends on this node's rate already being updated.
            foreach (var node in malNode.ParentMalNode.ChildMalNodeList)
            {
                // Equal rates replace the running value; only strictly lower ones are skipped. For
                // rates 10, 100, 50 the parent gets 100.
                if (sampleRateDomain > node.SampleRate)
                {
                    continue;
                }

                sampleRateDomain = node.SampleRate;
            }

            /* The highest sample rate is the sample rate of the master node */
            malNode.ParentMalNode.SampleRate = sampleRateDomain;
        }
    }
}
