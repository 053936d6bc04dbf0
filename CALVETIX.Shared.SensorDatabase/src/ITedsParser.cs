namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Parser of TEDS data (IEEE 1451.4) on project level.
    /// </summary>
    public interface ITedsParser
    {
    }
}
