using CALVETIX.IPEmotion.Base;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Application specific interface.
    /// </summary>
    public interface IApplicationData : IProgramExecutor
    {
        /// <summary>
        /// Saves current workspace.
        /// </summary>
        /// <param name="fileName">file to save to.</param>
        void SaveWorkspace( string fileName );

        /// <summary>
        /// Opens Workspace from ibf file.
        /// </summary>
        /// <param name="fileName">file to open.</param>
        void OpenWorkspaceFromIbf( string fileName );

        /// <summary>
        /// Exports app configuration to a configuration zip file.
        /// </summary>
        /// <param name="service">xcp service to export.</param>
        /// <param name="fileName">file to export to.</param>
        /// <returns>resulting file name including extension.</returns>
        string ExportAppConfigurationOfXcpService( IServiceXcpOnEthernet service, string fileName );

        /// <summary>
        /// Get the cloud settings
        /// </summary>
        CloudSettings CloudSettings{ get; }
    }
}
