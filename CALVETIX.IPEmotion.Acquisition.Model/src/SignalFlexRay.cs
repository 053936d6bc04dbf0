/*
 * Models a FlexRay signal node that builds on the common ECU signal with FlexRay-specific editing,
 * display and child management. GUI edits of start bit and bit mask go through the Ui properties,
 * which check the range or hex format before writing the base values. The signal-list columns and
 * the frame ID, sender and source-file values are found by walking up the parent chain to the
 * enclosing FrameFlexRay and its ProtocolFlexRay. Data filters live in a SignalDataFilterList
 * child that AddDataFilter creates on first use, while multi-cycle entries are kept directly as
 * children of the signal. Settings are stored in the node's parameter store under string keys.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using ImportLib = CALVETIX.Import.Interfaces;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    // die eigentliche Signalimplementation
    public class SignalFlexRay : SignalEcu, IFlexRaySignal, IMalSignalFlexRay
    {
        /// <summary>
        /// Keys for the parameter store and for the signal-list columns; the sender key is public,
        /// while the others are used only inside this class.
        /// </summary>
        private const string PARAMETER_UPDATE_BIT_POSITION = "updateBitPosition";
        private const string PARAMETER_FRAME_NAME = "frameName";
        private const string PARAMETER_FRAME_ID = "frameId";
        public const string PARAMETER_SENDER_NAME = "senderName";

        /// <summary>
        /// Shared by every SignalFlexRay; GetPropertySet fills it on its first call and returns the
        /// same object from then on.
        /// </summary>
        private static IpeMotionNodePropertySet propertySetSignalFlexRay;

        public SignalFlexRay()
        {

        }

        public SignalFlexRay(IDServer idServer)
            : base(idServer)
        {
        }

        #region public members

        /// <summary>
        /// Falls back to the FlexRay protocol icon both when no template is set and when the
        /// template has no small symbol.
        /// </summary>
        public override Bitmap Symbol
        {
            get
            {
                // kann NULL sein, wenn er noch nie konfiguriert wurde.
                if (malTemplate == null) return Properties.Resources.ProtocolRAY16;

                return malTemplate.SmallSymbol ?? Properties.Resources.ProtocolRAY16;
            }
        }

        /// <summary>
        /// Kept with GetParameter and SetParameter rather than the GetValue and SetOrAddValue pair
        /// used elsewhere, so an absent value shows up as null and has to be checked before the
        /// cast.
        /// </summary>
        public int UpdateBitPosition
        {
            get
            {
                object val = GetParameter(PARAMETER_UPDATE_BIT_POSITION);
                // Returns -1 while no update bit position is stored.
                if (val != null) return (int) val;
                return -1;
            }
            // Because an unset value reads as -1, setting -1 on a fresh signal returns early and
            // stores nothing.
            set
            {
                // An unchanged value is not written again.
                if (value == this.UpdateBitPosition) return;
                SetParameter(PARAMETER_UPDATE_BIT_POSITION, value);
            }
        }

        #endregion

        /// <summary>
        /// Ändern der Rate erlaubt, die restlichen nicht.
        /// </summary>
        /// <param name="propName">Name Property.</param>
        /// <returns>True: Ändern OK</returns>
        public override bool IsPropertyEditable(string propName)
        {
            switch (propName)
            {
                // Only SamplingRate is forced editable; every other property follows the base
                // rule.
                case "SamplingRate":
                    return true;
                default:
                    return base.IsPropertyEditable(propName);
            }
        }

        /// <summary>
        /// Liste der änderbaren Properties eines SignalFlexRay
        /// </summary>
        /// <returns></returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // Resource strings are read only while the set is first built, so the culture active
            // at that first call stays in the cached set.
            if (propertySetSignalFlexRay != null)
                return propertySetSignalFlexRay;

            // Create the node properties.

            propertySetSignalFlexRay = new IpeMotionNodePropertySet("SignalFlexRay");

            // signal group
            var groupSignalDefinition = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_SIGNAL,
                Properties.Resources.GROUP_SIGNAL);
            // SignalKey is registered with the plain IpeMotionNodeProperty, which is given no Ui
            // property name, unlike the entries that follow.
            groupSignalDefinition.AddNode(new IpeMotionNodeProperty("SignalKey",
                Properties.Resources.PROPERTY_SIGNAL_KEY,
                Properties.Resources.PROPERTY_DESCRIPTION_SIGNAL_KEY));

            // Each of these entries names the model property and the Ui property that carries
            // edits, so start bit and bit mask input passes through the checks in StartBitUi and
            // BitMaskUi.
            groupSignalDefinition.AddNode(new IpeMotionNodePropertySetable("ByteOrder", "ByteOrderUi",
                Properties.Resources.PROPERTY_BYTE_ORDER, Properties.Resources.PROPERTY_DESCRIPTION_BYTE_ORDER,
                ControlType.DropDown));

            groupSignalDefinition.AddNode(new IpeMotionNodePropertySetable("BitCount", "BitCountUi",
                Properties.Resources.PROPERTY_BIT_COUNT, Properties.Resources.PROPERTY_DECSRIPTION_BIT_COUNT));

            groupSignalDefinition.AddNode(new IpeMotionNodePropertySetable("StartBit", "StartBitUi",
                Properties.Resources.PROPERTY_STARTBIT, Properties.Resources.PROPERTY_DESCRIPTION_START_BIT));

            groupSignalDefinition.AddNode(new IpeMotionNodePropertySetable("BitMask", "BitMaskUi",
                Properties.Resources.PROPERTY_BIT_MASK, Properties.Resources.PROPERTY_DESCRIPTION_BIT_MASK));

            // UpdateBitPosition serves as its own Ui property, so a GUI edit goes straight to its
            // setter with no range check.
            groupSignalDefinition.AddNode(new IpeMotionNodePropertySetable("UpdateBitPosition", "UpdateBitPosition",
                Properties.Resources.PROPERTY_UPDATE_BIT_POSITION,
                Properties.Resources.PROPERTY_DESCRIPTION_UPDATE_BIT_POSITION, true));

            propertySetSignalFlexRay.AddGroup(groupSignalDefinition);

            // scaling group
            var groupScaling = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_SCALING,
                Properties.Resources.GROUP_SCALING);
            groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalMinString", "PhysicalMinString",
                Properties.Resources.PROPERTY_PHYSICAL_MIN, Properties.Resources.PROPERTY_DECRIPTION_PHYS_MIN, true));
            groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalMaxString", "PhysicalMaxString",
                Properties.Resources.PROPERTY_PHYSICAL_MAX, Properties.Resources.PROPERTY_DECRIPTION_PHYS_MAX, true));
            groupScaling.AddNode(new IpeMotionNodePropertySetable("PhysicalUnit", "PhysicalUnit",
                Properties.Resources.PROPERTY_PHYSICAL_UNIT, Properties.Resources.PROPERTY_DECSRIPTION_UNIT, true));
            propertySetSignalFlexRay.AddGroup(groupScaling);

            // Init is called only once both groups have been added.
            propertySetSignalFlexRay.Init();

            return propertySetSignalFlexRay;
        }

        /// <summary>
        /// StartBit als int liefern zur vereinfachten Handhabung in der GUI
        /// </summary>
        public int StartBitUi
        {
            get
            {
                return StartBit;
            }
            // Example: 2032 is stored, while 2033 or -1 throws before StartBit is touched.
            set
            {
                // Start bit range 0 to 2032, far wider than the 0 to 63 accepted for CCP signals.
                if (value < 0 || value > 2032)
                {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                }

                StartBit = value;
            }
        }

        /// <summary>
        /// BitMask als hex formatierten string liefern zur vereinfachten Handhabung in der GUI
        /// </summary>
        public string BitMaskUi
        {
            get
            {
                // Uppercase hex without leading zeros, so a mask of 255 shows as "FF".
                return BitMask.ToString("X");
            }
            set
            {
                // Example: "ff" and "FF" both parse to 255, while "0xFF", an empty string or a
                // value too large for 64 bits throw INVALID_FORMAT.
                ulong tmpMask;
                // Same rules as on the CCP signal: hex digits only, no "0x" prefix.
                if (!ulong.TryParse(value, NumberStyles.AllowHexSpecifier, null, out tmpMask))
                {
                    throw new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT);
                }

                if (tmpMask > ulong.MaxValue)
                {
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
                }

                BitMask = tmpMask;
            }
        }

        /// <summary>
        /// Wird bei Anzeige in der Signalliste verwendet
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override string GetKeyValueKey(int index)
        {
            switch (index)
            {
                // Indexes 1, 2, 5 and 6 replace the base columns with frame, source file, frame ID
                // and sender.
                case 1: return PARAMETER_FRAME_NAME;
                case 2: return PARAMETER_SOURCE_FILE;
                case 5: return PARAMETER_FRAME_ID;
                case 6: return PARAMETER_SENDER_NAME;
                default: return base.GetKeyValueKey(index);
            }
        }

        public override string GetKeyValueValue(int index)
        {
            switch (index)
            {
                case 1:
                    // Assumes the parent is the frame; unlike FrameId, no further search is made
                    // up the tree.
                    return parent != null ? parent.Name : string.Empty;
                case 2:
                    return SourceFileName;
                case 5:
                    return FrameId;
                case 6:
                    return SenderName;
                default:
                    return base.GetKeyValueValue(index);
            }
        }

        /// <summary>
        /// Walks up any number of levels and takes the nearest FrameFlexRay; with no frame above
        /// the signal the column stays empty.
        /// </summary>
        private string FrameId
        {
            get
            {
                // Wir suchen unseren FrameFlexRay und liefern dessen Frame-ID
                for (IParamObject node = parent; node != null; node = node.Parent)
                {
                    if (node is FrameFlexRay)
                    {
                        return ((FrameFlexRay)node).FrameID.ToString();
                    }
                }
                return string.Empty;
            }
        }

        public string SourceFileName
        {
            get
            {
                // wir müssen unsere Quelldatei aus dem Protokoll bestimmen
                FrameFlexRay myFrame = parent as FrameFlexRay;
                // Only a direct parent frame counts here, whose own parent must be the
                // ProtocolFlexRay.
                if (myFrame == null) return string.Empty; 

                // The source file is found only when the frame's direct parent is the
                // ProtocolFlexRay; any other layout yields an empty string.
                ProtocolFlexRay protocol = myFrame.Parent as ProtocolFlexRay;
                if (protocol == null) return string.Empty;
                
                // Shows only the file name, without folder or extension.
                return Path.GetFileNameWithoutExtension(protocol.SourceFile);
            }
        }

        /// <summary>
        /// Uses the same upward walk as FrameId and returns the frame's Sender unchanged, so what
        /// it shows depends wholly on that frame.
        /// </summary>
        public string SenderName 
        {
            get
            {
                // unser Sender kommt vom übergeordneten Frame
                for (IParamObject node = parent; node != null; node = node.Parent)
                {
                    if (node is FrameFlexRay)
                    {
                        return ((FrameFlexRay) node).Sender;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Kept as a plain string under "sendConditions", and empty while nothing has been stored.
        /// </summary>
        public string SendConditions
        {
            get { return (string)GetValue("sendConditions", string.Empty); }
            set { SetOrAddValue("sendConditions", value); }
        }

        /// <summary>
        /// The first SignalDataFilterList child; null while no filter was added.
        /// </summary>
        public SignalDataFilterList DataFilterList
        {
            get { return ChildList.OfType<SignalDataFilterList>().FirstOrDefault(); }
        }

        /// <summary>
        /// The filter list is created with this node's ID server the first time a filter is added;
        /// the following DataFilterList read then finds that new child. The argument must be a
        /// SignalDataFilter or the cast throws, and ConfiguredRtInit fires only after the filter
        /// has been added.
        /// </summary>
        public void AddDataFilter(IDataFilter dataFilter)
        {
            if (DataFilterList == null)
                AddChild(new SignalDataFilterList(documentIdServer));
            DataFilterList.AddDataFilter((SignalDataFilter)dataFilter);
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }

        /// <summary>
        /// With no filter list this does nothing. Deleted is fired on the filter while it is still
        /// attached, and the removal follows. The argument must be a SignalDataFilter or the cast
        /// throws.
        /// </summary>
        public void RemoveDataFilter(IDataFilter dataFilter)
        {
            if (DataFilterList == null)
                return;
            ((SignalDataFilter)dataFilter).FireNodeChange(ConfigurationActions.Deleted);
            DataFilterList.RemoveChild(dataFilter);
        }

        /// <summary>
        /// Builds a new collection on every read, so adding to or removing from the result does not
        /// change the filters stored under this signal.
        /// </summary>
        public IGenericParamObjectCollection<IDataFilter> DataFilters
        {
            get
            {
                SignalDataFilterCollection collection = new SignalDataFilterCollection();
                // Each entry from FilterList is cast to SignalDataFilter before it is added.
                foreach (SignalDataFilter filter in FilterList)
                    collection.Add(filter);
                return collection;
            }
        }

        /// <summary>
        /// Returns a new empty list when no filter list exists, so callers can loop without a null
        /// check.
        /// </summary>
        public List<IMalSignalDataFilter> FilterList
        {
            get
            {
                if (DataFilterList == null)
                    return new List<IMalSignalDataFilter>();
                return DataFilterList.GetChildListWithType(typeof(SignalDataFilter), true).OfType<IMalSignalDataFilter>().ToList();
            }
        }

        /// <summary>
        /// A fresh list of the direct children that implement IFlexRaySignalMultiCycle, so editing
        /// it does not change the node.
        /// </summary>
        public IList<IFlexRaySignalMultiCycle> MultiCycleList
        {
            get { return ChildList.OfType<IFlexRaySignalMultiCycle>().ToList(); }
        }

        /// <summary>
        /// Cycles go straight into the signal's own child list, not into a sub-list, and no node
        /// change is fired here.
        /// </summary>
        public void AddCycle(IFlexRaySignalMultiCycle cycle)
        {
            AddChild(cycle);
        }

        public void RemoveCycle(IFlexRaySignalMultiCycle cycle)
        {
            RemoveChild(cycle);
        }
    }
}
