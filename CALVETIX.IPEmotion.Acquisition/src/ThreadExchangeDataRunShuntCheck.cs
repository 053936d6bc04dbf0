/*
 * Carries the channels for a shunt check, grouped by their configuration, with each group holding
 * MAL nodes.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALVETIX.IPEmotion.Acquisition
{
    public class ThreadExchangeDataRunShuntCheck : ThreadExchangeData
    {
        public IEnumerable<IGrouping<Model.MalConfiguration, MalApi.IMalNode>> GroupedChannels
        {
            get;
            set;
        }
    }
}
