using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using CALVETIX.Shared;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// A little Helper class to provide additional helper methods for controls.
    /// </summary>
    public static class RALVAZAControlsHelpers
    {
        /// <summary>
        /// A line count of 1 or less makes the first line the last one, so it is truncated to fit.
        /// </summary>
        public static string TrimTextForDisplay(string text, int width, int height, int lines, Font font)
        {
            var retVal = String.Empty;

            // Anything to do?
            if (String.IsNullOrEmpty(text))
            {
                return retVal;
            }

            TextMeasurementHelper helper = new TextMeasurementHelper(width, font);
            return helper.TrimTextForDisplay(text, height, lines);
        }

        /// <summary>
        /// Trims a given Text to display it with the given font in the given width and height.
        /// It tries to fit the text into the bounderies with ignoring line breaks.
        /// If an overflow of the text arise the text will be truncated by inserting »…« to maintain
        /// the optical width.
        /// </summary>
        /// <param name="text">Text for filling control.</param>
        /// <param name="width">Width to fit text into</param>
        /// <param name="height">Height to fit text into</param>
        /// <param name="font">Font family to be used for text displaying</param>
        /// <returns>Truncated text if needed, else the given text.</returns>
        public static string TrimTextForDisplay(string text, int width, int height, Font font)
        {
            string retval = string.Empty;

            // Anything to do?
            if (string.IsNullOrEmpty(text))
            {
                return retval;
            }

            TextMeasurementHelper helper = new TextMeasurementHelper(width, font);
            // The line count comes from the height and the font's line height, and it is at least
            // 1.
            int lines = helper.MaxFittingLines(height);

            return helper.TrimTextForDisplay(text, height, lines);
        }

        /// <summary>
        /// Trims a given Text to display it with the given font in the given width and height.
        /// It tries to fit the text into the bounderies with ignoring line breaks.
        /// If an overflow of the text arise the text will be truncated by inserting »…√ to maintain
        /// the optical width.
        /// The height is computed by the number of given lines multiplied by line height of the font.
        /// </summary>
        /// <param name="text">Text for filling control.</param>
        /// <param name="width">Width to fit text into</param>
        /// <param name="font">Font family to be used for text displaying</param>
        /// <param name="lines">Amount of lines the control can display</param>
        /// <returns>Trimmed text if needed, else the given text.</returns>
        public static string TrimTextForDisplay(string text, int width, Font font, int lines)
        {
            string retval = string.Empty;

            // Anything to do?
            if (string.IsNullOrEmpty(text))
            {
                return retval;
            }

            TextMeasurementHelper helper = new TextMeasurementHelper(width, font);
            // The height is exactly the number of lines times the line height, so the check in
            // TrimTextForDisplay holds only while the text fits within that many lines.
            int height = lines * helper.LineHeight;

            return helper.TrimTextForDisplay(text, height, lines);
        }

        /// <summary>
        /// Sets the caption of a BaSubItem with a fixed width. If the text does not fit into one line it will
        /// try to split the text by using a line break or at least on space. Only one line break is allowed.
        /// </summary>
        /// <param name="item">BarSubItem to process</param>
        /// <param name="text">Text to set as caption</param>
        public static void SetBarSubItemCaption(BarSubItem item, string text)
        {
            // Compute the maximum width the bar sub item could have
            int maxWidth;
            // The width limit follows the ribbon style. The Top style uses the large width only if
            // the item has a large image.
            switch (item.RibbonStyle)
            {
                case RibbonItemStyles.Large:
                    maxWidth = item.LargeWidth;
                    break;
                case RibbonItemStyles.SmallWithText:
                    maxWidth = item.SmallWithTextWidth;
                    break;
                default: // Top
                    maxWidth = item.IsLargeImageExist ? item.LargeWidth : item.SmallWithTextWidth;
                    break;
            }

            // Try to display the given text in only two lines
            string caption = TrimTextForDisplay(text, Math.Max(20, maxWidth - 2), item.Font, 2);

            // Check if the text could not be truncated
            int pos = caption.LastIndexOf(' ');
            // Text without a space has no spot where it could wrap, so it is set as it is.
            if (pos < 0)
            {
                // It fits in only one line, so set and return
                item.Caption = caption;
                return;
            }

            TextMeasurementHelper helper = new TextMeasurementHelper(maxWidth, item.Font);
            Size sizeReal = helper.GetTextSize(caption);

            // process the width
            int width = sizeReal.Width;
            if (width <= maxWidth)
            {
                item.Caption = caption;
                return;
            }

            // Its to long, so check if there is a line break
            List<string> lines = helper.SplitBarSubItemCaptionIntoLines(caption);
            if (lines.Count > 1)
            {
                // Truncate until this fits into line
                string s = caption;
                // Removes words from the end until the rest fits the width, which finds how much
                // text stays on the first visual line.
                while (width > maxWidth)
                {
                    // Create new text and length of current
                    s = s.Remove(pos);
                    sizeReal = helper.GetTextSize(s);
                    width = sizeReal.Width;

                    // Process the next space and eventually abort
                    pos = s.LastIndexOf(' ');
                    if (pos < 0)
                    {
                        break;
                    }
                }

                // process the width
                if (width >= maxWidth / 2)
                {
                    // prepare for trimming if needed
                    string firstLine = lines[0];
                    // Keeps the original separator, a newline or a space, that came right after
                    // the first line.
                    char separator = caption[firstLine.Length];
                    string secondLine = lines[1];
                    sizeReal = helper.GetTextSize(secondLine);
                    width = sizeReal.Width;
                    // The second line keeps 10 pixels to spare and is truncated with an ellipsis
                    // if it is wider.
                    if (width > (maxWidth - 10))
                    {
                        helper = new TextMeasurementHelper(maxWidth - 10, item.Font);
                        secondLine = helper.TruncateText(secondLine);
                        caption = firstLine + separator + secondLine;
                    }

                    item.Caption = caption;
                    return;
                }

                // can not be parsed and splitted into two lines
                caption = TrimTextForDisplay(text, maxWidth, item.Font, 1);
            }

            item.Caption = caption;
        }

        /// <summary>
        /// Returns the font for the given language or the system default font if the language is
        /// not supported or defined.
        /// </summary>
        /// <param name="fontSize">The font size to use</param>
        /// <returns>Font to use</returns>
        public static Font GetLanguageDefaultFont(float fontSize)
        {
            //First look up the language specific Font setting from the
            string fontFamily;
            float sizeF;
            // The defaults are used when GetFontData returns true, and the values it returned are
            // used when it returns false.
            if (ApplicationSettings.GetFontData(out fontFamily, out sizeF))
            {
                //If this failed use the passed in default
                fontFamily = "Arial";
                sizeF = fontSize;
            }
            return new Font(fontFamily, sizeF);
        }
    }
}
