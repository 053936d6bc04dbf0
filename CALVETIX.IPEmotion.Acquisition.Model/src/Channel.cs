/*
 * Keeps every channel setting as a named parameter of the MalNode base, using GetValue,
 * SetOrAddValue and SetOrAddRecordableValue. Getters that find no stored value fall back along a
 * chain: data type to binary range, binary to sensor range, sensor to physical range, and physical
 * to display range. A fresh channel therefore takes all its ranges from its data type.
 * ScalingFactor and ScalingOffset map raw binary values linearly to physical ones, and the byte
 * and text conversions run through them in both directions. During an acquisition, InitAcquisition
 * reserves a slot in a shared memory-mapped block; the actual-value methods read and write that
 * slot only after it has been reserved.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using CALVETIX.IPEmotion.Acquisition.Base;
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.IPEmotion.Acquisition.MalPool;
    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.SensorDatabase;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// A measured or calculated channel of the configuration: its data type, sensor and physical
    /// ranges, display settings and verbal table, all kept in the node's parameters.
    /// </summary>
    public class Channel : MalNode, IMalChannel, IChannel
    {
        /// <summary>
        /// Keys under which the properties below store their values in the node's parameters.
        /// Changing one of these strings changes which stored parameter is read, so values saved
        /// under the old key would no longer be found.
        /// </summary>
        public const string PARAMETER_DATA_TYPE = "dataType";
        public const string PARAMETER_DATA_DIRECTION = "dataDirection";
        public const string PARAMETER_PHYSICAL_UNIT = "physicalUnit";
        public const string PARAMETER_DIGITS_AFTER_DECIMAL = "digitaAfterDecimal";
        public const string PARAMETER_BINARY_MIN = "binaryMin";
        public const string PARAMETER_BINARY_MAX = "binaryMax";
        public const string PARAMETER_SENSOR_MIN = "sensorMin";
        public const string PARAMETER_SENSOR_MAX = "sensorMax";
        public const string PARAMETER_SENSOR_UNIT = "sensorUnit";
        public const string PARAMETER_SENSOR_MODE = "sensorMode";
        public const string PARAMETER_SENSOR_NAME = "sensorName";
        public const string PARAMETER_SENSOR_SERIAL = "sensorSerial";
        public const string PARAMETER_PHYSICAL_MIN = "physicalMin";
        public const string PARAMETER_PHYSICAL_MAX = "physicalMax";
        public const string PARAMETER_DISPLAY_MIN = "displayMin";
        public const string PARAMETER_DISPLAY_MAX = "displayMax";
        public const string PARAMETER_DISPLAY_IDENTIFIER = "displayIdentifier";
        public const string PARAMETER_NO_VALUE_VALUE = "noValueValue";
        public const string PARAMETER_NO_VALUE_MODE = "noValueMode";
        public const string PARAMETER_DATA_SIZE_MAX = "dataSizeMax";
        public const string PARAMETER_CYCLIC = "cyclic";
        public const string PARAMETER_TRANSFER_RATE = "transferRate";
        public const string PARAMETER_TRANSFORMATION_MODE = "transformationMode";
        public const string PARAMETER_INTERPOLATION_TABLE_SIZE = "interpolationTableSize";
        public const string PARAMETER_INTERPOLATION_TABLE_POINT_X = "interpolationTablePointX";
        public const string PARAMETER_INTERPOLATION_TABLE_POINT_Y = "interpolationTablePointY";
        public const string PARAMETER_VERBAL_TABLE = "verbalTable";
        public const string PARAMETER_SCALING_SETTINGS = "scalingSettings";
        public const string PARAMETER_MEASURE_POINT = "measurePoint";
        public const string PARAMETER_MEASURE_POINT_GROUP = "measurePointGroup";
        public const string PARAMETER_SPECIAL_TASK = "specialTask";
        public const string PARAMETER_START_VALUE = "startValue";
        public const string PARAMETER_START_VALUE_STATUS = "startValueStatus";
        public const string PARAMETER_TEDS_ID = "tedsId";
        public const string PARAMETER_OUTPUT_LEVEL = "outputLevel";
        public const string PARAMETER_REFERENCE = "reference";

        /// <summary>
        /// Cache of a reference that a channel keeps itself (see AdaptReferenceValue).
        /// </summary>
        protected string reference;

        /// <summary>
        /// Key/value indexes that every channel answers itself: the folder (parent) and the bus
        /// (grandparent) it belongs to.
        /// </summary>
        protected enum enKeyValueIndex
        {
            kviFolder = 3,
            kviBus = 4,
        }

        /// <summary>
        /// Native entry point in RtKernel.dll. That library must be loadable when this is first
        /// called, or the call fails with a DllNotFoundException.
        /// </summary>
        [DllImport("RtKernel.dll")]
        protected static extern uint RtSetMarkerValue(uint channelId, long fileTime, ushort dataSize, byte[] data);

        public Channel()
            : base()
        {
        }

        public Channel(IDServer idServer)
            : base(idServer)
        {
        }

        public virtual DataType DataType
        {
            // Stored as an int and cast back to the enum; with nothing stored, the channel counts
            // as FLOAT64.
            get { return (DataType)GetValue(PARAMETER_DATA_TYPE, (int)DataType.FLOAT64); }
            set { SetOrAddRecordableValue(PARAMETER_DATA_TYPE, (int)value); }
        }

        public DataDirection DataDirection
        {
            // With nothing stored, a channel is an input.
            get { return (DataDirection)GetValue(PARAMETER_DATA_DIRECTION, (int)DataDirection.INPUT); }
            set { SetOrAddRecordableValue(PARAMETER_DATA_DIRECTION, (int)value); }
        }

        public double BinaryMin
        {
            // With no explicit limit stored, this falls back to the data type's own range.
            // SensorMin falls back to this value, and PhysicalMin falls back to SensorMin in turn.
            get { return HasValue(PARAMETER_BINARY_MIN) ? (double)GetValue(PARAMETER_BINARY_MIN) : DataType.BinaryMin(); }
            set { SetOrAddValue(PARAMETER_BINARY_MIN, value); }
        }

        public double BinaryMax
        {
            get { return HasValue(PARAMETER_BINARY_MAX) ? (double)GetValue(PARAMETER_BINARY_MAX) : DataType.BinaryMax(); }
            set { SetOrAddValue(PARAMETER_BINARY_MAX, value); }
        }

        public double SensorMin
        {
            // Falls back to BinaryMin, so an unset sensor range equals the binary range.
            get { return (double)GetValue(PARAMETER_SENSOR_MIN, BinaryMin); }
            set { SetOrAddRecordableValue(PARAMETER_SENSOR_MIN, value); }
        }

        public double SensorMax
        {
            get { return (double)GetValue(PARAMETER_SENSOR_MAX, BinaryMax); }
            set { SetOrAddRecordableValue(PARAMETER_SENSOR_MAX, value); }
        }

        public double PhysicalMin
        {
            // Falls back to SensorMin, so an unset physical range repeats the sensor range and the
            // default scaling becomes the identity relative to it.
            get { return (double)GetValue(PARAMETER_PHYSICAL_MIN, SensorMin); }
            set { SetOrAddRecordableValue(PARAMETER_PHYSICAL_MIN, value); }
        }

        public double PhysicalMax
        {
            get { return (double)GetValue(PARAMETER_PHYSICAL_MAX, SensorMax); }
            set { SetOrAddRecordableValue(PARAMETER_PHYSICAL_MAX, value); }
        }

        public string PhysicalUnit
        {
            // If no physical unit is set, the sensor unit is used; if that is also unset, the
            // result is empty text.
            get { return (string)GetValue(PARAMETER_PHYSICAL_UNIT, (string)GetValue(PARAMETER_SENSOR_UNIT, string.Empty)); }
            set { SetOrAddRecordableValue(PARAMETER_PHYSICAL_UNIT, value); }
        }

        public double DisplayMin
        {
            // Math.Min and Math.Max keep the display range ascending even when the physical range
            // is inverted. For example, physical 10 to -10 gives a display range of -10 to 10.
            get { return (double)GetValue(PARAMETER_DISPLAY_MIN, Math.Min(PhysicalMin, PhysicalMax)); }
            set { SetOrAddRecordableValue(PARAMETER_DISPLAY_MIN, value); }
        }

        public double DisplayMax
        {
            get { return (double)GetValue(PARAMETER_DISPLAY_MAX, Math.Max(PhysicalMin, PhysicalMax)); }
            set { SetOrAddRecordableValue(PARAMETER_DISPLAY_MAX, value); }
        }

        public void SetPhysicalRange(double min, double max)
        {
            // Writes both limits explicitly, so afterwards neither of them follows the sensor
            // range any more.
            PhysicalMin = min;
            PhysicalMax = max;
        }

        public void SetDisplayRange(double min, double max)
        {
            // After this call the display limits no longer follow the physical range.
            DisplayMin = min;
            DisplayMax = max;
        }

        /// <summary>
        /// -1: the digits are worked out from the display range.
        /// </summary>
        public int DigitsAfterDecimalPoint
        {
            // The default of -1 selects the automatic digits computed below.
            get { return (int)GetValue(PARAMETER_DIGITS_AFTER_DECIMAL, -1); }
            set { SetOrAddRecordableValue(PARAMETER_DIGITS_AFTER_DECIMAL, value); }
        }

        /// <summary>
        /// The set digits, or for -1 enough digits to show a ten-thousandth of the display range.
        /// </summary>
        public int DigitsAfterDecimalPointAutomatically
        {
            get
            {
                if (DigitsAfterDecimalPoint >= 0)
                    return DigitsAfterDecimalPoint;
                // Uses the absolute value, so swapped display limits give the same count.
                double range = Math.Abs(DisplayMax - DisplayMin);
                // A zero, NaN or infinite range would make Log10 return a value that is not
                // finite, so such ranges use 0 digits.
                if (range <= 0 || double.IsNaN(range) || double.IsInfinity(range))
                    return 0;
                // Example: a range of 100 gives Log10 = 2, so 4 - 2 = 2 digits. A range of 0.5
                // gives floor(-0.30) = -1, so 5 digits. A range of 1e6 gives -2, which is clamped
                // to 0. The result always lies between 0 and 15.
                return Math.Max(0, Math.Min(15, 4 - (int)Math.Floor(Math.Log10(range))));
            }
        }

        /// <summary>
        /// Factor from the binary to the physical value.
        /// </summary>
        public double ScalingFactor
        {
            // Equal binary limits would divide by zero, so they give a factor of 1. Example:
            // binary 0 to 1000 with physical -5 to 5 gives (5 - -5) / 1000 = 0.01.
            get { return BinaryMax == BinaryMin ? 1.0 : (PhysicalMax - PhysicalMin) / (BinaryMax - BinaryMin); }
        }

        public double ScalingOffset
        {
            // Chosen so that BinaryMin maps exactly to PhysicalMin. With the example above, -5 - 0
            // * 0.01 = -5, so raw 500 reads as 0.
            get { return PhysicalMin - (BinaryMin * ScalingFactor); }
        }

        /// <summary>
        /// Raw bytes that stand for "no value"; null when a no-value mode replaces them.
        /// </summary>
        public byte[] NoValueValue
        {
            // Any nonzero NoValueMode gives null, whatever text is stored. The setter stores the
            // bytes as text regardless of the mode.
            get { return NoValueMode != 0 ? null : MalDataType.ByteArrayFromString((string)GetValue(PARAMETER_NO_VALUE_VALUE, null)); }
            set { SetOrAddRecordableValue(PARAMETER_NO_VALUE_VALUE, MalDataType.ByteArrayToString(value)); }
        }

        public TransformationMode TransformationMode
        {
            // With nothing stored, the mode is FactorOffset.
            get { return (TransformationMode)GetValue(PARAMETER_TRANSFORMATION_MODE, TransformationMode.FactorOffset); }
            set { SetOrAddRecordableValue(PARAMETER_TRANSFORMATION_MODE, value); }
        }

        public VerbalTable VerbalTable
        {
            get { return (VerbalTable)GetValue(PARAMETER_VERBAL_TABLE, null); }
            set { SetOrAddValue(PARAMETER_VERBAL_TABLE, value); }
        }

        public int VerbalTableSize
        {
            // A channel without a verbal table reports 0 entries.
            get { return VerbalTable == null ? 0 : VerbalTable.GetEntryCount(); }
        }

        public void GetVerbalTablePoint(int index, out double pointMin, out double pointMax, out string displayText)
        {
            pointMin = 0.0;
            pointMax = 0.0;
            displayText = string.Empty;
            // An index at or past the entry count, including any index on a channel without a
            // table, leaves the outputs at 0, 0 and empty text.
            if (index >= VerbalTableSize)
                return;
            var entry = VerbalTable.GetEntry(index);
            pointMin = entry.SensorMin;
            pointMax = entry.SensorMax;
            displayText = entry.DisplayText;
        }

        public uint NoValueMode
        {
            get { return (uint)GetValue(PARAMETER_NO_VALUE_MODE, 0u); }
            set { SetOrAddRecordableValue(PARAMETER_NO_VALUE_MODE, value); }
        }

        /// <summary>
        /// The no-value bytes as hex text, as they are stored.
        /// </summary>
        public string NoValueValueString
        {
            // Reads the same parameter as NoValueValue but without the mode check. It returns
            // empty text when nothing is stored.
            get { return (string)GetValue(PARAMETER_NO_VALUE_VALUE, string.Empty); }
            set { SetOrAddValue(PARAMETER_NO_VALUE_VALUE, value); }
        }

        /// <summary>
        /// Bytes of one value: the data type's size unless a larger buffer (vectors, text) is set.
        /// </summary>
        public int DataSize
        {
            // InitAcquisition reserves DataSize bytes when it runs, while later reads and writes
            // use the current value. The two agree only if this stays unchanged in between.
            get { return HasValue(PARAMETER_DATA_SIZE_MAX) ? (int)GetValue(PARAMETER_DATA_SIZE_MAX) : DataType.GetDataSize(); }
            set { SetOrAddValue(PARAMETER_DATA_SIZE_MAX, value); }
        }

        /// <summary>
        /// Physical value of raw bytes in the channel's data type.
        /// </summary>
        public double PhysicalValueFromByteArray(byte[] data)
        {
            // Gets the raw number by turning the bytes into invariant-culture text with
            // GetNoValueString and parsing it back. Float types are returned as they are. Integer
            // types are scaled, so with factor 0.01 and offset -5 a raw 500 becomes 0.
            double raw = double.Parse(DataTypeExtension.GetNoValueString(DataType, data), System.Globalization.CultureInfo.InvariantCulture);
            return DataType.IsFloat() ? raw : raw * ScalingFactor + ScalingOffset;
        }

        public int InterpolationTableSize
        {
            // Stored separately from the points; SetInterpolationTablePoint does not change it.
            get { return (int)GetValue(PARAMETER_INTERPOLATION_TABLE_SIZE, 0); }
            set { SetOrAddValue(PARAMETER_INTERPOLATION_TABLE_SIZE, value); }
        }

        public void GetInterpolationTablePoint(int index, out double pointX, out double pointY)
        {
            // Each point is kept as two parameters whose names end in the index, such as
            // interpolationTablePointX_2. A point that was never set reads as NaN, NaN.
            pointX = (double)GetValue(PARAMETER_INTERPOLATION_TABLE_POINT_X + "_" + index, double.NaN);
            pointY = (double)GetValue(PARAMETER_INTERPOLATION_TABLE_POINT_Y + "_" + index, double.NaN);
        }

        public void SetInterpolationTablePoint(int index, double pointX, double pointY)
        {
            SetOrAddValue(PARAMETER_INTERPOLATION_TABLE_POINT_X + "_" + index, pointX);
            SetOrAddValue(PARAMETER_INTERPOLATION_TABLE_POINT_Y + "_" + index, pointY);
        }

        public string VerbalTableDefaultText
        {
            // Empty text when the channel has no verbal table.
            get { return VerbalTable == null ? string.Empty : VerbalTable.DefaultText; }
        }

        /// <summary>
        /// Factor and offset of the verbal table's scaling.
        /// </summary>
        public double Factor
        {
            // Kept under literal keys, apart from the constants above. The defaults of 1 and 0
            // leave values unchanged, and neither property affects ScalingFactor or ScalingOffset.
            get { return (double)GetValue("factor", 1.0); }
            set { SetOrAddValue("factor", value); }
        }

        public double Offset
        {
            get { return (double)GetValue("offset", 0.0); }
            set { SetOrAddValue("offset", value); }
        }

        /// <summary>
        /// Called when the channel or one of its reference parts was renamed.
        /// </summary>
        public void AdaptReference(string name)
        {
            // Passes on to the virtual AdaptReferenceValue, which does nothing in this class.
            AdaptReferenceValue();
        }

        /// <summary>
        /// Runtime handles that services hold on the channel; a channel of a logger is local.
        /// </summary>
        protected int globalHandles;

        /// <summary>
        /// hasActualValue starts true. noActualValueReason is the text GetActualValueAsString
        /// returns when no actual value can be read.
        /// </summary>
        protected bool hasActualValue = true;
        protected string noActualValueReason = string.Empty;

        /// <summary>
        /// Stays -1 until InitId finds that the channel already had an ID.
        /// </summary>
        private int tempId = -1;

        public bool IsGlobal
        {
            // Defaults to true. DecGlobalHandles sets it to false when it drops all handles.
            get { return (bool)GetValue("isGlobal", true); }
            set { SetOrAddValue("isGlobal", value); }
        }

        public void IncGlobalHandles(double sampleRate)
        {
            // Adds one handle per call; DecGlobalHandles takes them back.
            globalHandles++;
        }

        /// <summary>
        /// release: one handle of the given owner is given back; otherwise all handles are
        /// dropped and the channel becomes local.
        /// </summary>
        public void DecGlobalHandles(bool release, MalNode owner)
        {
            if (release)
            {
                // Clamped at zero, so one handle followed by two releases leaves 0, not -1.
                globalHandles = Math.Max(0, globalHandles - 1);
                return;
            }
            // Drops every handle at once, whoever owns it, and marks the channel as local.
            globalHandles = 0;
            IsGlobal = false;
        }

        /// <summary>
        /// The id the channel had before it got a new one (paste), to relink channel links; -1 when
        /// not set.
        /// </summary>
        public int TempID
        {
            get { return tempId; }
        }

        public void ResetTempID()
        {
            tempId = -1;
        }

        public override void InitId(IDServer idServer)
        {
            // The old ID must be saved before base.InitId runs, because that call assigns the new
            // ID. An ID of 0 is not saved, so tempId stays -1 for a channel that had none.
            if (ID != 0)
                tempId = ID;
            base.InitId(idServer);
        }

        public bool Output
        {
            // A channel that is both input and output also counts as an output.
            get { return DataDirection == DataDirection.OUTPUT || DataDirection == DataDirection.INPUT_OUTPUT; }
        }

        public bool IsNumber()
        {
            return DataType.IsNumber();
        }

        public bool IsFloat()
        {
            return DataType.IsFloat();
        }

        public int DataTypeValue
        {
            get { return (int)DataType; }
        }

        public bool Cyclic
        {
            // Cyclic is the default.
            get { return (bool)GetValue(PARAMETER_CYCLIC, true); }
            set { SetOrAddRecordableValue(PARAMETER_CYCLIC, value); }
        }

        /// <summary>
        /// Raw bytes the channel starts with (an output's initial value).
        /// </summary>
        public byte[] StartValue
        {
            // Stored directly as a byte array, unlike NoValueValue, which is stored as hex text.
            get { return (byte[])GetValue(PARAMETER_START_VALUE, null); }
            set { SetOrAddRecordableValue(PARAMETER_START_VALUE, value); }
        }

        public string StartValueString
        {
            // A null start value reads as empty text. Both directions go through the scaling, and
            // the setter throws ParameterValueInvalidException for text that is not a number.
            get { return GetStringFromOutputValue(StartValue); }
            set { StartValue = GetOutputValueFromString(value); }
        }

        public byte[] InitialValue
        {
            // Another name for StartValue, backed by the same parameter.
            get { return StartValue; }
            set { StartValue = value; }
        }

        public bool UseInitialValue
        {
            // With nothing stored, the initial value is not used.
            get { return (bool)GetValue(PARAMETER_START_VALUE_STATUS, false); }
            set { SetOrAddRecordableValue(PARAMETER_START_VALUE_STATUS, value); }
        }

        public string MeasurePoint
        {
            get { return (string)GetValue(PARAMETER_MEASURE_POINT, string.Empty); }
            set { SetOrAddValue(PARAMETER_MEASURE_POINT, value); }
        }

        public string MeasurePointGroup
        {
            get { return (string)GetValue(PARAMETER_MEASURE_POINT_GROUP, string.Empty); }
            set { SetOrAddValue(PARAMETER_MEASURE_POINT_GROUP, value); }
        }

        public string SensorUnit
        {
            get { return (string)GetValue(PARAMETER_SENSOR_UNIT, string.Empty); }
        }

        /// <summary>
        /// Dimension of the sensor range: the low 16 bits of the sensor mode.
        /// </summary>
        public PhysicalDimensionTypes SensorUnitType
        {
            // Convert.ToUInt32 is used rather than a cast, so the mode is read whatever numeric
            // type it was stored as. The mask keeps the low 16 bits, so a mode of 0x30007 gives
            // dimension 7.
            get { return HasValue(PARAMETER_SENSOR_MODE) ? (PhysicalDimensionTypes)(Convert.ToUInt32(GetValue(PARAMETER_SENSOR_MODE)) & 0xFFFF) : PhysicalDimensionTypes.UNKNOWN; }
        }

        public string SampleRateString
        {
            get { return UnitConverter.PhysicalValueToDisplayString(SampleRateValue, PhysicalDimensionTypes.Frequency); }
        }

        /// <summary>
        /// Rate the values are transferred with; the sample rate unless set.
        /// </summary>
        public double TransferRate
        {
            // Read-only here; the SampleRateValue of the base applies until a transfer rate
            // parameter exists.
            get { return (double)GetValue(PARAMETER_TRANSFER_RATE, SampleRateValue); }
        }

        public string TransferRateString
        {
            get { return UnitConverter.PhysicalValueToDisplayString(TransferRate, PhysicalDimensionTypes.Frequency); }
        }

        /// <summary>
        /// The parts of the reference after the channel's name: the reference parts it hangs on.
        /// </summary>
        public string ReferencePart1 { get { return ReferencePart(1); } }
        public string ReferencePart2 { get { return ReferencePart(2); } }
        public string ReferencePart3 { get { return ReferencePart(3); } }

        private string ReferencePart(int index)
        {
            // Part 0 is the channel's own name. With separator s, a reference of Ch s Mod s Bus
            // gives Part1 Mod, Part2 Bus and an empty Part3. A null reference yields empty parts.
            string[] parts = (Reference ?? string.Empty).Split(new[] { referencePartSeparator }, StringSplitOptions.None);
            return index < parts.Length ? parts[index] : string.Empty;
        }

        /// <summary>
        /// Where the channel is connected: its reference parts without its own name.
        /// </summary>
        public string ConnectionInfo
        {
            get
            {
                // This local shadows the reference field. Everything after the first separator is
                // kept, later separators included: Ch s Mod s Bus gives Mod s Bus, and a reference
                // without a separator gives empty text.
                string reference = Reference ?? string.Empty;
                int separator = reference.IndexOf(referencePartSeparator, StringComparison.Ordinal);
                return separator < 0 ? string.Empty : reference.Substring(separator + referencePartSeparator.Length);
            }
        }

        public Transformation Transformation
        {
            // Builds a new object on each read from the current factor and offset, so it reflects
            // later range changes only if read again.
            get { return new TransformationFactorOffsetNumeric(ScalingFactor, ScalingOffset); }
        }

        public string GetFormattedValue(double value)
        {
            // Fixed-point format in the current culture. With 2 digits, 12.5 becomes 12.50, or
            // 12,50 in a culture that uses a decimal comma.
            return value.ToString("F" + DigitsAfterDecimalPointAutomatically, CultureInfo.CurrentCulture);
        }

        public string GetStringFromOutputValue(byte[] value)
        {
            return value == null ? string.Empty : GetFormattedValue(PhysicalValueFromByteArray(value));
        }

        /// <summary>
        /// Raw bytes in the channel's data type for a physical value given as text.
        /// </summary>
        public byte[] GetOutputValueFromString(string value)
        {
            double physical;
            // Tries the current culture first and the invariant culture second. NumberStyles.Float
            // does not allow thousands separators, so under a comma culture 1.5 fails the first
            // parse and is read as 1.5 by the second.
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out physical)
                && !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out physical))
                throw new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT);
            // Inverts the scaling and rounds to a whole raw value, using Math.Round's default
            // round-half-to-even. With factor 0.01 and offset -5, physical 0 gives (0 + 5) / 0.01
            // = 500.
            double raw = DataType.IsFloat() ? physical : Math.Round((physical - ScalingOffset) / ScalingFactor);
            switch (DataType)
            {
                // BIT is packed into one byte like U_INT8.
                case DataType.BIT:
                case DataType.U_INT8: return new[] { (byte)raw };
                // Casting through sbyte keeps the two's-complement bits, so -1 becomes the single
                // byte 0xFF.
                case DataType.INT8: return new[] { (byte)(sbyte)raw };
                // BitConverter uses the machine's byte order.
                case DataType.INT16: return BitConverter.GetBytes((short)raw);
                case DataType.U_INT16: return BitConverter.GetBytes((ushort)raw);
                case DataType.INT32: return BitConverter.GetBytes((int)raw);
                case DataType.U_INT32: return BitConverter.GetBytes((uint)raw);
                case DataType.INT64: return BitConverter.GetBytes((long)raw);
                case DataType.U_INT64: return BitConverter.GetBytes((ulong)raw);
                case DataType.FLOAT32: return BitConverter.GetBytes((float)raw);
                // FLOAT64 and every type not listed above are written as an 8-byte double.
                default: return BitConverter.GetBytes(raw);
            }
        }

        /// <summary>
        /// Takes the point, sensor range and units and the sample rate of a measure point plan
        /// signal.
        /// </summary>
        public void ConfigFromMeasurePointPlanSignal(MeasurePointImportSignal signal)
        {
            MeasurePoint = signal.Point;
            MeasurePointGroup = signal.Group;
            // The sensor mode and sensor unit have no public setters, so they are written to their
            // parameters directly.
            SetOrAddValue(PARAMETER_SENSOR_MODE, signal.SensorMode);
            SensorMin = signal.SensorMin;
            SensorMax = signal.SensorMax;
            SetOrAddValue(PARAMETER_SENSOR_UNIT, signal.SensorUnit);
            // Without a physical unit in the signal, the channel keeps its own unit; if none is
            // set, it falls back to the sensor unit written just above.
            if (signal.HasPhysicalUnit())
                PhysicalUnit = signal.PhysicalUnit;
            SetPhysicalRange(signal.PhysicalMin, signal.PhysicalMax);
            SampleRateValue = signal.SampleRate;
        }

        /// <summary>
        /// Name of the template parameter shown in key/value column index; empty when none.
        /// </summary>
        public virtual string GetKeyValueKey(int index)
        {
            // Empty text when there is no template or no parameter at that index.
            MalParameter parameter = malTemplate == null ? null : malTemplate.GetKeyValueParameter(index);
            return parameter == null ? string.Empty : parameter.Name;
        }

        public virtual string GetKeyValueValue(int index)
        {
            MalParameter parameter = malTemplate == null ? null : malTemplate.GetKeyValueParameter(index);
            // The value is formatted by the base's GetFormattedParameterValue; a null result
            // becomes empty text.
            object value = parameter == null ? null : GetFormattedParameterValue(parameter.Name);
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// Follows a new name into the channel's reference; nothing to do for most channels.
        /// </summary>
        protected virtual void AdaptReferenceValue()
        {
        }

        public string DisplayMinString
        {
            get { return DisplayMin.ToString(); }
            set { DisplayMin = ToDouble(value); }
        }

        public string DisplayMaxString
        {
            get { return DisplayMax.ToString(); }
            set { DisplayMax = ToDouble(value); }
        }

        public string DigitsAfterDecimalPointString
        {
            get { return DigitsAfterDecimalPoint.ToString(); }
            set
            {
                // Any conversion failure, including overflow, becomes
                // ParameterValueInvalidException. A value of -1 is accepted and selects the
                // automatic digits.
                try { DigitsAfterDecimalPoint = Convert.ToInt32(value); }
                catch (Exception) { throw new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT); }
            }
        }

        /// <summary>
        /// The channel's block of the online data, reserved by InitAcquisition; null while the
        /// channel takes no part in an acquisition.
        /// </summary>
        private MemoryMappedFile dataMmf;
        /// <summary>
        /// Byte offset of this channel's slot in dataMmf; it means something only while dataMmf is
        /// set.
        /// </summary>
        private int dataMmfPosition;

        public bool HasActualValue
        {
            get { return hasActualValue; }
        }

        public override void InitAcquisition(MemoryMappedFile onlineDataMmf, ref int onlineDataMmfSize)
        {
            // Slots are laid out one after another in call order. A channel with a DataSize of 8
            // that arrives at size 16 gets position 16 and leaves the size at 24. An inactive
            // channel gets no slot, leaves the size unchanged and drops any slot from an earlier
            // acquisition.
            base.InitAcquisition(onlineDataMmf, ref onlineDataMmfSize);
            dataMmf = Active ? onlineDataMmf : null;
            if (dataMmf == null)
                return;
            dataMmfPosition = onlineDataMmfSize;
            onlineDataMmfSize += DataSize;
        }

        /// <summary>
        /// The raw bytes of the actual value; null while the channel has none.
        /// </summary>
        private byte[] ReadActualValue()
        {
            // Null outside an acquisition or while hasActualValue is false.
            if (dataMmf == null || !hasActualValue)
                return null;
            // Reads a new buffer of DataSize bytes from the channel's slot on each call.
            byte[] data = new byte[DataSize];
            dataMmf.Read(data, dataMmfPosition, data.Length);
            return data;
        }

        public double GetActualValueAsDouble()
        {
            byte[] data = ReadActualValue();
            // NaN for text channels and whenever no value can be read.
            return data == null || !IsNumber() ? double.NaN : PhysicalValueFromByteArray(data);
        }

        /// <summary>
        /// The actual value as shown, or why the channel has none.
        /// </summary>
        public string GetActualValueAsString(bool withUnit)
        {
            byte[] data = ReadActualValue();
            if (data == null)
                return noActualValueReason;
            if (!IsNumber())
                return System.Text.Encoding.Default.GetString(data).TrimEnd('\0');
            double value = PhysicalValueFromByteArray(data);
            return withUnit ? GetPhysicalValueAsString(value) : GetFormattedValue(value);
        }

        /// <summary>
        /// A physical value of the channel with its unit, e.g. "12.50 bar".
        /// </summary>
        public string GetPhysicalValueAsString(double value)
        {
            // The unit follows after one space, or is left out when empty.
            return string.IsNullOrEmpty(PhysicalUnit) ? GetFormattedValue(value) : GetFormattedValue(value) + " " + PhysicalUnit;
        }

        public void SetNumericalActualValue(double value)
        {
            // The "R" format in the current culture parses back to the same double in
            // GetOutputValueFromString. Integer types are still scaled and rounded there.
            SetActualValueFromString(value.ToString("R", CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Writes a physical value (text for text channels) into the channel's block; nothing while
        /// the channel takes no part in an acquisition.
        /// </summary>
        public void SetActualValueFromString(string value)
        {
            // The text is parsed even when there is no slot, so invalid text throws in any case.
            // The write is clipped to DataSize so it stays inside this channel's slot. Shorter
            // data leaves the remaining slot bytes unchanged.
            byte[] data = IsNumber() ? GetOutputValueFromString(value) : System.Text.Encoding.Default.GetBytes(value);
            if (dataMmf != null)
                dataMmf.Write(data, dataMmfPosition, Math.Min(data.Length, DataSize));
        }

        /// <summary>
        /// True when the channel's template offers a sensor mode of the sensor's output quantity
        /// (the low 16 bits of a sensor mode).
        /// </summary>
        public bool IsSensorSupported(ISensorSpec sensor)
        {
            // False when there is no template, no sensor definition, no sensor, or no output range
            // on the sensor.
            MalSensorDefinition definition = malTemplate == null ? null : malTemplate.SensorDefinition;
            if (definition == null || sensor == null || sensor.SensorOutputRange == null)
                return false;
            foreach (MalSensorMode mode in definition.SensorModeList.ModeList)
            {
                // Applies the same low-16-bit mask as SensorUnitType; the first matching mode ends
                // the search.
                if (((int)mode.Mode & 0xFFFF) == (int)sensor.SensorOutputRange.PhysicalDimension)
                    return true;
            }
            return false;
        }

        private static double ToDouble(string value)
        {
            // Uses the current culture; a null string gives 0, and any other failure becomes
            // ParameterValueInvalidException.
            try { return Convert.ToDouble(value); }
            catch (Exception) { throw new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT); }
        }
    }
}
