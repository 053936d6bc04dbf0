/*
 * Holds one CAN or CAN FD record from the traffic analyzer: frame type, DLC, a fixed 64-byte
 * payload buffer, flags, identifier, timing and the interface it came from. Display properties
 * turn these fields into text. TypeName maps the frame type, and Data shows status flags, a
 * statistic counter or a hex dump. IdentifierDisplayText marks extended identifiers. Key packs
 * frame type, identifier and interface into one number, MessageBytes serialises the record into a
 * fixed byte layout, and ChildDataList splits a statistic frame into one row per counter. The
 * number format is a static field shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CALVETIX.IPEmotion.Acquisition.Base.Properties;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Class is used to represent internal storage format for CAN message from traffic analyzer platform.
    /// </summary>
    public class CanTrafficData : ICanData
    {
        #region Static Fields.

        /// <summary>
        /// Labels that TypeName returns for the recognised frame type codes.
        /// </summary>
        private const string statusFrame = "Status";
        private const string rxFrame = "Rx";
        private const string txFrame = "Tx";
        private const string errorFrame = "ErrorFrame";
        private const string remoteFrame = "RemoteFrame";
        private const string statisticFrame = "StatisticFrame";

        /// <summary>
        /// Composite format used for every payload byte and, through its fourth character, for
        /// identifiers. It is static, so the DataFormat setter on any instance changes it for all
        /// CAN records.
        /// </summary>
        private static string dataFormat = "{0:X2}";       // default hex 

        #endregion

        #region Private

        private string name;
        private string description;

        /// <summary>
        /// Always 64 bytes, the CAN FD maximum, whatever DataType holds; for classic CAN types,
        /// MessageBytes writes only the first 8.
        /// </summary>
        private byte[] data = new byte[64];
        /// <summary>
        /// Interface numbers start at 1 unless set.
        /// </summary>
        private int interfaceNo = 1;

        #endregion

        #region Constructor

        /// <summary>
        /// Sets default values
        /// </summary>
        public CanTrafficData()
        {
            // A new record counts as one message and defaults to classic CAN.
            MessageCount = 1;
            this.DataType = global::CALVETIX.Shared.Types.DataType.CAN_TRAFFIC;
        }

        #endregion

        #region Public Properties.

        /// <summary>
        /// Gets or sets the type of the frame.
        /// </summary>
        /// <value>
        /// The type of the frame.
        /// </value>
        public byte FrameType { get; set; }

        /// <summary>
        /// Gets or sets the configuration assigned interface number.
        /// </summary>
        /// <value>
        /// The interface number.
        /// </value>
        public int InterfaceNo
        {
            get
            {
                return this.interfaceNo;
            }

            set
            {
                this.interfaceNo = value;
            }
        }

        #endregion

        #region ICanData Members


        /// <summary>
        /// Copies the payload into the new object's own buffer, so later edits to either side do
        /// not affect the other. Name, TimestampAbsolute, TimeDiff and Cycle are not copied and
        /// keep their defaults in the copy.
        /// </summary>
        public object Clone()
        {
            CanTrafficData cloneObject = new CanTrafficData();
            this.DataBytes.CopyTo(cloneObject.DataBytes, 0);
            cloneObject.Flags = this.Flags;
            cloneObject.FrameType = this.FrameType;
            cloneObject.Dlc = this.Dlc;
            cloneObject.Identifier = this.Identifier;
            cloneObject.Timestamp = this.Timestamp;
            cloneObject.MessageCount = this.MessageCount;
            cloneObject.InterfaceNo = this.InterfaceNo;
            cloneObject.Description = this.Description;
            cloneObject.DataType = this.DataType;
            return cloneObject;
        }

        /// <summary>
        /// Returns the live buffer, so callers fill payload bytes in place; there is no setter.
        /// </summary>
        public byte[] DataBytes
        {
            get
            {
                return this.data;
            }
        }

        public ushort Flags { get; set; }

        public byte Cycle { get; set; }

        public double Timestamp { get; set; }

        public DateTime TimestampAbsolute { get; set; }

        public double TimeDiff { get; set; }

        public string TypeName
        {
            get
            {
                // Each known frame type is a single code; any other value, including a combination
                // of bits, yields an empty string.
                switch (this.FrameType)
                {
                    case 0x00:
                        return statusFrame;
                    case 0x01:
                        return rxFrame;
                    case 0x02:
                        return txFrame;
                    case 0x04:
                        return errorFrame;
                    case 0x08:
                        return remoteFrame;
                    case 0x20:
                        return statisticFrame;
                    default:
                        return string.Empty;
                }
            }
        }

        public string Name
        {
            get
            {
                // An unnamed record shows its identifier in uppercase hex without padding.
                if (string.IsNullOrEmpty(this.name))
                {
                    return this.Identifier.ToString("X");      // hex
                }

                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description ?? string.Empty;
            }

            set
            {
                this.description = value;
            }
        }

        public byte Dlc { get; set; }

        public byte DataLength
        {
            get { return CanMessageHelper.GetCanFdLengthFromDlc(Dlc); }
        }

        public string DataTypeName
        {
            get
            {
                // Extended variants share the text of their base type; any other DataType gives an
                // empty string.
                switch (this.DataType)
                {
                    case DataType.CAN_TRAFFIC:
                    case DataType.CanExt:
                        return Resources.TypeCanTraffic;

                    case DataType.CAN_FD_TRAFFIC:
                    case DataType.CanFdExt:
                        return Resources.TypeCanFdTraffic;

                    default:
                        return string.Empty;
                }
            }
        }

        public string Data
        {
            get
            {
                // Status frames (type 0x00) report the first flag that is set, in this order:
                // error active, warning, passive, offline, buffer overflow (bits 8 to 10), then
                // communication error (bits 12 to 15). Example: Flags 0x0104 shows error passive,
                // because bit 2 is checked before the overflow bits. With no flag set, a status
                // frame falls through to the hex dump.
                if(this.FrameType == 0x00)
                {
                    if((this.Flags & 0x1) != 0)
                    {
                        return Resources.TrafficAnalyzerChipStatusErrorActive;
                    }
                    else if((this.Flags & 0x2) != 0)
                    {
                        return Resources.TrafficAnalyzerChipStatusErrorWarning;
                    }
                    else if((this.Flags & 0x4) != 0)
                    {
                        return Resources.TrafficAnalyzerChipStatusErrorPassive;
                    }
                    else if((this.Flags & 0x8) != 0)
                    {
                        return Resources.TrafficAnalyzerChipStatusErrorOffline;
                    }
                    else if((this.Flags & 0x700) != 0)
                    {
                        return Resources.TrafficAnalyzerBufferOverflow;
                    }
                    else if((this.Flags & 0xF000) != 0)
                    {
                        return Resources.TrafficAnalyzerCommunicationError;
                    }
                }

                StringBuilder sb = new StringBuilder();
                // A statistic record with DLC 2 holds one 16-bit counter in its first two payload
                // bytes, read in the platform's byte order.
                if(this.FrameType == 0x20 && Dlc == 2)
                {
                    uint value = BitConverter.ToUInt16(this.data, 0);
                    // The bus load row is recognised by its name. Its value 275 becomes 0.275,
                    // which prints as 27.50 in the current culture's percent format.
                    if(this.Name == Resources.TrafficAnalyzerBusLoad)
                    {
                        // This value needs to be displayed per mille (Vector - CanTester4 calibration mode style)
                        return string.Format("{0:P}", value / 1000.0);
                    }

                    return value.ToString();
                }

                // Prints as many bytes as the DLC's length, at most 64, each in the shared format
                // and separated by single spaces, e.g. "01 A2 FF".
                int size = Math.Min((byte)64, CanMessageHelper.GetCanFdLengthFromDlc(Dlc));
                for (int i = 0; i < size; i++)
                {
                    sb.Append(string.Format(dataFormat, DataBytes[i]));
                    if (i < size - 1)
                    {
                        sb.Append(" ");
                    }
                }

                return sb.ToString();
            }
        }

        public uint MessageCount { get; set; }

        public uint Identifier { get; set; }

        public string IdentifierDisplayText
        {
            get
            {
                // Only the format letter, the fourth character of the shared format, is used:
                // "{0:X2}" gives "X", so 0x1A3 shows as "1A3", and a DataFormat of "D" switches
                // identifiers to decimal. Bit 31 marks an extended identifier; it is masked off
                // and an "x" is appended, so 0x80000123 shows as "123x".
                uint value = this.Identifier;
                if ((value & 0x80000000) != 0)
                {
                    uint mask = value & 0x7FFFFFFF;
                    return mask.ToString(dataFormat[3].ToString()) + "x";
                }
                else
                {
                    return value.ToString(dataFormat[3].ToString());
                }
            }
        }

        public ulong Key
        {
            get
            {
                // Protocol Engine provides an identifier. For Status and Error Frame this identifier is not
                // defined. To build a unique key we skip this identifier over building a key for these frames.
                ulong identifier = ((this.FrameType == 0x01) || 
                                    (this.FrameType == 0x02) || 
                                    (this.FrameType == 0x08)) ? this.Identifier : 0;

                // key must be FrameType + Identifier + ChannelNo
                ulong key = (identifier << 8) | this.FrameType;
                // From high to low, the key holds the identifier, then one byte of frame type,
                // then the low byte of InterfaceNo. Example: an Rx frame (1) with identifier 0x123
                // on interface 2 gives 0x1230102.
                return (key << 8) | (byte)this.InterfaceNo;
            }
        }

        public IList<ICanData> ChildDataList
        {
            get
            {
                // Only statistic frames have children: seven new records are built on every read,
                // each with type 0x20 and DLC 2, from consecutive byte pairs of MessageBytes.
                if(this.FrameType == 0x20)
                {
                    // MessageBytes begins with frame type and DLC, so source index 2 is payload
                    // byte 0.
                    byte[] source = this.MessageBytes;

                    int offset = 0;
                    // For the extended data types, the first four counters are read one byte
                    // earlier; the error, overload and bus load counters use fixed positions in
                    // both cases.
                    if (this.DataType == DataType.CanFdExt || this.DataType == DataType.CanExt)
                    {
                        offset = 1;
                    }

                    CanTrafficData dataFrame = new CanTrafficData() { Name = Resources.TrafficAnalyzerDataFrames, FrameType = 0x20 };
                    dataFrame.DataBytes[0] = source[2 - offset];
                    dataFrame.DataBytes[1] = source[3 - offset];
                    dataFrame.Dlc = 2;

                    CanTrafficData remoteFrame = new CanTrafficData() { Name = Resources.TrafficAnalyzerRemoteFrames, FrameType = 0x20 };
                    remoteFrame.DataBytes[0] = source[4 - offset];
                    remoteFrame.DataBytes[1] = source[5 - offset];
                    remoteFrame.Dlc = 2;

                    CanTrafficData extDataFrame = new CanTrafficData() { Name = Resources.TrafficAnalyzerExtendedDataFrames, FrameType = 0x20 };
                    extDataFrame.DataBytes[0] = source[6 - offset];
                    extDataFrame.DataBytes[1] = source[7 - offset];
                    extDataFrame.Dlc = 2;

                    CanTrafficData extRemoteFrame = new CanTrafficData() { Name = Resources.TrafficAnalyzerExtendedRemoteFrames, FrameType = 0x20 };
                    extRemoteFrame.DataBytes[0] = source[8 - offset];
                    extRemoteFrame.DataBytes[1] = source[9 - offset];
                    extRemoteFrame.Dlc = 2;

                    CanTrafficData errorFrame = new CanTrafficData() { Name = Resources.TrafficAnalyzerErrorFrames, FrameType = 0x20 };
                    errorFrame.DataBytes[0] = source[10];
                    errorFrame.DataBytes[1] = source[11];
                    errorFrame.Dlc = 2;

                    CanTrafficData overloadFrame = new CanTrafficData() { Name = Resources.TrafficAnalyzerOverloadFrames, FrameType = 0x20 };
                    overloadFrame.DataBytes[0] = source[12];
                    overloadFrame.DataBytes[1] = source[13];
                    overloadFrame.Dlc = 2;

                    CanTrafficData busLoad = new CanTrafficData() { Name = Resources.TrafficAnalyzerBusLoad, FrameType = 0x20};
                    busLoad.DataBytes[0] = source[14];
                    busLoad.DataBytes[1] = source[15];
                    busLoad.Dlc = 2;

                    List<ICanData> items = new List<ICanData>
                    {
                        dataFrame,
                        remoteFrame,
                        extDataFrame,
                        extRemoteFrame,
                        errorFrame,
                        overloadFrame,
                        busLoad
                    };

                    return items;
                }

                return null;
            }
        }

        /// <summary>
        /// Data as byte array
        /// </summary>
        public byte[] MessageBytes
        {
            get
            {
                // fix size now possible because it's stored in Can::StartProtocol
                MemoryStream str = new MemoryStream((this.DataType == DataType.CAN_TRAFFIC || this.DataType == DataType.CanExt) ? 16 : 72);
                // Written in this order: frame type, DLC, payload, Flags and Identifier (the last
                // two through BitConverter). That is 1+1+8+2+4 = 16 bytes for the classic CAN
                // types and 1+1+64+2+4 = 72 bytes for all others.
                str.WriteByte(this.FrameType);
                str.WriteByte(this.Dlc);
                str.Write(this.DataBytes, 0, (this.DataType == DataType.CAN_TRAFFIC || this.DataType == DataType.CanExt) ? 8 : 64);
                str.Write(BitConverter.GetBytes(this.Flags), 0, 2);
                str.Write(BitConverter.GetBytes(this.Identifier), 0, 4);
                // The stream's capacity equals the number of bytes written, so the array GetBuffer
                // returns has no unused tail.
                return str.GetBuffer();
            }
        }

        public string DataFormat
        {
            get
            {
                return dataFormat;
            }

            // Wraps a bare format spec, e.g. "X4" becomes "{0:X4}", and the getter returns the
            // wrapped form. IdentifierDisplayText takes the first character of the value as its
            // format letter.
            set
            {
                dataFormat = "{0:" + value + "}";
            }
        }

        public DataType DataType { get; set; }
        #endregion
    }
}
