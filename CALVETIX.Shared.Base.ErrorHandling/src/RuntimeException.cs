using System;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>An error at run time, told to the user by its description and details.</summary>
    public class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string description)
        {
            Description = description;
        }

        public string Description { get; set; }

        public string Details { get; set; }

        public override string Message
        {
            get { return string.IsNullOrEmpty(Details) ? Description ?? base.Message : Description + Environment.NewLine + Details; }
        }
    }
}
