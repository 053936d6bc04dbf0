namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// XCP signal of a TCP-fx (FlexRay converter) protocol.
    /// </summary>
    public interface IXcpFxSignal : IXcpSignal
    {
    }
}
