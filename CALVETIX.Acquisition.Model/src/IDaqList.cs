using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Group of signals transmitted together, either event-based or cyclic according to DaqType.
	/// </summary>
	public interface IDaqList : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject, ISignalList
    {
        /// <summary>
        /// Type of transmitted Data, Event based or Cyclic
        /// </summary>
        DaqType DaqType { get; set; }
        /// <summary>
        /// For a cyclic Type List, the interval is contained in this value
        /// </summary>
        double SampleInterval { get; set; }
	}
}
