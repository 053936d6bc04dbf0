/*
 * Combines the CAN message-based and CAN FD-based protocol contracts and adds two settable values:
 * a J1939 switch and a fast sample point.
 */
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    public interface IFreeRunningProtocol : ICanMsgBasedProtocol, ICanFdBasedProtocol
	{
        /// <summary>
        /// Parameter_FreeRunnigJ1939
        /// </summary>
        bool IsJ1939
        {
            get;
            set;
        }

        /// <summary>
        /// Parameter_SamplePointFast
        /// </summary> 
        double SamplePointFast
        {
            get;
            set;
        }
    }
}
