using System.IO;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// Implements a document class for the Project parameters.
    /// </summary>
    public class ProjectParameterDocument : BaseDocument
    {
        private readonly IDServer idServer = new IDServer(1);
        private string documentFileName = string.Empty;

        // assoc
        private UndoManager undoManager;
        private ProjectConfiguration configuration;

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
        /// Gets a link to the ProjectConfiguration.
        /// </summary>
        public ProjectConfiguration Configuration
        {
            get { return configuration; }
        }

        /// <summary>
        /// Creates an empty configuration.
        /// </summary>
        public void New()
        {
            // The previous configuration is replaced without disposal.
            configuration = new ProjectConfiguration();

            documentFileName = string.Empty;

            configuration.Initialize(idServer);

            if (undoManager != null)
            {
                undoManager.Clear();
            }

            configuration.UndoManager = undoManager;
        }

        /// <summary>
        /// Opens an existing project parameters from a given file.
        /// </summary>
        /// <param name="fileName">The file name of the ProjectConfiguration.</param>
        /// <param name="isTempFile">True if it is a temporary file.</param>
        /// <param name="clearOnTempFile">True if the file name has to be cleared for a temporary file.</param>
        public void Open(string fileName, bool isTempFile, bool clearOnTempFile)
        {
            // A missing or zero-length file is treated as nothing to open and leaves the state
            // unchanged.
            if (!File.Exists(fileName) || new FileInfo(fileName).Length == 0)
            {
                // empty file
                return;
            }

            // read xml file
            XmlModelReader modelReader = new XmlModelReader(fileName, 65536);

            // The previous configuration is replaced without disposal.
            configuration = (ProjectConfiguration)modelReader.Read(ProjectConfiguration.Factory);

            // set serverId
            idServer.SetStartId(modelReader.MaxID + 1);

            // The ID server continues after the highest ID read.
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

            // Undo history is cleared so it cannot refer to the replaced configuration.
            configuration.UndoManager = undoManager;
        }

        /// <summary>
        /// Saves the project parameters to a given file.
        /// </summary>
        /// <param name="fileName">The file name of the ProjectConfiguration.</param>
        /// <param name="isTempFile">True if it is a temporary file.</param>
        /// <param name="resetModifiedIfTempFile">True if the modified flag has to be reset.</param>
        public void Save(string fileName, bool isTempFile, bool resetModifiedIfTempFile)
        {
            // write xml file
            XmlModelWriter modelWriter = new XmlModelWriter(fileName, DocumentType.ProjectConfiguration, 65536);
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
