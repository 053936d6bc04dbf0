namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Linearisation of a channel: interpolation table (rows of sensor and physical value) or polynomial coefficients (lowest order first).
    /// </summary>
    public interface IChannelLinearization
    {
        double[,] LinearizationValues { get; set; }
        double[] PolynomCoefficients { get; set; }
    }
}
