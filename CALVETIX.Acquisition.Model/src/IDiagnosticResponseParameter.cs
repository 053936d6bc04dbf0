/*
 * Declares the string format settings that a diagnostic response parameter adds to its imported
 * signal members: encoding, length info, termination and minimum and maximum length.
 */
namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Parameter of a diagnostic response (resp_para0k4001).
    /// </summary>
    public interface IDiagnosticResponseParameter : IImportedSignal
    {
        StringEncodingType StringEncoding { get; set; }
        StringLengthInfoType StringLengthInfo { get; set; }
        StringTerminationType StringTermination { get; set; }
        uint StringMinLength { get; set; }
        uint StringMaxLength { get; set; }
    }
}
