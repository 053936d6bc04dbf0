namespace CALVETIX.Shared.Types {

    /// <summary>
    /// Bit operation applied to a raw measurement value before scaling (shift by ShiftCount).
    /// </summary>
    public enum BitOperationMode {

        NoOperation,

        LeftShift,

        RightShift,
    }
}
