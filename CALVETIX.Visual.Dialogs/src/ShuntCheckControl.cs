/*
 * Shows shunt-check channels in a multi-select grid with a help pane below it, and starts shunt
 * checks through an IShuntCheck interface. SetControlData must run first: it binds the channel
 * list, stores the interface, builds the Start/Save popup items and loads the help page.
 * StartShuntCheck passes either the selected rows or the whole bound list to the interface, then
 * refreshes the grid. Grid events colour and label the Result cell by its EResult value, show a
 * tooltip with a drawn measurement picture over Result cells, and give the bridge type and bridge
 * resistance cells a combo box holding only the values that every selected row shares.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using CALVETIX.Shared;
using CALVETIX.Visual.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using EResult = CALVETIX.Shared.Types.EResult;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// XtraUserControl for the ShuntCheckDialog
    /// </summary>
    public class ShuntCheckControl : DevExpress.XtraEditors.XtraUserControl, CALVETIX.Visual.Controls.ISkinAdaption
    {
        /// <summary>
        /// Set by SetControlData and called by StartShuntCheck, so it stays null until
        /// SetControlData has run.
        /// </summary>
        IShuntCheck shuntCheckFunc;
        private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private CALVETIX.Visual.Controls.IPEPopupMenu ipePopupMenuShuntCheck;
        private CALVETIX.Visual.Controls.IPEToolTipController ipeToolTipControllerShuntCheck;
        private IPEImageCollection ipeImageCollectionShuntCheck;
        private DevExpress.XtraBars.BarManager barManagerShuntCheck;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// Fixed two slots, filled by CreateContextMenuShuntCheckGrid: index 0 is Start and index 1
        /// is Save.
        /// </summary>
        private BarButtonItem[] barButtonItemShuntCheck = new BarButtonItem[2];
        private System.ComponentModel.IContainer components = null;
        private IPEGrid ipeGridShuntCheck;
        private IPEGridView ipeGridViewShuntCheck;
        private IPEGridColumn ipeGridColumnPlugin;
        private IPEGridColumn ipeGridColumnName;
        private IPEGridColumn ipeGridColumnBridgeType;
        private IPEGridColumn ipeGridColumnBridgeResistance;
        private IPEGridColumn ipeGridColumnTolerance;
        private IPEGridColumn ipeGridColumnOffset;
        private IPEGridColumn ipeGridColumnQuadrant1;
        private IPEGridColumn ipeGridColumnQuadrant2;
        private IPEGridColumn ipeGridColumnQuadrant3;
        private IPEGridColumn ipeGridColumnQuadrant4;
        private IPEGridColumn ipeGridColumnResult;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxResult;
        private IPEGridColumn ipeGridColumnShuntcheckResistance;
        private IPEHelpEdit ipeHelpEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator2;

        /// <summary>
        /// Standard constructor
        /// </summary>
        public ShuntCheckControl()
        {
            // The designer code builds the grid, columns, layout, bar manager and popup menu, and
            // wires the grid and tooltip handlers; rows arrive later through SetControlData.
            InitializeComponent();
        }

        /// <summary>
        /// Data binding
        /// </summary>
        /// <param name="chnList">List containig channels with data</param>
        /// <param name="shuntCheck">Function interface</param>
        public void SetControlData(List<IShuntCheckChannel> chnList, IShuntCheck shuntCheck)
        {
            // Stored first, so that the Start menu item created below always has an interface to
            // call.
            shuntCheckFunc = shuntCheck;
            repositoryItemComboBoxResult.Items.Add(typeof(EResult));
            // The grid rows are the channel objects themselves; column FieldNames such as
            // ChannelName, BridgeTypeString and Result read their properties directly.
            ipeGridShuntCheck.DataSource = chnList;
            CreateContextMenuShuntCheckGrid();

            // SetHelpText joins this path straight onto the file name, so the path must end with a
            // directory separator for the file to be found.
            HelpFilesPath = ApplicationSettings.HelpPath;
            SetHelpText("ShuntCheckInfo.html"); 
        }

        /// <summary>
        /// Creating context menu from grid
        /// </summary>
        private void CreateContextMenuShuntCheckGrid()
        {
            // ImageIndex values index ipeImageCollectionShuntCheck, which the designer assigns as
            // the bar manager's image list.
            barButtonItemShuntCheck[0] = new BarButtonItem()
            {
                Caption = "Start",
                Id = 0,
                Name = "BarButtonItemStart",
                ImageIndex = 3
            };
            barButtonItemShuntCheck[1] = new BarButtonItem()
            {
                Caption = "Save",
                Id = 1,
                Name = "BarButtonItemSave",
                ImageIndex = 4
            };

            // Only the Start item gets a click handler here; it runs the check on the selected
            // rows only.
            barButtonItemShuntCheck[0].ItemClick +=
                new DevExpress.XtraBars.ItemClickEventHandler(StartShuntCheck_ItemClick);

            // Each item is registered with the bar manager before it is linked into the popup
            // menu, because the menu's Manager is that same bar manager.
            foreach (BarButtonItem itm in barButtonItemShuntCheck)
            {
                this.barManagerShuntCheck.Items.Add(itm);
                this.ipePopupMenuShuntCheck.ItemLinks.Add(itm);
            }
        }

        //*--------------------------------------------------------------------
        //* EVENTS
        //*--------------------------------------------------------------------

        /// <summary>
        /// Show tool tips from shunt check grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ipeToolTipControllerShuntCheck_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Builds a tooltip only when no other handler has supplied one and the pointer is over
            // the shunt-check grid.
            if (e.Info == null && e.SelectedControl == ipeGridShuntCheck)
            {
                // The focused view is the grid's main view, so hit testing uses the same GridView
                // that the rows are shown in.
                DevExpress.XtraGrid.Views.Grid.GridView view = ipeGridShuntCheck.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(e.ControlMousePosition);

                if (info.InRowCell)
                {
                    if (info.Column == this.ipeGridColumnResult)
                    {
                        // Negative handles are non-data rows, such as group rows, and these get no
                        // measurement tooltip.
                        if (info.RowHandle >= 0) // ignore group rows and tooltip over group row
                        {
                            //* Use the instance of GridHitInfo to specify the tooltip text and title.
                            string tipTitle =
                                info.RowHandle.ToString() + " - " +
                                info.Column;

                            DevExpress.Utils.ToolTipControlInfo toolTipInfo =
                                new DevExpress.Utils.ToolTipControlInfo(tipTitle, "");

                            //* Store the pre-calculated hit information as the cell tooltip value.
                            object o = view.GetRow(info.RowHandle);

                            // Returning here leaves e.Info null, so no tooltip is shown for this
                            // cell.
                            if(o == null)
                            {
                                return;
                            }

                            IShuntCheckChannel chn = o as IShuntCheckChannel;

                            // A channel without a measurement has nothing to draw, so no tooltip
                            // is shown.
                            if(chn.MeasurementResult == null)
                            {
                                return;
                            }

                            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
                            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem = new DevExpress.Utils.ToolTipTitleItem();

                            toolTipTitleItem.Text = Dialogs.Properties.Resources.MEAS_AREA_INFO;

                            // create bitmap
                            Bitmap bmp = new Bitmap(430, 90);
                            // Anti-aliased grid-fit text rendering is set on this Graphics, which
                            // wraps the 430x90 bitmap that becomes the tooltip image.
                            Graphics g = Graphics.FromImage(bmp);
                            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                            DevExpress.Utils.Drawing.GraphicsCache cachedGraphics =
                                new DevExpress.Utils.Drawing.GraphicsCache(g);

                            // The 390x60 drawing area placed at (20,15) leaves equal margins in
                            // the 430x90 bitmap: 20+390+20 = 430 wide and 15+60+15 = 90 high.
                            DrawingContextData drawCtx = new DrawingContextData(new Rectangle(20, 15, 390, 60))
                            {
                                Context = Graphics.FromImage(bmp),
                                TextBrush = new System.Drawing.SolidBrush(SystemColors.InfoText),
                                TextFont = SystemFonts.CaptionFont
                            };
                            
                            // Paints the channel's measurement result into the bitmap through the
                            // context's Graphics, using its text brush and font.
                            DmsSettingsShuntcheckVisualExtensions.DrawShuntCheckResult(chn, chn.MeasurementResult, drawCtx, true);

                            // create pen
                            Pen pen = new Pen(Color.Black, 1f);

                            // Three items follow: a range caption, the drawn image and a result
                            // caption.
                            DevExpress.Utils.ToolTipItem toolTipItemMeaRange = new DevExpress.Utils.ToolTipItem()
                            {
                                Text = Dialogs.Properties.Resources.SHUNT_CHECK_MEA_RANGE
                            };

                            DevExpress.Utils.ToolTipItem toolTipItemMeaImg = new DevExpress.Utils.ToolTipItem()
                            {
                                Image = bmp
                            };

                            DevExpress.Utils.ToolTipItem toolTipItemResult = new DevExpress.Utils.ToolTipItem()
                            {
                                Text = Dialogs.Properties.Resources.SHUNT_CHECK_RESULT
                            };

                            // The order of these Add calls sets the display order: title, range
                            // text, image, then result text.
                            superToolTip1.Items.Add(toolTipTitleItem);
                            superToolTip1.Items.Add(toolTipItemMeaRange);
                            superToolTip1.Items.Add(toolTipItemMeaImg);
                            superToolTip1.Items.Add(toolTipItemResult);

                            toolTipInfo.SuperTip = superToolTip1;

                            // Assigning e.Info is what makes the controller show this super
                            // tooltip for the hovered cell.
                            e.Info = toolTipInfo;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set help text
        /// </summary>
        /// <param name="fileName">ShuntCheckInfo.html</param>
        private void SetHelpText(string fileName)
        {
            // When the file is missing, nothing is loaded and the help pane keeps its current
            // content.
            if (System.IO.File.Exists(HelpFilesPath + fileName))
            {
                // Only ApplicationException is caught and ignored; any other exception from
                // loading passes to the caller.
                try
                {
                    ipeHelpEdit1.LoadDocument(HelpFilesPath + fileName, DevExpress.XtraRichEdit.DocumentFormat.Html);
                }
                catch (ApplicationException)
                {
                }
            }
        }

        /// <summary>
        /// Get selected rows.
        /// </summary>
        /// <returns>List of selected shunt check channels.</returns>
        private IList<IShuntCheckChannel> GetSelectedRows()
        {
            // Builds the list from the view's selected row handles in their order; handles whose
            // row is not an IShuntCheckChannel are skipped, and an empty selection gives an empty
            // list.
            IList<IShuntCheckChannel> returnList = new List<IShuntCheckChannel>();
            int[] selectedRowsHandles = ipeGridViewShuntCheck.GetSelectedRows();
            foreach (int i in selectedRowsHandles)
            {
                IShuntCheckChannel selChn = ipeGridViewShuntCheck.GetRow(i) as IShuntCheckChannel;
                if (selChn == null)
                {
                    continue;
                }

                returnList.Add(selChn);
            }

            return returnList;
        }

        /// <summary>
        /// Start shunt check for selected rows
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventsArgs</param>
        private void StartShuntCheck_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The context menu path always limits the check to the selected rows.
            StartShuntCheck(true);
        }
        /// <summary>
        /// Start shunt check
        /// </summary>
        /// <param name="onlySelected">Only selected channels</param>
        public void StartShuntCheck(bool onlySelected)
        {
            // When true, only the selected channels are passed; when false, the view's whole data
            // source is passed, and this is null if the source is not an
            // IList<IShuntCheckChannel>.
            if (onlySelected)
                shuntCheckFunc.StartShuntCheck(GetSelectedRows());
            else
            {
                IList<IShuntCheckChannel> shuntCheckChannels = ipeGridViewShuntCheck.DataSource as IList<IShuntCheckChannel>;
                shuntCheckFunc.StartShuntCheck(shuntCheckChannels);
            }

            // Reloads the rows so that values the check changed, such as Result, appear in the
            // grid.
            ipeGridViewShuntCheck.RefreshData();
        }

        /// <summary>
        /// Exposes the grid to the hosting dialog.
        /// </summary>
        public IPEGrid ShuntCheckGrid
        {
            get
            {
                return ipeGridShuntCheck;
            }
        }

        /// <summary>
        /// Toggle the visibility of the help text.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventsArgs</param>
        private void ShuntCheckDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Toggles the help pane between hidden and runtime-only visibility; setting e.Cancel
            // to true stops the default help button handling.
            if (layoutControlItem2.Visible)
                layoutControlItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            else
                layoutControlItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInRuntime;
            e.Cancel = true;
        }

        /// <summary>
        /// MouseDown event to display help text
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">MouseEventArgs</param>
        private void ipeGridViewShuntCheck_MouseDown(object sender, MouseEventArgs e)
        {
            // Hit-tests the click position to find which part of the view was pressed.
            var hi = ipeGridViewShuntCheck.CalcHitInfo(e.Location);

            // Clicks on a column button or the group panel are ignored; any other click in the
            // view reloads the help page.
            if ((hi.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.ColumnButton) ||
                (hi.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.GroupPanel)
                )
                return;

            SetHelpText("shuntCheckInfo.html");
        }

        //*--------------------------------------------------------------------
        //* PROPERTIES
        //*--------------------------------------------------------------------

        public string HelpFilesPath { get; set; }

        //*--------------------------------------------------------------------
        //* METHODS
        //*--------------------------------------------------------------------

        /// <summary>
        /// Skin adaption
        /// </summary>
        public virtual void AdaptToSkin(DevExpress.Skins.Skin currentSkin)
        {
            // The current skin's translation of the Control system colour becomes this control's
            // background colour.
            System.Drawing.Color foreColor = currentSkin.TranslateColor(System.Drawing.SystemColors.Control);
            this.BackColor = foreColor;

            // Only direct child controls are checked, and the interface is found by its name; a
            // child that implements ISkinAdaption is left to adapt its own children.
            foreach (System.Windows.Forms.Control c in this.Controls)
            {
                if (c.GetType().GetInterface("ISkinAdaption") != null)
                    ((ISkinAdaption)c).AdaptToSkin(currentSkin);
            }
        }

        /// <summary>
        /// Draw cell in grid dependent on the cell value.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">CustomDrawCellEventArgs</param>
        private void ipeGridViewShuntCheck_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Rows with a negative handle, such as group rows, keep their default drawing.
            if (e.RowHandle < 0) return;
            if (e.Column.FieldName == "Result")
            {
                string displayText = string.Empty;
                // Each known EResult value sets a green, yellow or red background and a localized
                // label; any other value leaves the display text empty.
                switch ((EResult)e.CellValue)
                {
                    case EResult.Ok:
                        e.Appearance.BackColor = System.Drawing.Color.FromArgb(22, 194, 39);
                        displayText = Dialogs.Properties.Resources.RESULT_OK;
                        break;
                    case EResult.Warning:
                        e.Appearance.BackColor = System.Drawing.Color.FromArgb(244, 209, 49);
                        displayText = Dialogs.Properties.Resources.RESULT_WARNING;
                        break;
                    case EResult.Error:
                        e.Appearance.BackColor = System.Drawing.Color.FromArgb(219, 61, 27);
                        displayText = Dialogs.Properties.Resources.RESULT_ERROR;
                        break;
                }

                e.DisplayText = displayText;
            }
        }

        /// <summary>
        /// Attach a ComboBox to a cell (bridge type and bridge resistance).
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">CustomRowCellEditEventArgs</param>
        private void ipeGridViewShuntCheck_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // Only these two columns get a combo box built for each cell; all other columns keep
            // their designer editors.
            if (e.Column == ipeGridColumnBridgeType ||
                e.Column == ipeGridColumnBridgeResistance)
            {
                // Leaves the editor unchanged for group rows, the new-item row and the auto-filter
                // row, so only real data rows get the combo box.
                if (((e.RowHandle >= 0) && (e.RowHandle != DevExpress.XtraGrid.GridControl.NewItemRowHandle) && (e.RowHandle != DevExpress.XtraGrid.GridControl.AutoFilterRowHandle)) == false
                    || e.RowHandle == DevExpress.XtraGrid.GridControl.AutoFilterRowHandle)
                {
                    return;
                }
                
                List<string> bridgeTypeList = new List<string>();

                DevExpress.XtraEditors.Repository.RepositoryItemComboBox riComboBox;
                if (e.Column == ipeGridColumnBridgeType)
                {
                    // Starts from every BridgeType value and narrows the list to those that each
                    // selected channel supports.
                    List<BridgeType> bridgeTypes = new List<BridgeType>();

                    foreach (BridgeType t in Enum.GetValues(typeof(BridgeType)))
                        bridgeTypes.Add(t);

                    /* Get the combination of supported bridge types from all selected rows */
                    foreach (IShuntCheckChannel chn in GetSelectedRows())
                    {
                        // Walks backwards so that RemoveAt does not shift items that are still to
                        // be checked; for example, removing index 1 from [A,B,C] leaves index 0
                        // unchanged.
                        for (int i = bridgeTypes.Count - 1; i >= 0; --i)
                        {
                            BridgeType t = bridgeTypes[i];
                            if (!chn.IsBridgeTypeSupported(t))
                                bridgeTypes.RemoveAt(i);
                        }

                        // Once no type remains, later rows cannot add any back, so the loop stops
                        // early.
                        if (bridgeTypes.Count <= 0)
                            break;
                    }

                    // The combo shows the display names from GetBridgeTypeName, not the enum
                    // names.
                    foreach (BridgeType t in bridgeTypes)
                        bridgeTypeList.Add(t.GetBridgeTypeName());
                }
                else
                {
                    // Resistance choices are seeded from the first selected channel that has a
                    // non-empty list, then narrowed by the other selected channels.
                    IList<IShuntCheckChannel> channelList = GetSelectedRows();

                    foreach (IShuntCheckChannel chn in channelList)
                    {
                        if (chn.BridgeResistanceStringList.Count > 0)
                        {
                            foreach (string strRes in chn.BridgeResistanceStringList)
                                bridgeTypeList.Add(strRes);

                            break;
                        }
                    }

                    /* Get combination of resistance values */
                    foreach (IShuntCheckChannel chn in channelList)
                    {
                        for (int i = bridgeTypeList.Count - 1; i >= 0; --i)
                        {
                            string strRes = bridgeTypeList[i];

                            // A channel with an empty list does not restrict the choices; for
                            // example, a seed of ["120","350"] and a channel with ["350"] leave
                            // ["350"], and a later channel with an empty list keeps ["350"].
                            bool isResValueFound = chn.BridgeResistanceStringList.Count == 0;
                            foreach (string newStrRes in chn.BridgeResistanceStringList)
                            {
                                // String.Compare with two arguments is case-sensitive, so only
                                // values with the same text survive.
                                if (String.Compare(strRes, newStrRes) == 0)
                                {
                                    isResValueFound = true;
                                    break;
                                }
                            }

                            if (isResValueFound == false)
                                bridgeTypeList.RemoveAt(i);
                        }
                    }
                }

                /* Create repository item */
                riComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                // With the text editor hidden, the user can only pick from the list and cannot
                // type a value; an empty intersection gives an empty list.
                riComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
                // BeginInit and EndInit bracket the button and item setup so the editor is fully
                // built before it is assigned.
                riComboBox.BeginInit();
                riComboBox.CreateDefaultButton();
                foreach (string itm in bridgeTypeList)
                    riComboBox.Items.Add(itm);
                riComboBox.EndInit();

                /* Assign repository item */
                e.RepositoryItem = riComboBox;
            }
        }

        /// <summary>
        /// Dispose components
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-owned components, such as the image collection, tooltip
            // controller, popup menu and bar manager, only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShuntCheckControl));
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ipeGridShuntCheck = new CALVETIX.Visual.Controls.IPEGrid();
            this.ipeGridViewShuntCheck = new CALVETIX.Visual.Controls.IPEGridView();
            this.ipeGridColumnPlugin = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnName = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnBridgeType = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnBridgeResistance = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnTolerance = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnOffset = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnQuadrant1 = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnQuadrant2 = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnQuadrant3 = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnQuadrant4 = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnResult = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.repositoryItemComboBoxResult = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ipeGridColumnShuntcheckResistance = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeImageCollectionShuntCheck = new CALVETIX.Visual.Controls.IPEImageCollection(this.components);
            this.ipeToolTipControllerShuntCheck = new CALVETIX.Visual.Controls.IPEToolTipController(this.components);
            this.ipeHelpEdit1 = new CALVETIX.Visual.Controls.IPEHelpEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator2 = new DevExpress.XtraLayout.SimpleSeparator();
            this.ipePopupMenuShuntCheck = new CALVETIX.Visual.Controls.IPEPopupMenu(this.components);
            this.barManagerShuntCheck = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridShuntCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewShuntCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeImageCollectionShuntCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipePopupMenuShuntCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerShuntCheck)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.Controls.Add(this.ipeGridShuntCheck);
            this.ipeLayout1.Controls.Add(this.ipeHelpEdit1);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1166, 261, 250, 350);
            this.ipeLayout1.OptionsView.UseDefaultDragAndDropRendering = false;
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeGridShuntCheck
            // 
            resources.ApplyResources(this.ipeGridShuntCheck, "ipeGridShuntCheck");
            this.ipeGridShuntCheck.MainView = this.ipeGridViewShuntCheck;
            this.ipeGridShuntCheck.Name = "ipeGridShuntCheck";
            this.ipeGridShuntCheck.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBoxResult});
            this.ipeGridShuntCheck.ToolTipController = this.ipeToolTipControllerShuntCheck;
            this.ipeGridShuntCheck.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewShuntCheck});
            // 
            // ipeGridViewShuntCheck
            // 
            this.ipeGridViewShuntCheck.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ipeGridColumnPlugin,
            this.ipeGridColumnName,
            this.ipeGridColumnBridgeType,
            this.ipeGridColumnBridgeResistance,
            this.ipeGridColumnTolerance,
            this.ipeGridColumnOffset,
            this.ipeGridColumnQuadrant1,
            this.ipeGridColumnQuadrant2,
            this.ipeGridColumnQuadrant3,
            this.ipeGridColumnQuadrant4,
            this.ipeGridColumnResult,
            this.ipeGridColumnShuntcheckResistance});
            this.ipeGridViewShuntCheck.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridViewShuntCheck.GridControl = this.ipeGridShuntCheck;
            this.ipeGridViewShuntCheck.Images = this.ipeImageCollectionShuntCheck;
            this.ipeGridViewShuntCheck.Name = "ipeGridViewShuntCheck";
            this.ipeGridViewShuntCheck.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridViewShuntCheck.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridViewShuntCheck.OptionsBehavior.FocusLeaveOnTab = true;
            this.ipeGridViewShuntCheck.OptionsBehavior.SortValuesRecognizingNumbers = true;
            this.ipeGridViewShuntCheck.OptionsCustomization.AllowGroup = true;
            this.ipeGridViewShuntCheck.OptionsSelection.MultiSelect = true;
            this.ipeGridViewShuntCheck.OptionsView.ColumnAutoWidth = true;
            this.ipeGridViewShuntCheck.OptionsView.ShowAutoFilterRow = true;
            this.ipeGridViewShuntCheck.OptionsView.ShowGroupedColumns = true;
            this.ipeGridViewShuntCheck.OptionsView.ShowGroupPanel = true;
            this.ipeGridViewShuntCheck.OptionsView.ShowIndicator = true;
            this.ipeGridViewShuntCheck.OptionsView.UserCanHideGroupPanel = true;
            this.ipeGridViewShuntCheck.OptionsView.UserCanHideRowNumbers = false;
            this.ipeGridViewShuntCheck.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.ipeGridViewShuntCheck_CustomDrawCell);
            this.ipeGridViewShuntCheck.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.ipeGridViewShuntCheck_CustomRowCellEdit);
            // 
            // ipeGridColumnPlugin
            // 
            resources.ApplyResources(this.ipeGridColumnPlugin, "ipeGridColumnPlugin");
            this.ipeGridColumnPlugin.FieldName = "PluginName";
            this.ipeGridColumnPlugin.Name = "ipeGridColumnPlugin";
            ipeGridColumnPlugin.OptionsColumn.AllowEdit = false;
            ipeGridColumnPlugin.OptionsColumn.ReadOnly = true;
            // 
            // ipeGridColumnName
            // 
            resources.ApplyResources(this.ipeGridColumnName, "ipeGridColumnName");
            this.ipeGridColumnName.FieldName = "ChannelName";
            this.ipeGridColumnName.Name = "ipeGridColumnName";
            this.ipeGridColumnName.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnName.OptionsColumn.ReadOnly = true;
            this.ipeGridColumnName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeGridColumnBridgeType
            // 
            resources.ApplyResources(this.ipeGridColumnBridgeType, "ipeGridColumnBridgeType");
            this.ipeGridColumnBridgeType.FieldName = "BridgeTypeString";
            this.ipeGridColumnBridgeType.Name = "ipeGridColumnBridgeType";
            // 
            // ipeGridColumnBridgeResistance
            // 
            this.ipeGridColumnBridgeResistance.FieldName = "BridgeResistanceString";
            this.ipeGridColumnBridgeResistance.Name = "ipeGridColumnBridgeResistance";
            this.ipeGridColumnBridgeResistance.OptionsColumn.SortValuesByPhysicalUnit = true;
            this.ipeGridColumnBridgeResistance.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            resources.ApplyResources(this.ipeGridColumnBridgeResistance, "ipeGridColumnBridgeResistance");
            // 
            // ipeGridColumnTolerance
            // 
            resources.ApplyResources(this.ipeGridColumnTolerance, "ipeGridColumnTolerance");
            this.ipeGridColumnTolerance.FieldName = "ToleranceString";
            this.ipeGridColumnTolerance.Name = "ipeGridColumnTolerance";
            this.ipeGridColumnTolerance.OptionsColumn.SortValuesByPhysicalUnit = true;
            this.ipeGridColumnTolerance.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeGridColumnOffset
            // 
            resources.ApplyResources(this.ipeGridColumnOffset, "ipeGridColumnOffset");
            this.ipeGridColumnOffset.FieldName = "Offset";
            this.ipeGridColumnOffset.Name = "ipeGridColumnOffset";
            this.ipeGridColumnOffset.OptionsColumn.AllowEdit = false;
            // 
            // ipeGridColumnQuadrant1
            // 
            this.ipeGridColumnQuadrant1.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("ipeGridColumnQuadrant1.AppearanceCell.Font")));
            this.ipeGridColumnQuadrant1.AppearanceCell.Options.UseFont = true;
            resources.ApplyResources(this.ipeGridColumnQuadrant1, "ipeGridColumnQuadrant1");
            this.ipeGridColumnQuadrant1.FieldName = "Quadrant1";
            this.ipeGridColumnQuadrant1.Name = "ipeGridColumnQuadrant1";
            this.ipeGridColumnQuadrant1.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnQuadrant1.OptionsColumn.ReadOnly = true;
            // 
            // ipeGridColumnQuadrant2
            // 
            this.ipeGridColumnQuadrant2.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("ipeGridColumnQuadrant2.AppearanceCell.Font")));
            this.ipeGridColumnQuadrant2.AppearanceCell.Options.UseFont = true;
            resources.ApplyResources(this.ipeGridColumnQuadrant2, "ipeGridColumnQuadrant2");
            this.ipeGridColumnQuadrant2.FieldName = "Quadrant2";
            this.ipeGridColumnQuadrant2.Name = "ipeGridColumnQuadrant2";
            this.ipeGridColumnQuadrant2.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnQuadrant2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridColumnQuadrant2.OptionsColumn.ReadOnly = true;
            // 
            // ipeGridColumnQuadrant3
            // 
            this.ipeGridColumnQuadrant3.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("ipeGridColumnQuadrant3.AppearanceCell.Font")));
            this.ipeGridColumnQuadrant3.AppearanceCell.Options.UseFont = true;
            resources.ApplyResources(this.ipeGridColumnQuadrant3, "ipeGridColumnQuadrant3");
            this.ipeGridColumnQuadrant3.FieldName = "Quadrant3";
            this.ipeGridColumnQuadrant3.Name = "ipeGridColumnQuadrant3";
            this.ipeGridColumnQuadrant3.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnQuadrant3.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridColumnQuadrant3.OptionsColumn.ReadOnly = true;
            // 
            // ipeGridColumnQuadrant4
            // 
            this.ipeGridColumnQuadrant4.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("ipeGridColumnQuadrant4.AppearanceCell.Font")));
            this.ipeGridColumnQuadrant4.AppearanceCell.Options.UseFont = true;
            resources.ApplyResources(this.ipeGridColumnQuadrant4, "ipeGridColumnQuadrant4");
            this.ipeGridColumnQuadrant4.FieldName = "Quadrant4";
            this.ipeGridColumnQuadrant4.Name = "ipeGridColumnQuadrant4";
            this.ipeGridColumnQuadrant4.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnQuadrant4.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridColumnQuadrant4.OptionsColumn.ReadOnly = true;
            // 
            // ipeGridColumnResult
            // 
            resources.ApplyResources(this.ipeGridColumnResult, "ipeGridColumnResult");
            this.ipeGridColumnResult.ColumnEdit = this.repositoryItemComboBoxResult;
            this.ipeGridColumnResult.FieldName = "Result";
            this.ipeGridColumnResult.Name = "ipeGridColumnResult";
            this.ipeGridColumnResult.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnResult.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemComboBoxResult
            // 
            resources.ApplyResources(this.repositoryItemComboBoxResult, "repositoryItemComboBoxResult");
            this.repositoryItemComboBoxResult.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxResult.Buttons")))) });
            this.repositoryItemComboBoxResult.Name = "repositoryItemComboBoxResult";
            // 
            // ipeGridColumnShuntcheckResistance
            // 
            resources.ApplyResources(this.ipeGridColumnShuntcheckResistance, "ipeGridColumnShuntcheckResistance");
            this.ipeGridColumnShuntcheckResistance.FieldName = "ShuntcheckResistanceString";
            this.ipeGridColumnShuntcheckResistance.Name = "ipeGridColumnShuntcheckResistance";
            this.ipeGridColumnShuntcheckResistance.OptionsColumn.SortValuesByPhysicalUnit = true;
            this.ipeGridColumnShuntcheckResistance.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeImageCollectionShuntCheck
            // 
            this.ipeImageCollectionShuntCheck.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ipeImageCollectionShuntCheck.ImageStream")));
            this.ipeImageCollectionShuntCheck.Images.SetKeyName(0, "SystemStatusError16.png");
            this.ipeImageCollectionShuntCheck.Images.SetKeyName(1, "SystemStatusOk16.png");
            this.ipeImageCollectionShuntCheck.Images.SetKeyName(2, "SystemStatusWarning16.png");
            this.ipeImageCollectionShuntCheck.Images.SetKeyName(3, "SignalSource16.png");
            // 
            // ipeToolTipControllerShuntCheck
            // 
            this.ipeToolTipControllerShuntCheck.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ipeToolTipControllerShuntCheck_GetActiveObjectInfo);
            // 
            // ipeHelpEdit1
            // 
            this.ipeHelpEdit1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            resources.ApplyResources(this.ipeHelpEdit1, "ipeHelpEdit1");
            this.ipeHelpEdit1.Name = "ipeHelpEdit1";
            this.ipeHelpEdit1.ShowCaption = false;
            this.ipeHelpEdit1.VerticalScrollbarVisibility = true;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem1,
            this.simpleSeparator2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(660, 479);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ipeHelpEdit1;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 367);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(660, 112);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ipeGridShuntCheck;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(660, 365);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            resources.ApplyResources(this.simpleSeparator2, "simpleSeparator2");
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 365);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(660, 2);
            // 
            // ipePopupMenuShuntCheck
            // 
            this.ipePopupMenuShuntCheck.Manager = this.barManagerShuntCheck;
            this.ipePopupMenuShuntCheck.Name = "ipePopupMenuShuntCheck";
            // 
            // barManagerShuntCheck
            // 
            this.barManagerShuntCheck.DockControls.Add(this.barDockControlTop);
            this.barManagerShuntCheck.DockControls.Add(this.barDockControlBottom);
            this.barManagerShuntCheck.DockControls.Add(this.barDockControlLeft);
            this.barManagerShuntCheck.DockControls.Add(this.barDockControlRight);
            this.barManagerShuntCheck.Form = this;
            this.barManagerShuntCheck.Images = this.ipeImageCollectionShuntCheck;
            this.barManagerShuntCheck.MaxItemId = 6;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // ShuntCheckControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeLayout1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ShuntCheckControl";
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridShuntCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewShuntCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeImageCollectionShuntCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipePopupMenuShuntCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerShuntCheck)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
