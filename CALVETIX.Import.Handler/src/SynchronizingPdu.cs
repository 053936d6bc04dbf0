/*
 * Both constructors follow the same path and differ only in the parent they attach to and which
 * signal handler they run. With an earlier PDU, four properties are compared through
 * CompareProperty, then each signal of the earlier PDU is looked up in the fresh PDU's signal
 * list. Each earlier signal yields either a paired signal child or a missing-signal child. Without
 * an earlier PDU, no comparison takes place. ResetProperty later undoes one recorded change by
 * writing its OldValue back onto the PDU.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
	/// <summary>
	/// Compares an imported PDU with its counterpart, either inside a CAN message or inside a
	/// FlexRay frame, and pairs its signals.
	/// </summary>
	public class SynchronizingPdu : SynchronizingObject
	{
		#region Private members

		/// <summary>
		/// These names must match the first arguments in TestProperties and the branches in
		/// ResetProperty, or a recorded change cannot be reset.
		/// </summary>
		private static readonly string[] supportedProperties = new[]
		                                                       	{
		                                                       		PROPERTY_PDU_ID,
		                                                       		PROPERTY_COMMENT,
		                                                       		PROPERTY_LENGTH,
		                                                       		PROPERTY_BYTE_ORDER
		                                                       	};

		#endregion Private members

		#region Constants

		private const string PROPERTY_PDU_ID = "PduId";
		private const string PROPERTY_COMMENT = "Comment";
		private const string PROPERTY_LENGTH = "Length";
		private const string PROPERTY_BYTE_ORDER = "ByteOrder";

		#endregion Constants

		#region .ctor

		/// <summary>
		/// New pduy in candb Message
		/// </summary>
		protected internal SynchronizingPdu(SynchronizingCanMessage message, IImportedPdu pdu, IImportedPdu oldPdu, MissingSignalHandling missingSignalHandling)
			: base(pdu, message,
					oldPdu as ISynchronizableImporterObject, ImporterObjectType.PDU)
		{
			objectTypeName = Resources.PROPERTY_GRID_CAPTION_PDU;
			// The CAN path only compares properties and pairs signals when there is an earlier PDU
			// to compare against.
			if (oldPdu != null)
			{
				TestProperties(pdu, oldPdu);
				HandleCanDbSignals(pdu, oldPdu, missingSignalHandling);
			}
			else
			{
				// append signals to be deleted
				foreach (ISignal signal in (pdu).GetSignalList())
				{
					childs.Add(new SynchronizingMissingSignal((signal as ICanDBSignal), this, ImporterObjectType.SIGNAL_CANDB,
						missingSignalHandling));
				}
			}
		}

		/// <summary>
		/// New pdu in flexray frame
		/// </summary>
		/// <param name="frame"></param>
		/// <param name="pdu"></param>
		/// <param name="oldPdu"></param>
		/// <param name="missingSignalHandling"></param>
		protected internal SynchronizingPdu(SynchronizingFlexRayFrame frame, IImportedPdu pdu, IImportedPdu oldPdu, MissingSignalHandling missingSignalHandling)
			: base(pdu, frame,
					oldPdu as ISynchronizableImporterObject, ImporterObjectType.PDU)
		{
			objectTypeName = Resources.PROPERTY_GRID_CAPTION_PDU;
			// The FlexRay constructor runs the same property comparison but pairs signals through
			// HandleFlexRaySignals instead of the CAN handler.
			if (oldPdu != null)
			{
				TestProperties(pdu, oldPdu);
				HandleFlexRaySignals(pdu, oldPdu, missingSignalHandling);
			}
			else
			{
				// append signals to be deleted
				foreach (ISignal signal in (pdu).GetSignalList())
				{
					childs.Add(new SynchronizingMissingSignal((signal as IFlexRaySignal), this, ImporterObjectType.SIGNAL_CANDB,
						missingSignalHandling));
				}
			}
		}

		#endregion .ct

		#region Protected members

		/// <summary>
		/// Each get builds a new list from the static array, so a caller that edits the result
		/// leaves the shared array unchanged.
		/// </summary>
		protected override List<string> SupportedProperties
		{
			get {
                List<string> returnList = new List<string>();
                foreach (var item in supportedProperties)
                {
                    returnList.Add(item);
                }
                return returnList;}
		}

		#endregion Protected members

		#region Public members

		/// <summary>
		/// Each cast must match the boxed type that CompareProperty stored, or unboxing throws
		/// InvalidCastException. Length and ByteOrder are written through IPdu, the other two
		/// through IImportedPdu, and unknown names are ignored.
		/// </summary>
		public override void ResetProperty(SynchronizingProperty prop)
		{
			string property = prop.Property;
			if (property == PROPERTY_PDU_ID)
			{
				(prop.ImporterObject as IImportedPdu).PduID= (uint)prop.OldValue;
			}
			else if (property == PROPERTY_COMMENT)
			{
				(prop.ImporterObject as IImportedPdu).Comment = (string)prop.OldValue;
			}
			else if (property == PROPERTY_LENGTH)
			{
				(prop.ImporterObject as IPdu).Length = (uint)prop.OldValue;
			}
			else if (property == PROPERTY_BYTE_ORDER)
			{
				(prop.ImporterObject as IPdu).ByteOrder = (ByteOrder)prop.OldValue;
			}

		}

		#endregion Public members

		#region Private members

		private void TestProperties(IImportedPdu  pdu, IImportedPdu  oldPdu)
		{
			// PduId is handed a Hex32 display format, while the other three use the default
			// format.
			CompareProperty(PROPERTY_PDU_ID, oldPdu.PduID, pdu.PduID, Resources.PROPERTY_GRID_PDU_ID, PropertyValueDisplayFormat.Hex32);
			CompareProperty(PROPERTY_COMMENT, oldPdu.Comment, pdu.Comment, Resources.PROPERTY_GRID_PDU_COMMENT);
			CompareProperty(PROPERTY_LENGTH, oldPdu.Length, pdu.Length, Resources.PROPERTY_GRID_PDU_LENGTH);
			CompareProperty(PROPERTY_BYTE_ORDER, oldPdu.ByteOrder, pdu.ByteOrder, Resources.PROPERTY_GRID_PDU_BYTE_ORDER);
		}

		private void HandleCanDbSignals(IImportedPdu  pdu, IImportedPdu oldPdu, MissingSignalHandling missingSignalHandling)
		{
            var newSignals = pdu.GetSignalList();
			
			// The inner loop walks this SignalArray built from the fresh PDU, while the outer loop
			// walks the earlier PDU's list.
			SignalArray newSignal = new SignalArray();			
			newSignal.AddRange(newSignals);
            var oldSignals = oldPdu.GetSignalList();
			

			// retrieve each old signal from the newly selected signals
			foreach (ICanDBSignal signal in oldSignals)
			{
				// Example: with earlier signals A and B and fresh signals A2 and C, where A2
				// compares equal to A, A gets a SynchronizingSignalCanDb child and B gets a
				// missing-signal child. C gets no child from this method.
				bool foundAtLeastOneMachingSignal = false;
				foreach (ICanDBSignal canDBSignal in newSignal)
				{
					if (ImportHandlerNoUi.CompareCanDbSignals(canDBSignal, signal))
					{
						// Both parents are cast to ICanMessageImporter; the signal's Cyclic value
						// is carried over only when the parent messages agree on Cyclic.
						if ((pdu.Parent as ICanMessageImporter).Cyclic == (oldPdu.Parent as ICanMessageImporter).Cyclic)
						{
							// The carried-over value is set before the child is built, so
							// SynchronizingSignalCanDb already sees it.
							canDBSignal.Cyclic = signal.Cyclic;
						}
						childs.Add(new SynchronizingSignalCanDb(this, canDBSignal, signal));
						foundAtLeastOneMachingSignal = true;
						// The first fresh signal that compares equal wins; any later equal fresh
						// signal is never paired with this earlier one.
						break;
					}
				}
				if (!foundAtLeastOneMachingSignal)
				{
					childs.Add(new SynchronizingMissingSignal(signal, this, ImporterObjectType.SIGNAL_CANDB, missingSignalHandling));
				}
			}
		}

		/// <summary>
		/// Same loop as HandleCanDbSignals, but signals are matched with CompareFlexRaySignals and
		/// paired children are SynchronizingSignalFlexRay nodes.
		/// </summary>
		private void HandleFlexRaySignals(IImportedPdu  pdu, IImportedPdu oldPdu, MissingSignalHandling missingSignalHandling)
		{
            var newSignals = pdu.GetSignalList();
			
			SignalArray newSignal = new SignalArray();			
			newSignal.AddRange(newSignals);
            var oldSignals = oldPdu.GetSignalList();
			

			// retrieve each old signal from the newly selected signals
			foreach (IFlexRaySignal signal in oldSignals)
			{
				bool foundAtLeastOneMachingSignal = false;
				foreach (IFlexRaySignal frSignal in newSignal)
				{
					// A fresh signal paired with one earlier signal stays in the list, so another
					// earlier signal that also compares equal can pair with it too.
					if (ImportHandlerNoUi.CompareFlexRaySignals(frSignal, signal))
					{
						// Same rule for FlexRay: carry Cyclic over only when both parent frames
						// have the same Cyclic flag.
						if ((pdu.Parent as IFlexRayFrameImporter).Cyclic == (oldPdu.Parent as IFlexRayFrameImporter).Cyclic)
						{
							frSignal.Cyclic = signal.Cyclic;
						}
						childs.Add(new SynchronizingSignalFlexRay(this, frSignal, signal));
						foundAtLeastOneMachingSignal = true;
						break;
					}
				}
				// Every earlier signal ends with exactly one child, either paired or missing, so
				// the child count equals the earlier PDU's signal count.
				if (!foundAtLeastOneMachingSignal)
				{
					// Unmatched FlexRay signals are reported with the SIGNAL_CANDB type, as in the
					// CAN path.
					childs.Add(new SynchronizingMissingSignal(signal, this, ImporterObjectType.SIGNAL_CANDB, missingSignalHandling));
				}
			}
		}
		#endregion Private members
	}
}
