#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Shared.SensorDatabase;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using CodeAnalysis = System.Diagnostics.CodeAnalysis;

#endregion

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// This <see cref="Control"/> represents a free range scaling editor
    /// </summary>
    public class Free2PointScaling : XtraUserControl, ISkinAdaption, IToolTipController, IScalingSettings
    {
        #region Member

        /// <summary>
        /// Set in OnLoad. Until then OnLayout skips the size calculation.
        /// </summary>
        bool isLoaded;
        /// <summary>
        /// True while values are pushed in programmatically, so the Validated handlers do not write
        /// back into scaling2Point.
        /// </summary>
        bool duringInit;

        /// <summary>
        /// Base properties of the scaling
        /// </summary>
        Scaling2Point scaling2Point = new Scaling2Point(0, 1);
        /// <summary>
        /// Unknown lets DeviceUnit accept a unit of any dimension.
        /// </summary>
        PhysicalDimensionTypes unitType = PhysicalDimensionTypes.UNKNOWN;
        /// <summary>
        /// An empty unit makes the DeviceUnitType setter pick the dimension's base unit.
        /// </summary>
        string unit = String.Empty;

        /// <summary>
        /// Control: Physical max value
        /// </summary>
        private IPEValueUnitEdit outputPhysMax;
        /// <summary>
        /// Control: Physical minimum value
        /// </summary>
        private IPEValueUnitEdit outputPhysMin;
        /// <summary>
        /// Control: Minimum input value
        /// </summary>
        private IPETextEdit inputMin;
        /// <summary>
        /// Control: Maximum input value
        /// </summary>
        private IPETextEdit inputMax;
        /// <summary>
        /// Control: Physical max value
        /// </summary>
        private IPEValueUnitLabel physRangeMax;
        /// <summary>
        /// Control: Physical minimum value
        /// </summary>
        private IPEValueUnitLabel physRangeMin;
        private IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors
        #region Free2PointScaling
        /// <summary>
        /// Constructor
        /// </summary>
        public Free2PointScaling()
        {
            InitializeComponent();
        }
        #endregion
        #endregion

        #region Properties


        #region Not Supported Control Events
        #region BackColorChanged
        /// <summary>
        /// Occurs when the <see cref="BackColor"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler BackColorChanged
        {
            // Subscribing or unsubscribing throws, and the same holds for every event hidden
            // below. Host code must use ScalingChanged and never these events.
            add { throw new Exception("The Free2PointScaling does not support the BackColorChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the BackColorChanged Event."); }
        }
        #endregion

        #region BackgroundImageChanged
        /// <summary>
        /// Occurs when the <see cref="BackgroundImage"/> property value changes.
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler BackgroundImageChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the BackgroundImageChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the BackgroundImageChanged Event."); }
        }
        #endregion

        #region BackgroundImageLayoutChanged
        /// <summary>
        /// Occurs when the <see cref="BackgroundImageLayout"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler BackgroundImageLayoutChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the BackgroundImageLayoutChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the BackgroundImageLayoutChanged Event."); }
        }
        #endregion

        #region BindingContextChanged
        /// <summary>
        /// Occurs when the <see cref="BindingContext"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler BindingContextChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the BindingContextChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the BindingContextChanged Event."); }
        }
        #endregion

        #region CausesValidationChanged
        /// <summary>
        /// Occurs when the <see cref="CausesValidation"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler CausesValidationChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the CausesValidationChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the CausesValidationChanged Event."); }
        }
        #endregion

        #region ChangeUICues
        /// <summary>
        /// Occurs when the focus or keyboard user interface (UI) cues change
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event UICuesEventHandler ChangeUICues
        {
            add { throw new Exception("The Free2PointScaling does not support the ChangeUICues Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the ChangeUICues Event."); }
        }
        #endregion

        #region Click
        /// <summary>
        /// Occurs when the control is clicked
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler Click
        {
            add { throw new Exception("The Free2PointScaling does not support the Click Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the Click Event."); }
        }
        #endregion

        #region ClientSizeChanged
        /// <summary>
        /// Occurs when the value of the <see cref="ClientSize"/> property changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler ClientSizeChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the ClientSizeChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the ClientSizeChanged Event."); }
        }
        #endregion

        #region ContextMenuChanged
        /// <summary>
        /// Occurs when the <see cref="ContextMenu"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler ContextMenuChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the ContextMenuChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the ContextMenuChanged Event."); }
        }
        #endregion

        #region ContextMenuStripChanged
        /// <summary>
        /// Occurs when the <see cref="ContextMenuStrip"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler ContextMenuStripChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the ContextMenuStripChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the ContextMenuStripChanged Event."); }
        }
        #endregion

        #region ControlAdded
        /// <summary>
        /// Occurs when a new control is added to the 
        /// <see cref="Control.Controls"/> collection
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event ControlEventHandler ControlAdded
        {
            add { throw new Exception("The Free2PointScaling does not support the ControlAdded Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the ControlAdded Event."); }
        }
        #endregion

        #region ControlRemoved
        /// <summary>
        /// Occurs when a control is removed from the 
        /// <see cref="Control.Controls"/> collection
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event ControlEventHandler ControlRemoved
        {
            add { throw new Exception("The Free2PointScaling does not support the ControlRemoved Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the ControlRemoved Event."); }
        }
        #endregion

        #region CursorChanged
        /// <summary>
        /// Occurs when the value of the <see cref="Cursor"/> property changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler CursorChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the CursorChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the CursorChanged Event."); }
        }
        #endregion

        #region DockChanged
        /// <summary>
        /// Occurs when the <see cref="Control.Dock"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler DockChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the DockChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the DockChanged Event."); }
        }
        #endregion

        #region DoubleClick
        /// <summary>
        /// Occurs when the user double-clicks the control
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler DoubleClick
        {
            add { throw new Exception("The Free2PointScaling does not support the DoubleClick Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the DoubleClick Event."); }
        }
        #endregion

        #region DragDrop
        /// <summary>
        /// Occurs when a drag-and-drop operation is completed
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event DragEventHandler DragDrop
        {
            add { throw new Exception("The Free2PointScaling does not support the DragDrop Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the DragDrop Event."); }
        }
        #endregion

        #region DragEnter
        /// <summary>
        /// Occurs when an object is dragged into the control's bounds
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event DragEventHandler DragEnter
        {
            add { throw new Exception("The Free2PointScaling does not support the DragEnter Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the DragEnter Event."); }
        }
        #endregion

        #region DragLeave
        /// <summary>
        /// Occurs when an object is dragged out of the control's bounds
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler DragLeave
        {
            add { throw new Exception("The Free2PointScaling does not support the DragLeave Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the DragLeave Event."); }
        }
        #endregion

        #region DragOver
        /// <summary>
        /// Occurs when an object is dragged over the control's 
        /// bounds
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event DragEventHandler DragOver
        {
            add { throw new Exception("The Free2PointScaling does not support the DragOver Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the DragOver Event."); }
        }
        #endregion

        #region EnabledChanged
        /// <summary>
        /// Occurs when the <see cref="Control.Enabled"/> property value 
        /// has changed
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler EnabledChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the EnabledChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the EnabledChanged Event."); }
        }
        #endregion

        #region Enter
        /// <summary>
        /// Occurs when the control is entered
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler Enter
        {
            add { throw new Exception("The Free2PointScaling does not support the Enter Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the Enter Event."); }
        }
        #endregion

        #region FontChanged
        /// <summary>
        /// Occurs when the <see cref="Font"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler FontChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the FontChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the FontChanged Event."); }
        }
        #endregion

        #region ForeColorChanged
        /// <summary>
        /// Occurs when the <see cref="Control.ForeColor"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler ForeColorChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the ForeColorChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the ForeColorChanged Event."); }
        }
        #endregion

        #region GiveFeedback
        /// <summary>
        /// Occurs during a drag operation
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event GiveFeedbackEventHandler GiveFeedback
        {
            add { throw new Exception("The Free2PointScaling does not support the GiveFeedback Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the GiveFeedback Event."); }
        }
        #endregion

        #region GotFocus
        /// <summary>
        /// Occurs when the control receives focus
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler GotFocus
        {
            add { throw new Exception("The Free2PointScaling does not support the GotFocus Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the GotFocus Event."); }
        }
        #endregion

        #region HandleCreated
        /// <summary>
        /// Occurs when the control's handle is created
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler HandleCreated
        {
            add { throw new Exception("The Free2PointScaling does not support the HandleCreated Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the HandleCreated Event."); }
        }
        #endregion

        #region HandleDestroyed
        /// <summary>
        /// Occurs when the control's handle is destroyed
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler HandleDestroyed
        {
            add { throw new Exception("The Free2PointScaling does not support the HandleDestroyed Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the HandleDestroyed Event."); }
        }
        #endregion

        #region HelpRequested
        /// <summary>
        /// Occurs when the user requests help for a control
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event HelpEventHandler HelpRequested
        {
            add { throw new Exception("The Free2PointScaling does not support the HelpRequested Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the HelpRequested Event."); }
        }
        #endregion

        #region ImeModeChanged
        /// <summary>
        /// Occurs when the <see cref="ImeMode"/> property has changed
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler ImeModeChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the ImeModeChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the ImeModeChanged Event."); }
        }
        #endregion

        #region Invalidated
        /// <summary>
        /// Occurs when the control's display requires redrawing
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event InvalidateEventHandler Invalidated
        {
            add { throw new Exception("The Free2PointScaling does not support the Invalidated Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the Invalidated Event."); }
        }
        #endregion

        #region KeyDown
        /// <summary>
        /// Occurs when a key is pressed while the control has focus
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyDown
        {
            add { throw new Exception("The Free2PointScaling does not support the KeyDown Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the KeyDown Event."); }
        }
        #endregion

        #region KeyPress
        /// <summary>
        /// Occurs when a key is pressed while the control has focus.
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event KeyPressEventHandler KeyPress
        {
            add { throw new Exception("The Free2PointScaling does not support the KeyPress Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the KeyPress Event."); }
        }
        #endregion

        #region KeyUp
        /// <summary>
        /// Occurs when a key is released while the control has focus
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyUp
        {
            add { throw new Exception("The Free2PointScaling does not support the KeyUp Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the KeyUp Event."); }
        }
        #endregion

        #region Layout
        /// <summary>
        /// Occurs when a control should reposition its child controls
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event LayoutEventHandler Layout
        {
            add { throw new Exception("The Free2PointScaling does not support the Layout Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the Layout Event."); }
        }
        #endregion

        #region Leave
        /// <summary>
        /// Occurs when the input focus leaves the control
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler Leave
        {
            add { throw new Exception("The Free2PointScaling does not support the Leave Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the Leave Event."); }
        }
        #endregion

        #region LocationChanged
        /// <summary>
        /// Occurs when the <see cref="Control.Location"/> property value has changed
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler LocationChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the LocationChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the LocationChanged Event."); }
        }
        #endregion

        #region LostFocus
        /// <summary>
        /// Occurs when the control loses focus
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler LostFocus
        {
            add { throw new Exception("The Free2PointScaling does not support the LostFocus Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the LostFocus Event."); }
        }
        #endregion

        #region MarginChanged
        /// <summary>
        /// Occurs when the <see cref="Control.Margin"/> property value has changed
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler MarginChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the MarginChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the MarginChanged Event."); }
        }
        #endregion

        #region MouseCaptureChanged
        /// <summary>
        /// Occurs when the control loses mouse capture
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler MouseCaptureChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the MouseCaptureChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the MouseCaptureChanged Event."); }
        }
        #endregion

        #region MouseClick
        /// <summary>
        /// Occurs when the control is clicked by the mouse
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseClick
        {
            add { throw new Exception("The Free2PointScaling does not support the MouseClick Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the MouseClick Event."); }
        }
        #endregion

        #region MouseDoubleClick
        /// <summary>
        /// Occurs when the control is double clicked by the mouse
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseDoubleClick
        {
            add { throw new Exception("The Free2PointScaling does not support the MouseDoubleClick Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the MouseDoubleClick Event."); }
        }
        #endregion

        #region MouseDown
        /// <summary>
        /// Occurs when the mouse pointer is over the control and a mouse button is pressed
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseDown
        {
            add { throw new Exception("The Free2PointScaling does not support the MouseDown Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the MouseDown Event."); }
        }
        #endregion

        #region MouseEnter
        /// <summary>
        /// Occurs when the mouse pointer enters the control
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler MouseEnter
        {
            add { throw new Exception("The Free2PointScaling does not support the MouseEnter Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the MouseEnter Event."); }
        }
        #endregion

        #region MouseHover
        /// <summary>
        /// Occurs when the mouse pointer hovers over the control
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler MouseHover
        {
            add { throw new Exception("The Free2PointScaling does not support the MouseHover Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the MouseHover Event."); }
        }
        #endregion

        #region MouseLeave
        /// <summary>
        /// Occurs when the mouse pointer leaves the control
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler MouseLeave
        {
            add { throw new Exception("The Free2PointScaling does not support the MouseLeave Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the MouseLeave Event."); }
        }
        #endregion

        #region MouseMove
        /// <summary>
        /// Occurs when the mouse pointer is moved over the control
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseMove
        {
            add { throw new Exception("The Free2PointScaling does not support the MouseMove Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the MouseMove Event."); }
        }
        #endregion

        #region MouseUp
        /// <summary>
        /// Occurs when the mouse pointer is over the control and a mouse button is released
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseUp
        {
            add { throw new Exception("The Free2PointScaling does not support the MouseUp Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the MouseUp Event."); }
        }
        #endregion

        #region MouseWheel
        /// <summary>
        /// Occurs when the mouse wheel moves while the control has focus
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseWheel
        {
            add { throw new Exception("The Free2PointScaling does not support the MouseWheel Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the MouseWheel Event."); }
        }
        #endregion

        #region Move
        /// <summary>
        /// Occurs when the control is moved
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler Move
        {
            add { throw new Exception("The Free2PointScaling does not support the Move Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the Move Event."); }
        }
        #endregion

        #region PaddingChanged
        /// <summary>
        /// Occurs when the <see cref="Control.Padding"/> property value has changed
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler PaddingChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the PaddingChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the PaddingChanged Event."); }
        }
        #endregion

        #region Paint
        /// <summary>
        /// Occurs when the control is redrawn
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event System.Windows.Forms.PaintEventHandler Paint
        {
            add { throw new Exception("The Free2PointScaling does not support the Paint Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the Paint Event."); }
        }
        #endregion

        #region ParentChanged
        /// <summary>
        /// Occurs when the <see cref="Control.Parent"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler ParentChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the ParentChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the ParentChanged Event."); }
        }
        #endregion

        #region PreviewKeyDown
        /// <summary>
        /// Occurs when a key is pressed while focus is on this control and before the <see cref="KeyDown"/> event
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event PreviewKeyDownEventHandler PreviewKeyDown
        {
            add { throw new Exception("The Free2PointScaling does not support the PreviewKeyDown Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the PreviewKeyDown Event."); }
        }
        #endregion

        #region QueryAccessibilityHelp
        /// <summary>
        /// Occurs when accessibility objects are required for the control
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp
        {
            add { throw new Exception("The Free2PointScaling does not support the QueryAccessibilityHelp Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the QueryAccessibilityHelp Event."); }
        }
        #endregion

        #region QueryContinueDrag
        /// <summary>
        /// Sent to the source of a drag operation during a drag-and-drop operation
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event QueryContinueDragEventHandler QueryContinueDrag
        {
            add { throw new Exception("The Free2PointScaling does not support the QueryContinueDrag Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the QueryContinueDrag Event."); }
        }
        #endregion

        #region RegionChanged
        /// <summary>
        /// Occurs when the <see cref="Control.Region"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler RegionChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the RegionChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the RegionChanged Event."); }
        }
        #endregion

        #region Resize
        /// <summary>
        /// Occurs when the control is resized
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler Resize
        {
            add { throw new Exception("The Free2PointScaling does not support the Resize Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the Resize Event."); }
        }
        #endregion

        #region RightToLeftChanged
        /// <summary>
        /// Occurs when the value of the <see cref="RightToLeft"/> property changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler RightToLeftChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the RightToLeftChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the RightToLeftChanged Event."); }
        }
        #endregion

        #region SizeChanged
        /// <summary>
        /// Occurs when the <see cref="Control.Size"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler SizeChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the SizeChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the SizeChanged Event."); }
        }
        #endregion

        #region StyleChanged
        /// <summary>
        /// Occurs when the control style changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler StyleChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the StyleChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the StyleChanged Event."); }
        }
        #endregion

        #region SystemColorsChanged
        /// <summary>
        /// Occurs when the system colors change
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler SystemColorsChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the SystemColorsChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the SystemColorsChanged Event."); }
        }
        #endregion

        #region TabIndexChanged
        /// <summary>
        /// Occurs when the <see cref="Control.TabIndex"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler TabIndexChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the TabIndexChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the TabIndexChanged Event."); }
        }
        #endregion

        #region TabStopChanged
        /// <summary>
        /// Occurs when the <see cref="Control.TabStop"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler TabStopChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the TabStopChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the TabStopChanged Event."); }
        }
        #endregion

        #region TextChanged
        /// <summary>
        /// Occurs when the <see cref="Control.Text"/> property value changes
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler TextChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the TextChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the TextChanged Event."); }
        }
        #endregion

        #region Validated
        /// <summary>
        /// Occurs when the control is finished validating
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler Validated
        {
            add { throw new Exception("The Free2PointScaling does not support the Validated Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the Validated Event."); }
        }
        #endregion

        #region Validating
        /// <summary>
        /// Occurs when the control is validating
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event CancelEventHandler Validating
        {
            add { throw new Exception("The Free2PointScaling does not support the Validating Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the Validating Event."); }
        }
        #endregion

        #region VisibleChanged
        /// <summary>
        /// Occurs when the <see cref="Control.Visible"/>
        /// property value has changed
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler VisibleChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the VisibleChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the VisibleChanged Event."); }
        }
        #endregion

        #region Scroll
        /// <summary>
        /// Occurs when the control is is scrolled
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event ScrollEventHandler Scroll
        {
            add { throw new Exception("The Free2PointScaling does not support the Scroll Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the Scroll Event."); }
        }
        #endregion

        #region AutoSizeChanged
        /// <summary>
        /// Occurs when the <see cref="Control.AutoSize"/> property has changed
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler AutoSizeChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the AutoSizeChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the AutoSizeChanged Event."); }
        }
        #endregion

        #region AutoValidateChanged
        /// <summary>
        /// Occurs when the <see cref="ContainerControl.AutoValidate"/> property has changed
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler AutoValidateChanged
        {
            add { throw new Exception("The Free2PointScaling does not support the AutoValidateChanged Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the AutoValidateChanged Event."); }
        }
        #endregion

        #region Load
        /// <summary>
        /// Occurs when the control is loaded
        /// </summary>
        /// <remarks>
        /// The Free2PointScaling control does not support this event and will throw an
        /// exception when it is called
        /// </remarks>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler Load
        {
            add { throw new Exception("The Free2PointScaling does not support the Load Event."); }
            remove { throw new Exception("The Free2PointScaling does not support the Load Event."); }
        }
        #endregion
        #endregion

        #region Unsupported Control Properties

        #region Container
        /// <summary>
        /// Gets the IContainer that contains the control
        /// </summary>
        [Browsable(false),
         EditorBrowsable(EditorBrowsableState.Never),
         CodeAnalysis.ExcludeFromCodeCoverage]
        public new IContainer Container
        {
            get { return base.Container; }
        }
        #endregion

        #region Site
        /// <summary>
        /// Gets or sets the site of the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override ISite Site
        {
            get
            {
                return base.Site;
            }
            set
            {
                base.Site = value;
            }
        }
        #endregion

        #region AccessibleDefaultActionDescription
        /// <summary>
        /// Gets or sets the default action description of the control for use by
        /// accessibility client applications
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new string AccessibleDefaultActionDescription
        {
            get { return base.AccessibleDefaultActionDescription; }
            set { base.AccessibleDefaultActionDescription = value; }
        }
        #endregion

        #region AccessibleDescription
        /// <summary>
        /// Gets or sets the description of the control used by accessibility client
        /// applications
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new string AccessibleDescription
        {
            get { return base.AccessibleDescription; }
            set { base.AccessibleDescription = value; }
        }
        #endregion

        #region AccessibleName
        /// <summary>
        /// Gets or sets the name of the control used by accessibility client
        /// applications
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new string AccessibleName
        {
            get { return base.AccessibleName; }
            set { base.AccessibleName = value; }
        }
        #endregion

        #region AccessibleRole
        /// <summary>
        ///Gets or sets the accessible role of the control, which specifies the type
        /// of user interface element of the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new AccessibleRole AccessibleRole
        {
            get { return base.AccessibleRole; }
            set { base.AccessibleRole = value; }
        }
        #endregion

        #region AllowDrop
        /// <summary>
        /// Gets or sets a value indicating whether the control can accept data
        /// that the user drags onto it
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool AllowDrop
        {
            get
            {
                return base.AllowDrop;
            }
            set
            {
                base.AllowDrop = value;
            }
        }
        #endregion

        #region AutoScrollOffset
        /// <summary>
        /// Gets or sets the location of the auto-scroll position
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override Point AutoScrollOffset
        {
            get { return base.AutoScrollOffset; }
            set { base.AutoScrollOffset = value; }
        }
        #endregion

        #region BackColor
        /// <summary>
        /// Gets or sets the background color for the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }
        #endregion

        #region BackgroundImage
        /// <summary>
        /// Gets or sets the background image displayed in the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }
        #endregion

        #region BackgroundImageLayout
        /// <summary>
        /// Gets or sets the background image layout as defined in the 
        /// <see cref="ImageLayout"/> enumeration
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }
        #endregion

        #region BindingContext
        /// <summary>
        /// Gets or sets the <see cref="BindingContext"/> for the control
        /// </summary>
        [Browsable(false),
         EditorBrowsable(EditorBrowsableState.Never),
         CodeAnalysis.ExcludeFromCodeCoverage]
        public override BindingContext BindingContext
        {
            get { return base.BindingContext; }
            set { base.BindingContext = value; }
        }
        #endregion

        #region CanFocus
        /// <summary>
        /// Gets a value indicating whether the control can receive focus
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool CanFocus
        {
            get { return base.CanFocus; }
        }
        #endregion

        #region CanSelect
        /// <summary>
        ///Gets a value indicating whether the control can be selected
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool CanSelect
        {
            get { return base.CanSelect; }
        }
        #endregion

        #region Capture
        /// <summary>
        /// Gets or sets a value indicating whether the control has captured
        /// the mouse
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool Capture
        {
            get { return base.Capture; }
            set { base.Capture = value; }
        }
        #endregion

        #region CausesValidation
        /// <summary>
        /// Gets or sets a value indicating whether entering the control 
        /// causes validation on the controls requiring validation
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool CausesValidation
        {
            get { return base.CausesValidation; }
            set { base.CausesValidation = value; }
        }
        #endregion

        #region ClientRectangle
        /// <summary>
        /// Gets the rectangle that represents the client area of the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new Rectangle ClientRectangle
        {
            get { return base.ClientRectangle; }
        }
        #endregion

        #region ClientSize
        /// <summary>
        /// Gets or sets the height and width of the client area of the
        /// control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new Size ClientSize
        {
            get { return base.ClientSize; }
            set { base.ClientSize = value; }
        }
        #endregion

        #region CompanyName
        /// <summary>
        /// Gets the name of the company or creator of the application containing
        /// the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new string CompanyName
        {
            get { return base.CompanyName; }
        }
        #endregion

        #region ContainsFocus
        /// <summary>
        /// Gets a value indicating whether the control has input focus
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool ContainsFocus
        {
            get { return base.ContainsFocus; }
        }
        #endregion

        #region ContextMenu
        /// <summary>
        /// Gets or sets the shortcut menu associated with the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override ContextMenu ContextMenu
        {
            get { return base.ContextMenu; }
            set { base.ContextMenu = value; }
        }
        #endregion

        #region ContextMenuStrip
        /// <summary>
        /// Gets or sets the <see cref="ContextMenuStrip"/> associated with the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override ContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip; }
            set { base.ContextMenuStrip = value; }
        }
        #endregion

        #region Controls
        /// <summary>
        /// Gets the collection of controls contained within the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new Control.ControlCollection Controls
        {
            get { return base.Controls; }
        }
        #endregion

        #region Created
        /// <summary>
        /// Gets a value indicating whether the control has been created
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool Created
        {
            get { return base.Created; }
        }
        #endregion

        #region Cursor
        /// <summary>
        /// Gets or sets the cursor that is displayed when the mouse pointer is
        /// over the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override Cursor Cursor
        {
            get { return base.Cursor; }
            set { base.Cursor = value; }
        }
        #endregion

        #region DataBindings
        /// <summary>
        /// Gets the data bindings for the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new ControlBindingsCollection DataBindings
        {
            get { return base.DataBindings; }
        }
        #endregion

        #region DisplayRectangle
        /// <summary>
        /// Gets the rectangle that represents the display area of the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override Rectangle DisplayRectangle
        {
            get { return base.DisplayRectangle; }
        }
        #endregion

        #region Disposing
        /// <summary>
        /// Gets a value indicating whether the control is in the process of
        /// being disposed of
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool Disposing
        {
            get { return base.Disposing; }
        }
        #endregion

        #region Font
        /// <summary>
        /// Gets or sets the font of the text displayed by the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }
        #endregion

        #region ForeColor
        /// <summary>
        /// Gets or sets the foreground color of the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
        #endregion

        #region Handle
        /// <summary>
        /// Gets the window handle that the control is bound to
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new IntPtr Handle
        {
            get { return base.Handle; }
        }
        #endregion

        #region HasChildren
        /// <summary>
        /// Gets a value indicating whether the control contains one
        /// or more child controls
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool HasChildren
        {
            get { return base.HasChildren; }
        }
        #endregion

        #region ImeMode
        /// <summary>
        /// Gets or sets the IME (Input Method Editor) mode of the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new ImeMode ImeMode
        {
            get { return base.ImeMode; }
            set { base.ImeMode = value; }
        }
        #endregion

        #region IsAccessible
        /// <summary>
        /// Gets or sets a value indicating whether the control is visible
        /// to accessibility applications
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool IsAccessible
        {
            get { return base.IsAccessible; }
            set { base.IsAccessible = value; }
        }
        #endregion

        #region IsDisposed
        /// <summary>
        /// Gets a value indicating whether the control has been disposed of
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool IsDisposed
        {
            get { return base.IsDisposed; }
        }
        #endregion

        #region IsHandleCreated
        /// <summary>
        /// Gets a value indicating whether the control has a handle associated
        /// with it
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool IsHandleCreated
        {
            get { return base.IsHandleCreated; }
        }
        #endregion

        #region IsMirrored
        /// <summary>
        /// Gets a value indicting whether the control is mirrored
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool IsMirrored
        {
            get { return base.IsMirrored; }
        }
        #endregion

        #region LayoutEngine
        /// <summary>
        /// Gets the layout engine for the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
        {
            get { return base.LayoutEngine; }
        }
        #endregion

        #region Name
        /// <summary>
        /// Gets or sets the name of the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }
        #endregion

        #region Padding
        /// <summary>
        /// Gets or sets the padding within the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }
        #endregion

        #region PreferredSize
        /// <summary>
        /// Gets the size of a rectangular area into which the control 
        /// can fit
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new Size PreferredSize
        {
            get { return base.PreferredSize; }
        }
        #endregion

        #region ProductName
        /// <summary>
        /// Gets the product name of the assembly containing the
        /// control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new string ProductName
        {
            get { return base.ProductName; }
        }
        #endregion

        #region ProductVersion
        /// <summary>
        /// Gets the version of the assembly containing the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new string ProductVersion
        {
            get { return base.ProductVersion; }
        }
        #endregion

        #region RecreatingHandle
        /// <summary>
        ///  Gets a value indicating whether the control is currently
        ///  re-creating its handle
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool RecreatingHandle
        {
            get { return base.RecreatingHandle; }
        }
        #endregion

        #region Region
        /// <summary>
        /// Gets or sets the window region associated with the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new Region Region
        {
            get { return base.Region; }
            set { base.Region = value; }
        }
        #endregion

        #region RightToLeft
        /// <summary>
        /// Gets or sets a value indicating whether control's elements aligned
        /// to support locales using right-to-left fonts
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override RightToLeft RightToLeft
        {
            get { return base.RightToLeft; }
            set { base.RightToLeft = value; }
        }
        #endregion

        #region TabIndex
        /// <summary>
        /// Gets or sets the tab order of the control within its 
        /// container
        /// </summary>
        public new int TabIndex
        {
            get { return base.TabIndex; }
            set
            {
                base.TabIndex = value;
                // The child edits follow the control's own tab index in a fixed order: physical
                // min, physical max, input min, input max. Setting TabIndex = n uses n..n+3.
                this.outputPhysMin.TabIndex = value;
                this.outputPhysMax.TabIndex = value + 1;
                this.inputMin.TabIndex = value + 2;
                this.inputMax.TabIndex = value + 3;
            }
        }
        #endregion

        #region Tag
        /// <summary>
        /// Gets or sets the object that contains data about the 
        /// control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new object Tag
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }
        #endregion

        #region TopLevelControl
        /// <summary>
        /// Gets the parent control that is not parented by another
        /// <see cref="Control"/>
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new Control TopLevelControl
        {
            get { return base.TopLevelControl; }
        }
        #endregion

        #region UseWaitCursor
        /// <summary>
        /// Gets or sets a value indicating whether to use the wait cursor
        /// for the control
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new bool UseWaitCursor
        {
            get { return base.UseWaitCursor; }
            set { base.UseWaitCursor = value; }
        }
        #endregion

        #region Visible
        /// <summary>
        /// Gets or sets a value indicating whether the control and all its
        /// child controls are displayed
        /// </summary>
        public new bool Visible
        {
            // Forwards to the base Control.Visible.
            get { return ((Control)this).Visible; }
            set { ((Control)this).Visible = value; }
        }
        #endregion

        #region AutoSize
        /// <summary>
        /// Gets or sets a value indicating whether the control containing the
        /// UserControl automatically adjust its size
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }
        #endregion

        #region AutoSizeMode
        /// <summary>
        /// Gets or sets how the UserControl should re-adjust its size
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new AutoSizeMode AutoSizeMode
        {
            get { return base.AutoSizeMode; }
            set { base.AutoSizeMode = value; }
        }
        #endregion

        #region AutoValidate
        /// <summary>
        /// Gets or sets a value indicating the auto-validation setting for the
        /// UserControl
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override AutoValidate AutoValidate
        {
            get { return base.AutoValidate; }
            set { base.AutoValidate = value; }
        }
        #endregion

        #region BorderStyle
        /// <summary>
        /// Gets or sets the border style for the UserControl
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }
        #endregion
        #endregion

        #region Not Supported DevExpress Properties

        #region Appearance
        ///<summary>
        ///Gets the control's appearance.
        ///</summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public new AppearanceObject Appearance
        {
            get { return base.Appearance; }
        }
        #endregion

        #region LookAndFeel
        /// <summary>
        /// Retrieves the global look and feel settings with which this object is associated
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        CodeAnalysis.ExcludeFromCodeCoverage]
        public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel
        {
            get 
            {
                return base.LookAndFeel;
            }
        }
        #endregion

        #endregion

        #region DeviceUnitType
        /// <summary>
        /// Sets the unit type of the device
        /// </summary>
        /// <remarks>
        /// This property is mandatory for unit conversion
        /// </remarks>
        [Browsable(false)]
        public CALVETIX.Shared.Types.PhysicalDimensionTypes DeviceUnitType
        {
            set
            {
                unitType = value;
                // The upper 16 bits of a unit tag are compared with the dimension type. When no
                // unit is set, or the current unit belongs to another dimension, the unit falls
                // back to UnitConverter.UnitName(unitType, 0).
                if ((unit == String.Empty) || (UnitConverter.UnitTag(unit) >> 16 != (uint)unitType))
                    unit = UnitConverter.UnitName(unitType, 0);
            }
        }
        #endregion

        #region DeviceUnit
        /// <summary>
        /// Gets or sets the unit of the device
        /// </summary>
        [Browsable(false)]
        public string DeviceUnit
        {
            get { return unit; }
            set
            {
                try
                {
                    // The text is parsed with a value of 0 only to learn the unit's dimension.
                    // When a known unitType is set and the dimension differs, the setter returns
                    // without changing anything.
                    ValueWithUnit val = new ValueWithUnit(0, value);
                    if ((unitType != PhysicalDimensionTypes.UNKNOWN)
                        && (unitType != val.UnitType))
                        return;
                    // The unit is stored before the texts are rebuilt, because Value2DisplayString
                    // formats with this field.
                    unit = value;
                    val.Value = scaling2Point.ValueMin;
                    this.inputMin.Text = Value2DisplayString(val);
                    // A fresh ValueWithUnit is built for the maximum, so the minimum's object is
                    // not reused after its Value was set.
                    val = new ValueWithUnit(0, value);
                    val.Value = scaling2Point.ValueMax;
                    this.inputMax.Text = Value2DisplayString(val);
                }
                catch
                {
                    // input device unit is not relevant anyway
                }
            }
        }
        #endregion

        #region PhysicalUnit
        /// <summary>
        /// Sets the physical unit
        /// </summary>
        [Browsable(false)]
        public string PhysicalUnit
        {
            set
            {
                // Changing the units can raise Validated on the output edits. duringInit keeps
                // those handlers from writing into scaling2Point meanwhile.
                duringInit = true;
                try
                {
                    // All four value controls always get the same physical unit.
                    this.outputPhysMax.Unit = this.outputPhysMin.Unit = this.physRangeMin.Unit = this.physRangeMax.Unit = value;
                }
                finally
                {
                    duringInit = false;
                }
            }
        }
        #endregion

        #region Min
        /// <summary>
        /// Gets the device minimum value
        /// </summary>
        [Browsable(false)]
        public double DeviceMin
        {
            get { return scaling2Point.DeviceMin; }
        }
        #endregion

        #region Max
        /// <summary>
        /// Gets the device maximum value
        /// </summary>
        [Browsable(false)]
        public double DeviceMax
        {
            get { return scaling2Point.DeviceMax; }
        }
        #endregion

        #region PhysOutMin
        /// <summary>
        /// Gets the physical minimum value
        /// </summary>
        [Browsable(false)]
        public double PhysOutMin
        {
            get { return scaling2Point.PhysMin; }
        }
        #endregion

        #region PhysOutMax
        /// <summary>
        /// Gets the physical maximum value
        /// </summary>
        [Browsable(false)]
        public double PhysOutMax
        {
            get { return scaling2Point.PhysMax; }
        }
        #endregion

        #region Faktor
        /// <summary>
        /// Gets or sets the scaling factor for the physical values
        /// </summary>
        [Browsable(false)]
        public double ScalingFactor
        {
            get { return scaling2Point.Faktor; }
            set { scaling2Point.Faktor = value; }
        }
        #endregion

        #region Offset
        /// <summary>
        /// Gets or sets the offset for the physical values
        /// </summary>
        [Browsable(false)]
        public double ScalingOffset
        {
            get { return scaling2Point.Offset; }
            set { scaling2Point.Offset = value; }
        }
        #endregion

        /// <summary>
        /// Gives read access to the free input points for code in the same assembly.
        /// </summary>
        internal double InputMin { get { return scaling2Point.ValueMin; } }
        internal double InputMax { get { return scaling2Point.ValueMax; } }

        #region ScalingChanged
        /// <summary>
        /// Occurs when the scaling changes
        /// </summary>
        [Browsable(true),
        EditorBrowsable(EditorBrowsableState.Always)]
        public event System.EventHandler ScalingChanged;
        #endregion
        #endregion

        #region Methods

        #region Methods - Event Handler

        #region outputPhysMin_Validated
        /// <summary>
        /// Occurs when the physical scaling value have changed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event parameters</param>
        private void outputPhysMin_Validated(object sender, EventArgs e)
        {
            // Ignored during programmatic initialisation, so only user edits change OutMin.
            if (duringInit) return;
            scaling2Point.OutMin = this.outputPhysMin.Value;
            UpdateScaling2PointFree();
        }
        #endregion

        #region outputPhysMax_Validated
        /// <summary>
        /// Occurs when the physical scaling value have changed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event parameters</param>
        private void outputPhysMax_Validated(object sender, EventArgs e)
        {
            // Ignored during programmatic initialisation, so only user edits change OutMax.
            if (duringInit) return;
            scaling2Point.OutMax = this.outputPhysMax.Value;
            UpdateScaling2PointFree();
        }
        #endregion
        #region inputMin_Validated
        /// <summary>
        /// Occurs when the minimum scaling value have changed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event parameters</param>
        private void inputMin_Validated(object sender, EventArgs e)
        {
            // Ignored during programmatic initialisation.
            if (duringInit) return;
            try
            {
                // The text is parsed against the device dimension, and a parse failure falls into
                // the empty catch. The scaling is then left as it was.
                ValueWithUnit v = new ValueWithUnit(this.inputMin.Text, unitType);
                // Recalculation happens only when the number actually changed. This avoids a
                // ScalingChanged event on focus changes without edits.
                if (scaling2Point.ValueMin != v.Value)
                {
                    scaling2Point.ValueMin = v.Value;
                    UpdateScaling2PointFree();
                }
            }
            catch
            {
                // number conversion has been checked in inputMin_Validating()
            }
        }
        #endregion

        #region inputMax_Validated
        /// <summary>
        /// Occurs when the maximum scaling value have changed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event parameters</param>
        private void inputMax_Validated(object sender, EventArgs e)
        {
            // Ignored during programmatic initialisation.
            if (duringInit) return;
            try
            {
                ValueWithUnit v = new ValueWithUnit(this.inputMax.Text, unitType);
                // Recalculation happens only when the number actually changed, as for the minimum.
                if (scaling2Point.ValueMax != v.Value)
                {
                    scaling2Point.ValueMax = v.Value;
                    UpdateScaling2PointFree();
                }
            }
            catch
            {
                // number conversion has been checked in inputMax_Validating()
            }
        }
        #endregion

        #region inputMin_Validating
        /// <summary>
        /// Occurs when one of the input value is validating
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event parameters</param>
        private void inputMin_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // An empty box passes validation unchanged.
                if (string.IsNullOrEmpty(inputMin.Text))
                    return;
                bool unitSet;
                ValueWithUnit p = GetValueWithUnit(inputMin.Text, out unitSet);
                // A typed unit of another dimension is rejected and focus stays in the box. Text
                // without a unit is accepted.
                if (p.UnitType != unitType && p.UnitString != string.Empty)
                {
                    this.inputMin.ErrorText = Properties.Resources.ERROR_TEXT_UNIT_CONVERSION_IMPOSSIBLE;
                    e.Cancel = true;
                    return;
                }
                else if (unitSet)
                    inputMin.Text = this.Value2DisplayString(p);
            }
            catch (Exception ex)
            {
                // A parse exception's message becomes the error text, and validation is cancelled.
                this.inputMin.ErrorText = ex.Message;
                e.Cancel = true;
            }
        }
        #endregion

        #region inputMax_Validating
        /// <summary>
        /// Occurs when one of the input value is validating
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event parameters</param>
        private void inputMax_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // An empty box passes validation unchanged.
                if (string.IsNullOrEmpty(inputMax.Text))
                    return;
                bool unitSet;
                ValueWithUnit p = GetValueWithUnit(inputMax.Text, out unitSet);
                // Same rule as the minimum: a unit of another dimension is rejected, and a missing
                // unit is accepted.
                if (p.UnitType != unitType && p.UnitString != string.Empty)
                {
                    this.inputMax.ErrorText = Properties.Resources.ERROR_TEXT_UNIT_CONVERSION_IMPOSSIBLE;
                    e.Cancel = true;
                    return;
                }
                else if (unitSet)
                    inputMax.Text = this.Value2DisplayString(p);
            }
            catch (Exception ex)
            {
                // A parse exception's message becomes the error text, and validation is cancelled.
                this.inputMax.ErrorText = ex.Message;
                e.Cancel = true;
            }
        }
        #endregion

        /// <summary>
        /// Parses text in the device dimension. When the user typed no unit, the text is parsed
        /// again with the current unit appended, and unitSet is set to true. Example: "5" with unit
        /// "V" is parsed as "5 V".
        /// </summary>
        private ValueWithUnit GetValueWithUnit(string text, out bool unitSet)
        {
            unitSet = false;
            ValueWithUnit p = new ValueWithUnit(text, unitType);
            if (p.UnitString == string.Empty)
            {
                p = new ValueWithUnit(text + " " + unit, unitType);
                unitSet = true;
            }
            return p;
        }

        /// <summary>
        /// All input texts are formatted through one helper, so both boxes share the same unit and
        /// format.
        /// </summary>
        private string Value2DisplayString(ValueWithUnit val)
        {
            return ScalingSettings.DisplayValueWithUnit(val, unit);
        }

        #endregion

        #region Method - UpdateScaling2PointFree
        /// <summary>
        /// Updates the control contents and the scaling 2 point object
        /// </summary>
        public void UpdateScaling2PointFree()
        {
            // Only a real change in the displayed range counts as a scaling change. Repeated calls
            // with unchanged values are silent.
            bool valueChanged = false;
            if (physRangeMin.Value != scaling2Point.PhysMin)
            {
                physRangeMin.Value = scaling2Point.PhysMin;
                valueChanged = true;
            }
            if (physRangeMax.Value != scaling2Point.PhysMax)
            {
                physRangeMax.Value = scaling2Point.PhysMax;
                valueChanged = true;
            }
            // Validate runs the Validating handlers, which set or clear the range error texts.
            if (valueChanged)
            {
                this.physRangeMax.Validate();
                this.physRangeMin.Validate();
            }
            // The host is notified only when PhysMin or PhysMax changed.
            if (valueChanged && ScalingChanged != null)
                ScalingChanged(this, new EventArgs());
        }
        #endregion

        #region SetDeviceMinMax
        /// <summary>
        /// Sets device minimum and maximum value
        /// </summary>
        /// <param name="min"> Device minimum</param>
        /// <param name="max"> Device maximum</param> 
        public void SetDeviceMinMax(double min, double max)
        {
            // Nothing happens when the device limits are unchanged.
            if (scaling2Point.DeviceMin != min || scaling2Point.DeviceMax != max)
            {
                scaling2Point.SetDeviceMinMax(min, max);
                // Output points are reread from the edits, because the new device limits may
                // change the derived values.
                scaling2Point.OutMin = this.outputPhysMin.Value;
                scaling2Point.OutMax = this.outputPhysMax.Value;
                try
                {
                    // The inputs are parsed without a dimension here, unlike the Validated
                    // handlers. If parsing fails, the previous ValueMin is kept and the Validating
                    // handler shows the error.
                    ValueWithUnit v1 = new ValueWithUnit(this.inputMin.Text, PhysicalDimensionTypes.UNKNOWN);
                    scaling2Point.ValueMin = v1.Value;
                }
                catch { /*error is shown in validate*/}
                try
                {
                    ValueWithUnit v1 = new ValueWithUnit(this.inputMax.Text, PhysicalDimensionTypes.UNKNOWN);
                    scaling2Point.ValueMax = v1.Value;
                }
                catch { /*error is shown in validate*/}
                // The range labels are always refreshed and validated here without raising
                // ScalingChanged.
                physRangeMin.Value = scaling2Point.PhysMin;
                physRangeMax.Value = scaling2Point.PhysMax;
                this.physRangeMin.Validate();
                this.physRangeMax.Validate();
            }
        }
        #endregion

        #region InitFreeScalingEdits
        /// <summary>
        /// Updates the control contents and the base 
        /// </summary>
        /// <param name="inMin">Input minimum</param>
        /// <param name="inMax">Input maximum</param> 
        /// <param name="physMin">Physical minimum</param> 
        /// <param name="physMax">Physical maximum</param> 
        /// <param name="freeSensorMin">minimum text</param> 
        /// <param name="freeSensorMax">maximum text</param> 
        public void InitFreeScalingEdits(double inMin, double inMax, double physMin, double physMax, double freeSensorMin, double freeSensorMax)
        {
            // duringInit makes the Validated handlers ignore the text and value changes made
            // below. The finally block always clears it, even if a conversion throws.
            duringInit = true;
            try
            {
                double faktor;
                // With equal input points the slope is undefined. Equal physical points give a
                // factor of 1, and differing physical points give NaN. A NaN factor then makes the
                // physical range NaN, which the range validation reports as an error.
                if (inMax == inMin)
                    faktor = physMax == physMin ? 1 : double.NaN;
                else
                    faktor = (physMax - physMin) / (inMax - inMin);

                double offset;
                // Snaps the offset to exactly 0 when physMin and inMin * faktor differ by less
                // than 1e-7, relative to the larger of the two magnitudes. This keeps rounding
                // noise out of a scaling that is really a pure factor. Example: physMin =
                // 1.00000001, inMin = 1, faktor = 1 gives a relative difference of about 1e-8, so
                // the offset becomes 0 rather than 1e-8. The leading checks keep the division
                // defined. At least one of physMin and inMin must be nonzero, and faktor must be
                // nonzero and not NaN. If inMin is nonzero, the divisor is therefore nonzero too.
                if ((physMin != 0 || inMin != 0) && (faktor != 0 && !double.IsNaN(faktor)) && (Math.Abs(physMin - inMin * faktor) / Math.Max(Math.Abs(physMin), Math.Abs(inMin * faktor))) < 1e-7)
                    offset = 0;
                else
                    offset = physMin - inMin * faktor;

                // Factor and offset are stored before SetDeviceMinMax and before the free points
                // are assigned. The order matches how the values were derived.
                scaling2Point.Faktor = faktor;
                scaling2Point.Offset = offset;
                scaling2Point.SetDeviceMinMax(inMin, inMax);

                // The edit boxes show the user's free points, not inMin and inMax. Those points
                // are pushed through the new line. Example with faktor 6.25 and offset -25:
                // freeSensorMin 8 gives 25, and freeSensorMax 16 gives 75.
                double outputMin = freeSensorMin * faktor + offset;
                double outputMax = freeSensorMax * faktor + offset;
                ValueWithUnit v = new ValueWithUnit(freeSensorMin, DeviceUnit);
                this.inputMin.Text = Value2DisplayString(v);
                v = new ValueWithUnit(freeSensorMax, DeviceUnit);
                this.inputMax.Text = Value2DisplayString(v);
                v = new ValueWithUnit(outputMin, this.outputPhysMin.Unit);
                // ValueScalesWithUnit is true only while the computed value is assigned. It is
                // reset to false, the designer setting, so that later user edits behave as
                // configured.
                this.outputPhysMin.ValueScalesWithUnit = true;
                this.outputPhysMin.Value = v.Value;
                this.outputPhysMin.ValueScalesWithUnit = false;
                v = new ValueWithUnit(outputMax, this.outputPhysMax.Unit);
                this.outputPhysMax.ValueScalesWithUnit = true;
                this.outputPhysMax.Value = v.Value;
                this.outputPhysMax.ValueScalesWithUnit = false;
                // The scaling points are taken from the edit controls after they have been
                // assigned. Scaling2Point then holds the values as the controls store them.
                scaling2Point.ValueMin = freeSensorMin;
                scaling2Point.ValueMax = freeSensorMax;
                scaling2Point.OutMin = this.outputPhysMin.Value;
                scaling2Point.OutMax = this.outputPhysMax.Value;
                // This runs while duringInit is still true, but UpdateScaling2PointFree does not
                // look at that flag. ScalingChanged can therefore fire during initialisation
                // whenever the displayed range changes.
                this.UpdateScaling2PointFree();
            }
            finally
            {
                duringInit = false;
            }
        }
        #endregion

        private void physRangeMin_Validating(object sender, CancelEventArgs e)
        {
            // The physical range is invalid when both ends are equal, or either end is NaN or
            // infinite. Both labels get the error, and both are cleared once the range is valid.
            // e.Cancel is never set, so focus is not held.
            if (physRangeMin.Value == physRangeMax.Value ||
                double.IsNaN(physRangeMin.Value) ||
                double.IsNaN(physRangeMax.Value) ||
                double.IsInfinity(physRangeMin.Value) ||
                double.IsInfinity(physRangeMax.Value))
            {
                physRangeMin.ErrorText = Properties.Resources.ERROR_PHYS_INFINITY;
                physRangeMax.ErrorText = Properties.Resources.ERROR_PHYS_INFINITY;
            }
            else
            {
                physRangeMin.ErrorText = physRangeMax.ErrorText = string.Empty;
            }
        }

        private void physRangeMax_Validating(object sender, CancelEventArgs e)
        {
            // Identical to the minimum check, so validating either label updates both error texts.
            if (physRangeMin.Value == physRangeMax.Value ||
                double.IsNaN(physRangeMin.Value) ||
                double.IsNaN(physRangeMax.Value) ||
                double.IsInfinity(physRangeMin.Value) ||
                double.IsInfinity(physRangeMax.Value))
            {
                physRangeMin.ErrorText = Properties.Resources.ERROR_PHYS_INFINITY;
                physRangeMax.ErrorText = Properties.Resources.ERROR_PHYS_INFINITY;
            }
            else
            {
                physRangeMin.ErrorText = physRangeMax.ErrorText = string.Empty;
            }
        }

        #region Methods - Own

        #region Method - OnLoad
        /// <summary>
        /// Sets the isLoaded variable
        /// </summary>
        /// <param name="e">Event parameter</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Enables the minimum-size calculation in OnLayout.
            this.isLoaded = true;
        }
        #endregion

        #region Method - OnLayoutSize
        /// <summary>
        /// Set the controls min size if the 
        /// <see cref="Control"/> is loaded
        /// </summary>
        /// <param name="e">Event parameter</param>
        protected override void OnLayout(System.Windows.Forms.LayoutEventArgs e)
        {
            base.OnLayout(e);

            // Before OnLoad the font and skin may not be final, so sizing is skipped.
            if (this.isLoaded == false)
                return;

            SetControlMinSizes();
        }        
        #endregion
        #region SetControlMimSizes
        /// <summary>
        /// Calculates the minimum size of the control
        /// </summary>
        private void SetControlMinSizes()
        {
            // A large bound keeps MeasureText from wrapping the sample strings.
            Size layoutSize = new Size(2048, 2048);

            // Min width of the edit controls
            Size editMinSize = TextRenderer.MeasureText("-1.234e-56", this.Appearance.Font, layoutSize, TextFormatFlags.Default);
            // Min width of the unitlabel
            Size unitLabelMinSize = TextRenderer.MeasureText("MMMMMMMM", this.Appearance.Font, layoutSize, TextFormatFlags.Default);
            // The margin comes from the current skin's header element. Without a skin painter, it
            // falls back to 20 pixels in touch mode and 10 otherwise.
            SkinHeaderObjectPainter painter = DevExpress.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel.Painter.Header as SkinHeaderObjectPainter;
            int margin = painter != null ?
                (DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == TouchUIMode.True) ?
                painter.Element.ActualInfo.TouchContentMargins.Width : painter.Element.ActualInfo.ContentMargins.Width :
                (DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == TouchUIMode.True) ? 20 : 10;
            // Every value control gets room for a number such as the sample, the margin, a unit
            // label of eight wide characters and 2 spare pixels.
            int minWidth = editMinSize.Width + margin + unitLabelMinSize.Width + 2;
            this.outputPhysMin.MinimumSize = new Size(minWidth, this.outputPhysMin.MinimumSize.Height);
            this.outputPhysMax.MinimumSize = new Size(minWidth, this.outputPhysMax.MinimumSize.Height);
            this.inputMin.MinimumSize = new Size(minWidth, this.inputMin.MinimumSize.Height);
            this.inputMax.MinimumSize = new Size(minWidth, this.inputMax.MinimumSize.Height);
            this.physRangeMin.MinimumSize = new Size(minWidth, this.physRangeMin.MinimumSize.Height);
            this.physRangeMax.MinimumSize = new Size(minWidth, this.physRangeMax.MinimumSize.Height);

            // The three groups sit side by side, so their widths add up and the tallest one sets
            // the height.
            int minW = this.layoutControlGroup3.MinSize.Width + this.layoutControlGroup2.MinSize.Width + this.layoutControlGroup4.MinSize.Width;
            int minH = Math.Max(this.layoutControlGroup2.MinSize.Height, this.layoutControlGroup3.MinSize.Height);
            minH = Math.Max(minH, this.layoutControlGroup4.MinSize.Height);
            this.MinimumSize = new Size(minW, minH);
            // The maximum height is pinned to the minimum height, so the control never grows
            // vertically while its width stays free.
            this.MaximumSize = new Size(this.MaximumSize.Width, minH);
        }
        #endregion
        #endregion

        #region Methods - Interface
        #region Method - AdaptToSkin (ISkinAdaption)
        /// <summary>
        /// Method for SkinAdaption
        /// </summary>
        /// <param name="currentSkin">Current Skin</param>
        public virtual void AdaptToSkin(DevExpress.Skins.Skin currentSkin)
        {
            Color color = currentSkin.TranslateColor(SystemColors.Control);
            this.BackColor = color;

            foreach (Control current in this.Controls)
            {
                // Children are matched by interface name, and only those implementing
                // ISkinAdaption are skinned. Here the only direct child is the layout control.
                if (current.GetType().GetInterface("ISkinAdaption") != null)
                    ((ISkinAdaption)current).AdaptToSkin(currentSkin);
            }
        }
        #endregion

        #region InitToolTipController
        /// <summary>
        /// Sets the <see cref="IPEToolTipController"/> for the control and it's children
        /// </summary>
        /// <param name="controller">Instance of a <see cref="IPEToolTipController"/></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            foreach (Control current in this.Controls)
            {
                // Only children implementing IToolTipController receive the controller.
                if (current.GetType().GetInterface("IToolTipController") != null)
                    ((IToolTipController)current).InitToolTipController(controller);
            }
        }
        #endregion
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the components of the control
        /// </summary>
        /// <param name="disposing">true to release managed resources as well</param>
        protected override void Dispose(bool disposing)
        {
            // The component container exists only when the designer created one.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Creates and arranges the child controls
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Free2PointScaling));
            this.outputPhysMax = new IPEValueUnitEdit();
            this.outputPhysMin = new IPEValueUnitEdit();
            this.inputMax = new IPETextEdit();
            this.ipeLayout1 = new IPELayout();
            this.physRangeMax = new IPEValueUnitLabel();
            this.physRangeMin = new IPEValueUnitLabel();
            this.inputMin = new IPETextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.inputMax.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inputMin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            this.SuspendLayout();
            // 
            // outputPhysMax
            // 
            resources.ApplyResources(this.outputPhysMax, "outputPhysMax");
            this.outputPhysMax.ErrorText = "";
            this.outputPhysMax.Name = "outputPhysMax";
            this.outputPhysMax.TabStop = true;
            this.outputPhysMax.Unit = "V";
            this.outputPhysMax.UnitDisplayWidth = 60;
            this.outputPhysMax.Value = 1D;
            this.outputPhysMax.ValueScalesWithUnit = false;
            this.outputPhysMax.Validated += new System.EventHandler(this.outputPhysMax_Validated);
            // 
            // outputPhysMin
            // 
            resources.ApplyResources(this.outputPhysMin, "outputPhysMin");
            this.outputPhysMin.ErrorText = "";
            this.outputPhysMin.Name = "outputPhysMin";
            this.outputPhysMin.TabStop = true;
            this.outputPhysMin.Unit = "V";
            this.outputPhysMin.UnitDisplayWidth = 60;
            this.outputPhysMin.Value = 0D;
            this.outputPhysMin.ValueScalesWithUnit = false;
            this.outputPhysMin.Validated += new System.EventHandler(this.outputPhysMin_Validated);
            // 
            // inputMax
            // 
            resources.ApplyResources(this.inputMax, "inputMax");
            this.inputMax.Name = "inputMax";
            this.inputMax.Properties.Appearance.Options.UseTextOptions = true;
            this.inputMax.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.inputMax.Properties.ValidateOnEnterKey = true;
            this.inputMax.StyleController = this.ipeLayout1;
            this.inputMax.Validated += new System.EventHandler(this.inputMax_Validated);
            this.inputMax.Validating += new System.ComponentModel.CancelEventHandler(this.inputMax_Validating);
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.AllowCustomization = false;
            this.ipeLayout1.Controls.Add(this.physRangeMax);
            this.ipeLayout1.Controls.Add(this.physRangeMin);
            this.ipeLayout1.Controls.Add(this.outputPhysMax);
            this.ipeLayout1.Controls.Add(this.inputMax);
            this.ipeLayout1.Controls.Add(this.outputPhysMin);
            this.ipeLayout1.Controls.Add(this.inputMin);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-979, 220, 250, 350);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // physRangeMax
            // 
            this.physRangeMax.AllowDisplayVariants = false;
            resources.ApplyResources(this.physRangeMax, "physRangeMax");
            this.physRangeMax.DisplayFormat = "{0:G7}";
            this.physRangeMax.ErrorText = "";
            this.physRangeMax.Name = "physRangeMax";
            this.physRangeMax.Unit = "V";
            this.physRangeMax.UnitDisplayWidth = 60;
            this.physRangeMax.Value = 0D;
            this.physRangeMax.Validating += new System.ComponentModel.CancelEventHandler(this.physRangeMax_Validating);
            // 
            // physRangeMin
            // 
            this.physRangeMin.AllowDisplayVariants = false;
            resources.ApplyResources(this.physRangeMin, "physRangeMin");
            this.physRangeMin.DisplayFormat = "{0:G7}";
            this.physRangeMin.ErrorText = "";
            this.physRangeMin.Name = "physRangeMin";
            this.physRangeMin.Unit = "V";
            this.physRangeMin.UnitDisplayWidth = 60;
            this.physRangeMin.Value = 0D;
            this.physRangeMin.Validating += new System.ComponentModel.CancelEventHandler(this.physRangeMin_Validating);
            // 
            // inputMin
            // 
            resources.ApplyResources(this.inputMin, "inputMin");
            this.inputMin.Name = "inputMin";
            this.inputMin.Properties.Appearance.Options.UseTextOptions = true;
            this.inputMin.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.inputMin.Properties.ValidateOnEnterKey = true;
            this.inputMin.StyleController = this.ipeLayout1;
            this.inputMin.Validated += new System.EventHandler(this.inputMin_Validated);
            this.inputMin.Validating += new System.ComponentModel.CancelEventHandler(this.inputMin_Validating);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3,
            this.layoutControlGroup2,
            this.layoutControlGroup4});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(390, 80);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutControlGroup3.Size = new System.Drawing.Size(130, 80);
            this.layoutControlGroup3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 2, 0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem1.Control = this.inputMin;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItem1.Size = new System.Drawing.Size(120, 24);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(24, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem2.Control = this.inputMax;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
            this.layoutControlItem2.Size = new System.Drawing.Size(120, 29);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(24, 13);
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem4});
            this.layoutControlGroup2.Location = new System.Drawing.Point(130, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutControlGroup2.Size = new System.Drawing.Size(130, 80);
            this.layoutControlGroup2.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 0);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem3.Control = this.outputPhysMin;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
            this.layoutControlItem3.Size = new System.Drawing.Size(118, 24);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(24, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem4.Control = this.outputPhysMax;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
            this.layoutControlItem4.Size = new System.Drawing.Size(118, 29);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(24, 13);
            // 
            // layoutControlGroup4
            // 
            resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5,
            this.layoutControlItem6});
            this.layoutControlGroup4.Location = new System.Drawing.Point(260, 0);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutControlGroup4.Size = new System.Drawing.Size(130, 80);
            this.layoutControlGroup4.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 0, 0, 0);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem5.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem5.Control = this.physRangeMin;
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip4");
            this.layoutControlItem5.Size = new System.Drawing.Size(120, 24);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(24, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem6.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem6.Control = this.physRangeMax;
            resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip5");
            this.layoutControlItem6.Size = new System.Drawing.Size(120, 29);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(24, 13);
            // 
            // Free2PointScaling
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeLayout1);
            this.Name = "Free2PointScaling";
            ((System.ComponentModel.ISupportInitialize)(this.inputMax.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.inputMin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
