// A plain WinForms stand-in for the DevExpress.XtraEditors controls, written from the project's callers.
// Each editor is a WinForms control: a text editor hosts a TextBox (its MaskBox), a check editor a CheckBox,
// a progress bar a ProgressBar... It keeps its edit value: typed text goes through the repository item's
// ParseEditValue into EditValue, EditValue comes back as text through FormatEditValue and the display format,
// and the editor raises EditValueChanging/EditValueChanged, Validating/Validated and its own events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.LookAndFeel.Helpers;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    /// <summary>A control that lends its look to the editors placed on it (a layout control).</summary>
    public interface IStyleController { }

    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum LineLocation { Default, Top, Bottom, Left, Right, Center }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    public enum SplitCollapsePanel { None, Panel1, Panel2 }
    public enum DropDownArrowStyle { Default, Show, Hide, SplitButton }
    public enum FormBorderEffect { Default, None, Shadow, Glow }

    public static class WindowsFormsSettings
    {
        public static UserLookAndFeel DefaultLookAndFeel { get { return UserLookAndFeel.Default; } }
        public static TouchUIMode TouchUIMode { get; set; }
        public static float TouchScaleFactor { get; set; } = 2f;
    }

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(Graphics graphics, AppearanceObject appearance, Rectangle bounds, object item, int index, DrawItemState state)
        {
            Graphics = graphics; Appearance = appearance; Bounds = bounds; Item = item; Index = index; State = state;
        }

        public Graphics Graphics { get; private set; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get { return new DevExpress.Utils.Drawing.GraphicsCache(Graphics); } }
        public AppearanceObject Appearance { get; private set; }
        public Rectangle Bounds { get; private set; }
        public object Item { get; private set; }
        public int Index { get; private set; }
        public DrawItemState State { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    /// <summary>Tool tips of a control: its own text, shown by its controller (or the default one).</summary>
    internal static class ToolTipHelper
    {
        internal static void Attach(Control control, ToolTipController controller) { (controller ?? ToolTipController.DefaultController).AddClientControl(control); }
    }

    /// <summary>The base of the editors: a control with an edit value and its settings (Properties).</summary>
    public class BaseEdit : Control, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        private RepositoryItem properties;
        private object editValue, oldEditValue;
        private string errorText = string.Empty, toolTip = string.Empty;
        private ToolTipController toolTipController;
        private int updateCount;
        internal bool settingFromText;

        public BaseEdit() { Size = new Size(100, 20); }
        /// <summary>
        /// The menu manager is only stored in this stub and no context menu is built from it,
        /// unlike DevExpress, which uses it to show the editor's menus.
        /// </summary>
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        /// <summary>The size the editor needs for its content.</summary>
        public virtual Size CalcBestSize() { return GetPreferredSize(Size.Empty); }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;

        public virtual string EditorTypeName { get { return "BaseEdit"; } }

        public RepositoryItem Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = CreateRepositoryItem();
                    properties.OwnerEdit = this;
                    OnPropertiesChanged();
                }
                return properties;
            }
        }

        protected virtual RepositoryItem CreateRepositoryItem()
        {
            EditorClassInfo info = EditorRegistrationInfo.Default.Editors[EditorTypeName];
            return info != null ? info.CreateRepositoryItem() : new RepositoryItem();
        }

        public virtual object EditValue
        {
            get { return editValue; }
            set { SetEditValue(value); }
        }

        /// <summary>The value the editor had before the current change.</summary>
        public virtual object OldEditValue { get { return oldEditValue; } }
        public virtual bool IsModified { get; set; }
        public bool IsEditorActive { get { return ContainsFocus; } }
        /// <summary>
        /// IsLoading is fixed at false in this stub, and the BeginInit and EndInit above do
        /// nothing. So an editor never reports that it is loading, unlike DevExpress, where
        /// IsLoading is true between BeginInit and EndInit.
        /// </summary>
        public bool IsLoading { get { return false; } }
        public bool InplaceType { get; set; }
        /// <summary>
        /// The style controller is only stored in this stub and its look is never applied to the
        /// editor. DevExpress takes the editor's appearance and border from it.
        /// </summary>
        public IStyleController StyleController { get; set; }
        public UserLookAndFeel LookAndFeel { get { return Properties.LookAndFeel; } }
        public BorderStyles BorderStyle { get { return Properties.BorderStyle; } set { Properties.BorderStyle = value; } }
        public bool ReadOnly { get { return Properties.ReadOnly; } set { Properties.ReadOnly = value; } }
        public bool IsDesignMode { get { return DesignMode; } }
        public bool CausesValidationOnEnter { get; set; }
        public object ErrorIcon { get; set; }

        /// <summary>
        /// In this stub the error text is only stored: no error icon or hint appears beside the
        /// editor. DevExpress shows one whenever ErrorText is not empty.
        /// </summary>
        public virtual string ErrorText
        {
            get { return errorText; }
            set { errorText = value ?? string.Empty; }
        }

        public string ToolTip { get { return toolTip; } set { toolTip = value ?? string.Empty; ToolTipHelper.Attach(this, toolTipController); } }
        public string ToolTipTitle { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public bool ShowToolTips { get; set; } = true;

        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController?.RemoveClientControl(this); toolTipController = value; ToolTipHelper.Attach(this, value); }
        }

        /// <summary>Checks the edit value as when the focus leaves: Validating, then Validated if it passed.</summary>
        public virtual bool DoValidate()
        {
            var e = new DevExpress.XtraEditors.Controls.BaseEditValidatingEventArgs();
            OnValidating(e);
            if (e.Cancel) return false;
            OnValidated(EventArgs.Empty);
            return true;
        }

        public bool DoValidate(PopupCloseMode closeMode) { return DoValidate(); }

        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) UpdateDisplayText(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }
        public bool IsUpdateLocked { get { return updateCount > 0; } }
        public virtual void Reset() { EditValue = null; }
        /// <summary>
        /// This overload has an empty body in this stub, so the key is dropped. In DevExpress,
        /// SendKey passes the key to the editor as if it had been typed.
        /// </summary>
        public virtual void SendKey(object message, KeyPressEventArgs e) { }
        public virtual void SendKey(KeyEventArgs e) { OnKeyDown(e); }
        public object GetViewInfo() { return CreateViewInfo(); }
        protected virtual BaseEditViewInfo CreateViewInfo() { return new BaseEditViewInfo(Properties) { Bounds = ClientRectangle }; }

        public virtual void Refresh(bool layout) { UpdateDisplayText(); Invalidate(); }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (!e.Cancel) Properties.RaiseValidating(e);
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            IsModified = false;
            oldEditValue = editValue;
        }

        protected override void OnEnter(EventArgs e) { base.OnEnter(e); Properties.RaiseEnter(e); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); Properties.RaiseLeave(e); }
        protected override void OnClick(EventArgs e) { base.OnClick(e); Properties.RaiseClick(e); }
        protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); Properties.RaiseKeyDown(e); }

        /// <summary>Sets the value; EditValueChanging may refuse or change it.</summary>
        protected internal bool SetEditValue(object value)
        {
            if (Equals(editValue, value)) return true;
            var e = new ChangingEventArgs(editValue, value);
            OnEditValueChanging(e);
            if (e.Cancel) { if (!settingFromText) UpdateDisplayText(); return false; }
            if (!settingFromText && !IsModified) oldEditValue = e.NewValue;
            editValue = e.NewValue;
            OnEditValueChanged();
            if (!settingFromText) UpdateDisplayText();
            return true;
        }

        /// <summary>Takes the edit value that the user's input gave, as a modification.</summary>
        internal void SetEditValueFromInput(object value)
        {
            if (!IsModified) oldEditValue = editValue;
            IsModified = true;
            settingFromText = true;
            try { SetEditValue(value); }
            finally { settingFromText = false; }
        }

        protected virtual void OnEditValueChanging(ChangingEventArgs e)
        {
            EditValueChanging?.Invoke(this, e);
            if (!e.Cancel) Properties.RaiseEditValueChanging(e);
        }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(EventArgs.Empty);
        }

        protected internal virtual void OnPropertiesChanged() { if (updateCount == 0) UpdateDisplayText(); }
        protected virtual void UpdateDisplayText() { }
        protected bool IsDisplayLocked { get { return updateCount > 0; } }

        protected internal virtual void OnClickButton(EditorButton button)
        {
            var e = new ButtonPressedEventArgs(button);
            ButtonPressed?.Invoke(this, e);
            ButtonClick?.Invoke(this, e);
            (Properties as RepositoryItemButtonEdit)?.RaiseButtonClick(e);
        }
    }

    /// <summary>The text box inside a text editor.</summary>
    public class TextBoxMaskBox : TextBox
    {
        public TextBoxMaskBox(TextEdit owner) { OwnerEdit = owner; BorderStyle = System.Windows.Forms.BorderStyle.None; }
        public TextEdit OwnerEdit { get; private set; }
        public object EditValue { get { return OwnerEdit.EditValue; } }
        public string MaskBoxText { get { return Text; } set { Text = value; } }
        // Mono gives a multiline box the height last asked for when its handle is made; the owner's layout fits it again.
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); if (Multiline) OwnerEdit.PerformLayout(); }
    }

    /// <summary>A text editor; its MaskBox is a WinForms TextBox.</summary>
    public class TextEdit : BaseEdit
    {
        private readonly TextBoxMaskBox maskBox;
        private bool showingText, parsingInput;

        public TextEdit()
        {
            maskBox = new TextBoxMaskBox(this) { Dock = DockStyle.Fill };
            Controls.Add(maskBox);
            maskBox.TextChanged += (s, e) => OnMaskBoxTextChanged();
            maskBox.KeyDown += (s, e) => OnMaskBoxKeyDown(e);
            maskBox.KeyPress += (s, e) => OnKeyPress(e);
            maskBox.KeyUp += (s, e) => OnKeyUp(e);
            maskBox.MouseDown += (s, e) => OnMouseDown(e);
            maskBox.MouseUp += (s, e) => OnMouseUp(e);
            maskBox.Click += (s, e) => OnClick(e);
            maskBox.DoubleClick += (s, e) => OnDoubleClick(e);
            maskBox.GotFocus += (s, e) => UpdateDisplayText();
            maskBox.LostFocus += (s, e) => UpdateDisplayText();
        }

        public override string EditorTypeName { get { return "TextEdit"; } }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
        public TextBoxMaskBox MaskBox { get { return maskBox; } }
        public override string Text { get { return maskBox.Text; } set { maskBox.Text = value; } }
        public int SelectionStart { get { return maskBox.SelectionStart; } set { maskBox.SelectionStart = value; } }
        public int SelectionLength { get { return maskBox.SelectionLength; } set { maskBox.SelectionLength = value; } }
        public string SelectedText { get { return maskBox.SelectedText; } set { maskBox.SelectedText = value; } }
        public void SelectAll() { maskBox.SelectAll(); }
        public void Select(int start, int length) { maskBox.Select(start, length); }
        public void DeselectAll() { maskBox.DeselectAll(); }
        public void Copy() { maskBox.Copy(); }
        public void Cut() { maskBox.Cut(); }
        public void Paste() { maskBox.Paste(); }
        public void Undo() { maskBox.Undo(); }
        public void ScrollToCaret() { maskBox.ScrollToCaret(); }
        public override bool Focused { get { return maskBox.Focused || base.Focused; } }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (maskBox.Visible) maskBox.Focus(); }
        protected override BaseEditViewInfo CreateViewInfo() { return new TextEditViewInfo(Properties) { Bounds = ClientRectangle, MaskBoxRect = maskBox.Bounds }; }

        protected override void UpdateDisplayText()
        {
            if (IsDisplayLocked || parsingInput) return;
            string text = maskBox.Focused ? Properties.GetDisplayText(Properties.EditFormat, EditValue) : Properties.GetDisplayText(EditValue);
            if (text == maskBox.Text) return;
            showingText = true;
            try { maskBox.Text = text ?? string.Empty; }
            finally { showingText = false; }
        }

        protected internal override void OnPropertiesChanged()
        {
            RepositoryItemTextEdit p = Properties;
            maskBox.ReadOnly = p.ReadOnly || IsTextReadOnly;
            maskBox.Enabled = p.Enabled;
            maskBox.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            maskBox.CharacterCasing = p.CharacterCasing;
            if (p.PasswordChar != '\0') maskBox.PasswordChar = p.PasswordChar;
            maskBox.UseSystemPasswordChar = p.UseSystemPasswordChar;
            base.OnPropertiesChanged();
        }

        protected virtual bool IsTextReadOnly { get { return false; } }

        private void OnMaskBoxTextChanged()
        {
            if (!showingText)
            {
                // While the typed text is taken, the text is not rewritten from the value.
                parsingInput = true;
                try
                {
                    ConvertEditValueEventArgs e = Properties.ParseEditValueCore(maskBox.Text);
                    SetEditValueFromInput(e.Value);
                }
                finally { parsingInput = false; }
            }
            OnTextChanged(EventArgs.Empty);
        }

        private void OnMaskBoxKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
            if (!e.Handled && e.KeyCode == Keys.Enter && Properties.ValidateOnEnterKey && IsModified) DoValidate();
        }
    }

    /// <summary>A text editor with buttons beside the text.</summary>
    public class ButtonEdit : TextEdit
    {
        private readonly List<Button> buttons = new List<Button>();

        public override string EditorTypeName { get { return "ButtonEdit"; } }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        protected override bool IsTextReadOnly { get { return Properties.TextEditStyle != TextEditStyles.Standard; } }
        protected override BaseEditViewInfo CreateViewInfo() { return new ButtonEditViewInfo(Properties) { Bounds = ClientRectangle, MaskBoxRect = MaskBox.Bounds }; }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            // Only picked, not typed (DisableTextEditor, HideTextEditor): the text shows on the field's own white.
            MaskBox.BackColor = IsTextReadOnly && !Properties.ReadOnly ? SystemColors.Window : Color.Empty;
            foreach (Button b in buttons) { Controls.Remove(b); b.Dispose(); }
            buttons.Clear();
            foreach (EditorButton eb in Properties.Buttons)
            {
                if (!eb.Visible) continue;
                var b = new Button { Text = ButtonText(eb), Image = eb.Image, Width = ShownWidth(eb), Dock = eb.IsLeft ? DockStyle.Left : DockStyle.Right, Enabled = eb.Enabled && Properties.Enabled, Tag = eb, TabStop = false, FlatStyle = FlatStyle.Flat };
                b.Click += (s, e) => OnClickButton((EditorButton)((Button)s).Tag);
                buttons.Add(b);
                Controls.Add(b);
            }
            MaskBox.BringToFront();
        }

        /// <summary>The width an editor button is shown with (and the layout leaves room for).</summary>
        internal static int ShownWidth(EditorButton eb) { return eb.Width > 0 ? eb.Width : 20; }

        private static string ButtonText(EditorButton eb)
        {
            if (!string.IsNullOrEmpty(eb.Caption) || eb.Kind == ButtonPredefines.Glyph) return eb.Caption;
            switch (eb.Kind)
            {
                case ButtonPredefines.Ellipsis: return "...";
                case ButtonPredefines.Combo: case ButtonPredefines.Down: case ButtonPredefines.DropDown: return "v";
                case ButtonPredefines.Up: return "^";
                case ButtonPredefines.Plus: return "+";
                case ButtonPredefines.Minus: return "-";
                case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "x";
                default: return eb.Kind.ToString();
            }
        }
    }

    /// <summary>A button editor that opens a popup form below itself.</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        private PopupBaseForm popupForm;

        public event CloseUpEventHandler CloseUp;
        public event EventHandler Closed;
        public event EventHandler Popup;
        public event CancelEventHandler QueryPopUp;
        public event CancelEventHandler QueryCloseUp;

        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }
        public bool IsPopupOpen { get { return popupForm != null && popupForm.Visible; } }
        public PopupBaseForm PopupForm { get { return popupForm; } }

        protected virtual PopupBaseForm CreatePopupForm() { return new PopupBaseForm(this); }

        public virtual void ShowPopup()
        {
            if (IsPopupOpen || Properties.ReadOnly) return;
            var q = new CancelEventArgs();
            QueryPopUp?.Invoke(this, q);
            Properties.RaiseQueryPopUp(q);
            if (q.Cancel) return;
            if (popupForm == null || popupForm.IsDisposed) popupForm = CreatePopupForm();
            popupForm.ShowPopupForm();
            Popup?.Invoke(this, EventArgs.Empty);
            Properties.RaisePopup(EventArgs.Empty);
        }

        public void ClosePopup() { DoClosePopup(PopupCloseMode.Normal); }
        public void CancelPopup() { DoClosePopup(PopupCloseMode.Cancel); }

        protected virtual void DoClosePopup(PopupCloseMode closeMode)
        {
            if (!IsPopupOpen) return;
            var q = new CancelEventArgs();
            QueryCloseUp?.Invoke(this, q);
            if (q.Cancel) return;
            object value = popupForm.ResultValue;
            popupForm.HidePopupForm();
            var e = new CloseUpEventArgs(value, closeMode != PopupCloseMode.Cancel, closeMode);
            CloseUp?.Invoke(this, e);
            Properties.RaiseCloseUp(e);
            if (e.AcceptValue && closeMode != PopupCloseMode.Cancel) SetEditValueFromInput(e.Value);
            Closed?.Invoke(this, EventArgs.Empty);
        }

        protected internal override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown || button.Kind == ButtonPredefines.Down)
            {
                if (IsPopupOpen) CancelPopup(); else ShowPopup();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)) { ShowPopup(); e.Handled = true; }
            else if (e.KeyCode == Keys.Escape && IsPopupOpen) { CancelPopup(); e.Handled = true; }
        }
    }

    /// <summary>A combo box: the edit value is one of its items, chosen from a popup list.</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        private int lastIndex = -1;
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;

        public override string EditorTypeName { get { return "ComboBoxEdit"; } }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        protected override PopupBaseForm CreatePopupForm() { return new PopupListBoxForm(this); }
        protected override BaseEditViewInfo CreateViewInfo() { return new ComboBoxViewInfo(Properties) { Bounds = ClientRectangle, MaskBoxRect = MaskBox.Bounds }; }

        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }

        public object SelectedItem
        {
            get { int i = SelectedIndex; return i >= 0 ? Properties.Items[i] : null; }
            set { EditValue = value; }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int index = SelectedIndex;
            if (index == lastIndex) return;
            lastIndex = index;
            OnSelectedIndexChanged(EventArgs.Empty);
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke(this, e);
            SelectedValueChanged?.Invoke(this, e);
            Properties.RaiseSelectedIndexChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || e.Alt || IsPopupOpen || Properties.ReadOnly) return;
            if (e.KeyCode == Keys.Down && SelectedIndex < Properties.Items.Count - 1) { SetEditValueFromInput(Properties.Items[SelectedIndex + 1]); e.Handled = true; }
            else if (e.KeyCode == Keys.Up && SelectedIndex > 0) { SetEditValueFromInput(Properties.Items[SelectedIndex - 1]); e.Handled = true; }
        }
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        /// <summary>
        /// The popup list draws only each item's display text, so no item image is shown.
        /// DevExpress's image combo box draws the item's image beside its text.
        /// </summary>
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }
        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }
    }

    public class ColorEdit : PopupBaseEdit
    {
        public override string EditorTypeName { get { return "ColorEdit"; } }
        public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)base.Properties; } }
        public Color Color { get { return EditValue is Color c ? c : Color.Empty; } set { EditValue = value; } }

        /// <summary>
        /// This stub opens a modal system ColorDialog instead of DevExpress's drop-down color
        /// palette, and raises no QueryPopUp, Popup or CloseUp. Only an OK result becomes the edit
        /// value, and it counts as a user modification.
        /// </summary>
        public override void ShowPopup()
        {
            using (var dlg = new ColorDialog { Color = Color })
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK) SetEditValueFromInput(dlg.Color);
        }
    }

    public class DateEdit : PopupBaseEdit
    {
        /// <summary>
        /// The popup here opens the base popup form, which holds no controls. DevExpress's DateEdit
        /// drops down a calendar to pick the date from.
        /// </summary>
        public override string EditorTypeName { get { return "DateEdit"; } }
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
        public DateTime DateTime { get { return EditValue is DateTime d ? d : DateTime.MinValue; } set { EditValue = value; } }
    }

    /// <summary>A number editor whose buttons step the value (Properties.Increment) between MinValue and MaxValue.</summary>
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit()
        {
            Properties.Buttons.Add(new EditorButton(ButtonPredefines.SpinUp));
            Properties.Buttons.Add(new EditorButton(ButtonPredefines.SpinDown));
            EditValue = 0m;
        }

        public override string EditorTypeName { get { return "SpinEdit"; } }
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
        public event EventHandler ValueChanged;

        public decimal Value
        {
            get { try { return EditValue == null || EditValue is string ? 0m : Convert.ToDecimal(EditValue); } catch (FormatException) { return 0m; } }
            set { EditValue = Properties.Limit(value); }
        }

        protected override void OnEditValueChanged() { base.OnEditValueChanged(); ValueChanged?.Invoke(this, EventArgs.Empty); }

        protected internal override void OnClickButton(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.SpinUp) Value += Properties.Increment;
            else if (button.Kind == ButtonPredefines.SpinDown) Value -= Properties.Increment;
            base.OnClickButton(button);
        }
    }

    /// <summary>A time-of-day editor; its value is a DateTime (Time).</summary>
    public class TimeEdit : ButtonEdit
    {
        /// <summary>
        /// No spin buttons are added in this stub, unlike the SpinEdit above. DevExpress's TimeEdit
        /// is a spin editor whose up and down buttons step the time.
        /// </summary>
        public override string EditorTypeName { get { return "TimeEdit"; } }
        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)base.Properties; } }
        public DateTime Time { get { return EditValue is DateTime d ? d : DateTime.MinValue; } set { EditValue = value; } }
    }

    public class LookUpEdit : PopupBaseEdit
    {
        /// <summary>
        /// The popup here opens the empty base popup form. DevExpress's LookUpEdit drops down a
        /// list of its data source's rows to choose the value from.
        /// </summary>
        public override string EditorTypeName { get { return "LookUpEdit"; } }
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }
    }

    /// <summary>An editor whose popup shows a control of the caller's (Properties.PopupControl).</summary>
    public class PopupContainerEdit : PopupBaseEdit
    {
        public override string EditorTypeName { get { return "PopupContainerEdit"; } }
        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }
        protected override PopupBaseForm CreatePopupForm() { return new PopupContainerForm(this); }
    }

    /// <summary>The panel a popup container editor shows in its popup.</summary>
    public class PopupContainerControl : PanelControl
    {
        public PopupContainerEdit OwnerEdit { get; internal set; }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() { MaskBox.Multiline = true; MaskBox.AcceptsReturn = true; MaskBox.ScrollBars = ScrollBars.Vertical; Size = new Size(100, 96); }
        public override string EditorTypeName { get { return "MemoEdit"; } }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
        public string[] Lines { get { return MaskBox.Lines; } set { MaskBox.Lines = value; } }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            MaskBox.ScrollBars = Properties.ScrollBars;
            MaskBox.WordWrap = Properties.WordWrap;
            MaskBox.AcceptsReturn = Properties.AcceptsReturn;
            MaskBox.AcceptsTab = Properties.AcceptsTab;
        }
    }

    /// <summary>A check box editor; its edit value is Properties.ValueChecked or ValueUnchecked.</summary>
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox box = new CheckBox { Dock = DockStyle.Fill, AutoCheck = false };

        public CheckEdit()
        {
            Controls.Add(box);
            box.Click += (s, e) => { if (!Properties.ReadOnly && Properties.Enabled) Toggle(); OnClick(e); };
            box.KeyDown += (s, e) => OnKeyDown(e);
            box.MouseWheel += (s, e) => Properties.RaiseMouseWheel(e);
            EditValue = false;
        }

        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        public override string EditorTypeName { get { return "CheckEdit"; } }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; box.Text = value; } }

        public bool Checked
        {
            get { return Equals(EditValue, Properties.ValueChecked); }
            set { EditValue = value ? Properties.ValueChecked : Properties.ValueUnchecked; }
        }

        public CheckState CheckState
        {
            get { return Checked ? CheckState.Checked : Equals(EditValue, Properties.ValueUnchecked) ? CheckState.Unchecked : CheckState.Indeterminate; }
            set { EditValue = value == CheckState.Checked ? Properties.ValueChecked : value == CheckState.Unchecked ? Properties.ValueUnchecked : Properties.ValueGrayed; }
        }

        /// <summary>Moves to the next check state, as a click does.</summary>
        public void Toggle()
        {
            CheckState next = CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState == CheckState.Unchecked && Properties.AllowGrayed && EditValue != null ? CheckState.Indeterminate : CheckState.Checked;
            object value = next == CheckState.Checked ? Properties.ValueChecked : next == CheckState.Unchecked ? Properties.ValueUnchecked : Properties.ValueGrayed;
            SetEditValueFromInput(value);
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            box.CheckState = CheckState;
            CheckedChanged?.Invoke(this, EventArgs.Empty);
            CheckStateChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseCheckedChanged(EventArgs.Empty);
        }

        protected override void UpdateDisplayText() { box.Text = Properties.Caption; box.CheckState = CheckState; box.Enabled = Properties.Enabled; }
    }

    /// <summary>A group of radio buttons; the edit value is the chosen item's value.</summary>
    public class RadioGroup : BaseEdit
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
        private int lastIndex = -1;

        public RadioGroup() { Controls.Add(panel); Size = new Size(100, 96); }

        public event EventHandler SelectedIndexChanged;
        public override string EditorTypeName { get { return "RadioGroup"; } }
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }

        public int SelectedIndex
        {
            get { return Properties.Items.GetItemIndexByValue(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        public Rectangle GetItemRectangle(int index) { return index >= 0 && index < panel.Controls.Count ? panel.Controls[index].Bounds : Rectangle.Empty; }
        public RadioGroupViewInfo ViewInfo { get { return new RadioGroupViewInfo(this); } }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int index = SelectedIndex;
            if (index == lastIndex) return;
            lastIndex = index;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseSelectedIndexChanged(EventArgs.Empty);
        }

        protected override void UpdateDisplayText()
        {
            if (panel.Controls.Count != Properties.Items.Count)
            {
                panel.Controls.Clear();
                foreach (RadioGroupItem item in Properties.Items)
                {
                    var rb = new RadioButton { Text = item.Description, AutoSize = true, Tag = item, Enabled = item.Enabled };
                    rb.Click += (s, e) => { if (!Properties.ReadOnly) SetEditValueFromInput(((RadioGroupItem)((RadioButton)s).Tag).Value); };
                    panel.Controls.Add(rb);
                }
            }
            int selected = SelectedIndex;
            for (int i = 0; i < panel.Controls.Count; i++) ((RadioButton)panel.Controls[i]).Checked = i == selected;
        }
    }

    /// <summary>A picture editor; its edit value is the image.</summary>
    public class PictureEdit : BaseEdit
    {
        private readonly PictureBox box = new PictureBox { Dock = DockStyle.Fill };
        public PictureEdit() { Controls.Add(box); box.Click += (s, e) => OnClick(e); box.MouseClick += (s, e) => OnMouseClick(e); box.MouseDown += (s, e) => OnMouseDown(e); }
        public override string EditorTypeName { get { return "PictureEdit"; } }
        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }
        public Image Image { get { return EditValue as Image; } set { EditValue = value; } }

        protected override void UpdateDisplayText()
        {
            box.Image = Image;
            switch (Properties.SizeMode)
            {
                case PictureSizeMode.Zoom: case PictureSizeMode.Squeeze: box.SizeMode = PictureBoxSizeMode.Zoom; break;
                case PictureSizeMode.Stretch: case PictureSizeMode.StretchHorizontal: case PictureSizeMode.StretchVertical: box.SizeMode = PictureBoxSizeMode.StretchImage; break;
                default: box.SizeMode = PictureBoxSizeMode.Normal; break;
            }
        }
    }

    /// <summary>A progress bar; its edit value is the position.</summary>
    public class ProgressBarControl : BaseEdit
    {
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Fill };
        public ProgressBarControl() { Controls.Add(bar); EditValue = 0; Size = new Size(100, 18); }
        public override string EditorTypeName { get { return "ProgressBarControl"; } }
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }
        /// <summary>
        /// This flag is only stored in this stub, and no progress is shown on the task bar button.
        /// DevExpress shows progress there when it is true.
        /// </summary>
        public bool ShowProgressInTaskBar { get; set; }
        public int Position { get { return EditValue == null ? 0 : Convert.ToInt32(EditValue); } set { EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); } }
        public void PerformStep() { Position += Properties.Step; }
        public void Increment(int value) { Position += value; }

        protected override void UpdateDisplayText()
        {
            bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
            bar.Maximum = Properties.Maximum;
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Position));
        }
    }

    public class MarqueeProgressBarControl : BaseEdit
    {
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee };
        public MarqueeProgressBarControl() { Controls.Add(bar); Size = new Size(100, 18); bar.MouseDown += (s, e) => OnMouseDown(e); bar.MouseMove += (s, e) => OnMouseMove(e); bar.MouseUp += (s, e) => OnMouseUp(e); }
        public override string EditorTypeName { get { return "MarqueeProgressBarControl"; } }
        public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)base.Properties; } }
        protected override void UpdateDisplayText() { bar.MarqueeAnimationSpeed = Properties.Stopped ? 0 : Properties.MarqueeAnimationSpeed; }
    }

    /// <summary>A track bar; its edit value is the position.</summary>
    public class TrackBarControl : BaseEdit
    {
        protected readonly TrackBar Bar = new TrackBar { Dock = DockStyle.Fill };
        public TrackBarControl() { Controls.Add(Bar); Bar.Scroll += (s, e) => SetEditValueFromInput(BarValue()); EditValue = 0; Size = new Size(100, 45); }
        public override string EditorTypeName { get { return "TrackBarControl"; } }
        public new RepositoryItemTrackBar Properties { get { return (RepositoryItemTrackBar)base.Properties; } }
        public int Value { get { return EditValue is int i ? i : 0; } set { EditValue = value; } }
        protected virtual object BarValue() { return Bar.Value; }

        protected override void UpdateDisplayText()
        {
            Bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum); Bar.Maximum = Properties.Maximum; Bar.TickStyle = Properties.TickStyle; Bar.TickFrequency = Math.Max(1, Properties.TickFrequency);
            Bar.Value = Math.Max(Bar.Minimum, Math.Min(Bar.Maximum, BarPosition()));
        }

        protected virtual int BarPosition() { return Value; }
    }

    /// <summary>A track bar for a range; the bar moves the range's maximum.</summary>
    public class RangeTrackBarControl : TrackBarControl
    {
        public RangeTrackBarControl() { EditValue = new TrackBarRange(0, 0); }
        public override string EditorTypeName { get { return "RangeTrackBarControl"; } }
        public new RepositoryItemRangeTrackBar Properties { get { return (RepositoryItemRangeTrackBar)base.Properties; } }
        public new TrackBarRange Value { get { return EditValue as TrackBarRange ?? new TrackBarRange(); } set { EditValue = value; } }
        /// <summary>
        /// A WinForms TrackBar has one thumb, so in this stub it only moves the range's maximum,
        /// and the minimum follows it down. For example, with a range of 3 to 8, a move to 2 gives
        /// 2 to 2. DevExpress shows a thumb for each end.
        /// </summary>
        protected override object BarValue() { return new TrackBarRange(Math.Min(Value.Minimum, Bar.Value), Bar.Value); }
        protected override int BarPosition() { return Value.Maximum; }
    }

    /// <summary>A label with an appearance.</summary>
    public class LabelControl : Label
    {
        private ToolTipController toolTipController;
        private string toolTip = string.Empty;
        public LabelControl() { AutoSize = true; Appearance.Changed += (s, e) => ApplyAppearance(); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// The flag is only stored in this stub: HTML tags in Text are shown as plain characters.
        /// DevExpress formats them when AllowHtmlString is true.
        /// </summary>
        public bool AllowHtmlString { get; set; }
        public LabelAutoSizeMode AutoSizeMode { get { return AutoSize ? LabelAutoSizeMode.Default : LabelAutoSizeMode.None; } set { AutoSize = value != LabelAutoSizeMode.None && value != LabelAutoSizeMode.Vertical; } }
        /// <summary>
        /// LineLocation and LineVisible are only stored in this stub and no line is drawn.
        /// DevExpress draws a line beside the text when LineVisible is true.
        /// </summary>
        public LineLocation LineLocation { get; set; }
        public bool LineVisible { get; set; }
        public IStyleController StyleController { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public string ToolTip { get { return toolTip; } set { toolTip = value ?? string.Empty; ToolTipHelper.Attach(this, toolTipController); } }
        public ToolTipController ToolTipController { get { return toolTipController; } set { toolTipController = value; ToolTipHelper.Attach(this, value); } }
        private void ApplyAppearance()
        {
            if (Appearance.Options.UseFont) Font = Appearance.Font;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
            HorzAlignment h = Appearance.TextOptions.HAlignment;
            TextAlign = h == HorzAlignment.Center ? ContentAlignment.MiddleCenter : h == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
        }
    }

    /// <summary>A push button.</summary>
    public class SimpleButton : Button
    {
        private ToolTipController toolTipController;
        private string toolTip = string.Empty;
        private ImageLocation imageLocation;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public IStyleController StyleController { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public bool AllowFocus { get { return TabStop; } set { TabStop = value; } }
        public BorderStyles ButtonStyle { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        public string ToolTip { get { return toolTip; } set { toolTip = value ?? string.Empty; ToolTipHelper.Attach(this, toolTipController); } }
        public ToolTipController ToolTipController { get { return toolTipController; } set { toolTipController = value; ToolTipHelper.Attach(this, value); } }

        // The result is kept here rather than in Button, whose click would close a modal form at
        // once under Mono; here, as under .NET, the Click handlers may still keep the form open
        // by setting its DialogResult to None.
        private DialogResult dialogResult;
        public override DialogResult DialogResult { get { return dialogResult; } set { dialogResult = value; } }

        /// <summary>Only kept: a button's layout item keeps its designer's size and cuts a longer text, so Mono's bounds are not held to it.</summary>
        public override Size MinimumSize { get; set; }

        /// <summary>The size its text (and image) needs, as callers that fit buttons to their texts expect, not its current size as a Mono button reports.</summary>
        public override Size GetPreferredSize(Size proposedSize) { Size text = TextRenderer.MeasureText(Text, Font); return new Size(text.Width + 16 + (Image?.Width ?? 0), Math.Max(text.Height, Image?.Height ?? 0) + 8); }

        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            if (dialogResult == DialogResult.None || form == null)
                base.OnClick(e);
            else if (form is XtraForm xtraForm)
                xtraForm.RunButtonClick(dialogResult, () => base.OnClick(e));
            else
            {
                form.DialogResult = dialogResult;
                base.OnClick(e);
            }
        }

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                ImageAlign = value == ImageLocation.MiddleLeft ? ContentAlignment.MiddleLeft : value == ImageLocation.MiddleRight ? ContentAlignment.MiddleRight : value == ImageLocation.TopCenter ? ContentAlignment.TopCenter : ContentAlignment.MiddleCenter;
                TextImageRelation = value == ImageLocation.MiddleLeft ? TextImageRelation.ImageBeforeText : value == ImageLocation.MiddleRight ? TextImageRelation.TextBeforeImage : TextImageRelation.Overlay;
            }
        }
    }

    /// <summary>A button that stays pressed (Checked) until clicked again.</summary>
    public class CheckButton : SimpleButton
    {
        private bool isChecked;
        public event EventHandler CheckedChanged;
        /// <summary>
        /// GroupIndex and AllowAllUnchecked are only stored in this stub. Checking one button
        /// leaves the others with the same group index as they are, while DevExpress unchecks them.
        /// </summary>
        public int GroupIndex { get; set; } = -1;
        public bool AllowAllUnchecked { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set { if (isChecked == value) return; isChecked = value; FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard; CheckedChanged?.Invoke(this, EventArgs.Empty); }
        }

        protected override void OnClick(EventArgs e) { Checked = !Checked; base.OnClick(e); }
    }

    /// <summary>A button with a drop-down part that shows its DropDownControl (a popup menu).</summary>
    public class DropDownButton : SimpleButton
    {
        public object DropDownControl { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public object MenuManager { get; set; }
        public event EventHandler ShowDropDownControl;

        public void ShowDropDown()
        {
            ShowDropDownControl?.Invoke(this, EventArgs.Empty);
            (DropDownControl as DevExpress.XtraBars.PopupMenu)?.ShowPopup(PointToScreen(new Point(0, Height)));
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (DropDownArrowStyle == DropDownArrowStyle.Show) ShowDropDown();
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        /// <summary>
        /// BorderStyle hides the Panel's own property and is only stored in this stub, so no border
        /// is drawn from it. DevExpress's PanelControl draws its border from this value.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
    }

    /// <summary>A group box with a caption.</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public bool AllowHtmlText { get; set; }
        private bool showCaption = true;
        private string caption = string.Empty;
        private readonly AppearanceObject appearance = new AppearanceObject();
        public virtual AppearanceObject Appearance { get { return appearance; } }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public BorderStyles BorderStyle { get; set; }
        /// <summary>
        /// The caption location is only stored in this stub, so the caption stays at the GroupBox's
        /// top. DevExpress can place the caption on any side.
        /// </summary>
        public Locations CaptionLocation { get; set; }
        public bool ShowCaption { get { return showCaption; } set { showCaption = value; base.Text = value ? caption : string.Empty; } }
        public override string Text { get { return caption; } set { caption = value ?? string.Empty; base.Text = showCaption ? caption : string.Empty; } }
    }

    /// <summary>A form with a look and feel.</summary>
    public class XtraForm : Form
    {
        private readonly UserLookAndFeel lookAndFeel;
        private bool allowFormSkin = true;
        public XtraForm() { lookAndFeel = new UserLookAndFeel(this); }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// The border effect is only stored in this stub and no shadow or glow is drawn. DevExpress
        /// applies it to the form's frame.
        /// </summary>
        public FormBorderEffect FormBorderEffect { get; set; }
        public virtual bool AllowFormSkin { get { return allowFormSkin; } set { allowFormSkin = value; } }

        // While a button's Click handlers run, the result they set is held back and applied at
        // the end (see SimpleButton.OnClick); None keeps a modal form open.
        private bool inButtonClick;
        private DialogResult clickResult;

        public new DialogResult DialogResult
        {
            get { return inButtonClick ? clickResult : base.DialogResult; }
            set { if (inButtonClick) clickResult = value; else base.DialogResult = value; }
        }

        internal void RunButtonClick(DialogResult result, Action click)
        {
            bool outer = !inButtonClick;
            inButtonClick = true;
            clickResult = result;
            try { click(); }
            finally { if (outer) inButtonClick = false; }
            if (outer && clickResult != DialogResult.None)
                base.DialogResult = clickResult;
        }
    }

    /// <summary>A user control with a look and feel.</summary>
    public class XtraUserControl : UserControl
    {
        private readonly ContainerUserLookAndFeel lookAndFeel;
        public XtraUserControl() { lookAndFeel = new ContainerUserLookAndFeel(this); }
        public virtual ContainerUserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>A list box.</summary>
    public class ListBoxControl : ListBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public IStyleController StyleController { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public ToolTipController ToolTipController { get; set; }
        /// <summary>
        /// Hot tracking is only stored in this stub, and the item under the mouse is not
        /// highlighted as it is in DevExpress.
        /// </summary>
        public bool HotTrackItems { get; set; }
        /// <summary>The border kind; no border maps to none, every other kind to a single line.</summary>
        public new BorderStyles BorderStyle { get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; } set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; } }
    }

    public class CheckedListBoxControl : CheckedListBox
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public IStyleController StyleController { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public ToolTipController ToolTipController { get; set; }
    }

    public class SplitGroupPanelCollapsingEventArgs : CancelEventArgs
    {
        public SplitGroupPanelCollapsingEventArgs(SplitterPanel panel) { Panel = panel; }
        public SplitterPanel Panel { get; private set; }
    }

    public delegate void SplitGroupPanelCollapsingEventHandler(object sender, SplitGroupPanelCollapsingEventArgs e);

    /// <summary>Two panels with a splitter between them.</summary>
    /// <summary>A side of a split container (placed inside the WinForms panel); MinSize is the container's minimum size for that side.</summary>
    public class SplitGroupPanel : Panel
    {
        private readonly SplitContainer owner;
        private readonly bool first;
        private int minSize = 25;
        internal SplitGroupPanel(SplitContainer owner, bool first) { this.owner = owner; this.first = first; Dock = DockStyle.Fill; }
        public int MinSize
        {
            get { return minSize; }
            set
            {
                minSize = value;
                int other = first ? owner.Panel2MinSize : owner.Panel1MinSize;
                int size = owner.Orientation == Orientation.Vertical ? owner.Width : owner.Height;
                if (value + other + owner.SplitterWidth <= size) { if (first) owner.Panel1MinSize = value; else owner.Panel2MinSize = value; }
            }
        }
    }

    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        // Mono's SplitContainer does not implement it; the designer code calls it on every container.
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        private readonly SplitGroupPanel panel1, panel2;
        public SplitContainerControl()
        {
            base.Panel1.Controls.Add(panel1 = new SplitGroupPanel(this, true));
            base.Panel2.Controls.Add(panel2 = new SplitGroupPanel(this, false));
        }
        public new SplitGroupPanel Panel1 { get { return panel1; } }
        public new SplitGroupPanel Panel2 { get { return panel2; } }
        /// <summary>The border kind; a simple or 3D one draws the container's fixed single border.</summary>
        public new BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; } }
        private BorderStyles borderStyle;
        private SplitPanelVisibility visibility;
        private SplitCollapsePanel collapsePanel;
        public event SplitGroupPanelCollapsingEventHandler SplitGroupPanelCollapsing;
        public event EventHandler SplitGroupPanelCollapsed;

        public bool Horizontal { get { return Orientation == Orientation.Vertical; } set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; } }
        public int SplitterPosition { get { return SplitterDistance; } set { if (value > 0) SplitterDistance = value; } }
        public new SplitFixedPanel FixedPanel { get { return (SplitFixedPanel)(int)base.FixedPanel; } set { base.FixedPanel = (FixedPanel)(int)value; } }
        // A Collapsed set before CollapsePanel (the designer's order) takes effect once the panel is known.
        private bool collapsedPending;
        public SplitCollapsePanel CollapsePanel { get { return collapsePanel; } set { collapsePanel = value; if (collapsedPending) { collapsedPending = false; Collapsed = true; } } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);

        public bool Collapsed
        {
            get { return collapsePanel == SplitCollapsePanel.Panel1 ? Panel1Collapsed : collapsePanel == SplitCollapsePanel.Panel2 && Panel2Collapsed; }
            set
            {
                SplitterPanel panel = collapsePanel == SplitCollapsePanel.Panel1 ? base.Panel1 : collapsePanel == SplitCollapsePanel.Panel2 ? base.Panel2 : null;
                if (panel == null) { collapsedPending = value; return; }
                var e = new SplitGroupPanelCollapsingEventArgs(panel);
                SplitGroupPanelCollapsing?.Invoke(this, e);
                if (e.Cancel) return;
                if (panel == base.Panel1) Panel1Collapsed = value; else Panel2Collapsed = value;
                SplitGroupPanelCollapsed?.Invoke(this, EventArgs.Empty);
            }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                Panel2Collapsed = value == SplitPanelVisibility.Panel1;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The borderless form an editor opens below itself.</summary>
    public class PopupBaseForm : Form
    {
        public PopupBaseForm(PopupBaseEdit ownerEdit)
        {
            OwnerEdit = ownerEdit;
            FormBorderStyle = FormBorderStyle.None; ShowInTaskbar = false; StartPosition = FormStartPosition.Manual; TopMost = true; KeyPreview = true;
            Deactivate += (s, e) => { if (Visible && OwnerEdit.Properties.CloseOnOuterMouseClick) OwnerEdit.CancelPopup(); };
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) OwnerEdit.CancelPopup(); else if (e.KeyCode == Keys.Enter) OwnerEdit.ClosePopup(); };
        }

        public PopupBaseEdit OwnerEdit { get; private set; }
        public virtual object ResultValue { get { return OwnerEdit.EditValue; } }
        protected virtual Size CalcFormSize() { return new Size(Math.Max(OwnerEdit.Width, OwnerEdit.Properties.PopupFormSize.Width), Math.Max(100, OwnerEdit.Properties.PopupFormSize.Height)); }

        public virtual void ShowPopupForm()
        {
            Size = CalcFormSize();
            Location = OwnerEdit.PointToScreen(new Point(0, OwnerEdit.Height));
            Show(OwnerEdit.FindForm());
        }

        public virtual void HidePopupForm() { Hide(); }
    }

    /// <summary>Measures the items of a popup list.</summary>
    public class PopupListFormHelper
    {
        public PopupListFormHelper(PopupListBox listBox) { ListBox = listBox; }
        public PopupListBox ListBox { get; private set; }

        public virtual int CalcComboItemWidth(DevExpress.Utils.Drawing.GraphicsInfo gInfo, object item, int recommendedWidth)
        {
            string text = ListBox.OwnerEdit.Properties.GetDisplayText(item);
            return Math.Max(recommendedWidth, TextRenderer.MeasureText(text ?? string.Empty, ListBox.Font).Width + 8);
        }
    }

    /// <summary>The list of a combo box's popup; its items draw through RaiseCustomDraw.</summary>
    public class PopupListBox : ListBoxControl
    {
        public PopupListBox(PopupListBoxForm ownerForm)
        {
            OwnerForm = ownerForm;
            Dock = DockStyle.Fill; IntegralHeight = false; DrawMode = DrawMode.OwnerDrawFixed; ((ListBox)this).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public PopupListBoxForm OwnerForm { get; private set; }
        public ComboBoxEdit OwnerEdit { get { return OwnerForm.OwnerEdit; } }

        protected virtual bool RaiseCustomDraw(ListBoxDrawItemEventArgs e)
        {
            OwnerEdit.Properties.RaiseDrawItem(e);
            return e.Handled;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count) return;
            bool selected = (e.State & DrawItemState.Selected) != 0;
            var appearance = new AppearanceObject { Font = e.Font, ForeColor = selected ? SystemColors.HighlightText : ForeColor, BackColor = selected ? SystemColors.Highlight : BackColor };
            var args = new ListBoxDrawItemEventArgs(e.Graphics, appearance, e.Bounds, Items[e.Index], e.Index, selected ? DrawItemState.Selected : DrawItemState.None);
            if (RaiseCustomDraw(args)) return;
            using (var b = new SolidBrush(appearance.BackColor)) e.Graphics.FillRectangle(b, e.Bounds);
            TextRenderer.DrawText(e.Graphics, OwnerEdit.Properties.GetDisplayText(Items[e.Index]), e.Font, e.Bounds, appearance.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (IndexFromPoint(e.Location) >= 0) OwnerEdit.ClosePopup();
        }
    }

    /// <summary>The popup of a combo box: a list of its items.</summary>
    public class PopupListBoxForm : PopupBaseForm
    {
        public PopupListBoxForm(ComboBoxEdit ownerEdit) : base(ownerEdit)
        {
            ListBox = CreateListBox();
            Controls.Add(ListBox);
        }

        public new ComboBoxEdit OwnerEdit { get { return (ComboBoxEdit)base.OwnerEdit; } }
        public PopupListBox ListBox { get; private set; }
        public override object ResultValue { get { return ListBox.SelectedIndex >= 0 ? ListBox.SelectedItem : OwnerEdit.EditValue; } }
        protected virtual PopupListBox CreateListBox() { return new PopupListBox(this); }
        protected virtual PopupListFormHelper CreatePopupListFormHelper() { return new PopupListFormHelper(ListBox); }

        public override void ShowPopupForm()
        {
            ListBox.Items.Clear();
            foreach (object item in OwnerEdit.Properties.Items) ListBox.Items.Add(item);
            ListBox.SelectedIndex = OwnerEdit.SelectedIndex;
            base.ShowPopupForm();
        }

        protected override Size CalcFormSize()
        {
            PopupListFormHelper helper = CreatePopupListFormHelper();
            int width = OwnerEdit.Width;
            foreach (object item in OwnerEdit.Properties.Items) width = Math.Max(width, helper.CalcComboItemWidth(DevExpress.Utils.Drawing.GraphicsInfo.Default, item, OwnerEdit.Width));
            int rows = Math.Max(1, Math.Min(OwnerEdit.Properties.DropDownRows, OwnerEdit.Properties.Items.Count));
            return new Size(width, rows * ListBox.ItemHeight + 4);
        }
    }

    /// <summary>The popup of a popup container editor: it hosts Properties.PopupControl.</summary>
    public class PopupContainerForm : PopupBaseForm
    {
        public PopupContainerForm(PopupContainerEdit ownerEdit) : base(ownerEdit) { }
        public new PopupContainerEdit OwnerEdit { get { return (PopupContainerEdit)base.OwnerEdit; } }

        public override void ShowPopupForm()
        {
            PopupContainerControl control = OwnerEdit.Properties.PopupControl;
            if (control != null && control.Parent != this) { control.OwnerEdit = OwnerEdit; control.Dock = DockStyle.Fill; control.Visible = true; Controls.Add(control); }
            base.ShowPopupForm();
        }

        protected override Size CalcFormSize()
        {
            PopupContainerControl control = OwnerEdit.Properties.PopupControl;
            return control != null ? new Size(Math.Max(OwnerEdit.Width, control.Width), control.Height) : base.CalcFormSize();
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>Sizes and looks of an editor, as the project reads them.</summary>
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item) { Item = item; PaintAppearance = new AppearanceObject(); PaintAppearance.Assign(item.Appearance); }
        public RepositoryItem Item { get; private set; }
        public RepositoryItem Owner { get { return Item; } }
        public UserLookAndFeel LookAndFeel { get { return Item.LookAndFeel.ActiveLookAndFeel; } }
        public Rectangle Bounds { get; set; }
        /// <summary>
        /// In this stub, ContentRect, EditValue and DisplayText are only stored. The editors'
        /// CreateViewInfo fills only Bounds (and MaskBoxRect), so ContentRect stays empty, while
        /// DevExpress calculates these from the editor's layout.
        /// </summary>
        public Rectangle ContentRect { get; set; }
        public AppearanceObject PaintAppearance { get; private set; }
        public object EditValue { get; set; }
        public string DisplayText { get; set; }
        public bool IsPrinting { get; set; }
    }

    public class TextEditViewInfo : BaseEditViewInfo
    {
        public TextEditViewInfo(RepositoryItem item) : base(item) { }
        public new RepositoryItemTextEdit Item { get { return (RepositoryItemTextEdit)base.Item; } }
        public Rectangle MaskBoxRect { get; set; }
    }

    public class ButtonEditViewInfo : TextEditViewInfo
    {
        public ButtonEditViewInfo(RepositoryItem item) : base(item) { }
        public EditorButtonObjectCollection RightButtons { get { var list = new EditorButtonObjectCollection(); list.AddRange(((RepositoryItemButtonEdit)base.Item).Buttons.Cast<EditorButton>().Where(b => !b.IsLeft)); return list; } }
        public List<EditorButton> LeftButtons { get { return ((RepositoryItemButtonEdit)base.Item).Buttons.Cast<EditorButton>().Where(b => b.IsLeft).ToList(); } }
    }

    /// <summary>
    /// Buttons of one side of an editor; Width is their total width (13 pixels for a button
    /// without its own width).
    /// </summary>
    public class EditorButtonObjectCollection : List<EditorButton>
    {
        public int Width { get { return this.Where(b => b.Visible).Sum(b => b.Width > 0 ? b.Width : 13); } }
    }

    public class RadioGroupViewInfo : BaseEditViewInfo
    {
        private readonly RadioGroup owner;
        public RadioGroupViewInfo(RadioGroup owner) : base(owner.Properties) { this.owner = owner; }
        public int GetItemIndexByPoint(Point point) { for (int i = 0; i < owner.Properties.Items.Count; i++) if (owner.GetItemRectangle(i).Contains(point)) return i; return -1; }
    }

    public class ComboBoxViewInfo : ButtonEditViewInfo
    {
        public ComboBoxViewInfo(RepositoryItem item) : base(item) { }
    }

    public class TrackBarHelper
    {
        public int ContentWidth { get; set; }
        public int ContentHeight { get; set; }
        public int ContentY { get; set; }
        public int ClientY { get; set; }
    }

    /// <summary>Track bar sizes; the stand-in draws no track bar of its own, so these only keep values.</summary>
    public class TrackBarViewInfo : BaseEditViewInfo
    {
        public TrackBarViewInfo(RepositoryItem item) : base(item) { }
        public TickStyle TickStyle { get { return (Item as RepositoryItemTrackBar)?.TickStyle ?? TickStyle.BottomRight; } }
        public Rectangle ThumbBounds { get; set; }
        public Rectangle TrackLineRect { get; set; }
        public TrackBarHelper TrackBarHelper { get; } = new TrackBarHelper();
        public virtual DevExpress.XtraEditors.Drawing.TrackBarObjectPainter GetTrackPainter() { return new DevExpress.XtraEditors.Drawing.TrackBarObjectPainter(); }
    }

    public class TrackBarInfoCalculator
    {
        public TrackBarInfoCalculator(TrackBarViewInfo viewInfo, DevExpress.XtraEditors.Drawing.TrackBarObjectPainter painter) { ViewInfo = viewInfo; Painter = painter; }
        public TrackBarViewInfo ViewInfo { get; private set; }
        public DevExpress.XtraEditors.Drawing.TrackBarObjectPainter Painter { get; private set; }
        protected virtual Rectangle CalcTrackLineRect() { return ViewInfo.TrackLineRect; }
        protected virtual int GetThumbY() { return ViewInfo.ThumbBounds.Y; }
        protected int DistanceFromLeftToThumb { get { return 0; } }
        protected int RealTrackLineHeight { get { return 4; } }
        protected int RealDistanceFromTopToThumb { get { return 0; } }
        protected int ThumbUpperPartHeight { get { return RealThumbHeight / 2; } }
        protected int RealThumbHeight { get { return ViewInfo.ThumbBounds.Height; } }
        protected int ActualClientHeight { get { return ViewInfo.Bounds.Height; } }
        protected int ActualContentBottom { get { return ViewInfo.ContentRect.Bottom; } }
        protected int ApplyAlignment(int y, TrackBarHelper helper) { return y; }
    }

    public class TrackBarSkinInfoCalculator : TrackBarInfoCalculator
    {
        public TrackBarSkinInfoCalculator(TrackBarViewInfo viewInfo, DevExpress.XtraEditors.Drawing.SkinTrackBarObjectPainter painter) : base(viewInfo, painter) { }
        public virtual DevExpress.Skins.SkinElementInfo GetThumbElementInfo() { return new DevExpress.Skins.SkinElementInfo(DevExpress.Skins.EditorsSkins.GetSkin(ViewInfo.LookAndFeel)[DevExpress.Skins.EditorsSkins.SkinTrackBarThumb], Rectangle.Empty); }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class BaseEditPainter : DevExpress.Utils.Drawing.ObjectPainter { }
    public class TextEditPainter : BaseEditPainter { }

    public class ControlGraphicsInfoArgs : DevExpress.Utils.Drawing.ObjectInfoArgs
    {
        public ControlGraphicsInfoArgs(BaseEditViewInfo viewInfo, DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds) : base(cache) { ViewInfo = viewInfo; Bounds = bounds; }
        public BaseEditViewInfo ViewInfo { get; private set; }
    }

    public class ButtonEditPainter : TextEditPainter
    {
        protected virtual void DrawContent(ControlGraphicsInfoArgs info) { DrawText(info); }
        /// <summary>
        /// DrawText has an empty body in this stub, so DrawContent paints nothing. DevExpress's
        /// button editor painter draws the editor's text here.
        /// </summary>
        protected virtual void DrawText(ControlGraphicsInfoArgs info) { }
    }

    public class TrackBarObjectInfoArgs : DevExpress.Utils.Drawing.ObjectInfoArgs
    {
        public TrackBarObjectInfoArgs(DevExpress.Utils.Drawing.GraphicsCache cache, TrackBarViewInfo viewInfo) : base(cache) { ViewInfo = viewInfo; }
        public TrackBarViewInfo ViewInfo { get; private set; }
    }

    public class TrackBarObjectPainter : DevExpress.Utils.Drawing.ObjectPainter
    {
        protected virtual TrackBarInfoCalculator GetCalculator(TrackBarViewInfo viewInfo) { return new TrackBarInfoCalculator(viewInfo, this); }
    }

    public class Office2003TrackBarObjectPainter : TrackBarObjectPainter { }
    public class WindowsXPTrackBarObjectPainter : TrackBarObjectPainter { }

    public class SkinTrackBarObjectPainter : TrackBarObjectPainter
    {
        public SkinTrackBarObjectPainter(DevExpress.Skins.ISkinProvider provider) { Provider = provider; }
        public DevExpress.Skins.ISkinProvider Provider { get; private set; }
        /// <summary>
        /// In this stub the thumb is neither painted nor turned: DrawSkinThumb does nothing,
        /// GetRotateAngle always gives 0 and the vertical thumb rectangle comes back unchanged.
        /// DevExpress's skin painter draws the thumb and rotates it for a vertical track bar.
        /// </summary>
        protected virtual void DrawSkinThumb(TrackBarObjectInfoArgs e) { }
        protected override TrackBarInfoCalculator GetCalculator(TrackBarViewInfo viewInfo) { return new TrackBarSkinInfoCalculator(viewInfo, this); }
        protected DevExpress.Skins.SkinElement GetTrackThumb(TrackBarViewInfo viewInfo) { return DevExpress.Skins.EditorsSkins.GetSkin(Provider)[DevExpress.Skins.EditorsSkins.SkinTrackBarThumb]; }
        protected Rectangle GetVerticalThumbRectangle(TrackBarViewInfo viewInfo, Rectangle rect) { return rect; }
        protected void UpdateSkinThumbState(DevExpress.Skins.SkinElementInfo info, TrackBarObjectInfoArgs e) { info.State = e.State; }
        protected int GetRotateAngle(TrackBarViewInfo viewInfo) { return 0; }
    }
}

namespace DevExpress.XtraEditors.Container
{
    public class UpdateEditorInfoArgs
    {
        public UpdateEditorInfoArgs(bool makeReadOnly, Rectangle bounds, AppearanceObject appearance, object editValue, UserLookAndFeel lookAndFeel)
        {
            MakeReadOnly = makeReadOnly; Bounds = bounds; Appearance = appearance; EditValue = editValue; LookAndFeel = lookAndFeel;
        }

        public bool MakeReadOnly { get; set; }
        public Rectangle Bounds { get; set; }
        public AppearanceObject Appearance { get; set; }
        public object EditValue { get; set; }
        public UserLookAndFeel LookAndFeel { get; set; }
    }
}

namespace DevExpress.XtraEditors.Customization
{
    /// <summary>The list of hidden columns in a customization form.</summary>
    public class CustomizationListBoxBase : ListBox
    {
        public CustomizationListBoxBase() { }
    }
}
