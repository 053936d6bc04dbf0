/*
 * Builds a merged J1939 signal that sits on its own copy of the original message. Message-level
 * Mixed flags can then be raised on that copy without changing the message the first signal
 * belongs to. Each later comparison raises the signal's Mixed flags and then the message's flags
 * for any field that differs. If the other signal has no J1939 message, every message field is
 * flagged.
 */
namespace CALVETIX.Import.Handler
{
    using System.Diagnostics.CodeAnalysis;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Types;


    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Merged")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class ImportedMergedJ1939Signal : ImportedJ1939Signal
    {
        public ImportedMergedJ1939Signal(ImportedJ1939Signal sig)
            : base(sig)
        {
            // When the original parent is not an ImportedJ1939Message, Parent is never assigned,
            // so no protocol is cached for this signal.
            var origMsg = sig.Parent as ImportedJ1939Message;
            if (origMsg != null)
            {
                // The copy keeps the original message's parent. The signal's Parent setter
                // therefore caches the same protocol as its grandparent.
                var tmpMsg = new ImportedJ1939Message()
                {
                    Parent = origMsg.Parent,
                    CanID = origMsg.CanID,
                    Length = origMsg.Length,
                    Name = origMsg.Name,
                    Comment = origMsg.Comment,
                    Cyclic = origMsg.Cyclic,
                    Sender = origMsg.Sender,
                    OnRequestOnly = origMsg.OnRequestOnly
                };
                Parent = tmpMsg;
            }
        }

        public override void CompareSignalProperties(ImportedSignalBase sig)
        {
            base.CompareSignalProperties(sig);

            if (CanID != ((ImportedJ1939Signal)sig).CanID)
            {
                CanIdMixed = true;
            }
            if (Timeout != ((ImportedJ1939Signal)sig).Timeout)
            {
                TimeoutMixed = true;
            }
            if (SPN != ((ImportedJ1939Signal)sig).SPN)
            {
                SPNMixed = true;
            }
            if (Cyclic != ((ImportedJ1939Signal)sig).Cyclic)
            {
                CyclicMixed = true;
            }

            // Some checks below skip work when their flag is already set. CanID and Length simply
            // set the flag on any difference. In every case a flag, once raised, is never lowered.
            var tmpMsgT = Parent as ImportedJ1939Message;
            var tmpMsgO = sig.Parent as ImportedJ1939Message;
            if (tmpMsgT != null)
            {
                if (tmpMsgO != null)
                {
                    if (!tmpMsgT.NameMixed && tmpMsgT.Name != tmpMsgO.Name)
                    {
                        tmpMsgT.NameMixed = true;
                    }
                    if (tmpMsgT.CanID != tmpMsgO.CanID)
                    {
                        tmpMsgT.CanIdMixed = true;
                    }
                    if (tmpMsgT.Length != tmpMsgO.Length)
                    {
                        tmpMsgT.LengthMixed = true;
                    }
                    if (!tmpMsgT.CommentMixed && tmpMsgT.Comment != tmpMsgO.Comment)
                    {
                        tmpMsgT.CommentMixed = true;
                    }
                    if (!tmpMsgT.CyclicMixed && tmpMsgT.Cyclic != tmpMsgO.Cyclic)
                    {
                        tmpMsgT.CyclicMixed = true;
                    }
                    if(!tmpMsgT.SenderMixed)
                    {
                        // Null and empty senders count as equal. For example, "" against null is
                        // not mixed, and "" against "ECU" is mixed. A non-empty sender against
                        // null is mixed because Equals returns false.
                        if(string.IsNullOrEmpty(tmpMsgT.Sender))
                        {
                            tmpMsgT.SenderMixed = !string.IsNullOrEmpty(tmpMsgO.Sender);
                        }
                        else
                        {
                            tmpMsgT.SenderMixed = !tmpMsgT.Sender.Equals(tmpMsgO.Sender);
                        }
                    }
                    if (!tmpMsgT.OnRequestOnlyMixed && tmpMsgT.OnRequestOnly != tmpMsgO.OnRequestOnly)
                    {
                        tmpMsgT.OnRequestOnlyMixed = true;
                    }
                }
                else
                {
                    // The other signal has no J1939 message to compare against, so every message
                    // field is treated as differing.
                    tmpMsgT.NameMixed = true;
                    tmpMsgT.CanIdMixed = true;
                    tmpMsgT.LengthMixed = true;
                    tmpMsgT.CommentMixed = true;
                    tmpMsgT.CyclicMixed = true;
                    tmpMsgT.SenderMixed = true;
                    tmpMsgT.OnRequestOnlyMixed = true;
                }
            }
        }
    }
}
