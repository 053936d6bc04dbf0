namespace CALVETIX.Shared.Types {
    
    /// <summary>
    /// The sensor types.
    /// </summary>
    public enum SensorType {
        
        /// <summary>
        /// Numeric values index SensorTypesHelper.SensorTypeNames; adding or reordering members
        /// must be mirrored there, or names shift by one.
        /// </summary>
        UNKNOWN,
        DisplacementTransducer,
        LoadCell,
        Shunt,
        CurrentTransformer,
        VoltageTransformer,
        ForceTransducer,
        PressureTransmitter,
        AbsolutePressureTransmitter,
        GaugePressureTransmitter,
        DifferentialPressureTransmitter,
        FlowRateTurbine,
        PistonFlowmeter,
        ScrewFlowmeter,
        VortexSheddingDevice,
        Accelerometer,
        TriAxialAccelerometer,
        TorqueMeter,
        Counter,
        StrainGauge,
        LVDT,
        StrainGaugeBridge,
        TemperatureSensor,
        /// <summary>
        /// Sensor with a 4 to 20 mA current loop output.
        /// </summary>
        Smart4to20mA,
        /// <summary>
        /// Sensor whose output is a frequency.
        /// </summary>
        FrequencyOutput,
        /// <summary>
        /// Sensor built as a half bridge (two active gauges).
        /// </summary>
        HalfBridge
    
    };
}
