/*
 * Stores sensor and supply parameters with defaults and derives from them one combined factor: the
 * supply times a bridge factor. OptimumRange multiplies EpsilonMax by this factor, and Epsilon
 * divides an output by it, both with a 1E-6/1E6 scaling, so Epsilon(OptimumRange) gives back
 * EpsilonMax. Derived values are recomputed on every read, so a changed property takes effect at
 * once.
 */
namespace CALVETIX.Visual.Dialogs
{
    public class DMSSensor
    {
        public DMSSensor()
        {
        }

        private double kFactor = 2.05;
        public double KFactor
        {
            get { return kFactor;  }
            set { kFactor = value; }
        }

        private double resistance = 150;
        public double Resistance
        {
            get { return resistance; }
            set { resistance = value; }
        }

        private double supply = 5;
        public double Supply
        {
            get { return supply; }
            set { supply = value; }
        }

        private bool supplySymetric = true;
        public bool SupplySymetric
        {
            get { return supplySymetric; }
            set { supplySymetric = value; }
        }

        private double sensorMax;
        public double EpsilonMax
        {
            get { return sensorMax; }
            set { sensorMax = value; }
        }

        private double sensorMin;
        public double EpsilonMin
        {
            get { return sensorMin; }
            set { sensorMin = value; }
        }

        private double bridgeFactor = 2.0;
        public double BridgeFactor
        {
            get { return bridgeFactor; }
            set { bridgeFactor = value; }
        }

        private double lateralStrainFactor;
        public double LateralStrainFactor
        {
            get { return lateralStrainFactor; }
            set { lateralStrainFactor = value; }
        }

        public double MaxCurrent
        {
            get { return NormalizedSupply / resistance; }
        }

        private double NormalizedSupply
        {
            // A symmetric supply doubles the value. With the defaults, 5 becomes 10, and
            // MaxCurrent is then 10 / 150 ≈ 0.067.
            get { return supply * (SupplySymetric ? 2 : 1); }
        }

        private double NormalizedBridgeFactor
        {
            // With the defaults (lateral 0, k 2.05, bridge 2) this is 1 × 2.05 × 2 / 4 = 1.025, so
            // the combined factor with supply 10 is 10.25.
            get { return (1.0 + 2.0 * lateralStrainFactor) * kFactor * bridgeFactor / 4.0; }
        }

        private double NormalizedSupplyBridgeFactor
        {
            get { return NormalizedSupply * NormalizedBridgeFactor; }
        }

        public double OptimumRange
        {
            get { return 1E-6 * sensorMax * NormalizedSupplyBridgeFactor; }
        }

        public double Accuracy(double step)
        {
            // Accuracy is linear in step: it scales the epsilon of a unit output.
            return step * Epsilon(1.0);
        }

        public double Epsilon(double output)
        {
            // With the defaults, output 1.0 gives 1E6 / 10.25 ≈ 97561. A zero combined factor (for
            // example supply 0 or lateral factor -0.5) yields infinity or NaN, because this is
            // double division and throws no exception.
            return 1E6 * output / NormalizedSupplyBridgeFactor;
        }
    }
}
