using System.Collections;
using System.Collections.Generic;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Describes an dpid: data page identifier. This definition is used for KWP2000-A2L approach, the different kwp txid results in different dpids. 
	/// It is used for grouping of signals to a dpid and also used for decoding the signals. 
	/// A DPID contains multiple slots, a slot refers a signal that is located at a specific position within the txid
	/// </summary>

	public interface IDPID : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject
    {
		/// <summary>
		/// Checks if a Slot can be inserted. On success Slot will be inserted with Slot.Id = -1.
		/// </summary>
		/// <param name="slot">The Slot to add.</param>
		/// <returns>True if the Slot was inserted, otherwise False.</returns>
		bool AddIDPIDSlot(IDPIDSlot slot);

        /// <summary>
        /// The identifier of the DPID
        /// </summary>
        byte Dpid { get; set; }

		/// <summary>
		/// Checks and exchanges the Slot at a given Index.
		/// </summary>
		/// <param name="index">The Index of the original Slot.</param>
		/// <param name="newSlot">The Slot to exchange.</param>
		/// <returns>True if the Slot could be replaced, otherwise False.</returns>
		bool ExchangeIDPIDSlotAt(int index, IDPIDSlot newSlot);

		/// <summary>
		/// Gets the offset of signals in the dpid in byte
		/// </summary>
		/// <param name="slotIndex"></param>
		/// <returns></returns>
		int GetOffset(int slotIndex);
        
        /// <summary>
        /// Gets the offset of a specific slot within the TxId datablock. 
        /// </summary>
        /// <param name="slot"></param>
        /// <returns></returns>
        int GetOffset(IDPIDSlot slot);
		
		/// <summary>
		/// Checks and inserts a Slot.
		/// </summary>
		/// <param name="slot">The Slot to insert.</param>
		/// <param name="index">The position to insert the Slot.</param>
		/// <returns>True if the Slot was inserted, otherwise False.</returns>
		bool InsertIDPIDSlotAt(int index, IDPIDSlot slot);

        /// <summary>
        /// Flag that indicates if this dpid instance is one of the predefined values from pgd database from the corresponding ECU.
        /// If false, it should obviously be defined manually.
        /// </summary>
        bool IsPredefined { get; set; }

        /// <summary>
        /// size in byte of the TxId that contains this DPID
        /// </summary>
        byte Size { get; }

        /// <summary>
        /// collection of all slots within the dpid (one slot is ideally a signal description)
        /// </summary>
        IGenericParamObjectCollection<IDPIDSlot> Slots { get; }


        /// <summary>
        /// The slot on the specific position.
        /// </summary>
        /// <param name="index">The position within the IDPID</param>
        /// <returns></returns>
        IDPIDSlot this[int index] { get; }

        /// <summary>
        /// returns the name of this dpid. This name is based on the Id, i.e. if Id = 2 then the name will be 'dpid 2'
        /// </summary>
        /// <returns></returns>
        string ToString();
        
		/// <summary>
        /// How much slots were used. Slot.Id = -1 are unused
        /// </summary>
        byte UsedSlots { get; }
	}
}
