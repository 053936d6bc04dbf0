/*
 * Holds how one imported bus signal is laid out and scaled, and decodes it from raw frame bytes.
 * GetSignalValue calls GetSignalData, which copies the frame into a buffer of maxByteCount bytes
 * and runs the CheckDataFilter hook. It then reverses the bytes for Motorola layouts, shifts and
 * masks with Shift and BitMask, sign-extends signed types, reads the result as DataType and
 * applies factor and offset. The layout values are worked out by PrepareForInterpreter on the
 * first read of any of them and then cached. InitAfterImport fills an empty physical range from
 * the raw range of BitCount bits.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Numerics;
using System.Text;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Types;
    public abstract class ImporterSignal : ImporterObject, IImportedSignal
    {
        public abstract string Reference { get; }
        public abstract bool Cyclic{
            get;
            set;
        }
        public object Tag {
            get; set;
        }
        public string CompuMethod { get; set; }
        public byte[] InitialValue { get; set; }
        public bool UseInitialValue { get; set; }
        public string SendConditions { get; set; }
        public string MultiplexerSignalKey { get; set; }
        public int MultiplexerBitCount { get; set; }
        public ByteOrder MultiplexerByteOrder { get; set; }
        public int MultiplexerStartBit { get; set; }
        /// <summary>
        /// The list allows duplicates, and RemoveMultiplexerValue removes only the first match.
        /// </summary>
        public IList<uint> MultiplexerValues { get; } = new List<uint>();
        public void AddMultiplexerValue(uint value) => MultiplexerValues.Add(value);
        public void RemoveMultiplexerValue(uint value) => MultiplexerValues.Remove(value);
        /// <summary>
        /// A NaN backing field means no range was set, so DisplayMax reports 10 and DisplayMin
        /// reports -10.
        /// </summary>
        public double DisplayMax {
            get
            {
                if (!double.IsNaN(displayMax))
                {
                    return displayMax;
                }
                return 10;
            }
            set {
                displayMax = value;
            }
        }
        public double DisplayMin {
            get {
                if (!double.IsNaN(displayMin))
                {
                    return displayMin;
                }
                return -10;
            }
            set {
                displayMin = value;
            }
        }

        /// <summary>
        /// Each layout getter calls PrepareForInterpreter, so the first read of any of them
        /// computes all of them.
        /// </summary>
        public bool IsMotorola {
            get {
                PrepareForInterpreter();
                return isMotorola;
            }
        }
        public int Shift {
            get {
                PrepareForInterpreter();
                return shift;
            }
        }
        public ulong SignFilterAnd {
            get {
                PrepareForInterpreter();
                return signFilterAnd;
            }
        }
        public ulong SignFilterOr {
            get {
                PrepareForInterpreter();
                return signFilterOr;
            }
        }
        public int ByteCount {
            get {
                PrepareForInterpreter();
                return byteCount;
            }
        }
        public int MaxByteCount {
            get {
                PrepareForInterpreter();
                return maxByteCount;
            }
        }

        /// <summary>
        /// Runs only once. Changing StartBit, BitCount, ByteOrder, DataType, length or maxByteCount
        /// later does not update shift, byteCount or the filters. Shift is the position of the
        /// signal's lowest bit in the little-endian buffer as it looks after any Motorola reversal.
        /// </summary>
        protected virtual void PrepareForInterpreter()
        {
            if (isPreparedForInterpreter)
            {
                return;
            }
            int bitCount = BitCount;
            int lsbPosition;
            // Example with StartBit 0, BitCount 8 and maxByteCount 8: bitsInFirstByte is 8,
            // bitsBeyondFirstByte 0, endBit 0, bitIndex 7 and lsbPosition 0. That gives shift 64 -
            // 8 = 56 and byteCount 1, and reversal puts frame byte 0 in bits 56..63.
            if (ByteOrder == ByteOrder.MOTOROLA_FORW)
            {
                int startBit = StartBit;
                int bitsInFirstByte = 8 - startBit % 8;
                int bitsBeyondFirstByte = bitCount - bitsInFirstByte + (8 - bitsInFirstByte);
                int endBit = startBit - bitsBeyondFirstByte;
                int byteIndex = endBit / 8;
                int bitInByte = 8 - (endBit - byteIndex * 8);
                int bitIndex = byteIndex * 8 + bitInByte - 1;
                lsbPosition = bitIndex / 8 * 8 + (7 - bitIndex % 8);
                shift = 8 * maxByteCount - (lsbPosition + bitCount);
                isMotorola = true;
                byteCount = (8 * maxByteCount - shift - 1) / 8 + 1;
            }
            else if (ByteOrder == ByteOrder.MOTOROLA_BACK)
            {
                // This order counts bits from the length field, not from maxByteCount. Example
                // with length 8, StartBit 0, BitCount 8 and maxByteCount 8: bitsBefore 56,
                // bitIndex 63, lsbPosition 56, shift 0 and byteCount 8, so frame byte 7 is read.
                int bitsBefore = length * 8 - StartBit - bitCount;
                int byteIndex = bitsBefore / 8;
                int bitInByte = 8 - bitsBefore % 8;
                int bitIndex = byteIndex * 8 + bitInByte - 1;
                lsbPosition = bitIndex / 8 * 8 + (7 - bitIndex % 8);
                shift = 8 * maxByteCount - (lsbPosition + bitCount);
                isMotorola = true;
                byteCount = (8 * maxByteCount - shift - 1) / 8 + 1;
            }
            else
            {
                // For Intel order StartBit is already the lowest bit. Example: StartBit 4 and
                // BitCount 12 give shift 4 and byteCount (4 + 12 - 1) / 8 + 1 = 2.
                shift = StartBit;
                isMotorola = false;
                byteCount = (shift + bitCount - 1) / 8 + 1;
            }

            // For signed types signFilterAnd is the top bit of the field and signFilterOr is every
            // bit above it. BitCount 12 gives 0x800 and 0xFFFFFFFFFFFFF800. Other types get 0, so
            // they are never sign-extended.
            switch (DataType)
            {
                case DataType.INT8:
                case DataType.INT16:
                case DataType.INT32:
                case DataType.INT64:
                    signFilterAnd = 1UL << (BitCount - 1);
                    signFilterOr = ~(signFilterAnd - 1UL);
                    break;
                default:
                    signFilterAnd = 0;
                    break;
            }
            // The flag is set before the filter loop because IsBitIncluded reads Shift, whose
            // getter calls this method again. If the flag were set later, that call would recurse
            // without end.
            isPreparedForInterpreter = true;

            // For Motorola the filters cover the first 8 bytes of the frame, which sit at the top
            // of the reversed maxByteCount bytes, e.g. from bit 448 for CAN FD.
            int firstBit = isMotorola ? 8 * (maxByteCount - 8) : 0;
            ulong bitValue = 1;
            dataFilterAnd = 0;
            dataFilterNot = 0;
            // Each of the 64 bits goes to exactly one mask: dataFilterAnd gets the signal's own
            // bits and dataFilterNot the rest, so the two are complements. Example: Intel with
            // Shift 4 and BitCount 12 gives dataFilterAnd 0xFFF0.
            for (byte bit = 0; bit < 64; bit++)
            {
                if (!IsBitIncluded(firstBit + bit))
                {
                    dataFilterNot |= bitValue;
                }
                else
                {
                    dataFilterAnd |= bitValue;
                }
                bitValue *= 2;
            }
        }

        /// <summary>
        /// The range is half-open: from Shift up to but not including Shift + BitCount.
        /// </summary>
        private bool IsBitIncluded(int bit)
        {
            return bit >= Shift && bit < Shift + BitCount;
        }

        /// <summary>
        /// The base accepts every frame. An override that returns false makes GetSignalData return
        /// null and GetSignalValue return NaN; it sees the copied bytes before any Motorola
        /// reversal.
        /// </summary>
        public virtual bool CheckDataFilter(byte[] messageData)
        {
            return true;
        }

        /// <summary>
        /// Returns null when the frame is shorter than ByteCount; otherwise it returns the 8 bytes
        /// of a ulong.
        /// </summary>
        public byte[] GetSignalData(byte[] messageData)
        {
            if (ByteCount > messageData.Length)
            {
                return null;
            }
            // A frame shorter than maxByteCount leaves zero bytes at the end of the buffer; a
            // longer one is cut at maxByteCount.
            byte[] data = new byte[maxByteCount];
            Buffer.BlockCopy(messageData, 0, data, 0, Math.Min(messageData.Length, maxByteCount));
            if (!CheckDataFilter(data))
            {
                return null;
            }
            if (IsMotorola)
            {
                Array.Reverse(data);
            }
            // BigInteger reads the bytes little-endian as two's complement, so a set top bit makes
            // the value negative and the shift keeps the sign. Masking with the non-negative
            // BitMask clears those sign bits, so the cast to ulong fits. Only bits set in BitMask
            // survive, and a BitMask of 0 yields 0.
            BigInteger value = new BigInteger(data);
            value = (value >> Shift) & BitMask;
            ulong rawValue = (ulong)value;
            // Example for 12 signed bits: raw 0xFFF has bit 11 set, the OR turns every higher bit
            // on, and ToInt16 then reads -1.
            if ((rawValue & SignFilterAnd) != 0)
            {
                rawValue |= SignFilterOr;
            }
            return BitConverter.GetBytes(rawValue);
        }

        /// <summary>
        /// Returns NaN when GetSignalData gives null. Each case reads only the low bytes of the
        /// 8-byte result, which already carry the sign after sign extension. FLOAT32 and FLOAT64
        /// read those bits as IEEE values, and BIT is handled like U_INT8.
        /// </summary>
        public double GetSignalValue(byte[] messageData)
        {
            byte[] data = GetSignalData(messageData);
            if (data == null)
            {
                return double.NaN;
            }
            var factorOffset = FactorOffsetScaling;
            switch (DataType)
            {
                case DataType.BIT:
                case DataType.U_INT8:
                    return data[0] * factorOffset.Factor + factorOffset.Offset;
                case DataType.INT8:
                    return (sbyte)data[0] * factorOffset.Factor + factorOffset.Offset;
                case DataType.INT16:
                    return BitConverter.ToInt16(data, 0) * factorOffset.Factor + factorOffset.Offset;
                case DataType.U_INT16:
                    return BitConverter.ToUInt16(data, 0) * factorOffset.Factor + factorOffset.Offset;
                case DataType.INT32:
                    return BitConverter.ToInt32(data, 0) * factorOffset.Factor + factorOffset.Offset;
                case DataType.U_INT32:
                    return BitConverter.ToUInt32(data, 0) * factorOffset.Factor + factorOffset.Offset;
                case DataType.INT64:
                    return BitConverter.ToInt64(data, 0) * factorOffset.Factor + factorOffset.Offset;
                case DataType.U_INT64:
                    return BitConverter.ToUInt64(data, 0) * factorOffset.Factor + factorOffset.Offset;
                case DataType.FLOAT32:
                    return BitConverter.ToSingle(data, 0) * factorOffset.Factor + factorOffset.Offset;
                case DataType.FLOAT64:
                    return BitConverter.ToDouble(data, 0) * factorOffset.Factor + factorOffset.Offset;
                default:
                    ulong rawValue = BitConverter.ToUInt64(data, 0);
                    if (factorOffset == null)
                    {
                        return rawValue;
                    }
                    return rawValue * factorOffset.Factor + factorOffset.Offset;
            }
        }

        public bool Active {
            get; set;
        }
        public int BitCount {
            get; set;
        }
        public ByteOrder ByteOrder {
            get; set;
        }
        public string Comment {
            get; set;
        }
        public ulong BitMask {
            get; set;
        }
        public DataType DataType {
            get; set;
        }
        public bool IsSigned {
            get; set;
        }
        public IScaling OptScaling {
            get { return scaling; }
            set { scaling = value; }
        }
        /// <summary>
        /// The scaling as factor and offset; without a scaling (null), factor 1 and offset 0.
        /// </summary>
        protected IFactorOffsetScaling FactorOffsetScaling {
            // OptScaling must be null or an IFactorOffsetScaling, because any other scaling makes
            // this cast throw.
            get { return (IFactorOffsetScaling)OptScaling ?? new ImporterFactorOffsetScaling { Factor = 1 }; }
        }
        public double PhysMax {
            get; set;
        }
        public double PhysMin {
            get; set;
        }
        public int StartBit {
            get; set;
        }
        public string Unit {
            get; set;
        }
        public double SamplingRate {
            get; set;
        }
        public int DigitsAfterDecimalPoint {
            get; set;
        }
        public DataDirection DataDirection {
            get; set;
        }
        public void SetPhysicalRange(double min, double max)
        {
            PhysMin = min;
            PhysMax = max;
        }
        /// <summary>
        /// Both bounds are clamped to the float range. If they are equal, before or after clamping,
        /// the range falls back to -10..+10. Example: -1e40 and -1e39 both clamp to float.MinValue,
        /// so the fallback applies.
        /// </summary>
        public void SetDisplayRange(double min, double max)
        {
            if (min != max)
            {
                min = Math.Min(Math.Max(min, float.MinValue), float.MaxValue);
                max = Math.Max(Math.Min(max, float.MaxValue), float.MinValue);
                if (min != max)
                {
                    DisplayMin = min;
                    DisplayMax = max;
                    return;
                }
            }
            DisplayMin = -10;
            DisplayMax = +10;
        }
        public string DisplayIdentifier {
            get; set;
        }
        public string SignalKey {
            get; set;
        }
        public ImportedSignalType SignalType { get; set; }

        /// <summary>
        /// Runs only while PhysMin equals PhysMax, for example both still 0. Example: 8 unsigned
        /// bits with factor 0.5 and offset -10 give raw 0..255 and a physical range of -10..117.5;
        /// 8 signed bits give raw -128..127.
        /// </summary>
        public void InitAfterImport()
        {
            if (PhysMin != PhysMax)
            {
                return;
            }
            double rawMin;
            double rawMax;
            if (IsSigned)
            {
                rawMin = -Math.Pow(2, BitCount - 1);
                rawMax = Math.Pow(2, BitCount - 1) - 1;
            }
            else
            {
                rawMin = 0;
                rawMax = Math.Pow(2, BitCount) - 1;
            }
            // This uses as rather than a cast, so a scaling of another kind counts as factor 1 and
            // offset 0 here instead of throwing.
            var factorOffset = scaling as IFactorOffsetScaling;
            double factor = factorOffset != null ? factorOffset.Factor : 1;
            double offset = factorOffset != null ? factorOffset.Offset : 0;
            PhysMin = rawMin * factor + offset;
            PhysMax = rawMax * factor + offset;
        }

        protected bool cyclic = true;
        protected IScaling scaling = new ImporterFactorOffsetScaling();

        protected bool isMotorola = false;
        protected int shift = 0;
        protected int byteCount = 0;
        /// <summary>
        /// maxByteCount and length feed PrepareForInterpreter and must hold their final values
        /// before the first layout read, because the results are cached.
        /// </summary>
        protected int maxByteCount = 0;
        protected ulong signFilterAnd = 0;
        protected ulong signFilterOr = 0;
        protected ulong dataFilterAnd = 0;
        protected ulong dataFilterNot = 0;
        protected bool isPreparedForInterpreter = false;
        protected ushort length = 0;

        /// <summary>
        /// NaN marks a display bound that was never set.
        /// </summary>
        private double displayMin = double.NaN;
        private double displayMax = double.NaN;
    }
}
