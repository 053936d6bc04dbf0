namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A field of a sensor's TEDS data that the TEDS editor can change. Values come from
    /// declaration order; append new members at the end.
    /// </summary>
    public enum TedsEditableProperty
    {
        /// <summary>
        /// No TEDS field, e.g. for an unknown property name.
        /// </summary>
        Invalid,
        SensorPhysicalMin,
        SensorPhysicalMax,
        PhysicalMeasurementUnit,
        SensorOutputMin,
        SensorOutputMax,
        SensorSupplyMin,
        SensorSupplyMax,
        ReferenceSensorSupply,
        SensorSupplyCurrentMax,
        SensorExcitationType,
        InputResistance,
        SensorSensitivity,
        Bridge,
        BridgeFactor,
        GageKFactor,
        GageLateralStrainFactor,
        GageTransverseSensitivity,
        GageOffset,
        GageYoungsModulus,
        GageArea,
        GageMassBelowGage,
        ThermocoupleType,
        ColdJunctionCompensationType,
        CouplingACDC,
        CutoffFrequencyHighPass,
        CutoffFrequencyLowPass,
        SensorPolarity,
        ReferenceFrequency,
        ReferenceTemperature,
        ResponseTime,
        SensitivityDirection,
        Stiffness,
        Weight,
        ResonanceFrequency,
        QualityFactor,
        AmplitudeSlope,
        TemperatureCoefficient,
        /// <summary>
        /// Calibration date: whole days since 1 Jan 1998.
        /// </summary>
        Calendar,
        /// <summary>
        /// Calibration period: days from the calibration date to its expiry.
        /// </summary>
        CalibrationPeriod,
        CalibrationInitials,
        ChannelName
    }
}
