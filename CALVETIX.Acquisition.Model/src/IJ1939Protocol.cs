/*
 * Holds a CAN-based protocol's J1939 messages as a read-only plain enumerable, so changes go
 * through the add and remove methods.
 */
using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    public interface IJ1939Protocol : ICanBasedProtocol
    {
	    IEnumerable J1939MessageList
        {
            get;
        }

        void AddJ1939Message(IJ1939Message messageToAdd);

        void RemoveJ1939Message(IJ1939Message messageToRemove);
    }
}
