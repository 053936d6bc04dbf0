/*
 * Models a SOME/IP message as read during import: header fields, timing, sender and receiver
 * names, a message definition and a list of signals parented to the message. The copy constructor
 * rebuilds one message from another. CompareMessages sets per-field Mixed flags where two messages
 * disagree. After one message is compared with several others, each flag shows whether that field
 * differed in any of them. Nothing in this class resets a flag to false.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedSomeIpMessage : SignalList, ISomeIpMessageImporter
    {
        /// <summary>
        /// Starts with length 0 and an empty definition, so a new message has a definition object
        /// before any field is filled.
        /// </summary>
        public ImportedSomeIpMessage()
        {
            Length = 0;
            MessageDefinition = new SomeIpMessageDefinition();
        }

        /// <summary>
        /// Copies the listed fields. RequestId, MessageType, ReturnCode and the Mixed flags are not
        /// copied and keep their defaults.
        /// </summary>
        public ImportedSomeIpMessage(ImportedSomeIpMessage message) : this()
        {
            Parent = message.Parent;
            MessageId = message.MessageId;
            Length = message.Length;
            Name = message.Name;
            Comment = message.Comment;
            CycleTime = message.CycleTime;
            Cyclic = message.Cyclic;
            Sender = message.Sender;
            ReceiverNames = message.ReceiverNames;
            ProtocolVersion = message.ProtocolVersion;
            InterfaceVersion = message.InterfaceVersion;
            // Assigns the source's definition instance rather than a copy, so changes to it show
            // in both messages.
            MessageDefinition = message.MessageDefinition;
            foreach (ISomeIpSignal signal in message.GetSignalList())
            {   
                // Re-adding through AddSignal sets each shared signal's Parent to the new message,
                // while the source's list still holds the same signals.
                AddSignal(signal);
            }
        }

        /// <summary>
        /// Set by CompareMessages when the field differs from a compared message; RequestId,
        /// MessageType and ReturnCode have no flag.
        /// </summary>
        public bool NameMixed { get; set; }
        public bool MessageIdMixed { get; set; }
        public bool VersionMixed { get; set; }
        public bool InterfaceVersionMixed { get; set; }
        public bool LengthMixed { get; set; }
        public bool CommentMixed { get; set; }
        public bool CyclicMixed { get; set; }
        public bool SenderMixed { get; set; }
        public bool ReceiverNamesMixed { get; set; }

        public ISomeIpMessageDefinition MessageDefinition { get; private set; }
        public uint MessageId { get; set; }
        public uint Length { get; set; }

        public uint RequestId { get; set; }
        public byte ProtocolVersion { get; set; }
        public byte InterfaceVersion { get; set; }
        public byte MessageType { get; set; }
        public byte ReturnCode { get; set; }

        public void AddSignal(ISomeIpSignal sig)
        {
            sig.Parent = this;
            GetSignalList().Add(sig);
        }

        public void RemoveSignal(ISomeIpSignal sig)
        {
            GetSignalList().Remove(sig);
        }

        public string Comment { get; set; }

        public double CycleTime { get; set; }

        public bool Cyclic { get; set; }

        public string Sender { get; set; }

        public string ReceiverNames { get; set; }

        /// <summary>
        /// A null message counts as differing in every field, so all nine flags are set.
        /// </summary>
        public void CompareMessages(ImportedSomeIpMessage message)
        {
            if (message == null)
            {
                NameMixed = true;
                LengthMixed = true;
                CommentMixed = true;
                CyclicMixed = true;
                MessageIdMixed = true;
                SenderMixed = true;
                ReceiverNamesMixed = true;
                VersionMixed = true;
                InterfaceVersionMixed = true;
                return;
            }
            // Each check is skipped once its flag is set. For example, comparing A (Name "X") with
            // B ("Y") sets NameMixed, and a later comparison with C ("X") leaves it set.
            if (NameMixed == false && Name != message.Name)
            {
                NameMixed = true;
            }

            // Unlike the other checks, Length is tested even when LengthMixed is already set; the
            // result is the same because the flag is only ever set here.
            if (Length != message.Length)
            {
                LengthMixed = true;
            }

            if (CommentMixed == false && Comment != message.Comment)
            {
                CommentMixed = true;
            }

            if (CyclicMixed == false && Cyclic != message.Cyclic)
            {
                CyclicMixed = true;
            }

            if (MessageIdMixed == false && MessageId != message.MessageId)
            {
                MessageIdMixed = true;
            }

            if (SenderMixed == false && Sender != message.Sender)
            {
                SenderMixed = true;
            }

            if (ReceiverNamesMixed == false && ReceiverNames != message.ReceiverNames)
            {
                ReceiverNamesMixed = true;
            }

            // VersionMixed tracks ProtocolVersion only; InterfaceVersion has its own flag below.
            if (VersionMixed == false && ProtocolVersion != message.ProtocolVersion)
            {
                VersionMixed = true;
            }

            if (InterfaceVersionMixed == false && InterfaceVersion != message.InterfaceVersion)
            {
                InterfaceVersionMixed = true;
            }
        }
    }
}
