namespace CALVETIX.Visual.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using CALVETIX.Visual.Controls.Properties;
    using ScintillaNET;

    /// <summary>
    /// Result selection event arguments
    /// </summary>
    public class SyntaxCheckResultsViewEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the selected line
        /// </summary>
        public int Line { get; private set; }

        /// <summary>
        /// Gets a value indicating whether gets the focus on the code
        /// </summary>
        public bool Focus { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="line">Result selection.</param>
        /// <param name="focus">Focus flag</param>
        public SyntaxCheckResultsViewEventArgs(int line, bool focus)
        {
            this.Line = line;
            this.Focus = focus;
        }
    }

    /// <summary>
    /// Default result view 
    /// </summary>
    public class RALVAZAScriptEditSyntaxCheckResultsView : UserControl
    {
        /// <summary>
        /// Declare result text area
        /// </summary>
        private IPEScintilla _scintilla;

        /// <summary>
        /// Default constructor
        /// </summary>
        public RALVAZAScriptEditSyntaxCheckResultsView()
        {
            this.CreateScintilla();
        }
        /// <summary>
        /// Creates the scintilla editor.
        /// </summary>
        private void CreateScintilla()
        {
            // The native lexer module path is set before the first Scintilla instance is created.
            Scintilla.SetModulePath("SciLexer.dll");
            this._scintilla = new IPEScintilla(null);

            // Initialize
            this.Controls.Add(this._scintilla);
            this._scintilla.Dock = DockStyle.Fill;

            // Make it read only.
            this._scintilla.ReadOnly = true;

            // Remove margins
            this._scintilla.Margins[1].Width = 0;

            // Starts the horizontal scroll width small and lets tracking grow it to the longest
            // line shown.
            this._scintilla.ScrollWidth = 1;
            this._scintilla.ScrollWidthTracking = true;

            // Configure the default style
            this._scintilla.Styles[Style.Default].Font = "Consolas";
            this._scintilla.Styles[Style.Default].Size = 10;

            // Initial empty content
            this._scintilla.ClearAllIgnoreReadOnly();

            // Handle keydowns
            this._scintilla.KeyUp += (sender, e) =>
            {
                // Only arrow keys move to another result; KeyUp reads the caret after it has
                // already moved.
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                {
                    this.NotifySelectionChanged(false);
                }
            };

            // Handle clicks
            this._scintilla.MouseClick += (e, f) =>
            {
                // A single click reports the line without asking the editor to take focus.
                this.NotifySelectionChanged(false);
            };

            // Handle double clicks
            this._scintilla.MouseDoubleClick += (e, f) =>
            {
                // A double click asks the receiver to focus the code at the chosen line.
                this.NotifySelectionChanged(true);
            };
        }

        /// <summary>
        /// Notifies the selection changed.
        /// </summary>
        /// <param name="focus">if set to <c>true</c> [focus].</param>
        private void NotifySelectionChanged(bool focus)
        {
            // Get the current line
            var pos = this._scintilla.CurrentPosition;
            // The view holds exactly one text line per result, so the caret's zero-based line
            // indexes the results list directly; e.g. a caret on the third line selects
            // _currentResults[2].
            var line = this._scintilla.LineFromPosition(pos);
            // Clicks on the trailing empty line after the last line break, or with no results,
            // raise no event.
            if (this._currentResults != null && this._currentResults.Count > line)
            {
                // Get selected result
                var result = this._currentResults[line];
                // Reports the script line stored in the result, not the row in this view.
                this.ResultSelectionChanged?.Invoke(this, new SyntaxCheckResultsViewEventArgs(result.Line, focus));
            }
        }

        /// <summary>
        /// Current syntax check results.
        /// </summary>
        private List<IScriptEditSyntaxCheckResult> _currentResults;

        /// <summary>
        /// Occurs when [result selection changed].
        /// </summary>
        public event EventHandler<SyntaxCheckResultsViewEventArgs> ResultSelectionChanged;

        /// <summary>
        /// Updates the results view.
        /// </summary>
        /// <param name="results">The results.</param>
        public void UpdateResultsView(List<IScriptEditSyntaxCheckResult> results)
        {
            // Clears before storing the list, so a null or empty list leaves the view empty and
            // later clicks raise nothing.
            this._scintilla.ClearAllIgnoreReadOnly();
            // The list is kept by reference; changing it afterwards without calling this again
            // misaligns rows and results.
            this._currentResults = results;
            if (results == null || results.Count == 0)
            {
                return;
            }

            // Generate result list
            foreach (var result in this._currentResults)
            {
                // A message that contains line breaks would take more than one row and shift the
                // row-to-result mapping for every later result.
                var line = result.Line < 0 ? result.Message : $"{Resources.Line} {result.Line + 1}: {result.Message}";

                // Appends bypass ReadOnly; each result ends with a line break, which keeps one row
                // per result.
                this._scintilla.AppendTextIgnoreReadOnly(line + "\r\n");
            }
        }
    }

    /// <summary>
    /// Default syntax check results view form 
    /// </summary>
    public class RALVAZAScriptEditSyntaxCheckResultsForm : IPEForm
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.Control.set_Text(System.String)", Justification = "Reviewed.")]
        public RALVAZAScriptEditSyntaxCheckResultsForm()
        {
            // Fixed starting size, centered on the screen rather than on the owner.
            this.Size = new Size(700, 200);
            this.StartPosition = FormStartPosition.CenterScreen;

            // Results view
            this.ResultsView = new RALVAZAScriptEditSyntaxCheckResultsView();
            this.ResultsView.Dock = DockStyle.Fill;

            // The results view fills the form; callers subscribe to
            // ResultsView.ResultSelectionChanged to jump to the line.
            this.Controls.Add(this.ResultsView);

            // Auto switch heading
            this.Text = Resources.SyntaxCheck;
        }

        /// <summary>
        /// Gets the results view.
        /// </summary>
        /// <value>
        /// The results view.
        /// </value>
        public RALVAZAScriptEditSyntaxCheckResultsView ResultsView { get; }
    }
}
