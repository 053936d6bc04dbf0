using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Strain gauge (DMS) data of a sensor or channel.
    /// </summary>
    public interface IDMSSensorProperties
    {
        BridgeType BridgeType { get; }
        double BridgeFactor { get; }
        double LateralStrainFactor { get; }
        double KFactor { get; }
        double EpsilonMax { get; }
        /// <summary>
        /// Bridge resistance in ohm.
        /// </summary>
        double Resistance { get; }
    }
}
