using System.Collections;
using System.Collections.Generic;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// The sensor catalogue: sensor types, each holding its instances.
    /// </summary>
    public interface ISensorDatabase : IEnumerable
    {
        List<IBaseSensor> SensorList { get; }

        int Count { get; }

        IBaseSensor this[int index] { get; }

        /// <summary>
        /// Adds the sensor under its type; the serial number may be changed to stay unique.
        /// </summary>
        bool AddSensor(ref ISpecificSensor newSpecSensor);

        bool AddOrReplaceSensor(ISpecificSensor newSpecSensor);

        bool RemoveSensor(ISpecificSensor entry);

        void SaveUserSensorsToFile(string fileName);

        void SaveTedsSensorsToFile(string fileName);
    }
}
