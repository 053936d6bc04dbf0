namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>A logfile that the ErrorHandler writes lines to.</summary>
    public interface ILogfileWriter
    {
        void WriteLine(string line);
    }
}
