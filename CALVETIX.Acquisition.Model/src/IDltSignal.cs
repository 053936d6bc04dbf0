using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Represents a DLT signal
	/// </summary>
	public interface IDltSignal : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject, ISignal, IImportedSignal, IVariableSizedSignalDefinition
    {
        /// <summary>
        /// This string is used in the PDU ID in Extended Header field in the dlt header. 
        /// If this value is not set the field is set to zero = '\0'.
        /// </summary>
        string PduId { get; set; }
    }
}
