/*
 * Calibration access modes; members take values 0 to 3 in declaration order.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum CalibrationAccess
    {
        CALIBRATION,
        NO_CALIBRATION,
        NOT_IN_MCD_SYSTEM,
        OFFLINE_CALIBRATION
    }
}
