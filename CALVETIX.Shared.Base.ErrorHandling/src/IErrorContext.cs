namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>The context an error is collected in: its tag and how it is logged.</summary>
    public interface IErrorContext
    {
        string Tag { get; }

        LogfileFlags Flags { get; }
    }
}
