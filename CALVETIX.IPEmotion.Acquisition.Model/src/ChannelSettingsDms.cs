/*
 * Typed accessors for eight bridge and sensor settings, stored in the ValueObject key store under
 * the string keys declared at the top. Each getter reads its key through GetValue with a fixed
 * fallback, and each setter writes through SetOrAddValue, so this class holds no fields of its
 * own.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelSettingsDms  : IPEmotion.Model.ValueObject
    {
        /// <summary>
        /// These key strings are the only link between the properties and the stored entries;
        /// renaming one changes which stored entry is read and written.
        /// </summary>
        public const string PARAMETER_BRIDGE_FACTOR = "bridgeFactor";
        public const string PARAMETER_BRIDGE_TYPE = "bridgeType";
        public const string PARAMETER_SENSOR_SUPPLY = "sensorSupply";
        public const string PARAMETER_EPSILON_MAX = "epsilonMax";
        public const string PARAMETER_K_FACTOR = "kFactor";
        public const string PARAMETER_LATERAL_STRAIN_FACTOR = "lateralStrainFactor";
        public const string PARAMETER_RESISTANCE = "resistance";
        public const string PARAMETER_SHUNT_CHECK_RESISTANCE = "shuntCheckResistance";

        public double BridgeFactor {
            // The (double) cast is an unboxing conversion, so the object GetValue returns must be
            // a boxed double; the fallback 1.0 is written as a double literal for the same reason.
            get { return (double)GetValue(PARAMETER_BRIDGE_FACTOR, 1.0); }
            set { SetOrAddValue(PARAMETER_BRIDGE_FACTOR, value); }
        }
        public int BridgeType {
            // Here the stored object must be a boxed int, and the fallback 0 is an int literal to
            // match.
            get { return (int)GetValue(PARAMETER_BRIDGE_TYPE, 0); }
            set { SetOrAddValue(PARAMETER_BRIDGE_TYPE, value); }
        }
        public double SensorSupply {
            get { return (double)GetValue(PARAMETER_SENSOR_SUPPLY, 10.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY, value); }
        }
        public double EpsilonMax {
            get { return (double)GetValue(PARAMETER_EPSILON_MAX, 1000.0); }
            set { SetOrAddValue(PARAMETER_EPSILON_MAX, value); }
        }
        public double KFactor {
            get { return (double)GetValue(PARAMETER_K_FACTOR, 2.05); }
            set { SetOrAddValue(PARAMETER_K_FACTOR, value); }
        }
        public double LateralStrainFactor {
            get { return (double)GetValue(PARAMETER_LATERAL_STRAIN_FACTOR, 0.3); }
            set { SetOrAddValue(PARAMETER_LATERAL_STRAIN_FACTOR, value); }
        }
        public double Resistance {
            get { return (double)GetValue(PARAMETER_RESISTANCE, 350.0); }
            set { SetOrAddValue(PARAMETER_RESISTANCE, value); }
        }
        public double ShuntCheckResistance {
            get { return (double)GetValue(PARAMETER_SHUNT_CHECK_RESISTANCE, 100000.0); }
            set { SetOrAddValue(PARAMETER_SHUNT_CHECK_RESISTANCE, value); }
        }
    }
}
