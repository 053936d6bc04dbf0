using System.Collections.Generic;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A channel that can feed a strain gauge bridge.
    /// </summary>
    public interface IDMSChannel : IDMSChannelSettings, ISensorChannelWithSupplyVoltage
    {
        bool SupportsDMS { get; }
        /// <summary>
        /// Bridge resistances (ohm) the channel can complete.
        /// </summary>
        double[] ResistanceValues { get; }
        /// <summary>
        /// Largest supply current in mA.
        /// </summary>
        double MaxCurrent { get; }
        List<IDMSMaterial> DefaultDMSMaterials { get; }
        bool SupportsShuntCheck { get; }
        BridgeType[] BridgeTypes { get; }
        IShuntCheckMeasurementResult AcquireShuntCheckValues();
        double DMSSupply { get; }
        bool DMSSupplySymetric { get; }
    }
}
