namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Thermocouple type of a temperature sensor (letter types by IEC 60584).
    /// </summary>
    public enum ThermocoupleType
    {
        Invalid = -1,
        None,
        B,
        E,
        J,
        K,
        M,
        N,
        R,
        S,
        T,
        CustomUserDefined
    }
}
