/*
 * Holds one FlexRay record from the traffic analyzer: frame type, DLC, a 254-byte payload buffer,
 * flags, identifier, cycle, timing and interface. The DLC is the payload length in bytes, so Data
 * and DataLength use it directly. Key packs frame type, identifier and the low byte of the
 * interface number into one value. MessageBytes serialises the record into a fixed 262-byte
 * layout. Payload and identifier text use a static format shared by all FlexRay records.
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
    /// Class is used to represent internal storage format for Flexray messages from traffic analyzer platform.
    /// </summary>
    public class FlexrayTrafficData : ICanData
    {
        #region Static Fields.

        private const string rxFrame = "Rx";
        private const string txFrame = "Tx";

        /// <summary>
        /// Shared by all instances and separate from the CAN format; IdentifierDisplayText reads
        /// its fourth character as the format letter.
        /// </summary>
        private static string dataFormat = "{0:X2}";       // default hex

        #endregion

        /// <summary>
        /// Defaults to 0, whereas the CAN record starts at 1.
        /// </summary>
        private int interfaceNo;
        #region Private

        private string name;
        private string description;

        /// <summary>
        /// Fixed at 254 bytes whatever the DLC.
        /// </summary>
        private byte[] data = new byte[254];

        #endregion

        #region Constructor

        /// <summary>
        /// Sets default values
        /// </summary>
        public FlexrayTrafficData()
        {
            // A new record counts as one message.
            MessageCount = 1;
            this.DataType = global::CALVETIX.Shared.Types.DataType.FLEXRAY_TRAFFIC;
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
        /// Gets or sets the interface number.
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
        /// Copies the payload into the copy's own buffer and carries over every stored field,
        /// including name, cycle and both timestamps.
        /// </summary>
        public object Clone()
        {
            FlexrayTrafficData cloneObject = new FlexrayTrafficData();
            this.DataBytes.CopyTo(cloneObject.DataBytes, 0);
            cloneObject.Flags = this.Flags;
            cloneObject.FrameType = this.FrameType;
            cloneObject.Dlc = this.Dlc;
            cloneObject.Identifier = this.Identifier;
            cloneObject.Timestamp = this.Timestamp;
            cloneObject.TimestampAbsolute = this.TimestampAbsolute;
            cloneObject.TimeDiff = this.TimeDiff;
            cloneObject.Cycle = this.Cycle;
            cloneObject.name = this.name;
            cloneObject.MessageCount = this.MessageCount;
            cloneObject.InterfaceNo = this.InterfaceNo;
            cloneObject.Description = this.Description;
            cloneObject.DataType = this.DataType;
            return cloneObject;
        }

        public byte[] DataBytes
        {
            get
            {
                return this.data;
            }
        }

        public ushort Flags { get; set; }

        public double Timestamp { get; set; }

        public DateTime TimestampAbsolute { get; set; }

        public double TimeDiff { get; set; }

        public string TypeName
        {
            get
            {
                // Only Rx (1) and Tx (2) have labels; every other code gives an empty string.
                switch(this.FrameType)
                {
                    case 0x01:
                        return rxFrame;
                    case 0x02:
                        return txFrame;
                    default:
                        return string.Empty;
                }
            }
        }

        public string Name
        {
            get
            {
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

        public byte DataLength { get { return Dlc; } }

        /// <summary>
        /// Always the FlexRay label, whatever DataType holds.
        /// </summary>
        public string DataTypeName
        {
            get
            {
                return Resources.FlexRayTraffic;
            }
        }

        public string Data
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // The DLC is a byte and can reach 255, so the count is capped at 254 to stay
                // inside the buffer; bytes are printed in the shared format and separated by
                // single spaces.
                byte size = Math.Min((byte)254, Dlc);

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
                uint value = this.Identifier;
                // Only the format letter is used: the default "{0:X2}" gives "X", so 0x2A shows as
                // "2A". No extended-identifier marker is applied.
                return value.ToString(dataFormat[3].ToString());
            }
        }

        public ulong Key
        {
            get
            {
                // key must be FrameType + Identifier + ChannelNo
                ulong key = (((this.FrameType == 0x01) || (this.FrameType == 0x02) || (this.FrameType == 0x08)) ? this.Identifier : 0);
                // Frame types other than 1, 2 and 8 contribute identifier 0. Example: a Tx frame
                // (2) with identifier 0x2A on interface 3 gives ((0x2A << 8 | 2) << 8) | 3 =
                // 0x2A0203.
                key = (key << 8) | this.FrameType;

                // when TTCF-Transmit channel > 64 only the lower byte is assigned as channel no
                // the higher byte is the Channel pair. The following shift operation doesn't change
                // the functionality
                return ((key << 8) | (byte)this.InterfaceNo);
            }
        }

        public IList<ICanData> ChildDataList
        {
            get
            {
                // FlexRay records have no children.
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
                // fix size now possible because it's stored in Flexray
                MemoryStream str = new MemoryStream();
                // Written in this order: frame type, DLC, all 254 payload bytes, Flags (2 bytes),
                // the low 16 bits of Identifier, Cycle, then InterfaceNo minus one, so interface 1
                // is written as 0. That makes 262 bytes in total.
                str.WriteByte(this.FrameType);
                str.WriteByte(this.Dlc);
                str.Write(this.DataBytes, 0, 254);
                str.Write(BitConverter.GetBytes(this.Flags), 0, 2);
                str.Write(BitConverter.GetBytes((ushort)Identifier), 0, 2);
                str.WriteByte(Cycle);
                str.WriteByte((byte)(InterfaceNo - 1));
                // ToArray returns exactly the bytes written, with no spare capacity.
                return str.ToArray();
            }
        }

        public string DataFormat
        {
            get
            {
                return dataFormat;
            }

            // Wraps a bare format spec, e.g. "D" gives "{0:D}", which switches payload and
            // identifier text to decimal for all FlexRay records.
            set
            {
                dataFormat = "{0:" + value + "}";
            }
        }

        public DataType DataType { get; set; }

        public byte Cycle { get; set; }
        #endregion
    }
}
