using System.Collections.Generic;
using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Typed list of parameter objects that also exposes the signals of its items.
    /// </summary>
    public interface IGenericParamObjectCollection<_Type> : IList<_Type>, IParamObject, ISignalList where _Type : IParamObject
    {
    }
}
