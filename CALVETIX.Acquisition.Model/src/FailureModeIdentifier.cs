/*
 * Internal failure mode codes: 0 to 14 are contiguous, 15 to 30 have no member, and NotAvailable
 * is 31.
 */
namespace CALVETIX.Acquisition.Model
{
    enum FailureModeIdentifier
    {
        DataValidButAboveNormal = 0,
        DataValidButBelowNormal = 1,
        DataErraticIntermittendOrIncorrect = 2,
        VolageAboveNormalOrShortenedToHighSource = 3,
        VolageBelowNormalOrShortenedToLowSource = 4,
        CurrentBelowNormalOrOpenCircuit = 5,
        CurrentAboveNormalOrGroundedCircuit = 6,
        MechanicalSystemNotRespondingOrOutOfAdjustment = 7,
        AbnormalFrequencyOrPulseWidthOrPeriod = 8,
        AbnormalUpdateRate = 9,
        AbnormalRateOfChange = 10,
        FailureCodeNotIdentifiable = 11,
        BadIntelligentDeviceOrComponent = 12,
        OutOfCalibration = 13,
        SpecialInstructions = 14,
        /// <summary>
        /// A raw value from 15 to 30 cast to this enum gives an unnamed value, so Enum.IsDefined is
        /// needed to reject it.
        /// </summary>
        NotAvailable = 31,
    }
}
