using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Describes how a string parameter is encoded, bounded in length and terminated.
	/// StringMinLength is expected to stay less than or equal to StringMaxLength. Length
	/// information and the termination character together decide where the string ends in the byte
	/// stream.
	/// </summary>
	public interface IDiagnosticStringParameter
    {
        /// <summary>
        /// the used string encoding
        /// </summary>
        StringEncodingType StringEncoding { get; set; }

        /// <summary>
        /// the used length info
        /// </summary>
        StringLengthInfoType StringLengthInfo { get; set; }

        /// <summary>
        /// the used string termination character
        /// </summary>
        StringTerminationType StringTermination { get; set; }
        
        /// <summary>
        /// minimum string length
        /// </summary>
        uint StringMinLength { get; set; }
        
        /// <summary>
        /// maximum string length
        /// </summary>
        uint StringMaxLength { get; set; }
    }
}
