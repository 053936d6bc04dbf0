/*
 * Models a signal decoded from a CAN database and keeps its settings, such as CAN ID, multiplexer
 * type and send conditions, as named values in the inherited parameter store. It reads message
 * name, DLC, sender and database file name by walking up the parent chain of message, message list
 * and protocol nodes. Data filters are child nodes held in one lazily created SignalDataFilterList
 * child. Shared static caches hold the property-grid layout and the known-property table, and each
 * is built on first use.
 */
using System;
using System.Globalization;
using System.IO;

using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.DataIO;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System.Drawing;


namespace CALVETIX.IPEmotion.Acquisition.Model
{
	public class SignalCanDb : SignalEcu, ICanDBSignal, IMalSignalCanDb, IMalCanDbExportExtension
	{
		/// <summary>
		/// Parameter keys used both for stored values and for the key/value columns returned by
		/// GetKeyValueKey.
		/// </summary>
		public const string PARAMETER_MESSAGE_NAME = "messageName";
		public const string PARAMETER_CAN_ID = "canId";
		public const string PARAMETER_LIN_ID = "linId";
		public const string PARAMETER_SENDER_NAME = "senderName";
		public const string PARAMETER_MULTIPLEXER_TYPE = "multiplexerType";

		/// <summary>
		/// CAN ID reported when none has been stored yet, so CanIdentifier then shows "A".
		/// </summary>
		private const uint defaultCanId = 0x0000000A;

		#region constructors

		public SignalCanDb()
			: base()
		{
		}

		public SignalCanDb(IDServer idServer)
			: base(idServer)
		{
		}

		#endregion

		#region instance methods

		public override Bitmap Symbol
		{
			// Uses the template's small symbol when a template exists and has one, and otherwise
			// the built-in CAN channel icon.
			get
			{
				if (malTemplate == null)
				{
					return Properties.Resources.CanChannel16;
				}

				Bitmap sym = malTemplate.SmallSymbol;
				if (sym == null)
				{
					return Properties.Resources.CanChannel16;
				}
				return sym;
			}
		}

		public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
		{
			// The base paste runs first; the CAN ID is copied only when the source is also a
			// SignalCanDb.
			base.EditPaste(sourceNode, insertIndex);
			SignalCanDb sourceSignalCanDb = sourceNode as SignalCanDb;
			if (sourceSignalCanDb == null)
			{
				return;
			}
			try
			{
				// copy CAN-ID
				this.CanID = sourceSignalCanDb.CanID;
			}
			catch (Exception e)
			{
				// The error is traced and not rethrown, so a failed CAN ID copy leaves the rest of
				// the paste in place.
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-SignalCanDb {0}: {1}", this.Name, e.ToString());
			}

		}

		/// <summary>
		/// Getter and setter for the CAN Identifier of this signal.
		/// </summary>
		public uint CanID
		{
			get
			{
				return (uint)GetValue(PARAMETER_CAN_ID, defaultCanId);
			}
			set
			{
				// Every assignment raises ConfiguredRtInit, even when the value does not change.
				SetOrAddValue(PARAMETER_CAN_ID, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		public SignalDataFilterList DataFilterList
		{
			get
			{
				// Returns the first SignalDataFilterList child, or null when the signal has no
				// filter list yet.
				foreach (IParamObject child in ChildList)
				{
					if (child is SignalDataFilterList)
					{
						return child as SignalDataFilterList;
					}
				}
				return null;
			}
		}

		public void AddDataFilter(IDataFilter dataFilter)
		{
			SignalDataFilterList childList = DataFilterList;
			// The filter list is created and attached on the first added filter. The cast below
			// throws InvalidCastException for any IDataFilter that is not a SignalDataFilter.
			if (childList == null)
			{
				childList = new SignalDataFilterList(this.documentIdServer);
				AddChild(childList);
			}

			childList.AddDataFilter((SignalDataFilter)dataFilter);
			FireNodeChange(ConfigurationActions.ConfiguredRtInit);
		}

		public IGenericParamObjectCollection<IDataFilter> DataFilters
		{
			get
			{
				// Builds a new collection on each call, so changes to it do not alter the child
				// list; it is empty when there is no filter list.
				SignalDataFilterCollection dataFilters = new SignalDataFilterCollection();
				SignalDataFilterList childList = DataFilterList;
				if (childList == null)
				{
					return dataFilters;
				}

				IParamObjectList allFilters = childList.GetChildListWithType(typeof(SignalDataFilter), true);
				foreach (SignalDataFilter filter in allFilters)
				{
					dataFilters.Add(filter);
				}

				return dataFilters;
			}
		}

		public void RemoveDataFilter(IDataFilter dataFilter)
		{
			SignalDataFilterList childList = DataFilterList;
			// Does nothing without a filter list. Otherwise Deleted is raised on the filter before
			// it leaves the list.
			if (childList == null)
			{
				return;
			}
			((SignalDataFilter)dataFilter).FireNodeChange(ConfigurationActions.Deleted);
			childList.RemoveChild(dataFilter);
		}

		public double Timeout
		{
			get
			{
				// The getter only traces a warning and returns 0, while the setter always throws.
				IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "NOT IMPLEMENTED", "GetTimeout not implemented  (Logger-spezifisch)");
				return 0.0;
			}

			set
			{
				throw new NotAvailableException(this, "Timeout", value);
			}
		}

		public MultiplexerType MultiplexerType
		{
			get
			{
				// first look for a saved value
				if (HasValue(PARAMETER_MULTIPLEXER_TYPE))
				{
					return (MultiplexerType)GetValue(PARAMETER_MULTIPLEXER_TYPE, MultiplexerType.NormalSignal);
				}

				// no value found - at least look, if there is a data filter list - if yes, the type should be set
				// to DataFilter
				if (DataFilterList != null)
				{
					return MultiplexerType.MultiplexedSignal;
				}

				// else return MultiplexerType.NormalSignal
				return MultiplexerType.NormalSignal;
			}

			set
			{

				// The write is skipped only when a value is already stored and equal. With nothing
				// stored, the derived value is written, which pins it so that later filter-list
				// changes no longer affect it.
				if (HasValue(PARAMETER_MULTIPLEXER_TYPE) && value == MultiplexerType)
				{
					return;
				}

				SetOrAddValue(PARAMETER_MULTIPLEXER_TYPE, (int)value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);

			}
		}

		/// <summary>
		/// Gets a value indicating if this property is editable in the IPEmotion user interface.
		/// </summary>
		/// <param name="propName">The name of the property.</param>
		/// <returns>True if the property is editable, otherwise false.</returns>
		public override bool IsPropertyEditable(string propName)
		{
			switch (propName)
			{
				// Sampling rate is always editable here, whatever the base class decides.
				case "SamplingRate":
					return true;
				default:
					return base.IsPropertyEditable(propName);
			}
		}

		public System.Collections.Generic.List<IMalSignalDataFilter> FilterList
		{
			get
			{
				// Same contents as DataFilters, but returned as a plain list typed to the
				// acquisition interface.
				System.Collections.Generic.List<IMalSignalDataFilter> filters = new System.Collections.Generic.List<IMalSignalDataFilter>();
				SignalDataFilterList childList = DataFilterList;
				if (childList == null)
				{
					return filters;
				}

				IParamObjectList allFilters = childList.GetChildListWithType(typeof(SignalDataFilter), true);
				foreach (SignalDataFilter filter in allFilters)
				{
					filters.Add(filter);
				}

				return filters;
			}
		}

		private static System.Collections.Generic.Dictionary<string, string> commands;
		private static bool commandListInited = false;

		public override System.Collections.Generic.Dictionary<string, string> KnownProperties
		{
			get
			{
				// The table is static, so the base properties are copied once and shared by every
				// instance, with the CAN ID key added.
				if (!commandListInited)
				{
					commands = new System.Collections.Generic.Dictionary<string, string>(base.KnownProperties);
					commands.Add(PARAMETER_CAN_ID, "");

					commandListInited = true;
				}
				return commands;
			}
		}

		public override string HierarchieToScriptCode()
		{
			// Produces a path only for VBScript recording when there is a parent. For example, a
			// parent path "Sig" and child index 3 give "Sig.SignalList.Item(3)". Other cases
			// return an empty string.
			string prefix = string.Empty;

			IParamObject parent = Parent;
			if (parent != null)
			{
				if (ScriptRecorder.Language == ScriptLanguage.VBScript)
				{
					prefix = ((IMacroRecording)parent).HierarchieToScriptCode();

					if (prefix.Length > 0)
					{
						int index = parent.GetChildIndex(this);
						prefix = prefix + ".SignalList.Item(" + index + ")";
					}
				}
			}
			return prefix;
		}

		protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			// No command of this signal is turned into VBScript code.
			return string.Empty;
		}

		#endregion

		#region interface IMalSignalCanDb

		public string MessageName
		{
			get
			{
				// Falls back to the signal's own name when the parent is not a CAN database
				// message.
				MessageCanDb message = parent as MessageCanDb;
				if (message == null)
				{
					return this.Name;
				}

				return message.Name;
			}
		}

		public ushort MessageDlc
		{
			get
			{
				MessageCanDb message = parent as MessageCanDb;
				if (message == null)
				{
					// Without a parent message the data length code is reported as 8.
					return 8;
				}

				return message.Dlc;
			}
		}

		public uint CanId
		{
			get
			{
				return this.CanID;
			}
		}

		public ulong? MultiplexValue
		{
			get
			{
				// Only the first multiplexer value is exposed; an empty list yields null.
				return MultiplexerValues.Count > 0 ? MultiplexerValues[0] : null;
			}
		}

		#endregion

		#region properties

		private static IpeMotionNodePropertySet propertySetSignal;

		public override IpeMotionNodePropertySet GetPropertySet()
		{
			// The set is static and built on the first call, so every SignalCanDb shares one
			// layout made of a signal group and a scaling group.
			if (propertySetSignal == null)
			{
				propertySetSignal = new IpeMotionNodePropertySet("SignalCanDb");

				// add child node of base node. Hide what i do not need
				IpeMotionNodePropertyGroup groupSignal = new IpeMotionNodePropertyGroup(Resources.GROUP_SIGNAL, Resources.GROUP_SIGNAL);

				groupSignal.AddNode(new IpeMotionNodeProperty("SignalKey", Resources.PROPERTY_SIGNAL_KEY, Resources.PROPERTY_DESCRIPTION_SIGNAL_KEY));
				groupSignal.AddNode(new IpeMotionNodePropertySetable("ByteOrder", "ByteOrderUi", Resources.PROPERTY_BYTE_ORDER, Resources.PROPERTY_DESCRIPTION_BYTE_ORDER, IPEmotion.Model.ControlType.DropDown));
				groupSignal.AddNode(new IpeMotionNodePropertySetable("BitCount", "BitCountUi", Resources.PROPERTY_BIT_COUNT, Resources.PROPERTY_DECSRIPTION_BIT_COUNT));
				groupSignal.AddNode(new IpeMotionNodePropertySetable("StartBit", "StartBitUi", Resources.PROPERTY_STARTBIT, Resources.PROPERTY_DESCRIPTION_START_BIT));
				groupSignal.AddNode(new IpeMotionNodePropertySetable("BitMask", "BitMaskUi", Resources.PROPERTY_BIT_MASK, Resources.PROPERTY_DESCRIPTION_BIT_MASK));
				groupSignal.AddNode(new IpeMotionNodeProperty("CanIdentifier", "CanID", Resources.PROPERTY_CAN_ID, Resources.PROPERTY_DESCRIPTION_CAN_ID, IPEmotion.Model.ControlType.DropDown));
				propertySetSignal.AddGroup(groupSignal);

				IpeMotionNodePropertyGroup groupScaling = new IpeMotionNodePropertyGroup(Resources.GROUP_SCALING, Resources.GROUP_SCALING);
				groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalMinString", "PhysicalMinString", Resources.PROPERTY_PHYSICAL_MIN, Resources.PROPERTY_DECRIPTION_PHYS_MIN, true));
				groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalMaxString", "PhysicalMaxString", Resources.PROPERTY_PHYSICAL_MAX, Resources.PROPERTY_DECRIPTION_PHYS_MAX, true));
				groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalUnit", "PhysicalUnit", Resources.PROPERTY_PHYSICAL_UNIT, Resources.PROPERTY_DECSRIPTION_UNIT, true));
				propertySetSignal.AddGroup(groupScaling);

				propertySetSignal.Init();
			}

			return propertySetSignal;
		}

		public string CanIdentifier
		{
			get
			{
				// Upper-case hex without prefix, for example 0x1FF gives "1FF".
				return CanID.ToString("X");
			}
		}

		public int StartBitUi
		{
			get
			{
				return StartBit;
			}
			set
			{
				// Accepts 0 to 63 inclusive, so 64 or -1 is rejected before StartBit is touched.
				if (value < 0 || value > 63)
				{
					throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
				}

				StartBit = value;
			}
		}

		public string BitMaskUi
		{
			get
			{
				return this.BitMask.ToString("X");
			}
			set
			{
				ulong bitMaskValue;
				// AllowHexSpecifier takes bare hex digits only: "FF" parses to 255, while "0xFF"
				// or an empty string fails with INVALID_FORMAT.
				if (!UInt64.TryParse(value, NumberStyles.AllowHexSpecifier, null, out bitMaskValue))
				{
					throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
				}

				if (bitMaskValue > UInt64.MaxValue)
				{
					throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
				}

				this.BitMask = bitMaskValue;
			}
		}

		public string DbcFileName
		{
			get
			{
				// Walks message, then message list, then free-running protocol; any missing link
				// gives an empty string. For example, a CanDbFile of "engine.dbc" gives "engine".
				MessageCanDb parentMessage = parent as MessageCanDb;
				if (parentMessage == null)
				{
					return string.Empty;
				}

				MessageListCanDb parentMessageContainter = parentMessage.Parent as MessageListCanDb;
				if (parentMessageContainter == null)
				{
					return string.Empty;
				}

				ProtocolFreerunning parentMessageProtocol = parentMessageContainter.Parent as ProtocolFreerunning;
				if (parentMessageProtocol == null)
				{
					return string.Empty;
				}

				return Path.GetFileNameWithoutExtension(parentMessageProtocol.CanDbFile);
			}
		}

		public string SenderName
		{
			get
			{
				// Empty when the signal is not inside a CAN database message.
				MessageCanDb parentMessage = parent as MessageCanDb;
				if (parentMessage == null)
				{
					return string.Empty;
				}

				return parentMessage.Sender;
			}
		}

		public override string GetKeyValueKey(int index)
		{
			// Indexes 1, 2, 5 and 6 pair with the same cases in GetKeyValueValue; all other
			// indexes go to the base class.
			switch (index)
			{
				case 1:
					return PARAMETER_MESSAGE_NAME;
				case 2:
					return PARAMETER_SOURCE_FILE;
				case 5:
					// The key becomes the LIN ID name under a LIN parent, but the value at index 5
					// is still the hex CAN identifier.
					if (this.OnLinBus)
					{
						return PARAMETER_LIN_ID;
					}
					else
					{
						return PARAMETER_CAN_ID;
					}
				case 6:
					return PARAMETER_SENDER_NAME;
				default:
					return base.GetKeyValueKey(index);
			}
		}

		private bool OnLinBus
		{
			get
			{
				IParamObject si = this.parent;
				// True only when the direct parent is a ProtocolLin that is also a Protocol.
				return (si is Protocol) && (si is ProtocolLin);
			}
		}

		public override string GetKeyValueValue(int index)
		{
			switch (index)
			{
				case 1:
					// Uses the parent's name whatever its type, unlike MessageName, which falls
					// back to the signal's own name.
					if (parent != null)
					{
						return parent.Name;
					}
					else
					{
						return string.Empty;
					}
				case 2:
					return this.DbcFileName;
				case 5:
					return this.CanIdentifier;
				case 6:
					return this.SenderName;
				default:
					return base.GetKeyValueValue(index);
			}
		}

		#endregion

		public string SendConditions
		{
			// Stored as a plain value under its own key; unlike CanID, neither setter here raises
			// a node change.
			get { return (string)GetValue("sendConditions", string.Empty); }
			set { SetOrAddValue("sendConditions", value); }
		}

		public int UpdateBitPosition
		{
			// Defaults to -1 when no update bit position has been stored.
			get { return (int)GetValue("updateBitPosition", -1); }
			set { SetOrAddValue("updateBitPosition", value); }
		}
	}
}
