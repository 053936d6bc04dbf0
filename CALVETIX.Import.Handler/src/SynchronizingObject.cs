/*
 * Provides the base node of a synchronization tree that compares a newly imported object with an
 * old one. Each node holds the property differences recorded by CompareProperty and its child
 * nodes, links to its parent, and takes the Handler from that parent. A static per-type table of
 * editable property names is filled on the first construction that has an old object, and is then
 * shared by every node of that type. PropertyDiffers consults this table, so non-editable
 * properties never produce a difference. The tri-state Apply property summarizes the choices over
 * properties and children, and setting it pushes one choice down the whole subtree.
 */
namespace CALVETIX.Import.Handler
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Model;

    #endregion Using directives

    public abstract class SynchronizingObject : ISynchronizableImporterObject
    {

        #region Constant declarations

        /// <summary>
        /// Always counted as editable when the editable list is built, whatever the old object
        /// reports.
        /// </summary>
        internal const string PROPERTY_KEEP_SIGNAL = "Keep signal";

        #endregion Constant declarations

        #region Enumeration declarations

        /// <summary>
        /// Kinds of node. Each value can be a key of ModifieableProperties, so all nodes of one
        /// kind share one editable list.
        /// </summary>
        public enum ImporterObjectType
        {
            ECU,
            PROTOCOL_FREERUNNING,
            PROTOCOL_CCP,
            PROTOCOL_KWP,
            PROTOCOL_XCP,
            PROTOCOL_XCPonCAN,
            PROTOCOL_XCPonCANfd,
            PROTOCOL_XCPonFlexRay,
            PROTOCOL_XCPonIxxatFlexRay,
            PROTOCOL_XCPonUDP,
            PROTOCOL_XCPonTCP,
            PROTOCOL_LIN,
            PROTOCOL_J1939,
            PROTOCOL_UDS,
            MESSAGE_CAN,
            MESSAGE_J1939,
            DAQLIST_CCP,
            DAQLIST_XCP,
            DAQLIST_XCP_CAN,
            SIGNAL_CANDB,
            SIGNAL_XCP,
            SIGNAL_CCP,
            SIGNAL_KWP,
            SIGNAL_UDS,
            SIGNAL_J1939,
            SIGNAL_FLEXRAY,
            FRAME_FLEXRAY,
            PROTOCOL_FLEXRAY,
            PROTOCOL_GMLAN,
            SIGNAL_GMLAN,
            TRANSMISSION_CLASS_GMLAN,
            PROTOCOL_SOME_IP,
            TRANSPORT_LAYER_SOME_IP,
            MESSAGE_SOME_IP,
            SIGNAL_SOME_IP,
            PROTOCOL_SIGNAL_PDU,
            TRANSPORT_LAYER_PDU_IP,
            MESSAGE_PDU,
            SIGNAL_PDU,
            PDU,
            PROTOCOL_DLT,
            MESSAGE_DLT,
            SIGNAL_DLT
        }

        #endregion Enumeration declarations

        #region Protected readonly fields

        /// <summary>
        /// Static and shared by all instances. It is filled once per object type by
        /// SetupModifiablePropertyList, and that entry is not replaced afterwards.
        /// </summary>
        protected static readonly Dictionary<ImporterObjectType, List<string>> ModifieableProperties = new Dictionary<ImporterObjectType, List<string>>();

        #endregion Protected readonly fields

        #region Readonly fields

        private readonly ImporterObjectType objectType;

        #endregion Readonly fields

        #region Constructors and Destructors

        protected SynchronizingObject(INamedObject newObject, SynchronizingObject parent, ISynchronizableImporterObject oldObj, ImporterObjectType objType)
        {
            // A node without a parent gets a null Handler; otherwise it reuses its parent's.
            this.Handler = parent?.Handler;
            this.importedObject = newObject;
            this.parentObject = parent;
            this.objectType = objType;

            // The editable list for objType is built only when an old object is given and no list
            // exists yet, so the first such instance decides it for all later ones.
            // SupportedProperties is read here through a virtual call before the derived
            // constructor body has run.
            if (oldObj != null && !ModifieableProperties.ContainsKey(this.objectType))
            {
                this.SetupModifiablePropertyList(oldObj, objType);
            }
        }

        #endregion Constructors and Destructors

        #region Public properties

        public ImportHandlerNoUi Handler { get; protected set; }

        #endregion Public properties

        #region Protected abstract properties

        /// <summary>
        /// Names a derived node can compare. It is read from the base constructor, so an override
        /// must not rely on fields that the derived constructor sets.
        /// </summary>
        protected abstract List<string> SupportedProperties { get; }

        #endregion Protected abstract properties

        #region Fields

        /// <summary>
        /// Caption returned by ObjectType and prefixed to ObjectId; it stays null until a derived
        /// constructor assigns it.
        /// </summary>
        protected string objectTypeName;

        /// <summary>
        /// Differences recorded by CompareProperty. The Properties getter returns this list itself,
        /// not a copy.
        /// </summary>
        protected readonly List<SynchronizingProperty> properties = new List<SynchronizingProperty>();
        /// <summary>
        /// Child nodes added by derived constructors. Childs returns this list itself, so callers
        /// share it.
        /// </summary>
        protected readonly List<SynchronizingObject> childs = new List<SynchronizingObject>();
        protected readonly INamedObject importedObject;
        protected readonly SynchronizingObject parentObject;

        /// <summary>
        /// Scratch field that the Apply getter overwrites on every read.
        /// </summary>
        protected bool? apply = null;

        #endregion Fields

        #region Public methods

        /// <summary>
        /// Returns false for an object type whose list was never built, that is, before any node of
        /// that type was created with an old object.
        /// </summary>
        public bool IsPropertyEditable(string propertyType)
        {
            if (!ModifieableProperties.ContainsKey(this.objectType))
            {
                return false;
            }


            return ModifieableProperties[this.objectType].Contains(propertyType);
        }

        #endregion Public methods

        #region Public abstract methods

        public abstract void ResetProperty(SynchronizingProperty prop);

        #endregion Public abstract methods

        #region Attributes

        /// <summary>
        /// Builds the path from the root. For a message M1 under protocol P under ECU E the result
        /// is objectTypeName followed by ": E - P - M1". Only this node's caption is used;
        /// ancestors contribute just their names.
        /// </summary>
        public string ObjectId
        {
            get
            {
                string id = this.importedObject.Name;
                SynchronizingObject parent = this.parentObject;

                while (parent != null)
                {
                    id = parent.Name + " - " + id;
                    parent = parent.parentObject;
                }

                return this.objectTypeName + ": " + id;
            }
        }

        public SynchronizingObject ParentObject
        {
            get
            {
                return this.parentObject;
            }
        }

        public List<SynchronizingProperty> Properties
        {
            get
            {
                return this.properties;
            }
        }

        public List<SynchronizingObject> Childs
        {
            get
            {
                return this.childs;
            }
        }

        public string Name
        {
            get
            {
                return this.importedObject.Name;
            }
        }

        public string ObjectType
        {
            get
            {
                return this.objectTypeName;
            }
        }

        /// <summary>
        /// Tri-state summary of the subtree. It is true or false when every property and every
        /// non-empty child agrees, and null when they are mixed or when there is nothing to decide.
        /// </summary>
        public bool? Apply
        {
            get
            {
                this.apply = null;
                foreach (SynchronizingProperty prop in this.properties)
                {
                    // The first property fixes the candidate value, and any property that
                    // disagrees makes the result null at once. Example: properties true, true,
                    // false give null.
                    if (!this.apply.HasValue)
                    {
                        this.apply = prop.Apply;
                    }
                    else if (this.apply != prop.Apply)
                    {
                        return null;
                    }
                }

                // A child whose Apply is null and which has no properties and no children is empty
                // and is skipped. A null child that does have content means mixed choices below
                // it, so the result is null.
                foreach (SynchronizingObject child in this.childs)
                {
                    if (!this.apply.HasValue)
                    {
                        this.apply = child.Apply;
                        if (!this.apply.HasValue && (child.Properties.Count > 0 || child.Childs.Count > 0))
                        {
                            return null;
                        }
                    }
                    else if (this.apply != child.Apply)
                    {
                        // A differing child that has a value is a real conflict. A differing child
                        // whose value is null counts as a conflict only when it has content.
                        if (child.Apply.HasValue)
                        {
                            return null;
                        }
                        else if (child.Properties.Count > 0)
                        {
                            return null;
                        }
                        else if (child.Childs.Count > 0)
                        {
                            return null;
                        }
                    }
                }
                return this.apply;
            }

            set
            {
                // Null cannot be pushed down and is ignored. A value is written to every property
                // and recursively to every child.
                if (!value.HasValue)
                {
                    return;
                }

                foreach (SynchronizingProperty prop in this.properties)
                {
                    prop.Apply = value.Value;
                }

                foreach (SynchronizingObject child in this.childs)
                {
                    child.Apply = value;
                }
            }
        }

        public bool Expanded { get; set; }

        internal INamedObject Object
        {
            get
            {
                return this.importedObject;
            }
        }
        #endregion Attributes

        #region Methods

        /// <summary>
        /// Builds the editable subset of SupportedProperties for objType. The keep-signal and
        /// "ScalingType" entries are always included; any other name is included only when the old
        /// object reports it as editable. Dictionary.Add would throw for an existing key, which the
        /// constructor's ContainsKey check avoids.
        /// </summary>
        void SetupModifiablePropertyList(ISynchronizableImporterObject obj, ImporterObjectType objType)
        {
            List<string> editables = new List<string>();
            foreach (string propType in this.SupportedProperties)
            {
                if (propType.Equals(PROPERTY_KEEP_SIGNAL))
                {
                    editables.Add(propType);
                }
                else if (propType.Equals("ScalingType"))
                {
                    editables.Add(propType);
                }
                else if (obj.IsPropertyEditable(propType))
                {
                    editables.Add(propType);
                }
            }
            ModifieableProperties.Add(objType, editables);
        }

        /// <summary>
        /// Treats two null arrays as equal and one null array as different, then compares the
        /// lengths and each element in order. Example: {1,2} against {1,3} returns false at index
        /// 1.
        /// </summary>
        internal static bool ByteArraysEqual(byte[] array1, byte[] array2)
        {
            if (array1 == null && array2 == null)
            {
                return true;
            }

            if ((array1 == null && array2 != null) || (array1 != null && array2 == null))
            {
                return false;
            }

            if (array1.Length != array2.Length)
            {
                return false;
            }

            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Follows the same rules as ByteArraysEqual, applied to UInt16 arrays.
        /// </summary>
        internal static bool UInt16ArraysEqual(UInt16[] array1, UInt16[] array2)
        {
            if (array1 == null && array2 == null)
            {
                return true;
            }

            if ((array1 == null && array2 != null) || (array1 != null && array2 == null))
            {
                return false;
            }

            if (array1.Length != array2.Length)
            {
                return false;
            }

            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reports a difference only for properties that are editable for this object type. The
        /// switch is chosen by the runtime type of oldValue, and newValue is cast to that same
        /// type. For the value-type cases, a null newValue or one boxed as another type makes the
        /// unboxing cast throw.
        /// </summary>
        bool PropertyDiffers(string propName, object oldValue, object newValue)
        {
            if (!ModifieableProperties.ContainsKey(this.objectType))
            {
                return false;
            }


            if (!ModifieableProperties[this.objectType].Contains(propName))
            {
                return false;
            }


            // Two nulls count as equal. An old null with any non-null new value counts as a
            // difference without entering the switch.
            if (oldValue == null && newValue == null)
            {
                return false;
            }


            bool diff = oldValue == null;
            if (!diff)
            {
                Type typeP = oldValue.GetType();
                switch (typeP.FullName)
                {
                    case "System.Boolean":
                        diff = (bool)oldValue != (bool)newValue;
                        break;
                    case "System.Byte":
                        diff = (byte)oldValue != (byte)newValue;
                        break;
                    case "System.Int32":
                        diff = (int)oldValue != (int)newValue;
                        break;
                    case "System.UInt16":
                        diff = (UInt16)oldValue != (UInt16)newValue;
                        break;
                    case "System.UInt32":
                        diff = (UInt32)oldValue != (UInt32)newValue;
                        break;
                    case "System.UInt64":
                        diff = (UInt64)oldValue != (UInt64)newValue;
                        break;
                    case "System.Double":
                        Double oldVal = (Double)oldValue;
                        Double newVal = (Double)newValue;
                        // Uses a relative difference with a 1e-14 threshold, or an absolute
                        // difference when newVal is 0. Example: old 100 and new 100.00001 give
                        // 1e-7, a difference; old 1e-15 and new 0 give 1e-15, no difference.
                        diff = (Math.Abs((oldVal - newVal) / (newVal == 0 ? 1 : newVal))) > 0.00000000000001;
                        break;
                    case "System.String":
                        // Null and empty strings count as equal to each other; any other strings
                        // must match ordinally, case included.
                        diff = String.IsNullOrEmpty((string)oldValue) != String.IsNullOrEmpty((string)newValue)
                                || (!String.IsNullOrEmpty((string)oldValue) && !((string)oldValue).Equals((string)newValue, StringComparison.Ordinal));
                        break;
                    case "System.Byte[]":
                        // Byte arrays are compared element by element, so two distinct arrays with
                        // the same content count as equal.
                        diff = !SynchronizingObject.ByteArraysEqual((Byte[])oldValue, (Byte[])newValue);
                        break;
                    // Enum values are compared by their underlying value.
                    case "CALVETIX.Shared.Types.ByteOrder":
                        diff = (Shared.Types.ByteOrder)oldValue != (Shared.Types.ByteOrder)newValue;
                        break;
                    case "CALVETIX.Shared.Types.DataType":
                        diff = (Shared.Types.DataType)oldValue != (Shared.Types.DataType)newValue;
                        break;
                    case "CALVETIX.Shared.Types.DaqType":
                        diff = (Shared.Types.DaqType)oldValue != (Shared.Types.DaqType)newValue;
                        break;
                    case "CALVETIX.Shared.Types.DaqTimestampUnit":
                        diff = (Shared.Types.DaqTimestampUnit)oldValue != (Shared.Types.DaqTimestampUnit)newValue;
                        break;
                    case "CALVETIX.Shared.Types.MediaType":
                        diff = (Shared.Types.MediaType)oldValue != (Shared.Types.MediaType)newValue;
                        break;
                    case "CALVETIX.Shared.Types.XcpOnFlexRayHeaderFormatType":
                        diff = (Shared.Types.XcpOnFlexRayHeaderFormatType)oldValue != (Shared.Types.XcpOnFlexRayHeaderFormatType)newValue;
                        break;
                    case "CALVETIX.Shared.Types.PacketAlignmentType":
                        diff = (Shared.Types.PacketAlignmentType)oldValue != (Shared.Types.PacketAlignmentType)newValue;
                        break;
                    case "CALVETIX.Shared.Types.FlexRayChannelRef":
                        diff = (Shared.Types.FlexRayChannelRef)oldValue != (Shared.Types.FlexRayChannelRef)newValue;
                        break;
                    case "CALVETIX.Shared.Types.FlexRayFrameType":
                        diff = (Shared.Types.FlexRayFrameType)oldValue != (Shared.Types.FlexRayFrameType)newValue;
                        break;
                    case "CALVETIX.Shared.Types.DaqConsistency":
                        diff = (Shared.Types.DaqConsistency)oldValue != (Shared.Types.DaqConsistency)newValue;
                        break;
                    case "CALVETIX.Shared.Types.DaqPackedModeGroupedBy":
                        diff = (Shared.Types.DaqPackedModeGroupedBy)oldValue != (Shared.Types.DaqPackedModeGroupedBy)newValue;
                        break;
                    case "CALVETIX.Shared.Types.DaqPackedModeTimeStampType":
                        diff = (Shared.Types.DaqPackedModeTimeStampType)oldValue != (Shared.Types.DaqPackedModeTimeStampType)newValue;
                        break;
                    case "System.UInt16[]":
                        diff = !SynchronizingObject.UInt16ArraysEqual((UInt16[])oldValue, (UInt16[])newValue);
                        break;
                    case "CALVETIX.Acquisition.Model.EthernetTransportLayerType":
                        diff = (CALVETIX.Acquisition.Model.EthernetTransportLayerType)oldValue != (CALVETIX.Acquisition.Model.EthernetTransportLayerType)newValue;
                        break;
                    case "CALVETIX.Acquisition.Model.EthernetAddressType":
                        diff = (CALVETIX.Acquisition.Model.EthernetAddressType)oldValue != (CALVETIX.Acquisition.Model.EthernetAddressType)newValue;
                        break;
                    case "CALVETIX.Acquisition.Model.EthernetAddressSource":
                        diff = (CALVETIX.Acquisition.Model.EthernetAddressSource)oldValue != (CALVETIX.Acquisition.Model.EthernetAddressSource)newValue;
                        break;
                    case "CALVETIX.Shared.Types.BitOperationMode":
                        diff = (Shared.Types.BitOperationMode)oldValue != (Shared.Types.BitOperationMode)newValue;
                        break;
                    case "CALVETIX.Shared.Types.IPAddressType":
                        diff = (Shared.Types.IPAddressType)oldValue != (Shared.Types.IPAddressType)newValue;
                        break;
                    // Any other runtime type throws NotImplementedException naming the type, so a
                    // new property type needs its own case here before it can be compared.
                    default:
                        throw new NotImplementedException(typeP.FullName);
                }
            }

            return diff;
        }

        /// <summary>
        /// Records a SynchronizingProperty with the default display format only when
        /// PropertyDiffers reports a change; unchanged or non-editable properties leave no entry.
        /// </summary>
        protected void CompareProperty(string propName, object oldValue, object newValue, string propDesc)
        {
            if (!this.PropertyDiffers(propName, oldValue, newValue))
            {
                return;
            }


            this.properties.Add(new SynchronizingProperty(this, propName, propDesc, PropertyValueDisplayFormat.Default, oldValue, newValue));
        }

        /// <summary>
        /// Same as the other overload, but with a caller-chosen display format such as the Hex32
        /// format used for CAN identifiers.
        /// </summary>
        protected void CompareProperty(string propName, object oldValue, object newValue, string propDesc, PropertyValueDisplayFormat displayFormat)
        {
            if (!this.PropertyDiffers(propName, oldValue, newValue))
            {
                return;
            }


            this.properties.Add(new SynchronizingProperty(this, propName, propDesc, displayFormat, oldValue, newValue));
        }

        #endregion Methods
    }
}
