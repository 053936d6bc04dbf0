/*
 * Runs a find-and-replace dialog for a Scintilla editor. It holds the search text, the options and
 * two search histories, and passes every search or replacement to the RALVAZAScriptEditFindReplace
 * helper given to the constructor, which also supplies the editor. The Find and Replace tabs
 * repeat several controls in twin pairs. Each pair shares one handler per event kind, chosen by
 * the ControlTag stored in its Tag, and every property setter copies a change to both twins behind
 * an equality guard. A public operation returns at once on empty find text; otherwise it records
 * history, clears the status label, builds a Regex or takes the literal text (unescaped in
 * extended mode) and may confine the work to a captured selection range. Counts and wrap or error
 * messages go to the status label, a single match is selected in the editor and the form is moved
 * off the caret, and a user close only hides the form so its state survives for the next show.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using CALVETIX.Visual.Controls.Properties;
using ScintillaNET;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Search state lives in the private fields below. The handlers change it only through the
    /// properties that have setters, and each of those setters writes the new value back to the
    /// matching controls on both tabs.
    /// </summary>
    internal class RALVAZAScriptEditFindReplaceForm : IPEForm
    {
        #region Enums

        /// <summary>
        /// GetTabPageIndex compares these by integer value with the ControlTag on each tab group.
        /// Find and Replace must stay 0 and 1, matching TpFind and TpReplace.
        /// </summary>
        public enum TabPage
        {
            Find,
            Replace
        }

        /// <summary>
        /// Stored in each control's Tag so one handler per event kind serves the twin controls on
        /// both tabs. TpFind and TpReplace must remain the first two values.
        /// </summary>
        private enum ControlTag
        {
            TpFind,
            TpReplace,
            /// <summary>
            /// The two tab groups carry TpFind and TpReplace. From this value on, each member tags
            /// a control, and twin controls on the two tabs share one value.
            /// </summary>
            CbSearchSelection,
            /// <summary>
            /// Only the Find tab has a highlight checkbox, so this tag marks a single control.
            /// </summary>
            CbHighlightMatches,
            CbMatchCase,
            CbWholeWord,
            /// <summary>
            /// Find All and Clear exist only on the Find tab, so each of these two tags marks one
            /// button.
            /// </summary>
            BtnFindAll,
            BtnClear,
            /// <summary>
            /// The Next and Previous buttons appear on both tabs, and each pair shares one of these
            /// tags.
            /// </summary>
            BtnFindNext,
            BtnFindPrevious,
            /// <summary>
            /// The three replace buttons exist only on the Replace tab.
            /// </summary>
            BtnReplaceAll,
            BtnReplaceNext,
            BtnReplacePrevious,
            /// <summary>
            /// ComboFind tags the find box on each tab. ComboReplace tags the single replacement
            /// box.
            /// </summary>
            ComboFind,
            ComboReplace,
        }

        #endregion Enums

        #region Private Fields

        /// <summary>
        /// Editor that the operations act on. It is read from the helper in the constructor,
        /// supplies the selection, anchor and caret positions, and receives SetSel,
        /// ReplaceSelection and GotoPosition calls.
        /// </summary>
        private readonly IPEScintilla _scintilla;

        /// <summary>
        /// Helper that carries out every find, replace, highlight, clear and unescape call. This
        /// form only gathers the options and shows the results.
        /// </summary>
        private readonly RALVAZAScriptEditFindReplace _findReplace;

        /// <summary>
        /// Starts as an empty string so the setter's Equals call has a non-null receiver. While it
        /// is empty, every search and replace method returns at once.
        /// </summary>
        private string _findText = string.Empty;

        /// <summary>
        /// Backing value for ReplaceText. An empty value is still used as the replacement but is
        /// left out of the replace history.
        /// </summary>
        private string _replaceText = string.Empty;

        /// <summary>
        /// Set true in the constructor. MoveFormAwayFromSelection returns without moving the form
        /// while it is false.
        /// </summary>
        private bool _autoPosition;

        /// <summary>
        /// When true, the plain-text path passes the find and replace texts through
        /// UnescapeControlChars before use. The regex path does not read it.
        /// </summary>
        private bool _useExtendedSearch;

        /// <summary>
        /// Passed as the wrap argument to every FindNext and FindPrevious call on the helper.
        /// </summary>
        private bool _wrap;

        /// <summary>
        /// Selects the helper overloads that take _searchRange instead of the document-wide ones.
        /// </summary>
        private bool _searchSelection;

        /// <summary>
        /// Passed only to the helper's FindAll calls.
        /// </summary>
        private bool _markLine;

        /// <summary>
        /// Passed only to FindAll, together with MarkLine. Single-step Next and Previous searches
        /// do not read it.
        /// </summary>
        private bool _highlightMatches;

        /// <summary>
        /// This field and the next two are turned into SearchFlags by GetSearchFlags, which only
        /// the plain-text path uses.
        /// </summary>
        private bool _matchCase;

        private bool _wholeWord;

        private bool _wordStart;

        /// <summary>
        /// Chooses the path in every operation. When true, FindText is parsed as a .NET Regex;
        /// otherwise it is searched as literal text with SearchFlags.
        /// </summary>
        private bool _useRegexSearch;

        /// <summary>
        /// The regex option fields are read only through their properties, by GetRegexOptions,
        /// which turns them into RegexOptions.
        /// </summary>
        private bool _regexCompiled;

        private bool _regexCultureInvariant;

        private bool _regexEcmaScript;

        private bool _regexExplicitCapture;

        private bool _regexIgnoreCase;

        private bool _regexIgnorePatternWhitespace;

        private bool _regexMultiline;

        private bool _regexRightToLeft;

        private bool _regexSingleLine;

        /// <summary>
        /// Range that a selection-limited search stays within. An empty range (cpMin == cpMax)
        /// means none has been captured yet, and the next selection-limited operation copies it
        /// from the first editor selection. It is reset when SearchSelection changes and whenever a
        /// document-wide search runs. The range therefore holds the selection the search began on,
        /// not the match selection each FindNext leaves behind.
        /// </summary>
        private CharacterRange _searchRange;

        /// <summary>
        /// Find history, most recent first and without duplicates. Both find combos are filled from
        /// this one list.
        /// </summary>
        private readonly List<string> _mruFind;

        /// <summary>
        /// Replacement history for comboReplace, kept in the same order and under the same limit as
        /// the find list.
        /// </summary>
        private readonly List<string> _mruReplace;

        /// <summary>
        /// Shared limit for both history lists. It is checked after each insert, not when it is
        /// set.
        /// </summary>
        private int _mruMaxCount;

        #endregion Private Fields

        #region Designer Fields

        /// <summary>
        /// Designer component container. Dispose releases it only when it is not null.
        /// </summary>
        private IContainer components;
        private IPELayout ralvazaLayout1;
        private LayoutControlGroup layoutControlGroupRoot;
        /// <summary>
        /// Hosts the Find and Replace tab groups. SelectedTabPage reads and sets its current page
        /// through it.
        /// </summary>
        private TabbedControlGroup tabbedControlGroupFindReplace;
        private LayoutControlGroup layoutControlGroupFind;
        private IPEButton btnReplaceNext;
        private IPEButton btnReplacePrevious;
        private IPEButton btnFindNextR;
        private IPEButton btnFindPreviousR;
        private IPEButton btnReplaceAll;
        private IPECheckEdit cbMatchCaseR;
        private IPECheckEdit cbWholeWordR;
        private IPECheckEdit cbSearchSelectionR;
        private IPEButton btnClear;
        private IPEButton btnFindNextF;
        private IPEButton btnFindPreviousF;
        private IPEButton btnFindAll;
        private IPECheckEdit cbHighlightMatches;
        private IPECheckEdit cbMatchCaseF;
        private IPECheckEdit cbWholeWordF;
        private IPECheckEdit cbSearchSelectionF;
        private IPEComboBoxEdit comboFindR;
        private IPEComboBoxEdit comboReplace;
        private IPEComboBoxEdit comboFindF;
        private LayoutControlGroup layoutControlGroupReplace;
        private LayoutControlItem layoutControlItemReplace;
        private LayoutControlItem layoutControlItemFindR;
        private LayoutControlItem layoutControlItemSelectionR;
        private LayoutControlItem layoutControlItemMatchCaseR;
        private LayoutControlItem layoutControlItemWholeWordR;
        private LayoutControlItem layoutControlItemReplaceAll;
        private LayoutControlItem layoutControlItemFindPreviousR;
        private LayoutControlItem layoutControlItemFindNextR;
        private LayoutControlItem layoutControlItemReplacePrevious;
        private LayoutControlItem layoutControlItemReplaceNext;
        private LayoutControlItem layoutControlItemFindF;
        private EmptySpaceItem emptySpaceItemF;
        private LayoutControlItem layoutControlItemSelectionF;
        private LayoutControlItem layoutControlItemWholeWordF;
        private LayoutControlItem layoutControlItemMatchCaseF;
        private LayoutControlItem layoutControlItemHighlightF;
        private LayoutControlItem layoutControlItemFindAll;
        private LayoutControlItem layoutControlItemFindPreviousF;
        private LayoutControlItem layoutControlItemFindNextF;
        private LayoutControlItem layoutControlItemClear;
        private EmptySpaceItem emptySpaceItemR;
        private EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Status line. It is cleared at the start of each operation, then set to a count, a wrap
        /// note, a not-found message or the regex parser's error.
        /// </summary>
        private IPELabel labelStatus;
        private LayoutControlItem layoutControlItemStatus;

        #endregion Designer Fields

        /// <summary>
        /// The helper must not be null, because its Scintilla property is read during construction.
        /// </summary>
        public RALVAZAScriptEditFindReplaceForm(RALVAZAScriptEditFindReplace findReplace)
        {
            // Creates the controls first, because every later step in the constructor uses them.
            InitializeComponent();

            // Tags must be set before HookUpControlEvents. Every handler dispatches on Tag and
            // ignores a control whose Tag is not a ControlTag.
            SetControlTags();

            // With AutoComplete off, TextChanged passes on only what the user typed, not text
            // completed from the history items.
            comboFindF.AutoComplete = false;
            comboFindR.AutoComplete = false;
            comboReplace.AutoComplete = false;

            // The editor is read from the helper, so the helper field has to be assigned before
            // it.
            _findReplace = findReplace;
            _scintilla = _findReplace.Scintilla;

            // Wrap has no setter, so Next and Previous always wrap within the document or captured
            // range.
            _wrap = true;
            // These assignments repeat the default false values, so every option starts off. They
            // set fields only and raise no control events.
            _searchSelection = false;
            _markLine = false;
            _highlightMatches = false;
            _useExtendedSearch = false;
            _matchCase = false;
            _wholeWord = false;
            _wordStart = false;
            _useRegexSearch = false;
            _regexCompiled = false;
            _regexCultureInvariant = false;
            _regexEcmaScript = false;
            _regexExplicitCapture = false;
            _regexIgnoreCase = false;
            _regexIgnorePatternWhitespace = false;
            _regexMultiline = false;
            _regexRightToLeft = false;
            _regexSingleLine = false;
            // Both histories start empty, so the dropdowns stay empty until the first search adds
            // an entry.
            _mruFind = new List<string>();
            _mruReplace = new List<string>();
            // Default history length for both the find and replace lists.
            _mruMaxCount = 10;
            // Auto positioning starts on, and no member of this class turns it off.
            _autoPosition = true;

            // Only the first show is centred. Later positioning comes from
            // MoveFormAwayFromSelection.
            StartPosition = FormStartPosition.CenterScreen;

            // Handlers are attached after InitializeComponent, so text and check states applied by
            // the designer do not flow into FindText or the option properties.
            HookUpControlEvents();
        }

        #region Methods

        #region Control Event Handlers

        /// <summary>
        /// Gives each twin pair the same tag, so a shared handler acts on the value alone and does
        /// not need to know which tab raised the event.
        /// </summary>
        private void SetControlTags()
        {
            // The tab groups carry ControlTag values. SelectedTabPage unboxes them as TabPage, and
            // GetTabPageIndex compares them as integers.
            layoutControlGroupFind.Tag = ControlTag.TpFind;
            layoutControlGroupReplace.Tag = ControlTag.TpReplace;

            comboFindF.Tag = ControlTag.ComboFind;
            comboFindR.Tag = ControlTag.ComboFind;
            // The replacement combo has no twin on the Find tab.
            comboReplace.Tag = ControlTag.ComboReplace;

            cbSearchSelectionF.Tag = ControlTag.CbSearchSelection;
            cbSearchSelectionR.Tag = ControlTag.CbSearchSelection;

            // Only one highlight checkbox exists, so this tag has a single owner.
            cbHighlightMatches.Tag = ControlTag.CbHighlightMatches;

            cbMatchCaseF.Tag = ControlTag.CbMatchCase;
            cbMatchCaseR.Tag = ControlTag.CbMatchCase;

            cbWholeWordF.Tag = ControlTag.CbWholeWord;
            cbWholeWordR.Tag = ControlTag.CbWholeWord;

            btnFindAll.Tag = ControlTag.BtnFindAll;
            btnClear.Tag = ControlTag.BtnClear;
            // Both Next buttons get one tag, so both run the same public FindNext.
            btnFindNextF.Tag = ControlTag.BtnFindNext;
            btnFindNextR.Tag = ControlTag.BtnFindNext;
            btnFindPreviousF.Tag = ControlTag.BtnFindPrevious;
            btnFindPreviousR.Tag = ControlTag.BtnFindPrevious;
            // Replace All, Replace Next and Replace Previous are single buttons on the Replace
            // tab.
            btnReplaceAll.Tag = ControlTag.BtnReplaceAll;
            btnReplaceNext.Tag = ControlTag.BtnReplaceNext;
            btnReplacePrevious.Tag = ControlTag.BtnReplacePrevious;
        }

        /// <summary>
        /// Attaches every tagged control to one of three shared handlers by event kind. The
        /// buttons, checkboxes and combos of both tabs are all listed here.
        /// </summary>
        private void HookUpControlEvents()
        {
            // Closing is intercepted so that a user close hides the form instead of disposing it.
            FormClosing += FindReplaceDialog_FormClosing;

            comboFindF.TextChanged += ralvazaComboBoxEdit_TextChanged;
            comboFindR.TextChanged += ralvazaComboBoxEdit_TextChanged;
            comboReplace.TextChanged += ralvazaComboBoxEdit_TextChanged;

            cbSearchSelectionF.CheckedChanged += ralvazaCheckEdit_CheckedChanged;
            cbSearchSelectionR.CheckedChanged += ralvazaCheckEdit_CheckedChanged;
            cbHighlightMatches.CheckedChanged += ralvazaCheckEdit_CheckedChanged;
            cbMatchCaseF.CheckedChanged += ralvazaCheckEdit_CheckedChanged;
            cbMatchCaseR.CheckedChanged += ralvazaCheckEdit_CheckedChanged;
            cbWholeWordF.CheckedChanged += ralvazaCheckEdit_CheckedChanged;
            cbWholeWordR.CheckedChanged += ralvazaCheckEdit_CheckedChanged;

            btnFindAll.Click += ralvazaButton_Click;
            btnClear.Click += ralvazaButton_Click;
            btnFindPreviousF.Click += ralvazaButton_Click;
            btnFindPreviousR.Click += ralvazaButton_Click;
            btnFindNextF.Click += ralvazaButton_Click;
            btnFindNextR.Click += ralvazaButton_Click;
            btnReplaceAll.Click += ralvazaButton_Click;
            btnReplacePrevious.Click += ralvazaButton_Click;
            btnReplaceNext.Click += ralvazaButton_Click;
        }

        /// <summary>
        /// Only a user close (close button, Alt+F4) becomes Hide. The same instance then keeps its
        /// options and history for the next show. Closes for other reasons go ahead so the form can
        /// be disposed.
        /// </summary>
        private void FindReplaceDialog_FormClosing(object sender,
                                                   FormClosingEventArgs e)
        {
            // Other close reasons, such as application exit or the owner form closing, fall
            // through and the form closes normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the instance alive. Hide then takes it off the screen, and it
                // can be shown again later.
                e.Cancel = true;
                Hide();
            }
        }

        /// <summary>
        /// Both the Find and Replace copies of a checkbox arrive here. The property setter updates
        /// the twin, which raises CheckedChanged again with the same value. The setter's equality
        /// guard stops that second pass.
        /// </summary>
        private void ralvazaCheckEdit_CheckedChanged(object sender,
                                                 EventArgs e)
        {
            // Senders that are not IPECheckEdit are ignored, as are controls whose Tag is not a
            // ControlTag.
            if (sender is IPECheckEdit ralvazaCheckEdit)
            {
                if (ralvazaCheckEdit.Tag is ControlTag controlTag)
                {
                    // Each case writes through a property setter, which also updates the twin
                    // checkbox. Tags not listed here fall through and do nothing.
                    switch (controlTag)
                    {
                        case ControlTag.CbSearchSelection:
                            {
                                // Changing this option also resets the captured search range
                                // inside the setter.
                                SearchSelection = ralvazaCheckEdit.Checked;
                                break;
                            }

                        case ControlTag.CbHighlightMatches:
                            {
                                HighlightMatches = ralvazaCheckEdit.Checked;
                                break;
                            }
                        case ControlTag.CbMatchCase:
                            {
                                MatchCase = ralvazaCheckEdit.Checked;
                                break;
                            }

                        case ControlTag.CbWholeWord:
                            {
                                WholeWord = ralvazaCheckEdit.Checked;
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Maps each button tag to its public operation, so the twin buttons on both tabs reach the
        /// same method.
        /// </summary>
        private void ralvazaButton_Click(object sender,
                                     EventArgs e)
        {
            if (sender is IPEButton ralvazaButton)
            {
                if (ralvazaButton.Tag is ControlTag controlTag)
                {
                    switch (controlTag)
                    {
                        case ControlTag.BtnFindAll:
                            {
                                FindAll();
                                break;
                            }

                        case ControlTag.BtnClear:
                            {
                                Clear();
                                break;
                            }

                        // Calls the public FindNext, which handles history, status and selection,
                        // not the private FindNext(bool, ref Regex).
                        case ControlTag.BtnFindNext:
                            {
                                FindNext();
                                break;
                            }

                        // The Previous buttons on both tabs run FindPrevious, which searches
                        // towards the document start.
                        case ControlTag.BtnFindPrevious:
                            {
                                FindPrevious();
                                break;
                            }

                        case ControlTag.BtnReplaceAll:
                            {
                                ReplaceAll();
                                break;
                            }

                        // Calls the public ReplaceNext. It wraps the private ReplaceNext(bool),
                        // which replaces the selected match and then searches.
                        case ControlTag.BtnReplaceNext:
                            {
                                ReplaceNext();
                                break;
                            }

                        // ReplacePrevious runs the same private step with searchUp set to true.
                        case ControlTag.BtnReplacePrevious:
                            {
                                ReplacePrevious();
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Writing FindText updates both find combos, and each raises TextChanged again. The
        /// equality guard in the setter ends the loop.
        /// </summary>
        private void ralvazaComboBoxEdit_TextChanged(object sender,
                                                 EventArgs eventArgs)
        {
            // Senders that are not IPEComboBoxEdit are ignored, as are combos without a
            // ControlTag.
            if (sender is IPEComboBoxEdit ralvazaComboBoxEdit)
            {
                if (ralvazaComboBoxEdit.Tag is ControlTag controlTag)
                {
                    switch (controlTag)
                    {
                        // Text from either find combo goes into FindText, whose setter copies it
                        // to the other combo.
                        case ControlTag.ComboFind:
                            {
                                FindText = ralvazaComboBoxEdit.Text;
                                break;
                            }

                        // Text typed in the replacement box. It has no twin, so only the setter's
                        // guard ends the round trip.
                        case ControlTag.ComboReplace:
                            {
                                ReplaceText = ralvazaComboBoxEdit.Text;
                                break;
                            }
                    }
                }
            }
        }

        #endregion Control Event Handlers

        /// <summary>
        /// Reads and selects the visible tab by enum value rather than by index.
        /// </summary>
        public TabPage SelectedTabPage
        {
            get
            {
                // The tab's boxed ControlTag is unboxed directly as TabPage. The CLR allows
                // unboxing to another enum with the same underlying type, so this relies on the
                // matching values noted on the enums.
                return (TabPage)((TabbedGroup)tabbedControlGroupFindReplace).SelectedTabPage.Tag;
            }

            // Sets the page by index. GetTabPageIndex finds the page carrying the value instead of
            // assuming that the enum value equals the position.
            set
            {
                ((TabbedGroup)tabbedControlGroupFindReplace).SelectedTabPageIndex = GetTabPageIndex(value);
            }
        }

        /// <summary>
        /// Returns 0, the first tab, when no tab page or more than one carries the value, rather
        /// than failing.
        /// </summary>
        private int GetTabPageIndex(TabPage tabPage)
        {
            // Every tab page must carry an enum Tag. Unboxing a null or other Tag to int throws.
            List<BaseLayoutItem> tp = tabbedControlGroupFindReplace.TabPages.Where(x => (int)x.Tag == (int)tabPage)
                                                                            .ToList();

            // Exactly one page must carry the tag. For example, TabPage.Replace is 1. Only the
            // group tagged TpReplace (1) matches, and it sits at index 1 of TabPages, so 1 is
            // returned.
            if (tp.Count == 1)
            {
                return tabbedControlGroupFindReplace.TabPages.IndexOf(tp[0]);
            }

            return 0;
        }

        /// <summary>
        /// Text used as the pattern or literal by every search and replace method. Empty text turns
        /// them all into no-ops.
        /// </summary>
        public string FindText
        {
            get
            {
                return _findText;
            }

            set
            {
                // Besides skipping redundant work, this guard breaks the TextChanged feedback
                // between the two find combos.
                if (_findText.Equals(value))
                {
                    return;
                }

                // Stored before the combos are written. Their TextChanged then re-enters the
                // setter with the new value, meets the guard and stops. Stored afterwards, the
                // re-entrant call would see the old value and write the combos again.
                _findText = value;

                // Keeps the Find and Replace tabs showing the same search text.
                comboFindF.Text = _findText;
                comboFindR.Text = _findText;
            }
        }

        /// <summary>
        /// Replacement text used by every replace method. In extended mode the plain-text path
        /// unescapes it at the time of use, not here.
        /// </summary>
        public string ReplaceText
        {
            get
            {
                return _replaceText;
            }

            set
            {
                if (_replaceText.Equals(value))
                {
                    return;
                }

                // Stored first, as in FindText, so the TextChanged raised by writing comboReplace
                // returns at the guard.
                _replaceText = value;

                comboReplace.Text = _replaceText;
            }
        }

        /// <summary>
        /// There is no range check. With 0, each new entry is inserted and then removed again, so
        /// the history stays empty. Lowering the value trims only one surplus entry per added
        /// search.
        /// </summary>
        public int SearchHistoryMaxCount
        {
            get
            {
                return _mruMaxCount;
            }

            set
            {
                _mruMaxCount = value;
            }
        }

        /// <summary>
        /// Always true: the field is set in the constructor, and this property has no setter.
        /// </summary>
        public bool Wrap
        {
            get
            {
                return _wrap;
            }
        }

        /// <summary>
        /// Turns confinement to the captured selection range on or off for all operations.
        /// </summary>
        public bool SearchSelection
        {
            get
            {
                return _searchSelection;
            }

            set
            {
                if (_searchSelection == value)
                {
                    return;
                }

                // Stored before the checkboxes are written, so their CheckedChanged re-enters this
                // setter, finds the same value and returns.
                _searchSelection = value;

                cbSearchSelectionF.Checked = _searchSelection;
                cbSearchSelectionR.Checked = _searchSelection;

                // Forget the captured range so the next selection-limited operation starts from
                // the selection current at that time.
                _searchRange = new CharacterRange();
            }
        }

        /// <summary>
        /// Read-only. The constructor sets it false, and it is handed only to FindAll.
        /// </summary>
        public bool MarkLine
        {
            get
            {
                return _markLine;
            }
        }

        /// <summary>
        /// When on, FindAll asks the helper to highlight the matches it finds.
        /// </summary>
        public bool HighlightMatches
        {
            get
            {
                return _highlightMatches;
            }

            set
            {
                if (_highlightMatches == value)
                {
                    return;
                }

                // Stored first, so the CheckedChanged raised by cbHighlightMatches returns at the
                // guard.
                _highlightMatches = value;

                cbHighlightMatches.Checked = _highlightMatches;
            }
        }

        /// <summary>
        /// Adds SearchFlags.MatchCase on the plain-text path. Case handling on the regex path comes
        /// from RegexIgnoreCase instead.
        /// </summary>
        public bool MatchCase
        {
            get
            {
                return _matchCase;
            }

            set
            {
                if (_matchCase == value)
                {
                    return;
                }

                // Stored first, so the CheckedChanged raised by either twin checkbox returns at
                // the guard.
                _matchCase = value;

                cbMatchCaseF.Checked = _matchCase;
                cbMatchCaseR.Checked = _matchCase;
            }
        }

        /// <summary>
        /// Adds SearchFlags.WholeWord on the plain-text path. The regex path does not read it.
        /// </summary>
        public bool WholeWord
        {
            get
            {
                return _wholeWord;
            }

            set
            {
                if (_wholeWord == value)
                {
                    return;
                }

                // The same store-then-sync order as the other option setters.
                _wholeWord = value;

                cbWholeWordF.Checked = _wholeWord;
                cbWholeWordR.Checked = _wholeWord;
            }
        }

        /// <summary>
        /// Read-only, and false from the constructor. It maps to SearchFlags.WordStart.
        /// </summary>
        public bool WordStart
        {
            get
            {
                return _wordStart;
            }
        }

        /// <summary>
        /// With none of the options set, Scintilla matches case-insensitively anywhere, not just on
        /// word bounds.
        /// </summary>
        private SearchFlags GetSearchFlags()
        {
            // The enabled options are ORed together. For example, MatchCase and WholeWord on with
            // WordStart off gives MatchCase | WholeWord.
            SearchFlags sf = SearchFlags.None;

            if (MatchCase)
            {
                sf |= SearchFlags.MatchCase;
            }

            if (WholeWord)
            {
                sf |= SearchFlags.WholeWord;
            }

            if (WordStart)
            {
                sf |= SearchFlags.WordStart;
            }

            return sf;
        }

        /// <summary>
        /// Read-only. When true, the plain-text path unescapes the find and replace texts before
        /// passing them to the helper.
        /// </summary>
        public bool UseExtendedSearch
        {
            get
            {
                return _useExtendedSearch;
            }
        }

        /// <summary>
        /// Read-only. It selects the regex path in every operation.
        /// </summary>
        public bool UseRegexSearch
        {
            get
            {
                return _useRegexSearch;
            }
        }

        /// <summary>
        /// The Regex* getters from here on only expose their fields to GetRegexOptions.
        /// </summary>
        public bool RegexCompiled
        {
            get
            {
                return _regexCompiled;
            }
        }

        public bool RegexCultureInvariant
        {
            get
            {
                return _regexCultureInvariant;
            }
        }

        public bool RegexEcmaScript
        {
            get
            {
                return _regexEcmaScript;
            }
        }

        public bool RegexExplicitCapture
        {
            get
            {
                return _regexExplicitCapture;
            }
        }

        public bool RegexIgnoreCase
        {
            get
            {
                return _regexIgnoreCase;
            }
        }

        public bool RegexIgnorePatternWhitespace
        {
            get
            {
                return _regexIgnorePatternWhitespace;
            }
        }

        public bool RegexMultiline
        {
            get
            {
                return _regexMultiline;
            }
        }

        public bool RegexRightToLeft
        {
            get
            {
                return _regexRightToLeft;
            }
        }

        public bool RegexSingleLine
        {
            get
            {
                return _regexSingleLine;
            }
        }

        /// <summary>
        /// The Regex constructor accepts ECMAScript only together with IgnoreCase and Multiline
        /// (and Compiled). Other options beside it throw ArgumentOutOfRangeException. That is an
        /// ArgumentException, so the callers' catch blocks still report it.
        /// </summary>
        private RegexOptions GetRegexOptions()
        {
            // Starts with no options, and each enabled flag adds one.
            RegexOptions ro = RegexOptions.None;
            // In ECMAScript mode only IgnoreCase and Multiline are read. The other regex flags,
            // RegexCompiled included, are not looked at in this branch.
            if (RegexEcmaScript)
            {
                ro |= RegexOptions.ECMAScript;
                if (RegexIgnoreCase)
                {
                    ro |= RegexOptions.IgnoreCase;
                }

                if (RegexMultiline)
                {
                    ro |= RegexOptions.Multiline;
                }
            }
            else
            {
                // Without ECMAScript, each flag is ORed in. For example, RegexIgnoreCase and
                // RegexMultiline on gives IgnoreCase | Multiline.
                if (RegexCompiled)
                {
                    ro |= RegexOptions.Compiled;
                }

                if (RegexCultureInvariant)
                {
                    ro |= RegexOptions.Compiled;
                }

                if (RegexExplicitCapture)
                {
                    ro |= RegexOptions.ExplicitCapture;
                }

                if (RegexIgnoreCase)
                {
                    ro |= RegexOptions.IgnoreCase;
                }

                if (RegexIgnorePatternWhitespace)
                {
                    ro |= RegexOptions.IgnorePatternWhitespace;
                }

                if (RegexMultiline)
                {
                    ro |= RegexOptions.Multiline;
                }

                if (RegexRightToLeft)
                {
                    ro |= RegexOptions.RightToLeft;
                }

                if (RegexSingleLine)
                {
                    ro |= RegexOptions.Singleline;
                }
            }

            return ro;
        }

        /// <summary>
        /// Also drops the captured range, so the next selection-limited search reads the editor
        /// selection afresh.
        /// </summary>
        public void Clear()
        {
            // Clears the editor's selections first. The helper then removes the highlights and
            // find results.
            _scintilla.ClearSelections();

            _findReplace.ClearAllHighlights();
            _findReplace.ClearFindResults();

            _searchRange = new CharacterRange();
        }

        /// <summary>
        /// Counts every match in the document or in the captured selection range, optionally
        /// marking or highlighting them, and shows the total.
        /// </summary>
        public void FindAll()
        {
            // An empty search text is a no-op: no history entry, status and highlights untouched.
            if (FindText == string.Empty)
            {
                return;
            }

            // History is updated before searching, so a pattern that then fails to compile is
            // still remembered.
            AddFindMru();

            labelStatus.Text = string.Empty;
            // Existing highlights are removed before the search, so the new run starts from an
            // editor with no highlights, even when the pattern then fails.
            _findReplace.ClearAllHighlights();

            int findCount = 0;

            if (UseRegexSearch)
            {
                Regex rr = null;
                try
                {
                    rr = new Regex(FindText, GetRegexOptions());
                }
                catch (ArgumentException exc)
                {
                    // Highlights were already cleared above. A bad pattern leaves none and shows
                    // the parser message instead of a count.
                    labelStatus.Text = Resources.ErrorInRegularExpression + " " + exc.Message;
                    return;
                }

                // With selection search on, the helper's range overloads confine the matches to
                // _searchRange.
                if (SearchSelection)
                {
                    // An empty range means none has been captured yet, so the main selection is
                    // read. For example, text 200..350 selected gives a range of 200..350, and a
                    // bare caret at 90 gives the empty range 90..90.
                    if (_searchRange.cpMin == _searchRange.cpMax)
                    {
                        _searchRange = new CharacterRange(_scintilla.Selections[0].Start, _scintilla.Selections[0].End);
                    }

                    // Only the length of the returned list is used here.
                    findCount = _findReplace.FindAll(_searchRange, rr, MarkLine, HighlightMatches).Count;
                }
                else
                {
                    // A document-wide search drops any captured range.
                    _searchRange = new CharacterRange();
                    findCount = _findReplace.FindAll(rr, MarkLine, HighlightMatches).Count;
                }
            }

            // UseRegexSearch cannot change between the two tests, so exactly one branch runs.
            if (!UseRegexSearch)
            {
                // In extended mode the find text is run through UnescapeControlChars first. The
                // replace paths do the same to the replacement.
                string findText = UseExtendedSearch ? _findReplace.UnescapeControlChars(FindText) : FindText;

                // The same capture-once rule as on the regex path.
                if (SearchSelection)
                {
                    if (_searchRange.cpMin == _searchRange.cpMax)
                    {
                        _searchRange = new CharacterRange(_scintilla.Selections[0].Start, _scintilla.Selections[0].End);
                    }

                    findCount = _findReplace.FindAll(_searchRange, findText, GetSearchFlags(), MarkLine, HighlightMatches)
                                            .Count;
                }
                else
                {
                    _searchRange = new CharacterRange();
                    findCount = _findReplace.FindAll(findText, GetSearchFlags(), MarkLine, HighlightMatches).Count;
                }
            }

            // The range is dropped after Find All, so a following Next or Previous reads the
            // editor selection as it is then.
            _searchRange = new CharacterRange();

            // For example, three matches show TotalFound followed by " 3".
            labelStatus.Text = Resources.TotalFound + " " + findCount.ToString();
        }

        /// <summary>
        /// Selects the next match after the current position, wrapping where the helper wraps, and
        /// reports a wrap in the status label.
        /// </summary>
        public void FindNext()
        {
            if (FindText == string.Empty)
            {
                return;
            }

            // History is updated even when no match is then found.
            AddFindMru();

            labelStatus.Text = string.Empty;

            CharacterRange targetRange;
            try
            {
                Regex rr = null;
                // rr starts null so the helper builds the regex. A constructor error reaches the
                // catch below.
                targetRange = FindNext(false, ref rr);
            }
            catch (ArgumentException exc)
            {
                labelStatus.Text = Resources.ErrorInRegularExpression + " " + exc.Message;
                return;
            }

            // An empty range signals no match. The selection and form position stay unchanged.
            if (targetRange.cpMin == targetRange.cpMax)
            {
                labelStatus.Text = Resources.MatchNotFound;
                return;
            }

            // A match starting before the anchor means the search ran past the end and restarted
            // at the top of the document or captured range. For example, anchor 120 and match at
            // 40 reports a wrap.
            if (targetRange.cpMin < _scintilla.AnchorPosition)
            {
                // The message says whether the wrap happened inside the captured selection range
                // or across the whole document.
                if (SearchSelection)
                {
                    labelStatus.Text = Resources.WrappedSelection;
                }
                else
                {
                    labelStatus.Text = Resources.WrappedDocument;
                }
            }

            // Selecting the match moves the caret onto it. MoveFormAwayFromSelection reads that
            // caret position next.
            _scintilla.SetSel(targetRange.cpMin, targetRange.cpMax);
            MoveFormAwayFromSelection();
        }

        /// <summary>
        /// Selects the previous match before the current position and reports a wrap when the match
        /// lies after the caret.
        /// </summary>
        public void FindPrevious()
        {
            if (FindText == string.Empty)
            {
                return;
            }

            AddFindMru();

            labelStatus.Text = string.Empty;

            CharacterRange targetRange;
            try
            {
                Regex rr = null;
                // The same private helper as FindNext, with searchUp set, so the helper's
                // FindPrevious overloads are chosen.
                targetRange = FindNext(true, ref rr);
            }
            catch (ArgumentException exc)
            {
                labelStatus.Text = Resources.ErrorInRegularExpression + " " + exc.Message;
                return;
            }

            if (targetRange.cpMin == targetRange.cpMax)
            {
                labelStatus.Text = Resources.MatchNotFound;
                return;
            }

            // Searching backwards, a match after the caret means the search passed the start and
            // restarted from the end.
            if (targetRange.cpMin > _scintilla.CurrentPosition)
            {
                if (SearchSelection)
                {
                    labelStatus.Text = Resources.WrappedSelection;
                }
                else
                {
                    labelStatus.Text = Resources.WrappedDocument;
                }
            }

            // Selecting the match also leaves the caret there, where MoveFormAwayFromSelection
            // looks.
            _scintilla.SetSel(targetRange.cpMin, targetRange.cpMax);
            MoveFormAwayFromSelection();
        }

        /// <summary>
        /// Shared search for Next/Previous in both tabs. rr is passed by ref so a caller can supply
        /// a regex it already built. When rr is null the regex is built here, and that instance is
        /// visible to the caller afterwards. An invalid pattern throws ArgumentException from here,
        /// and the public callers catch it.
        /// </summary>
        private CharacterRange FindNext(bool searchUp,
                                        ref Regex rr)
        {
            // Assigned in each of the eight branches below, so no default is needed.
            CharacterRange targetRange;

            if (UseRegexSearch)
            {
                // ReplaceNext can pass in a regex it has already built. FindNext and FindPrevious
                // pass null, so the regex is built here.
                if (rr == null)
                {
                    rr = new Regex(FindText, GetRegexOptions());
                }

                if (SearchSelection)
                {
                    if (_searchRange.cpMin == _searchRange.cpMax)
                    {
                        // The range is captured only when empty. After the first hit the editor
                        // selection is the match itself, so reading it again would shrink later
                        // searches to that one match.
                        _searchRange = new CharacterRange(_scintilla.Selections[0].Start, _scintilla.Selections[0].End);
                    }

                    if (searchUp)
                    {
                        targetRange = _findReplace.FindPrevious(rr, Wrap, _searchRange);
                    }
                    else
                    {
                        targetRange = _findReplace.FindNext(rr, Wrap, _searchRange);
                    }
                }
                else
                {
                    // A document-wide search clears the captured range, so a later switch back to
                    // selection search captures it afresh.
                    _searchRange = new CharacterRange();

                    if (searchUp)
                    {
                        targetRange = _findReplace.FindPrevious(rr, Wrap);
                    }
                    else
                    {
                        targetRange = _findReplace.FindNext(rr, Wrap);
                    }
                }
            }
            else
            {
                // Extended mode unescapes the find text on every call, because FindText itself is
                // stored as typed.
                string findText = UseExtendedSearch ? _findReplace.UnescapeControlChars(FindText) : FindText;

                if (SearchSelection)
                {
                    if (_searchRange.cpMin == _searchRange.cpMax)
                    {
                        _searchRange = new CharacterRange(_scintilla.Selections[0].Start, _scintilla.Selections[0].End);
                    }

                    // The direction only chooses the helper method. The text, wrap, flags and
                    // range are the same both ways.
                    if (searchUp)
                    {
                        targetRange = _findReplace.FindPrevious(findText, Wrap, GetSearchFlags(), _searchRange);
                    }
                    else
                    {
                        targetRange = _findReplace.FindNext(findText, Wrap, GetSearchFlags(), _searchRange);
                    }
                }
                else
                {
                    _searchRange = new CharacterRange();

                    if (searchUp)
                    {
                        targetRange = _findReplace.FindPrevious(findText, Wrap, GetSearchFlags());
                    }
                    else
                    {
                        targetRange = _findReplace.FindNext(findText, Wrap, GetSearchFlags());
                    }
                }
            }

            return targetRange;
        }

        /// <summary>
        /// Replaces every match and shows the count. Nothing is selected, and the form is not
        /// moved.
        /// </summary>
        public void ReplaceAll()
        {
            if (FindText == string.Empty)
            {
                return;
            }

            // Records both the find text and the replacement before replacing.
            AddReplaceMru();

            labelStatus.Text = string.Empty;

            int replaceCount = 0;
            if (UseRegexSearch)
            {
                Regex rr = null;
                try
                {
                    rr = new Regex(FindText, GetRegexOptions());
                }
                catch (ArgumentException exc)
                {
                    labelStatus.Text = Resources.ErrorInRegularExpression + " " + exc.Message;
                    return;
                }

                // Unlike FindAll, the captured range is not reset after replacing. It carries over
                // to the next selection-limited operation.
                if (SearchSelection)
                {
                    if (_searchRange.cpMin == _searchRange.cpMax)
                    {
                        _searchRange = new CharacterRange(_scintilla.Selections[0].Start, _scintilla.Selections[0].End);
                    }

                    replaceCount = _findReplace.ReplaceAll(_searchRange, rr, ReplaceText, false, false);
                }
                else
                {
                    _searchRange = new CharacterRange();
                    // The compiled regex goes to the helper with ReplaceText as typed. This path
                    // does no unescaping.
                    replaceCount = _findReplace.ReplaceAll(rr, ReplaceText, false, false);
                }
            }

            if (!UseRegexSearch)
            {
                // Extended mode unescapes the find text and the replacement alike.
                string findText = UseExtendedSearch ? _findReplace.UnescapeControlChars(FindText) : FindText;
                // The replacement gets the same escaping as the search text in extended mode.
                string replaceText = UseExtendedSearch ? _findReplace.UnescapeControlChars(ReplaceText) : ReplaceText;

                if (SearchSelection)
                {
                    if (_searchRange.cpMin == _searchRange.cpMax)
                    {
                        _searchRange = new CharacterRange(_scintilla.Selections[0].Start, _scintilla.Selections[0].End);
                    }

                    replaceCount = _findReplace.ReplaceAll(_searchRange,
                                                           findText,
                                                           replaceText,
                                                           GetSearchFlags(),
                                                           false,
                                                           false);
                }
                else
                {
                    _searchRange = new CharacterRange();
                    replaceCount = _findReplace.ReplaceAll(findText, replaceText, GetSearchFlags(), false, false);
                }
            }

            // For example, five replacements show TotalReplaced followed by " 5".
            labelStatus.Text = Resources.TotalReplaced + " " + replaceCount.ToString();
        }

        /// <summary>
        /// Replaces the selected text if it is exactly one match, selects the next match and
        /// reports wraps the way FindNext does.
        /// </summary>
        public void ReplaceNext()
        {
            if (FindText == string.Empty)
            {
                return;
            }

            AddReplaceMru();

            labelStatus.Text = string.Empty;

            CharacterRange targetRange;
            try
            {
                // The private step replaces and then searches. A bad pattern throws from whichever
                // of the two builds the regex first, and the catch below reports it.
                targetRange = ReplaceNext(false);
            }
            catch (ArgumentException exc)
            {
                labelStatus.Text = Resources.ErrorInRegularExpression + " " + exc.Message;
                return;
            }

            // An empty range means there is no further match. A replacement already made in the
            // step stays in the document.
            if (targetRange.cpMin == targetRange.cpMax)
            {
                labelStatus.Text = Resources.MatchNotFound;
                return;
            }

            // Same wrap test as FindNext. The comparison uses the anchor left by the replacement
            // step.
            if (targetRange.cpMin < _scintilla.AnchorPosition)
            {
                // wrapped
                if (SearchSelection)
                {
                    labelStatus.Text = Resources.WrappedSelection;
                }
                else
                {
                    labelStatus.Text = Resources.WrappedDocument;
                }
            }

            // The new match is selected, so the next press replaces it.
            _scintilla.SetSel(targetRange.cpMin, targetRange.cpMax);
            MoveFormAwayFromSelection();
        }

        /// <summary>
        /// The same flow as ReplaceNext, with the search running towards the document start.
        /// </summary>
        public  void ReplacePrevious()
        {
            if (FindText == string.Empty)
            {
                return;
            }

            AddReplaceMru();

            labelStatus.Text = string.Empty;

            CharacterRange targetRange;
            try
            {
                // With searchUp true, the step replaces the selected match and then searches
                // backwards from its start.
                targetRange = ReplaceNext(true);
            }
            catch (ArgumentException exc)
            {
                labelStatus.Text = Resources.ErrorInRegularExpression + " " + exc.Message;
                return;
            }

            if (targetRange.cpMin == targetRange.cpMax)
            {
                labelStatus.Text = Resources.MatchNotFound;
                return;
            }

            // A match starting after the anchor is reported as a wrap.
            if (targetRange.cpMin > _scintilla.AnchorPosition)
            {
                // wrapped
                if (SearchSelection)
                {
                    labelStatus.Text = Resources.WrappedSelection;
                }
                else
                {
                    labelStatus.Text = Resources.WrappedDocument;
                }
            }

            _scintilla.SetSel(targetRange.cpMin, targetRange.cpMax);
            MoveFormAwayFromSelection();
        }

        /// <summary>
        /// Replaces the current selection only if it is non-empty and is exactly one match. In
        /// every other case it just moves to the next match. So the first press on a fresh caret
        /// only selects a match, and each later press replaces the selected match and selects the
        /// following one.
        /// </summary>
        private CharacterRange ReplaceNext(bool searchUp)
        {
            // Stays null unless a regex is needed to test the selection. If it is still null,
            // FindNext builds it.
            Regex rr = null;
            // The main selection as it stands before any replacement.
            CharacterRange currentSelection = new CharacterRange(_scintilla.Selections[0].Start,
                                                                 _scintilla.Selections[0].End);

            // For example, a bare caret at 40 gives 40..40, of length 0, so nothing is replaced
            // and only the search runs.
            if (currentSelection.cpMax - currentSelection.cpMin > 0)
            {
                if (UseRegexSearch)
                {
                    // Built here to test the selection. The same instance goes on to FindNext, so
                    // the pattern is parsed once per press.
                    rr = new Regex(FindText, GetRegexOptions());

                    // GetTextRange takes a start position and a length, hence cpMax - cpMin. For
                    // example, selection 40..47 reads 7 characters from 40.
                    string target = _scintilla.GetTextRange(currentSelection.cpMin,
                                                            currentSelection.cpMax - currentSelection.cpMin);
                    // Find within the selection must return the selection's own bounds. A match
                    // covering only part of the selection does not count, so other selected text
                    // is never replaced.
                    if (currentSelection.Equals(_findReplace.Find(currentSelection, rr, false)))
                    {
                        if (searchUp)
                        {
                            // We can't replace and stay backwards ...
                            _scintilla.SelectionStart = currentSelection.cpMin;
                            _scintilla.SelectionEnd = currentSelection.cpMax;

                            // The regex runs over the selected text alone, so group references in
                            // ReplaceText expand against this match.
                            _scintilla.ReplaceSelection(rr.Replace(target, ReplaceText));
                            // After ReplaceSelection the caret sits after the inserted text.
                            // Moving it to the old start makes the backward search begin before
                            // the replacement, so it is not found again.
                            _scintilla.GotoPosition(currentSelection.cpMin);
                        }
                        else
                        {
                            // The caret is left after the inserted text, so the forward search
                            // starts past the replacement and cannot match inside it.
                            _scintilla.ReplaceSelection(rr.Replace(target, ReplaceText));
                        }
                    }
                }
                else
                {
                    string findText = UseExtendedSearch ? _findReplace.UnescapeControlChars(FindText) : FindText;
                    // On the plain-text path the selection is replaced only when the helper's Find
                    // over it returns exactly its bounds.
                    if (currentSelection.Equals(_findReplace.Find(currentSelection, findText, false)))
                    {
                        // The replacement is unescaped only after the match is confirmed, and only
                        // in extended mode.
                        string replaceText = UseExtendedSearch ? _findReplace.UnescapeControlChars(ReplaceText) : ReplaceText;
                        if (searchUp)
                        {
                            // We can't replace and stay backwards ...
                            _scintilla.SelectionStart = currentSelection.cpMin;
                            _scintilla.SelectionEnd = currentSelection.cpMax;

                            // For example, replacing the selection 40..47 with three characters
                            // leaves text at 40..43, and the caret goes back to 40.
                            _scintilla.ReplaceSelection(replaceText);
                            _scintilla.GotoPosition(currentSelection.cpMin);
                        }
                        else
                        {
                            // The caret stays after the inserted text, at 43 in the example above.
                            _scintilla.ReplaceSelection(replaceText);
                        }
                    }
                }
            }

            // The regex built above is handed on and reused. If no regex was built, rr is still
            // null and FindNext builds it.
            return FindNext(searchUp, ref rr);
        }

        /// <summary>
        /// Move-to-front history without duplicates. List.Remove is an ordinal, case-sensitive
        /// match. For example, ["b","a","c"] searched with "a" becomes ["a","b","c"]. When the list
        /// goes over the limit, only the oldest entry is dropped.
        /// </summary>
        private void AddFindMru()
        {
            string findText = FindText;

            // Removing first keeps the list free of duplicates. Remove drops the first equal
            // entry, which is the only one while the list has no duplicates.
            _mruFind.Remove(findText);
            // The newest entry goes to index 0, the top of the dropdown.
            _mruFind.Insert(0, findText);

            // For example, with a limit of 10 and 10 entries, a new text makes 11, so the last
            // entry is removed and the count is back to 10.
            if (_mruFind.Count > _mruMaxCount)
            {
                _mruFind.RemoveAt(_mruFind.Count - 1);
            }

            UpdateComboDropdowns();
        }

        /// <summary>
        /// Records the search text in the find history and the replacement in the replace history.
        /// An empty replacement is not recorded. Callers have already returned on empty find text.
        /// </summary>
        private void AddReplaceMru()
        {
            // The find history gets the same move-to-front update as in AddFindMru.
            string findText = FindText;

            _mruFind.Remove(findText);
            _mruFind.Insert(0, findText);

            if (_mruFind.Count > _mruMaxCount)
            {
                _mruFind.RemoveAt(_mruFind.Count - 1);
            }

            string replaceText = ReplaceText;
            if (replaceText != string.Empty)
            {
                _mruReplace.Remove(replaceText);
                _mruReplace.Insert(0, replaceText);

                // The same one-entry trim as for the find list.
                if (_mruReplace.Count > _mruMaxCount)
                {
                    _mruReplace.RemoveAt(_mruReplace.Count - 1);
                }
            }

            // The dropdowns are rebuilt once, after both lists have changed.
            UpdateComboDropdowns();
        }

        /// <summary>
        /// Rebuilds all three dropdowns from the lists. Both find combos get the same items in the
        /// same order.
        /// </summary>
        private void UpdateComboDropdowns()
        {
            // Clearing and refilling keeps the dropdown order equal to the list order, newest
            // first.
            var itemsFind = comboFindF.Properties.Items;
            itemsFind.Clear();

            var itemsFindR = comboFindR.Properties.Items;
            itemsFindR.Clear();

            // Both find combos get the same items in one pass.
            foreach (string findItem in _mruFind)
            {
                comboFindF.Properties.Items.Add(findItem);
                comboFindR.Properties.Items.Add(findItem);
            }

            var itemsRepleace = comboReplace.Properties.Items;
            itemsRepleace.Clear();

            foreach (string replaceItem in _mruReplace)
            {
                comboReplace.Properties.Items.Add(replaceItem);
            }
        }

        /// <summary>
        /// Does nothing while hidden or when auto positioning is off. The form moves only when the
        /// caret's screen point falls inside the form's bounds.
        /// </summary>
        public  virtual void MoveFormAwayFromSelection()
        {
            if (!Visible)
            {
                return;
            }

            if (!_autoPosition)
            {
                return;
            }

            // Get caret's client position
            int position = _scintilla.CurrentPosition;
            // These are client coordinates of the caret inside the editor.
            int x = _scintilla.PointXFromPosition(position);
            int y = _scintilla.PointYFromPosition(position);

            // Convert it to screen coords
            Point pos = _scintilla.PointToScreen(new Point(x, y));

            // For a top-level form, Location and Size are already in screen coordinates.
            Rectangle formRect = new Rectangle(Location, Size);

            // For example, a form at 100,100 of size 400x200 covers screen x 100..499 and y
            // 100..299. A caret at 250,220 is inside, so the form moves; a caret at 250,320 is
            // not, so it stays.
            if (formRect.Contains(pos))
            {
                // Let's move away ...
                int lineHeightInPixels = _scintilla.Lines[_scintilla.LineFromPosition(position)].Height;

                // Compares against half the primary screen's height to choose a direction.
                if (pos.Y < (Screen.PrimaryScreen.Bounds.Height / 2))
                {
                    // caret occurs in upper half of the screen
                    // move form down
                    Point p = _scintilla.PointToClient(new Point(Location.X,
                                                                 pos.Y + (lineHeightInPixels * 2)));
                    // Converting to the editor's client space and back gives the original screen
                    // point. The form keeps its X, and its top goes two line heights below the
                    // caret. For example, caret y 300 with a line height of 16 gives a top of 332.
                    p = _scintilla.PointToScreen(p);
                    Location = p;
                }
                else
                {
                    // caret occurs in lower half of the screen
                    // move form up
                    Point p = _scintilla.PointToClient(new Point(Location.X,
                                                                 pos.Y - Height - (lineHeightInPixels * 2)));
                    // For example, caret y 700, a form height of 200 and a line height of 16 give
                    // a top of 700 - 200 - 32 = 468, which puts the form's bottom two line heights
                    // above the caret.
                    p = _scintilla.PointToScreen(p);
                    Location = p;
                }
            }
        }

        /// <summary>
        /// Focuses the find box of the given tab and selects its text so typing replaces the
        /// previous search. It does not switch the visible tab.
        /// </summary>
        public void SelectFindText(TabPage tabPage)
        {
            switch(tabPage)
            {
                case TabPage.Find:
                    {
                        comboFindF.Focus();
                        comboFindF.SelectAll();

                        break;
                    }

                case TabPage.Replace:
                    {
                        // On the Replace tab, the find box gets focus, not the replacement box.
                        comboFindR.Focus();
                        comboFindR.SelectAll();
                        
                        break;
                    }
            }
        }
        #endregion Methods

        #region Designer

        /// <summary>
        /// Runs only on a real close or an explicit dispose, because a user close is turned into
        /// Hide.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, places them in a DevExpress layout and loads their texts and sizes
        /// from the form's resources. The Find group is added to the tab group before the Replace
        /// group, which gives them indexes 0 and 1 to match the TabPage values.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RALVAZAScriptEditFindReplaceForm));
            ralvazaLayout1 = new IPELayout();
            labelStatus = new IPELabel();
            btnReplaceNext = new IPEButton();
            btnReplacePrevious = new IPEButton();
            btnFindNextR = new IPEButton();
            btnFindPreviousR = new IPEButton();
            btnReplaceAll = new IPEButton();
            cbMatchCaseR = new IPECheckEdit();
            cbWholeWordR = new IPECheckEdit();
            cbSearchSelectionR = new IPECheckEdit();
            btnClear = new IPEButton();
            btnFindNextF = new IPEButton();
            btnFindPreviousF = new IPEButton();
            btnFindAll = new IPEButton();
            cbHighlightMatches = new IPECheckEdit();
            cbMatchCaseF = new IPECheckEdit();
            cbWholeWordF = new IPECheckEdit();
            cbSearchSelectionF = new IPECheckEdit();
            comboFindR = new IPEComboBoxEdit();
            comboReplace = new IPEComboBoxEdit();
            comboFindF = new IPEComboBoxEdit();
            layoutControlGroupRoot = new LayoutControlGroup();
            tabbedControlGroupFindReplace = new TabbedControlGroup();
            layoutControlGroupReplace = new LayoutControlGroup();
            layoutControlItemReplace = new LayoutControlItem();
            layoutControlItemFindR = new LayoutControlItem();
            layoutControlItemMatchCaseR = new LayoutControlItem();
            layoutControlItemReplaceAll = new LayoutControlItem();
            layoutControlItemWholeWordR = new LayoutControlItem();
            layoutControlItemSelectionR = new LayoutControlItem();
            emptySpaceItemR = new EmptySpaceItem();
            layoutControlItemFindPreviousR = new LayoutControlItem();
            layoutControlItemFindNextR = new LayoutControlItem();
            layoutControlItemReplaceNext = new LayoutControlItem();
            layoutControlItemReplacePrevious = new LayoutControlItem();
            layoutControlGroupFind = new LayoutControlGroup();
            layoutControlItemFindF = new LayoutControlItem();
            layoutControlItemMatchCaseF = new LayoutControlItem();
            layoutControlItemFindPreviousF = new LayoutControlItem();
            layoutControlItemFindNextF = new LayoutControlItem();
            layoutControlItemWholeWordF = new LayoutControlItem();
            layoutControlItemSelectionF = new LayoutControlItem();
            emptySpaceItemF = new EmptySpaceItem();
            layoutControlItemClear = new LayoutControlItem();
            layoutControlItemHighlightF = new LayoutControlItem();
            layoutControlItemFindAll = new LayoutControlItem();
            layoutControlItemStatus = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            ((ISupportInitialize)ralvazaLayout1).BeginInit();
            ralvazaLayout1.SuspendLayout();
            ((ISupportInitialize)comboFindR.Properties).BeginInit();
            ((ISupportInitialize)comboReplace.Properties).BeginInit();
            ((ISupportInitialize)comboFindF.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroupRoot).BeginInit();
            ((ISupportInitialize)tabbedControlGroupFindReplace).BeginInit();
            ((ISupportInitialize)layoutControlGroupReplace).BeginInit();
            ((ISupportInitialize)layoutControlItemReplace).BeginInit();
            ((ISupportInitialize)layoutControlItemFindR).BeginInit();
            ((ISupportInitialize)layoutControlItemMatchCaseR).BeginInit();
            ((ISupportInitialize)layoutControlItemReplaceAll).BeginInit();
            ((ISupportInitialize)layoutControlItemWholeWordR).BeginInit();
            ((ISupportInitialize)layoutControlItemSelectionR).BeginInit();
            ((ISupportInitialize)emptySpaceItemR).BeginInit();
            ((ISupportInitialize)layoutControlItemFindPreviousR).BeginInit();
            ((ISupportInitialize)layoutControlItemFindNextR).BeginInit();
            ((ISupportInitialize)layoutControlItemReplaceNext).BeginInit();
            ((ISupportInitialize)layoutControlItemReplacePrevious).BeginInit();
            ((ISupportInitialize)layoutControlGroupFind).BeginInit();
            ((ISupportInitialize)layoutControlItemFindF).BeginInit();
            ((ISupportInitialize)layoutControlItemMatchCaseF).BeginInit();
            ((ISupportInitialize)layoutControlItemFindPreviousF).BeginInit();
            ((ISupportInitialize)layoutControlItemFindNextF).BeginInit();
            ((ISupportInitialize)layoutControlItemWholeWordF).BeginInit();
            ((ISupportInitialize)layoutControlItemSelectionF).BeginInit();
            ((ISupportInitialize)emptySpaceItemF).BeginInit();
            ((ISupportInitialize)layoutControlItemClear).BeginInit();
            ((ISupportInitialize)layoutControlItemHighlightF).BeginInit();
            ((ISupportInitialize)layoutControlItemFindAll).BeginInit();
            ((ISupportInitialize)layoutControlItemStatus).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            SuspendLayout();
            //
            // ralvazaLayout1
            //
            ralvazaLayout1.Controls.Add(labelStatus);
            ralvazaLayout1.Controls.Add(btnReplaceNext);
            ralvazaLayout1.Controls.Add(btnReplacePrevious);
            ralvazaLayout1.Controls.Add(btnFindNextR);
            ralvazaLayout1.Controls.Add(btnFindPreviousR);
            ralvazaLayout1.Controls.Add(btnReplaceAll);
            ralvazaLayout1.Controls.Add(cbMatchCaseR);
            ralvazaLayout1.Controls.Add(cbWholeWordR);
            ralvazaLayout1.Controls.Add(cbSearchSelectionR);
            ralvazaLayout1.Controls.Add(btnClear);
            ralvazaLayout1.Controls.Add(btnFindNextF);
            ralvazaLayout1.Controls.Add(btnFindPreviousF);
            ralvazaLayout1.Controls.Add(btnFindAll);
            ralvazaLayout1.Controls.Add(cbHighlightMatches);
            ralvazaLayout1.Controls.Add(cbMatchCaseF);
            ralvazaLayout1.Controls.Add(cbWholeWordF);
            ralvazaLayout1.Controls.Add(cbSearchSelectionF);
            ralvazaLayout1.Controls.Add(comboFindR);
            ralvazaLayout1.Controls.Add(comboReplace);
            ralvazaLayout1.Controls.Add(comboFindF);
            resources.ApplyResources(ralvazaLayout1, "ralvazaLayout1");
            ralvazaLayout1.Name = "ralvazaLayout1";
            ralvazaLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(-1773, 20, 984, 637);
            ralvazaLayout1.Root = layoutControlGroupRoot;
            //
            // labelStatus
            //
            labelStatus.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
            labelStatus.Appearance.Options.UseImageAlign = true;
            resources.ApplyResources(labelStatus, "labelStatus");
            labelStatus.Name = "labelStatus";
            labelStatus.StyleController = ralvazaLayout1;
            //
            // btnReplaceNext
            //
            resources.ApplyResources(btnReplaceNext, "btnReplaceNext");
            btnReplaceNext.Name = "btnReplaceNext";
            btnReplaceNext.StyleController = ralvazaLayout1;
            //
            // btnReplacePrevious
            //
            resources.ApplyResources(btnReplacePrevious, "btnReplacePrevious");
            btnReplacePrevious.Name = "btnReplacePrevious";
            btnReplacePrevious.StyleController = ralvazaLayout1;
            //
            // btnFindNextR
            //
            resources.ApplyResources(btnFindNextR, "btnFindNextR");
            btnFindNextR.Name = "btnFindNextR";
            btnFindNextR.StyleController = ralvazaLayout1;
            //
            // btnFindPreviousR
            //
            resources.ApplyResources(btnFindPreviousR, "btnFindPreviousR");
            btnFindPreviousR.Name = "btnFindPreviousR";
            btnFindPreviousR.StyleController = ralvazaLayout1;
            //
            // btnReplaceAll
            //
            resources.ApplyResources(btnReplaceAll, "btnReplaceAll");
            btnReplaceAll.Name = "btnReplaceAll";
            btnReplaceAll.StyleController = ralvazaLayout1;
            //
            // cbMatchCaseR
            //
            resources.ApplyResources(cbMatchCaseR, "cbMatchCaseR");
            cbMatchCaseR.Name = "cbMatchCaseR";
            cbMatchCaseR.StyleController = ralvazaLayout1;
            //
            // cbWholeWordR
            //
            resources.ApplyResources(cbWholeWordR, "cbWholeWordR");
            cbWholeWordR.Name = "cbWholeWordR";
            cbWholeWordR.StyleController = ralvazaLayout1;
            //
            // cbSearchSelectionR
            //
            resources.ApplyResources(cbSearchSelectionR, "cbSearchSelectionR");
            cbSearchSelectionR.Name = "cbSearchSelectionR";
            cbSearchSelectionR.StyleController = ralvazaLayout1;
            //
            // btnClear
            //
            resources.ApplyResources(btnClear, "btnClear");
            btnClear.Name = "btnClear";
            btnClear.StyleController = ralvazaLayout1;
            //
            // btnFindNextF
            //
            resources.ApplyResources(btnFindNextF, "btnFindNextF");
            btnFindNextF.Name = "btnFindNextF";
            btnFindNextF.StyleController = ralvazaLayout1;
            //
            // btnFindPreviousF
            //
            resources.ApplyResources(btnFindPreviousF, "btnFindPreviousF");
            btnFindPreviousF.Name = "btnFindPreviousF";
            btnFindPreviousF.StyleController = ralvazaLayout1;
            //
            // btnFindAll
            //
            resources.ApplyResources(btnFindAll, "btnFindAll");
            btnFindAll.Name = "btnFindAll";
            btnFindAll.StyleController = ralvazaLayout1;
            //
            // cbHighlightMatches
            //
            resources.ApplyResources(cbHighlightMatches, "cbHighlightMatches");
            cbHighlightMatches.Name = "cbHighlightMatches";
            cbHighlightMatches.StyleController = ralvazaLayout1;
            //
            // cbMatchCaseF
            //
            resources.ApplyResources(cbMatchCaseF, "cbMatchCaseF");
            cbMatchCaseF.Name = "cbMatchCaseF";
            cbMatchCaseF.StyleController = ralvazaLayout1;
            //
            // cbWholeWordF
            //
            resources.ApplyResources(cbWholeWordF, "cbWholeWordF");
            cbWholeWordF.Name = "cbWholeWordF";
            cbWholeWordF.StyleController = ralvazaLayout1;
            //
            // cbSearchSelectionF
            //
            resources.ApplyResources(cbSearchSelectionF, "cbSearchSelectionF");
            cbSearchSelectionF.Name = "cbSearchSelectionF";
            cbSearchSelectionF.StyleController = ralvazaLayout1;
            //
            // comboFindR
            //
            resources.ApplyResources(comboFindR, "comboFindR");
            comboFindR.Name = "comboFindR";
            comboFindR.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject("comboFindR.Properties.Buttons"))
            });
            comboFindR.StyleController = ralvazaLayout1;
            //
            // comboReplace
            //
            resources.ApplyResources(comboReplace, "comboReplace");
            comboReplace.Name = "comboReplace";
            comboReplace.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject("comboReplace.Properties.Buttons"))
            });
            comboReplace.StyleController = ralvazaLayout1;
            //
            // comboFindF
            //
            resources.ApplyResources(comboFindF, "comboFindF");
            comboFindF.Name = "comboFindF";
            comboFindF.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject("comboFindF.Properties.Buttons"))
            });
            comboFindF.StyleController = ralvazaLayout1;
            //
            // layoutControlGroupRoot
            //
            layoutControlGroupRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroupRoot.GroupBordersVisible = false;
            layoutControlGroupRoot.Items.AddRange(new BaseLayoutItem[]
            {
                tabbedControlGroupFindReplace,
                layoutControlItemStatus
            });
            layoutControlGroupRoot.Name = "Root";
            layoutControlGroupRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 0, 0);
            layoutControlGroupRoot.Size = new Size(515, 220);
            resources.ApplyResources(layoutControlGroupRoot, "layoutControlGroupRoot");
            layoutControlGroupRoot.TextVisible = false;
            //
            // tabbedControlGroupFindReplace
            //
            tabbedControlGroupFindReplace.Location = new Point(0, 0);
            tabbedControlGroupFindReplace.Name = "tabbedControlGroupFindReplace";
            tabbedControlGroupFindReplace.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            tabbedControlGroupFindReplace.SelectedTabPage = layoutControlGroupFind;
            tabbedControlGroupFindReplace.SelectedTabPageIndex = 0;
            tabbedControlGroupFindReplace.Size = new Size(513, 195);
            tabbedControlGroupFindReplace.TabPages.AddRange(new BaseLayoutItem[]
            {
                layoutControlGroupFind,
                layoutControlGroupReplace
            });
            resources.ApplyResources(tabbedControlGroupFindReplace, "tabbedControlGroupFindReplace");
            //
            // layoutControlGroupReplace
            //
            layoutControlGroupReplace.Items.AddRange(new BaseLayoutItem[]
            {
                layoutControlItemReplace,
                layoutControlItemFindR,
                layoutControlItemMatchCaseR,
                layoutControlItemReplaceAll,
                layoutControlItemWholeWordR,
                layoutControlItemSelectionR,
                emptySpaceItemR,
                layoutControlItemFindPreviousR,
                layoutControlItemFindNextR,
                layoutControlItemReplaceNext,
                layoutControlItemReplacePrevious
            });
            layoutControlGroupReplace.Location = new Point(0, 0);
            layoutControlGroupReplace.Name = "layoutControlGroupReplace";
            layoutControlGroupReplace.Size = new Size(503, 163);
            resources.ApplyResources(layoutControlGroupReplace, "layoutControlGroupReplace");
            //
            // layoutControlItemReplace
            //
            layoutControlItemReplace.Control = comboReplace;
            layoutControlItemReplace.Location = new Point(0, 24);
            layoutControlItemReplace.Name = "layoutControlItemReplace";
            layoutControlItemReplace.Size = new Size(503, 24);
            resources.ApplyResources(layoutControlItemReplace, "layoutControlItemReplace");
            layoutControlItemReplace.TextSize = new Size(38, 13);
            //
            // layoutControlItemFindR
            //
            layoutControlItemFindR.Control = comboFindR;
            resources.ApplyResources(layoutControlItemFindR, "layoutControlItemFindR");
            layoutControlItemFindR.Location = new Point(0, 0);
            layoutControlItemFindR.Name = "layoutControlItemFindR";
            layoutControlItemFindR.Size = new Size(503, 24);
            layoutControlItemFindR.TextSize = new Size(38, 13);
            //
            // layoutControlItemMatchCaseR
            //
            layoutControlItemMatchCaseR.Control = cbMatchCaseR;
            layoutControlItemMatchCaseR.Location = new Point(0, 48);
            layoutControlItemMatchCaseR.Name = "layoutControlItemMatchCaseR";
            layoutControlItemMatchCaseR.Size = new Size(503, 24);
            resources.ApplyResources(layoutControlItemMatchCaseR, "layoutControlItemMatchCaseR");
            layoutControlItemMatchCaseR.TextSize = new Size(0, 0);
            layoutControlItemMatchCaseR.TextVisible = false;
            //
            // layoutControlItemReplaceAll
            //
            layoutControlItemReplaceAll.Control = btnReplaceAll;
            layoutControlItemReplaceAll.Location = new Point(200, 137);
            layoutControlItemReplaceAll.Name = "layoutControlItemReplaceAll";
            layoutControlItemReplaceAll.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 6, 2, 2);
            layoutControlItemReplaceAll.Size = new Size(101, 26);
            resources.ApplyResources(layoutControlItemReplaceAll, "layoutControlItemReplaceAll");
            layoutControlItemReplaceAll.TextSize = new Size(0, 0);
            layoutControlItemReplaceAll.TextVisible = false;
            //
            // layoutControlItemWholeWordR
            //
            layoutControlItemWholeWordR.Control = cbWholeWordR;
            layoutControlItemWholeWordR.Location = new Point(0, 72);
            layoutControlItemWholeWordR.Name = "layoutControlItemWholeWordR";
            layoutControlItemWholeWordR.Size = new Size(503, 24);
            resources.ApplyResources(layoutControlItemWholeWordR, "layoutControlItemWholeWordR");
            layoutControlItemWholeWordR.TextSize = new Size(0, 0);
            layoutControlItemWholeWordR.TextVisible = false;
            //
            // layoutControlItemSelectionR
            //
            layoutControlItemSelectionR.Control = cbSearchSelectionR;
            layoutControlItemSelectionR.Location = new Point(0, 96);
            layoutControlItemSelectionR.Name = "layoutControlItemSelectionR";
            layoutControlItemSelectionR.Size = new Size(503, 24);
            resources.ApplyResources(layoutControlItemSelectionR, "layoutControlItemSelectionR");
            layoutControlItemSelectionR.TextSize = new Size(0, 0);
            layoutControlItemSelectionR.TextVisible = false;
            //
            // emptySpaceItemR
            //
            emptySpaceItemR.AllowHotTrack = false;
            emptySpaceItemR.Location = new Point(0, 120);
            emptySpaceItemR.Name = "emptySpaceItemR";
            emptySpaceItemR.Size = new Size(503, 17);
            emptySpaceItemR.TextSize = new Size(0, 0);
            //
            // layoutControlItemFindPreviousR
            //
            layoutControlItemFindPreviousR.Control = btnFindPreviousR;
            layoutControlItemFindPreviousR.Location = new Point(0, 137);
            layoutControlItemFindPreviousR.Name = "layoutControlItemFindPreviousR";
            layoutControlItemFindPreviousR.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 6, 2, 2);
            layoutControlItemFindPreviousR.Size = new Size(99, 26);
            resources.ApplyResources(layoutControlItemFindPreviousR, "layoutControlItemFindPreviousR");
            layoutControlItemFindPreviousR.TextSize = new Size(0, 0);
            layoutControlItemFindPreviousR.TextVisible = false;
            //
            // layoutControlItemFindNextR
            //
            layoutControlItemFindNextR.Control = btnFindNextR;
            layoutControlItemFindNextR.Location = new Point(99, 137);
            layoutControlItemFindNextR.Name = "layoutControlItemFindNextR";
            layoutControlItemFindNextR.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 6, 2, 2);
            layoutControlItemFindNextR.Size = new Size(101, 26);
            resources.ApplyResources(layoutControlItemFindNextR, "layoutControlItemFindNextR");
            layoutControlItemFindNextR.TextSize = new Size(0, 0);
            layoutControlItemFindNextR.TextVisible = false;
            //
            // layoutControlItemReplaceNext
            //
            layoutControlItemReplaceNext.Control = btnReplaceNext;
            layoutControlItemReplaceNext.Location = new Point(404, 137);
            layoutControlItemReplaceNext.Name = "layoutControlItemReplaceNext";
            layoutControlItemReplaceNext.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            layoutControlItemReplaceNext.Size = new Size(99, 26);
            resources.ApplyResources(layoutControlItemReplaceNext, "layoutControlItemReplaceNext");
            layoutControlItemReplaceNext.TextSize = new Size(0, 0);
            layoutControlItemReplaceNext.TextVisible = false;
            //
            // layoutControlItemReplacePrevious
            //
            layoutControlItemReplacePrevious.Control = btnReplacePrevious;
            layoutControlItemReplacePrevious.Location = new Point(301, 137);
            layoutControlItemReplacePrevious.Name = "layoutControlItemReplacePrevious";
            layoutControlItemReplacePrevious.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 6, 2, 2);
            layoutControlItemReplacePrevious.Size = new Size(103, 26);
            resources.ApplyResources(layoutControlItemReplacePrevious, "layoutControlItemReplacePrevious");
            layoutControlItemReplacePrevious.TextSize = new Size(0, 0);
            layoutControlItemReplacePrevious.TextVisible = false;
            //
            // layoutControlGroupFind
            //
            layoutControlGroupFind.Items.AddRange(new BaseLayoutItem[]
            {
                layoutControlItemFindF,
                layoutControlItemMatchCaseF,
                layoutControlItemFindPreviousF,
                layoutControlItemFindNextF,
                layoutControlItemWholeWordF,
                layoutControlItemSelectionF,
                emptySpaceItemF,
                layoutControlItemClear,
                layoutControlItemHighlightF,
                layoutControlItemFindAll
            });
            layoutControlGroupFind.Location = new Point(0, 0);
            layoutControlGroupFind.Name = "layoutControlGroupFind";
            layoutControlGroupFind.Size = new Size(503, 163);
            resources.ApplyResources(layoutControlGroupFind, "layoutControlGroupFind");
            //
            // layoutControlItemFindF
            //
            layoutControlItemFindF.Control = comboFindF;
            layoutControlItemFindF.Location = new Point(0, 0);
            layoutControlItemFindF.Name = "layoutControlItemFindF";
            layoutControlItemFindF.Size = new Size(503, 24);
            resources.ApplyResources(layoutControlItemFindF, "layoutControlItemFindF");
            layoutControlItemFindF.TextSize = new Size(38, 13);
            //
            // layoutControlItemMatchCaseF
            //
            layoutControlItemMatchCaseF.Control = cbMatchCaseF;
            layoutControlItemMatchCaseF.Location = new Point(0, 48);
            layoutControlItemMatchCaseF.Name = "layoutControlItemMatchCaseF";
            layoutControlItemMatchCaseF.Size = new Size(503, 24);
            resources.ApplyResources(layoutControlItemMatchCaseF, "layoutControlItemMatchCaseF");
            layoutControlItemMatchCaseF.TextSize = new Size(0, 0);
            layoutControlItemMatchCaseF.TextVisible = false;
            //
            // layoutControlItemFindPreviousF
            //
            layoutControlItemFindPreviousF.Control = btnFindPreviousF;
            layoutControlItemFindPreviousF.Location = new Point(251, 137);
            layoutControlItemFindPreviousF.Name = "layoutControlItemFindPreviousF";
            layoutControlItemFindPreviousF.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 6, 2, 2);
            layoutControlItemFindPreviousF.Size = new Size(125, 26);
            resources.ApplyResources(layoutControlItemFindPreviousF, "layoutControlItemFindPreviousF");
            layoutControlItemFindPreviousF.TextSize = new Size(0, 0);
            layoutControlItemFindPreviousF.TextVisible = false;
            //
            // layoutControlItemFindNextF
            //
            layoutControlItemFindNextF.Control = btnFindNextF;
            layoutControlItemFindNextF.Location = new Point(376, 137);
            layoutControlItemFindNextF.Name = "layoutControlItemFindNextF";
            layoutControlItemFindNextF.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            layoutControlItemFindNextF.Size = new Size(127, 26);
            resources.ApplyResources(layoutControlItemFindNextF, "layoutControlItemFindNextF");
            layoutControlItemFindNextF.TextSize = new Size(0, 0);
            layoutControlItemFindNextF.TextVisible = false;
            //
            // layoutControlItemWholeWordF
            //
            layoutControlItemWholeWordF.Control = cbWholeWordF;
            layoutControlItemWholeWordF.Location = new Point(0, 72);
            layoutControlItemWholeWordF.Name = "layoutControlItemWholeWordF";
            layoutControlItemWholeWordF.Size = new Size(503, 24);
            resources.ApplyResources(layoutControlItemWholeWordF, "layoutControlItemWholeWordF");
            layoutControlItemWholeWordF.TextSize = new Size(0, 0);
            layoutControlItemWholeWordF.TextVisible = false;
            //
            // layoutControlItemSelectionF
            //
            layoutControlItemSelectionF.Control = cbSearchSelectionF;
            layoutControlItemSelectionF.Location = new Point(0, 96);
            layoutControlItemSelectionF.Name = "layoutControlItemSelectionF";
            layoutControlItemSelectionF.Size = new Size(503, 24);
            resources.ApplyResources(layoutControlItemSelectionF, "layoutControlItemSelectionF");
            layoutControlItemSelectionF.TextSize = new Size(0, 0);
            layoutControlItemSelectionF.TextVisible = false;
            //
            // emptySpaceItemF
            //
            emptySpaceItemF.AllowHotTrack = false;
            emptySpaceItemF.Location = new Point(0, 120);
            emptySpaceItemF.Name = "emptySpaceItemF";
            emptySpaceItemF.Size = new Size(503, 17);
            emptySpaceItemF.TextSize = new Size(0, 0);
            //
            // layoutControlItemClear
            //
            layoutControlItemClear.Control = btnClear;
            layoutControlItemClear.Location = new Point(125, 137);
            layoutControlItemClear.Name = "layoutControlItemClear";
            layoutControlItemClear.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 6, 2, 2);
            layoutControlItemClear.Size = new Size(126, 26);
            resources.ApplyResources(layoutControlItemClear, "layoutControlItemClear");
            layoutControlItemClear.TextSize = new Size(0, 0);
            layoutControlItemClear.TextVisible = false;
            //
            // layoutControlItemHighlightF
            //
            layoutControlItemHighlightF.Control = cbHighlightMatches;
            layoutControlItemHighlightF.Location = new Point(0, 24);
            layoutControlItemHighlightF.Name = "layoutControlItemHighlightF";
            layoutControlItemHighlightF.Size = new Size(503, 24);
            resources.ApplyResources(layoutControlItemHighlightF, "layoutControlItemHighlightF");
            layoutControlItemHighlightF.TextSize = new Size(0, 0);
            layoutControlItemHighlightF.TextVisible = false;
            //
            // layoutControlItemFindAll
            //
            layoutControlItemFindAll.Control = btnFindAll;
            layoutControlItemFindAll.Location = new Point(0, 137);
            layoutControlItemFindAll.Name = "layoutControlItemFindAll";
            layoutControlItemFindAll.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 6, 2, 2);
            layoutControlItemFindAll.Size = new Size(125, 26);
            resources.ApplyResources(layoutControlItemFindAll, "layoutControlItemFindAll");
            layoutControlItemFindAll.TextSize = new Size(0, 0);
            layoutControlItemFindAll.TextVisible = false;
            //
            // layoutControlItemStatus
            //
            layoutControlItemStatus.Control = labelStatus;
            layoutControlItemStatus.Location = new Point(0, 195);
            layoutControlItemStatus.Name = "layoutControlItemStatus";
            layoutControlItemStatus.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 6, 8, 4);
            layoutControlItemStatus.Size = new Size(513, 25);
            resources.ApplyResources(layoutControlItemStatus, "layoutControlItemStatus");
            layoutControlItemStatus.TextSize = new Size(0, 0);
            layoutControlItemStatus.TextVisible = false;
            //
            // emptySpaceItem2
            //
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(0, 96);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(451, 35);
            emptySpaceItem2.TextSize = new Size(0, 0);
            //
            // RALVAZAScriptEditFindReplaceForm
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ralvazaLayout1);
            Name = "RALVAZAScriptEditFindReplaceForm";
            FormClosing += FindReplaceDialog_FormClosing;
            ((ISupportInitialize)ralvazaLayout1).EndInit();
            ralvazaLayout1.ResumeLayout(false);
            ((ISupportInitialize)comboFindR.Properties).EndInit();
            ((ISupportInitialize)comboReplace.Properties).EndInit();
            ((ISupportInitialize)comboFindF.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroupRoot).EndInit();
            ((ISupportInitialize)tabbedControlGroupFindReplace).EndInit();
            ((ISupportInitialize)layoutControlGroupReplace).EndInit();
            ((ISupportInitialize)layoutControlItemReplace).EndInit();
            ((ISupportInitialize)layoutControlItemFindR).EndInit();
            ((ISupportInitialize)layoutControlItemMatchCaseR).EndInit();
            ((ISupportInitialize)layoutControlItemReplaceAll).EndInit();
            ((ISupportInitialize)layoutControlItemWholeWordR).EndInit();
            ((ISupportInitialize)layoutControlItemSelectionR).EndInit();
            ((ISupportInitialize)emptySpaceItemR).EndInit();
            ((ISupportInitialize)layoutControlItemFindPreviousR).EndInit();
            ((ISupportInitialize)layoutControlItemFindNextR).EndInit();
            ((ISupportInitialize)layoutControlItemReplaceNext).EndInit();
            ((ISupportInitialize)layoutControlItemReplacePrevious).EndInit();
            ((ISupportInitialize)layoutControlGroupFind).EndInit();
            ((ISupportInitialize)layoutControlItemFindF).EndInit();
            ((ISupportInitialize)layoutControlItemMatchCaseF).EndInit();
            ((ISupportInitialize)layoutControlItemFindPreviousF).EndInit();
            ((ISupportInitialize)layoutControlItemFindNextF).EndInit();
            ((ISupportInitialize)layoutControlItemWholeWordF).EndInit();
            ((ISupportInitialize)layoutControlItemSelectionF).EndInit();
            ((ISupportInitialize)emptySpaceItemF).EndInit();
            ((ISupportInitialize)layoutControlItemClear).EndInit();
            ((ISupportInitialize)layoutControlItemHighlightF).EndInit();
            ((ISupportInitialize)layoutControlItemFindAll).EndInit();
            ((ISupportInitialize)layoutControlItemStatus).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ResumeLayout(false);
        }

        #endregion Designer
    }
}
