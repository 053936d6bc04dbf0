using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Base of all bus and ECU protocols an <see cref="IEcu"/> holds.
    /// </summary>
    public interface IProtocol : IParamObject, ISignalList
    {
    }
}
