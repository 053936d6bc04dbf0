namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using System;
    using System.Collections.Generic;

    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// One received bus message as shown in a traffic analyzer, for CAN, LIN or FlexRay traffic.
    /// Timestamp, TimestampAbsolute and TimeDiff read zero when logging directly in IECs, so code
    /// that orders or rates messages by time cannot rely on them there. Both Dlc and DataLength are
    /// byte values, so neither can exceed 255. Instances are ICloneable, so a caller that needs a
    /// snapshot of a message can clone it. ChildDataList holds further ICanData items, so a tree of
    /// messages can be walked recursively. DataFormat is write-only and controls how the Data
    /// string is rendered.
    /// </summary>
    public interface ICanData : ICloneable
    {
        /// <summary>
        /// Gets or sets the Cycle.
        /// </summary>
        byte Cycle { get; set; }

        /// <summary>
        /// Gets the Timestamp.
        /// CAUTION:
        /// Value is always zero when logging directly in IECs with Stack, Cycle tester or similar.
        /// </summary>
        double Timestamp { get; }

        /// <summary>
        /// Gets the Acquisition Timestamp.
        /// CAUTION:
        /// Value is always zero when logging directly in IECs with Stack, Cycle tester or similar.
        /// </summary>
        DateTime TimestampAbsolute { get; }

        /// <summary>
        /// Gets the time between the last identical message and this one.
        /// Difference between this Timestamp and the timestamp of the last message with the same identifier.
        /// CAUTION:
        /// Value is always zero when logging directly in IECs with Stack, Cycle tester or similar.
        /// </summary>
        double TimeDiff { get; }

        /// <summary>
        /// Gets the name of the traffic data type.
        /// </summary>
        string TypeName { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the data length.
        /// </summary>
        byte Dlc { get; }

        /// <summary>
        /// Gets the data length.
        /// </summary>
        byte DataLength { get; }

        /// <summary>
        /// Gets the data type.
        /// </summary>
        DataType DataType { get; }

        /// <summary>
        /// Gets the data type text.
        /// </summary>
        string DataTypeName { get; }

        /// <summary>
        /// Gets the data.
        /// </summary>
        string Data { get; }

        /// <summary>
        /// Gets the message count.
        /// </summary>
        uint MessageCount { get; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        uint Identifier { get; }

        /// <summary>
        /// Gets the identifier as a string. 
        /// </summary>
        string IdentifierDisplayText { get; }

        /// <summary>
        /// Gets the message bytes.
        /// </summary>
        byte[] MessageBytes { get; }

        /// <summary>
        /// Gets the unique key.
        /// </summary>
        UInt64 Key { get; }

        /// <summary>
        /// Gets the child data list.
        /// </summary>
        IList<ICanData> ChildDataList { get; }

        /// <summary>
        /// Sets the data format.
        /// </summary>
        string DataFormat { set; }

        /// <summary>
        /// Gets the frame type.
        /// </summary>
        byte FrameType { get; }

        /// <summary>
        /// Gets the interface number.
        /// </summary>
        int InterfaceNo { get; }
    }
}
