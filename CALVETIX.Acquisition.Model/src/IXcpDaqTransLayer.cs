namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Transport layer settings of an XCP DAQ list, e.g. <see cref="IXcpDaqCan"/>.
    /// </summary>
    public interface IXcpDaqTransLayer
    {
    }
}
