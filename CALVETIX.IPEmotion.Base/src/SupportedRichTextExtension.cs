using System;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>Helper class to getting supported rich text file extensions.</summary>
    public static class SupportedRichTextExtension
    {
        #region public static methods

        /// <summary>
        /// Get a string which shows all file Extensions for indexing and search in the
        /// OpenFileDialog.
        /// </summary>
        /// <returns>String which contains all Extensions.</returns>
        public static string GetRichTextAllFormats()
        {
            // Produces a file dialog filter such as "<label>(*.rtf,*.txt)|*.rtf;*.txt".
            return GetImageFilter(extensions);
        }
        #endregion public static methods

        #region private static methods
        // Rich Text Files are only implemented in the IPEmotion shell at the moment - unfortunately this dll must know this type!
        private static string[] extensions = {
            ".rtf",
            ".txt"
            };

        /// <summary>
        /// With an empty list, the result is an empty string rather than a filter with an empty
        /// pattern.
        /// </summary>
        private static string GetImageFilter(string[] supportedExtensions)
        {
            string returnValue = string.Empty;

            if (supportedExtensions.Length > 0)
            {
                // The display part lists patterns separated by commas; the pattern part after "|"
                // uses semicolons, which the dialog needs.
                returnValue = Properties.Resources.RICH_TEXT_FILES + "(";
                for (int i = 0; i < supportedExtensions.Length; i++)
                {
                    returnValue += "*" + supportedExtensions[i];

                    if (i < (supportedExtensions.Length - 1))
                    {
                        returnValue += ",";
                    }
                }

                returnValue += ")|";

                for (int i = 0; i < supportedExtensions.Length; i++)
                {
                    returnValue += "*" + supportedExtensions[i];

                    if (i < (supportedExtensions.Length - 1))
                    {
                        returnValue += ";";
                    }
                }
            }

            return returnValue;
        }
        #endregion private static methods
    }
}
