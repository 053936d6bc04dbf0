/*
 * ParamObject subclass that adds nothing beyond a parameterless constructor.
 */
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelPool : ParamObject
    {
        public ChannelPool()
        {
        }
    }
}
