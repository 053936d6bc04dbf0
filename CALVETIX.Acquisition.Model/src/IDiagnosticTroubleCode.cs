using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Single trouble code entry with its numeric code, its level and the text shown to the user.
	/// </summary>
	public interface IDiagnosticTroubleCode : INamedObject
    {
        /// <summary>
        /// the trouble code identifier
        /// </summary>
        uint TroubleCode { get; set; }
        
        /// <summary>
        /// the trouble code level
        /// </summary>
        byte Level { get; set; }
        
        /// <summary>
        /// the trouble code text
        /// </summary>
        string Text { get; set; }
    }
}
