// ReSharper disable once RedundantUsingDirective
using CALVETIX.IPEmotion.Acquisition.MalApi;
// ReSharper disable once RedundantUsingDirective
using Status.Configuration.Properties;

namespace Status
{
    // ReSharper disable once InconsistentNaming
    public class CUsedMemoryConfig : IMalNodeExtension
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
            // Raises the parent's rate when this channel is created at a higher rate than its
            // siblings.
            SampleRateChanged(malNode.SampleRate);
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
            // Without other siblings the parent ends at double.MinValue.
            var sampleRateDomain = double.MinValue;
            foreach (var node in malNode.ParentMalNode.ChildMalNodeList)
            {
                // Excludes this channel, which is about to be deleted, from the maximum.
                if ((sampleRateDomain > node.SampleRate) || (MalNode == node))
                {
                    continue;
                }

                sampleRateDomain = node.SampleRate;
            }
            malNode.ParentMalNode.SampleRate = sampleRateDomain;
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
            /* Find highest sample rate */
            double sampleRateDomain = double.MinValue;
            // Ignores newValue and relies on this node's rate already being stored. For siblings
            // at 20 and 80 the parent gets 80.
            foreach (var node in malNode.ParentMalNode.ChildMalNodeList)
            {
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
