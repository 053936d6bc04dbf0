namespace CALVETIX.IPEmotion.DataIO
{
    /// <summary>
    /// Selects whether the importer or exporter of a format is queried; values outside these two
    /// leave a DataPluginInfo without declaration or settings files.
    /// </summary>
    public enum DataPluginType : uint
    {
        /// <summary>
        /// Export-Dateiformat
        /// </summary>
        Export = 0,
        /// <summary>
        /// Import-Dateiformat
        /// </summary>
        Import = 1
    }

    /// <summary>
    /// Delegate to get the allowed export channels amount to process
    /// </summary>
    /// <returns>Allowed number of channels</returns>
    public delegate int GetLicensedChannelCountDelegate();

    /// <summary>
    /// Delegate for checking if dataio format is usable
    /// </summary>
    /// <param name="formatId">format id</param>
    /// <returns>true if format is licensed and can be used otherwise false</returns>
    public delegate bool IsFormatLicensedDelegate(string formatId);
}
