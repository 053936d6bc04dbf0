using System.IO;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.ViewOnline.Model;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// Implements a document class for the OnlineView.
    /// </summary>
    public class OnlineViewDocument : BaseDocument
    {
        // data
        private readonly IDServer idServer = new IDServer(1);
        /// <summary>
        /// Empty means the document has no file name yet.
        /// </summary>
        private string documentFileName = string.Empty;

        // assoc
        private UndoManager undoManager;
        private OnlineViewConfiguration configuration;

        #region Properties
        /// <summary>
        /// Gets and sets a link to the UndoManager.
        /// </summary>
        public UndoManager UndoManager
        {
            get { return undoManager; }
            set { undoManager = value; }
        }

        /// <summary>
        /// Gets a link to the OnlineViewConfiguration.
        /// </summary>
        public OnlineViewConfiguration Configuration
        {
            get { return configuration; }
        }

        /// <summary>
        /// Creates an empty configuration.
        /// </summary>
        public void New()
        {
            // The previous configuration is disposed before it is replaced.
            if (configuration != null)
            {
                configuration.Dispose();
            }

            configuration = new OnlineViewConfiguration(idServer);

            // A new document has no file, so the name is cleared.
            documentFileName = string.Empty;

            configuration.Initialize(idServer);

            if (undoManager != null)
            {
                undoManager.Clear();
            }

            // Undo history is cleared so it cannot refer to the replaced configuration.
            configuration.UndoManager = undoManager;
        }

        /// <summary>
        /// Opens an existing configuration from a given file.
        /// </summary>
        /// <param name="fileName">The file name of the OnlineViewConfiguration.</param>
        /// <param name="isTempFile">True if it is a temporary file.</param>
        /// <param name="clearOnTempFile">True if the file name has to be cleared for a temporary file.</param>
        public void Open(string fileName, bool isTempFile, bool clearOnTempFile)
        {
            // A missing file leaves the current configuration, file name and undo history
            // unchanged.
            if (!File.Exists(fileName))
            {
                return;
            }

            // read xml file
            XmlModelReader modelReader = new XmlModelReader(fileName, 262656);

            // The new configuration is read first; the old one is disposed only after reading
            // has succeeded.
            OnlineViewConfiguration newConfiguration = (OnlineViewConfiguration)modelReader.Read(OnlineViewConfiguration.Factory);

            if (configuration != null)
            {
                configuration.Dispose();
            }

            // If reading throws, the field still refers to the previous, undisposed
            // configuration.
            configuration = newConfiguration;

            // set serverId
            idServer.SetStartId(modelReader.MaxID + 1);

            // The ID server continues after the highest ID read, so new objects get IDs that are
            // not already in the file.
            configuration.Initialize(idServer);

            // A temporary file never becomes the document's name; the previous name is kept unless
            // clearing is requested.
            if (!isTempFile)
            {
                documentFileName = fileName;
            }
            else if (clearOnTempFile)
            {
                documentFileName = string.Empty;
            }

            if (undoManager != null)
            {
                undoManager.Clear();
            }

            configuration.UndoManager = undoManager;
        }

        /// <summary>
        /// Saves the configuration to a given file.
        /// </summary>
        /// <param name="fileName">The file name of the OnlineViewConfiguration.</param>
        /// <param name="isTempFile">True if it is a temporary file.</param>
        /// <param name="resetModifiedIfTempFile">True if the modified flag has to be reset.</param>
        public void Save(string fileName, bool isTempFile, bool resetModifiedIfTempFile)
        {
            // write xml file
            XmlModelWriter modelWriter = new XmlModelWriter(fileName, DocumentType.OnlineViewConfiguration, 262656);
            // The writer is not closed if Write throws.
            modelWriter.Write(configuration);
            modelWriter.Close();

            // Only a real save sets the file name and always clears the modified flag.
            if (!isTempFile)
            {
                documentFileName = fileName;
                configuration.Modified = false;
                return;
            }

            // A temporary save leaves the modified flag set unless a reset is requested.
            if (resetModifiedIfTempFile)
            {
                configuration.Modified = false;
            }
        }

        /// <summary>
        /// The dirty flag according to BaseDocument.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                // check if there is no document
                if (configuration == null)
                {
                    // With no configuration loaded there is nothing to save.
                    return false;
                }

                return configuration.Modified;
            }
        }

        /// <summary>
        /// Gets the filename of the document.
        /// </summary>
        public string FileName
        {
            get { return documentFileName; }
        }
        #endregion Properties
    }
}
