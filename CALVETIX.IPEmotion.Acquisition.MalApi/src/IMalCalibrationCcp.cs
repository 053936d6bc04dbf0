namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface einer CCP-Kalibrierseite
    /// </summary>
    public interface IMalCalibrationCcp
    {
    }
}
