/*
 * Settable record for one imported diagnostic parameter: naming, bit and byte layout, data typing,
 * scaling, multiplexer placement, value table and string encoding details. No property checks or
 * derives anything. Consumers read fields such as BytePosition, ByteCount, BitLength, BitPosition
 * and Value directly, as ImportedOdxRequest.RequestBytes does when it builds a request.
 */
#region

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;

#endregion

namespace CALVETIX.Import.Handler
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
                     Justification = "This class is too complex in reality and probably needs to be refactored.")]
    public class ImportedOdxParameter : IOdxDiagnosticParam, IDiagnosticStringParameter
    {
        /// <summary>
        /// Factor and Offset start as NaN rather than 0, because 0 is a real factor; NaN marks them
        /// as unset, and arithmetic with an unset value stays NaN.
        /// </summary>
        public ImportedOdxParameter()
        {
            Factor = double.NaN;
            Offset = double.NaN;
        }

        #region IOdxDiagnosticParam Members

        public string Name { get; set; }
        public string ParamKey { get; set; }
        public string Comment { get; set; }
        public bool Active { get; set; }

        public uint BitLength { get; set; }
        public byte BitPosition { get; set; }
        public uint BytePosition { get; set; }
        public uint ByteCount { get; set; }

        public ByteOrder ByteOrder { get; set; }
        public DataType DataType { get; set; }
        public DataCategory DataCategory { get; set; }

        /// <summary>
        /// Raw value bytes; when ImportedOdxRequest.RequestBytes reads them, a null or empty array
        /// means this parameter writes nothing into the request.
        /// </summary>
        public byte[] Value { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }

        public OdxParameterType ParameterType { get; set; }
        public OdxParamSemantic Semantic { get; set; }

        public double Factor { get; set; }
        public double Offset { get; set; }
        public string Unit { get; set; }

        /// <summary>
        /// Nullable, so a parameter with no multiplexer value differs from one whose value is 0.
        /// </summary>
        public uint? MultiplexerValue { get; set; }
        public uint MultiplexerBytePos { get; set; }
        public byte MultiplexerBitPosition { get; set; }
        public uint MultiplexerBitCount { get; set; }

        public IDtcDop DtcDop { get; set; }

        public IList<VTabRangeEntryImporter> VTab { get; set; }
        public string VTabIdentifier { get; set; }

        #endregion

        #region IDiagnosticStringParameter Members

        public StringEncodingType StringEncoding { get; set; }

        public StringLengthInfoType StringLengthInfo { get; set; }

        public StringTerminationType StringTermination { get; set; }

        public uint StringMinLength { get; set; }

        public uint StringMaxLength { get; set; }

        #endregion
    }
}
