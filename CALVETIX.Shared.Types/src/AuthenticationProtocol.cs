namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the authentication protocol.
    /// </summary>
    public enum AuthenticationProtocol {
        /// <summary>
        /// Transport layer security
        /// </summary>
        TLS,

        /// <summary>
        /// Protected extendend authentication protocol
        /// </summary>
        PEAP
    }

}
