using System.Collections.Generic;
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.Utils;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Measures text with TextRenderer against a fixed width and font and fits it into a line count
    /// by wrapping at spaces and cutting with "…". The line height is held in a static field, so
    /// every new instance overwrites it for all others.
    /// </summary>
    internal class TextMeasurementHelper
    {
        #region Constants

        private static readonly char[] wordSeperator = new char[] { ' ' };
        private static readonly char[] lineSeperator = new char[] { '\n' };

        #endregion

        #region Static Fields

        /// <summary>
        /// This is shared by all instances and holds the value from the most recent constructor
        /// call, whatever font that call used.
        /// </summary>
        private static int lineHeight;

        #endregion

        #region Fields

        private readonly int width;
        private readonly Font font;
        private readonly bool forceLineBreaks;

        #endregion

        #region Constructors

        internal TextMeasurementHelper(int w, Font f)
            : this(w, f, false)
        {
        }

        internal TextMeasurementHelper(int w, Font f, bool forceBreaks)
        {
            width = w;
            font = f;
            forceLineBreaks = forceBreaks;

            Size MaxSize = new Size(2048, 2048);
            // Height of one rendered line of this font. It sets the limit in
            // DoesTextFitIntoOneLine and the divisor in MaxFittingLines, so it must be set before
            // either runs.
            lineHeight = TextRenderer.MeasureText("X", font, MaxSize, TextFormatFlags.HorizontalCenter).Height;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Measures on one line with no wrapping. The 2048 box only caps the result, so wider text
        /// reports at most 2048.
        /// </summary>
        private int GetTextSingleLineWidth(string text)
        {
            Size MaxSize = new Size(2048, 2048);
            return TextRenderer.MeasureText(text, font, MaxSize, TextFormatFlags.SingleLine).Width;
        }

        /// <summary>
        /// Splits text into single visible lines based on a string representation.
        /// It does split only where a visible line is longer than the given width and checks for every word.
        /// Also, Line Splits will not be considered here.
        /// </summary>
        /// <param name="text">Text to split</param>
        /// <returns>List of strings whereas each string represents a visible line</returns>
        private List<string> SplitTextIntoLines(string text)
        {
            List<string> retval = new List<string>();

            // Splitting on single spaces turns consecutive spaces into empty words. An empty word
            // adds only a space to the line being built.
            string[] words = text.Split(wordSeperator);
            int index = 0;
            string line = string.Empty;
            string incompleteLine = string.Empty;
            while (index < words.Length)
            {
                // the complete text does not fit into one line
                incompleteLine = incompleteLine + words[index];
                // If the word just added overflows, the words gathered before it form a finished
                // visual line, and this word begins the next one.
                if (!this.DoesTextFitIntoOneLine(incompleteLine))
                {
                    // An empty line means a single word is wider than the width by itself. That
                    // word is cut with an ellipsis and becomes its own line.
                    if (string.IsNullOrEmpty(line))
                    {
                        //truncate incompleteLine with ... because one word is to long for the given width
                        line = this.TruncateText(incompleteLine);
                        incompleteLine = string.Empty;
                    }
                    else
                    {
                        // The overflowing word moves on to start the next visual line. The
                        // trailing space is added again further down.
                        incompleteLine = words[index];
                    }

                    retval.Add(line);
                }

                // After a single long word was truncated, this clears line and the next word
                // starts fresh.
                line = incompleteLine;

                //check for end
                ++index;
                if (index >= words.Length)
                {
                    continue; 
                }

                //there were more words... prepare for nex words
                if (!string.IsNullOrEmpty(incompleteLine))
                {
                    incompleteLine += " ";
                }
            }

            //check for words in line
            if (!string.IsNullOrEmpty(line))
            {
                // Flushes the last partial line. Input without spaces gives one entry, either the
                // text itself or its truncated form.
                retval.Add(line);
            }
            
            return retval;
        }
        #endregion


        #region Internal Methods

        /// <summary>
        /// Cuts text to fit the width on one line. It searches with a binary search on the
        /// character count, and the ellipsis is included in the measurement only for the ellipsis
        /// trimming modes.
        /// </summary>
        internal string TruncateSingleLineText(string text, Trimming trimm)
        {
            if (width < 1)
            {
                return string.Empty;
            }

            // check for fast exit
            if (this.GetTextSingleLineWidth(text) <= width)
            {
                return text;
            }

            // find aprox. visible length of given text
            double x = Math.Log(text.Length, 2);
            // Rounds the length up to a power of two so that halving the step reaches every prefix
            // length. Length 10 starts at 16, and the steps are then 8, 4, 2 and 1.
            int initialWidth = (int)Math.Pow(2, Math.Ceiling(x));

            // Compose sample text from initial width iteratively
            int sampleLength = 0;
            while (initialWidth > 0)
            {
                initialWidth /= 2; // try to find between that and double of that
                if (initialWidth < 1)
                {
                    break; // stop if we have converged to unitary step
                }

                sampleLength = sampleLength + initialWidth; // increase by half
                // A step that reaches the full length is undone, because the whole text was
                // already measured as too wide.
                if (sampleLength >= text.Length)
                {
                    sampleLength -= initialWidth;
                    continue;
                }

                string sample = text.Remove(sampleLength);
                //add the ellipses size to the widthable diesel
                if (trimm == Trimming.EllipsisCharacter || trimm == Trimming.EllipsisWord || trimm == Trimming.EllipsisPath)
                {
                    sample += "…"; //…manificent dots to mash with actual text width
                }

                if (this.GetTextSingleLineWidth(sample) > width)
                {
                    sampleLength -= initialWidth; // forget about previous half
                }
            }

            // Important: fallback to one character at least
            if (sampleLength < 1)
            {
                // At least one character is kept even if it does not fit, so the result is never
                // just an ellipsis.
                sampleLength = 1;
            }

            // post process the sample position
            if (trimm == Trimming.EllipsisWord || trimm == Trimming.Word)
            {
                //skip cut-of of whitespaces by finding the space before the sampleLength
                int lastSpacePos = text.IndexOf(' ');
                if (lastSpacePos >= 0)
                {
                    // Walks forward while the next space still lies at or before the cut.
                    // lastSpacePos ends on the last space before the cut, if there is one; a
                    // space right at the cut ends the loop there, as the word before it is whole.
                    for (int spacePos; lastSpacePos < sampleLength; lastSpacePos = spacePos)
                    {
                        spacePos = text.IndexOf(' ', lastSpacePos + 1);
                        if (spacePos < 0 || spacePos > sampleLength)
                        {
                            break; // no more spaces at or before the cut position
                        }
                    }

                    // The cut moves to just past that space, so the text stays within the
                    // width found by the search.
                    if (lastSpacePos < sampleLength)
                    {
                        // we have been able to hit at least one space, so we want to remove that space also
                        sampleLength = lastSpacePos + 1;
                    }
                }
            }

            // truncate the text at the needed position
            switch (trimm)
            {
                case Trimming.EllipsisCharacter:
                case Trimming.EllipsisWord:
                    text = text.Remove(sampleLength) + "…"; //…manificent dots to mash with actual text width
                    break;
                case Trimming.EllipsisPath:
                    int removeLength = text.Length - sampleLength;
                    // The ellipsis goes near the middle, with about half of the kept characters
                    // before it and the rest taken from the end. With 9 characters kept, 5 stay in
                    // front.
                    int remPos = (sampleLength + 1) / 2;
                    text = text.Remove(remPos, removeLength);
                    text = text.Insert(remPos, "…"); //…manificent dots to mash with actual text width
                    break;
                default: // Word, Character
                    text = text.Remove(sampleLength);
                    break;
            }

            return text;
        }

        internal int MaxFittingLines(int height)
        {
            // A box shorter than one line still reports one line, so callers always get a count of
            // at least 1.
            if (lineHeight > height)
            {
                return 1;
            }

            return height / lineHeight;
        }

        /// <summary>
        /// The line height for the font of this instance.
        /// </summary>
        internal int LineHeight
        {
            get
            {
                return TextMeasurementHelper.lineHeight;
            }
        }

        /// <summary>
        /// The size of the given text on the width and font this instance refers to.
        /// Pass a text that shouild be measured. The text is only checked on the heigth (height is extented to the maximum).
        /// Using one word of the text ist mostly a good idea.
        /// </summary>
        /// <param name="text">Text to measure</param>
        /// <returns>The size of the text</returns>
        internal Size GetTextSize(string text)
        {
            // The width is fixed and the height left open, so the returned height shows how many
            // lines wrapping needs.
            Size MaxSize = new Size(this.width, 2048); //height is extented to the max
            return TextRenderer.MeasureText(text, this.font, MaxSize, TextFormatFlags.HorizontalCenter);
        }

        /// <summary>
        /// Truncates a text until one line will be big enough to display and truncate it.
        /// </summary>
        /// <param name="text">Text to truncate</param>
        /// <returns>Truncated string (with '...')</returns>
        internal string TruncateText(string text)
        {
            // An empty input returns only the ellipsis.
            if (text.Length < 1)
            {
                return "…";
            }

            // find maximal visible length of given text
            double x = Math.Log(text.Length, 2);
            int initialWidth = (int)Math.Pow(2, Math.Ceiling(x));

            // Compose sample text from initial width iteratively
            int sampleLength = 0;
            while (initialWidth > 0)
            {
                initialWidth /= 2; // try to find between that and double of that
                if (initialWidth < 1)
                {
                    break; // stop if we have converged to unitary step
                }

                sampleLength = sampleLength + initialWidth; // increase by half
                if (sampleLength >= text.Length)
                {
                    sampleLength -= initialWidth;
                    continue;
                }

                // Every sample is measured with the ellipsis appended, so the result including "…"
                // fits the width.
                string sample = text.Remove(sampleLength) + "…"; //…manificent dots to mash with actual text width
                if (!this.DoesTextFitIntoOneLine(sample))
                {
                    sampleLength -= initialWidth; // forget about previous half
                }
            }

            // Important: fallback to one character at least
            if (sampleLength < 1)
            {
                // When even one character plus the ellipsis does not fit, the first character is
                // still kept.
                return text[0] + "…"; //…manificent dots to mash with actual text width
            }

            return text.Remove(sampleLength) + "…"; //…manificent dots to mash with actual text width
        }

        /// <summary>
        /// Check if a given text could be displayed in one line on the width and font.
        /// </summary>
        /// <param name="text">Text to check</param>
        /// <returns>True, if text fits into one line. False, if not.</returns>
        private bool DoesTextFitIntoOneLine(string text)
        {
            Size textSize = this.GetTextSize(text);
            // Fits only if it stays within the width and wraps to no more than one line.
            if (textSize.Width <= this.width && textSize.Height <= lineHeight)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the final allowed line. If more text follows, an ellipsis is added to show the
        /// cut, and the text is truncated when the added ellipsis does not fit.
        /// </summary>
        private string CreateLastLine(string text, bool isLastSourceLine)
        {
            if (isLastSourceLine)
            {
                //test if text fits to line
                if (this.DoesTextFitIntoOneLine(text))
                {
                    return text;
                }

                return this.TruncateText(text);

            }
            if (text.EndsWith("…")) //…manificent dots to mash with actual text width
            {
                if (DoesTextFitIntoOneLine(text))
                {
                    return text;
                }

                return TruncateText(text);
            }

            if (this.DoesTextFitIntoOneLine(text + " …")) //…manificent dots to mash with actual text width, with space for padding
            {
                return text + " …"; //…manificent dots to mash with actual text width, with space for padding
            }

            return this.TruncateText(text);
        }



        #endregion


        #region Public Methods
        public string TrimTextForDisplay(string text, int height, int lines)
        {
            string retval = string.Empty;

            // Anything to do?
            if (string.IsNullOrEmpty(text))
            {
                return retval;
            }

            // Check if it does fit to line
            Size MaxSize = new Size(this.width, height);
            // Word wrapping is used only when more than one line is allowed. If the text already
            // fits the box, it is returned unchanged.
            TextFormatFlags tff = TextFormatFlags.HorizontalCenter | (lines > 1 ? TextFormatFlags.WordBreak : TextFormatFlags.Left);
            Size test = TextRenderer.MeasureText(text, this.font, MaxSize, tff);
            if (test.Width <= this.width && test.Height <= height)
            {
                return text;
            }

            // .NET wrapping method does ignore words with 1 character!
            // Reimplement this based simply on width... This is not too difficult:
            // ---------------------------------------------------------------------

            //split the text to source code lines
            string[] sourceLines = text.Split(lineSeperator);

            //process the following lines as long as max. lines are not reached
            int displayLinesCounter = 0;
            for (int i = 0; i < sourceLines.Length; i++)
            {
                //get next source line
                string line = sourceLines[i];
                bool isLastSourceLine = i + 1 == sourceLines.Length;

                displayLinesCounter++;
                // On reaching the line budget, the rest of the text goes into one last line with
                // an ellipsis.
                if (displayLinesCounter == lines)
                {
                    retval += CreateLastLine(line, isLastSourceLine);
                    return retval;
                }
                //else: too much lines so the line does wrap words...

                // does the line fit into one line but there are lines left?
                if (this.DoesTextFitIntoOneLine(line))
                {
                    if (isLastSourceLine)
                    {
                        retval += line;
                    }
                    else
                    {
                        retval = retval + line + "\n";
                    }
                }
                else
                {
                    //split line to visual lines
                    List<string> resultLines = this.SplitTextIntoLines(line);
                    int j = 0;
                    // Undoes the count for this source line, because each of its visual lines is
                    // counted in the loop below.
                    displayLinesCounter--; //<- for next own line
                    while (j < resultLines.Count)
                    {
                        //get text from the line
                        string resultLine = resultLines[j];
                        displayLinesCounter++;
                        if (displayLinesCounter == lines)
                        {
                            // Only the next visual line is appended. Any text after it is dropped,
                            // and CreateLastLine then adds the ellipsis.
                            isLastSourceLine = isLastSourceLine && ((j + 1) == resultLines.Count);
                            if ((j + 1) < resultLines.Count)
                            {
                                resultLine += " " + resultLines[j + 1];
                            }

                            retval += this.CreateLastLine(resultLine, isLastSourceLine);

                            return retval;
                        }

                        //-> more lines to go
                        retval += resultLine;

                        ++j;
                        if (j == resultLines.Count) continue;

                        //there were more words... prepare for next words
                        if (this.forceLineBreaks)
                        {
                            retval += "\n";
                        }
                        else
                        {
                            retval += " ";
                        }
                    }

                    //check for another line
                    if (i + 1 < sourceLines.Length)
                    {
                        retval += "\n";
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Parses the Text for 2 lines to display.
        /// Either it finds a line break an returns them or try to split them 50% - 50%.
        /// If this splitting does  not fit in the maximum width, it will be trim to width + "…".
        /// </summary>
        /// <param name="text">Text to show inside a bar sub item caption</param>
        /// <returns>A list consisted of 2 string representations for each line</returns>
        internal List<string> SplitBarSubItemCaptionIntoLines(string text)
        {
            string[] lines2 = text.Split(lineSeperator);

            // Line breaks as well as single break case
            if (lines2.Length > 1)
            {
                // Only the first two source lines are kept, and anything after a second newline is
                // dropped.
                return new List<string>(new string[] { lines2[0], lines2[1] });
            }

            // Without a newline the text is wrapped at the width, so the result can have more than
            // two entries.
            return this.SplitTextIntoLines(text);
        }

        #endregion
    }
}
