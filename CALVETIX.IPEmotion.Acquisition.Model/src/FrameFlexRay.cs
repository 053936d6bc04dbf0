/*
 * Represents one FlexRay frame in the measurement tree; its children are FlexRay signals and PDUs.
 * Frame parameters live in the node's value store under the PARAMETER_* keys, each with a fallback
 * default. Most setters write only when the value differs and then fire ConfiguredRtInit. Paste
 * copies every parameter from another frame. A static property set, built once, describes these
 * parameters for the property grid.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System;
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Types;

    public class FrameFlexRay : MalNode, IFlexRayFrameImporter, IMalFrameFlexRay
    {
        /// <summary>
        /// These strings are the storage keys; the spelling of "baseCyle" and "cyleRepetition" must
        /// match the data already stored under them.
        /// </summary>
        public const string PARAMETER_LENGTH = "length";
        public const string PARAMETER_FRAME_ID = "frameId";
        public const string PARAMETER_BASE_CYCLE = "baseCyle";
        public const string PARAMETER_CYCLE_REPETITION = "cyleRepetition";
        public const string PARAMETER_REFRESH_TIME = "refreshTime";
        public const string PARAMETER_CHANNEL_REF = "channelRef";
        public const string PARAMETER_FRAME_TYPE = "frameType";
        public const string PARAMETER_SENDER = "sender";

        /// <summary>
        /// Defaults are returned while a key has never been written: length 2, frame ID 1, base
        /// cycle 0, repetition 1, refresh time 1.0.
        /// </summary>
        private const ushort defaultLength = 2;
        private const uint defaultFrameId = 1;
        private const byte defaultBaseCycle = 0;
        private const byte defaultCycleRepetition = 1;
        private const double defaultRefreshTime = 1.0;

        #region Constructors
        public FrameFlexRay()
            : base()
        {
        }

        public FrameFlexRay(CALVETIX.Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }
        #endregion Constructors

        public override int ShownInSetupTree()
        {
            return 24;
        }

        /// <summary>
        /// Returns GroupType.Undefined, so other nodes that accept only specific groups will reject a
        /// frame as a paste source.
        /// </summary>
        public override GroupType GetGroup()
        {
            return GroupType.Undefined;
        }

        /// <summary>
        /// Accepts MalNode sources only, and only when the frame's property set allows pasting.
        /// </summary>
        public override bool CanPaste(GroupType group)
        {
            return (group == GroupType.MalNode && GetPropertySet().AllowPaste);
        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base paste runs first; the frame fields are then copied only when the source
            // really is a FrameFlexRay.
            base.EditPaste(sourceNode, insertIndex);

            FrameFlexRay sourceFrame = sourceNode as FrameFlexRay;
            if (sourceFrame == null)
            {
                return;
            }

            try
            {
                // Each setter fires its own change event only when its value differs, so copying
                // an identical frame fires none.
                Length = sourceFrame.Length;
                FrameID = sourceFrame.FrameID;
                BaseCycle = sourceFrame.BaseCycle;
                CycleRepetition = sourceFrame.CycleRepetition;
                ChannelRef = sourceFrame.ChannelRef;
                FrameType = sourceFrame.FrameType;
                Sender = sourceFrame.Sender;
                RefreshTime = sourceFrame.RefreshTime;
                Cyclic = sourceFrame.Cyclic;
            }
            catch (Exception e)
            {
                // Errors are traced and swallowed, so fields copied before the failing one keep
                // their new values.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION,
                               "CONFIGURATION", "Paste-FrameFlexRay {0}: {1}", Name, e.ToString());
            }
        }

        /// <summary>
        /// If this frame sits directly under a FlexRay protocol and has at most one child, the
        /// protocol deletes the whole frame instead of only the child; otherwise the base class
        /// removes the child.
        /// </summary>
        public override void DeleteChildNode(MalNode node, bool checkCanDelete = true)
        {
            if ((parent is ProtocolFlexRay) && childList.Count <= 1)
            {
                ((ProtocolFlexRay)parent).DeleteChildNode(this);
            }
            else
            {
                base.DeleteChildNode(node, checkCanDelete);
            }
        }

        #region Properties
        /// <summary>
        /// Like the other frame parameters below, a write is skipped when the new value equals the
        /// current one, and a real change fires ConfiguredRtInit.
        /// </summary>
        public ushort Length
        {
            get { return (ushort)GetValue(PARAMETER_LENGTH, defaultLength); }
            set
            {
                if (value != Length)
                {
                    SetOrAddValue(PARAMETER_LENGTH, value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        public UInt32 FrameID
        {
            get { return (UInt32)GetValue(PARAMETER_FRAME_ID, defaultFrameId); }
            set
            {
                if (value != FrameID)
                {
                    SetOrAddValue(PARAMETER_FRAME_ID, value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        public byte BaseCycle
        {
            get { return (byte)GetValue(PARAMETER_BASE_CYCLE, defaultBaseCycle); }
            set
            {
                if (value != BaseCycle)
                {
                    SetOrAddValue(PARAMETER_BASE_CYCLE, value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        public byte CycleRepetition
        {
            get { return (byte)GetValue(PARAMETER_CYCLE_REPETITION, defaultCycleRepetition); }
            set
            {
                if (value != CycleRepetition)
                {
                    SetOrAddValue(PARAMETER_CYCLE_REPETITION, value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }
        /// <summary>
        /// Compared with exact double equality, so any tiny difference counts as a change.
        /// </summary>
        public double RefreshTime
        {
            get { return (double)GetValue(PARAMETER_REFRESH_TIME, defaultRefreshTime); }
            set
            {
                if (value != RefreshTime)
                {
                    SetOrAddValue(PARAMETER_REFRESH_TIME, value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        /// <summary>
        /// Stored as its int value, and read back with the ChannelA default.
        /// </summary>
        public FlexRayChannelRef ChannelRef
        {
            get { return (FlexRayChannelRef)GetValue(PARAMETER_CHANNEL_REF, FlexRayChannelRef.ChannelA); }
            set
            {
                if (value != ChannelRef)
                {
                    SetOrAddValue(PARAMETER_CHANNEL_REF, (int)value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        /// <summary>
        /// Stored as its int value; APPLICATION is returned while nothing is stored.
        /// </summary>
        public FlexRayFrameType FrameType
        {
            get { return (FlexRayFrameType)GetValue(PARAMETER_FRAME_TYPE, FlexRayFrameType.APPLICATION); }
            set
            {
                if (value != FrameType)
                {
                    SetOrAddValue(PARAMETER_FRAME_TYPE, (int)value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        public String Sender
        {
            get { return (string)GetValue(PARAMETER_SENDER, String.Empty); }
            set
            {
                if (value != Sender)
                {
                    SetOrAddValue(PARAMETER_SENDER, value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        #endregion Properties

        #region IMalFrameFlexRay Member

        /// <summary>
        /// Builds a new list on each read holding only the SignalFlexRay children in child order;
        /// PDUs and other children are left out.
        /// </summary>
        public List<IMalSignalFlexRay> SignalFlexRayList
        {
            get
            {
                List<IMalSignalFlexRay> reducedList = new List<IMalSignalFlexRay>();
                foreach (AcquisitionNode node in childList)
                {
                    if (node is SignalFlexRay)
                    {
                        reducedList.Add(node as SignalFlexRay);
                    }
                }

                return reducedList;
            }
        }

        #endregion

        /// <summary>
        /// Stored under "cyclic" and true by default.
        /// </summary>
        public bool Cyclic
        {
            get { return (bool)GetValue("cyclic", true); }
            set
            {
                if (value != Cyclic)
                {
                    SetOrAddValue("cyclic", value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        /// <summary>
        /// The signal must be a SignalFlexRay, because it is cast to that type below. It is
        /// parented and initialised before being added, and registered as a variable only when the
        /// frame belongs to a configuration.
        /// </summary>
        public void AddSignal(IFlexRaySignal signal)
        {
            signal.Parent = this;
            ((SignalFlexRay)signal).InitAfterCreation();
            AddChild(signal);

            if (Configuration != null)
            {
                MakeLoggerChannelsLocal();
                Configuration.SetVariable(signal as Signal);
            }

            // A non-cyclic frame makes the signal non-cyclic only when the signal's template
            // allows either cyclic or event control.
            if (!Cyclic && (((SignalFlexRay)signal).MalTemplate != null) && ((SignalFlexRay)signal).MalTemplate.CanBeCyclicOrEventControlled())
            {
                ((SignalFlexRay)signal).Cyclic = false;
            }

            ((SignalFlexRay)signal).FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// PrepareRemove runs before the child is removed, so the signal is prepared while it is
        /// still attached.
        /// </summary>
        public void RemoveSignal(IFlexRaySignal signal)
        {
            ((Signal)signal).PrepareRemove();
            RemoveChild(signal);
        }

        #region PropertySet
        /// <summary>
        /// Shared by all frames and created on the first GetPropertySet call.
        /// </summary>
        private static IpeMotionNodePropertySet propertySetFrameFlexRay = null;

        /// <summary>
        /// Builds one General group with nine entries named after the properties above; FrameID is
        /// shown as a label and Cyclic as a check box.
        /// </summary>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            if (propertySetFrameFlexRay == null)
            {
                propertySetFrameFlexRay = new IpeMotionNodePropertySet("FrameFlexRay");

                IpeMotionNodePropertyGroup group = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_GENERAL, Properties.Resources.GROUP_GENERAL);

                group.AddNode(new IpeMotionNodePropertySetable("Length", "Length",
                                            Properties.Resources.PROPERTY_LENGTH, Properties.Resources.PROPERTY_DESCRIPTION_LENGTH));

                group.AddNode(new IpeMotionNodePropertySetable("FrameID", "FrameID",
                                            Properties.Resources.PROPERTY_FRAME_ID, Properties.Resources.PROPERTY_DESCRIPTION_FRAME_ID, ControlType.Label));

                group.AddNode(new IpeMotionNodePropertySetable("BaseCycle", "BaseCycle",
                                            Properties.Resources.PROPERTY_BASE_CYCLE, Properties.Resources.PROPERTY_DESCRIPTION_BASE_CYCLE));

                group.AddNode(new IpeMotionNodePropertySetable("CycleRepetition", "CycleRepetition",
                                            Properties.Resources.PROPERTY_CYCLE_REPETITION, Properties.Resources.PROPERTY_DESCRIPTION_CYCLE_REPETITION));

                group.AddNode(new IpeMotionNodePropertySetable("RefreshTime", "RefreshTime",
                                            Properties.Resources.PROPERTY_REFRESH_TIME, Properties.Resources.PROPERTY_DESCRIPTION_REFRESH_TIME));

                group.AddNode(new IpeMotionNodePropertySetable("ChannelRef", "ChannelRef",
                                            Properties.Resources.PROPERTY_CHANNEL_REF, Properties.Resources.PROPERTY_DESCRIPTION_CHANNEL_REF));

                group.AddNode(new IpeMotionNodePropertySetable("FrameType", "FrameType",
                                            Properties.Resources.PROPERTY_FRAME_TYPE, Properties.Resources.PROPERTY_DESCRIPTION_FRAME_TYPE));

                group.AddNode(new IpeMotionNodePropertySetable("Sender", "Sender",
                                            Properties.Resources.PROPERTY_SENDER, Properties.Resources.PROPERTY_DESCRIPTION_SENDER));

                group.AddNode(new IpeMotionNodePropertySetable("Cyclic", "Cyclic", Properties.Resources.PROPERTY_CYCLIC, Properties.Resources.PROPERTY_DESCRIPTION_FRAME_CYCLIC, ControlType.CheckBox));

                propertySetFrameFlexRay.AddGroup(group);

                propertySetFrameFlexRay.Init();
            }

            return propertySetFrameFlexRay;
        }
        #endregion
        /// <summary>
        /// Unlike the other properties, this setter always writes and fires no change event.
        /// </summary>
        public bool IsMultiCycleFrame
        {
            get { return (bool)GetValue("isMultiCycleFrame", false); }
            set { SetOrAddValue("isMultiCycleFrame", value); }
        }

        public void AddPdu(IPdu pdu)
        {
            AddChild(pdu);
        }

        public void RemovePdu(IPdu pdu)
        {
            RemoveChild(pdu);
        }

        /// <summary>
        /// The signal is first removed from this frame and then added to the destination through
        /// that frame's own AddSignal.
        /// </summary>
        public void MoveSignalToFrame(IFlexRaySignal flexRaySignal, IFlexRayFrame destinationFrame)
        {
            RemoveSignal(flexRaySignal);
            destinationFrame.AddSignal(flexRaySignal);
        }
    }
}
