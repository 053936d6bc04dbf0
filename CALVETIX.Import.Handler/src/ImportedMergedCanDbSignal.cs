/*
 * Builds a merged view of several CAN database signals. The constructor copies a source signal and
 * gives the copy its own new ImportedCanMessage, and a new ImportedPdu if the source had one.
 * Mixed flags raised during merging therefore touch only these new containers, not the source's.
 * CompareSignalProperties is then called with each further signal and raises a Mixed flag on the
 * signal, PDU or message for each value that differs. This code only ever sets those flags to
 * true.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;

namespace CALVETIX.Import.Handler
{
    public class ImportedMergedCanDbSignal : ImportedCanDbSignal
    {

        public ImportedMergedCanDbSignal(ImportedCanDbSignal sig): base(sig)
        {
            ImportedCanMessage msg;
            // The source may sit directly under a message, or under a PDU inside a message.
            var pdu = sig.Parent as ImportedPdu;

            if (null != pdu)
            {
                msg = pdu.Parent as ImportedCanMessage;
            }
            else
            {
                msg = sig.Parent as ImportedCanMessage;
            }

            // If no message is found, no containers are created and Parent is not assigned here.
            if (null != msg)
            {
                // Copying msg.Parent lets the Parent setter walk from the new containers to the
                // same protocol as the source.
                var pMessage = new ImportedCanMessage()
                {
                    Parent = msg.Parent,
                    CanID = msg.CanID,
                    CanMask = msg.CanMask,
                    Length = msg.Length,
                    Name = msg.Name,
                    Comment = msg.Comment,
                    CycleTime = msg.CycleTime,
                    IsFd = msg.IsFd,
                    Cyclic = msg.Cyclic,
                    Sender = msg.Sender,
                };

                if (null != pdu)
                {
                    var pPdu = new ImportedPdu()
                    {
                        Parent = pMessage,
                        HeaderType = pdu.HeaderType,
                        PduID = pdu.PduID,
                        Length = pdu.Length,
                        ByteOrder = pdu.ByteOrder,
                        Name = pdu.Name,
                        Comment = pdu.Comment,
                    };

                    // Assigning Parent runs the overridden setter, which caches the protocol
                    // through the new chain.
                    Parent = pPdu;
                }
                else
                {
                    Parent = pMessage;
                }
            }
        }

        #region Public-methods
        /// <summary>
        /// Casts sig to ImportedCanDbSignal, so any other signal type throws InvalidCastException.
        /// </summary>
        public override void CompareSignalProperties(ImportedSignalBase sig)
        {
            base.CompareSignalProperties(sig);

            if (CanID != ((ImportedCanDbSignal)sig).CanID)
            {
                CanIdMixed = true;
            }
            if (Timeout != ((ImportedCanDbSignal)sig).Timeout)
            {
                TimeoutMixed = true;
            }
            if (MultiplexerType != ((ImportedCanDbSignal)sig).MultiplexerType)
            {
                MultiplexerTypeMixed = true;
            }
            if (Cyclic != ((ImportedCanDbSignal)sig).Cyclic)
            {
                CyclicMixed = true;
            }
            if (UpdateBitPosition != ((ImportedCanDbSignal)sig).UpdateBitPosition)
            {
                UpdateBitPositionMixed = true;
            }

            ImportedCanMessage msg;
            var pdu = Parent as ImportedPdu;
            var pdu2 = sig.Parent as ImportedPdu;
            if (null != pdu)
            {
                msg = pdu.Parent as ImportedCanMessage;

                if (null != pdu2)
                {
                    // Name and Comment are compared only while not yet mixed; the other PDU fields
                    // are compared on every call.
                    if (!pdu.NameMixed && pdu.Name != pdu2.Name)
                    {
                        pdu.NameMixed = true;
                    }
                    if (pdu.HeaderType != pdu2.HeaderType)
                    {
                        pdu.HeaderTypeMixed = true;
                    }
                    if (pdu.PduID != pdu2.PduID)
                    {
                        pdu.PduIdMixed = true;
                    }
                    if (pdu.Length != pdu2.Length)
                    {
                        pdu.LengthMixed = true;
                    }
                    if (pdu.ByteOrder != pdu2.ByteOrder)
                    {
                        pdu.ByteOrderMixed = true;
                    }
                    if (!pdu.CommentMixed && pdu.Comment != pdu2.Comment)
                    {
                        pdu.CommentMixed = true;
                    }
                }
                else
                {
                    // The other signal has no PDU while this one has, so every PDU field counts as
                    // mixed.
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
                // This signal has no PDU, so its parent is taken as the message and no PDU flags
                // are set, whatever the other signal has.
                msg = Parent as ImportedCanMessage;
            }

            ImportedCanMessage msg2;
            if (null != pdu2)
            {
                msg2 = pdu2.Parent as ImportedCanMessage;
            }
            else
            {
                msg2 = sig.Parent as ImportedCanMessage;
            }

            // Without a message on this signal, nothing at message level is compared.
            if (null != msg)
            {
                if (null != msg2)
                {
                    if (!msg.NameMixed && msg.Name != msg2.Name)
                    {
                        msg.NameMixed = true;
                    }
                    if (msg.CanID != msg2.CanID)
                    {
                        msg.CanIdMixed = true;
                    }
                    if (msg.CanMask != msg2.CanMask)
                    {
                        msg.CanMaskMixed = true;
                    }      
                    if (msg.Length != msg2.Length)
                    {
                        msg.LengthMixed = true;
                    }    
                    if (!msg.CommentMixed && msg.Comment != msg2.Comment)
                    {
                        msg.CommentMixed = true;
                    }
                    if (!msg.IsFdMixed && msg.IsFd != msg2.IsFd)
                    {
                        msg.IsFdMixed = true;
                    }
                    if (!msg.CyclicMixed && msg.Cyclic != msg2.Cyclic)
                    {
                        msg.CyclicMixed = true;
                    }
                    // A null or empty sender counts as equal to another null or empty one. For
                    // example, null against "" stays unmixed, while null against "A" becomes
                    // mixed.
                    if (!msg.SenderMixed)
                    {
                        if (string.IsNullOrEmpty(msg.Sender))
                        {
                            msg.SenderMixed = !string.IsNullOrEmpty(msg2.Sender);
                        }
                        else if (!msg.Sender.Equals(msg2.Sender))
                        {
                            msg.SenderMixed = true;
                        }
                    }
                }
                else
                {
                    // The other signal has no message, so every message field counts as mixed.
                    msg.NameMixed = true;
                    msg.CanIdMixed = true;
                    msg.CanMaskMixed = true;
                    msg.LengthMixed = true;
                    msg.CommentMixed = true;
                    msg.IsFdMixed = true;
                    msg.CyclicMixed = true;
                    msg.SenderMixed = true;
                }
            }
        }
        #endregion
    }
}
