/*
 * Wraps a store of binary elements as a data pool vector and turns each element into display text.
 * Vector is the abstract base: it declares the members every vector type must supply, provides the
 * shared script property list and emits VBScript calls for value insertion and removal.
 * BlockVector keeps its byte[] elements in a swappable value store chosen by the constructor
 * (list, array, stream or a caller-supplied store) and forwards counting, no-value checks and
 * indexing to it. AddSegment and InsertSegment replace that store with a segmented one that joins
 * several vectors' stores. GetFormattedValue is the main read path: it picks a CAN, CAN FD or
 * FlexRay decoder from dataFormatType and the element's first byte, and otherwise prints the bytes
 * as hex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CALVETIX.IPEmotion.DataPool
{
    using CALVETIX.Shared.Types;
    using CALVETIX.Shared.Base;
using System.Collections;
    using System.Globalization;

    /// <summary>
    /// A vector holds multiple values. This class is implemented by different
    /// implementating classes which hold the same count of values.
    /// </summary>
    public abstract class Vector : DataObject, IVector
    {
		/// <summary>
		/// Cache of the property names offered to scripts, built on the first read of
		/// KnownProperties and shared by all instances that use Vector's getter; BlockVector keeps
		/// its own separate pair of these fields.
		/// </summary>
		private static Dictionary<string, string> commands;
		private static bool commandListInited = false;

        /// <summary>
        /// Retuns the count of values in this vector.
        /// </summary>
        public abstract int GetValueCount();

        /// <summary>
        /// Ask the vector wether it is allowed to remove or add values.
        /// </summary>
        public abstract bool IsFixedSize { get; }
        /// <summary>
        /// Ask the vector wether it is allowed to change previously added values.
        /// </summary>
        public abstract bool IsReadOnly { get; }

        /// <summary>
        /// Returns the raw bytes of one element; BlockVector answers with the same array its
        /// indexer returns.
        /// </summary>
        public abstract byte[] GetBinaryElement(int index);

        /// <summary>
		/// Removes one value at this index from the vector.
		/// </summary>
        public abstract void RemoveAt(int index);

        /// <summary>
        /// Checks if the vector is using the no value in its values.
        /// </summary>
        public abstract bool IsNoValueUsed { get; }

        /// <summary>
        /// Checks if the given value is no value.
        /// The value type can be dervied from the actual vector type.
        /// </summary>
        public abstract bool IsNoValue(int index);

        /// <summary>
        /// Set the value at the given index to no value.
        /// </summary>
        public abstract void SetNoValue(int index);

        /// <summary>
        /// Set the binary no value value. This value is used in the file
        /// representation in place of no values.
        /// </summary>
        public abstract void SetBinaryNoValueValue(byte[] binaryNoValueValue);

        /// <summary>
        /// Get the binary reperesentation of the no value value.
        /// </summary>
        /// <returns>a byte array version raw value struct of the no value value</returns>
        public abstract byte[] GetBinaryNoValueValue();

        public abstract int Count { get; }

        public abstract string GetFormattedValue(int index);

        public abstract bool CanEditValues { get; }

        public abstract bool CanInsertDeleteValues { get; }

        public abstract void InsertAt(int index, object value);

        public abstract object GetValueObject(int index);

        public abstract void SetValueObject(int index, object value);

        /// <summary>
        /// Returns the dataFormatType field, which stays UNDEFINED unless a subclass constructor
        /// assigns it.
        /// </summary>
        public virtual DataType DataFormatType { get { return dataFormatType; } }
        public virtual string DataFormatTypeName { get { return DataFormatType.GetDataTypeName(); } }		
        
        /// <summary>
        /// Formats the count with the invariant culture, so the text is the same for every user
        /// locale.
        /// </summary>
        public override string CountString
        {
            get
            {
                return Count.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The dictionary is filled on the first call only; later calls return the same
                // instance, so anything a caller adds to it is seen by every later caller.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("Name", "");
                    commands.Add("Comment", "");
                    commands.Add("Unit", "");
					commands.Add("SpecialTask", "");
					commands.Add("Item", "");
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// Base vectors give no script path; BlockVector overrides this to build one from its data
        /// group.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
			string ret = string.Empty;

			return ret;
        }

		public override bool SupportsSetPropertyValue
		{
			get
			{
				return false;
			}
		}

        /// <summary>
        /// Maps a recorded command to a VBScript line on the object path hier, with each parameter
        /// rendered by ValueToVBScriptCode. For example, "InsertValue" on path X gives "Call
        /// X.InsertValue(&lt;p0&gt;, &lt;p1&gt;)". Any command other than RemoveValue or
        /// InsertValue yields an empty string.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string ret;

            switch (command)
            {
                case "RemoveValue":
                    // parameter must hold at least one entry here, and two for InsertValue; a null
                    // or shorter array throws.
                    ret = "Call " + hier + ".RemoveValue("
                        + ValueToVBScriptCode("", parameter[0])
                        + ")";
                    break;

                case "InsertValue":
                    ret = "Call " + hier + ".InsertValue("
                        + ValueToVBScriptCode("", parameter[0])
                        + ", "
                        + ValueToVBScriptCode("", parameter[1])
                        + ")";
                    break;
                default:
                    ret = string.Empty;
                    break;
            }

            return ret;
        }

        protected DataType dataFormatType = DataType.UNDEFINED; // default type; should be set explicitly
    }

    /// <summary>
    /// A vector whose elements are byte arrays held in an IBlockValueStore. All element access goes
    /// through valueStore, which a constructor, Clear, RemoveAt or the segment methods may replace
    /// with another store object.
    /// </summary>
    public class BlockVector : Vector, IBlockVector, System.Collections.IList
    {
        /// <summary>
        /// The store behind every element read. Clear, the segment methods, and RemoveAt on a
        /// fixed-size store replace this object rather than changing it, so code must not keep an
        /// old reference.
        /// </summary>
        protected IBlockValueStore valueStore;
		/// <summary>
		/// BlockVector's own property-name cache, separate from the one in Vector and copied from
		/// it on first use.
		/// </summary>
		private static Dictionary<string, string> commands;
		private static bool commandListInited = false;

        public override int Count
        {
            get { return GetValueCount(); }
        }

        /// <summary>
        /// Reads work on any IBlockValueStore. The setter casts to IValueStore&lt;byte[]&gt;, so a
        /// store that does not implement that interface throws InvalidCastException on write.
        /// </summary>
        public byte[] this[int index]
        {
			get
			{ 
				return valueStore[index]; 
			}
			set 
			{
				((IValueStore<byte[]>)valueStore)[index] = value;
			}
        }

        public override bool IsFixedSize
        {
            get { return valueStore.IsFixedSize; }
        }

        public override bool IsReadOnly
        {
            get { return valueStore.IsReadOnly; }
        }

        public override bool IsNoValueUsed
        {
            get { return valueStore.IsNoValueUsed; }
        }

        public override bool IsNoValue(int index)
        {
            return valueStore.IsNoValue(index);
        }

        public override int GetValueCount()
        {
            return valueStore.Count;
        }

        /// <summary>
        /// Starts empty, with a ListBlockValueStore and the BLOCK type.
        /// </summary>
        public BlockVector()
        {
            valueStore = new ListBlockValueStore();
			dataFormatType = DataType.BLOCK;
        }

        /// <summary>
        /// Pre-sizes an ArrayBlockValueStore to Count elements.
        /// </summary>
        public BlockVector(int Count)
        {
            valueStore = new ArrayBlockValueStore(Count);
			dataFormatType = DataType.BLOCK;
        }

        // convenience call for factory which is created from file reading
        public BlockVector(int Count, System.IO.Stream DataStream, ushort elementSize,
            long offsetFirstElement, long offsetDeltaNextElement)
        {
            // The elements stay in the stream: the store receives the element count, the element
            // size, the offset of the first element and the step to the next one.
            valueStore = new StreamBlockValueStore(Count, elementSize, offsetFirstElement, offsetDeltaNextElement, DataStream);
			dataFormatType = DataType.BLOCK;
        }

        // convenience call for factory which is created from file reading
		public BlockVector(int Count, DataType dataType, System.IO.Stream DataStream, ushort elementSize,
            long offsetFirstElement, long offsetDeltaNextElement)
        {
            // Same as the stream constructor above, but keeps the caller's data type, which
            // decides how GetFormattedValue decodes the elements.
            valueStore = new StreamBlockValueStore(Count, elementSize, offsetFirstElement, offsetDeltaNextElement, DataStream);
			dataFormatType = dataType;
        }

		public BlockVector(int count, DataType dataType)
		{
			valueStore = new ArrayBlockValueStore(count);
			dataFormatType = dataType;
		}

        public BlockVector(DataType dataType, BlockValueStore valueStore)
        {
            // The given store object is used as is, so changes made through it are shared with
            // anyone else who holds it.
            this.valueStore = valueStore;
			dataFormatType = dataType;
        }
		
		public override byte[] GetBinaryElement(int index)
		{
			return this[index];
		}

        public void SetBinaryElement(int index, byte[] binaryElement)
        {
            ((IValueStore<byte[]>)valueStore)[index] = binaryElement;
        }

        /// <summary>
        /// The old store is dropped together with its no-value value and any segments;
        /// dataFormatType stays as it was.
        /// </summary>
        public override void Clear()
        {
            valueStore = new ListBlockValueStore();
        }

        /// <summary>
        /// Returns without change while CanInsertDeleteValues is false, which BlockVector itself
        /// reports. A fixed-size store is first swapped for its writable copy. If no copy can be
        /// made, the second IsFixedSize check fails and nothing is removed or signalled.
        /// </summary>
        public override void RemoveAt(int index)
        {
            if (!CanInsertDeleteValues)
                return;

            if (valueStore.IsFixedSize)
            {
                IBlockValueStore newStore = valueStore.CreateWritableInsertableCopy();
                if (newStore != null)
                    valueStore = newStore;
            }

            if (!valueStore.IsFixedSize)
            {
                valueStore.RemoveAt(index);
                // Records a deletion spanning index..index, and registers it before FireNodeChange
                // is raised.
                RegisterChangeForNotification(Change.CreateForModification(
                    new DataModificationDetails(DataModificationCategory.Deletion, index, index)));
                FireNodeChange();
            }
        }

        public override void SetBinaryNoValueValue(byte[] binaryNoValueValue)
        {
            valueStore.SetNoValueValue(binaryNoValueValue);
        }

        public override byte[] GetBinaryNoValueValue()
        {
            return valueStore.GetNoValueValue();
        }

        public override void SetNoValue(int index)
        {
            valueStore.SetNoValue(index);
        }

        public override string GetFormattedValue(int index)
        {
            // The no-value check comes first and the picture check second, so neither case reads
            // the element bytes.
            if (IsNoValue(index))
                return Properties.Resources.NO_VALUE;
            
            if(this.IsPicture())
                return Properties.Resources.PICTURE_DATA;

            byte[] data = this[index];

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

			// The first byte is the message type. For the CAN FD types, bit 0x40 chooses the
			// decoder: clear means classic CAN, set means CAN FD. For example, 0x01 in a
			// CAN_FD_TRAFFIC vector takes the classic branch and 0x41 the CAN FD one. An empty
			// element throws here.
			byte type = data[0];

			if (dataFormatType == DataType.CAN_TRAFFIC || ((type & 0x40) == 0 && dataFormatType == DataType.CAN_FD_TRAFFIC))
			{
				return HandleCanTraffic(type, data);
			}
			else if(dataFormatType == DataType.CAN_FD_TRAFFIC)
            {
                return HandleCanTraffic(type, data, true);
            }
            else if (dataFormatType == DataType.FLEXRAY_TRAFFIC)
            {
                // HandleFlexrayTraffic writes into sb, which is still empty at this point.
                return HandleFlexrayTraffic(type, data, sb);
			}
			else if (dataFormatType == DataType.CanExt || ((type & 0x40) == 0 && dataFormatType == DataType.CanFdExt))
			{
				return HandleCanTrafficWithInterface(type, data);
			}
			else if (dataFormatType == DataType.CanFdExt)
			{
				return HandleCanTrafficWithInterface(type, data, true);
			}
            else if (dataFormatType == DataType.FlexrayTrafficDataRingbuffer)
            {
                return HandleFlexrayTrafficWithInterface(type, data);
            }


            // Any other type is dumped as hex, two digits and a space per byte: {0x01, 0xFF} gives
            // "01 FF ".
            foreach (byte b in this[index])
                sb.AppendFormat("{0:X2} ", b);
            return sb.ToString();
        }

        /// <summary>
        /// Decodes one CAN element from the type byte, a payload starting at offset 2 and a 32-bit
        /// identifier in the last four bytes. Masking with 0x2F clears bits 0x10, 0x40 and 0x80, so
        /// the switch sees only the message kind. Unknown kinds return an empty string.
        /// </summary>
        private static string HandleCanTraffic(byte type, byte[] trafficBuffer, bool isCanFd = false)
        {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			type &= 0x2F;  // mask msg type

			switch (type)
			{
				case 0x00: // Status
					// Status reads a 16-bit word six bytes before the end and appends one phrase
					// per set bit group. Several phrases can appear together, and a word of 0
					// gives just "Status:".
					ushort st = BitConverter.ToUInt16(trafficBuffer, trafficBuffer.Length - 6);
					sb.Append("Status:");
					if ((st & 0x0001) != 0)
						sb.Append(" chip status error active");
					if ((st & 0x0002) != 0)
						sb.Append(" chip status error warning");
					if ((st & 0x0004) != 0)
						sb.Append(" chip status error passive");
					if ((st & 0x0008) != 0)
						sb.Append(" chip status error offline");
					if ((st & 0x0700) != 0)
						sb.Append(" buffer overflow");
					if ((st & 0xF000) != 0)
						sb.Append(" communication error");
					
					return sb.ToString();

				case 0x01: // Rx
					// Byte 1 is the DLC. Classic CAN uses it directly as the payload length; CAN
					// FD maps it to a byte count through CanMessageHelper.
					byte dlc = trafficBuffer[1];
					byte cnt = dlc;
					// The top bit of the identifier is stripped and shown as an "x" suffix:
					// 0x80000123 prints as "123x", and 0x123 as "123".
					uint id = BitConverter.ToUInt32(trafficBuffer, trafficBuffer.Length - 4);
					string xFlag = string.Empty;
					if ((id & 0x80000000) != 0u)
					{
						id = id & 0x7FFFFFFFu; // x/E-bit
						xFlag = "x";
					}

					if (isCanFd)
					{
						cnt = CanMessageHelper.GetCanFdLengthFromDlc(dlc);
						// The CAN FD line prints the DLC in hex and the derived byte count in
						// decimal.
						sb.AppendFormat("CANFD Rx {0:X}{3} 0 0 {1:X} {2}", id, dlc, cnt, xFlag);
					}
					else
					{
						// Example: id 0x123, DLC 2 and payload AB CD give "123 Rx d 2 AB  CD ".
						// Each byte gets a space before and after it, hence the double spaces.
						sb.AppendFormat("{0:X}{2} Rx d {1}", id, dlc, xFlag);
					}
					for (byte i = 0; i < cnt; i++)
					{
						sb.Append(" ");
						sb.AppendFormat("{0:X2} ", trafficBuffer[2 + i]);
					}

					return sb.ToString();
				// Tx mirrors Rx and differs only in the "Tx" word.
				case 0x02: // Tx
					byte dlcTx = trafficBuffer[1];
					byte cntTx = dlcTx;
					uint idTx = BitConverter.ToUInt32(trafficBuffer, trafficBuffer.Length - 4);
					string xFlagTx = string.Empty;
					if ((idTx & 0x80000000) != 0)
					{
						idTx = idTx & 0x7FFFFFFF; // x/E-bit
						xFlagTx = "x";
					}

					if (isCanFd)
					{
						cntTx = CanMessageHelper.GetCanFdLengthFromDlc(dlcTx);
						sb.AppendFormat("CANFD Tx {0:X}{3} 0 0 {1:X} {2}", idTx, dlcTx, cntTx, xFlagTx);
					}
					else
					{
						sb.AppendFormat("{0:X}{2} Tx d {1}", idTx, dlcTx, xFlagTx);
					}
					for (byte i = 0; i < cntTx; i++)
					{
						sb.Append(" ");
						sb.AppendFormat("{0:X2} ", trafficBuffer[2 + i]);
					}

					return sb.ToString();
				case 0x04: // ErrorFrame
					sb.Append(isCanFd ? "CANFD ErrorFrame" : "ErrorFrame");

					return sb.ToString();
				case 0x08: // RemoteFrame
					// Remote frames print only the identifier and its x flag, with no payload.
					uint idRf = BitConverter.ToUInt32(trafficBuffer, trafficBuffer.Length - 4);
					string xFlagRf = string.Empty;
					if ((idRf & 0x80000000) != 0)
					{
						idRf = idRf & 0x7FFFFFFF; // x/E-bit
						xFlagRf = "x";
					}

					if (isCanFd)
					{
						sb.AppendFormat("CANFD Rx {0:X}{1} RemoteFrame", idRf, xFlagRf);
					}
					else
					{
						sb.AppendFormat("{0:X}{1} Rx r", idRf, xFlagRf);
					}

					return sb.ToString();
				// Seven 16-bit counters are read from offsets 2 to 14. usage is divided by 1000
				// and shown with the current culture's P format, so 250 becomes 0.25, shown
				// roughly as "25.00 %".
				case 0x20: // Statistic
					ushort cntsRcv = BitConverter.ToUInt16(trafficBuffer, 2);
					ushort cntsSend = BitConverter.ToUInt16(trafficBuffer, 4);
					ushort cntxRcv = BitConverter.ToUInt16(trafficBuffer, 6);
					ushort cntxSend = BitConverter.ToUInt16(trafficBuffer, 8);
					ushort cntError = BitConverter.ToUInt16(trafficBuffer, 10);
					ushort cntOverrun = BitConverter.ToUInt16(trafficBuffer, 12);
					ushort usage = BitConverter.ToUInt16(trafficBuffer, 14);

					return String.Format("Statistic: D {0} R {1} XD {2} XR {3} E {4} O {5} B {6:P}",
						cntsRcv, cntsSend, cntxRcv, cntxSend, cntError, cntOverrun, usage / 1000.0);
				default:
					return sb.ToString();
            }
        }

        /// <summary>
        /// Same decoding as HandleCanTraffic, but every line carries an interface number: the byte
        /// five before the end plus one, so a stored 0 prints as 1. The Status and Statistic kinds
        /// read their fields from other offsets than HandleCanTraffic.
        /// </summary>
        private static string HandleCanTrafficWithInterface(byte type, byte[] trafficBuffer, bool isCanFd = false)
        {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Interface Info
            byte interfaceInfo = trafficBuffer[(trafficBuffer.Length - 5)];
            int interfaceNumber = interfaceInfo + 1;

			type &= 0x2F;  // mask msg type

			switch (type)
			{
				case 0x00: // Status
					// Status here reads 64 bits from offset 2, but only the low 16 bits are
					// tested.
					ulong st = BitConverter.ToUInt64(trafficBuffer, 2);
					sb.Append(string.Format("{0} Status:", interfaceNumber));
					if ((st & 0x0001) != 0)
						sb.Append(" chip status error active");
					if ((st & 0x0002) != 0)
						sb.Append(" chip status error warning");
					if ((st & 0x0004) != 0)
						sb.Append(" chip status error passive");
					if ((st & 0x0008) != 0)
						sb.Append(" chip status error offline");
					if ((st & 0x0700) != 0)
						sb.Append(" buffer overflow");
					if ((st & 0xF000) != 0)
						sb.Append(" communication error");

					return sb.ToString();

				case 0x01: // Rx
					byte dlc = trafficBuffer[1];
					byte cnt = dlc;
					uint id = BitConverter.ToUInt32(trafficBuffer, trafficBuffer.Length - 4);
					string xFlag = string.Empty;
					if ((id & 0x80000000) != 0u)
					{
						id = id & 0x7FFFFFFFu; // x/E-bit
						xFlag = "x";
					}

					if (isCanFd)
					{
						cnt = CanMessageHelper.GetCanFdLengthFromDlc(dlc);
						sb.AppendFormat("CANFD {4} Rx {0:X}{3} 0 0 {1:X} {2}", id, dlc, cnt, xFlag, interfaceNumber);
					}
					else
					{
						// Example: interface byte 0, id 0x123, DLC 1 and payload 0F give "1 123 Rx
						// d 1 0F ".
						sb.AppendFormat("{3} {0:X}{2} Rx d {1}", id, dlc, xFlag, interfaceNumber);
					}
					for (byte i = 0; i < cnt; i++)
					{
						sb.Append(" ");
						sb.AppendFormat("{0:X2} ", trafficBuffer[2 + i]);
					}

					return sb.ToString();
				case 0x02: // Tx
					byte dlcTx = trafficBuffer[1];
					byte cntTx = dlcTx;
					uint idTx = BitConverter.ToUInt32(trafficBuffer, trafficBuffer.Length - 4);
					string xFlagTx = string.Empty;
					if ((idTx & 0x80000000) != 0)
					{
						idTx = idTx & 0x7FFFFFFF; // x/E-bit
						xFlagTx = "x";
					}

					if (isCanFd)
					{
						cntTx = CanMessageHelper.GetCanFdLengthFromDlc(dlcTx);
						sb.AppendFormat("CANFD {4} Tx {0:X}{3} 0 0 {1:X} {2}", idTx, dlcTx, cntTx, xFlagTx, interfaceNumber);
					}
					else
					{
						sb.AppendFormat("{3} {0:X}{2} Tx d {1}", idTx, dlcTx, xFlagTx, interfaceNumber);
					}
					for (byte i = 0; i < cntTx; i++)
					{
						sb.Append(" ");
						sb.AppendFormat("{0:X2} ", trafficBuffer[2 + i]);
					}

					return sb.ToString();
				case 0x04: // ErrorFrame
					sb.Append(isCanFd ? "CANFD ErrorFrame" : "ErrorFrame");

					return sb.ToString();
				case 0x08: // RemoteFrame
					uint idRf = BitConverter.ToUInt32(trafficBuffer, trafficBuffer.Length - 4);
					string xFlagRf = string.Empty;
					if ((idRf & 0x80000000) != 0)
					{
						idRf = idRf & 0x7FFFFFFF; // x/E-bit
						xFlagRf = "x";
					}

					if (isCanFd)
					{
						sb.AppendFormat("CANFD {2} Rx {0:X}{1} RemoteFrame", idRf, xFlagRf, interfaceNumber);
					}
					else
					{
						sb.AppendFormat("{2} {0:X}{1} Rx r", idRf, xFlagRf, interfaceNumber);
					}

					return sb.ToString();
				case 0x20: // Statistic
					ushort cntsRcv = BitConverter.ToUInt16(trafficBuffer, 1);
					ushort cntsSend = BitConverter.ToUInt16(trafficBuffer, 3);
					ushort cntxRcv = BitConverter.ToUInt16(trafficBuffer, 5);
					ushort cntxSend = BitConverter.ToUInt16(trafficBuffer, 7);
					ushort cntError = BitConverter.ToUInt16(trafficBuffer, 9);
					ushort cntOverrun = BitConverter.ToUInt16(trafficBuffer, 12);
					ushort usage = BitConverter.ToUInt16(trafficBuffer, 14);

					// The interface number is the first placeholder, followed by the same counters
					// and usage percentage as the plain CAN statistic.
					return String.Format("{0} Statistic: D {1} R {2} XD {3} XR {4} E {5} O {6} B {7:P}",
						interfaceNumber, cntsRcv, cntsSend, cntxRcv, cntxSend, cntError, cntOverrun, usage / 1000.0);
				default:
					return sb.ToString();
            }
        }

        /// <summary>
        /// Decodes FlexRay Rx and Tx elements. Byte 1 is the payload length, the payload starts at
        /// offset 2, a 16-bit identifier sits at offset 258 and the cycle at 260, so elements must
        /// be at least 261 bytes long. Output goes into the caller's builder, and other kinds
        /// return whatever that builder already holds.
        /// </summary>
        private static string HandleFlexrayTraffic(byte type, byte[] trafficBuffer, System.Text.StringBuilder text)
        {
            type &= 0x2F;  // mask msg type

            switch (type)
            {
                case 0x01: // Rx
                    byte cnt = trafficBuffer[1];
                    ushort id = BitConverter.ToUInt16(trafficBuffer, 258);
                    byte cycle = trafficBuffer[260];
                    // The id and cycle print in hex, the length twice in decimal, and the payload
                    // as hex bytes separated by single spaces with no trailing space. Example: id
                    // 0x1A, cycle 3, length 2 and bytes 01 02 give "Fr RMSG 1A 3 Rx 0 0 0 0 0 2 2
                    // 01 02".
                    text.AppendFormat("Fr RMSG {0:X} {1:X} Rx 0 0 0 0 0 {2} {2}", id, cycle, cnt);
                    for (byte i = 0; i < cnt; i++)
                    {
                        text.Append(" ");
                        text.AppendFormat("{0:X2}", trafficBuffer[2 + i]);
                    }

                    return text.ToString();
                case 0x02: // Tx
                    byte cntTx = trafficBuffer[1];
                    ushort idTx = BitConverter.ToUInt16(trafficBuffer, 258);
                    byte cycleTx = trafficBuffer[260];
                    text.AppendFormat("Fr RMSG {0:X} {1:X} Tx 0 0 0 0 0 {2} {2}", idTx, cycleTx, cntTx);
                    for (byte i = 0; i < cntTx; i++)
                    {
                        text.Append(" ");
                        text.AppendFormat("{0:X2}", trafficBuffer[2 + i]);
                    }

                    return text.ToString();
                default:
                    return text.ToString();
            }
        }
        /// <summary>
        /// Like HandleFlexrayTraffic, but uses its own builder and inserts an interface number
        /// after "Fr RMSG": byte 261 plus one. Elements therefore need at least 262 bytes.
        /// </summary>
        private static string HandleFlexrayTrafficWithInterface(byte type, byte[] trafficBuffer)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();

            // Interface Info
            byte interfaceInfo = trafficBuffer[261];
            int interfaceNumber = interfaceInfo + 1;

            type &= 0x2F;  // mask msg type

            switch (type)
            {
                case 0x01: // Rx
                    byte cnt = trafficBuffer[1];
                    ushort id = BitConverter.ToUInt16(trafficBuffer, 258);
                    byte cycle = trafficBuffer[260];
                    text.AppendFormat("Fr RMSG {3} {0:X} {1:X} Rx 0 0 0 0 0 {2} {2}", id, cycle, cnt, interfaceNumber);
                    for (byte i = 0; i < cnt; i++)
                    {
                        text.Append(" ");
                        text.AppendFormat("{0:X2}", trafficBuffer[2 + i]);
                    }

                    return text.ToString();
                case 0x02: // Tx
                    byte cntTx = trafficBuffer[1];
                    ushort idTx = BitConverter.ToUInt16(trafficBuffer, 258);
                    byte cycleTx = trafficBuffer[260];
                    text.AppendFormat("Fr RMSG {3} {0:X} {1:X} Tx 0 0 0 0 0 {2} {2}", idTx, cycleTx, cntTx, interfaceNumber);
                    for (byte i = 0; i < cntTx; i++)
                    {
                        text.Append(" ");
                        text.AppendFormat("{0:X2}", trafficBuffer[2 + i]);
                    }

                    return text.ToString();
                default:
                    return text.ToString();
            }
        }

        /// <summary>
        /// Delegates to the data type; GetFormattedValue and DefaultSymbol test the same condition.
        /// </summary>
        public bool IsPicture()
        {
            return DataFormatType.IsPicture();
        }

		/// <summary>
		/// On the first call the current store becomes the first segment of a new
		/// SegmentedBlockValueStore. The other vector's store object is then appended, so both
		/// vectors refer to that store afterwards. Count is read from the segmented store from then
		/// on.
		/// </summary>
		public void AddSegment(BlockVector vector)
		{
            SegmentedBlockValueStore segmentedStore;
			if (!(this.valueStore is SegmentedBlockValueStore))
			{
				segmentedStore = new SegmentedBlockValueStore();
                segmentedStore.AddSegment(this.valueStore);
			}
            else
            {
                segmentedStore = (SegmentedBlockValueStore)this.valueStore;
            }

            segmentedStore.AddSegment(vector.valueStore);
            this.valueStore = segmentedStore;
		}

        /// <summary>
        /// Wraps the store the same way as AddSegment, but places the other vector's store at the
        /// given segment index. HasNoValueGap applies to the whole segmented store and is set on
        /// every call, so the last call's flag wins.
        /// </summary>
        public void InsertSegment(int index, BlockVector vector, bool noValueGap = true)
        {
            SegmentedBlockValueStore segmentedStore;
            if (!(this.valueStore is SegmentedBlockValueStore))
            {
                segmentedStore = new SegmentedBlockValueStore();
                segmentedStore.AddSegment(this.valueStore);
            }
            else
            {
                segmentedStore = (SegmentedBlockValueStore)this.valueStore;
            }

            segmentedStore.InsertSegment(index, vector.valueStore);
            segmentedStore.HasNoValueGap = noValueGap;
            this.valueStore = segmentedStore;
        }

		/// <summary>
		/// A null store gives 0, and a plain store counts as one segment.
		/// </summary>
		public int SegmentCount
		{
			get
			{
				if (valueStore == null)
				{
					return 0;
				}
				else if(this.valueStore is SegmentedBlockValueStore)
				{
					return ((SegmentedBlockValueStore)valueStore).SegmentCount;
				}
				else
				{
					return 1;
				}
			}
		}

		/// <summary>
		/// endIndex is inclusive. For an unsegmented store the range is 0..Count-1 whatever
		/// segmentIndex is, so an empty store yields endIndex -1.
		/// </summary>
		public void GetSegmentRange(int segmentIndex, out int startIndex, out int endIndex)
		{
			if (this.valueStore is SegmentedBlockValueStore)
			{
				SegmentedBlockValueStore store = (SegmentedBlockValueStore)this.valueStore;
				store.GetSegmentRange(segmentIndex, out startIndex, out endIndex);
			}
			else
			{
				startIndex = 0;
				endIndex = valueStore.Count - 1;
			}
		}

        /// <summary>
        /// Only a VideoBlockValueStore has a file name; every other store yields null.
        /// </summary>
        public string ValueStoreFile
        {
            get
            {
                string ret = null;

                if (this.valueStore is VideoBlockValueStore)
                {
                    return (this.valueStore as VideoBlockValueStore).Filename;
                }

                return ret;

            }
        }

        public override bool CanEditValues
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Together with CanEditValues this reports false for BlockVector, which makes RemoveAt
        /// return early unless a derived class overrides it.
        /// </summary>
        public override bool CanInsertDeleteValues
        {
            get
            {
                return false;
            }
        }

        public override void InsertAt(int index, object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns the indexer's byte[] typed as object.
        /// </summary>
        public override object GetValueObject(int index)
        {
			return this[index];
        }

        public override void SetValueObject(int index, object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Builds a default for the new element from a neighbour: at index 0 the current first
        /// element, otherwise the element before index. An empty vector passes null.
        /// </summary>
        internal void InsertAt(int index)
        {
            byte[] newValue = null;
            if (Count > 0)
            {
                newValue = index == 0 ? this[0] : this[index - 1];
            }

            InsertAt(index, newValue);
        }

        protected override System.Drawing.Image DefaultSymbol
        {
            get
            {
                // The type is tested as picture, then text, then traffic, so a type matching more
                // than one gets the first matching icon.
                if(DataFormatType.IsPicture())
                    return global::CALVETIX.IPEmotion.DataPool.Properties.CachedBitmapResources.Video16;
                else if(DataFormatType.IsText())
                    return global::CALVETIX.IPEmotion.DataPool.Properties.CachedBitmapResources.TextChannel16;
                else if(DataFormatType.IsTraffic())
                    return global::CALVETIX.IPEmotion.DataPool.Properties.CachedBitmapResources.Traffic16;
                else
                    return global::CALVETIX.IPEmotion.DataPool.Properties.CachedBitmapResources.BlockChannel16;
            }
        }

        #region IList Members

        public int Add(object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Contains(object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int IndexOf(object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void Insert(int index, object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Remove(object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Non-generic access. Setting a non-null value that is not byte[] throws
        /// InvalidCastException from the cast.
        /// </summary>
        object System.Collections.IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (byte[])value;
            }
        }

        #endregion

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Reports no synchronization, and SyncRoot is null, so there is no object to lock on.
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return null; }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Enumerates by index over the live vector, so removals or store swaps during a loop
        /// change what later MoveNext and Current calls see.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new VectorEnumerator(this);
        }

        private class VectorEnumerator : System.Collections.IEnumerator
        {
            private BlockVector vector;
            private int currentIndex;

            public VectorEnumerator(BlockVector vector)
            {
                this.vector = vector;
                // Starts before the first element; reading Current before the first MoveNext uses
                // index -1.
                currentIndex = -1;
            }

            #region IEnumerator Members

            public object Current
            {
                get { return vector[currentIndex]; }
            }

            /// <summary>
            /// Advances first and then compares with the current Count, so an empty vector returns
            /// false at once.
            /// </summary>
            public bool MoveNext()
            {
                currentIndex++;
                return currentIndex < vector.Count;
            }

            public void Reset()
            {
                currentIndex = -1;
            }

            #endregion
        }

        #endregion

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    // The first call copies Vector's dictionary into a new one, so entries added
                    // here leave Vector's list unchanged; later calls return the same copy.
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commandListInited = true;
                }
                return commands;
            }
        }

        /// <summary>
        /// Builds a VBScript path only when the recorder language is VBScript, the vector sits in a
        /// data group and that group's own path is non-empty. It walks the group's items, counting
        /// non-text BlockSignals and BlockVectors separately. If this vector is the Y of the second
        /// non-text block signal, the result is the group path + ".BlockSignals.Item(1).YVector";
        /// if it is the group's first BlockVector, it is the group path + ".BlockVectors.Item(0)".
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string ret;
            if (CALVETIX.Shared.ScriptRecorder.Language == Shared.ScriptLanguage.VBScript && this.DataGroup != null)
            {
                ret = this.DataGroup.HierarchieToScriptCode();
                if (string.IsNullOrEmpty(ret))
                    return string.Empty;

				int indexSignal = -1;
				int indexVector = -1;
				
                foreach (object item in this.DataGroup)
                {
					BlockSignal signal = item as BlockSignal;
					BlockVector vector = item as BlockVector;
					if (signal != null)
					{
	                    // Text signals are skipped and do not advance indexSignal.
	                    if (!signal.DataFormatType.IsText())
	                    {
	                        indexSignal++;
	                        if (signal.Y == this)
	                            return ret + ".BlockSignals.Item(" + indexSignal + ").YVector";
	                    }
					}
					else if(vector != null)
					{
						indexVector++;
						if(vector == this)
							return ret + ".BlockVectors.Item(" + indexVector + ")";
					}

                }
            }
            // Reached when the language is not VBScript, there is no group, or this vector is not
            // found among the group's items.
            return string.Empty;
        }

		public override bool SupportsSetPropertyValue
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// InsertValue yields no script line for block vectors; RemoveValue and every other command
		/// go to Vector's mapping.
		/// </summary>
		protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			switch (command)
			{
				case "InsertValue":
					return string.Empty;

				default:
					return base.CommandToVBScriptCode(command, parameter, hier);
			}
		}

    }
}
