using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Text;
using System.Collections.Generic;
using CALVETIX.Shared.Types;
using System.Globalization;

namespace CALVETIX.Shared.Base
{
	/// <summary>
	/// Calculates hardware filter configuration for CAN ID filtering 
	/// and acceptance filtering. The calculated filter can be used 
	/// during CAN Bus acquisition and during import of CAN data.
	/// </summary>
	public class CanIdFilterCalculator : ICanCanIdFilterCalculator, ICanConnectorCanIdFilter
	{
		#region ICanCanIdFilterCalculator-Conform

		/// <summary>
		/// Collection of manually entered CAN ID filter ranges
		/// </summary>
		public IList<ICanIdFilterEntry> CanIdRanges
		{
			get
			{
				return canIdRanges;
			}
		}

		/// <summary>
		/// Collection of currently calculated single CAN ID filters
		/// </summary>
		public IList<ICanIdFilter> Filters 
		{
			get
			{
				return allFilters;
			}
		}

		/// <summary>
		/// Collection of currently calculated single CAN ID filters per connector
		/// </summary>
		public Dictionary<int, IList<ICanIdFilter>> ConnectorFilterLists
		{
			get
			{
				return filters;
			}
		}

		/// <summary>
		/// Adds a CAN ID to the Filter calculation
		/// </summary>
		/// <param name="connector">The connector index (0-based) for which the id should be added, -1 if id is used for all connectors</param>
		/// <param name="id">The id with which the CAN ID should be added</param>
		/// <param name="accept">True for "accept", false for "block"</param>
		public void AddCanId(int connector, uint id, bool accept)
		{
			var entry = new CanIdFilterEntry(connector, id) { Accept = accept };
			canIdRanges.Add(entry);
			updateNeeded = true;
		}

		/// <summary>
		/// Adds a CAN ID range to the Filter calculation
		/// </summary>
		/// <param name="connector">The connector index (0-based) for which the id should be added, -1 if id is used for all connectors</param>
		/// <param name="startId">The start CAN ID</param>
		/// <param name="endId">The end CAN ID</param>
		/// <param name="accept">True for "accept", false for "block"</param>
		public void AddCanIdRange(int connector, uint startId, uint endId, bool accept)
		{
			var entry = new CanIdFilterEntry(connector, startId, endId) { Accept = accept };
			canIdRanges.Add(entry);
			updateNeeded = true;
		}

		/// <summary>
		/// Adds a CAN ID message entry to the Filter calculation
		/// </summary>
		/// <param name="connector">The connector index (0-based) for which the id should be added, -1 if id is used for all connectors</param>
		/// <param name="id">The id with which the CAN ID message should be added</param>
		/// <param name="messageName">The message name</param>
		/// <param name="fileName">The database file file name</param>
		/// <param name="variantName">The database variant name</param>
		/// <param name="proto">The protocol type of the message entry</param>
		/// <returns>The created filter entry</returns>
		public ICanIdFilterEntry AddCanIdMessage(int connector, uint id, string messageName, string fileName, string variantName, ProtocolTypes proto)
		{
			var entry = new CanIdFilterEntry(connector, id, messageName, fileName, variantName, proto);
			canIdRanges.Add(entry);
			updateNeeded = true;
			return entry;
		}

		/// <summary>
		/// Inserts a collection of id ranges into the collection from the specified index
		/// </summary>
		/// <param name="index"></param>
		/// <param name="entries"></param>
		public void InsertRange(int index, IEnumerable<ICanIdFilterEntry> entries)
		{
			canIdRanges.InsertRange(index, entries);
			updateNeeded = true;
		}

		/// <summary>
		/// Removes the CAN ID/id range from the filter calculation
		/// </summary>
		/// <param name="entry">Entry to remove</param>
		public void Remove(ICanIdFilterEntry entry)
		{
			canIdRanges.Remove(entry);
			updateNeeded = true;
		}

		/// <summary>
		/// Clears all CAN ID/id ranges from the filter calculation
		/// </summary>
		public void Clear()
		{
			canIdRanges.Clear();
			updateNeeded = true;
		}

		/// <summary>
		/// Replaces all CAN ID messages belonging to the fileName and the connector index 
		/// with the specified messages
		/// </summary>
		/// <param name="entries">New message entries to insert</param>
		/// <param name="fileName">File name of messages to replace</param>
		/// <param name="connectorIndex">Connector index of messages to replace</param>
		public void ReplaceCanIdMessages(IEnumerable<ICanIdFilterEntry> entries, string fileName, int connectorIndex)
		{
			int foundIndex = -1;
			int index = -1;
			var toRemove = new List<CanIdFilterEntry>();
			// get found index and remove entries
			foreach (CanIdFilterEntry entry in canIdRanges)
			{
				index++;
				// Only database message entries match here, because plain IDs and ranges have no
				// MessageName. The file name comparison is ordinal and case-sensitive.
				if ((entry.ConnectorIndex == connectorIndex) && !String.IsNullOrEmpty(entry.MessageName) && entry.FileName.Equals(fileName))
				{
					if (foundIndex < 0)
					{
						foundIndex = index;
					}
					toRemove.Add(entry);
				}
			}
			// Removal happens after the scan because changing canIdRanges while enumerating it
			// would throw.
			foreach (var entry in toRemove)
			{
				Remove(entry);
			}
			// If no old message matched, the new entries go to the front of the list. Otherwise
			// they take the place of the first removed entry, which keeps entry order, and so
			// filter placement, stable.
			foundIndex = foundIndex < 0 ? 0 : foundIndex;
			InsertRange(foundIndex, entries);
		}

		/// <summary>
		/// Recalculates the whole filter
		/// </summary>
		public void Update()
		{
			filters.Clear();
			allFilters.Clear();
			var allEntries = new Dictionary<int, List<ICanIdFilterEntry>>();
			foreach (CanIdFilterEntry entry in canIdRanges)
			{
				if (allEntries.ContainsKey(entry.ConnectorIndex))
				{
					allEntries[entry.ConnectorIndex].Add(entry);
				}
				else
				{
					allEntries.Add(entry.ConnectorIndex, new List<ICanIdFilterEntry> { entry });
				}
			}
			// Check for entries valid for all connectors
			if (allEntries.ContainsKey(-1))
			{
				var allConnEntries = allEntries[-1];
				var connectorsWithEntries = new Dictionary<int, List<ICanIdFilterEntry>>();
				// Every key, -1 included, is copied over. Each connector key of 0 or above also
				// gets the -1 entries appended to its own list, so connector-specific entries come
				// first. The -1 list itself is kept as its own filter set.
				foreach (int key in allEntries.Keys)
				{
					connectorsWithEntries.Add(key, allEntries[key]);
					// AddRange changes the list already held in allEntries, since both
					// dictionaries point to the same list objects. Update rebuilds those lists
					// from canIdRanges on every call, so the stored entries are not affected.
					if (key >= 0)
					{
						// All connector = -1 entries are valid for connectors > 0 --> add'em
						connectorsWithEntries[key].AddRange(allConnEntries);
					}
				}
				allEntries = connectorsWithEntries;
			}

			// Each connector, and the -1 set, gets FilterCount fresh filters. The first
			// MaxStandardFilter of them are Standard and the rest Extended, so extended filters
			// start at index MaxStandardFilter.
			foreach (int connectorIndex in allEntries.Keys)
			{
				var filterList = new List<ICanIdFilter>();
				for (int i = 0; i < FilterCount; i++)
				{
					CanIdFilterType type = (i < MaxStandardFilter) ? CanIdFilterType.Standard : CanIdFilterType.Extended;
					filterList.Add(new CanIdFilter(type) { ConnectorIndex = connectorIndex });
				}
				var connectorEntries = allEntries[connectorIndex];
				// Entries are placed in list order, and every placement depends on the value and
				// mask the earlier entries left behind. Reordering canIdRanges can therefore
				// change the result.
				AddFilterEntries(filterList, connectorEntries);
				filters.Add(connectorIndex, filterList);
				// allFilters holds the filters of every connector in key order. FilterWithoutLeaks
				// and FilterAcceptsAll read from this flat list.
				allFilters.AddRange(filters[connectorIndex]);
			}

			// This flag is cleared only here. Every change to canIdRanges sets it again, and both
			// check properties call Update first while it is set.
			updateNeeded = false;
		}

		/// <summary>
		/// Checks whether at least one connector is set to filter nothing
		/// </summary>
		/// <returns>True if at least one connector filters nothing, otherwise false</returns>
		public bool FilterAcceptsAll
		{
			get
			{
				if (updateNeeded)
				{
					Update();
				}

				var connIdFilterLists = new Dictionary<int, List<ICanIdFilter>>();
				foreach (ICanIdFilter filter in Filters)
				{
					if (!connIdFilterLists.ContainsKey(filter.ConnectorIndex))
					{
						connIdFilterLists.Add(filter.ConnectorIndex, new List<ICanIdFilter> { filter });
					}
					else
					{
						connIdFilterLists[filter.ConnectorIndex].Add(filter);
					}
				}

				foreach (var filterList in connIdFilterLists.Values)
				{
					if (CheckFilterValid(filterList))
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Collects the value bits and the mask-zero bits of every used filter of one connector,
		/// split into Standard and Extended. The result is true when the two sets of bits come out
		/// equal. A filter with requested IDs but an efficiency of 0 or less counts as accepting
		/// everything straight away.
		/// </summary>
		private bool CheckFilterValid(List<ICanIdFilter> canIdFilters)
		{
			bool anyStandardFilterUsed = false;
			UInt32 valueStandard = 0;
			UInt32 maskStandard = 0;
			bool anyExtendedFilterUsed = false;
			UInt32 valueExtended = 0;
			UInt32 maskExtended = 0;
			foreach (ICanIdFilter filter in canIdFilters)
			{
				if (filter.FilterUsed)
				{
					// Both accumulators are zeroed, so the standard comparison below is 0 == 0 and
					// the method returns true.
					if (filter.RequestedCanIdsCount > 0 && filter.Efficiency <= 0)
					{
						anyStandardFilterUsed = true;
						maskStandard = valueStandard = 0;
						break;
					}
					if (filter.FilterType == CanIdFilterType.Standard)
					{
						anyStandardFilterUsed = true;
						// ~Value & Mask collects mask bits where the value is 0, and Value & Mask
						// collects mask bits where the value is 1. Example: filters with value
						// 0x100 and 0x000, both with mask 0x100, give 0x100 on each side, so
						// together they pass both states of that bit.
						maskStandard |= ((~filter.Value & filter.Mask));
						valueStandard |= (filter.Value & filter.Mask);
					}
					else
					{
						anyExtendedFilterUsed = true;
						maskExtended |= ((~filter.Value & filter.Mask));
						valueExtended |= (filter.Value & filter.Mask);
					}
				}
			}
			// If no filter of a type is in use, that type cannot make the result true.
			return (anyStandardFilterUsed && maskStandard == valueStandard) || (anyExtendedFilterUsed && maskExtended == valueExtended);
		}

		/// <summary>
		/// Checks whether all connectors are set to filter without leaks. 
		/// Ratio of each used filter must not be lower than 1.
		/// </summary>
		/// <returns>True if all connectors filter without leaks, false if at least one connector has leaks</returns>
		public bool FilterWithoutLeaks
		{
			get
			{
				if (updateNeeded)
				{
					Update();
				}
				foreach (ICanIdFilter filter in Filters)
				{
					// A filter with Ratio below 1 lets through IDs that were not requested, and
					// one such filter makes the whole result false.
					if (filter.FilterUsed && filter.Ratio < 1)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Adds the given filter entry list to the given filter list
		/// </summary>
		/// <param name="filterList">The filter list</param>
		/// <param name="connectorEntries">The filter entry list to add</param>
		private void AddFilterEntries(List<ICanIdFilter> filterList, List<ICanIdFilterEntry> connectorEntries)
		{
			foreach (CanIdFilterEntry entry in connectorEntries)
			{
				UInt32 start = entry.StartCanId;
				// Bit 31 marks an extended ID. Without it the ID is placed among the standard
				// filters at indices 0 to MaxStandardFilter-1.
				if ((start & 0x80000000) == 0)
				{
					// With MaxStandardFilter at 0, standard entries are dropped from the
					// calculation entirely.
					if (MaxStandardFilter >= 1)
					{
						if (MaxStandardFilter > 1)
						{
							if (entry.EndCanId == start)
							{
								// single id
								int index = GetOptimalFilterIndex(filterList, start);
								((CanIdFilter)filterList[index]).AddFilterEntry(entry);
							}
							else if (entry.Accept)
							{
								// first and last id of an CAN ID range
								for (UInt32 i = start; i <= entry.EndCanId; i++)
								{
									int index = GetOptimalFilterIndex(filterList, i);
									var newEntry = new CanIdFilterEntry(entry.ConnectorIndex, i);
									((CanIdFilter)filterList[index]).AddFilterEntry(newEntry);
								}
							}
							else
							{
								// A blocking range stays one entry and goes to the filter least
								// disturbed by covering the whole range.
								int index = GetOptimalBlockingFilterIndex(filterList, entry);
								((CanIdFilter)filterList[index]).AddFilterEntry(entry);
							}
						}
						else
						{
							// When we only have one standard filter, use this one
							((CanIdFilter)filterList[0]).AddFilterEntry(entry);
						}
					}
				}
				else
				{
					if (MaxExtendedFilter >= 1)
					{
						if (MaxExtendedFilter > 1)
						{
							if (entry.EndCanId == start)
							{
								// single id
								int index = GetOptimalFilterIndex(filterList, start);
								((CanIdFilter)filterList[index]).AddFilterEntry(entry);
							}
							else if (entry.Accept)
							{
								// first and last id of an CAN ID range
								for (UInt32 i = start; i <= entry.EndCanId; i++)
								{
									int index = GetOptimalFilterIndex(filterList, i);
									var newEntry = new CanIdFilterEntry(entry.ConnectorIndex, i);
									((CanIdFilter)filterList[index]).AddFilterEntry(newEntry);
								}
							}
							else
							{
								int index = GetOptimalBlockingFilterIndex(filterList, entry);
								((CanIdFilter)filterList[index]).AddFilterEntry(entry);
							}
						}
						else
						{
							// when we only have one extended filter, use this one
							((CanIdFilter)filterList[MaxStandardFilter]).AddFilterEntry(entry);
						}
					}
				}
			}
		}

		/// <summary>
		/// Takes a list of connectors and determines one with the least changes to it 
		/// Target is to find the filter with the most 0s in the mask when adding an accepting filter
		/// </summary>
		/// <param name="filterList">List of connectors</param>
		/// <param name="id">CAN ID to add</param>
		/// <returns>the index of the filter with the most 0s in the mask when adding an accepting filter</returns>
		private int GetOptimalFilterIndex(List<ICanIdFilter> filterList, UInt32 id)
		{

			// Bit 31 marks an extended ID, so a standard ID is checked against 11 mask bits and an
			// extended one against 29.
			bool isStandard = ((id & 0x80000000) == 0);
			int maxLeft = isStandard ? 11 : 29;
			int startOffset = isStandard ? 0 : MaxStandardFilter;
			int filterCount = isStandard ? MaxStandardFilter : MaxExtendedFilter;
			int bestIndex = 0;
			for (int i = 0; i < filterCount; i++)
			{
				var leftBits = 0;
				var filter = (CanIdFilter)filterList[i + startOffset];
				// Mask bits where the filter value and the ID differ would have to become 0, which
				// widens what the filter lets through. An empty filter keeps its mask because it
				// has no value yet.
				var realMask = filter.IsEmpty ? filter.Mask : filter.Mask & (~(filter.Value ^ id));
				// The ID already fits this filter without any change, so it is taken at once.
				// Otherwise the search keeps the filter whose new mask has the fewest zero bits.
				if (filter.Mask == realMask)
				{
					// doesn't get better than this, return early
					bestIndex = i;
					break;
				}
				for (int j = 0; j < (isStandard ? 11 : 29); j++)
				{
					// Counts cleared mask bits, which are the "don't care" bits. Each one doubles
					// the number of IDs the filter accepts.
					if ((realMask & (1L << j)) == 0)
					{
						leftBits++;
					}
				}
				// check against current best
				if (leftBits < maxLeft)
				{
					maxLeft = leftBits;
					bestIndex = i;
				}
			}
			// The index is relative to this type's block, so the standard offset is added back for
			// extended IDs.
			return bestIndex + startOffset;
		}

		/// <summary>
		/// Takes a list of connectors and determines one with the least changes to it 
		/// Target is to find the filter with the most 0s in the mask when adding an blocking filter
		/// </summary>
		/// <param name="filterList">List of connectors</param>
		/// <param name="canId">Entry to add</param>
		/// <returns>the index of the filter with the least impact on the filter when adding an blocking filter</returns>
		private int GetOptimalBlockingFilterIndex(List<ICanIdFilter> filterList, CanIdFilterEntry canId)
		{
			var id = canId.StartCanId;
			bool isStandard = ((id & 0x80000000) == 0);
			int maxLeft = isStandard ? 11 : 29;
			int startOffset = isStandard ? 0 : MaxStandardFilter;
			int filterCount = isStandard ? MaxStandardFilter : MaxExtendedFilter;
			int bestIndex = 0;
			for (int i = 0; i < filterCount; i++)
			{
				var leftBits = 0;
				var filter = (CanIdFilter)filterList[i + startOffset];
				var realValue = filter.Value;
				var realMask = filter.IsEmpty ? filter.Mask : filter.Mask & (~(filter.Value ^ id));
				// Each further ID of the range clears the value bits where it differs from the
				// running value, and the mask is then narrowed by the same differences. Example:
				// for range 0x100 to 0x101, bit 0 is dropped from both value and mask.
				for (UInt32 j = id + 1; j <= canId.EndCanId; j++)
				{
					// for a range, add further values to the mask and reset value accordingly
					realValue &= ~(realValue ^ j);
				}
				for (UInt32 j = id + 1; j <= canId.EndCanId; j++)
				{
					// for a range, add further values to the mask and reset value accordingly
					realMask &= ~(realValue ^ j);
				}
				// A range that needs no mask change on this filter is the best possible fit, so
				// the search stops here.
				if (filter.Mask == realMask)
				{
					// doesn't get better than this, return early
					bestIndex = i;
					break;
				}
				for (int j = 0; j < (isStandard ? 11 : 29); j++)
				{
					if ((realMask & (1L << j)) == 0)
					{
						leftBits++;
					}
				}
				// check against current best
				if (leftBits < maxLeft)
				{
					maxLeft = leftBits;
					bestIndex = i;
				}
			}
			return bestIndex + startOffset;
		}

		/// <summary>
		/// Gets or sets the filter count
		/// </summary>
		public int FilterCount { get; set; }

		/// <summary>
		/// Gets or sets the maximum number of standard filters
		/// </summary>
		public int MaxStandardFilter { get; set; }

		/// <summary>
		/// Gets or sets the maximum number of extended filters
		/// </summary>
		public int MaxExtendedFilter { get; set; }
		#endregion

		#region serialization/deserialization methods
		private const string CONNECTOR_INDEX = "ConnectorIndex";
		private const string ACCEPTANCE_FILTER = "AceptanceFilter";
		private const string CAN_DB_FILE = "CanDbFile";
		private const string CAN_DB_FILE_NAME = "CanDbFileName";
		private const string CAN_DB_VARIANT_NAME = "Variant";
		private const string CAN_DB_PROTOCOL_TYPE = "Protocol";
		private const string CAN_DB_MESSAGE = "CanDbMessage";
		private const string CAN_DB_MESSAGE_NAME = "MessageName";
		private const string CAN_DB_SIGNAL = "CanDbSignal";
		private const string CAN_ID_RANGE = "Range";
		private const string CAN_ID_RANGE_START = "RangeStart";
		private const string CAN_ID_RANGE_END = "RangeEnd";
		private const string CAN_ID = "ID";
		private const string CAN_ID_ACCEPT = "Accept";

		/// <summary>
		/// Reads the filter settings from the specified xml source file
		/// </summary>
		/// <param name="sourceFileName">The source file</param>
		public void ReadFromXmlFile(string sourceFileName)
		{
			try
			{
				// A missing or inaccessible file leaves the current entries untouched, because
				// Clear has not run yet.
				if (!File.Exists(sourceFileName))
				{
					return;
				}
			}
			catch
			{
				return;
			}

			// From here on, existing entries are dropped even if the load below then fails.
			Clear();

			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, the file cannot pull in external entities or DTDs during
				// loading.
				doc.XmlResolver = null;
				doc.Load(sourceFileName);
				// The root element must be named exactly "AceptanceFilter" with this spelling,
				// matching what SaveToXmlNode writes.
				XmlNode rootNode = doc.SelectSingleNode(ACCEPTANCE_FILTER);
				ReadFromXmlNode(rootNode);
			}
			catch
			{
				// nothing to do
			}
		}

		/// <summary>
		/// Reads the filter settings from the specified xml node
		/// </summary>
		/// <param name="rootNode">The node containing the filter settings</param>
		public void ReadFromXmlNode(XmlNode rootNode)
		{
			try
			{
				if (rootNode == null)
				{
					return;
				}
				XmlNodeList dbFiles = rootNode.SelectNodes(CAN_DB_FILE);
				if (dbFiles != null)
				{
					foreach (XmlNode dbFile in dbFiles)
					{
						string fileName = string.Empty;
						XmlNode fileNameNode = dbFile.SelectSingleNode(CAN_DB_FILE_NAME);
						if (fileNameNode != null)
						{
							fileName = fileNameNode.InnerText;
						}
						if (!String.IsNullOrEmpty(fileName))
						{
							// in order to check if file exists, we would have to check for length as well,
							// however, we dont have a length in the acceptance filter file
							ProtocolTypes proto = ProtocolTypes.None;

							// get protocol used in this database
							XmlNode protoTypeNode = dbFile.SelectSingleNode(CAN_DB_PROTOCOL_TYPE);
							if (protoTypeNode != null)
							{
								// "FreeRunning" is the stored name for CAN. It must match the
								// strings written in SaveToXmlNode so a saved file loads again.
								switch (protoTypeNode.InnerText)
								{
									case "FreeRunning":
										proto = ProtocolTypes.FreeRunning;
										break;
									case "LIN":
										proto = ProtocolTypes.LIN;
										break;
									case "FlexRay":
										proto = ProtocolTypes.FlexRay;
										break;
								}
							}

							// don't handle unknown
							if (proto == ProtocolTypes.FreeRunning || proto == ProtocolTypes.LIN)
							{
								string variantName = string.Empty;
								XmlNode variantNameNode = dbFile.SelectSingleNode(CAN_DB_VARIANT_NAME);
								if (variantNameNode != null)
								{
									variantName = variantNameNode.InnerText;
								}

								// get CAN messages belonging to the given database
								XmlNodeList messages = dbFile.SelectNodes(CAN_DB_MESSAGE);
								if (messages != null)
								{
									// A missing or unparsable ConnectorIndex means the entry
									// applies to all connectors.
									int connectorIndex = -1;
									if (dbFile.Attributes != null)
									{
										XmlAttribute cindex = dbFile.Attributes[CONNECTOR_INDEX];
										if (cindex != null)
										{
											if (!Int32.TryParse(cindex.InnerText, out connectorIndex))
											{
												connectorIndex = -1;
											}
										}
									}
									foreach (XmlNode msg in messages)
									{
										// get message id
										XmlNode msgIdNode = msg.SelectSingleNode(CAN_ID);
										UInt32 msgId;
										// Messages with no ID, an unparsable ID or an empty name
										// are skipped without any error.
										if (msgIdNode != null && UInt32.TryParse(msgIdNode.InnerText, out msgId))
										{
											// get message name
											XmlNode msgNameNode = msg.SelectSingleNode(CAN_DB_MESSAGE_NAME);
											if (msgNameNode != null)
											{
												string msgName = msgNameNode.InnerText;
												if (!String.IsNullOrEmpty(msgName))
												{
													var filter = (CanIdFilterEntry)AddCanIdMessage(connectorIndex, msgId, msgName, fileName, variantName, proto);
													XmlNodeList signalList = msg.SelectNodes(CAN_DB_SIGNAL);

													if (signalList != null)
													{
														// get signals belonging to the given message
														foreach (object msgSignal in signalList)
														{
															string signal = ((XmlNode)msgSignal).InnerText;
															if (!String.IsNullOrEmpty(signal))
															{
																filter.AddSignalName(signal);
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}

				// parse CAN IDs given as range
				XmlNodeList ranges = rootNode.SelectNodes(CAN_ID_RANGE);
				if (ranges != null && ranges.Count > 0)
				{
					foreach (XmlNode range in ranges)
					{
						XmlNode rangeStartNode = range.SelectSingleNode(CAN_ID_RANGE_START);
						XmlNode rangeEndNode = range.SelectSingleNode(CAN_ID_RANGE_END);
						UInt32 start;
						UInt32 end;
						if (rangeStartNode != null && rangeEndNode != null &&
							UInt32.TryParse(rangeStartNode.InnerText, out start) &&
							UInt32.TryParse(rangeEndNode.InnerText, out end))
						{
							bool accept = true;
							if (range.Attributes != null)
							{
								XmlAttribute acceptAttr = range.Attributes[CAN_ID_ACCEPT];
								// A missing or unparsable Accept attribute means accept.
								if (acceptAttr != null && !Boolean.TryParse(acceptAttr.InnerText, out accept))
								{
									accept = true;
								}

							}
							int connectorIndex = -1;
							if (range.Attributes != null)
							{
								XmlAttribute cindex = range.Attributes[CONNECTOR_INDEX];
								if (cindex != null && !Int32.TryParse(cindex.InnerText, out connectorIndex))
								{
									connectorIndex = -1;
								}
							}
							this.AddCanIdRange(connectorIndex, start, end, accept);
						}
					}
				}

				// parse CAN IDs given as a list
				XmlNodeList ids = rootNode.SelectNodes(CAN_ID);
				if (ids != null && ids.Count > 0)
				{
					foreach (XmlNode id in ids)
					{
						UInt32 can_id;
						if (UInt32.TryParse(id.InnerText, out can_id))
						{
							bool accept = true;
							if (id.Attributes != null)
							{
								XmlAttribute acceptAttr = id.Attributes[CAN_ID_ACCEPT];
								if (acceptAttr != null && !Boolean.TryParse(acceptAttr.InnerText, out accept))
								{
									accept = true;
								}

							}
							int connectorIndex = -1;
							if (id.Attributes != null)
							{
								XmlAttribute cindex = id.Attributes[CONNECTOR_INDEX];
								if (cindex != null && !Int32.TryParse(cindex.InnerText, out connectorIndex))
								{
									connectorIndex = -1;
								}
							}
							this.AddCanId(connectorIndex, can_id, accept);
						}
					}
				}
			}
			catch
			{
				// nothing to do
			}
		}

		/// <summary>
		/// Saves the filter settings to the specified xml destination file
		/// </summary>
		/// <param name="destinationFileName">The destination file</param>
		public void SaveToXmlFile(string destinationFileName)
		{
			SaveToXmlNode(destinationFileName, true);
		}

		/// <summary>
		/// Converts the filter settings to an Xml node
		/// </summary>
		/// <returns>The Xml node containing the filter settings</returns>
		public XmlNode SaveToXmlNode()
		{
			return SaveToXmlNode(String.Empty, false);
		}

		/// <summary>
		/// Saves the filter settings to the specified xml destination file or Xml node
		/// </summary>
		/// <param name="destinationFileName">Xml file to save the settings in</param>
		/// <param name="saveToXml">true to save the settings in the Xml file, false if only the Xml node should be returned</param>
		private XmlNode SaveToXmlNode(string destinationFileName, bool saveToXml)
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlNode acceptNode = xmlDoc.CreateElement(ACCEPTANCE_FILTER);
			xmlDoc.AppendChild(acceptNode);

			try
			{
				var entriesByDb = new List<CanIdFilterEntry>();
				var rangeEntries = new List<CanIdFilterEntry>();
				var singleEntries = new List<CanIdFilterEntry>();
				foreach (CanIdFilterEntry entry in CanIdRanges)
				{
					if (!String.IsNullOrEmpty(entry.MessageName))
					{
						entriesByDb.Add(entry);
					}
					else if (entry.StartCanId != entry.EndCanId)
					{
						rangeEntries.Add(entry);
					}
					else
					{
						singleEntries.Add(entry);
					}
				}

				if (entriesByDb.Count > 0)
				{
					var dbList = new Dictionary<Tuple<String, int>, List<CanIdFilterEntry>>();
					foreach (var entry in entriesByDb)
					{
						var dbKey = Tuple.Create(entry.FileName, entry.ConnectorIndex);
						if (dbList.ContainsKey(dbKey))
						{
							dbList[dbKey].Add(entry);
						}
						else
						{
							dbList.Add(dbKey, new List<CanIdFilterEntry> { entry });
						}
					}
					foreach (var entry in dbList)
					{
						// add database node
						XmlNode dbNode = xmlDoc.CreateElement(CAN_DB_FILE);
						acceptNode.AppendChild(dbNode);

						// add file name node
						XmlNode fileNameNode = xmlDoc.CreateElement(CAN_DB_FILE_NAME);
						fileNameNode.InnerText = entry.Key.Item1;
						dbNode.AppendChild(fileNameNode);

						var msgEntry = entry.Value[0];

						// add variant name node
						XmlNode variantNameNode = xmlDoc.CreateElement(CAN_DB_VARIANT_NAME);
						variantNameNode.InnerText = msgEntry.VariantName;
						dbNode.AppendChild(variantNameNode);

						// add protocol node
						XmlNode protoTypeNode = xmlDoc.CreateElement(CAN_DB_PROTOCOL_TYPE);
						switch (msgEntry.ProtocolType)
						{
							case ProtocolTypes.FreeRunning:
								protoTypeNode.InnerText = "FreeRunning";
								break;
							case ProtocolTypes.LIN:
								protoTypeNode.InnerText = "LIN";
								break;
							case ProtocolTypes.FlexRay:
								protoTypeNode.InnerText = "FlexRay";
								break;
							default:
								// don't handle unknown
								continue;
						}

						// add connector attribute
						XmlAttribute cIndexAttr = xmlDoc.CreateAttribute(CONNECTOR_INDEX);
						cIndexAttr.InnerText = msgEntry.ConnectorIndex.ToString(CultureInfo.InvariantCulture);
						dbNode.Attributes.Append(cIndexAttr);

						// add protocol node to the db
						dbNode.AppendChild(protoTypeNode);

						foreach (var entryInDB in entry.Value)
						{
							// add CAN message node
							XmlNode msgNode = xmlDoc.CreateElement(CAN_DB_MESSAGE);

							// add message name node
							XmlNode msgNameNode = xmlDoc.CreateElement(CAN_DB_MESSAGE_NAME);
							msgNameNode.InnerText = entryInDB.MessageName;
							msgNode.AppendChild(msgNameNode);

							// add message id node
							XmlNode msgIdNode = xmlDoc.CreateElement(CAN_ID);
							msgIdNode.InnerText = entryInDB.StartCanId.ToString(CultureInfo.InvariantCulture);
							msgNode.AppendChild(msgIdNode);

							// add signal nodes
							foreach (string signalName in entryInDB.SignalNames)
							{
								XmlNode signalNode = xmlDoc.CreateElement(CAN_DB_SIGNAL);
								signalNode.InnerText = signalName;
								msgNode.AppendChild(signalNode);
							}

							// add CAN message node
							dbNode.AppendChild(msgNode);
						}
					}
				}
				foreach (var range in rangeEntries)
				{
					XmlNode rangeNode = xmlDoc.CreateElement(CAN_ID_RANGE);

					// add range start node
					XmlNode rangeStartNode = xmlDoc.CreateElement(CAN_ID_RANGE_START);
					rangeStartNode.InnerText = range.StartCanId.ToString(CultureInfo.InvariantCulture);

					// add range end node
					XmlNode rangeEndNode = xmlDoc.CreateElement(CAN_ID_RANGE_END);
					rangeEndNode.InnerText = range.EndCanId.ToString(CultureInfo.InvariantCulture);

					// add accept attribute
					XmlAttribute acceptAttr = xmlDoc.CreateAttribute(CAN_ID_ACCEPT);
					// Written as "True" or "False", which Boolean.TryParse reads back without
					// regard to case.
					acceptAttr.InnerText = range.Accept ? "True" : "False";

					// add connector attribute
					XmlAttribute cIndexAttr = xmlDoc.CreateAttribute(CONNECTOR_INDEX);
					cIndexAttr.InnerText = range.ConnectorIndex.ToString(CultureInfo.InvariantCulture);

					rangeNode.Attributes.Append(acceptAttr);
					rangeNode.Attributes.Append(cIndexAttr);
					rangeNode.AppendChild(rangeStartNode);
					rangeNode.AppendChild(rangeEndNode);
					acceptNode.AppendChild(rangeNode);
				}
				foreach (var single in singleEntries)
				{
					XmlNode singleNode = xmlDoc.CreateElement(CAN_ID);
					singleNode.InnerText = single.StartCanId.ToString(CultureInfo.InvariantCulture);

					// add accept attribute
					XmlAttribute acceptAttr = xmlDoc.CreateAttribute(CAN_ID_ACCEPT);
					acceptAttr.InnerText = single.Accept ? "True" : "False";

					// add connector attribute
					XmlAttribute cIndexAttr = xmlDoc.CreateAttribute(CONNECTOR_INDEX);
					cIndexAttr.InnerText = single.ConnectorIndex.ToString(CultureInfo.InvariantCulture);

					singleNode.Attributes.Append(acceptAttr);
					singleNode.Attributes.Append(cIndexAttr);
					acceptNode.AppendChild(singleNode);
				}

				if (saveToXml && !String.IsNullOrEmpty(destinationFileName))
				{
					using (XmlTextWriter writer = new XmlTextWriter(destinationFileName, Encoding.UTF8))
					{
						xmlDoc.Save(writer);
					}
				}
			}
			// A file save passes its error on, so the caller does not take the settings as saved.
			catch when (!saveToXml)
			{
				// nothing to do
			}
			return acceptNode;
		}

		#endregion

		#region private members
		private bool updateNeeded;

		private readonly List<ICanIdFilterEntry> canIdRanges = new List<ICanIdFilterEntry>();
		private readonly Dictionary<int, IList<ICanIdFilter>> filters = new Dictionary<int, IList<ICanIdFilter>>();
		private readonly List<ICanIdFilter> allFilters = new List<ICanIdFilter>();
		#endregion
	}
}
