using System.Collections.Generic;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    public interface IMalSignalJ1939 : IMalSignal, IMalChannel, IMalNode
    {
        /// <summary>
        /// Gets or sets the CAN-ID.
        /// </summary>
        uint CanID
        {
            // A 29-bit identifier tops out at 0x1FFFFFFF, well within uint.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Signal-Key für die Eindeutigkeit eines Signalnamens.
        /// </summary>
        string SignalKey
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SPN.
        /// </summary>
        int SPN
        {
            get;
            set;
        }

        /// <summary>
        /// Get-only: filters are added or removed on the returned list itself.
        /// </summary>
        List<IMalSignalDataFilter> FilterList
        {
            get;
        }
    }
}
