/*
 * FlexRay protocol node whose only added member is a read-only list of FlexRay frames.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface des FlexRay-Protokolls
    /// </summary>
    public interface IMalProtocolFlexRay : IMalProtocol, IMalNode
    {
        List<IMalFrameFlexRay> FrameFlexRayList
        {
            get;
        }
    }
}
