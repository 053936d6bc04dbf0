/*
 * Compares a free-running CAN protocol from a new import with the matching protocol from an old
 * project and builds the child synchronizing objects under it. The constructor first compares the
 * protocol-level properties, then takes one of two paths. In name-only mode it matches individual
 * signals across all messages. Otherwise it pairs messages by name, using the CAN ID only when
 * several new messages share a name. ResetProperty later writes a stored old value back onto the
 * importer object for any of the three supported properties.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;


namespace CALVETIX.Import.Handler
{

	/// <summary>
	/// Synchronizing object of <see cref="IFreeRunningProtocol"/> importer.
	/// </summary>
	public class SynchronizingProtocolFreeRunning : SynchronizingProtocol
	{
		/// <summary>
		/// Protocol supported properties.
		/// </summary>
		private static readonly string[] supportedProperties = new string[] { PROPERTY_BAUDRATE, PROPERTY_IS_J1939, PROPERTY_DATARATE };

		/// <summary>
		/// Property Baudrate.
		/// </summary>
		private const string PROPERTY_BAUDRATE = "BaudRate";
		/// <summary>
		/// Property IsJ1939.
		/// </summary>
		private const string PROPERTY_IS_J1939 = "IsJ1939";
		/// <summary>
		/// Property Data rate.
		/// </summary>
		private const string PROPERTY_DATARATE = "DataRate";

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="ecu">ECU of parameter protocol.</param>
		/// <param name="protocol">Importer protocol</param>
		/// <param name="oldProtocol">Importer object of old project</param>
		/// <param name="missingSignalHandling">How to handle missing Signal.</param>
		/// <param name="syncByNameOnly">Signal synchronization by name only</param>
		protected internal SynchronizingProtocolFreeRunning(SynchronizingEcu ecu,  IFreeRunningProtocol protocol, IFreeRunningProtocol oldProtocol, MissingSignalHandling missingSignalHandling, bool syncByNameOnly) : base (protocol, ecu, oldProtocol as ISynchronizableImporterObject, ImporterObjectType.PROTOCOL_FREERUNNING)
		{
			this.objectTypeName =
				Resources.PROPERTY_GRID_CAPTION_PROTOCOL_FREERUNNING;

			// Property comparison runs before any children are added, so protocol-level
			// differences are recorded first.
			this.TestProperties(protocol, oldProtocol);
			
			if (syncByNameOnly) {
				// The returned list holds old signals that found no counterpart in the new
				// protocol; ambiguous matches are not in it and are not reported here.
				List<ICanDBSignal> deletedSignals = SynchronizingSignalsByName(ecu, protocol,
				                          oldProtocol, missingSignalHandling);
				if (deletedSignals.Count > 0) {
					string deletedSignalsNameList = string.Empty;
					foreach (ISignal sig in deletedSignals) {
						// The separator goes only before the second and later names, so signals A
						// and B give "A, B".
						if (deletedSignalsNameList != string.Empty)
							deletedSignalsNameList += ", ";
						deletedSignalsNameList += sig.Name;
					}
					string message = string.Format(Resources.INFORMATION_SIGNALS_NOT_SYNCHRONIZED, deletedSignalsNameList);
					ecu.FireErrorMessage(message, MessageType.Info, true);
				}
			}
			else {
				// Each old message gathers every new message with the same name before deciding
				// how to pair it.
				foreach (ICanMessageImporter oldCMSG in oldProtocol.CanMessageList) {
					bool oldCMSGProcessed = false;
					List<ICanMessageImporter> newCMSGList = new List<ICanMessageImporter>();

					foreach (ICanMessageImporter newCMSG in protocol.CanMessageList) {
						if (newCMSG.Name == oldCMSG.Name)
							newCMSGList.Add(newCMSG);
					}

					// A single name match is paired without checking the CAN ID.
					if (newCMSGList.Count == 1) {
						childs.Add(new SynchronizingCanMessage(
							this, newCMSGList[0], oldCMSG, missingSignalHandling));
						oldCMSGProcessed = true;
					}
					else if (newCMSGList.Count > 1) {
						// With several name matches, the first one whose CanID equals the old
						// message's is used; if none does, the old message stays unprocessed.
						foreach (ICanMessageImporter newCMSG in newCMSGList) {
							if (newCMSG.CanID == oldCMSG.CanID) {
								childs.Add(new SynchronizingCanMessage(this, newCMSG, oldCMSG, missingSignalHandling));
								oldCMSGProcessed = true;
								break;
							}
						}
					}

					if (!oldCMSGProcessed) {
						// An unmatched old message is still added as a child, passed in the first
						// position with null as its counterpart.
						childs.Add(new SynchronizingCanMessage(this, oldCMSG, null,	missingSignalHandling));
					}
				}
			}
		}

		/// <summary>
		/// SynchronizingSignalsByName
		/// </summary>
		/// <param name="ecu"></param>
		/// <param name="protocol"></param>
		/// <param name="oldProtocol"></param>
		/// <param name="missingSignalHandling"></param>
		public List<ICanDBSignal> SynchronizingSignalsByName(SynchronizingEcu ecu, IFreeRunningProtocol protocol, IFreeRunningProtocol oldProtocol, MissingSignalHandling missingSignalHandling) {
			List<ICanDBSignal> deletedSignals, missingSignals;
			// Keys of the returned map are signals from oldProtocol and values are their matches
			// in protocol, despite the loop variable name below.
			Dictionary<ICanDBSignal, ICanDBSignal> syncSignals =
				MapSignals(protocol, oldProtocol, out missingSignals, out deletedSignals);

			List<ICanMessage> oldImportMessage = new List<ICanMessage>();
			foreach (ICanDBSignal newSignal in syncSignals.Keys) {
				// The matched signal's parent may be a PDU, whose own parent is the message;
				// otherwise the parent is the message directly.
				IPdu pdu = syncSignals[newSignal].Parent as IPdu;
				ICanMessageImporter newMessage = pdu != null ? (ICanMessageImporter)pdu.Parent : (ICanMessageImporter)syncSignals[newSignal].Parent;
				// Tracks messages already handled so each new message gets at most one
				// SynchronizingCanMessage, however many of its signals matched.
				if (!oldImportMessage.Contains(newMessage)) {
					foreach (ICanMessageImporter oldMessage in oldProtocol.CanMessageList) {
						// Pairing here needs both the name and the CAN ID to agree; with no such
						// old message no message child is added, but the message is still marked
						// as handled.
						if (oldMessage.Name.Equals(newMessage.Name) && oldMessage.CanID == newMessage.CanID) {
							childs.Add(new SynchronizingCanMessage(this, newMessage, oldMessage));
							break;
						}
					}
					oldImportMessage.Add(newMessage);
				}

				// The signal child gets no parent message; the matched new signal is passed first
				// and the old signal second.
				childs.Add(new SynchronizingSignalCanDb((SynchronizingCanMessage)null, syncSignals[newSignal], newSignal));
			}

			foreach (ICanDBSignal oldSignal in missingSignals) {
				// Old signals with more than one possible match are added as missing-signal
				// children.
				childs.Add(new SynchronizingMissingSignal(oldSignal, this, ImporterObjectType.SIGNAL_CANDB, missingSignalHandling));
			}

			foreach (ICanDBSignal oldSignal in deletedSignals) {
				// Old signals with no match at all are added the same way, with the same importer
				// type.
				childs.Add(new SynchronizingMissingSignal(oldSignal, this, ImporterObjectType.SIGNAL_CANDB, missingSignalHandling));
			}

			// Only the no-match list is returned, which the constructor reports as an info
			// message.
			return deletedSignals;

		}

		/// <summary>
		/// Maps Protocol Signals.
		/// </summary>
		/// <param name="protocol">The protocol object that should be mapped.</param>
		/// <param name="oldProtocol">The old protocol that is the source for the mapping.</param>
		/// <param name="missingSignals">List of missing signals in the old protocol.</param>
		/// <param name="conflictingSignals">List of conflicting signals in the new protocol.</param>
		internal static Dictionary<ICanDBSignal, ICanDBSignal> MapSignals(ICanMsgBasedProtocol protocol, ICanMsgBasedProtocol oldProtocol, out List<ICanDBSignal> missingSignals, out List<ICanDBSignal> conflictingSignals) {
			conflictingSignals = new List<ICanDBSignal>();

			// Flattens every signal of every old message into one list so matching ignores which
			// message a signal came from.
			List<ICanDBSignal> oldSignal = new List<ICanDBSignal>();
			foreach (ICanMessage message in oldProtocol.CanMessageList) {
				foreach (ICanDBSignal newSignal in message.GetSignalList()) {
					oldSignal.Add(newSignal);
				}
			}

			List<ICanDBSignal> newSignals = new List<ICanDBSignal>();
			foreach (ICanMessage message in protocol.CanMessageList) {
				foreach (ICanDBSignal newSignal in message.GetSignalList()) {
					newSignals.Add(newSignal);
				}
			}

			Dictionary<ICanDBSignal, ICanDBSignal> syncSignals = new Dictionary<ICanDBSignal, ICanDBSignal>();
			missingSignals = new List<ICanDBSignal>();
			foreach (ICanDBSignal missingSignal in oldSignal) {
				// True when another old signal shares this signal's SignalKey, which FindSignal
				// receives as a hint.
				bool isSignalDoubled = oldSignal.FindAll(o => o.SignalKey.Equals(missingSignal.SignalKey)).Count > 1;
				bool isMultipleMatch;
				ICanDBSignal matchingSignal = ImportHandlerNoUi.FindSignal(newSignals, missingSignal, true, isSignalDoubled, out isMultipleMatch);

				// Each old signal lands in exactly one outcome: ambiguous goes to missingSignals,
				// a single match goes to the map, no match goes to conflictingSignals.
				if (isMultipleMatch) {
					missingSignals.Add(missingSignal);
					continue;
				}


				if (matchingSignal != null) {
					syncSignals.Add(missingSignal, matchingSignal);
					continue;
				}


				else {
					conflictingSignals.Add(missingSignal);
					continue;
				}
			}

			return syncSignals;
		}

		/// <summary>
		/// Supported properties.
		/// </summary>
		protected override List<string> SupportedProperties {
			get {
				// A fresh list is built on each call, so callers that modify it leave the static
				// array unchanged.
				List<string> ret = new List<string>();
				foreach (string prop in supportedProperties) {
					ret.Add(prop);
				}
				return ret;
			}
		}

		/// <summary>
		/// Revert property value to original value.
		/// </summary>
		/// <param name="prop">Property that must be reset.</param>
		public override  void ResetProperty(SynchronizingProperty prop) {
			// Each case unboxes OldValue to the type the property setter takes (uint, bool,
			// double), so the stored value must be of exactly that type; other property names are
			// ignored.
			switch (prop.Property) {
				case PROPERTY_BAUDRATE:
					((IFreeRunningProtocol)prop.ImporterObject).Baudrate =
						(uint)prop.OldValue;
					break;
				case PROPERTY_IS_J1939:
					((IFreeRunningProtocol)prop.ImporterObject).IsJ1939 = (bool)prop.OldValue;
					break;
				case PROPERTY_DATARATE:
					((IFreeRunningProtocol)prop.ImporterObject).Datarate =
						(double)prop.OldValue;
					break;
			}
		}

		/// <summary>
		/// Compares the independent parameter object with the dependent parameter object
		/// to obtain possible reject propagation.
		/// </summary>
		/// <param name="protocol">Receiving protocol object.</param>
		/// <param name="oldProtocol">Sending protocol object.</param>
		private void TestProperties(IFreeRunningProtocol protocol, IFreeRunningProtocol oldProtocol) {




			// Baud rate is compared only when the new protocol gives a non-zero value, so a zero
			// in the import never overrides the old project.
			if (protocol.Baudrate!=0) {
				this.CompareProperty(PROPERTY_BAUDRATE,
					oldProtocol.Baudrate, protocol.Baudrate,
					Resources.PROPERTY_GRID_PROTO_PROP_CAN_BAUDRATE,
					PropertyValueDisplayFormat.BaudRate);

			}
			// IsJ1939 is always compared, with no guard.
			this.CompareProperty(PROPERTY_IS_J1939,
				oldProtocol.IsJ1939, protocol.IsJ1939,
				Resources.PROPERTY_GRID_PROTO_PROP_IS_J1939,
				PropertyValueDisplayFormat.Boolean);
	
			// The data rate counts only for CAN FD and only when non-zero, and it is shown with
			// the baud-rate display format.
			if (protocol.UseFd && protocol.Datarate != 0) {
				this.CompareProperty(PROPERTY_DATARATE,
					oldProtocol.Datarate, protocol.Datarate,
					Resources.PROPERTY_GRID_PROTO_PROP_CAN_FD_DATARATE,
					PropertyValueDisplayFormat.BaudRate);
			}
		}
	}
}
