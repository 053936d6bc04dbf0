using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ScintillaNET;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Finds and replaces text in a script editor, for its find/replace form: the next or previous match,
    /// all matches (highlighted with an indicator and reported through <see cref="FindAllResults"/>) and
    /// replacing all of them. Texts are searched as typed with the editor's search flags, or as regular
    /// expressions. An empty range means the whole document.
    /// </summary>
    public class RALVAZAScriptEditFindReplace
    {
        /// <summary>
        /// Indicator that highlights the matches of a find all.
        /// </summary>
        private const int IndicatorFindAll = 16;

        private RALVAZAScriptEditFindReplaceForm form;

        internal RALVAZAScriptEditFindReplace(IPEScintilla scintilla)
        {
            Scintilla = scintilla;
            Scintilla.Indicators[IndicatorFindAll].Style = IndicatorStyle.StraightBox;
            Scintilla.Indicators[IndicatorFindAll].Under = true;
        }

        /// <summary>
        /// Occurs after a find all (with its matches) and when the matches are cleared (with null).
        /// </summary>
        public event EventHandler<FindResultsEventArgs> FindAllResults;

        internal IPEScintilla Scintilla { get; private set; }

        /// <summary>
        /// Shows the find page of the find/replace form.
        /// </summary>
        public void ShowFind()
        {
            Show(RALVAZAScriptEditFindReplaceForm.TabPage.Find);
        }

        /// <summary>
        /// Shows the replace page of the find/replace form.
        /// </summary>
        public void ShowReplace()
        {
            Show(RALVAZAScriptEditFindReplaceForm.TabPage.Replace);
        }

        public void HideFindReplace()
        {
            if (form != null && !form.IsDisposed)
                form.Hide();
        }

        private void Show(RALVAZAScriptEditFindReplaceForm.TabPage page)
        {
            if (form == null || form.IsDisposed)
                form = new RALVAZAScriptEditFindReplaceForm(this);
            form.SelectedTabPage = page;
            if (!form.Visible)
                form.Show(Scintilla.FindForm());
            form.SelectFindText(page);
        }

        public void ClearAllHighlights()
        {
            Scintilla.IndicatorCurrent = IndicatorFindAll;
            Scintilla.IndicatorClearRange(0, Scintilla.TextLength);
        }

        public void ClearFindResults()
        {
            FindAllResults?.Invoke(this, new FindResultsEventArgs(this, null));
        }

        /// <summary>
        /// Turns the escapes \n, \r, \t, \0 and \\ typed in an extended search into their characters.
        /// </summary>
        public string UnescapeControlChars(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            var result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != '\\' || i + 1 == text.Length)
                {
                    result.Append(text[i]);
                    continue;
                }
                switch (text[++i])
                {
                    case 'n': result.Append('\n'); break;
                    case 'r': result.Append('\r'); break;
                    case 't': result.Append('\t'); break;
                    case '0': result.Append('\0'); break;
                    case '\\': result.Append('\\'); break;
                    default: result.Append('\\').Append(text[i]); break;
                }
            }
            return result.ToString();
        }

        public CharacterRange Find(CharacterRange range, string text, bool searchUp)
        {
            return Find(range, ToRegex(text, SearchFlags.None), searchUp);
        }

        public CharacterRange Find(CharacterRange range, string text, SearchFlags flags, bool searchUp)
        {
            return Find(range, ToRegex(text, flags), searchUp);
        }

        /// <summary>
        /// The first (or, searching up, the last) match within the range; an empty range when there is none.
        /// </summary>
        public CharacterRange Find(CharacterRange range, Regex findExpression, bool searchUp)
        {
            List<CharacterRange> matches = Matches(range, findExpression);
            if (matches.Count == 0)
                return new CharacterRange();
            return searchUp ? matches[matches.Count - 1] : matches[0];
        }

        public CharacterRange FindNext(string text, bool wrap, SearchFlags flags)
        {
            return FindNext(ToRegex(text, flags), wrap, new CharacterRange());
        }

        public CharacterRange FindNext(string text, bool wrap, SearchFlags flags, CharacterRange searchRange)
        {
            return FindNext(ToRegex(text, flags), wrap, searchRange);
        }

        public CharacterRange FindNext(Regex findExpression, bool wrap)
        {
            return FindNext(findExpression, wrap, new CharacterRange());
        }

        /// <summary>
        /// The next match after the selection; with wrap, the first one before it when none follows.
        /// </summary>
        public CharacterRange FindNext(Regex findExpression, bool wrap, CharacterRange searchRange)
        {
            CharacterRange range = Whole(searchRange);
            int start = Math.Max(range.cpMin, Math.Min(Scintilla.SelectionEnd, range.cpMax));
            CharacterRange found = Find(new CharacterRange(start, range.cpMax), findExpression, false);
            if (found.cpMin == found.cpMax && wrap)
                found = Find(new CharacterRange(range.cpMin, start), findExpression, false);
            return found;
        }

        public CharacterRange FindPrevious(string text, bool wrap, SearchFlags flags)
        {
            return FindPrevious(ToRegex(text, flags), wrap, new CharacterRange());
        }

        public CharacterRange FindPrevious(string text, bool wrap, SearchFlags flags, CharacterRange searchRange)
        {
            return FindPrevious(ToRegex(text, flags), wrap, searchRange);
        }

        public CharacterRange FindPrevious(Regex findExpression, bool wrap)
        {
            return FindPrevious(findExpression, wrap, new CharacterRange());
        }

        /// <summary>
        /// The last match before the selection; with wrap, the last one after it when none precedes.
        /// </summary>
        public CharacterRange FindPrevious(Regex findExpression, bool wrap, CharacterRange searchRange)
        {
            CharacterRange range = Whole(searchRange);
            int end = Math.Max(range.cpMin, Math.Min(Scintilla.SelectionStart, range.cpMax));
            CharacterRange found = Find(new CharacterRange(range.cpMin, end), findExpression, true);
            if (found.cpMin == found.cpMax && wrap)
                found = Find(new CharacterRange(end, range.cpMax), findExpression, true);
            return found;
        }

        public List<CharacterRange> FindAll(string text, SearchFlags flags, bool mark, bool highlight)
        {
            return FindAll(new CharacterRange(), ToRegex(text, flags), mark, highlight);
        }

        public List<CharacterRange> FindAll(CharacterRange searchRange, string text, SearchFlags flags, bool mark, bool highlight)
        {
            return FindAll(searchRange, ToRegex(text, flags), mark, highlight);
        }

        public List<CharacterRange> FindAll(Regex findExpression, bool mark, bool highlight)
        {
            return FindAll(new CharacterRange(), findExpression, mark, highlight);
        }

        /// <summary>
        /// All matches within the range; they are highlighted if asked and reported through
        /// <see cref="FindAllResults"/>.
        /// </summary>
        public List<CharacterRange> FindAll(CharacterRange searchRange, Regex findExpression, bool mark, bool highlight)
        {
            List<CharacterRange> matches = Matches(searchRange, findExpression);
            if (highlight)
            {
                Scintilla.IndicatorCurrent = IndicatorFindAll;
                foreach (CharacterRange match in matches)
                    Scintilla.IndicatorFillRange(match.cpMin, match.cpMax - match.cpMin);
            }
            FindAllResults?.Invoke(this, new FindResultsEventArgs(this, matches));
            return matches;
        }

        public int ReplaceAll(string text, string replaceText, SearchFlags flags, bool mark, bool highlight)
        {
            return ReplaceAll(new CharacterRange(), ToRegex(text, flags), replaceText, mark, highlight, false);
        }

        public int ReplaceAll(CharacterRange searchRange, string text, string replaceText, SearchFlags flags, bool mark, bool highlight)
        {
            return ReplaceAll(searchRange, ToRegex(text, flags), replaceText, mark, highlight, false);
        }

        public int ReplaceAll(Regex findExpression, string replaceText, bool mark, bool highlight)
        {
            return ReplaceAll(new CharacterRange(), findExpression, replaceText, mark, highlight, true);
        }

        public int ReplaceAll(CharacterRange searchRange, Regex findExpression, string replaceText, bool mark, bool highlight)
        {
            return ReplaceAll(searchRange, findExpression, replaceText, mark, highlight, true);
        }

        /// <summary>
        /// Replaces every match within the range (a regular expression's replacement may use its groups) as one
        /// undo step and gives the number replaced.
        /// </summary>
        private int ReplaceAll(CharacterRange searchRange, Regex findExpression, string replaceText, bool mark, bool highlight, bool useGroups)
        {
            List<CharacterRange> matches = Matches(searchRange, findExpression);
            Scintilla.BeginUndoAction();
            try
            {
                for (int i = matches.Count - 1; i >= 0; i--)
                {
                    CharacterRange match = matches[i];
                    string found = Scintilla.GetTextRange(match.cpMin, match.cpMax - match.cpMin);
                    Scintilla.SetSelection(match.cpMax, match.cpMin);
                    Scintilla.ReplaceSelection(useGroups ? findExpression.Replace(found, replaceText ?? string.Empty, 1) : replaceText);
                }
            }
            finally
            {
                Scintilla.EndUndoAction();
            }
            return matches.Count;
        }

        private List<CharacterRange> Matches(CharacterRange searchRange, Regex findExpression)
        {
            var matches = new List<CharacterRange>();
            if (findExpression == null)
                return matches;
            CharacterRange range = Whole(searchRange);
            string text = Scintilla.GetTextRange(range.cpMin, range.cpMax - range.cpMin);
            foreach (Match match in findExpression.Matches(text))
            {
                if (match.Length > 0)
                    matches.Add(new CharacterRange(range.cpMin + match.Index, range.cpMin + match.Index + match.Length));
            }
            return matches;
        }

        private CharacterRange Whole(CharacterRange range)
        {
            return range.cpMin == range.cpMax ? new CharacterRange(0, Scintilla.TextLength) : new CharacterRange(Math.Min(range.cpMin, range.cpMax), Math.Max(range.cpMin, range.cpMax));
        }

        private static Regex ToRegex(string text, SearchFlags flags)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            string pattern = (flags & SearchFlags.Regex) != 0 ? text : Regex.Escape(text);
            if ((flags & SearchFlags.WholeWord) != 0)
                pattern = @"(?<!\w)" + pattern + @"(?!\w)";
            else if ((flags & SearchFlags.WordStart) != 0)
                pattern = @"(?<!\w)" + pattern;
            return new Regex(pattern, (flags & SearchFlags.MatchCase) != 0 ? RegexOptions.None : RegexOptions.IgnoreCase);
        }
    }
}
