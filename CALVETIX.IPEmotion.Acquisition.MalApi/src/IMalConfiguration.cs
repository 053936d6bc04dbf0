namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface einer MAL-Konfiguration: the top node of one device plug-in's tree.
    /// </summary>
    public interface IMalConfiguration : IMalNode
    {
        /// <summary>
        /// True while the configuration is selected in the tree.
        /// </summary>
        bool Selected
        {
            get;
        }
    }
}
