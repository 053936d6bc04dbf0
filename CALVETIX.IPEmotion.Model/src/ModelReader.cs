using System;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Base;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Common base for configuration readers. Subclasses implement Read and call HandleID for every
    /// ID met while reading.
    /// </summary>
    public abstract class ModelReader : IModelReader
    {
        #region Spezialisierung des IModelReader

        /// <summary>
        /// Reads the data from the file and returns the root object
        /// </summary>
        /// <param name="relatedFactory">Factory, with the same file version.</param>
        /// <returns>The root object</returns>
        public abstract ISerializable Read(IFactory relatedFactory);

        /// <summary>
        /// For DocType-Property in IModelReader
        /// </summary>
        public DocumentType DocType
        {
            get { return documentType; }
        }

        #endregion Spezialisierung des IModelReader

        /// <summary>
        /// File-Version of the IPEmotion
        /// </summary>
        /// <param name="fileVersion">Current file version of the model data</param>
        protected ModelReader(Int32 fileVersion)
        {
            // currentFileVersion is the version the model supports. fileVersion, which subclasses
            // set, is the version found in the file.
            currentFileVersion = fileVersion;
        }

        /// <summary>
        /// Checks if the new ID is greater than the Max ID. If so, the new ID
        /// will be storred in maxId.
        /// </summary>
        /// <param name="newId">ID that was read</param>
        protected void HandleID(Int32 newId)
        {
            // Only raises maxId; a lower or equal ID changes nothing.
            if (newId > maxId)
            {
                maxId = newId;
            }
        }

        /// <summary>
        /// Performs internal basic steps, that are equal for all readers
        /// </summary>
        protected virtual void Reading()
        {
            // Must run at the start of each read so that MaxID from an earlier read does not carry
            // over. After it, MaxID is at least 1.
            maxId = 1;
        }

        /// <summary>
        /// Document type, that will be read
        /// </summary>
        protected DocumentType documentType;

        /// <summary>
        /// FileVersion of the read document
        /// </summary>
        protected Int32 fileVersion;

        /// <summary>
        /// Fileversion of the currently available model data
        /// </summary>
        protected Int32 currentFileVersion;

        /// <summary>
        /// Max used ID during reading
        /// </summary>
        protected Int32 maxId;

        /// <summary>
        /// Factory for model data
        /// </summary>
        protected IPEmotionFactory factory;

        #region Not implemented interface methods

        /// <summary>
        /// Not available due to no template implementation for IPEmotion.
        /// </summary>
        public int Count
        {
            get
            {
                // Always 0, since there are no templates.
                return 0;
            }
        }

        /// <summary>
        /// Property for the current version
        /// </summary>
        public int CurrentVersion
        {
            get
            {
                return currentFileVersion;
            }
            set
            {
                currentFileVersion = value;
            }
        }

        /// <summary>
        /// File version of the configuration
        /// </summary>
        public int Version
        {
            get
            {
                return fileVersion;
            }
        }

        /// <summary>
        /// Max used ID during reading of configuration
        /// </summary>
        public int MaxID
        {
            get
            {
                return maxId;
            }
        }

        /// <summary>
        /// Not available dut to no template implementation for IPEmotion.
        /// </summary>
        public bool IsTemplate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Not available dut to no template implementation for IPEmotion.
        /// </summary>
        public void GetTemplate(int index,
                                out string templateName,
                                out string templateImage,
                                out string templateDescription,
                                out ISerializable modelObject)
        {
            // Always throws. With Count at 0 and IsTemplate false, callers have no valid index to
            // ask for.
            throw new NotAvailableException(this,
                                            "GetTemplate");
        }

        #endregion Not implemented interface methods
    }
}
