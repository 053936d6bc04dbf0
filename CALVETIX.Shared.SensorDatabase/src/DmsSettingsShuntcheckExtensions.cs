using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Shunt check arithmetic: a shunt in parallel to one bridge arm detunes the bridge by a
    /// known amount; each shunted arm is one quadrant.
    /// </summary>
    public static class DmsSettingsShuntcheckExtensions
    {
        /// <summary>
        /// Number of arms that can be shunted: the active gauges of the bridge; 0 when the bridge
        /// type is unknown.
        /// </summary>
        public static int NbQuadrants(this IDMSChannelSettings settings)
        {
            switch (settings.BridgeType)
            {
                case BridgeType.QuarterBridge:
                    return 1;
                case BridgeType.HalfBridge:
                case BridgeType.HalfBridge1x1:
                    return 2;
                case BridgeType.FullBridge:
                case BridgeType.FullBridge2x2l:
                case BridgeType.FullBridge2x2nl:
                    return 4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Bridge output in mV/V when the arm of the quadrant is shunted. The shunted arm R' =
        /// R*Rs/(R+Rs) sits beside its completion arm Rc, so the output moves by
        /// R'/(R'+Rc) - R/(R+Rc). Odd quadrants (arms 1 and 3) give a negative, even ones a
        /// positive value. Example: 350 ohm shunted by 100 kohm gives 0.874 mV/V.
        /// </summary>
        public static double GetExpectedShuntCheckValue(this IDMSChannelSettings settings, int quadrant)
        {
            double r = settings.Resistance;
            double rs = settings.ShuntcheckResistance;
            double rc = settings.BridgeType == BridgeType.QuarterBridge && settings.QuaterBridgeCompletionResistance > 0
                ? settings.QuaterBridgeCompletionResistance : r;
            double shunted = r * rs / (r + rs);
            double value = 1000.0 * (r / (r + rc) - shunted / (shunted + rc));
            return quadrant % 2 == 0 ? -value : value;
        }

        /// <summary>
        /// Compares each measured quadrant with its expected value ± tolerance, shifted by the
        /// measured offset. isFaulty: outside the tolerance; hasError: no value, or a value outside
        /// the channel's range. Returns false when there is no usable result.
        /// </summary>
        public static bool EvaluateShuntCheckResult(this IShuntCheckChannel channel, IShuntCheckMeasurementResult result, out bool[] isFaulty, out bool[] hasError)
        {
            int nbQuadrants = channel.NbQuadrants();
            isFaulty = new bool[nbQuadrants];
            hasError = new bool[nbQuadrants];
            if (result == null || !result.Status || result.Quandrant == null || result.Quandrant.Length < nbQuadrants)
                return false;

            double offset = result.Offset.HasValue ? result.Offset.Value - channel.ConvertSensorRangeToPhysicalUnit(0) : 0;
            double tolerance = channel.Tolerance * 0.01;
            for (int i = 0; i < nbQuadrants; i++)
            {
                double? value = result.Quandrant[i];
                if (!value.HasValue || value.Value < channel.SensorRangeMinValue || value.Value > channel.SensorRangeMaxValue)
                {
                    hasError[i] = true;
                    continue;
                }
                double expected = channel.GetExpectedShuntCheckValue(i);
                double limit1 = channel.ConvertSensorRangeToPhysicalUnit(expected * (1 - tolerance)) + offset;
                double limit2 = channel.ConvertSensorRangeToPhysicalUnit(expected * (1 + tolerance)) + offset;
                isFaulty[i] = value.Value < System.Math.Min(limit1, limit2) || value.Value > System.Math.Max(limit1, limit2);
            }
            return true;
        }
    }
}
