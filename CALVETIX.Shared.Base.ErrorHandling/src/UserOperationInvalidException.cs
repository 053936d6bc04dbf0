using System;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>Thrown when the user asks for an operation that is not allowed, e.g. beyond a limit.</summary>
    public class UserOperationInvalidException : Exception
    {
        public UserOperationInvalidException(string message) : base(message)
        {
        }
    }
}
