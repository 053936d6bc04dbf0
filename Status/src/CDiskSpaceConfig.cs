// ReSharper disable once RedundantUsingDirective
using CALVETIX.IPEmotion.Acquisition.MalApi;
// ReSharper disable once RedundantUsingDirective
using Status.Configuration.Properties;

namespace Status
{
    // ReSharper disable once InconsistentNaming
    public class CDiskSpaceConfig : IMalNodeExtension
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
            // Raises the parent's rate to this new channel's rate if it is higher.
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
            // Starts below any real rate so the first qualifying sibling always wins. Without
            // other siblings the parent gets double.MinValue.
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
            /* Finding highest sample rate */
            double sampleRateDomain = double.MinValue;
            // Maximum over all siblings, including this node's currently stored rate.
            foreach (var node in malNode.ParentMalNode.ChildMalNodeList)
            {
                if (sampleRateDomain > node.SampleRate)
                {
                    continue;
                }

                sampleRateDomain = node.SampleRate;
            }

            /* Check if newValue is higher than highest sample rate */
            if (newValue > sampleRateDomain)
            {
                sampleRateDomain = newValue;
            }

            /* The highest sample rate is the sample rate of the master node */
            malNode.ParentMalNode.SampleRate = sampleRateDomain;
        }
    }
}
