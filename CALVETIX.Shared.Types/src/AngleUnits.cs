namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the angle measurement physical unit.
    /// </summary>
    public enum AngleUnits {

        /// <summary>
        /// Radians
        /// </summary>
        Rad,

        /// <summary>
        /// 1 Rad = 57.2958 DEG
        /// </summary>
        DegreeOfArc,

        /// <summary>
        /// No conversion comment given; one degree is 60 minutes of arc.
        /// </summary>
        MinuteOfArc,
    }
}
