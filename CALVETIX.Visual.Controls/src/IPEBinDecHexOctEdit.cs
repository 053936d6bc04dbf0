using System;
using DevExpress.Accessibility;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// An editor of an integer shown in a chosen base (binary, decimal, hexadecimal or octal); the button
    /// switches the base. Grids call <see cref="OpeningEditor"/> and <see cref="ClosingEditor"/> around the
    /// value they take from it. Its settings are an <see cref="IPERepositoryItemBinDecHexOctEdit"/>.
    /// </summary>
    public class IPEBinDecHexOctEdit : ButtonEdit
    {
        static IPEBinDecHexOctEdit()
        {
            IPERepositoryItemBinDecHexOctEdit.RegisterBinDecHexOctEdit();
        }

        public override string EditorTypeName
        {
            get { return IPERepositoryItemBinDecHexOctEdit.BinDecHexOctEditName; }
        }

        public new IPERepositoryItemBinDecHexOctEdit Properties
        {
            get { return (IPERepositoryItemBinDecHexOctEdit)base.Properties; }
        }

        /// <summary>
        /// The value.
        /// </summary>
        public ulong Value
        {
            get { return EditValue == null || EditValue is string ? 0UL : Convert.ToUInt64(EditValue); }
            set { EditValue = value; }
        }

        public bool SupportsBinary { get { return Properties.SupportsBinary; } set { Properties.SupportsBinary = value; } }

        public bool SupportsHex { get { return Properties.SupportsHex; } set { Properties.SupportsHex = value; } }

        public bool SupportsOctal { get { return Properties.SupportsOctal; } set { Properties.SupportsOctal = value; } }

        /// <summary>
        /// The base the value is shown in.
        /// </summary>
        public int NumericBase { get { return Properties.NumericBase; } set { Properties.NumericBase = value; } }

        /// <summary>
        /// The grid starts editing: the text stays as typed until <see cref="ClosingEditor"/>.
        /// </summary>
        public void OpeningEditor()
        {
            Properties.Editing = true;
        }

        /// <summary>
        /// The grid ends editing: the value is shown in its base again.
        /// </summary>
        public void ClosingEditor()
        {
            Properties.Editing = false;
            Refresh(false);
        }
    }

    /// <summary>
    /// The settings of <see cref="IPEBinDecHexOctEdit"/>, also usable as a grid column's editor: the base
    /// the value is shown in, which bases the button offers, and the text of a value in that base.
    /// </summary>
    public class IPERepositoryItemBinDecHexOctEdit : RepositoryItemButtonEdit
    {
        /// <summary>
        /// Registered name of <see cref="IPEBinDecHexOctEdit"/>.
        /// </summary>
        public const string BinDecHexOctEditName = "IPEBinDecHexOctEdit";

        private static readonly int[] Bases = { 2, 10, 16, 8 };
        private int numericBase = 10;

        static IPERepositoryItemBinDecHexOctEdit()
        {
            RegisterBinDecHexOctEdit();
        }

        public IPERepositoryItemBinDecHexOctEdit()
        {
            Buttons.Add(new EditorButton(ButtonPredefines.Glyph, "10"));
            ParseEditValue += (s, e) => { e.Value = Parse(e.Value as string) ?? e.Value; e.Handled = true; };
            FormatEditValue += (s, e) => { if (!Editing || !(e.Value is string)) e.Value = Format(e.Value); };
            ButtonClick += (s, e) => NumericBase = NextBase();
        }

        public static void RegisterBinDecHexOctEdit()
        {
            if (EditorRegistrationInfo.Default.Editors[BinDecHexOctEditName] == null)
                EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(BinDecHexOctEditName, typeof(IPEBinDecHexOctEdit),
                    typeof(IPERepositoryItemBinDecHexOctEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), true, null, typeof(ButtonEditAccessible)));
        }

        public override string EditorTypeName
        {
            get { return BinDecHexOctEditName; }
        }

        /// <summary>
        /// Occurs when the base the value is shown in has changed.
        /// </summary>
        public event DisplayBaseChangedEventHandler DisplayBaseChanged;

        public bool SupportsBinary { get; set; } = true;

        public bool SupportsHex { get; set; } = true;

        public bool SupportsOctal { get; set; } = true;

        /// <summary>
        /// The base the value is shown in (2, 8, 10 or 16; others give 10).
        /// </summary>
        public int NumericBase
        {
            get { return numericBase; }
            set
            {
                int old = numericBase;
                numericBase = Array.IndexOf(Bases, value) >= 0 ? value : 10;
                if (Buttons.Count > 0)
                    Buttons[0].Caption = numericBase.ToString();
                OnPropertiesChanged();
                if (old != numericBase)
                    DisplayBaseChanged?.Invoke(this, new DisplayBaseChangedEventArgs(old, numericBase));
            }
        }

        /// <summary>
        /// While a grid edits the value, typed text is kept as it is.
        /// </summary>
        internal bool Editing { get; set; }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                var source = item as IPERepositoryItemBinDecHexOctEdit;
                if (source == null)
                    return;
                SupportsBinary = source.SupportsBinary;
                SupportsHex = source.SupportsHex;
                SupportsOctal = source.SupportsOctal;
                numericBase = source.numericBase;
                DisplayBaseChanged = source.DisplayBaseChanged;
            }
            finally
            {
                EndUpdate();
            }
        }

        private int NextBase()
        {
            int index = Array.IndexOf(Bases, numericBase);
            for (int i = 1; i <= Bases.Length; i++)
            {
                int next = Bases[(index + i) % Bases.Length];
                if (next == 10 || next == 2 && SupportsBinary || next == 16 && SupportsHex || next == 8 && SupportsOctal)
                    return next;
            }
            return 10;
        }

        private ulong? Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            try
            {
                return Convert.ToUInt64(text.Trim(), numericBase);
            }
            catch (FormatException)
            {
                return null;
            }
            catch (OverflowException)
            {
                return null;
            }
        }

        private string Format(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            ulong number;
            try
            {
                number = Convert.ToUInt64(value);
            }
            catch (FormatException)
            {
                return value.ToString();
            }
            return numericBase == 16 ? Convert.ToString((long)number, 16).ToUpperInvariant() : numericBase == 10 ? number.ToString() : Convert.ToString((long)number, numericBase);
        }
    }
}
