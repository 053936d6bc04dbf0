using System;
using CALVETIX.Shared;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Base;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Base for configuration writers. Subclasses implement Write and Dispose(bool).
    /// </summary>
    public abstract class ModelWriter : IDisposable, IModelWriter
    {
        #region Your abstract methods and deconstructors

        /// <summary>
        /// Implementation of the Dispose() Pattern
        /// </summary>
        /// <param name="disposing">True: Disposing; False: Finalizing/On GC</param>
        protected abstract void Dispose(Boolean disposing);

        /// <summary>
        /// Destructor
        /// </summary>
        ~ModelWriter()
        {
            // Runs only when Dispose was not called. Dispose(false) must not touch other managed
            // objects, which may already have been finalized.
            Dispose(false);
        }

        #endregion Your abstract methods and deconstructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="documentType">Doc Type</param>
        /// <param name="fileVersion">File version</param>
        public ModelWriter(DocumentType documentType,
                           Int32 fileVersion)
        {
            this.documentType = documentType;
            this.fileVersion = fileVersion;
        }

        #region Implementation of IModelWriter Interface

        /// <summary>
        /// Writes an object to the file
        /// </summary>
        /// <param name="obj">Object to write</param>
        public abstract void Write(ISerializable obj);

        /// <summary>
        /// Document type for this writer instance
        /// </summary>
        public DocumentType DocType
        {
            get { return documentType; }
        }

        /// <summary>
        /// Implementation of the Dispose() pattern.
        /// </summary>
        public void Dispose()
        {
            // After an explicit Dispose the finalizer is suppressed, so Dispose(false) does not
            // run as well.
            Dispose(true);
            // take it off GC finalize stack
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Version of the file format that is being written
        /// </summary>
        public Int32 Version
        {
            get { return fileVersion; }
        }

        #endregion Implementation of IModelWriter Interface

        #region Not Implemented

        /// <summary>
        /// Not available due to no template implementation for IPEmotion.
        /// </summary>
        public void WriteTemplate(String templateName,
                                  String templateDescription,
                                  String templateImage,
                                  ISerializable obj)
        {
            // Always throws, because this writer offers no templates.
            throw new NotAvailableException(this,
                                            "WriteTemplate");
        }

        /// <summary>
        /// Not available due to no template implementation for IPEmotion.
        /// </summary>
        public void Close()
        {
        }

        #endregion Not Implemented

        /// <summary>
        /// Documenttype for this writer
        /// </summary>
        protected readonly DocumentType documentType;

        /// <summary>
        /// Fileversion to be written
        /// </summary>
        private Int32 fileVersion;
    }
}
