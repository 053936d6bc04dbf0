using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

using IParamObject = CALVETIX.Shared.Model.IParamObject;
using IMalChannel = CALVETIX.IPEmotion.Acquisition.MalApi.IMalChannel;
using IMalNode = CALVETIX.IPEmotion.Acquisition.MalApi.IMalNode;
using IMalSignal = CALVETIX.IPEmotion.Acquisition.MalApi.IMalSignal;
using IMalSignalJ1939 = CALVETIX.IPEmotion.Acquisition.MalApi.IMalSignalJ1939;
using IMalSignalDataFilter = CALVETIX.IPEmotion.Acquisition.MalApi.IMalSignalDataFilter;
using HashTable = System.Collections.Hashtable;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	/// <summary>
	/// SignalJ1939
	/// </summary>
	public class SignalJ1939 : SignalEcu, IJ1939Signal, IMalSignalJ1939
	{
		/// <summary>
		/// Name of the parameter that holds the CAN identifier.
		/// </summary>
		public const string PARAMETER_CAN_ID = "canId";

		/// <summary>
		/// Name of the parameter that holds the suspect parameter number.
		/// </summary>
		public const string PARAMETER_SPN = "spn";

		/// <summary>
		/// Name of the key that holds the message name.
		/// </summary>
		public const string PARAMETER_MESSAGE_NAME = "messageName";

		/// <summary>
		/// Name of the key that holds the sender name.
		/// </summary>
		public const string PARAMETER_SENDER_NAME = "senderName";

		private const uint defaultCanId = 0x0A;
		private const int defaultSpn = 0;
		private static Dictionary<string, string> commands;
		private static bool commandListInited;

		// unfortunately we have to use a possibly null property set as the shared memory map gets
		// confused when having multiple base class child class structures that all have got
		// property sets but none generated for the very top base class.
		// If an instance of a SignalJ1939 (subclass) gets created generate the static property set for
		// that class and all its superclasses in a ugly but working way.
		private static IpeMotionNodePropertySet propertySetSignal = null;


		public SignalJ1939()
		{
			;
		}

		public SignalJ1939(IDServer idServer)
			: base(idServer)
		{
			;
		}

		public override System.Drawing.Bitmap Symbol
		{
			get
			{
				// Falls back to the built-in J1939 icon without a template or template icon.
				if (malTemplate == null)
				{
					return Resources.ProtocolJ193916;
				}

				Bitmap smallSymbol = malTemplate.SmallSymbol;
				if (smallSymbol == null)
				{
					return Resources.ProtocolJ193916;
				}
				else
				{
					return smallSymbol;
				}
			}
		}

		/// <param name="sourceNode"></param>
		/// <param name="insertIndex"></param>
		public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
		{
			// Call base class function
			base.EditPaste(sourceNode, insertIndex);

			// Pasting from a non-J1939 node keeps only what the base class copied.
			SignalJ1939 sourceSigJ1939 = sourceNode as SignalJ1939;
			if (sourceSigJ1939 == null)
				return;

			try
			{
				// CanID is copied before SPN. A failure is only traced, so a paste can leave CanID
				// copied and SPN not.
				CanID = sourceSigJ1939.CanID;
				SPN = sourceSigJ1939.SPN;
			}
			catch (Exception ex)
			{
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "Paste-SignalJ1939 {0}: {1}", Name, ex.ToString());
			}

		}

		/// <summary>
		/// CAN frame ID of the signal.
		/// </summary>
		public uint CanID
		{
			get
			{
				// Returns 0x0A when no CAN id has been stored. The stored value is cast straight
				// to uint, so it must have been stored as a uint.
				return (uint)GetValue(PARAMETER_CAN_ID, defaultCanId);
			}
			set
			{
				// Unlike SPN, this raises the rebuild event even when the value is unchanged.
				SetOrAddValue(PARAMETER_CAN_ID, value);

				// After modification the MAL has to rebuild all channels dependent on sample period rate
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		/// <summary>
		/// Gets the data filter only by returning the data filter list. In case the list 
		/// hasn't yet been instanciated, null will be returned
		/// </summary>
		public SignalDataFilterList DataFilterList
		{
			get
			{
				// The first SignalDataFilterList child is returned; any further ones are ignored.
				foreach (IParamObject pobj in ChildList)
				{
					if (pobj is SignalDataFilterList)
						return pobj as SignalDataFilterList;
				}
				return null;
			}
		}

		/// <summary>
		/// Adds a data filter to the list. In case the list hasn't yet been created, it 
		/// will be created.
		/// </summary>
		/// <param name="dataFilter"></param>
		public void AddDataFilter(IDataFilter dataFilter)
		{
			// Try to get the filter list - if null add a new SignalDataFilterList
			SignalDataFilterList filterList = this.DataFilterList;
			if (filterList == null)
			{
				// The list is created lazily and added as a child, so DataFilterList finds it on
				// later calls.
				filterList = new SignalDataFilterList(documentIdServer);
				this.AddChild(filterList);
			}

			// Add new filter
			filterList.AddDataFilter((SignalDataFilter)dataFilter);

			// After modification of the range dependent dataPool element (a filter element has
			// been added), the MAL has to rebuild all channels dependent on sample period rate
			FireNodeChange(ConfigurationActions.ConfiguredRtInit);
		}

		/// <summary>
		/// Gets the data filter collection by going through the list and return all filters.
		/// </summary>
		public IGenericParamObjectCollection<IDataFilter> DataFilters
		{
			get
			{
				// Always returns a collection, which is empty when no filter list exists.
				SignalDataFilterCollection collection = new SignalDataFilterCollection();
				SignalDataFilterList filterList = this.DataFilterList;
				if (filterList == null)
				{
					return collection;
				}

				IParamObjectList filters = filterList.GetChildListWithType(typeof(SignalDataFilter),
						true);
				foreach (SignalDataFilter filter in filters)
				{
					collection.Add(filter);
				}
				return collection;
			}
		}

		/// <summary>
		/// Removes a data filter from the list.
		/// </summary>
		/// <param name="dataFilter"></param>
		public void RemoveDataFilter(IDataFilter dataFilter)
		{
			SignalDataFilterList filterList = this.DataFilterList;
			if (filterList == null)
			{
				return;
			}

			((SignalDataFilter)dataFilter).FireNodeChange(ConfigurationActions.Deleted);
			// Does nothing else when no filter list exists; a filter not in the list is passed on
			// to RemoveChild as is.
			filterList.RemoveChild(dataFilter);
		}

		/// <summary>
		/// Gets the timeout for the receival of the signal. Always 0.0 for this signal type;
		/// setting it is not available.
		/// </summary>
		public double Timeout
		{
			get
			{
				// Each read writes a warning trace, then always returns 0.0.
				IpeTrace.Trace(
						IpeTrace.Severity.Warning,
						IpeTrace.Filter.CONFIGURATION,
						"NOT IMPLEMENTED",
						"GetTimeout not implemented  (Logger-spezifisch)");

				return 0.0;
			}
			set
			{
				// Any write throws, whatever the value.
				throw new NotAvailableException(this, "Timeout", value);
			}
		}

		/// <summary>
		/// Suspect Parameter Number
		/// </summary>
		public int SPN
		{
			get
			{
				return (int)GetValue(PARAMETER_SPN, defaultSpn);
			}
			set
			{
				// An unchanged SPN returns early, so no rebuild event is raised for it.
				if (value == SPN)
					return;

				SetOrAddValue(PARAMETER_SPN, value);

				// After modification the MAL has to rebuild all channels dependent on sample period rate
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		/// <summary>
		/// Map the property to the respecting cs property
		/// </summary>
		/// <param name="propName"></param>
		/// <returns></returns>
		public override bool IsPropertyEditable(string propName)
		{
			switch (propName)
			{
				// The sampling rate is always editable here, whatever the base class decides.
				case "SamplingRate":
					return true;
				default:
					return base.IsPropertyEditable(propName);
			}
		}

		/// <summary>
		/// Gets the data filter collection by going through the list and return all filters.
		/// </summary>
		public List<IMalSignalDataFilter> FilterList
		{
			get
			{
				// Same filters as DataFilters, exposed through the MAL interface; never null.
				List<IMalSignalDataFilter> collection = new List<IMalSignalDataFilter>();
				SignalDataFilterList filterList = this.DataFilterList;
				if (filterList == null)
				{
					return collection;
				}

				IParamObjectList filters = filterList.GetChildListWithType(typeof(SignalDataFilter),
						true);
				foreach (SignalDataFilter filter in filters)
				{
					collection.Add(filter);
				}
				return collection;
			}
		}

		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				// Built once per process into a static dictionary, so all instances and subclasses
				// share the first result. Later changes to base.KnownProperties are not picked up.
				if(!commandListInited)
				{
					commands = new Dictionary<string, string>(base.KnownProperties);

					commands[PARAMETER_SAMPLE_RATE] = string.Empty;
					// Add throws ArgumentException if the base dictionary already holds the canId
					// key, while the sample-rate entry is overwritten by the indexer.
					commands.Add(PARAMETER_CAN_ID, "");
					commandListInited = true;
				}
				
				return commands;
			}
		}

		/// <summary>
		/// Returns the name of the object in hierarchie and the command needed to execute the method in VBS-environment
		/// </summary>
		/// <returns></returns>
		public override string HierarchieToScriptCode()
		{
			string sRet = string.Empty;
			IParamObject poParent = this.Parent;
			if (poParent != null)
			{
				switch (ScriptRecorder.Language)
				{
					case ScriptLanguage.VBScript:
						// The parent must implement IMacroRecording and ITraversable or the casts
						// throw.
						sRet = ((IMacroRecording)poParent).HierarchieToScriptCode();
						if (sRet.Length > 0)
						{
							int index = poParent.GetChildIndex(this);
							// For example, a parent code of "P" and index 3 give
							// "P.SignalList.Item(3)". The result is empty for other languages or
							// when the parent yields no code.
							sRet = String.Format("{0}.SignalList.Item({1})", sRet, index);
						}
						break;
				}
			}
			return sRet;
		}

		/// <param name="command"></param>
		/// <param name="parameter"></param>
		/// <param name="hier"></param>
		/// <returns></returns>
		protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			// No code to generate for this kind of task atm.
			return string.Empty;
		}
		
		/// <summary>
		/// GetPropertySet
		/// </summary>
		/// <returns></returns>
		public override IpeMotionNodePropertySet GetPropertySet()
		{
			// The property set is static and built on the first call. Every instance, subclasses
			// included, gets this same "SignalJ1939" set unless they override this method.
			if (propertySetSignal != null)
			{
				return propertySetSignal;
			}

			propertySetSignal = new IpeMotionNodePropertySet("SignalJ1939");


			IpeMotionNodePropertyGroup group = new IpeMotionNodePropertyGroup(Resources.GROUP_SIGNAL, Resources.GROUP_SIGNAL);
			group.AddNode(new IpeMotionNodeProperty("SignalKey", Resources.PROPERTY_SIGNAL_KEY, Resources.PROPERTY_DESCRIPTION_SIGNAL_KEY));
			group.AddNode(new IpeMotionNodePropertySetable("ByteOrder", "ByteOrderUi", Resources.PROPERTY_BYTE_ORDER, Resources.PROPERTY_DESCRIPTION_BYTE_ORDER, ControlType.DropDown));
			group.AddNode(new IpeMotionNodePropertySetable("BitCount", "BitCountUi", Resources.PROPERTY_BIT_COUNT, Resources.PROPERTY_DECSRIPTION_BIT_COUNT));
			group.AddNode(new IpeMotionNodePropertySetable("StartBit", "StartBitUi", Resources.PROPERTY_STARTBIT, Resources.PROPERTY_DESCRIPTION_START_BIT));

			group.AddNode(new IpeMotionNodePropertySetable("BitMask", "BitMaskUi", Resources.PROPERTY_BIT_MASK, Resources.PROPERTY_DESCRIPTION_BIT_MASK));
			
			group.AddNode(new IpeMotionNodeProperty("CanIdentifier", "CanIdentifier", Resources.PROPERTY_CAN_ID, Resources.PROPERTY_DESCRIPTION_CAN_ID, ControlType.Label));

			propertySetSignal.AddGroup(group);

			// Create the scaling properties
			group = new IpeMotionNodePropertyGroup(Resources.GROUP_SCALING, Resources.GROUP_SCALING);
			group.AddNode(new IpeMotionNodePropertySetable("PhysicalMinString", "PhysicalMinString", Resources.PROPERTY_PHYSICAL_MIN,
				Resources.PROPERTY_DECRIPTION_PHYS_MIN, true));
			group.AddNode(new IpeMotionNodePropertySetable("PhysicalMaxString", "PhysicalMaxString", Resources.PROPERTY_PHYSICAL_MAX,
				Resources.PROPERTY_DECRIPTION_PHYS_MAX, true));
			group.AddNode(new IpeMotionNodePropertySetable("PhysicalUnit", "PhysicalUnit", Resources.PROPERTY_PHYSICAL_UNIT, Resources.PROPERTY_DECSRIPTION_UNIT, true));
			propertySetSignal.AddGroup(group);
			// Initiate the internals
			propertySetSignal.Init();
			return propertySetSignal;
		} // GetPropertySet()

		#region IJ1939Signal Members

		/// <summary>
		/// Signal Can Id
		/// </summary>
		public uint CanIdentifier
		{
			get
			{
				uint n;
				// A CAN id stored on the signal wins; otherwise the parent message's id is used,
				// and 0x0A only without a MessageJ1939 parent. For example, an unset signal under
				// a message with 0x18FEF100 reports 0x18FEF100.
				if(HasValue(PARAMETER_CAN_ID))
				{
					n = (uint)GetValue(PARAMETER_CAN_ID, defaultCanId);
				}
				else
				{
					MessageJ1939 messageJ1939 = parent as MessageJ1939;
					if(messageJ1939 != null)
					{
						n = messageJ1939.CanID;
					}
					else
					{
						n = defaultCanId;
					}
				}
				return n;
			}
		}

		#endregion

		/// <summary>
		/// Gets or sets the start bit
		/// </summary>
		public int StartBitUi
		{
			get
			{
				return StartBit;
			}
			set
			{
				// Accepts 0 to 63 inclusive, one position per bit of a 64-bit payload.
				if (value < 0 || value > 63)
				{
					throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
				}
				StartBit = value;
			}
		}

		/// <summary>
		/// Gets or sets the bit mask as hexadecimal string
		/// </summary>
		public string BitMaskUi
		{
			get
			{
				// Upper-case hex without prefix, for example 255 gives "FF", matching what the
				// setter accepts.
				return this.BitMask.ToString("X");
			}
			set
			{
				ulong res;
				// Plain hex digits only: "FF" gives 255, while "0xFF" or more than 16 digits fails
				// to parse and throws INVALID_FORMAT.
				if (!ulong.TryParse(value, System.Globalization.NumberStyles.AllowHexSpecifier, null, out res))
				{
					throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
				}
				if (res > UInt64.MaxValue)
				{
					throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
				}
				this.BitMask = res;
			}
		}

		/// <summary>
		/// Gets the DBC file name from the protocol that is part of the hierarchie
		/// of this signal.
		/// </summary>
		public string DbcFileName
		{
			get 
			{
				IParamObject firstParent = parent;
				MessageJ1939 ecuMessage = firstParent as MessageJ1939;
				if(ecuMessage == null)
					return string.Empty;
				firstParent = ecuMessage.Parent;
				ProtocolJ1939 protocolJ1939 = firstParent as ProtocolJ1939;
				if(protocolJ1939 == null)
					return string.Empty;
				// Only the bare name is kept, for example "db\truck.dbc" gives "truck". It is
				// empty unless the parent is a MessageJ1939 under a ProtocolJ1939.
				return Path.GetFileNameWithoutExtension(protocolJ1939.CanDbFile);
			}
		}

		/// <summary>
		/// Gets the sender name from the message that is part of the hierarchie
		/// of this signal.
		/// </summary>
		public string SenderName
		{
			get
			{
				MessageJ1939 ecuMessage = parent as MessageJ1939;
				if(ecuMessage == null)
					return string.Empty;
				// Empty when the parent is not a MessageJ1939.
				return ecuMessage.Sender;
			}
		}

		/// <param name="index"></param>
		/// <returns></returns>
		public override string GetKeyValueKey(int index)
		{
			// These indices must stay in step with GetKeyValueValue so each key pairs with its
			// value.
			switch (index)
			{
				case 1:
					return SignalJ1939.PARAMETER_MESSAGE_NAME;
				case 2:
					return SignalJ1939.PARAMETER_SOURCE_FILE;
				case 5:
					return SignalJ1939.PARAMETER_CAN_ID;
				case 6:
					return SignalJ1939.PARAMETER_SENDER_NAME;
				default:
					return base.GetKeyValueKey(index);
			}
		}

		/// <param name="index"></param>
		/// <returns></returns>
		public override string GetKeyValueValue(int index)
		{
			switch (index)
			{
				case 1:
					if (parent != null)
					{
						return parent.Name;
					}
					return  string.Empty;
				case 2:
					return DbcFileName;
				case 5:
					// Hex without prefix, for example 0x18FEF100 gives "18FEF100".
					return CanIdentifier.ToString("X");
				case 6:
					return SenderName;
			}
			return base.GetKeyValueValue(index);

		}




	}
}
