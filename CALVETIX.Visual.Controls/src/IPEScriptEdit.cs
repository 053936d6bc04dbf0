/*
 * A WinForms user control that puts a Scintilla editor in the top panel of a split container, a
 * find-all results panel in the bottom panel, and a DevExpress menu bar above both. The
 * constructors build the designer bar first, then the editor, then optionally a lexer and a menu.
 * SetLexerType sets styles, folding, keyword lists, the auto-completion list and the comment
 * markers, and the comment commands and the static menu read those markers later. For the
 * container lexer, Scintilla's StyleNeeded event flows through the nested lexer classes, which
 * turn regex matches or callback ranges into style runs. Menu configurations become bar buttons
 * and sub-menus, and private tag objects locate the static items again.
 */
using DevExpress.XtraBars;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CALVETIX.Acquisition.Model;
using CALVETIX.Visual.Controls.Properties;
using ScintillaNET;
using DevExpress.Utils;
using CALVETIX.Shared;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Configure it in this order: lexer first, then lexer styles, custom lexer, completion list
    /// and flags, then the menu. SetLexerType resets all styles and replaces the custom lexer and
    /// the completion list. SetMenuConfig reads the comment markers, EnableStaticMenu and the
    /// syntax check delegate at the moment it builds the menu.
    /// </summary>
    public class IPEScriptEdit : DevExpress.XtraEditors.XtraUserControl
    {
        #region class CustomLexer

        /// <summary>
        /// User contains the logic for custom styling. Derive from this base class an use it for custom stylings.
        /// </summary>
        private class CustomLexer
        {
            /// <summary>
            /// Applies syntax highlighting to a range of text
            /// </summary>
            /// <param name="scintilla">Current <see cref="ScintillaNET.Scintilla"/>instance</param>
            /// <param name="startPos">Start position of the range</param>
            /// <param name="endPos">End position of the range</param>
            public void Style(ScintillaNET.Scintilla scintilla, int startPos, int endPos)
            {
                // Styling flow: the range may be widened, the text is read, a default run covering
                // the whole text is listed, then the lexer's runs follow, and all runs are applied
                // in list order so later ones overwrite earlier ones. Example: for text "abc def"
                // (length 7) the default run is 0..7 with style 0; a match "def" at 4, length 3,
                // style 5 is applied after it, so positions 4 to 6 end up with style 5.
                if (scintilla == null)
                    return;

                // let derived lexers adjust the range of text to style
                PreGetCustomStyling(scintilla, ref startPos, ref endPos);

                // get text to style
                string textToStyle = scintilla.GetTextRange(startPos, endPos - startPos);

                // create styling list, initialized with default styling for entire text to style (passed to style callback)
                // prefill new list with default style for complete text range
                List<IScriptEditStyleTextRangeSettings> styleSettings = new List<IScriptEditStyleTextRangeSettings>();
                // This run comes first so that every character in the range is reset to style 0
                // before any custom runs are applied. Text that no longer matches a pattern after
                // an edit therefore loses its old colour.
                styleSettings.Add(new IPEScriptEditStyleTextRangeSettings()
                {
                    Start = 0,
                    Length = textToStyle.Length,
                    Style = 0
                });

                // get styling from lexer and append to styling list                
                // this overwrites default style for defined ranges
                List<IScriptEditStyleTextRangeSettings> customStylingTextRanges = GetCustomStyling(textToStyle);
                // A null result comes from the base class, from a regex lexer with no patterns, or
                // from a callback that is null or returns null. In that case only the default run
                // is applied and the whole range is painted with style 0.
                if (customStylingTextRanges != null)
                    styleSettings.AddRange(customStylingTextRanges);

                // style text for calculated ranges
                StyleTextRange(scintilla, styleSettings, startPos);
            }

            /// <summary>
            /// Adjusts the range of text that gets styled
            /// </summary>
            /// <param name="scintilla">Current <see cref="ScintillaNET.Scintilla"/>instance</param>
            /// <param name="startPos">Start position of the range</param>
            /// <param name="endPos">End position of the range</param>
            protected virtual void PreGetCustomStyling(ScintillaNET.Scintilla scintilla, ref int startPos, ref int endPos)
            {
            }

            /// <summary>
            /// Gets the custom styling for a given text range 
            /// </summary>
            /// <param name="textToStyle">The text that should be styled</param>
            /// <returns>A list of all <see cref="IScriptEditStyleTextRangeSettings"/></returns>
            protected virtual List<IScriptEditStyleTextRangeSettings> GetCustomStyling(string textToStyle)
            {
                // SetLexerType creates this base class for both custom lexer types, so text is
                // painted plain with style 0 until InitRegexLexer or InitCallbackLexer replaces
                // it.
                return null;
            }
            
            /// <summary>
            /// Applies styling for given start offset and length
            /// </summary>
            /// <param name="scintilla">Current <see cref="ScintillaNET.Scintilla"/>instance</param>
            /// <param name="styleSettings">A list of all <see cref="IScriptEditStyleTextRangeSettings"/></param>
            /// <param name="startOffset">The start offset, needed to nested text positions to styling on whole text mapping</param>
            private void StyleTextRange(ScintillaNET.Scintilla scintilla, List<IScriptEditStyleTextRangeSettings> styleSettings, int startOffset)
            {
                // Style always passes a list holding at least the default run. The guard only
                // matters if the method is reached with other input.
                if (scintilla == null || styleSettings == null || styleSettings.Count == 0) return;
                foreach (IScriptEditStyleTextRangeSettings s in styleSettings)
                {
                    // Run positions are relative to the extracted text, so the offset maps them
                    // back to document positions. Example: startOffset 1000 and a run starting at
                    // 4 begin styling at document position 1004.
                    scintilla.StartStyling(startOffset + s.Start);
                    // SetStyling colours Length characters from the styling position with the
                    // run's style index. A zero-length run changes nothing.
                    scintilla.SetStyling(s.Length, s.Style);
                }
            }
        }

        #endregion

        #region class RegexLexer

        /// <summary>
        /// Lexer that implements regex pattern matching for stying
        /// </summary>
        private class RegexLexer : CustomLexer
        {
            #region Fields

            /// <summary>
            /// Stores regex lexer defined through user code
            /// </summary>
            private readonly Dictionary<string, int> _regexs;
            #endregion

            #region Constructors

            /// <summary>
            /// Initializes a new instance of <see cref="RegexLexer"/>
            /// </summary>            
            /// <param name="regexs">List of regex for style</param>
            public RegexLexer(Dictionary<string, int> regexs)
            {
                // The dictionary maps a regex pattern to a Scintilla style index. It is kept by
                // reference, so later changes the caller makes to the same dictionary take effect
                // on the next styling pass.
                _regexs = regexs;
            }

            #endregion            

            #region Overrided Methods

            /// <summary>
            /// Widens the styled range by up to 500 lines in each direction so that matches
            /// crossing the requested boundaries are found whole. The trade-off is that each
            /// StyleNeeded pass may re-run every pattern over as many as about 1000 lines plus the
            /// requested range.
            /// </summary>
            protected override void PreGetCustomStyling(ScintillaNET.Scintilla scintilla, ref int startPos, ref int endPos)
            {
                //500 lines before visible text to ensure preceding text is styled correctly
                var startLine  = scintilla.LineFromPosition(startPos);
                startLine = startLine  >= 500 ? startLine - 500 : 0;
                // The start snaps to the first character of the chosen line, so a pattern is never
                // applied from the middle of a line.
                startPos = scintilla.Lines[startLine].Position;

                //500 lines after visible text to ensure folowing text is styled correctly
                var endLine = scintilla.LineFromPosition(endPos);                
                endLine = (endLine + 500) >= scintilla.Lines.Count ? scintilla.Lines.Count - 1 : endLine + 500;
                // EndPosition includes the line terminator, so the terminator characters of the
                // last line are part of the styled text as well.
                endPos = scintilla.Lines[endLine].EndPosition;
            }


            /// <summary>
            /// Gets the custom styling for a given text range 
            /// </summary>
            /// <param name="textToStyle">The text that should be styled</param>
            /// <returns>A list of all <see cref="IScriptEditStyleTextRangeSettings"/></returns>
            protected override List<IScriptEditStyleTextRangeSettings> GetCustomStyling(string textToStyle)
            {
                // With no patterns, null is returned and the base Style method paints the range
                // with the default style only.
                if (_regexs == null || _regexs.Count == 0) return null;
                var styleSettings = new List<IScriptEditStyleTextRangeSettings>();

                // Patterns run in dictionary enumeration order, and their runs are appended in
                // that order. Where two patterns match the same characters, the run applied later
                // in StyleTextRange decides the final style.
                foreach (var kv in _regexs)
                {
                    // The pattern string is used with no RegexOptions, so matching is
                    // case-sensitive and ^ and $ refer to the whole extracted text, not to single
                    // lines. An invalid pattern makes Regex throw an ArgumentException here,
                    // inside the StyleNeeded handler.
                    var matches = Regex.Matches(textToStyle, kv.Key);
                    // Each match becomes one run with the match's index and length relative to the
                    // extracted text. Overlapping matches of one pattern cannot occur, because
                    // Regex.Matches continues after each match.
                    foreach (Match match in matches)
                        styleSettings.Add(new IPEScriptEditStyleTextRangeSettings()
                        {
                            Start = match.Index,
                            Length = match.Length,
                            Style = kv.Value
                        });
                }

                // The list may be empty when no pattern matched. Style then applies only the
                // default run.
                return styleSettings;
            }
            #endregion
        }

        #endregion

        #region class CallbackLexer

        /// <summary>
        /// Lexer that calls a callback method for styling
        /// </summary>
        private class CallbackLexer : CustomLexer
        {
            #region Fields      

            /// <summary>
            /// Style callback
            /// </summary>
            private readonly StyleTextRangeDelegate _styleTextRange;
            #endregion

            #region Constructors

            /// <summary>
            /// Initializes a new instance of <see cref="CallbackLexer"/>
            /// </summary>
            /// <param name="styleTextRange">Style callback</param>
            public CallbackLexer(StyleTextRangeDelegate styleTextRange)
            {                
                // The callback may be null. GetCustomStyling then yields null and the text stays
                // in the default style.
                _styleTextRange = styleTextRange;
            }
            #endregion

            #region Overrided Methods

            /// <summary>
            /// Gets the custom styling for a given text range 
            /// </summary>
            /// <param name="textToStyle">The text that should be styled</param>
            /// <returns>A list of all <see cref="IScriptEditStyleTextRangeSettings"/></returns>
            protected override List<IScriptEditStyleTextRangeSettings> GetCustomStyling(string textToStyle)
            {                
                // This class does not override PreGetCustomStyling, so the callback receives only
                // the text from the start of the first unstyled line up to the position Scintilla
                // asked for. Returned Start values must be relative to that text.
                return _styleTextRange?.Invoke(textToStyle);
            }
            #endregion
        }

        #endregion

        #region class MenuHotkey

        /// <summary>
        /// Class describes hotkey settings of a menu item
        /// </summary>
        private class MenuHotkey
        {
            #region Properties

            /// <summary>
            /// Stores the first key
            /// </summary>
            public Keys Key1 { get; set; }

            /// <summary>
            /// Stores the second key
            /// </summary>
            public Keys Key2 { get; set; }

            /// <summary>
            /// Stores the reference to the bar button item
            /// </summary>
            public BarButtonItem BarButtonItem { get; set; }

            #endregion

            #region EqualOperator
            /// <summary>
            /// This is an overload used by MenuHotkeyList.AddHotkey, not an override of
            /// object.Equals. It dereferences the argument and both BarButtonItem references, so
            /// callers must pass a hotkey whose button is set.
            /// </summary>
            public bool Equals(MenuHotkey hotkey)
            {
                // A hotkey with the same first key but a different second key counts as a
                // different entry.
                if (hotkey.Key1 != Key1) return false;
                if (hotkey.Key2 != Key2) return false;                
                // Buttons are compared by their bar item Id, not by reference.
                if (hotkey.BarButtonItem.Id != BarButtonItem.Id) return false;

                // Equal only when both keys and the button Id all match.
                return true;
            }

            #endregion
        }

        #endregion

        #region class MenuHotkeyList

        /// <summary>
        /// Class that stores the menu hotkeys for scintilla
        /// </summary>
        private class MenuHotkeyList
        {
            #region Properties
            /// <summary>
            /// Stores all hotkeys
            /// </summary>
            private List<MenuHotkey> _hotkeys;

            /// <summary>
            /// Stores first hotkeys of all combination hotkeys
            /// </summary>
            public List<MenuHotkey> HotkeysStage1 { get; set; }
            #endregion
            #region Methods

            /// <summary>
            /// Initialize hotkey list
            /// </summary>
            public MenuHotkeyList()
            {
                // Starts empty. HotkeysStage1 stays null until UpdateHotkeysStage1 is first
                // called.
                _hotkeys = new List<MenuHotkey>();
            }

            /// <summary>
            /// Adds a new hotkey to the list
            /// </summary>
            /// <param name="hotkey">Hotkey</param>
            public void AddHotkey(MenuHotkey hotkey)
            {
                //prevent double adding of hotkeys
                if (_hotkeys.Find(x => x.Equals(hotkey)) != null)
                    return;

                // Reached only when no existing entry matched by Equals, so an identical key pair
                // for the same button Id is stored once.
                _hotkeys.Add(hotkey);
            }

            /// <summary>
            /// Updates helper list of first hotkeys of all combination hotkeys
            /// </summary>
            public void UpdateHotkeysStage1(KeyEventArgs args)
            {
                // Replaces the helper list on every call with all hotkeys whose first key equals
                // the full KeyData, which is the key code combined with its modifier flags.
                // Example: Ctrl+K gives Keys.K | Keys.Control and matches only entries whose Key1
                // includes both.
                HotkeysStage1 = _hotkeys.FindAll(x => args.KeyData == x.Key1);
            }
            #endregion
        }

        #endregion

        #region Constants

        /// <summary>
        /// Constant for syntax highlighting indicator
        /// </summary>
        public const int INDICATOR_SMART_HIGHLIGHTING = 8;

        /// <summary>
        /// Constant for find replace highlight all indicator
        /// </summary>
        public const int INDICATOR_FIND_REPLACE_HIGHLIGHT_ALL = 16;

        /// <summary>
        /// Constant for find replace bookmark marker
        /// </summary>
        public const int MARKER_FIND_REPLACE_MARK_LINE = 10;

        #endregion

        #region Fields

        /// <summary>
        /// Stores the split container instance
        /// </summary>
        private IPESplitContainer _splitContainer;

        /// <summary>
        /// Stores the scintilla instance
        /// </summary>
        private IPEScintilla _scintilla;

        /// <summary>
        /// Store max number of digits of line numbering
        /// </summary>
        private int maxLineNumberCharLength;

        /// <summary>
        /// Minimum width of the line number margin
        /// </summary>
        private const int MinLineNumberWidth = 30;

        /// <summary>
        /// Stores the current used lexer type
        /// </summary>
        private LexerType _currentLexerType;

        /// <summary>
        /// Stores the current custom lexer
        /// </summary>
        private CustomLexer _customLexer;

        /// <summary>
        /// Stores entries for auto completion list
        /// </summary>
        private List<string> _autoCompletionList;

        /// <summary>
        /// Stores hotkeys for scintilla
        /// </summary>
        private MenuHotkeyList _hotkeyList;

        /// <summary>
        /// Instance of <see cref="RALVAZAScriptEditFindReplace"/> class 
        /// </summary>
        private RALVAZAScriptEditFindReplace _findReplace;

        /// <summary>
        /// Instance of <see cref="IPEScriptEditFindAllResultsPanel"/> class
        /// </summary>
        private IPEScriptEditFindAllResultsPanel _findAllResultsPanel;

        /// <summary>
        /// Stores prefix characters for commeting in a single line
        /// </summary>
        private string _commentPrefixSingleLine;

        /// <summary>
        /// Stores prefix characters for commeting in a multiple lines
        /// </summary>
        private string _commentPrefixMultiLine;

        /// <summary>
        /// Stores postfix characters for commeting in a multiple lines
        /// </summary>
        private string _commentPostfixMultiLine;
        #endregion

        #region Designer Fields

        /// <summary>
        /// Owns the bar controller and bar manager created in InitializeComponent. Dispose releases
        /// them through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private BarAndDockingController barControllerScriptEdit;
        private BarManager barManagerScriptEdit;
        /// <summary>
        /// Main menu bar that SetMenuConfig clears and refills. InitializeComponent starts it
        /// hidden.
        /// </summary>
        private Bar barMenuScript;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

        #endregion

        #region Events

        /// <summary>
        /// Delegate definition for <see cref="ExecuteSyntaxCheck"/> event
        /// </summary>
        /// <returns>Returns a list of <see cref="IScriptEditSyntaxCheckResult"/> that marks all syntax errors</returns>
        public delegate List<IScriptEditSyntaxCheckResult> SyntaxCheckDelegate();

        /// <summary>
        /// Event that is executed if the syntax check menu gets clicked
        /// </summary>
        public SyntaxCheckDelegate ExecuteSyntaxCheck;
        #endregion

        #region Custom Lexer

        /// <summary>
        /// Delegate definition for the style callback (only used by <see cref="LexerType.CustomCallback"/>)
        /// </summary>
        /// <param name="textToStyle">The text that should be styled</param>
        /// <returns>A list of all <see cref="IScriptEditStyleTextRangeSettings"/></returns>
        public delegate List<IScriptEditStyleTextRangeSettings> StyleTextRangeDelegate(string textToStyle);
        #endregion

        #region Syntax Check

        /// <summary>
        /// Instance of syntax check results form
        /// </summary>
        private RALVAZAScriptEditSyntaxCheckResultsView _resultsView;
        #endregion

        #region IScriptEdit Implementation
        /// <summary>
        /// These objects serve only as identity keys. UpdateCommentButtonsActiveState and the
        /// HelpFileFullName setter find bar items by reference comparison of Tag, so each object
        /// must be assigned to exactly one menu item.
        /// </summary>
        private readonly object _tagItemEdit = new object();
        private readonly object _tagButtonFindReplace = new object();
        private readonly object _tagItemComment = new object();
        private readonly object _tagButtonCommentLine = new object();
        private readonly object _tagButtonUncommentLine = new object();
        private readonly object _tagButtonCommentSelection = new object();
        private readonly object _tagButtonUncommentSelection = new object();
        private readonly object _tagButtonShowManual = new object();
        private readonly object _tagButtonSyntaxCheck = new object();

        /// <summary>
        /// Stores help file path
        /// </summary>
        private string _helpFile = string.Empty;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Inizialies a new instance of <see cref="IPEScriptEdit"/>
        /// </summary>
        public IPEScriptEdit()
        {
            // Runs first so that barMenuScript and the bar manager exist before CreateScintilla
            // adds the editor and before any menu is built.
            InitializeComponent();
            // Creates the split container, the editor, find/replace and the results panel. The
            // lexer-dependent members stay unset until SetLexerType runs.
            CreateScintilla();
        }

        /// <summary>
        /// Inizialies a new instance of <see cref="IPEScriptEdit"/>
        /// </summary>
        public IPEScriptEdit(LexerType languageType)
        {
            // Same start-up order as the parameterless constructor.
            InitializeComponent();
            CreateScintilla();
            // Must follow CreateScintilla because it configures _scintilla directly.
            SetLexerType(languageType);
        }

        /// <summary>
        /// Inizialies a new instance of <see cref="IPEScriptEdit"/>
        /// </summary>
        public IPEScriptEdit(LexerType languageType, IScriptEditMenuConfiguration menuConfig)
        {
            // Same start-up order as the other constructors.
            InitializeComponent();
            CreateScintilla();
            // The lexer is set before the menu so that the static comment items can read the
            // comment markers it assigns.
            SetLexerType(languageType);
            // EnableStaticMenu cannot have been set yet at this point, so only the custom items
            // from menuConfig are added here. Call SetMenuConfig again after enabling the static
            // menu to get the Edit, syntax check and help items.
            SetMenuConfig(menuConfig);
        }
        #endregion        

        #region Control Creation

        /// <summary>
        /// Creates the scintilla object
        /// </summary>
        private void CreateScintilla()
        {
            #region User Control

            // Add SplitContainer to _scriptEdit panel
            _splitContainer = new IPESplitContainer { Dock = DockStyle.Fill };
            // Docked to fill the space the bar dock controls from InitializeComponent leave free.
            base.Controls.Add(_splitContainer);
            
            // Set the split container up as a horizontal splitter
            _splitContainer.Horizontal = false;
            // Panel2 is the fixed panel, so it keeps its size when the control is resized and the
            // editor in Panel1 takes up the difference.
            _splitContainer.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            _splitContainer.SplitterPosition = 120;

            #endregion

            #region Scintilla

            // ScintillaNET reads this native module path when the first editor instance is
            // created, so the call has to come before the constructor on the next line.
            Scintilla.SetModulePath("SciLexer.dll");

            // The editor fills Panel1. IPEScintilla is the editor class used throughout this
            // control.
            _scintilla = new IPEScintilla() { Dock = DockStyle.Fill };
            _splitContainer.Panel1.Controls.Add(_scintilla);

            // Configure the scroll width             
            _scintilla.ScrollWidth = 1;
            // Starting the scroll width at 1 and turning on tracking lets the horizontal scroll
            // range grow to the widest line displayed. The ScriptText setter resets it to 1 for
            // the same reason.
            _scintilla.ScrollWidthTracking = true;

            // Configure the syntax highlighting style            
            var heighlightingStyle = new IPEScintilla.IndicatorHighlightingStyle
            {
                IndicatorIndex = INDICATOR_SMART_HIGHLIGHTING,
                IndicatorStyle = IndicatorStyle.StraightBox,
                Color = Color.LightGray,
                AlphaBorder = 0,
                AlphaBody = 128,
                HighlightUnderText = true
            };
            // Registers the look of indicator INDICATOR_SMART_HIGHLIGHTING. SmartWordHighlighting
            // fills and clears ranges with that indicator.
            _scintilla.SetIndicatorStyle(heighlightingStyle);

            //configure the auto complete                 
            _scintilla.AutoCOrder = Order.PerformSort;
            // ScintillaOnCharAdded joins the completion list with this separator, so an entry that
            // itself contains ';' would show up as two entries.
            _scintilla.AutoCSeparator = ';';
            // Typed prefixes match entries regardless of case. With PerformSort the list can be
            // handed over unsorted, as the combined keyword lists are.
            _scintilla.AutoCIgnoreCase = true;

            //hook events
            _scintilla.CharAdded += ScintillaOnCharAdded;
            // UpdateUI drives smart highlighting. It reacts only when the selection changed and
            // EnableSmartHighlighting is true.
            _scintilla.UpdateUI += ScintillaOnUpdateUi;
            // Scintilla raises StyleNeeded only while the lexer is Lexer.Container, which
            // SetLexerType selects for the two custom lexer types.
            _scintilla.StyleNeeded += ScintillaOnStyleNeeded;
            // Filters control characters before the editor inserts them.
            _scintilla.KeyPress += ScintillaOnKeyPress;
            // Every text change re-checks the digit count of the line total for the number margin.
            _scintilla.TextChanged += ScintillaTextChanged;
            // maxLineNumberCharLength starts at 0, so this first call always sizes the margin for
            // the initial single line.
            RefreshLineNumberColumnWidth();
            // Any zoom change is undone in ScintillaOnZoomChanged.
            _scintilla.ZoomChanged += ScintillaOnZoomChanged;
            #endregion

            #region Find Replace
            // Find/replace works directly on the editor and reports find-all results through the
            // event hooked on the next line.
            _findReplace = new RALVAZAScriptEditFindReplace(_scintilla);
            _findReplace.FindAllResults += FindReplaceOnFindAllResults;
            // When this control becomes hidden, the find/replace popup is closed so it does not
            // stay on screen without its editor.
            VisibleChanged += IPEScriptEditOnVisibleChanged;
            #endregion

            #region Results Panel
            // The results panel goes into the fixed Panel2. Picking a result moves the editor
            // selection through FindAllResultsPanelOnFindAllResultSelectionChanged.
            _findAllResultsPanel = new IPEScriptEditFindAllResultsPanel() { Dock = DockStyle.Fill };
            _findAllResultsPanel.FindAllResultSelectionChanged += FindAllResultsPanelOnFindAllResultSelectionChanged;
            _splitContainer.Panel2.Controls.Add(_findAllResultsPanel);
            // Only the editor panel is shown at first. FindReplaceOnFindAllResults reveals Panel2
            // when there are results.
            _splitContainer.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            #endregion
        }

        /// <summary>
        /// Is executed if a key is pressed in the editor
        /// Suppresses control characters so they are not inserted into the text.
        /// </summary>
        /// <param name="sender">Sender instance</param>
        /// <param name="keyPressEventArgs">Event args</param>
        private void ScintillaOnKeyPress(object sender, KeyPressEventArgs keyPressEventArgs)
        {
            // Characters below 32 are ASCII control codes, such as Ctrl+letter (1 to 26),
            // Backspace (8), Tab (9) and Enter (13). Marking them handled stops them from being
            // inserted as text.
            if (keyPressEventArgs.KeyChar < 32)
            {
                keyPressEventArgs.Handled = true;
            }
        }

        /// <summary>
        /// Is executed when the zooom (in scintilla via mouse) changed
        /// </summary>
        /// <param name="sender">Sender instance</param>
        /// <param name="eventArgs">Event args</param>
        private void ScintillaOnZoomChanged(object sender, EventArgs eventArgs)
        {
            //currently we do not support zomming                
            if (_scintilla.Zoom != 0) _scintilla.Zoom = 0;
        }

        /// <summary>
        /// Is called if the text of the scintilla control changes
        /// Is used to update the line number column widht        
        /// </summary>
        /// <param name="sender">Sender instance</param>
        /// <param name="eventArgs">Event args</param>
        private void ScintillaTextChanged(object sender, EventArgs eventArgs)
        {
            // The recalculation is cheap when the digit count has not changed, because
            // RefreshLineNumberColumnWidth returns early.
            RefreshLineNumberColumnWidth();
        }
        #endregion

        #region Line Numbering Colum

        /// <summary>
        /// Updates the line number column wdith
        /// </summary>
        public void RefreshLineNumberColumnWidth()
        {
            // Number of digits in the line count. Example: 1234 lines give 4.
            var digits = _scintilla.Lines.Count.ToString().Length;
            //short-circuit if the number of digits hasn't changed
            if (digits == maxLineNumberCharLength) return;

            // Measures digits + 1 nines in the line-number style, adds 10 pixels and never goes
            // below MinLineNumberWidth. Example: for 4 digits the width of "99999" is measured; if
            // that is 40 pixels the margin becomes 50, and if it is 15 pixels the margin stays at
            // 30.
            _scintilla.Margins[1].Width = Math.Max(MinLineNumberWidth, _scintilla.TextWidth(Style.LineNumber, new string('9', digits + 1)) + 10);
            // Cached so that later text changes only resize the margin when the line count gains
            // or loses a digit.
            maxLineNumberCharLength = digits;
        }
        #endregion

        #region Lexer, Styles, Custom lexing methods

        /// <summary>
        /// Sets the lexer in scintilla
        /// </summary>
        /// <param name="lexerType">Lexer language type</param>
        public void SetLexerType(LexerType lexerType)
        {
            // Only the switch below reads this value.
            _currentLexerType = lexerType;

            #region Common Scintilla Setup

            // Margin 1 is the line-number margin for every lexer type.
            _scintilla.Margins[1].Type = MarginType.Number;     // Number margin on
            _scintilla.Margins[1].Sensitive = true;             // Number margin sensitive for click event    
            // A mask of 0 keeps markers, including fold markers, out of the number margin.
            _scintilla.Margins[1].Mask = 0;                     // Don't display markers in the number margin
            // Resets the default style before the font is set on it, so settings from an earlier
            // SetLexerType call do not carry over.
            _scintilla.StyleResetDefault();                     // reset styles

            //set default style
            _scintilla.Styles[Style.Default].Font = "Consolas";
            _scintilla.Styles[Style.Default].Size = 10;
            // Copies the default style (Consolas, size 10) to all styles. This must come after the
            // default is set and before any language styles, because those would otherwise be
            // overwritten. It also discards colours applied earlier through SetLexerStyles.
            _scintilla.StyleClearAll();

            // Set after StyleClearAll so that it survives the copy.
            _scintilla.Styles[Style.LineNumber].ForeColor = Color.DarkGray;
            #endregion
            
            // Lexer types not listed here get only the common setup above. The previous lexer,
            // margin 2, keywords, completion list and comment markers then stay as they were.
            switch (_currentLexerType)
            {                
                case LexerType.CustomRegex:
                case LexerType.CustomCallback:

                    // With the container lexer, Scintilla leaves styling to the StyleNeeded
                    // handler.
                    _scintilla.Lexer = Lexer.Container;
                    // Any lexer installed earlier by InitRegexLexer or InitCallbackLexer is
                    // replaced here, so call those after SetLexerType. This branch does not change
                    // the comment markers or the completion list.
                    _customLexer = new CustomLexer();         

                    break;
                case LexerType.Python:

                    // Scintilla's built-in Python lexer does its own styling, so StyleNeeded is
                    // not raised and _customLexer is not used.
                    _scintilla.Lexer = Lexer.Python;

                    //activate python syntax highlighting tricks                    
                    _scintilla.SetProperty("tab.timmy.whinge.level", "1");
                    // Turns on the lexer's fold-level calculation, which the fold margin below
                    // displays.
                    _scintilla.SetProperty("fold", "1");

                    // Margin 2 becomes the fold margin. Its mask limits it to the folder markers,
                    // and Sensitive lets it receive clicks.
                    _scintilla.Margins[2].Type = MarginType.Symbol;
                    _scintilla.Margins[2].Mask = Marker.MaskFolders;
                    _scintilla.Margins[2].Sensitive = true;
                    _scintilla.Margins[2].Width = 20;

                    // set up markers
                    for (int i = 25; i <= 31; i++)
                    {
                        // Numbers 25 to 31 are the seven Scintilla folder marker numbers, so all
                        // fold symbols share these colours.
                        _scintilla.Markers[i].SetForeColor(SystemColors.ControlLightLight);
                        _scintilla.Markers[i].SetBackColor(SystemColors.ControlDark);
                    }

                    // Each folder marker gets a box-and-tree symbol. Marker.FolderEnd and
                    // Marker.Folder get a darker background than the other markers.
                    _scintilla.Markers[Marker.FolderEnd].Symbol = MarkerSymbol.BoxPlusConnected;
                    _scintilla.Markers[Marker.FolderEnd].SetBackColor(SystemColors.ControlText);
                    _scintilla.Markers[Marker.FolderOpenMid].Symbol = MarkerSymbol.BoxMinusConnected;
                    _scintilla.Markers[Marker.FolderMidTail].Symbol = MarkerSymbol.TCorner;
                    _scintilla.Markers[Marker.FolderTail].Symbol = MarkerSymbol.LCorner;
                    _scintilla.Markers[Marker.FolderSub].Symbol = MarkerSymbol.VLine;
                    _scintilla.Markers[Marker.Folder].Symbol = MarkerSymbol.BoxPlus;
                    _scintilla.Markers[Marker.Folder].SetBackColor(SystemColors.ControlText);
                    _scintilla.Markers[Marker.FolderOpen].Symbol = MarkerSymbol.BoxMinus;

                    // Scintilla handles fold-margin clicks itself, shows lines again when needed
                    // and updates folds when the text changes.
                    _scintilla.AutomaticFold = (AutomaticFold.Show | AutomaticFold.Click | AutomaticFold.Change);

                    //set syntax highlighting styles
                    _scintilla.Styles[Style.Python.Default].ForeColor = Color.FromArgb(0x80, 0x80, 0x80);
                    // Each Style.Python index gets its own foreground colour, with bold or italic
                    // for some. These apply on top of the Consolas default copied earlier.
                    _scintilla.Styles[Style.Python.CommentLine].ForeColor = Color.FromArgb(0x00, 0x7F, 0x00);
                    _scintilla.Styles[Style.Python.CommentLine].Italic = true;
                    _scintilla.Styles[Style.Python.Number].ForeColor = Color.FromArgb(0x00, 0x7F, 0x7F);
                    _scintilla.Styles[Style.Python.String].ForeColor = Color.FromArgb(0x7F, 0x00, 0x7F);
                    _scintilla.Styles[Style.Python.Character].ForeColor = Color.FromArgb(0x7F, 0x00, 0x7F);
                    _scintilla.Styles[Style.Python.Word].ForeColor = Color.FromArgb(0x00, 0x00, 0x7F);
                    _scintilla.Styles[Style.Python.Word].Bold = true;
                    _scintilla.Styles[Style.Python.Triple].ForeColor = Color.FromArgb(0x7F, 0x00, 0x00);
                    _scintilla.Styles[Style.Python.TripleDouble].ForeColor = Color.FromArgb(0x7F, 0x00, 0x00);
                    _scintilla.Styles[Style.Python.ClassName].ForeColor = Color.FromArgb(0x00, 0x00, 0xFF);
                    _scintilla.Styles[Style.Python.ClassName].Bold = true;
                    _scintilla.Styles[Style.Python.DefName].ForeColor = Color.FromArgb(0x00, 0x7F, 0x7F);
                    _scintilla.Styles[Style.Python.DefName].Bold = true;
                    // Operators change only weight and keep the default colour.
                    _scintilla.Styles[Style.Python.Operator].Bold = true;
                    _scintilla.Styles[Style.Python.CommentBlock].ForeColor = Color.FromArgb(0x7F, 0x7F, 0x7F);
                    _scintilla.Styles[Style.Python.CommentBlock].Italic = true;
                    _scintilla.Styles[Style.Python.StringEol].ForeColor = Color.FromArgb(0x00, 0x00, 0x00);
                    _scintilla.Styles[Style.Python.StringEol].BackColor = Color.FromArgb(0xE0, 0xC0, 0xE0);
                    // FillLine extends the background colour of an unterminated string to the end
                    // of its line.
                    _scintilla.Styles[Style.Python.StringEol].FillLine = true;
                    _scintilla.Styles[Style.Python.Word2].ForeColor = Color.FromArgb(64, 112, 144);
                    _scintilla.Styles[Style.Python.Decorator].ForeColor = Color.FromArgb(128, 80, 0);

                    // Spaces and tabs are always drawn as visible marks.
                    _scintilla.ViewWhitespace = WhitespaceMode.VisibleAlways;

                    // Set keyword lists
                    var pyKeywordsOld = "and as assert break class continue def del elif else except exec finally for from global if import in is lambda not or pass print raise return try while with yield";
                    // Keyword set used only for auto-completion. Words found in both sets appear
                    // twice in the combined list.
                    var pyKeywords = "False None True and as assert break class continue def del elif else except finally for from global if import in is lambda nonlocal not or pass raise return try while with yield";
                  
                    // Only the first keyword set is given to the lexer as keyword list 0, which
                    // drives the Style.Python.Word highlighting.
                    _scintilla.SetKeywords(0, pyKeywordsOld);
                    var autoCompletionList = pyKeywordsOld.Split(' ').ToList();
                    autoCompletionList.AddRange(pyKeywords.Split(' '));    //both keyword sets
                    // Replaces any list set earlier. A custom list must be set after SetLexerType.
                    SetAutoCompletionList(autoCompletionList);

                    // Only the single-line marker is set. The multi-line markers keep whatever an
                    // earlier call left, which affects the comment commands and menu states.
                    _commentPrefixSingleLine = "#";

                    break;
                case LexerType.VbScript:

                    // Scintilla's built-in VBScript lexer does its own styling, so StyleNeeded is
                    // not raised.
                    _scintilla.Lexer = Lexer.VbScript;


                    //activate vb syntax highlighting tricks                    
                    _scintilla.SetProperty("tab.timmy.whinge.level", "1");
                    // Same folding setup as the Python branch.
                    _scintilla.SetProperty("fold", "1");

                    // Same fold margin as the Python branch: symbols, folder mask, clicks and a
                    // width of 20.
                    _scintilla.Margins[2].Type = MarginType.Symbol;
                    _scintilla.Margins[2].Mask = Marker.MaskFolders;
                    _scintilla.Margins[2].Sensitive = true;
                    _scintilla.Margins[2].Width = 20;
                    
                    // set up markers
                    for (int i = 25; i <= 31; i++)
                    {
                        // Same folder marker colours as the Python branch.
                        _scintilla.Markers[i].SetForeColor(SystemColors.ControlLightLight);
                        _scintilla.Markers[i].SetBackColor(SystemColors.ControlDark);
                    }

                    // Same fold symbols as the Python branch.
                    _scintilla.Markers[Marker.FolderEnd].Symbol = MarkerSymbol.BoxPlusConnected;
                    _scintilla.Markers[Marker.FolderEnd].SetBackColor(SystemColors.ControlText);
                    _scintilla.Markers[Marker.FolderOpenMid].Symbol = MarkerSymbol.BoxMinusConnected;
                    _scintilla.Markers[Marker.FolderMidTail].Symbol = MarkerSymbol.TCorner;
                    _scintilla.Markers[Marker.FolderTail].Symbol = MarkerSymbol.LCorner;
                    _scintilla.Markers[Marker.FolderSub].Symbol = MarkerSymbol.VLine;
                    _scintilla.Markers[Marker.Folder].Symbol = MarkerSymbol.BoxPlus;
                    _scintilla.Markers[Marker.Folder].SetBackColor(SystemColors.ControlText);
                    _scintilla.Markers[Marker.FolderOpen].Symbol = MarkerSymbol.BoxMinus;

                    // Same automatic fold handling as the Python branch.
                    _scintilla.AutomaticFold = (AutomaticFold.Show | AutomaticFold.Click | AutomaticFold.Change);
                   
                    //set syntax highlighting styles
                    _scintilla.Styles[Style.Vb.Default].ForeColor = Color.FromArgb(0x80, 0x80, 0x80);
                    // The Style.Vb indexes get colours and bold or italic in the same manner as
                    // the Python branch.
                    _scintilla.Styles[Style.Vb.Comment].ForeColor = Color.FromArgb(0x00, 0x7F, 0x00);                      
                    _scintilla.Styles[Style.Vb.Comment].Italic = true;
                    _scintilla.Styles[Style.Vb.String].ForeColor = Color.FromArgb(0x7F, 0x00, 0x7F);      
                    _scintilla.Styles[Style.Vb.Number].ForeColor = Color.FromArgb(0x7F, 0x00, 0x7F);
                    _scintilla.Styles[Style.Vb.BinNumber].ForeColor = Color.FromArgb(0x7F, 0x00, 0x7F);
                    _scintilla.Styles[Style.Vb.HexNumber].ForeColor = Color.FromArgb(0x7F, 0x00, 0x7F);
                    _scintilla.Styles[Style.Vb.Date].ForeColor = Color.FromArgb(0x7F, 0x00, 0x7F);
                    _scintilla.Styles[Style.Vb.Constant].ForeColor = Color.FromArgb(0x7F, 0x00, 0x7F);
                    _scintilla.Styles[Style.Vb.Operator].Bold = true;
                    _scintilla.Styles[Style.Vb.CommentBlock].ForeColor =Color.FromArgb(0x7F, 0x7F, 0x7F);
                    _scintilla.Styles[Style.Vb.CommentBlock].Italic = true;
                    _scintilla.Styles[Style.Vb.Keyword].ForeColor = Color.FromArgb(0x00, 0x00, 0x7F);
                    _scintilla.Styles[Style.Vb.Keyword].Bold = true;
                    _scintilla.Styles[Style.Vb.Keyword2].ForeColor = Color.FromArgb(64, 112, 144);
                    _scintilla.Styles[Style.Vb.StringEol].ForeColor = Color.FromArgb(0x00, 0x00, 0x00);
                    _scintilla.Styles[Style.Vb.StringEol].BackColor = Color.FromArgb(0xE0, 0xC0, 0xE0);
                    // Unterminated strings get a background fill to the end of the line, as in the
                    // Python branch.
                    _scintilla.Styles[Style.Vb.StringEol].FillLine = true;
                 
                    // The keywords are lowercase. Because AutoCIgnoreCase is on, typed uppercase
                    // prefixes still match them in the completion list.
                    var vbKeywords = "addressof alias and as attribute base begin binary boolean byref byte byval call case cdbl cint clng compare const csng cstr currency date decimal declare defbool defbyte defcur defdate defdbl defdec defint deflng defobj defsng defstr defvar dim do double each else elseif empty end enum eqv erase error event exit explicit false for friend function get global gosub goto if imp implements in input integer is len let lib like load lock long loop lset me mid midb mod new next not nothing null object on option optional or paramarray preserve print private property public raiseevent randomize redim rem resume return rset seek select set single static step stop string sub text then time to true type typeof unload until variant wend while with withevents xor";                    
                    _scintilla.SetKeywords(0, vbKeywords);
                    // The same words drive both keyword highlighting and auto-completion.
                    SetAutoCompletionList(vbKeywords.Split(' ').ToList());

                    // Only the single-line marker is set, so multi-line markers from an earlier
                    // call remain.
                    _commentPrefixSingleLine = "'";                    
                    break;
                case LexerType.Csharp:
                case LexerType.Cpp:

                    // C# and C++ share Scintilla's C++ lexer and the C# keyword lists below.
                    _scintilla.Lexer = Lexer.Cpp;

                    //activate c# syntax highlighting tricks
                    _scintilla.SetProperty("tab.timmy.whinge.level", "1");
                    // Same folding setup as the other built-in lexers.
                    _scintilla.SetProperty("fold", "1");

                    // Same fold margin setup as the other built-in lexers.
                    _scintilla.Margins[2].Type = MarginType.Symbol;
                    _scintilla.Margins[2].Mask = Marker.MaskFolders;
                    _scintilla.Margins[2].Sensitive = true;
                    _scintilla.Margins[2].Width = 20;


                    // set up markers
                    for (int i = 25; i <= 31; i++)
                    {
                        // Same folder marker colours as the other built-in lexers.
                        _scintilla.Markers[i].SetForeColor(SystemColors.ControlLightLight);
                        _scintilla.Markers[i].SetBackColor(SystemColors.ControlDark);
                    }

                    // Same fold symbols as the other built-in lexers.
                    _scintilla.Markers[Marker.FolderEnd].Symbol = MarkerSymbol.BoxPlusConnected;
                    _scintilla.Markers[Marker.FolderEnd].SetBackColor(SystemColors.ControlText);
                    _scintilla.Markers[Marker.FolderOpenMid].Symbol = MarkerSymbol.BoxMinusConnected;
                    _scintilla.Markers[Marker.FolderMidTail].Symbol = MarkerSymbol.TCorner;
                    _scintilla.Markers[Marker.FolderTail].Symbol = MarkerSymbol.LCorner;
                    _scintilla.Markers[Marker.FolderSub].Symbol = MarkerSymbol.VLine;
                    _scintilla.Markers[Marker.Folder].Symbol = MarkerSymbol.BoxPlus;
                    _scintilla.Markers[Marker.Folder].SetBackColor(SystemColors.ControlText);
                    _scintilla.Markers[Marker.FolderOpen].Symbol = MarkerSymbol.BoxMinus;

                    // Same automatic fold handling as the other built-in lexers.
                    _scintilla.AutomaticFold = (AutomaticFold.Show | AutomaticFold.Click | AutomaticFold.Change);
        
                    //set syntax highlighting styles
                    _scintilla.Styles[Style.Cpp.Default].ForeColor = Color.Silver;
                    // Block and line comments share one colour. Doc comments get their own colour.
                    _scintilla.Styles[Style.Cpp.Comment].ForeColor = Color.FromArgb(0, 128, 0);
                    _scintilla.Styles[Style.Cpp.CommentLine].ForeColor = Color.FromArgb(0, 128, 0);
                    _scintilla.Styles[Style.Cpp.CommentLineDoc].ForeColor = Color.FromArgb(128, 128, 128);
                    _scintilla.Styles[Style.Cpp.Number].ForeColor = Color.Olive;
                    // Keyword list 0 drives Style.Cpp.Word and list 1 drives Style.Cpp.Word2. Both
                    // are shown in the same colour.
                    _scintilla.Styles[Style.Cpp.Word].ForeColor = Color.Blue;
                    _scintilla.Styles[Style.Cpp.Word2].ForeColor = Color.Blue;
                    _scintilla.Styles[Style.Cpp.String].ForeColor = Color.FromArgb(163, 21, 21);
                    _scintilla.Styles[Style.Cpp.Character].ForeColor = Color.FromArgb(163, 21, 21);
                    _scintilla.Styles[Style.Cpp.Verbatim].ForeColor = Color.FromArgb(163, 21, 21);
                    // Only the background is set for an unterminated string.
                    _scintilla.Styles[Style.Cpp.StringEol].BackColor = Color.Pink;
                    _scintilla.Styles[Style.Cpp.Operator].ForeColor = Color.Purple;
                    _scintilla.Styles[Style.Cpp.Preprocessor].ForeColor = Color.Maroon;

                    //set keywords 
                    var csKeywords = "abstract as base break case catch checked continue default delegate do else event explicit extern false finally fixed for foreach goto if implicit in interface internal is lock namespace new null object operator out override params private protected public readonly ref return sealed sizeof stackalloc switch this throw true try typeof unchecked unsafe using virtual while";
                    var csTypes = "bool byte char class const decimal double enum float int long sbyte short static string struct uint ulong ushort void";
                    
                    // Lexer keyword list 0 gets the statement keywords and list 1 gets the type
                    // names.
                    _scintilla.SetKeywords(0, csKeywords);
                    _scintilla.SetKeywords(1, csTypes);
                    var autoComplationsList = csKeywords.Split(' ').ToList();
                    autoComplationsList.AddRange(csTypes.Split(' '));  //both keywords sets
                    // Auto-completion offers the words from both lists.
                    SetAutoCompletionList(autoComplationsList);
                    
                    _commentPrefixSingleLine = "//";
                    _commentPrefixMultiLine = "/*";
                    // This is the only branch that sets the multi-line markers. That enables
                    // CommentSelection, and CommentSelectedLines still uses "//" because a
                    // single-line marker is present.
                    _commentPostfixMultiLine = "*/";
                    
                    break;
                default:
                    // Unknown lexer types leave everything except the common setup untouched.
                    break;
            }
        }

        /// <summary>
        /// Sets the style settings of lexers
        /// </summary>
        /// <param name="styles">The style settings</param>
        public void SetLexerStyles(Dictionary<int, IScriptEditStyleSettings> styles)
        {           
            // Keys outside 0 to 255 are skipped. Call this after SetLexerType, because
            // StyleClearAll there resets all styles.
            foreach (var style in styles)
            {
                if (style.Key >= 0 && style.Key <= 255)
                {
                    // ForeColor is read as a packed ARGB integer. Example: 0xFF0000FF gives alpha
                    // FF, red 00, green 00, blue FF, which is blue.
                    _scintilla.Styles[style.Key].ForeColor = System.Drawing.Color.FromArgb(style.Value.ForeColor);
                    _scintilla.Styles[style.Key].Bold = style.Value.Bold;
                    _scintilla.Styles[style.Key].Italic = style.Value.Italic;
                }
            }
        }

        /// <summary>
        /// Inits instance to use custom regex lexer
        /// </summary>
        /// <param name="regexs">List of Regex</param>
        public void InitRegexLexer(Dictionary<string, int> regexs)
        {            
            // Takes effect only while the lexer is Lexer.Container. A later SetLexerType call with
            // a custom type replaces it with the plain base lexer.
            _customLexer = new RegexLexer(regexs);
        }

        /// <summary>
        /// Inits instance to use custom callback lexer
        /// </summary>
        /// <param name="styleTextRange">Style callback</param>
        public void InitCallbackLexer(StyleTextRangeDelegate styleTextRange)
        {
            // Same lifetime as InitRegexLexer: it is used only with the container lexer and is
            // replaced by a later SetLexerType call.
            _customLexer = new CallbackLexer(styleTextRange);
        }

        /// <summary>
        /// Applies styling to text
        /// </summary>
        /// <param name="styleNeededEventArgs"></param>
        private void ScintillaOnStyleNeeded(object sender, StyleNeededEventArgs styleNeededEventArgs)
        {
            // GetEndStyled returns the first position Scintilla has not styled yet. Styling starts
            // from there.
            var startPos = _scintilla.GetEndStyled();
            // The event position is how far Scintilla needs styled text to reach.
            var endPos = styleNeededEventArgs.Position;
            // Nothing is styled when the requested end is not past the already styled text.
            if (endPos > startPos)
            {
                //Determine a new starting point to start styling, start at the beginning of the current line
                startPos = _scintilla.Lines[_scintilla.LineFromPosition(startPos)].Position;                

                //Call styling use lexer
                _customLexer?.Style(_scintilla, startPos, endPos);
            }
        }
        #endregion

        #region Smart  Heighlighting

        /// <summary>
        /// Gets or sets whether smart highlighting is enabled or not 
        /// </summary>
        public bool EnableSmartHighlighting { get; set; }
        
        /// <summary>
        /// Apply syntax highlighting in the scintilla editor to all occurences of the given text
        /// </summary>
        /// <param name="text">Text to highlight</param>
        private void SmartWordHighlighting(string text)
        {            
            // Called from the UpdateUI handler with the word at the selection start when the
            // selected text equals that word, as after a double-click on a word; otherwise it gets
            // an empty string. Clearing the whole document first means an empty string only
            // removes earlier highlights.
            _scintilla.IndicatorCurrent = INDICATOR_SMART_HIGHLIGHTING;
            _scintilla.IndicatorClearRange(0, _scintilla.TextLength);            

            // Null or empty text stops after clearing, so moving the selection off a word removes
            // the marks.
            if (string.IsNullOrEmpty(text)) return;

            // search the document
            _scintilla.TargetStart = 0; _scintilla.TargetEnd = _scintilla.TextLength;
            // Matches only whole words. Example: highlighting "x" in "x = xy + x" marks positions
            // 0 and 9 but not the x in "xy". This shared property is set again by CommentSelection
            // before its own searches.
            _scintilla.SearchFlags = SearchFlags.WholeWord;

            // SearchInTarget returns -1 when there is no further match. On success it moves the
            // target to the matched range, which the next line reads.
            while (_scintilla.SearchInTarget(text) != -1)
            {
                // mark the search results with the current indicator
                _scintilla.IndicatorFillRange(_scintilla.TargetStart,
                                             _scintilla.TargetEnd - _scintilla.TargetStart);

                // search the remainder of the document
                _scintilla.TargetStart = _scintilla.TargetEnd;
                // Restarting from the end of the last match ensures each occurrence is marked once
                // and the loop ends.
                _scintilla.TargetEnd = _scintilla.TextLength;
            }
        }

        /// <summary>
        /// Is executed if double clicks or moving the cursor 
        /// </summary>
        private void ScintillaOnUpdateUi(object sender, UpdateUIEventArgs updateUiEventArgs)
        {
            //Mark all double clicked words with the indicator style
            if (EnableSmartHighlighting && (updateUiEventArgs.Change & UpdateChange.Selection) == UpdateChange.Selection)
            {
                //Get Current word under edilotr cursor
                var currentWord = _scintilla.GetWordFromPosition(_scintilla.SelectionStart);

                //Get curent selected text
                var selectedText = _scintilla.SelectedText;

                //Apply syntax highlighting with current clicked word or emppty if the selection is lost
                SmartWordHighlighting(currentWord == selectedText ? currentWord : string.Empty);
            }
        }
        #endregion

        #region Auto Complete

        /// <summary>
        /// Gets or sets whether the auto completion option is enabled or not
        /// </summary>
        public bool EnableAutoComplete { get; set; }       

        /// <summary>
        /// Sets the auto completion list 
        /// </summary>
        /// <param name="autoCompletionList">Auto completion entries</param>
        public void SetAutoCompletionList(List<string> autoCompletionList)
        {
            // Stores the list by reference. SetLexerType overwrites it, so set custom lists after
            // the lexer.
            _autoCompletionList = autoCompletionList;
        }

        /// <summary>
        /// Is executed when a char was added to the script edit.
        /// Gets the word which has to be completed and the autocompletion list according to the word.
        /// </summary>        
        private void ScintillaOnCharAdded(object sender, CharAddedEventArgs charAddedEventArgs)
        {
            // EnableAutoComplete is false until set, so no list is shown by default.
            if (!EnableAutoComplete || _autoCompletionList == null || _autoCompletionList.Count == 0) 
                return;

            // Find the word start
            var currentPos = _scintilla.CurrentPosition;
            // Walks back from the caret over word characters only, to find where the current word
            // begins.
            var wordStartPos = _scintilla.WordStartPosition(currentPos, true);

            // The length of the typed part of the word. Example: after typing "wh" this is 2, and
            // Scintilla uses those two characters to preselect entries.
            var enteredCharacters = currentPos - wordStartPos;
            // After a space or punctuation character the count is 0, so no list is shown.
            if (enteredCharacters > 0)
            {
                // An open list is not opened again. Scintilla narrows the open list itself as more
                // characters are typed.
                if (!_scintilla.AutoCActive)
                {                    
                    // The entries are joined with the separator configured in CreateScintilla, and
                    // Scintilla sorts them.
                    _scintilla.AutoCShow(enteredCharacters, string.Join(_scintilla.AutoCSeparator.ToString(), _autoCompletionList));                    
                }
            }
        }
        #endregion

        #region Script Edit Menu Functions (Hotkeys, Items, Buttons, Sub Items, Comments)

        /// <summary>
        /// Gets or sets whether the static menu configuration (manual, syntax check, adding comments) is considered or not
        /// </summary>
        public bool EnableStaticMenu { get; set; }

        /// <summary>
        /// Sets custom menu configuration
        /// </summary>
        /// <param name="menuConfig">Custom menu configuration</param>
        public void SetMenuConfig(IScriptEditMenuConfiguration menuConfig)
        {
            // The bar is shown when the static menu is enabled or the configuration has at least
            // one menu. Otherwise it is hidden, although the link lists are still cleared below.
            barMenuScript.Visible = EnableStaticMenu | (menuConfig != null && menuConfig.Menus.Count > 0);
            // Both link lists are cleared so that repeated calls rebuild the menu instead of
            // appending to it.
            barMenuScript.LinksPersistInfo.Clear();
            barMenuScript.ItemLinks.Clear();
            // A fresh hotkey list per build, so hotkeys of the previous build are dropped.
            _hotkeyList = new MenuHotkeyList();

            //Add first static menu Items if shown
            if (EnableStaticMenu)
            {
                // Static Edit items come first, ahead of any custom items.
                foreach (var menuItem in GetStaticMenuConfig1().Menus)
                {
                    AddMenuItem(menuItem);
                }
            }


            //Add costum menu items
            if (menuConfig != null)
            {
                // Tracks whether the separator for this block has been set.
                bool beginGroup = false;
                foreach (var menuItem in menuConfig.Menus)
                {
                    // Adds the item to the bar and registers any hotkey it has.
                    AddMenuItem(menuItem);

                    if (!beginGroup)
                    {
                        // Last() is the link just added, so the first item of this block starts a
                        // new group and is drawn with a separator before it. An empty
                        // configuration adds no link and sets nothing.
                        barMenuScript.ItemLinks.Last().BeginGroup = true;
                        beginGroup = true;
                    }
                }
            }

            //Add second static menu Items if shown
            if (EnableStaticMenu)
            {
                // Separate flag so that the second static block gets its own separator.
                bool beginGroup = false;
                foreach (var menuItem in GetStaticMenuConfig2().Menus)
                {
                    // Adds the syntax check and help items.
                    AddMenuItem(menuItem);

                    if (!beginGroup)
                    {
                        // Puts a separator before the syntax check and help items.
                        barMenuScript.ItemLinks.Last().BeginGroup = true;
                        beginGroup = true;
                    }
                }                
            }
        }

        /// <summary>
        /// Adds a menu item to currently visible menus
        /// </summary>
        /// <param name="menuItem">Menu item</param>
        private void AddMenuItem(IScriptEditMenuItem menuItem)
        {
            // Converts the configuration item, including nested sub-items, into a bar item.
            var menuItemBar = CreateBarItem(menuItem);
            barMenuScript.ItemLinks.Add(menuItemBar);
            // Persist info is kept alongside the links, as the designer code does for bar layouts.
            barMenuScript.LinksPersistInfo.Add(new LinkPersistInfo(menuItemBar));
        }

        /// <summary>
        /// Gets the first part of the static ipe tool scripting menu configuration
        /// </summary>
        /// <returns></returns>
        private IScriptEditMenuConfiguration GetStaticMenuConfig1()
        {
            // Builds the Edit sub-menu with Find and Replace and a Comment sub-menu. The enabled
            // state comes from the comment markers present at this moment.
            var menuConfig = new RALVAZAScriptEditMenuConfiguration();

            //Edit:
            var itemEdit = new RALVAZAScriptEditSubMenuItem()
            {
                Name = Resources.Edit,
                Tag = _tagItemEdit
            };
            // Added at the top level, where UpdateCommentButtonsActiveState looks for
            // _tagItemEdit.
            menuConfig.Menus.Add(itemEdit);
            itemEdit.SubItems.Add(new RALVAZAScriptEditMenuButton()
            {
                Name = Resources.FindAndReplace,
                Click =
                    () =>
                        {
                            // Shows the find dialog. The returned string is discarded for plain
                            // buttons.
                            _findReplace.ShowFind();
                            return "";
                        },
                Tag = _tagButtonFindReplace
            });

            //Comment
            var commentMutliLine = !string.IsNullOrEmpty(_commentPrefixMultiLine) && !string.IsNullOrEmpty(_commentPostfixMultiLine);
            var commentSingleLine = !string.IsNullOrEmpty(_commentPrefixSingleLine) || commentMutliLine;

            // Visible whenever either kind of commenting is possible.
            // UpdateCommentButtonsActiveState recomputes the same rule when markers change later.
            var itemComment = new RALVAZAScriptEditSubMenuItem()
            {
                Visible = (commentMutliLine | commentSingleLine),
                Name = Resources.Comment,
                Tag = _tagItemComment
            };
            // Nested under Edit, where UpdateCommentButtonsActiveState looks for _tagItemComment.
            itemEdit.SubItems.Add(itemComment);

            // Enabled state follows the line-commenting rule above.
            var buttonCommentLine = new RALVAZAScriptEditMenuButton()
            {
                Active = commentSingleLine,
                Name = Resources.Comment_Line,
                Click = () =>
                    {
                        // Adds a comment marker to each selected line.
                        CommentSelectedLines(true);
                        return string.Empty;
                    },
                Tag = _tagButtonCommentLine
            };
            // The four comment buttons carry distinct tags so that their enabled state can be
            // updated individually later.
            itemComment.SubItems.Add(buttonCommentLine);

            // Same enabled rule as the comment line button.
            var buttonUncommentLine = new RALVAZAScriptEditMenuButton()
            {
                Active = commentSingleLine,
                Name = Resources.Uncomment_Line,
                Click = () =>
                    {
                        // Removes a comment marker from each selected line.
                        CommentSelectedLines(false);
                        return string.Empty;
                    },
                Tag = _tagButtonUncommentLine
            };
            // Added after the comment line button.
            itemComment.SubItems.Add(buttonUncommentLine);
                    
            // Selection commenting needs both multi-line markers.
            var buttonCommentSelection = new RALVAZAScriptEditMenuButton()
            {
                Active = commentMutliLine,
                Name = Resources.Comment_Selection,
                Click = () =>
                    {
                        // Wraps the selection, or the current line when nothing is selected, in
                        // one marker pair.
                        CommentSelection(true);
                        return string.Empty;
                    },
                Tag = _tagButtonCommentSelection
            };
            // Added after the two line buttons.
            itemComment.SubItems.Add(buttonCommentSelection);

            // Same enabled rule as the comment selection button.
            var buttonUncommentSelection = new RALVAZAScriptEditMenuButton()
            {
                Active = commentMutliLine,
                Name = Resources.Uncomment_Selection,
                Click = () =>
                    {
                        // Removes marker pairs around or inside the selection.
                        CommentSelection(false);
                        return string.Empty;
                    },
                Tag = _tagButtonUncommentSelection
            };
            // Added last in the Comment sub-menu.
            itemComment.SubItems.Add(buttonUncommentSelection);
            
            // The caller adds these items in order at the top level of the bar.
            return menuConfig;
        }

        /// <summary>
        /// Gets the second part of the static ipe tool scripting menu configuration
        /// </summary>
        private IScriptEditMenuConfiguration GetStaticMenuConfig2()
        {
            // Builds the syntax check and help buttons. Their visibility is fixed when the menu is
            // built.
            var menuConfig = new RALVAZAScriptEditMenuConfiguration();

            // Visible only if ExecuteSyntaxCheck is assigned before SetMenuConfig runs. Nothing in
            // this control updates the item when the delegate is assigned later.
            var buttonSyntaxCheck = new RALVAZAScriptEditMenuButton()
            {
                Visible = SyntaxCheckAvailable,
                Name = Resources.SyntaxCheck,
                Click = () =>
                    {
                        // A null delegate gives null results, and UpdateSyntaxCheckResults then
                        // does nothing.
                        var results = ExecuteSyntaxCheck?.Invoke();
                        UpdateSyntaxCheckResults(results);
                        return "";
                    },
                Tag = _tagButtonSyntaxCheck
            };

            // The syntax check button comes before the manual button.
            menuConfig.Menus.Add(buttonSyntaxCheck);
            
            // Visibility is set again by the HelpFileFullName setter, which finds this top-level
            // item by _tagButtonShowManual.
            var buttonManual = new RALVAZAScriptEditMenuButton()
            {
                Visible = HelpMenuItemAvailable,
                Name = Resources.HelpManual,
                Click = () =>
                    {
                        // OpenHelpManual checks again that the file exists before opening it.
                        OpenHelpManual();
                        return "";
                    },
                Tag = _tagButtonShowManual
            };

            // Added at the top level, where the HelpFileFullName setter searches.
            menuConfig.Menus.Add(buttonManual);

            // The caller adds these items after a separator.
            return menuConfig;
        }
        
        /// <summary>
        /// Gets the bar item created from the given menu configuration
        /// </summary>
        /// <param name="menuItem"></param>
        private BarItem CreateBarItem(IScriptEditMenuItem menuItem)
        {
            //Create script ede butotn
            if (menuItem is IScriptEditMenuButton)
            {
                // Active maps to Enabled and Visible to Always or Never. A hidden item stays in
                // the bar and can be shown later.
                var button = new BarButtonItem()
                {
                    Manager = barManagerScriptEdit,
                    Enabled = menuItem.Active,
                    Visibility = menuItem.Visible ? BarItemVisibility.Always : BarItemVisibility.Never,
                    Tag = menuItem.Tag,
                    Caption = menuItem.Name,
                    Glyph = menuItem.Icon,
                    PaintStyle = BarItemPaintStyle.CaptionGlyph
                };

                //Create shortcuts
                if (menuItem.Hotkey != null && menuItem.Hotkey.Key1 != Keys.None)
                {
                    //one or two key hotkey
                    var shortcut = menuItem.Hotkey.Key2 == Keys.None
                        /*constructur with one key*/
                        ? new BarShortcut(menuItem.Hotkey.Key1)
                        /*contructor with two keys*/
                        : new BarShortcut(menuItem.Hotkey.Key1, menuItem.Hotkey.Key2);

                    // Key2 of Keys.None gives a single-key shortcut; otherwise the two keys form a
                    // chord. The shortcut text is shown next to the caption.
                    button.ItemShortcut = shortcut;
                    button.ShowItemShortcut = DefaultBoolean.True;

                    // Stored for the hotkey helper. MenuHotkeyList.AddHotkey skips entries equal
                    // to one already stored.
                    _hotkeyList.AddHotkey(new MenuHotkey()
                                              {Key1 = menuItem.Hotkey.Key1, Key2 = menuItem.Hotkey.Key2, BarButtonItem = button});
                }

                //set menu event handler            
                //type sensitive 
                if (menuItem is IScriptEditMenuSnippet)
                {
                    // Snippet handling is reached only for items that are also
                    // IScriptEditMenuButton, because this code lives inside the button branch.
                    button.ItemClick += (sender, args) =>
                        {
                            // The text returned by the snippet's Click replaces the current
                            // selection.
                            var replacetext = (menuItem as IScriptEditMenuSnippet)?.Click();
                            // Bracketing the replacement makes it a single undo step.
                            _scintilla.BeginUndoAction();
                            _scintilla.ReplaceSelection(replacetext);
                            _scintilla.EndUndoAction();
                            // Focus returns to the editor so typing can continue after a menu
                            // click.
                            _scintilla.Focus();
                        };
                }
                else
                {
                    // For plain buttons Click is run and its returned string is ignored.
                    button.ItemClick += (sender, args) =>
                                {
                                    (menuItem as IScriptEditMenuButton)?.Click();                                   
                                };
                }

                // The button is returned to the caller, which adds it to the bar or to a sub-menu.
                return button;
            }

            //Create script edit sub item
            if (menuItem is IScriptEditSubMenuItem)
            {
                // Sub-menus use the same enabled and visibility mapping as buttons and draw their
                // children with large images.
                var subItem = new BarSubItem()
                {
                    Manager = barManagerScriptEdit,
                    Enabled = menuItem.Active,
                    Visibility = menuItem.Visible ? BarItemVisibility.Always : BarItemVisibility.Never,
                    Tag = menuItem.Tag,
                    Caption = menuItem.Name,
                    Glyph = menuItem.Icon,
                    PaintStyle = BarItemPaintStyle.CaptionGlyph,
                    MenuDrawMode = MenuDrawMode.LargeImagesText
                };

                foreach (var subMenuItem in ((IScriptEditSubMenuItem)menuItem).SubItems)
                {
                    // Recursion handles any nesting depth. Children that are neither buttons nor
                    // sub-menus come back as null and are skipped.
                    var subItemBar = CreateBarItem(subMenuItem);
                    if (subItemBar != null)
                    {
                        // Nested items are registered with the bar manager explicitly before being
                        // linked into the sub-menu.
                        barManagerScriptEdit.Items.Add(subItemBar);
                        subItem.ItemLinks.Add(subItemBar);
                        subItem.LinksPersistInfo.Add(new LinkPersistInfo(subItemBar));
                    }
                }

                // The sub-menu is returned with all its usable children linked.
                return subItem;
            }

            // Items of any other type produce no bar item.
            return null;
        }

        /// <summary>
        /// Is executed if the script edit control changes its visibillity
        /// </summary>
        private void IPEScriptEditOnVisibleChanged(object sender, EventArgs e)
        {
            //Hide incremental search popup of find replace dialog if the control gets hiden
            if (!Visible) _findReplace.HideFindReplace();
        }

        /// <summary>
        /// Is executed after find, replace, find all or REPLACE all of find replace.
        /// </summary>
        /// <param name="sender">Sender instance</param>
        /// <param name="findAllResultsEventArgs">Find/Replace reuslts</param>
        private void FindReplaceOnFindAllResults(object sender, FindResultsEventArgs findAllResultsEventArgs)
        {
            // Null results hide the results panel and show only the editor. Any other result set,
            // even an empty one, shows both panels.
            _splitContainer.PanelVisibility = findAllResultsEventArgs.FindAllResults == null
                                                  ? DevExpress.XtraEditors.SplitPanelVisibility.Panel1 : DevExpress.XtraEditors.SplitPanelVisibility.Both;
            // The panel receives the results even when they are null.
            _findAllResultsPanel.UpdateResultsView(findAllResultsEventArgs.FindReplace, findAllResultsEventArgs.FindAllResults);
        }

        /// <summary>
        /// Is executed whenever a search result is selected in the split container.        
        /// </summary>                
        /// <param name="sender">Sender instance</param>
        /// <param name="findAllResultSelectionChangedEventArgs">Address of the found script edit text range</param>
        private void FindAllResultsPanelOnFindAllResultSelectionChanged(object sender, FindAllResultsViewEventArgs findAllResultSelectionChangedEventArgs)
        {
            // A null event argument is ignored.
            if (findAllResultSelectionChangedEventArgs == null) return;
            var charRange = findAllResultSelectionChangedEventArgs.CharRange;
            // ScintillaNET takes the caret first and the anchor second, so the caret lands at the
            // end of the found range and the start is selected back to.
            _scintilla.SetSelection(charRange.cpMax, charRange.cpMin);
            // Scrolls so that the caret is visible.
            _scintilla.ScrollCaret();
            if (findAllResultSelectionChangedEventArgs.Focus)
            {
                // Focus moves to the editor only when the event asks for it, so browsing results
                // can keep focus in the panel.
                _scintilla.Focus();
            }
        }
        #endregion

        #region Comment Functions

        /// <summary>
        /// Comments/Uncomments selected lines
        /// </summary>
        /// <param name="mode">true if comment ; false if uncomment</param>
        public void CommentSelectedLines(bool mode)
        {                        
            // Local copies of the markers used for this command.
            var multiLinePostfix = _commentPostfixMultiLine;
            var multiLinePrefix = _commentPrefixMultiLine;
            var singleLinePrefix = _commentPrefixSingleLine;
  
            //comment out at begin of lines
            var startCommentMode = false;
            // Without a single-line marker the command falls back to wrapping each line in the
            // multi-line pair. With neither kind set it does nothing.
            if (string.IsNullOrEmpty(singleLinePrefix))
            {
                if (string.IsNullOrEmpty(multiLinePrefix) || string.IsNullOrEmpty(multiLinePostfix))
                {
                    return;
                }

                startCommentMode = true;
            }

            // Inserted markers carry one space. Example: "//" becomes "// " with length 3.
            var insertSingleLinePrefix = singleLinePrefix + " ";
            var insertSingleLinePrefixLength = insertSingleLinePrefix.Length;
            
            var insertMultiLinePrefix = multiLinePrefix + " ";
            var insertMultiLinePostfix = " " + multiLinePostfix;
            var insertMultiLinePrefixLength = insertMultiLinePrefix.Length;
            var insertMultiLinePostfixLength = insertMultiLinePostfix.Length;

            // The selection ends and the caret are recorded before editing, so the selection can
            // be recomputed after the text shifts.
            var selStart =  _scintilla.SelectionStart;
            var selEnd = _scintilla.SelectionEnd;
            var currentPos = _scintilla.CurrentPosition;
            var selStartLine = _scintilla.LineFromPosition(selStart);
            var selEndLine = _scintilla.LineFromPosition(selEnd);

            var selEndLinePosition = _scintilla.Lines[selEndLine].Position;
            // True when the caret lies before the selection end, that is, at the start side of a
            // selection. It picks how the selection is restored at the end.
            var currentPosAtSelectionEnd = currentPos < selEnd;

            //if more than one line is selected and cursor position is at the beginnig of the selsection (end line)
            //reduce the end line to not add comments to the end of the selection
            if ((selEndLine - selStartLine > 0) && (selEnd == selEndLinePosition) )
            {
                selEndLine--;
            }
            
            // All line edits form one undo step.
            _scintilla.BeginUndoAction();
            for (int lineNr = selStartLine; lineNr <= selEndLine; lineNr++)
            {
                // Bounds check before indexing Lines.
                if (lineNr >= 0 && lineNr < _scintilla.Lines.Count)
                {
                    // Positions are read again on each pass because insertions on earlier lines
                    // have shifted the document.
                    int lineStart = _scintilla.Lines[lineNr].Position;
                    int lineEnd = _scintilla.Lines[lineNr].EndPosition;
                    string lineText = _scintilla.Lines[lineNr].Text;
                    // Measures the line terminator (CRLF, LF or CR), because lineEnd includes it.
                    // The last line has no terminator, so its length is 0.
                    var lineTerminatorLength = lineText.Length - lineText.TrimEnd('\r', '\n').Length;
                    // Only a completely empty text, such as an empty last line, is skipped. A
                    // blank line still contains its terminator, so it is commented too.
                    if (lineText != "")
                    {
                        // True adds markers; false removes them.
                        if (mode)
                        {
                            if (startCommentMode)
                            {
                                _scintilla.InsertText(lineStart, insertMultiLinePrefix);
                                _scintilla.InsertText((lineEnd - lineTerminatorLength) + insertMultiLinePrefixLength, insertMultiLinePostfix);

                                // A selection start at or after this line's start moves right by
                                // the prefix.
                                if (lineNr == selStartLine && selStart >= lineStart)
                                {
                                    selStart += insertMultiLinePrefixLength;
                                }
                                // On the last line the end shifts by both markers if it lies
                                // beyond the line end, or by the prefix only if it lies inside the
                                // line.
                                if (lineNr == selEndLine)
                                {
                                    if (selEnd > lineEnd)
                                    {
                                        selEnd += insertMultiLinePrefixLength + insertMultiLinePostfixLength;
                                    }
                                    else if (selEnd >= lineStart)
                                    {
                                        selEnd += insertMultiLinePrefixLength;
                                    }
                                }
                                else
                                {
                                    // Every earlier line adds both markers before the selection
                                    // end.
                                    selEnd += insertMultiLinePrefixLength + insertMultiLinePostfixLength;
                                }
                            }
                            else
                            {                                
                                // Example: "x = 1" at 200 becomes "// x = 1" at 200.
                                _scintilla.InsertText(lineStart, insertSingleLinePrefix);

                                // A selection start at or after the line start shifts by the
                                // inserted prefix.
                                if (lineNr == selStartLine && selStart >= lineStart)
                                {
                                    selStart += insertSingleLinePrefixLength;
                                }

                                // On the last line the end shifts only if it lies at or after the
                                // line start.
                                if (lineNr == selEndLine)
                                {
                                    if ( selEnd >= lineStart)
                                    {
                                        selEnd += insertSingleLinePrefixLength;
                                    }                                    
                                }
                                else
                                {
                                    // Every earlier line pushes the selection end right by one
                                    // prefix.
                                    selEnd += insertSingleLinePrefixLength;
                                }                                
                            }
                        }
                        else
                        {
                            // uncomment selected lines
                            if (startCommentMode)
                            {                                
                                var matchSinglePre = Regex.IsMatch(lineText, @"(^\s*" + Regex.Escape(insertMultiLinePrefix) + ".*" + Regex.Escape(insertMultiLinePostfix) + @"\s*$|^\s*" + Regex.Escape(insertMultiLinePrefix) + ".*" + Regex.Escape(multiLinePostfix) + @"\s*$|^\s*" + Regex.Escape(multiLinePrefix) + ".*" + Regex.Escape(insertMultiLinePostfix) + @"\s*$|^\s*" + Regex.Escape(multiLinePrefix) + ".*" + Regex.Escape(multiLinePostfix) + @"\s*$)");
                                // Lines that are not wrapped this way are left unchanged.
                                if (matchSinglePre)
                                {
                                    var removeLengthEnd = Regex.IsMatch(lineText, @"(^\s*" + Regex.Escape(insertMultiLinePrefix) + ".*" + Regex.Escape(insertMultiLinePostfix) + @"|^\s*" + Regex.Escape(insertMultiLinePrefix) + ".*" + Regex.Escape(multiLinePostfix) + @"\s*$)") ? insertMultiLinePrefixLength : insertMultiLinePrefixLength - 1;
                                    var removeLengthPost = Regex.IsMatch(lineText, @"(^\s*" + Regex.Escape(insertMultiLinePrefix) + ".*" + Regex.Escape(insertMultiLinePostfix) + @"|^\s*" + Regex.Escape(multiLinePrefix) + ".*" + Regex.Escape(insertMultiLinePostfix) + @"\s*$)") ? insertMultiLinePostfixLength : insertMultiLinePostfixLength - 1;

                                    // The first occurrence of the prefix in the line, which
                                    // follows only whitespace because of the match above.
                                    var startNr = lineStart + lineText.IndexOf(multiLinePrefix, StringComparison.Ordinal);
                                    // Removes the prefix first. The postfix position on the next
                                    // lines is then based on the old line end minus what was
                                    // removed.
                                    _scintilla.SetSel(startNr, startNr + removeLengthEnd);
                                    _scintilla.ReplaceSelection("");
                                    _scintilla.SetSel((lineEnd - removeLengthEnd) - removeLengthPost - lineTerminatorLength, (lineEnd - removeLengthEnd) - lineTerminatorLength);
                                    _scintilla.ReplaceSelection("");
                                    // The selection start is mapped by where it lay: past the
                                    // postfix, after the prefix, or inside the removed prefix.
                                    if (lineNr == selStartLine)
                                    {
                                        if (selStart > (lineEnd - removeLengthPost))
                                            selStart = (lineEnd - removeLengthEnd) - removeLengthPost;
                                        else if (selStart > startNr + removeLengthEnd)
                                            selStart -= removeLengthEnd;
                                        else if (selStart > startNr)
                                            selStart = startNr;
                                    }
                                    // The selection end on the last line is mapped by the same
                                    // cases, plus the case of lying past the line end.
                                    if (lineNr == selEndLine)
                                    {
                                        if (selEnd > lineEnd)
                                            selEnd -= removeLengthEnd + removeLengthPost;
                                        else if (selEnd > (lineEnd - removeLengthPost))
                                            selEnd = (lineEnd - removeLengthEnd) - removeLengthPost;
                                        else if (selEnd > startNr + removeLengthEnd)
                                            selEnd -= removeLengthEnd;
                                        else if (selEnd > startNr)
                                        {
                                            selEnd = startNr;
                                            // When the prefix began at column 0 and the selection
                                            // spans several lines, the end is set one past that
                                            // position.
                                            if ((lineStart == startNr) && (selStartLine != selEndLine))
                                                selEnd++;
                                        }
                                    }
                                    else
                                    {
                                        // Earlier lines move the selection end left by both
                                        // removed markers.
                                        selEnd -= removeLengthEnd + removeLengthPost;
                                    }
                                }
                            }
                            else
                            {                                
                                // Matches a line whose first non-whitespace text is the
                                // single-line marker, with or without the following space.
                                var match = Regex.IsMatch(lineText, @"(^\s*" + Regex.Escape(insertSingleLinePrefix) + "|^\\s*" + Regex.Escape(singleLinePrefix) + ")");
                                // Lines without the marker are left unchanged.
                                if (match)
                                {
                                    // Removes 3 characters for "// " or 2 for a bare "//".
                                    // Example: "    // x" at 200 loses 204..207 and becomes "
                                    // x".
                                    var removeLengthStart = Regex.IsMatch(lineText, @"^\s*" + Regex.Escape(insertSingleLinePrefix)) ? insertSingleLinePrefixLength : insertSingleLinePrefixLength - 1;
                                    // The first occurrence of the marker, which follows only
                                    // whitespace because of the match above.
                                    var startNr = lineStart + lineText.IndexOf(singleLinePrefix, StringComparison.Ordinal);
                                    _scintilla.SetSel(startNr, startNr + removeLengthStart);
                                    // Replacing the selected marker with an empty string deletes
                                    // it.
                                    _scintilla.ReplaceSelection("");
                                    // A selection start after the removed text moves left; one
                                    // inside it snaps to where the marker started.
                                    if (lineNr == selStartLine)
                                    {
                                        if (selStart > startNr + removeLengthStart)
                                            selStart -= removeLengthStart;
                                        else if (selStart > startNr)
                                            selStart = startNr;
                                    }
                                    // The selection end on the last line is mapped the same way as
                                    // the selection start.
                                    if (lineNr == selEndLine)
                                    {
                                        if (selEnd > startNr + removeLengthStart)
                                            selEnd -= removeLengthStart;
                                        else if (selEnd > startNr)
                                        {
                                            selEnd = startNr;
                                            // When the marker began at column 0 and the selection
                                            // spans several lines, the end is set one past that
                                            // position.
                                            if ((lineStart == startNr) && (selStartLine != selEndLine))
                                                selEnd++;
                                        }
                                    }
                                    else
                                    {
                                        // Earlier lines move the selection end left by the removed
                                        // length.
                                        selEnd -= removeLengthStart;
                                    }
                                }
                            }

                        }
                    }
                }
            }

            //preserve old caret postion
            if (currentPosAtSelectionEnd)
            {
                // Moves to selEnd first and then sets the caret to selStart, leaving the anchor at
                // selEnd.
                _scintilla.GotoPosition(selEnd);
                _scintilla.CurrentPosition = selStart;
            }
            else
            {
                // Otherwise the recomputed range is applied with SetSelection.
                _scintilla.SetSelection(selStart, selEnd);                
            }

            // Ends the single undo step opened before the line loop.
            _scintilla.EndUndoAction();            
        }
  
        /// <summary>
        /// Comments out the selected text (mode = true) or selected lines (friendly)
        /// </summary>
        /// <param name="mode">true: comments out the selected text; false: removes comments around the content of the selected text</param>
        public void CommentSelection(bool mode)
        {
            // Local copies of the multi-line markers. The menu enables this command only when both
            // are set.
            var multiLinePostfix = _commentPostfixMultiLine;
            var multiLinePrefix = _commentPrefixMultiLine;

            if (mode)
            {
                // add comments around selected text without deleting the selection
                var selStart = _scintilla.SelectionStart;
                // Selection ends and caret side are recorded before text is inserted.
                var selEnd = _scintilla.SelectionEnd;
                // True when the caret is before the selection end. It picks how the selection is
                // restored.
                var currentPosAtSelectionEnd = _scintilla.CurrentPosition < selEnd;

                // Prefix inserted with a trailing space.
                var insertMultiLinePrefix = multiLinePrefix + " ";

                var insertMultiLinePrefixLength = insertMultiLinePrefix.Length;

                // Postfix inserted with a leading space.
                var insertMultiLinePostfix = " " + multiLinePostfix;

                //no selection: select current line first
                if (selEnd - selStart <= 0)
                {
                    // With an empty selection the whole current line, without its terminator, is
                    // wrapped.
                    var lineNr = _scintilla.LineFromPosition(selStart);
                    selStart = _scintilla.Lines[lineNr].Position;
                    var lineText = _scintilla.Lines[lineNr].Text;
                    // EndPosition includes the terminator, so its length is subtracted.
                    selEnd = _scintilla.Lines[lineNr].EndPosition - (lineText.Length - lineText.TrimEnd('\r', '\n').Length);
                }
                // Both insertions form one undo step.
                _scintilla.BeginUndoAction();
                // The prefix is inserted first, so both selection ends shift right by its length
                // before the postfix is placed.
                _scintilla.InsertText(selStart, insertMultiLinePrefix);
                selEnd += insertMultiLinePrefixLength;
                selStart += insertMultiLinePrefixLength;
                _scintilla.InsertText(selEnd, insertMultiLinePostfix);
                _scintilla.EndUndoAction();

                //preserve old caret postion
                if (currentPosAtSelectionEnd)
                {
                    // Same caret-side restore as in CommentSelectedLines.
                    _scintilla.GotoPosition(selEnd);
                    _scintilla.CurrentPosition = selStart;
                }
                else
                {
                    // Otherwise the range is applied with SetSelection.
                    _scintilla.SetSelection(selStart, selEnd);
                }
            }
            else
            {
                // Each pass removes one marker pair and restores the selection. The next pass
                // reads that selection again, so pairs are removed one by one until no match
                // remains, and the break below ends the loop.
                var reSearch = true;
                while (reSearch)
                {
                    // Values are read again on each pass because the previous pass changed the
                    // text and the selection.
                    int selStart = _scintilla.SelectionStart;
                    int selEnd = _scintilla.SelectionEnd;
                    var currentPos = _scintilla.CurrentPosition;
                    var scnTextLength = _scintilla.TextLength;
                    var currentPosAtSelectionEnd = currentPos < selEnd;

                    // Index 0 holds searches from the selection start and index 1 holds searches
                    // from the selection end.
                    var posPreBefore = new[] { 0, 0 };
                    var posPostBefore = new[] { 0, 0 };
                    var posPreAfter = new[] { 0, 0 };
                    var posPostAfter = new[] { 0, 0 };

                    var foundPreBefore = new[] { false, false };
                    var foundPostBefore = new[] { false, false };
                    var foundPreAfter = new[] { false, false };
                    var foundPostAfter = new[] { false, false };


                    // find prefix and postfix for comment block around current caret pos
                    _scintilla.SearchFlags = SearchFlags.WordStart;
                    // A target whose start lies after its end makes Scintilla search backwards, so
                    // this finds the nearest prefix before the selection start.
                    _scintilla.SetTargetRange(selStart, 0);
                    posPreBefore[0] = _scintilla.SearchInTarget(multiLinePrefix);
                    foundPreBefore[0] = (posPreBefore[0] != -1);
                    _scintilla.SetTargetRange(selStart, 0);
                    posPostBefore[0] = _scintilla.SearchInTarget(multiLinePostfix);
                    foundPostBefore[0] = (posPostBefore[0] != -1);
                    // A forward target finds the nearest marker after the selection start.
                    _scintilla.SetTargetRange(selStart, scnTextLength);
                    posPreAfter[0] = _scintilla.SearchInTarget(multiLinePrefix);
                    foundPreAfter[0] = (posPreAfter[0] != -1);
                    _scintilla.SetTargetRange(selStart, scnTextLength);
                    posPostAfter[0] = _scintilla.SearchInTarget(multiLinePostfix);
                    foundPostAfter[0] = (posPostAfter[0] != -1);

                    int op, cp;
                    if (foundPreBefore[0] && foundPostAfter[0] &&
                        (!foundPostBefore[0] || (posPreBefore[0] >= posPostBefore[0])) &&
                        (!foundPreAfter[0] || (posPostAfter[0] <= posPreAfter[0])))
                    {
                        op = posPreBefore[0];
                        cp = posPostAfter[0];
                    }
                    else
                    {
                        // If the start is not inside a comment, the same four searches are
                        // repeated from the selection end.
                        _scintilla.SetTargetRange(selEnd, 0);
                        posPreBefore[1] = _scintilla.SearchInTarget(multiLinePrefix);
                        foundPreBefore[1] = (posPreBefore[1] != -1);
                        _scintilla.SetTargetRange(selEnd, 0);
                        posPostBefore[1] = _scintilla.SearchInTarget(multiLinePostfix);
                        foundPostBefore[1] = (posPostBefore[1] != -1);
                        _scintilla.SetTargetRange(selEnd, scnTextLength);
                        posPreAfter[1] = _scintilla.SearchInTarget(multiLinePrefix);
                        foundPreAfter[1] = (posPreAfter[1] != -1);
                        _scintilla.SetTargetRange(selEnd, scnTextLength);
                        posPostAfter[1] = _scintilla.SearchInTarget(multiLinePostfix);
                        foundPostAfter[1] = (posPostAfter[1] != -1);
                        // Same enclosure test, now around the selection end.
                        if (foundPreBefore[1] && foundPostAfter[1] &&
                            (!foundPostBefore[1] || (posPreBefore[1] >= posPostBefore[1])) &&
                            (!foundPreAfter[1] || (posPostAfter[1] <= posPreAfter[1])))
                        {
                            op = posPreBefore[1];
                            cp = posPostAfter[1];
                        }
                        else
                        {
                            // Third case: the selection itself contains an opener after its start
                            // and a closer before its end. The first opener after the start and
                            // the first closer after the start are then used.
                            if (foundPreAfter[0] && (posPreAfter[0] < selEnd) &&
                                foundPostBefore[1] && (posPostBefore[1] > selStart))
                            {
                                op = posPreAfter[0];
                                cp = posPostAfter[0];
                            }
                            else
                            {
                                //not found, exit
                                break;
                            }
                        }
                    }
                    //found -> delete multiLinePrefix and multiLinePostfix
                    var searchListOpLen = multiLinePrefix.Length;
                    // Removal lengths start as the bare marker lengths and grow by one where a
                    // neighbouring space is removed as well.
                    var searchListClLen = multiLinePostfix.Length;

                    // Removing one pair is a single undo step.
                    _scintilla.BeginUndoAction();
                    // A whitespace character just before the closer is removed with it.
                    if (Char.IsWhiteSpace((char)_scintilla.GetCharAt(cp - 1)))
                    {
                        searchListClLen++;
                        cp--;
                    }

                    // The closer is removed before the opener. The opener lies before the closer,
                    // so its position op stays valid.
                    _scintilla.SetSel(cp, cp + searchListClLen);
                    _scintilla.ReplaceSelection("");

                    // A whitespace character just after the opener is removed with it.
                    if (Char.IsWhiteSpace((char)_scintilla.GetCharAt(op + searchListOpLen)))
                        searchListOpLen++;

                    // Removes the opener together with any space that follows it.
                    _scintilla.SetSel(op, op + searchListOpLen);
                    _scintilla.ReplaceSelection("");
                    _scintilla.EndUndoAction();

                    //preserve selection points - adjust to deleted comments

                    int adjCaret;
                    if (selStart > op)
                    {
                        if (selStart >= (op + searchListOpLen))
                            adjCaret = -searchListOpLen;
                        else
                            adjCaret = -(selStart - op);
                    }
                    else
                    {
                        adjCaret = 0;
                    }
                    int adjSel;
                    // The selection end moves by both removed lengths if it lay beyond the closer,
                    // by the opener's length if it lay before it, and is clipped if it lay inside
                    // it. In the example the end 6 equals cp, so it moves left by 3 to 3 and the
                    // selection becomes 0..3 around "abc".
                    if (selEnd >= (cp + searchListClLen))
                        adjSel = -(searchListOpLen + searchListClLen);
                    else if (selEnd <= cp)
                        adjSel = -searchListOpLen;
                    else
                    {
                        adjSel = -(searchListOpLen + (selEnd - cp));
                    }
                    if (currentPosAtSelectionEnd)
                    {
                        // Same caret-side restore as in the comment branch, using the adjusted
                        // ends.
                        _scintilla.GotoPosition(selEnd + adjSel);
                        _scintilla.CurrentPosition = selStart + adjCaret;
                    }
                    else
                    {
                        // Otherwise the adjusted range is applied with SetSel.
                        _scintilla.SetSel(selStart + adjCaret, selEnd + adjSel);
                    }
                }
            }
        }
   
        /// <summary>
        /// Sets the used single line comment prefix 
        /// </summary>
        /// <param name="prefix">prefix</param>
        public void SetCommentPrefixSingleLine(string prefix)
        {
            // Also refreshes the comment menu so that the new marker takes effect without
            // rebuilding the menu.
            _commentPrefixSingleLine = prefix;
            UpdateCommentButtonsActiveState();
        }

        /// <summary>
        /// Sets the used multi line comment prefix and postfix 
        /// </summary>
        /// <param name="prefix">prefix</param>
        /// <param name="postfix">postfix</param>
        public void SetCommentPrePostfixMultiLine(string prefix, string postfix)
        {
            // An empty or null value for either marker disables the selection commands.
            _commentPrefixMultiLine = prefix;
            _commentPostfixMultiLine = postfix;
            // Refreshes the comment menu states right away.
            UpdateCommentButtonsActiveState();
        }
                
        /// <summary>
        /// Updates comment buttons active state
        /// </summary>
        private void UpdateCommentButtonsActiveState()
        {
            // Finds the Edit sub-menu by its tag object. If the static menu was never built,
            // nothing is updated.
            if (!(barMenuScript.ItemLinks.FirstOrDefault(x => x.Item.Tag == _tagItemEdit)?.Item is BarSubItem subItemEdit)) return;
            // Finds the Comment sub-menu inside Edit by its tag object.
            if (!(subItemEdit.ItemLinks.FirstOrDefault(x => x.Item.Tag == _tagItemComment)?.Item is BarSubItem subItemComment)) return;

            // Same rules as in GetStaticMenuConfig1: selection commenting needs both multi-line
            // markers, and line commenting needs a single-line marker or that pair.
            var commentMutliLine = (!string.IsNullOrEmpty(_commentPrefixMultiLine) && !string.IsNullOrEmpty(_commentPostfixMultiLine));
            var commentSingleLine = !string.IsNullOrEmpty(_commentPrefixSingleLine) || commentMutliLine;

            // The Comment sub-menu is shown when either kind of commenting is possible.
            subItemComment.Visibility = (commentMutliLine | commentSingleLine) ? BarItemVisibility.Always : BarItemVisibility.Never;

            var itemCommentLine = subItemComment.ItemLinks.FirstOrDefault(x => x.Item.Tag == _tagButtonCommentLine);
            // Each button is found by its own tag, and a missing link is skipped.
            if (itemCommentLine != null) itemCommentLine.Item.Enabled = commentSingleLine;

            var itemUncommentLine = subItemComment.ItemLinks.FirstOrDefault(x => x.Item.Tag == _tagButtonUncommentLine);
            // Uses the same line-commenting rule as the comment line button.
            if (itemUncommentLine != null) itemUncommentLine.Item.Enabled = commentSingleLine;

            var itemCommentSelection = subItemComment.ItemLinks.FirstOrDefault(x => x.Item.Tag == _tagButtonCommentSelection);
            // Uses the selection-commenting rule.
            if (itemCommentSelection != null) itemCommentSelection.Item.Enabled = commentMutliLine;

            var itemUncommentSelection = subItemComment.ItemLinks.FirstOrDefault(x => x.Item.Tag == _tagButtonUncommentSelection);
            // Uses the same selection-commenting rule as the comment selection button.
            if (itemUncommentSelection != null) itemUncommentSelection.Item.Enabled = commentMutliLine;
        }

        #endregion

        #region Help Menu Functions
                
        /// <summary>
        /// Gets whether help menu item is available
        /// </summary>
        public bool HelpMenuItemAvailable => !string.IsNullOrEmpty(HelpFileFullName) && System.IO.File.Exists(HelpFileFullName);
        
        /// <summary>
        /// Gets or sets help file path and full name
        /// </summary>
        public string HelpFileFullName
        {
            // Returns the stored path as set, with no check.
            get { return _helpFile; }
            set
            {
                // Stores the path before checking whether the file exists.
                _helpFile = value;

                // Searches only the top-level links, where GetStaticMenuConfig2 puts the manual
                // button.
                var itemShowManual = barMenuScript.ItemLinks.FirstOrDefault(x => x.Item.Tag == _tagButtonShowManual);
                // HelpMenuItemAvailable checks the file on disk, so a path to a missing file hides
                // the item.
                if (itemShowManual != null) itemShowManual.Item.Visibility = HelpMenuItemAvailable ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Opens the manual of IPE scripting tool
        /// </summary>
        private void OpenHelpManual()
        {
            // The file is checked again here, because it may have been removed since the menu was
            // built.
            if (!HelpMenuItemAvailable) return;
            try
            {
                // Shell execution opens the file with whatever program the system associates with
                // it, in a maximized window.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(HelpFileFullName)
                {
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                // Any failure to start is reported in a message box captioned with the application
                // name instead of being thrown to the menu handler.
                IPEMessageBox.Show(ex.Message, ApplicationSettings.ApplicationName);
            }
        }
        #endregion

        #region Syntax Check

        /// <summary>
        /// Gets whether syntax check event is available or not
        /// </summary>
        public bool SyntaxCheckAvailable => ExecuteSyntaxCheck != null;
                
        /// <summary>
        /// Inits the results view instance
        /// </summary>
        private void InitResultsView()
        {
            // The results form is created on first use. Its view is kept so later checks reuse the
            // same window.
            var form = new RALVAZAScriptEditSyntaxCheckResultsForm();
            _resultsView = form.ResultsView;

            // A user close is cancelled and the form is hidden instead, so the same view stays
            // available. Null event arguments clear the stored view.
            form.FormClosing += (sender, args) =>
                {
                    if (args == null)
                    {
                        _resultsView = null;
                    }
                    else
                    {
                        if (args.CloseReason == CloseReason.UserClosing)
                        {
                            args.Cancel = true;
                            form.Hide();
                        }                       
                    }
                };

            // Selecting a result whose Line is 0 or more selects that entire line, terminator
            // included, with the caret at its end, and scrolls it into view.
            _resultsView.ResultSelectionChanged += (sender, args) =>
                {
                    if (args == null) return;
                    if (args.Line >= 0)
                    {
                        var startPos = _scintilla.Lines[args.Line].Position;
                        var endPos = _scintilla.Lines[args.Line].EndPosition;
                        _scintilla.AnchorPosition = startPos;
                        _scintilla.CurrentPosition = endPos;
                        _scintilla.ScrollCaret();
                    }

                    if (args.Focus)
                    {
                        // Focus moves to the editor only when the event asks for it.
                        _scintilla.Focus();
                    }
                };
        }

        /// <summary>
        /// Shows the results view
        /// </summary>
        private void ShowResultsView()
        {
            // The form is created lazily on the first results.
            if (_resultsView == null)
            {
                InitResultsView();
            }

            //show results view
            var form = _resultsView?.FindForm();
            // A form that is already visible is left as it is. A hidden one is shown modeless,
            // owned by the editor's top-level window.
            if (form != null && !form.Visible)
            {
                //creates a modeless results form
                form.Show(_scintilla.TopLevelControl);
            }
        }

        /// <summary>
        /// Updates the results view with the new syntax check results
        /// </summary>
        /// <param name="results">Sytax check results</param>
        private void UpdateSyntaxCheckResults(List<IScriptEditSyntaxCheckResult> results)
        {
            // Null or empty results return here, so the view is neither shown nor updated and
            // keeps showing earlier results.
            if (results == null || results.Count == 0) return;

            //show results view
            ShowResultsView();

            //update results view
            _resultsView?.UpdateResultsView(results);
        }

        #endregion

        #region Text Manipulation        

        /// <summary>
        /// Gets or sets the editor text
        /// </summary>
        public string ScriptText
        {
            // Returns the full editor text.
            get { return _scintilla.Text; }
            set
            {
                // Setting the text raises TextChanged, which resizes the line-number margin.
                _scintilla.Text = value;
                // Resets the scroll width so that tracking re-measures it from the new text.
                _scintilla.ScrollWidth = 1;
            }
        }

        /// <summary>
        /// Gets or sets the cursor position inside scintilla editor control
        /// </summary>
        public int CursorPosition
        {
            // Returns the caret position, not the anchor.
            get { return _scintilla.CurrentPosition; }
            set
            {
                _scintilla.CurrentPosition = value;
                _scintilla.ClearSelections();
            }
        }

        /// <summary>
        /// Clears undo and redo buffer
        /// </summary>
        public void ClearUndoBuffer()
        {
            // Clears undo and redo history, for example after loading a script through ScriptText
            // so the load itself cannot be undone.
            _scintilla.EmptyUndoBuffer();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container holds the bar controller and bar manager created in
            // InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base class disposes the child controls, including the editor and the split
            // container.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(IPEScriptEdit));
            barControllerScriptEdit = new BarAndDockingController(components);
            barManagerScriptEdit = new BarManager(components);
            barMenuScript = new Bar();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            ((System.ComponentModel.ISupportInitialize)barControllerScriptEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)barManagerScriptEdit).BeginInit();
            SuspendLayout();
            // 
            // barControllerScriptEdit
            // 
            barControllerScriptEdit.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Classic;
            // 
            // barManagerScriptEdit
            // 
            barManagerScriptEdit.Bars.AddRange(new Bar[] { barMenuScript });
            barManagerScriptEdit.Controller = barControllerScriptEdit;
            barManagerScriptEdit.DockControls.Add(barDockControlTop);
            barManagerScriptEdit.DockControls.Add(barDockControlBottom);
            barManagerScriptEdit.DockControls.Add(barDockControlLeft);
            barManagerScriptEdit.DockControls.Add(barDockControlRight);
            barManagerScriptEdit.Form = this;
            barManagerScriptEdit.MainMenu = barMenuScript;
            barManagerScriptEdit.MaxItemId = 0;
            // 
            // barMenuScript
            // 
            barMenuScript.BarName = "Main menu";
            barMenuScript.DockCol = 0;
            barMenuScript.DockRow = 0;
            barMenuScript.DockStyle = BarDockStyle.Top;
            barMenuScript.OptionsBar.AllowQuickCustomization = false;
            barMenuScript.OptionsBar.DisableClose = true;
            barMenuScript.OptionsBar.DisableCustomization = true;
            barMenuScript.OptionsBar.DrawBorder = false;
            barMenuScript.OptionsBar.DrawDragBorder = false;
            barMenuScript.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(barMenuScript, "barMenuScript");
            barMenuScript.Visible = false;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            resources.ApplyResources(barDockControlTop, "barDockControlTop");
            barDockControlTop.Manager = barManagerScriptEdit;
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(barDockControlBottom, "barDockControlBottom");
            barDockControlBottom.Manager = barManagerScriptEdit;
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(barDockControlLeft, "barDockControlLeft");
            barDockControlLeft.Manager = barManagerScriptEdit;
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            resources.ApplyResources(barDockControlRight, "barDockControlRight");
            barDockControlRight.Manager = barManagerScriptEdit;
            // 
            // IPEScriptEdit
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "IPEScriptEdit";
            ((System.ComponentModel.ISupportInitialize)barControllerScriptEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)barManagerScriptEdit).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
