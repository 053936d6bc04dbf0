/*
 * Scaling modes with explicit values: 0 to 11 for scaling and sensor kinds, -1 for UNDEFINED, then
 * 12 to 29 for further kinds.
 */
namespace CALVETIX.Shared.Types {
    public enum ScalingMode {

        Scaling = 0,

        ScalingFree = 1,

        ScalingFactorOffset = 2,

        ScalingMultipoint = 3,

        ScalingPolynom = 4,

        StrainGage = 5,

        ActiveSensor = 6,

        PassiveSensor = 7,

        SensorDatabase = 8,

        TedsSensor = 9,

        ScalingVerbalTable = 10,

        ScalingIntVerbalTable = 11,

        /// <summary>
        /// UNDEFINED is -1, so default(ScalingMode), which is 0, is Scaling and not UNDEFINED.
        /// </summary>
        UNDEFINED = -1,

        // Scaling kinds of a device channel, as the sample measurement and the channel properties
        // of the scaling calculator name them.
        NotScaled = 12,
        StraightScaled = 13,
        QuadraticScaled = 14,
        CubicScaled = 15,
        QuarticScaled = 16,
        RootScaled = 17,
        SquareRootScaled = 18,
        Linearized = 19,
        Formula = 20,
        /// <summary>
        /// The upper-case members continue the numbering without gaps from 21 to 29.
        /// </summary>
        LINEAR_FIXED = 21,
        TABLE_FIXED_POINT = 22,
        TABLE_FLOATING_POINT = 23,
        LINEAR_DERIVATION = 24,
        POLYNOMIAL = 25,
        FLOATING = 26,
        COUNTER_DECREMENT_CONTINUOUS = 27,
        LINEAR_DERIVATION_VARIABLE = 28,
        LINEAR_INTEGRATION_LOW_PASS_FILTER = 29,
    }
}
