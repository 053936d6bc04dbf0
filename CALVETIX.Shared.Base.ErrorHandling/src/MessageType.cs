namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>
    /// Type of a message of the message log; its number is stored with the message and sent by
    /// the device kernel.
    /// </summary>
    public enum MessageType : ushort
    {
        Info,
        Warning,
        Error,
        Fatal,
        MessageWithImpactOnMeasurement,
        MessageWithImpactOnTest
    }
}
