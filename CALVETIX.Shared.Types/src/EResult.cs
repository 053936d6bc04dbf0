using System.ComponentModel;

namespace CALVETIX.Shared.Types {

    /// <summary>
    /// Result codes for API functions.
    /// </summary>
    [Localizable(true)]
    public enum EResult : int {

        /// <summary>
        /// Not defined
        /// </summary>
        [Description("Not defined")]
        NotDefined = 0,

        /// <summary>
        /// Returncode OK
        /// </summary>
        [Description("OK")]
        Ok = 1,
        /// <summary>
        /// Returncode Warning
        /// </summary>
        [Description("Warning")]
        Warning = 2,
        /// <summary>
        /// Returncode Error
        /// </summary>
        [Description("Error")]
        Error = 3,
    }
}
