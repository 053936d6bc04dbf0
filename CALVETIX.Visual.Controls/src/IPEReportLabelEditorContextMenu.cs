/*
 * Supplies a right-click menu for a text box with undo, cut, copy, paste, delete and select all,
 * each forwarding to the wrapped TextBoxBase. The menu items are created once in the constructor.
 * The Popup handler then re-evaluates them every time the menu opens: it disables all of them and
 * re-enables only those the text box's current state and the clipboard allow. Delete removes the
 * selection without disturbing the clipboard's text. With a null text box every item stays
 * disabled and every click handler does nothing.
 */
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    public class IPEReportLabelEditorContextMenu : ContextMenu
    {
        /// <summary>
        /// The text box every item acts on; may be null, in which case the handlers return without
        /// acting.
        /// </summary>
        TextBoxBase textBoxBase;

        MenuItem undoMenuItem;
        MenuItem cutMenuItem;
        MenuItem copyMenuItem;
        MenuItem pasteMenuItem;
        MenuItem deleteMenuItem;
        MenuItem selectAllMenuItem;

        public IPEReportLabelEditorContextMenu(TextBoxBase textBoxBase)
            : base()
        {
            this.textBoxBase = textBoxBase;

            undoMenuItem = new MenuItem(Properties.Resources.REPORT_LABEL_TEXT_UNDO);
            undoMenuItem.Click += new System.EventHandler(undoMenuItem_Click);
            MenuItems.Add(undoMenuItem);

            // A MenuItem captioned "-" is drawn by WinForms as a separator line.
            MenuItems.Add(new MenuItem("-"));

            cutMenuItem = new MenuItem(Properties.Resources.REPORT_LABEL_TEXT_CUT);
            cutMenuItem.Click += new System.EventHandler(cutMenuItem_Click);
            MenuItems.Add(cutMenuItem);

            copyMenuItem = new MenuItem(Properties.Resources.REPORT_LABEL_TEXT_COPY);
            copyMenuItem.Click += new System.EventHandler(copyMenuItem_Click);
            MenuItems.Add(copyMenuItem);

            pasteMenuItem = new MenuItem(Properties.Resources.REPORT_LABEL_TEXT_PASTE);
            pasteMenuItem.Click += new System.EventHandler(pasteMenuItem_Click);
            MenuItems.Add(pasteMenuItem);

            deleteMenuItem = new MenuItem(Properties.Resources.REPORT_LABEL_TEXT_DELETE);
            deleteMenuItem.Click += new System.EventHandler(deleteMenuItem_Click);
            MenuItems.Add(deleteMenuItem);

            MenuItems.Add(new MenuItem("-"));

            selectAllMenuItem = new MenuItem(Properties.Resources.REPORT_LABEL_TEXT_SELECT_ALL);
            selectAllMenuItem.Click += new System.EventHandler(selectAllMenuItem_Click);
            MenuItems.Add(selectAllMenuItem);

            Popup += new System.EventHandler(IPEReportLabelEditorContextMenu_Popup);
        }

        /// <summary>
        /// Everything is disabled first so that enabled states from an earlier popup never carry
        /// over to the current text box state.
        /// </summary>
        void IPEReportLabelEditorContextMenu_Popup(object sender, System.EventArgs e)
        {
            undoMenuItem.Enabled = false;
            cutMenuItem.Enabled = false;
            copyMenuItem.Enabled = false;
            pasteMenuItem.Enabled = false;
            deleteMenuItem.Enabled = false;
            selectAllMenuItem.Enabled = false;

            if (textBoxBase == null)
            {
                return;
            }

            if (textBoxBase.CanUndo)
            {
                undoMenuItem.Enabled = true;
            }

            // Select all is offered only when some text is unselected; text length 10 with
            // selection length 10 disables it, and so does empty text (0 equals 0).
            if (textBoxBase.TextLength != textBoxBase.SelectionLength)
            {
                selectAllMenuItem.Enabled = true;
            }

            if (string.IsNullOrEmpty(textBoxBase.SelectedText) == false)
            {
                cutMenuItem.Enabled = true;
                copyMenuItem.Enabled = true;
                deleteMenuItem.Enabled = true;
            }

            // Only text on the clipboard counts, so a clipboard holding non-text data alone leaves
            // Paste disabled.
            if (string.IsNullOrEmpty(Clipboard.GetText()) == false)
            {
                pasteMenuItem.Enabled = true;
            }
        }

        void selectAllMenuItem_Click(object sender, System.EventArgs e)
        {
            if (textBoxBase != null)
            {
                textBoxBase.SelectAll();
            }
        }

        void deleteMenuItem_Click(object sender, System.EventArgs e)
        {
            if (textBoxBase != null)
            {
                // Delete reuses Cut to remove the selection, then puts the earlier clipboard text
                // back. If the clipboard held no text it is cleared instead, which also drops any
                // non-text content it had.
                string text = Clipboard.GetText();
                textBoxBase.Cut();
                if (string.IsNullOrEmpty(text))
                    Clipboard.Clear();
                else
                    Clipboard.SetText(text);
            }
        }

        void pasteMenuItem_Click(object sender, System.EventArgs e)
        {
            if (textBoxBase != null)
            {
                textBoxBase.Paste();
            }
        }

        void copyMenuItem_Click(object sender, System.EventArgs e)
        {
            if (textBoxBase != null)
            {
                textBoxBase.Copy();
            }
        }

        void cutMenuItem_Click(object sender, System.EventArgs e)
        {
            if (textBoxBase != null)
            {
                textBoxBase.Cut();
            }
        }

        void undoMenuItem_Click(object sender, System.EventArgs e)
        {
            if (textBoxBase != null && textBoxBase.CanUndo == true)
            {
                textBoxBase.Undo();
            }
        }
    }
}
