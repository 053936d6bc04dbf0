/*
 * Designer for the label control that governs selection, in-place editing and field-command
 * display in the report designer. Labels whose IsSelectable is false are not selected directly,
 * and a selection containing one is replaced by its band. Smart-tag actions and verbs are left
 * empty. The label's TextBuffer and the layout's ShowFieldCommandContent flag are shared: a change
 * stores or re-resolves the text, editing restores the raw field-command text, and selecting the
 * label shows resolved values again. A move is carried out only into a parent at least as tall as
 * the control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Design;

namespace CALVETIX.Visual.Controls
{
    internal class RALVAZAReportLabelControlDesigner : XRLabelDesigner
    {
        #region private member variables

        /// <summary>
        /// Holds the text box of the most recent in-place editor, which is also handed to the
        /// editor's context menu.
        /// </summary>
        private TextBoxBase textBoxBase;
        #endregion

        #region private properties

        private bool IsSelectable
        {
            get
            {
                // Any component that is not a RALVAZAReportLabelControl counts as selectable, so
                // only a label with IsSelectable false blocks selection.
                return !(this.XRControl is RALVAZAReportLabelControl) || (this.XRControl as RALVAZAReportLabelControl).IsSelectable;
            }
        }
        #endregion

        #region Constructor

        public RALVAZAReportLabelControlDesigner()
        {
        }
        #endregion

        #region override methods

        public override void SelectComponent()
        {
            if (this.IsSelectable)
                base.SelectComponent();
        }

        protected override DesignerActionListCollection CreateActionLists()
        {
            // Returning empty collections here and from Verbs, together with the empty
            // RegisterActionLists, leaves the label without designer actions or verbs.
            return new DesignerActionListCollection();
        }

        public override DesignerVerbCollection Verbs
        {
            get
            {
                return new DesignerVerbCollection();
            }
        }

        /// <summary>
        /// Updates the text down the field commands.
        /// </summary>
        /// <param name="e"></param>
        public override void OnComponentChanged(ComponentChangedEventArgs e)
        {
            base.OnComponentChanged(e);

            RALVAZAReportLabelControl labelControl = Component as RALVAZAReportLabelControl;

            if (labelControl != null)
            {
                // The cast throws for a report that is not a RALVAZALayoutBase.
                RALVAZALayoutBase layout = (RALVAZALayoutBase)labelControl.Report;
                if (layout != null)
                {
                    // With resolved content on display, a text that no longer matches the buffer
                    // is re-parsed; isTextEdited true keeps UpdateFieldCommands from putting the
                    // buffer back. Otherwise the current text becomes the buffer, so later
                    // restores return it.
                    if (layout.ShowFieldCommandContent && labelControl.TextBuffer != labelControl.Text)
                        labelControl.UpdateFieldCommands(layout.ShowFieldCommandContent, true);
                    else
                        labelControl.TextBuffer = labelControl.Text;
                }
            }
        }

        /// <summary>
        /// Overrides and updates the labeltext with fieldcommands.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="selectAll"></param>
        /// <returns></returns>
        protected override InplaceTextEditorBase GetInplaceEditor(string text, bool selectAll)
        {
            RALVAZAReportLabelControl labelControl = Component as RALVAZAReportLabelControl;
            if (labelControl != null)
            {
                RALVAZALayoutBase layout = (RALVAZALayoutBase)labelControl.Report;
                if (layout != null)
                {
                    if (layout.ShowFieldCommandContent)
                    {
                        // Passing false for both flags copies TextBuffer back into Text when the
                        // buffer is not empty, so the editor opens on the raw field-command text
                        // instead of resolved values.
                        labelControl.UpdateFieldCommands(false, false);
                        text = labelControl.Text;
                    }
                }
            }

            InplaceTextEditorBase editor = base.GetInplaceEditor(text, selectAll);
            // The editor control must derive from TextBoxBase, otherwise this cast throws.
            textBoxBase = (TextBoxBase)editor.Control;
            editor.Control.ContextMenu = new IPEReportLabelEditorContextMenu(textBoxBase);

            return editor;
        }
       
        #region DevExpress.XtraReports.UserDesigner.Native.XRSelectionService methods

        /// <summary>
        /// Overrides On Selection change to  do the field command handling, if the comes from a ipereportlabelcontrol.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnSelectionChanging(object sender, EventArgs e)
        {
            base.OnSelectionChanging(sender, e);

            if (!(sender is DevExpress.XtraReports.UserDesigner.Native.XRSelectionService)) return;

            RALVAZAReportLabelControl control = (sender as DevExpress.XtraReports.UserDesigner.Native.XRSelectionService).PrimarySelection as RALVAZAReportLabelControl;
            if (control == null) return;

            RALVAZAReportLabelControl current = Component as RALVAZAReportLabelControl;
            if (current == null) return;

            // Only the designer whose own label is becoming the primary selection resolves its
            // field commands, so other labels' designers ignore the event.
            if (control.Equals(current))
            {
                // Unlike the casts elsewhere in this class, 'as' yields null for a report that is
                // not a RALVAZALayoutBase, and nothing is resolved.
                RALVAZALayoutBase layout = (Component as XRLabel).Report as RALVAZALayoutBase;
                if ((layout != null) && (layout.ShowFieldCommandContent))
                {
                    current.UpdateFieldCommands(true, false);
                }
            }
        }

        /// <summary>
        /// Overrides On Selection changed to set the Band, if not IReportBaseControl is selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnSelectionChanged(object sender, EventArgs e)
        {
            base.OnSelectionChanged(sender, e);
            DevExpress.XtraReports.UserDesigner.Native.XRSelectionService selectionService = sender as DevExpress.XtraReports.UserDesigner.Native.XRSelectionService;

            if (selectionService == null) return;

            ICollection sleectedComponents = selectionService.GetSelectedComponents();
            XRControl xrLabelControl = null;

            foreach (object comp in sleectedComponents)
            {
                // One unselectable IReportBaseControl anywhere in the selection is enough; the
                // primary selection, not necessarily that component, supplies the band.
                if ((comp is IReportBaseControl) && (!(comp as IReportBaseControl).IsSelectable))
                {
                    xrLabelControl = (XRControl)selectionService.PrimarySelection;
                    break;
                }
            }

            if (xrLabelControl == null) return;

            // For example, selecting an unselectable label in a detail band ends with only that
            // band selected.
            List<object> selections = new List<object> { xrLabelControl.Band };

            selectionService.SetSelectedComponents(selections);
        }

        #endregion
        protected override void RegisterActionLists(DesignerActionListCollection list)
        {
        }

        #region additional MoveControl method

        /// <summary>
        /// Fixed the binding problem of the label with band.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="screenRect"></param>
        public override void MoveControl(XRControl parent, RectangleF screenRect)
        {
            // A parent shorter than the control refuses the move entirely: a label 30 units high
            // dropped into a band 20 units high keeps its old parent and position.
            if (parent.HeightF >= this.XRControl.Size.Height)
            {
                if (this.XRControl != null && parent != XRControl.Parent)
                    this.XRControl.Parent = parent;

                base.MoveControl(parent, screenRect);
            }
        }           
        #endregion
        #endregion
    }
}
