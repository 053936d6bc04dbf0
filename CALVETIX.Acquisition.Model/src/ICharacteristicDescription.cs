namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Calibration description of a characteristic (value, curve or map) with its record layout and axes.
    /// </summary>
    public interface ICharacteristicDescription
    {
        IAxisDescription AxisDescriptionX { get; }
        IAxisDescription AxisDescriptionY { get; }
        IRecordLayout RecordLayout { get; }
        ushort ArraySizeX { get; }
        ushort ArraySizeY { get; }
        double LowerLimit { get; }
        double UpperLimit { get; }
        CalibrationAccess CalibrationAccess { get; }
        uint DataAddress { get; }
        uint DataSize { get; }
        uint XAxisDataAddress { get; }
        uint XAxisDataSize { get; }
        uint YAxisDataAddress { get; }
        uint YAxisDataSize { get; }
    }
}
