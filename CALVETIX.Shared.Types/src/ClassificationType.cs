namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies different kind of classification types.
    /// </summary>
    public enum ClassificationType {

        /// <summary>
        /// Numbered 0 to 5 implicitly; reordering changes stored values.
        /// </summary>
        RandomSample,
        TransitionMatrix,
        EdgeCounting,
        LevelCrossing,
        Rainflow,
        TimeAtLevel,
    }
}
