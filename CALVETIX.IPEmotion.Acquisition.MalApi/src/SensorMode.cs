/*
 * Encodes a channel's measured quantity as one int built from bit fields. The low 16 bits hold the
 * base quantity and the next 8 bits a variant of it. The top bits hold a further subtype. Plain
 * quantities use only the low word, so Voltage is 8, while its variant Stg is 8 + 2 * 65536 =
 * 131080 and still has 8 in its low word. The base follows from value & 0xFFFF and the variant
 * from (value >> 16) & 0xFF, so Stg gives 8 and 2.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Mögliche Messgrößen für einen Kanal
    /// </summary>
    public enum SensorMode
    {
        /// <summary>
        /// Zero is the enum's default value, so a SensorMode field that was never assigned reads as
        /// NoUnit.
        /// </summary>
        NoUnit                      = 0,                //                          Cluster-Information: 1NDNoUnit_En

        //Type of (analog) sensors.
        Status                      = 1 * 65536,
        /// <summary>
        /// Status and EventCounter have a zero low word, the same base as NoUnit. They differ only
        /// in the variant byte: 1 * 65536 = 65536 and 2 * 65536 = 131072.
        /// </summary>
        EventCounter                = 2 * 65536,
        /// <summary>
        /// 0x102 * 65536 = 0x01020000 = 16908288. This keeps the variant byte 0x02 of EventCounter
        /// and adds 0x01 in the top byte.
        /// </summary>
        EventCounterWithDirection   = 0x102*65536,
        Length                      = 1,                //                          Cluster-Information: 1NDLength_En
        Mass                        = 2,                //                          Cluster-Information: 1NDMass_En
        Time                        = 3,                //                          Cluster-Information: 1NDTime_En
        /// <summary>
        /// Time variants keep base 3 in the low word. PauseDuration is 3 + 3 * 65536 = 196611, and
        /// masking with 0xFFFF gives 3 for all four.
        /// </summary>
        PeriodicDuration            = 3  + 1 * 65536,
        PulseDuration               = 3  + 2 * 65536,
        PauseDuration               = 3  + 3 * 65536,
        TimingOffset                = 3  + 4 * 65536,
        Current                     = 4,                //                          Cluster-Information: 00NDCurrent_En
        CurrentWithSens             = 4  + 1 * 65536,

        //Type of Temperature sensor.
        Temperature                 = 5,                //                          Cluster-Information: 1NDTemperatur_En
        Thermocouple                = 5  + 1 * 65536,

        //Thermocouple sensor type.
        ThermocoupleTypeK           = 5  + 1 * 65536 + 1 * 16777216,
        /// <summary>
        /// Thermocouple types add a third field in units of 16777216 (2^24) on top of Thermocouple.
        /// TypeJ is 5 + 65536 + 2 * 16777216 = 33619973, whose low word is 5 (Temperature) and next
        /// byte is 1 (Thermocouple).
        /// </summary>
        ThermocoupleTypeJ           = 5  + 1 * 65536 + 2 * 16777216,
        ThermocoupleTypeN           = 5  + 1 * 65536 + 3 * 16777216,
        ThermocoupleTypeR           = 5  + 1 * 65536 + 4 * 16777216,
        ThermocoupleTypeS           = 5  + 1 * 65536 + 5 * 16777216,
        ThermocoupleTypeB           = 5  + 1 * 65536 + 6 * 16777216,
        ThermocoupleTypeT           = 5  + 1 * 65536 + 7 * 16777216,
        ThermocoupleTypeE           = 5  + 1 * 65536 + 8 * 16777216,

        //Support for PT sensors.
        Pt100                       = 5  + 2 * 65536,
        Pt200                       = 5  + 3 * 65536,
        Pt1000                      = 5  + 4 * 65536,
        /// <summary>
        /// Every member's value is given explicitly, so declaration order does not matter, and
        /// Pt500 takes variant 5 after Pt1000's 4. A new PT variant needs an unused variant number
        /// such as 6, since 2 to 5 are taken.
        /// </summary>
        Pt500                       = 5  + 5 * 65536,

           MolarAmount              = 6,                //                          Cluster-Information: 1NDMolar_Amount_En
        LuminousIntensity           = 7,                //                          Cluster-Information: 1NDLuminous_intensity_En
        Voltage                     = 8,                //                          Cluster-Information: 00NDVoltage_En
           /// <summary>
           /// Sens, Stg and Icp are variants 1 to 3 of Voltage (base 8); for example Icp is 8 + 3 *
           /// 65536 = 196616.
           /// </summary>
           Sens                     = 8  + 1 * 65536,   //                          Cluster-Information: 1ND00NDSens_En
           Stg                      = 8  + 2 * 65536,   //                          Cluster-Information: 00NDStg_En
           Icp                      = 8  + 3 * 65536,   //                          Cluster-Information: 00NDIcp_En
        Resistance                  = 9,                //                          Cluster-Information: 1NDResistance_En
        Frequency                   = 10,               //                          Cluster-Information: 00NDFreq_En
        /// <summary>
        /// Variant 1 of Frequency: 10 + 65536 = 65546, with 10 still in the low word.
        /// </summary>
        FrequencyFromPeriod         = 10 + 1 * 65536,
        FrequencyWithDirection      = 10 + 2 * 65536,

        //Mechanic.
        Force                       = 11,               //                          Cluster-Information: 00NDForce_En
        Energy                      = 12,               //                          Cluster-Information: 00NDEnergy_En
        Power                       = 13,               //                          Cluster-Information: 00NDPower_En
        Pressure                    = 14,               //                          Cluster-Information: 00NDPressure_En
        Speed                       = 15,               //                          Cluster-Information: 1NDSpeed_En
           Rpm                      = 16,               //                          Cluster-Information: 1NDRpm_En
        MassFlowRate                = 17,               //                          Cluster-Information: 1NDMassFlowRate_En
        Angle                       = 18,               //                          Cluster-Information: 1NDAngle_En
        Strain                      = 19,               //                          Cluster-Information: 1NDStrain_En
        BaudRate                    = 20,               //                          Cluster-Information: 00NDBaudrate_En
        Percent                     = 21,               // [%]                      Cluster-Information: 1NDPercent_En
            /// <summary>
            /// DutyCycle is 21 + 65536 = 65557, a variant of Percent that shares its base 21 in the
            /// low word.
            /// </summary>
            DutyCycle               = 21 + 1 * 65536,   // [%]                      Cluster-Information: 00NDDutyCyc_En
           ByteSpace                = 22,               //                          Cluster-Information: 1NDByteSpace_En
        Acceleration                = 23,               //                          Cluster-Information: 1NDAcceleration_En
        Torque                      = 24,               //                          Cluster-Information: 00NDTorque_En
        VolumetricFlowRate          = 25,               //                          Cluster-Information: 1NDVolFlowRate_En
           SpecificEnthalpy         = 26,               //                          Cluster-Information: 1NDSpecEnthalpy_En
           EnergyFluxDensity        = 27,               //                          Cluster-Information: 1NDEnergyFluxDensity_En
           BridgeDetuning           = 28,               //                          Cluster-Information: 1Nd0_BridgeDetuning_En
           Density                  = 29,               //                          Cluster-Information: 1NDDensity_En
        RelativeHumidity            = 30,               //                          Cluster-Information: 1NDRelativeHumidity_En
        FrameRate                   = 31,               //                          Cluster-Information: 1NDFrameRate_En
        TransferRate                = 32,               //                          Cluster-Information: 1NDTransferRate_En

        /// <summary>
        /// 65534 is 0xFFFE, which fits in the low 16 bits and lies above the last predefined base
        /// quantity, 32.
        /// </summary>
        UserDefinedStart            = 65534,            //                          Cluster-Information: End_Of_Enumeration_En
        /// <summary>
        /// 2147483646 is int.MaxValue - 1.
        /// </summary>
        UserDefinedEnd              = 2147483646,

        /// <summary>
        /// As an int, -1 has the bit pattern 0xFFFFFFFF, so masking it with 0xFFFF gives 65535,
        /// which is not a defined base quantity.
        /// </summary>
        Undefined                   = -1                // Legacy block, TestBench DefaultDataTypes
    }
}
