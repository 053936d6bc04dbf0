/*
 * A custom XtraReports table cell and its designer, which switch the cell between raw
 * field-command text and resolved data. The cell keeps the displayed Text and a TextBuffer holding
 * the raw command text, and UpdateFieldCommands moves text between the two through the layout's
 * FieldCommandHandler. The designer calls it in three places: with resolved content shown when
 * selection starts moving off the cell, with raw text before in-place editing, and to resync the
 * buffer after component changes. Resizing a cell copies its row's cell weights to every other row
 * of the table. The designer also refuses selection of cells marked unselectable and redirects
 * such selections to the band.
 */
#region Using Directives

using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;

using DevExpress.XtraReports;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using CALVETIX.Visual.Types;
using CALVETIX.Shared;
using DevExpress.XtraReports.UserDesigner.Native;

#endregion Using Directives

namespace CALVETIX.Visual.Controls
{
    #region IPEReportTableCellControl

    [XRDesignerAttribute("CALVETIX.Visual.Controls.IPEReportTableCellControlDesigner,CALVETIX.Visual.Controls")]
    public class IPEReportTableCellControl : XRTableCell, IFieldCommandUpdater, IReportBaseControl
    {

        #region Initialize Component

        public IPEReportTableCellControl()
        {
            this.SetDefaultProperties();
        }

        #endregion Initialize Component

        #region Properties

        /// <summary>
        /// The stored value is always the XtraPrinting TextAlignment; this property converts it to
        /// and from the Ralvaza alignment type through RALVAZAReportLabelControl helpers.
        /// </summary>
        public TextAlignment Alignment
        {
            get
            {
                return RALVAZAReportLabelControl.ConvertToRalvazaTextAlignment(TextAlignment);
            }

            set
            {
                TextAlignment = RALVAZAReportLabelControl.ConvertToForeignTextAlignment(value);
            }
        }

        /// <summary>
        /// Runs from the constructor, so a new cell is centered and both texts start empty, making
        /// the TextBuffer != string.Empty test in UpdateFieldCommands false until something is
        /// buffered.
        /// </summary>
        void SetDefaultProperties()
        {
            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            Text = string.Empty;
            TextBuffer = string.Empty;
        }

        /// <summary>
        /// Holds the unresolved field-command text while Text shows resolved data; an empty value
        /// means there is nothing to restore.
        /// </summary>
        public String TextBuffer { get; set; }

        /// <summary>
        /// With showFieldCommandContent true and Text parsing as a field command, the raw text is
        /// saved to TextBuffer and Text is replaced by the resolved data. With it false, Text is
        /// restored from TextBuffer unless the buffer is empty or isTextEdited is true, so a fresh
        /// edit is not overwritten. The active flag is raised for the duration so other code can
        /// tell these Text changes come from here.
        /// </summary>
        public void UpdateFieldCommands(bool showFieldCommandContent, bool isTextEdited)
        {
            isFieldCommandUpdaterActive = true;

            var designControl = GetLayout();
            if (designControl != null && designControl.FieldCommandHandler != null)
            {
                if (showFieldCommandContent && designControl.FieldCommandHandler.DoParse(Text))
                {
                    TextBuffer = Text;
                    Text = designControl.FieldCommandHandler.ResolveData();
                }

                if (!showFieldCommandContent && TextBuffer != string.Empty && isTextEdited == false)
                {
                    Text = TextBuffer;
                }
            }
            isFieldCommandUpdaterActive = false;
        }

        bool isFieldCommandUpdaterActive;
        public bool IsFieldCommandUpdaterActive
        {
            get
            {
                return isFieldCommandUpdaterActive;
            }
        }

        /// <summary>
        /// A direct cast, so a cell hosted in a report that is not an RALVAZALayoutBase throws here
        /// rather than returning null.
        /// </summary>
        private RALVAZALayoutBase GetLayout()
        {
            return (RALVAZALayoutBase)Report;
        }

        #endregion Properties

        #region Overriden Methods

        /// <summary>
        /// While not deserializing, keeps the cell's bottom within the parent's bottom. For parent
        /// BottomF 100, y 80, height 30: a pure Location move sets y to 70, and any change that
        /// includes Height sets height to 19, ending one unit above the edge.
        /// </summary>
        protected override void SetBounds(float x, float y, float width, float height, BoundsSpecified specified)
        {
            if (!this.IsDeserializing && Parent != null)
            {
                if (y + height > this.Parent.BottomF)
                {

                    if (specified == BoundsSpecified.Location)
                        y = (float)(this.Parent.BottomF - height);
                    if ((specified & BoundsSpecified.Height) == BoundsSpecified.Height)
                        height = (float)(this.Parent.BottomF - y - 1);
                }
            }
            base.SetBounds(x, y, width, height, specified);
        }

        /// <summary>
        /// Static, so it is shared by all cells: weight assignments below raise bounds changes on
        /// other cells, and those return at once instead of propagating again.
        /// </summary>
        static bool update;

        protected override void OnBoundsChanged(RectangleF oldBounds, RectangleF newBounds)
        {
            base.OnBoundsChanged(oldBounds, newBounds);

            if (Row == null || Row.Table == null)
                return;

            if (update)
                return;
            update = true;

            try
            {
                // The weights are copied by cell index to every other row, so a resized column
                // stays aligned. For weights [0.2, 0.5, 0.3], a row with two cells takes [0.2,
                // 0.5], and a fourth cell keeps its weight. Rows are matched by Name, so any row
                // sharing this row's name is skipped too.
                List<double> weights = new List<double>();

                foreach (XRTableCell cell in Row.Cells)
                {
                    weights.Add(cell.Weight);
                }
                foreach (XRTableRow row in Row.Table.Rows)
                {
                    if (row.Name == Row.Name)
                        continue;
                    foreach (XRTableCell cell in row.Cells)
                    {
                        if (cell.Index < weights.Count)
                        {
                            cell.Weight = weights[cell.Index];
                        }
                    }
                }

                weights.Clear();
            }
            finally
            {
                // Resetting in finally keeps a failed propagation from blocking every later one
                // for all cells.
                update = false;
            }

        }
        public override Boolean CanHaveChildren
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// When false, the designer ignores attempts to select this cell and redirects any
        /// selection containing it to the band.
        /// </summary>
        bool isSelectable = true;
        public bool IsSelectable
        {
            get
            {
                return isSelectable;
            }
            set
            {
                isSelectable = value;
            }
        }

        public override string ControlType
        {
            get
            {
                return RALVAZAReportBaseHelper.TrimText(base.ControlType, ',', "Version");
            }
        }

        public bool HasOwnMouseEvents()
        {
            return false;
        }

        #endregion Overriden Methods
    }

    #endregion IPEReportTableCellControl

    #region IPEReportTableCellControlDesigner

    class IPEReportTableCellControlDesigner : XRTableCellDesigner
    {
        /// <summary>
        /// The in-place editor's text box, captured when the editor is created so the custom
        /// context menu can act on it.
        /// </summary>
        TextBoxBase textBoxBase;
        public IPEReportTableCellControlDesigner()
            : base()
        {
        }

        private bool IsSelectable
        {
            get
            {
                // Only a cell of this type with IsSelectable false is refused; any other control
                // counts as selectable.
                return !(XRControl is IPEReportTableCellControl) || (XRControl as IPEReportTableCellControl).IsSelectable;
            }
        }

        public override void SelectComponent()
        {
            if (IsSelectable)
                base.SelectComponent();
        }

        /// <summary>
        /// Together with the empty Verbs and RegisterActionLists overrides, this leaves the cell
        /// with no smart-tag actions or designer verbs.
        /// </summary>
        protected override DesignerActionListCollection CreateActionLists()
        {
            return new DesignerActionListCollection();
        }

        public override DesignerVerbCollection Verbs
        {
            get { return new DesignerVerbCollection(); }
        }

        /// <summary>
        /// If resolved content is shown and Text no longer matches the buffer, the new Text is
        /// treated as an edit and reparsed. When it parses, it goes into TextBuffer and resolved
        /// data is shown. Otherwise the buffer simply follows Text, so later restores bring back
        /// the latest text. The direct cast throws for a report that is not an RALVAZALayoutBase.
        /// </summary>
        public override void OnComponentChanged(ComponentChangedEventArgs e)
        {
            base.OnComponentChanged(e);

            IPEReportTableCellControl editedCellControl = XRControl as IPEReportTableCellControl;
            if (editedCellControl != null)
            {
                RALVAZALayoutBase designControl = (RALVAZALayoutBase)editedCellControl.Report;
                if (designControl != null)
                {
                    if (designControl.ShowFieldCommandContent && editedCellControl.TextBuffer != editedCellControl.Text)
                    {
                        editedCellControl.UpdateFieldCommands(designControl.ShowFieldCommandContent, true);
                    }
                    else
                    {
                        editedCellControl.TextBuffer = editedCellControl.Text;
                    }
                }
            }
        }

        /// <summary>
        /// When resolved content is shown, the raw command text is restored first, and the editor
        /// opens on it instead of the passed text. The editor's control is cast to TextBoxBase and
        /// given the custom context menu.
        /// </summary>
        protected override InplaceTextEditorBase GetInplaceEditor(string text, bool selectAll)
        {
            IPEReportTableCellControl editedCellControl = XRControl as IPEReportTableCellControl;
            if (editedCellControl != null)
            {
                RALVAZALayoutBase designControl = (RALVAZALayoutBase)editedCellControl.Report;
                if (designControl != null && designControl.ShowFieldCommandContent)
                {
                    editedCellControl.UpdateFieldCommands(false, false);
                    text = editedCellControl.Text;
                }
            }

            InplaceTextEditorBase editor = base.GetInplaceEditor(text, selectAll);
            textBoxBase = (TextBoxBase)editor.Control;
            editor.Control.ContextMenu = new IPEReportLabelEditorContextMenu(textBoxBase);
            return editor;
        }

        /// <summary>
        /// When the selection starts changing while this designer's cell is still the primary
        /// selection, the cell is being left, so its resolved data is shown again.
        /// </summary>
        protected override void OnSelectionChanging(object sender, EventArgs e)
        {
            base.OnSelectionChanging(sender, e);

            if (sender is XRSelectionService)
            {
                IPEReportTableCellControl selectedCellControl = (sender as XRSelectionService).PrimarySelection as IPEReportTableCellControl;
                if (selectedCellControl != null)
                {
                    if (selectedCellControl.Equals(XRControl as IPEReportTableCellControl))
                    {
                        IPEReportTableCellControl currentTableCellControl = XRControl as IPEReportTableCellControl;
                        if (currentTableCellControl != null)
                        {
                            RALVAZALayoutBase designControl = XRControl.Report as RALVAZALayoutBase;
                            if (designControl != null && designControl.ShowFieldCommandContent)
                            {
                                currentTableCellControl.UpdateFieldCommands(true, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If any selected component is an IReportBaseControl marked unselectable, the whole
        /// selection is replaced by the band of the primary selection. The primary selection is
        /// assumed to be an XRControl.
        /// </summary>
        protected override void OnSelectionChanged(object sender, EventArgs e)
        {
            base.OnSelectionChanged(sender, e);
            XRSelectionService selectionService = sender as XRSelectionService;
            if (selectionService == null)
                return;
            ICollection selectedComponents = selectionService.GetSelectedComponents();
            XRControl xrParent = null;
            foreach (object component in selectedComponents)
            {
                if (component is IReportBaseControl && !(component as IReportBaseControl).IsSelectable)
                {
                    xrParent = (XRControl)selectionService.PrimarySelection;
                    break;
                }
            }
            if (xrParent == null)
                return;
            var c = new List<Object>() { xrParent.Band };
            selectionService.SetSelectedComponents(c);
        }

        protected override void RegisterActionLists(DesignerActionListCollection list)
        {
        }

        /// <summary>
        /// A move onto a parent shorter than the cell is ignored entirely; for parent HeightF 20
        /// and cell height 25, nothing happens. Otherwise the cell is reparented before the base
        /// move positions it.
        /// </summary>
        public override void MoveControl(XRControl parent, RectangleF screenRect)
        {
            if (parent.HeightF >= XRControl.Size.Height)
            {
                if (XRControl != null && parent != XRControl.Parent)
                {
                    XRControl.Parent = parent;
                }

                base.MoveControl(parent, screenRect);
            }
        }

    }

    #endregion IPEReportTableCellControlDesigner
}
