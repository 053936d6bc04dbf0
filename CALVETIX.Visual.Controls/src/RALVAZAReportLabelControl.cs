using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using CALVETIX.Shared;
using CALVETIX.Visual.Controls.Properties;
using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The property window used this control to prepare in design-view
    /// </summary>
    [XRDesigner("CALVETIX.Visual.Controls.RALVAZAReportLabelControlDesigner,CALVETIX.Visual.Controls")]
    public class RALVAZAReportLabelControl : XRLabel, IFieldCommandUpdater, IReportBaseControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RALVAZAReportLabelControl"/> class.
        /// </summary>
        public RALVAZAReportLabelControl()
        {
            // The defaults include placeholder text, centred alignment and a language-dependent
            // font.
            SetDefaultProperties();
        }
        #endregion

        #region implementation of FieldcommandUpdater

        /// <summary>
        /// Holds the text without field commands, to update them after.
        /// </summary>
        public string TextBuffer { get; set; }

        /// <summary>
        /// Updates the text width the field commands or empty.
        /// </summary>
        /// <param name="showFieldCommandContent"></param>
        /// <param name="isTextEdited"></param>
        public void UpdateFieldCommands(bool showFieldCommandContent, bool isTextEdited)
        {
            // The flag is raised for the whole update so code reacting to Text changes can tell
            // this update from a user edit.
            isFieldCommandUpdaterActive = true;

            RALVAZALayoutBase layout = GetLayout();
            if (layout != null)
            {
                if (layout.FieldCommandHandler != null)
                {
                    if (showFieldCommandContent)
                    {
                        // The original text is only buffered and replaced when the handler accepts
                        // it. Unparsable text is shown unchanged.
                        if (layout.FieldCommandHandler.DoParse(this.Text))
                        {
                            TextBuffer = this.Text;
                            this.Text = layout.FieldCommandHandler.ResolveData();
                        }
                    }

                    // The buffer is restored only when hiding content. An edited text is kept so
                    // the user's change is not overwritten.
                    if (!showFieldCommandContent && TextBuffer != string.Empty)
                    {
                        if (!isTextEdited)
                        {
                            this.Text = TextBuffer;
                        }
                    }
                }
            }
            isFieldCommandUpdaterActive = false;
        }

        private bool isFieldCommandUpdaterActive;

        /// <summary>
        /// Gets a value if the fieldcommand updater is active.
        /// </summary>
        public bool IsFieldCommandUpdaterActive
        {
            get { return isFieldCommandUpdaterActive; }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Returns the layout object.
        /// </summary>
        /// <returns></returns>
        private RALVAZALayoutBase GetLayout()
        {
            // The cast throws when the report is not a RALVAZALayoutBase, and returns null when
            // there is no report.
            return (RALVAZALayoutBase)Report;
        }

        /// <summary>
        /// Sets the default properties.
        /// </summary>
        private void SetDefaultProperties()
        {
            this.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // TextBuffer starts empty, so restoring does nothing until text has been buffered.
            this.Text = Resources.DoubleClicktToEditText;
            TextBuffer = string.Empty;
            // Keeps the current font size and only swaps the typeface for the language default.
            this.Font = RALVAZAControlsHelpers.GetLanguageDefaultFont(this.Font.Size);
        }
        #endregion
      
        #region override methods

        /// <summary>
        /// Sets the location and size of the RALVAZAReportLabelControl.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="specified"></param>
        protected override void SetBounds(float x, float y, float width, float height, BoundsSpecified specified)
        {
            if (!IsDeserializing && Parent != null)
            {
                // The right edge is only clamped when the parent belongs to a report, while the
                // bottom edge below is clamped regardless.
                if (Parent.Report != null && (x + width) > Parent.RightF)
                {
                    // A pure move keeps the size and shifts the label back inside the parent.
                    if (specified == BoundsSpecified.Location)
                        x = Parent.RightF - width;

                    if ((specified & BoundsSpecified.Width) == BoundsSpecified.Width)
                        width = Parent.RightF - x;
                }

                if ((y + height) > Parent.BottomF)
                {
                    if (specified == BoundsSpecified.Location)
                        y = Parent.BottomF - height;

                    if ((specified & BoundsSpecified.Height) == BoundsSpecified.Height)
                        height = Parent.BottomF - y - 1;
                }
            }
            base.SetBounds(x, y, width, height, specified);
        }
        #endregion

        #region implementation of IReportBaseControl

        /// <summary>
        /// Gets a value indicating if the RALVAZAReportLabelControl is selectable in designview.
        /// </summary>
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

        /// <summary>
        /// Overrides base ControlType property. The ClickRepeater requires the ControlType in this format, to do the deserealization of the control.
        /// </summary>
        public override string ControlType
        {
            get
            {
                // Removes the comma-separated part starting with "Version" from the type name, so
                // the stored name does not depend on the assembly version.
                return RALVAZAReportBaseHelper.TrimText(base.ControlType, ',', "Version");
            }
        }

        /// <summary>
        /// Define if the RALVAZAReportLabelControl proccess click events itself (always false).
        /// </summary>
        /// <returns></returns>
        public bool HasOwnMouseEvents()
        {
            // Returning false leaves mouse handling to the designer.
            return false;
        }

        /// <summary>
        /// The two enums are matched member by member. Any unmatched value falls back to
        /// MiddleCenter.
        /// </summary>
        internal static CALVETIX.Visual.Types.TextAlignment ConvertToRalvazaTextAlignment(DevExpress.XtraPrinting.TextAlignment alignment)
        {
            switch (alignment)
            {
                case DevExpress.XtraPrinting.TextAlignment.BottomCenter:
                    return Types.TextAlignment.BottomCenter;

                case DevExpress.XtraPrinting.TextAlignment.BottomLeft:
                    return Types.TextAlignment.BottomLeft;

                case DevExpress.XtraPrinting.TextAlignment.BottomRight:
                    return Types.TextAlignment.BottomRight;

                case DevExpress.XtraPrinting.TextAlignment.MiddleCenter:
                    return Types.TextAlignment.MiddleCenter;

                case DevExpress.XtraPrinting.TextAlignment.MiddleLeft:
                    return Types.TextAlignment.MiddleLeft;

                case DevExpress.XtraPrinting.TextAlignment.MiddleRight:
                    return Types.TextAlignment.MiddleRight;

                case DevExpress.XtraPrinting.TextAlignment.TopCenter:
                    return Types.TextAlignment.TopCenter;

                case DevExpress.XtraPrinting.TextAlignment.TopLeft:
                    return Types.TextAlignment.TopLeft;

                case DevExpress.XtraPrinting.TextAlignment.TopJustify:
                    return Types.TextAlignment.TopJustify;

                case DevExpress.XtraPrinting.TextAlignment.TopRight:
                    return Types.TextAlignment.TopRight;

                case DevExpress.XtraPrinting.TextAlignment.MiddleJustify:
                    return Types.TextAlignment.MiddleJustify;

                case DevExpress.XtraPrinting.TextAlignment.BottomJustify:
                    return Types.TextAlignment.BottomJustify;

                default:
                    return Types.TextAlignment.MiddleCenter;
            }
        }

        /// <summary>
        /// Inverse of ConvertToRalvazaTextAlignment, with the same MiddleCenter fallback.
        /// </summary>
        internal static DevExpress.XtraPrinting.TextAlignment ConvertToForeignTextAlignment(Types.TextAlignment alignment)
        {
            switch (alignment)
            {
                case Types.TextAlignment.BottomCenter:
                    return DevExpress.XtraPrinting.TextAlignment.BottomCenter;

                case Types.TextAlignment.BottomLeft:
                    return DevExpress.XtraPrinting.TextAlignment.BottomLeft;

                case Types.TextAlignment.BottomRight:
                    return DevExpress.XtraPrinting.TextAlignment.BottomRight;

                case Types.TextAlignment.MiddleCenter:
                    return DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

                case Types.TextAlignment.MiddleLeft:
                    return DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

                case Types.TextAlignment.MiddleRight:
                    return DevExpress.XtraPrinting.TextAlignment.MiddleRight;

                case Types.TextAlignment.TopCenter:
                    return DevExpress.XtraPrinting.TextAlignment.TopCenter;

                case Types.TextAlignment.TopLeft:
                    return DevExpress.XtraPrinting.TextAlignment.TopLeft;

                case Types.TextAlignment.TopJustify:
                    return DevExpress.XtraPrinting.TextAlignment.TopJustify;

                case Types.TextAlignment.TopRight:
                    return DevExpress.XtraPrinting.TextAlignment.TopRight;

                case Types.TextAlignment.MiddleJustify:
                    return DevExpress.XtraPrinting.TextAlignment.MiddleJustify;

                case Types.TextAlignment.BottomJustify:
                    return DevExpress.XtraPrinting.TextAlignment.BottomJustify;

                default:
                    return DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            }
        }

        #endregion

        #region implementation of reporting additional Properties

        /// <summary>
        /// Use Property TextAlignment for Setting of this property. Because this property is only used to persist the normal TextAllignment in reportlayout.
        /// </summary>
        public DevExpress.XtraPrinting.TextAlignment TextAlignmentWrap { get; set; }

        /// <summary>
        /// Exposes the alignment in the application's own enum. Reading and writing both go through
        /// the label's TextAlignment.
        /// </summary>
        public Types.TextAlignment Alignment
        {
            get { return ConvertToRalvazaTextAlignment(TextAlignment); }
            set { TextAlignment = ConvertToForeignTextAlignment(value); }
        }

        #endregion

        #region private member variables
        
        private bool isSelectable = true;
        #endregion
    }
}
