using System.Collections;
using System.Collections.Generic;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// A slot in an dpid gets the value from a signal and stores it in a position within the dpid in memory
    /// (slot can store signal values as well as constant values)
    /// </summary>
	public interface IDPIDSlot : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject
    {
        /// <summary>
        /// Size of the signal.
        /// </summary>
        byte Size { get; }

        /// <summary>
        /// Property, which indicates, if the DPIDSlot is logged in IPMASTER. The EmptySlot is a place holder slot 
        /// for the signal positions in the 8byte packet.
        /// </summary>
        bool IsEmptySlot { get; }
    }
}
