/*
 * Carries one progress report for the StateChanged event of IImportPlugin: a message, an optional
 * message identifier and a progress value, set only through a constructor and then readable
 * through getters alone.
 */
using System;

namespace CALVETIX.IPEmotion.ImportPluginInterface
{
    public class StateChangedEventArgs : EventArgs
    {
        private string _message;
        public string Message
        {
            get { return _message; }
        }

        /// <summary>
        /// Stays Guid.Empty when the two-argument constructor is used.
        /// </summary>
        private Guid _messageId = Guid.Empty;
        public Guid MessageId
        {
            get { return _messageId; }
        }
        
        private double _progress;
        public double Progress
        {
            get { return _progress; }
        }

        public StateChangedEventArgs(string message, double progress)
        {
            _message = message;
            _progress = progress;
        }

        public StateChangedEventArgs(string message, Guid messageId, double progress)
        {
            _message = message;
            _messageId = messageId;
            _progress = progress;
        }
    }
}
