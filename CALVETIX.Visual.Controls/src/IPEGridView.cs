/*
 * Turns a DevExpress GridView into a multi-row editor: editing a cell while two or more rows or
 * cells are selected writes the same value into every selected row. A failed write rolls back, and
 * the view then restores collapsed groups, selection and focus before writing the edited row.
 * Handlers attached in InitGrid to the base events do the work. A few re-declared public events
 * are raised from those handlers afterwards, while most other inherited events throw on
 * subscription. MouseDown and MouseUp share mouseDownRowHandle, so a click on a selected row keeps
 * the selection and toggles check boxes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Localization;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using System;
using CALVETIX.Shared;
using CALVETIX.Visual.Controls.Properties;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Implements ISkinAdaption so that AdaptToSkin can re-measure fonts and resize the indicator
    /// column whenever the hosting code applies a new skin.
    /// </summary>
    public class IPEGridView : GridView, ISkinAdaption
    {
        /// <summary>
        /// True only while SetRowCellValueCore is writing one value into several rows. While it is
        /// set, nested SetRowCellValueCore calls and ApplyColumnsFilterCore return at once, and the
        /// InvalidValueException handler does not forward errors to subscribers. It is cleared in a
        /// finally block, so an exception during the update cannot leave the view blocked.
        /// </summary>
        private bool gridUpdate = false;
        /// <summary>
        /// Holds the one validation error that was suppressed during a multi-row write. It is set
        /// either by the InvalidValueException handler, when it switches ExceptionMode to NoAction,
        /// or by a failed write in SetCellValuesCellSelect or SetCellValuesRowSelect.
        /// RefreshAfterDataUpdate and RestoreFocus read it, and SetRowCellValueCore raises it once
        /// and then resets it to null.
        /// </summary>
        private InvalidValueExceptionEventArgs invalidValueException = null;
        /// <summary>
        /// Skin last passed to AdaptToSkin, handed to CsvFilterHelper when the CSV filter dialog
        /// opens; it stays null if AdaptToSkin was never called.
        /// </summary>
        private Skin currentGridSkin;

        /// <summary>
        /// Pixel width needed for the longest row number: digitWidth times the number of decimal
        /// digits in DataRowCount, or 0 when there are no data rows.
        /// </summary>
        private int rowNumberWidth;
        /// <summary>
        /// Minimum indicator width. It is captured from the base default in InitGrid and replaced
        /// whenever the IndicatorWidth property setter runs. SetIndicatorWidth never shrinks the
        /// indicator below it and falls back to it when row numbers are hidden.
        /// </summary>
        private int indicatorWidth;
        /// <summary>
        /// Advance width of one digit in the header font, measured by GetDigitWidth;
        /// CalcRowNumberWidth multiplies it by the digit count.
        /// </summary>
        private int digitWidth;
        /// <summary>
        /// Outcome of the last multi-row write. MouseDown sets it to true before committing the
        /// editor, because only the multi-row path of SetRowCellValueCore assigns it; a single-row
        /// write therefore reads as success.
        /// </summary>
        private bool setValueSuccessfull;
        /// <summary>
        /// Cursor that was current when sorting started, restored by the EndSorting handler after
        /// the wait cursor.
        /// </summary>
        private Cursor oldCorsor = null;

        /// <summary>
        /// Fixed pixel allowances used by the minimum size calculations: 17 for a scrollbar, 2
        /// between the auto-filter row and the data rows, and 6 for the border in each direction.
        /// </summary>
        private const int ScrollbarHeight = 17;
        private const int ScrollbarWidth = 17;
        private const int FilterSeperatorHeight = 2;
        private const int BorderHeight = 6;
        private const int BorderWidth = 6;

        #region Construction / Destruction

        /// <summary>
        /// Delegates to the owner-grid constructor with null, so InitGrid runs for views created
        /// either way.
        /// </summary>
        public IPEGridView() : this(null)
        {

        }

        /// <summary>
        /// Row handle of a click that MouseDown took over, or int.MinValue when it did not. MouseUp
        /// does nothing while the value is int.MinValue, and it only acts when the button is
        /// released on the same row, or when the press was on the new-item row. The field is reset
        /// at the start of every MouseDown.
        /// </summary>
        private int mouseDownRowHandle = int.MinValue;

        public IPEGridView(GridControl ownerGrid)
            : base(ownerGrid)
        {

            // Event wiring and the indicator floor must be in place before the view is shown, so
            // initialization runs in the constructor.
            InitGrid();
        }


        /// <summary>
        /// Returns this class's own view name in place of the base GridView name.
        /// </summary>
        protected override string ViewName
        {
            get { return "IPEGridView"; }
        }

        #endregion Construction / Destruction

        #region Initialization

        /// <summary>
        /// Subscribes to the base events through the base qualifier. This class re-declares most of
        /// those events with new, either as accessors that throw or as separate public events it
        /// raises itself. Subscribing through this instead would either throw at construction or
        /// create a loop with the class's own public events.
        /// </summary>
        private void InitGrid()
        {

            // Row-wide focus rectangle by default, matching the DefaultValue attribute on the
            // FocusRectStyle override so the designer does not serialize it.
            FocusRectStyle = DrawFocusRectStyle.RowFocus;

            base.CustomFilterDialog += IPEGridView_CustomFilterDialog;
            base.ShowFilterPopupListBox += IPEGridView_ShowFilterPopupListBox;
            base.MouseDown += IPEGridView_MouseDown;
            base.MouseUp += IPEGridView_MouseUp;
            base.KeyDown += IpeGridViewKeyDown;
            base.DoubleClick += IPEGridView_DoubleClick;
            // PopupMenuShowing is not re-declared here, only the older ShowGridMenu name is, so
            // the plain subscription reaches the base event.
            PopupMenuShowing += IPEGridView_ShowGridMenu;
            base.CustomColumnSort += IPEGridView_CustomColumnSort;
            base.StartSorting += IPEGridView_StartSorting;
            base.EndSorting += IPEGridView_EndSorting;
            base.InvalidValueException += IPEGridView_InvalidValueException;
            base.CustomDrawRowIndicator += IPEGridView_CustomDrawRowIndicator;
            // Keeps the indicator wide enough when rows are added or removed, for example when the
            // count grows from 99 to 100 and a third digit is needed.
            base.RowCountChanged += IPEGridView_RowCountChanged;

            // Read before any row numbers are applied, so the floor is the base default width
            // rather than a width already widened for numbers.
            indicatorWidth = IndicatorWidth;
        }

        /// <summary>
        /// Recomputes the digit width, row-number width and indicator width each time the view
        /// becomes visible, because measuring text needs the view info and the appearance fonts in
        /// effect at that moment.
        /// </summary>
        protected override void OnVisibleChanged()
        {
            base.OnVisibleChanged();

            if (IsVisible)
            {
                digitWidth = this.GetDigitWidth();
                // Order matters: CalcRowNumberWidth uses the digitWidth just measured, and
                // SetIndicatorWidth uses the rowNumberWidth just computed.
                this.CalcRowNumberWidth();
                this.SetIndicatorWidth();
                // Copies the selected-row text color into the hide-selection appearance, so
                // selected rows keep the same text color when the grid loses focus.
                PaintAppearance.HideSelectionRow.ForeColor = PaintAppearance.SelectedRow.ForeColor;
            }
        }

        /// <summary>
        /// Sets the indicator width to icon width plus margins plus row-number width, never below
        /// the indicatorWidth floor. Worked example: with no skin painter, 16 + 9 + (3 digits × 6
        /// px) = 43, so a floor of 30 gives 43. With row numbers turned off, the floor is used
        /// unchanged.
        /// </summary>
        private void SetIndicatorWidth()
        {
            // Defaults for the indicator icon width and the content margins, used as lower bounds
            // even when a skin supplies smaller values.
            int iw = 16;
            int imW = 9;

            // The indicator painter is a SkinIndicatorObjectPainter only under skinned paint
            // styles; otherwise this is null and the defaults above apply.
            SkinIndicatorObjectPainter paint = this.ViewInfo != null && ViewInfo.Painter != null ? ViewInfo.Painter.ElementsPainter.Indicator as SkinIndicatorObjectPainter : null;
            if (paint != null)
            {
                // Takes the skin's indicator image width when it is larger than 16, so the focus
                // arrow never overlaps the number.
                iw = Math.Max(paint.Element.HasImage ? paint.Element.Image.Image.Width : 0, iw);
                imW = Math.Max(paint.Element.ContentMargins.Width, imW);
            }

            int neededWidth = iw + imW + rowNumberWidth;
            // Writes base.IndicatorWidth directly; going through the IndicatorWidth override would
            // overwrite the indicatorWidth floor with the widened value.
            base.IndicatorWidth = OptionsView.ShowRowNumbersInIndicatorColumn ? Math.Max(indicatorWidth, neededWidth) : indicatorWidth;
        }

        /// <summary>
        /// Measures one digit as the width of "00" minus the width of "0". TextRenderer adds the
        /// same padding to both strings, so the difference is one digit's advance. Example: if "0"
        /// measures 13 px and "00" measures 19 px, the digit width is 6.
        /// </summary>
        private int GetDigitWidth()
        {
            if (ViewInfo == null)
            {
                // Falling back to 6 is ok for standard fonts.
                return 6;
            }

            // Uses the header panel font because the indicator column is painted in header style.
            Font f = ViewInfo.GroupPanel.ViewInfo.PaintAppearance.HeaderPanel.Font;
            return TextRenderer.MeasureText("00", f).Width - TextRenderer.MeasureText("0", f).Width;
        }

        /// <summary>
        /// Digit count is 1 + floor(log10(DataRowCount)). For example, 9 rows give 1 digit, 10 give
        /// 2, 999 give 3 and 1000 give 4. A count of zero is handled separately, since log10(0) is
        /// negative infinity.
        /// </summary>
        private void CalcRowNumberWidth()
        {
            int rc = DataRowCount;
            if (rc > 0)
            {
                int digits = 1 + (int)Math.Log10(rc);
                rowNumberWidth = digitWidth * digits;
            }
            else
            {
                // With no data rows, no room is reserved for numbers; SetIndicatorWidth then only
                // needs icon and margins.
                rowNumberWidth = 0;
            }
        }

        #endregion Initialization

        #region event handling

        /// <summary>
        /// Keeps the indicator width in step with the digit count as rows are added, removed or
        /// filtered out.
        /// </summary>
        private void IPEGridView_RowCountChanged(object sender, EventArgs e)
        {
            this.CalcRowNumberWidth();
            this.SetIndicatorWidth();
        }

        /// <summary>
        /// When row numbers are enabled, writes a right-aligned number into each data row's
        /// indicator, then forwards to subscribers of this class's CustomDrawRowIndicator event.
        /// For the rows skipped below, the early return also means subscribers are not called while
        /// row numbers are on.
        /// </summary>
        private void IPEGridView_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            if (OptionsView.ShowRowNumbersInIndicatorColumn)
            {
                int handle = e.RowHandle;
                // New-item, auto-filter and invalid handles, and every negative handle (group rows
                // in DevExpress have negative handles), get no number.
                if (handle == GridControl.NewItemRowHandle || handle == GridControl.AutoFilterRowHandle
                    || handle == GridControl.InvalidRowHandle || handle < 0)
                {
                    return;
                }
                if (OptionsView.ShowSourceIndexAsRowNumber)
                {
                    // Shows the row's index in the data source, which is zero-based and stays with
                    // the record when the view is sorted or filtered.
                    int sourceIndex = GetDataSourceRowIndex(handle);
                    e.Info.DisplayText = sourceIndex.ToString();
                }
                else
                {
                    // Shows the one-based position in the current view: handle 0 is drawn as 1, so
                    // numbers change when the view is re-sorted.
                    e.Info.DisplayText = (handle + 1).ToString();
                }
                e.Info.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            }

            if (CustomDrawRowIndicator != null)
            {
                CustomDrawRowIndicator(sender, e);
            }
        }

        /// <summary>
        /// Decides how an editing error is shown. A HideException wrapped in an
        /// EditorValueException is silenced. If no editor is open, the editor is reopened with the
        /// rejected value unless several rows are selected. If an editor is open, the built-in
        /// invalid-value text is replaced by the editor's own error text. During a multi-row write,
        /// ApplicationExceptions are held back for SetRowCellValueCore.
        /// </summary>
        private void IPEGridView_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {

            // Subscribers are not told while gridUpdate is set; the held error is raised once by
            // SetRowCellValueCore after the whole multi-row write.
            if (!gridUpdate && InvalidValueException != null)
            {
                InvalidValueException(sender, e);
            }

            if (e.ExceptionMode == ExceptionMode.DisplayError)
            {

                EditorValueException editorValueException = e.Exception as EditorValueException;

                if (editorValueException != null)
                {

                    // A HideException as the source signals that the editor was hidden on purpose,
                    // so nothing is displayed.
                    if (editorValueException.SourceException is DevExpress.Utils.HideException)
                    {

                        e.ExceptionMode = ExceptionMode.NoAction;

                    }
                    else
                    {

                        IPEGridView grd = sender as IPEGridView;
                        if (grd != null)
                        {

                            if (grd.ActiveEditor == null)
                            {

                                // Treats a multi-select view that has exactly one selected row
                                // like a single-select view, so the editor may reopen; with zero
                                // or two or more selected rows it stays closed.
                                bool singleMultiSelect = this.IsMultiSelect;
                                if (singleMultiSelect && this.GetSelectedRows().Length == 1)
                                {

                                    singleMultiSelect = false;

                                }

                                if (!singleMultiSelect)
                                {

                                    // Reopens the editor on the focused cell and puts the rejected
                                    // value back, so the user can correct it instead of losing the
                                    // input.
                                    grd.ShowEditor();

                                    if (grd.ActiveEditor != null)
                                    {

                                        grd.ActiveEditor.EditValue = e.Value;
                                        // Returns with ExceptionMode still DisplayError, so the
                                        // grid shows the error next to the reopened editor.
                                        return;

                                    }

                                }

                                // Reached when the editor could not be reopened or several rows
                                // are selected; the message is suppressed here and kept for
                                // SetRowCellValueCore and RestoreFocus to show later.
                                e.ExceptionMode = ExceptionMode.NoAction;
                                invalidValueException = e;

                            }
                            else
                            {

                                // Only an editor that already carries its own error text can
                                // supply a more specific message.
                                if (!string.IsNullOrEmpty(grd.ActiveEditor.ErrorText))
                                {

                                    // A resource-based localizer yields the built-in default text.
                                    // Only that generic text is replaced; a custom ErrorText set
                                    // by another handler is kept.
                                    XtraLocalizer<DevExpress.XtraEditors.Controls.StringId> localizer = new DevExpress.XtraEditors.Controls.Localizer().CreateResXLocalizer();
                                    if (localizer.GetLocalizedString(DevExpress.XtraEditors.Controls.StringId.InvalidValueText).Equals(e.ErrorText))
                                    {

                                        e.ErrorText = grd.ActiveEditor.ErrorText;

                                    }

                                }

                            }
                        }

                    }

                }
                else
                {

                    // Outside an editor, exceptions other than ApplicationException keep their
                    // default display; ApplicationExceptions raised while several rows are written
                    // are collected instead of shown per row.
                    if (gridUpdate)
                    {
                        ApplicationException appEx = e.Exception as ApplicationException;
                        if (appEx != null)
                        {

                            e.ExceptionMode = ExceptionMode.NoAction;
                            invalidValueException = e;

                        }
                    }
                }
            }
        }

        #endregion event handling

        #region ISkinAdaption Members

        /// <summary>
        /// Applies a new skin: stores it for the CSV filter dialog, sets the empty-area background
        /// from the style guide and re-measures the indicator. The measuring steps run in the same
        /// order as in OnVisibleChanged, each using the previous result.
        /// </summary>
        public void AdaptToSkin(DevExpress.Skins.Skin currentSkin)
        {

            currentGridSkin = currentSkin;
            this.Appearance.Empty.BackColor = IPEStyleGuide.GetControlBackColor(currentSkin);

            digitWidth = GetDigitWidth();
            CalcRowNumberWidth();
            SetIndicatorWidth();

            // The skin may have changed the selected-row color, so the hide-selection color is
            // copied again.
            PaintAppearance.HideSelectionRow.ForeColor = PaintAppearance.SelectedRow.ForeColor;
        }

        #endregion ISkinAdaption Members

        /// <summary>
        /// Supplies the application's own column customization form whenever the base view opens
        /// the customizer.
        /// </summary>
        protected override CustomizationForm CreateCustomizationForm()
        {
            return new IPECustomizationForm(this);
        }

        #region need to inject some code into the derived control, call the base-control instead.

        /// <summary>
        /// Sets the grid control this View is associated with.
        /// </summary>
        /// <param name="newControl">The <b>GridControl</b> to assign to this View.</param>
        protected internal virtual void SetGridControl(GridControl newControl)
        {
            // Returns early when the control does not change, so the view is not added to the view
            // collection twice and OnGridControlChanged does not fire needlessly.
            GridControl oldControl = this.GridControl;
            if (oldControl == newControl)
                return;
            this.GridControl = newControl;
            // The view registers itself in the new control's ViewCollection only when it is not
            // held in a ViewRepository.
            if (this.GridControl != null && this.ViewRepository == null)
                this.GridControl.ViewCollection.Add((BaseView)this);
            // Passes the previous control so base code can detach from it.
            OnGridControlChanged(oldControl);
        }

        #region graphic options

        /// <summary>
        /// The base view calls these factories to create its option objects. The typed
        /// OptionsBehavior, OptionsView and OptionsFilter properties further down cast the results
        /// back to these classes, so each factory must keep returning the matching class.
        /// </summary>
        protected override ColumnViewOptionsBehavior CreateOptionsBehavior()
        {
            IPEGridOptionsBehavior behavior = new IPEGridOptionsBehavior();

            return behavior;
        }

        protected override GridOptionsDetail CreateOptionsDetail()
        {
            IPEGridOptionsDetail details = new IPEGridOptionsDetail();

            return details;
        }

        protected override GridOptionsCustomization CreateOptionsCustomization()
        {
            GridOptionsCustomization customization = new IPEGridOptionsCustomization();

            return customization;
        }

        protected override ColumnViewOptionsSelection CreateOptionsSelection()
        {
            IPEGridOptionsSelection selection = new IPEGridOptionsSelection();

            return selection;
        }

        /// <summary>
        /// OptionsView uses a direct cast to IPEGridOptionsView, so any object of another type
        /// returned here would make that property throw.
        /// </summary>
        protected override ColumnViewOptionsView CreateOptionsView()
        {
            IPEGridOptionsView view = new IPEGridOptionsView();

            return view;
        }

        protected override OptionsLayoutBase CreateOptionsLayout()
        {
            IPEOptionsLayoutGrid layout = new IPEOptionsLayoutGrid();

            return layout;
        }
        #endregion graphic options

        #region filter options

        protected override ColumnViewOptionsFilter CreateOptionsFilter()
        {
            IPEColumnViewOptionsFilter options = new IPEColumnViewOptionsFilter();

            return options;
        }

        /// <summary>
        /// Turns the text typed in the auto-filter row into a filter and adjusts wildcard handling.
        /// A leading * or % forces a Contains search, while text without one under a Contains
        /// condition becomes StartsWith. Example: typing "*abc" yields Contains with abc, and
        /// typing "abc" yields StartsWith with abc. Other operators pass through unchanged.
        /// </summary>
        protected override ColumnFilterInfo CreateFilterRowInfo(GridColumn column, object _value)
        {
            string svalue = _value == null ? null : _value.ToString();

            // A null or empty cell clears that column's auto filter instead of filtering for an
            // empty value.
            if (_value == null || svalue == string.Empty)
            {
                return ColumnFilterInfo.Empty;
            }

            DevExpress.XtraGrid.Columns.AutoFilterCondition condition = ResolveAutoFilterCondition(column);
            CriteriaOperator opr = CreateAutoFilterCriterion(column, condition, _value, svalue);

            if (opr == null)
            {
                return ColumnFilterInfo.Empty;
            }

            // Only function-style criteria such as Contains and StartsWith are rewritten; any
            // other operator, such as equals, is returned as built.
            FunctionOperator fun = opr as FunctionOperator;

            if (fun == null)
            {
                return new ColumnFilterInfo(ColumnFilterType.AutoFilter, _value, opr, string.Empty);
            }

            // Rewriting needs a property operand and a value operand; anything shorter or shaped
            // differently is returned unchanged.
            if (fun.Operands.Count < 2)
            {
                return new ColumnFilterInfo(ColumnFilterType.AutoFilter, _value, opr, string.Empty);
            }

            OperandProperty oProp = fun.Operands[0] as OperandProperty;
            OperandValue oValue = fun.Operands[1] as OperandValue;

            if (oProp == null || oValue == null)
            {
                return new ColumnFilterInfo(ColumnFilterType.AutoFilter, _value, opr, string.Empty);
            }

            // The value operand's text form is quoted, so "*abc" appears as '*abc' and the checks
            // below look for a quote followed by the wildcard.
            string sOVal = (oValue).ToString();

            switch (fun.OperatorType)
            {
                case FunctionOperatorType.Contains:
                    {
                        // Removes the quote and wildcard at the front and the closing quote at the
                        // end: '*abc' becomes abc, which is stored back as the operand so the
                        // search text no longer holds the wildcard.
                        if (sOVal.StartsWith("'*") || sOVal.StartsWith("'%"))
                        {
                            sOVal = sOVal.Remove(0, 2);
                            fun.Operands[1] = (CriteriaOperator)sOVal.Remove(sOVal.Length - 1);
                        }
                        else
                        {
                            // Without a leading wildcard, a Contains condition is narrowed to
                            // StartsWith, so plain text matches only at the beginning.
                            fun.OperatorType = FunctionOperatorType.StartsWith;
                        }

                        break;
                    }
                case FunctionOperatorType.StartsWith:
                    {
                        if (sOVal.StartsWith("'*") || sOVal.StartsWith("'%"))
                        {
                            // A StartsWith condition with a leading wildcard is widened to
                            // Contains and its operand stripped the same way.
                            fun.OperatorType = FunctionOperatorType.Contains;
                            sOVal = sOVal.Remove(0, 2);
                            fun.Operands[1] = (CriteriaOperator)sOVal.Remove(sOVal.Length - 1);
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // The FunctionOperator was changed in place, so returning opr returns the rewritten
            // criterion.
            return new ColumnFilterInfo(ColumnFilterType.AutoFilter, _value, opr, string.Empty);
        }

        #endregion filter options

        #region test

        #region not supported events / members

        /// <summary>
        /// From here on, each inherited event re-declared with add and remove accessors that throw
        /// is unsupported: subscribing fails at once with an exception naming the event, and the
        /// attributes hide it from the designer and IntelliSense. The view itself reaches the base
        /// events through the base qualifier where it needs them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new event LayoutAllowEventHandler BeforeLoadLayout
        {
            add { throw new Exception("The IPEGridView does not support the BeforeLoadLayout Event."); }
            remove { throw new Exception("The IPEGridView does not support the BeforeLoadLayout Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new event EventHandler DataSourceChanged
        {
            add { throw new Exception("The IPEGridView does not support the DataSourceChanged Event."); }
            remove { throw new Exception("The IPEGridView does not support the DataSourceChanged Event."); }
        }

        /// <summary>
        /// Raised by IPEGridView_DoubleClick only for double clicks on data or new-item rows, never
        /// on headers or the auto-filter row.
        /// </summary>
        public new event EventHandler DoubleClick;

        /// <summary>
        /// Raised by the InvalidValueException handler outside multi-row writes, and once by
        /// SetRowCellValueCore for the error held back during such a write.
        /// </summary>
        public new event InvalidValueExceptionEventHandler InvalidValueException;

        /// <summary>
        /// Raised by IpeGridViewKeyDown only when the key was not already handled as a Delete for
        /// DeleteSelection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true),
        Description("Fires when a key is pressed while the View has focus."), Category("Key")]
        public new event KeyEventHandler KeyDown;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new event KeyPressEventHandler KeyPress
        {
            add { throw new Exception("The IPEGridView does not support the KeyPress Event."); }
            remove { throw new Exception("The IPEGridView does not support the KeyPress Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new event KeyEventHandler KeyUp
        {
            add { throw new Exception("The IPEGridView does not support the KeyUp Event."); }
            remove { throw new Exception("The IPEGridView does not support the KeyUp Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new event EventHandler Layout
        {
            add { throw new Exception("The IPEGridView does not support the Layout Event."); }
            remove { throw new Exception("The IPEGridView does not support the Layout Event."); }
        }

        /// <summary>
        /// Raised by IPEGridView_MouseDown after its own processing, including clicks it marked as
        /// handled.
        /// </summary>
        public event MouseEventHandler MouseDown;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new event MouseEventHandler MouseMove
        {
            add { throw new Exception("The IPEGridView does not support the MouseMove Event."); }
            remove { throw new Exception("The IPEGridView does not support the MouseMove Event."); }
        }

        /// <summary>
        /// MouseUp is handled inside the view to finish clicks started in MouseDown, so outside
        /// subscriptions are refused.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new event MouseEventHandler MouseUp
        {
            add { throw new Exception("The IPEGridView does not support the MouseUp Event."); }
            remove { throw new Exception("The IPEGridView does not support the MouseUp Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new event MouseEventHandler MouseWheel
        {
            add { throw new Exception("The IPEGridView does not support the MouseWheel Event."); }
            remove { throw new Exception("The IPEGridView does not support the MouseWheel Event."); }
        }

        /// <summary>
        /// The view relies on the base RowCountChanged itself to keep the row-number indicator wide
        /// enough.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new event EventHandler RowCountChanged
        {
            add { throw new Exception("The IPEGridView does not support the RowCountChanged Event."); }
            remove { throw new Exception("The IPEGridView does not support the RowCountChanged Event."); }
        }

        #endregion not supported events / members

        /// <summary>
        /// Skips filtering during a multi-row write so rows do not vanish mid-update;
        /// SetRowCellValueCore re-applies the filter afterwards. With an empty data source,
        /// filtering runs only when no filter string is active, so clearing a filter works, while
        /// applying one to empty data is skipped.
        /// </summary>
        protected override void ApplyColumnsFilterCore(bool updateMru, bool ignoreActiveFilter)
        {
            if (gridUpdate)
            {
                return;
            }
            if (this.DataController.ListSourceRowCount > 0)
            {
                base.ApplyColumnsFilterCore(updateMru, ignoreActiveFilter);
            }
            else
            {
                if (string.IsNullOrEmpty(this.ActiveFilterString))
                    base.ApplyColumnsFilterCore(updateMru, ignoreActiveFilter);
            }
        }

        protected override List<IDataColumnInfo> GetFindToColumnsCollection()
        {
            return new List<IDataColumnInfo>(); //freeze the FindPanel
        }

        #endregion test


        /// <summary>
        /// After the base prepares the editor, swaps the base value-changing and mouse-down
        /// handlers for the wrappers below. The wrappers are removed before they are added, so a
        /// reused editor instance never ends up with them twice.
        /// </summary>
        protected override void UpdateEditor(RepositoryItem ritem, UpdateEditorInfoArgs args)
        {
            base.UpdateEditor(ritem, args);
            if (ActiveEditor == null) return;

            ActiveEditor.EditValueChanging -= OnActiveEditor_ValueChanging;
            ActiveEditor.MouseDown -= OnActiveEditor_MouseDown;

            ActiveEditor.EditValueChanging -= ActiveEditor_EditValueChanging;
            ActiveEditor.MouseDown -= ActiveEditor_MouseDown;

            ActiveEditor.EditValueChanging += ActiveEditor_EditValueChanging;
            ActiveEditor.MouseDown += ActiveEditor_MouseDown;
        }

        /// <summary>
        /// A CheckEdit whose value is null, in a column that does not allow the grayed state, keeps
        /// null instead of changing state; any other editor passes on to the base handler.
        /// </summary>
        private void ActiveEditor_EditValueChanging(object sender, ChangingEventArgs e)
        {
            CheckEdit ce = sender as CheckEdit;
            if (ce != null && ce.EditValue == null && !ce.Properties.AllowGrayed)
            {
                e.NewValue = null;
                return;
            }

            this.OnActiveEditor_ValueChanging(sender, e);
        }

        /// <summary>
        /// Swallows mouse presses on such a null, two-state CheckEdit so the base handler cannot
        /// toggle it.
        /// </summary>
        private void ActiveEditor_MouseDown(object sender, MouseEventArgs e)
        {
            CheckEdit ce = sender as CheckEdit;
            if (ce != null && ce.EditValue == null && !ce.Properties.AllowGrayed)
            {
                return;
            }

            this.OnActiveEditor_MouseDown(sender, e);
        }

        /// <summary>
        /// In multi-select views, a toggled CheckEdit is committed at once: the new value is
        /// validated through ValidatingEditor and, if valid, written with SetRowCellValueCore. That
        /// write copies it to every selected row.
        /// </summary>
        protected override void RaiseCellValueChanging(CellValueChangedEventArgs e)
        {
            base.RaiseCellValueChanging(e);

            // New-item, auto-filter and invalid rows never take part in multi-row writes.
            if (IsMultiSelect &&
                e.RowHandle != GridControl.NewItemRowHandle &&
                e.RowHandle != GridControl.AutoFilterRowHandle &&
                e.RowHandle != GridControl.InvalidRowHandle &&
                ActiveEditor is CheckEdit)
            {
                BaseContainerValidateEditorEventArgs args = new BaseContainerValidateEditorEventArgs(e.Value);
                this.RaiseValidatingEditor(args);
                if (args.Valid)
                {
                    // Passes fromEditor as true so the write is treated like a normal editor
                    // commit.
                    SetRowCellValueCore(e.RowHandle, e.Column, e.Value, true);
                }
            }
        }


        /// <summary>
        /// Writes a cell value and, when two or more rows are selected, copies it into the same
        /// column of every other selected row first. Handles change when EndDataUpdate re-sorts or
        /// regroups, so rows are tracked by data source index and mapped back to handles
        /// afterwards. The focused row is written last through the base.
        /// </summary>
        protected override void SetRowCellValueCore(int rowHndl, GridColumn column, object _value, bool fromEditor)
        {
            // Nested writes raised while the multi-row write is running are dropped; each row
            // there is written through DataController.SetRowValue instead.
            if (gridUpdate)
            {
                return;
            }

            // New-item and auto-filter rows are always written alone, whatever the selection.
            if (rowHndl == DevExpress.XtraGrid.GridControl.NewItemRowHandle ||
                rowHndl == DevExpress.XtraGrid.GridControl.AutoFilterRowHandle)
            {
                base.SetRowCellValueCore(rowHndl, column, _value, fromEditor);
                return;
            }
            else
            {
                //get all selcted rows
                int[] arrayRows = this.GetSelectedRows();
                // With zero or one selected row (in cell mode, rows that contain a selected cell),
                // the write is an ordinary single-cell write.
                if (arrayRows.Length < 2)
                {
                    base.SetRowCellValueCore(rowHndl, column, _value, fromEditor);
                    return;
                }
                else
                {
                    // Set before any data is touched, so ApplyColumnsFilterCore, nested writes and
                    // error forwarding are suspended for the whole update.
                    this.gridUpdate = true;

                    // The edited row is remembered by data source index, because its handle may
                    // change when the data update ends; the outer finally maps it back.
                    int rowindex = GetDataSourceRowIndex(rowHndl);
                    try
                    {
                        //get all rows to update
                        List<int> selectedDataRows;
                        // Display texts of the group rows that were collapsed, so the same groups
                        // can be collapsed again after regrouping.
                        List<string> collapsedGroupRowTexts;
                        //prepare the update process
                        int iRals = PrepareDataUpdate(rowHndl, column, arrayRows
                            , out selectedDataRows, out collapsedGroupRowTexts);

                        // Suspends sorting, grouping and repainting while rows are changed; the
                        // matching EndDataUpdate call is inside RefreshAfterDataUpdate, which runs
                        // in the finally block.
                        this.BeginDataUpdate();

                        try
                        {
                            //set the values for the rows to update
                            if (OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect)
                            {
                                // In cell-select mode, only rows with a selected cell in this
                                // column are written.
                                this.setValueSuccessfull = SetCellValuesCellSelect(selectedDataRows, rowHndl, column, _value, iRals);
                            }
                            else
                            {
                                // In row-select mode, this column is written in every selected
                                // row.
                                this.setValueSuccessfull = SetCellValuesRowSelect(selectedDataRows, rowHndl, column, _value, iRals);
                            }

                            //if the value of the editor differs from the value in the grid
                            if (!this.setValueSuccessfull && ActiveEditor != null &&
                                invalidValueException != null)
                            {
                                //set the value of the editor to the last changed value in the grid
                                ActiveEditor.ErrorText = invalidValueException.ErrorText;
                            }
                        }
                        finally
                        {
                            //save all selected grid cells                          
                            List<SelectedGridCell> selectedCells = new List<SelectedGridCell>();

                            // Selected cells are saved as data row index plus column before the
                            // refresh, because their handles may differ afterwards.
                            if (OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect)
                            {
                                GridCell[] cells = this.GetSelectedCells();
                                foreach (GridCell gc in cells)
                                {
                                    selectedCells.Add(new SelectedGridCell() { DataRowIndex = this.GetDataSourceRowIndex(gc.RowHandle), Column = gc.Column });
                                }
                            }

                            // Ends the data update, which may re-sort or regroup and so changes
                            // row handles.
                            RefreshAfterDataUpdate(column);

                            // Group row handles count down from -1. The loop walks -1, -2 and so
                            // on while the handle has children, and collapses each group whose
                            // text was recorded. Two groups with the same text are both collapsed.
                            int gridHandle = -1;
                            //restore all collapsed group rows
                            if (collapsedGroupRowTexts.Count > 0)
                            {
                                while (this.GetChildRowCount(gridHandle) > 0)
                                {
                                    if (collapsedGroupRowTexts.Contains(this.GetGroupRowDisplayText(gridHandle)))
                                    {
                                        this.CollapseGroupRow(gridHandle);
                                    }
                                    gridHandle--;
                                }
                            }

                            if (OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect)
                            {
                                foreach (SelectedGridCell gridcell in selectedCells)
                                {
                                    // Maps each saved data index back to its new handle before
                                    // reselecting the cell.
                                    this.SelectCell(this.GetRowHandle(gridcell.DataRowIndex), gridcell.Column);
                                }
                            }
                            else
                            {
                                foreach (int rowIndex in selectedDataRows)
                                {
                                    // Reselects rows by data index; handles alone would point at
                                    // different rows after a re-sort.
                                    this.SelectRow(this.GetRowHandle(rowIndex));
                                }
                            }

                            // Focuses the edited row again, identified by its data source index.
                            this.RestoreFocus(column, iRals);
                        }
                    }
                    finally
                    {
                        // Cleared before the final write, so the base write, its validation and
                        // the InvalidValueException handler behave normally for the edited row.
                        this.gridUpdate = false;

                        // The edited row was skipped by the multi-row writers and is written here,
                        // at its current handle, through the base implementation.
                        rowHndl = this.GetRowHandle(rowindex);
                        base.SetRowCellValueCore(rowHndl, column, _value, fromEditor);

                        // The filter was suppressed while gridUpdate was set; re-applying it now
                        // hides rows that no longer match the new value.
                        if (this.ActiveFilterEnabled && this.ActiveFilterCriteria != null)
                        {
                            this.ApplyColumnsFilter();
                        }
                    }
                }
            }

            // To avoid the raising the InvalidValueException several times.
            if (invalidValueException != null)
            {
                if (InvalidValueException != null)
                {
                    // Subscribers receive the held error once for the whole multi-row write
                    // instead of once per row.
                    this.InvalidValueException(this, this.invalidValueException);
                }
            }

            // Reached only after a multi-row write; the single-row paths return earlier.
            invalidValueException = null;
        }


        /// <summary>
        /// Prepares a multi-row write. It clears any held error, converts the selected handles into
        /// data source indexes and records the texts of collapsed group rows, then returns the
        /// edited row's data source index. Example: selected handles 0, -1 and 3 yield the data
        /// indexes of handles 0 and 3, because negative handles are group or special rows.
        /// </summary>
        private int PrepareDataUpdate(int rowHndl, GridColumn col, int[] rows, out List<int> selectedDataRows, out List<string> collapsedGroupRowTexts)
        {
            this.invalidValueException = null;
            if (this.ActiveEditor != null)
            {
                // Clears the column's error marker so a message left over from an earlier write is
                // not shown.
                this.SetColumnError(col, string.Empty);
            }

            int rowindex = this.GetDataSourceRowIndex(rowHndl);
            selectedDataRows = new List<int>();
            for (int i = 0; i < rows.Length; i++)
            {
                if (rows[i] >= 0)
                {
                    selectedDataRows.Add(this.GetDataSourceRowIndex(rows[i]));
                }
            }

            collapsedGroupRowTexts = new List<string>();
            // Group states are only recorded when grouping is allowed; otherwise the list stays
            // empty and the restore loop does nothing.
            if (this.OptionsCustomization.AllowGroup)
            {
                int gridHandle = -1;
                while (this.GetChildRowCount(gridHandle) > 0)
                {
                    // Only collapsed groups are recorded, because regrouping expands groups by
                    // default and only these need collapsing again.
                    if (!this.GetRowExpanded(gridHandle))
                    {
                        collapsedGroupRowTexts.Add(this.GetGroupRowDisplayText(gridHandle));
                    }
                    gridHandle--;
                }
            }
            return rowindex;
        }

        /// <summary>
        /// Ends the data update started by SetRowCellValueCore. If an error is held back, the
        /// editor is reopened with the rejected value. When any visible column is custom-sorted,
        /// the end of the update is wrapped in DataController.BeginUpdate and CancelUpdate,
        /// followed by Invalidate. That happens only when the edited column itself is neither
        /// sorted nor filtered.
        /// </summary>
        private void RefreshAfterDataUpdate(GridColumn column)
        {
            bool enableSort = false;
            // enableSort becomes true as soon as one visible column has custom sorting with an
            // active sort order.
            foreach (DevExpress.XtraGrid.Columns.GridColumn gc in this.Columns)
            {
                if (gc.Visible)
                {
                    if (gc.SortMode == DevExpress.XtraGrid.ColumnSortMode.Custom && gc.SortOrder != DevExpress.Data.ColumnSortOrder.None)
                    {
                        enableSort = true;
                        break;
                    }
                }
            }

            if (enableSort)
            {
                // Turned off again when the edited column is itself sorted, because then the rows
                // must move to their new positions.
                enableSort = column.SortOrder == DevExpress.Data.ColumnSortOrder.None;

                // Also turned off when the edited column carries a filter, so the changed rows are
                // re-evaluated against it.
                if (column.FilterInfo != null && column.FilterInfo.FilterCriteria != null)
                {
                    enableSort = false;
                }
            }

            if (enableSort)
            {
                this.DataController.BeginUpdate();
            }
            try
            {
                if (ActiveEditor != null && invalidValueException != null)
                {
                    // Value and error text are read before EndDataUpdate, because ending the
                    // update may close the editor.
                    object editValue = invalidValueException.Value;
                    string editErrorText = invalidValueException.ErrorText;
                    this.EndDataUpdate();

                    // If ending the update closed the editor, it is reopened with the rejected
                    // value and the error, so the user sees what failed.
                    if (this.ActiveEditor == null)
                    {
                        this.ShowEditor();
                        if (this.ActiveEditor != null)
                        {
                            this.ActiveEditor.EditValue = editValue;
                            this.ActiveEditor.ErrorText = editErrorText;
                        }
                    }
                }
                else
                {
                    this.EndDataUpdate();
                }
            }
            catch (DevExpress.Utils.HideException)
            {
                // Nothing to do.
            }
            finally
            {
                // Pairs with the BeginUpdate above; Invalidate then repaints the rows with their
                // new values.
                if (enableSort)
                {
                    this.DataController.CancelUpdate();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Focuses the row with the given data source index on the given column and scrolls it to
        /// the top if it is not fully visible. If a write failed, the column is marked with the
        /// exception message.
        /// </summary>
        private void RestoreFocus(GridColumn column, int index)
        {
            Application.DoEvents(); //weird construct is required, otherwise FocusedRowHandle doesn't work reliably
            // GetRowHandle returns a negative handle when the row is no longer in the view, for
            // example because it was filtered out, and focus then stays where it is.
            int iNewHndl = GetRowHandle(index);

            if (iNewHndl >= 0)
            {
                SetFocusedRowHandleCore(iNewHndl);
                FocusedColumn = column;

                // A row that is only partly visible or off screen becomes the top row.
                if (this.IsRowVisible(iNewHndl) != DevExpress.XtraGrid.Views.Grid.RowVisibleState.Visible)
                {
                    int iIdx = GetVisibleIndex(iNewHndl);
                    this.TopRowIndex = iIdx;
                }
            }

            // The held error is shown as a column error on the edited column.
            if (invalidValueException != null)
            {
                SetColumnError(column, invalidValueException.Exception.Message);
            }
        }

        /// <summary>
        /// Cell-select variant of the multi-row write. For each selected data row other than the
        /// edited one, it writes the value if that row has a selected cell in this column,
        /// recording the old value. On the first failure, all values written so far are restored
        /// and false is returned. Example: rows A, B and C are selected, A is edited, B succeeds
        /// and C throws, so B gets its old value back.
        /// </summary>
        private bool SetCellValuesCellSelect(IEnumerable<int> selectedDataRows, int rowHndl, GridColumn column, object valueToSet, int focusedRow)
        {
            Dictionary<int, object> dicValues = new Dictionary<int, object>();

            // The selected cells are read once; for every candidate row they are scanned for a
            // cell in the same row and column.
            GridCell[] cells = GetSelectedCells();

            foreach (int idx in selectedDataRows)
            {
                int _rowHndl = GetRowHandle(idx);

                // The edited row is skipped here and written by SetRowCellValueCore at the end.
                if (_rowHndl != rowHndl)
                {
                    foreach (GridCell cell in cells)
                    {
                        if (cell.Column == column && cell.RowHandle == _rowHndl)
                        {
                            object oldValue = GetRowCellValue(_rowHndl, column);

                            try
                            {
                                this.DataController.SetRowValue(_rowHndl, column.ColumnHandle, valueToSet);
                                // The old value is recorded only after a successful write, so
                                // rollback touches only rows that really changed.
                                dicValues.Add(idx, oldValue);
                            }
                            catch (Exception ex)
                            {
                                // The failure is kept as InvalidValueExceptionEventArgs holding
                                // the message, the exception and the value that was rejected.
                                invalidValueException = new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs(ex.Message, ex, valueToSet);

                                // rollback the changes
                                foreach (int key in dicValues.Keys)
                                {
                                    if (key != focusedRow)
                                    {
                                        _rowHndl = this.GetRowHandle(key);
                                        this.DataController.SetRowValue(_rowHndl, column.ColumnHandle, dicValues[key]);
                                    }
                                }

                                // Stops at the first failure; rows after it are never attempted.
                                return false;
                            }
                        }
                    }
                }
            }
            // True means every targeted row accepted the value, including the case where no other
            // row was targeted.
            return true;
        }

        /// <summary>
        /// Row-select variant: writes the value into this column of every selected data row except
        /// the edited one, with the same recording of old values and the same rollback on the first
        /// failure as SetCellValuesCellSelect.
        /// </summary>
        private bool SetCellValuesRowSelect(IEnumerable<int> selectedDataRows, int rowHndl, GridColumn column, object valueToSet, int focusedRow)
        {
            Dictionary<int, object> dicValues = new Dictionary<int, object>();
            foreach (int idx in selectedDataRows)
            {
                int _rowHndl = this.GetRowHandle(idx);
                if (_rowHndl != rowHndl)
                {
                    object oldValue = this.GetRowCellValue(_rowHndl, column);

                    try
                    {
                        this.DataController.SetRowValue(_rowHndl, column.ColumnHandle, valueToSet);
                        dicValues.Add(idx, oldValue);
                    }
                    catch (Exception ex)
                    {
                        invalidValueException = new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs(ex.Message, ex, valueToSet);

                        // rollback the changes
                        foreach (int key in dicValues.Keys)
                        {
                            if (key != focusedRow)
                            {
                                _rowHndl = this.GetRowHandle(key);
                                this.DataController.SetRowValue(_rowHndl, column.ColumnHandle, dicValues[key]);
                            }
                        }

                        return false;
                    }
                }
            }
            return true;
        }

        #endregion not supported events / members

        #region events

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler ColumnChanged
        {
            add
            {
                throw new Exception("The IPEGridView does not support the ColumnChanged Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the ColumnChanged Event.");
            }
        }

        /// <summary>
        /// When this event has subscribers, IPEGridView_CustomColumnSort calls them and skips the
        /// built-in natural and physical-unit comparison entirely.
        /// </summary>
        public new event CustomColumnSortEventHandler CustomColumnSort;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event CustomDrawEventHandler CustomDrawEmptyForeground
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomDrawEmptyForeground Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomDrawEmptyForeground Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event CustomDrawObjectEventHandler CustomDrawFilterPanel
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomDrawFilterPanel Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomDrawFilterPanel Event.");
            }
        }

        /// <summary>
        /// Subscriptions are refused because the view handles the base CustomFilterDialog itself to
        /// offer CSV-file filters.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event CustomFilterDialogEventHandler CustomFilterDialog
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomFilterDialog Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomFilterDialog Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event ConvertEditValueEventHandler CustomFilterDisplayText
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomFilterDisplayText Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomFilterDisplayText Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler DataManagerReset
        {
            add
            {
                throw new Exception("The IPEGridView does not support the DataManagerReset Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the DataManagerReset Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler EndGrouping
        {
            add
            {
                throw new Exception("The IPEGridView does not support the EndGrouping Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the EndGrouping Event.");
            }
        }

        /// <summary>
        /// The view uses the base StartSorting and EndSorting to show a wait cursor, and outside
        /// subscriptions are refused.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler EndSorting
        {
            add
            {
                throw new Exception("The IPEGridView does not support the EndSorting Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the EndSorting Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event FilterControlEventHandler FilterEditorCreated
        {
            add
            {
                throw new Exception("The IPEGridView does not support the FilterEditorCreated Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the FilterEditorCreated Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event FocusedColumnChangedEventHandler FocusedColumnChanged
        {
            add
            {
                throw new Exception("The IPEGridView does not support the FocusedColumnChanged Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the FocusedColumnChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new event InitNewRowEventHandler InitNewRow
        {
            add
            {
                throw new Exception("The IPEGridView does not support the InitNewRow Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the InitNewRow Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowCellAlignmentEventHandler RowCellDefaultAlignment
        {
            add
            {
                throw new Exception("The IPEGridView does not support the RowCellDefaultAlignment Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the RowCellDefaultAlignment Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowObjectEventHandler RowUpdated
        {
            add
            {
                throw new Exception("The IPEGridView does not support the RowUpdated Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the RowUpdated Event.");
            }
        }

        /// <summary>
        /// The base filter popup list is adjusted by IPEGridView_ShowFilterPopupListBox, and
        /// outside subscriptions are refused.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event FilterPopupListBoxEventHandler ShowFilterPopupListBox
        {
            add
            {
                throw new Exception("The IPEGridView does not support the ShowFilterPopupListBox Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the ShowFilterPopupListBox Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler StartGrouping
        {
            add
            {
                throw new Exception("The IPEGridView does not support the StartGrouping Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the StartGrouping Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler StartSorting
        {
            add
            {
                throw new Exception("The IPEGridView does not support the StartSorting Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the StartSorting Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event ValidateRowEventHandler ValidateRow
        {
            add
            {
                throw new Exception("The IPEGridView does not support the ValidateRow Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the ValidateRow Event.");
            }
        }
        #endregion events

        #region not supported events

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowHeightEventHandler CalcRowHeight
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CalcRowHeight Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CalcRowHeight Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event CellMergeEventHandler CellMerge
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CellMerge Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CellMerge Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event ColumnEventHandler ColumnWidthChanged
        {
            add
            {
                throw new Exception("The IPEGridView does not support the ColumnWidthChanged Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the ColumnWidthChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event CustomColumnSortEventHandler CustomColumnGroup
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomColumnGroup Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomColumnGroup Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomDrawColumnHeader Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomDrawColumnHeader Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowObjectCustomDrawEventHandler CustomDrawFooter
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomDrawFooter Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomDrawFooter Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event FooterCellCustomDrawEventHandler CustomDrawFooterCell
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomDrawFooterCell Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomDrawFooterCell Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event CustomDrawEventHandler CustomDrawGroupPanel
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomDrawGroupPanel Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomDrawGroupPanel Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowObjectCustomDrawEventHandler CustomDrawRowFooter
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomDrawRowFooter Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomDrawRowFooter Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event FooterCellCustomDrawEventHandler CustomDrawRowFooterCell
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomDrawRowFooterCell Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomDrawRowFooterCell Event.");
            }
        }

        /// <summary>
        /// Raised by IPEGridView_CustomDrawRowIndicator after the row number has been set, so
        /// subscribers can change the number's appearance or draw over it.
        /// </summary>
        public new event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowObjectCustomDrawEventHandler CustomDrawRowPreview
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomDrawRowPreview Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomDrawRowPreview Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event CustomSummaryEventHandler CustomSummaryCalculate
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomSummaryCalculate Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomSummaryCalculate Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event CustomSummaryExistEventHandler CustomSummaryExists
        {
            add
            {
                throw new Exception("The IPEGridView does not support the CustomSummaryExists Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the CustomSummaryExists Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event DragObjectDropEventHandler DragObjectDrop
        {
            add
            {
                throw new Exception("The IPEGridView does not support the DragObjectDrop Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the DragObjectDrop Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event DragObjectOverEventHandler DragObjectOver
        {
            add
            {
                throw new Exception("The IPEGridView does not support the DragObjectOver Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the DragObjectOver Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event DragObjectStartEventHandler DragObjectStart
        {
            add
            {
                throw new Exception("The IPEGridView does not support the DragObjectStart Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the DragObjectStart Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event GridMenuItemClickEventHandler GridMenuItemClick
        {
            add
            {
                throw new Exception("The IPEGridView does not support the GridMenuItemClick Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the GridMenuItemClick Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event GroupLevelStyleEventHandler GroupLevelStyle
        {
            add
            {
                throw new Exception("The IPEGridView does not support the BeforeLoadLayout Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the BeforeLoadLayout Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowEventHandler GroupRowCollapsed
        {
            add
            {
                throw new Exception("The IPEGridView does not support the GroupRowCollapsed Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the GroupRowCollapsed Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowAllowEventHandler GroupRowCollapsing
        {
            add
            {
                throw new Exception("The IPEGridView does not support the GroupRowCollapsing Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the GroupRowCollapsing Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowEventHandler GroupRowExpanded
        {
            add
            {
                throw new Exception("The IPEGridView does not support the GroupRowExpanded Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the GroupRowExpanded Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowAllowEventHandler GroupRowExpanding
        {
            add
            {
                throw new Exception("The IPEGridView does not support the GroupRowExpanding Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the GroupRowExpanding Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler HideCustomizationForm
        {
            add
            {
                throw new Exception("The IPEGridView does not support the HideCustomizationForm Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the HideCustomizationForm Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler LeftCoordChanged
        {
            add
            {
                throw new Exception("The IPEGridView does not support the LeftCoordChanged Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the LeftCoordChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event CustomMasterRowEventHandler MasterRowCollapsed
        {
            add
            {
                throw new Exception("The IPEGridView does not support the MasterRowCollapsed Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the MasterRowCollapsed Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event MasterRowCanExpandEventHandler MasterRowCollapsing
        {
            add
            {
                throw new Exception("The IPEGridView does not support the MasterRowCollapsing Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the MasterRowCollapsing Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event MasterRowEmptyEventHandler MasterRowEmpty
        {
            add
            {
                throw new Exception("The IPEGridView does not support the MasterRowEmpty Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the MasterRowEmpty Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event CustomMasterRowEventHandler MasterRowExpanded
        {
            add
            {
                throw new Exception("The IPEGridView does not support the MasterRowExpanded Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the MasterRowExpanded Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event MasterRowCanExpandEventHandler MasterRowExpanding
        {
            add
            {
                throw new Exception("The IPEGridView does not support the MasterRowExpanding Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the MasterRowExpanding Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event MasterRowGetChildListEventHandler MasterRowGetChildList
        {
            add
            {
                throw new Exception("The IPEGridView does not support the MasterRowGetChildList Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the MasterRowGetChildList Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event MasterRowGetLevelDefaultViewEventHandler MasterRowGetLevelDefaultView
        {
            add
            {
                throw new Exception("The IPEGridView does not support the MasterRowGetLevelDefaultView Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the MasterRowGetLevelDefaultView Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event MasterRowGetRelationCountEventHandler MasterRowGetRelationCount
        {
            add
            {
                throw new Exception("The IPEGridView does not support the MasterRowGetRelationCount Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the MasterRowGetRelationCount Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event MasterRowGetRelationNameEventHandler MasterRowGetRelationDisplayCaption
        {
            add
            {
                throw new Exception("The IPEGridView does not support the MasterRowGetRelationDisplayCaption Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the MasterRowGetRelationDisplayCaption Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event MasterRowGetRelationNameEventHandler MasterRowGetRelationName
        {
            add
            {
                throw new Exception("The IPEGridView does not support the MasterRowGetRelationName Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the MasterRowGetRelationName Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowHeightEventHandler MeasurePreviewHeight
        {
            add
            {
                throw new Exception("The IPEGridView does not support the MeasurePreviewHeight Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the MeasurePreviewHeight Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowCellStyleEventHandler RowCellStyle
        {
            add
            {
                throw new Exception("The IPEGridView does not support the RowCellStyle Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the RowCellStyle Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event RowStyleEventHandler RowStyle
        {
            add
            {
                throw new Exception("The IPEGridView does not support the RowStyle Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the RowStyle Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler ShowCustomizationForm
        {
            add
            {
                throw new Exception("The IPEGridView does not support the ShowCustomizationForm Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the ShowCustomizationForm Event.");
            }
        }

        /// <summary>
        /// The context menu is customized through PopupMenuShowing in IPEGridView_ShowGridMenu;
        /// this older event name is closed to subscribers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event PopupMenuShowingEventHandler ShowGridMenu
        {
            add
            {
                throw new Exception("The IPEGridView does not support the ShowGridMenu Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the ShowGridMenu Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler TopRowChanged
        {
            add
            {
                throw new Exception("The IPEGridView does not support the TopRowChanged Event.");
            }
            remove
            {
                throw new Exception("The IPEGridView does not support the TopRowChanged Event.");
            }
        }

        #endregion not supported events

        #region own events

        /// <summary>
        /// Raised from IpeGridViewKeyDown when Delete is pressed without modifiers while at least
        /// one row is selected; the view deletes nothing itself.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Description("Occurs after the DEL key has been pressed by an end-user.")]
        [Category("Action")]
        public new event EventHandler DeleteSelection;

        #endregion own events


        #region event handler

        /// <summary>
        /// Takes over the base custom filter dialog so it never appears. A CSV-file filter is built
        /// only when the view and column support it, the column has a field name, the view
        /// controller is a Control and the helper returns a non-empty filter string. The result is
        /// stored on the column and applied.
        /// </summary>
        private void IPEGridView_CustomFilterDialog(object sender, CustomFilterDialogEventArgs e)
        {
            e.Handled = true;
            // Starts with no filter, so every early return below leaves the column filter
            // unchanged by the dialog.
            e.FilterInfo = null;

            IPEGridView ipeGridView = sender as IPEGridView;

            if (ipeGridView == null)
            {
                return;
            }

            // CSV filtering has to be enabled both on the view options and on the column.
            if (!ipeGridView.OptionsFilter.SupportCSVFileFilter)
            {
                return;
            }

            IPEGridColumn gridCol = e.Column as IPEGridColumn;
            if (gridCol == null)
            {
                return;
            }

            if (!gridCol.SupportCSVFileFilter || string.IsNullOrEmpty(gridCol.FieldName))
            {
                return;
            }

            // The helper needs a Control as the parent of its dialog; the view's controller is
            // used for that.
            Control control = ViewController as Control;
            if (control == null)
            {
                return;
            }

            string filterString = CsvFilterHelper.GetCsvFilterString(
                control, currentGridSkin, gridCol.FieldName, ipeGridView.OptionsFilter.CSVFileFilterDefaultDirectory);

            if (string.IsNullOrEmpty(filterString))
            {
                return;
            }

            // The filter is named from a resource format and the column caption; the popup list
            // shows this same name again.
            string filterName = string.Format(Resources.GRIDVIEW_CSV_FILTER_FUNCTION_NAME, e.Column.Caption);
            // Kept on the column so IPEGridView_ShowFilterPopupListBox can offer the last CSV
            // filter again next time.
            gridCol.CSVFilterInfo = new ColumnFilterInfo(filterString, filterName);
            e.FilterInfo = gridCol.CSVFilterInfo;
        }

        /// <summary>
        /// Edits the column filter popup list. It finds the built-in custom filter entry by its
        /// localized text. Without CSV support the entry is removed. With CSV support it is
        /// relabeled as the CSV file selection, and the column's last CSV filter is added as a
        /// further entry.
        /// </summary>
        private void IPEGridView_ShowFilterPopupListBox(object sender, FilterPopupListBoxEventArgs e)
        {
            IPEGridColumn gridCol = e.Column as IPEGridColumn;
            if (gridCol == null)
            {
                return;
            }

            IPEGridView ipeGridView = sender as IPEGridView;
            if (ipeGridView == null)
            {
                return;
            }

            // Remove additional built in filter options from list
            int removeIdx = -1;
            string listItemName = GridLocalizer.Active.GetLocalizedString(GridStringId.PopupFilterCustom);
            // Stops at the first matching entry; if none matches, the list is left untouched.
            for (int i = 0; i < e.ComboBox.Items.Count; i++)
            {
                string item = e.ComboBox.Items[i].ToString();
                if ((item != null) && (item.Equals(listItemName)))
                {
                    removeIdx = i;
                    break;
                }
            }

            if (removeIdx < 0)
            {
                return;
            }

            // Support for CSV filters not enabled.
            if (!ipeGridView.OptionsFilter.SupportCSVFileFilter || !gridCol.SupportCSVFileFilter || string.IsNullOrEmpty(gridCol.FieldName))
            {
                e.ComboBox.Items.RemoveAt(removeIdx);
                return;
            }

            // Relabels the entry in place so choosing it still opens the custom filter dialog,
            // which is taken over by IPEGridView_CustomFilterDialog.
            FilterItem fi = e.ComboBox.Items[removeIdx] as FilterItem;
            if (fi != null)
            {
                fi.Text = Resources.GRIDVIEW_CSV_FILTER_SELECT;
            }

            if (gridCol.CSVFilterInfo != null)
            {
                // BeginUpdate and EndUpdate batch the insert below so the list repaints once.
                e.ComboBox.BeginUpdate();
                try
                {
                    // Insert CSV filter at right position
                    // (after builtin filters before filtering functions)
                    for (removeIdx = 0; removeIdx < e.ComboBox.Items.Count; removeIdx++)
                    {
                        object item = e.ComboBox.Items[removeIdx];
                        // Scans for the first FilterItem whose value is neither a FilterItem nor a
                        // ColumnFilterInfo; if there is none, the index ends at the item count and
                        // the entry is appended.
                        if (item is FilterItem)
                        {
                            object itemValue = (item as FilterItem).Value;
                            if (!(itemValue is FilterItem) && !(itemValue is ColumnFilterInfo))
                            {
                                break;
                            }
                        }
                    }
                    string filterName = string.Format(Resources.GRIDVIEW_CSV_FILTER_FUNCTION_NAME, e.Column.Caption);
                    // The inserted entry carries the stored ColumnFilterInfo, so selecting it
                    // re-applies the earlier CSV filter without reading the file again.
                    e.ComboBox.Items.Insert(removeIdx, new FilterItem(filterName, gridCol.CSVFilterInfo));
                }
                finally
                {
                    e.ComboBox.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Delete without Shift, Ctrl or Alt, with at least one selected row and a DeleteSelection
        /// subscriber, raises DeleteSelection and marks the key handled. Every other key is passed
        /// on to the public KeyDown event, and so is Delete when there is no DeleteSelection
        /// subscriber.
        /// </summary>
        private void IpeGridViewKeyDown(object sender, KeyEventArgs e)
        {
            if ((DeleteSelection != null) && (e.KeyCode == Keys.Delete) && (e.Modifiers == Keys.None) && (SelectedRowsCount > 0))
            {
                this.DeleteSelection(this, new EventArgs());
                e.Handled = true;
            }

            // A Delete consumed by DeleteSelection does not also reach KeyDown subscribers.
            if ((!e.Handled) && (KeyDown != null))
            {
                KeyDown(sender, e);
            }
        }

        /// <summary>
        /// Determines if the default behavior for mouse down events and double click events
        /// need to changed up 
        /// </summary>
        /// <param name="e">event args</param>
        /// <returns>true if there is a need to change the default behavior, false otherwise</returns>
        private bool IsSpecialMouseHandlingNeeded(MouseEventArgs e)
        {
            // Any Shift, Ctrl or Alt press is left to the base grid, so its range and toggle
            // selection keep working.
            if ((Control.ModifierKeys & (Keys.Shift | Keys.Control | Keys.Alt)) != 0)
            {
                return false;
            }
            // DXMouseEventArgs wraps the arguments so the hit can be tested and the event can be
            // marked handled.
            DXMouseEventArgs datEvent = DXMouseEventArgs.GetMouseArgs(e);
            if (datEvent.Button != MouseButtons.Left)
            {
                return false;
            }
            GridHitInfo hitInfo = CalcHitInfo(datEvent.Location);
            // Only valid hits inside a row qualify; the auto-filter row keeps its default
            // behavior.
            if (!hitInfo.IsValid || !hitInfo.InRow || hitInfo.RowHandle == GridControl.AutoFilterRowHandle)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes over left clicks on rows. Clicking a selected row or cell, or the new-item row,
        /// commits a pending edit (copied to all selected rows) and focuses the cell without
        /// changing the selection. In row-select mode an unselected row becomes the only selection.
        /// In cell-select mode a CheckEdit cell becomes the only selected cell. Handled presses set
        /// mouseDownRowHandle for MouseUp.
        /// </summary>
        private void IPEGridView_MouseDown(object sender, MouseEventArgs e)
        {

            mouseDownRowHandle = int.MinValue;
            DXMouseEventArgs datEvent = DXMouseEventArgs.GetMouseArgs(e);
            // Get necessary information from GridHitInfo.
            GridHitInfo hitInfo = CalcHitInfo(datEvent.Location);
            int index = hitInfo.RowHandle;

            // Any press on a row other than the focused one, including presses outside rows, first
            // asks BeforeLeaveRow; if leaving is refused, the press is marked handled and not
            // passed on.
            if (FocusedRowHandle != index)
            {

                RowAllowEventArgs ev = new RowAllowEventArgs(FocusedRowHandle, true);
                if (!RaiseBeforeLeaveRow(ev))
                {

                    datEvent.Handled = true;
                    return;

                }
            }

            // Presses that need no special handling go to subscribers and are left to the base
            // grid.
            if (!IsSpecialMouseHandlingNeeded(e))
            {
                if (MouseDown != null)
                {
                    MouseDown(sender, e);
                }
                return;

            }

            // ActiveEditor can be null. For example, for the GridColumn with the ReadOnly = True.
            if (ActiveEditor != null && ActiveEditor.IsModified && !ActiveEditor.DoValidate())
            {
                // A modified editor that fails validation keeps the press from doing anything, so
                // the invalid input stays visible.
                datEvent.Handled = true;
                return;
            }

            BaseEdit beActiveEditor = ActiveEditor;

            // A press on the focused row with a modified editor validates through the view as
            // well, so view-level validation rules apply before anything else happens.
            if (FocusedRowHandle == index && beActiveEditor != null && beActiveEditor.IsModified)
            {
                if (!ValidateEditor())
                {
                    // #119907, #117660
                    datEvent.Handled = true;
                    return;
                }
            }

            // Data source index of the clicked row. Committing the editor may re-sort the rows and
            // change the handle, which is recovered from this index.
            int datarow = GetDataSourceRowIndex(index);

            // The press is on something already selected, or on the new-item row, so the existing
            // selection must survive the click.
            if ((OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect ? IsCellSelected(index, hitInfo.Column) : IsRowSelected(index))
                || index == GridControl.NewItemRowHandle)
            {

                if (beActiveEditor != null && beActiveEditor.IsModified)
                {
                    // Preset to true because only the multi-row path of SetRowCellValueCore
                    // assigns it; a single-row write therefore counts as success.
                    setValueSuccessfull = true;

                    // Extract the editing value from the editor.
                    object data2Set = ActiveEditor is IPEBinDecHexOctEdit ? ExtractEditingValue(FocusedColumn, beActiveEditor.EditValue) : beActiveEditor.EditValue;

                    // Set the value to the focused column.
                    SetRowCellValueCore(FocusedRowHandle, FocusedColumn, data2Set, true);

                    // If the write failed and the editor closed, the editor is reopened with the
                    // value and the column error, and the click stops here so focus does not move
                    // away from the failing row.
                    if (!setValueSuccessfull)
                    {
                        // To avoid the HideEditor() call, and to fix the bug, that after the rightclick, 
                        // if the setValueSuccessfull is false, the row, which causes the error, wasn`t focused anymore.

                        if (this.ActiveEditor == null)
                        {
                            object editValue = beActiveEditor.EditValue;
                            string editErrorText = this.GetColumnError(FocusedColumn);

                            this.ShowEditor();
                            if (this.ActiveEditor != null)
                            {
                                this.ActiveEditor.EditValue = editValue;
                                this.ActiveEditor.ErrorText = editErrorText;
                            }
                        }
                        datEvent.Handled = true;
                        return;
                    }
                }

                if (index != GridControl.NewItemRowHandle)
                {
                    // Re-reads the clicked row's handle, which may have changed during the commit
                    // above.
                    index = GetRowHandle(datarow);
                }
                if (hitInfo.Column != null)
                {
                    // To avoid the InvalidFocusedRowException in scrolling lists with an active editor. #122093 
                    try
                    {
                        // A HideException means the open editor refused the focus change; the
                        // press is then dropped.
                        base.FocusedRowHandle = index;
                    }
                    catch (HideException)
                    {
                        return;
                    }

                    FocusedColumn = hitInfo.Column;
                    // Recorded so MouseUp knows this press was taken over on this row.
                    mouseDownRowHandle = index;

                    // The editor is always visible in the focused cells.
                    // But only if the hitInfo has an column through the RowSelect SelectionMode.
                    if (hitInfo.InRowCell)
                    {
                        ShowEditor();
                    }

                    // Marked handled so the base grid does not replace the existing
                    // multi-selection.
                    datEvent.Handled = true;
                }
                else
                {
                    // Prevent further processing for the indicator panel and 
                    // thus focused row movement
                    if (OptionsView.ShowIndicator &&
                        (hitInfo.HitPoint.X < IndicatorWidth || IndicatorWidth == -1 && hitInfo.HitPoint.X < 20))
                    {
                        // A press on the indicator of a selected row is marked handled so the
                        // focused row does not move; MouseUp then selects the whole row. An
                        // IndicatorWidth of -1 means automatic width, and the first 20 pixels are
                        // treated as indicator.
                        mouseDownRowHandle = index;
                        datEvent.Handled = true;
                    }

                }

                // No further processing.
                if (MouseDown != null)
                {
                    // Subscribers are notified even though the event was marked handled for the
                    // base grid.
                    MouseDown(sender, e);
                }

                return;
            }

            // Row-select mode with an unselected row: the pending edit is closed, the clicked row
            // becomes the only selected row, and the editor opens when a cell was hit.
            if (OptionsSelection.MultiSelectMode == GridMultiSelectMode.RowSelect)
            {
                if (hitInfo.Column != null)
                {
                    // To avoid the row selection, if row is not saved and the CloseEditor call comes from the evaluator
                    try
                    {
                        // CloseEditor commits the editor; a HideException means the value was
                        // rejected, so the editor is reopened and the click stops to keep the
                        // error message visible.
                        CloseEditor();
                    }
                    catch (HideException)
                    {
                        ShowEditor();
                        // This way, the error message won`t disappered because of the HideException.
                        datEvent.Handled = true;
                        return;
                    }

                    if (index != GridControl.NewItemRowHandle ||
                        index != GridControl.AutoFilterRowHandle)
                    {
                        index = GetRowHandle(datarow);
                    }

                    try
                    {
                        base.FocusedRowHandle = index;
                    }
                    catch (HideException)
                    {
                        return;
                    }

                    // BeginSelection and EndSelection group the clearing and reselecting into one
                    // selection change.
                    BeginSelection();
                    try
                    {
                        ClearSelection();
                        FocusedColumn = hitInfo.Column;
                        SelectRow(index);
                    }
                    finally
                    {
                        EndSelection();
                    }
                    // The editor is always visible in the focused cells.
                    // But only if the hitInfo has an column through the RowSelect SelectionMode.
                    if (hitInfo.InRowCell)
                    {

                        ShowEditor();

                    }

                    // prevents the FocusedRowHandle = invalidRowHandle
                    datEvent.Handled = true;

                    // #123407
                    if (ActiveEditor != null)
                    {
                        // mouseDownRowHandle has to be set only, if datEvent.Handled = true. 
                        // (Otherwise there will be some problems with parametrizing editors: #123407)
                        mouseDownRowHandle = index;
                    }
                }

                // Passes row-select presses to subscribers; presses outside any column in
                // row-select mode are otherwise left to the base grid.
                if (MouseDown != null)
                {
                    MouseDown(sender, e);
                }
                return;
            }

            // Multiselection with mixed Cell and Row Selection Mode. (CheckEdits have to be cell selected, normal columns mustn`t)
            var cellInfo = this.GetCellInfo(hitInfo);
            // Cell-select mode with an unselected cell: CheckEdit cells become the only selected
            // cell, while other editors are left to the base grid.
            if (cellInfo != null)
            {
                // CheckEdit-columns have to be cell selected
                GridCellInfo gci = cellInfo;
                if (gci != null)
                {
                    if (gci.Editor != null)
                    {
                        if (gci.Editor is DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)
                        {
                            try
                            {
                                // Same HideException handling as above: if the editor refuses the
                                // focus change, the press ends.
                                base.FocusedRowHandle = index;
                            }
                            catch (HideException)
                            {
                                return;
                            }

                            BeginSelection();
                            try
                            {
                                ClearSelection();
                                FocusedColumn = hitInfo.Column;
                                SelectCell(index, hitInfo.Column);
                            }
                            finally
                            {
                                EndSelection();
                            }
                            // Recorded so MouseUp can toggle the check box on the same cell.
                            mouseDownRowHandle = index;
                        }
                    }
                }
            }

            // Since the FocusedRowHandle is bound to the activeEditor, the indicatorpanel can only be selected, 
            // if the FocusedRowHandle is the current row. (-> Editor Focus -> Row Focus -> MouseDown) 
            // Otherwise the DevExpress.Utils.HideException would be raised (117636).
            if (hitInfo.Column == null)
            {

                // mouseDownRowHandle has to be set only, if datEvent.Handled = true. 
                // (Otherwise there will be some problems with parametrizing editors: #123407)
                mouseDownRowHandle = index;

                // The press is only marked handled when its row is already selected and the hit is
                // inside the indicator, which keeps focus from moving in that case.
                if (IsRowSelected(index) && OptionsView.ShowIndicator &&
                        (hitInfo.HitPoint.X < IndicatorWidth || IndicatorWidth == -1 && hitInfo.HitPoint.X < 20))
                {
                    datEvent.Handled = true;
                }

            }

            // Final notification of subscribers for presses the view did not finish earlier.
            if (MouseDown != null)
            {
                MouseDown(sender, e);
            }

        }

        /// <summary>
        /// Finishes a click that MouseDown took over on the same row. On the indicator, the whole
        /// row is selected. On a selected row or cell, the row and column are focused. In an
        /// editable view the editor is opened if needed, and a writable CheckEdit is toggled when
        /// the click landed in a cell.
        /// </summary>
        private void IPEGridView_MouseUp(object sender, MouseEventArgs e)
        {
            // Presses that MouseDown did not take over are ignored here.
            if (mouseDownRowHandle == int.MinValue)
            {
                return;
            }

            if (!IsSpecialMouseHandlingNeeded(e))
            {
                return;
            }
            DXMouseEventArgs datEvent = DXMouseEventArgs.GetMouseArgs(e);
            GridHitInfo hitInfo = CalcHitInfo(datEvent.Location);

            int index = hitInfo.RowHandle;
            // Releasing on a different row cancels the special handling; a press on the new-item
            // row always passes, because that row's handle can change once editing starts.
            if (mouseDownRowHandle != GridControl.NewItemRowHandle && mouseDownRowHandle != index)
            {
                return;
            }

            // Indicator click: the row is focused, any focused column is cleared and only this row
            // stays selected.
            if (hitInfo.Column == null)
            {
                // operator is a workaround problem of the datGrid
                // it must be checked that the indicatorpanel has the RowHandle of the ActiveEditor
                try
                {
                    base.FocusedRowHandle = index;
                }
                catch (HideException)
                {
                    return;
                }
                BeginSelection();
                try
                {
                    ClearSelection();
                    FocusedColumn = null;
                    SelectRow(index);
                }
                finally
                {
                    EndSelection();
                }
                datEvent.Handled = true;

                return;
            }

            // Focus moves to the released cell only when it is selected, so an unselected cell
            // does not pull focus in.
            if (OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect ? IsCellSelected(index, hitInfo.Column) : IsRowSelected(index))
            {
                try
                {
                    base.FocusedRowHandle = index;
                }
                catch (HideException)
                {
                    return;
                }
                FocusedColumn = hitInfo.Column;
            }

            if (Editable)
            {
                // In row-select mode, or after a press on the new-item row, the editor opens on
                // release if it is not open yet.
                if (OptionsSelection.MultiSelectMode == GridMultiSelectMode.RowSelect && ActiveEditor == null)
                {
                    ShowEditor();
                }
                else if (mouseDownRowHandle == GridControl.NewItemRowHandle)
                {
                    ShowEditor();
                }

                if (ActiveEditor != null)
                {
                    CheckEdit ce = ActiveEditor as CheckEdit;

                    // Read-only check boxes are never toggled.
                    if (ce != null && !ce.Properties.ReadOnly)
                    {
                        // Releases outside a data cell, such as on row borders, do not toggle.
                        if (!hitInfo.InRowCell)
                        {
                            return;
                        }

                        // A null check box in a two-state column is not toggled, matching the
                        // CheckEdit wrappers; otherwise one click flips the value, since the base
                        // grid's toggle on press was suppressed.
                        if (ce.Properties.AllowGrayed || ce.EditValue != null)
                        {
                            ce.Toggle();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes double clicks to subscribers only when the arguments carry a location and the hit
        /// is a data or new-item row; header, empty-area and auto-filter row double clicks are
        /// dropped.
        /// </summary>
        private void IPEGridView_DoubleClick(object sender, EventArgs e)
        {
            if (DoubleClick != null)
            {
                DXMouseEventArgs evt = e as DXMouseEventArgs;
                if (evt == null)
                {
                    return;
                }

                GridHitInfo info = CalcHitInfo(evt.Location);

                if (info.IsValid && info.InRow && info.RowHandle != GridControl.AutoFilterRowHandle)
                {
                    DoubleClick(sender, e);
                }
            }
        }

        /// <summary>
        /// Adjusts the grid context menu. It removes the built-in group-panel item and the built-in
        /// find-panel item, then adds its own toggles for the find panel, the group panel and row
        /// numbers. Menus that are disallowed, missing or raised for an invalid hit are left
        /// unchanged.
        /// </summary>
        private void IPEGridView_ShowGridMenu(object sender, PopupMenuShowingEventArgs e)
        {
            if (!e.Allow || e.Menu == null || e.Menu.Items == null || !e.HitInfo.IsValid)
            {
                return;
            }

            // Removes the GroupPanel menu item.
            if (OptionsView.ShowGroupPanel)
            {
                // Menu items are identified by the GridStringId stored in their Tag.
                DXMenuItem groupPanelmenuItem = null;
                foreach (DXMenuItem mi in e.Menu.Items)
                {
                    if (mi.Tag != null && (GridStringId)mi.Tag == GridStringId.MenuColumnGroupBox)
                    {
                        groupPanelmenuItem = mi;
                        break;
                    }
                }
                if (groupPanelmenuItem != null)
                {
                    e.Menu.Items.Remove(groupPanelmenuItem);
                }
            }

            // Ensures that only the first item added here starts a new group, so at most one
            // separator is drawn above the added items.
            bool seperatorItemAdded = false;

            // Removes the find panel menu items
            if (OptionsFind != null && OptionsFind.AllowFindPanel)
            {
                // Removes whichever built-in find-panel show or hide item comes first, so only the
                // view's own toggle remains.
                DXMenuItem filterRowItemToRemove = null;
                foreach (DXMenuItem mi in e.Menu.Items)
                {
                    if (mi.Tag != null && (GridStringId)mi.Tag == GridStringId.MenuColumnFindFilterShow)
                    {
                        filterRowItemToRemove = mi;
                        break;
                    }
                    if (mi.Tag != null && (GridStringId)mi.Tag == GridStringId.MenuColumnFindFilterHide)
                    {
                        filterRowItemToRemove = mi;
                        break;
                    }
                }
                if (filterRowItemToRemove != null)
                {
                    e.Menu.Items.Remove(filterRowItemToRemove);
                }

                //  Adds a show/hide FindPanel item.
                //  Hides the default menu for this option.
                if ((e.HitInfo.InGroupColumn || e.HitInfo.InColumnPanel || e.HitInfo.InGroupPanel || e.HitInfo.InColumn))
                {
                    // The toggle is added only for hits on headers, the column panel or the group
                    // panel.
                    DXMenuItem item = new DXMenuItem
                    {
                        Caption = FindPanelVisible ? GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnFindFilterShow) : GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnFindFilterHide),
                        Image = FindPanelVisible ? Resources.Find16 : Resources.Find16
                    };
                    // The separator is only drawn when other items are above it.
                    if (e.Menu.Items.Count > 0)
                    {
                        item.BeginGroup = true;
                        seperatorItemAdded = true;
                    }
                    item.Click += new EventHandler(findPanelItem_Click);
                    e.Menu.Items.Add(item);
                }
            }

            // Add groupings menu items and attach other anonymous event handlers
            if (OptionsView != null)
            {

                // The group panel toggle is offered only if the options allow users to hide the
                // group panel.
                if (OptionsView.UserCanHideGroupPanel)
                {
                    if ((e.HitInfo.InGroupColumn || e.HitInfo.InColumnPanel || e.HitInfo.InGroupPanel || e.HitInfo.InColumn))
                    {
                        DXMenuItem item = new DXMenuItem
                        {
                            Caption = base.OptionsView.ShowGroupPanel ? Resources.GRID_HIDE_GROUPING_PANEL : Resources.GRID_SHOW_GROUPING_PANEL
                        };
                        if (e.Menu.Items.Count > 0 && !seperatorItemAdded)
                        {
                            item.BeginGroup = true;
                            seperatorItemAdded = true;
                        }
                        item.Click += new EventHandler(groupPanelItem_Click);
                        e.Menu.Items.Add(item);
                    }
                }

                // The row-number toggle appears only for column header hits while the indicator
                // column is shown.
                if (OptionsView.UserCanHideRowNumbers)
                {
                    if (OptionsView.ShowIndicator && e.HitInfo.InColumn)
                    {
                        DXMenuItem item = new DXMenuItem();
                        item.Caption = OptionsView.ShowRowNumbersInIndicatorColumn
                            ? Resources.GRID_HIDE_ROW_NUMBERS
                            : Resources.GRID_SHOW_ROW_NUMBERS;

                        if (e.Menu.Items.Count > 0 && !seperatorItemAdded)
                        {
                            item.BeginGroup = true;
                            seperatorItemAdded = true;
                        }
                        item.Click += showRowNumbersItem_Click;
                        e.Menu.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the find panel according to its current visibility.
        /// </summary>
        private void findPanelItem_Click(object sender, EventArgs e)
        {
            if (FindPanelVisible)
            {
                HideFindPanel();
                return;
            }
            ShowFindPanel();
        }

        private void groupPanelItem_Click(object sender, EventArgs e)
        {
            OptionsView.ShowGroupPanel = !OptionsView.ShowGroupPanel;
        }

        /// <summary>
        /// The indicator width depends on the row-number option, so it is recomputed as soon as the
        /// option flips; rowNumberWidth is already current.
        /// </summary>
        private void showRowNumbersItem_Click(object sender, EventArgs e)
        {
            OptionsView.ShowRowNumbersInIndicatorColumn = !OptionsView.ShowRowNumbersInIndicatorColumn;
            SetIndicatorWidth();
        }

        /// <summary>
        /// Shows a wait cursor for the duration of a sort; the EndSorting handler restores the
        /// saved cursor.
        /// </summary>
        private void IPEGridView_StartSorting(object sender, EventArgs e)
        {
            oldCorsor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        private void IPEGridView_EndSorting(object sender, EventArgs e)
        {
            Cursor.Current = oldCorsor;
        }

        /// <summary>
        /// Gives CustomColumnSort subscribers full control of the comparison. Otherwise, when
        /// SortValuesRecognizingNumbers is on, it compares the text of custom-sorted IPEGridColumn
        /// values through StringSortingHelper, by physical unit or naturally depending on the
        /// column option. A null value compares as an empty string.
        /// </summary>
        private void IPEGridView_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {

            // in case of Grid Capturing #32466
            if (CustomColumnSort != null)
            {
                CustomColumnSort(sender, e);
                // Returns even if subscribers left Handled false, so the built-in comparison never
                // runs while a subscriber is attached.
                return;
            }

            if (!OptionsBehavior.SortValuesRecognizingNumbers)
            {
                return;
            }

            IPEGridColumn col = e.Column as IPEGridColumn;

            // Only columns with custom sort mode and an active sort order are compared here; all
            // others keep the default comparison.
            if (col != null && col.SortMode == ColumnSortMode.Custom && col.SortOrder != DevExpress.Data.ColumnSortOrder.None)
            {

                string val1 = e.Value1 == null ? string.Empty : e.Value1.ToString();
                string val2 = e.Value2 == null ? string.Empty : e.Value2.ToString();

                if (col.OptionsColumn != null && col.OptionsColumn.SortValuesByPhysicalUnit)
                {

                    e.Result = StringSortingHelper.ComparePhysicalValues(val1, val2);
                    e.Handled = true;

                }
                else
                {

                    e.Result = StringSortingHelper.CompareNaturally(val1, val2);
                    e.Handled = true;

                }

                return;
            }
        }

        /// <summary>
        /// Before a header click sorts, rebinds the same data source inside BeginUpdate and
        /// EndUpdate. This happens only when the grid sits directly in an XtraUserControl and
        /// exactly one column is sorted, and that column is not grouped.
        /// </summary>
        protected override void OnBeforeMouseSortColumn()
        {
            if (GridControl == null || !(GridControl.Parent is DevExpress.XtraEditors.XtraUserControl))
            {
                return;
            }

            DevExpress.XtraGrid.Columns.GridColumn column = SortInfo.Count == 1 ? SortInfo[0].Column : null;
            if (column == null || column.GroupIndex >= 0)
            {
                return;
            }

            GridControl.BeginUpdate();
            object dataSource = GridControl.DataSource;
            // Setting null and then the same object again makes the grid reload the data source.
            GridControl.DataSource = null;
            GridControl.DataSource = dataSource;
            GridControl.EndUpdate();
        }

        /// <summary>
        /// Identifies a selected cell by data source index and column instead of row handle, so it
        /// can be found again after the rows are re-sorted.
        /// </summary>
        private class SelectedGridCell
        {
            public GridColumn Column { get; set; }
            public int DataRowIndex { get; set; }
        }

        #endregion

        /// <summary>
        /// Empty override: calling it copies nothing to the clipboard, and it is hidden from
        /// IntelliSense.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void CopyToClipboard()
        {
        }

        /// <summary>
        /// Saves the layout without the active filter and find text: both are cleared before the
        /// base save and restored afterwards, so a loaded layout starts unfiltered.
        /// </summary>
        protected override void SaveLayoutCore(XtraSerializer serializer, object path, OptionsLayoutBase options)
        {
            CriteriaOperator activeFilter = base.ActiveFilterCriteria;
            if (base.ActiveFilterCriteria != null)
            {
                base.ActiveFilterCriteria = null;
            }

            string findFilterText = FindFilterText;
            if (!string.IsNullOrEmpty(findFilterText))
            {
                FindFilterText = string.Empty;
            }

            // At this point the serializer sees no filter and no find text.
            base.SaveLayoutCore(serializer, path, options);

            if (activeFilter != null)
            {
                base.ActiveFilterCriteria = activeFilter;
            }

            if (!string.IsNullOrEmpty(findFilterText))
            {
                FindFilterText = findFilterText;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override GridColumnCollection CreateColumnCollection()
        {
            return new IPEGridColumnCollection(this);
        }

        /// <summary>
        /// For IPEBinDecHexOctEdit editors, switches the editor into its closing state before the
        /// value is converted and back into its editing state afterwards. The finally block reopens
        /// the editor even if the conversion throws. Every other editor uses the base conversion.
        /// </summary>
        protected override object ExtractEditingValue(GridColumn col, object editingValue)
        {
            IPEBinDecHexOctEdit binDecHexOctEdit = ActiveEditor as IPEBinDecHexOctEdit;
            if (binDecHexOctEdit == null)
            {
                return base.ExtractEditingValue(col, editingValue);
            }

            object value;
            binDecHexOctEdit.ClosingEditor();
            try
            {
                // Reads the editor's EditValue after ClosingEditor, not the passed-in value, so
                // the converted form is used.
                value = base.ExtractEditingValue(col, binDecHexOctEdit.EditValue);
            }
            finally
            {
                binDecHexOctEdit.OpeningEditor();
            }
            return value;
        }

        #region CALVETIX members to bypass DX restrictions.

        /// <summary>
        /// From here on, pass-through members re-expose base properties unchanged but hide them
        /// from the designer and IntelliSense; overriding or re-declaring them changes visibility
        /// only, not behavior.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new IContainer Container
        {
            get { return base.Container; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override ISite Site
        {
            get { return base.Site; }
            set { base.Site = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override DevExpress.XtraEditors.BaseEdit ActiveEditor
        {
            get { return base.ActiveEditor; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new string ActivePaintStyleName
        {
            get { return base.ActivePaintStyleName; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override DevExpress.XtraGrid.Registrator.BaseInfoRegistrator BaseInfo
        {
            get { return base.BaseInfo; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new DevExpress.Data.BaseGridController DataController
        {
            get { return base.DataController; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new int DataRowCount
        {
            get { return base.DataRowCount; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override object DataSource
        {
            get { return base.DataSource; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int DetailHeight
        {
            get { return base.DetailHeight; }
            set { base.DetailHeight = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int DetailLevel
        {
            get { return base.DetailLevel; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override DevExpress.XtraTab.TabHeaderLocation DetailTabHeaderLocation
        {
            get { return base.DetailTabHeaderLocation; }
            set { base.DetailTabHeaderLocation = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override StyleFormatConditionCollection FormatConditions
        {
            get { return base.FormatConditions; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new GridControl GridControl
        {
            get { return base.GridControl; }
            set { base.GridControl = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsDefaultState
        {
            get { return base.IsDefaultState; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsDetailView
        {
            get { return base.IsDetailView; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsDraggingState
        {
            get { return base.IsDraggingState; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsEditing
        {
            get { return base.IsEditing; }
        }


        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsFocusedView
        {
            get { return base.IsFocusedView; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsLoading
        {
            get { return base.IsLoading; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsSizingState
        {
            get { return base.IsSizingState; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsVisible
        {
            get { return base.IsVisible; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override string LevelName
        {
            get { return base.LevelName; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int LinkCount
        {
            get { return base.LinkCount; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override string PaintStyleName
        {
            get { return base.PaintStyleName; }
            set { base.PaintStyleName = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new BaseView ParentView
        {
            get { return base.ParentView; }
            set { base.ParentView = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int RowCount
        {
            get { return base.RowCount; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override object SourceRow
        {
            get { return base.SourceRow; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int SourceRowHandle
        {
            get { return base.SourceRowHandle; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override BaseView SourceView
        {
            get { return base.SourceView; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool SynchronizeClones
        {
            get { return base.SynchronizeClones; }
            set { base.SynchronizeClones = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override object Tag
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new ViewRepository ViewRepository
        {
            get { return base.ViewRepository; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool WorkAsLookup
        {
            get { return base.WorkAsLookup; }
        }

        #endregion CALVETIX to bypass DX restrictions.


        #region DX-Properties

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new CriteriaOperator ActiveFilterCriteria
        {
            get { return base.ActiveFilterCriteria; }
            set { base.ActiveFilterCriteria = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new string ActiveFilterString
        {
            get { return base.ActiveFilterString; }
            set { base.ActiveFilterString = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool CanShowEditor
        {
            get { return base.CanShowEditor; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool Editable
        {
            get { return base.Editable; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override object EditingValue
        {
            get { return base.EditingValue; }
            set { base.EditingValue = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool EditingValueModified
        {
            get { return base.EditingValueModified; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override string FilterPanelText
        {
            get { return base.FilterPanelText; }
        }

        /// <summary>
        /// Same value as the base property, but the setter swallows HideException, so a focus
        /// change refused by an open editor is silently ignored.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new int FocusedRowHandle
        {
            get { return base.FocusedRowHandle; }

            set
            {
                try
                {
                    base.FocusedRowHandle = value;
                }
                catch (DevExpress.Utils.HideException)
                {
                }
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool FocusedRowModified
        {
            get
            {
                return base.FocusedRowModified;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override object FocusedValue
        {
            get { return base.FocusedValue; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new int GroupCount
        {
            get { return base.GroupCount; }
            set { base.GroupCount = value; }
        }


        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new GridColumnReadOnlyCollection GroupedColumns
        {
            get { return base.GroupedColumns; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool HasColumnErrors
        {
            get { return base.HasColumnErrors; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new bool IsEditorFocused
        {
            get { return base.IsEditorFocused; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new bool IsEmpty
        {
            get { return base.IsEmpty; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new bool IsFirstRow
        {
            get { return base.IsFirstRow; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new bool IsLastRow
        {
            get { return base.IsLastRow; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new bool IsLastVisibleRow
        {
            get { return base.IsLastVisibleRow; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsMultiSelect
        {
            get { return base.IsMultiSelect; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsShowFilterPanel
        {
            get { return base.IsShowFilterPanel; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsZoomedView
        {
            get { return base.IsZoomedView; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new MRUViewFilterCollection MRUFilters
        {
            get { return base.MRUFilters; }
        }

        /// <summary>
        /// Re-typed to IPEColumnViewOptionsFilter; the as cast yields null if CreateOptionsFilter
        /// is changed to return another type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true),
        Description("Provides access to the View's filtering options. "),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new IPEColumnViewOptionsFilter OptionsFilter
        {
            get
            {
                return base.OptionsFilter as IPEColumnViewOptionsFilter;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new OptionsLayoutGrid OptionsLayout
        {
            get { return base.OptionsLayout; }
        }

        /// <summary>
        /// Re-typed to IPEGridOptionsView, which carries the row-number, group-panel and hide
        /// options read throughout this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true),
        Description("Provides access to the View's display options."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        XtraSerializablePropertyId(4)]
        public new IPEGridOptionsView OptionsView
        {
            get
            {
                return (IPEGridOptionsView)base.OptionsView;
            }
        }


        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new string RowFilter
        {
            get { return base.RowFilter; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new GridColumnReadOnlyCollection SortedColumns
        {
            get { return base.SortedColumns; }
        }

        #endregion DX-Properties


        #region DX-FieldProperties

        [Browsable(false)]
        public new GridViewAppearances Appearance
        {
            get { return base.Appearance; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new GridViewPrintAppearances AppearancePrint
        {
            get { return base.AppearancePrint; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new string ChildGridLevelName
        {
            get { return base.ChildGridLevelName; }
            set { base.ChildGridLevelName = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int ColumnPanelRowHeight
        {
            get { return base.ColumnPanelRowHeight; }
            set { base.ColumnPanelRowHeight = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new CustomizationForm CustomizationForm
        {
            get { return base.CustomizationForm; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new Rectangle CustomizationFormBounds
        {
            get { return base.CustomizationFormBounds; }
            set { base.CustomizationFormBounds = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int DefaultRelationIndex
        {
            get { return base.DefaultRelationIndex; }
            set { base.DefaultRelationIndex = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int FixedLineWidth
        {
            get { return base.FixedLineWidth; }
            set { base.FixedLineWidth = value; }
        }

        /// <summary>
        /// The DefaultValue matches what InitGrid sets, so the designer only serializes other
        /// values.
        /// </summary>
        [DefaultValue(DrawFocusRectStyle.RowFocus)]
        public override DrawFocusRectStyle FocusRectStyle
        {
            get { return base.FocusRectStyle; }
            set { base.FocusRectStyle = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int FooterPanelHeight
        {
            get { return base.FooterPanelHeight; }
            set { base.FooterPanelHeight = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new string GroupPanelText
        {
            get { return base.GroupPanelText; }
            set { base.GroupPanelText = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new int GroupRowHeight
        {
            get { return base.GroupRowHeight; }
            set { base.GroupRowHeight = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override GridGroupSummaryItemCollection GroupSummary
        {
            get { return base.GroupSummary; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new GroupSummarySortInfoCollection GroupSummarySortInfo
        {
            get { return base.GroupSummarySortInfo; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new int HorzScrollStep
        {
            get { return base.HorzScrollStep; }
            set { base.HorzScrollStep = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new ScrollVisibility HorzScrollVisibility
        {
            get { return base.HorzScrollVisibility; }
            set { base.HorzScrollVisibility = value; }
        }

        /// <summary>
        /// Reading returns the current width, which SetIndicatorWidth may have widened for row
        /// numbers.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int IndicatorWidth
        {
            get
            {
                return base.IndicatorWidth;
            }
            set
            {
                // The setter records the value as the new floor before applying it;
                // SetIndicatorWidth may still widen it later.
                indicatorWidth = value;
                base.IndicatorWidth = value;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsCellSelect
        {
            get { return base.IsCellSelect; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new bool IsShowDetailButtons
        {
            get { return base.IsShowDetailButtons; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new int LeftCoord
        {
            get { return base.LeftCoord; }
            set { base.LeftCoord = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int LevelIndent
        {
            get { return base.LevelIndent; }
            set { base.LevelIndent = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true),
        Description("Provides access to the View's behavior options. "),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new IPEGridOptionsBehavior OptionsBehavior
        {
            get
            {
                return base.OptionsBehavior as IPEGridOptionsBehavior;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new GridOptionsDetail OptionsDetail
        {
            get { return base.OptionsDetail; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new GridOptionsHint OptionsHint
        {
            get { return base.OptionsHint; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new GridOptionsMenu OptionsMenu
        {
            get { return base.OptionsMenu; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new GridOptionsNavigation OptionsNavigation
        {
            get { return base.OptionsNavigation; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new GridOptionsPrint OptionsPrint
        {
            get { return base.OptionsPrint; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new GridViewAppearances PaintAppearance
        {
            get { return base.PaintAppearance; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new GridColumn PressedColumn
        {
            get { return base.PressedColumn; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new string PreviewFieldName
        {
            get { return base.PreviewFieldName; }
            set { base.PreviewFieldName = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int PreviewIndent
        {
            get { return base.PreviewIndent; }
            set { base.PreviewIndent = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new int PreviewLineCount
        {
            get { return base.PreviewLineCount; }
            set { base.PreviewLineCount = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new int PrevTopRowIndex
        {
            get { return base.PrevTopRowIndex; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new int RowHeight
        {
            get { return base.RowHeight; }
            set { base.RowHeight = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override int RowSeparatorHeight
        {
            get { return base.RowSeparatorHeight; }
            set { base.RowSeparatorHeight = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new ScrollStyleFlags ScrollStyle
        {
            get { return base.ScrollStyle; }
            set { base.ScrollStyle = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override GridState State
        {
            get { return base.State; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new int TopRowIndex
        {
            get { return base.TopRowIndex; }
            set { base.TopRowIndex = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new string VertScrollTipFieldName
        {
            get { return base.VertScrollTipFieldName; }
            set { base.VertScrollTipFieldName = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new ScrollVisibility VertScrollVisibility
        {
            get { return base.VertScrollVisibility; }
            set { base.VertScrollVisibility = value; }
        }

        /// <summary>
        /// Path to filter files from patterns
        /// </summary>
        public static string CsvFilterDirectory
        {
            // Static: the directory is stored in CsvFilterHelper and shared by every grid view in
            // the process.
            get { return CsvFilterHelper.CsvFilterDirectory; }
            set { CsvFilterHelper.CsvFilterDirectory = value; }
        }

        #endregion DX-FieldProperties

        /// <summary>
        /// Exposes the base InitializeNew publicly.
        /// </summary>
        public void InitializeNew()
        {
            base.InitializeNew();
        }

        /// <summary>
        /// Calculates the optimal column width based on the currently displayed records.
        /// </summary>
        /// <param name="bulkServerMode">Overload method to improve performance when used in BULK-SERVER MODE. TRUE when BULK-SERVER MODE is enabled.</param>
        public void BestFitColumns(bool bulkServerMode)
        {
            // Outside bulk server mode, the standard best fit is used.
            if (!bulkServerMode)
            {
                BestFitColumns();
                return;
            }

            Dictionary<GridColumn, string> dicOldCaptions = new Dictionary<GridColumn, string>();
            try
            {
                foreach (GridColumn col in this.Columns)
                {
                    IPEGridColumn ipeCol = col as IPEGridColumn;
                    // Columns marked to ignore their caption get a single-space caption while
                    // widths are measured, so a long header does not widen them; the finally block
                    // always puts the old captions back.
                    if (ipeCol != null && ipeCol.IgnoreCaptionOnBestFit == true)
                    {
                        dicOldCaptions.Add(col, col.Caption);
                        col.Caption = " ";
                    }
                }

                BestFitColumnsForBulkServerMode();
            }
            finally
            {
                foreach (var oldCaption in dicOldCaptions)
                {
                    oldCaption.Key.Caption = oldCaption.Value;
                }
            }
        }

        /// <summary>
        /// Best fit that measures only a bounded sample of rows. Each resizable column starts at
        /// its caption width plus 3 (or 10 without headers), or at its current width if fixed. It
        /// grows to the widest of up to 100 rows from the top visible row, then is clamped to the
        /// column's minimum and maximum width.
        /// </summary>
        private void BestFitColumnsForBulkServerMode()
        {
            Cursor oldCursor = GetCursor();
            SetCursor(Cursors.WaitCursor);
            GetViewInfo();
            // A graphics context is attached for the measurement and released in the finally
            // block, together with the cursor restore.
            GetViewInfo().GInfo.AddGraphics(null);
            try
            {
                CheckLoaded();
                foreach (GridColumn col in this.Columns)
                {
                    if (CanResizeColumn(col))
                    {
                        int width = 10;
                        // Without column headers, the starting width is 10 pixels instead of the
                        // caption width.
                        if (OptionsView.ShowColumnHeaders)
                        {
                            width = TextRenderer.MeasureText(col.Caption, col.AppearanceHeader.Font).Width + 3;
                        }

                        if (col.OptionsColumn.FixedWidth)
                        {
                            width = col.Width;
                        }

                        int number = DataRowCount;
                        int topRowHandle = TopRowIndex;
                        topRowHandle = GetVisibleRowHandle(topRowHandle);
                        // The sample size is DataRowCount, capped by BestFitMaxRowCount when that
                        // is zero or more, and never above 100. Example: 5000 rows with
                        // BestFitMaxRowCount of -1 gives 100 rows measured from the top visible
                        // row.
                        if (BestFitMaxRowCount >= 0 && number > BestFitMaxRowCount)
                            number = BestFitMaxRowCount;

                        if (number > 100)
                            number = 100;

                        for (int i = topRowHandle; i < topRowHandle + number; i++)
                        {
                            // Loop indexes are used as row handles, starting at the top row's
                            // handle.
                            object val = GetRowCellValue(i, col);
                            if (val != null)
                            {
                                int curr_width = TextRenderer.MeasureText(val.ToString(), col.AppearanceCell.Font).Width + 3;
                                if (curr_width > width)
                                {
                                    width = curr_width;
                                }
                            }
                        }

                        if (width != 0)
                        {
                            // Never narrower than the column minimum; the maximum applies only
                            // when it is positive.
                            width = Math.Max(this.GetColumnMinWidth(col), width);
                            if (this.GetColumnMaxWidth(col) > 0)
                                width = Math.Min(this.GetColumnMaxWidth(col), width);
                            col.Width = width;
                        }
                    }
                }
                // Column widths were set one by one, so the view info is recalculated and the
                // layout refreshed once at the end.
                ViewInfo.RecalcColumnWidthes();
                LayoutChanged();
            }
            finally
            {
                GetViewInfo().GInfo.ReleaseGraphics();
                SetCursor(oldCursor);
            }
        }

        #region PerformanceWarnings

        /// <summary>
        /// In server mode with cell selection, a range selection covering more than 50000 cells is
        /// ignored. Example: 1000 rows by 60 columns is 60000 cells, so nothing is selected. Any
        /// exception while estimating falls through to the normal selection.
        /// </summary>
        protected override void SelectCellAnchorRangeCore(GridCell start, GridCell end, bool clearSelection, Rectangle prevSelection)
        {
            if (start != null && end != null && IsCellSelect && IsServerMode)
            {
                try
                {
                    int anchorRowVisibleIndex = GetVisibleIndex(start.RowHandle);
                    int endRowVisibleIndex = GetVisibleIndex(end.RowHandle);

                    int anchorColumnVisibleIndex = start.Column.VisibleIndex;
                    int endColumnVisibleIndex = end.Column.VisibleIndex;

                    // Both extents are inclusive, hence the added 1: rows 10 to 19 count as 10
                    // rows.
                    int rowCountToSelect = Math.Abs(endRowVisibleIndex - anchorRowVisibleIndex) + 1;
                    int colCountToSelect = Math.Abs(endColumnVisibleIndex - anchorColumnVisibleIndex) + 1;

                    if ((rowCountToSelect * colCountToSelect) > 50000)
                    {
                        return;
                    }
                }
                catch { }
            }
            base.SelectCellAnchorRangeCore(start, end, clearSelection, prevSelection);
        }

        protected override void VisualSelectRowsCore(GridCell start, GridCell end, bool controlPressed, bool cells)
        {
            {
                // Whole-row selection in server mode counts every column, not just the columns
                // between two cells.
                if (start != null && end != null && IsCellSelect && IsServerMode && !cells)
                {
                    try
                    {
                        int anchorRowVisibleIndex = GetVisibleIndex(start.RowHandle);
                        int endRowVisibleIndex = GetVisibleIndex(end.RowHandle);

                        int rowCountToSelect = Math.Abs(endRowVisibleIndex - anchorRowVisibleIndex) + 1;
                        // Uses all columns, visible or not, so the estimate can exceed the visible
                        // cell count.
                        int colCountToSelect = Math.Abs(Columns.Count) * 1;

                        if ((rowCountToSelect * colCountToSelect) > 50000)
                        {
                            return;
                        }
                    }
                    catch { }
                }
            }
            base.VisualSelectRowsCore(start, end, controlPressed, cells);
        }

        /// <summary>
        /// Select All in server mode with cell selection is refused when RowCount times column
        /// count exceeds 50000; otherwise, or if the estimate throws, the base selects everything.
        /// </summary>
        public override void SelectAll()
        {
            if (IsCellSelect && IsServerMode)
            {
                try
                {
                    int rowCountToSelect = Math.Abs(this.RowCount) * 1;
                    int colCountToSelect = Math.Abs(Columns.Count) * 1;

                    if ((rowCountToSelect * colCountToSelect) > 50000)
                    {
                        return;
                    }
                }
                catch { }
            }
            base.SelectAll();
        }

        #endregion PerformanceWarnings

        #region to bypass the printing restrictions in powermeasure

        // Called from the intercepted context menu print entries
        public void DoShowGridMenu(PopupMenuShowingEventArgs e)
        {
            // Forwards the event's menu type, menu, hit info and allow flag to the base
            // DoShowGridMenu.
            base.DoShowGridMenu(e.MenuType, e.Menu, e.HitInfo, e.Allow);
        }

        /// <summary>
        /// Public entry for showing a RALVAZAGridViewColumnMenu; it is passed to the base as a
        /// GridViewMenu.
        /// </summary>
        public void DoShowGridMenu(RALVAZAGridViewColumnMenu menu, GridHitInfo hitInfo)
        {
            base.DoShowGridMenu((GridViewMenu)menu, hitInfo);
        }

        #endregion to bypass the printing restrictions in powermeasure

        /// <summary>
        /// Calculates the minimum grid height to display a defined number of visible data rows.
        /// The calculation uses <see cref="GridView.GetViewInfo"/>, so that the grid must be
        /// visible at this moment or should have been displayed at least once before.
        /// </summary>
        /// <param name="minVisibleDataRows">minimum number of visible data rows</param>
        /// <returns>minimum hight in pixel</returns>
        public int CalculateMinGridViewHeight(int minVisibleDataRows)
        {
            // Uses no minimum content height, so the row height comes from the grid alone.
            return CalculateMinGridViewHeight(minVisibleDataRows, 0);
        }

        /// <summary>
        /// Calculates the minimum grid height to display a defined number of visible data rows.
        /// The calculation uses <see cref="GridView.GetViewInfo"/>, so that the grid must be
        /// visible at this moment or should have been displayed at least once before.
        /// </summary>
        /// <param name="minVisibleDataRows">minimum number of visible data rows</param>
        /// <param name="minCellContentHeight">minimum cell content height depending on the maximal cell content lines of cells in the displayed lines</param>
        /// <returns>minimum hight in pixel</returns>
        public int CalculateMinGridViewHeight(int minVisibleDataRows, int minCellContentHeight)
        {
            // Forces initialization first so the view info and its rectangles are available.
            GridControl.ForceInitialize();
            // Without a GridViewInfo, the size is estimated from fonts and skin margins instead.
            var vi = GetViewInfo() as GridViewInfo;
            if (vi == null)
            {
                return CalculateFallbackMinGridHeight(minVisibleDataRows);
            }

            // Height = caption + group panel + column headers + auto-filter row + rows × row
            // height + scrollbar (when ColumnAutoWidth is off) + border. Example: headers 20,
            // filter row on, row height 18 and 5 rows, with ColumnAutoWidth off: 20 + 20 + 90 + 17
            // + 6 = 153.
            int viewCaption = (OptionsView.ShowViewCaption) ? vi.ViewRects.ViewCaption.Height : 0;
            int groupHeight = (OptionsView.ShowGroupPanel) ? vi.ViewRects.GroupPanel.Height : 0;
            int colHeight = (OptionsView.ShowColumnHeaders) ? vi.ViewRects.ColumnPanel.Height : 0;
            // An explicit RowHeight wins; otherwise the minimum row height from the view info is
            // used.
            int rowHeight = (RowHeight > 0) ? RowHeight : vi.MinRowHeight;

            // In touch UI mode, 24 pixels are added to the requested cell content height before it
            // is compared with the row height.
            int minContentHeight = (WindowsFormsSettings.TouchUIMode == TouchUIMode.True) ? 24 : 0;
            if (minCellContentHeight + minContentHeight > rowHeight)
                rowHeight = minCellContentHeight + minContentHeight;

            // The auto-filter row is as tall as a data row plus the 2-pixel separator.
            int filterHeight = (OptionsView.ShowAutoFilterRow) ?
                rowHeight + FilterSeperatorHeight : 0;
            int vscrollbarHeight = ScrollbarHeight;
            return viewCaption +
                groupHeight +
                colHeight +
                filterHeight +
                minVisibleDataRows * rowHeight +
                ((!OptionsView.ColumnAutoWidth) ? vscrollbarHeight : 0) +
                BorderHeight;
        }

        /// <summary>
        /// Estimates the minimum height without a view info. It measures "MM" in the header and row
        /// fonts and adds skin content margins, or 6 pixels (12 in touch UI mode) without a skin
        /// painter. It also falls back to Arial 8.25 when no font is available.
        /// </summary>
        private int CalculateFallbackMinGridHeight(int minVisibleDataRows)
        {
            var headerPainter = DevExpress.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel.Painter.Header as SkinHeaderObjectPainter;
            // A generous measuring area so the text never wraps.
            var calcSize = new Size(4096, 2048);
            Font headerFont = Appearance != null && Appearance.HeaderPanel != null && Appearance.HeaderPanel.Font != null ?
                Appearance.HeaderPanel.Font :
                GridControl != null ?
                    GridControl.Font :
                    new Font("Arial", 8.25f);
            var textSize = TextRenderer.MeasureText("MM", headerFont, calcSize, TextFormatFlags.Default);
            int headerHeight = textSize.Height +
                (headerPainter != null
                ? WindowsFormsSettings.TouchUIMode == TouchUIMode.True
                  ? headerPainter.Element.ActualInfo.TouchContentMargins.Height
                  : headerPainter.Element.ActualInfo.ContentMargins.Height
                : WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 12 : 6);

            // When the group panel is shown, twice the header height is reserved for it.
            int viewCaption = (OptionsView.ShowGroupPanel) ? headerHeight * 2 : 0;
            int colHeight = (OptionsView.ShowColumnHeaders) ? headerHeight : 0;

            int rowHeight = 0;
            // An explicit RowHeight wins over the measured estimate.
            if (RowHeight > 0)
            {
                rowHeight = RowHeight;
            }
            else
            {
                Font rowFont = Appearance != null && Appearance.Row != null && Appearance.Row.Font != null ?
                    Appearance.Row.Font :
                    GridControl != null ? GridControl.Font : new Font("Arial", 8.25f);
                var rowTextSize = TextRenderer.MeasureText("MM", rowFont, calcSize, TextFormatFlags.Default);
                var indicatorPainter = DevExpress.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel.Painter.Indicator as SkinIndicatorObjectPainter;
                if (indicatorPainter != null)
                {
                    // In touch UI mode the measured text height is scaled by the touch factor and
                    // rounded up before the indicator margins are added.
                    float scaleFactor = WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? WindowsFormsSettings.TouchScaleFactor : 1.0f;
                    rowHeight = (int)Math.Ceiling(rowTextSize.Height * scaleFactor) + (WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? indicatorPainter.Element.ActualInfo.TouchContentMargins.Height : indicatorPainter.Element.ActualInfo.ContentMargins.Height);
                }
                else
                {
                    rowHeight = rowTextSize.Height + (WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 12 : 6);
                }
            }

            int filterHeight = (OptionsView.ShowAutoFilterRow) ?
                rowHeight + FilterSeperatorHeight : 0;
            int vscrollbarHeight = ScrollbarHeight;
            // Combines the parts the same way as CalculateMinGridViewHeight, with the fallback
            // estimates in place of the view info rectangles.
            return viewCaption +
                colHeight +
                filterHeight +
                minVisibleDataRows * rowHeight +
                ((!OptionsView.ColumnAutoWidth) ? vscrollbarHeight : 0) +
                BorderHeight;
        }

        /// <summary>
        /// Width = indicator + N capital Ms in the row font + 17 for the scrollbar + grid padding +
        /// 6 border. Falls back to CalculateFallbackMinGridWidth when there is no GridViewInfo.
        /// </summary>
        public int CalculateMinimumGridViewWidth(int minVisibleCharsInRow)
        {
            GridControl.ForceInitialize();

            var vi = GetViewInfo() as GridViewInfo;
            if (vi == null)
            {
                return CalculateFallbackMinGridWidth(minVisibleCharsInRow);
            }

            // Capital M is used as a wide character, so N of them are at least as wide as most
            // N-character strings.
            string minCharStr = new String('M', minVisibleCharsInRow);
            var calcSize = new Size(4096, 2048);
            Size txtSize =
                TextRenderer.MeasureText(minCharStr, Appearance.Row.Font, calcSize, TextFormatFlags.Default);

            // Local variable that shadows the indicatorWidth field; this method never changes the
            // field.
            int indicatorWidth = 0;
            if (OptionsView.ShowIndicator)
            {
                // A negative IndicatorWidth means automatic width, so the width comes from the
                // view info plus room for row numbers.
                if (IndicatorWidth < 0)
                {
                    indicatorWidth = vi.ViewRects.IndicatorWidth;

                    // That's for row numbers in the indicator column 
                    if (OptionsView.ShowRowNumbersInIndicatorColumn)
                    {
                        // Reserves at least three digits: log10(666) is about 2.82, so 1 + 2 = 3
                        // digits, and 12345 rows give 5 digits.
                        int numRows = Math.Max(DataRowCount, 666); // hardcoded "nicer number"
                        int widthDigits = 1 + (int)Math.Log10(numRows);
                        string digitsStr = new string('0', widthDigits);
                        var font = Appearance.HeaderPanel.Font;
                        indicatorWidth += TextRenderer.MeasureText(digitsStr, font, calcSize,
                            TextFormatFlags.Default).Width;
                    }
                }
                else
                {
                    // A fixed IndicatorWidth is used as it is, with no room added for numbers.
                    indicatorWidth = IndicatorWidth;
                }
            }
            int scrollbarWidth = ScrollbarWidth;
            // The grid control's horizontal padding is included, so the result is the size the
            // hosting control needs.
            return indicatorWidth +
                   txtSize.Width +
                   scrollbarWidth +
                   GridControl.Padding.Size.Width +
                   BorderWidth;
        }

        /// <summary>
        /// Same calculation as CalculateMinimumGridViewWidth, but without a view info; an automatic
        /// indicator is assumed to be 16 pixels before room for numbers is added.
        /// </summary>
        private int CalculateFallbackMinGridWidth(int minVisibleCharsInRow)
        {
            string minCharStr = new String('M', minVisibleCharsInRow);
            var calcSize = new Size(4096, 2048);
            Size txtSize =
                TextRenderer.MeasureText(minCharStr, Appearance.Row.Font, calcSize, TextFormatFlags.Default);

            int indicatorWidth = 0;
            if (OptionsView.ShowIndicator)
            {
                if (IndicatorWidth < 0)
                {
                    indicatorWidth = 16; // hardcoded default

                    // That's for row numbers in the indicator column 
                    if (OptionsView.ShowRowNumbersInIndicatorColumn)
                    {
                        // The same three-digit minimum as in CalculateMinimumGridViewWidth applies
                        // to the row numbers.
                        int numRows = Math.Max(DataRowCount, 666); // hardcoded "nicer number"
                        int widthDigits = 1 + (int)Math.Log10(numRows);
                        string digitsStr = new string('0', widthDigits);
                        var font = Appearance.HeaderPanel.Font;
                        indicatorWidth += TextRenderer.MeasureText(digitsStr, font, calcSize, TextFormatFlags.Default).Width;

                    }
                }
                else
                {
                    indicatorWidth = IndicatorWidth;
                }
            }
            int scrollbarWidth = ScrollbarWidth;
            return indicatorWidth +
                   txtSize.Width +
                   scrollbarWidth +
                   GridControl.Padding.Size.Width +
                   BorderWidth;
        }
    }
}
