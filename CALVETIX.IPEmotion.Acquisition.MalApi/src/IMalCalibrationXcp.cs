namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface einer XCP-Kalibrierseite
    /// </summary>
    public interface IMalCalibrationXcp
    {
    }
}
