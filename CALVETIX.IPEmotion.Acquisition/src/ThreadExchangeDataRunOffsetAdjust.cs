/*
 * Carries the channels for an offset adjustment, grouped by their configuration, with each group
 * holding offset-adjust extensions.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALVETIX.IPEmotion.Acquisition
{
    public class ThreadExchangeDataRunOffsetAdjust : ThreadExchangeData
    {
        public IEnumerable<IGrouping<Model.MalConfiguration, MalApi.IMalChannelOffsetAdjustExtension>> GroupedChannels
        {
            get;
            set;
        }
    }
}
