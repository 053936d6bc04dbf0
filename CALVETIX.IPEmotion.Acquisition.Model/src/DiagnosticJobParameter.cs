/*
 * Holds one parameter of a diagnostic job: its data category, data type, raw value bytes, value
 * limits, sub-job name, and its length and offset in the job's byte stream. All of these live in
 * the node's keyed value store, with defaults for absent keys. Each typed setter writes only on a
 * real change and then fires an RtInit node change. The DataCategoryUi and ValueUi wrappers keep
 * type, value and length consistent, and when the length changes AdaptByteStreamSettings shifts
 * the offsets of the parameters that follow in the parent job. Static helpers convert value bytes
 * to and from display strings per category and type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class DiagnosticJobParameter : MalNode, IDiagnosticJobParameter
    {
        #region defines

        /// <summary>
        /// Keys under which the properties below are stored in the node's value store; renaming one
        /// makes values stored under the old key unreachable through these properties.
        /// </summary>
        private const string PARAMETER_DATA_CATEGORY = "dataCategory";
        private const string PARAMETER_DATA_TYPE = "dataType";
        private const string PARAMETER_LENGTH_IN_BYTE_STREAM = "lengthInByteStream";
        private const string PARAMETER_OFFSET_IN_BYTE_STREAM = "offsetInByteStream";
        private const string PARAMETER_MIN_VALUE = "minValue";
        private const string PARAMETER_MAX_VALUE = "maxValue";
        private const string PARAMETER_VALUE = "value";
        private const string PARAMETER_SUB_JOB_NAME = "subJobName";

        /// <summary>
        /// Defaults returned for length and offset when nothing has been stored, so a fresh
        /// parameter sits at offset 0 with length 0.
        /// </summary>
        private const byte defaultLengthInByteStream = 0;
        private const byte defaultOffsetInByteStream = 0;


        #endregion

        #region PropertySets

        /// <summary>
        /// Shared by every instance and built once, on the first GetPropertySet call; it holds the
        /// property layout, not any instance's values.
        /// </summary>
        private static IpeMotionNodePropertySet jobSequencePropertySet = null;

        #endregion

        #region Constructors & Destructor

        /// <summary>
        ///   Default-Konstruktor
        /// </summary>
        public DiagnosticJobParameter()
            : base()
        {
        }

        /// <summary>
        ///   Referenz-Konstruktor
        ///   uses by clone-function
        /// </summary>
        /// <param name="idServer"> Referenz auf den ID-Server </param>
        public DiagnosticJobParameter(IDServer idServer)
            : base(idServer)
        {
        }

        #endregion

        #region MalNode Implementation

        public override GroupType GetGroup()
        {
            return GroupType.MalNode;
        }


        #endregion
        #region Edit

        /// <summary>
        /// Paste execution
        /// </summary>
        /// <param name="sourceNode">source object of paste</param>
        /// <param name="insertIndex">tree node insert index</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base part runs first; the diagnostic fields are copied only when the source is
            // also a DiagnosticJobParameter, otherwise the paste ends after the base.
            base.EditPaste(sourceNode, insertIndex);

            DiagnosticJobParameter diffSourceNode = sourceNode as DiagnosticJobParameter;
            if(diffSourceNode == null)
                return;
            // Each assignment goes through its setter, so only differing values are written and
            // each fires its own RtInit change; length and offset are copied as plain values
            // without shifting sibling offsets, and an exception is traced and stops the copy with
            // earlier fields already taken over.
            try
            {
                DataCategory = diffSourceNode.DataCategory;
                DataType = diffSourceNode.DataType;
                LengthInByteStream = diffSourceNode.LengthInByteStream;
                OffsetInByteStream = diffSourceNode.OffsetInByteStream;
                MinValue = diffSourceNode.MinValue;
                MaxValue = diffSourceNode.MaxValue;
                Value = diffSourceNode.Value;
                SubJobName = diffSourceNode.SubJobName;
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "Paste-JobParameter {0}: {1}", new object[] { Name, ex.ToString() });
            }
        }

        #endregion

        #region IMalJobParameter Implementation

        /// <summary>
        /// Stored as int; the getter falls back to INTEGER when nothing is stored. Setting it here
        /// changes no type, value or length, which only DataCategoryUi adjusts.
        /// </summary>
        public DataCategory DataCategory
        {
            get
            {
                return (DataCategory)GetValue(PARAMETER_DATA_CATEGORY, DataCategory.INTEGER);
            }
            set
            {
                if (value == DataCategory)
                    return;

                SetOrAddValue(PARAMETER_DATA_CATEGORY, (int)value);
                FireNodeChange(ConfigurationActions.RtInit);
            }
        }

        /// <summary>
        /// Falls back to INT16 when unset, so an unset parameter reads as INTEGER/INT16 while its
        /// Value is still null.
        /// </summary>
        public DataType DataType
        {
            get
            {
                return (DataType)GetValue(PARAMETER_DATA_TYPE, DataType.INT16);
            }
            set
            {
                if (value == DataType)
                    return;

                SetOrAddValue(PARAMETER_DATA_TYPE, (int)value);
                FireNodeChange(ConfigurationActions.RtInit);
            }
        }

        /// <summary>
        /// Byte-sized, so lengths range 0–255; wider inputs go through LengthInByteStreamLong,
        /// which rejects values above 255.
        /// </summary>
        public byte LengthInByteStream
        {
            get
            {
                return (byte)GetValue(PARAMETER_LENGTH_IN_BYTE_STREAM, defaultLengthInByteStream);
            }
            set
            {
                if (value == LengthInByteStream)
                    return;

                SetOrAddValue(PARAMETER_LENGTH_IN_BYTE_STREAM, value);
                FireNodeChange(ConfigurationActions.RtInit);
            }
        }

        /// <summary>
        /// Byte position of this parameter in the job's byte stream; AdaptByteStreamSettings of an
        /// earlier sibling rewrites it when that sibling's length changes.
        /// </summary>
        public byte OffsetInByteStream
        {
            get
            {
                return (byte)GetValue(PARAMETER_OFFSET_IN_BYTE_STREAM, defaultOffsetInByteStream);
            }
            set
            {
                if (value == OffsetInByteStream)
                    return;

                SetOrAddValue(PARAMETER_OFFSET_IN_BYTE_STREAM, value);
                FireNodeChange(ConfigurationActions.RtInit);
            }
        }

        /// <summary>
        /// Both limits default to 0.0 and are stored independently of each other and of Value.
        /// </summary>
        public double MinValue
        {
            get
            {
                return (double)GetValue(PARAMETER_MIN_VALUE, 0.0);
            }
            set
            {
                if (value == MinValue)
                    return;

                SetOrAddValue(PARAMETER_MIN_VALUE, value);
                FireNodeChange(ConfigurationActions.RtInit);
            }
        }

        public double MaxValue
        {
            get
            {
                return (double)GetValue(PARAMETER_MAX_VALUE, 0.0);
            }
            set
            {
                if (value == MaxValue)
                    return;

                SetOrAddValue(PARAMETER_MAX_VALUE, value);
                FireNodeChange(ConfigurationActions.RtInit);
            }
        }

        /// <summary>
        /// Routes through the Value setter, so the change fires but LengthInByteStream and sibling
        /// offsets stay as they are, unlike assigning through ValueUi.
        /// </summary>
        public void SetParamValue(byte[] byteValues)
        {
            Value = byteValues;
        }

        /// <summary>
        /// Null when unset. The equality check compares array references, so assigning a new array
        /// with identical bytes still stores it and fires the change.
        /// </summary>
        public byte[] Value
        {
            get
            {
                return (byte[])GetValue(PARAMETER_VALUE, null);
            }
            set
            {
                if (value == Value)
                    return;

                SetOrAddValue(PARAMETER_VALUE, value);
                FireNodeChange(ConfigurationActions.RtInit);
            }
        }

        /// <summary>
        /// Defaults to an empty string; string comparison is by content, so setting the same name
        /// again does nothing.
        /// </summary>
        public String SubJobName
        {
            get
            {
                return (String)GetValue(PARAMETER_SUB_JOB_NAME, string.Empty);
            }
            set
            {
                if (value == SubJobName)
                    return;

                SetOrAddValue(PARAMETER_SUB_JOB_NAME, value);
                FireNodeChange(ConfigurationActions.RtInit);
            }
        }

        public override Dictionary<string, string> KnownProperties
        {
            get { return null; }
        }

        #endregion

        #region ScriptCode

        /// <summary>
        /// Parameters add nothing to generated script code; both script overrides return an empty
        /// string.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            return string.Empty;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }
        #endregion

        #region PropertySets

        /// <summary>
        /// Builds the shared property set lazily: one Diagnostics group with eight entries,
        /// initialised once and then returned to every caller.
        /// </summary>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            if (null == jobSequencePropertySet)
            {
                jobSequencePropertySet = new IpeMotionNodePropertySet("DiagnosticJobParameter");
                IpeMotionNodePropertyGroup generalGroup = new IpeMotionNodePropertyGroup(Resources.GROUP_DIAGNOSTICS, Resources.GROUP_DIAGNOSTICS);
                
                
                // Only the DataCategory and Value entries pass a second name different from the
                // first, namely the DataCategoryUi and ValueUi wrappers defined below.
                generalGroup.AddNode(new IpeMotionNodePropertySetable("DataCategory", "DataCategoryUi", Resources.PROPERTY_DATA_CATEGORY, Resources.PROPERTY_DESCRIPTION_DATA_CATEGORY));
                generalGroup.AddNode(new IpeMotionNodePropertySetable("DataType", "DataType", Resources.PROPERTY_DATA_TYPE, Resources.PROPERTY_DESCRIPTION_DATA_TYPE));
                generalGroup.AddNode(new IpeMotionNodePropertySetable("Value", "ValueUi", Resources.PROPERTY_VALUE, Resources.PROPERTY_DESCRIPTION_VALUE));
                generalGroup.AddNode(new IpeMotionNodePropertySetable("MinValue", "MinValue", Resources.PROPERTY_VALUE_MIN, Resources.PROPERTY_DESCRIPTION_VALUE_MIN));
                generalGroup.AddNode(new IpeMotionNodePropertySetable("MaxValue", "MaxValue", Resources.PROPERTY_VALUE_MAX, Resources.PROPERTY_DESCRIPTION_VALUE_MAX));
                generalGroup.AddNode(new IpeMotionNodePropertySetable("LengthInByteStream", "LengthInByteStream", Resources.PROPERTY_LENGTH, Resources.PROPERTY_DESCRIPTION_LENGTH));
                generalGroup.AddNode(new IpeMotionNodePropertySetable("OffsetInByteStream", "OffsetInByteStream", Resources.PROPERTY_OFFSET, Resources.PROPERTY_DESCRIPTION_OFFSET));
                generalGroup.AddNode(new IpeMotionNodePropertySetable("SubJobName", "SubJobName", Resources.PROPERTY_SUB_JOB_NAME, Resources.PROPERTY_DESCRIPTION_SUB_JOB_NAME));
                
                jobSequencePropertySet.AddGroup(generalGroup);
                jobSequencePropertySet.Init();
            }
            return jobSequencePropertySet;
        }

        /// <summary>
        /// Changing the category here also brings DataType, Value and LengthInByteStream into line
        /// with it. Example: INTEGER/INT32 with length 4 switched to FLOAT becomes FLOAT64 with
        /// eight zero bytes and length 8, and the offset of every later parameter in the job grows
        /// by 4.
        /// </summary>
        public DataCategory DataCategoryUi 
        { 
            get 
            {
                return DataCategory;
            }

            set
            {
                // Setting the same category again returns before anything is adjusted.
                if (value == DataCategory)
                    return;

                // The category is stored before the type is adjusted, so each step fires its own
                // RtInit change in the order category, type, value, length.
                DataCategory = value;
                byte oldLenght = LengthInByteStream;
                byte newLenght = oldLenght;
                switch (value)
                {
                    case DataCategory.INTEGER:
                        // A type already reported as integer is kept with its value and length;
                        // only a non-integer type is replaced by U_INT8 with a zero value and
                        // length 1.
                        if (!DataType.IsInteger())
                        {
                            DataType = DataType.U_INT8;
                            // Two bytes are written although the length becomes 1 for U_INT8; the
                            // length setting, not the array size, is what is recorded here.
                            Value = BitConverter.GetBytes((Int16)0);
                            newLenght = 1;
                        }
                        break;
                    // A float type is likewise kept; anything else becomes FLOAT64 with eight zero
                    // bytes and length 8.
                    case DataCategory.FLOAT:
                        if (!DataType.IsFloat())
                        {
                            DataType = DataType.FLOAT64;
                            Value = BitConverter.GetBytes((Double)0);
                            newLenght = 8;
                        }
                        break;
                    case DataCategory.STRING:
                        // Strings accept one-byte (U_INT8) or two-byte (U_INT16) characters,
                        // matching ByteArrayStringToString; any other type falls back to U_INT8.
                        if (DataType != DataType.U_INT8 && DataType != DataType.U_INT16)
                        {
                            DataType = DataType.U_INT8;
                            // For STRING, BLOCK and BINARY the current value is kept
                            // and only its length is taken; a value above 255 bytes wraps in the
                            // byte cast, and a null Value throws here.
                            newLenght = (byte)Value.Length;
                        }
                        break;
                    case DataCategory.BLOCK:
                        // BLOCK forces the BLOCK type and takes the current value's length.
                        if (DataType != DataType.BLOCK)
                        {
                            DataType = DataType.BLOCK;
                            newLenght = (byte)Value.Length;
                        }
                        break;
                    case DataCategory.BINARY:
                        // BINARY keeps any integer type, otherwise switches to U_INT8 with the
                        // current value's length.
                        if (!DataType.IsInteger())
                        {
                            DataType = DataType.U_INT8;
                            newLenght = (byte)Value.Length;
                        }
                        break;
                    // Other categories only store the category itself.
                    default:
                        break;
                }

                // Sibling offsets move only when the length really changed; a category switch that
                // keeps the old length leaves the stream layout alone.
                if (oldLenght != newLenght)
                {
                    LengthInByteStream = newLenght;
                    AdaptByteStreamSettings(oldLenght, newLenght);
                }
            }
        }

        /// <summary>
        /// Shows Value as text formatted for the current category and type, and parses text back
        /// into bytes for them.
        /// </summary>
        public string ValueUi
        {
            get 
            { 
                return ByteArrayToString(Value, DataCategory, DataType); 
            }
            
            set 
            { 
                // Exceptions from the Parse calls propagate before Value is assigned, leaving it
                // unchanged; for STRING/U_INT8 the text "AB" becomes the bytes 65, 66, 0 and so a
                // length of 3.
                Value = ByteArrayFromString(value, DataCategory, DataType);
                byte newLenght = (byte)Value.Length;
                // The old length is read from LengthInByteStream as the call's argument before the
                // property is overwritten; reversing the two steps would pass equal sizes and
                // shift nothing.
                if(LengthInByteStream != newLenght)
                {
                    AdaptByteStreamSettings(LengthInByteStream,newLenght);
                    LengthInByteStream = newLenght;
                }
            }
        }

        /// <summary>
        /// Änderung der Byte-Stream Einstellungen. 
        /// Alle folgenden Parameter im Job müssen im Offset an die geänderte Länge angepasst werden.
        /// </summary>
        /// <param name="sizeOld">bisherige Größe des Byte-Streams</param>
        /// <param name="sizeNew">neue Größe des Byte-Streams</param>
        public void AdaptByteStreamSettings(byte sizeOld, byte sizeNew)
        {
            // Equal sizes, a parameter without a DiagnosticJob parent, or one not found in that
            // parent's parameter list leave all offsets unchanged.
            if (sizeOld == sizeNew)
                return;

            DiagnosticJob parentDiagnosticJob = parent as DiagnosticJob;
            if (null == parentDiagnosticJob)
                return;

            IParamObjectList children = parentDiagnosticJob.GetChildListWithType(typeof(DiagnosticJobParameter), false);
            int posOwn = children.IndexOf(this);
            if(posOwn < 0)
                return;

            // Only parameters after this one in the parent's list move, each by the size
            // difference; growing from 4 to 8 bytes turns later offsets 4 and 6 into 8 and 10. The
            // byte arithmetic wraps outside 0–255 in an unchecked context, and each offset setter
            // fires its own RtInit change.
            for (int pos = posOwn + 1; pos < children.Count; pos++)
            {
                DiagnosticJobParameter nextParameter = (DiagnosticJobParameter)children[pos];
                if (sizeOld > sizeNew)
                    nextParameter.OffsetInByteStream -= (byte)(sizeOld - sizeNew);
                else
                    nextParameter.OffsetInByteStream += (byte)(sizeNew - sizeOld);
            }
        }

        /// <summary>
        /// Picks the formatter by category; BLOCK, BINARY and any other category are shown through
        /// MalDataType.ByteArrayToString without looking at the type.
        /// </summary>
        public static string ByteArrayToString(byte[] byteArray, DataCategory dataCategory, DataType dataType)
        {
            switch (dataCategory)
            {
                case DataCategory.INTEGER:
                    return ByteArrayIntegerToString(byteArray, dataType);
                case DataCategory.FLOAT:
                    return ByteArrayFloatToString(byteArray, dataType);
                case DataCategory.STRING:
                    return ByteArrayStringToString(byteArray, dataType);
                default:
                    return MalDataType.ByteArrayToString(byteArray);
            }
        }

        /// <summary>
        /// Reads the number from the start of the array in BitConverter's machine byte order; INT16
        /// bytes 0xFE, 0xFF give -2 on a little-endian machine. Non-integer types give an empty
        /// string, and an array shorter than the type throws.
        /// </summary>
        public static string ByteArrayIntegerToString(byte[] byteArray, DataType dataType)
        {
            string retval = string.Empty;
            switch (dataType)
            {
                case DataType.INT8:
                    retval = ((sbyte)byteArray[0]).ToString();
                    break;
                case DataType.U_INT8:
                    retval = byteArray[0].ToString();
                    break;
                case DataType.INT16:
                    retval = BitConverter.ToInt16(byteArray, 0).ToString();
                    break;
                case DataType.U_INT16:
                    retval = BitConverter.ToUInt16(byteArray, 0).ToString();
                    break;
                case DataType.INT32:
                    retval = BitConverter.ToInt32(byteArray, 0).ToString();
                    break;
                case DataType.U_INT32:
                    retval = BitConverter.ToUInt32(byteArray, 0).ToString();
                    break;
                case DataType.INT64:
                    retval = BitConverter.ToInt64(byteArray, 0).ToString();
                    break;
                case DataType.U_INT64:
                    retval = BitConverter.ToUInt64(byteArray, 0).ToString();
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Same scheme for FLOAT32 and FLOAT64; ToString uses the current culture, so the decimal
        /// separator follows it.
        /// </summary>
        public static string ByteArrayFloatToString(byte[] byteArray, DataType dataType)
        {
            string retval = string.Empty;
            switch (dataType)
            {
                case DataType.FLOAT32:
                    retval = BitConverter.ToSingle(byteArray, 0).ToString();
                    break;
                case DataType.FLOAT64:
                    retval = BitConverter.ToDouble(byteArray, 0).ToString();
                    break;
            }
            return retval;
        }

        /// <summary>
        /// U_INT8 maps each byte to the char of that code and U_INT16 each byte pair, so the bytes
        /// 65, 66, 0 read back as "AB" followed by a '\0' character.
        /// </summary>
        public static string ByteArrayStringToString(byte[] byteArray, DataType dataType)
        {
            string retval = string.Empty;
            switch (dataType)
            {
                case DataType.U_INT8:
                    foreach(byte ch in byteArray)
                        retval += (char)ch;
                    break;
                case DataType.U_INT16:
                    // An odd byte count throws at the last position, since ToUInt16 needs two
                    // bytes starting at pos.
                    for(int pos = 0; pos < byteArray.Length; pos += 2)
                    {
                        char ch = (char)BitConverter.ToUInt16(byteArray, pos);
                        retval += ch;
                    }
                    break;
                case DataType.INT8:
                default:
                    retval = MalDataType.ByteArrayToString(byteArray);
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Inverse of ByteArrayToString with the same category dispatch; in ValueUi the resulting
        /// array length becomes the parameter's length.
        /// </summary>
        public static  byte[] ByteArrayFromString(string stringValue, DataCategory dataCategory, DataType dataType)
        {
            switch (dataCategory)
            {
                case DataCategory.INTEGER:
                    return ByteArrayIntegerFromString(stringValue, dataType);
                case DataCategory.FLOAT:
                    return ByteArrayFloatFromString(stringValue, dataType);
                case DataCategory.STRING:
                    return ByteArrayStringFromString(stringValue, dataType);
                default:
                    return MalDataType.ByteArrayFromString(stringValue);
            }
        }

        /// <summary>
        /// Parse uses the current culture and throws FormatException or OverflowException for bad
        /// or out-of-range text, such as "300" for U_INT8. Non-integer types return an empty array,
        /// which sets the length to 0.
        /// </summary>
        public static byte[] ByteArrayIntegerFromString(string stringValue, DataType dataType)
        {
            byte[] retval = new byte[]{};
            switch (dataType)
            {
                case DataType.INT8:
                    // The signed value is stored as its two's-complement byte, so "-1" becomes
                    // 0xFF.
                    sbyte vi8 = sbyte.Parse(stringValue);
                    retval = new byte[1];
                    retval[0] = (byte)vi8;
                    break;
                case DataType.U_INT8:
                    retval = new byte[1];
                    retval[0] = byte.Parse(stringValue);
                    break;
                case DataType.INT16:
                    short vi16 = short.Parse(stringValue);
                    retval = BitConverter.GetBytes(vi16);
                    break;
                case DataType.U_INT16:
                    ushort vu16 = ushort.Parse(stringValue);
                    retval = BitConverter.GetBytes(vu16);
                    break;
                case DataType.INT32:
                    int vi32 = int.Parse(stringValue);
                    retval = BitConverter.GetBytes(vi32);
                    break;
                case DataType.U_INT32:
                    uint vu32 = uint.Parse(stringValue);
                    retval = BitConverter.GetBytes(vu32);
                    break;
                case DataType.INT64:
                    long vi64 = long.Parse(stringValue);
                    retval = BitConverter.GetBytes(vi64);
                    break;
                case DataType.U_INT64:
                    ulong vu64 = ulong.Parse(stringValue);
                    retval = BitConverter.GetBytes(vu64);
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Float text is parsed with the current culture's decimal separator; FLOAT32 yields 4
        /// bytes, FLOAT64 yields 8.
        /// </summary>
        public static byte[] ByteArrayFloatFromString(string stringValue, DataType dataType)
        {
            byte[] retval = new byte[] { };
            switch (dataType)
            {
                case DataType.FLOAT32:
                    float vf32 = float.Parse(stringValue);
                    retval = BitConverter.GetBytes(vf32);
                    break;
                case DataType.FLOAT64:
                    double vf64 = double.Parse(stringValue);
                    retval = BitConverter.GetBytes(vf64);
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Writes each character followed by a zero terminator; types other than U_INT8 and U_INT16
        /// return an empty array, and a null string throws on Length.
        /// </summary>
        public static byte[] ByteArrayStringFromString(string stringValue, DataType dataType)
        {
            byte[] retval = new byte[] { };
            int pos = 0;
            switch (dataType)
            {
                case DataType.U_INT8:
                    retval = new byte[stringValue.Length+1];
                    foreach (char x in stringValue)
                        retval[pos++] = (byte)x;
                    retval[pos] = 0;
                    break;
                case DataType.U_INT16:
                    // Two bytes per char in BitConverter order plus a two-byte terminator, so "AB"
                    // gives 6 bytes.
                    retval = new byte[stringValue.Length *2 +2];
                    foreach (char y in stringValue)
                    {
                        byte[] b = BitConverter.GetBytes(y);
                        retval[pos++] = b[0];
                        retval[pos++] = b[1];
                    }
                    retval[pos++] = 0;
                    retval[pos] = 0;
                    break;
            }
            return retval;
        }
        #endregion

        /// <summary>
        /// Written without an equality check or RtInit notification, unlike the diagnostic
        /// properties above; ReadOnly behaves the same way.
        /// </summary>
        public string JobParameterKey
        {
            get { return (string)GetValue("jobParameterKey", string.Empty); }
            set { SetOrAddValue("jobParameterKey", value); }
        }

        public bool ReadOnly
        {
            get { return (bool)GetValue("readOnly", false); }
            set { SetOrAddValue("readOnly", value); }
        }

        /// <summary>
        /// Wide views of the byte-sized length and offset; the checked cast throws
        /// OverflowException for values above 255, such as 256, instead of wrapping.
        /// </summary>
        public uint LengthInByteStreamLong
        {
            get { return LengthInByteStream; }
            set { LengthInByteStream = checked((byte)value); }
        }

        public uint OffsetInByteStreamLong
        {
            get { return OffsetInByteStream; }
            set { OffsetInByteStream = checked((byte)value); }
        }
    }
}
