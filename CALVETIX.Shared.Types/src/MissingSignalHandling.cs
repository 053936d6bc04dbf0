namespace CALVETIX.Shared.Types {

    /// <summary>
    /// Specifies the handling of signals disappeared during resynchronization on import from a database (i.e. WWS format)
    /// </summary>
    public enum MissingSignalHandling {
        /// <summary>
        /// Just add new signals and keep where changed, but don't touch missing signals
        /// </summary>
        KeepSignals,
        /// <summary>
        /// Do everything like KeepSignals and disable missing signals to RDB
        /// </summary>
        DisableMissingSignals,
        /// <summary>
        /// Remove all disappeared signals
        /// </summary>
        RemoveMissingSignals
    }
}
