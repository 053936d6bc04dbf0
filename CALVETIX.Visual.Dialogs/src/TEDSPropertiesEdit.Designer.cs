using System;
using CALVETIX.Visual.Controls;
namespace CALVETIX.Visual.Dialogs
{
    partial class TEDSPropertiesEdit
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TEDSPropertiesEdit));
            this.tedsProperties = new CALVETIX.Visual.Dialogs.TEDSProperties();
            this.SuspendLayout();
            // 
            // tedsProperties
            // 
            this.tedsProperties.CalibrationWarningDays = 30;
            resources.ApplyResources(this.tedsProperties, "tedsProperties");
            this.tedsProperties.Editable = true;
            this.tedsProperties.Name = "tedsProperties";
            // 
            // TEDSPropertiesEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tedsProperties);
            this.Name = "TEDSPropertiesEdit";
            this.ResumeLayout(false);

        }

        #endregion


        #region events not implemented
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler BackColorChanged
        {
            add { throw new Exception("The SensorProperties does not support the BackColorChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the BackColorChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler BackgroundImageChanged
        {
            add { throw new Exception("The SensorProperties does not support the BackgroundImageChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the BackgroundImageChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler BackgroundImageLayoutChanged
        {
            add { throw new Exception("The SensorProperties does not support the BackgroundImageLayoutChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the BackgroundImageLayoutChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler BindingContextChanged
        {
            add { throw new Exception("The SensorProperties does not support the BindingContextChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the BindingContextChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler CausesValidationChanged
        {
            add { throw new Exception("The SensorProperties does not support the CausesValidationChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the CausesValidationChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.UICuesEventHandler ChangeUICues
        {
            add { throw new Exception("The SensorProperties does not support the ChangeUICues Event."); }
            remove { throw new Exception("The SensorProperties does not support the ChangeUICues Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler Click
        {
            add { throw new Exception("The SensorProperties does not support the Click Event."); }
            remove { throw new Exception("The SensorProperties does not support the Click Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler ClientSizeChanged
        {
            add { throw new Exception("The SensorProperties does not support the ClientSizeChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the ClientSizeChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler ContextMenuChanged
        {
            add { throw new Exception("The SensorProperties does not support the ContextMenuChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the ContextMenuChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler ContextMenuStripChanged
        {
            add { throw new Exception("The SensorProperties does not support the ContextMenuStripChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the ContextMenuStripChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.ControlEventHandler ControlAdded
        {
            add { throw new Exception("The SensorProperties does not support the ControlAdded Event."); }
            remove { throw new Exception("The SensorProperties does not support the ControlAdded Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.ControlEventHandler ControlRemoved
        {
            add { throw new Exception("The SensorProperties does not support the ControlRemoved Event."); }
            remove { throw new Exception("The SensorProperties does not support the ControlRemoved Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler CursorChanged
        {
            add { throw new Exception("The SensorProperties does not support the CursorChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the CursorChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler DockChanged
        {
            add { throw new Exception("The SensorProperties does not support the DockChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the DockChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler DoubleClick
        {
            add { throw new Exception("The SensorProperties does not support the DoubleClick Event."); }
            remove { throw new Exception("The SensorProperties does not support the DoubleClick Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.DragEventHandler DragDrop
        {
            add { throw new Exception("The SensorProperties does not support the DragDrop Event."); }
            remove { throw new Exception("The SensorProperties does not support the DragDrop Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.DragEventHandler DragEnter
        {
            add { throw new Exception("The SensorProperties does not support the DragEnter Event."); }
            remove { throw new Exception("The SensorProperties does not support the DragEnter Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler DragLeave
        {
            add { throw new Exception("The SensorProperties does not support the DragLeave Event."); }
            remove { throw new Exception("The SensorProperties does not support the DragLeave Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.DragEventHandler DragOver
        {
            add { throw new Exception("The SensorProperties does not support the DragOver Event."); }
            remove { throw new Exception("The SensorProperties does not support the DragOver Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler EnabledChanged
        {
            add { throw new Exception("The SensorProperties does not support the EnabledChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the EnabledChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler Enter
        {
            add { throw new Exception("The SensorProperties does not support the Enter Event."); }
            remove { throw new Exception("The SensorProperties does not support the Enter Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler FontChanged
        {
            add { throw new Exception("The SensorProperties does not support the FontChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the FontChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler ForeColorChanged
        {
            add { throw new Exception("The SensorProperties does not support the ForeColorChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the ForeColorChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.GiveFeedbackEventHandler GiveFeedback
        {
            add { throw new Exception("The SensorProperties does not support the GiveFeedback Event."); }
            remove { throw new Exception("The SensorProperties does not support the GiveFeedback Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler GotFocus
        {
            add { throw new Exception("The SensorProperties does not support the GotFocus Event."); }
            remove { throw new Exception("The SensorProperties does not support the GotFocus Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler HandleCreated
        {
            add { throw new Exception("The SensorProperties does not support the HandleCreated Event."); }
            remove { throw new Exception("The SensorProperties does not support the HandleCreated Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler HandleDestroyed
        {
            add { throw new Exception("The SensorProperties does not support the HandleDestroyed Event."); }
            remove { throw new Exception("The SensorProperties does not support the HandleDestroyed Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.HelpEventHandler HelpRequested
        {
            add { throw new Exception("The SensorProperties does not support the HelpRequested Event."); }
            remove { throw new Exception("The SensorProperties does not support the HelpRequested Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler ImeModeChanged
        {
            add { throw new Exception("The SensorProperties does not support the ImeModeChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the ImeModeChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.InvalidateEventHandler Invalidated
        {
            add { throw new Exception("The SensorProperties does not support the Invalidated Event."); }
            remove { throw new Exception("The SensorProperties does not support the Invalidated Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.KeyEventHandler KeyDown
        {
            add { throw new Exception("The SensorProperties does not support the KeyDown Event."); }
            remove { throw new Exception("The SensorProperties does not support the KeyDown Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.KeyPressEventHandler KeyPress
        {
            add { throw new Exception("The SensorProperties does not support the KeyPress Event."); }
            remove { throw new Exception("The SensorProperties does not support the KeyPress Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.KeyEventHandler KeyUp
        {
            add { throw new Exception("The SensorProperties does not support the KeyUp Event."); }
            remove { throw new Exception("The SensorProperties does not support the KeyUp Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.LayoutEventHandler Layout
        {
            add { throw new Exception("The SensorProperties does not support the Layout Event."); }
            remove { throw new Exception("The SensorProperties does not support the Layout Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler Leave
        {
            add { throw new Exception("The SensorProperties does not support the Leave Event."); }
            remove { throw new Exception("The SensorProperties does not support the Leave Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler LocationChanged
        {
            add { throw new Exception("The SensorProperties does not support the LocationChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the LocationChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler LostFocus
        {
            add { throw new Exception("The SensorProperties does not support the LostFocus Event."); }
            remove { throw new Exception("The SensorProperties does not support the LostFocus Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler MarginChanged
        {
            add { throw new Exception("The SensorProperties does not support the MarginChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the MarginChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler MouseCaptureChanged
        {
            add { throw new Exception("The SensorProperties does not support the MouseCaptureChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the MouseCaptureChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.MouseEventHandler MouseClick
        {
            add { throw new Exception("The SensorProperties does not support the MouseClick Event."); }
            remove { throw new Exception("The SensorProperties does not support the MouseClick Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.MouseEventHandler MouseDoubleClick
        {
            add { throw new Exception("The SensorProperties does not support the MouseDoubleClick Event."); }
            remove { throw new Exception("The SensorProperties does not support the MouseDoubleClick Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.MouseEventHandler MouseDown
        {
            add { throw new Exception("The SensorProperties does not support the MouseDown Event."); }
            remove { throw new Exception("The SensorProperties does not support the MouseDown Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler MouseEnter
        {
            add { throw new Exception("The SensorProperties does not support the MouseEnter Event."); }
            remove { throw new Exception("The SensorProperties does not support the MouseEnter Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler MouseHover
        {
            add { throw new Exception("The SensorProperties does not support the MouseHover Event."); }
            remove { throw new Exception("The SensorProperties does not support the MouseHover Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler MouseLeave
        {
            add { throw new Exception("The SensorProperties does not support the MouseLeave Event."); }
            remove { throw new Exception("The SensorProperties does not support the MouseLeave Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.MouseEventHandler MouseMove
        {
            add { throw new Exception("The SensorProperties does not support the MouseMove Event."); }
            remove { throw new Exception("The SensorProperties does not support the MouseMove Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.MouseEventHandler MouseUp
        {
            add { throw new Exception("The SensorProperties does not support the MouseUp Event."); }
            remove { throw new Exception("The SensorProperties does not support the MouseUp Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.MouseEventHandler MouseWheel
        {
            add { throw new Exception("The SensorProperties does not support the MouseWheel Event."); }
            remove { throw new Exception("The SensorProperties does not support the MouseWheel Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler Move
        {
            add { throw new Exception("The SensorProperties does not support the Move Event."); }
            remove { throw new Exception("The SensorProperties does not support the Move Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler PaddingChanged
        {
            add { throw new Exception("The SensorProperties does not support the PaddingChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the PaddingChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.PaintEventHandler Paint
        {
            add { throw new Exception("The SensorProperties does not support the Paint Event."); }
            remove { throw new Exception("The SensorProperties does not support the Paint Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler ParentChanged
        {
            add { throw new Exception("The SensorProperties does not support the ParentChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the ParentChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.PreviewKeyDownEventHandler PreviewKeyDown
        {
            add { throw new Exception("The SensorProperties does not support the PreviewKeyDown Event."); }
            remove { throw new Exception("The SensorProperties does not support the PreviewKeyDown Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.QueryAccessibilityHelpEventHandler QueryAccessibilityHelp
        {
            add { throw new Exception("The SensorProperties does not support the QueryAccessibilityHelp Event."); }
            remove { throw new Exception("The SensorProperties does not support the QueryAccessibilityHelp Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.QueryContinueDragEventHandler QueryContinueDrag
        {
            add { throw new Exception("The SensorProperties does not support the QueryContinueDrag Event."); }
            remove { throw new Exception("The SensorProperties does not support the QueryContinueDrag Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler RegionChanged
        {
            add { throw new Exception("The SensorProperties does not support the RegionChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the RegionChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler Resize
        {
            add { throw new Exception("The SensorProperties does not support the Resize Event."); }
            remove { throw new Exception("The SensorProperties does not support the Resize Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler RightToLeftChanged
        {
            add { throw new Exception("The SensorProperties does not support the RightToLeftChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the RightToLeftChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler StyleChanged
        {
            add { throw new Exception("The SensorProperties does not support the StyleChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the StyleChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler SystemColorsChanged
        {
            add { throw new Exception("The SensorProperties does not support the SystemColorsChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the SystemColorsChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler TabIndexChanged
        {
            add { throw new Exception("The SensorProperties does not support the TabIndexChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the TabIndexChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler TabStopChanged
        {
            add { throw new Exception("The SensorProperties does not support the TabStopChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the TabStopChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler TextChanged
        {
            add { throw new Exception("The SensorProperties does not support the TextChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the TextChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler Validated
        {
            add { throw new Exception("The SensorProperties does not support the Validated Event."); }
            remove { throw new Exception("The SensorProperties does not support the Validated Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.ComponentModel.CancelEventHandler Validating
        {
            add { throw new Exception("The SensorProperties does not support the Validating Event."); }
            remove { throw new Exception("The SensorProperties does not support the Validating Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler VisibleChanged
        {
            add { throw new Exception("The SensorProperties does not support the VisibleChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the VisibleChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.ScrollEventHandler Scroll
        {
            add { throw new Exception("The SensorProperties does not support the Scroll Event."); }
            remove { throw new Exception("The SensorProperties does not support the Scroll Event."); }
        } 

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler AutoSizeChanged
        {
            add { throw new Exception("The SensorProperties does not support the AutoSizeChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the AutoSizeChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler AutoValidateChanged
        {
            add { throw new Exception("The SensorProperties does not support the AutoValidateChanged Event."); }
            remove { throw new Exception("The SensorProperties does not support the AutoValidateChanged Event."); }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.EventHandler Load
        {
            add { throw new Exception("The SensorProperties does not support the Load Event."); }
            remove { throw new Exception("The SensorProperties does not support the Load Event."); }
        } 
        #endregion

        private TEDSProperties tedsProperties;

    }
}
