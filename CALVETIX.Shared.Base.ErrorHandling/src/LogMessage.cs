using System;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>One message of the message log.</summary>
    public class LogMessage
    {
        public LogMessage(DateTime time, MessageType type, string text, string source)
        {
            Time = time;
            Type = type;
            Text = text;
            Source = source;
        }

        public DateTime Time { get; private set; }

        public MessageType Type { get; private set; }

        public string Text { get; private set; }

        public string Source { get; private set; }

        /// <summary>Identifies a message that is sent again and again; empty if none.</summary>
        public Guid Id { get; set; }
    }
}
