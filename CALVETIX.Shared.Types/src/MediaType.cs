namespace CALVETIX.Shared.Types {

    /// <summary>
    /// Specifies the Ethernet link mode.
    /// </summary>
    public enum MediaType {

        /// <summary>
        /// Auto is 0, the default link mode.
        /// </summary>
        Auto,

        Full_100,

        Half_100,

        Full_10,

        Half_10,

    }
}
