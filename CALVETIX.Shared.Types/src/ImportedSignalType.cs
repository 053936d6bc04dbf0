namespace CALVETIX.Shared.Types {

    /// <summary>
    /// Specifies the type of a signal on import from a database (i.e. WWS format)
    /// </summary>
    public enum ImportedSignalType {
        /// <summary>
        /// This signal corresponds to a measurement variable
        /// </summary>
        Measurement,
        /// <summary>
        /// This signal corresponds to a characteristic
        /// </summary>
        Characteristic,
        Virtual,
        Protocol,
        Pdu,
        Calculated
    }
}
