using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

namespace CALVETIX.Shared.Base
{
	/// <summary>
	/// Fast-access representation of a CAN ID filter range.
	/// fields are not inherited from filter entries to save memory.
	/// </summary>
	public class CanIdFilterRange : ICanIdFilterRange, System.IComparable<ICanIdFilterRange>
	{
		/// <summary>
		/// Gets or sets the start CAN identifier.
		/// </summary>
		/// <value>
		/// The start CAN identifier.
		/// </value>
		public uint StartCanId { get; set; }
		/// <summary>
		/// Gets or sets the end CAN identifier.
		/// </summary>
		/// <value>
		/// The end CAN identifier.
		/// </value>
		public uint EndCanId { get; set; }

		/// <summary>
		/// Orders by start ID, then end ID. List.Sort depends on this so that OptimizeRanges can
		/// merge neighbours in one pass.
		/// </summary>
		public int CompareTo(ICanIdFilterRange y)
		{
			if(this.StartCanId < y.StartCanId)
			{
				return -1;
			}

			if (this.StartCanId > y.StartCanId)
			{
				return 1;
			}

			if (this.EndCanId < y.EndCanId)
			{
				return -1;
			}

			if (this.EndCanId > y.EndCanId)
			{
				return 1;
			}
			
			return 0;
		}
	}

	/// <summary>
	/// Aggregated CAN ID filter, consisting of multiple filter ranges
	/// to accept or deny, that are combined into one CAN filter block.
	/// </summary>
	public class CanIdFilter : ICanIdFilter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CanIdFilter"/> class with both standard and extended ID.
		/// </summary>
		public CanIdFilter()
		{
			this.ConnectorIndex = -1;
			this.FilterUsed = false;
			// The default filter is standard type, and value and mask start as all-ones over the
			// 11 bits.
			this.FilterType = CanIdFilterType.Standard;
			this.filterValue = CanIdFilterEntry.CanIdMaskStandard;
			this.filterMask = CanIdFilterEntry.CanIdMaskStandard;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CanIdFilter"/> class with specific type.
		/// </summary>
		/// <param name="type">The type.</param>
		public CanIdFilter(CanIdFilterType type)
		{
			this.ConnectorIndex = -1;
			this.FilterUsed = false;
			this.FilterType = type;
			if(this.FilterType == CanIdFilterType.Standard)
			{
				this.filterValue = CanIdFilterEntry.CanIdMaskStandard;
				this.filterMask = CanIdFilterEntry.CanIdMaskStandard;
			}
			else
			{
				this.filterValue = CanIdFilterEntry.CanIdMaskExtended;
				this.filterMask = CanIdFilterEntry.CanIdMaskExtended;
			}
        }

		/// <summary>
		/// Gets the connector this filter is for.
		/// </summary>
		/// <value>
		/// The index of the connector.
		/// </value>
		public int ConnectorIndex { get; set; }

		/// <summary>
		/// Gets the name of the connector index string.
		/// </summary>
		/// <value>
		/// The name of the connector index string.
		/// </value>
		public string ConnectorIndexString
		{
			get
			{
				if (this.ConnectorIndex >= 0)
					return (this.ConnectorIndex + 1).ToString();
				else
					return Properties.Resources.ALL_CONNECTORS_NAME;
			}
		}

		/// <summary>
		/// Gets the type of this filter, either extended or standard.
		/// </summary>
		/// <value>
		/// The type of the filter.
		/// </value>
		public CanIdFilterType FilterType { get; private set; }

		/// <summary>
		/// Gets the value of the aggregated filter (includes filter accept and deny entries).
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		public uint Value
		{
			get
			{
				if (this.maskAndValueRecalcNeeded)
				{
					this.Update();
				}
				return this.filterValue;
			}
		}

		/// <summary>
		/// Gets the mask of the aggregated filter (includes filter accept and deny entries).
		/// </summary>
		/// <value>
		/// The mask.
		/// </value>
		public uint Mask
		{
			get
			{
				if (this.maskAndValueRecalcNeeded)
				{
					this.Update();
				}
				return this.filterMask;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the filter is used, or bypassed.
		/// </summary>
		/// <value>
		/// <c>true</c> if [filter used]; otherwise, <c>false</c>.
		/// </value>
		public bool FilterUsed { get; private set; }

		/// <summary>
		/// Clears the filter entries.
		/// </summary>
		public void ClearFilterEntries()
		{
			this.filterRanges.Clear();
			this.maskAndValueRecalcNeeded = true;
			this.recalcNeeded = true;
			this.FilterUsed = false;
		}

		/// <summary>
		/// Adds a filter range entry.
		/// </summary>
		/// <param name="rangeToAdd">The range to add.</param>
		public void AddFilterEntry(ICanIdFilterEntry rangeToAdd)
		{
			// Entries bound to one connector must match this filter's connector; entries with a
			// negative index apply to any connector.
			if(rangeToAdd.ConnectorIndex >= 0 && this.ConnectorIndex != rangeToAdd.ConnectorIndex)
			{
				throw new System.NotSupportedException();
			}
			this.filterRanges.Add(rangeToAdd);
			// Value and mask are recalculated in full on the next read: folding in one ID at a time
			// cannot clear the mask bits the value loses (0x100 then 0x200 must give mask 0x4FF).
			this.maskAndValueRecalcNeeded = true;
			this.recalcNeeded = true;
			this.FilterUsed = true;
		}

		/// <summary>
		/// Gets the optimized ranges.
		/// </summary>
		/// <value>
		/// The optimized ranges.
		/// </value>
		public System.Collections.Generic.IList<ICanIdFilterRange> OptimizedRanges
		{
			get
			{
				if (this.recalcNeeded)
				{
					this.Update();
				}
				return this.optimizedRanges;
			}
		}

		/// <summary>
		/// Gets the number of requested identifiers that are to be traced.
		/// </summary>
		/// <value>
		/// The requested CAN ids count.
		/// </value>
		public int RequestedCanIdsCount
		{
			get
			{
				if (this.recalcNeeded)
				{
					this.Update();
				}
				return this.requestedCanIdsCount;
			}
		}

		/// <summary>
		/// Gets the efficiency of this filter.
		/// </summary>
		/// <value>
		/// The efficiency.
		/// </value>
		public double Efficiency
		{
			get
			{
				if (this.recalcNeeded)
				{
					this.Update();
				}
				return this.efficiency;
			}
		}

		/// <summary>
		/// Gets the filter ratio, not needed IDs per required IDs.
		/// </summary>
		/// <value>
		/// The ratio.
		/// </value>
		public double Ratio
		{
			get
			{
				if (this.recalcNeeded)
				{
					this.Update();
				}
				return this.ratio;
			}
		}

		/// <summary>
		/// Gets the name of the filter type as a displayable string.
		/// </summary>
		/// <value>
		/// The name of the filter type.
		/// </value>
		public string FilterTypeName
		{
			get
			{
				if (this.FilterType == CanIdFilterType.Standard)
                {
                    return Properties.Resources.CAN_MESSAGE_TYPE_STANDARD;
                }
                else
                {
                    return Properties.Resources.CAN_MESSAGE_TYPE_EXTENDED;
                }
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is empty.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is empty; otherwise, <c>false</c>.
		/// </value>
		[ExcludeFromCodeCoverage]
		internal bool IsEmpty
		{
			get
			{
				return this.filterRanges.Count < 1;
			}
		}

		/// <summary>
		/// Updates this instance.
		/// </summary>
		private void Update()
		{
			List<CanIdFilterRange> acceptRanges = new List<CanIdFilterRange>();
			List<CanIdFilterRange> denyRanges = new List<CanIdFilterRange>();

			// Extended filters include bit 31 in the upper limit, so the ranges carry the extended
			// flag.
			uint canIdMax = CanIdFilterType.Standard == this.FilterType ? CanIdFilterEntry.CanIdMaskStandard : CanIdFilterEntry.CanIdMaskExtended | CanIdFilterEntry.ExtendedFlag;

			// split up single filters in to accept and deny
			foreach (ICanIdFilterEntry item in this.filterRanges)
			{
				CanIdFilterRange range = new CanIdFilterRange()
				{
					StartCanId = item.StartCanId,
					EndCanId = item.EndCanId
				};
				if(item.Accept)
				{
					acceptRanges.Add(range);
				}
				else
				{
					denyRanges.Add(range);
				}
			}

			// Both lists must be sorted, because OptimizeRanges and the deny scan below assume
			// ascending start IDs.
			acceptRanges.Sort();
			denyRanges.Sort();

			List<ICanIdFilterRange> optimizedAccepts = OptimizeRanges(acceptRanges);
			List<ICanIdFilterRange> optimizedDenys = OptimizeRanges(denyRanges);

			this.optimizedRanges.Clear();

			// there are accepts
			if (optimizedAccepts.Count > 0)
			{
				foreach (ICanIdFilterRange accept in optimizedAccepts)
				{
					bool skip = false;
					foreach (ICanIdFilterRange deny in optimizedDenys)
					{
						// Denies are sorted, so once one starts past this accept, none of the rest
						// overlap it.
						if(accept.EndCanId < deny.StartCanId)
						{
							break;
						}

						// Splits the accept around the deny: the part before it is emitted and the
						// rest resumes after the deny's end. Example: accept 0x100-0x1FF and deny
						// 0x150-0x15F give 0x100-0x14F and then 0x160-0x1FF.
						if (accept.StartCanId < deny.StartCanId)
						{
							// The deny starts above the accept's start, so the subtraction cannot wrap.
							this.optimizedRanges.Add(new CanIdFilterRange()
							{
								StartCanId = accept.StartCanId,
								EndCanId = deny.StartCanId - 1
							});

							// Mutates the merged accept range in place; it is a fresh
							// CanIdFilterRange built in this Update call.
							accept.StartCanId = deny.EndCanId + 1u;
						}
						// A deny that starts at or below the accept's start and reaches into it
						// only moves the accept's start past the deny's end.
						else if (accept.StartCanId <= deny.EndCanId)
						{
							accept.StartCanId = deny.EndCanId + 1u;
						}

						if(accept.StartCanId > accept.EndCanId)
						{
							skip = true;
							break;
						}
					}
					if(!skip)
					{
						this.optimizedRanges.Add(accept);
					}
				}
			}
			// there are only denys
			else if (optimizedDenys.Count > 0)
			{
				// allow all IDs as long as they need to be explicitly denied
				this.optimizedRanges.Add(new CanIdFilterRange()
				{
					StartCanId = canIdMax & CanIdFilterEntry.ExtendedFlag,//preserve extended flag
					EndCanId = canIdMax
				});

				foreach (ICanIdFilterRange deny in optimizedDenys)
				{
					if (deny.StartCanId <= this.optimizedRanges[this.optimizedRanges.Count - 1].StartCanId)
					{
						// When a deny covers the current start, the start moves past it; a deny
						// that reaches canIdMax leaves the range at canIdMax alone.
						this.optimizedRanges[this.optimizedRanges.Count - 1].StartCanId = (deny.EndCanId == canIdMax) ? canIdMax : deny.EndCanId + 1;
					}
					else
					{
						this.optimizedRanges[this.optimizedRanges.Count - 1].EndCanId = deny.StartCanId - 1;
						if (deny.EndCanId < canIdMax)
						{
							this.optimizedRanges.Add(new CanIdFilterRange()
							{
								StartCanId = deny.EndCanId + 1,
								EndCanId = canIdMax
							});
						}
					}
				}
			}

			this.requestedCanIdsCount = 0;
			foreach (ICanIdFilterRange filterPart in this.optimizedRanges)
			{
				// Ranges are inclusive, hence +1. Example: 0x100-0x14F counts 0x50 IDs.
				this.requestedCanIdsCount += (int)(filterPart.EndCanId - filterPart.StartCanId) + 1;
			}

			/* Mask and Value */
			this.UpdateValueAndMask();
			this.UpdateStatisticInfo();
			this.maskAndValueRecalcNeeded = false;
			this.recalcNeeded = false;
		}

		/// <summary>
		/// Optimizes the ranges.
		/// </summary>
		/// <param name="tempRanges">The temporary ranges.</param>
		/// <returns></returns>
		private List<ICanIdFilterRange> OptimizeRanges(IEnumerable<CanIdFilterRange> tempRanges)
		{
			List<ICanIdFilterRange> optimized = new List<ICanIdFilterRange>();

			uint canIdMax = CanIdFilterType.Standard == this.FilterType ? CanIdFilterEntry.CanIdMaskStandard : CanIdFilterEntry.CanIdMaskExtended | CanIdFilterEntry.ExtendedFlag;

			foreach (var item in tempRanges)
			{
				// Input must be sorted by start. A later range that lies fully inside the current
				// one is dropped.
				if(optimized.Count < 1)
				{
					optimized.Add(item);
				}
				else
				{
					// Merging stops once a range goes past the maximum ID for this filter type.
					if(optimized[optimized.Count - 1].EndCanId > canIdMax)
					{
						break;
					}
					else if (optimized[optimized.Count - 1].EndCanId < item.EndCanId)
					{
						// extend existing range
						if (optimized[optimized.Count - 1].EndCanId + 1 >= item.StartCanId)
						{
							optimized[optimized.Count - 1].EndCanId = item.EndCanId;
						}
						// add new range
						else
						{
							optimized.Add(item);
						}
					}
				}
			}
			return optimized;
		}

		/// <summary>
		/// Updates the value and mask.
		/// </summary>
		private void UpdateValueAndMask()
		{
			if (CanIdFilterType.Standard == this.FilterType)
			{
				this.filterValue = CanIdFilterEntry.CanIdMaskStandard;
				this.filterMask = CanIdFilterEntry.CanIdMaskStandard;
			}
			else
			{
				this.filterValue = CanIdFilterEntry.CanIdMaskExtended;
				this.filterMask = CanIdFilterEntry.CanIdMaskExtended;
			}

			// Value is computed in full before the mask, because each mask step compares IDs
			// against the final value.
			foreach (CanIdFilterRange item in this.optimizedRanges)
			{
				uint start = item.StartCanId;
				if(item.EndCanId != item.StartCanId)
				{
					uint j = start;
					while (j <= item.EndCanId)
					{
						this.filterValue &= j;
						// Once the value is zero, no later ID can change it, so the scan ends
						// early.
						if(this.filterValue == 0)
						{
							break;
						}

						// IDs below the next multiple of the lowest set value bit cannot change the value
						uint lowestBit = this.filterValue & (~this.filterValue + 1u);
						// Jumps to the next multiple of the lowest set bit. Example: value 0x120
						// has lowest bit 0x20, so j=0x105 jumps to 0x120.
						j = (j | (lowestBit - 1u)) + 1u;
					}
					if(this.filterValue == 0)
					{
						break;
					}
				}
				else
				{
					this.filterValue &= start;
					if (this.filterValue == 0)
					{
						break;
					}
				}
			}

			foreach (CanIdFilterRange item in this.optimizedRanges)
			{
				uint start = item.StartCanId;
				if(item.EndCanId != item.StartCanId)
				{
					uint j = start;
					while (j <= item.EndCanId)
					{
						this.filterMask &= ~(this.filterValue ^ j);
						if (this.filterMask == 0)
						{
							break;
						}

						// IDs below the next multiple of the lowest set mask bit cannot change the mask
						uint lowestBit = this.filterMask & (~this.filterMask + 1u);
						// Same skip for the mask: IDs that differ only below the mask's lowest set
						// bit all leave the mask unchanged.
						j = (j | (lowestBit - 1u)) + 1u;
					}
					if (this.filterMask == 0)
		 			{
			     	    break;
		 			}
				}
				else
				{
					this.filterMask &= ~(this.filterValue ^ start);
					if (this.filterMask == 0)
					{
		     		    break;
					}
		 		}
			}
		}

		// updates efficiency and ratio
		private void UpdateStatisticInfo()
		{
			// Counts zero mask bits within the ID width; each such bit doubles the number of IDs
			// the hardware filter passes.
			int maxBitCount = this.FilterType == CanIdFilterType.Standard ? 11 : 29;

			this.ignoredBits = 0;
			for (int i = 0; i < maxBitCount; i++)
			{
				if(((this.filterMask >> i) & 1) == 0)
				{
					this.ignoredBits++;
				}
			}

			// max efficiency
			this.efficiency = (this.requestedCanIdsCount > 0) ? (1.0 - ((1 << this.ignoredBits) / (double)(1 << maxBitCount))) : 1.0;
			// Requested IDs divided by the IDs the filter lets through. Example: 5 requested with
			// 3 ignored bits gives 5/8 = 0.625.
			this.ratio = (this.requestedCanIdsCount > 0) ? (requestedCanIdsCount / (double)(1 << this.ignoredBits)) : 1.0;
		}

        #region private member variables
		private readonly System.Collections.Generic.List<ICanIdFilterEntry> filterRanges = new System.Collections.Generic.List<ICanIdFilterEntry>();
        private readonly System.Collections.Generic.List<ICanIdFilterRange> optimizedRanges = new System.Collections.Generic.List<ICanIdFilterRange>();
		private bool recalcNeeded = false;
		/// <summary>
		/// Every added entry sets maskAndValueRecalcNeeded, and the accessors recheck the flag on
		/// each read.
		/// </summary>
		private bool maskAndValueRecalcNeeded = false;
        private int requestedCanIdsCount = 0;
        private uint filterValue;
        private uint filterMask;
        private double efficiency = 0;
        private double ratio = 0;
		private int ignoredBits = 0;
		#endregion
	}

	/// <summary>
	/// Representation of a single CAN ID filter entry.
	/// </summary>
	public class CanIdFilterEntry : ICanIdFilterEntry, System.IComparable<ICanIdFilterEntry>
	{
		/// <summary>
		/// The CANID mask for standard CAN IDs
		/// </summary>
		public const uint CanIdMaskStandard = 0x0000_07FF;
		// 29 bits of max extended CAN ID 
		/// <summary>
		/// The CANID mask for extended CAN IDs
		/// </summary>
		public const uint CanIdMaskExtended = 0x1FFF_FFFF;
		/// <summary>
		/// The CANID part of a bitmask including the extended ID flag (31st bit)
		/// </summary>
		public const uint ExtendedFlag	= 0x8000_0000;
		//30th bit of the CAN IDs, defined by CiA FD specification
		/// <summary>
		/// The CANID part of a bitmask including the FD flag (30th bit)
		/// </summary>
		public const uint FdFlag		= 0x4000_0000;
        #region local data
        private readonly System.Collections.Generic.List<string> signalNames = new System.Collections.Generic.List<string>();
		private uint startCanId;
		private uint endCanId;
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="CanIdFilterEntry"/> class using a range of IDs.
		/// </summary>
		/// <param name="connector">The connector.</param>
		/// <param name="idStart">The identifier start.</param>
		/// <param name="idEnd">The identifier end.</param>
		public CanIdFilterEntry(int connector, uint idStart, uint idEnd)
			: this(connector, idStart, idEnd, System.String.Empty, System.String.Empty, System.String.Empty, Types.ProtocolTypes.None)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CanIdFilterEntry"/> class using a single ID.
		/// </summary>
		/// <param name="connector">The connector.</param>
		/// <param name="id">The identifier.</param>
		public CanIdFilterEntry(int connector, uint id)
			: this(connector, id, id)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CanIdFilterEntry"/> class using a single ID, with descriptive text.
		/// </summary>
		/// <param name="connector">The connector.</param>
		/// <param name="id">The identifier.</param>
		/// <param name="messageName">Name of the message.</param>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="variantName">Name of the variant.</param>
		/// <param name="proto">The protocol type.</param>
		public CanIdFilterEntry(int connector, uint id, string messageName, string fileName, string variantName, Types.ProtocolTypes proto)
			: this(connector, id, id, messageName, fileName, variantName, proto)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CanIdFilterEntry"/> class.
		/// </summary>
		/// <param name="connector">The connector.</param>
		/// <param name="idStart">The identifier start.</param>
		/// <param name="idEnd">The identifier end.</param>
		/// <param name="messageName">Name of the message.</param>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="variantName">Name of the variant.</param>
		/// <param name="proto">The protocol type.</param>
		private CanIdFilterEntry(int connector, uint idStart, uint idEnd, string messageName, string fileName, string variantName, Types.ProtocolTypes proto)
		{
			this.ConnectorIndex = connector;
			this.StartCanId = idStart;
			this.EndCanId = idEnd;
			this.MessageName = messageName;
			this.FileName = fileName;
			this.VariantName = variantName;
			this.Accept = true;
			this.ProtocolType = proto;
        }

        /// <summary>
        /// Gets or sets the index of the connector.
        /// </summary>
        /// <value>
        /// The index of the connector.
        /// </value>
        public int ConnectorIndex { get; set; }

		/// <summary>
		/// Gets or sets the name of the connector index string.
		/// </summary>
		/// <value>
		/// The name of the connector index string.
		/// </value>
		public string ConnectorIndexString
		{
			get
			{
				if (this.ConnectorIndex >= 0)
					return (this.ConnectorIndex + 1).ToString();
				else
					return Properties.Resources.ALL_CONNECTORS_NAME;
			}
			set
			{
				// Text that does not parse, or numbers below 1, leaves the index unchanged.
				if (Properties.Resources.ALL_CONNECTORS_NAME.Equals(value))
				{
					this.ConnectorIndex = -1;
				}
				else if (!int.TryParse(value, out int tempIdx))
				{
					return;
				}
				else if (tempIdx < 1)
				{
					return;
				}
				else
				{
					this.ConnectorIndex = tempIdx - 1;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to filter accept or deny.
		/// </summary>
		/// <value>
		/// <c>true</c> if [accept]; otherwise, <c>false</c>.
		/// </value>
		public bool Accept { get; set; }

		/// <summary>
		/// Gets or sets the start CAN identifier.
		/// setting StartCanId changes the range size, not the end ID
		/// </summary>
		/// <value>
		/// The start CAN identifier.
		/// </value>
		public uint StartCanId
		{
			get
			{
				return this.startCanId;
			}
			set
			{
				// Entries with a message name keep their IDs fixed, and the setter does nothing
				// for them.
				if (!string.IsNullOrEmpty(this.MessageName))
				{
					// no change allowed if a messagename is given
					return;
				}
				// enrich bits for calculation
				long startLongFromUI = value;
				long endLongAdjusted = EndCanId;
				
				// The signed shift from the old start is applied to the end, so the range keeps
				// its size. Example: 0x100-0x10F with a new start of 0x200 becomes 0x200-0x20F.
				if (value < this.StartCanId)
				{
					startLongFromUI = -(this.StartCanId - value);
				}
				else
				{
					startLongFromUI = value - this.StartCanId;
				}

				// math should not touch FD or extended flag
				this.startCanId = value;
				endLongAdjusted += startLongFromUI;
				bool isFd = (this.StartCanId & FdFlag) != 0;

				// temporarily bring end an start ID to full length
				// if result causes overflow, set it to end of range
				endLongAdjusted &= (~FdFlag);
				if ((this.StartCanId & ExtendedFlag) != 0)
				{
					// Extended: ends past the 29-bit maximum clamp to the maximum with the
					// extended flag set; negative ends become 0.
					this.EndCanId = (endLongAdjusted < 0) ? 0U : ((endLongAdjusted & (~ExtendedFlag)) > CanIdFilterEntry.CanIdMaskExtended) ? CanIdFilterEntry.CanIdMaskExtended | ExtendedFlag : (uint)endLongAdjusted;
				}
				else
				{
					// Standard: ends are clamped to 0..0x7FF.
					this.EndCanId = (endLongAdjusted < 0) ? 0U : (endLongAdjusted > CanIdFilterEntry.CanIdMaskStandard) ? CanIdFilterEntry.CanIdMaskStandard : (uint)endLongAdjusted;
				}

				// restore property of StartCanId and EndCanId for this range
				if (isFd)
				{
					this.EndCanId |= FdFlag;
				}
				else
				{
					this.EndCanId &= (~FdFlag);
				}
			}
		}

		/// <summary>
		/// Gets or sets the end CAN identifier.
		/// </summary>
		/// <value>
		/// The end CAN identifier.
		/// </value>
		public uint EndCanId
		{
			get
			{
				return this.endCanId;
			}
			set
			{
				// no change allowed if a message name is given
				if (string.IsNullOrEmpty(this.MessageName))
				{
					this.endCanId = value;
				}
			}
		}

		/// <summary>
		/// Gets a message name in case the source is a CAN database (e.g. Vector DBC file)
		/// </summary>
		/// <value>
		/// The name of the CAN message.
		/// </value>
		/// 
		public string MessageName { get; private set; }

		/// <summary>
		/// Gets the file name in case the source is a CAN database (e.g. Vector DBC file)
		/// </summary>
		/// <value>
		/// The name of the database file.
		/// </value>
		public string FileName { get; private set; }

		/// <summary>
		/// Gets the name of the CAN database variant, if any.
		/// </summary>
		/// <value>
		/// The name of the variant.
		/// </value>
		public string VariantName { get; private set; }

		/// <summary>
		/// Gets or sets the type of the protocol.
		/// </summary>
		/// <value>
		/// The type of the protocol.
		/// </value>
		public Types.ProtocolTypes ProtocolType { get; set; }

		/// <summary>
		/// Gets a list of signal names in case the source is a CAN database (e.g. Vector DBC file)
		/// </summary>
		/// <value>
		/// The signal names.
		/// </value>
		public System.Collections.Generic.IEnumerable<string> SignalNames {
			get
			{
				return this.signalNames;
			}
		}

		/// <summary>
		/// Adds a signal name to the filterentry.
		/// </summary>
		/// <param name="sigName">Name of the signal.</param>
		public void AddSignalName(string sigName)
		{
			this.signalNames.Add(sigName);
		}

		// elementwise comparison of start and end ID
		public int CompareTo(ICanIdFilterEntry y)
		{
			if (this.StartCanId < y.StartCanId)
			{
				return -1;
			}

			if (this.StartCanId > y.StartCanId)
			{
				return 1;
			}

			if (this.EndCanId < y.EndCanId)
			{
				return -1;
			}

			if (this.EndCanId > y.EndCanId)
			{
				return 1;
			}

			return 0;
		}
    }
}
