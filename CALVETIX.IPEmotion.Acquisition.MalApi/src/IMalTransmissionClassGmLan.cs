/*
 * GM LAN transmission-class node that adds only a settable transmission category.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using CALVETIX.Shared.Types;

    public interface IMalTransmissionClassGmLan : IMalNode
    {
        TransmissionCategory TransmissionCategory
        {
            get;
            set;
        }
    }
}
