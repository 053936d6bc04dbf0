// A plain WinForms stand-in for the ScintillaNET 3 editor control, written from the project's callers
// (038 IPEScintilla, IPEScriptEdit, the script find/replace form). The editor is a RichTextBox: text,
// selection, undo/redo, the search target and the events the project handles work on its text; lexing,
// styles, margins, markers and indicators only keep the values set.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ScintillaNET
{
    public enum Lexer { Container = 0, Null = 1, Python = 2, Cpp = 3, VbScript = 28 }
    public enum MarginType { Symbol = 0, Number = 1 }
    public enum MarkerSymbol { Circle, RoundRect, Arrow, SmallRect, ShortArrow, Empty, ArrowDown, Minus, Plus, VLine, LCorner, TCorner, BoxPlus, BoxPlusConnected, BoxMinus, BoxMinusConnected }
    public enum IndicatorStyle { Plain = 0, Squiggle = 1, TT = 2, Diagonal = 3, Strike = 4, Hidden = 5, Box = 6, RoundBox = 7, StraightBox = 8 }
    public enum WhitespaceMode { Invisible = 0, VisibleAlways = 1, VisibleAfterIndent = 2 }
    public enum Order { Presorted = 0, PerformSort = 1, Custom = 2 }
    [Flags] public enum AutomaticFold { None = 0, Show = 1, Click = 2, Change = 4 }
    [Flags] public enum SearchFlags { None = 0, WholeWord = 2, MatchCase = 4, WordStart = 0x100000, Regex = 0x200000, Posix = 0x400000 }
    [Flags] public enum UpdateChange { Content = 1, Selection = 2, VScroll = 4, HScroll = 8 }

    public class CharAddedEventArgs : EventArgs
    {
        public CharAddedEventArgs(int ch) { Char = ch; }
        public int Char { get; private set; }
    }

    public class UpdateUIEventArgs : EventArgs
    {
        public UpdateUIEventArgs(UpdateChange change) { Change = change; }
        public UpdateChange Change { get; private set; }
    }

    public class StyleNeededEventArgs : EventArgs
    {
        public StyleNeededEventArgs(int position) { Position = position; }
        public int Position { get; private set; }
    }

    /// <summary>Text style of one style number; the values are kept.</summary>
    public class Style
    {
        public const int Default = 32, LineNumber = 33, BraceLight = 34, BraceBad = 35, ControlChar = 36, IndentGuide = 37, CallTip = 38;
        public string Font { get; set; } = "Courier New";
        public int Size { get; set; } = 10;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool FillLine { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.White;
        internal void CopyFrom(Style s) { Font = s.Font; Size = s.Size; Bold = s.Bold; Italic = s.Italic; FillLine = s.FillLine; ForeColor = s.ForeColor; BackColor = s.BackColor; }

        public static class Python
        {
            public const int Default = 0, CommentLine = 1, Number = 2, String = 3, Character = 4, Word = 5, Triple = 6, TripleDouble = 7,
                ClassName = 8, DefName = 9, Operator = 10, Identifier = 11, CommentBlock = 12, StringEol = 13, Word2 = 14, Decorator = 15;
        }

        public static class Vb
        {
            public const int Default = 0, Comment = 1, Number = 2, Keyword = 3, String = 4, Preprocessor = 5, Operator = 6, Identifier = 7,
                Date = 8, StringEol = 9, Keyword2 = 10, Keyword3 = 11, Keyword4 = 12, Constant = 13, Asm = 14, Label = 15, Error = 16,
                HexNumber = 17, BinNumber = 18, CommentBlock = 19;
        }

        public static class Cpp
        {
            public const int Default = 0, Comment = 1, CommentLine = 2, CommentDoc = 3, Number = 4, Word = 5, String = 6, Character = 7,
                Uuid = 8, Preprocessor = 9, Operator = 10, Identifier = 11, StringEol = 12, Verbatim = 13, Regex = 14, CommentLineDoc = 15, Word2 = 16;
        }
    }

    public class Margin
    {
        public MarginType Type { get; set; }
        public int Width { get; set; }
        public uint Mask { get; set; }
        public bool Sensitive { get; set; }
    }

    public class Marker
    {
        public const int FolderEnd = 25, FolderOpenMid = 26, FolderMidTail = 27, FolderTail = 28, FolderSub = 29, Folder = 30, FolderOpen = 31;
        public const uint MaskFolders = 0xFE000000;
        public MarkerSymbol Symbol { get; set; }
        public Color BackColor { get; private set; }
        public Color ForeColor { get; private set; }
        public void SetBackColor(Color color) { BackColor = color; }
        public void SetForeColor(Color color) { ForeColor = color; }
    }

    public class Indicator
    {
        public IndicatorStyle Style { get; set; }
        public bool Under { get; set; }
        public Color ForeColor { get; set; }
        public int Alpha { get; set; }
        public int OutlineAlpha { get; set; }
    }

    /// <summary>One line of the document, by index.</summary>
    public class Line
    {
        private readonly Scintilla owner;
        internal Line(Scintilla owner, int index) { this.owner = owner; Index = index; }
        public int Index { get; private set; }
        public int Position { get { return owner.LineStart(Index); } }
        public int EndPosition { get { return Index + 1 < owner.Lines.Count ? owner.LineStart(Index + 1) : owner.TextLength; } }
        public int Length { get { return EndPosition - Position; } }
        public string Text { get { return owner.GetTextRange(Position, Length); } }
        public int Height { get { return owner.Font.Height; } }
    }

    public class LineCollection
    {
        private readonly Scintilla owner;
        internal LineCollection(Scintilla owner) { this.owner = owner; }
        public int Count { get { return owner.LineStarts().Count; } }
        public Line this[int index] { get { return new Line(owner, index); } }
    }

    /// <summary>The selection; the stand-in has only the main one.</summary>
    public class Selection
    {
        private readonly Scintilla owner;
        internal Selection(Scintilla owner) { this.owner = owner; }
        public int Start { get { return owner.SelectionStart; } set { owner.SetSelection(owner.SelectionEnd, value); } }
        public int End { get { return owner.SelectionEnd; } set { owner.SetSelection(value, owner.SelectionStart); } }
        public int Caret { get { return owner.CurrentPosition; } set { owner.CurrentPosition = value; } }
        public int Anchor { get { return owner.AnchorPosition; } set { owner.AnchorPosition = value; } }
    }

    public class SelectionCollection
    {
        private readonly Selection main;
        internal SelectionCollection(Scintilla owner) { main = new Selection(owner); }
        /// <summary>
        /// Always one selection in this stub, and every index gives the main one; Scintilla can
        /// hold several selections, and Count gives how many there are.
        /// </summary>
        public int Count { get { return 1; } }
        public Selection this[int index] { get { return main; } }
    }

    public class ItemCollection<T> where T : new()
    {
        private readonly Dictionary<int, T> items = new Dictionary<int, T>();
        public T this[int index] { get { T item; if (!items.TryGetValue(index, out item)) items[index] = item = new T(); return item; } }
        internal IEnumerable<T> Values { get { return items.Values; } }
    }

    public class Scintilla : RichTextBox
    {
        private int zoom, targetStart, targetEnd, endStyled, stylingPosition;
        private int anchor = -1;
        private readonly Dictionary<int, string> keywords = new Dictionary<int, string>();
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();
        private static string modulePath;

        public Scintilla()
        {
            Multiline = true;
            WordWrap = false;
            AcceptsTab = true;
            ScrollBars = RichTextBoxScrollBars.Both;
            DetectUrls = false;
            Lines = new LineCollection(this);
            Selections = new SelectionCollection(this);
            Styles = new ItemCollection<Style>();
            Margins = new ItemCollection<Margin>();
            Markers = new ItemCollection<Marker>();
            Indicators = new ItemCollection<Indicator>();
            AutoCSeparator = ' ';
        }

        public event EventHandler<CharAddedEventArgs> CharAdded;
        public event EventHandler<UpdateUIEventArgs> UpdateUI;
        public event EventHandler<StyleNeededEventArgs> StyleNeeded;
        public event EventHandler<EventArgs> ZoomChanged;

        /// <summary>
        /// Only stores the path here; in ScintillaNET it sets where the native Scintilla library is
        /// loaded from.
        /// </summary>
        public static void SetModulePath(string path) { modulePath = path; }

        public new LineCollection Lines { get; private set; }
        public SelectionCollection Selections { get; private set; }
        public ItemCollection<Style> Styles { get; private set; }
        public ItemCollection<Margin> Margins { get; private set; }
        public ItemCollection<Marker> Markers { get; private set; }
        public ItemCollection<Indicator> Indicators { get; private set; }

        public Lexer Lexer { get; set; }
        public AutomaticFold AutomaticFold { get; set; }
        public WhitespaceMode ViewWhitespace { get; set; }
        public int ScrollWidth { get; set; }
        public bool ScrollWidthTracking { get; set; }
        public Order AutoCOrder { get; set; }
        public char AutoCSeparator { get; set; }
        public bool AutoCIgnoreCase { get; set; }
        public bool AutoCActive { get; private set; }
        public int IndicatorCurrent { get; set; }
        public SearchFlags SearchFlags { get; set; }

        public int Zoom
        {
            get { return zoom; }
            set { if (zoom == value) return; zoom = value; ZoomChanged?.Invoke(this, EventArgs.Empty); }
        }

        public int SelectionEnd
        {
            get { return SelectionStart + SelectionLength; }
            set { SetSelection(value, Math.Min(SelectionStart, value)); }
        }

        /// <summary>The caret; the anchor is the other end of the selection.</summary>
        public int CurrentPosition
        {
            get { return anchor == SelectionEnd && SelectionLength > 0 ? SelectionStart : SelectionEnd; }
            set { SetSelection(value, value); }
        }

        public int AnchorPosition
        {
            get { return anchor >= 0 && (anchor == SelectionStart || anchor == SelectionEnd) ? anchor : SelectionStart; }
            set { SetSelection(CurrentPosition, value); }
        }

        public int TargetStart { get { return targetStart; } set { targetStart = value; } }
        public int TargetEnd { get { return targetEnd; } set { targetEnd = value; } }

        public void SetSelection(int caret, int anchorPos)
        {
            caret = Clamp(caret); anchorPos = Clamp(anchorPos);
            anchor = anchorPos;
            Select(Math.Min(caret, anchorPos), Math.Abs(caret - anchorPos));
        }

        public void SetSel(int anchorPos, int caret) { SetSelection(caret < 0 ? TextLength : caret, anchorPos); }
        public void ClearSelections() { SetSelection(CurrentPosition, CurrentPosition); }
        public void GotoPosition(int position) { SetSelection(position, position); ScrollToCaret(); }
        public void ScrollCaret() { ScrollToCaret(); }
        /// <summary>
        /// Does nothing in this stub; Scintilla turns its own default context menu on or off.
        /// </summary>
        public void UsePopup(bool enablePopup) { }
        public void ClearAll() { Text = string.Empty; }
        public void EmptyUndoBuffer() { ClearUndo(); }
        /// <summary>
        /// Both undo-group calls are empty here, so the edits made between them stay separate undo
        /// steps, whereas Scintilla undoes them as one action.
        /// </summary>
        public void BeginUndoAction() { }
        public void EndUndoAction() { }

        public void ReplaceSelection(string text)
        {
            int start = SelectionStart;
            SelectedText = text ?? string.Empty;
            SetSelection(start + (text ?? string.Empty).Length, start + (text ?? string.Empty).Length);
        }

        public void InsertText(int position, string text)
        {
            if (position < 0) position = CurrentPosition;
            int selStart = SelectionStart, selLen = SelectionLength;
            Select(Clamp(position), 0);
            SelectedText = text ?? string.Empty;
            Select(selStart >= position ? selStart + (text ?? string.Empty).Length : selStart, selLen);
        }

        public string GetTextRange(int position, int length)
        {
            string text = Text;
            position = Math.Max(0, Math.Min(position, text.Length));
            return text.Substring(position, Math.Max(0, Math.Min(length, text.Length - position)));
        }

        public int GetCharAt(int position) { string text = Text; return position >= 0 && position < text.Length ? text[position] : 0; }
        public int LineFromPosition(int position) { List<int> starts = LineStarts(); int line = starts.BinarySearch(Clamp(position)); return line >= 0 ? line : ~line - 1; }
        public int PointXFromPosition(int pos) { return GetPositionFromCharIndex(Clamp(pos)).X; }
        public int PointYFromPosition(int pos) { return GetPositionFromCharIndex(Clamp(pos)).Y; }
        /// <summary>
        /// The style argument is ignored and the control's own font is measured; Scintilla measures
        /// the text with the font of the given style.
        /// </summary>
        public int TextWidth(int style, string text) { return TextRenderer.MeasureText(text ?? string.Empty, Font).Width; }

        /// <summary>
        /// onlyWordCharacters is ignored here, and only letters, digits and underscore are passed
        /// over; with false, Scintilla instead moves over a run of the same kind of character as
        /// the first one it looks at.
        /// </summary>
        public int WordStartPosition(int position, bool onlyWordCharacters)
        {
            string text = Text;
            position = Clamp(position);
            while (position > 0 && IsWordChar(text[position - 1])) position--;
            return position;
        }

        public int WordEndPosition(int position, bool onlyWordCharacters)
        {
            string text = Text;
            position = Clamp(position);
            while (position < text.Length && IsWordChar(text[position])) position++;
            return position;
        }

        public string GetWordFromPosition(int position)
        {
            int start = WordStartPosition(position, true);
            return GetTextRange(start, WordEndPosition(position, true) - start);
        }

        public void SetTargetRange(int start, int end) { targetStart = start; targetEnd = end; }

        /// <summary>Searches the target range (backwards when its end lies before its start) and makes the match the target.</summary>
        public int SearchInTarget(string text)
        {
            if (string.IsNullOrEmpty(text)) return -1;
            string doc = Text;
            bool backwards = targetEnd < targetStart;
            int from = Math.Max(0, Math.Min(Math.Min(targetStart, targetEnd), doc.Length));
            int to = Math.Max(0, Math.Min(Math.Max(targetStart, targetEnd), doc.Length));
            // With the Regex flag the pattern is read as a .NET regular expression, and whole-word
            // and word-start matching become \w lookarounds; Posix is never read. Scintilla uses
            // its own regex syntax and its own word characters.
            string pattern = (SearchFlags & SearchFlags.Regex) != 0 ? text : Regex.Escape(text);
            if ((SearchFlags & SearchFlags.WholeWord) != 0) pattern = @"(?<![\w])" + pattern + @"(?![\w])";
            else if ((SearchFlags & SearchFlags.WordStart) != 0) pattern = @"(?<![\w])" + pattern;
            RegexOptions options = (SearchFlags & SearchFlags.MatchCase) != 0 ? RegexOptions.None : RegexOptions.IgnoreCase;
            if (backwards) options |= RegexOptions.RightToLeft;
            Match match = new Regex(pattern, options).Match(doc.Substring(0, to), from);
            if (!match.Success) return -1;
            targetStart = match.Index;
            targetEnd = match.Index + match.Length;
            return match.Index;
        }

        public void StartStyling(int position) { stylingPosition = position; }
        /// <summary>
        /// The style number is dropped and only the styling position and the end of styling move
        /// on, so no text is coloured; Scintilla applies the style to the range.
        /// </summary>
        public void SetStyling(int length, int style) { stylingPosition += length; endStyled = stylingPosition; }
        public int GetEndStyled() { return endStyled; }
        public void StyleResetDefault() { Styles[Style.Default].CopyFrom(new Style()); }
        /// <summary>
        /// The default is copied only to styles that are already in the collection, and a style
        /// number first used later starts from new Style() values; Scintilla's StyleClearAll sets
        /// every style.
        /// </summary>
        public void StyleClearAll() { Style d = Styles[Style.Default]; foreach (Style s in Styles.Values) if (s != d) s.CopyFrom(d); }
        public void SetProperty(string name, string value) { properties[name] = value; }
        public void SetKeywords(int set, string keywordList) { keywords[set] = keywordList; }
        /// <summary>
        /// Filling and clearing do nothing in this stub; Scintilla marks the range with the current
        /// indicator.
        /// </summary>
        public void IndicatorFillRange(int position, int length) { }
        public void IndicatorClearRange(int position, int length) { }
        /// <summary>
        /// Shows no list and leaves AutoCActive false, whereas Scintilla opens the autocompletion
        /// list and AutoCActive becomes true.
        /// </summary>
        public void AutoCShow(int lenEntered, string list) { }
        public void AutoCCancel() { AutoCActive = false; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !ReadOnly && !char.IsControl(e.KeyChar))
                BeginInvokeCharAdded(e.KeyChar);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && !ReadOnly && e.KeyCode == Keys.Enter)
            {
                BeginInvokeCharAdded('\r');
                BeginInvokeCharAdded('\n');
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            endStyled = Math.Min(endStyled, TextLength);
            if (Lexer == Lexer.Container && endStyled < TextLength) StyleNeeded?.Invoke(this, new StyleNeededEventArgs(TextLength));
            UpdateUI?.Invoke(this, new UpdateUIEventArgs(UpdateChange.Content));
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            UpdateUI?.Invoke(this, new UpdateUIEventArgs(UpdateChange.Selection));
        }

        /// <summary>Scintilla raises CharAdded once the character stands in the text.</summary>
        private void BeginInvokeCharAdded(int ch)
        {
            if (IsHandleCreated) BeginInvoke(() => CharAdded?.Invoke(this, new CharAddedEventArgs(ch)));
            else CharAdded?.Invoke(this, new CharAddedEventArgs(ch));
        }

        internal List<int> LineStarts()
        {
            string text = Text;
            var starts = new List<int> { 0 };
            for (int i = 0; i < text.Length; i++)
                if (text[i] == '\n') starts.Add(i + 1);
            return starts;
        }

        internal int LineStart(int line) { List<int> starts = LineStarts(); return line < starts.Count ? starts[Math.Max(0, line)] : TextLength; }
        private int Clamp(int position) { return Math.Max(0, Math.Min(position, TextLength)); }
        private static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_'; }
    }
}
