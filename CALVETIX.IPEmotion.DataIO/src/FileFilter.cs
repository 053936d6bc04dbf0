using System;

namespace CALVETIX.IPEmotion.DataIO
{
    /// <summary>
    ///  Structure to couple filter name and extension 
    /// </summary>
    public class FileFilter
    {
        /// <summary>
        /// Type enumeration to declare if a filter is used for the load or the save dialog
        /// </summary>
        public enum Type
        {
            LOAD = 0,
            SAVE = 1,
        }

        private readonly string name = string.Empty;
        private readonly string extension = string.Empty;
        private string profile = string.Empty;

        /// <summary>
        /// Gets the name of the filter.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Gets the file extension.
        /// </summary>
        public string Extension
        {
            get { return extension; }
        }

        /// <summary>
        /// Gets/sets the option profile.
        /// </summary>
        public string OptionProfile
        {
            get { return profile; }
            set { profile = value; }
        }

        /// <summary>
        /// Gets the option profile, or if it is not defined, the filter name.
        /// </summary>
        public string OptionProfileOrName
        {
            get
            {
                // The literal "Default" is the marker for "no separate profile"; the two-argument
                // constructor sets it, so those filters report their filter name instead.
                if (String.Equals(profile, "Default"))
                {
                    return name;
                }
                else
                {
                    return profile;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the FileFilter class.
        /// </summary>
        /// <param name="name">Name of the filter.</param>
        /// <param name="extension">Extension of the file.</param>
        public FileFilter(string name, string extension)
        {
            this.name = name;
            this.extension = extension;
            // Set to "Default" rather than left empty so that OptionProfileOrName falls back to
            // the filter name.
            profile = "Default";
        }

        /// <summary>
        /// Initializes a new instance of the FileFilter class.
        /// </summary>
        /// <param name="name">Name of the filter.</param>
        /// <param name="extension">The extension.</param>
        /// <param name="optionProfile">The option profile.</param>
        public FileFilter(string name, string extension, string optionProfile)
        {
            this.name = name;
            this.extension = extension;
            // The profile is stored as given, so passing "Default" here gives the same behaviour
            // as the two-argument constructor.
            this.profile = optionProfile;
        }
    }
}
