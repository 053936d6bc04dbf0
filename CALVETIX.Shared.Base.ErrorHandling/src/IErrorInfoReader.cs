using System.Collections;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>Read access to an error: its code and its informations (name, text).</summary>
    public interface IErrorInfoReader
    {
        ErrorCode Code { get; }

        IDictionary Infos { get; }
    }
}
