using System;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>Thrown by a property setter when the given value is not valid for it.</summary>
    public class ParameterValueInvalidException : ApplicationException
    {
        public ParameterValueInvalidException()
        {
        }

        public ParameterValueInvalidException(string message) : base(message)
        {
        }

        /// <summary>The value is invalid from the given character position on.</summary>
        public ParameterValueInvalidException(string message, int position) : base(message)
        {
            Position = position;
        }

        public int Position { get; private set; }
    }
}
