using System;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>Carries a message of the message log to a handler.</summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(LogMessage message)
        {
            Message = message;
        }

        public LogMessage Message { get; private set; }
    }

    /// <summary>A message with the sinks it goes to.</summary>
    public class ExtendedMessageEventArgs : MessageEventArgs
    {
        public ExtendedMessageEventArgs(LogMessage message, MsgSink sink) : base(message)
        {
            Sink = sink;
        }

        public MsgSink Sink { get; private set; }
    }
}
