namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// J1939 on CAN.
    /// </summary>
    public interface IImportedProtocolJ1939 : IImportedProtocolCanBased
    {
    }
}
