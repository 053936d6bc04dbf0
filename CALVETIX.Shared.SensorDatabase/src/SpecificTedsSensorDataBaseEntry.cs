using System.Collections.Generic;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A sensor instance decoded from TEDS data: its data plus where each editable field lies in
    /// the TEDS data.
    /// </summary>
    public class SpecificTedsSensorDataBaseEntry : SpecificSensorDataBaseEntry, IEditableTedsSensor
    {
        public SpecificTedsSensorDataBaseEntry(IBaseSensor baseSensor)
            : base(baseSensor)
        {
        }

        public Dictionary<TedsEditableProperty, IEditableTedsProperty> EditableTedsProperties { get; } = new Dictionary<TedsEditableProperty, IEditableTedsProperty>();

        public Dictionary<uint, string> SupportedTedsUnits { get; } = new Dictionary<uint, string>();

        public bool ReferenceSensorSupplySpecified => ReferenceSensorSupply != null;

        public IEditableTedsProperty GetEditableProperty(TedsEditableProperty property)
        {
            IEditableTedsProperty field;
            return EditableTedsProperties.TryGetValue(property, out field) ? field : null;
        }
    }
}
