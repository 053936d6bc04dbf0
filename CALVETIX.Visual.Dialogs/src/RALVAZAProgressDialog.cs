/*
 * Shows a modal or modeless progress window for long-running work that other threads drive through
 * marshalled calls. Start arms a delay timer so that short jobs never open a window. When that
 * timer ticks, Show arms a second timer that keeps the window up for a minimum time, and Stop
 * waits for it before closing. The progress, text, caption and abort-button setters and the show,
 * close, step and message methods check InvokeRequired and re-enter through Invoke with a private
 * delegate, so the controls are only touched on the form's own thread. OnLoad pins control sizes
 * and hides the form at zero opacity, then OnShown sizes the client area from the layout and makes
 * it opaque.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using CALVETIX.Shared;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Types;

using LayoutVisibility = DevExpress.XtraLayout.Utils.LayoutVisibility;
using Timer = System.Windows.Forms.Timer;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// This represents the Tornado's progress dialog.
    /// </summary>
    public class RALVAZAProgressDialog : IPEForm
    {
        /// <summary>
        /// Milliseconds that Start waits before showing. It is copied into delayTimer.Interval at
        /// construction and again each time Start arms the timer, so a change through Delay applies
        /// to the next Start.
        /// </summary>
        private int delay = 500;
        /// <summary>
        /// Minimum milliseconds the window stays up once shown. StartMinDisplayTimer reloads it
        /// into the timer interval on each show, and 0 turns the minimum off.
        /// </summary>
        private int minDisplay = 500;
        /// <summary>
        /// One-shot timer: its tick handler disables and unsubscribes itself, then calls Show.
        /// </summary>
        private readonly Timer delayTimer;
        /// <summary>
        /// Runs from the moment the window is shown until minDisplay has passed. While it is
        /// enabled, canBeClosed is false and Stop keeps waiting.
        /// </summary>
        private readonly Timer minDisplayTimer;
        /// <summary>
        /// Set by Stop and never cleared. Once it is true, Show does nothing and ShowDialog returns
        /// Abort without opening.
        /// </summary>
        internal bool stopped;
        /// <summary>
        /// False only between StartMinDisplayTimer and the minimum-display tick. It starts true, so
        /// a Stop before any show closes at once.
        /// </summary>
        private bool canBeClosed = true;
        /// <summary>
        /// Determinate bar, visible when Maximum is above 0.
        /// </summary>
        private RALVAZAProgressBar ralvazaProgressBar;
        /// <summary>
        /// Abort button; its Click goes to simpleButton1_Click, which raises Abort.
        /// </summary>
        private IPEButton ralvazaButtonCancel;
        /// <summary>
        /// Marquee bar, visible instead of ralvazaProgressBar when Maximum is 0.
        /// </summary>
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBar;
        /// <summary>
        /// Number of lines the status label is sized for in OnLoad. StatusTextLinesCount clamps it
        /// to 0 or more, and 0 hides the label.
        /// </summary>
        private int statusTextLinesCount = 1;
        private IPELabel ralvazaLabelStatusText;
        private IPELabel ralvazaLabelCaption;
        /// <summary>
        /// Holds 32767 until OnLoad replaces it with the height from GetMinScreenSize, so it only
        /// limits the height in OnShown once OnLoad has run.
        /// </summary>
        private int minScreenHeight = (1 << 15) - 1;

        /// <summary>
        /// Assigned only by the internal constructor, so it stays null for the other constructors,
        /// and AdaptToSkin checks for that.
        /// </summary>
        private readonly RALVAZADefaultLookAndFeel ralvazaDefaultLookAndFeel1;
        private IPELayout ralvazaLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemStatusText;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemProgressBar;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMarqueBar;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAbort;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        /// <summary>
        /// False when the parent form given to a constructor was hidden; Show then returns without
        /// displaying anything.
        /// </summary>
        private bool ownerVisible = true;
        /// <summary>
        /// True while the left button is held on the form or on one of the wired labels or bars, so
        /// mouse moves drag the window.
        /// </summary>
        private bool down;
        /// <summary>
        /// Cursor position in screen coordinates, captured at mouse down; each move is measured
        /// from it.
        /// </summary>
        private System.Drawing.Point oldPos;
        /// <summary>
        /// Form location at mouse down. Each move adds the total cursor offset to this starting
        /// point rather than to the current location.
        /// </summary>
        private System.Drawing.Point oldLocation;
        /// <summary>
        /// Designer container; Dispose disposes it only when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RALVAZAProgressDialog"/> class.
        /// </summary>
        public RALVAZAProgressDialog()
        {
            // Set before InitializeComponent so that the abort button is shown unless a caller
            // turns Abortable off before the form loads.
            this.Abortable = true;

            // Builds the controls and applies resources for the current UI culture; every line
            // below relies on the fields it creates.
            this.InitializeComponent();
            // Replaces the caption font loaded from resources with a bold version of the default
            // appearance font at the same size.
            this.ralvazaLabelCaption.Appearance.Font = new Font(AppearanceObject.DefaultFont.Name, AppearanceObject.DefaultFont.Size, FontStyle.Bold);
            // The appearance uses its own Font only while UseFont is set.
            this.ralvazaLabelCaption.Appearance.Options.UseFont = true;
            // Both timers start with the default intervals. Start and StartMinDisplayTimer
            // reassign Interval before enabling, so later changes to Delay or MinDisplayTime are
            // picked up.
            this.delayTimer = new Timer { Interval = this.delay };
            this.delayTimer.Tick += this.delayTimer_Tick;
            this.minDisplayTimer = new Timer { Interval = this.minDisplay };
            this.minDisplayTimer.Tick += this.minDisplayTimer_Tick;
        }

        /// <summary>
        /// Shared by the parent-form and internal constructors. It sets the UI culture before
        /// InitializeComponent so that ComponentResourceManager loads texts and sizes for that
        /// culture.
        /// </summary>
        private RALVAZAProgressDialog(System.Globalization.CultureInfo uiCulture)
        {
            this.Abortable = true;

            // This changes the culture of the constructing thread itself, and the change stays
            // after construction. The public parent constructor passes the current culture, so for
            // that path the assignment changes nothing.
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            this.InitializeComponent();

            this.ralvazaLabelCaption.Appearance.Font = new Font(AppearanceObject.DefaultFont.Name, AppearanceObject.DefaultFont.Size, FontStyle.Bold);
            this.ralvazaLabelCaption.Appearance.Options.UseFont = true;
            this.delayTimer = new Timer { Interval = this.delay };
            this.delayTimer.Tick += this.delayTimer_Tick;
            this.minDisplayTimer = new Timer { Interval = this.minDisplay };
            this.minDisplayTimer.Tick += this.minDisplayTimer_Tick;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="RALVAZAProgressDialog"/> class.
        /// </summary>
        public RALVAZAProgressDialog(Form parent)
            : this(Thread.CurrentThread.CurrentUICulture)
        {
            // Runs after InitializeComponent has applied the designer size, so centering uses that
            // size and not the size OnShown sets later.
            this.SetFormPosition(parent);
        }

        /// <summary>
        /// Records whether the parent is visible. It then either centers the dialog over the parent
        /// or, when there is no parent, leaves screen centering to Windows Forms.
        /// </summary>
        private void SetFormPosition(Form parent)
        {
            // A null parent counts as visible. A hidden parent makes Show a no-op, while
            // ShowDialog and ShowMessage do not check this flag.
            this.ownerVisible = parent == null || parent.Visible;
            // Manual is needed for the explicit Location below to take effect; with CenterScreen,
            // Windows Forms places the form itself.
            this.StartPosition = (parent != null) ? FormStartPosition.Manual : FormStartPosition.CenterScreen;

            if (parent != null)
            {
                // Centers on the parent. A parent at (100,100) sized 800x600 and a dialog of
                // 400x150 give (100+200, 100+225) = (300,325). A dialog larger than the parent
                // gets a location above and to the left of the parent's corner.
                this.Location = new System.Drawing.Point(
                    parent.Location.X + ((parent.Width - this.Width) / 2),
                    parent.Location.Y + ((parent.Height - this.Height) / 2));
            }
        }


        /// <summary>
        /// This constructor should not be used by client code and is only used
        /// by the internal factory to create the RALVAZAProgressDialog.
        /// </summary>
        /// <param name="parentForm"></param>
        /// <param name="skinAssemblies"></param>
        /// <param name="culture"></param>
        internal RALVAZAProgressDialog(Form parentForm, IEnumerable<Assembly> skinAssemblies, System.Globalization.CultureInfo culture)
            : this(culture)
        {
            // Factory path: positioning, a look-and-feel component, skin registration and drag
            // handling are set up only here.
            this.SetFormPosition(parentForm);
            // Kept so that AdaptToSkin can push the active skin name onto it.
            this.ralvazaDefaultLookAndFeel1 = new RALVAZADefaultLookAndFeel();

            // Each assembly is registered with the process-wide SkinManager.Default, so the
            // registration outlives this dialog. A null sequence is skipped.
            if (skinAssemblies != null)
                foreach (Assembly s in skinAssemblies)
                    SkinManager.Default.RegisterAssembly(s);

            // Enables a skinned frame for this form, and through EnableFormSkins for forms across
            // the application.
            this.AllowFormSkin = true;
            DevExpress.Skins.SkinManager.EnableFormSkins();

            // The form, the caption, the status label and both bars share one set of drag
            // handlers, so the window can be dragged by pressing on any of them. The abort button
            // is not wired, so a click on it does not start a drag.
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

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the dialog's abort button is clicked.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public event EventHandler Abort;

        #endregion


        #region -- Not supported events Section --

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Disposed
        {
            // Subscribing or unsubscribing through a reference of this class's type throws a plain
            // Exception. Because the event is hidden with new, code that holds the dialog as a
            // Form still reaches the base event.
            add { throw new Exception("The RALVAZAProgressDialog does not support the Disposed Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the Disposed Event."); }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler GotFocus
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the GotFocus Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the GotFocus Event."); }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyDown
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the KeyDown Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the KeyDown Event."); }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Resize
        {
            // Resize, ResizeBegin and ResizeEnd are rejected the same way. The form's size is set
            // by OnShown, and the designer gives it a FixedDialog border.
            add { throw new Exception("The RALVAZAProgressDialog does not support the Resize Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the Resize Event."); }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event FormClosedEventHandler FormClosed
        {
            // FormClosed and FormClosing are rejected too; Close and Stop do not use either event.
            add { throw new Exception("The RALVAZAProgressDialog does not support the FormClosed Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the FormClosed Event."); }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event FormClosingEventHandler FormClosing
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the FormClosing Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the FormClosing Event."); }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event System.ComponentModel.CancelEventHandler HelpButtonClicked
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the HelpButtonClicked Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the HelpButtonClicked Event."); }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Load
        {
            // Load and Shown are rejected as well. The class runs its own load and shown logic by
            // overriding OnLoad and OnShown, which does not depend on these events.
            add { throw new Exception("The RALVAZAProgressDialog does not support the Load Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the Load Event."); }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ResizeBegin
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the ResizeBegin Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the ResizeBegin Event."); }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ResizeEnd
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the ResizeEnd Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the ResizeEnd Event."); }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Shown
        {
            add { throw new Exception("The RALVAZAProgressDialog does not support the Shown Event."); }
            remove { throw new Exception("The RALVAZAProgressDialog does not support the Shown Event."); }
        }

        #endregion

        #region -- Not supported Methods Section --

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new Graphics CreateGraphics()
        {
            // Each method in this section only forwards to the base member. The new modifier hides
            // it from code completion but does not change its behavior, and a call through a Form
            // reference goes straight to the base.
            return base.CreateGraphics();
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool Focus()
        {
            return base.Focus();
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new Point PointToClient(Point p)
        {
            return base.PointToClient(p);
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new Point PointToScreen(Point p)
        {
            return base.PointToScreen(p);
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new void Refresh()
        {
            // Repaints through the base method; none of the progress setters call it.
            base.Refresh();
        }

        #endregion

        #region -- Public Methods Section --

        /// <summary>
        /// Closes the Progress Dialog.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public new void Close()
        {
            // A call from another thread is re-entered synchronously on the form's thread.
            // InvokeRequired is false while no handle exists, so an early call from any thread
            // falls through to the Created check.
            if (this.InvokeRequired)
            {
                this.Invoke(new CloseDelegate(this.Close));
            }
            else
            {
                // Created is false before the window handle exists, so closing a dialog that was
                // never shown, for example because the delay had not elapsed, does nothing.
                if (Created) base.Close();
            }
        }

        /// <summary>
        /// Shows the Progress Dialog.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new void Show()
        {
            // Checked before marshalling, so a dialog created for a hidden parent never appears
            // through Show, including the delayed Show from the timer.
            if (!this.ownerVisible)
                return;

            // Invoke blocks the calling thread until Show has run on the form's thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new ShowDelegate(this.Show));
                return;
            }
            // A Stop that ran before this point leaves the dialog hidden.
            if (!this.stopped)
            {
                // The minimum-display window starts before the form becomes visible, so it covers
                // the whole time the dialog is on screen.
                this.StartMinDisplayTimer();
                base.Show();
                // Activates the newly shown modeless dialog.
                this.Activate();
            }
        }

        /// <summary>
        /// Displays an modal dialog box with the specified owner.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public new DialogResult ShowDialog()
        {
            // Invoke returns the delegate's result boxed as object, hence the cast back to
            // DialogResult.
            if (this.InvokeRequired)
                return (DialogResult)this.Invoke(new ShowDialogDelegate(this.ShowDialog));

            // Unlike Show, this does not look at ownerVisible, so a dialog for a hidden parent can
            // still be opened modally.
            if (!this.stopped)
            {
                this.StartMinDisplayTimer();
                // Blocks the calling thread until the dialog closes. A worker thread then ends it
                // through Stop or Close, which marshal onto this thread while the modal loop runs.
                return base.ShowDialog();
            }
            // Tells the caller that the dialog was stopped before it could open.
            return DialogResult.Abort;
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new bool ValidateChildren()
        {
            return base.ValidateChildren();
        }

        /// <summary>
        /// Increments the progress bar by the step amount.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public new void PerformStep()
        {
            // Marshalled like the setters; the bar's Step is set to 1 in InitializeComponent.
            if (this.InvokeRequired)
            {
                this.Invoke(new PerformStepDelegate(this.PerformStep));
            }
            else
            {
                this.ralvazaProgressBar.PerformStep();
            }
        }

        #endregion

        #region -- Internal Methods --

        /// <summary>
        /// Called by Show and ShowDialog just before displaying. It clears canBeClosed so that a
        /// Stop arriving before minDisplay has passed waits. With minDisplay 0 nothing changes, and
        /// Stop closes at once.
        /// </summary>
        private void StartMinDisplayTimer()
        {
            if (this.minDisplay > 0)
            {
                this.canBeClosed = false;
                // Interval is reassigned here because MinDisplayTime may have changed since
                // construction.
                this.minDisplayTimer.Interval = this.minDisplay;
                this.minDisplayTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Starts the Progress Dialog.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public void Start()
        {
            // With Delay 0 the timer is skipped and Show runs at once. With the default 500, work
            // that calls Stop within half a second never shows the window, because Stop disables
            // the timer and removes its handler first.
            if (this.delay > 0)
            {
                this.delayTimer.Interval = this.delay;
                this.delayTimer.Enabled = true;
            }
            else
            {
                this.Show();
            }
        }

        /// <summary>
        /// Stops the Progress Dialog.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public void Stop()
        {
            // Any exception from the steps below is caught and discarded, so Stop does not pass
            // exceptions to its caller.
            try
            {
                // The delay timer is disabled and its handler removed first, so a pending delayed
                // Show cannot open the window after Stop.
                this.delayTimer.Enabled = false;
                this.delayTimer.Tick -= this.delayTimer_Tick;

                // Set before the wait so that a Show or ShowDialog reaching the form's thread
                // while Stop waits sees the flag and stays hidden.
                this.stopped = true;
                if (this.canBeClosed)
                {
                    // Outside the minimum window, the timer is simply turned off.
                    this.minDisplayTimer.Enabled = false;
                    this.minDisplayTimer.Tick -= new EventHandler(this.minDisplayTimer_Tick);
                }
                else
                {
                    // Inside the minimum window, the loop sleeps 100 ms at a time and pumps
                    // messages with DoEvents until the tick handler has disabled the timer.
                    // Example: with minDisplay 500 and Stop called 180 ms after showing, the timer
                    // is due 320 ms later, so the loop runs four times before it exits.
                    while (this.minDisplayTimer.Enabled)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }
                // Close marshals to the form's thread itself, so Stop can be called from a worker
                // thread.
                this.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Allows to display a message box from an external thread.
        /// </summary>
        /// <param name="message">The message to display in the dialog.</param>
        /// <param name="caption">The caption of the dialog.</param>
        /// <param name="buttons">The message dialog buttons to display.</param>
        /// <param name="icon">The message dialog icon to display.</param>
        /// <returns>The selected button.</returns>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Passes Guid.Empty as the message id.
            return this.ShowMessage(message, Guid.Empty, caption, buttons, icon);
        }

        /// <summary>
        /// Allows to display a message box with a 'Do not show this again' checkbox from an external thread.
        /// </summary>
        /// <param name="message">The message to display in the dialog.</param>
        /// <param name="messageId">Unique Identifier for this message.</param>
        /// <param name="caption">The caption of the dialog.</param>
        /// <param name="buttons">The message dialog buttons to display.</param>
        /// <param name="icon">The message dialog icon to display.</param>
        /// <returns>The selected button.</returns>
        public DialogResult ShowMessage(string message, Guid messageId, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The arguments travel through Invoke's object array, so they must match the parameter
            // order of ShowMessageDelegate.
            if (this.InvokeRequired)
                return (DialogResult)this.Invoke(new ShowMessageDelegate(this.ShowMessageInternal), message, messageId, caption, buttons, icon);
            return this.ShowMessageInternal(message, messageId, caption, buttons, icon);
        }

        /// <summary>
        /// Runs on the form's thread; any exception from setting the label text is discarded.
        /// </summary>
        private void ChangeStatusText(string text)
        {
            try
            {
                this.ralvazaLabelStatusText.Text = text;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only changes Enabled; whether the button is shown at all is decided by Abortable in
        /// OnLoad.
        /// </summary>
        private void EnableAbortButton(bool value)
        {
            this.ralvazaButtonCancel.Enabled = value;
        }

        /// <summary>
        /// Sets the bar value as given, with no clamping against Maximum here.
        /// </summary>
        private void SetStepValue(int value)
        {
            this.ralvazaProgressBar.EditValue = value;
        }

        /// <summary>
        /// Negative values become 0. A positive maximum shows the determinate bar and hides the
        /// marquee, while 0 swaps them. For example, Maximum = -5 ends at 0, and the window shows
        /// the marquee.
        /// </summary>
        private void SetMaximum(int value)
        {
            this.ralvazaProgressBar.Properties.Maximum = value > 0 ? value : 0;

            if (this.ralvazaProgressBar.Properties.Maximum > 0)
            {
                this.layoutControlItemProgressBar.Visibility = LayoutVisibility.Always;
                this.layoutControlItemMarqueBar.Visibility = LayoutVisibility.Never;
            }
            else
            {
                this.layoutControlItemMarqueBar.Visibility = LayoutVisibility.Always;
                this.layoutControlItemProgressBar.Visibility = LayoutVisibility.Never;
            }
        }


        /// <summary>
        /// Makes the dialog visible first, even if the delay has not elapsed, so that the message
        /// box has a shown owner. This sets Visible directly, so it neither starts the
        /// minimum-display timer nor looks at stopped.
        /// </summary>
        private DialogResult ShowMessageInternal(string message, Guid messageId, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (!this.Visible)
                this.Visible = true;

            // An empty caption is replaced by a single space, and a null caption throws at
            // caption.Length. The dialog is passed as owner, along with Button1 as the default
            // button and the message id.
            return IPEMessageBox.Show(this, message, (caption.Length > 0) ? caption : " ", buttons, icon, MessageBoxDefaultButton.Button1, messageId);
        }
        #endregion

        #region -- Delegate implementation Section --

        /// <summary>
        /// One delegate per marshalled operation; each matches the signature of the method it wraps
        /// so that Control.Invoke can call it on the form's thread.
        /// </summary>
        private delegate void CloseDelegate();
        private delegate void ShowDelegate();
        private delegate DialogResult ShowDialogDelegate();
        private delegate void SetStepValueDelegate(int value);
        private delegate void SetMaximumDelegate(int value);
        private delegate void PerformStepDelegate();
        private delegate void EnableAbortButtonDelegate(bool value);
        private delegate void StatusTextChangedDelegate(string text);
        private delegate DialogResult ShowMessageDelegate(string message, Guid messageId, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
        private delegate void SetCaptionDelegate(string value);
        #endregion

        #region -- Properties Section --

        /// <summary>
        /// Supported for accessibility.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new AccessibleObject AccessibilityObject
        {
            get { return base.AccessibilityObject; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override AnchorStyles Anchor
        {
            get
            {
                return base.Anchor;
            }
            set
            {
                base.Anchor = value;
            }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int Bottom
        {
            get { return base.Bottom; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Rectangle Bounds
        {
            get { return base.Bounds; }
            set { base.Bounds = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override bool Focused
        {
            get { return base.Focused; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override DockStyle Dock
        {
            get
            {
                return base.Dock;
            }
            set
            {
                base.Dock = value;
            }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int Height
        {
            get { return base.Height; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool InvokeRequired
        {
            // Every marshalling branch in this class reads this pass-through. It is false on any
            // thread while the form has no handle, so calls made before that run directly on the
            // calling thread.
            get { return base.InvokeRequired; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int Left
        {
            get { return base.Left; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new System.Drawing.Point Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                // SetFormPosition and the drag handlers set the position through this
                // pass-through.
                base.Location = value;
            }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Padding Margin
        {
            get { return base.Margin; }
            set { base.Margin = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Size MaximumSize
        {
            get
            {
                return base.MaximumSize;
            }
            set
            {
                base.MaximumSize = value;
            }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Size MinimumSize
        {
            get
            {
                return base.MinimumSize;
            }

            set
            {
                base.MinimumSize = value;
            }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Control Parent
        {
            get { return base.Parent; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int Right
        {
            get { return base.Right; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Size Size
        {
            get { return base.Size; }
            set { base.Size = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int TabIndex
        {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool TabStop
        {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int Top
        {
            get { return base.Top; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool Visible
        {
            get { return base.Visible; }
            // ShowMessageInternal sets this directly, which shows the form without going through
            // Show.
            set { base.Visible = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int Width
        {
            get { return base.Width; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new IButtonControl AcceptButton
        {
            get { return base.AcceptButton; }
            set { base.AcceptButton = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new IButtonControl CancelButton
        {
            get { return base.CancelButton; }
            set { base.CancelButton = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool ControlBox
        {
            get { return base.ControlBox; }
            set { base.ControlBox = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new FormBorderStyle FormBorderStyle
        {
            get { return base.FormBorderStyle; }
            set { base.FormBorderStyle = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Icon Icon
        {
            get { return base.Icon; }
            set { base.Icon = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(true)]
        [ExcludeFromCodeCoverage]
        public new bool MaximizeBox
        {
            get { return base.MaximizeBox; }
            set { base.MaximizeBox = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(true)]
        public new bool MinimizeBox
        {
            get { return base.MinimizeBox; }
            set { base.MinimizeBox = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new double Opacity
        {
            get { return base.Opacity; }
            // OnLoad sets 0 and OnShown sets 1 through this property, which keeps the form
            // invisible while it is being resized.
            set { base.Opacity = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool ShowInTaskbar
        {
            get { return base.ShowInTaskbar; }
            set { base.ShowInTaskbar = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DefaultValue(FormStartPosition.CenterScreen)]
        [ExcludeFromCodeCoverage]
        public new FormStartPosition StartPosition
        {
            get { return base.StartPosition; }
            // SetFormPosition picks Manual or CenterScreen through this setter; the DefaultValue
            // attribute only affects designers and serialization.
            set { base.StartPosition = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool TopMost
        {
            get { return base.TopMost; }
            set { base.TopMost = value; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override bool AllowFormSkin
        {
            get
            {
                return base.AllowFormSkin;
            }
            set
            {
                // The internal constructor sets this to true, together with the call to
                // SkinManager.EnableFormSkins.
                base.AllowFormSkin = value;
            }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new AppearanceObject Appearance
        {
            // OnLoad reads the font size from here to scale the caption width.
            get { return base.Appearance; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel
        {
            get { return base.LookAndFeel; }
        }

        /// <summary>
        /// No Supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new CALVETIX.Visual.Types.ToolTipDelay ToolTipDelay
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

        /// <summary>
        /// Gets or sets the control's maximum value.
        /// </summary>
        /// <remarks>Take care about Delay and MinDisplayTimer when this value is set programmatically as the value wouldn't be updated after the dialog has been stopped.</remarks>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(100)]
        [Description("Gets or sets the control's maximum value.")]
        [Category("Properties")]
        public int Maximum
        {
            // Read directly from the bar, without marshalling.
            get { return this.ralvazaProgressBar.Properties.Maximum; }
            set
            {
                // Marshalled to SetMaximum, which also chooses between the determinate bar and the
                // marquee.
                if (this.InvokeRequired)
                    this.Invoke(new SetMaximumDelegate(this.SetMaximum), value);
                else
                    this.SetMaximum(value);
            }
        }

        /// <summary>
        /// Gets or sets the actual progress value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(0)]
        [Description("Gets or sets the actual progress value.")]
        [Category("Properties")]
        public int StepValue
        {
            // Unboxes EditValue, so it throws unless the bar currently holds a boxed int.
            get { return (int)this.ralvazaProgressBar.EditValue; }
            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetStepValueDelegate(this.SetStepValue), value);
                }
                else
                {
                    this.SetStepValue(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value specifying whether the progress dialog shows an abort button.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Gets or sets a value specifying whether the progress dialog shows an abort button.")]
        public bool Abortable { get; set; }

        /// <summary>
        /// Gets or sets a value specifying whether the abort button is enabled.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Gets or sets a value specifying whether the abort button is enabled.")]
        public bool AbortButtonEnabled
        {
            // Reports false whenever Abortable is false, whatever the button's own state; the
            // setter changes only the button.
            get { return Abortable && this.ralvazaButtonCancel.Enabled; }
            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableAbortButtonDelegate(this.EnableAbortButton), value);
                }
                else
                {
                    this.EnableAbortButton(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the dialogs's caption text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("Gets or sets the dialogs's caption text.")]
        [Category("Properties")]
        public string Caption
        {
            get { return this.ralvazaLabelCaption.Text; }
            set
            {
                // Marshalled to SetCaption like the other text setters.
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetCaptionDelegate(this.SetCaption), value);
                }
                else
                {
                    this.SetCaption(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the time in ms before the dialog shows up.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(500)]
        [Category("Properties")]
        [Description("Gets or sets the time in ms before the dialog shows up.")]
        public int Delay
        {
            get { return this.delay; }
            // Negative values become 0, which makes Start show at once; the value is read when
            // Start runs.
            set { this.delay = (value > 0) ? value : 0; }
        }

        /// <summary>
        /// Gets or sets the minimum time in ms the dialog will be shown if ever.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(500)]
        [Category("Properties")]
        [Description("Gets or sets the minimum time in ms the dialog will be shown if ever.")]
        public int MinDisplayTime
        {
            get { return this.minDisplay; }
            // Negative values become 0, so Stop can close right after showing.
            set { this.minDisplay = (value > 0) ? value : 0; }
        }

        /// <summary>
        /// Gets or sets the dialogs's progress status text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("Gets or sets the dialogs's progress status text.")]
        [Category("Properties")]
        public string StatusText
        {
            get { return this.ralvazaLabelStatusText.Text; }
            set
            {
                // Marshalled to ChangeStatusText, which discards errors from the label.
                if (this.InvokeRequired)
                {
                    this.Invoke(new StatusTextChangedDelegate(this.ChangeStatusText), value);
                }
                else
                {
                    this.ChangeStatusText(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of status text lines that can be displayed in the dialog.
        /// </summary>
        /// <remarks>Set to 0 to disable status text.</remarks>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(1)]
        [Description("Gets or sets the number of status text lines that can be displayed in the dialog.")]
        [Category("Properties")]
        public int StatusTextLinesCount
        {
            get { return this.statusTextLinesCount; }
            // Only OnLoad reads this, so a change after the form has loaded does not resize the
            // label.
            set { this.statusTextLinesCount = value > 0 ? value : 0; }
        }

        public override void AdaptToSkin(Skin currentSkin)
        {
            // Only the factory-built dialog owns a look-and-feel component; for the others, only
            // the base handles the skin.
            if (this.ralvazaDefaultLookAndFeel1 != null)
                this.ralvazaDefaultLookAndFeel1.LookAndFeel.SkinName = currentSkin.Name;
            base.AdaptToSkin(currentSkin);
        }

        #endregion

        #region -- Event Methods Section --
        /// <summary>
        /// Called when the Form loaded.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The base runs first; the sizing below works on the controls as InitializeComponent
            // and the resources left them.
            base.OnLoad(e);

            // The size from GetMinScreenSize caps the width here and the height in OnShown.
            Size minScreenSize = this.GetMinScreenSize();

            this.minScreenHeight = minScreenSize.Height;

            // Non-client width is the frame (form width minus client width) plus padding and
            // margin, and 20 more pixels are kept free. Example: screen width 1024, a frame of 16
            // and no padding or margin give maxWidth 1024 - 16 - 20 = 988.
            int nonClientWidth = this.Size.Width - this.ClientSize.Width
                + this.Padding.Size.Width
                + this.Margin.Size.Width;

            int maxWidth = minScreenSize.Width - nonClientWidth - 20;

            //preventing sizing and skinning of the progress dialog
            this.ralvazaButtonCancel.MinimumSize = this.ralvazaButtonCancel.Size;
            // Setting minimum and maximum to the current size keeps the button from being
            // stretched by the layout or by a skin.
            this.ralvazaButtonCancel.MaximumSize = this.ralvazaButtonCancel.Size;
            // Both bars get the button's height. Width 0 leaves their width unconstrained so the
            // layout can stretch them.
            this.marqueeProgressBar.MinimumSize = new Size(0, this.ralvazaButtonCancel.Size.Height);
            this.marqueeProgressBar.MaximumSize = new Size(0, this.ralvazaButtonCancel.Size.Height);
            this.ralvazaProgressBar.MinimumSize = new Size(0, this.ralvazaButtonCancel.Size.Height);
            this.ralvazaProgressBar.MaximumSize = new Size(0, this.ralvazaButtonCancel.Size.Height);


            // Ratio of the form font size to 8.25; a 9.75-point form font gives about 1.18.
            float sizeFactor = this.Appearance.Font.Size / 8.25f;

            // The caption's designer width is scaled by that ratio, rounded up and capped at
            // maxWidth. For example, 300 * 1.18 = 354.5 becomes 355, and 900 * 1.18 = 1063.6
            // becomes 1064, capped to 988.
            int width = Math.Min((int)Math.Ceiling(this.ralvazaLabelCaption.Size.Width * sizeFactor), maxWidth);
            this.ralvazaLabelCaption.MinimumSize = new Size(width, this.ralvazaLabelCaption.Height);
            // The status label gets the same minimum width as the caption.
            this.ralvazaLabelStatusText.MinimumSize = new Size(width, this.ralvazaLabelStatusText.Height);

            //determining abort button visibility
            this.layoutControlItemAbort.Visibility = this.Abortable ? LayoutVisibility.Always : LayoutVisibility.Never;
            // The spacers around the button are hidden with it, so a non-abortable dialog keeps no
            // empty row below the bar.
            this.emptySpaceItem1.Visibility = this.Abortable ? LayoutVisibility.Always : LayoutVisibility.Never;
            this.emptySpaceItem2.Visibility = this.Abortable ? LayoutVisibility.Always : LayoutVisibility.Never;
            this.emptySpaceItem3.Visibility = this.Abortable ? LayoutVisibility.Always : LayoutVisibility.Never;

            // Re-applied so that the choice of bar matches the current Maximum, even when the
            // property was never set.
            this.SetMaximum(this.ralvazaProgressBar.Properties.Maximum);

            // Height is measured from sample text: MMMMM, plus one MM line for each extra line, so
            // 3 lines measure "MMMMM\r\nMM\r\nMM". The measured height plus the label's vertical
            // padding becomes both the minimum and the maximum height.
            if (this.StatusTextLinesCount > 0)
            {
                string atext = "MMMMM";
                for (int i = 1; i < this.StatusTextLinesCount; i++)
                    atext += "\r\nMM";

                int statusTextHeight = TextRenderer.MeasureText(atext, this.ralvazaLabelStatusText.Font).Height + this.ralvazaLabelStatusText.Padding.Size.Height;

                this.ralvazaLabelStatusText.MinimumSize = new Size(0, statusTextHeight);
                this.ralvazaLabelStatusText.MaximumSize = new Size(0, statusTextHeight);
            }
            // A count of 0 hides the status row altogether.
            this.layoutControlItemStatusText.Visibility = this.StatusTextLinesCount > 0 ? LayoutVisibility.Always : LayoutVisibility.Never;

            // The status label uses the default auto-size mode, while auto-sizing is turned off
            // for the caption, so the caption keeps the size set above.
            this.ralvazaLabelStatusText.AutoSizeMode = LabelAutoSizeMode.Default;
            this.ralvazaLabelCaption.AutoSizeMode = LabelAutoSizeMode.None;

            // The form stays fully transparent until OnShown has given it its final size.
            this.Opacity = 0;
        }

        /// <summary>
        /// Called when the Form had been show.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Client size follows the layout's preferred size plus the form padding.
            int clientWidth = this.ralvazaLayout1.PreferredSize.Width + this.Padding.Size.Width;
            int clientHeight = this.ralvazaLayout1.PreferredSize.Height + this.Padding.Size.Height;

            // Non-client height is the title bar and borders plus padding and margin.
            int nonClientHeight = this.Size.Height - this.ClientSize.Height
                + this.Padding.Size.Height
                + this.Margin.Size.Height;

            // Caps the height to the screen: screen height 768, non-client height 40 and preferred
            // height 900 give min(768 - 40 - 20, 900) = 708.
            clientHeight = Math.Min(this.minScreenHeight - nonClientHeight - 20, clientHeight);

            this.ClientSize = new Size(clientWidth, clientHeight);

            //recalculate minimum size
            this.ralvazaLabelStatusText.MinimumSize = new Size(this.ralvazaLayout1.PreferredSize.Width - this.ralvazaLabelStatusText.Margin.Horizontal, this.ralvazaLabelStatusText.MinimumSize.Height);

            // Sets the left spacer to half the free width so the button sits centered: a layout
            // width of 388 and a button item width of 82 give (388 - 82) / 2 = 153.
            if (this.Abortable)
                this.emptySpaceItem2.Size = new Size((this.ralvazaLayout1.Size.Width - this.layoutControlItemAbort.Width) / 2, this.emptySpaceItem2.Size.Height);

            // The form is made opaque only after resizing, so the size change is not seen on
            // screen.
            this.Opacity = 1;
        }
        #endregion

        #region -- Dragging of the Dialog --


        /// <summary>
        /// Only a left press starts a drag. Cursor.Position is in screen coordinates, so the offset
        /// is the same whichever child raised the event.
        /// </summary>
        private void RALVAZAProgressDialog_MouseDown(object sender, MouseEventArgs e)
        {
            this.down = (e.Button == MouseButtons.Left);
            this.oldPos = System.Windows.Forms.Cursor.Position;
            this.oldLocation = this.Location;

        }

        private void RALVAZAProgressDialog_MouseMove(object sender, MouseEventArgs e)
        {
            // Example: pressed at (500,300) with the form at (400,250); the cursor at (520,310)
            // moves the form to (420,260).
            if (this.down)
                this.Location = new System.Drawing.Point(this.oldLocation.X + (System.Windows.Forms.Cursor.Position.X - this.oldPos.X), this.oldLocation.Y + (System.Windows.Forms.Cursor.Position.Y - this.oldPos.Y));
        }

        private void RALVAZAProgressDialog_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button ends the drag.
            this.down = false;
        }

        #endregion

        /// <summary>
        /// Raises Abort only when there is a subscriber, then disables the button through
        /// AbortButtonEnabled so that it cannot be clicked again. With no subscriber, the click
        /// changes nothing.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (this.Abort != null)
            {
                // Handlers run synchronously on the form's thread before the button is disabled.
                this.Abort(this, new EventArgs());
                this.AbortButtonEnabled = false;
            }
        }

        /// <summary>
        /// Unsubscribes itself before showing, so the delay path shows the dialog at most once.
        /// </summary>
        private void delayTimer_Tick(object sender, EventArgs e)
        {
            this.delayTimer.Enabled = false;
            this.delayTimer.Tick -= this.delayTimer_Tick;
            this.Show();
        }

        private void minDisplayTimer_Tick(object sender, EventArgs e)
        {
            // Marks the minimum time as elapsed; Stop's wait loop ends once it sees that the timer
            // has been disabled here.
            this.canBeClosed = true;
            this.minDisplayTimer.Enabled = false;
            this.minDisplayTimer.Tick -= this.minDisplayTimer_Tick;
        }

        /// <summary>
        /// Runs on the form's thread through the Caption setter.
        /// </summary>
        private void SetCaption(string value)
        {
            this.ralvazaLabelCaption.Text = value;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container if there is one, then lets the base form dispose its
            // controls.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RALVAZAProgressDialog));
            this.ralvazaLabelCaption = new CALVETIX.Visual.Controls.IPELabel();
            this.ralvazaLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ralvazaButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
            this.ralvazaProgressBar = new CALVETIX.Visual.Controls.RALVAZAProgressBar();
            this.marqueeProgressBar = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.ralvazaLabelStatusText = new CALVETIX.Visual.Controls.IPELabel();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemStatusText = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAbort = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemMarqueBar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemProgressBar = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ralvazaLayout1)).BeginInit();
            this.ralvazaLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemStatusText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAbort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMarqueBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemProgressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ralvazaLabelCaption
            // 
            this.ralvazaLabelCaption.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("ralvazaLabelCaption.Appearance.Font")));
            this.ralvazaLabelCaption.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ralvazaLabelCaption.Appearance.Options.UseFont = true;
            this.ralvazaLabelCaption.Appearance.Options.UseImageAlign = true;
            this.ralvazaLabelCaption.Appearance.Options.UseTextOptions = true;
            this.ralvazaLabelCaption.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ralvazaLabelCaption.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.ralvazaLabelCaption.Bold = true;
            resources.ApplyResources(this.ralvazaLabelCaption, "ralvazaLabelCaption");
            this.ralvazaLabelCaption.Name = "ralvazaLabelCaption";
            this.ralvazaLabelCaption.StyleController = this.ralvazaLayout1;
            // 
            // ralvazaLayout1
            // 
            this.ralvazaLayout1.Controls.Add(this.ralvazaLabelCaption);
            this.ralvazaLayout1.Controls.Add(this.ralvazaButtonCancel);
            this.ralvazaLayout1.Controls.Add(this.ralvazaProgressBar);
            this.ralvazaLayout1.Controls.Add(this.marqueeProgressBar);
            this.ralvazaLayout1.Controls.Add(this.ralvazaLabelStatusText);
            resources.ApplyResources(this.ralvazaLayout1, "ralvazaLayout1");
            this.ralvazaLayout1.Name = "ralvazaLayout1";
            this.ralvazaLayout1.Root = this.layoutControlGroup1;
            // 
            // ralvazaButtonCancel
            // 
            resources.ApplyResources(this.ralvazaButtonCancel, "ralvazaButtonCancel");
            this.ralvazaButtonCancel.Name = "ralvazaButtonCancel";
            this.ralvazaButtonCancel.StyleController = this.ralvazaLayout1;
            this.ralvazaButtonCancel.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // ralvazaProgressBar
            // 
            resources.ApplyResources(this.ralvazaProgressBar, "ralvazaProgressBar");
            this.ralvazaProgressBar.Name = "ralvazaProgressBar";
            this.ralvazaProgressBar.Step = 1;
            this.ralvazaProgressBar.StyleController = this.ralvazaLayout1;
            // 
            // marqueeProgressBar
            // 
            resources.ApplyResources(this.marqueeProgressBar, "marqueeProgressBar");
            this.marqueeProgressBar.Name = "marqueeProgressBar";
            this.marqueeProgressBar.StyleController = this.ralvazaLayout1;
            // 
            // ralvazaLabelStatusText
            // 
            this.ralvazaLabelStatusText.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ralvazaLabelStatusText.Appearance.Options.UseImageAlign = true;
            this.ralvazaLabelStatusText.Appearance.Options.UseTextOptions = true;
            this.ralvazaLabelStatusText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ralvazaLabelStatusText.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.ralvazaLabelStatusText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.ralvazaLabelStatusText, "ralvazaLabelStatusText");
            this.ralvazaLabelStatusText.Name = "ralvazaLabelStatusText";
            this.ralvazaLabelStatusText.StyleController = this.ralvazaLayout1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItemStatusText,
            this.layoutControlItemAbort,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.layoutControlItemMarqueBar,
            this.layoutControlItemProgressBar});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(388, 110);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ralvazaLabelCaption;
            this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(388, 24);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItemStatusText
            // 
            this.layoutControlItemStatusText.Control = this.ralvazaLabelStatusText;
            this.layoutControlItemStatusText.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.layoutControlItemStatusText.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemStatusText.Name = "layoutControlItemStatusText";
            this.layoutControlItemStatusText.Size = new System.Drawing.Size(388, 30);
            this.layoutControlItemStatusText.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 6);
            this.layoutControlItemStatusText.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemStatusText.TextVisible = false;
            // 
            // layoutControlItemAbort
            // 
            this.layoutControlItemAbort.Control = this.ralvazaButtonCancel;
            this.layoutControlItemAbort.Location = new System.Drawing.Point(153, 84);
            this.layoutControlItemAbort.Name = "layoutControlItemAbort";
            this.layoutControlItemAbort.Size = new System.Drawing.Size(82, 26);
            this.layoutControlItemAbort.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemAbort.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(235, 84);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(153, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 84);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(153, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 74);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(388, 10);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemMarqueBar
            // 
            this.layoutControlItemMarqueBar.Control = this.marqueeProgressBar;
            this.layoutControlItemMarqueBar.Location = new System.Drawing.Point(0, 54);
            this.layoutControlItemMarqueBar.Name = "layoutControlItemMarqueBar";
            this.layoutControlItemMarqueBar.Size = new System.Drawing.Size(193, 20);
            this.layoutControlItemMarqueBar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemMarqueBar.TextVisible = false;
            // 
            // layoutControlItemProgressBar
            // 
            this.layoutControlItemProgressBar.Control = this.ralvazaProgressBar;
            this.layoutControlItemProgressBar.Location = new System.Drawing.Point(193, 54);
            this.layoutControlItemProgressBar.Name = "layoutControlItemProgressBar";
            this.layoutControlItemProgressBar.Size = new System.Drawing.Size(195, 20);
            this.layoutControlItemProgressBar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemProgressBar.TextVisible = false;
            // 
            // RALVAZAProgressDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.ralvazaLayout1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RALVAZAProgressDialog";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.ralvazaLayout1)).EndInit();
            this.ralvazaLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemStatusText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAbort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMarqueBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemProgressBar)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
