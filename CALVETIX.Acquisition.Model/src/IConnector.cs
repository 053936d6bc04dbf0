using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Base of the bus connectors.
    /// </summary>
    public interface IConnector : ISignalList, IParamObject
    {
    }
}
