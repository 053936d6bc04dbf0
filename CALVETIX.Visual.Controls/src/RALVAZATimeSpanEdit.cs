/*
 * Provides a DevExpress text editor that holds a time span as a double number of seconds, plus the
 * repository item that carries its settings and conversions. Typed text goes through the
 * repository item's ParseEditValue handler, which turns it into a double via StringToTimespan. The
 * FormatEditValue handler turns it back into display text via TimeSpanToString. The editor's
 * validation methods use the same ConvertObject2TimeSpan and error text to reject unparseable
 * input, and Value reads and writes the double directly. An old value recorded by the Value setter
 * is kept until a modified validation clears it, and both static constructors call
 * RegisterTimeSpanEdit to add the editor to DevExpress's registration list.
 */
using CALVETIX.Visual.Types;
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Accessibility;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Class for enter time span in Seconds based on TextEdit Control.
    /// </summary>
    public class RALVAZATimeSpanEdit : TextEdit, ISkinAdaption, IToolTipController, IToolTipConfig
    {
        /// <summary>
        /// Holds the first value passed to the Value setter since the last modified validation;
        /// OldEditValue prefers it over the base old value while _oldValueSet is true.
        /// </summary>
        double? _oldValue;
        bool _oldValueSet = false;

        /// <summary>
        /// Static constructor of class.
        /// Registers inside DevExpress.XtraEditors.Registrator.EditorRegistrationInfo
        /// </summary>
        static RALVAZATimeSpanEdit()
        {
            // Touching the repository item type also runs its static constructor, which calls the
            // same registration.
            RALVAZARepositoryItemTimeSpanEdit.RegisterTimeSpanEdit();
        }

        ToolTipDelay _toolTipPopupSpeed = ToolTipDelay.Normal;

        /// <summary>
        /// Empty constructor of class.
        /// </summary>
        public RALVAZATimeSpanEdit()
            : base()
        {
            // These go to the repository item through Properties, so the control's defaults match
            // the item's own constructor defaults.
            AllowEmptyEntry = true;
            AllowNegativeTimeSpan = false;
        }

        /// <summary>
        /// Is called when the skin is changed in the ShellForm
        /// 
        /// </summary>
        /// <param name="currentSkin"></param>
        public void AdaptToSkin(DevExpress.Skins.Skin currentSkin)
        {
            // Only the read-only text color follows the skin, using the skin's translation of
            // GrayText.
            Properties.AppearanceReadOnly.ForeColor = currentSkin.TranslateColor(System.Drawing.SystemColors.GrayText);
        }

        /// <summary>
        /// Inits the ToolTip controller
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            // A delay is pushed to a controller only in the ToolTipDelay setter, so this method
            // does not send a delay stored earlier.
            ToolTipController = controller;
        }

        /// <summary>
        /// Sets/gets ToolTip speed for this control.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(ToolTipDelay.Normal)]
        public ToolTipDelay ToolTipDelay
        {
            get { return _toolTipPopupSpeed; }
            set
            {
                _toolTipPopupSpeed = value;
                // The delay is stored even when no controller is set. A set controller must be a
                // IPEToolTipController for the cast.
                if (ToolTipController != null)
                    ((IPEToolTipController)ToolTipController).ToolTipDelay = value;
            }
        }

        /// <summary>
        /// validate edit value
        /// </summary>
        /// <param name="e">event args if the validation failed. Set the cancel property to true to cancel</param>
        protected override void OnValidating(CancelEventArgs e)
        {
            // Clears an error from an earlier attempt, so a value that now parses shows no error.
            ErrorText = string.Empty;

            // Only string edit values are checked here; a non-string edit value, such as a double,
            // goes straight to the base validation.
            string text = EditValue as string;
            if (text != null)
			{
                // An empty string with AllowEmptyEntry returns before base.OnValidating, so the
                // base validation does not run for it.
                if (string.IsNullOrEmpty(text) && AllowEmptyEntry)
                    return;

				// Conversion fails for text such as a minutes part above 59, a unit without a
				// number, or a leading minus when AllowNegativeTimeSpan is false.
				double? val = Properties.ConvertObject2TimeSpan(text);
                if (!val.HasValue)
                {
                    // Cancelling keeps the user in the editor and shows the resource error text.
                    e.Cancel = true;
                    ErrorText = Properties.GetErrorText();
                    return;
                }
            }
            base.OnValidating(e);
            // When the base validation cancels, the typed text is written back as the edit value.
            if (e.Cancel && (text != null))
                EditValue = text;
        }

        /// <summary>
        /// due to problems with the default behaviour raise the modified event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidated(EventArgs e)
        {
            // Unmodified edits raise neither Validated nor EditValueChanged here.
            if (IsModified)
            {
                base.OnValidated(e); //raise event
                // EditValueChanged is raised after Validated, once per modified validation.
                OnEditValueChanged();
                // Clearing the flag lets the next Value assignment record a fresh old value.
                _oldValueSet = false;
            }
        }

        /// <summary>
        /// return the type of the edit
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override string EditorTypeName
        {
            get
            {
                // Matches the name used in RegisterTimeSpanEdit, which links this control to its
                // repository item.
                return RALVAZARepositoryItemTimeSpanEdit.TimeSpanEditName;
            }
        }

        /// <summary>
        /// access the EditValue of the TextEdit raw, without formatting etc...
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override object EditValue
        {
            get
            {
                return base.EditValue;
            }
            set
            {
                base.EditValue = value;
            }
        }

        /// <summary>
        /// Returns the old edit value of the text edit in the default format. Use the OldEditValue with the correct cast for getting the raw value. e.g. val = (double)te.OldEditValue;
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override object OldEditValue
        {
            get
            {
                // A string base old value is returned as is while no value was recorded; otherwise
                // the recorded value, or a non-string base old value, is formatted as unit text,
                // e.g. 90.0 becomes "1 min 30 s".
                if (!_oldValueSet && (base.OldEditValue is string))
                    return base.OldEditValue;
                else
                    return Properties.ValueToString(((_oldValueSet) ? _oldValue : base.OldEditValue));
            }
        }

        /// <summary>
        /// the choosen properties for the edit control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RALVAZARepositoryItemTimeSpanEdit Properties
        {
            get
            {
                // Gives null if the base properties are some other repository item type.
                return base.Properties as RALVAZARepositoryItemTimeSpanEdit;
            }
        }

        /// <summary>
        /// If true, the edit editor is read only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Gets or sets a value specifying whether the editor's value can be changed by end users.")]
        public bool ReadOnly
        {
            get { return base.Properties.ReadOnly; }
            set { base.Properties.ReadOnly = value; }
        }

        /// <summary>
        /// If true, the Validating Event will raised, if the user press enter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Gets or sets whether to invoke the Validating event when pressing the ENTER key.")]
        public virtual bool ValidateOnEnterKey
        {
            get { return base.Properties.ValidateOnEnterKey; }
            set { base.Properties.ValidateOnEnterKey = value; }
        }

        /// <summary>
        /// If true, empty entry is allowed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Gets or sets whether an empty entry is allowed.")]
        [RefreshProperties(RefreshProperties.All)]
        public bool AllowEmptyEntry
        {
            // Stored on the repository item, so Assign copies it together with the other item
            // settings.
            get { return Properties.AllowEmptyEntry; }
            set { Properties.AllowEmptyEntry = value; }
        }

        /// <summary>
        /// If true, negative time span is allowed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Gets or sets whether a negative time span value is allowed.")]
        [RefreshProperties(RefreshProperties.All)]
        public bool AllowNegativeTimeSpan
        {
            get { return Properties.AllowNegativeTimeSpan; }
            set { Properties.AllowNegativeTimeSpan = value; }
        }

        /// <summary>
        /// Hides text, can only use the value property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        [DefaultValue("")]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// Get/Set the value in seconds
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        [Category("Appearance"), DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Returns or sets the timespan in seconds.")]
        public double Value
        {
            get
            {
				// Empty or unparseable text reads as 0, so 0 does not tell an empty entry from
				// zero seconds; a non-string edit value must be a boxed double.
				return Properties.ConvertObject2TimeSpan(EditValue).GetValueOrDefault();
            }
            set
            {
                try
                {
                    // A numeric assignment needs no parsing, so any shown error is cleared.
                    ErrorText = string.Empty;
                    // EndUpdate runs in finally, also when conversion of the current edit value
                    // throws.
                    BeginUpdate();
                    // The edit value is replaced only when it differs, e.g. assigning 90 while the
                    // text "1 min 30 s" is held leaves it untouched.
                    if (Properties.ConvertObject2TimeSpan(EditValue) != value)
                        EditValue = value;
                    // Only the first assignment after the flag was cleared is recorded as the old
                    // value.
                    SetOldValue(value);
                }
                finally
                {
                    EndUpdate();
                }
            }
        }
        private void SetOldValue(double? value)
        {
            // Later calls keep the recorded value until OnValidated resets _oldValueSet.
            if (!_oldValueSet)
            {
                _oldValue = value;
                _oldValueSet = true;
            }
        }
    }

    /// <summary>
    /// TimeSpanEdit Repository Item class (which can be used in DevExpress GridView cells)
    /// </summary>
    [UserRepositoryItem("RegisterTimeSpanEdit")]
    public class RALVAZARepositoryItemTimeSpanEdit : RepositoryItemTextEdit
    {
        /// <summary>
        /// name of this repository item
        /// </summary>
        public const string TimeSpanEditName = "RALVAZATimeSpanEdit";

        /// <summary>
        /// Static constructor of class.
        /// Registers inside DevExpress.XtraEditors.Registrator.EditorRegistrationInfo
        /// </summary>
        static RALVAZARepositoryItemTimeSpanEdit()
        {
            // Runs registration when the item type is first used, e.g. by a grid or the control's
            // static constructor.
            RegisterTimeSpanEdit();
        }

        /// <summary>
        /// Empty constructor of class.
        /// Initializes a new instance of the RALVAZARepositoryItemTimeSpanEdit class.
        /// </summary>
        public RALVAZARepositoryItemTimeSpanEdit()
            : base()
        {
            // These match the DefaultValue attributes of the two properties.
            AllowEmptyEntry = true;
            AllowNegativeTimeSpan = false;
            // Every instance hooks its own parse and format handlers, which carry all
            // text-to-seconds conversion for the editor.
            ParseEditValue += new ConvertEditValueEventHandler(RepositoryItemTimeSpanEditParseEditValue);
            FormatEditValue += new ConvertEditValueEventHandler(RepositoryItemTimeSpanEditFormatEditValue);
        }

        /// <summary>
        /// return the editor type name
        /// </summary>
        public override string EditorTypeName
        {
            get { return TimeSpanEditName; }
        }

        /// <summary>
        /// Static method for registering in DevExpress.XtraEditors.Registrator.EditorRegistrationInfo
        /// </summary>
        public static void RegisterTimeSpanEdit()
        {
            // Each call adds an EditorClassInfo entry linking the name returned by both
            // EditorTypeName properties to the control, view info, painter and accessibility
            // types.
            EditorRegistrationInfo.Default.Editors.Add(
                new EditorClassInfo(
                    TimeSpanEditName, // name of this editor
                    typeof(RALVAZATimeSpanEdit), // control type
                    typeof(RALVAZARepositoryItemTimeSpanEdit), // class type, required to inherit from this class without data exception
                    typeof(TextEditViewInfo), // without calculates the Rectangle for the control e.g. edit box
                    new TextEditPainter(), // for drawing this editor, with content
                    true, // for Designer Editor, useful if Control is build with Toolstrip...
                    null, // Image for Designer Editor Toolbox
                    typeof(TextEditAccessible)));
        }

        /// <summary>
        /// assigns the properties and invokes the event.
        /// </summary>
        /// <param name="item">The item.</param>
        public override void Assign(RepositoryItem item)
        {
            // EndUpdate runs in finally, also when the source is not a time span item and the
            // method returns early.
            BeginUpdate();
            try
            {
                base.Assign(item);
                RALVAZARepositoryItemTimeSpanEdit source = item as RALVAZARepositoryItemTimeSpanEdit;
                // Other item types get only the base assignment; the two flags keep their current
                // values.
                if (source == null)
                    return;
                AllowEmptyEntry = source.AllowEmptyEntry;
                AllowNegativeTimeSpan = source.AllowNegativeTimeSpan;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// If true, empty entry is allowed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Behavior")]
        [Description("Gets or sets whether an empty entry is allowed.")]
        [RefreshProperties(RefreshProperties.All)]
        public bool AllowEmptyEntry { get; set; }

        /// <summary>
        /// If true, negative time span is allowed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Behavior")]
        [Description("Gets or sets whether a negative time span value is allowed.")]
        [RefreshProperties(RefreshProperties.All)]
        public bool AllowNegativeTimeSpan { get; set; }

        /// <summary>
        /// Formats the edit value based on the DefaultDateTimeSpanFormat.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ConvertEditValueEventArgs"/> instance containing the event data.</param>
        void RepositoryItemTimeSpanEditFormatEditValue(object sender, ConvertEditValueEventArgs e)
        {
            // At design time the value is shown without conversion.
            if (IsDesignMode)
                return;
            // Null shows as empty text.
            if (e.Value == null)
            {
                e.Value = string.Empty;
                return;
            }
            string str = e.Value as string;
            // Strings, such as text that failed to parse, are shown unchanged; numbers are
            // formatted, e.g. 3723.5 as "1 h 2 min 3 s 500 ms".
            e.Value = str ?? ValueToString(e.Value);
        }

        /// <summary>
        /// Raises the <see cref="E:ParseEditValue"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ConvertEditValueEventArgs"/> instance containing the event data.</param>
        void RepositoryItemTimeSpanEditParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            // Events from other senders are left unhandled here.
            RALVAZATimeSpanEdit teSender = sender as RALVAZATimeSpanEdit;
            if (teSender == null)
                return;
            // Null stays null and is marked handled.
            if (e.Value == null)
            {
                e.Handled = true;
                return;
            }

            if (!(e.Value is string))
            {
                // Any non-string value must be a boxed double for this cast.
                e.Value = (double)e.Value;
                e.Handled = true;
                return;
            }

            var strVal = (string)e.Value;
            var val = ConvertObject2TimeSpan(strVal);
            if (val != null)
            {
                // The parsed seconds replace the text unless the edit value already equals them
                // while an error is shown; in that case the string stays.
                if (!object.Equals(teSender.EditValue, val) || String.IsNullOrEmpty(teSender.ErrorText))
                    e.Value = val;
            }
            else
            {
                // Blank text is an error only when AllowEmptyEntry is false; any other unparseable
                // text sets the error, and e.Value stays the string.
                if (!string.IsNullOrEmpty(strVal.Trim()) || !this.AllowEmptyEntry)
                    teSender.ErrorText = GetErrorText();
            }
            // Every path that reaches here marks the event handled, so e.Value as left above is
            // the parse result.
            e.Handled = true;
        }

        internal string GetErrorText()
        {
            return CALVETIX.Visual.Controls.Properties.Resources.ERROR_INVALID_TIME_SPAN;
        }

        internal double? ConvertObject2TimeSpan(object val)
        {
            // Null, an empty string or unparseable text give null; a non-string value is unboxed
            // as a double.
            if (val == null)
                return null;
			double ret;
            string text = val as string;
            if (text != null)
            {
                if (string.IsNullOrEmpty(text))
                    return null;
                if (!StringToTimespan(text, out ret))
                    return null;
            }
            else
                ret = (double)val;
            return ret;
        }

        internal string ValueToString(object value)
        {
            if (value == null)
                return string.Empty;
            string ret;
            ret = value as string;
            if (ret != null)
                return ret;
            return TimeSpanToString((double)value);
        }

        string TimeSpanToString(double value)
        {
            // The sign is taken first and units are split from the absolute value, so -90 gives
            // "-1 min 30 s".
            bool isNegativ = (Math.Sign(value) < 0);
            if (isNegativ)
                value = -value;
            double val = value;
            // Each step truncates and carries the rest down: 3723.5 gives h 1, remainder 123.5, m
            // 2, remainder 3.5, s 3, then ms 500 from 0.5 * 1000.
            long h = (long)Math.Truncate(val / (60f * 60f));
            double remainder = val - h * (60 * 60);
            int m = (int)Math.Truncate(remainder / 60);
            remainder = remainder - 60 * m;
            int s = (int)Math.Truncate(remainder);
            remainder = (remainder - s) * 1000;
            int ms = (int)Math.Truncate(remainder);
            remainder = (remainder - ms) * 1000;
            double us = Math.Truncate(remainder);
            // The last rounding keeps thousandths of a microsecond, absorbing floating-point error
            // left by the subtractions.
            double uThousands = Math.Round((remainder - us) * 1000, MidpointRounding.AwayFromZero);
            //corrigate values
            //because of rounding we could get 1000 at the last step
            if (uThousands > 999)
            {
                // A rounded 1000 carries up one unit at a time, each field resetting to 0 when it
                // passes its limit of 999 or 59.
                uThousands = 0;
                us++;
                if (us > 999)
                {
                    us = 0;
                    ms++;
                    if (ms > 999)
                    {
                        ms = 0;
                        s++;
                        if (s > 59)
                        {
                            s = 0;
                            m++;
                            if (m > 59)
                            {
                                m = 0;
                                h++;
                            }
                        }
                    }
                }
            }
            // Microseconds keep their fraction, so 0.0000015 seconds shows as 1.5 µs, formatted
            // with the current culture.
            us += uThousands / 1000d;

            string ret = string.Empty;
            // Zero parts are left out, and the remaining parts are joined with single spaces.
            if (h > 0)
                ret = ret + h.ToString() + " h";
            if (m > 0)
            {
                if (ret.Length > 0)
                    ret += " ";
                ret = ret + m.ToString() + " min";
            }
            if (s > 0)
            {
                if (ret.Length > 0)
                    ret += " ";
                ret = ret + s.ToString() + " s";
            }
            if (ms > 0)
            {
                if (ret.Length > 0)
                    ret += " ";
                ret = ret + ms.ToString() + " ms";
            }
            if (us > 0)
            {
                if (ret.Length > 0)
                    ret += " ";
                ret = ret + us.ToString() + " µs";
            }
            // A zero value shows as "0 s".
            if (ret.Length < 1)
                ret = "0 s";
            if (isNegativ)
                ret = "-" + ret;
            return ret;
        }

        bool StringToTimespan(string text, out double timeSpan)
        {
            timeSpan = 0;
            if (text.Length < 1)
                return false;
            // Only a leading minus, after trimming, marks a negative entry.
            bool isNegative = text.Trim().StartsWith("-");
            if (isNegative)
            {
                if (!AllowNegativeTimeSpan)
                    return false;
                text = text.Trim().Remove(0, 1);
            }
            // A minus anywhere else is rejected.
            if (text.Contains("-"))
                return false;
            double h = 0, m = 0, s, ms = 0, us = 0;
            // Colon form is "m:s" or "h:m:s"; e.g. "1:02:03.5" gives h 1, m 2, s 3.5, which is
            // 3723.5 seconds.
            if (text.Contains(":"))
            {
                char[] separator = { ':' };
                string[] strlist = text.Split(separator);
                uint d;
                switch (strlist.Length)
                {
                    case 2:
                        if (!uint.TryParse(strlist[0], out d))
                            return false;
                        // Minutes above 59 are rejected; hours in the three-part form have no
                        // upper limit.
                        if (d > 59)
                            return false;
                        m = d;
                        text = strlist[1].Trim();
                        break;
                    case 3:
                        uint hr;
                        if (!uint.TryParse(strlist[0], out hr))
                            return false;
                        if (!uint.TryParse(strlist[1], out d))
                            return false;
                        if (d > 59)
                            return false;
                        h = hr;
                        m = d;
                        text = strlist[2].Trim();
                        break;
                    default:
                        return false;
                }
                // The seconds part is required and must be below 60; it may have a fraction,
                // parsed with the current culture.
                if (text.Length > 0)
                {
                    if (!double.TryParse(text, out s))
                        return false;
                    if (s >= 60)
                        return false;
                }
                else
                    return false;
            }
            else
            {
                bool valid;
                // Units are stripped from the end in the order µs, ms, s, m, h, so they must be
                // written largest first, e.g. "1 h 2 min 3 s 500 ms"; checking µs and ms before s
                // keeps s from taking them.
                text = ExtractPart(text, "µs", out us, out valid);
                if (!valid) return false;
                text = ExtractPart(text, "ms", out ms, out valid);
                if (!valid) return false;
                text = ExtractPart(text, "s", out s, out valid);
                if (!valid) return false;
                text = ExtractPart(text, "m", out m, out valid);
                if (!valid) return false;
                text = ExtractPart(text, "h", out h, out valid);
                if (!valid) return false;

                // Leftover text is accepted only while every unit part is still 0, as a plain
                // number of seconds such as "90"; leftover next to units is rejected.
                if (text.Length > 0)
                {
                    if (us == 0 && ms == 0 && s == 0 && m == 0 && h == 0)
                    {
                        if (!double.TryParse(text, out timeSpan))
                            return false;
                        else
                        {
                            if (isNegative)
                                timeSpan = -timeSpan;
                            return true;
                        }
                    }
                    return false;
                }
            }

            // Sums the parts in seconds, e.g. 1 h 2 min 3 s 500 ms gives 3600 + 120 + 3 + 0.5 =
            // 3723.5.
            timeSpan = h * 3600f + m * 60 + s + ms / 1000f + us / 1000000f;

            if (isNegative)
                timeSpan = -timeSpan;
            return true;
        }
        string ExtractPart(string source, string unit, out double value, out bool valid)
        {
            value = 0;
            valid = true;
            // Trimming first lets trailing spaces sit after the unit.
            source = source.Trim();
            // For the unit "m", "min" is also accepted; source without the unit comes back trimmed
            // with valid true and value 0.
            if (!source.EndsWith(unit))
            {
                if (!(unit.Equals("m") && source.EndsWith("min")))
                    return source;
            }
            if (unit.Equals("m") && source.EndsWith("min"))
                source = source.Remove(source.Length - 3);
            else
                source = source.Remove(source.Length - unit.Length);
            // Splitting on the other unit letters isolates the number just before the removed
            // unit; "in" catches the rest of "min" after "m" splits it.
            string[] ends = new string[] { "h", "m", "s", "in" };
            string[] substrs = source.Split(ends, StringSplitOptions.None);
            int length = substrs[substrs.Length - 1].Length;
            // An empty last piece means the unit had no number right before it, e.g. "ms" alone or
            // "5 hs", so the text is invalid.
            if (length < 1)
            {
                valid = false;
                return string.Empty;
            }
            // With no other unit left, the whole rest is the number and the returned source is
            // empty.
            if (substrs.Length == 1)
            {
                if (!double.TryParse(source, out value))
                    valid = false;
                source = string.Empty;
            }
            else
            {
                // Otherwise the trimmed last piece is parsed and only its characters are cut off,
                // e.g. "1 h 2 min 3 " loses " 3 " and returns "1 h 2 min" for the next unit.
                string val = substrs[substrs.Length - 1];
                val = val.Trim();
                if (val.Length > 0)
                {
                    if (double.TryParse(val, out value))
                        source = source.Remove(source.Length - length);
                    else
                        valid = false;
                }
                else
                    valid = false;
            }
            return source;
        }
    }
}
