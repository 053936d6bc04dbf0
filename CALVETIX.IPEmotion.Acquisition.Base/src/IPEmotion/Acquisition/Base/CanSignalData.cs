/*
 * Presents one database signal of a CAN identifier row as its own child row. It holds the parent
 * CanIdentifierData and the signal definition. Nearly every property reads through the parent, so
 * a signal always reflects the parent's latest frame. Data decodes the physical value from the
 * parent's bytes and picks a decimal precision from the ratio of raw to physical range. It then
 * appends the unit and the raw bits, formatted with the parent's DataFormat.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;


namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// CAN data representation for interpreted data
    /// </summary>
    public class CanSignalData : ICanData
    {
        private CanIdentifierData identifierData;
        private CanDbSignal canDbSignal;
        #region Public Properties

        /// <summary> 
        /// Gets the CAN database signal
        /// </summary>
        /// <value>
        /// CAN database signal
        /// </value>
        public CanDbSignal CanDbSignal
        {
            get
            {
                return this.canDbSignal;
            }
        }
        #endregion

        #region Constructors.

        /// <summary>
        /// Both references are stored as given; the getters dereference them without checks, so
        /// neither may be null.
        /// </summary>
        public CanSignalData(CanIdentifierData data, CanDbSignal signal)
        {
            this.identifierData = data;
            this.canDbSignal = signal;
        }

        #endregion

        #region Public Properties.

        /// <summary>
        /// Cycle is stored on the signal itself and is not taken from the parent.
        /// </summary>
        public byte Cycle { get; set; }

        public double Timestamp
        {
            get
            {
                return this.identifierData.Timestamp;
            }
        }

        public DateTime TimestampAbsolute
        {
            get
            {
                return this.identifierData.TimestampAbsolute;
            }
        }

        public double TimeDiff
        {
            get
            {
                return this.identifierData.TimeDiff;
            }
        }

        public string TypeName
        {
            get
            {
                return this.identifierData.TypeName;
            }
        }

        /// <summary>
        /// Name and Description come from the signal definition, not from the parent's frame.
        /// </summary>
        public string Name
        {
            get
            {
                return this.canDbSignal.Name;
            }
        }

        public string Description
        {
            get
            {
                return this.canDbSignal.Comment;
            }
        }

        /// <summary>
        /// Byte count derived from the bit width, e.g. 16 bits give 16 / 8 + 1 = 3 and 8 bits give
        /// 2. DataLength passes this value through the DLC-to-length helper.
        /// </summary>
        public byte Dlc
        {
            get
            {
                return Convert.ToByte(this.canDbSignal.BitCount / 8 + 1);
            }
        }

        public byte DataLength
        {
            get { return CALVETIX.Shared.Base.CanMessageHelper.GetCanFdLengthFromDlc(Dlc); }
        }
        public DataType DataType
        {
            get
            {
                return this.identifierData.DataType;
            }
        }

        public string DataTypeName
        {
            get
            {
                return this.identifierData.DataTypeName;
            }
        }

        public string Data
        {
            get
            {
                // If the signal's filter rejects the parent's current bytes, the signal shows an
                // empty value instead of a number.
                if(!this.canDbSignal.CheckDataFilter(this.identifierData.DataBytes))
                {
                    return string.Empty;
                }

                // Default precision, kept if anything below throws before a new format is
                // assigned.
                string formatString = "F3";

                try
                {
                    // calc digits which make sense
                    double maxBinary = this.canDbSignal.DataType.BinaryMax();
                    double minBinary = this.canDbSignal.DataType.BinaryMin();

                    double maxDiff = System.Math.Abs(maxBinary - minBinary);

                    double physMax = System.Math.Abs(this.canDbSignal.PhysMax - this.canDbSignal.PhysMin);
                    // Digits = log10(raw range / physical range). Example: a raw range of 255 and
                    // a physical range of 25.5 give log10(10) = 1, so the format becomes "F1". A
                    // physical range of 2550 gives -1, which is clamped to 0 below and yields
                    // "F0".
                    double digitCount = System.Math.Log10(maxDiff / physMax);

                    // digit count must not smaller than zero
                    if (digitCount < 0)
                    {
                        digitCount = 0;
                    }

                    // Float types, undefined types and a zero physical range use the general
                    // format (an empty format string). In the zero-range case the division above
                    // has produced infinity or NaN, so its result is not used.
                    if (this.canDbSignal.DataType.IsFloat() || this.canDbSignal.DataType == DataType.UNDEFINED || this.canDbSignal.PhysMin == this.canDbSignal.PhysMax)
                    {
                        // too small step size  e.g. -2,76602e-017 till 1,25e-001
                        // don't show too many floating point numbers
                        formatString = string.Empty;
                    }
                    else
                    {
                        // rounding digits + 1
                        formatString = string.Format("F{0}", Math.Ceiling(digitCount));
                    }
                }
                catch (Exception)
                {
                    // empty try catch block, no exception should thrown
                }

                

                // The value is decoded from the parent's current 64-byte buffer.
                double value = this.canDbSignal.GetSignalValue(this.identifierData.DataBytes);
                // The result is the value, the unit and the bracketed raw value, separated by
                // single spaces; an empty unit still leaves both spaces.
                return value.ToString(formatString) + " " + this.canDbSignal.Unit + " " + this.RawData;
            }
        }

        private string RawData
        {
            get
            {
                // The raw signal bits are read as a 64-bit integer from the start of the array
                // GetSignalData returns, so that array needs at least 8 bytes. The parent's
                // DataFormat, by default "{0:X2}", then formats the value, so 125 shows as "[7D]".
                ulong value = BitConverter.ToUInt64(this.canDbSignal.GetSignalData(this.identifierData.DataBytes), 0);
                string text = string.Format(this.identifierData.DataFormat, value);
                return "[" + text + "]";
            }
        }
        public uint MessageCount
        {
            get
            {
                return this.identifierData.MessageCount;
            }
        }

        public uint Identifier
        {
            get
            {
                return this.identifierData.Identifier;
            }
        }

        public string IdentifierDisplayText
        {
            get
            {
                return this.identifierData.IdentifierDisplayText;
            }
        }

        public byte[] MessageBytes
        {
            get
            {
                return this.identifierData.MessageBytes;
            }
        }

        public ulong Key
        {
            get
            {
                return this.identifierData.Key;
            }
        }

        /// <summary>
        /// Signals are leaves and never have children.
        /// </summary>
        public IList<ICanData> ChildDataList
        {
            get
            {
                return null;
            }
        }

        public string DataFormat { private get; set; }

        public byte FrameType
        {
            get 
            { 
                return this.identifierData.FrameType; 
            }
        }

        /// <summary>
        /// Setting the interface number writes through to the parent's current frame.
        /// </summary>
        public int InterfaceNo
        {
            get
            {
                return identifierData.InterfaceNo;
            }

            set
            {
                identifierData.InterfaceNo = value;
            }
        }

        /// <summary>
        /// Wraps a cloned parent, so the copy no longer follows the original row. The signal
        /// definition is shared rather than copied, and null is returned if either reference is
        /// missing.
        /// </summary>
        public object Clone()
        {
            if (this.identifierData != null && this.canDbSignal != null)
            {
                return new CanSignalData(this.identifierData.Clone() as CanIdentifierData, this.canDbSignal);
            }

            return null;
        }

        #endregion
    }
}
