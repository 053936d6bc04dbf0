using System.Collections;
using System.Collections.Generic;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Typed, indexable collection of DPIDs. Each DPID identifier is expected to fall within
    /// AvailableMin..AvailableMax.
    /// </summary>
    public interface IDPIDList : IGenericParamObjectCollection<IDPID>, ICollection<IDPID>, IEnumerable<IDPID>, IEnumerable, IList<IDPID>, ISignalList, IParamObject, ISerializable, ITraversable, ICloneableWithID, INamedObject
    {
		/// <summary>
		/// Max Identifier possible for the Collection.
		/// </summary>
		byte AvailableMax { get; }

		/// <summary>
		/// Min Identifier possible for the Collection.
		/// </summary>
		byte AvailableMin { get; }
    }
}
