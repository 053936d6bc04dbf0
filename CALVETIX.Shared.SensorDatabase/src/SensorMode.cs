namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Device input mode preferred for a sensor; the device names each mode (the scaling
    /// calculator's mode names). Isolated differential inputs with 75 or 150 mV range, with or
    /// without sensor supply switching (_SW). It stands in the namespace its callers in the dialogs
    /// import, as the device plug-in API's SensorMode stands beside the sensor database namespace
    /// in the acquisition model.
    /// </summary>
    public enum SensorMode
    {
        HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_75,
        HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_150,
        HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_75_SW,
        HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_150_SW,
        ISO_HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_75_SW,
        ISO_HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_150_SW
    }
}
