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
        Density,
        RelativeHumidity,
        FrameRate,
        TransferRate,
        MolarConcentration,
        VolumetricConcentration,
        Area,

        UNKNOWN = 65535,

        /// <summary>
        /// A value whose dimension matches no known one, e.g. a ratio of two equal dimensions.
        /// </summary>
        Undefined = 65534,

        MagneticField = 36,

        /// <summary>
        /// Any dimension: a range or filter that takes every physical dimension.
        /// </summary>
        DT_ALL_PHYSICALS = 37
    }
}
