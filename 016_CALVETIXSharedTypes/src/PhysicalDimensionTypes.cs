namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Types for physical dimensions.
    /// </summary>
    public enum PhysicalDimensionTypes {
        /// <summary>
        /// Implicit 0 to 28 in order; UNKNOWN is fixed at 65535 so appending dimensions keeps it
        /// apart.
        /// </summary>
        NONE,
        Length,
        Mass,
        Time,
        Current,
        Temperature,
        MolarAmount,
        LuminousIntensity,
        Voltage,
        Resistance,
        Frequency,
        Force,
        Energy,
        Power,
        Pressure,
        Speed,
        Rpm,
        MassFlowRate,
        Angle,
        Strain,
        BaudeRate,
        Percent,
        ByteSpace,
        Acceleration,
        Torque,
        VolumetricFlowRate,
        SpecificEnthalpy,
        EnergyFluxDensity,
        BridgeDetuning,

        UNKNOWN = 65535
    }
}
