using System;

using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>
    /// Data may not have been loaded before.
    /// </summary>
    [Serializable]
    public class NotAvailableException : System.ApplicationException
    {
        #region Constructors (6) 
        /// <summary>
        /// Constructors for serializability.
        /// </summary>
        public NotAvailableException()
        {
        }

        /// <summary>
        /// Constructors for serializability.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public NotAvailableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructors for serializability.
        /// </summary>
        /// <param name="message"></param>
        public NotAvailableException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructors for serializability.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public NotAvailableException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Convenience constructor providing property statistics.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="member"></param>
        public NotAvailableException(object source, string member)
        {
            // These two constructors only write a trace warning; the exception message stays the
            // default one. A null source throws here, before the exception is created.
            IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "{0} of {1} not available", source.ToString(), member);
        }

        /// <summary>
        /// Convenience constructor providing property statistics.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="member"></param>
        /// <param name="value"></param>
        public NotAvailableException(object source, string member, object value)
        {
            // A null value is traced as the text "null" instead of calling ToString on it.
            if (value != null)
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "{0} of {1} not available: {2}", source.ToString(), member, value.ToString());
            }
            else
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "{0} of {1} not available: null", source.ToString(), member);
            }
        }
        #endregion Constructors 
    }
}
