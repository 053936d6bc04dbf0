/*
 * Builds an editable copy of a diagnostic job for the import preview, together with its parameters
 * and its positive and negative responses. The copy constructors wrap each parameter and response
 * in the imported class of the same kind and set its Parent to the new owner. Once the job itself
 * sits under a sequence, the chain job, sequence, diagnostic unit, protocol, ECU is walked through
 * Parent to produce the sequence, protocol and ECU names. GetByteStream lays the job parameters
 * out into one byte array by offset and length. Response parameters build on ImportedSignal and
 * carry the same string-encoding settings as job parameters.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using Math = System.Math;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Repräsentiert einen Diagnosejob
    /// </summary>
    public class ImportedDiagnosticJob : ImportedParamObject, IImportedDiagnosticJob
    {
        #region Konstruktoren

        /// <inheritdoc />
        public ImportedDiagnosticJob()
        {
        }

        /// <inheritdoc />
        public ImportedDiagnosticJob(IDiagnosticJob src, bool withChilds)
        {
            // Header fields are copied first and do not depend on withChilds.
            Active = src.Active;
            Comment = src.Comment;
            Name = src.Name;

            JobKey = src.JobKey;
            Mode = src.Mode;
            JobType = src.JobType;
            JobIdent = src.JobIdent;
            JobRequestRate = src.JobRequestRate;

            // DTC DOPs are added as the same objects the source enumerates, not wrapped, and
            // unlike parameters they get no Parent.
            foreach (var dtcDop in src.DtcDops)
            {
                AddDtcDop(dtcDop);
            }

            // Functional classes exist only on ODX jobs; the list is cleared first so the source's
            // classes replace, rather than extend, any existing entries.
            if (src is IOdxDiagnosticJob)
            {
                var odxSrc = (IOdxDiagnosticJob) src;
                if (FunctionalClasses != null)
                {
                    FunctionalClasses.Clear();
                    foreach (var functionalClass in odxSrc.FunctionalClasses)
                    {
                        FunctionalClasses.Add(functionalClass);
                    }
                }
            }

            // Without children the copy ends here, leaving the parameter and response lists empty.
            if (!withChilds)
                return;

            // AddParameter sets each wrapped parameter's Parent to this job.
            foreach (var parameter in src.ParameterList)
            {
                // wir müssen die Klasse des importierten Jobparameters verwenden, 
                // da nur diese bei der Importvorschau verarbeitet werden kann
                AddParameter(new ImportedDiagnosticJobParameter(parameter));
            }

            // Responses are copied with withChilds true, so their parameters are wrapped as well;
            // a null or empty response list is skipped.
            if (src.PositiveResponseList != null && src.PositiveResponseList.Count > 0)
            {
                foreach (var responseMessage in src.PositiveResponseList)
                {
                    AddPositiveResponse(new ImportedDiagnosticPositiveResponse(responseMessage, true));
                }
            }

            if (src.NegativeResponseList != null && src.NegativeResponseList.Count > 0)
            {
                foreach (var responseMessage in src.NegativeResponseList)
                {
                    AddNegativeResponse(new ImportedDiagnosticNegativeResponse(responseMessage, true));
                }
            }
        }

        #endregion

        private bool active;
        private string comment;
        private int insOrder;
        private JobMode mode;
        private short jobType;
        private ushort jobIdent;
        private uint requestRate;

        /// <summary>
        /// Buffer rebuilt and returned by each GetByteStream call.
        /// </summary>
        private byte[] paramValue = new byte[] { };

        /// <summary>
        /// Parameters use the generic collection, whose Delete clears Parent; responses and DTC
        /// DOPs use plain lists.
        /// </summary>
        private readonly IGenericParamObjectCollection<IDiagnosticJobParameter> jobParameterList 
            = new GenericImportedParamObjectCollection<IDiagnosticJobParameter>();

        private readonly IList<IDtcDop> dtcDops = new List<IDtcDop>();
        private readonly IList<IDiagnosticPositiveResponse> positiveResponseList = new List<IDiagnosticPositiveResponse>();
        private readonly IList<IDiagnosticNegativeResponse> negativeResponseList = new List<IDiagnosticNegativeResponse>();

        /// <summary>
        /// Filled only from ODX sources and read through FunctionalClasses and FunctionalClass.
        /// </summary>
        private readonly IList<string> functionalClasses = new List<string>();

        /// <summary>
        /// Fügt einen Parameter zum Job hinzu
        /// </summary>
        /// <param name="jobParameter">der Parameter</param>
        public void AddParameter(IDiagnosticJobParameter jobParameter)
        {
            // Parent is set after insertion so the parameter can reach this job.
            jobParameterList.Add(jobParameter);
            jobParameter.Parent = this;
        } 

        /// <summary>
        /// Entfernt einen Parameter aus dem Job
        /// </summary>
        /// <param name="jobParameter">der Parameter</param>
        public void RemoveParameter(IDiagnosticJobParameter jobParameter)
        {
            // Parent is cleared here because the collection's Remove does not touch it.
            jobParameter.Parent = null;
            jobParameterList.Remove(jobParameter);
        }

        /// <summary>
        /// Erzeugt aus den Parametern des Diagnostics-jobs ein komplettes Bytearray.
        /// Dabei müssen die Parameter jeweils ihre Offsets und Längen definiert haben.
        /// Als Länge des Diagnostics-jobs wird die längste Länge aller Parameter angenommen.
        /// Additionen, wie z.B. Slaveadresse sind schon in den Parametern enthalten.
        /// Falls ein Parameter bisher noch keine Daten-Bytes hat, wird an den entsprechenden Stellen Null eingetragen.
        /// </summary>
        /// <returns>Der Inhalt des Bytearrays, das die Parameter des Jobs in richtiger Reihenfolge enthält.</returns>
        public byte[] GetByteStream()
        {
            // First pass: the stream is as long as the furthest parameter end. Example: parameters
            // at offset 0 length 2 and at offset 2 length 3 give max(2, 5) = 5 bytes.
            uint streamLength = 0;

            foreach (var jobParameter in ParameterList)
            {
                streamLength = Math.Max(streamLength, jobParameter.OffsetInByteStreamLong + jobParameter.LengthInByteStreamLong);
            }

            // A fresh zeroed array, so bytes not covered by any parameter value stay 0.
            paramValue = new byte[streamLength];

            foreach (var jobParameter in ParameterList)
            {
                // A parameter without a value leaves its range at zero.
                if (jobParameter.Value != null)
                {
                    // streamLength is reused as the copy count: at most the declared length, fewer
                    // if the value is shorter. A 3-byte value in a 2-byte slot copies 2 bytes; a
                    // 1-byte value in a 3-byte slot copies 1 and leaves 2 zeros. Overlapping
                    // parameters are written in list order, so later ones overwrite earlier bytes.
                    streamLength = Math.Min((uint)jobParameter.Value.Length, jobParameter.LengthInByteStreamLong);
                    for (int j = 0; j < streamLength; j++)
                    {
                        paramValue[j + jobParameter.OffsetInByteStreamLong] = jobParameter.Value[j];
                    }
                }
            }


            // The returned array is also held in paramValue and is replaced by the next call.
            return paramValue;
        }

        #region IImportedDiagnosticJob Members

        /// <inheritdoc />
        public bool Active
        {
            // Shares its backing field with Selected.
            get { return this.active; }
            set { this.active = value; }
        }

        /// <inheritdoc />
        public string Comment
        {
            get { return this.comment; }
            set { this.comment = value; }
        }

        /// <inheritdoc />
        public int InsOrder
        {
            get { return this.insOrder; }
            set { this.insOrder = value; }
        }

        /// <inheritdoc />
        public JobMode Mode
        {
            get { return this.mode; }
            set { this.mode = value; }
        }

        /// <inheritdoc />
        public short JobType
        {
            get { return this.jobType; }
            set { this.jobType = value; }
        }

        /// <inheritdoc />
        public ushort JobIdent
        {
            get { return this.jobIdent; }
            set { this.jobIdent = value; }
        }

        /// <inheritdoc />
        public uint JobRequestRate
        {
            get { return this.requestRate; }
            set { this.requestRate = value; }
        }

        /// <inheritdoc />
        public IGenericParamObjectCollection<IDiagnosticJobParameter> ParameterList
        {
            get { return this.jobParameterList; }
            // Assignments are ignored; the list instance stays the same and changes only through
            // AddParameter, RemoveParameter or its own members.
            set { }
        }

        /// <inheritdoc />
        public void AddPositiveResponse(IDiagnosticPositiveResponse responseMessage)
        {
            this.positiveResponseList.Add(responseMessage);
            // Parent links the response back to this job.
            responseMessage.Parent = this;
        }

        /// <inheritdoc />
        public void RemovePositiveResponse(IDiagnosticPositiveResponse responseMessage)
        {
            // Parent is cleared before removal so a detached response no longer points here.
            responseMessage.Parent = null;
            this.positiveResponseList.Remove(responseMessage);
        }

        /// <inheritdoc />
        public IList<IDiagnosticPositiveResponse> PositiveResponseList
        {
            get { return this.positiveResponseList; }
            // Assignments are ignored; the list instance never changes.
            set { }
        }

        /// <inheritdoc />
        public void AddNegativeResponse(IDiagnosticNegativeResponse responseMessage)
        {
            this.negativeResponseList.Add(responseMessage);
            responseMessage.Parent = this;
        }

        /// <inheritdoc />
        public void RemoveNegativeResponse(IDiagnosticNegativeResponse responseMessage)
        {
            responseMessage.Parent = null;
            this.negativeResponseList.Remove(responseMessage);
        }

        /// <inheritdoc />
        public IList<IDiagnosticNegativeResponse> NegativeResponseList
        {
            get { return this.negativeResponseList; }
            set { }
        }

        /// <inheritdoc />
        public IDiagnosticJobSequence JobSequence => (IDiagnosticJobSequence)Parent;

        /// <summary>
        /// Each step casts Parent to the expected type. A job outside a full sequence, unit,
        /// protocol, ECU tree throws InvalidCastException for a wrong type, or
        /// NullReferenceException once a Parent along the way is null.
        /// </summary>
        private ImportedDiagnosticUnit DiagnosticUnit => (ImportedDiagnosticUnit) JobSequence.Parent;

        /// <inheritdoc />
        public IImportedProtocol Protocol => (IImportedProtocol) DiagnosticUnit.Parent;

        /// <summary>
        /// EcuName needs all four Parent links set.
        /// </summary>
        private ImportedEcu Ecu => (ImportedEcu) Protocol.Parent;

        /// <inheritdoc />
        public string JobName => Name;

        /// <inheritdoc />
        public string JobKey { get; set; }

        /// <inheritdoc />
        public string JobSequenceName => JobSequence.Name;

        /// <inheritdoc />
        public string ProtocolName => Protocol.Name;

        /// <inheritdoc />
        public string EcuName => Ecu.Name;

        /// <inheritdoc />
        public bool Selected
        {
            // Same field as Active, so selecting a job in the preview activates it and the other
            // way round.
            get { return this.active; }
            set { this.active = value; }
        }

        /// <inheritdoc />
        public IList<string> FunctionalClasses => this.functionalClasses;

        /// <inheritdoc />
        public string FunctionalClass
        {
            get
            {
                // Only a single functional class yields a value: one entry A gives A, while no
                // entries or the two entries A and B give an empty string.
                if (this.FunctionalClasses.Count != 1)
                    return string.Empty;
                return this.FunctionalClasses[0];
            }
        }

        /// <inheritdoc />
        public IList<IDtcDop> DtcDops => this.dtcDops;

        /// <inheritdoc />
        public void ClearDtcDops()
        {
            // Clears only this job's list; the DTC DOP objects themselves are not changed.
            this.dtcDops.Clear();
        }

        /// <inheritdoc />
        public void AddDtcDop(IDtcDop dtcDop)
        {
            this.dtcDops.Add(dtcDop);
        }

        #endregion
    }

    /// <summary>
    /// Implementiert einen Diagnosejobparameter
    /// </summary>
    public class ImportedDiagnosticJobParameter : ImportedParamObject, IDiagnosticJobParameter
        , IOdxDiagnosticParam
        , IDiagnosticStringParameter
         
    {
        #region Konstruktoren

        /// <inheritdoc />
        public ImportedDiagnosticJobParameter()
        {
        }

        /// <inheritdoc />
        public ImportedDiagnosticJobParameter(IDiagnosticJobParameter src)
        {
            // Fields shared by every IDiagnosticJobParameter are copied directly; ODX layout
            // properties such as BitLength, ByteOrder or VTab are not copied and keep their
            // defaults.
            Comment = src.Comment;
            DataCategory = src.DataCategory;
            Name = src.Name;
            JobParameterKey = src.JobParameterKey;
            DataType = src.DataType;
            LengthInByteStreamLong = src.LengthInByteStreamLong;
            MinValue = src.MinValue;
            MaxValue = src.MaxValue;
            OffsetInByteStreamLong = src.OffsetInByteStreamLong;
            Value = src.Value;
            SubJobName = src.SubJobName;

            // Semantic and the string settings exist only on this class, so for any other source
            // src2 is null and defaults apply: semantic ID, raw byte array, no length info, no
            // termination, and min and max string length both equal to the byte length. A 4-byte
            // parameter from another class gets StringMinLength and StringMaxLength of 4.
            var src2 = src as ImportedDiagnosticJobParameter;
            Semantic = src2?.Semantic ?? OdxParamSemantic.ID;
            // Replaces the default of true with the source's flag.
            ReadOnly = src.ReadOnly;

            StringEncoding = src2?.StringEncoding ?? StringEncodingType.ByteArray;
            StringLengthInfo = src2?.StringLengthInfo ?? StringLengthInfoType.None;
            StringTermination = src2?.StringTermination ?? StringTerminationType.None;
            StringMinLength = src2?.StringMinLength ?? src.LengthInByteStreamLong;
            StringMaxLength = src2?.StringMaxLength ?? src.LengthInByteStreamLong;
        }

        #endregion

        private string comment;
        private DataCategory category;
        private DataType dataType;
        /// <summary>
        /// Backs both LengthInByteStream and LengthInByteStreamLong.
        /// </summary>
        private uint lengthInByteStream;
        private double maxValue;
        private double minValue;
        /// <summary>
        /// Backs both OffsetInByteStream and OffsetInByteStreamLong.
        /// </summary>
        private uint offsetInByteStream;
        private string subJobName;
        private OdxParamSemantic semantic;

      

        /// <summary>
        /// Written by both the Value setter and SetParamValue.
        /// </summary>
        private byte[] paramValue = new byte[] { };

        /// <summary>
        /// Setzt den Wert der Payload. Die Methode erlaubt es für den ReadOnly-Modus die Payload zu ändern.
        /// </summary>
        /// <param name="val">Der neue Wert der Payload.</param>
        public void SetParamValue(byte[] val)
        {
            // Neither this method nor the Value setter checks ReadOnly; both replace the same
            // array reference.
            this.paramValue = val;
        }

        /// <inheritdoc />
        public string JobParameterKey { get; set; }
        
        /// <inheritdoc />
        public string Comment
        {
            get { return this.comment; }
            set { this.comment = value; }
        }

        /// <inheritdoc />
        public DataCategory DataCategory
        {
            get { return this.category; }
            set { this.category = value; }
        }

        /// <inheritdoc />
        public DataType DataType
        {
            get { return this.dataType; }
            set { this.dataType = value; }
        }

        /// <inheritdoc />
        public byte LengthInByteStream
        {
            // The byte view keeps only the low 8 bits: a length of 300 stored through
            // LengthInByteStreamLong reads back as 44 here.
            get { return (byte)this.lengthInByteStream; }
            // Writing through the byte view stores the value in the shared uint field without
            // loss.
            set { this.lengthInByteStream = value; }
        }

        /// <inheritdoc />
        public double MaxValue
        {
            get { return this.maxValue; }
            set { this.maxValue = value; }
        }

        /// <inheritdoc />
        public double MinValue
        {
            get { return this.minValue; }
            set { this.minValue = value; }
        }

        /// <inheritdoc />
        public byte OffsetInByteStream
        {
            // Same truncation as LengthInByteStream: an offset of 256 reads back as 0.
            get { return (byte)this.offsetInByteStream; }
            set { this.offsetInByteStream = value; }
        }

        /// <inheritdoc />
        public byte[] Value
        {
            get { return this.paramValue; }
            set { this.paramValue = value; }
        }

        /// <inheritdoc />
        public string SubJobName
        {
            get { return this.subJobName; }
            set { this.subJobName = value; }
        }

        /// <inheritdoc />
        public uint LengthInByteStreamLong
        {
            get { return this.lengthInByteStream; }
            set { this.lengthInByteStream = value; }
        }

        /// <inheritdoc />
        public uint OffsetInByteStreamLong
        {
            get { return this.offsetInByteStream; }
            set { this.offsetInByteStream = value; }
        }

        /// <inheritdoc />
        public OdxParamSemantic Semantic
        {
            get { return this.semantic; }
            set { this.semantic = value; }
        }

        /// <inheritdoc />
        public bool ReadOnly { get; set; } = true;

        /// <inheritdoc />
        public bool Active { get; set; }

        /// <inheritdoc />
        public uint BitLength { get; set; }

        /// <inheritdoc />
        public byte BitPosition { get; set; }

        /// <inheritdoc />
        public uint ByteCount { get; set; }

        /// <inheritdoc />
        public ByteOrder ByteOrder { get; set; }

        /// <inheritdoc />
        public uint BytePosition { get; set; }

        /// <inheritdoc />
        public IDtcDop DtcDop { get; set; }

        /// <inheritdoc />
        public double Factor { get; set; }

        /// <inheritdoc />
        public uint MultiplexerBitCount { get; set; }

        /// <inheritdoc />
        public byte MultiplexerBitPosition { get; set; }

        /// <inheritdoc />
        public uint MultiplexerBytePos { get; set; }

        /// <inheritdoc />
        public uint? MultiplexerValue { get; set; }

        /// <inheritdoc />
        public double Offset { get; set; }

        /// <inheritdoc />
        public OdxParameterType ParameterType { get; set; }

        /// <inheritdoc />
        public string ParamKey { get; set; }

        /// <inheritdoc />
        public string Unit { get; set; }

        /// <inheritdoc />
        public IList<VTabRangeEntryImporter> VTab { get; set; }

        /// <inheritdoc />
        public string VTabIdentifier { get; set; }

        /// <inheritdoc />
        public StringEncodingType StringEncoding { get; set; }

        /// <inheritdoc />
        public StringLengthInfoType StringLengthInfo { get; set; }

        /// <inheritdoc />
        public StringTerminationType StringTermination { get; set; }

        /// <inheritdoc />
        public uint StringMinLength { get; set; }

        /// <inheritdoc />
        public uint StringMaxLength { get; set; }
    }

    /// <summary>
    /// Repräsentiert eine Diagnoseantwortmeldung
    /// </summary>
    public abstract class ImportedDiagnosticResponse : ImportedParamObject, IDiagnosticResponse
    {
        #region Konstruktoren

        /// <inheritdoc />
        public ImportedDiagnosticResponse()
        {
        }

        /// <inheritdoc />
        public ImportedDiagnosticResponse(IDiagnosticResponse src, bool withChilds)
        {
            // Only name and key come from the source; Comment keeps its default of null.
            Name = src.Name;
            ResponseKey = src.ResponseKey;

            if (!withChilds)
                return;

            // Null entries in the source list are skipped; every other parameter is wrapped and,
            // through AddParameter, parented to this response.
            foreach (var parameter in src.ParameterList)
            {
                // wir müssen die Klasse des importierten Responseparameters verwenden, 
                // da nur diese bei der Importvorschau verarbeitet werden kann
                if (parameter != null)
                    AddParameter(new ImportedDiagnosticResponseParameter(parameter));
            }
        }

        #endregion

        #region IDiagnosticResponse Members

        /// <inheritdoc />
        public string ResponseKey { get; set; }

        /// <inheritdoc />
        public string Comment { get; set; }

        private readonly IList<IDiagnosticResponseParameter> parameterList = new List<IDiagnosticResponseParameter>();

        /// <inheritdoc />
        public IList<IDiagnosticResponseParameter> ParameterList => this.parameterList;

        /// <inheritdoc />
        public void AddParameter(IDiagnosticResponseParameter parameter)
        {
            this.parameterList.Add(parameter);
            // Parent links the parameter to its response.
            parameter.Parent = this;
        }

        /// <inheritdoc />
        public void RemoveParameter(IDiagnosticResponseParameter parameter)
        {
            // Parent is cleared before removal so a detached parameter no longer points here.
            parameter.Parent = null;
            this.parameterList.Remove(parameter);
        }

        #endregion
    }

    /// <summary>
    /// Repräsentiert eine erfolgreiche Diagnoseantwortmeldung
    /// </summary>
    public class ImportedDiagnosticPositiveResponse : ImportedDiagnosticResponse, IDiagnosticPositiveResponse
    {
        #region Konstruktoren

        /// <inheritdoc />
        public ImportedDiagnosticPositiveResponse()
        {
        }

        /// <inheritdoc />
        public ImportedDiagnosticPositiveResponse(IDiagnosticPositiveResponse src, bool withChilds) : base(src, withChilds)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents a negative diagnostic response
    /// </summary>
    public class ImportedDiagnosticNegativeResponse : ImportedDiagnosticResponse, IDiagnosticNegativeResponse
    {
        #region Konstruktoren

    /// <inheritdoc />
        public ImportedDiagnosticNegativeResponse()
        {
        }

        /// <inheritdoc />
        public ImportedDiagnosticNegativeResponse(IDiagnosticNegativeResponse src, bool withChilds) : base(src, withChilds)
        {
        }

        #endregion
    }

    /// <summary>
    /// Parameter einer Antwort eines Diagnosejobs
    /// </summary>
    public class ImportedDiagnosticResponseParameter : ImportedSignal, IDiagnosticResponseParameter
        , IDiagnosticStringParameter
    {
        #region Konstruktoren

        /// <inheritdoc />
        public ImportedDiagnosticResponseParameter() : base(true, "Name", "Key", "")
        {
        }

        /// <inheritdoc />
        public ImportedDiagnosticResponseParameter(IDiagnosticResponseParameter src)
            : base(src.Active, src.Name, src.SignalKey, src.DisplayIdentifier)
        {
            // Copies layout and scaling from the source; name, key, active flag and display
            // identifier already went to the ImportedSignal base constructor.
            this.BitCount = src.BitCount;
            this.BitMask = src.BitMask;
            this.ByteOrder = src.ByteOrder;
            this.Comment = src.Comment;
            // CompuMethod and Cyclic get fixed values instead of being taken from the source.
            this.CompuMethod = string.Empty;
            this.Cyclic = false;
            this.DataType = src.DataType;
            this.DataDirection = src.DataDirection;
            this.DigitsAfterDecimalPoint = src.DigitsAfterDecimalPoint;
            this.IsSigned = src.IsSigned;
            this.PhysMax = src.PhysMax;
            this.PhysMin = src.PhysMin;
            this.OptScaling = src.OptScaling;
            this.StartBit = src.StartBit;
            this.Unit = src.Unit;

            // String settings are copied one to one, since the source interface provides them.
            this.StringEncoding = src.StringEncoding;
            this.StringLengthInfo = src.StringLengthInfo;
            this.StringTermination = src.StringTermination;
            this.StringMinLength = src.StringMinLength;
            this.StringMaxLength = src.StringMaxLength;
        }

        #endregion

        /// <inheritdoc />
        public StringEncodingType StringEncoding { get; set; }

        /// <inheritdoc />
        public StringLengthInfoType StringLengthInfo { get; set; }

        /// <inheritdoc />
        public StringTerminationType StringTermination { get; set; }

        /// <inheritdoc />
        public uint StringMinLength { get; set; }

        /// <inheritdoc />
        public uint StringMaxLength { get; set; }
    }
}
