/*
 * Builds a selection dialog in code: a list fills the form, with a description label and a button
 * strip docked at its bottom. Init loads the objects and selects the first one. Each selection
 * change enables OK only for a real pool object and shows its description. A double-click on such
 * an item sets the OK result.
 */
using System;
using System.Windows.Forms;
using CALVETIX.Visual.Dialogs;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's dialog that lists pool objects by name (with their description beneath) and returns the one chosen.
    /// </summary>
    public class IPESelectPoolObject : IPEForm
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Label description = new Label { Dock = DockStyle.Bottom, Height = 40 };
        private readonly IPEButton ok = new IPEButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        private readonly IPEButton cancel = new IPEButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public IPESelectPoolObject()
        {
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            // The list is added first so that it is docked last and fills only the space left by
            // the bottom label and the button strip.
            Controls.Add(list);
            Controls.Add(description);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            StartPosition = FormStartPosition.CenterParent;
            list.DisplayMember = "Name";
            // SelectedObject is null when nothing is selected or the item is not an IPoolObject;
            // then OK is disabled and the description is blank.
            list.SelectedIndexChanged += (s, e) => { ok.Enabled = SelectedObject != null; description.Text = SelectedObject != null ? SelectedObject.Description : string.Empty; };
            list.DoubleClick += (s, e) => { if (SelectedObject != null) { DialogResult = DialogResult.OK; } };
            // OK starts disabled because the list is empty until Init, whose selection of item 0
            // enables it through the handler above.
            ok.Enabled = false;
        }

        /// <summary>Lists the given pool objects.</summary>
        public void Init(IPoolObject[] poolObjects)
        {
            list.Items.Clear();
            // A null array leaves the list empty and nothing selected.
            if (poolObjects != null)
                list.Items.AddRange(poolObjects);
            if (list.Items.Count > 0)
                list.SelectedIndex = 0;
        }

        /// <summary>The pool object chosen.</summary>
        public IPoolObject SelectedObject { get { return list.SelectedItem as IPoolObject; } }
    }
}
