/*
 * Builds a comparison node for one FlexRay frame by pairing message with oldMessage through
 * SynchronizingObject and collecting property differences and child nodes under it. Both
 * constructors call TestProperties, which passes the eight frame properties to CompareProperty.
 * The full constructor then calls HandleSignals, which matches PDUs by key and signals by
 * ImportHandlerNoUi.CompareFlexRaySignals, adding one child per PDU or signal of oldMessage. With
 * no oldMessage, each signal of message becomes a missing-signal child instead. ResetProperty
 * later writes a recorded old value back, using the same property keys.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class SynchronizingFlexRayFrame : SynchronizingObject
    {
        #region Private members

        /// <summary>
        /// Property keys this frame exposes. Each key has a CompareProperty call in TestProperties
        /// and a branch in ResetProperty, so any recorded difference can also be reset.
        /// </summary>
        private static readonly string[] supportedProperties = new[]
                                                                   {
                                                                       PROPERTY_FRAME_ID,
                                                                       PROPERTY_COMMENT,
                                                                       PROPERTY_LENGTH,
                                                                       PROPERTY_BASE_CYCLE,
                                                                       PROPERTY_CHANNEL_REF,
                                                                       PROPERTY_CYCLE_REPETITION,
                                                                       PROPERTY_FRAME_TYPE,
                                                                       PROPERTY_REFRESH_TIME
                                                                   };

        #endregion Private members

        #region Constants

        /// <summary>
        /// These strings are both the key given to CompareProperty and the value ResetProperty
        /// matches with ==, so changing one changes both sides together.
        /// </summary>
        private const string PROPERTY_FRAME_ID = "FrameId";
        private const string PROPERTY_COMMENT = "Comment";
        private const string PROPERTY_LENGTH = "Length";
        private const string PROPERTY_BASE_CYCLE = "BaseCycle";
        private const string PROPERTY_CHANNEL_REF = "ChannelRef";
        private const string PROPERTY_CYCLE_REPETITION = "CycleRepetition";
        private const string PROPERTY_FRAME_TYPE = "FrameType";
        private const string PROPERTY_REFRESH_TIME = "RefreshTime";

        #endregion Constants

        #region .ctor

        /// <summary>
        /// New message
        /// </summary>
        protected internal SynchronizingFlexRayFrame(SynchronizingProtocolFlexRay protocol, IFlexRayFrameImporter message, IFlexRayFrameImporter oldMessage, MissingSignalHandling missingSignalHandling)
            : base(message, protocol,
        oldMessage as ISynchronizableImporterObject, ImporterObjectType.FRAME_FLEXRAY)
        {
            objectTypeName = Resources.PROPERTY_GRID_CAPTION_FRAME;
            // Without an oldMessage there is nothing to compare, so no property is tested and
            // every signal of message is passed on as a missing signal with the given
            // missingSignalHandling.
            if (oldMessage != null)
            {
                TestProperties(message, oldMessage);
                HandleSignals(message, oldMessage, missingSignalHandling);
            }
            else
            {
                // append signals to be deleted
                foreach (ISignal signal in (message).GetSignalList())
                {
                    childs.Add(new SynchronizingMissingSignal((signal as IFlexRaySignal), this, ImporterObjectType.SIGNAL_FLEXRAY,
                        missingSignalHandling));
                }
            }
        }


        /// <summary>
        /// new frame that does not need to create any childs.
        /// </summary>
        /// <param name="protocol"></param>
        /// <param name="message"></param>
        /// <param name="oldMessage"></param>
        internal SynchronizingFlexRayFrame(SynchronizingProtocolFlexRay protocol, IFlexRayFrameImporter message, IFlexRayFrameImporter oldMessage)
            : base(message, protocol,
                oldMessage as ISynchronizableImporterObject, ImporterObjectType.FRAME_FLEXRAY)
            {
            objectTypeName = Resources.PROPERTY_GRID_CAPTION_FRAME;
                // Only the frame's own properties are compared here; no PDU or signal children are
                // created.
                if (oldMessage != null)
                {
                    TestProperties(message, oldMessage);
                }
            }

        #endregion .ctor

        #region Protected members

        protected override List<string> SupportedProperties
        {
            get { 
                // A new list is built on every get, so a caller can change the result without
                // touching the shared static array; the order follows supportedProperties.
                List<string> returnList = new List<string>();
				foreach (var item in supportedProperties){ 
						returnList.Add(item);
					} ;
				return returnList; 
			} 
        }

        #endregion Protected members

        /// <summary>
        /// Assigns prop.OldValue back to prop.ImporterObject, which is expected to be an
        /// IFlexRayFrameImporter, for the key in prop.Property; a key not listed here is ignored.
        /// Each cast unboxes, so OldValue must hold exactly the named type, e.g. a boxed uint for
        /// FrameId, since a boxed int would throw InvalidCastException.
        /// </summary>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            string property = prop.Property;
            if (property == PROPERTY_FRAME_ID)
            {
                (prop.ImporterObject as IFlexRayFrameImporter).FrameID = (uint)prop.OldValue;
            }
            else if (property == PROPERTY_COMMENT)
            {
                (prop.ImporterObject as IFlexRayFrameImporter).Comment = (string)prop.OldValue;
            }
            else if (property == PROPERTY_LENGTH)
            {
                (prop.ImporterObject as IFlexRayFrameImporter).Length = (ushort)prop.OldValue;
            }
            else if (property == PROPERTY_BASE_CYCLE)
            {
                (prop.ImporterObject as IFlexRayFrameImporter).BaseCycle = (byte)prop.OldValue;
            }
            else if (property == PROPERTY_CHANNEL_REF)
            {
                (prop.ImporterObject as IFlexRayFrameImporter).ChannelRef = (FlexRayChannelRef)prop.OldValue;
            }
            else if (property == PROPERTY_CYCLE_REPETITION)
            {
                (prop.ImporterObject as IFlexRayFrameImporter).CycleRepetition = (byte)prop.OldValue;
            }
            else if (property == PROPERTY_FRAME_TYPE)
            {
                (prop.ImporterObject as IFlexRayFrameImporter).FrameType = (FlexRayFrameType)prop.OldValue;
            }
            else if (property == PROPERTY_REFRESH_TIME)
            {
                (prop.ImporterObject as IFlexRayFrameImporter).RefreshTime = (double)prop.OldValue;
            }
        }
        #region Private members

        /// <summary>
        /// One CompareProperty call per supported key, with the old value before the new value and
        /// a property-grid caption; only FrameId is given the Hex32 display format.
        /// </summary>
        private void TestProperties(IFlexRayFrameImporter message, IFlexRayFrameImporter oldMessage)
        {
            CompareProperty(PROPERTY_FRAME_ID, oldMessage.FrameID, message.FrameID, Resources.PROPERTY_GRID_MESSAGE_CAN_ID, PropertyValueDisplayFormat.Hex32);
            CompareProperty(PROPERTY_COMMENT, oldMessage.Comment, message.Comment, Resources.PROPERTY_GRID_MESSAGE_COMMENT);
            CompareProperty(PROPERTY_LENGTH, oldMessage.Length, message.Length, Resources.PROPERTY_GRID_MESSAGE_LENGTH);
            CompareProperty(PROPERTY_BASE_CYCLE, oldMessage.BaseCycle, message.BaseCycle, Resources.PROPERTY_GRID_FRAME_BASE_CYCLE);
            CompareProperty(PROPERTY_CHANNEL_REF, oldMessage.ChannelRef, message.ChannelRef, Resources.PROPERTY_GRID_FRAME_CHANNEL_REF);
            CompareProperty(PROPERTY_CYCLE_REPETITION, oldMessage.CycleRepetition, message.CycleRepetition, Resources.PROPERTY_GRID_FRAME_CYCLE_REPETITION);
            CompareProperty(PROPERTY_FRAME_TYPE, oldMessage.FrameType, message.FrameType, Resources.PROPERTY_GRID_FRAME_FRAME_TYPE);
            CompareProperty(PROPERTY_REFRESH_TIME, oldMessage.RefreshTime, message.RefreshTime, Resources.PROPERTY_GRID_FRAME_REFRESH_TIME);
        }

        /// <summary>
        /// newPduList and newSignalList are filled from oldMessage's children, and newSignals and
        /// oldPduList from message. Each PDU or signal of oldMessage yields exactly one child,
        /// either matched or missing, with the PDU children added first. Entries found only in
        /// message produce no child here.
        /// </summary>
        private void HandleSignals(IFlexRayFrameImporter  message, IFlexRayFrameImporter oldMessage, MissingSignalHandling missingSignalHandling)
        {
            var signalList = oldMessage.GetChildList();
            List<IFlexRaySignal> newSignalList = new List<IFlexRaySignal>();
            List<IImportedPdu> newPduList = new List<IImportedPdu>();
            // Children of oldMessage are expected to be PDUs or FlexRay signals; the direct cast
            // throws InvalidCastException for any other type.
            foreach (IParamObject signal in signalList)
            {
                var pdu = signal as IImportedPdu;
                if (pdu != null)
                {
                    newPduList.Add(pdu);
                }
                else
                    newSignalList.Add((IFlexRaySignal)signal);
            }


            // Copies message's signals into the SignalArray that the signal-matching loop scans.
            SignalArray newSignals = new SignalArray();
            var oldSignals = message.GetSignalList();
            newSignals.AddRange(oldSignals);

            List<IImportedPdu> oldPduList = new List<IImportedPdu>();
            foreach (object obj in message.GetChildList())
            {
                IImportedPdu pdu = obj as IImportedPdu;
                if (pdu != null)
                {
                    oldPduList.Add(pdu);
                }
            }
            //Create pdu
            if (newPduList.Count > 0)
            {
                
                // Pairs each oldMessage PDU with the first message PDU whose PduKey is equal under
                // ordinal, case-sensitive comparison; keys "Pdu1" and "pdu1" do not match, so that
                // PDU becomes a SynchronizingMissingPdu. SynchronizingPdu receives the message PDU
                // (oldPdu) before the oldMessage PDU (item).
                foreach (var item in newPduList)
                {
                    bool foundAtLeastOneMachingFrame = false;
                    foreach (var oldPdu in oldPduList)
                    {
                        if (oldPdu.PduKey.Equals(item.PduKey, StringComparison.Ordinal))
                        {
                            childs.Add(new SynchronizingPdu(this, oldPdu, item, missingSignalHandling));
                            foundAtLeastOneMachingFrame = true;
                            break;
                        }
                    }
                    if (!foundAtLeastOneMachingFrame)
                    {
                        childs.Add(new SynchronizingMissingPdu(item, this, ImporterObjectType.PDU, missingSignalHandling));
                    }
                }
            }
            //handle FlexRay signals
            foreach (IFlexRaySignal oldSignal in newSignalList)
            {
                // Each oldMessage signal is tested against message's signals until
                // CompareFlexRaySignals first returns true, so a second matching signal in message
                // is never reached.
                bool foundAtLeastOneMachingSignal = false;
                foreach (IFlexRaySignal newSignal in newSignals)
                {
                    if (ImportHandlerNoUi.CompareFlexRaySignals(newSignal, oldSignal))
                    {
                        // When both frames agree on Cyclic, the old signal's Cyclic flag is copied
                        // onto the new signal, changing the signal object from message before it
                        // is wrapped; otherwise the new signal keeps its own flag.
                        if (message.Cyclic == oldMessage.Cyclic)
                        {
                            newSignal.Cyclic = oldSignal.Cyclic;
                        }
                        childs.Add(new SynchronizingSignalFlexRay(this, newSignal, oldSignal));
                        foundAtLeastOneMachingSignal = true;
                        break;
                    }
                }
                if (!foundAtLeastOneMachingSignal)
                {
                    childs.Add(new SynchronizingMissingSignal(oldSignal, this, ImporterObjectType.SIGNAL_FLEXRAY, missingSignalHandling));
                }
            }
        }
        #endregion Private members
    }
}
