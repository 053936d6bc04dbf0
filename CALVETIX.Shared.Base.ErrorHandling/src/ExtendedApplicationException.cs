using System;
using System.Collections;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>An exception with an error code and informations; its message is built from them.</summary>
    public class ExtendedApplicationException : ApplicationException, IErrorInfoReader
    {
        protected static readonly MessageBuilder messageBuilder = new MessageBuilder();
        protected readonly ErrorInfo errorInfo;

        public ExtendedApplicationException(ErrorCode code)
        {
            errorInfo = new ErrorInfo(code);
        }

        public ExtendedApplicationException(ErrorCode code, Exception innerException) : base(code.ToString(), innerException)
        {
            errorInfo = new ErrorInfo(code);
        }

        public ErrorCode Code
        {
            get { return errorInfo.Code; }
        }

        public IDictionary Infos
        {
            get { return errorInfo.Infos; }
        }

        public override string Message
        {
            get { return messageBuilder.FormatMessage(this); }
        }

        public ExtendedApplicationException AddInfo(AddInfoKey key, object value)
        {
            errorInfo.AddInfo(key, value);
            return this;
        }
    }
}
