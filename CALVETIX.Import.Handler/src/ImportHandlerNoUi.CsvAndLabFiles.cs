/*
 * Reads CSV column filter files and LAB signal selection files, turns their lines into
 * CsvSelectedSignal entries, and matches those entries against importable signals, including array
 * elements named with trailing bracket indices. ReadColumnConfigurationFile yields an ordered
 * column list that HandleNewCsvLine uses by position to map tokens to fields, while
 * HandleOldCsvLine reads a fixed layout and decides each field by whether its token is a string or
 * a number. CollectMatchingSignals looks signals up by key and then by full name. When nothing
 * matches, it strips trailing indices one at a time to find an array signal, and
 * CheckAndGetArrayIndex and GetLinearArrayIndex turn the indices into one element index.
 * SetupSplitArrayFlags then records each hit in the caller's filtered list and sets the signal's
 * split-array state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
	public partial class ImportHandlerNoUi : IImporterProgress
	{
		/// <summary>
		/// Builds the protocol-specific filter path inside csvDir, falls back to the general file,
		/// and returns the Column texts in document order. If no file exists or the expected nodes
		/// are absent, the result is an empty list. unknownColumnNames receives both unrecognised
		/// names and formatted duplicate-column messages.
		/// </summary>
		private static List<string> ReadColumnConfigurationFile(string csvDir, ProtocolTypes proto, List<string> unknownColumnNames)
		{
			var columnNames = new List<string>();

			// Ensures a trailing separator so the appended file name lands inside the directory,
			// e.g. "C:\filters" becomes "C:\filters\".
			if (!csvDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
				csvDir += Path.DirectorySeparatorChar;

			var xmlFilePath = csvDir;

			const string commonPrefix = "IPEmotionCSVFilter_";
			// J1939 and J1939WithDiagnostic share one file; any protocol not listed here uses the
			// general file directly.
			switch (proto)
			{
				case ProtocolTypes.CCP:
					xmlFilePath += commonPrefix + "CCP.xml";
					break;
				case ProtocolTypes.FlexRay:
					xmlFilePath += commonPrefix + "FlexRay.xml";
					break;
				case ProtocolTypes.FreeRunning:
					xmlFilePath += commonPrefix + "FreeRunning.xml";
					break;
				case ProtocolTypes.GMLan:
					xmlFilePath += commonPrefix + "GMLan.xml";
					break;
				case ProtocolTypes.KWPonCAN:
					xmlFilePath += commonPrefix + "KWPonCAN.xml";
					break;
				case ProtocolTypes.LIN:
					xmlFilePath += commonPrefix + "LIN.xml";
					break;
				case ProtocolTypes.UDS:
					xmlFilePath += commonPrefix + "UDSonCAN.xml";
					break;
				case ProtocolTypes.XCPonCAN:
					xmlFilePath += commonPrefix + "XCPonCAN.xml";
					break;
				case ProtocolTypes.XCPonFlexRay:
					xmlFilePath += commonPrefix + "XCPonFlexRay.xml";
					break;
				case ProtocolTypes.XCPonTCP:
					xmlFilePath += commonPrefix + "XCPonTCP.xml";
					break;
				case ProtocolTypes.XCPonTCPfx:
					xmlFilePath += commonPrefix + "XCPonTCPfx.xml";
					break;
				case ProtocolTypes.XCPonUDP:
					xmlFilePath += commonPrefix + "XCPonUDP.xml";
					break;
				case ProtocolTypes.XCPonCANFD:
					xmlFilePath += commonPrefix + "XCPonCANfd.xml";
					break;
				case ProtocolTypes.DltTcp:
					xmlFilePath += commonPrefix + "DLTonTCP.xml";
					break;
				case ProtocolTypes.DltUdp:
					xmlFilePath += commonPrefix + "DLTonUDP.xml";
					break;
				case ProtocolTypes.J1939:
				case ProtocolTypes.J1939WithDiagnostic:
					xmlFilePath += commonPrefix + "J1939.xml";
					break;
				case ProtocolTypes.SomeIp:
					xmlFilePath += commonPrefix + "SomeIp.xml";
					break;
				case ProtocolTypes.Pdu:
					xmlFilePath += commonPrefix + "SignalPdu.xml";
					break;
				case ProtocolTypes.UDSonCANFD:
					xmlFilePath += commonPrefix + "UDSonCANfd.xml";
					break;
				case ProtocolTypes.UDSonEthernet:
					xmlFilePath += commonPrefix + "UDSonEth.xml";
					break;
				default:
					xmlFilePath += "IPEmotionCSVFilter.xml";
					break;
			}

			// When the default case already chose the general file, this fallback only checks the
			// same path again.
			var fi = new FileInfo(xmlFilePath);
			if (!fi.Exists)
			{
				// use general purpose XML filter file as a fallback for older custom CSV import filter files
				xmlFilePath = csvDir + "IPEmotionCSVFilter.xml";
				fi = new FileInfo(xmlFilePath);
			}

			if (fi.Exists)
			{
				// xml mode
				var xmlDocument = new XmlDocument();
				// With no resolver, loading does not fetch external DTDs or entities referenced by
				// the file.
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(xmlFilePath);

				// A missing header node or missing Column children ends the read with whatever was
				// collected, which at this point is nothing.
				var filterList = xmlDocument.SelectSingleNode(CsvHeaderLine);
				if (filterList == null)
					return columnNames;

				var columnNodes = filterList.SelectNodes("Column");
				if (columnNodes == null)
					return columnNames;

				// Node order defines column positions, so HandleNewCsvLine maps token i to the
				// i-th entry here.
				foreach (var item in columnNodes)
				{
					var columnName = ((XmlNode)item).InnerText;

					if (string.IsNullOrEmpty(columnName))
						continue;
					switch (columnName)
					{
						case CsvColumnIpAddress:
						case CsvColumnDaqListName:
						case CsvColumnPduName:
						case CsvColumnEcuName:
						case CsvColumnPortNumber:
						case CsvColumnBaseCycle:
						case CsvColumnCycleRepetition:
						case CsvColumnDaqListNumber:
						case CsvColumnMessageId:
						case CsvColumnSamplerate:
						case CsvColumnSignalName:
						case CsvColumnMessageName:
							// A repeated known name is stored as "DUPLICATE_<name>". That matches
							// no case in HandleNewCsvLine, so the first occurrence keeps its value
							// while the column count still lines up with the CSV tokens.
							if (columnNames.Contains(columnName))
							{
								IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.DEBUG,
									"IMPORT",
									"Csv filter file \"" + xmlFilePath + "\" contains duplicate column definition \"" + columnName + "\".");
								unknownColumnNames.Add(string.Format(Resources.ERROR_DUPLICATE_CSV_COLUMN_NAME, columnName));
								columnName = "DUPLICATE_" + columnName;	//do prevent incorrect read due to this error, all column names must be unique. workaround: give duplicated column a readable name, but nonetheless unique name.
							}
							columnNames.Add(columnName);
							break;
						default:
							// Unknown names are kept in columnNames so later columns keep their
							// positions in the CSV line; their values match no known column.
							unknownColumnNames.Add(columnName);
							columnNames.Add(columnName);
							break;
					}
				}
			}
			return columnNames;
		}

		// for compatibility reasons
		private static void HandleOldCsvLine(List<object> token, List<CsvSelectedSignal> csvSignalList)
		{
			// Token 0 is the signal name. A string at token 1 is the message, otherwise a number
			// there is the sample rate. After a message, a string at token 2 is the ECU, otherwise
			// it is the rate, and after an ECU a non-string token 3 is the rate. Example:
			// ["Speed", "Msg1", 10.0] gives message "Msg1", an empty ECU and rate 10.
			if (token.Count < 1)
				return;

			var signalName = token[0].ToString();
			if (string.IsNullOrEmpty(signalName)) return;

			string messageName = string.Empty,
				ecuName = string.Empty;
			double signalSamplerate = 0.0;

			if (token.Count > 1)
			{
				var o = token[1];

				if (o is string)
				{
					messageName = o as string;

					if (token.Count > 2)
					{
						o = token[2];
						if (o is string)
						{
							ecuName = o as string;

							if (token.Count > 3)
							{
								o = token[3];
								if (!(o is string))
									signalSamplerate = (double)o;
							}
						}
						else
							signalSamplerate = (double)o;
					}
				}
				else
					signalSamplerate = (double)o;
			}

			csvSignalList.Add(new CsvSelectedSignal(signalName, messageName, ecuName, signalSamplerate));
		}

		/// <summary>
		/// Each token is assigned by the column name at its position. Numeric fields left at -1 and
		/// strings left empty mean the column was absent or, for numbers, unparsable. Columns not
		/// named in the switch, including duplicates, are ignored.
		/// </summary>
		private static void HandleNewCsvLine(List<object> token, List<CsvSelectedSignal> csvSignalList, List<string> columnNames)
		{
			string signalName = string.Empty;
			string messageName = string.Empty;
			var ecuName = string.Empty;
			var pduName = string.Empty;
			double signalSamplerate = 0.0;
			long messageId = -1;
			int daqListNumber = -1;
			string ip = string.Empty;
			int port = -1;
			int baseCycle = -1;
			int cycleRepetition = -1;

			for (var i = 0; i < token.Count; i++)
			{
				var tokenString = token[i].ToString();
				// Tokens beyond the configured column count have no name and are dropped.
				if (columnNames.Count <= i)
					continue;

				switch (columnNames[i])
				{
					case CsvColumnSignalName:
						signalName = tokenString;
						break;
					case CsvColumnDaqListName:
					// DAQ list name and message name fill the same field, so when both columns are
					// present the later one wins.
					case CsvColumnMessageName:
						messageName = tokenString;
						break;
					case CsvColumnDaqListNumber:
						daqListNumber = ParseInt32Number(tokenString);
						break;
					case CsvColumnMessageId:
						messageId = ParseInt64Number(tokenString);
						break;
					case CsvColumnEcuName:
						ecuName = tokenString;
						break;
					case CsvColumnPduName:
						pduName = tokenString;
						break;
					case CsvColumnIpAddress:
						ip = tokenString;
						break;
					case CsvColumnPortNumber:
						port = ParseInt32Number(tokenString);
						break;
					case CsvColumnBaseCycle:
						baseCycle = ParseInt32Number(tokenString);
						break;
					case CsvColumnCycleRepetition:
						cycleRepetition = ParseInt32Number(tokenString);
						break;
					case CsvColumnSamplerate:
						// Uses the current culture, so the decimal separator depends on the
						// machine; a failed parse leaves the rate at 0.0.
						if (!double.TryParse(tokenString, out signalSamplerate))
							signalSamplerate = 0.0;
						break;
				}
			}

			csvSignalList.Add(new CsvSelectedSignal(signalName, messageName, messageId, daqListNumber, ecuName, pduName, ip, port, baseCycle, cycleRepetition, signalSamplerate));
		}

		/// <summary>
		/// A "0x"/"0X" prefix selects invariant hex parsing, otherwise the current culture's
		/// integer parsing is used. Examples: "0x1A" gives 26, "26" gives 26, and "abc" gives -1,
		/// the same value callers use for "not given".
		/// </summary>
		private static long ParseInt64Number(string tokenString)
		{
			// number
			if (tokenString.StartsWith("0x") || tokenString.StartsWith("0X"))
			{
				// hex
				tokenString = tokenString.Remove(0, 2);
				if (!long.TryParse(tokenString, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var messageIdLong))
					messageIdLong = -1;
				return messageIdLong;
			}

			// integer
			if (!long.TryParse(tokenString, out var messageIdInt))
				messageIdInt = -1;
			return messageIdInt;
		}

		/// <summary>
		/// Same scheme as ParseInt64Number but for int. A hex value above int range, e.g.
		/// "0x1FFFFFFFF", fails and yields -1.
		/// </summary>
		private static int ParseInt32Number(string tokenString)
		{
			// number
			if (tokenString.StartsWith("0x") || tokenString.StartsWith("0X"))
			{
				// hex
				tokenString = tokenString.Remove(0, 2);
				if (!int.TryParse(tokenString, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var messageIdLong))
					messageIdLong = -1;
				return messageIdLong;
			}

			// integer
			if (!int.TryParse(tokenString, out var messageIdInt))
				messageIdInt = -1;
			return messageIdInt;
		}

		/// <summary>
		/// Scans for [SETTINGS] and [RAMCELL] sections, collecting the version, the multiraster
		/// separator and the raw signal lines. The signal lines are parsed only after the whole
		/// stream is read, so settings placed after the RAMCELL section still apply.
		/// </summary>
		public static List<CsvSelectedSignal> ReadLabFile(StreamReader sr)
		{
			var csvSignalList = new List<CsvSelectedSignal>();
			var labSignalLines = new List<string>();

			const char layoutMultirasterSeparatorDefault = '&';

			var labVersion = LabVersion.Version_1_0;
			var layoutMultirasterSeparator = layoutMultirasterSeparatorDefault;

			string line = null;
			// The inner section loops read ahead. When one stops on the next section header,
			// lineIsSet keeps that line so the outer loop dispatches it instead of reading past
			// it.
			bool lineIsSet = false;
			while (!sr.EndOfStream)
			{
				if (!lineIsSet)
					line = sr.ReadLine();

				lineIsSet = false;

				var token = TokenizeLine(line, true);
				if (token.Count < 1)
					continue;

				// Upper-casing makes section names case-insensitive, e.g. "[Settings]" matches.
				switch (token[0].ToString().ToUpper())
				{
					case "[SETTINGS]":
						// read version and multiraster separater, otherwise defaults
						while (!sr.EndOfStream)
						{
							line = sr.ReadLine();
							// Blank lines are skipped without setting lineIsSet, so the outer loop
							// reads afresh if the stream ends here.
							if (string.IsNullOrEmpty(line))
								continue;

							line = line.Trim();
							lineIsSet = true;

							token = TokenizeLine(line, true);
							if (token.Count < 1)
								continue;

							var tokenCaption = token[0].ToString().Trim();
							const string nextSectionIndicator = "[";
							// A caption beginning with "[" ends this section; the line stays in
							// line with lineIsSet true.
							if (tokenCaption.StartsWith(nextSectionIndicator))
								break;

							switch (tokenCaption)
							{
								case "Version":
									if (token.Count < 2)
										continue;

									const string version1_1 = "V1.1";
									const string version1_2 = "V1.2";
									const string version1_X = "V1.";

									// "V1.1" and "V1.2" map exactly, any other "V1." value maps to
									// Version_1_X, and anything else maps to Version_Unknown. The
									// later enum comparisons depend on this choice.
									if (token[1].ToString().Equals(version1_1))
										labVersion = LabVersion.Version_1_1;
									else if (token[1].ToString().Equals(version1_2))
										labVersion = LabVersion.Version_1_2;
									else if (token[1].ToString().StartsWith(version1_X))
										labVersion = LabVersion.Version_1_X;
									else
										labVersion = LabVersion.Version_Unknown;

									break;
								case "MultirasterSeparator":
									if (token.Count < 2)
										continue;

									var tokenValue = token[1].ToString().Trim();
									// Only the first character counts, and only '&', '|' or '@'
									// replace the default '&'.
									if (tokenValue != "" &&
										(tokenValue[0] == '&' || tokenValue[0] == '|' || tokenValue[0] == '@'))
										layoutMultirasterSeparator = tokenValue[0];

									break;
							}
						}

						break;
					case "[RAMCELL]":
						// read lines until next section
						while (!sr.EndOfStream)
						{
							line = sr.ReadLine();
							if (string.IsNullOrEmpty(line))
								continue;

							// Set before the header check so a stopping "[" line is handed to the
							// outer switch.
							lineIsSet = true;
							// is next section
							if (line.StartsWith("["))
								break;

							labSignalLines.Add(line);
						}

						break;
				}
			}

			var separatorArray = new[] { layoutMultirasterSeparator };
			foreach (var signalLine in labSignalLines)
			{
				var lineToken = TokenizeLine(signalLine, true);
				if (lineToken.Count < 1)
					continue;

				var signalName = lineToken[0].ToString().Trim();
				if (string.IsNullOrEmpty(signalName)) continue;

				var labLayoutString = string.Empty;
				// From version 1.1 on, the second token holds raster names, and only the first one
				// is kept as the message name. Example: "R10&R100" with separator '&' gives "R10".
				if (labVersion > LabVersion.Version_1_0 && lineToken.Count > 1)
				{
					var labLayout = lineToken[1].ToString();
					if (!string.IsNullOrEmpty(labLayout))
					{
						var labLayoutSplitted = labLayout.Split(separatorArray, StringSplitOptions.RemoveEmptyEntries);

						if (labLayoutSplitted.Length > 0)
							labLayoutString = labLayoutSplitted[0];
					}
				}

				// From version 1.2 on, a third token "DoNotUse" drops the signal; in every other
				// case it is added with an empty ECU and rate 0.
				if (!(labVersion > LabVersion.Version_1_1 && lineToken.Count > 2) || !lineToken[2].ToString().Trim().Equals("DoNotUse"))
					csvSignalList.Add(new CsvSelectedSignal(signalName, labLayoutString, string.Empty, 0));
			}

			return csvSignalList;
		}

		/// <summary>
		/// Returns signals matching csvSig that also pass DoesSignalMatch. found reports a direct
		/// name hit that survived filtering. foundArraySignals and arrayIndex report a hit on an
		/// array signal reached by stripping trailing "[n]" indices from sigName.
		/// </summary>
		public static IEnumerable<IImportDialogSignal> CollectMatchingSignals(
			IList<IImportDialogSignal> signalList,
			CsvSelectedSignal csvSig,
			bool isMessageBasedProtocol,
			string sigName,
			int arrayIndexX,
			int arrayIndexY,
			int arrayIndexZ,
			out bool found,
			out bool foundArraySignals,
			out int arrayIndex)
		{
			foundArraySignals = false;
			arrayIndex = 0;

			IEnumerable<IImportDialogSignal> signals;
			var filteredSignalList = new List<IImportDialogSignal>();

			if (csvSig.HasDaqListOrMessage)
			{
				// For message-based protocols, candidates must also carry the CSV's message name,
				// compared case-insensitively.
				if (isMessageBasedProtocol)
				{
					signals = FindSignalsBySignalKeyOrName(signalList, sigName);
					// Filter for exact same message name, according to the CSV filter file
					signals = signals.Where(o => o.Message.Equals(csvSig.DaqListOrMessageName, StringComparison.InvariantCultureIgnoreCase));
				}
				else
					signals = FindSignalsBySignalKeyOrName(signalList, sigName);

				// found reflects the name lookup only; the DoesSignalMatch filter below may still
				// clear it.
				found = signals.Any();
				// try to find array signals
				// until signalName is fully resolved, or 1-dim arrays are tested, or a suitable array signal is found
				if (!found)
				{
					// The first strip checks arrayIndexY and arrayIndexZ as the pair; each later
					// strip shifts the pair down and fills the second slot with 0.
					var curSigName = sigName;
					int curArrayIndexX = arrayIndexY;
					int curArrayIndexY = arrayIndexZ;

					while (curSigName.EndsWith("]"))
					{
						if (!RemoveLastArrayIndexFromSignalName(ref curSigName))
							break;

						if (isMessageBasedProtocol)
						{
							signals = FindSignalsBySignalKeyOrName(signalList, curSigName);
							// Only ImportedArraySignal entries whose ArrayIndex is at least the
							// current index qualify. ToList fixes the result now, because the
							// lambda captures curArrayIndexX, which changes later in the loop.
							signals = signals.Where(o => o.Message.Equals(csvSig.DaqListOrMessageName, StringComparison.InvariantCultureIgnoreCase) &&
															o is ImportedArraySignal && ((ImportedArraySignal)o).ArrayIndex >= curArrayIndexX).ToList();
						}
						else
						{
							signals = FindSignalsBySignalKeyOrName(signalList, curSigName);
							signals = signals.Where(o => o.SplitArray != null);

							// A name ending in "[0]" may also match a signal whose SplitArray is
							// null, so "Sig[0]" can resolve to a plain "Sig".
							if (!signals.Any() && sigName.EndsWith("[0]"))
							{
								signals = FindSignalsBySignalKeyOrName(signalList, curSigName);
								signals = signals.Where(o => o.SplitArray == null);
							}
						}

						foundArraySignals = signals.Any();

						if (foundArraySignals)
						{
							var arraySignalList = signals.ToList();
							var arraySig = arraySignalList[0] as IMultidimensionalArraySignal;

							// Only the first candidate decides the index. An out-of-range index
							// abandons the whole lookup with an empty result and both flags false.
							arrayIndex = CheckAndGetArrayIndex(arraySig, curSigName, arrayIndexX, arrayIndexY, arrayIndexZ, curArrayIndexX, curArrayIndexY);
							if (arrayIndex < 0)
							{
							    foundArraySignals = false;
								return new List<IImportDialogSignal>();
							}

							break;
						}

						curArrayIndexX = curArrayIndexY;
						curArrayIndexY = 0;
					}
				}
			}
			else
			{
				signals = FindSignalsBySignalKeyOrName(signalList, sigName);
				found = signals.Any();
				// try to find array signals
				// until signalName is fully resolved, or 1-dim arrays are tested, or a suitable array signal is found
				if (!found)
				{
					var curSigName = sigName;
					int curArrayIndexX = arrayIndexY;
					int curArrayIndexY = arrayIndexZ;

					while (curSigName.EndsWith("]"))
					{
						if (!RemoveLastArrayIndexFromSignalName(ref curSigName))
							break;

						// This path accepts only signals with a non-null SplitArray.
						signals = FindSignalsBySignalKeyOrName(signalList, curSigName, true);
						foundArraySignals = signals.Any();

						if (foundArraySignals)
						{
							var arraySignalList = signals.ToList();
							var arraySig = arraySignalList[0] as IMultidimensionalArraySignal;

							arrayIndex = CheckAndGetArrayIndex(arraySig, curSigName, arrayIndexX, arrayIndexY, arrayIndexZ, curArrayIndexX, curArrayIndexY);
							if (arrayIndex < 0)
							{
							    foundArraySignals = false;
							    return new List<IImportDialogSignal>();
							}

							break;
						}

						curArrayIndexX = curArrayIndexY;
						curArrayIndexY = 0;
					}
				}
			}

			// signals may still be a deferred query, so the key and name lookup actually runs
			// here.
			foreach (var sig in signals)
				if (csvSig.DoesSignalMatch(sig))
					filteredSignalList.Add(sig);

			var foundFilteredSignals = filteredSignalList.Any();

			// When there was no direct hit, the array flag ends up telling whether anything
			// survived the filter.
			if (!found)
				foundArraySignals = foundFilteredSignals;

			if (!foundFilteredSignals)
				found = false;

			return filteredSignalList;
		}

		/// <summary>
		/// A name still ending in "]" means it was only partly stripped, so the shifted pair is
		/// checked. Otherwise the caller's full X/Y/Z indices are used. Any result not below
		/// sig.ArrayIndex is rejected with -1.
		/// </summary>
		private static int CheckAndGetArrayIndex(IMultidimensionalArraySignal sig, string arraySigName, int arrayIndexX, int arrayIndexY, int arrayIndexZ, int arrayIndexToCheck, int arrayIndexToCheckLater)
		{
			int arrayIndex;

			// Simulink
			if (arraySigName.EndsWith("]"))
			{
				if (arrayIndexToCheck > sig.ArrayDimensionSizeX || (arrayIndexToCheckLater > 0 && arrayIndexToCheckLater > sig.ArrayDimensionSizeY))
					return -1;

				arrayIndex = GetLinearArrayIndex(sig, arrayIndexToCheck, arrayIndexToCheckLater, -1);
			}
			// LAB
			else
			{
				if (arrayIndexX > sig.ArrayDimensionSizeX || (arrayIndexY > 0 && arrayIndexY > sig.ArrayDimensionSizeY))
				{
					// Treats X as an already linear index in a 2-D array when no Y is given.
					// Example: sizes 3 and 4, X=7, Y=-1 gives 7, because 7 > 3 but 7 < 12, and it
					// is returned without the final ArrayIndex check.
					if (arrayIndexY < 0 && sig.ArrayDimensionSizeY > 0 && arrayIndexX < (sig.ArrayDimensionSizeX * sig.ArrayDimensionSizeY))
						return arrayIndexX;
					
					return -1;
				}

				arrayIndex = GetLinearArrayIndex(sig, arrayIndexX, arrayIndexY, arrayIndexZ);
			}

			if (sig.ArrayIndex <= arrayIndex)
				return -1;

			return arrayIndex;
		}

		/// <summary>
		/// A missing Y or a 1-D array returns X unchanged. Otherwise a Z offset of Z*sizeX*sizeY is
		/// added, and then row or column order is applied. Example with sizes 3x4 and indices
		/// (2,1): RowDir gives 2*4+1=9, ColumnDir gives 1*3+2=5, and Z=1 adds 12. Any other layout
		/// mode yields only the Z offset.
		/// </summary>
		private static int GetLinearArrayIndex(IMultidimensionalArraySignal sig, int arrayIndexX, int arrayIndexY, int arrayIndexZ)
		{
			if (arrayIndexY < 0 || sig.ArrayDimensionSizeY < 1)
				return arrayIndexX;

			var linearIndex = 0;

			if (sig.ArrayDimensionSizeZ > 0 && arrayIndexZ > 0)
				linearIndex = arrayIndexZ * sig.ArrayDimensionSizeX * sig.ArrayDimensionSizeY;

			switch (sig.ArrayLayoutMode)
			{
				case IndexMode.RowDir:
					if (arrayIndexX > 0)
						linearIndex += arrayIndexX * sig.ArrayDimensionSizeY;

					linearIndex += arrayIndexY;
					break;
				case IndexMode.ColumnDir:
					if (arrayIndexY > 0)
						linearIndex += arrayIndexY * sig.ArrayDimensionSizeX;

					linearIndex += arrayIndexX;
					break;
			}

			return linearIndex;
		}

		private static IEnumerable<IImportDialogSignal> FindSignalsBySignalKeyOrName(IList<IImportDialogSignal> signalList, string sigName, bool findArraySignal = false)
		{
			// Signal key is tried first, and the full name only when no key matches; both
			// comparisons ignore case. The result is a deferred query over signalList.
			var foundSignals = findArraySignal ?
				signalList.Where(o => o.SignalKey.Equals(sigName, StringComparison.InvariantCultureIgnoreCase) && o.SplitArray != null) :	//SIGNAL KEY FOR ARRAY SIGNALS
				signalList.Where(o => o.SignalKey.Equals(sigName, StringComparison.InvariantCultureIgnoreCase));					//SIGNAL KEY
			if (!foundSignals.Any())
			{
				foundSignals = findArraySignal ? 
					signalList.Where(o => o.Name.Equals(sigName, StringComparison.InvariantCultureIgnoreCase) && o.SplitArray != null) :	//FULL NAME FOR ARRAY SIGNALS
					signalList.Where(o => o.Name.Equals(sigName, StringComparison.InvariantCultureIgnoreCase));							//FULL NAME
			}
			return foundSignals;
		}

		/// <summary>
		/// Returns each distinct base name with all trailing indices removed. "A[1][2]" and "A[3]"
		/// give "A" once. The duplicate check is case-sensitive, and empty names are skipped.
		/// </summary>
		public static List<string> CollectPlainSignalNamesFromCsvList(List<CsvSelectedSignal> csvSignalNames)
		{
			var signalNames = new List<string>();
			foreach (var csvSig in csvSignalNames)
			{
				var sigName = GetBaseSignalName(csvSig.SignalName);
				if (!signalNames.Contains(sigName) && !string.IsNullOrEmpty(sigName))
					signalNames.Add(sigName);
			}
			return signalNames;
		}

		/// <summary>
		/// Adds every stripped prefix of an indexed name, e.g. "A[1][2]" adds "A[1]" and then "A".
		/// Unindexed names are added as they are. A name ending in "]" with no "[" adds nothing.
		/// </summary>
		public static List<string> CollectPotentialSignalNamesFromCsvList(List<CsvSelectedSignal> csvSignalNames)
		{
			var signalNames = new List<string>();
			foreach (var csvSig in csvSignalNames)
			{
				var sigName = csvSig.SignalName;
				if (sigName.EndsWith("]"))
				{
					while (sigName.EndsWith("]"))
					{
						if (!RemoveLastArrayIndexFromSignalName(ref sigName))
							break;
						if (!signalNames.Contains(sigName))
							signalNames.Add(sigName);
					}
				}
				else
				{
					if (!signalNames.Contains(sigName))
						signalNames.Add(sigName);
				}
			}
			return signalNames;
		}

		/// <summary>
		/// Cuts from the last "[" to the end, e.g. "A[1][2]" becomes "A[1]". It returns false and
		/// leaves the name untouched when the name does not end in "]" or contains no "[".
		/// </summary>
		private static bool RemoveLastArrayIndexFromSignalName(ref string sigName)
		{
			if (sigName.EndsWith("]"))
			{
				var indexBegin = sigName.LastIndexOf("[", StringComparison.InvariantCulture);
				if (indexBegin >= 0)
				{
					sigName = sigName.Remove(indexBegin);
					return true;
				}
			}

			return false;
		}

		private static string GetBaseSignalName(string sigName)
		{
			while (sigName.EndsWith("]"))
			{
				if (!RemoveLastArrayIndexFromSignalName(ref sigName))
					break;
			}
			return sigName;
		}

		/// <summary>
		/// Tries the longest name first, then each shorter prefix down to the base name, e.g.
		/// "A[1][2]", then "A[1]", then "A". Keys are found by a case-insensitive scan. The
		/// dictionary's own list is returned, so changing it changes the dictionary's entry.
		/// </summary>
		public static List<IImportDialogSignal> DetectPotentialMatchingSignals(Dictionary<string, List<IImportDialogSignal>> signalList, CsvSelectedSignal csvSig)
		{
			var sigName = csvSig.SignalName;
			string potentialSigName;
			while (sigName.EndsWith("]"))
			{
				potentialSigName = signalList.Keys.FirstOrDefault(key => key.Equals(sigName, StringComparison.InvariantCultureIgnoreCase));

				if (potentialSigName != null)
					return signalList[potentialSigName];

				if (!RemoveLastArrayIndexFromSignalName(ref sigName))
					break;
			}

			potentialSigName = signalList.Keys.FirstOrDefault(key => key.Equals(sigName, StringComparison.InvariantCultureIgnoreCase));

			return potentialSigName == null ? new List<IImportDialogSignal>() : signalList[potentialSigName];
		}

		/// <summary>
		/// Returns whether sig is accepted for this CSV entry. found is a local copy, so raising it
		/// here does not reach the caller. daqListInsertionIndex advances only when a signal is
		/// newly added.
		/// </summary>
		public static bool SetupSplitArrayFlags(List<IImportDialogSignal> filteredSignalList, IImportDialogSignal sig, bool found, bool foundArraySignals, int arrayIndex, bool alwaysSplitArraySignals, string daqListOrMessageName, bool arrayIndexFound, ref int daqListInsertionIndex)
		{
			var arraySig = sig as ImportedArraySignal;

			// signal is already in list of filtered signals
			if (filteredSignalList.Contains(sig))
			{
				// An array hit below the signal's element count counts as found, and a nonzero
				// element index then marks the array as split.
				if (foundArraySignals)
				{
					if (arraySig != null && arrayIndex < arraySig.ArrayIndex)
						found = true;

					if (found && arrayIndex > 0)
						sig.SplitArray = true;
				}
				else if (alwaysSplitArraySignals)
					sig.SplitArray = true;

				// Each element index is recorded once with its DAQ list or message name; a
				// repeated index keeps the first name.
				if (sig.SplitArray != null && sig.SplitArray == true && !sig.CsvArrayIndexList.ContainsKey(arrayIndex)) 
					sig.CsvArrayIndexList.Add(arrayIndex, daqListOrMessageName);

				return found || !foundArraySignals;
			}

			var imArraySig = sig as IArraySignal;

			// An array lookup whose index is at or beyond the element count rejects a signal not
			// yet in the list.
			if (!found && foundArraySignals && imArraySig.ArrayIndex <= arrayIndex)
				return false;

			// signal is new to filtered list
			filteredSignalList.Add(sig);

			// Pre-increment: a counter at 4 gives this signal 5, so insertion order is kept.
			daqListInsertionIndex++;
			sig.DaqListInsertionIndex = daqListInsertionIndex;

			if (foundArraySignals)
			{
				// Element 0 alone leaves the array unsplit; any higher index splits it.
				sig.SplitArray = arrayIndex > 0;

				if (arrayIndexFound && !sig.CsvArrayIndexList.ContainsKey(arrayIndex))
					sig.CsvArrayIndexList.Add(arrayIndex, daqListOrMessageName);
			}
			else if (alwaysSplitArraySignals)
				sig.SplitArray = true;

			return true;
		}
	}
}
