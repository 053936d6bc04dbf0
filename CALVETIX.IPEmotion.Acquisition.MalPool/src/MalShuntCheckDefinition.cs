/*
 * Wraps a shunt check setting in typed properties over the keyed values of the base object. Each
 * getter calls GetValue with a key constant and a fallback, and each setter calls ChangeValue with
 * the same key. Two properties are boolean flags. The others return the name of another parameter,
 * and when unset they fall back to the matching plain key, so BridgeResistanceParameter yields
 * "bridgeResistance".
 */
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{

    /// <summary>
    /// Each *Parameter property names the parameter that holds the matching value. Unset, it
    /// defaults to that value's own name, e.g. BridgeTypeParameter returns "bridgeType".
    /// </summary>
    public class MalShuntCheckDefinition : MalPoolObject
    {
        /// <summary>
        /// GetValue and ChangeValue look values up by these key strings. If a string changes,
        /// values stored under the old key are no longer found through these properties.
        /// </summary>
        public const string PARAMETER_AVAILABLE = "available";
        public const string PARAMETER_BRIDGE_TYPE_PARAMETER = "bridgeTypeParameter";
        /// <summary>
        /// In this class the plain value keys such as this one are never read directly. They only
        /// serve as the fallback names returned by the matching *Parameter getters.
        /// </summary>
        public const string PARAMETER_BRIDGE_TYPE = "bridgeType";
        public const string PARAMETER_BRIDGE_RESISTANCE_PARAMETER = "bridgeResistanceParameter";
        public const string PARAMETER_BRIDGE_RESISTANCE = "bridgeResistance";
        public const string PARAMETER_SENSOR_EXCITATION_PARAMETER = "sensorExcitationParameter";
        public const string PARAMETER_SENSOR_EXCITATION = "sensorExcitation";
        public const string PARAMETER_SHUNT_CHECK_RESISTANCE_PARAMETER = "shuntCheckResistanceParameter";
        public const string PARAMETER_SHUNT_CHECK_RESISTANCE = "shuntCheckResistance";
        /// <summary>
        /// This pair is used only by the read-only getter below, so its value can come only from
        /// parameters loaded into the object, not from a property setter here.
        /// </summary>
        public const string PARAMETER_QUARTER_BRIDGE_COMPLETION_RESISTANCE_PARAMETER = "quarteBridgeCompletionResistanceParameter";
        public const string PARAMETER_QUARTER_BRIDGE_COMPLETION_RESISTANCE = "quarteBridgeCompletionResistance";
        public const string PARAMETER_TOLERANCE_PARAMETER = "toleranceParameter";
        public const string PARAMETER_TOLERANCE = "tolerance";
        /// <summary>
        /// Unlike the *_PARAMETER keys, which hold parameter names, this key holds a boolean flag.
        /// </summary>
        public const string PARAMETER_RT_FUNCTION = "rtFunction";

        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool Available
        {
            get
            {
                return GetValue(PARAMETER_AVAILABLE, false);
            }

            set
            {
                ChangeValue(PARAMETER_AVAILABLE, value);
            }
        }

        public string BridgeTypeParameter
        {
            get
            {
                return GetValue(PARAMETER_BRIDGE_TYPE_PARAMETER, PARAMETER_BRIDGE_TYPE);
            }

            set
            {
                // Once set, the getter returns this name instead of the "bridgeType" fallback,
                // which changes which parameter is taken to hold the bridge type.
                ChangeValue(PARAMETER_BRIDGE_TYPE_PARAMETER, value);
            }
        }

        public string BridgeResistanceParameter
        {
            get
            {
                return GetValue(PARAMETER_BRIDGE_RESISTANCE_PARAMETER, PARAMETER_BRIDGE_RESISTANCE);
            }

            set
            {
                ChangeValue(PARAMETER_BRIDGE_RESISTANCE_PARAMETER, value);
            }
        }

        public string SensorExcitationParameter
        {
            get
            {
                return GetValue(PARAMETER_SENSOR_EXCITATION_PARAMETER, PARAMETER_SENSOR_EXCITATION);
            }

            set
            {
                ChangeValue(PARAMETER_SENSOR_EXCITATION_PARAMETER, value);
            }
        }

        public string ShuntCheckResistanceParameter
        {
            get
            {
                return GetValue(PARAMETER_SHUNT_CHECK_RESISTANCE_PARAMETER, PARAMETER_SHUNT_CHECK_RESISTANCE);
            }

            set
            {
                ChangeValue(PARAMETER_SHUNT_CHECK_RESISTANCE_PARAMETER, value);
            }
        }

        public string ToleranceParameter
        {
            get
            {
                return GetValue(PARAMETER_TOLERANCE_PARAMETER, PARAMETER_TOLERANCE);
            }

            set
            {
                ChangeValue(PARAMETER_TOLERANCE_PARAMETER, value);
            }
        }

        /// <summary>
        /// Read-only: it can only come from the stored description.
        /// </summary>
        public string QuarterBridgeCompletionResistanceParameter
        {
            get
            {
                // There is no setter, so unless the loaded parameters hold a name, this returns
                // "quarteBridgeCompletionResistance", spelled exactly as the key constant.
                return GetValue(PARAMETER_QUARTER_BRIDGE_COMPLETION_RESISTANCE_PARAMETER, PARAMETER_QUARTER_BRIDGE_COMPLETION_RESISTANCE);
            }
        }


        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool RtFunction
        {
            get
            {
                return GetValue(PARAMETER_RT_FUNCTION, false);
            }

            set
            {
                // This stores the flag under the same key its getter reads, so a later get returns
                // this value instead of the false default.
                ChangeValue(PARAMETER_RT_FUNCTION, value);
            }
        }
    }
}
