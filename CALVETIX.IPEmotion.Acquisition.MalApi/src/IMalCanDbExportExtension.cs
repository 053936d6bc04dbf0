namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Supplied by a channel that can be written to a CAN database: its frame and bit layout.
    /// </summary>
    public interface IMalCanDbExportExtension
    {
        uint CanId
        {
            get;
        }

        string MessageName
        {
            get;
        }

        ushort MessageDlc
        {
            get;
        }

        int StartBit
        {
            get;
        }

        int BitCount
        {
            get;
        }

        ByteOrder ByteOrder
        {
            get;
        }

        MultiplexerType MultiplexerType
        {
            get;
        }

        /// <summary>
        /// The multiplexer value the signal is sent with; null when the signal is not multiplexed.
        /// </summary>
        ulong? MultiplexValue
        {
            get;
        }
    }
}
