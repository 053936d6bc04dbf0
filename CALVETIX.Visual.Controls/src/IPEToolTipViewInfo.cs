using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.ToolTip.ViewInfo;
using System;
using System.Drawing;
using System.Drawing.Text;

namespace CALVETIX.Visual.Controls
{
    //Viewinfo, for calculating the size of the tooltip
    public class IPEToolTipViewInfo : ToolTipViewInfo
    {
        /// <summary>
        /// Returns the size the tooltip text needs: roughly forty "M" widths per line, widened to
        /// fit any single word over forty characters, with every measurement capped at two thirds
        /// of the working area.
        /// </summary>
        protected override Size CalcTextSize(string text, AppearanceObject appearance)
        {
            //If text is empty, no additional size must be added
            if(text == string.Empty)
            {
                // Only an exact empty string gets here; null or whitespace-only text is still
                // measured.
                return Size.Empty;
            }

            //Create a default graphics for measuring
            GraphicsInfo.Default.AddGraphics(null);

            // The finally block releases the graphics added above, even if a measurement throws.
            try
            {
                //Get the maximum possible width (2/3 of working area)
                int iMaxWidth = GetWorkingArea(Point.Empty).Width * 2 / 3;

                //Estimate the width of a standard character
                SizeF sizeF = appearance.CalcTextSize(GraphicsInfo.Default.Cache, appearance.GetStringFormat(TextOptions.DefaultOptionsMultiLine), "M", iMaxWidth);

                //Desired width of the tip
                int iTargetWidth = (int)(sizeF.Width * 40.0f);

                //Calculate the target width by splitting the text
                foreach (string sText in text.Split(new char[] { }, StringSplitOptions.RemoveEmptyEntries))
                {

                    //Only calculate the width if the text is larger than our target width
                    if (sText.Length > 40)
                    {
                        // Words are measured against iMaxWidth, so a very long word can widen the
                        // tip only up to that limit.
                        sizeF = appearance.CalcTextSize(GraphicsInfo.Default.Cache, appearance.GetStringFormat(TextOptions.DefaultOptionsMultiLine), sText, iMaxWidth);

                        //If the current width is large than the target width, set the target width to the current width
                        if (sizeF.Width > iTargetWidth)
                        {
                            iTargetWidth = (int)sizeF.Width;
                        }                        
                    }
                }

                //Calculate the entire text for the calculated width and return it
                sizeF = appearance.CalcTextSize(GraphicsInfo.Default.Cache, appearance.GetStringFormat(TextOptions.DefaultOptionsMultiLine), text, iTargetWidth);
                // ToSize rounds the float size to whole pixels.
                return sizeF.ToSize();
            }
            finally
            {
                GraphicsInfo.Default.ReleaseGraphics();
            }
        }
    }
}
