using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Skins;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using CALVETIX.Visual.Controls.Properties;
using CALVETIX.Shared.Types;

namespace CALVETIX.Visual.Controls
{
  /// <summary>
  /// An editor for color range definitions.
  /// </summary>
  public partial class IPEColorRangesEdit : XtraUserControl, ISkinAdaption
  {
    private IColorRanges rangeDefinitions;
    private bool noValidating;
    private bool layoutInitialized;
 
    /// <summary>
    /// Initializes a new instance of the <see cref="T:CALVETIX.Visual.Controls.IPEColorRangesEdit"/> class.
    /// </summary>
    public IPEColorRangesEdit()
    {
      InitializeComponent();

      ipeRadioGroupMode.Items.Clear();
      ipeRadioGroupMode.Items.Add(
        new RadioGroupItem(ColorRangeInterpolationMode.NoInterpolation, Resources.INTERPOLATION_MODE_FIXED));
      ipeRadioGroupMode.Items.Add(
        new RadioGroupItem(ColorRangeInterpolationMode.HslInterpolation, Resources.INTERPOLATION_MODE_HSL_GRADIENT));

      // A negative value selects the "G" format for the range column.
      MaxDisplayDigits = -1;

      gridColumnRangeMin.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;

      // rangeDefinitions is still null here. This puts the editor into its empty state: radio
      // index 0, disabled slider, and the preview bound to null.
      ColorRanges = rangeDefinitions; 
    }

    /// <summary>
    /// Adapt this user control to skin
    /// The code provided here is not mandantory, 
    /// but it can make sense you set the back color for the current control
    /// as the currend skin's color.
    /// </summary>
    /// <param name="currentSkin"></param>
    public virtual void AdaptToSkin(Skin currentSkin)
    {
        Color backColor = currentSkin.TranslateColor(SystemColors.Control);
        this.BackColor = backColor;
        foreach (Control ctrl in this.Controls)
        {
            // The interface is looked up by name, so any type with an interface called
            // ISkinAdaption is adapted.
            if (ctrl.GetType().GetInterface("ISkinAdaption") != null)
            {
                ((ISkinAdaption)ctrl).AdaptToSkin(currentSkin);
            }                
        }
    }

    /// <summary>
    /// Gets or sets the color range definitions.
    /// </summary>
    [Description("Gets or sets the color range definitions.")]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public IColorRanges ColorRanges
    {
      get
      {
        return rangeDefinitions;
      }
      set
      {
        // The check applies only to values handed in from outside. Rows added or deleted in the
        // grid are limited separately.
        if (value != null && value.Count < 2)
        {
          throw new ArgumentException(
            "INTERNAL ERROR: A color range must contain at least two colors.");
        }
        // A null value is accepted and leaves the editor empty. A non-null set needs at least two
        // entries, since every range is bounded by the start value of the next entry.
        rangeDefinitions = value;
        ipeGridViewRanges.BeginDataUpdate();
        try
        {
          ipeGridControlRanges.DataSource = rangeDefinitions;
        }
        finally
        {
          ipeGridViewRanges.EndDataUpdate();
        }
        ipeGridViewRanges.FocusedRowHandle = rangeDefinitions != null && rangeDefinitions.Count > 0 ?
          0 : GridControl.NewItemRowHandle;

        ipeColorRangePreview.ColorRanges = rangeDefinitions;
        ipeColorRangePreview.Invalidate();

        if (rangeDefinitions != null)
        {
          // HslGradientBeforeSnap has no radio item, so it is turned into HslInterpolation before the
          // matching item is searched. Without this no item would match and the previous selection
          // would stay.
          if (rangeDefinitions.InterpolationMode == ColorRangeInterpolationMode.HslGradientBeforeSnap)
          {
            rangeDefinitions.InterpolationMode = ColorRangeInterpolationMode.HslInterpolation;
          }
          for (int i = 0; i < ipeRadioGroupMode.Items.Count; i++)
          {
            if ((ColorRangeInterpolationMode) ipeRadioGroupMode.Items[i].Value == rangeDefinitions.InterpolationMode)
            {
              ipeRadioGroupMode.SelectedIndex = i; 
              break;
            }
          }
        }
        else
        {
          ipeRadioGroupMode.SelectedIndex = 0;
        }

        // This runs last, so the slider reflects the focused row chosen above.
        UpdateTrackbarRange(ipeGridViewRanges.FocusedRowHandle);
      }
    }

    /// <summary>
    /// Gets or sets the maximum number of decimal digits displayed for the color range limits.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If there are colors schemes with values that are different only in the n-th 
    /// decimal digit, where n is large, then it can be helpful to use only n decimal
    /// digits display instead of the fixed number of 10 decimal digits. 
    /// </para>
    /// <para>
    /// If <see cref="P:CALVETIX.Visual.Controls.IPEColorRangesEdit.MaxDisplayDigits"/> is
    /// negative, then the general format "G" will be used for the string conversion.
    /// If <see cref="P:CALVETIX.Visual.Controls.IPEColorRangesEdit.MaxDisplayDigits"/>
    /// is zero, then only the integral digits of the values are displayed. Otherwise 
    /// the values are rounded to the specified number of decimal digits.
    /// </para>
    /// </remarks>
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [DefaultValue(-1)]
    [Description("Gets or sets the maximum number of decimal digits displayed for the color range limits.")]
    public int MaxDisplayDigits
    {
      get
      {
        return ipeColorRangePreview.MaxDisplayDigits;
      }
      set
      {
        ipeColorRangePreview.MaxDisplayDigits = value;
        if (value < 0)
        {
          gridColumnRangeMin.DisplayFormat.FormatString = "G";
        }
        else if (value == 0)
        {
          gridColumnRangeMin.DisplayFormat.FormatString = "#0";
        }
        else
        {
          // For example, a value of 3 gives "F3", which shows 2.5 as 2.500.
          gridColumnRangeMin.DisplayFormat.FormatString = "F" + value; 
        }
      }
    }

    /// <summary>
    /// Event handler for the event <see cref="E:DevExpress.XtraGrid.Views.Base.BaseView.ShowingEditor"/> of
    /// the DevExpress grid <see cref="F:CALVETIX.Visual.Controls.IPEColorRangesEdit.ipeGridViewRanges"/>.
    /// </summary>
    /// <paramref name="sender">
    /// The event source.
    /// </paramref>
    /// <paramref name="e">
    /// The event data.
    /// </paramref>
    /// <remarks>
    /// Prevents editing the color in the new item row.
    /// </remarks>
    private void ipeGridViewRanges_ShowingEditor(object sender, CancelEventArgs e)
    {
      // The new-item row gets its colour only once a start value creates it, so colour editing
      // there is blocked.
      if (sender == this.ipeGridViewRanges && ipeGridViewRanges.FocusedRowHandle == GridControl.NewItemRowHandle 
        && ipeGridViewRanges.FocusedColumn.FieldName.Equals("Color"))
      {
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Event handler for the event <see cref="E:DevExpress.XtraGrid.Views.Base.BaseView.ValidatingEditor"/> of
    /// the DevExpress grid <see cref="F:CALVETIX.Visual.Controls.IPEColorRangesEdit.ipeGridViewRanges"/>.
    /// </summary>
    /// <paramref name="sender">
    /// The event source.
    /// </paramref>
    /// <paramref name="e">
    /// The event data.
    /// </paramref>
    /// <remarks>
    /// Enforce correctly orderd and duplicate free color range limits
    /// and a valid transperency value for the displayed color.
    /// </remarks>
    private void ipeGridViewRanges_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
    {
      if (sender == ipeGridViewRanges)
      {
        GridColumn column = ipeGridViewRanges.FocusedColumn;
        if (column.FieldName.Equals("RangeStart"))
        {
          int rowHandle = ipeGridViewRanges.FocusedRowHandle;
          // This index is read before any insertion below. The ordering checks further down run
          // only when it is zero or more.
          int rowIndex = ipeGridViewRanges.GetDataSourceRowIndex(rowHandle);
          
          double value = Convert.ToDouble(e.Value);

          // Increase or decrease by 1 from the allowed max/min values are invalid
          // because they would be rounded to the max/min value beacuse of limitations
          // of floating point arithmetics. For this reason we cannot use the equals 
          // test and need an additonal check for these cases.
          const double maxValue = Double.MaxValue / 2;
          // Halving the limits keeps a step of one past them from rounding back onto the limit,
          // which an equality test would then miss.
          const double minValue = Double.MinValue / 2;

          if (value > maxValue || value < minValue)
          {
            e.Valid = false;
            e.ErrorText = Resources.ERROR_COLOR_RANGE_VALUE_EXCEEDS_SUPPORTED_RANGE;
            return; 
          }
          else if (rowHandle == GridControl.NewItemRowHandle)
          {
            // An empty new-item entry is accepted without adding a row.
            if (e.Value == null)
            {
              // IMO it is OK
              return;
            }
            if (rangeDefinitions == null)
            {
              rangeDefinitions = new ColorRanges();
              ipeGridControlRanges.DataSource = rangeDefinitions;
              ipeColorRangePreview.ColorRanges = rangeDefinitions;
            }
            foreach (IColorRangeDefinition rangeDefinition in rangeDefinitions)
            {
              if (rangeDefinition.RangeStart == value)
              {
                e.Valid = false;
                e.ErrorText = Resources.ERROR_COLOR_RANGE_DUPLICATE_VALUE;
                return;
              }
            }
            // The insertion index is the count of start values below the new value. For example,
            // starts 0, 10, 20 and a new value of 15 give index 2.
            int index = 0;
            for (int i = 0; i < rangeDefinitions.Count; i++)
            {
              if (rangeDefinitions[i].RangeStart > value)
              {
                break;
              }
              index++;
            }
            ipeGridViewRanges.BeginDataUpdate();
            try
            {
              // A new row gets opaque red, which meets the alpha rule applied to the Color column.
              ColorRangeDefinition newRangeDefinition = new ColorRangeDefinition(value, Color.FromArgb(255, 0, 0));
              rangeDefinitions.Insert(index, newRangeDefinition);
              this.ipeColorRangePreview.Invalidate();
            }
            finally
            {
              ipeGridViewRanges.EndDataUpdate();
            }
            // Focus moves to the inserted row, so the slider and preview follow it.
            ipeGridViewRanges.FocusedRowHandle = index;
          }
          if (rowIndex >= 0)
          {
            // Double.MinValue and Double.MaxValue act as open bounds for the first and last rows.
            // A value must lie strictly between its neighbours, which keeps the start values
            // ascending and free of duplicates.
            double previousValue = rowIndex > 0 ? rangeDefinitions[rowIndex - 1].RangeStart : Double.MinValue;
            if (value <= previousValue)
            {
              e.Valid = false;
              e.ErrorText = Resources.ERROR_COLOR_RANGE_VALUE_LESS_THAN_OR_EQUAL_PREVIOUS_VALUE;
            } 
            // Double.MinValue and Double.MaxValue act as open bounds for the first and last rows.
            // A value must lie strictly between its neighbours, which keeps the start values
            // ascending and free of duplicates.
            double nextValue = rowIndex < rangeDefinitions.Count - 1 ? rangeDefinitions[rowIndex + 1].RangeStart : Double.MaxValue;
            if (value >= nextValue)
            {
              e.Valid = false;
              e.ErrorText = Resources.ERROR_COLOR_RANGE_VALUE_GREATE_THAN_OR_EQUAL_NEXT_VALUE;
              return;
            }
          }
        }
        else if (column.FieldName.Equals("Color"))
        {
          Color color = (Color) e.Value;
          // Only fully opaque colours pass, because the grid cell cannot show transparency.
          if (color.A != 255)
          {
            // No transparency displayed in the grid cell
            e.Valid = false;
            e.ErrorText = Resources.ERROR_COLOR_RANGE_TRANSPARENT_COLOR_UNSUPPORTED;
            return;
          }
        }
      }
    }

    /// <summary>
    /// Event handler for the event <see cref="E:DevExpress.XtraGrid.Views.Base.BaseView.CellValueChanged"/> of
    /// the DevExpress grid <see cref="F:CALVETIX.Visual.Controls.IPEColorRangesEdit.ipeGridViewRanges"/>.
    /// </summary>
    /// <paramref name="sender">
    /// The event source.
    /// </paramref>
    /// <paramref name="e">
    /// The event data.
    /// </paramref>
    /// <remarks>
    /// Input validation guarantees a correct ordering of color range definitions
    /// if a user enters a new cell value.
    /// </remarks>
    private void ipeGridViewRanges_CellValueChanged(object sender, CellValueChangedEventArgs e)
    {
      UpdateTrackbarRange(ipeGridViewRanges.FocusedRowHandle);
      ipeColorRangePreview.Invalidate();
    }

    /// <summary>
    /// Event handler for the event SelectedIndexChanged of
    /// the radio group <see cref="F:CALVETIX.Visual.Controls.IPEColorRangesEdit.ipeRadioGroupMode"/>.
    /// </summary>
    /// <paramref name="sender">
    /// The event source.
    /// </paramref>
    /// <paramref name="e">
    /// The event data.
    /// </paramref>
    private void ipeRadioGroupMode_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (rangeDefinitions == null)
      {
        return;
      }
      if (ipeRadioGroupMode.SelectedIndex >= 0) 
      {
        rangeDefinitions.InterpolationMode = (ColorRangeInterpolationMode) 
          ipeRadioGroupMode.Items[ipeRadioGroupMode.SelectedIndex].Value;
      }
      ipeColorRangePreview.Invalidate();
    }

    /// <summary>
    /// Event handler for the event Click of
    /// the color range preview <see cref="F:CALVETIX.Visual.Controls.IPEColorRangesEdit.ipeColorRangePreview"/>.
    /// </summary>
    /// <paramref name="sender">
    /// The event source.
    /// </paramref>
    /// <paramref name="e">
    /// The event data.
    /// </paramref>
    private void ipeColorRangePreview_Click(object sender, EventArgs e)
    {
      if (rangeDefinitions == null)
      {
        return;
      }
      MouseEventArgs me = e as MouseEventArgs;
      if (me != null && me.Button == MouseButtons.Left && me.Y > 0 
        && me.Y < ipeColorRangePreview.Height && me.X >= 0 && me.X < ipeColorRangePreview.Width)
      {
        // Clicks left of the gradient focus the first row, and clicks right of it focus the last
        // row.
        if (me.X < ipeColorRangePreview.GradientLeftOffset)
        {
          ipeGridViewRanges.FocusedRowHandle = ipeGridViewRanges.GetRowHandle(0);
          return;
        }
        else if (me.X > ipeColorRangePreview.Width - ipeColorRangePreview.GradientLeftOffset)
        {
          ipeGridViewRanges.FocusedRowHandle = ipeGridViewRanges.GetRowHandle(rangeDefinitions.Count - 1);
          return;
        }
        else
        {
          double w = ipeColorRangePreview.Width - ipeColorRangePreview.GradientLeftOffset - 
            ipeColorRangePreview.GradientRightOffset;
          // The x position inside the gradient is mapped linearly onto the value range. For
          // example, with a left offset of 10, w = 200, and limits 0 and 100, a click at x = 110
          // gives 50.
          double valueAtX = ((me.X - ipeColorRangePreview.GradientLeftOffset) / w) * 
            (rangeDefinitions.MaxValue - rangeDefinitions.MinValue) + rangeDefinitions.MinValue;
          for (int i = 0; i < rangeDefinitions.Count; i++)
          {
            if (rangeDefinitions[i].RangeStart > valueAtX)
            {
              // Math.Max keeps a click before the first start value on row 0.
              int rangeDefinitonIndex = Math.Max(0, i - 1);
              ipeGridViewRanges.FocusedRowHandle = ipeGridViewRanges.GetRowHandle(rangeDefinitonIndex);
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Event handler for the event FocusedRowChanged of
    /// the DevExpress grid <see cref="F:CALVETIX.Visual.Controls.IPEColorRangesEdit.ipeGridViewRanges"/>.
    /// </summary>
    /// <paramref name="sender">
    /// The event source.
    /// </paramref>
    /// <paramref name="e">
    /// The event data.
    /// </paramref>
    private void ipeGridViewRanges_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      UpdateTrackbarRange(e.FocusedRowHandle);
    }

    /// <summary>
    /// Event handler for the event EditValueChanging of
    /// the DevExpress control <see cref="F:CALVETIX.Visual.Controls.IPEColorRangesEdit.rangeTrackBarControl"/>.
    /// </summary>
    /// <paramref name="sender">
    /// The event source.
    /// </paramref>
    /// <paramref name="e">
    /// The event data.
    /// </paramref>
    private void rangeTrackBarControl_EditValueChanging(object sender, ChangingEventArgs e)
    {
      // This is set while UpdateTrackbarRange assigns the slider value in code. Setting it keeps
      // that assignment from being checked or written back into the ranges.
      if (noValidating)
      {
        return; 
      }
      if (!RangeModifiable())
      {
        e.Cancel = true;
        return;
      }

      TrackBarRange newValue = (TrackBarRange)e.NewValue;
      // Equal thumbs would make the focused range zero wide and give two rows the same start
      // value.
      if (newValue.Minimum == newValue.Maximum)
      {
        e.Cancel = true;
        return;  
      }

      // Sanity check: Prevent any updates with a too large
      // range trackbar step size.
      int rowIndex = ipeGridViewRanges.GetDataSourceRowIndex(ipeGridViewRanges.FocusedRowHandle);
      if (((TrackBarRange)e.NewValue).Minimum != ((TrackBarRange)e.OldValue).Minimum)
      {
        // The first row's start value is the lower end of the scale and is never moved with the
        // slider.
        if (rowIndex == 0)
        {
          e.Cancel = true;
          return;
        }
        double previousValue = rangeDefinitions[rowIndex - 1].RangeStart;
        int previousPosition = ValueToTrackBarPosition(previousValue);
        // The lower thumb must stay strictly to the right of the previous row's start position.
        // This keeps the order and prevents duplicates.
        if (newValue.Minimum <= previousPosition)
        {
          e.Cancel = true;
          return;
        }
      }
      if (((TrackBarRange)e.NewValue).Maximum != ((TrackBarRange)e.OldValue).Maximum)
      {
        // The upper thumb stands for rangeDefinitions[rowIndex + 1]. When that entry is the last
        // one, nothing lies beyond it to bound it, so changes to it are refused.
        if (rowIndex >= rangeDefinitions.Count - 2)
        {
          e.Cancel = true;
          return;
        }
        // The upper thumb maps to the next row's start value, so its own right neighbour is two
        // rows down.
        double nextValue = rangeDefinitions[rowIndex + 2].RangeStart;
        int nextPosition = ValueToTrackBarPosition(nextValue);
        if (newValue.Maximum >= nextPosition)
        {
          e.Cancel = true;
          return;
        }
      }
    }

    /// <summary>
    /// Event handler for the event EditValueChanged of
    /// the DevExpress control <see cref="F:CALVETIX.Visual.Controls.IPEColorRangesEdit.rangeTrackBarControl"/>.
    /// </summary>
    /// <paramref name="sender">
    /// The event source.
    /// </paramref>
    /// <paramref name="e">
    /// The event data.
    /// </paramref>
    private void rangeTrackBarControl_EditValueChanged(object sender, EventArgs e)
    {
      if (noValidating)
      {
        return; 
      }
      if (!RangeModifiable())
      {
        return;
      }
      int dataSourceRowIndex = ipeGridViewRanges.GetDataSourceRowIndex(ipeGridViewRanges.FocusedRowHandle);
      // RangeModifiable guarantees that dataSourceRowIndex + 1 is a valid index here.
      double currentMinRange = rangeDefinitions[dataSourceRowIndex].RangeStart;
      double currentMaxRange = rangeDefinitions[dataSourceRowIndex + 1].RangeStart;
      TrackBarRange range = ((RangeTrackBarControl)sender).Value;
      double newValuesLowerBound = TrackBarPositionToValue(range.Minimum);
      double newValuesUpperBound = TrackBarPositionToValue(range.Maximum);
      // Data is written only when a thumb maps to a new value and the affected row may move. This
      // avoids pointless grid refreshes.
      if (newValuesLowerBound != currentMinRange && dataSourceRowIndex > 0 || 
        newValuesUpperBound != currentMaxRange && dataSourceRowIndex < rangeDefinitions.Count - 1)
      {
        ipeGridViewRanges.BeginDataUpdate();
        if (newValuesLowerBound != currentMinRange && dataSourceRowIndex > 0)
        {
          rangeDefinitions[dataSourceRowIndex].RangeStart = newValuesLowerBound;
        }
        if (newValuesUpperBound != currentMaxRange && dataSourceRowIndex < 
          rangeDefinitions.Count - 1)
        {
          rangeDefinitions[dataSourceRowIndex  + 1].RangeStart = newValuesUpperBound;
        }
        ipeGridViewRanges.EndDataUpdate();
        ipeColorRangePreview.Invalidate();
      }
    }

    /// <summary>
    /// Event handler for the event PopupMenuShowing of
    /// the DevExpress grid <see cref="F:CALVETIX.Visual.Controls.IPEColorRangesEdit.ipeGridViewRanges"/>.
    /// </summary>
    /// <paramref name="sender">
    /// The event source.
    /// </paramref>
    /// <paramref name="e">
    /// The event data.
    /// </paramref>
    /// <remarks>
    /// Add our context menu entries to the context menu displayed by the 
    /// DevExpress grid.
    /// </remarks>
    private void ipeGridViewRanges_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
    {
      if (e.HitInfo.InRow && !e.HitInfo.InRowCell && e.HitInfo.RowHandle != GridControl.InvalidRowHandle &&
          e.HitInfo.RowHandle != GridControl.AutoFilterRowHandle && e.HitInfo.RowHandle != 
          GridControl.NewItemRowHandle && e.HitInfo.RowHandle >= 0)
      {
        DXMenuItem deleteItem = new DXMenuItem()
        {
          Caption = Resources.CONTEXT_MENU_ENTRY_DELETE_ROW,
          Image = Resources.Delete16,
        };
        deleteItem.Click += ipeGridViewRanges_DeleteSelection;
        IColorRanges data = ipeGridControlRanges.DataSource as IColorRanges;
        // Deleting is offered only while more than two entries exist, which keeps the two-entry
        // minimum.
        deleteItem.Enabled = data != null && data.Count > 2;  // we need at least two ranges
        e.Menu.Items.Add(deleteItem);
      }
    }

    /// <summary>
    /// Event handler in the context menu for the entry for deleting the selected ranges.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The event data.</param>
    private void ipeGridViewRanges_DeleteSelection(object sender, EventArgs e)
    {
      // Only a single selected row is deleted. Multiple or empty selections are ignored.
      if (ipeGridViewRanges.GetSelectedRows().Length != 1)
      {
        return;
      }

      IColorRanges colorRanges = ipeGridControlRanges.DataSource as IColorRanges;
      if (colorRanges == null || colorRanges.Count <= 2)
      {
        // we need at least two ranges
        return; 
      }

      int viewRowIndex = ipeGridViewRanges.GetSelectedRows()[0];
      if (viewRowIndex == GridControl.InvalidRowHandle || 
        viewRowIndex == GridControl.AutoFilterRowHandle ||
        viewRowIndex == GridControl.NewItemRowHandle || viewRowIndex < 0)
      {
        return;
      }
      int dataSourceIndex = ipeGridViewRanges.GetDataSourceRowIndex(viewRowIndex);
      // This guards against an index that is already past the end of the list.
      if (colorRanges.Count <= dataSourceIndex)
      {
        return;
      }

      ipeGridViewRanges.BeginDataUpdate();
      try
      {
        colorRanges.RemoveAt(dataSourceIndex);
      }
      finally
      {
        ipeGridViewRanges.EndDataUpdate();
      }

      // After a removal the focused row may now point to a different entry, so the slider is
      // rebuilt.
      UpdateTrackbarRange(ipeGridViewRanges.FocusedRowHandle);
      ipeColorRangePreview.Invalidate();
    }

    private bool RangeModifiable()
    {
      // A row can be changed with the slider only if it has a following row, because the slider
      // spans the focused row's start value and the next row's start value.
      if (rangeDefinitions == null)
      {
        return false; 
      }
      if (rangeDefinitions.Count < 2)
      {
        return false;
      }

      int dataSourceRowIndex = ipeGridViewRanges.GetDataSourceRowIndex(ipeGridViewRanges.FocusedRowHandle);
      if (dataSourceRowIndex < 0)
      {
        return false;
      }
      if (dataSourceRowIndex >= rangeDefinitions.Count - 1)
      {
        return false;
      }
      return true;
    }

    protected override void OnLayout(LayoutEventArgs e)
    {
      base.OnLayout(e);
      if (!this.IsHandleCreated)
      {
        return; 
      }
      // The minimum size is worked out only once, on the first layout after the handle exists,
      // because sizes before that are not final.
      if (layoutInitialized)
      {
        return;
      }
      int minWidth = Math.Max(ipeRadioGroupMode.MinimumSize.Width, 200);
      minWidth = Math.Max(minWidth, ipeLayout1.PreferredSize.Width);
      int minHeight = rangeTrackBarControl.Height + ipeColorRangePreview.Height + 
        ipeRadioGroupMode.MinimumSize.Height + ipeGridControlRanges.MinimumSize.Height;
      minHeight = Math.Max(minHeight, ipeLayout1.PreferredSize.Height);
      // The minimum size is never below 200 by 180.
      minHeight = Math.Max(minHeight, 180);
      MinimumSize = new Size(minWidth, minHeight);
      layoutInitialized = true;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      SuspendLayout();
      try
      {
        Size maxSize = new Size(2048, 2048);
        Size size;
        Rectangle itemRectangle = ipeRadioGroupMode.GetItemRectangle(0);
        // The item height plus top spacing above and below gives the height of one row of the
        // radio group.
        int height = itemRectangle.Height + 2 * itemRectangle.Top;
        int totalWidth = 0;
        foreach (RadioGroupItem item in ipeRadioGroupMode.Items)
        {
          size = TextRenderer.MeasureText(
            item.Description, ipeColorRangePreview.Appearance.Font, maxSize, TextFormatFlags.SingleLine);
          // Each caption gets 20 extra pixels of room.
          totalWidth += size.Width + 20;
        }
        ipeRadioGroupMode.MinimumSize = new Size(totalWidth, height);
        ipeRadioGroupMode.MaximumSize = new Size(0, height);

        size = TextRenderer.MeasureText("MMM", ipeColorRangePreview.Appearance.Font, maxSize, TextFormatFlags.SingleLine);
        height = size.Height;
        // The preview is fixed at one line of text plus 30 pixels for the bar and axis.
        ipeColorRangePreview.MinimumSize = new Size(0, height + 30);
        ipeColorRangePreview.MaximumSize = new Size(0, height + 30);

        rangeTrackBarControl.MinimumSize = new Size(0, 24);
        rangeTrackBarControl.MaximumSize = new Size(0, 24);

        // The grid keeps room for at least four rows.
        int minGridViewHeight = ipeGridViewRanges.CalculateMinGridViewHeight(4);
        ipeGridControlRanges.MinimumSize = new Size(0, minGridViewHeight);
      }
      finally
      {
        ResumeLayout();
      }
    }

    private double TrackBarPositionToValue(int value)
    {
      if (rangeDefinitions == null)
      {
        return 0;
      }
      double divisor = rangeDefinitions.MaxValue - rangeDefinitions.MinValue;
      // The scale spreads MinValue..MaxValue over 0..Properties.Maximum. For example, with limits
      // 0 and 500 and a Maximum of 1000, the scale is 0.5, so position 300 maps to 150. A zero
      // span uses 1, which avoids dividing by zero.
      double scale = (divisor > 0 ? divisor : 1) / rangeTrackBarControl.Properties.Maximum;
      return value * scale + rangeDefinitions.MinValue; 
    }

    private int ValueToTrackBarPosition(double value)
    {
      if (rangeDefinitions == null)
      {
        return 0;
      }
      double divisor = rangeDefinitions.MaxValue - rangeDefinitions.MinValue;
      double scale = (divisor > 0 ? divisor : 1) / rangeTrackBarControl.Properties.Maximum;
      double offset = rangeDefinitions.MinValue;
      // This is the inverse of TrackBarPositionToValue, rounded to the nearest position. For
      // example, with limits 0 and 500, the value 150 gives position 300.
      return Convert.ToInt32((value - offset)  / scale); 
    }

    private void UpdateTrackbarRange(int rowHandle)
    {
      if (rangeDefinitions == null)
      {
        return;
      }
      // Special and invalid row handles reset the slider to 0..0 and disable it.
      if (rangeDefinitions.Count < 2 || rowHandle < 0 || 
        rowHandle == GridControl.NewItemRowHandle || rowHandle == GridControl.InvalidRowHandle ||
        rowHandle == GridControl.AutoFilterRowHandle)
      {
        rangeTrackBarControl.Enabled = false;
        // This suppresses the change handlers while the slider value is set in code.
        noValidating = true;
        try
        {
          rangeTrackBarControl.Value = new TrackBarRange(0, 0);
        }
        finally
        {
          noValidating = false;
        }
        return; 
      }
      int rowIndex = ipeGridViewRanges.GetDataSourceRowIndex(rowHandle);
      rangeTrackBarControl.Enabled = rowIndex >= 0 && rowIndex < rangeDefinitions.Count - 1;
      int lowerValuePosition;
      int upperValuePosition;
      if (!rangeTrackBarControl.Enabled)
      {
        // The last row has no upper bound. The disabled slider then shows both thumbs at that
        // row's own start position.
        if (rowIndex >= rangeDefinitions.Count - 1)
        {
          rowIndex = rangeDefinitions.Count - 1;
        }
        else
        {
          rowIndex = 0; 
        }
        double currentValue = rangeDefinitions[rowIndex].RangeStart;
        lowerValuePosition = ValueToTrackBarPosition(currentValue);
        upperValuePosition = lowerValuePosition;
      }
      else
      {
        double currentMinRange = rangeDefinitions[rowIndex].RangeStart;
        lowerValuePosition = ValueToTrackBarPosition(currentMinRange);
        double currentMaxRange = rangeDefinitions[rowIndex + 1].RangeStart;
        upperValuePosition = ValueToTrackBarPosition(currentMaxRange);
      }
      // This suppresses the change handlers while the slider value is set in code.
      noValidating = true;
      try
      {
        rangeTrackBarControl.Value = new TrackBarRange(lowerValuePosition, upperValuePosition);
      }
      finally
      {
        noValidating = false;
      }
    }

    private void ipeRadioGroupMode_ItemToolTip(object sender, ref RadioGroupItemToolTipEventArgs e)
    {
      if (e.Index < 0)
      {
        return;
      }
      switch ((ColorRangeInterpolationMode) ipeRadioGroupMode.Items[e.Index].Value)
      {
        case ColorRangeInterpolationMode.NoInterpolation:
          e.ToolTip = Resources.TOOL_TIP_INTERPOLATION_MODE_FIXED;
          break;
        case ColorRangeInterpolationMode.HslInterpolation:
          e.ToolTip =  Resources.TOOL_TIP_INTERPOLATION_MODE_HSL_GRADIENT;
          break;
        case ColorRangeInterpolationMode.HslGradientBeforeSnap:
          // HslGradientBeforeSnap is never offered as an item and gets no tool tip text.
          e.ToolTip = "";
          break;
        default:
          break; 
      }
    }
  }
}
