/*
 * Exposes one decoded FlexRay signal as a display row built on a captured frame. Frame-level
 * values such as timestamps, identifier, key, type and interface come from the held
 * FlexrayIdentifierData, while name, comment, unit and decoding come from the
 * ImporterFlexRaySignal. Data first builds a bit-shifted copy of the frame payload, decodes the
 * physical value from it, and appends the raw value in brackets using the identifier's format.
 * DataFormat and InterfaceNo write through to that identifier, so changes made on this row show on
 * every row built on the same identifier object.
 */
using System;
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Shared.Types;

    /// <summary>
    /// FlexRay data representation for interpreted data
    /// </summary>
    public class FlexRaySignalData : ICanData
    {
        /// <summary>
        /// Held by reference, so this row always shows the identifier's current frame contents
        /// rather than a snapshot.
        /// </summary>
        private FlexrayIdentifierData identifierData;
        private ImporterFlexRaySignal fibexSignal;
        /// <summary>
        /// Number of bits dropped from the start of the frame before the signal's own bit position
        /// is applied.
        /// </summary>
        private ushort bitPositionOffset;        
        #region Public Properties

        /// <summary> 
        /// Gets the FlexRay Fibex signal
        /// </summary>
        /// <value>
        /// FlexRay Fibex signal
        /// </value>
        public ImporterFlexRaySignal FibexSignal
        {
            get
            {
                return this.fibexSignal;
            }
        }
        #endregion

        #region Constructors.

        public FlexRaySignalData(FlexrayIdentifierData data, ImporterFlexRaySignal signal, ushort bitPositionOffset)
        {
            this.identifierData = data;
            this.fibexSignal = signal;
            this.bitPositionOffset = bitPositionOffset;
        }

        #endregion

        #region Public Properties.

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

        public string Name
        {
            get
            {
                // Name and Description fall back to an empty string when no signal is attached;
                // Data and RawData read the signal without such a check.
                if(this.fibexSignal != null)
                {
                    return this.fibexSignal.Name;
                }
                return string.Empty;
            }
        }

        public string Description
        {
            get
            {
                if(this.fibexSignal != null)
                {
                    return this.fibexSignal.Comment;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Always zero; FlexRay signal rows do not report a length.
        /// </summary>
        public byte Dlc
        {
            get
            {
                return 0;
            }
        }

        public byte DataLength
        {
            get { return Dlc; }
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

        /// <summary>
        /// Always three decimals. Unlike CAN signals, there is no range-based digit count and no
        /// data filter.
        /// </summary>
        public string Data
        {
            get
            {
                string formatString = "F3";

                // Decoding reads the shifted copy from DataBytes, not the identifier's bytes
                // directly, so the offset is applied before the signal's bit position.
                double value = this.fibexSignal.GetSignalValue(this.DataBytes);
                return value.ToString(formatString) + " " + this.fibexSignal.Unit + " " + this.RawData;
            }
        }

        private string RawData
        {
            get
            {
                // Data provided raw
                ulong value = BitConverter.ToUInt64(this.fibexSignal.GetSignalData(this.DataBytes), 0);
                // The identifier's composite format is applied to the whole 64-bit raw value, e.g.
                // with "{0:X2}" a raw value of 0x1A3 gives "[1A3]".
                string text = string.Format(this.identifierData.DataFormat, value);
                return "[" + text + "]";
            }
        }

        /// <summary>
        /// Frame bytes moved down by the stored bit position offset, so the signal's bit position
        /// counts from that offset in the frame.
        /// </summary>
        private byte[] DataBytes
        {
            get
            {
                byte[] frameBytes = this.identifierData.DataBytes;
                // The copy has the frame's length and starts zeroed, so the top bitPositionOffset
                // bits stay zero after the shift.
                byte[] bytes = new byte[frameBytes.Length];
                // Bits are numbered least significant first within each byte. With offset 12,
                // frame bit 12 (byte 1, bit 4) becomes target bit 0 (byte 0, bit 0). An offset at
                // or past the frame's bit count skips the loop and yields all zeros.
                for (int bit = this.bitPositionOffset; bit < 8 * frameBytes.Length; bit++)
                {
                    int target = bit - this.bitPositionOffset;
                    // Each source bit is isolated with a shift and mask, then ORed into place;
                    // this relies on the target array starting at zero.
                    bytes[target / 8] |= (byte)(((frameBytes[bit / 8] >> (bit % 8)) & 1) << (target % 8));
                }
                return bytes;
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

        public IList<ICanData> ChildDataList
        {
            get
            {
                return null;
            }
        }

        public string DataFormat 
        {
            get
            {
                return this.identifierData.DataFormat;
            }

            // Sets the format on the shared identifier, which also changes the raw text of every
            // row using it.
            set
            {
                this.identifierData.DataFormat = value;
            }
        }

        /// <summary>
        /// Signal rows report their parent frame's type, so sorting and filtering group them with
        /// it.
        /// </summary>
        public byte FrameType
        {
            get 
            { 
                return this.identifierData.FrameType; 
            }
        }

        public int InterfaceNo
        {
            get
            {
                return identifierData.InterfaceNo;
            }

            // Writes into the shared identifier, so the frame and all its signal rows move to the
            // new interface and their Key changes with it.
            set
            {
                identifierData.InterfaceNo = value;
            }
        }

        public object Clone()
        {
            // A row missing its identifier or signal cannot be rebuilt, so the clone is null.
            if (this.identifierData != null && this.fibexSignal != null)
            {
                // The clone keeps the stored bit offset, but an identifier clone rebuilds its
                // signals with offset 0.
                return new FlexRaySignalData(this.identifierData.Clone() as FlexrayIdentifierData, this.fibexSignal, this.bitPositionOffset);
            }

            return null;
        }

        #endregion
    }
}
