namespace CALVETIX.Shared.Types {
    /// <summary>
    /// UNDEFINED is -1, so default 0 means Scaling, not undefined.
    /// </summary>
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

        UNDEFINED = -1,
    }
}
