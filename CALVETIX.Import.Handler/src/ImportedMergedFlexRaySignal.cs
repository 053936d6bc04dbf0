/*
 * Builds a FlexRay signal that is compared with other FlexRay signals. The constructor copies a
 * source signal and gives the copy its own new frame, plus its own new PDU if the source sat in
 * one, holding the source's values. CompareSignalProperties is then called once per further
 * signal. It sets Mixed flags on this signal, its copied PDU and its copied frame wherever that
 * signal's values differ. Because only the copies are flagged, the source signal's frame and PDU
 * are left untouched. This class only ever sets flags to true, so results accumulate over the
 * calls.
 */
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    public class ImportedMergedFlexRaySignal : ImportedFlexRaySignal
    {
        public ImportedMergedFlexRaySignal(ImportedFlexRaySignal sig)
            : base(sig)
        {
            // The frame is found through the PDU when the source sits in one, otherwise directly
            // as the parent. If neither gives an ImportedFlexRayFrame, no copies are made and
            // Parent is not assigned here.
            ImportedFlexRayFrame frame;
            ImportedPdu pdu = sig.Parent as ImportedPdu;
            if (pdu != null)
            {
                frame = pdu.Parent as ImportedFlexRayFrame;
            }
            else
            {
                frame = sig.Parent as ImportedFlexRayFrame;
            }

            if (frame != null)
            {
                // The copy keeps the source frame's own parent. Through the Parent setter, the
                // protocol cached for this signal is therefore the same one the source signal
                // uses.
                ImportedFlexRayFrame frameCopy = new ImportedFlexRayFrame
                {
                    Parent = frame.Parent,
                    BaseCycle = frame.BaseCycle,
                    ChannelRef = frame.ChannelRef,
                    CycleRepetition = frame.CycleRepetition,
                    FrameID = frame.FrameID,
                    FrameType = frame.FrameType,
                    Length = frame.Length,
                    RefreshTime = frame.RefreshTime,
                    Name = frame.Name,
                    Comment = frame.Comment,
                    Cyclic = frame.Cyclic,
                    Sender = frame.Sender
                };
                if (pdu != null)
                {
                    ImportedPdu pduCopy = new ImportedPdu
                    {
                        Parent = frameCopy,
                        HeaderType = pdu.HeaderType,
                        PduID = pdu.PduID,
                        Length = pdu.Length,
                        ByteOrder = pdu.ByteOrder,
                        Name = pdu.Name,
                        Comment = pdu.Comment
                    };
                    // Assigning Parent only after both copies exist lets the overridden setter
                    // reach the protocol via pduCopy.Parent.Parent, which is the frame copy's
                    // parent.
                    Parent = pduCopy;
                }
                else
                {
                    Parent = frameCopy;
                }
            }
        }

        /// <summary>
        /// The other signal must be an ImportedFlexRaySignal or the casts below throw. Its frame
        /// and PDU are found the same way as in the constructor.
        /// </summary>
        public override void CompareSignalProperties(ImportedSignalBase sig)
        {
            base.CompareSignalProperties(sig);
            if (FrameId != ((ImportedFlexRaySignal)sig).FrameId)
            {
                FrameIdMixed = true;
            }
            if (UpdateBitPosition != ((ImportedFlexRaySignal)sig).UpdateBitPosition)
            {
                UpdateBitPositionMixed = true;
            }

            ImportedFlexRayFrame frame;
            ImportedPdu pdu = Parent as ImportedPdu;
            ImportedPdu compPdu = sig.Parent as ImportedPdu;
            if (pdu != null)
            {
                frame = pdu.Parent as ImportedFlexRayFrame;

                if (compPdu != null)
                {
                    // Name and comment are skipped once flagged. The other values are compared on
                    // every call, but a match never clears a flag.
                    if (pdu.NameMixed == false && pdu.Name != compPdu.Name)
                    {
                        pdu.NameMixed = true;
                    }
                    if (pdu.HeaderType != compPdu.HeaderType)
                    {
                        pdu.HeaderTypeMixed = true;
                    }
                    if (pdu.PduID != compPdu.PduID)
                    {
                        pdu.PduIdMixed = true;
                    }
                    if (pdu.Length != compPdu.Length)
                    {
                        pdu.LengthMixed = true;
                    }
                    if (pdu.ByteOrder != compPdu.ByteOrder)
                    {
                        pdu.ByteOrderMixed = true;
                    }
                    if (pdu.CommentMixed == false && pdu.Comment != compPdu.Comment)
                    {
                        pdu.CommentMixed = true;
                    }
                }
                else
                {
                    // The other signal is not in a PDU while this one is, so every PDU value
                    // counts as differing.
                    pdu.NameMixed = true;
                    pdu.HeaderTypeMixed = true;
                    pdu.PduIdMixed = true;
                    pdu.LengthMixed = true;
                    pdu.ByteOrderMixed = true;
                    pdu.CommentMixed = true;
                }
            }
            else
            {
                // If only the other signal has a PDU, no PDU flags are touched, because this
                // signal has no PDU to carry them. Its frame is still compared below.
                frame = Parent as ImportedFlexRayFrame;
            }

            ImportedFlexRayFrame compFrame;
            if (compPdu != null)
            {
                compFrame = compPdu.Parent as ImportedFlexRayFrame;
            }
            else
            {
                compFrame = sig.Parent as ImportedFlexRayFrame;
            }

            if (frame != null)
            {
                if (compFrame != null)
                {
                    if (frame.Name != compFrame.Name)
                    {
                        frame.NameMixed = true;
                    }
                    if (frame.FrameID != compFrame.FrameID)
                    {
                        frame.FrameIdMixed = true;
                    }
                    if (frame.Length != compFrame.Length)
                    {
                        frame.LengthMixed = true;
                    }
                    if (frame.CycleRepetition != compFrame.CycleRepetition)
                    {
                        frame.CycleRepetitionMixed = true;
                    }
                    if (frame.BaseCycle != compFrame.BaseCycle)
                    {
                        frame.BaseCycleMixed = true;
                    }
                    if (frame.ChannelRef != compFrame.ChannelRef)
                    {
                        frame.ChannelRefMixed = true;
                    }
                    // A null comment on this frame always counts as differing, even when the other
                    // comment is null too.
                    if (frame.Comment == null || !frame.Comment.Equals(compFrame.Comment))
                    {
                        frame.CommentMixed = true;
                    }
                    if (frame.FrameType != compFrame.FrameType)
                    {
                        frame.FrameTypeMixed = true;
                    }
                    if (frame.RefreshTime != compFrame.RefreshTime)
                    {
                        frame.RefreshTimeMixed = true;
                    }
                    if (frame.Cyclic != compFrame.Cyclic)
                    {
                        frame.CyclicMixed = true;
                    }
                    // Null and empty senders count as equal. Example: "" against null leaves the
                    // flag false, while "A" against null sets it.
                    if (frame.SenderMixed == false)
                    {
                        if (string.IsNullOrEmpty(frame.Sender))
                        {
                            frame.SenderMixed = (!string.IsNullOrEmpty(compFrame.Sender));
                        }
                        else if (!frame.Sender.Equals(compFrame.Sender))
                        {
                            frame.SenderMixed = true;
                        }
                    }
                }
                else
                {
                    // The other signal has no resolvable frame, so every frame value counts as
                    // differing. If this signal has no frame, nothing is flagged.
                    frame.NameMixed = true;
                    frame.FrameIdMixed = true;
                    frame.LengthMixed = true;
                    frame.CycleRepetitionMixed = true;
                    frame.BaseCycleMixed = true;
                    frame.ChannelRefMixed = true;
                    frame.CommentMixed = true;
                    frame.FrameTypeMixed = true;
                    frame.RefreshTimeMixed = true;
                    frame.CyclicMixed = true;
                    frame.SenderMixed = true;
                }
            }
        }
    }
}
