/*
 * Shows a localizable, optionally skinned progress window that a caller drives from a worker
 * thread or the UI thread. Start either arms a one-shot delay timer or shows the dialog at once.
 * Showing starts a one-shot minimum-display timer. Stop marks the dialog stopped and closes it,
 * but only after that timer has ticked. The shared stopped and canBeClosed flags decide whether
 * Stop or the timer's tick performs the close. Progress, maximum, status text, abort button,
 * showing and closing are marshalled with Invoke when called off the UI thread. Many inherited
 * members are redeclared only to hide them, and a set of inherited events is replaced by accessors
 * that throw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The dialog's layout first comes from the designer resources, and UpdateDialogLayout
    /// recomputes it whenever Abortable or StatusTextLinesCount changes.
    /// </summary>
    public class RALVAZAProgressDialog : IPEForm
    {
        /// <summary>
        /// Only the internal skin constructor assigns this; with the other constructors it stays
        /// null, which is why AdaptToSkin checks it.
        /// </summary>
        private readonly RALVAZADefaultLookAndFeel ralvazaDefaultLookAndFeel1;
        private RALVAZAProgressBar ralvazaProgressBar;
        /// <summary>
        /// Set by Stop and never cleared. Once true, Show and ShowDialog no longer display the
        /// dialog, and the minimum-display tick closes it.
        /// </summary>
        private bool stopped;
        /// <summary>
        /// Works as a one-shot timer, because both delayTimer_Tick and Stop detach its Tick handler
        /// after use.
        /// </summary>
        private System.Windows.Forms.Timer delayTimer;
        /// <summary>
        /// Also one-shot: minDisplayTimer_Tick and the first branch of Stop detach its handler.
        /// </summary>
        private System.Windows.Forms.Timer minDisplayTimer;
        private bool abortable = true;
        /// <summary>
        /// Milliseconds, kept at 0 or more by the Delay setter; it is copied into the timer's
        /// Interval only when Start runs.
        /// </summary>
        private int delay = 500;
        private int minDisplay = 500;
        /// <summary>
        /// Stays false unless SetFormPosition runs, and Show returns without displaying anything
        /// while it is false.
        /// </summary>
        private bool ownerVisible;
        /// <summary>
        /// Always at least 1; each line beyond the first adds one text-line height to the status
        /// label and to the form.
        /// </summary>
        private int statusTextLinesCount = 1;
        private IPEButton ralvazaButtonCancel;
        private MarqueeProgressBarControl marqueeProgressBar;
        private IPELabel ralvazaLabelStatusText;
        private IPELabel ralvazaLabelCaption;
        /// <summary>
        /// False while the minimum-display timer is running; Stop pumps messages until the tick
        /// sets it back to true.
        /// </summary>
        bool canBeClosed = true;

        /// <summary>
        /// This constructor never calls SetFormPosition, so ownerVisible stays false: Start and
        /// Show display nothing, although ShowDialog, which does not check that flag, still works.
        /// </summary>
        public RALVAZAProgressDialog()
        {
            this.InitializeComponent();

            // Replaces the caption font with a bold copy of the DevExpress default font; UseFont
            // must be true for the appearance font to apply.
            this.ralvazaLabelCaption.Appearance.Font = new Font(AppearanceObject.DefaultFont.Name, AppearanceObject.DefaultFont.Size, FontStyle.Bold);
            this.ralvazaLabelCaption.Appearance.Options.UseFont = true;

            // Windows Forms timers tick on the UI thread's message loop, so their Tick handlers
            // can touch the controls directly.
            this.delayTimer = new System.Windows.Forms.Timer();
            this.delayTimer.Interval = this.delay;
            this.delayTimer.Tick += new EventHandler(this.delayTimer_Tick);

            this.minDisplayTimer = new System.Windows.Forms.Timer();
            this.minDisplayTimer.Interval = this.minDisplay;
            this.minDisplayTimer.Tick += new EventHandler(this.minDisplayTimer_Tick);
        }

        #region Object Model (public members)

#region hidden bs...


        /// <summary>
        /// Each member in this region only forwards to the base member. The new or override
        /// declaration carries attributes that hide it from code completion and the Properties
        /// window. A reference typed as a base class still reaches the base members directly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new AccessibleObject AccessibilityObject
        {
            get { return base.AccessibilityObject; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override AnchorStyles Anchor
        {
            get { return base.Anchor; }
            set { base.Anchor = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new int Bottom
        {
            get { return base.Bottom; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        new public Rectangle Bounds
        {
            get { return base.Bounds; }
            set { base.Bounds = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override bool Focused
    {
      get
      {
        return base.Focused;
      }
    }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override DockStyle Dock
        {
            get { return base.Dock; }
            set { base.Dock = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        /// <summary>
        /// Only a getter is redeclared, so Height cannot be assigned through this type; Size, or a
        /// base-typed reference, can still change it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new int Height
        {
            get { return base.Height; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool InvokeRequired
        {
            get { return base.InvokeRequired; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new int Left
        {
            get { return base.Left; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new Point Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new Padding Margin
        {
            get { return base.Margin; }
            set { base.Margin = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Size MaximumSize
        {
            get { return base.MaximumSize; }
            set { base.MaximumSize = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Size MinimumSize
        {
            get { return base.MinimumSize; }
            set { base.MinimumSize = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new Control Parent
        {
            get { return base.Parent; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new int Right
        {
            get { return base.Right; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        new public Size Size
        {
            get { return base.Size; }
            set { base.Size = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new int TabIndex
        {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool TabStop
        {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new int Top
        {
            get { return base.Top; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new int Width
        {
            get { return base.Width; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new IButtonControl AcceptButton
        {
            get { return base.AcceptButton; }
            set { base.AcceptButton = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new IButtonControl CancelButton
        {
            get { return base.CancelButton; }
            set { base.CancelButton = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool ControlBox
        {
            get { return base.ControlBox; }
            set { base.ControlBox = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new FormBorderStyle FormBorderStyle
        {
            get { return base.FormBorderStyle; }
            set { base.FormBorderStyle = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new Icon Icon
        {
            get { return base.Icon; }
            set { base.Icon = value; }
        }

        /// <summary>
        /// Unlike its neighbours, this stays visible in the Properties window and is hidden only
        /// from code completion; the same holds for MinimizeBox.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(true)]
        public new bool MaximizeBox
        {
            get { return base.MaximizeBox; }
            set { base.MaximizeBox = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(true)]
        public new bool MinimizeBox
        {
            get { return base.MinimizeBox; }
            set { base.MinimizeBox = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]        
        [Browsable(false)]
        public new double Opacity
        {
            get { return base.Opacity; }
            set { base.Opacity = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool ShowInTaskbar
        {
            get { return base.ShowInTaskbar; }
            set { base.ShowInTaskbar = value; }
        }

        /// <summary>
        /// DefaultValue only affects designer serialization; the value actually used is set by
        /// SetFormPosition in the parent-aware constructors.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DefaultValue(FormStartPosition.CenterScreen)]
        public new FormStartPosition StartPosition
        {
            get { return base.StartPosition; }
            set { base.StartPosition = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool TopMost
        {
            get { return base.TopMost; }
            set { base.TopMost = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool AllowFormSkin
        {
            get
            {
                return base.AllowFormSkin;
            }
            set
            {
                base.AllowFormSkin = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new AppearanceObject Appearance
        {
            get
            {
                return base.Appearance;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new UserLookAndFeel LookAndFeel
        {
            get
            {
                return base.LookAndFeel;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new Visual.Types.ToolTipDelay ToolTipDelay
        {
            get
            {
                return base.ToolTipDelay;
            }
            set
            {
                base.ToolTipDelay = value;
            }
        }

        #endregion

#region own stuff...


        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Category("Properties")]
        [Description("Gets or sets the control's maximum value.")]
        [DefaultValue(100)]
        public int Maximum
        {
            get
            {
                return this.ralvazaProgressBar.Properties.Maximum;
            }
            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetMaximumDelegate(this.SetMaximum), new object[] { value });
                    return;
                }
                this.SetMaximum(value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Category("Properties")]
        [Description("Gets or sets the actual progress value.")]
        [DefaultValue(0)]
        public int StepValue
        {
            get
            {
                return (int)this.ralvazaProgressBar.EditValue;
            }
            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetStepValueDelegate(this.SetStepValue), new object[] { value });
                    return;
                }
                this.SetStepValue(value);
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Category("Behavior")]
        [Description("Gets or sets a value specifying whether the progress dialog shows an abort button.")]
        [DefaultValue(true)]
        public bool Abortable
        {
            get { return this.abortable; }
            set
            {
                if (this.abortable != value)
                {
                    this.abortable = value;
                    this.ralvazaButtonCancel.Visible = this.abortable;
                    this.ralvazaButtonCancel.Enabled = this.abortable;
                    this.UpdateDialogLayout();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [Category("Behavior")]
    [Description("Gets or sets a value specifying whether the abort button is enabled.")]
    [DefaultValue(true)]
    public bool AbortButtonEnabled
    {
      get
      {
        // Reports false whenever the dialog is not abortable, whatever the hidden button's own
        // Enabled state is.
        if (!this.abortable)
          return false;
        return this.ralvazaButtonCancel.Enabled;
      }
      set
      {
        if (this.InvokeRequired)
        {
          this.Invoke(new EnableAbortButtonDelegate(this.EnableAbortButton), new object[1]
          {
            (object) value
          });
        }
        else
        {
          this.EnableAbortButton(value);
        }
      }
    }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Category("Properties")]
        [Description("Gets or sets the dialogs's caption text.")]
        [DefaultValue("")]
        public string Caption
        {
            get
            {
                return this.ralvazaLabelCaption.Text;
            }
            set
            {
                this.ralvazaLabelCaption.Text = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Category("Properties")]
        [Description("Gets or sets the time in ms before the dialog shows up.")]
        [DefaultValue(500)]
        public int Delay
        {
            get
            {
                return this.delay;
            }
            set
            {
                // Negative values are clamped, e.g. -250 becomes 0, which makes Start show the
                // dialog immediately instead of arming the delay timer.
                this.delay = value > 0 ? value : 0;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Category("Properties")]
        [Description("Gets or sets the minimum time in ms the dialog will be shown if ever.")]
        [DefaultValue(500)]
        public int MinDisplayTime
        {
            get
            {
                return this.minDisplay;
            }
            set
            {
                // A value of 0 makes StartMinDisplayTimer do nothing, so canBeClosed stays true
                // and Stop closes at once.
                this.minDisplay = value > 0 ? value : 0;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Category("Properties")]
        [Description("Gets or sets the dialogs's progress status text.")]
        [DefaultValue("")]
        public string StatusText
        {
            get
            {
                return this.ralvazaLabelStatusText.Text;
            }
            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new StatusTextChangedDelegate(this.ChangeStatusText), new object[] { value });
                    return;
                }
                this.ChangeStatusText(value);
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Category("Properties")]
        [Description("Gets or sets the number of status text lines that can be displayed in the dialog.")]
        [DefaultValue(1)]
        public int StatusTextLinesCount
        {
            get { return this.statusTextLinesCount; }
            set
            {
                // Zero, negative and unchanged values are ignored. For example, setting 3
                // relayouts the dialog with two extra line heights.
                if (this.statusTextLinesCount != value && value > 0)
                {
                    this.statusTextLinesCount = value;
                    this.UpdateDialogLayout();
                }
            }
        }
        
        /// <summary>
        /// Each event in this run hides the inherited event with accessors that throw, so += or -=
        /// through this type fails at run time. Code holding a Form-typed reference binds to the
        /// base event instead, because new hides the base event rather than overriding it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler Disposed
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the Disposed Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the Disposed Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler GotFocus
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the GotFocus Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the GotFocus Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event KeyEventHandler KeyDown
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the KeyDown Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the KeyDown Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler Resize
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the Resize Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the Resize Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event FormClosedEventHandler FormClosed
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the FormClosed Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the FormClosed Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event FormClosingEventHandler FormClosing
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the FormClosing Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the FormClosing Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event CancelEventHandler HelpButtonClicked
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the HelpButtonClicked Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the HelpButtonClicked Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler Load
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the Load Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the Load Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler ResizeBegin
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the ResizeBegin Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the ResizeBegin Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler ResizeEnd
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the ResizeEnd Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the ResizeEnd Event."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler Shown
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the Shown Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the Shown Event."); }
        }

        /// <summary>
        /// Backing delegate for the Abort event. The Abort accessors below update it, and the
        /// cancel button's click handler raises it.
        /// </summary>
        event EventHandler be;
        
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public event EventHandler Abort
        {
            add
            {
                // Lock-free add: take a snapshot, combine it with the new handler and publish with
                // CompareExchange. If another thread changed the field meanwhile, the returned
                // value differs from the snapshot and the loop retries with that newer value.
                EventHandler handler;
                EventHandler handlerBefore;
                EventHandler current = be;
                do
                {
                    handlerBefore = current;
                    handler = (EventHandler)Delegate.Combine(handlerBefore, value);
                    current = Interlocked.CompareExchange(ref be, handler, handlerBefore);
                }
                while (current != handlerBefore);
            }
            remove
            {
                // Same retry loop as add. Delegate.Remove yields null once the last handler is
                // gone, which leaves the event empty.
                EventHandler handler;
                EventHandler handlerBefore;
                EventHandler current = be;
                do
                {
                    handlerBefore = current;
                    handler = (EventHandler)Delegate.Remove(handlerBefore, value);
                    current = Interlocked.CompareExchange(ref be, handler, handlerBefore);
                }
                while (current != handlerBefore);
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Like the hidden properties, these method wrappers only forward to the base methods and
        /// are hidden from code completion.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Graphics CreateGraphics()
        {
            return base.CreateGraphics();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public new bool Focus()
        {
            return base.Focus();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Point PointToClient(Point p)
        {
            return base.PointToClient(p);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Point PointToScreen(Point p)
        {
            return base.PointToScreen(p);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public new void Refresh()
        {
            base.Refresh();
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        public new void Close()
        {
            // Invoke is synchronous, so a worker thread calling Close waits until the form has
            // closed on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new CloseDelegate(this.Close));
                return;
            }
            base.Close();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public new void Show()
        {
            // The ownerVisible check runs before marshalling, so it returns early on any thread
            // when the owner was hidden at construction.
            if (!this.ownerVisible)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new ShowDelegate(this.Show));
                return;
            }
            // The minimum-display timer starts before the window appears, so canBeClosed is
            // already false if Stop runs right after showing.
            if (!this.stopped)
            {
                this.StartMinDisplayTimer();
                base.Show();
                this.Activate();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        public new DialogResult ShowDialog()
        {
            if (this.InvokeRequired)
            {
                return (DialogResult)this.Invoke(new ShowDialogDelegate(this.ShowDialog));
            }
            if (!this.stopped)
            {
                this.StartMinDisplayTimer();
                return base.ShowDialog();
            }
            return DialogResult.Abort;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public new bool ValidateChildren()
        {
            return base.ValidateChildren();
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        public void PerformStep()
        {
            // Delegates to the bar's PerformStep on the UI thread; InitializeComponent sets the
            // bar's Step to 1.
            if (this.InvokeRequired)
            {
                this.Invoke(new PerformStepDelegate(this.PerformStep));
                return;
            }
            this.ralvazaProgressBar.PerformStep();
        }

        private void StartMinDisplayTimer()
        {
            // Re-reads minDisplay each time, so a MinDisplayTime set before showing is what the
            // timer uses.
            if (this.minDisplay > 0)
            {
                this.canBeClosed = false;
                this.minDisplayTimer.Interval = this.minDisplay;
                this.minDisplayTimer.Enabled = true;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        public void Start()
        {
            // With Delay 500, work that calls Stop after 300 ms disables the timer before it
            // ticks, so the dialog never appears.
            if (this.delay > 0)
            {
                this.delayTimer.Interval = this.delay;
                this.delayTimer.Enabled = true;
                return;
            }
            this.Show();
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        public void Stop()
        {
            try
            {
                // Disabling and detaching the delay timer first stops a later tick from showing a
                // dialog that is already finished.
                this.delayTimer.Enabled = false;
                this.delayTimer.Tick -= new EventHandler(this.delayTimer_Tick);
                // Set before the branch, so the minimum-display tick knows it must close the
                // dialog when it fires.
                this.stopped = true;
                if (this.canBeClosed)
                {
                    this.minDisplayTimer.Enabled = false;
                    this.minDisplayTimer.Tick -= new EventHandler(this.minDisplayTimer_Tick);
                    this.Close();
                }
                else
                {
                    // Pumps messages every 100 ms so the UI-thread timer can tick; its handler
                    // sets canBeClosed and closes the form because stopped is true. Example: shown
                    // at 0 ms with MinDisplayTime 500 and stopped at 200 ms, this waits about 300
                    // ms more.
                    while (!this.canBeClosed)
                    {
                        while (this.minDisplayTimer.Enabled)
                        {
                            Thread.Sleep(100);
                            Application.DoEvents();
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Passes Guid.Empty as the message id to the overload below.
            return this.ShowMessage(message, Guid.Empty, caption, buttons, icon);
        }

        public DialogResult ShowMessage(string message, Guid messageId, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (this.InvokeRequired)
            {
                // Marshals synchronously and unboxes the DialogResult returned from the UI thread.
                return (DialogResult)this.Invoke(new ShowMessageDelegate(this.ShowMessageInternal), new object[] { message, messageId, caption, buttons, icon });
            }
            return this.ShowMessageInternal(message, messageId, caption, buttons, icon);
        }

        #endregion

        #region Private Functions

        private void UpdateDialogLayout()
        {
            // The height of one "M" in the status label's font serves as the line height.
            Size measure = TextRenderer.MeasureText("M", this.ralvazaLabelStatusText.Font);
            // Example: 3 lines with a 13-pixel line height give (3 - 1) * 13 + 20 = 46. With one
            // line the result is always 20.
            int statusTextHeight = (this.statusTextLinesCount - 1) * measure.Height + 20;
            this.ralvazaLabelStatusText.Size = new Size(this.ralvazaLabelStatusText.Width, statusTextHeight);
            // The progress bar's top is placed below the resized label with both margins included.
            // Both bars share that position, since only one of them is visible at a time.
            int progressBarTop = this.ralvazaLabelStatusText.Top + statusTextHeight + this.ralvazaLabelStatusText.Margin.Bottom + this.ralvazaProgressBar.Margin.Top;
            this.ralvazaProgressBar.Location = new Point(this.ralvazaProgressBar.Left, progressBarTop);
            this.marqueeProgressBar.Location = new Point(this.marqueeProgressBar.Left, progressBarTop);
            this.ralvazaButtonCancel.Location = new Point(this.ralvazaButtonCancel.Left, this.ralvazaProgressBar.Top + this.ralvazaProgressBar.Height + this.ralvazaProgressBar.Margin.Bottom + this.ralvazaButtonCancel.Margin.Top);
            // The width is fixed at 400. The height starts from a base chosen by abortable and
            // grows by the same extra line heights; with the example above and abortable true it
            // is 119 + 46 - 20 = 145.
            this.Size = new Size(400, (abortable ? 119 : 87) + statusTextHeight - 20);
        }

        /// <summary>
        /// Runs on the UI thread, either directly or through the StatusText setter's Invoke.
        /// </summary>
        void ChangeStatusText(string text)
        {
            this.ralvazaLabelStatusText.Text = text;
        }

        private void EnableAbortButton(bool value)
        {
            this.ralvazaButtonCancel.Enabled = value;
        }

        private void SetStepValue(int value)
        {
            this.ralvazaProgressBar.EditValue = value;
        }

        /// <summary>
        /// A positive value shows the determinate bar with that maximum. Zero or a negative value,
        /// e.g. -5, stores 0 and shows the marquee bar instead.
        /// </summary>
        private void SetMaximum(int value)
        {
            if (value > 0)
            {
                this.ralvazaProgressBar.Properties.Maximum = value;
                this.marqueeProgressBar.Visible = false;
                this.ralvazaProgressBar.Visible = true;
            }
            else
            {
                this.ralvazaProgressBar.Properties.Maximum = 0;
                this.marqueeProgressBar.Visible = true;
                this.ralvazaProgressBar.Visible = false;
            }
        }

        private DialogResult ShowMessageInternal(string message, Guid messageId, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Sets Visible directly so the message box has a visible owner. This skips the
            // ownerVisible and stopped checks and does not start the minimum-display timer.
            if (!this.Visible)
            {
                this.Visible = true;
            }
            // The caption must not be null because its Length is read; an empty caption is
            // replaced by a single space.
            DialogResult result = IPEMessageBox.Show(this, message, (caption.Length > 0 ? caption : " "), buttons, icon, MessageBoxDefaultButton.Button1, messageId);
            return result;
        }

        /// <summary>
        /// Wired to the cancel button in InitializeComponent. It only raises Abort with this dialog
        /// as sender; stopping or closing is left to the handlers.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (this.be != null)
                this.be(this, new EventArgs());
        }

        private void delayTimer_Tick(object sender, EventArgs e)
        {
            // The timer is disabled and its handler detached before Show runs, so the delay can
            // fire only once.
            this.delayTimer.Enabled = false;
            this.delayTimer.Tick -= new EventHandler(this.delayTimer_Tick);
            this.Show();
        }

        private void minDisplayTimer_Tick(object sender, EventArgs e)
        {
            // If Stop has already run, the dialog closes here. Otherwise it stays open until Stop,
            // which then finds canBeClosed true and closes at once.
            this.canBeClosed = true;
            this.minDisplayTimer.Enabled = false;
            this.minDisplayTimer.Tick -= new EventHandler(this.minDisplayTimer_Tick);
            if (this.stopped)
            {
                this.Close();
            }
        }

#endregion

        #region Delegates

        /// <summary>
        /// Delegate types that the Invoke calls above use to reach the matching private methods on
        /// the UI thread.
        /// </summary>
        private delegate void CloseDelegate();
        private delegate void EnableAbortButtonDelegate(bool value);
        private delegate void PerformStepDelegate();
        private delegate void SetMaximumDelegate(int value);
        private delegate void SetStepValueDelegate(int value);
        private delegate void ShowDelegate();
        private delegate DialogResult ShowDialogDelegate();
        private delegate DialogResult ShowMessageDelegate(string message, Guid messageId, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
        private delegate void StatusTextChangedDelegate(string text);

        #endregion

        #region Designer Controls

        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Sets the calling thread's CurrentUICulture before InitializeComponent, because
        /// ApplyResources reads that culture to pick the localized resources. The thread keeps the
        /// culture afterwards.
        /// </summary>
        RALVAZAProgressDialog(System.Globalization.CultureInfo uiCulture)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = uiCulture;

            this.InitializeComponent();

            this.ralvazaLabelCaption.Appearance.Font = new Font(AppearanceObject.DefaultFont.Name, AppearanceObject.DefaultFont.Size, FontStyle.Bold);
            this.ralvazaLabelCaption.Appearance.Options.UseFont = true;

            this.delayTimer = new System.Windows.Forms.Timer();
            this.delayTimer.Interval = this.delay;
            this.delayTimer.Tick += new EventHandler(this.delayTimer_Tick);

            this.minDisplayTimer = new System.Windows.Forms.Timer();
            this.minDisplayTimer.Interval = this.minDisplay;
            this.minDisplayTimer.Tick += new EventHandler(this.minDisplayTimer_Tick);
        }

        /// <summary>
        /// Passes the thread's current UI culture, so localization stays unchanged and only the
        /// position and ownerVisible come from the parent.
        /// </summary>
        public RALVAZAProgressDialog(Form parent)
            : this(System.Threading.Thread.CurrentThread.CurrentUICulture)
        {
            this.SetFormPosition(parent);
        }

        private void SetFormPosition(Form parent)
        {
            // A null parent counts as visible and leaves the dialog centred on screen.
            this.ownerVisible = parent != null ? parent.Visible : true;
            this.StartPosition = parent != null ? FormStartPosition.Manual : FormStartPosition.CenterScreen;
            if (parent != null)
            {
                // Centres on the parent using the size from the designer resources. Example: a
                // parent at (100, 50) sized 800x600 and a dialog of 400x145 give (100 + 200, 50 +
                // 227), with 455 / 2 truncated to 227.
                this.Location = new Point(
                    parent.Location.X + (parent.Width - this.Width) / 2,
                    parent.Location.Y + (parent.Height - this.Height) / 2
                    );
            }
        }

        /// <summary>
        /// If your form contains DevExpress Skin-related End-User Controls,
        /// using this constructor instead is MANDATORY!!! Otherwise you'll have
        /// unresolved Skin issues!!!
        /// </summary>
        /// <param name="parentForm">The form you use for ParentForm.</param>
        /// <param name="skinAssemblies">All the assemblies possibly needed for the Skin to be resolved.</param>
        internal RALVAZAProgressDialog(Form parentForm, IList<Assembly> skinAssemblies, CultureInfo culture)
            : this(culture)
        {
            this.SetFormPosition(parentForm);

            // Only this constructor creates the look-and-feel component, which AdaptToSkin later
            // updates.
            this.ralvazaDefaultLookAndFeel1 = new RALVAZADefaultLookAndFeel(this.components);

            // Each assembly is registered with the default SkinManager before form skins are
            // enabled; a null list is skipped.
            if (skinAssemblies != null)
            {
                for (int i = 0; i < skinAssemblies.Count; i++)
                {
                    SkinManager.Default.RegisterAssembly(skinAssemblies[i]);
                }
            }
            this.AllowFormSkin = true;
            DevExpress.Skins.SkinManager.EnableFormSkins();

            // Lets the user drag the dialog by its background, caption, status label or either
            // bar. The cancel button is not wired, so pressing it never starts a drag.
            this.MouseDown += new MouseEventHandler(RALVAZAProgressDialog_MouseDown);
            this.MouseMove += new MouseEventHandler(RALVAZAProgressDialog_MouseMove);
            this.MouseUp += new MouseEventHandler(RALVAZAProgressDialog_MouseUp);

            this.ralvazaLabelCaption.MouseDown += new MouseEventHandler(RALVAZAProgressDialog_MouseDown);
            this.ralvazaProgressBar.MouseDown += new MouseEventHandler(RALVAZAProgressDialog_MouseDown);
            this.ralvazaLabelStatusText.MouseDown += new MouseEventHandler(RALVAZAProgressDialog_MouseDown);
            this.marqueeProgressBar.MouseDown += new MouseEventHandler(RALVAZAProgressDialog_MouseDown);

            this.ralvazaLabelCaption.MouseMove += new MouseEventHandler(RALVAZAProgressDialog_MouseMove);
            this.ralvazaProgressBar.MouseMove += new MouseEventHandler(RALVAZAProgressDialog_MouseMove);
            this.ralvazaLabelStatusText.MouseMove += new MouseEventHandler(RALVAZAProgressDialog_MouseMove);
            this.marqueeProgressBar.MouseMove += new MouseEventHandler(RALVAZAProgressDialog_MouseMove);

            this.ralvazaLabelCaption.MouseUp += new MouseEventHandler(RALVAZAProgressDialog_MouseUp);
            this.ralvazaProgressBar.MouseUp += new MouseEventHandler(RALVAZAProgressDialog_MouseUp);
            this.ralvazaLabelStatusText.MouseUp += new MouseEventHandler(RALVAZAProgressDialog_MouseUp);
            this.marqueeProgressBar.MouseUp += new MouseEventHandler(RALVAZAProgressDialog_MouseUp);
        }

        /// <summary>
        /// Copies the skin name to the look-and-feel component only when this dialog was built by
        /// the skin constructor.
        /// </summary>
        public override void AdaptToSkin(Skin currentSkin)
        {
            if (ralvazaDefaultLookAndFeel1 != null)
            {
                this.ralvazaDefaultLookAndFeel1.LookAndFeel.SkinName = currentSkin.Name;
            }
            base.AdaptToSkin(currentSkin);
        }

        /// <summary>
        /// Only the left button starts a drag. The positions come from Cursor.Position in screen
        /// coordinates, so the same handler works whichever child control raised it.
        /// </summary>
        void RALVAZAProgressDialog_MouseDown(object sender, MouseEventArgs e)
        {
            down = (e.Button == MouseButtons.Left);
            oldPos = Cursor.Position;
            oldLocation = this.Location;
        }

        /// <summary>
        /// Drag state shared by the three mouse handlers: whether a drag is active, the cursor's
        /// screen position and the form location at mouse-down.
        /// </summary>
        bool down;
        Point oldPos;
        Point oldLocation;

        void RALVAZAProgressDialog_MouseMove(object sender, MouseEventArgs e)
        {
            if (down)
            {
                // Moves the form by the cursor's offset since mouse-down. Example: location (300,
                // 277), pressed at (350, 290), cursor now at (360, 300) gives (310, 287).
                this.Location = new Point(
                    oldLocation.X + (Cursor.Position.X - oldPos.X),
                    oldLocation.Y + (Cursor.Position.Y - oldPos.Y)
                    );
            }
        }

        void RALVAZAProgressDialog_MouseUp(object sender, MouseEventArgs e)
        {
            down = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed explicitly here; the base form handles its
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        /// <summary>
        /// Creates the labels, both progress bars and the cancel button, then applies the localized
        /// resources for the current UI culture. It centres the caption and status text, lets the
        /// status text wrap, and wires the cancel button to simpleButton1_Click. It also makes the
        /// form a fixed dialog with no control box and no taskbar entry. BeginInit and EndInit on
        /// the marquee properties batch their initialization.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
                        typeof(RALVAZAProgressDialog));
            this.ralvazaLabelCaption = new CALVETIX.Visual.Controls.IPELabel();
            this.ralvazaProgressBar = new CALVETIX.Visual.Controls.RALVAZAProgressBar();
            this.ralvazaLabelStatusText = new CALVETIX.Visual.Controls.IPELabel();
            this.ralvazaButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
            this.marqueeProgressBar = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ralvazaLabelCaption
            // 
            resources.ApplyResources(this.ralvazaLabelCaption, "ralvazaLabelCaption");
            this.ralvazaLabelCaption.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ralvazaLabelCaption.Appearance.Options.UseTextOptions = true;
            this.ralvazaLabelCaption.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ralvazaLabelCaption.Bold = true;
            this.ralvazaLabelCaption.Name = "ralvazaLabelCaption";
            // 
            // ralvazaProgressBar
            // 
            resources.ApplyResources(this.ralvazaProgressBar, "ralvazaProgressBar");
            this.ralvazaProgressBar.Name = "ralvazaProgressBar";
            this.ralvazaProgressBar.Step = 1;
            // 
            // ralvazaLabelStatusText
            // 
            resources.ApplyResources(this.ralvazaLabelStatusText, "ralvazaLabelStatusText");
            this.ralvazaLabelStatusText.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ralvazaLabelStatusText.Appearance.Options.UseTextOptions = true;
            this.ralvazaLabelStatusText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ralvazaLabelStatusText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.ralvazaLabelStatusText.Name = "ralvazaLabelStatusText";
            // 
            // ralvazaButtonCancel
            // 
            resources.ApplyResources(this.ralvazaButtonCancel, "ralvazaButtonCancel");
            this.ralvazaButtonCancel.Name = "ralvazaButtonCancel";
            this.ralvazaButtonCancel.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // marqueeProgressBar
            // 
            resources.ApplyResources(this.marqueeProgressBar, "marqueeProgressBar");
            this.marqueeProgressBar.Name = "marqueeProgressBar";
            // 
            // RALVAZAProgressDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.ralvazaLabelCaption);
            this.Controls.Add(this.ralvazaProgressBar);
            this.Controls.Add(this.ralvazaButtonCancel);
            this.Controls.Add(this.marqueeProgressBar);
            this.Controls.Add(this.ralvazaLabelStatusText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RALVAZAProgressDialog";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBar.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
