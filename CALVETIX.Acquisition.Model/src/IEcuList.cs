using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// list of belonging ecu's, mapped connectors should be assigned to a list entry
	/// </summary>
	public interface IEcuList : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject, ISignalList
    {
        /// <summary>
        /// add the ECU to the ecu list
        /// </summary>
        /// <param name="ecuToAdd"></param>
        void AddEcu(IEcu ecuToAdd);

        /// <summary>
        /// remove the ecu from the ecu list
        /// </summary>
        /// <param name="ecuToRemove"></param>
        void RemoveEcu(IEcu ecuToRemove);
    }
}
