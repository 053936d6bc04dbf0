namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A strain gauge material with its k-factor.
    /// </summary>
    public interface IDMSMaterial
    {
        string Name { get; }
        double KValue { get; }
    }
}
