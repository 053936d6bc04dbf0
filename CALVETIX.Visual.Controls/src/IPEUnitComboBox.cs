/*
 * Supplies a unit combo box whose popup list mixes selectable unit names with non-selectable
 * dimension headings, marked by the "-$##$-" prefix. The Units setter fills the item list and
 * inserts a heading wherever the dimension changes. The popup form creates the custom list box and
 * the width helper. The list box draws each heading as centred text between two lines and ignores
 * left clicks on it, and the helper sizes headings to match that drawing. While the popup is open,
 * the owner's item tooltip follows the hovered item, and it is reset with -1 when the popup hides.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Popup form of the combo-box for unit selection
    /// </summary>
    public class IPEUnitPopupListBoxForm : PopupListBoxForm
    {
        public IPEUnitPopupListBoxForm(IPEUnitComboBox ownerEdit)
            : base(ownerEdit)
        {
        }

        protected override PopupListBox CreateListBox()
        {
            return new IPEUnitPopupListBox(this);
        }

        /// <summary>
        /// Passing -1 before the base hides the form clears the owner's tooltip, so it does not
        /// stay from the last hovered item.
        /// </summary>
        public override void HidePopupForm()
        {
            ((IPEUnitComboBox)OwnerEdit).UpdateItemToolTip(-1);

            base.HidePopupForm();
        }

        public void UpdateItemToolTip(int index)
        {
            ((IPEUnitComboBox)OwnerEdit).UpdateItemToolTip(index);
        }

        protected override PopupListFormHelper CreatePopupListFormHelper()
        {
            return new IPEUnitPopupListBoxFormHelper(this);
        }
    }

    /// <summary>
    /// Measures the items of the unit selection popup
    /// </summary>
    public class IPEUnitPopupListBoxFormHelper : PopupListFormHelper
    {
        public IPEUnitPopupListBoxFormHelper(IPEUnitPopupListBoxForm listBoxForm)
            : base(listBoxForm.ListBox)
        {
        }

        /// <summary>
        /// Headings are measured without their prefix, so the width matches what RaiseCustomDraw
        /// paints: the text plus a fixed 52-pixel margin. Other items keep the base measurement.
        /// </summary>
        public override int CalcComboItemWidth(GraphicsInfo gInfo, object item, int recommendedWidth)
        {
            string itemStr = item.ToString();
            if (itemStr.StartsWith("-$##$-"))
            {
                itemStr = itemStr.Remove(0, "-$##$-".Length);
                int textWidth = IPEUnitPopupListBox.CalcPhysicalDimensionTextWidth(itemStr, recommendedWidth, ListBox.Font, gInfo.Graphics);
                return 52 + textWidth;
            }
            else
                return base.CalcComboItemWidth(gInfo, item, recommendedWidth);
        }
    }

    /// <summary>
    /// Visualization of a physical dimension
    /// </summary>
    public class IPEUnitPopupListBox : PopupListBox
    {
        internal const int OutlineBounds = 2;
        internal const int LineMinLength = 14;
        internal const int TextSpacing = 4;
        internal const int TextMinOffset = 20;

        public IPEUnitPopupListBox(IPEUnitPopupListBoxForm ownerForm)
            : base(ownerForm)
        {
        }

        /// <summary>
        /// For a heading in a 200-pixel row with 60-pixel text: horzOffset is 70, the left line is
        /// 64 wide, the right line starts at 134 and is 64 wide. With 100-pixel rows and 80-pixel
        /// text, the offset of 10 is raised to 20.
        /// </summary>
        protected override bool RaiseCustomDraw(ListBoxDrawItemEventArgs e)
        {
            string itemStr = e.Item.ToString();
            if (itemStr.StartsWith("-$##$-"))
            {
                itemStr = itemStr.Remove(0, "-$##$-".Length);
                int textWidth = CalcPhysicalDimensionTextWidth(itemStr, e.Bounds.Width, Font, e.Graphics);
                int horzOffset = (e.Bounds.Width - textWidth) / 2;
                if (horzOffset < TextMinOffset)     // If text is too wide, text will consume whole item
                    horzOffset = TextMinOffset;

                int leftRectWidth = horzOffset - TextSpacing - OutlineBounds;
                int rightRectOffset = horzOffset + textWidth + TextSpacing;
                int rightRectWidth = e.Bounds.Width - rightRectOffset - OutlineBounds;

                var fillBrush = new SolidBrush(ForeColor);

                // Left of text
                var leftRect = e.Bounds;
                // The rectangle loses 2 pixels on each side, and vertically it shrinks to a line
                // about two pixels thick through the middle. A 20-pixel row gives a 2-pixel-high
                // band.
                leftRect.Inflate(-OutlineBounds, -leftRect.Height / 2 + 1);
                var rect = leftRect;
                rect.Width = leftRectWidth;
                e.Graphics.FillRectangle(fillBrush, rect);

                // Right of text
                rect = leftRect;
                // leftRect already starts OutlineBounds in from the row, so subtracting it puts
                // this line at rightRectOffset from the row's left edge.
                rect.Offset(rightRectOffset - OutlineBounds, 0);
                rect.Width = rightRectWidth;
                e.Graphics.FillRectangle(fillBrush, rect);

                // Text
                var textRect = e.Bounds;
                textRect.Offset(horzOffset, 0);
                textRect.Width -= horzOffset;
                e.Graphics.DrawString(itemStr, Font, fillBrush, textRect);

                e.Handled = true;
            }

            // Only a state exactly equal to Selected counts, and the tooltip moves only while the
            // mouse is over the list's screen rectangle.
            if (e.State == DrawItemState.Selected)
            {
                if (RectangleToScreen(Bounds).Contains(MousePosition))
                {
                    ((IPEUnitPopupListBoxForm)OwnerForm).UpdateItemToolTip(e.Index);
                }
            }

            return base.RaiseCustomDraw(e);
        }

        /// <summary>
        /// A left release on a heading returns before the base handler, so the click never picks
        /// the heading. Other buttons and other items pass through.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                string itemStr = SelectedItem as string;
                if (itemStr != null && itemStr.StartsWith("-$##$-"))
                    return; // Physical dimension is not selectable
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// The width is capped at recommendedWidth so long names wrap, and the height allows up to
        /// 2048. The result is rounded up, so 37.2 becomes 38.
        /// </summary>
        internal static int CalcPhysicalDimensionTextWidth(string physDimName, int recommendedWidth, System.Drawing.Font font, System.Drawing.Graphics cg)
        {
            System.Drawing.SizeF maxSize = new System.Drawing.SizeF(recommendedWidth * 1.0f, 2048.0f);
            return (int)System.Math.Ceiling(cg.MeasureString(physDimName, font, maxSize, System.Drawing.StringFormat.GenericDefault).Width);
        }
    }
    #region IPEUnitComboBox
    /// <summary>
    /// A combo box of units; its popup list is the unit list.
    /// </summary>
    public class IPEUnitComboBox : IPEComboBoxEdit
    {
        private System.Collections.Generic.List<CALVETIX.Shared.Base.UnitDefinition> units;

        /// <summary>
        /// When set, a unit's display variants (e.g. "mV" beside "V") are offered too.
        /// </summary>
        public bool ShowDisplayVariants { get; set; }

        /// <summary>
        /// The units offered; null empties the list. Units of several dimensions are grouped
        /// under a heading entry ("-$##$-" and the dimension's name) per dimension.
        /// </summary>
        public System.Collections.Generic.List<CALVETIX.Shared.Base.UnitDefinition> Units
        {
            get { return units; }
            set
            {
                units = value;
                // The old items are cleared before the null check, so assigning null leaves an
                // empty list.
                Properties.Items.Clear();
                if (units == null)
                    return;
                // Headings appear only when at least two dimensions are present. An empty list
                // gives false without touching units[0].
                bool headings = units.Exists(o => o.Type != units[0].Type);
                // The start value -1 differs from every unit's type, so the first unit always gets
                // a heading when headings are on. A heading is added at each change of type, so
                // units of one dimension that are not adjacent get a second heading.
                var type = (CALVETIX.Shared.Types.PhysicalDimensionTypes)(-1);
                foreach (var unit in units)
                {
                    if (headings && unit.Type != type)
                        Properties.Items.Add("-$##$-" + CALVETIX.Shared.Base.UnitConverter.PhysicalDimensionName(unit.Type));
                    type = unit.Type;
                    Properties.Items.Add(unit.Name);
                    // Variant names are added straight after their unit, under the same heading.
                    if (ShowDisplayVariants && unit.DisplayVariants != null)
                        foreach (var variant in unit.DisplayVariants)
                            Properties.Items.Add(variant.Name);
                }
            }
        }

        /// <summary>
        /// Dimension of the unit in the text; Undefined when the list holds no such unit.
        /// </summary>
        public CALVETIX.Shared.Types.PhysicalDimensionTypes SelectedUnitsPhysicalDimensionType
        {
            get
            {
                // The first unit whose name, or any of its display variants' names, equals the
                // text decides the result. If units is null or nothing matches, the result is
                // Undefined.
                var unit = units == null ? null : units.Find(o => o.Name == Text || (o.DisplayVariants != null && o.DisplayVariants.Exists(v => v.Name == Text)));
                return unit == null ? CALVETIX.Shared.Types.PhysicalDimensionTypes.Undefined : unit.Type;
            }
        }

        protected override PopupBaseForm CreatePopupForm()
        {
            return new IPEUnitPopupListBoxForm(this);
        }
    }
    #endregion
}
