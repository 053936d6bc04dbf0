/*
 * Represents one GM-LAN signal in the acquisition configuration tree and keeps its address,
 * address extension, array index, job mode, DPID, DPID start byte and PID as named values in the
 * node's parameter store. The typed getters read those values with fixed defaults, and the setters
 * write only on a real change and then raise a ConfiguredRtInit node change. Two static caches are
 * built on first use and shared by all instances: the known-property dictionary and the property
 * set that describes the property grid. The *Ui properties are the setable targets named in that
 * property set and check ranges before they forward to the plain properties. Script recording
 * builds a VBScript path from the parent's path and the signal's position among its GM-LAN
 * siblings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CALVETIX.Shared;
using System.Globalization;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using System.Drawing;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// @brief interface behaviour of an array signal node of GM-LAN interface
    /// </summary>
	public class SignalGmLan : SignalEcu, IGmLanExSignal, IMalSignalGmLan
    {
        /// <summary>
        /// Keys into the node's parameter store. The first three also serve as keys in
        /// KnownProperties; the job, DPID, slot and PID keys do not appear there.
        /// </summary>
        private const string PARAMETER_ADDRESS = "address";
        private const string PARAMETER_ADDRESS_EXT = "addressExt";
        private const string PARAMETER_ARRAY_INDEX = "arrayIndex";

        private const string PARAMETER_JOB_TYPE = "jobType";
        private const string PARAMETER_DPID = "dpid";
        private const string PARAMETER_DPID_SLOT = "dpidSlot";
        private const string PARAMETER_PID = "pid";

        /// <summary>
        /// Defaults returned by the getters when no value has been stored yet.
        /// </summary>
        private const uint defaultAddress = 0;
        private const int defaultAddressExt = 0;
        private const int defaultArrayIndex = 0;

        // Dictionary for supported command strings of IPEmotion node
		private static Dictionary<string , string> commands;

        // Has the command list is already inited
		private static bool commandListInited = false;

        // Collection of all available configurationproperties
        private static IpeMotionNodePropertySet propertySetSignalGmLan;

        public SignalGmLan()
            : base()
        {

        }

        public SignalGmLan(IDServer idServer)
            : base(idServer)
        {

        }

        /// <summary>
        /// @brief gets the symbol for this object
        /// </summary>
        public override System.Drawing.Bitmap Symbol
        {
			get
			{
				// Uses the template's small symbol when a template exists and provides one,
				// otherwise the built-in GM-LAN icon.
				var symbol = malTemplate == null ? null : malTemplate.SmallSymbol;
				return symbol ?? Resources.ProtocolGML16;
			}

        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
			// The base class copies its own state first, and the GM-LAN fields are copied
			// afterwards only when the source is also a SignalGmLan.
			base.EditPaste(sourceNode, insertIndex);

			var smSource = sourceNode as SignalGmLan;
            if (smSource == null)
            {
                return;
            }

            // Each setter fires its own node change, and an exception is only traced, not
            // rethrown. If one setter throws, the fields before it stay copied and the fields
            // after it keep their old values.
            try
			{
				JobMode = smSource.JobMode;
				PID = smSource.PID;
				DPID = smSource.DPID;
				DPIDStartByte = smSource.DPIDStartByte;
				Address = smSource.Address;
				AddressExt = smSource.AddressExt;
				ArrayIndex = smSource.ArrayIndex;
            }
            catch (Exception ex)
            {
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "Paste-SignalGmLan {0}: {1}", Name, ex.ToString());
            }
		}

		/// <summary>
		/// Gets or sets the address of the can signal
		/// </summary>
		public uint Address
        {
            // The default is passed with the same type the getter casts to. The setter also stores
            // a uint, so the cast matches what was written.
            get { return (uint) GetValue(PARAMETER_ADDRESS, defaultAddress); }
            set
            {
				// Returning early on an equal value avoids a needless store and a runtime-init
				// node change.
				if (value == Address)
	                return;

	            SetOrAddRecordableValue(PARAMETER_ADDRESS, value);
	            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the address extension of the can signal
        /// </summary>
        public int AddressExt
        {
            get { return (int)GetValue(PARAMETER_ADDRESS_EXT, defaultAddressExt); }
            set
            {
				if (value == AddressExt)
	                return;

	            SetOrAddRecordableValue(PARAMETER_ADDRESS_EXT, value);
	            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the index of the arrays, starting with 0
        /// </summary>
        public int ArrayIndex
        {
            get { return (int)GetValue(PARAMETER_ARRAY_INDEX, defaultArrayIndex); }
            set
            {
				if (value == ArrayIndex)
	                return;

	            // Unlike the other parameters here, the array index goes through SetOrAddValue
	            // instead of SetOrAddRecordableValue.
	            SetOrAddValue(PARAMETER_ARRAY_INDEX, value);
	            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// All array signals have no parents.
        /// </summary>
        public string SplittedName
        {
            get { return String.Empty; }
        }

		// Gm-Lan interface
		public bool IsEmptySlot
		{
			// A GM-LAN signal node is never reported as an empty slot.
			get { return false; }
		}

		public byte Size 
		{ 
			// Convert.ToByte throws an OverflowException when DataSize lies outside 0..255.
			get { return Convert.ToByte(DataSize); }
		}

		public byte JobMode
		{
			// An unset job mode, DPID, DPID slot or PID reads as 0, because each getter passes a
			// default of its own type.
			get { return (byte) GetValue(PARAMETER_JOB_TYPE, (byte)0); }
			set
			{
				if (value == JobMode)
	                return;

	            SetOrAddRecordableValue(PARAMETER_JOB_TYPE, value);
	            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		public byte DPID
		{
			get { return (byte) GetValue(PARAMETER_DPID, (byte)0); }
			set
			{
				if (value == DPID)
                    return;

	            SetOrAddRecordableValue(PARAMETER_DPID, value);
	            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		public byte DPIDStartByte
		{
			get { return (byte) GetValue(PARAMETER_DPID_SLOT, (byte)0); }
			set
			{
				if (value == DPIDStartByte)
	                return;

	            SetOrAddRecordableValue(PARAMETER_DPID_SLOT, value);
	            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		public ushort PID
		{
			get { return (ushort) GetValue(PARAMETER_PID, (ushort)0); }
			set
			{
				if (value == PID)
		            return;

		        SetOrAddRecordableValue(PARAMETER_PID, value);
		        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
        }

        /// <summary>
        /// Decides whether the property grid may edit a property. Address and AddressExt are
        /// checked against the shared property set, SamplingRate is always editable, and every
        /// other name is left to the base class.
        /// </summary>
        public override bool IsPropertyEditable(string propName)
        {
            switch (propName)
            {
                case "Address":
                case "AddressExt":
                    {
                        IpeMotionNodePropertySet propSetEmotion = GetPropertySet();
                        // Finds the first property entry with this exact name. It is editable only
                        // when it is visible and setable, and a name that is not found gives
                        // false.
                        foreach (IpeMotionNodePropertyGroup groupIt in propSetEmotion.GroupList)
                        {
                            foreach (IpeMotionNodeProperty propIt in groupIt.NodeList)
                            {
                                if (propIt.Name.Equals(propName))
                                {
                                    return !propIt.Hidden && propIt.Setable;
                                }
                            }
                        }
                        return false;
                    }
                case "SamplingRate":
                    {
                        return true;
                    }
                default:
                    {
                        return base.IsPropertyEditable(propName);
                    }
            }
        }

        public override Dictionary<string, string> KnownProperties
        {
			get
			{
				// The dictionary is built once per process and held in a static field, so every
				// instance returns the same object, and base entries added later are not picked
				// up.
				if (!commandListInited)
				{
                    // Starts from a copy of the base class's known properties. Dictionary.Add
                    // throws an ArgumentException if the base already holds one of the three keys
                    // added below.
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add( PARAMETER_ADDRESS, "Address" );
                    commands.Add( PARAMETER_ADDRESS_EXT, "AddressExt" );
                    // The array index key is listed but mapped to an empty display name.
                    commands.Add( PARAMETER_ARRAY_INDEX, "" );
                    commandListInited = true;
				}

				return commands;
			}
        }

        public override string HierarchieToScriptCode()
        {
            // An empty string is returned when there is no parent, when the recorder language is
            // not VBScript, or when the parent's own path is empty.
            string vbHierarchie = string.Empty;
            var parent = Parent;
            if (parent != null)
            {
                if (ScriptRecorder.Language == ScriptLanguage.VBScript)
                {
                    vbHierarchie = ((IMacroRecording)parent).HierarchieToScriptCode();

                    if (vbHierarchie.Length > 0)
                    {
                        // The index in the script path counts only the preceding siblings of type
                        // SignalGmLan, not every child before this node. For example, children
                        // [SignalGmLan, other, SignalGmLan, this] give Item(2).
                        int index = Parent.GetChildIndex(this);
                        int arrayIndex = 0;
                        for (int counter = 0; counter < index; counter++)
                        {
                            SignalGmLan signalGmLan = Parent.GetChildAt(counter) as SignalGmLan;
                            if (signalGmLan != null)
                                arrayIndex++;
                        }

                        // The result looks like parentPath.Signals.Item(n), where n counts the
                        // GM-LAN siblings before this node.
                        vbHierarchie = vbHierarchie + ".Signals.Item(" + arrayIndex + ")";
                    }
                }
            }

            return vbHierarchie;
        }

        protected override String CommandToVBScriptCode(String command, Object[] parameter, String hier)
        {
            // Produces no script for any command. Commands recorded on this node therefore add
            // nothing to the VBScript output.
            string script = String.Empty;

            return script;
        }

        /// <summary>
        /// Builds the property set lazily into a static field that all instances share.
        /// IsPropertyEditable also reads this set.
        /// </summary>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            if (propertySetSignalGmLan == null)
            {
                propertySetSignalGmLan = new IpeMotionNodePropertySet("SignalGmLan");
                IpeMotionNodePropertyGroup nodeGroup;
                nodeGroup = new IpeMotionNodePropertyGroup(Resources.GROUP_SIGNAL, Resources.GROUP_SIGNAL);
                // SignalKey is added as a plain, non-setable property, and ArrayIndex further down
                // is added the same way.
                nodeGroup.AddNode(new IpeMotionNodeProperty("SignalKey", Resources.PROPERTY_SIGNAL_KEY, Resources.PROPERTY_DESCRIPTION_SIGNAL_KEY));
                // Each setable entry pairs the displayed property with the property that receives
                // edits. For example, StartBit is edited through StartBitUi, which checks the
                // range before it stores the value.
                nodeGroup.AddNode(
                    new IpeMotionNodePropertySetable("ByteOrder", "ByteOrderUi", Resources.PROPERTY_BYTE_ORDER,
                                                     Resources.PROPERTY_DESCRIPTION_BYTE_ORDER, ControlType.DropDown));
                nodeGroup.AddNode(
                    new IpeMotionNodePropertySetable("BitCount", "BitCountUi", Resources.PROPERTY_BIT_COUNT,
                                                     Resources.PROPERTY_DECSRIPTION_BIT_COUNT));
                nodeGroup.AddNode(
                    new IpeMotionNodePropertySetable("StartBit", "StartBitUi", Resources.PROPERTY_STARTBIT,
                                                     Resources.PROPERTY_DESCRIPTION_START_BIT));
                nodeGroup.AddNode(
                    new IpeMotionNodePropertySetable("BitMask", "BitMaskUi", Resources.PROPERTY_BIT_MASK,
                                                     Resources.PROPERTY_DESCRIPTION_BIT_MASK));


                nodeGroup.AddNode(new IpeMotionNodeProperty("ArrayIndex", Resources.PROPERTY_ARRAY_INDEX, Resources.PROPERTY_DESCRIPTION_ARRAY_INDEX));
				nodeGroup.AddNode(
					new IpeMotionNodePropertySetable("Address", "AddressUi", Resources.PROPERTY_ADDRESS,
						Resources.PROPERTY_DESCRIPTION_ADDRESS, ControlType.IntegerEdit));
				nodeGroup.AddNode(
					new IpeMotionNodePropertySetable("AddressExt", "AddressExtensionUi", Resources.PROPERTY_ADDRESS_EXTENSION,
						Resources.PROPERTY_DESCRIPTION_ADDRESS_EXTENSION, ControlType.IntegerEdit));

                propertySetSignalGmLan.AddGroup(nodeGroup);

                // The second group holds the job settings, which are edited directly through their
                // own properties with no *Ui wrapper.
                nodeGroup = new IpeMotionNodePropertyGroup(Resources.PROPERTY_JOB_MODE, Resources.PROPERTY_JOB_MODE);
                nodeGroup.AddNode(
                    new IpeMotionNodePropertySetable("JobMode", "JobMode", Resources.PROPERTY_JOB,
                                                     Resources.PROPERTY_DESCRIPTION_JOB_MODE, ControlType.DropDown));
                nodeGroup.AddNode(
                    new IpeMotionNodePropertySetable("DPID", "DPID", Resources.PROPERTY_DPID,
                                                     Resources.PROPERTY_DPID, ControlType.IntegerEdit));
                nodeGroup.AddNode(
                    new IpeMotionNodePropertySetable("DPIDStartByte", "DPIDStartByte", Resources.PROPERTY_DPID_START_BYTE,
                                                     Resources.PROPERTY_DPID_START_BYTE, ControlType.IntegerEdit));
                nodeGroup.AddNode(
                    new IpeMotionNodePropertySetable("PID", "PID", Resources.PROPERTY_PID,
                                                     Resources.PROPERTY_PID, ControlType.IntegerEdit));

                propertySetSignalGmLan.AddGroup(nodeGroup);

                // The scaling entries pass true as their last argument instead of a control type.
                nodeGroup = new IpeMotionNodePropertyGroup(Resources.GROUP_SCALING, Resources.GROUP_SCALING);
                nodeGroup.AddNode(
                    new IpeMotionNodePropertySetable("PhysicalMinString", "PhysicalMinString", Resources.PROPERTY_PHYSICAL_MIN,
                                                     Resources.PROPERTY_DECRIPTION_PHYS_MIN, true));
                nodeGroup.AddNode(
                    new IpeMotionNodePropertySetable("PhysicalMaxString", "PhysicalMaxString", Resources.PROPERTY_PHYSICAL_MAX,
                                                     Resources.PROPERTY_DECRIPTION_PHYS_MAX, true));
                nodeGroup.AddNode(
                    new IpeMotionNodePropertySetable("PhysicalUnit", "PhysicalUnit", Resources.PROPERTY_PHYSICAL_UNIT,
                                                     Resources.PROPERTY_DECSRIPTION_UNIT, true));

                propertySetSignalGmLan.AddGroup(nodeGroup);

                // Init runs only after all three groups have been added.
                propertySetSignalGmLan.Init();
            }
            return propertySetSignalGmLan;
        }

        public int StartBitUi
        {
            get { return this.StartBit; }
            set
            {
                // The start bit must lie in 0..63. For example, 64 is rejected and 63 is accepted.
                if (value < 0 || value > 63)
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }

                this.StartBit = value;
            }
        }

        public string BitMaskUi
        {
            // Shown as uppercase hexadecimal without a prefix, so a mask of 255 reads "FF".
            get { return BitMask.ToString("X"); }
            set
            {
                UInt64 tempValue;
                // The input is parsed as bare hexadecimal, so "ff" gives 255. Both "0xFF" and null
                // fail to parse and raise INVALID_FORMAT.
                if (!UInt64.TryParse(value, NumberStyles.AllowHexSpecifier, null, out tempValue))
                {
                    throw new ParameterValueInvalidException(Resources.INVALID_FORMAT);
                }

                // The mask is parsed as 64 bits but limited to 32. "FFFFFFFF" passes, while
                // "100000000" is rejected with VALUE_NOT_AVAILABLE.
                if (tempValue > UInt32.MaxValue)
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }

                this.BitMask = tempValue;
            }
        }

        public uint AddressUi
        {
            get { return this.Address; }
            set
            {
                if (value > UInt32.MaxValue)
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }

                this.Address = value;
            }
        }

        public int AddressExtensionUi
        {
            get { return this.AddressExt; }
            set
            {
                // The address extension is checked only against the upper bound defaultStatusId,
                // which is inherited, and no lower bound is checked here.
                if (value > defaultStatusId)
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }

				this.AddressExt = value;
            }
        }

	} // class
} // namespace
