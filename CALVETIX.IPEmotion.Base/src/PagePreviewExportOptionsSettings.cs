using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Xml;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>
    /// Adds Color, Encoding and ImageFormat entries to CommonSettings, stored as text in group/tag
    /// nodes under the settings root.
    /// </summary>
    internal class PagePreviewExportOptionsSettings : CommonSettings
    {
        /// <summary>
        /// These tokens are the saved text for each image format; GetImageFormatEntry and the
        /// ImageFormat MakeEntry must use the same set.
        /// </summary>
        private const string ImageFormatBMP = "BMP";
        private const string ImageFormatEMF = "EMF";
        private const string ImageFormatGIF = "GIF";
        private const string ImageFormatJPEG = "JPEG";
        private const string ImageFormatPNG = "PNG";
        private const string ImageFormatTIFF = "TIFF";
        private const string ImageFormatWMF = "WMF";
        /// <summary>
        /// Attribute that records whether a color was saved by name or as an ARGB integer.
        /// </summary>
        private const string TypeAttributeName = "colorType";
        private const string CodePageAttributeName = "codePage";

        #region public methods

        /// <summary>
        /// Get the value of an entry which is searched in the settings file by the given
        /// entry name.
        /// </summary>
        /// <param name="groupName">Name of a group node.</param>
        /// <param name="tagName">Entry name in settings.</param>
        /// <param name="defaultValue">Value to be returned if item not found.</param>
        public Color GetColorEntry(string groupName, string tagName, Color defaultValue)
        {
            if (SettingsRootNode == null)
            {
                return defaultValue;
            }

            XmlNode groupNode = SettingsRootNode.SelectSingleNode(groupName);
            if (groupNode == null)
            {
                return defaultValue;
            }

            XmlNode node = groupNode.SelectSingleNode(tagName);
            if (node == null)
            {
                return defaultValue;
            }

            // The type attribute decides how the text is parsed; without it the default is
            // returned even when text is present.
            XmlAttribute colorType = node.Attributes[TypeAttributeName];

            if (colorType != null)
            {
                // Type "String" holds a color name, e.g. "Red"; an empty name falls through to the
                // default.
                if (colorType.InnerText.Equals(typeof(string).Name) && !String.IsNullOrEmpty(node.InnerText))
                {
                    return Color.FromName(node.InnerText);
                }
                else if (colorType.InnerText.Equals(typeof(int).Name))
                {
                    // Type "Int32" holds a signed ARGB value, e.g. -16777216 for opaque black.
                    return Color.FromArgb(Convert.ToInt32(node.InnerText));
                }
            }

            return defaultValue;
        }







        /// <summary>
        /// Get the value of an entry which is searched in the settings file by the given
        /// entry name.
        /// </summary>
        /// <param name="groupName">Name of a group node.</param>
        /// <param name="tagName">Entry name in settings.</param>
        /// <param name="defaultValue">Value to be returned if item not found.</param>
        public Encoding GetEncodingEntry(string groupName, string tagName, Encoding defaultValue)
        {
            if (SettingsRootNode == null)
            {
                return defaultValue;
            }

            XmlNode groupNode = SettingsRootNode.SelectSingleNode(groupName);
            if (groupNode == null)
            {
                return defaultValue;
            }

            XmlNode node = groupNode.SelectSingleNode(tagName);
            if (node == null)
            {
                return defaultValue;
            }

            // The code page attribute, not the web name in the node text, is what gets parsed back
            // into an Encoding.
            XmlAttribute codePage = node.Attributes[CodePageAttributeName];
            if (codePage == null)
            {
                return defaultValue;
            }

            int iCodePage = Convert.ToInt32(codePage.InnerText);
            return Encoding.GetEncoding(iCodePage);
        }

        /// <summary>
        /// Get the value of an entry which is searched in the settings file by the given
        /// entry name.
        /// </summary>
        /// <param name="groupName">Name of a group node.</param>
        /// <param name="tagName">Entry name in settings.</param>
        /// <param name="defaultValue">Value to be returned if item not found.</param>
        public ImageFormat GetImageFormatEntry(string groupName, string tagName, ImageFormat defaultValue)
        {
            if (SettingsRootNode == null)
            {
                return defaultValue;
            }

            XmlNode groupNode = SettingsRootNode.SelectSingleNode(groupName);
            if (groupNode == null)
            {
                return defaultValue;
            }

            XmlNode node = groupNode.SelectSingleNode(tagName);
            if (node == null)
            {
                return defaultValue;
            }

            // Matching is exact and case-sensitive; any unknown text returns the default.
            switch (node.InnerText)
            {
                case PagePreviewExportOptionsSettings.ImageFormatBMP:
                    return ImageFormat.Bmp;

                case PagePreviewExportOptionsSettings.ImageFormatEMF:
                    return ImageFormat.Emf;

                case PagePreviewExportOptionsSettings.ImageFormatGIF:
                    return ImageFormat.Gif;

                case PagePreviewExportOptionsSettings.ImageFormatJPEG:
                    return ImageFormat.Jpeg;

                case PagePreviewExportOptionsSettings.ImageFormatPNG:
                    return ImageFormat.Png;

                case PagePreviewExportOptionsSettings.ImageFormatTIFF:
                    return ImageFormat.Tiff;

                case PagePreviewExportOptionsSettings.ImageFormatWMF:
                    return ImageFormat.Wmf;

                default:
                    return defaultValue;
            }
        }












        /// <summary>
        /// Adds an OptionsType.COLOR entry to the settings.
        /// </summary>
        /// <param name="groupName">Name of a group node.</param>
        /// <param name="tagName">Entry name in settings.</param>
        /// <param name="entryValue">The color value.</param>
        public void MakeEntry(string groupName, string tagName, Color entryValue)
        {
            // Writes an empty entry first so the group and tag nodes exist before the lookups
            // below.
            MakeEntry(groupName, tagName, string.Empty);
            XmlNode settingsRootNode = SettingsRootNode;

            if (settingsRootNode == null)
            {
                return;
            }

            XmlNode groupNode = settingsRootNode.SelectSingleNode(groupName);
            if (groupNode == null)
            {
                return;
            }

            XmlNode node = groupNode.SelectSingleNode(tagName);
            if (node == null)
            {
                return;
            }

            XmlAttributeCollection attributes = node.Attributes;
            // Appended after the base write; if the node already carries this attribute, the
            // append replaces it.
            XmlAttribute colorType = node.OwnerDocument.CreateAttribute(PagePreviewExportOptionsSettings.TypeAttributeName);
            attributes.Append(colorType);

            if (entryValue.IsNamedColor)
            {
                // Stores the type name "String", the value GetColorEntry expects for named colors.
                colorType.Value = entryValue.Name.GetType().Name;
                node.InnerText = entryValue.Name;
            }
            else
            {
                // Stores "Int32" and the ARGB value, e.g. -16777216 for opaque black.
                colorType.Value = entryValue.ToArgb().GetType().Name;
                node.InnerText = entryValue.ToArgb().ToString();
            }
        }











        /// <summary>
        /// Adds an OptionsType.ENCODING entry to the settings.
        /// </summary>
        /// <param name="groupName">Name of a group node.</param>
        /// <param name="tagName">Entry name in settings.</param>
        /// <param name="entryValue">The encoding value.</param>
        public void MakeEntry(string groupName, string tagName, Encoding entryValue)
        {
            // Base write with empty text makes sure the node exists before the code page attribute
            // is attached.
            MakeEntry(groupName, tagName, string.Empty);

            XmlNode settingsRootNode = SettingsRootNode;

            if (settingsRootNode == null)
            {
                return;
            }

            XmlNode groupNode = settingsRootNode.SelectSingleNode(groupName);
            if (groupNode == null)
            {
                return;
            }

            XmlNode node = groupNode.SelectSingleNode(tagName);
            if (node == null)
            {
                return;
            }

            XmlAttributeCollection attributes = node.Attributes;
            XmlAttribute codePage = node.OwnerDocument.CreateAttribute(CodePageAttributeName);
            attributes.Append(codePage);
            // The code page is what gets read back; the web name only makes the node readable.
            codePage.Value = entryValue.CodePage.ToString();
            node.InnerText = entryValue.WebName;
        }

        /// <summary>
        /// Adds an OptionsType.IMAGE_FORMAT entry to the settings.
        /// </summary>
        /// <param name="groupName">Name of a group node.</param>
        /// <param name="tagName">Entry name in settings.</param>
        /// <param name="entryValue">The image format value.</param>
        public void MakeEntry(string groupName, string tagName, ImageFormat entryValue)
        {
            // Base write makes sure the node exists; its text is then replaced by the format
            // token.
            MakeEntry(groupName, tagName, string.Empty);

            XmlNode settingsRootNode = SettingsRootNode;

            if (settingsRootNode == null)
            {
                return;
            }

            XmlNode groupNode = settingsRootNode.SelectSingleNode(groupName);
            if (groupNode == null)
            {
                return;
            }

            XmlNode node = groupNode.SelectSingleNode(tagName);
            if (node == null)
            {
                return;
            }

            // Compared by Guid, since ImageFormat instances for the same format need not be the
            // same object.
            if (entryValue.Guid == ImageFormat.Bmp.Guid)
            {
                node.InnerText = PagePreviewExportOptionsSettings.ImageFormatBMP;
            }
            else if (entryValue.Guid == ImageFormat.Emf.Guid)
            {
                node.InnerText = PagePreviewExportOptionsSettings.ImageFormatEMF;
            }
            else if (entryValue.Guid == ImageFormat.Gif.Guid)
            {
                node.InnerText = PagePreviewExportOptionsSettings.ImageFormatGIF;
            }
            else if (entryValue.Guid == ImageFormat.Jpeg.Guid)
            {
                node.InnerText = PagePreviewExportOptionsSettings.ImageFormatJPEG;
            }
            else if (entryValue.Guid == ImageFormat.Png.Guid)
            {
                node.InnerText = PagePreviewExportOptionsSettings.ImageFormatPNG;
            }
            else if (entryValue.Guid == ImageFormat.Tiff.Guid)
            {
                node.InnerText = PagePreviewExportOptionsSettings.ImageFormatTIFF;
            }
            else if (entryValue.Guid == ImageFormat.Wmf.Guid)
            {
                node.InnerText = PagePreviewExportOptionsSettings.ImageFormatWMF;
            }
            else
            {
                // Any other format is saved as PNG, so it reads back as PNG.
                node.InnerText = PagePreviewExportOptionsSettings.ImageFormatPNG;
            }
        }

        #endregion public methods


    }
}
