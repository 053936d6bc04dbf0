/*
 * Builds a comparison node for one J1939 message by comparing message with oldMessage through
 * SynchronizingObject. TestProperties passes five message properties to CompareProperty. The full
 * constructor's HandleSignals pairs each oldMessage signal with a message signal via
 * ImportHandlerNoUi.CompareJ1939Signals and adds a matched or missing-signal child. With no
 * oldMessage, each signal of message becomes a missing-signal child. ResetProperty writes a
 * recorded old value back, using the same property keys.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
	public class SynchronizingJ1939Message : SynchronizingObject
	{
		#region Private members

		/// <summary>
		/// Keys this message exposes; each one has a CompareProperty call in TestProperties and a
		/// branch in ResetProperty.
		/// </summary>
		private static readonly string[] supportedProperties = new[]
		                                                       	{
		                                                       		PROPERTY_CAN_ID,
		                                                       		PROPERTY_COMMENT,
		                                                       		PROPERTY_LENGTH,
		                                                       		PROPERTY_CYCLIC,
		                                                       		PROPERTY_ON_REQUEST_ONLY
		                                                       	};

		#endregion Private members

		#region Constants

		private const string PROPERTY_CAN_ID = "CanIdentifier";
		private const string PROPERTY_COMMENT = "Comment";
		/// <summary>
		/// The key "Dlc" stands for the Length property; ResetProperty matches this key, not the
		/// member name.
		/// </summary>
		private const string PROPERTY_LENGTH = "Dlc";
		private const string PROPERTY_CYCLIC = "Cyclic";
		private const string PROPERTY_ON_REQUEST_ONLY = "OnRequestOnly";

		#endregion Constants

		#region .ctor

		/// <summary>
		/// New message
		/// </summary>
		protected internal SynchronizingJ1939Message(SynchronizingProtocolJ1939 protocol, IJ1939MessageImporter message, IJ1939MessageImporter oldMessage, MissingSignalHandling missingSignalHandling)
			: base(message, protocol,
					oldMessage as ISynchronizableImporterObject, ImporterObjectType.MESSAGE_J1939)
		{
			objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_J9139;
			if (oldMessage != null)
			{
				TestProperties(message, oldMessage);
				HandleSignals(message, oldMessage, missingSignalHandling);
			}
			else
			{
				// append signals to be deleted
				foreach (ISignal signal in (message).GetSignalList())
				{
					childs.Add(new SynchronizingMissingSignal((signal as IJ1939Signal), this, ImporterObjectType.SIGNAL_J1939,
						missingSignalHandling));
				}
			}
		}

		/// <summary>
		/// New J1939 message that does not need to create any childs.
		/// </summary>
		/// <param name="protocol"></param>
		/// <param name="message"></param>
		/// <param name="oldMessage"></param>
		internal SynchronizingJ1939Message(SynchronizingProtocolJ1939 protocol, IJ1939MessageImporter message,
			IJ1939MessageImporter oldMessage)
			: base(message, protocol,
					oldMessage as ISynchronizableImporterObject, ImporterObjectType.MESSAGE_J1939)
		{
			objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_J9139;
			// Only properties are compared; no signal children are created.
			if (oldMessage != null)
			{
				TestProperties(message, oldMessage);
			}
		}

		#endregion .ctor

		#region Protected members

		protected override List<string> SupportedProperties
		{
			// A new list on every get keeps the static array unchanged, whatever the caller does
			// with the result.
			get { List<string> returnList = new List<string>();
				foreach (var item in supportedProperties){ 
						returnList.Add(item);
					} ;
				return returnList; }
		}

		#endregion Protected members

		#region Public members

		/// <summary>
		/// Unboxes prop.OldValue to the exact type of each property, e.g. a boxed bool for Cyclic
		/// and OnRequestOnly, and assigns it to prop.ImporterObject, which is expected to be an
		/// IJ1939MessageImporter; unknown keys leave the object unchanged.
		/// </summary>
		public override void ResetProperty(SynchronizingProperty prop)
		{
			string property = prop.Property;
			if (property == PROPERTY_CAN_ID)
			{
				(prop.ImporterObject as IJ1939MessageImporter).CanID = (uint)prop.OldValue;
			}
			else if (property == PROPERTY_COMMENT)
			{
				(prop.ImporterObject as IJ1939MessageImporter).Comment = (string)prop.OldValue;
			}
			else if (property == PROPERTY_LENGTH)
			{
				(prop.ImporterObject as IJ1939MessageImporter).Length = (ushort)prop.OldValue;
			}
			else if (property == PROPERTY_CYCLIC)
			{
				(prop.ImporterObject as IJ1939MessageImporter).Cyclic = (bool)prop.OldValue;
			}
			else if (property == PROPERTY_ON_REQUEST_ONLY)
			{
				(prop.ImporterObject as IJ1939MessageImporter).OnRequestOnly = (bool)prop.OldValue;
			}
		}

		#endregion Public members

		#region Private members

		private void TestProperties(IJ1939MessageImporter  message, IJ1939MessageImporter oldMessage)
		{
			// Only the CAN ID gets the Hex32 display format; the other four calls pass no format.
			CompareProperty(PROPERTY_CAN_ID, oldMessage.CanID, message.CanID, Resources.PROPERTY_GRID_MESSAGE_CAN_ID, PropertyValueDisplayFormat.Hex32);
			CompareProperty(PROPERTY_COMMENT, oldMessage.Comment, message.Comment, Resources.PROPERTY_GRID_MESSAGE_COMMENT);
			CompareProperty(PROPERTY_LENGTH, oldMessage.Length, message.Length, Resources.PROPERTY_GRID_MESSAGE_LENGTH);
			CompareProperty(PROPERTY_CYCLIC, oldMessage.Cyclic, message.Cyclic, Resources.PROPERTY_GRID_MESSAGE_IS_CYCLIC);
			CompareProperty(PROPERTY_ON_REQUEST_ONLY, oldMessage.OnRequestOnly, message.OnRequestOnly, Resources.PROPERTY_GRID_MESSAGE_ON_REQUEST_ONLY);
		}

		/// <summary>
		/// newSignal holds a SignalArray copy of message's signals, and oldSignals comes from
		/// oldMessage. Every oldMessage signal that is not skipped yields one child, either matched
		/// or missing; signals found only in message get none.
		/// </summary>
		private void HandleSignals(IJ1939MessageImporter  message, IJ1939MessageImporter oldMessage, MissingSignalHandling missingSignalHandling)
		{
            var newSignals = message.GetSignalList();
            
			SignalArray newSignal = new SignalArray();
			newSignal.AddRange(newSignals);
            var oldSignals = oldMessage.GetSignalList();
            
			
			// retrieve each old signal from the newly selected signals, skipping the SPN status signals
			
			foreach (IJ1939Signal  signal in oldSignals)
			{
				// A skipped SPN status signal gets no child at all, so an old FMI status signal
				// never shows up as missing even when message lacks it.
				if (signal is IJ1939SpnStatusFMISignal || signal is IJ1939SpnStatusOccuranceCountSignal || signal is IJ1939SpnStatusSignal)
				{
					continue;
				}
				bool foundAtLeastOneMachingSignal = false;
				// The scan stops at the first message signal for which CompareJ1939Signals returns
				// true.
				foreach (IJ1939Signal  j1939Signal in newSignal)
				{
					if (ImportHandlerNoUi.CompareJ1939Signals(j1939Signal, signal))
					{
						// The old signal's Cyclic flag is copied onto the matched signal only when
						// both messages share the same Cyclic setting; this changes the signal
						// object from message itself.
						if (message.Cyclic == oldMessage.Cyclic)
						{
							j1939Signal.Cyclic = signal.Cyclic;
						}
						childs.Add(new SynchronizingSignalJ1939(this, j1939Signal, signal));	
						foundAtLeastOneMachingSignal = true;
						break;
					}
				}
				if (!foundAtLeastOneMachingSignal)
				{
					childs.Add(new SynchronizingMissingSignal(signal, this, ImporterObjectType.SIGNAL_J1939, missingSignalHandling));
				}
			}
		}
		#endregion Private members
	}
}
