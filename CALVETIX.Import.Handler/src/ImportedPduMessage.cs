/*
 * Holds one imported PDU message: its id, its length, its transmit and receiver information, its
 * signals, and a Mixed flag per field. CompareMessages folds differences from other messages into
 * those flags, and once a flag is set it stays set. The copy constructor duplicates the scalar
 * fields but moves the parent link of the shared signals to the copy.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    public class ImportedPduMessage : SignalList, IPduMessageImporter
    {
        public ImportedPduMessage()
        {
            Length = 0;
        }

        /// <summary>
        /// The signals are not duplicated. AddSignal points each shared signal's Parent at the new
        /// message, so afterwards the signals no longer refer to the source message as parent.
        /// </summary>
        public ImportedPduMessage(ImportedPduMessage message) : this()
        {
            // copy members
            Parent = message.Parent;
            MessageId = message.MessageId;
            Length = message.Length;
            Name = message.Name;
            Comment = message.Comment;
            CycleTime = message.CycleTime;
            Cyclic = message.Cyclic;
            Sender = message.Sender;
            ReceiverNames = message.ReceiverNames;

            // copy signal list
            foreach (IPduSignal signal in message.GetSignalList())
            {
                AddSignal(signal);
            }
        }

        #region Importerinterface

        public bool NameMixed { get; set; }

        public bool MessageIdMixed { get; set; }

        public bool VersionMixed { get; set; }

        public bool InterfaceVersionMixed { get; set; }

        public bool LengthMixed { get; set; }

        public bool CommentMixed { get; set; }

        public bool CyclicMixed { get; set; }

        public bool SenderMixed { get; set; }

        public bool ReceiverNamesMixed { get; set; }

        #endregion

        public uint MessageId { get; set; }

        public uint Length { get; set; }

        public void AddSignal(IPduSignal sig)
        {
            sig.Parent = this;
            GetSignalList().Add(sig);
        }

        public void RemoveSignal(IPduSignal sig)
        {
            GetSignalList().Remove(sig);
        }

        public string Comment { get; set; }

        public double CycleTime { get; set; }

        public bool Cyclic { get; set; }

        public string Sender { get; set; }
        public string ReceiverNames { get; set; }

        /// <summary>
        /// Strings are compared by value, so two equal names from different sources do not flag a
        /// difference. CycleTime is not compared. VersionMixed and InterfaceVersionMixed are only
        /// set in the null case below.
        /// </summary>
        public void CompareMessages(ImportedPduMessage message)
        {
            if (message != null)
            {
                if (!NameMixed && Name != message.Name)
                    NameMixed = true;

                // Unlike the other checks this one is not guarded by its flag, but the outcome is
                // the same, because the flag is only ever set to true.
                if (Length != message.Length)
                    LengthMixed = true;

                if (!CommentMixed && Comment != message.Comment)
                    CommentMixed = true;

                if (!CyclicMixed && Cyclic != message.Cyclic)
                    CyclicMixed = true;

                if (!MessageIdMixed && MessageId != message.MessageId)
                    MessageIdMixed = true;

                if (!SenderMixed && Sender != message.Sender)
                    SenderMixed = true;

                if (!ReceiverNamesMixed && ReceiverNames != message.ReceiverNames)
                    ReceiverNamesMixed = true;
            }
            else
            {
                // A missing message to compare against marks all nine flags, including the two
                // version flags that the branch above never sets.
                NameMixed = LengthMixed = CommentMixed = CyclicMixed = MessageIdMixed = SenderMixed = ReceiverNamesMixed = VersionMixed = InterfaceVersionMixed = true;
            }
        }
    }
}
