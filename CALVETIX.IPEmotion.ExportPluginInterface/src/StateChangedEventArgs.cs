/*
 * Carries a state report for the StateChanged event: a message text, a numeric progress value and
 * an optional Guid message code. Each constructor sets the fields once. Only getters are public,
 * so a report cannot change after it is built.
 */
using System;

namespace CALVETIX.IPEmotion.ExportPluginInterface
{
    public class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Starts as Guid.Empty, so a report built with the two-argument constructor returns an
        /// empty code from MessageId.
        /// </summary>
        private System.Guid messageId = System.Guid.Empty;

        private string message;

        /// <summary>
        /// Returns the current state message.
        /// </summary>
        public string Message
        {
            get
            {
                return message;
            }
        }

        private double progress;

        /// <summary>
        /// Returns the current progress.
        /// </summary>
        public double Progress
        {
            get
            {
                return progress;
            }
        }

        /// <summary>
        /// Returns the message code.
        /// </summary>
        public System.Guid MessageId
        {
            get
            {
                return messageId;
            }
        }

        public StateChangedEventArgs(string message, double progress)
        {
            this.message = message;
            this.progress = progress;
        }

        public StateChangedEventArgs(string message, System.Guid messageId, double progress)
        {
            this.message = message;
            this.messageId = messageId;
            this.progress = progress;
        }
    }
}
