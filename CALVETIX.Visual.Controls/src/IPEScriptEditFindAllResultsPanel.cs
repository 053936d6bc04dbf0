using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALVETIX.Visual.Controls.Properties;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Lists the matches of a find all, one line each ("Line n: text of the line"); choosing a line reports
    /// its match.
    /// </summary>
    public class IPEScriptEditFindAllResultsPanel : UserControl
    {
        private readonly IPEScintilla _scintilla;
        private List<CharacterRange> _currentResults;

        public IPEScriptEditFindAllResultsPanel()
        {
            _scintilla = new IPEScintilla(null) { Dock = DockStyle.Fill, ReadOnly = true };
            _scintilla.Margins[1].Width = 0;
            Controls.Add(_scintilla);
            _scintilla.KeyUp += (sender, e) =>
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                    NotifySelectionChanged(false);
            };
            _scintilla.MouseClick += (sender, e) => NotifySelectionChanged(false);
            _scintilla.MouseDoubleClick += (sender, e) => NotifySelectionChanged(true);
        }

        /// <summary>
        /// Occurs when a listed match is chosen.
        /// </summary>
        public event EventHandler<FindAllResultsViewEventArgs> FindAllResultSelectionChanged;

        /// <summary>
        /// Lists the matches (none when null) found in the find/replace's editor.
        /// </summary>
        public void UpdateResultsView(RALVAZAScriptEditFindReplace findReplace, List<CharacterRange> results)
        {
            _scintilla.ClearAllIgnoreReadOnly();
            _currentResults = results;
            if (results == null || findReplace == null)
                return;
            foreach (CharacterRange range in results)
            {
                int line = findReplace.Scintilla.LineFromPosition(range.cpMin);
                string text = findReplace.Scintilla.Lines[line].Text.TrimEnd('\r', '\n');
                _scintilla.AppendTextIgnoreReadOnly($"{Resources.Line} {line + 1}: {text}\r\n");
            }
        }

        private void NotifySelectionChanged(bool focus)
        {
            int line = _scintilla.LineFromPosition(_scintilla.CurrentPosition);
            if (_currentResults != null && line < _currentResults.Count)
                FindAllResultSelectionChanged?.Invoke(this, new FindAllResultsViewEventArgs(_currentResults[line], focus));
        }
    }
}
