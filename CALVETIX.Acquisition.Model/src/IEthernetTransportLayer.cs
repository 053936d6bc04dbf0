using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Base of the ethernet transport layers (<see cref="ISomeIpTransportLayer"/>, <see cref="IPduIpTransportLayer"/>).
    /// </summary>
    public interface IEthernetTransportLayer : IParamObject, ISignalList
    {
    }
}
