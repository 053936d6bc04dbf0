namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A sensor instance kept in the database under its sensor type.
    /// </summary>
    public interface ISpecificSensor : ISpecificSensorSpec
    {
        IBaseSensor BaseSensor { get; }

        bool IsModifiable { get; }

        new string SensorSerialNumber { get; set; }

        /// <summary>
        /// Takes all data of the given sensor, its instance data included.
        /// </summary>
        void TransferSpecificSensorSettings(ISpecificSensorSpec sensor);
    }
}
