using System;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>Thrown when a file was written by a newer version than the program reads.</summary>
    public class IncompatibleVersionException : ApplicationException
    {
        public IncompatibleVersionException(string message) : base(message)
        {
        }
    }
}
