/*
 * Models one signal of a CAN database message and converts physical values into frame bytes.
 * GetMessageValue scales a physical value to raw. The double overload of GetRawMessageValue turns
 * that into a 64-bit pattern according to the data type. The UInt64 overload merges the shifted
 * pattern into the frame through dataFilterNot and dataFilterAnd, reversing the bytes around the
 * merge for Motorola order. Frame-dependent settings (cyclic state, byte length, CAN FD size) come
 * from the parent CanDbMessage when there is one. Data filters are child objects cached in a list
 * that AddDataFilter and RemoveDataFilter discard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVETIX.Shared.Types;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Import.Handler;
using CALVETIX.IPEmotion.Base;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    public class CanDbSignal : ImporterSignal, ICanDBSignal
    {
        /// <summary>
        /// With a CanDbMessage parent, the message's cyclic state is returned; the setter only
        /// stores the local field, which is read only when there is no such parent.
        /// </summary>
        public override bool Cyclic
        {
            get
            {
                CanDbMessage message = Parent as CanDbMessage;
                if (message != null)
                {
                    return message.Cyclic;
                }
                return cyclic;
            }
            set
            {
                cyclic = value;
            }
        }

        public uint CanID { get; set; }

        public double Timeout { get; set; }

        public MultiplexerType MultiplexerType { get; set; }
        public int UpdateBitPosition { get; set; }

        /// <summary>
        /// Cache for DataFilterList; null means it is rebuilt from the child objects on the next
        /// read.
        /// </summary>
        private List<CanDbDataFilter> dataFilterList;

        /// <summary>
        /// Clearing the cache after AddChild makes the next DataFilterList read, and so
        /// CheckDataFilter and DataFilters, include the new filter.
        /// </summary>
        public void AddDataFilter(IDataFilter dataFilter)
        {
            AddChild(dataFilter);
            dataFilterList = null;
        }

        /// <summary>
        /// A new collection is filled from the cached DataFilterList on each read.
        /// </summary>
        public IGenericParamObjectCollection<IDataFilter> DataFilters
        {
            get
            {
                GenericImportedParamObjectCollection<IDataFilter> retList = new GenericImportedParamObjectCollection<IDataFilter>();
                foreach (CanDbDataFilter dataFilter in DataFilterList)
                {
                    retList.Add(dataFilter);
                }
                return retList;
            }
        }

        public void RemoveDataFilter(IDataFilter dataFilter)
        {
            RemoveChild(dataFilter);
            dataFilterList = null;
        }

        /// <summary>
        /// Built from the child objects and kept until AddDataFilter or RemoveDataFilter changes
        /// them.
        /// </summary>
        public List<CanDbDataFilter> DataFilterList
        {
            get
            {
                if (dataFilterList == null)
                {
                    dataFilterList = new List<CanDbDataFilter>();
                    IParamObjectList paramList = GetChildListWithType(typeof(CanDbDataFilter), true);
                    foreach (IParamObject obj in paramList)
                    {
                        dataFilterList.Add(obj as CanDbDataFilter);
                    }

                }
                return dataFilterList;
            }
        }

        /// <summary>
        /// Returns early once prepared. Without a CanDbMessage parent the frame is taken as 8
        /// bytes. With one, the length comes from the message, and the maximum is 64 bytes for CAN
        /// FD or 8 otherwise. Both values are set before base.PrepareForInterpreter, which runs
        /// last.
        /// </summary>
        protected override void PrepareForInterpreter()
        {
            if (this.isPreparedForInterpreter)
            {
                return;
            }

            CanDbMessage msg = GetParent() as CanDbMessage;
            maxByteCount = length = 8;
            if (msg != null)
            {
                maxByteCount = msg.IsFd ? (ushort)64 : (ushort)8;
                length = msg.Length;
            }

            base.PrepareForInterpreter();
        }

        /// <summary>
        /// Example: physical 100 with offset -40 and factor 0.5 gives (100 + 40) / 0.5 = 280 raw.
        /// messageData is changed in place by the overloads below.
        /// </summary>
        public void GetMessageValue(double physicalValue, ref byte[] messageData)
        {
            var factorOffset = FactorOffsetScaling;
            double signalRawValue = (physicalValue - factorOffset.Offset) / factorOffset.Factor;
            GetRawMessageValue(ref messageData, signalRawValue);
        }

        /// <summary>
        /// Integer types are rounded by Convert to the nearest whole number, halves going to the
        /// even one; FLOAT64 keeps the IEEE 754 bits of the double unchanged.
        /// </summary>
        public void GetRawMessageValue(ref byte[] messageData, double signalRawValue)
        {
            byte[] sigRawArray = null;
            if (DataType.IsFloat())
            {
                // The 4 float bytes are widened through UInt32 so the upper 32 bits of the pattern
                // are zero; 1.0f becomes 0x000000003F800000.
                if (DataType == DataType.FLOAT32)
                {
                    sigRawArray = BitConverter.GetBytes(Convert.ToSingle(signalRawValue));
                    sigRawArray = BitConverter.GetBytes(Convert.ToUInt64(BitConverter.ToUInt32(sigRawArray, 0)));
                }
                else
                {
                    sigRawArray = BitConverter.GetBytes(signalRawValue);
                }
            }
            else if (DataType.IsNumberSigned())
            {
                // Negative values become two's complement, so -1 yields 0xFFFFFFFFFFFFFFFF before
                // shifting and masking.
                sigRawArray = BitConverter.GetBytes(Convert.ToInt64(signalRawValue));
            }
            else
            {
                // Convert.ToUInt64 throws OverflowException for values that round below zero or
                // above UInt64.MaxValue.
                sigRawArray = BitConverter.GetBytes(Convert.ToUInt64(signalRawValue));
            }

            UInt64 rawVal = BitConverter.ToUInt64(sigRawArray, 0);
            GetRawMessageValue(ref messageData, rawVal);
        }

        /// <summary>
        /// Both branches read and write 8 bytes with BitConverter, which throws if the frame is
        /// shorter than 8 bytes.
        /// </summary>
        public void GetRawMessageValue(ref byte[] messageData, UInt64 signalRawValue)
        {
            if (IsMotorola)
            {
                // reverse array for shift and filter
                Array.Reverse(messageData);

                // After reversal the first 8 bytes of the frame sit at the end of the array, so
                // only those 8 bytes are read.
                UInt64 messageState = BitConverter.ToUInt64(messageData, messageData.Length - 8);

                // manipulate data with filter and shiftval; the shift is taken modulo 64, which for
                // CAN FD is the place within these 8 bytes
                messageState = messageState & dataFilterNot;
                messageState |= (signalRawValue << this.Shift) & dataFilterAnd;

                // set data in byte array
                Array.Copy(BitConverter.GetBytes(messageState), 0, messageData, messageData.Length - 8, 8);
                // Reversing back restores the Motorola byte order; the returned array keeps the
                // length that came in.
                Array.Reverse(messageData);
            }
            else
            {
                // BitConverter uses the platform byte order; on a little-endian host, byte 0 of
                // the frame is the lowest byte of messageState. Only bytes 0 to 7 are read and
                // written, so in a 64-byte frame the rest stay as they were.
                UInt64 messageState = BitConverter.ToUInt64(messageData, 0);

                // manipulate data with filter and shiftval
                messageState = messageState & dataFilterNot;
                messageState |= (signalRawValue << this.Shift) & dataFilterAnd;

                // set data in byte array
                Array.Copy(BitConverter.GetBytes(messageState), 0, messageData, 0, 8);
            }
        }

        /// <summary>
        /// Every filter must match, and a frame with no filters passes. Example: index 2, mask
        /// 0x0F, value 0x03 accepts byte 0x23, since 0x23 &amp; 0x0F = 0x03. A FilterIndex past the
        /// end of messageData throws IndexOutOfRangeException.
        /// </summary>
        public override bool CheckDataFilter(byte[] messageData)
        {
            foreach (CanDbDataFilter dataFilter in DataFilterList)
            {
                if ((messageData[dataFilter.FilterIndex] & dataFilter.FilterMask) != dataFilter.FilterValue)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The signal name comes first, then the message name when the parent is a CanDbMessage; a
        /// signal Speed in message Engine gives Speed/Engine.
        /// </summary>
        public override string Reference
        {
            get
            {
                string path = Name;
                CanDbMessage message = GetParent() as CanDbMessage;
                if (message != null)
                {
                    path += "/" + message.Name;
                }
                return path;
            }
        }
    }
}
