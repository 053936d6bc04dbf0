/*
 * Represents one FlexRay bus protocol as a node in the acquisition configuration tree. It owns
 * FrameFlexRay children and keeps a large set of FlexRay parameters in its key-value storage.
 * Frames enter through AddFrame and leave through RemoveFrame or DeleteChildNode, and the two
 * frame list properties return filtered snapshots of the children. Each parameter getter reads a
 * named key with a fixed fallback default. Each setter first forwards the value to the nearest
 * MalConnectorFlexRay ancestor, then stores it and raises a Configured change only when it differs
 * from what the getter currently returns. Deleting a child while this protocol sits under an Ecu
 * with at most one child removes the whole protocol node instead.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// A node for grouping FRAMES for one protocol (bus).
    /// </summary>
    public class ProtocolFlexRay : Protocol, IFlexRayProtocol
    {
        #region Conctructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolFlexRay"/> class.
        /// </summary>
        public ProtocolFlexRay()
            : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolFlexRay"/> class.
        /// </summary>
        /// <param name="idServer">The server that provides the IDs.</param>
        public ProtocolFlexRay(IDServer idServer)
            : base(idServer) { }

        #endregion

        #region Methods

        /// <summary>
        /// Called for deleting child nodes.
        /// In this case this node is deleted if it does not contains frames and the parent is a ECU.
        /// </summary>
        /// <param name="node">The node to delete.</param>
        /// <param name="checkCanDelete">wether or not to check if the node can be deleted</param>
        public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
        {
            // When this protocol sits directly under an Ecu and holds at most one child, the
            // request becomes deleting this whole protocol from the Ecu rather than just the given
            // node, so no empty protocol is left behind. Example: with one frame left, Count is 1
            // and the Ecu removes this node; with two frames, Count is 2 and only the requested
            // frame is deleted through the base class. The Ecu branch uses neither the node
            // argument nor checkCanDelete.
            if (Parent is Ecu && childList.Count <= 1)
            {
                ((Ecu)Parent).DeleteChildNode(this);
            }
            else
            {
                // Every other case goes to the base Protocol deletion with the caller's
                // checkCanDelete flag passed on. That includes a parent that is not an Ecu, even
                // when the child list is empty.
                base.DeleteChildNode(node, checkCanDelete);
            }
        }

        /// <summary>
        /// Adds a child frame to this protocol.
        /// </summary>
        /// <param name="frame">The frame to add.</param>
        public void AddFrame(IFlexRayFrame frame)
        {
            // Parent is set before InitAfterCreation runs, so initialization sees the frame
            // already attached to this protocol. Both casts require a FrameFlexRay. Any other
            // IFlexRayFrame implementation throws InvalidCastException at the first cast, after
            // Parent has already been assigned.
            frame.Parent = this;
            ((FrameFlexRay)frame).InitAfterCreation();
            // The frame is already in the child list when the Created notification is raised,
            // because AddChild runs first.
            AddChild(frame);
            ((FrameFlexRay)frame).FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// Removes a frame from this protocol.
        /// </summary>
        /// <param name="frame">The frame to remove.</param>
        public void RemoveFrame(IFlexRayFrame frame)
        {
            ((FrameFlexRay)frame).PrepareRemove();
            // PrepareRemove runs on the frame while it is still a child, and only then is the
            // frame detached. The cast means the argument must be a FrameFlexRay. Unlike
            // DeleteChildNode, this path never removes the protocol itself, even when the last
            // frame goes.
            this.RemoveChild(frame);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a list of frames contained in this protocol.
        /// </summary>
        public List<IMalFrameFlexRay> FrameFlexRayList
        {
            get
            {
                // A fresh list is built on every read. Adding to or clearing the returned list
                // does not change this protocol's children, and each read allocates a new list.
                List<IMalFrameFlexRay> tempList = new List<IMalFrameFlexRay>();
                foreach (AcquisitionNode node in this.childList)
                {
                    // Children of other types are skipped, so only FrameFlexRay instances are
                    // collected, in child-list order.
                    if (node is FrameFlexRay)
                    {
                        tempList.Add(node as IMalFrameFlexRay);
                    }
                }
                // An empty child list, or one with no FrameFlexRay children, gives an empty list
                // rather than null.
                return tempList;
            }
        }

        /// <summary>
        /// Gets a list of frames contained in this protocol.
        /// </summary>
        public ArrayList FrameList
        {
            get
            {
                // Uses the same filter as FrameFlexRayList but returns a non-generic ArrayList of
                // FrameFlexRay objects. It is again a new copy on every read.
                ArrayList tempList = new ArrayList();
                foreach (AcquisitionNode node in this.childList)
                {
                    if (node is FrameFlexRay)
                    {
                        tempList.Add(node as FrameFlexRay);
                    }
                }
                return tempList;
            }
        }

        /// <summary>
        /// Returns the Acquisition Node Type of this Object.
        /// </summary>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            // A fixed type tag that identifies this node as a FlexRay protocol, independent of any
            // stored value.
            get { return AcquisitionNodeType.NODE_TYPE_MAL_PROTOCOL_FLEXRAY; }
        }

        /// <summary>
        /// Position of the configuration in LIP Dialog
        /// </summary>
        public override int ShownInSetupTree()
        {
            // Returns the same fixed position for every instance; it does not depend on the frames
            // or parameters held here.
            return 22;
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort AcceptedStartupRange
        {
            get
            {
                // Reads the acceptedStartupRange key and falls back to 212 when nothing is stored.
                // The default literal is cast to ushort so the fallback already has the property's
                // own type.
                return (ushort)GetValue("acceptedStartupRange", (ushort)212);
            }

            set
            {
                // Every parameter setter below follows the same steps. It looks up the nearest
                // MalConnectorFlexRay ancestor and pushes the value to it, then compares and
                // stores locally. When the lookup yields null, the connector step is skipped and
                // only local storage is affected.
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.AcceptedStartupRange = value;
                }

                // The connector has already received the value at this point, so it is updated
                // even when the local value does not change. The comparison uses the getter, which
                // returns the default for a missing key. On a fresh node, setting 212 stores
                // nothing and fires no event, whereas setting 200 adds the key with 200.
                if (value == AcceptedStartupRange)
                {
                    return;
                }

                SetOrAddValue("acceptedStartupRange", value);

                // Configured is raised only after the new value is stored, so a handler that reads
                // AcceptedStartupRange sees the new value.
                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte ActionPointOffset
        {
            get
            {
                // Byte parameter with a fallback of 32 when the actionPointOffset key is absent.
                return (byte)GetValue("actionPointOffset", (byte)32);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.ActionPointOffset = value;
                }

                // Example: with 40 stored, assigning 40 returns here with no event, while
                // assigning 41 replaces the value and raises Configured. The connector received
                // the value in both cases.
                if (value == ActionPointOffset)
                {
                    return;
                }

                SetOrAddValue("actionPointOffset", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public bool AllowHaltDueToClock
        {
            get
            {
                // Boolean parameter that reads as true until something is stored, so a fresh node
                // reports true.
                return (bool)GetValue("allowHaltDueToClock", true);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.AllowHaltDueToClock = value;
                }

                // Setting true on a fresh node matches the default and leaves the key absent.
                // Setting false creates the key and fires Configured. A later assignment of true
                // then differs from the stored false, so it is written and fires again.
                if (value == AllowHaltDueToClock)
                {
                    return;
                }

                SetOrAddValue("allowHaltDueToClock", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte AllowPassiveToActive
        {
            get
            {
                // The fallback is zero, so assigning 0 to a node without this key neither stores
                // nor notifies, although the connector still receives the 0.
                return (byte)GetValue("allowPassiveToActive", (byte)0);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.AllowPassiveToActive = value;
                }

                if (value == AllowPassiveToActive)
                {
                    return;
                }

                SetOrAddValue("allowPassiveToActive", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte CasRxLowMax
        {
            get
            {
                // Byte parameter under casRxLowMax with a fallback of zero. No range check is made
                // here, so any byte from 0 to 255 is accepted.
                return (byte)GetValue("casRxLowMax", (byte)0);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.CasRxLowMax = value;
                }

                if (value == CasRxLowMax)
                {
                    return;
                }

                SetOrAddValue("casRxLowMax", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// ChannelRef
        /// </summary>
        public FlexRayChannelRef ChannelRef
        {
            get
            {
                // Enum parameter that defaults to FlexRayChannelRef.ChannelAB when the channelRef
                // key is missing. The stored value is cast back to FlexRayChannelRef.
                return (FlexRayChannelRef)GetValue("channelRef", FlexRayChannelRef.ChannelAB);
            }
            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.ChannelRef = value;
                }

                // Enum values compare by their underlying value. Reassigning ChannelAB on a fresh
                // node is therefore a no-op locally, while the connector still receives ChannelAB.
                if (value == ChannelRef)
                {
                    return;
                }

                SetOrAddValue("channelRef", value);
                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte ClusterDriftDamping
        {
            get
            {
                // Byte parameter stored under clusterDriftDamping, with a default of zero.
                return (byte)GetValue("clusterDriftDamping", (byte)0);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.ClusterDriftDamping = value;
                }

                // Example: with the default 0 in effect, assigning 2 makes the key hold 2 and
                // raises Configured. Assigning 2 again then returns here.
                if (value == ClusterDriftDamping)
                {
                    return;
                }

                SetOrAddValue("clusterDriftDamping", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte ColdStartAttempts
        {
            get
            {
                // Falls back to 16 when the key is absent.
                return (byte)GetValue("coldStartAttempts", (byte)16);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.ColdStartAttempts = value;
                }

                // On a node with nothing stored, 16 matches the default and is dropped locally. A
                // value of 17 is written under coldStartAttempts and fires Configured.
                if (value == ColdStartAttempts)
                {
                    return;
                }

                SetOrAddValue("coldStartAttempts", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }
        
        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public double Cycle
        {
            get
            {
                // Stored as a double with a fallback of 8192, while the connector side takes a
                // ushort.
                return (double)GetValue("cycle", 8192d);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    // The cast to ushort drops the fractional part before the connector sees it.
                    // For example, 8192.7 reaches the connector as 8192 while this node stores
                    // 8192.7. Only whole numbers from 0 to 65535 fit a ushort unchanged.
                    connector.Cycle = (ushort)value;
                }

                // The comparison uses the full double. So 8192.5 differs from the default 8192 and
                // is stored and reported, even though the connector received the same ushort it
                // would get for 8192.
                if (value == Cycle)
                {
                    return;
                }

                SetOrAddValue("cycle", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte DecodingCorrection
        {
            get
            {
                // Byte parameter with a fallback of 28 under decodingCorrection.
                return (byte)GetValue("decodingCorrection", (byte)28);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.DecodingCorrection = value;
                }

                // When the new value equals the current one, stored or default, the setter ends
                // here. This happens after the connector update and before any storage write.
                if (value == DecodingCorrection)
                {
                    return;
                }

                SetOrAddValue("decodingCorrection", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte DelayCompensationA
        {
            get
            {
                // Channel A value with a fallback of 1. It is stored under its own key, separate
                // from DelayCompensationB, so setting one never changes the other.
                return (byte)GetValue("delayCompensationA", (byte)1);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.DelayCompensationA = value;
                }

                if (value == DelayCompensationA)
                {
                    return;
                }

                SetOrAddValue("delayCompensationA", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte DelayCompensationB
        {
            get
            {
                // Channel B counterpart with the same fallback of 1; the two keys differ only in
                // their final letter.
                return (byte)GetValue("delayCompensationB", (byte)1);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.DelayCompensationB = value;
                }

                // Example: on a fresh node, setting 1 is ignored locally, while setting 3 stores 3
                // and raises Configured.
                if (value == DelayCompensationB)
                {
                    return;
                }

                SetOrAddValue("delayCompensationB", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte DynamicSlotIdlePhase
        {
            get
            {
                // Byte parameter under dynamicSlotIdlePhase, with a default of zero.
                return (byte)GetValue("dynamicSlotIdlePhase", (byte)0);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.DynamicSlotIdlePhase = value;
                }

                // On a fresh node, an assignment of 0 reaches the connector but leaves this node's
                // storage without the key.
                if (value == DynamicSlotIdlePhase)
                {
                    return;
                }

                SetOrAddValue("dynamicSlotIdlePhase", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte ExternOffsetCorrection
        {
            get
            {
                // Byte parameter with a default of zero. Setting a nonzero value such as 5 on a
                // fresh node stores it under externOffsetCorrection and raises Configured.
                return (byte)GetValue("externOffsetCorrection", (byte)0);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.ExternOffsetCorrection = value;
                }

                if (value == ExternOffsetCorrection)
                {
                    return;
                }

                SetOrAddValue("externOffsetCorrection", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte ExternRateCorrection
        {
            get
            {
                // Byte parameter with a default of zero, kept under its own externRateCorrection
                // key and independent of ExternOffsetCorrection.
                return (byte)GetValue("externRateCorrection", (byte)0);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.ExternRateCorrection = value;
                }

                if (value == ExternRateCorrection)
                {
                    return;
                }

                SetOrAddValue("externRateCorrection", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort KeySlotId
        {
            get
            {
                // Ushort parameter that falls back to 1, so a node without the key reports 1
                // rather than 0.
                return (ushort)GetValue("keySlotId", (ushort)1);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.KeySlotId = value;
                }

                // Example: assigning 1 on a fresh node returns here. Assigning 0 differs from the
                // default 1, so it is stored and reported.
                if (value == KeySlotId)
                {
                    return;
                }

                SetOrAddValue("keySlotId", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort KeySlotUsage
        {
            get
            {
                // Ushort parameter with a fallback of zero under keySlotUsage.
                return (ushort)GetValue("keySlotUsage", (ushort)0);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.KeySlotUsage = value;
                }

                if (value == KeySlotUsage)
                {
                    return;
                }

                SetOrAddValue("keySlotUsage", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public bool KeySlotUsedForStartup
        {
            get
            {
                // Reads as false until a value is stored. On a fresh node, only assigning true
                // writes the key and fires Configured.
                return (bool)GetValue("keySlotUsedForStartup", false);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.KeySlotUsedForStartup = value;
                }

                if (value == KeySlotUsedForStartup)
                {
                    return;
                }

                SetOrAddValue("keySlotUsedForStartup", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public bool KeySlotUsedForSync
        {
            get
            {
                // Independent boolean under keySlotUsedForSync with a fallback of false. Changing
                // KeySlotUsedForStartup does not affect it.
                return (bool)GetValue("keySlotUsedForSync", false);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.KeySlotUsedForSync = value;
                }

                if (value == KeySlotUsedForSync)
                {
                    return;
                }

                SetOrAddValue("keySlotUsedForSync", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort LatestTx
        {
            get
            {
                // Ushort parameter with a fallback of 249.
                return (ushort)GetValue("latestTx", (ushort)249);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.LatestTx = value;
                }

                // Example: with 300 stored, the new value 249 differs, so 249 is written
                // explicitly even though it equals the fallback. This setter never removes a key
                // once it has been added.
                if (value == LatestTx)
                {
                    return;
                }

                SetOrAddValue("latestTx", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte ListenNoise
        {
            get
            {
                // Byte parameter with a fallback of 8 under listenNoise.
                return (byte)GetValue("listenNoise", (byte)8);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.ListenNoise = value;
                }

                if (value == ListenNoise)
                {
                    return;
                }

                SetOrAddValue("listenNoise", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public uint ListenTimeout
        {
            get
            {
                // Unsigned 32-bit parameter with a fallback of 401202. The u suffix makes the
                // default a uint, matching the getter's cast.
                return (uint)GetValue("listenTimeout", 401202u);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.ListenTimeout = value;
                }

                if (value == ListenTimeout)
                {
                    return;
                }

                SetOrAddValue("listenTimeout", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte MacroInitialOffsetA
        {
            get
            {
                // Channel A offset with a fallback of 2. Its key is separate from the B channel
                // and from the micro offsets.
                return (byte)GetValue("macroInitialOffsetA", (byte)2);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MacroInitialOffsetA = value;
                }

                if (value == MacroInitialOffsetA)
                {
                    return;
                }

                SetOrAddValue("macroInitialOffsetA", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte MacroInitialOffsetB
        {
            get
            {
                // Channel B counterpart, also defaulting to 2.
                return (byte)GetValue("macroInitialOffsetB", (byte)2);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MacroInitialOffsetB = value;
                }

                if (value == MacroInitialOffsetB)
                {
                    return;
                }

                SetOrAddValue("macroInitialOffsetB", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte MicroInitialOffsetA
        {
            get
            {
                // Byte for channel A with a default of zero.
                return (byte)GetValue("microInitialOffsetA", (byte)0);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MicroInitialOffsetA = value;
                }

                if (value == MicroInitialOffsetA)
                {
                    return;
                }

                SetOrAddValue("microInitialOffsetA", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte MicroInitialOffsetB
        {
            get
            {
                // Byte for channel B with a default of zero; it and MicroInitialOffsetA can hold
                // different values.
                return (byte)GetValue("microInitialOffsetB", (byte)0);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MicroInitialOffsetB = value;
                }

                if (value == MicroInitialOffsetB)
                {
                    return;
                }

                SetOrAddValue("microInitialOffsetB", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort MacroPerCycle
        {
            get
            {
                // Ushort parameter with a fallback of 8000 under macroPerCycle.
                return (ushort)GetValue("macroPerCycle", (ushort)8000);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MacroPerCycle = value;
                }

                // MacroPerCycle is not checked against Cycle, Macrotick or any other parameter;
                // each property is compared, stored and reported on its own.
                if (value == MacroPerCycle)
                {
                    return;
                }

                SetOrAddValue("macroPerCycle", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public double Macrotick
        {
            get
            {
                // Double parameter with a fallback of 1.0.
                return (double)GetValue("macrotick", 1d);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    // The double is passed to the connector unchanged, unlike Cycle, which narrows
                    // to ushort.
                    connector.Macrotick = value;
                }

                // Doubles are compared exactly, so 1.0000001 counts as a change from the default 1
                // and is stored and reported.
                if (value == Macrotick)
                {
                    return;
                }

                SetOrAddValue("macrotick", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort MaxDrift
        {
            get
            {
                // Ushort parameter with a fallback of 32 under maxDrift.
                return (ushort)GetValue("maxDrift", (ushort)32);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MaxDrift = value;
                }

                if (value == MaxDrift)
                {
                    return;
                }

                SetOrAddValue("maxDrift", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public double MaxInitializationError
        {
            get
            {
                // Double parameter with a fallback of 0.0.
                return (double)GetValue("maxInitializationError", 0d);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MaxInitializationError = value;
                }

                // Negative zero compares equal to zero. So assigning -0.0 on a fresh node is
                // dropped locally, while 0.5 differs and is stored.
                if (value == MaxInitializationError)
                {
                    return;
                }

                SetOrAddValue("maxInitializationError", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }
        
        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte MaxPayloadLengthDynamic
        {
            get
            {
                // Byte parameter with a fallback of 127.
                return (byte)GetValue("maxPayloadLengthDynamic", (byte)127);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MaxPayloadLengthDynamic = value;
                }

                if (value == MaxPayloadLengthDynamic)
                {
                    return;
                }

                SetOrAddValue("maxPayloadLengthDynamic", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte MaxWithoutClockCorrectionFatal
        {
            get
            {
                // Byte parameter with a fallback of 1 under maxWithoutClockCorrectionFatal.
                return (byte)GetValue("maxWithoutClockCorrectionFatal", (byte)1);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MaxWithoutClockCorrectionFatal = value;
                }

                if (value == MaxWithoutClockCorrectionFatal)
                {
                    return;
                }

                SetOrAddValue("maxWithoutClockCorrectionFatal", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte MaxWithoutClockCorrectionPassive
        {
            get
            {
                // Passive counterpart with the same fallback of 1 but its own key, so the two can
                // be set to different values.
                return (byte)GetValue("maxWithoutClockCorrectionPassive", (byte)1);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MaxWithoutClockCorrectionPassive = value;
                }

                if (value == MaxWithoutClockCorrectionPassive)
                {
                    return;
                }

                SetOrAddValue("maxWithoutClockCorrectionPassive", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }
        
        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public uint MicroPerCycle
        {
            get
            {
                // Uint parameter with a fallback of 6400. The u suffix keeps the default the same
                // type as the getter's cast.
                return (uint)GetValue("microPerCycle", 6400u);
            }

            set
            {
                // The uint is passed on unchanged, unlike Cycle, which narrows its double before
                // the connector sees it.
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MicroPerCycle = value;
                }

                // Example: with the default 6400 in effect, assigning 3200 makes the key hold 3200
                // and fires Configured. Assigning 3200 again is then a no-op here.
                if (value == MicroPerCycle)
                {
                    return;
                }

                SetOrAddValue("microPerCycle", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public double MicroPerMacroNom
        {
            get
            {
                // Double parameter with a fallback of 20.0.
                return (double)GetValue("microPerMacroNom", 20d);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MicroPerMacroNom = value;
                }

                if (value == MicroPerMacroNom)
                {
                    return;
                }

                SetOrAddValue("microPerMacroNom", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public double Microtick
        {
            get
            {
                // Double parameter with a fallback of 0.0125, the same as SampleClockPeriod, but
                // stored under its own microtick key.
                return (double)GetValue("microtick", 0.0125);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.Microtick = value;
                }

                // Assigning the literal 0.0125 yields the same double as the fallback literal, so
                // it counts as unchanged. A value computed by arithmetic may differ in the last
                // bit and then be stored.
                if (value == Microtick)
                {
                    return;
                }

                SetOrAddValue("microtick", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte Minislot
        {
            get
            {
                // Byte parameter with a fallback of 16 under minislot.
                return (byte)GetValue("minislot", (byte)16);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.Minislot = value;
                }

                if (value == Minislot)
                {
                    return;
                }

                SetOrAddValue("minislot", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte MinislotActionPointOffset
        {
            get
            {
                // Fallback of 2, independent of ActionPointOffset, which falls back to 32.
                return (byte)GetValue("minislotActionPointOffset", (byte)2);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.MinislotActionPointOffset = value;
                }

                if (value == MinislotActionPointOffset)
                {
                    return;
                }

                SetOrAddValue("minislotActionPointOffset", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }
        
        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte NetworkManagementVectorLength
        {
            get
            {
                // Byte parameter with a default of zero under networkManagementVectorLength.
                return (byte)GetValue("networkManagementVectorLength", (byte)0);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.NetworkManagementVectorLength = value;
                }

                if (value == NetworkManagementVectorLength)
                {
                    return;
                }

                SetOrAddValue("networkManagementVectorLength", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort Nit
        {
            get
            {
                // Ushort parameter with a fallback of 256 under nit.
                return (ushort)GetValue("nit", (ushort)256);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.Nit = value;
                }

                if (value == Nit)
                {
                    return;
                }

                SetOrAddValue("nit", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort NumberOfMinislots
        {
            get
            {
                // Ushort parameter with a fallback of 4096.
                return (ushort)GetValue("numberOfMinislots", (ushort)4096);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.NumberOfMinislots = value;
                }

                if (value == NumberOfMinislots)
                {
                    return;
                }

                SetOrAddValue("numberOfMinislots", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort NumberOfStaticSlots
        {
            get
            {
                // Ushort parameter with a fallback of 512, the same as StaticSlot; the two are
                // stored under different keys.
                return (ushort)GetValue("numberOfStaticSlots", (ushort)512);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.NumberOfStaticSlots = value;
                }

                if (value == NumberOfStaticSlots)
                {
                    return;
                }

                SetOrAddValue("numberOfStaticSlots", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort OffsetCorrectionOut
        {
            get
            {
                // Ushort parameter with a fallback of 8192.
                return (ushort)GetValue("offsetCorrectionOut", (ushort)8192);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.OffsetCorrectionOut = value;
                }

                if (value == OffsetCorrectionOut)
                {
                    return;
                }

                SetOrAddValue("offsetCorrectionOut", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort OffsetCorrectionStart
        {
            get
            {
                // Ushort parameter with the same fallback of 8192 as OffsetCorrectionOut, but
                // under the offsetCorrectionStart key.
                return (ushort)GetValue("offsetCorrectionStart", (ushort)8192);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.OffsetCorrectionStart = value;
                }

                if (value == OffsetCorrectionStart)
                {
                    return;
                }

                SetOrAddValue("offsetCorrectionStart", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }
        
        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte PayloadLengthStatic
        {
            get
            {
                // Byte parameter with a fallback of 64.
                return (byte)GetValue("payloadLengthStatic", (byte)64);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.PayloadLengthStatic = value;
                }

                if (value == PayloadLengthStatic)
                {
                    return;
                }

                SetOrAddValue("payloadLengthStatic", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort RateCorrectionOut
        {
            get
            {
                // Ushort parameter with a fallback of 2.
                return (ushort)GetValue("rateCorrectionOut", (ushort)2);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.RateCorrectionOut = value;
                }

                if (value == RateCorrectionOut)
                {
                    return;
                }

                SetOrAddValue("rateCorrectionOut", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public double SampleClockPeriod
        {
            get
            {
                // Double with a fallback of 0.0125 under sampleClockPeriod. It is not derived from
                // Microtick, even though both fall back to the same number.
                return (double)GetValue("sampleClockPeriod", 0.0125);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.SampleClockPeriod = value;
                }

                if (value == SampleClockPeriod)
                {
                    return;
                }

                SetOrAddValue("sampleClockPeriod", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte SamplesPerMicrotick
        {
            get
            {
                // Byte parameter with a fallback of 2.
                return (byte)GetValue("samplesPerMicrotick", (byte)2);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.SamplesPerMicrotick = value;
                }

                if (value == SamplesPerMicrotick)
                {
                    return;
                }

                SetOrAddValue("samplesPerMicrotick", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public bool SingleSlotEnabled
        {
            get
            {
                // Boolean with a fallback of false.
                return (bool)GetValue("singleSlotEnabled", false);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.SingleSlotEnabled = value;
                }

                // Setting true and then false writes twice and fires Configured twice. The second
                // write keeps the key holding false rather than removing it.
                if (value == SingleSlotEnabled)
                {
                    return;
                }

                SetOrAddValue("singleSlotEnabled", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort StaticSlot
        {
            get
            {
                // Ushort with a fallback of 512, under a key separate from NumberOfStaticSlots.
                return (ushort)GetValue("staticSlot", (ushort)512);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.StaticSlot = value;
                }

                if (value == StaticSlot)
                {
                    return;
                }

                SetOrAddValue("staticSlot", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte SymbolWindow
        {
            get
            {
                // Byte with a fallback of 1.
                return (byte)GetValue("symbolWindow", (byte)1);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.SymbolWindow = value;
                }

                if (value == SymbolWindow)
                {
                    return;
                }

                SetOrAddValue("symbolWindow", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte SyncNodeMax
        {
            get
            {
                // Byte with a fallback of 8.
                return (byte)GetValue("syncNodeMax", (byte)8);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.SyncNodeMax = value;
                }

                if (value == SyncNodeMax)
                {
                    return;
                }

                SetOrAddValue("syncNodeMax", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte TssTransmitter
        {
            get
            {
                // Byte with a fallback of 5.
                return (byte)GetValue("tssTransmitter", (byte)5);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.TssTransmitter = value;
                }

                if (value == TssTransmitter)
                {
                    return;
                }

                SetOrAddValue("tssTransmitter", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public FlexRayChannelRef WakeUpChannel
        {
            get
            {
                // Stored under wakeupChannel with a lowercase u and forwarded to the connector's
                // WakeupChannel member, while the property name differs only in case. It defaults
                // to ChannelAB like ChannelRef, but the two keys are independent.
                return (FlexRayChannelRef)GetValue("wakeupChannel", FlexRayChannelRef.ChannelAB);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.WakeupChannel = value;
                }

                if (value == WakeUpChannel)
                {
                    return;
                }

                SetOrAddValue("wakeupChannel", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte WakeupPattern
        {
            get
            {
                // Byte with a fallback of 32.
                return (byte)GetValue("wakeupPattern", (byte)32);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.WakeupPattern = value;
                }

                if (value == WakeupPattern)
                {
                    return;
                }

                SetOrAddValue("wakeupPattern", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte WakeupSymbolRxIdle
        {
            get
            {
                // Byte with a fallback of 59.
                return (byte)GetValue("wakeupSymbolRxIdle", (byte)59);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.WakeupSymbolRxIdle = value;
                }

                if (value == WakeupSymbolRxIdle)
                {
                    return;
                }

                SetOrAddValue("wakeupSymbolRxIdle", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte WakeupSymbolRxLow
        {
            get
            {
                // Byte with a fallback of 55, kept separate from the receive idle value.
                return (byte)GetValue("wakeupSymbolRxLow", (byte)55);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.WakeupSymbolRxLow = value;
                }

                if (value == WakeupSymbolRxLow)
                {
                    return;
                }

                SetOrAddValue("wakeupSymbolRxLow", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public ushort WakeupSymbolRxWindow
        {
            get
            {
                // Ushort with a fallback of 301.
                return (ushort)GetValue("wakeupSymbolRxWindow", (ushort)301);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.WakeupSymbolRxWindow = value;
                }

                if (value == WakeupSymbolRxWindow)
                {
                    return;
                }

                SetOrAddValue("wakeupSymbolRxWindow", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte WakeupSymbolTxIdle
        {
            get
            {
                // Byte with a fallback of 180.
                return (byte)GetValue("wakeupSymbolTxIdle", (byte)180);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.WakeupSymbolTxIdle = value;
                }

                if (value == WakeupSymbolTxIdle)
                {
                    return;
                }

                SetOrAddValue("wakeupSymbolTxIdle", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Property holds the PROTOCOL Object FlexRay
        /// </summary>
        public byte WakeupSymbolTxLow
        {
            get
            {
                // Byte with a fallback of 60.
                return (byte)GetValue("wakeupSymbolTxLow", (byte)60);
            }

            set
            {
                MalConnectorFlexRay connector = GetAncestorWithType(typeof(MalConnectorFlexRay)) as MalConnectorFlexRay;
                if (connector != null)
                {
                    connector.WakeupSymbolTxLow = value;
                }

                if (value == WakeupSymbolTxLow)
                {
                    return;
                }

                SetOrAddValue("wakeupSymbolTxLow", value);

                FireNodeChange(ConfigurationActions.Configured);
            }
        }
        #endregion

        /// <summary>
        /// Property holds the Path to *.a2l file.
        /// </summary>
        public string SourceFile
        {
            get
            {
                // Only a direct Ecu parent counts. If the protocol has no parent or sits under
                // anything else, the property returns an empty string rather than null.
                var a2lOwner = Parent as Ecu;

                if (a2lOwner == null)
                {
                    return string.Empty;
                }

                // Returns whatever the Ecu holds in A2LFile; this property has no setter and keeps
                // no copy of its own.
                return a2lOwner.A2LFile;
            }
        }
    }
}
