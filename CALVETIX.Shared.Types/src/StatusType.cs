namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies a status type.
    /// </summary>
    public enum StatusType : ushort {

        /// <summary>
        /// STATUS_OK is 0, the default.
        /// </summary>
        STATUS_OK,

        STATUS_INFORMATION,

        STATUS_WARNING,

        STATUS_ERROR,

        STATUS_CONFIGURATION,
    }
}
