using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// A combo box with buttons that step to the previous and the next item. Before it leaves the
    /// current item, <see cref="ValidatingComboBoxEntry"/> may keep it there.
    /// </summary>
    public class IPENavigatableComboBoxEdit : IPEComboBoxEdit
    {
        private readonly EditorButton previous = new EditorButton(ButtonPredefines.Left);
        private readonly EditorButton next = new EditorButton(ButtonPredefines.Right);

        public IPENavigatableComboBoxEdit()
        {
            Properties.Buttons.Add(previous);
            Properties.Buttons.Add(next);
        }

        /// <summary>
        /// Occurs before a navigation button leaves the current item; Cancel keeps it.
        /// </summary>
        public event CancelEventHandler ValidatingComboBoxEntry;

        /// <summary>
        /// Whether typed text is matched to the items case-sensitively.
        /// </summary>
        public bool CaseSensitiveSearch
        {
            get { return Properties.CaseSensitiveSearch; }
            set { Properties.CaseSensitiveSearch = value; }
        }

        /// <summary>
        /// Whether the navigation buttons show tool tips.
        /// </summary>
        public bool ShowButtonToolTips { get; set; }

        protected override void OnClickButton(EditorButton button)
        {
            int step = button == previous ? -1 : button == next ? 1 : 0;
            if (step == 0)
            {
                base.OnClickButton(button);
                return;
            }
            int index = SelectedIndex + step;
            if (index < 0 || index >= Properties.Items.Count)
                return;
            var e = new CancelEventArgs();
            ValidatingComboBoxEntry?.Invoke(this, e);
            if (!e.Cancel)
                SelectedIndex = index;
        }
    }
}
