/*
 * Wraps a flat parameter list as typed properties that describe one raw-file acquisition channel
 * and, in a second class, its non-time axis component. Every property reads or writes a named
 * entry through the inherited HasValue, GetValue and SetOrAddValue calls, so that list is the only
 * state the properties share. Many getters fall back along chains when an entry is absent:
 * physical range to sensor range to binary range to the data type's limits, and physical unit to
 * sensor unit to a unit derived from sensorMode. The scaling getters derive factor and offset from
 * these ranges unless they are stored, and SensorToBinary inverts the sensor step.
 */
#region Using Directives

using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using System;
using System.IO;
using System.Linq;

#endregion


namespace CALVETIX.IPEmotion.Acquisition
{
    #region Classes

    //##################################################
    public class AcquisitionRawFileChannel : ParamObject
    {
        #region Member Functions

        //==================================================
        public AcquisitionRawFileChannel() { }
        //==================================================
        public AcquisitionRawFileChannel(Model.Channel channel) : base()
        {
            // Shares the parameter list of the model channel and takes its id; changes made through
            // this object are made to that list.
            ParamList = channel.ParamList;
            id = channel.ID;
        }

        #endregion
        #region Member Functions (public)

        // file header settings
        public const string PARAMETER_ID = "id";
        /// <summary>
        /// Keys of entries in the parameter list. Renaming a constant changes which stored entry is
        /// read or written, so lists saved under the old key would no longer be found.
        /// </summary>
        public const string PARAMETER_DATA_FILE = "dataFile";
        public const string PARAMETER_SCALE_FACTOR = "scaleFactor";
        public const string PARAMETER_SCALE_BASE = "scaleBase";
        public const string PARAMETER_ANALYSIS_CHANNEL_TYPE = "analysisChannelType";
        public const string PARAMETER_START_TIME = "startTime";
        public const string PARAMETER_RELATIVE_TIME_ZERO_POINT_TICKS = "relativeTimeZeroPointTicks";
        public const string PARAMETER_TIME_ZONE = "timeZone";
        public const string PARAMETER_ABSOLUTE_TIME_FORMAT = "isAbsoluteTimeFormat";
        public const string PARAMETER_MOTION_WIDTH = "motionWidth";
        public const string PARAMETER_MOTION_HEIGHT = "motionHeight";
        public const string PARAMETER_MOTION_PIXEL_FORMAT = "motionPixelFormat";
        public const string PARAMETER_MOTION_CODEC_ID = "motionCodecId";
        public const string PARAMETER_MOTION_DATA = "motionData";
        public const string PARAMETER_DIGITS_AFTER_DECIMAL_X = "digitsAfterDecimalX";
        public const string PARAMETER_VALUE_COUNT_X = "valueCountX";
        public const string PARAMETER_MATRIX_COLUMN_DATA_TYPE = "dataTypeMatrixColumn";

        //==================================================
        public uint Id
        {
            // A stored "id" entry is used if present; otherwise the inherited ID, cast to uint, is
            // passed as the fallback.
            get => (uint)GetValue(PARAMETER_ID, (uint)ID);
            set => SetOrAddValue(PARAMETER_ID, value);
        }

        //==================================================
        public AnalysisChannelType AnalysisChannelType
        {
            get => (AnalysisChannelType)GetValue(PARAMETER_ANALYSIS_CHANNEL_TYPE, AnalysisChannelType.Signal);
            set
            {
                // Writes only when the value differs from the current one, which may be the Signal
                // fallback. Setting Signal on a list without the entry therefore adds nothing, and
                // HasValue stays false.
                if (value == AnalysisChannelType)
                    return;
                SetOrAddValue(PARAMETER_ANALYSIS_CHANNEL_TYPE, value);
            }
        }

        // sample size
        /// <summary>
        /// Data Size, allows for vector type expansion to the max needed buffer size
        /// </summary>
        public int DataSizeMax
        {
            get
            {
                // A stored dataSizeMax takes precedence; otherwise the size that DataType itself
                // reports is returned.
                if (HasValue("dataSizeMax"))
                    return (int)GetValue("dataSizeMax");

                return DataType.GetDataSize();
            }
            set
            {
                // The comparison is against the derived getter value, so assigning the data type's
                // own size to a list without the entry writes nothing.
                if (value == DataSizeMax)
                    return;
                SetOrAddValue("dataSizeMax", value);
            }
        }
        /// <summary>
        /// needed for vectors and string Types
        /// </summary>
        public DataType DataType
        {
            // The setter stores the enum as an int, and the getter casts the stored object back to
            // DataType.
            get => (DataType)GetValue("dataType");
            set => SetOrAddValue("dataType", (int)value);
        }

        //---~--- Binary ------------

        double BinaryMin
        {
            get
            {
                // This is the last link of the range chains: SensorMin and PhysicalMin fall back
                // to this value when they are not stored, and it falls back to the data type's
                // limit.
                if (HasValue("binaryMin"))
                    return (double)GetValue("binaryMin");

                return DataType.BinaryMin();
            }
        }
        double BinaryMax
        {
            get
            {
                // Same rule as BinaryMin: a stored binaryMax wins; otherwise the data type's own
                // maximum is used.
                if (HasValue("binaryMax"))
                    return (double)GetValue("binaryMax");

                return DataType.BinaryMax();
            }
        }

        //---~--- Physical Min/Max ------------

        double PhysicalMin => (double)GetValue("physicalMin", SensorMin);
        /// <summary>
        /// Physical limits fall back to sensor limits, which fall back to binary limits. With only
        /// binary limits or the data type set, all three ranges are equal, so the derived
        /// ScaleFactor is 1 and ScaleBase is 0 whenever the span is nonzero.
        /// </summary>
        double PhysicalMax => (double)GetValue("physicalMax", SensorMax);

        //---~--- PhysicalUnit ------------

        public string PhysicalUnit
        {
            get
            {
                // With no physicalUnit entry, the result comes from SensorUnit and can therefore
                // be derived from sensorMode.
                if (HasValue("physicalUnit"))
                    return (string)GetValue("physicalUnit");

                return SensorUnit;
            }
            // Only physicalUnit is written; sensorUnit and sensorMode stay as they are.
            set => SetOrAddValue("physicalUnit", value);
        }

        //---~--- Sensor Min/Max ------------

        double SensorMin => (double)GetValue("sensorMin", BinaryMin);
        /// <summary>
        /// Sensor limits feed SensorFactor, SensorBase and, in FactorOffset mode, ScaleFactor and
        /// ScaleBase too.
        /// </summary>
        double SensorMax => (double)GetValue("sensorMax", BinaryMax);

        //---~--- SensorUnit ------------

        public string SensorUnit
        {
            get
            {
                // A stored sensorUnit also turns off IsFloatUnscaled, so float channels with a
                // sensor unit are scaled from their ranges.
                if (HasValue("sensorUnit"))
                    return (string)GetValue("sensorUnit");
                // Without a sensorUnit entry, only the low 16 bits of sensorMode are passed to
                // UnitConverter.UnitName, and higher bits are discarded. With neither entry the
                // unit is empty.
                if (HasValue("sensorMode"))
                {
                    var sensorDimensions = (uint)GetValue("sensorMode") & 0xff_ff;
                    return UnitConverter.UnitName(sensorDimensions);
                }
                return string.Empty;
            }
        }

        //---~--- No Value ------------

        public byte[] NoValueValue
        {
            get
            {
                // Any nonzero noValueMode makes the getter return null, whatever noValueValue
                // holds. The fallback is the uint 0u, so the uint cast also works when the entry
                // is missing.
                if ((uint)GetValue("noValueMode", 0u) != 0)
                    return null;
                // The bytes are kept in the list as a string and converted through MalDataType on
                // each read, mirroring the conversion the setter applies.
                return MalDataType.ByteArrayFromString((string)GetValue("noValueValue", null));
            }
            set
            {
                // A null assignment is ignored, so this setter cannot clear an existing entry.
                if (value == null)
                    return;
                SetOrAddValue("noValueValue", MalDataType.ByteArrayToString(value));
            }
        }

        //---~--- Cyclic ------------

        public bool Cyclic
        {
            // A channel counts as cyclic unless a cyclic entry says otherwise.
            get => (bool)GetValue("cyclic", true);
            set => SetOrAddValue("cyclic", value);
        }

        //---~--- Sample Rate ------------

        // transfer rate (replaces sample rate)
        public double SampleRate
        {
            get
            {
                // transferRate takes precedence over sampleRate when present. With neither entry
                // the rate is 1.0.
                if (HasValue("transferRate"))
                    return (double)GetValue("transferRate");

                return (double)GetValue("sampleRate", 1.0);
            }
            set
            {
                // Writes to the same key the getter reads: transferRate if it already exists, else
                // sampleRate. It never creates transferRate, so a list without one keeps using
                // sampleRate.
                if (HasValue("transferRate"))
                {
                    SetOrAddValue("transferRate", value);
                    // Returning here keeps the rate in a single key; otherwise sampleRate would
                    // also be written and could disagree with the getter's result.
                    return;
                }

                SetOrAddValue("sampleRate", value);
            }
        }

        //---~--- Compression ------------

        public double Compression
        {
            // Without a compression entry the value is 1.0.
            get => (double)GetValue("compression", 1.0);
            set => SetOrAddValue("compression", value);
        }

        //---~--- Scaling ------------

        /// <summary>
        /// Scale Factor to convert Binary into Physical Data
        /// </summary>
        public double ScaleFactor
        {
            get
            {
                // A stored factor overrides the float check and the mode choice below. Because
                // HasValue was checked first, the 1.0 fallback is not reached here.
                if (HasValue(PARAMETER_SCALE_FACTOR))
                    return (double)GetValue(PARAMETER_SCALE_FACTOR, 1.0);
                // Float data without a sensor unit is taken as already physical, so scaling is the
                // identity (factor 1, base 0).
                if (IsFloatUnscaled())
                    return 1.0;

                // Without a stored factor, FactorOffset scales binary to sensor range; every other
                // mode scales binary to physical range. Example: binary 0..4095 to sensor 0..10
                // gives factor 10/4095. Equal BinaryMin and BinaryMax divide by zero and give
                // infinity or NaN, since this getter has no zero-span guard.
                if (TransformationMode == TransformationMode.FactorOffset)
                    return (SensorMax - SensorMin) / (BinaryMax - BinaryMin);
                // For example, binary -32768..32767 to physical -100..100 gives a factor of
                // 200/65535.
                return (PhysicalMax - PhysicalMin) / (BinaryMax - BinaryMin);
            }
            set => SetOrAddValue(PARAMETER_SCALE_FACTOR, value);
        }
        /// <summary>
        /// Scale Base to convert Binary into Physical Data
        /// </summary>
        public double ScaleBase
        {
            get
            {
                // As with ScaleFactor, a stored base wins over every derived value below.
                if (HasValue(PARAMETER_SCALE_BASE))
                    return (double)GetValue(PARAMETER_SCALE_BASE, 0.0);
                if (IsFloatUnscaled())
                    return 0.0;

                // The base is the value at binary 0: the range's max minus BinaryMax times the
                // factor. Example: binary 0..4095 to sensor -5..5 gives factor 10/4095 and base 5
                // - 4095 * 10/4095 = -5, so binary 0 maps to -5. Like ScaleFactor, this has no
                // zero-span guard.
                if (TransformationMode == TransformationMode.FactorOffset)
                    return SensorMax - (BinaryMax * ((SensorMax - SensorMin) / (BinaryMax - BinaryMin)));
                // Physical counterpart. For binary -32768..32767 to physical -100..100, the base
                // is 100 - 32767 * 200/65535, about 0.0015.
                return PhysicalMax - (BinaryMax * ((PhysicalMax - PhysicalMin) / (BinaryMax - BinaryMin)));
            }
            set => SetOrAddValue(PARAMETER_SCALE_BASE, value);
        }

        //---~--- Sensor Scaling ------------

        protected double SensorFactor
        {
            get
            {
                // A stored scale factor describes binary to sensor only in FactorOffset mode; in
                // other modes the sensor step is treated as identity and the stored factor applies
                // elsewhere.
                if (HasValue(PARAMETER_SCALE_FACTOR))
                {
                    if (TransformationMode != TransformationMode.FactorOffset)
                        return 1.0;

                    return ScaleFactor;
                }

                if (IsFloatUnscaled())
                    return 1.0;

                // Unlike ScaleFactor, a zero binary span gives the identity here instead of
                // dividing by zero.
                if ((BinaryMax - BinaryMin).Equals(0.0))
                    return 1.0;

                // Uses the sensor range in every mode. Outside FactorOffset, this can therefore
                // differ from ScaleFactor, which then uses the physical range.
                return (SensorMax - SensorMin) / (BinaryMax - BinaryMin);
            }
        }

        protected double SensorBase
        {
            get
            {
                // Same rule as SensorFactor: a stored base only counts as sensor offset in
                // FactorOffset mode, otherwise the offset is 0.
                if (HasValue(PARAMETER_SCALE_BASE))
                {
                    if (TransformationMode != TransformationMode.FactorOffset)
                        return 0.0;

                    return ScaleBase;
                }

                if (IsFloatUnscaled())
                    return 0.0;

                // Same zero-span guard as SensorFactor, so a flat binary range gives offset 0.
                if ((BinaryMax - BinaryMin).Equals(0.0))
                    return 0.0;

                return SensorMax - (BinaryMax * ((SensorMax - SensorMin) / (BinaryMax - BinaryMin)));
            }
        }

        //---~--- SensorToBinary ------------

        public double SensorToBinary(double sensorValue)
        {
            // A zero factor (stored as 0 in FactorOffset mode) has no inverse, so NaN is returned
            // instead of an infinite value.
            if (SensorFactor.Equals(0.0))
                return double.NaN;

            // Inverts sensor = binary * SensorFactor + SensorBase. Example: with factor 10/4095
            // and base -5, sensor 5 gives (5 + 5) / (10/4095) = 4095.
            return (sensorValue - SensorBase) / SensorFactor;
        }

        //.............................................................

        bool IsFloatUnscaled() => DataType.IsFloat() && !HasValue("sensorUnit");

        #endregion
        #region Member Properties (public)

        //---~--- SpecialTask ------------

        public SpecialTask SpecialTask
        {
            // Writes only when the value changes, so assigning Nothing to a list without the entry
            // adds nothing.
            get => (SpecialTask)GetValue("specialTask", (int)SpecialTask.Nothing);
            set
            {
                if (value == SpecialTask)
                    return;
                SetOrAddValue("specialTask", value);
            }
        }

        //---~--- Transformation ------------

        public TransformationMode TransformationMode
        {
            // FactorOffset is the fallback mode, which makes the sensor-range formulas the default
            // for ScaleFactor and ScaleBase.
            get => (TransformationMode)GetValue("transformationMode", TransformationMode.FactorOffset);
            set
            {
                if (value == TransformationMode)
                    return;
                SetOrAddValue("transformationMode", value);
            }
        }
        //---~---

        // channel transformations
        public int InterpolationTableSize
        {
            // The size is stored apart from the points. SetInterpolationTablePoint does not update
            // it, so callers set both.
            get => (int)GetValue("interpolationTableSize", 0);
            set => SetOrAddValue("interpolationTableSize", value);
        }

        public void GetInterpolationTablePoint(int index, out double pointX, out double pointY)
        {
            // Each point is two entries keyed by index, such as interpolationTablePointX_2. A
            // missing point reads as NaN in both coordinates.
            pointX = (double)GetValue($"interpolationTablePointX_{index}", double.NaN);
            pointY = (double)GetValue($"interpolationTablePointY_{index}", double.NaN);
        }
        public void SetInterpolationTablePoint(int index, double pointX, double pointY)
        {
            SetOrAddValue($"interpolationTablePointX_{index}", pointX);
            SetOrAddValue($"interpolationTablePointY_{index}", pointY);
        }

        //---~--- verbal Table ------------

        public Model.VerbalTable VerbalTable
        {
            get => (Model.VerbalTable)GetValue("verbalTable");
            set => SetOrAddValue("verbalTable", value);
        }
        //---~---
        public int VerbalTableSize => VerbalTable?.GetEntryCount() ?? 0;
        //---~---
        public void GetVerbalTablePoint(int index, out double pointMin, out double pointMax, out string displayText)
        {
            var verbal = VerbalTable;
            // A missing table, or an index at or past the entry count, yields 0, 0 and empty text
            // instead of an error.
            if (verbal is null || verbal.GetEntryCount() <= index)
            {
                pointMin = 0.0;
                pointMax = 0.0;
                displayText = string.Empty;
                return;
            }

            var item = verbal.GetEntry(index);
            pointMin = item.SensorMin;
            pointMax = item.SensorMax;
            displayText = item.DisplayText;
        }

        //---~--- Display properties ------------

        public double DisplayMin
        {
            get
            {
                if (HasValue("displayMin"))
                    return (double)GetValue("displayMin");
                // Without stored limits, the physical range is put in order, so a reversed range
                // such as 10..-10 still gives DisplayMin -10 and DisplayMax 10.
                return Math.Min(PhysicalMin, PhysicalMax);
            }
            set => SetOrAddValue("displayMin", value);
        }

        public double DisplayMax
        {
            get
            {
                if (HasValue("displayMax"))
                    return (double)GetValue("displayMax");
                return Math.Max(PhysicalMin, PhysicalMax);
            }
            set => SetOrAddValue("displayMax", value);
        }

        public int DigitsAfterDecimalPoint
        {
            // Stored under the key digitaAfterDecimal, returning -1 when absent. Setting -1 on a
            // list without the entry writes nothing.
            get => (int)GetValue("digitaAfterDecimal", -1);
            set
            {
                if (value == DigitsAfterDecimalPoint)
                    return;
                SetOrAddValue("digitaAfterDecimal", value);
            }
        }

        // digits after decimal x
        public int DigitsAfterDecimalPointX
        {
            // Same compare-then-write rule and -1 fallback as DigitsAfterDecimalPoint, under its
            // own key.
            get => (int)GetValue(PARAMETER_DIGITS_AFTER_DECIMAL_X, -1);
            set
            {
                if (value == DigitsAfterDecimalPointX)
                    return;
                SetOrAddValue(PARAMETER_DIGITS_AFTER_DECIMAL_X, value);
            }
        }

        //---~--- Comment ------------

        public string Comment
        {
            get => (string)GetValue("comment", string.Empty);
            set
            {
                // Setting an empty string on a list without a comment adds no entry, because it
                // equals the fallback.
                if (value == Comment)
                    return;
                SetOrAddValue("comment", value);
            }
        }

        //---~--- Reference ------------

        public string Reference
        {
            get => (string)GetValue("reference", string.Empty);
            set
            {
                // Same rule as Comment: an unchanged or empty value leaves the list untouched.
                if (value == Reference)
                    return;
                SetOrAddValue("reference", value);
            }
        }

        // value count x
        public int ValueCountX
        {
            // Without a stored value the count is 0, and setting 0 then writes nothing.
            get => (int)GetValue(PARAMETER_VALUE_COUNT_X, 0);
            set
            {
                if (value == ValueCountX)
                    return;
                SetOrAddValue(PARAMETER_VALUE_COUNT_X, value);
            }
        }

        //---~--- UserDefined ------------

        public UserDefinedKeyValues UserDefinedKeyValues
        {
            get
            {
                // The first read creates and stores an empty collection. Even the count and lookup
                // helpers below therefore add a userDefinedKeyValues entry, and later reads return
                // the stored entry.
                if (!HasValue("userDefinedKeyValues"))
                {
                    var items = new UserDefinedKeyValues();
                    SetOrAddValue("userDefinedKeyValues", items);
                    return items;
                }
                return (UserDefinedKeyValues)GetValue("userDefinedKeyValues");
            }
        }
        //---~---
        public int GetUserDefinedKeyValueCount() => UserDefinedKeyValues.GetUserDefinedKeyValueCount();
        //---~---
        public string GetUserDefinedKey(int index) => UserDefinedKeyValues.GetUserDefinedKey(index);
        //---~---
        public object GetUserDefinedValue(string key) => UserDefinedKeyValues.GetUserDefinedValue(key);
        //---~---
        public void SetUserDefindedValue(string key, object value) => UserDefinedKeyValues.SetUserDefindedValue(key, value);

        //---~--- Lanuage Independent Data File ------------

        public string DataFileName
        {
            get
            {
                if (HasValue(PARAMETER_DATA_FILE))
                    return (string)GetValue(PARAMETER_DATA_FILE);

                // Without a dataFile entry, the name is built from the parent header's
                // DataFilesNameRoot and Id; root Run and Id 3 give Run_3.CHA. With no such parent
                // or an empty root, the result is null.
                var root = Parent as AcquisitionRawFileHeader;
                if (root != null && !string.IsNullOrEmpty(root.DataFilesNameRoot))
                    return $"{root.DataFilesNameRoot}_{Id}.CHA";

                return null;
            }
            set => SetOrAddValue(PARAMETER_DATA_FILE, value);
        }

        //---~--- Time Format ------------

        // absolute time format identification
        public bool IsAbsoluteTimeFormat
        {
            get => (bool)GetValue(PARAMETER_ABSOLUTE_TIME_FORMAT, false);
            set
            {
                if (value == IsAbsoluteTimeFormat)
                    return;

                SetOrAddValue(PARAMETER_ABSOLUTE_TIME_FORMAT, value);
            }
        }

        public int TimeZone
        {
            get
            {
                if (HasValue(PARAMETER_TIME_ZONE))
                    return (int)GetValue(PARAMETER_TIME_ZONE);

                // Fallback order: the channel's own entry, then the parent header's TimeZone, then
                // the local UTC offset in seconds with its sign inverted.
                var root = Parent as AcquisitionRawFileHeader;
                if (root != null)
                    return root.TimeZone;

                // For example, a local offset of UTC+01:00 gives -3600. Because DateTime.Now is
                // used, the value follows the daylight saving in effect at call time.
                return -System.Convert.ToInt32(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalSeconds);
            }
            set => SetOrAddValue(PARAMETER_TIME_ZONE, value);
        }

        //---~--- Startzeit wie im Dateinamen
        //die startzeit ist für jeden Kanal getrennt und besteht aus
        //startzeit
        //relativer nullpunkt in ticks
        public long StartTime
        {
            get
            {
                // -1 is returned when no start time is stored. RelativeTimeZeroPointTicks uses the
                // same -1 fallback.
                if (HasValue(PARAMETER_START_TIME))
                    return (long)GetValue(PARAMETER_START_TIME);
                return -1;
            }
            set => SetOrAddValue(PARAMETER_START_TIME, value);
        }

        public long RelativeTimeZeroPointTicks
        {
            get => (long)GetValue(PARAMETER_RELATIVE_TIME_ZERO_POINT_TICKS, -1L);
            set => SetOrAddValue(PARAMETER_RELATIVE_TIME_ZERO_POINT_TICKS, value);
        }

        //---~--- Matrix Data ------------

        // type matrix column
        public DataType MatrixColumnDataType
        {
            // Stored as an int like DataType, but with UNDEFINED as the fallback when the entry is
            // absent.
            get => (DataType)GetValue(PARAMETER_MATRIX_COLUMN_DATA_TYPE, DataType.UNDEFINED);
            set => SetOrAddValue(PARAMETER_MATRIX_COLUMN_DATA_TYPE, (int)value);
        }

        // type channel classification
        public ClassificationType ClassificationType
        {
            // Classification fallbacks: RandomSample type, limits 0..1 and 10 classes. The
            // compound variants below use the same numbers.
            get => (ClassificationType)GetValue("classificationType", ClassificationType.RandomSample);
            set => SetOrAddValue("classificationType", value);
        }
        // channel classification lower limit
        public double ClassificationLimitLower
        {
            get => (double)GetValue("classificationLimitLower", 0.0);
            set => SetOrAddValue("classificationLimitLower", value);
        }
        // channel classification upper limit
        public double ClassificationLimitUpper
        {
            get => (double)GetValue("classificationLimitUpper", 1.0);
            set => SetOrAddValue("classificationLimitUpper", value);
        }
        // channel classification class count
        public int ClassificationClassCount
        {
            get => (int)GetValue("classificationClassCount", 10);
            set => SetOrAddValue("classificationClassCount", value);
        }
        // channel classification scale unit
        public string ClassificationUnit
        {
            get
            {
                // Unlike the compound unit, the plain classification unit falls back to
                // PhysicalUnit, and through it to the sensor unit chain.
                if (!HasValue("classificationUnit"))
                    return PhysicalUnit;

                return (string)GetValue("classificationUnit", string.Empty);
            }
            set => SetOrAddValue("classificationUnit", value);
        }

        // channel classification lower limit compound
        public double ClassificationLimitLowerCompound
        {
            get => (double)GetValue("classificationLimitLowerCompound", 0.0);
            set => SetOrAddValue("classificationLimitLowerCompound", value);
        }
        // channel classification upper limit compound
        public double ClassificationLimitUpperCompound
        {
            get => (double)GetValue("classificationLimitUpperCompound", 1.0);
            set => SetOrAddValue("classificationLimitUpperCompound", value);
        }
        // channel classification class count compound
        public int ClassificationClassCountCompound
        {
            get => (int)GetValue("classificationClassCountCompound", 10);
            set => SetOrAddValue("classificationClassCountCompound", value);
        }
        // channel classification scale unit compound
        public string ClassificationUnitCompound
        {
            // The compound unit has no fallback chain and reads as empty when unset.
            get => (string)GetValue("classificationUnitCompound", string.Empty);
            set => SetOrAddValue("classificationUnitCompound", value);
        }

        //---

        public int MotionWidth
        {
            // Frame size falls back to 640 by 480 when no motion entries are stored.
            get => (int)GetValue(PARAMETER_MOTION_WIDTH, 640);
            set => SetOrAddValue(PARAMETER_MOTION_WIDTH, value);
        }

        public int MotionHeight
        {
            get => (int)GetValue(PARAMETER_MOTION_HEIGHT, 480);
            set => SetOrAddValue(PARAMETER_MOTION_HEIGHT, value);
        }

        public MotionPixelFormat MotionPixelFormat
        {
            // NONE (-1) stands for an unset pixel format.
            get => (MotionPixelFormat)GetValue(PARAMETER_MOTION_PIXEL_FORMAT, MotionPixelFormat.NONE);
            set => SetOrAddValue(PARAMETER_MOTION_PIXEL_FORMAT, (int)value);
        }

        public MotionCodecId MotionCodecId
        {
            // Stored as an int; NONE is returned when no codec entry exists.
            get => (MotionCodecId)GetValue(PARAMETER_MOTION_CODEC_ID, MotionCodecId.NONE);
            set => SetOrAddValue(PARAMETER_MOTION_CODEC_ID, (int)value);
        }

        public byte[] MotionData
        {
            get
            {
                // Kept as Base64 text in the list. A missing or empty entry reads as null rather
                // than as an empty array.
                var s = (string)GetValue(PARAMETER_MOTION_DATA, null);
                return string.IsNullOrEmpty(s) ? null
                    : System.Convert.FromBase64String(s);
            }
            set
            {
                // Null is ignored, so the stored motion data cannot be cleared through this
                // setter.
                if (value == null)
                    return;
                SetOrAddValue(PARAMETER_MOTION_DATA, System.Convert.ToBase64String(value));
            }
        }

        /// <summary>
        /// Searches this object's child list rather than the parameter list, returning the first
        /// child of that type or null when there is none.
        /// </summary>
        public AcquisitionRawFileNonTimeComponent NonTimeComponent => childList.OfType<AcquisitionRawFileNonTimeComponent>().FirstOrDefault();

        #endregion
    }

    //##################################################
    public class AcquisitionRawFileNonTimeComponent : ParamObject
    {
        #region Member Properties (public)

        public string PhysicalUnit
        {
            // Unlike the channel, this component has fixed fallbacks and no chains to other
            // entries.
            get => (string)GetValue("physicalUnit", string.Empty);
            set => SetOrAddValue("physicalUnit", value);
        }

        public DataType DataType
        {
            get => (DataType)GetValue("dataType", DataType.UNDEFINED);
            set => SetOrAddValue("dataType", (int)value);
        }

        // scaling of cyclic
        public bool Cyclic
        {
            // Like the channel, the component counts as cyclic unless an entry says otherwise.
            get => (bool)GetValue("cyclic", true);
            set => SetOrAddValue("cyclic", value);
        }

        private const string PARAMETER_CYCLIC_INCREMENT = "cyclicIncrement";
        public double ImplicitDelta
        {
            // The step is stored under cyclicIncrement and falls back to 1.0.
            get => (double)GetValue(PARAMETER_CYCLIC_INCREMENT, 1.0);
            set => SetOrAddValue(PARAMETER_CYCLIC_INCREMENT, value);
        }

        private const string PARAMETER_CYCLIC_OFFSET = "cyclicOffset";
        public double ImplicitOffset
        {
            // The offset is stored under cyclicOffset and falls back to 0.0.
            get => (double)GetValue(PARAMETER_CYCLIC_OFFSET, 0.0);
            set => SetOrAddValue(PARAMETER_CYCLIC_OFFSET, value);
        }

        // allowed displaymin
        public double DisplayMin
        {
            // Display limits fall back to fixed values of 0 and 100, not to a range derived from
            // other entries.
            get => (double)GetValue("displayMin", 0.0);
            set => SetOrAddValue("displayMin", value);
        }

        // allowed displaymax
        public double DisplayMax
        {
            get => (double)GetValue("displayMax", 100.0);
            set => SetOrAddValue("displayMax", value);
        }

        public int DigitsAfterDecimalPoint
        {
            // Uses the same digitaAfterDecimal key and -1 fallback as the channel property, with
            // the same compare-then-write rule.
            get => (int)GetValue("digitaAfterDecimal", -1);
            set
            {
                if (value == DigitsAfterDecimalPoint)
                    return;
                SetOrAddValue("digitaAfterDecimal", value);
            }
        }

        public string Comment
        {
            get => (string)GetValue("comment", string.Empty);
            set
            {
                // Writes only when the text changes, so an empty string on a fresh list adds no
                // entry.
                if (value == Comment)
                    return;
                SetOrAddValue("comment", value);
            }
        }

        #endregion
    }
    #endregion
}
