/*
 * Represents an XCP on FlexRay protocol node: it keeps its FlexRay settings (cluster id, FIBEX
 * file path, header format, NAK retry count, packet alignment, T1) as named entries in the node's
 * value store and fires a ConfiguredRtInit node change only when a setter actually changes a
 * value. It also holds two single buffers for the initial SET_DAQ_LIST_MODE command and its
 * answer, plus a pool container of buffers that is created on the first add. EditPaste copies
 * these settings into new buffer objects from another instance of the same class and then hands
 * over to the base copy. The script command map and the property set are built on first use and
 * cached in static fields, so every instance of this class shares them.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model

{
    using System;
    using System.Collections.Generic;   
    using System.IO;

    using Import.Interfaces;

    using Acquisition.MalApi;
    using CALVETIX.Acquisition.Model;
    using Acquisition.Model.Properties;

    using IPEmotion.Model;
    using IPEmotion.Acquisition.MalApi;

    using Shared.Model;
    using Shared.Types;
    using Shared.Base.ErrorHandling;  
 
    //*********************************************************************

    /// <summary>
    /// Class <c>ProtocolXcpFlexRay</c> represents
    /// a XCP on FlexRay protocol for a measurement 
    /// module.
    /// </summary>
    public class ProtocolXcpFlexRay : ProtocolXcp, IXcpProtocolFlexRay, IMalProtocolXcpFlexRay, ISynchronizableImporterObject
    {
        #region  Constructors

        /// <summary>
        /// Initialize a new instance of the <see cref="ProtocolXcpFlexRay"/> class.
        /// </summary>
        public ProtocolXcpFlexRay()
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="ProtocolXcpFlexRay"/> class with ID-Server.
        /// </summary>
        /// <param name="idServer">The ID-Server</param>
        public ProtocolXcpFlexRay(IDServer idServer)
            : base(idServer)
        {
        }

        #endregion  Constructors

        #region IMalNode Members

        /// <summary>
        /// Copy and paste one existing object
        /// to this object.
        /// </summary>
        /// <param name="sourceNode">The source node, which will be copied</param>
        /// <param name="insertIndex">The index where the object should be placed</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The as-cast yields null both for a null source and for a source of another protocol
            // class; either way only the base class copy runs.
            ProtocolXcpFlexRay p = sourceNode as ProtocolXcpFlexRay;
            if (p == null)
            {
                base.EditPaste(sourceNode, insertIndex);
                return;
            }

            // An exception while copying the FlexRay fields or buffers is traced as a warning and
            // swallowed. Values copied before the failure stay on this object, and the base copy
            // below still runs.
            try
            {
                // Each property setter compares against the current value first, so pasting
                // identical values writes nothing and fires no ConfiguredRtInit change.
                this.ClusterId = p.ClusterId;
                // Going through the FibexFileName setter also pushes the resolved path to a
                // FlexRay connector ancestor, if this node has one.
                this.FibexFileName = p.FibexFileName;
                this.HeaderFormat = p.HeaderFormat;
                this.Nax = p.Nax;
                this.PacketAlignment = p.PacketAlignment;
                this.T1 = p.T1;

                // The target gets a new BufferXcpFlexRay filled through its own EditPaste, so it
                // does not hold the source's buffer instance.
                if (p.InitialCmdBuffer != null)
                {
                    var initCmdBuf = new BufferXcpFlexRay();
                    initCmdBuf.EditPaste(p.InitialCmdBuffer as BufferXcpFlexRay);
                    this.SetInitialCmdBuffer(initCmdBuf);
                }

                if (p.InitialCmdResponseOrErrorBuffer != null)
                {
                    var initCmdResBuf = new BufferXcpFlexRay();
                    initCmdResBuf.EditPaste(p.InitialCmdResponseOrErrorBuffer as BufferXcpFlexRay);
                    this.SetInitialCmdResponseOrErrorBuffer(initCmdResBuf);
                }

                // Each source pool buffer is added next to any buffers already in this object's
                // pool; nothing is cleared first, so pasting into a node that already has pool
                // buffers ends with both sets.
                if (p.PoolBuffer != null)
                {
                    BufferXcpFlexRay newBuffer = null; 
                    // PoolBufferList exposes the pool as IMalBufferXcpFlexRay; each element is
                    // cast back to BufferXcpFlexRay here.
                    foreach (BufferXcpFlexRay buffer in p.PoolBufferList)
                    {
                        newBuffer = new BufferXcpFlexRay();
                        newBuffer.EditPaste(buffer);
                        this.AddPoolBuffer(newBuffer);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The trace names this node and includes the full exception text, so the failed
                // paste can be found in the CONFIGURATION trace.
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "Paste-ProtocolXcpFlexRay {0}: {1}", this.Name, ex.ToString());
            }

            // Runs after the FlexRay part whether or not that part succeeded, so the settings held
            // by the base class are always copied as well.
            base.EditPaste(sourceNode, insertIndex);
        }

        /// <summary>
        /// Returns a flag if and where the object should be listed in the setup tree.
        /// </summary>
        /// <returns>an identifier where the object should be placed</returns>
        public override int ShownInSetupTree()
        {
            // A fixed placement identifier, the same for every instance, independent of any stored
            // value.
            return 20;
        }
        
        #endregion
        
        #region IMalProtocol Members

        /// <summary>
        /// Gets the Type of the protocol used for this abstraction of a XCPonFlexRay protocol
        /// </summary>
        public override string ProtocolTypeName
        {
            get
            {
                // A fixed name that identifies this protocol type; it does not depend on any
                // stored value.
                return "XCPonFlexRay";
            }
        }

        #endregion

        #region IXcpProtocolFlexRay

        /// <summary>
        /// Gets or sets FlexRay cluster id.
        /// </summary>
        public string ClusterId
        {
            get
            {
                // string.Empty is passed as the fallback, so a node without a stored cluster id
                // reports an empty string rather than null.
                return (string)this.GetValue(PARAMETER_CLUSTER_ID, string.Empty);
            }

            set
            {
                // Without this guard, every assignment of an unchanged value would write to the
                // store and fire a ConfiguredRtInit change.
                if (value == this.ClusterId)
                {
                    return;
                }

                // Stored through the recordable variant, like HeaderFormat, Nax, PacketAlignment
                // and T1. FibexFileName uses plain SetOrAddValue instead.
                this.SetOrAddRecordableValue(PARAMETER_CLUSTER_ID, value);
                // Every real change of the cluster id is reported as a ConfiguredRtInit
                // configuration action.
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the path to the fibex file for raw bus communication.
        /// </summary>
        public string FibexFileName
        {
            get
            {
                return (string)this.GetValue(PARAMETER_FIBEX_FILE_NAME, string.Empty);
            }

            set
            {
                if (value == this.FibexFileName)
                {
                    return;
                }

                // The node keeps the value exactly as given, even when the connector below gets a
                // path resolved against the ECU folder.
                this.SetOrAddValue(PARAMETER_FIBEX_FILE_NAME, value);

                // Takes the nearest ancestor of type MalConnectorFlexRay. Without one, only the
                // stored value and the change notification below take effect.
                var parentConnector = this.GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (parentConnector != null)
                {
                    // The connector first receives the value as given. It is replaced below only
                    // when that path does not exist as a file but does exist relative to the ECU's
                    // source path.
                    parentConnector.FibexFileConnected = value;
                    // Example: value "net.xml" with ecu.SourcePath "D:\ecu". "net.xml" is not
                    // found, "D:\ecu\net.xml" is, so the connector gets "D:\ecu\net.xml" while
                    // this node still stores "net.xml".
                    if (!File.Exists(value))
                    {
                        var ecu = this.GetAncestorWithType(typeof(Ecu)) as Ecu;
                        if (ecu != null)
                        {
                            string ecuPath = ecu.SourcePath;
                            // Without the separator, "D:\ecu" + "net.xml" would give
                            // "D:\ecunet.xml". A source path that already ends in a separator is
                            // used unchanged.
                            if (!ecuPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                            {
                                ecuPath += Path.DirectorySeparatorChar;
                            }

                            if (File.Exists(ecuPath + value))
                            {
                                parentConnector.FibexFileConnected = ecuPath + value;
                            }
                        }
                    }
                }

                // Fires for every real change of the value, whether or not a connector ancestor
                // was found or updated.
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the FlexRay header format
        /// </summary>
        public XcpOnFlexRayHeaderFormatType HeaderFormat
        {
            get
            {
                // The setter stores the enum as an int; unboxing that int directly to the enum
                // type works because the cast target is the enum itself.
                return (XcpOnFlexRayHeaderFormatType)this.GetValue(PARAMETER_HEADER_FORMAT, default(XcpOnFlexRayHeaderFormatType));
            }

            set
            {
                if (value == this.HeaderFormat)
                {
                    return;
                }

                // The enum is stored as its int value; the getter above converts it back.
                this.SetOrAddRecordableValue(PARAMETER_HEADER_FORMAT, (int)value);
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets MAX_RETRY_ON_NAK.
        /// </summary>
        public byte Nax
        {
            get
            {
                // When no value is stored, defaultNax (0) is returned. The setter stores a byte,
                // which matches this unboxing cast.
                return (byte)this.GetValue(PARAMETER_NAX, defaultNax);
            }

            set
            {
                if (value == this.Nax)
                {
                    return;
                }

                // The value is stored as a byte, so the getter's (byte) unboxing finds the type it
                // expects.
                this.SetOrAddRecordableValue(PARAMETER_NAX, value);
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the FlexRay packet alignment.
        /// </summary>
        public PacketAlignmentType PacketAlignment
        {
            get
            {
                // Same scheme as HeaderFormat: an int in the store, converted back to
                // PacketAlignmentType here.
                return (PacketAlignmentType)this.GetValue(PARAMETER_PACKET_ALIGNMENT, default(PacketAlignmentType));
            }

            set
            {
                if (value == this.PacketAlignment)
                {
                    return;
                }

                this.SetOrAddRecordableValue(PARAMETER_PACKET_ALIGNMENT, (int)value);
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets T1.
        /// </summary>
        public ushort T1
        {
            get
            {
                // Falls back to defaultT1 (0). The setter stores a ushort, which matches this
                // unboxing cast.
                return (ushort)this.GetValue(PARAMETER_T1, defaultT1);
            }

            set
            {
                if (value == this.T1)
                {
                    return;
                }

                this.SetOrAddRecordableValue(PARAMETER_T1, value);
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets the initial buffer id.
        /// This buffer ID will be addressed for the initial command SET_DAQ_LIST_MODE.
        /// In the case of fix allocation this identifier might differ in the different
        /// IPEmotion configurations.
        /// </summary>
        public IXcpProtocolFlexRayBuffer InitialCmdBuffer
        {
            get
            {
                // Returns null while no initial command buffer is stored. The MAL property
                // InitialCommandBuffer instead creates and stores one on first read.
                return (BufferXcpFlexRay)this.GetValue(PARAMETER_INITIAL_COMMAND_BUFFER);
            }
        }

        /// <summary>
        /// Gets the buffer through which the answer of the initial command SET_DAQ_LIST_MODE arrives.
        /// </summary>
        public IXcpProtocolFlexRayBuffer InitialCmdResponseOrErrorBuffer
        {
            get
            {
                // Returns null while no response buffer is stored.
                // InitialCommandResponseOrErrorBuffer is the variant that creates one on first
                // read.
                return (BufferXcpFlexRay)this.GetValue(PARAMETER_INITIAL_COMMAND_RESPONSE_BUFFER);
            }
        }

        /// <summary>
        /// Gets a list of all available buffers in the pool for every ecu.
        /// </summary>
        public IList<IXcpProtocolFlexRayBuffer> PoolBuffer
        {
            get
            {
                // A new list is built on every call, so adding to or removing from it does not
                // change the pool. Use AddPoolBuffer and RemovePoolBuffer for that.
                List<IXcpProtocolFlexRayBuffer> returnValue = new List<IXcpProtocolFlexRayBuffer>();

                PoolBufferXcpFlexRay poolBufferList = (PoolBufferXcpFlexRay)this.GetValue(PARAMETER_POOL_BUFFER);
                // With no pool container yet, callers get an empty list, never null, so they can
                // iterate without a check.
                if (poolBufferList == null)
                {
                    return returnValue;
                }

                // Elements come out in the order of the container's ChildList and are cast to
                // BufferXcpFlexRay.
                foreach (BufferXcpFlexRay poolBuffer in poolBufferList.ChildList)
                {
                    returnValue.Add(poolBuffer);
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Method sets the initial buffer.
        /// This buffer ID will be addressed for the initial command SET_DAQ_LIST_MODE.
        /// In the case of fix allocation this identifier might differ in the different
        /// IPEmotion configurations.
        /// </summary>
        /// <param name="bufferToSet">The buffer that should be set</param>
        public void SetInitialCmdBuffer(IXcpProtocolFlexRayBuffer bufferToSet)
        {
            // Unlike the property setters, this has no equality check and fires no
            // ConfiguredRtInit change; the given object is stored as passed.
            this.SetOrAddValue(PARAMETER_INITIAL_COMMAND_BUFFER, bufferToSet);
        }

        /// <summary>
        /// Method sets the buffer through which the answer of the initial command SET_DAQ_LIST_MODE arrives.
        /// </summary>
        /// <param name="bufferToSet">The buffer that should be set</param>
        public void SetInitialCmdResponseOrErrorBuffer(IXcpProtocolFlexRayBuffer bufferToSet)
        {
            // Same as SetInitialCmdBuffer but under the response key: no equality check and no
            // change notification.
            this.SetOrAddValue(PARAMETER_INITIAL_COMMAND_RESPONSE_BUFFER, bufferToSet);
        }

        /// <summary>
        /// Method adds a buffer in the pool for every ecu.
        /// </summary>
        /// <param name="bufferToAdd">The buffer that should be added</param>
        public void AddPoolBuffer(IXcpProtocolFlexRayBuffer bufferToAdd)
        {
            // The pool container is created on the first add and registered with AddValue; later
            // adds reuse the same container. AddNewBufferToPoolBufferList follows the same
            // pattern.
            PoolBufferXcpFlexRay poolBufferList = (PoolBufferXcpFlexRay)this.GetValue(PARAMETER_POOL_BUFFER);
            if (poolBufferList == null)
            {
                poolBufferList = new PoolBufferXcpFlexRay();
                this.AddValue(PARAMETER_POOL_BUFFER, poolBufferList);
            }

            poolBufferList.AddChild(bufferToAdd);
        }

        /// <summary>
        /// Method removes a buffer in the pool for every ecu.
        /// </summary>
        /// <param name="bufferToRemove">The buffer that should be removed</param>
        public void RemovePoolBuffer(IXcpProtocolFlexRayBuffer bufferToRemove)
        {
            // With no pool container there is nothing to remove, so the call is a no-op rather
            // than creating an empty container.
            PoolBufferXcpFlexRay poolBufferList = (PoolBufferXcpFlexRay)this.GetValue(PARAMETER_POOL_BUFFER);
            if (poolBufferList == null)
            {
                return;
            }

            poolBufferList.RemoveChild(bufferToRemove);
        }

        #endregion  IXcpProtocolFlexRay

        #region IMalProtocolXcpFlexRay

        /// <summary>
        /// Gets the initial buffer id.
        /// This buffer ID will be addressed for the initial command SET_DAQ_LIST_MODE.
        /// In the case of fix allocation this identifier might differ in the different
        /// IPEmotion configurations.
        /// </summary>
        public IMalBufferXcpFlexRay InitialCommandBuffer
        {
            get
            {
                // This MAL view never returns null. On the first read, or when the stored object
                // does not implement IMalBufferXcpFlexRay, an empty BufferXcpFlexRay is created
                // and stored. After that read, InitialCmdBuffer and EditPaste see that buffer too.
                var bufferXcpFlexRay = this.InitialCmdBuffer as IMalBufferXcpFlexRay;
                if (bufferXcpFlexRay == null)
                {
                    bufferXcpFlexRay = new BufferXcpFlexRay();
                    this.SetOrAddValue(PARAMETER_INITIAL_COMMAND_BUFFER, bufferXcpFlexRay);
                }

                return bufferXcpFlexRay;
            }
        }

        /// <summary>
        /// Gets the buffer through which the answer of the initial command SET_DAQ_LIST_MODE arrives.
        /// </summary>
        public IMalBufferXcpFlexRay InitialCommandResponseOrErrorBuffer
        {
            get
            {
                // Same create-on-read behaviour as InitialCommandBuffer, under the response buffer
                // key.
                var bufferXcpFlexRay = this.InitialCmdResponseOrErrorBuffer as IMalBufferXcpFlexRay;
                if (bufferXcpFlexRay == null)
                {
                    bufferXcpFlexRay = new BufferXcpFlexRay();
                    this.SetOrAddValue(PARAMETER_INITIAL_COMMAND_RESPONSE_BUFFER, bufferXcpFlexRay);
                }

                return bufferXcpFlexRay;
            }
        }

        /// <summary>
        /// Gets a list of all available buffers in the pool for every ecu.
        /// </summary>
        public IList<IMalBufferXcpFlexRay> PoolBufferList
        {
            get
            {
                // Built from PoolBuffer, so it is a new list on each call. An element that does
                // not implement IMalBufferXcpFlexRay ends up as a null entry because of the
                // as-cast.
                List<IMalBufferXcpFlexRay> returnValue = new List<IMalBufferXcpFlexRay>();
                
                foreach (var buffer in this.PoolBuffer)
                {
                    returnValue.Add(buffer as IMalBufferXcpFlexRay);
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Adds a new buffer and gets and returns an object
        /// where all properties of this buffer can be defined.
        /// </summary>
        /// <returns>The the new buffer object</returns>
        public IMalBufferXcpFlexRay AddNewBufferToPoolBufferList()
        {
            // Creates the pool container on first use, the same way AddPoolBuffer does, so calling
            // this on a fresh node works.
            PoolBufferXcpFlexRay poolBufferList = (PoolBufferXcpFlexRay)this.GetValue(PARAMETER_POOL_BUFFER);
            if (poolBufferList == null)
            {
                poolBufferList = new PoolBufferXcpFlexRay();
                this.AddValue(PARAMETER_POOL_BUFFER, poolBufferList);
            }

            // The buffer is attached to the pool before it is returned, so the caller fills its
            // properties in place and no separate add is needed.
            IMalBufferXcpFlexRay newBuffer = new BufferXcpFlexRay();
            poolBufferList.AddChild(newBuffer);

            return newBuffer;
        }

        #endregion  IMalProtocolXcpFlexRay

        #region ISynchronizableImporterObject Members

        /// <summary>
        /// Test whether a specific property can be edited
        /// by user interaction.
        /// </summary>
        /// <param name="propName">The name of the property</param>
        /// <returns>Yes: True; No: False</returns>
        public bool IsPropertyEditable(string propName)
        {
            // The search runs over the shared static property set built by GetPropertySet. Groups
            // and their properties are scanned in the order they were added, and the first name
            // match decides.
            IpeMotionNodePropertySet set = GetPropertySet();

            foreach (IpeMotionNodePropertyGroup group in set.GroupList)
            {
                foreach (IpeMotionNodeProperty prop in group.NodeList)
                {
                    // string.Equals is ordinal and case-sensitive, so "clusterid" does not match
                    // "ClusterId".
                    if (prop.Name.Equals(propName))
                    {
                        // A property counts as editable only when it is both visible and settable;
                        // a hidden but settable property returns false.
                        return !prop.Hidden && prop.Setable;
                    }
                }
            }

            // A name that matches no descriptor in any group counts as not editable.
            return false;
        }

        #endregion ISynchronizableImporterObject Members

        #region ScriptRecording

        /// <summary>
        /// Gets all known properties from a node with its
        /// script commands
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The map is built once, stored in a static field, and shared by every instance of
                // this class.
                if (commands == null)
                {
                    // Starts from a copy of the base class map, so inherited entries are kept.
                    // Dictionary.Add throws if the base map already holds one of the keys added
                    // below.
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add(PARAMETER_CLUSTER_ID, "GetInterface(\"IProtocolXCPonFlexRay\").ClusterId");
                    // The FIBEX file name gets an empty script command, while the other FlexRay
                    // keys map to an interface property expression.
                    commands.Add(PARAMETER_FIBEX_FILE_NAME, string.Empty);
                    commands.Add(PARAMETER_HEADER_FORMAT, "GetInterface(\"IProtocolXCPonFlexRay\").HeaderFormat");
                    commands.Add(PARAMETER_NAX, "GetInterface(\"IProtocolXCPonFlexRay\").Nax");
                    commands.Add(PARAMETER_PACKET_ALIGNMENT, "GetInterface(\"IProtocolXCPonFlexRay\").PacketAlignment");
                    commands.Add(PARAMETER_T1, "GetInterface(\"IProtocolXCPonFlexRay\").T1");
                }

                return commands;
            }
        }

        /// <summary>
        /// Gets the hierarchie of the node and its subnodes
        /// as a string in VBScript language. It's for scriptrecording.
        /// </summary>
        /// <returns>The hierarchie as VBScript code</returns>
        public override string HierarchieToScriptCode()
        {
            string returnValue = base.HierarchieToScriptCode();

            return returnValue;
        }
        
        /// <summary>
        /// Translates one object-related-command
        /// to specific language code
        /// </summary>
        /// <param name="command">The desired command</param>
        /// <param name="parameter">Parameters, which are needed for the command</param>
        /// <param name="hier">The hierarchie, which leads to the desired object</param>
        /// <returns>The VBScript code for this command</returns>
        protected override string CommandToVBScriptCode(
            string command, 
            object[] parameter, 
            string hier)
        {
            string returnValue = string.Empty;

            return returnValue;
        }

        #endregion ScriptRecording

        #region IMalNodeFactory Members

        /// <summary>
        /// Gets the property set for this node with all settable
        /// or gettable properties and commands. It's for MAL.
        /// </summary>
        /// <returns>A property set for this node with all its properties and methods</returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // The property set is created on the first call and cached in a static field, so later
            // calls on any instance return the same object.
            if (propertySetProtocolXcpOnFlexRay == null)
            {
                propertySetProtocolXcpOnFlexRay = new IpeMotionNodePropertySet("ProtocolXcpFlexRay");

                // General Group
                IpeMotionNodePropertyGroup group = new IpeMotionNodePropertyGroup(
                    Resources.GROUP_GENERAL,
                    Resources.GROUP_GENERAL);

                // IsPropertyEditable looks these descriptors up by their Name, so a name
                // registered here has to match the name callers pass in.
                group.AddNode(new IpeMotionNodeProperty(
                    "ProtocolTypeName",
                    Resources.PROPERTY_PROTOCOL_TYPE,
                    Resources.PROPERTY_PROTOCOL_TYPE));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "Version",
                    "VersionUi",
                    Resources.PROPERTY_VERSION,
                    Resources.PROPERTY_DECRIPTION_PROTOCOL_VERSION));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "TransportLayerVersion",
                    "TransportLayerVersionUi",
                    Resources.PROPERTY_TRANSPORT_LAYER_VERSION,
                    Resources.PROPERTY_DESCRIPTION_TRANSPORT_LAYER_VERSION));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "ByteOrder",
                    "ByteOrderUi",
                    Resources.PROPERTY_BYTE_ORDER,
                    Resources.PROPERTY_DESCRIPTION_BYTE_ORDER));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "SeedAndKey",
                    "SeedAndKey",
                    Resources.PROPERTY_SEED_AND_KEY,
                    Resources.PROPERTY_DESCRIPTION_SEED_AND_KEY));

                // Groups are added in the order General, ECU, FlexRay, which is also the order
                // IsPropertyEditable searches them.
                propertySetProtocolXcpOnFlexRay.AddGroup(group);

                // ECU Group
                group = new IpeMotionNodePropertyGroup(
                    Resources.GROUP_ECU,
                    Resources.GROUP_ECU);

                group.AddNode(new IpeMotionNodePropertySetable(
                    "AddressGranularity",
                    "AddressGranularity",
                    Resources.PROPERTY_ADDRESS_GRANULARITY,
                    Resources.PROPERTY_DESCRIPTION_ADDRESS_GRANULARITY));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "AddrExtensionType",
                    Resources.PROPERTY_ADDRESS_EXTENSION_TYPE,
                    Resources.PROPERTY_DESCRIPTION_ADDRESS_EXTENSION_TYPE));                

                group.AddNode(new IpeMotionNodeProperty(
                    "DaqConfigType", 
                    "DaqConfigType", 
                    Resources.PROPERTY_DAQ_CONFIG_TYPE, 
                    Resources.PROPERTY_DESCRIPTION_DAQ_CONFIG_TYPE));

	            group.AddNode(new IpeMotionNodePropertySetable(
                    "GranularityOdtEntrySizeDaq",
                    Resources.PROEPRTY_GRANULARITY_SIZE,
                    Resources.PROPERTY_DESCRIPTION_GRANULARITY_ODT_SIZE_DAQ));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "IdentificationFieldType",
                    "IdentificationFieldType",
                    Resources.PROPERTY_IDENTIFICATION_FIELD_TYPE,
                    Resources.PROPERTY_DESCRIPTION_IDENTIFICATION_FIELD_TYPE));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "InitSlave",
                    "InitSlave",
                    Resources.PROPERTY_INIT_SLAVE,
                    Resources.PROPERTY_DESCRIPTION_INIT_SLAVE,
                    ControlType.CheckBox,
                    true));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "SlaveInitData",
                    "SlaveInitDataUi",
                    Resources.PROPERTY_SLAVE_INIT_DATA,
                    Resources.PROPERTY_DESCRIPTION_SLAVE_INIT_DATA,
                    true));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "SlaveInitDataAddress",
                    "SlaveInitDataAddress",
                    Resources.PROPERTY_SLAVE_INIT_DATA_ADDRESS,
                    Resources.PROPERTY_DESCRIPTION_SLAVE_INIT_DATA_ADDRESS,
                    ControlType.Label,
                    true));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "SlaveInitDataAddressExtension",
                    "SlaveInitDataAdrExtension",
                    Resources.PROPERTY_SLAVE_INIT_DATA_ADDRESS_EXTENSION,
                    Resources.PROPERTY_DESCRIPTION_SLAVE_INIT_DATA_ADDRESS_EXTENSION,
                    ControlType.Label,
                    true));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "MaxCto",
                    "MaxCto",
                    Resources.PROPERTY_MAX_CTO,
                    Resources.PROPERTY_DESCRIPTION_MAX_CTO));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "MaxDaq",
                    "MaxDaq", 
                    Resources.PROPERTY_MAX_DAQ, 
                    Resources.PROPERTY_DESCRIPTION_MAX_DAQ));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "MaxDto",
                    "MaxDto",
                    Resources.PROPERTY_MAX_DTO,
                    Resources.PROPERTY_DESCRIPTION_MAX_DTO));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "MaxEventChannel",
                    "MaxEventChannel",
                    Resources.PROPERTY_MAX_EVENT_CHANNEL,
                    Resources.PROPERTY_DESCRIPTION_MAX_EVENT_CHANNEL));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "MaxOdtEntrySizeDaq",
                    "MaxOdtEntrySizeDaq",
                    Resources.PROPERTY_MAX_ODT_ENTRY_SIZE_DAQ,
                    Resources.PROPERTY_DESCRIPTION_MAX_ODT_ENTRY_SIZE_DAQ));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "MinDaq", 
                    "MinDaq", 
                    Resources.PROPERTY_MIN_DAQ,
                    Resources.PROPERTY_DESCRIPTION_MIN_DAQ));
                
                group.AddNode(new IpeMotionNodePropertySetable(
                    "OptimizationType",
                    "OptimizationType",
                    Resources.PROPERTY_OPTIMIZATION_TYPE,
                    Resources.PROPERTY_DESCRIPTION_OPTIMIZATION_TYPE));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "OptionalCommandList",
                    "OptionalCmdListUi",
                    Resources.PROPERTY_OPTIONAL_COMMAND_LIST,
                    Resources.PROPERTY_DESCRIPTION_OPTIONAL_COMMAND_LIST));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "OverloadIndicationType",
                    Resources.PROPERTY_OVERLOAD_INDICATION_TYPE,
                    Resources.PROPERTY_DESCRIPTION_OVERLOAD_INDICATION_TYPE));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "PidOffSupported",
                    "PidOffSupported",
                    Resources.PROPERTY_PID_OFF_SUPPORTED,
                    Resources.PROPERTY_DESCRIPTION_PID_OFF_SUPPORTED,
                    ControlType.CheckBox));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "PrescalerSupported",
                    "PrescalerSupported",
                    Resources.PROPERTY_PRESCALER_SUPPORTED,
                    Resources.PROPERTY_DESCRIPTION_PRESCALER_SUPPORTED,
                    ControlType.CheckBox));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "ResumeOnSupported",
                    "ResumeOnSupported",
                    Resources.PROPERTY_RESUME_ON_SUPPORTED,
                    Resources.PROPERTY_DESCRIPTION_RESUME_ON_SUPPORTED,
                    ControlType.CheckBox));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "CommandTimeout",
                    "CmdTimeout",
                    Resources.PROPERTY_COMMAND_TIMEOUT,
                    Resources.PROPERTY_DESCRIPTION_COMMAND_TIMEOUT));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "WaitTimeAfterError",
                    "WaitTimeAfterError",
                    Resources.PROPERTY_WAIT_TIME_AFTER_ERROR,
                    Resources.PROPERTY_DESCRIPTION_WAIT_TIME_AFTER_ERROR));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "TimeStampSize",
                    "TimeStampSize",
                    Resources.PROPERTY_TIME_STAMP_SIZE,
                    Resources.PROPERTY_DESCRIPTION_TIME_STAMP_SIZE));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "TimeStampResolution",
                    "TimeStampResolution",
                    Resources.PROPERTY_TIME_STAMP_RESOLUTION,
                    Resources.PROPERTY_DESCRIPTION_TIME_STAMP_RESOLUTION));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "TimeStampTicks",
                    "TimeStampTicks",
                    Resources.PROPERTY_TIME_STAMP_TICKS,
                    Resources.PROPERTY_DESCRIPTION_TIME_STAMP_TICKS));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "TimeStampFixed",
                    "TimeStampFixed",
                    Resources.PROPERTY_TIME_STAMP_FIXED,
                    Resources.PROPERTY_DESCRIPTION_TIME_STAMP_FIXED,
                    ControlType.CheckBox));

                // Closes the ECU group; the FlexRay-specific entries follow in their own group.
                propertySetProtocolXcpOnFlexRay.AddGroup(group);

                // FlexRay Group
                group = new IpeMotionNodePropertyGroup(
                    Resources.GROUP_FLEXRAY,
                    Resources.GROUP_FLEXRAY);

                // The names in this group match the public properties of this class and the keys
                // that KnownProperties maps to script commands.
                group.AddNode(new IpeMotionNodePropertySetable(
                    "ClusterId",
                    "ClusterId",
                    Resources.PROPERTY_CLUSTER_ID, 
                    Resources.PROPERTY_DESCRIPTION_CLUSTER_ID));

                // FibexFileName is the only entry in the FlexRay group registered with the plain
                // IpeMotionNodeProperty type rather than IpeMotionNodePropertySetable.
                group.AddNode(new IpeMotionNodeProperty(
                    "FibexFileName",
                    "FibexFileName",
                    Resources.PROPERTY_FIBEX_FILE_NAME,
                    Resources.PROPERTY_DESCRIPTION_FIBEX_FILE_NAME));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "HeaderFormat",
                    "HeaderFormat",
                    Resources.PROPERTY_HEADER_FORMAT,
                    Resources.PROPERTY_DESCRIPTION_HEADER_FORMAT));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "Nax",
                    "Nax",
                    Resources.PROPERTY_NAX,
                    Resources.PROPERTY_DESCRIPTION_NAX));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "PacketAlignment",
                    "PacketAlignment",
                    Resources.PROPERTY_PACKET_ALIGNMENT,
                    Resources.PROPERTY_DESCRIPTION_PACKET_ALIGNMENT));

                group.AddNode(new IpeMotionNodePropertySetable(
                    "T1",
                    "T1",
                    Resources.PROPERTY_T1, 
                    Resources.PROPERTY_DESCRIPTION_T1));

                propertySetProtocolXcpOnFlexRay.AddGroup(group);

                // Init runs once, after every group has been added; the finished set is then
                // returned from the cache on every call.
                propertySetProtocolXcpOnFlexRay.Init();
            }

            return propertySetProtocolXcpOnFlexRay;
        }

        #endregion IMalNodeFactory Members

        #region private Consts

        /// <summary>
        /// These keys address the node's value store and are reused as the KnownProperties keys.
        /// Renaming one makes values stored under the old key unreachable through these properties.
        /// </summary>
        private const string PARAMETER_CLUSTER_ID = "clusterId";
        private const string PARAMETER_FIBEX_FILE_NAME = "fibexFileName";
        private const string PARAMETER_HEADER_FORMAT = "headerFormat";
        private const string PARAMETER_NAX = "nax";
        private const string PARAMETER_PACKET_ALIGNMENT = "packetAlignment";
        private const string PARAMETER_T1 = "t1";
        private const string PARAMETER_INITIAL_COMMAND_BUFFER = "initialCommandBuffer";
        private const string PARAMETER_INITIAL_COMMAND_RESPONSE_BUFFER = "initialCommandResponseBuffer";
        private const string PARAMETER_POOL_BUFFER = "poolBuffer";

        /// <summary>
        /// These fallbacks are returned while no value for Nax or T1 is stored; their types match
        /// the byte and ushort casts in the getters.
        /// </summary>
        private const byte defaultNax = 0;
        private const ushort defaultT1 = 0;
        
        /// <summary>
        /// Both caches are static and built on first access, so all instances share one command map
        /// and one property set.
        /// </summary>
        private static Dictionary<string, string> commands = null;
        private static IpeMotionNodePropertySet propertySetProtocolXcpOnFlexRay = null;
        
        #endregion private Consts
   }
}
