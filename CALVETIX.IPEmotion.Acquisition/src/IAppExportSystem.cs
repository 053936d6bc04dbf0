using System.Diagnostics.CodeAnalysis;

namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// Provides methods for exporting application measurement file to external system
    /// or convert the file to a different format.
    /// </summary>
    public interface IAppExportSystem
    {
        /// <summary>
        /// Gets the name of the export system.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Name")]
        string Name { get; }

        /// <summary>
        /// Exports the application measurement file to external system or converts it to a different format.
        /// </summary>
        /// <param name="fileName">Application measurement file.</param>
        /// <returns>Exported file name.</returns>
        string ExportAppFileToSystem(string fileName);
    }
}
