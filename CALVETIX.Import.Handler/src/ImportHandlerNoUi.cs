using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.ASAP2Importer;
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Import.CanDbImporter;
using CALVETIX.Import.DiagnosticImporter;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.LdfImporter;
using CALVETIX.Import.ODXImporter;
using CALVETIX.Import.PDXImporter;
using CALVETIX.Import.UdsAcquisitionXmlImporter;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
	/// <summary>
	/// Class for handling the import of measurement signal and event definitions
	/// (user interface independent (RemoteControlManager, command line))
	/// </summary>
	public partial class ImportHandlerNoUi : IImporterProgress
	{
		#region Constants

		/// <summary>
		/// constant for text for the CSV file header line
		/// </summary>
		public const string CsvHeaderLine = "IPEmotionCSVFilter";

		/// <summary>
		/// constant for text for the CSV file parts header line
		/// </summary>
		public const string CsvColumnSignalName = "SignalName";
		public const string CsvColumnMessageName = "MessageName";
		public const string CsvColumnMessageId = "MessageId";
		public const string CsvColumnEcuName = "EcuName";
		public const string CsvColumnPduName = "PduName";
		public const string CsvColumnDaqListName = "DaqListName";
		public const string CsvColumnDaqListNumber = "DaqListNumber";
		public const string CsvColumnIpAddress = "IpAddress";
		public const string CsvColumnPortNumber = "PortNumber";
		public const string CsvColumnBaseCycle = "BaseCycle";
		public const string CsvColumnCycleRepetition = "CycleRepetition";
		public const string CsvColumnSamplerate = "Samplerate";

		#endregion
		
        private int _dltSignalIndex;
        private int pduSignalIndex;
		protected const int SIGNALS_PER_PROGRESS_STEP_TRANSFER = 500;
		private const string GROUP_NAME_COMMON_SETTINGS = "CommonSettings";
		private const string NODE_NAME_EXPERT_MODE = "expertMode";
		private const string NODE_NAME_EXPERT_MODE_SETTINGS = "expertModeSettings";

		public const string GROUP_NAME_IMPORT_DIALOG_SETTINGS = "ImportSettings";

		private const string NODE_NAME_USE_NOT_ASSIGNED_DAQ_LIST = "useNotAssignedDaqList";
		private const string NODE_NAME_USE_DISPLAY_IDENTIFIER = "useDisplayIdentifierAsName";
		public const string NODE_NAME_ENABLE_ERROR_LOG_FILE = "writeImportLogFile";
		private const string NODE_NAME_SPLIT_FLEXRAY_SIGNAL_NAMES = "splitFlexRaySignalNames";
		private const string NODE_NAME_PROHIBIT_DAQ_LIST_OVERFILL = "prohibitDaqListOverfill";
		private const string NODE_NAME_USE_STANDARD_DIALOGS = "useStandardDialogs";
		private const string NODE_NAME_CHECK_FOR_DUPLICATE_NAMES = "checkForDuplicateSignalNames";
		private const string NODE_NAME_ALWAYS_SPLIT_ARRAY_SIGNALS = "alwaysSplitArraySignals";
		private const string NODE_NAME_IGNORE_BIT_MASK = "ignoreBitMask";
		private const string NODE_NAME_USE_SHORT_LABEL_INSTEAD_OF_VERBAL_TABLE_TEXT = "useShortLabelInsteadOfVerbalTableText";
		private const string NODE_NAME_SYNCHRONIZE_SIGNALS_BY_NAME = "synchronizeSignalsByName";
		private const string NODE_NAME_ECU_NAME_FORMAT = "ecuNameFormat";
		private const string NODE_NAME_DONT_MAP_CHARACTERISTICS_TO_RAM = "dontMapCharacteristicsToRam";
		private const string NODE_NAME_MAX_ARRAY_SIGNAL_SIZE = "maxArraySignalSize";

		private const ProtocolTypes SupportedProtocols =
			ProtocolTypes.CCP |
			ProtocolTypes.UDS |
			ProtocolTypes.None |
			ProtocolTypes.XCPonCAN |
			ProtocolTypes.XCPonCAN |
			ProtocolTypes.XCPonCAN |
			ProtocolTypes.XCPonUDP |
			ProtocolTypes.None |
			ProtocolTypes.None |
			ProtocolTypes.None |
			ProtocolTypes.None |
			ProtocolTypes.None |
			ProtocolTypes.None |
			ProtocolTypes.None |
			ProtocolTypes.None |
			ProtocolTypes.None |
			ProtocolTypes.None |
			ProtocolTypes.XCPonCAN |
			ProtocolTypes.FlexRay |
			ProtocolTypes.None |
			ProtocolTypes.None |
      ProtocolTypes.None;

		/// <summary>
		/// Holds the imported signals being transferred into the model.
		/// </summary>
		protected ImportedSignalList signalList;

		/// <summary>
		/// Protocol type(s) supported by import
		/// </summary>
		protected ProtocolTypes supportedProtocols;

		/// <summary>
		/// Supported values for sampling rate
		/// </summary>
		private IList<DoubleValueRange> supportedProtocolSampleRates;

		/// <summary>
		/// Missing signal handling
		/// </summary>
		protected MissingSignalHandling missingSignalHandling;

		/// <summary>
		/// Signals with name containing "EventByte_" or "_Multi" are treated as
		/// state signals
		/// </summary>
		private bool checkForStatusSignals;

		/// <summary>
		/// Determines, whether protocol supports output measurements
		/// </summary>
		private bool protocolSupportsOutputMeasurements;

		/// <summary>
		/// When set, signals placed in event DAQ lists are created as non-cyclic.
		/// </summary>
		private bool supportsEventSignals;
		private bool supportsPackedDaqLists;

		/// <summary>
		/// Determines, whether protocol supports multiple multiplexer values per signal
		/// </summary>
		private bool supportsMultipleMultiplexerValuesPerSignal;


		/// <summary>
		/// number of signals that have been handled during import
		/// </summary>
		private int signalsHandled;

		/// <summary>
		/// warning strings occuring during import
		/// </summary>
		protected List<string> warningsTexts;

    private IImporterProgress noUiProgress;

    /// <summary>
    /// Counts completed jobs for progress reporting.
    /// </summary>
    private int handledJobs;

    private ITransmissionClass fastTransmissionClass;
    private ITransmissionClass mediumTransmissionClass;
    private ITransmissionClass slowTransmissionClass;
    private ITransmissionClass pollingTransmissionClass;
    
    private int signalIndex;
    private int someIpSignalIndex;

		#region CCP Import

		/// <summary>
		/// Transfers a CCP signal from the imported protocol into the Emotion protocol instance
		/// </summary>
		/// <param name="importedSignal">pointer to the imported signal to be transferred</param>
		/// <param name="ccpProto">destination project</param>
		/// <param name="destSignal">CCP signal to be handled, null if it doesn't yet exist</param>
		/// <param name="sync">empty imported values allowed, matching signals are created</param>
		/// <param name="arrayIndex">array index of the array signal, only used for array signals</param>
		private void TransferCcpSignalToModel(
			ImportedCcpSignal importedSignal, 
			ICcpProtocol ccpProto, 
			ICcpSignal destSignal, 
			int arrayIndex,
			string arrayDaqListName,
			bool configViaDaqList, 
			bool sync, 
			bool arraySignalUsesDifferentDaqLists)
		{
			IList<IDaqList> daqLists = null;
			ICcpDaqList ccpDaqList = null;
			ICcpCalibrationPage calPage = null;

			// find the matching calibration page or DAQ list
			if (importedSignal.SignalType == ImportedSignalType.Characteristic)
			{
				calPage = FindCalibrationPage(ccpProto, importedSignal);
			}
			else  // it is a DAQ signal
			{
				// A DAQ list named for the whole array overrides the signal's own DAQ list only
				// when the names differ; if no list of that name exists, the normal lookup below
				// is used.
				if (!string.IsNullOrEmpty(arrayDaqListName) && !importedSignal.DaqList.Name.Equals(arrayDaqListName))
				{
					daqLists = FindDaqListsByName(arrayDaqListName);
				}
				if (daqLists == null || daqLists.Count < 1)
				{
					if (configViaDaqList)
					{
						// Lookup falls back from name, event and list number to name and event
						// only; the second lookup must return at least one list, otherwise this is
						// treated as an internal error.
						daqLists = FindDaqListsByNameAndEventNumberAndListNumber(importedSignal.DaqList);
						if (daqLists == null || daqLists.Count < 1)
						{
							daqLists = FindDaqListsByNameAndEventNumber(importedSignal.DaqList);
							if (daqLists.Count < 1) throw new ApplicationException("Internal error in FindDaqListsByNameAndEventNumber.");
						}
					}
					else // configuration by sample rate
					{
						// Byte arrays go to polling lists; all other signals are placed by sample
						// rate.
						daqLists = (importedSignal.DataType == DataType.BLOCK)
										 ? FindPollingDaqLists(ccpProto.DaqLists)
										 : FindDaqListsBySampleRate(importedSignal.SamplingRate, ccpProto.DaqLists);

						if (daqLists.Count < 1)
							throw new ApplicationException("Internal error in FindDaqListsBySampleRate.");
					}
				}
				
				// The first match is the default target; for existing signals it may be replaced
				// below by a candidate matching the current list.
				ccpDaqList = (ICcpDaqList)daqLists[0];
			}
			
			// Instantiate/modify internal signal
			if (destSignal != null)
			{
				// A signal that switches between calibration and DAQ cannot be retyped; it is
				// removed from its old parent and recreated below with the right type.
				if ((importedSignal.SignalType == ImportedSignalType.Characteristic) != (destSignal.SignalType == ImportedSignalType.Characteristic))
				{
					if (destSignal.SignalType == ImportedSignalType.Characteristic)
					{
						((ICcpCalibrationPage)destSignal.Parent).RemoveSignal(destSignal, true);
					}
					else
					{
						((ICcpDaqList)destSignal.Parent).RemoveSignal(destSignal, false);
					}

					// force instantiation of a new signal with right type
					destSignal = null;
				}
			}

			// No corresponding internal signal exists -> create new one
			if (destSignal == null)
			{
				destSignal = Factory.CreateCcpSignal(importedSignal.SignalType);
				var ccpDaqListImporter = ccpDaqList as ICcpDaqListImporter;
				if (ccpDaqListImporter != null)
				{
					// Only a new signal placed in an event DAQ list becomes non-cyclic, and only
					// if the protocol supports event signals; existing signals are adjusted in the
					// move branch instead.
					if (ccpDaqListImporter.DaqType == DaqType.AngularSync && supportsEventSignals)
					{
						// change settings for event signal
						destSignal.Cyclic = false;
					}
				}

				// Address of array element n is the base address plus n whole bytes per element,
				// rounding BitCount up to bytes: BitCount 12, index 3 gives base + 3*2 = base + 6.
				// Index 0 and -1 (non-array) both use the base address.
				destSignal.Address = importedSignal.Address + (arrayIndex > 0 ? (uint)(arrayIndex * ((importedSignal.BitCount + 7) / 8)) : 0);
				destSignal.AddressExt = importedSignal.AddressExt;
				destSignal.BitCount = (ushort) importedSignal.BitCount;
				destSignal.DataType = importedSignal.DataType;
				if (importedSignal.SignalType == ImportedSignalType.Measurement)
				{
					// The signal is attached to its parent before the name is set, so the name is
					// assigned in the context of the target list or page.
					ccpDaqList.AddSignal(destSignal, false);
				}
				else
				{
					calPage.AddSignal(destSignal, false);
				}

				// Synchronize name
				string nameToUse;
				// arrayIndex -1 marks a non-array signal; 0 and above build an indexed array
				// element name.
				if (arrayIndex >= 0)
				{
					nameToUse = GetArraySignalName(importedSignal, arrayIndex, SupportsMultidimensionalArrays);
				}
				else
				{
					nameToUse = importedSignal.Name;
				}

        // A rejected name only raises a warning; the signal keeps the name it already has and the
        // import continues.
        try
				{
					destSignal.Name = nameToUse;
				}
				catch (Exception ex)
				{
					string text = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, nameToUse, 
						destSignal.Name, ex.Message);
					FireErrorMessage(text, MessageType.Warning, false);
				}

				// Synchronize active
				try
				{
					destSignal.Active = true;
				}
				catch (Exception ex)
				{
					string text = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name, ex.Message);
					FireErrorMessage(text, MessageType.Warning, false);
				}

				// A newly created signal always gets all remaining properties, whatever the caller
				// passed.
				sync = true;
			}
			else if (destSignal.SignalType == ImportedSignalType.Characteristic)
			{
				ICcpCalibrationPage currentCalPage = (ICcpCalibrationPage) destSignal.Parent;
				// Pages are compared by page number, so a signal is only moved when the target
				// page differs.
				if (currentCalPage.PageNumber != calPage.PageNumber)
				{
					currentCalPage.RemoveSignal(destSignal, true);
					calPage.AddSignal(destSignal, true);
				}
			}
			else // cyclic (DAQ) signal
			{
				ICcpDaqList currentDaqList = (ICcpDaqList) destSignal.Parent;

				if (!configViaDaqList)
				{

					// Converts the imported rate in Hz to a millisecond interval for comparison
					// with SampleInterval: 3 Hz gives Math.Round(333.33) = 333 ms. A rate of zero
					// or less yields 0 to avoid dividing by zero.
					uint expectedSampleRateMs = importedSignal.SamplingRate > 0
																			? (uint) Math.Round(1000/importedSignal.SamplingRate)
																			: 0;
					// Only when the current list already has the expected interval is a candidate
					// with the same name, event and interval preferred, so the signal stays where
					// it is instead of moving to daqLists[0].
					if (currentDaqList.SampleInterval == expectedSampleRateMs)
					{
						// choose the destination DAQ list matching to the current one
						foreach (ICcpDaqList daqListCandidate in daqLists)
						{
							if (daqListCandidate.Name.Equals(currentDaqList.Name) &&
									daqListCandidate.EventNumber == currentDaqList.EventNumber &&
									daqListCandidate.SampleInterval == currentDaqList.SampleInterval
								)
							{
								ccpDaqList = daqListCandidate;
								break;
							}
						}
					}
				}
				bool configMatches = true;

				// A sample interval mismatch always counts; event number, list number and name
				// only count when configuring via DAQ list.
				if (currentDaqList.SampleInterval != ccpDaqList.SampleInterval || 
					(configViaDaqList && (currentDaqList.EventNumber != ccpDaqList.EventNumber ||
					currentDaqList.ListNumber != ccpDaqList.ListNumber ||
					!destSignal.Parent.Name.Equals(ccpDaqList.Name))))
				{
					// Elements of an array spread over several DAQ lists are never moved here,
					// since their lists are expected to differ.
					if (!arraySignalUsesDifferentDaqLists)
						configMatches = false;
				}

				if (!configMatches)
				{
					// determine if it is suitable for a cyclic signal
					bool shallBeacyclicDaqList = ccpDaqList.DaqType != DaqType.AngularSync;
					// Polling lists never change the cyclic flag; for others, event lists make the
					// signal non-cyclic and all other types make it cyclic, and an information
					// message reports the change.
					if (destSignal.Cyclic != shallBeacyclicDaqList && ccpDaqList.DaqType != DaqType.Polling)
					{
						destSignal.Cyclic = shallBeacyclicDaqList;
						string text = shallBeacyclicDaqList
							? string.Format(Resources.INFORMATION_SIGNAL_MOVED_TO_CYCLIC_DAQ_LIST,
								destSignal.Name, ccpDaqList.Name)
							: string.Format(Resources.INFORMATION_SIGNAL_MOVED_TO_ANGULAR_SYNCHRON_DAQ_LIST,
								destSignal.Name, ccpDaqList.Name);
						FireErrorMessage(text, MessageType.Info, false);
					}

					// move signal into corrected daqlist
					currentDaqList.RemoveSignal(destSignal, true);
					ccpDaqList.AddSignal(destSignal, true);
				}
			}
			
			// synchronize the remaining properties
			if (sync)
			{
				TransferSignalPropertiesToModel(importedSignal, destSignal);
				TransferArraySignalProperties(destSignal, arrayIndex, importedSignal);

				// Recomputed here because an existing signal that was moved or kept still needs
				// its address updated from the import; same rule as at creation, e.g. BitCount 32,
				// index 2 gives base + 8.
				destSignal.Address = importedSignal.Address + (arrayIndex > 0 ? (uint)(arrayIndex * ((importedSignal.BitCount + 7) / 8)) : 0);
				// Checked after the address is recalculated so the element offset is included.
				ValidateAddressAlignment(destSignal.Address, importedSignal);

				destSignal.AddressExt = importedSignal.AddressExt;
				destSignal.SignalKey = importedSignal.SignalKey;

				destSignal.BitOperationMode = importedSignal.BitOperationMode;
				destSignal.ShiftCount = (byte) importedSignal.ShiftCount;
				destSignal.SignExtend = importedSignal.SignExtend;
			}
		}

		/// <summary>
		/// Transfers a CCP signal from the imported protocol into the Emotion protocol instance
		/// </summary>
		/// <param name="importedSignal">pointer to the imported signal to be transferred</param>
		/// <param name="ccpProto">destination project</param>
		/// <param name="oldArraySignalList">old array signal (hash)list holding signals that already exist in the model and may be updated using the imported signal</param>
		/// <param name="sync">empty imported values allowed, matching signals are created</param>
		private void TransferCcpSignalToModel(
			ImportedCcpSignal importedSignal, 
			ICcpProtocol ccpProto,
			IDictionary<string, List<IArraySignal>> oldArraySignalList,
			bool configViaDaqList,
			bool sync)
		{
			ICcpSignal destSignal = null;
			List<IArraySignal> arraySignalsWithMatchingKey;
			if (oldArraySignalList.TryGetValue(importedSignal.SignalKey, out arraySignalsWithMatchingKey))
			{
				// For non-array signals only the first entry under the key is used, and the whole
				// key is removed so a later signal with the same key cannot reuse it.
				destSignal = arraySignalsWithMatchingKey[0] as ICcpSignal;
				oldArraySignalList.Remove(importedSignal.SignalKey); // mark signal as used
			}

			this.TransferCcpSignalToModel(importedSignal, ccpProto, destSignal, -1, string.Empty, 
				configViaDaqList, sync, false);
		}

		/// <summary>
		/// Transfers a CCP signal from the imported protocol into the Emotion protocol instance
		/// </summary>
		/// <param name="importedSignal">pointer to the imported signal to be transferred</param>
		/// <param name="arrayIndex">index to be used to transfer an array signal</param>
		/// <param name="arrayDaqListName">name of the DAQ list that should be used for array signals only</param>
		/// <param name="ccpProto">destination project</param>
		/// <param name="oldArraySignalList">old array signal (hash)list holding signals that already exist in the model and may be updated using the imported signal</param>
		/// <param name="sync">empty imported values allowed, matching signals are created</param>
		private void TransferCcpArraySignalToModel(
			ImportedCcpSignal importedSignal, 
			int arrayIndex,
			string arrayDaqListName,
			ICcpProtocol ccpProto,
			IDictionary<string, List<IArraySignal>> oldArraySignalList,
			bool configViaDaqList,
			bool sync, 
			bool arraySignalUsesDifferentDaqLists)
		{
			ICcpSignal destSignal = null;
			List<IArraySignal> arraySignalsWithMatchingKey;
			if (oldArraySignalList.TryGetValue(importedSignal.SignalKey, out arraySignalsWithMatchingKey))
			{
				// Two-dimensional arrays (Y above 1, Z below 2) need FindArraySignal because
				// arrayIndex alone does not identify the element there.
				if (SupportsMultidimensionalArrays && (importedSignal.ArrayDimensionSizeY > 1) && (importedSignal.ArrayDimensionSizeZ < 2))
				{
					// for two-dimensional arrays ArrayIndex is iterating count in second index, so it can't be used to find signals with matching indices
					destSignal = FindArraySignal(importedSignal, arrayIndex, arraySignalsWithMatchingKey) as ICcpSignal;
				}
				else
				{
					destSignal = arraySignalsWithMatchingKey.Find(o => o.ArrayIndex == arrayIndex) as ICcpSignal;
				}
				
				if (destSignal != null)
				{
					oldArraySignalList[importedSignal.SignalKey].Remove(destSignal); // mark signal as used
				}
				
				// An empty key is removed so the remaining entries list only signals not matched
				// by this import.
				if (oldArraySignalList[importedSignal.SignalKey].Count < 1)
				{
					oldArraySignalList.Remove(importedSignal.SignalKey);
				}
			}
			
			TransferCcpSignalToModel(importedSignal, ccpProto, destSignal, arrayIndex, arrayDaqListName, configViaDaqList, sync, 
				arraySignalUsesDifferentDaqLists);
		}

		/// <summary>
		/// Transfers a DAQ list from the imported protocol into the Emotion protocol instance
		/// </summary>
		/// <param name="importedDaqList">pointer to the imported DAQ list to be transferred</param>
		/// <param name="ccpProto">destination project</param>
		/// <param name="sync">empty imported values allowed, matching items are created</param>
		private void TransferCcpDaqListToModel(ICcpDaqList importedDaqList, ICcpProtocol ccpProto, bool sync)
		{
			// Lists of type NotAssigned are never created or updated.
			if (importedDaqList.DaqType == DaqType.NotAssigned) return; // skip creation of undefined DAQ lists

			ICcpDaqList ccpDaqList = null;
			if (ccpProto.DaqLists != null)
			{
				ccpDaqList = FindMatchingCcpDaqList(importedDaqList, ccpProto.DaqLists);
			}
			
			// determines whether the sample rate could be matched
			bool sampleRateMatched = true;
			// determines whether the DAQ list is created in this step
			bool newListCreated = false;

			if (ccpDaqList == null)
			{
				if (importedDaqList.DaqType == DaqType.NotAssigned) return; // skip creation of undefined DAQ lists

				ccpDaqList = Factory.CreateCcpDaqList();
				
				// abstract DaqListkey from original ccpDaqList
				var daqListImporter = ccpDaqList as IDaqListImporter;
				if (daqListImporter != null)
				{
					// Imported lists without a ListKey use their name as key.
					daqListImporter.ListKey = (importedDaqList is IDaqListImporter) ? ((IDaqListImporter)importedDaqList).ListKey : importedDaqList.Name;
				}

				// Matched once at creation; for TimeSync lists that already existed it is matched again
				// further below.
				sampleRateMatched = SetBestMatchingSampleRate(ccpProto, ccpDaqList, importedDaqList.SampleInterval);
				ccpProto.AddDaqList(ccpDaqList);
				
				// A newly created list always receives all imported settings.
				sync = true;
				newListCreated = true;
			}

			if (sync)
			{
				// add warnings only if they are no "default list creations" caused by manually creation of CCP protocol
				if (!newListCreated)
				{
					if (ccpDaqList.DaqType != importedDaqList.DaqType)
					{
						AddImportantWarning(string.Format(Resources.WARNING_DAQ_LIST_TYPE_CHANGED,
							ccpDaqList.Name, importedDaqList.DaqType));
					}
					if (!ccpDaqList.Name.Equals(importedDaqList.Name))
					{
						AddImportantWarning(string.Format(Resources.WARNING_DAQ_LIST_NAME_CHANGED,
							ccpDaqList.Name, importedDaqList.Name));
					}
				}
				ccpDaqList.DaqType = importedDaqList.DaqType;
				// Polling lists keep their existing CAN id.
				if (ccpDaqList.DaqType != DaqType.Polling) ccpDaqList.CanId = importedDaqList.CanId;
				ccpDaqList.EventNumber = importedDaqList.EventNumber;
				ccpDaqList.FirstPid = importedDaqList.FirstPid;
				ccpDaqList.ListLength = importedDaqList.ListLength;
				ccpDaqList.ListNumber = importedDaqList.ListNumber;
				try
				{
					ccpDaqList.Name = importedDaqList.Name;
				}
				catch (Exception exception)
				{
					string text = string.Format(
						Resources.WARNING_UNABLE_TO_SET_DAQ_LIST_NAME,
						importedDaqList.Name,
						ccpDaqList.Name, exception.Message);
					FireErrorMessage(text, MessageType.Warning, false);
				}

				// Only existing TimeSync lists are matched again; new lists were already matched at
				// creation, and other types keep the result true from before.
				if (ccpDaqList.DaqType == DaqType.TimeSync && !newListCreated) // only fix, if not done already
					sampleRateMatched = SetBestMatchingSampleRate(ccpProto, ccpDaqList, importedDaqList.SampleInterval);

				if (!sampleRateMatched)
				{
					// Reports the requested rate in Hz rounded to 4 places: an interval of 3 ms
					// gives 333.3333. An interval of 0 divides to infinity in double arithmetic
					// and does not throw.
					double sampleRate = Math.Round(1000d / importedDaqList.SampleInterval, 4);
					string text = string.Format(Resources.WARNING_SAMPLE_RATE_NOT_SET_FOR_DAQ_LIST,
						ccpDaqList.Name, sampleRate);
					FireErrorMessage(text, MessageType.Info, false);
				}
			}
		}
		#endregion
	}
}
