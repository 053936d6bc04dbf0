namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Physical values measured by a shunt check: the offset and one value per shunted quadrant;
    /// null where nothing was measured.
    /// </summary>
    public interface IShuntCheckMeasurementResult
    {
        double? Offset { get; }
        double?[] Quandrant { get; }
        bool Status { get; }
    }
}
