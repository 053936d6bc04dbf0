using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// A slot in an dpid gets the value from a signal and stores it in a position within the dpid in memory.
    /// 
    /// This Slot contains a reference to a signal
    /// </summary>
	public interface IDPIDSlotRef : IDPIDSlot
    {
		/// <summary>
        /// The Id of the referenced object.
        /// </summary>
        int RefID { get; set; }
    }
}
