namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Where and how one field lies in a sensor's TEDS data.
    /// </summary>
    public interface IEditableTedsProperty
    {
        TedsDataTypes DataType { get; }
        uint StartBit { get; }
        uint BitCount { get; }
        string Unit { get; }
        double MinValue { get; }
        double MaxValue { get; }

        bool IsValidValue(double value);

        /// <summary>
        /// The bits that store the value.
        /// </summary>
        ulong GetAsUInt64(double value);

        ulong GetAsUInt64(string value);
    }
}
