/*
 * Declares indexed, read-only access to recorded bus traffic. Every message is addressed by its
 * index, from which callers get relative and absolute times, interface number, length, identifier,
 * data bytes, state and frame-type checks. FindTimePosition goes the other way, from a time to an
 * index. GetAcutalInfo returns many of these per-message facts together as one
 * ITrafficMessageBaseInfo. Bus statistics and a name describe the traffic as a whole.
 */
using System;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    public interface ITrafficInterpreter
    {
        int MessageCount
        {
            get;
        }

        DateTime ReferenceStartTime
        {
            get;
        }

        DateTime ReferenceDisplayStartTime
        {
            get;
        }

        /// <summary>
        /// Gives the message time as a double, while GetAbsoluteMessageTime gives the same message
        /// as a DateTime.
        /// </summary>
        double GetMessageTime(int messageIndex);

        DateTime GetAbsoluteMessageTime(int messageIndex);

        /// <summary>
        /// Maps a time value back to a message index.
        /// </summary>
        int FindTimePosition(double time);
        
        /// <summary>
        /// Unlike the other members this one has a setter, so callers can change the last message
        /// time.
        /// </summary>
        double LastMessageTime
        {
            get; set;
        }

        #region Message access
        int GetInterfaceNo(int messageIndex);

        int GetMessageLength(int messageIndex);

        uint GetMessageId(int messageIndex);

        byte GetMessageByte(int messageIndex, int byteIndex);

        /// <summary>
        /// Tells whether a byte position is defined for the message, which GetMessageByte alone
        /// does not report.
        /// </summary>
        bool IsMessageByteDefined(int messageIndex, int byteIndex);

        int GetMessageState(int messageIndex);

        byte[] GetMessageBytes(int index);

        ICanData GetICanData(int messageIndex);

        DataType GetDataType();

        /// <summary>
        /// This overload gives the data type of one message, while the parameterless one gives it
        /// for the whole traffic.
        /// </summary>
        DataType GetDataType(int messageIndex);

        /// <summary>
        /// returns true of underlying data are flexray messages (after structure conversion)
        /// </summary>
        bool IsFlexrayTraffic();

        byte GetFlexrayCycleNumber(int messageIndex);

        bool IsStatisticFrame(int messageIndex);

        bool IsBusInfoFrame(int messageIndex);

        bool IsDebugFrame(int messageIndex);

		/// <summary>
		/// Reports through the out parameter whether the error frame is exclusive, in the same
		/// call.
		/// </summary>
		bool IsErrorFrame(int messageIndex, out bool isExclusiveErrorFrame);

        bool IsLinFrame(int messageIndex);

        bool IsExtendedId(int messageIndex);

        bool IsTransmitFrame(int messageIndex);

        bool IsRemoteFrame(int messageIndex);

        bool IsValidFrame(int messageIndex);

        bool IsStateBusOffline(int messageIndex);

        bool IsStateBusErrorActive(int messageIndex);

        bool IsStateBusErrorPassive(int messageIndex);

        bool IsStateBusWarning(int messageIndex);

        bool IsStateBusErrorOverflow(int messageIndex);

        bool IsStateBusErrorCommunication(int messageIndex);
        #endregion

        BusStatistics GetStatistics();

        string Name
        {
            get;
        }

        /// <summary>
        /// get some basic information for the message specified by index
        /// </summary>
        /// <param name="messageIndex">Index of requested message</param>
        ITrafficMessageBaseInfo GetAcutalInfo(int messageIndex);
    }

    /// <summary>
    /// Holds the facts of one message: its time, frame-type flags, index, interface, length and
    /// identifier.
    /// </summary>
    public interface ITrafficMessageBaseInfo
    {
        /// <summary>
        /// relative message time
        /// </summary>
        double Time { get; }

        /// <summary>
        /// absolute message time
        /// </summary>
        DateTime AbsoluteMessageTime { get; }

        bool IsStatisticFrame { get; }
        bool IsBusInfoFrame { get; }
        bool IsDebugFrame { get; }
        bool IsLinFrame { get; }
        bool IsExtendedId { get; }
        bool IsTransmitFrame { get; }
        bool IsRemoteFrame { get; }
        bool IsValidFrame { get; }

        int Index { get; }

        int InterfaceNo { get; }

        int Length { get; }

        uint Id { get; }
        bool IsErrorFrame { get; }

        /// <summary>
        /// Matches the out value of ITrafficInterpreter.IsErrorFrame for this message.
        /// </summary>
        bool IsExclusiveErrorFrame { get; }
    }
}
