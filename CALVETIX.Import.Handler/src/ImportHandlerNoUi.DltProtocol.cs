using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVETIX.Import.Handler
{
	/// <summary>
	/// Handler to merge import-data (from "foreign" files) into a measurement setup.
	/// </summary>
	public partial class ImportHandlerNoUi : IImporterProgress
	{
		#region Static Members
		/// <summary>
		/// Extract the signal name and converts the whole array information
		/// </summary>
		/// <param name="csvSig"></param>
		/// <param name="arrayIndexX"></param>
		/// <param name="arrayIndexY"></param>
		/// <param name="arrayIndexZ"></param>
		/// <param name="arrayIndexFound"></param>
		/// <returns></returns>
		public static string ExtractArraySignalName(CsvSelectedSignal csvSig, out int arrayIndexX, out int arrayIndexY, out int arrayIndexZ, out bool arrayIndexFound)
		{
			// Every index starts at -1, meaning "not present". The name is returned empty when no
			// valid trailing numeric index is found, so callers must treat an empty result as "not
			// an array signal".
			arrayIndexX = -1;
			arrayIndexY = -1;
			arrayIndexZ = -1;
			arrayIndexFound = false;
			var signalName = csvSig.SignalName;
			int indexOpen = signalName.LastIndexOf('[');

			// indexOpen > 0 requires at least one character before '['. A name like "[3]"
			// therefore yields an empty name rather than an empty base with index 3.
			var extractedName = indexOpen > 0 && signalName.EndsWith("]") ? signalName.Remove(indexOpen) : string.Empty;
			if (!string.IsNullOrEmpty(extractedName))
			{ //there is an index
				// This parses the text between the last '[' and the final ']'. For "Sig[2][5]" it
				// parses "5", and the remaining name is "Sig[2]".
				if (!int.TryParse(signalName.Remove(signalName.Length - 1).Remove(0, indexOpen + 1), out arrayIndexX))
				{
					extractedName = string.Empty;
				}
				else {
					arrayIndexFound = true;
				}
			}
			signalName = extractedName;
			// check matrix
			if (signalName.EndsWith("]"))
			{ // there is another square bracket, A2L is not supporting it so far, but already prepared
				// Indices shift left as each outer bracket is peeled off. For "M[1][4]" the result
				// is X=1 (row) and Y=4 (column).
				arrayIndexY = arrayIndexX; // the second field is the column and the first is the row

				indexOpen = signalName.LastIndexOf('[');
				if (!int.TryParse(signalName.Remove(signalName.Length - 1).Remove(0, indexOpen + 1), out arrayIndexX))
				{
					// A non-numeric inner index rejects the whole name, even though X already
					// holds a parsed value. Callers must check arrayIndexFound rather than the
					// indices.
					signalName = string.Empty;
					arrayIndexFound = false;
				}
				else {
					signalName = signalName.Remove(indexOpen);
				}
				if (signalName.EndsWith("]"))
				{  // hm, there's another one :-) - Only CSV can contain that
					// In the third dimension the shift repeats. For "C[0][1][2]" the result is
					// X=0, Y=1 and Z=2.
					arrayIndexZ = arrayIndexY;
					arrayIndexY = arrayIndexX;

					indexOpen = signalName.LastIndexOf('[');
					if (!int.TryParse(signalName.Remove(signalName.Length - 1).Remove(0, indexOpen + 1), out arrayIndexX))
					{
						signalName = string.Empty;
						arrayIndexFound = false;
					}
					else {
						signalName = signalName.Remove(indexOpen);
					}
				}
			}
			return signalName;
		}
		#endregion

		#region Dlt Transfer
		private void TransferDltMessageToModel(IDltMessage importedDltMessage, IDltProtocol dltProto, bool removeUnselectedSignals, Dictionary<string, List<IDltMessage>> oldDltMessages, bool sync)
		{
			IDltMessage destMessage = null;
			// Model messages are grouped by name. A name is matched directly only when it is
			// unique; otherwise ID and protocol must also match exactly one candidate.
			if (oldDltMessages.ContainsKey(importedDltMessage.Name))
			{ // search the model if signal already exists
				if (oldDltMessages[importedDltMessage.Name].Count > 1)
				{
					var msgs = oldDltMessages[importedDltMessage.Name].FindAll(o => { return CompareDltMessages(o, importedDltMessage); });
					// Zero or several equal candidates leave destMessage null, so a new message is
					// created instead of updating an ambiguous one.
					if (msgs.Count == 1)
					{
						destMessage = msgs[0];
						// Matched messages are taken out of the lookup. The protocol-level cleanup
						// later treats only the leftovers as absent from the file.
						oldDltMessages[importedDltMessage.Name].Remove(destMessage);
					}
				}
				else {
					destMessage = oldDltMessages[importedDltMessage.Name][0];
					// A single entry removes the whole name key, so a later imported message with
					// the same name will not match this model message again.
					oldDltMessages.Remove(importedDltMessage.Name);
				}
			}

			bool hasSelectedSignals = false;
			foreach (var signal in importedDltMessage.GetSignalList())
			{
				if (((IDltSignal)signal).Active)
				{
					hasSelectedSignals = true;
					break;
				}
			}
			var isRemoveUnselected = this.missingSignalHandling == MissingSignalHandling.RemoveMissingSignals;
			var isDisableUnselected = this.missingSignalHandling == MissingSignalHandling.DisableMissingSignals;

			// None of this message's signals is active in the import. Depending on the
			// missing-signal mode, the existing model message is removed whole or only its
			// unmatched signals are pruned or disabled.
			if (destMessage != null && !hasSelectedSignals)
			{
				if (removeUnselectedSignals && isRemoveUnselected)
				{
					dltProto.RemoveMessage(destMessage);
				}
				else if (isRemoveUnselected || isDisableUnselected)
				{
					var removeSignals = new List<IImportedSignal>();
					var modelSignals = new Dictionary<string, List<ISignal>>();
					foreach (ImportedDltSignal signalInfo in importedDltMessage.GetSignalList())
					{
						if (modelSignals.ContainsKey(signalInfo.SignalKey))
						{
							modelSignals[signalInfo.SignalKey].Add(signalInfo);
						}
						else {
							modelSignals.Add(signalInfo.SignalKey, new List<ISignal>() { signalInfo });
						}
					}
					// The lookup runs with syncByNameOnly=false, so found entries are consumed.
					// Two model signals with one key can then each pair with a separate imported
					// signal.
					foreach (IImportedSignal signal in destMessage.GetSignalList())
					{
						// search the model if signal already exists
						if (FindDltSignalInModel(signal, modelSignals, false, false) == null)
						{
							removeSignals.Add(signal);
						}
					}
					if (isRemoveUnselected)
					{
						foreach (IDltSignal signal in removeSignals)
						{
							destMessage.RemoveSignal(signal);
						}
					}
					else {
						foreach (var signal in removeSignals)
						{
							((IDltSignal)signal).Active = false;
						}
					}
				}
				return;
			}
			// Without a model counterpart there is nothing to update, and no empty message is
			// created.
			if (!hasSelectedSignals)
			{
				return;
			}

			var oldSigList = new List<IDltSignal>();
			// This records each existing signal's previous Active state. Entries still here after
			// matching belong to model signals absent from the import, and the switch below
			// decides their fate.
			var sigCheckedMap = new Dictionary<IDltSignal, bool>();

			if (destMessage != null)
			{
				foreach (IDltSignal sigInfo in destMessage.GetSignalList())
				{
					oldSigList.Add(sigInfo);
					sigCheckedMap.Add(sigInfo, sigInfo.Active);
				}
			}

			if (destMessage == null)
			{
				destMessage = CreateDltMessage(dltProto, importedDltMessage);
				if (destMessage == null)
				{
					return;
				}
				// A freshly created message has no properties yet, so a full sync is forced
				// regardless of the caller's flag.
				sync = true;
			}

			if (sync)
			{
				SyncDltMessageProperties(destMessage, importedDltMessage);
			}

			// This restarts the numbering used to build fallback names when a signal name is
			// rejected, so numbering is per message.
			_dltSignalIndex = 1;

			var allActiveSignalInfos = new List<IDltSignal>();
			foreach (ImportedDltSignal signal in importedDltMessage.GetSignalList())
			{
				allActiveSignalInfos.Add(signal);
			}

			foreach (ImportedDltSignal signal in allActiveSignalInfos)
			{
				// When several old signals share the key, FindSignal also requires the parent name
				// to match in name-only mode.
				var isDuplicateName = oldSigList.FindAll(o => o.SignalKey.Equals(signal.SignalKey)).Count > 1;
				// search the model if signal already exists
				var destSignal = FindSignal(oldSigList, signal, SynchronizeSignalsByName, isDuplicateName);
				if (destSignal != null)
				{
					// Matched signals are removed before the Active check. An unselected imported
					// signal therefore still protects its model counterpart from the cleanup
					// below.
					oldSigList.Remove(destSignal);
					sigCheckedMap.Remove(destSignal);
				}

				if (!signal.Active)
				{
					if (removeUnselectedSignals && destSignal != null)
					{ // remove not checked old signals
						destMessage.RemoveSignal(destSignal);
					}
					continue;
				}
				TransferDltSignalToModel(signal, destMessage, destSignal, sync);
				signalsHandled++;
				// Progress advances once every SIGNALS_PER_PROGRESS_STEP_TRANSFER transferred
				// signals, not per signal, and the counter carries over across messages.
				if (signalsHandled % ImportHandlerNoUi.SIGNALS_PER_PROGRESS_STEP_TRANSFER == 0)
				{
					this.PerformStep();
				}
			}

			switch (missingSignalHandling)
			{
				case MissingSignalHandling.KeepSignals:
					if (!removeUnselectedSignals)
					{
						break;
					}
					foreach (var sigBoolPair in sigCheckedMap)
					{
						if (sigBoolPair.Value == false)
						{ // signal removed, because the signal is not checked in the import window
							destMessage.RemoveSignal(sigBoolPair.Key);
						}
					}
					break;
				case MissingSignalHandling.RemoveMissingSignals:
					foreach (var sigBoolPair in sigCheckedMap)
					{
						if (sigBoolPair.Value == false)
						{ // signal removed, because the signal is not checked in the import window
							destMessage.RemoveSignal(sigBoolPair.Key);
						}
						else {
							// In RemoveMissingSignals mode, leftover signals that were active stay active. Only
							// those that were already inactive are deleted.
							sigBoolPair.Key.Active = sigBoolPair.Value;
						}
					}
					break;
				case MissingSignalHandling.DisableMissingSignals:
					if (!removeUnselectedSignals)
					{
						foreach (var sigBoolPair in sigCheckedMap)
						{
							// DisableMissingSignals mode turns off every leftover signal only when unselected
							// signals are not being removed.
							sigBoolPair.Key.Active = false;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Creates the dlt message
		/// </summary>
		/// <param name="proto">protocol used as parent for the message</param>
		/// <param name="importedDltMessage">information about the message from the file</param>
		/// <returns>new DltMessage</returns>
		protected IDltMessage CreateDltMessage(IDltProtocol proto, IDltMessage importedDltMessage)
		{
			// create new message for the model
			var dltMessage = Factory.CreateDltMessage();
			// The message is attached before naming so that a rejected name still leaves a usable
			// message carrying the default name, reported as a warning.
			proto.AddMessage(dltMessage);

			try
			{
				dltMessage.Name = importedDltMessage.Name;
			}
			catch (Exception ex)
			{
				string message = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_MESSAGE_NAME, importedDltMessage.Name, dltMessage.Name, ex.Message);
				FireErrorMessage(message, MessageType.Warning, false);
			}
			return dltMessage;
		}

		/// <summary>
		/// Synchronize the message with the read information. It doesn't synchronize signals.
		/// </summary>
		/// <param name="dltMessage">model message</param>
		/// <param name="importedDltMessage">imported message</param>
		protected void SyncDltMessageProperties(IDltMessage dltMessage, IDltMessage importedDltMessage)
		{
			dltMessage.MessageId = importedDltMessage.MessageId;
			dltMessage.Length = importedDltMessage.Length;
			dltMessage.MessageInfo = importedDltMessage.MessageInfo;
			dltMessage.ApplicationId = importedDltMessage.ApplicationId;
			dltMessage.ContextId = importedDltMessage.ContextId;
			dltMessage.SourceFileName = importedDltMessage.SourceFileName;
			dltMessage.LineNumber = importedDltMessage.LineNumber;
			// Size definitions are replaced rather than merged, so entries that exist only in the
			// model are dropped.
			dltMessage.SignalSizeDefinitions.Clear();
			for (int i = 0; i < importedDltMessage.SignalSizeDefinitions.GetEntryCount(); i++)
			{
				dltMessage.SignalSizeDefinitions.AddEntryClone(importedDltMessage.SignalSizeDefinitions.GetEntry(i));
			}
		}

		/// <summary>
		/// Transfers the dlt signal from import information to dlt signal of the model.
		/// </summary>
		/// <param name="importedSignal">information about the signal from the file</param>
		/// <param name="dltMessage">parent dlt message</param>
		/// <param name="destSignal">old found signal from model</param>
		/// <param name="sync">true if attributes and signal information should be synchronized</param>
		private void TransferDltSignalToModel(ImportedDltSignal importedSignal, IDltMessage dltMessage, IDltSignal destSignal, bool sync)
		{
			if (destSignal == null)
			{
				destSignal = Factory.CreateDltSignal();
				dltMessage.AddSignal(destSignal);
				try
				{
					destSignal.Name = importedSignal.Name;
				}
				catch (Exception ex)
				{
					// A rejected name falls back to the current name plus a counter, with up to
					// 100 attempts. For example, with _dltSignalIndex=3, the candidates are Name3,
					// Name4, and so on. The index advances only on success.
					int i = 0;
					string name = destSignal.Name + (_dltSignalIndex + i).ToString();
					bool firstTry = true;
					while (firstTry && i < 100)
					{
						try
						{
							destSignal.Name = name;
							firstTry = false;
							_dltSignalIndex++;
						}
						catch
						{
							i++;
							name = destSignal.Name + (_dltSignalIndex + i).ToString();
						}
					}

					string message = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, importedSignal.SignalKey, destSignal.Name, ex.Message);
					FireErrorMessage(message, MessageType.Warning, false);
				}

				try
				{
					destSignal.Active = true;
				}
				catch (Exception ex)
				{
					string message = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name, ex.Message);
					FireErrorMessage(message, MessageType.Warning, false);
				}
				if (supportsEventSignals)
				{
					destSignal.Cyclic = importedSignal.Cyclic;
				}
				// A new signal always gets its full properties transferred.
				sync = true;
			}
			if (!sync && supportsEventSignals)
			{
				destSignal.Cyclic = importedSignal.Cyclic;
			}
			// A sample rate is applied only for cyclic signals with a positive imported rate.
			if (importedSignal.SamplingRate > 0 && destSignal.Cyclic)
			{
				SetBestMatchingSampleRate(destSignal, importedSignal.SamplingRate);
			}
			if (sync)
			{
				// DisplayIdentifier falls back to the signal name when the file gives none.
				TransferSignalPropertiesToModel(importedSignal, destSignal);
				((IImportedSignal)destSignal).DisplayIdentifier = string.IsNullOrEmpty(importedSignal.DisplayIdentifier) ? importedSignal.Name : importedSignal.DisplayIdentifier;
				((IImportedSignal)destSignal).SignalKey = importedSignal.SignalKey;
				destSignal.PduId = importedSignal.PduId;
				switch (importedSignal.DataType)
				{
					// String settings are copied only for text types. TEXT takes termination and
					// encoding; TEXT_FIXED additionally takes the length-prefix and min/max length.
					case DataType.TEXT:
                        destSignal.StringTermination = importedSignal.StringTermination;
                        destSignal.StringEncoding = importedSignal.StringEncoding;
						break;
					case DataType.TEXT_FIXED:
                        destSignal.PrefixedLengthBits = importedSignal.PrefixedLengthBits;
                        destSignal.StringTermination = importedSignal.StringTermination;
                        destSignal.StringEncoding = importedSignal.StringEncoding;
                        destSignal.StringLengthInfo = importedSignal.StringLengthInfo;
                        destSignal.StringMinLength = importedSignal.StringMinLength;
                        destSignal.StringMaxLength = importedSignal.StringMaxLength;
						break;
				}
			}
		}

		/// <summary>
		/// Transfers the Dlt protocol including the signals and messages to the model.
		/// </summary>
		/// <param name="importedDltProto">all dlt messages from file</param>
		/// <param name="ecu">target parent for protocol</param>
		/// <param name="removeUnselectedSignals">true if signals should be deleted, otherwise false</param>
		/// <param name="sync">true, if signals should be synchronized or added if necessary, otherwise only selected signals will be transfered to the model</param>
		protected void TransferDltProtocolToModel(IDltProtocol importedDltProto, IEcu ecu, bool removeUnselectedSignals, bool sync)
		{
			#region Dlt-Protokoll finden oder anlegen
			IDltProtocol destProto = null;
			// Only the first DLT protocol of the ECU is reused, whether it is TCP or UDP.
			if (ecu.Protocols != null)
			{
				foreach (IProtocol proto in ecu.Protocols)
				{
					if (proto is IDltProtocol)
					{
						destProto = (IDltProtocol)proto;
						break;
					}
				}
			}
			var hasSelectedSignals = false;
			foreach (IDltMessage dltMessage in importedDltProto.MessageList)
			{
				foreach (var signal in dltMessage.GetSignalList())
				{
					if (((IImportDialogSignal)signal).Selected)
					{
						hasSelectedSignals = true;
						break;
					}
				}
				if (hasSelectedSignals)
				{
					break;
				}
			}
			// When nothing is selected, the existing protocol is dropped only if removal is
			// requested; otherwise the model stays untouched.
			if (!hasSelectedSignals)
			{
				if (destProto != null)
				{
					if (removeUnselectedSignals)
					{
						ecu.RemoveProtocol(destProto);
					}
				}
				return;
			}
			var protName = importedDltProto is IDltProtocolTcp ? Resources.PROTOCOL_NAME_DLT_ON_TCP : Resources.PROTOCOL_NAME_DLT_ON_UDP;
			if (destProto == null)
			{
				if (importedDltProto is IDltProtocolTcp)
				{
					destProto = Factory.CreateDltProtocolTcp(ecu);
				}
				else {
					destProto = Factory.CreateDltProtocolUdp(ecu);
				}
				if (destProto == null)
				{
					// A failed protocol creation aborts the whole import, unlike message or signal
					// failures, which only warn.
					throw new ApplicationException(string.Format(Resources.ERROR_PROTOCOL_CREATION_FAILED, protName));
				}
				SetProtocolName(destProto, ecu.A2LFile);
				ecu.AddProtocol(destProto);
				// A new protocol forces a full sync of every message into it.
				sync = true;
			}
			#endregion

			ProtocolTypes whatTypeIsThat = ProtocolInterface2ProtocolType(destProto);
			// An empty rate table means no restriction. The fallback range is 1e-6 to 1e9, which
			// accepts any positive rate.
			supportedProtocolSampleRates = this.supportedSampleRates.Count > 0 ? this.supportedSampleRates[whatTypeIsThat] : new List<DoubleValueRange> { new DoubleValueRange(0.000001, 1000000000) };

			SetProgressStatus(string.Format(Properties.Resources.MESSAGE_PROGRESS_PROTOCOL, protName));

			#region Sync Dlt messages
			// This groups the existing messages by name for matching. TransferDltMessageToModel
			// removes matched ones, so the leftover entries afterwards are messages absent from
			// the import.
			var dltMessList = new Dictionary<string, List<IDltMessage>>();
			if (destProto.MessageList != null)
			{
				foreach (IDltMessage dltMessage in destProto.MessageList)
				{
					if (dltMessList.ContainsKey(dltMessage.Name))
					{
						dltMessList[dltMessage.Name].Add(dltMessage);
					}
					else {
						dltMessList.Add(dltMessage.Name, new List<IDltMessage>() { dltMessage });
					}
				}
			}
			foreach (IDltMessage dltMessage in importedDltProto.MessageList)
			{
				TransferDltMessageToModel(dltMessage, destProto, removeUnselectedSignals, dltMessList, sync);
			}
			#endregion

			switch (missingSignalHandling)
			{
				case MissingSignalHandling.KeepSignals:
					if (!removeUnselectedSignals)
					{
						break;
					}
					foreach (var messages in dltMessList)
					{
						foreach (IDltMessage message in messages.Value)
						{
							bool hasSigs = false;
							foreach (IDltSignal signal in message.GetSignalList())
							{
								if (!signal.Active)
								{
									// Leftover messages lose their inactive signals, and a message
									// left with no active signal is removed from the protocol.
									message.RemoveSignal(signal);
								}
								else {
									hasSigs = true;
								}
							}
							if (!hasSigs)
							{
								destProto.RemoveMessage(message);
							}
						}
					}
					break;
				case MissingSignalHandling.RemoveMissingSignals:
					foreach (var messages in dltMessList)
					{
						foreach (IDltMessage message in messages.Value)
						{
							bool hasSigs = false;
							foreach (IDltSignal signal in message.GetSignalList())
							{
								if (!signal.Active)
								{
									message.RemoveSignal(signal);
								}
								else {
									hasSigs = true;
								}
							}
							if (!hasSigs)
							{
								destProto.RemoveMessage(message);
							}
						}
					}
					break;
				case MissingSignalHandling.DisableMissingSignals:
					if (!removeUnselectedSignals)
					{
						foreach (var messages in dltMessList)
						{
							foreach (IDltMessage message in messages.Value)
							{
								foreach (var signal in message.GetSignalList())
								{
									((IDltSignal)signal).Active = false;
								}
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// Finds the dlt signal in the model and removes it from the list of model signals.
		/// </summary>
		/// <param name="signal">new read signal</param>
		/// <param name="oldSignalList">list of signals from the model</param>
		/// <param name="syncByNameOnly">only signal names are taken to find the corresponding signal in the list</param>
		/// <param name="duplicateName">only sync name also if there are signals which are in sync. If this flag is true, it ignores the list parameter on the same name</param>
		private static ISignal FindDltSignalInModel(IImportedSignal signal, IDictionary<string, List<ISignal>> oldSignalList, bool syncByNameOnly, bool duplicateName)
		{
			string key = signal.SignalKey;
			// Entries are consumed on match, so a key disappears once all its model signals have
			// been paired.
			if (!oldSignalList.TryGetValue(key, out List<ISignal> sigs))
			{
				return null;
			}
			if (sigs.Count < 1)
			{
				return null;
			}
			var dltOldSignals = new List<IDltSignal>();
			foreach (var item in sigs)
			{
				// Only signals whose grandparent is a DLT protocol are considered.
				if (item is IDltSignal sig && sig.Parent.Parent is IDltProtocol)
				{
					dltOldSignals.Add(sig);
				}
			}
			var signalInMessage = FindSignal(dltOldSignals, signal, syncByNameOnly, duplicateName);
			if (!syncByNameOnly && signalInMessage != null)
			{
				// In name-only mode nothing is consumed, so one model signal may match several
				// imported ones.
				sigs.Remove(signalInMessage);
			}
			if (sigs.Count < 1)
			{
				oldSignalList.Remove(key);
			}
			return signalInMessage;
		}

		/// <summary>
		/// Finds the signal from model.
		/// </summary>
		/// <param name="oldSignalList">list of signals from the model</param>
		/// <param name="signal">signal from file</param>
		/// <param name="syncByNameOnly">only signal names are taken to find the corresponding signal in the list</param>
		/// <param name="duplicateName">only sync name also if there are signals which are in sync. If this flag is true, it ignores the list parameter on the same name</param>
		/// <returns></returns>
		private static IDltSignal FindSignal(List<IDltSignal> oldSignalList, IImportedSignal signal, bool syncByNameOnly, bool duplicateName)
		{
			IDltSignal retSignal = null;
			var sigKey = signal.SignalKey;
			var oldDltSigList = oldSignalList.FindAll(o =>
				{
					return o.SignalKey.Equals(sigKey, StringComparison.Ordinal);
				});

			if (oldDltSigList.Count < 1)
			{
				return null;
			}
			else if (oldDltSigList.Count == 1)
			{
				if (syncByNameOnly)
				{
					if (!duplicateName)
					{
						retSignal = oldDltSigList[0];
					}
					else if (signal.Parent.Name.Equals(oldDltSigList[0].Parent.Name, StringComparison.Ordinal))
					{
						retSignal = oldDltSigList[0];
					}
				}
				else {
					var paramParent = signal.Parent;
					var oldSignalParent = oldDltSigList[0].Parent;
					if (paramParent.Name.Equals(oldSignalParent.Name, StringComparison.Ordinal))
					{
						var dltProtocol = paramParent.Parent as IDltProtocol;
						var oldDltProtocol = oldSignalParent.Parent as IDltProtocol;
						// Identity across ECUs is decided by EcuKey.
						var ecu = dltProtocol.Parent as IEcu;
						var oldEcu = oldDltProtocol.Parent as IEcu;
						if (ecu.EcuKey.Equals(oldEcu.EcuKey))
						{
							retSignal = oldDltSigList[0];
						}
					}
				}
			}
			else {
				// For several candidates, matching narrows step by step: first by the same message
				// (name, ID and protocol), then by bit count, then by start bit. It stops at the
				// first step that yields exactly one match; otherwise the result is null.
				var sigsMessage = oldDltSigList.FindAll(o => { return CompareDltMessages((IDltMessage)o.Parent, (IDltMessage)signal.Parent); });
				if (sigsMessage.Count == 1)
				{
					retSignal = sigsMessage[0];
				}
				else {
					// The bit-count and start-bit filters both narrow sigsMessage independently;
					// the start-bit filter does not narrow the bit-count result.
					var sigsBits = sigsMessage.FindAll(o => { return o.BitCount == signal.BitCount; });
					if (sigsBits.Count == 1)
					{
						retSignal = sigsBits[0];
					}
					else {
						var sigBitStart = sigsMessage.FindAll(o => { return o.StartBit == signal.StartBit; });
						if (sigBitStart.Count == 1)
						{
							retSignal = sigBitStart[0];
						}
					}
				}
			}
			return retSignal;
		}

		/// <summary>
		/// Compare two messages for equality.
		/// </summary>
		/// <param name="message1">message</param>
		/// <param name="message2">message</param>
		/// <returns>true for same, otherwise false</returns>
		internal static bool CompareDltMessages(IDltMessage message1, IDltMessage message2)
		{
			if (message2 == null)
			{
				return false;
			}
			if (!message1.Name.Equals(message2.Name, StringComparison.Ordinal))
			{
				return false;
			}
			if (message1.MessageId != message2.MessageId)
			{
				return false;
			}
			// Parents that are not Ethernet DLT protocols become null, which makes the comparison
			// fail.
			IDltProtocolEthernet dltProto1 = message1.Parent as IDltProtocolEthernet;
			IDltProtocolEthernet dltProto2 = message2.Parent as IDltProtocolEthernet;
			return CompareDltProtocols(dltProto1, dltProto2);
		}

		/// <summary>
		/// Compare two Dlt protocols for equality.
		/// </summary>
		/// <param name="proto1">protocol</param>
		/// <param name="proto2">protocol</param>
		/// <returns>true for same, otherwise false</returns>
		private static bool CompareDltProtocols(IDltProtocolEthernet proto1, IDltProtocolEthernet proto2)
		{
			if (proto2 == null)
			{
				return false;
			}
			// TCP and UDP variants never compare equal, even on the same ECU.
			if ((proto1 is IDltProtocolUdp) != (proto2 is IDltProtocolUdp))
			{
				return false;
			}
			IEcu ecu1 = proto1.Parent as IEcu;
			IEcu ecu2 = proto2.Parent as IEcu;
			return CompareEcus(ecu1, ecu2);
		}
		#endregion
	}
}
