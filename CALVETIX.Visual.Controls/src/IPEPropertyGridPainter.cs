using System.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.ViewInfo;
using DevExpress.XtraVerticalGrid.Painters;
using CALVETIX.Shared.Types;

namespace CALVETIX.Visual.Controls
{
  /// <summary>
  /// Painter for properties grid. Capsulates the painter to support color range editor.
  /// </summary>
  public class IPEPropertyGridPainter : VGridPainter
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="eventHelper"></param>
    public IPEPropertyGridPainter(PaintEventHelper eventHelper) : base(eventHelper)
    {
    }

    #region VGridPainter overrides

    /// <summary>
    /// Draws the row value cell.
    /// </summary>
    /// <param name="e">The <see cref="T:DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventArgs"/> instance containing the event data.</param>
    /// <param name="pb">The pb.</param>
    /// <param name="bvi">The bvi.</param>
    /// <param name="vi">The vi.</param>
    protected override void DrawRowValueCellCore(CustomDrawRowValueCellEventArgs e, BaseEditPainter pb, BaseEditViewInfo bvi, BaseViewInfo vi)
    {
      // The standard value cell is painted first so the gradient is drawn on top of it; reversing
      // the order would hide the gradient.
      base.DrawRowValueCellCore(e, pb, bvi, vi);

      // Only rows edited with the colour range editor get the gradient; every other row keeps the
      // base drawing.
      if (!(e.Row.Properties.RowEdit is IPERepositoryItemColorRangeEdit))
      {
        return;
      }

      // First ignore error wich you get from VS by using static draw function. 
      // We must call the protected base function to use the base paint cache.

      IColorRanges cr = e.CellValue as IColorRanges;
      // The gradient fills the mask box rectangle, so the editor view info is assumed to be a text
      // edit view info; any other type throws here.
      IPEColorRangeHelper.DrawGradient(e.Cache.Paint, e.Graphics, cr, ((TextEditViewInfo)bvi).MaskBoxRect);
    }

    #endregion
  }

  #region Help classes

  /// <summary>
  /// Event offset for tool tip.
  /// </summary>
  public class PropertyGridItemToolTipEventArgs : VGridItemToolTipEventArgs
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    protected PropertyGridItemToolTipEventArgs()
      : base()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="hitInfo">Help info.</param>
    /// <param name="toolTipText">Tooltip text.</param>
    public PropertyGridItemToolTipEventArgs(VGridHitInfo hitInfo, string toolTipText)
      : base(hitInfo, toolTipText)
    {
    }
  }

  #endregion

  /// <summary>
  /// View options class.
  /// </summary>
  public class IPEPGridOptionsView : DevExpress.XtraVerticalGrid.PGridOptionsView
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public IPEPGridOptionsView() : base()
    {
    }
  }

  /// <summary>
  /// Behaviour options class.
  /// </summary>
  public class IPEPGridOptionsBehavior : DevExpress.XtraVerticalGrid.PGridOptionsBehavior
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public IPEPGridOptionsBehavior() : base()
    {
      // Properties stay in the order they were added instead of being sorted alphabetically.
      PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
    }

    /// <summary>
    /// Sort order of the properties.
    /// </summary>
    [System.ComponentModel.DefaultValue(DevExpress.XtraVerticalGrid.PropertySort.NoSort)]
    public new DevExpress.XtraVerticalGrid.PropertySort PropertySort
    {
      // Redeclared so the designer default matches the NoSort value set in the constructor.
      get
      {
        return base.PropertySort;
      }
      set
      {
        base.PropertySort = value;
      }
    }
  }
}
