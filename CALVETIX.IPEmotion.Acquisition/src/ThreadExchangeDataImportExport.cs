namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// Data for a background import or export of a MAL subtree to or from a file.
    /// </summary>
    public class ThreadExchangeDataImportExport : ThreadExchangeData
    {
        /// <summary>
        /// Begin node of the serialization.
        /// </summary>
        public Model.MalNode TargetNode
        {
            get;
            set;
        }

        /// <summary>
        /// ExternalFormat of the serialized MAL subtree.
        /// </summary>
        public MalPool.MalExternalFormat Format
        {
            get;
            set;
        }

        /// <summary>
        /// File name to export to or import from.
        /// </summary>
        public string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// Contains the error message if an error occurs.
        /// </summary>
        public string ErrorMessage
        {
            get;
            set;
        }

        /// <summary>
        /// true indicates an import action otherwise export action
        /// </summary>
        public bool Import
        {
            get;
            set;
        }
    }
}
