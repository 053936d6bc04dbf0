using System.Runtime.CompilerServices;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>
    /// Summary description for NamespaceDoc.
    /// </summary>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
