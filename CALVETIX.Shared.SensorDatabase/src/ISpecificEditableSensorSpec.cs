using System.Collections.Generic;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A sensor instance whose data come from fields that can be edited.
    /// </summary>
    public interface ISpecificEditableSensorSpec : ISpecificSensorSpec
    {
        /// <summary>
        /// The field of the property; null when the data have none.
        /// </summary>
        IEditableTedsProperty GetEditableProperty(TedsEditableProperty property);

        /// <summary>
        /// True when the data give a reference supply.
        /// </summary>
        bool ReferenceSensorSupplySpecified { get; }

        /// <summary>
        /// Physical units the data can hold, by their code.
        /// </summary>
        Dictionary<uint, string> SupportedTedsUnits { get; }
    }
}
