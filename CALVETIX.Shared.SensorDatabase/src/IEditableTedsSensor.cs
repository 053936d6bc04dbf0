using System.Collections.Generic;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A sensor decoded from TEDS data, with the fields of the data that can be edited.
    /// </summary>
    public interface IEditableTedsSensor : ISpecificEditableSensorSpec, ISpecificTedsSensorSpec
    {
        Dictionary<TedsEditableProperty, IEditableTedsProperty> EditableTedsProperties { get; }
    }
}
