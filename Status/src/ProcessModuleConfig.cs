// ReSharper disable once RedundantUsingDirective
using CALVETIX.IPEmotion.Acquisition.MalApi;
// ReSharper disable once RedundantUsingDirective
using Status.Configuration.Properties;

namespace Status
{
    // ReSharper disable once InconsistentNaming
    public class ProcessModuleConfig : IMalNodeExtension
    {
        /// <summary>
        /// Last process name applied to the module and its channels, compared against current names
        /// to decide which were left unrenamed.
        /// </summary>
        private string _processName = "";

        private IMalNode malNode;

        /// <summary>
        /// Called after a module was added to the MAL tree by the user
        /// </summary>
        public void InitAfterUserCreate()
        {
            // Pushes the module's initial rate down to any channels it was created with.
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
            // Starts below any real rate so the first qualifying sibling always wins. If this
            // module is the only child, the parent is set to double.MinValue.
            var sampleRateDomain = double.MinValue;
            foreach (var node in malNode.ParentMalNode.ChildMalNodeList)
            {
                // Skips the module being deleted so the parent takes the highest rate among the
                // remaining siblings; ties still replace the running value.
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
            set
            {
                malNode = value;
                // Caches the stored name when the node is attached, so a later rename can
                // recognise names that still carry the old one.
                _processName = (string)malNode.ReadParameterValue("processName", null);
            }
        }

        /// <summary>
        /// Adapts the sample rate of the subnodes when the sample rate is changed
        /// </summary>
        /// <param name="newValue">Sample Rate</param>
        public void SampleRateChanged(double newValue)
        {
            foreach (var node in malNode.ChildMalNodeList)
            {
                // Writes only differing rates, which avoids setting a child to the value it
                // already has.
                if (node.SampleRate != newValue)
                {
                    node.SampleRate = newValue;
                }
            }
        }

        /// <summary>
        /// Adapts the name of the subnames when the key name is changed
        /// </summary>
        /// <param name="newValue">Key Name</param>
        public void ProcessNameChanged(object newValue)
        {
            // An empty or null name renames nothing and leaves the cached name unchanged.
            if (string.IsNullOrEmpty((string)newValue))
            {
                return;
            }

            // Master Names strukturieren
            if ((malNode.Name == _processName) || string.IsNullOrEmpty(_processName))
            {
                malNode.Name = (string)newValue;
            }

            // Kind Namen ändern
            foreach (var node in malNode.ChildMalNodeList)
            {
                switch (node.TypeName)
                {
                    case "CpuLoadProcess":
                        {
                            // A channel is renamed only if it still has the generated "<old name>
                            // <label>" form, or no old name existed. With old "app" and new "svc",
                            // "app CPU label" becomes "svc CPU label".
                            if ((node.Name != _processName + " " + Resources.STATUS_PLUGIN_CPU_LOAD)
                                && (!string.IsNullOrEmpty(_processName)))
                            {
                                break;
                            }

                            node.Name = newValue + " " + Resources.STATUS_PLUGIN_CPU_LOAD;
                            break;
                        }
                    case "MemoryProcess":
                        {
                            if ((node.Name != _processName + " " + Resources.STATUS_PLUGIN_MEMORY_USAGE)
                                && (!string.IsNullOrEmpty(_processName)))
                            {
                                break;
                            }

                            node.Name = newValue + " " + Resources.STATUS_PLUGIN_MEMORY_USAGE;
                            break;
                        }

                    case "ThreadCountProcess":
                        {
                            if ((node.Name != _processName + " " + Resources.STATUS_PLUGIN_THREAD_COUNT)
                                && (!string.IsNullOrEmpty(_processName)))
                            {
                                break;
                            }

                            node.Name = newValue + " " + Resources.STATUS_PLUGIN_THREAD_COUNT;
                            break;
                        }
                }
            }

            // Updated last, because the checks above compare against the previous name.
            _processName = (string)newValue;
        }
    }
}
