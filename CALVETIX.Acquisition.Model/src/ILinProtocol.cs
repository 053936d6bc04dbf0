/*
 * Adds LIN settings to the CAN message-based protocol: message lengths held as a byte array, a
 * numeric version and a schedule table name.
 */
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;


namespace CALVETIX.Acquisition.Model
{
    public interface ILinProtocol : ICanMsgBasedProtocol
	{
        byte[] MessageLengths
        {
            get;
            set;
        }

        double Version
        {
            get;
            set;
        }

        string ScheduleTableName
        {
            get;
            set;
        }
    }
}
