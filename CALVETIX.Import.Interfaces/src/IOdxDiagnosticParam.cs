using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;
using System.Collections.Generic;


namespace CALVETIX.Import.Interfaces
{
    /// <summary>
    /// Describes one service parameter. This covers its placement (BytePosition, BitPosition,
    /// BitLength, ByteCount, ByteOrder), its type and value range, scaling by Factor and Offset,
    /// and optional multiplexing. MultiplexerValue is nullable, so a parameter can carry no
    /// multiplexer value. The other multiplexer members are plain values and always hold one. VTab
    /// holds VTabRangeEntryImporter items, whose CompareTo sorts them by range, then text.
    /// </summary>
    public interface IOdxDiagnosticParam : IDiagnosticStringParameter
    {
        /// <summary>
        /// Property to get the key of the service parameter
        /// </summary>
        string ParamKey { get; set; }

        /// <summary>
        /// Property to get the name of the service parameter
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Property to get the comment associated with the service parameter
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Property to get the active state of the service parameter
        /// </summary>
        bool Active { get; set; }

        /// <summary>
        /// Property to get the bit length of the service parameter
        /// </summary>
        uint BitLength { get; set; }

        /// <summary>
        /// Property to get the bit position of the service parameter
        /// </summary>
        byte BitPosition { get; set; }

        /// <summary>
        /// Property to get the byte position of the service parameter
        /// </summary>
        uint BytePosition { get; set; }

        /// <summary>
        /// Property to get the byte order of the service parameter
        /// </summary>
        ByteOrder ByteOrder { get; set; }

        /// <summary>
        /// Property to get the byte count of the service parameter
        /// </summary>
        uint ByteCount { get; set; }

        /// <summary>
        /// Property to get the data type of the service parameter
        /// </summary>
        DataType DataType { get; set; }

        /// <summary>
        /// Property to get the data category of the service parameter
        /// </summary>
        DataCategory DataCategory { get; set; }

        /// <summary>
        /// Property to get the value of the service parameter
        /// </summary>
        byte[] Value { get; set; }

        /// <summary>
        /// Property to get the minimum value of the service parameter
        /// </summary>
        double MinValue { get; set; }

        /// <summary>
        /// Property to get the maximum value of the service parameter
        /// </summary>
        double MaxValue { get; set; }

        /// <summary>
        /// Property to get the ODX parameter type of the service parameter
        /// </summary>
        OdxParameterType ParameterType { get; set; }

        /// <summary>
        /// Property to get the semantic of the service parameter
        /// </summary>
        OdxParamSemantic Semantic { get; set; }

        /// <summary>
        /// Property to get the factor for the service parameter scaling
        /// </summary>
        double Factor { get; set; }

        /// <summary>
        /// Property to get the offset for the service parameter scaling
        /// </summary>
        double Offset { get; set; }

        /// <summary>
        /// Property to get the unit of the service parameter
        /// </summary>
        string Unit { get; set; }

        /// <summary>
        /// Property to get the multiplexer value of the service parameter
        /// </summary>
        uint? MultiplexerValue { get; set; }

        /// <summary>
        /// Property to get the multiplexer byte position of the service parameter
        /// </summary>
        uint MultiplexerBytePos { get; set; }

        /// <summary>
        /// Property to get the multiplexer bit position of the service parameter
        /// </summary>
        byte MultiplexerBitPosition { get; set; }

        /// <summary>
        /// Property to get the multiplexer bit count of the service parameter
        /// </summary>
        uint MultiplexerBitCount { get; set; }

        /// <summary>
        /// Property to get the dtc data object properties
        /// </summary>
        IDtcDop DtcDop { get; set; }

        /// <summary>
        /// Property to get the verbal table scaling of the incoming service response
        /// </summary>
        IList<VTabRangeEntryImporter> VTab { get; set; }


        /// <summary>
        /// Kept as a plain string next to the VTab entries. Nothing in this interface ties the two
        /// together.
        /// </summary>
        string VTabIdentifier { get; set; }
    }
}
