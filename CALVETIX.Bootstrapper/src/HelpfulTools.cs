namespace CALVETIX.Bootstrapper
{
    /// <summary>
    /// A configuration item with a help page for the details pane.
    /// </summary>
    public interface IDetailsHtmlPage
    {
        string DetailsHtmlPage { get; }
    }

    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
