using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CALVETIX.Visual.Dialogs;
using DevExpress.Skins;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The progress dialog for work done on the calling (user interface) thread: the dialog, a
    /// <see cref="RALVAZAProgressDialog"/>, runs on a thread of its own with its own message loop,
    /// so it stays drawn and its abort button answers while the caller works. One dialog at a
    /// time: <see cref="AcquireInstance"/> gives null while another one is in use, until that one
    /// is released.
    /// </summary>
    public sealed class IPEThreadedProgressDialog : IProgress
    {
        private static readonly object Gate = new object();
        private static IPEThreadedProgressDialog current;

        // The settings are kept here until Start; afterwards they are passed on to the dialog.
        private int maximum = 100;
        private int stepValue;
        private bool abortButtonEnabled = true;
        private string caption = string.Empty;
        private int delay = 500;
        private int minDisplayTime = 500;
        private string statusText = string.Empty;
        private int statusTextLinesCount = 1;
        private Skin skin;

        private RALVAZAProgressDialog dialog;
        private Thread thread;
        // A window of the dialog's thread through which the caller reaches that thread; it stays
        // when the dialog window is closed.
        private Control invoker;
        private volatile bool released;

        private IPEThreadedProgressDialog()
        {
        }

        /// <summary>
        /// Gets the progress dialog, or null while another one is in use.
        /// </summary>
        public static IProgress AcquireInstance()
        {
            lock (Gate)
            {
                if (current != null)
                {
                    return null;
                }
                current = new IPEThreadedProgressDialog();
                return current;
            }
        }

        public int Maximum
        {
            get { return this.dialog != null ? this.dialog.Maximum : this.maximum; }
            set { this.maximum = value; if (this.dialog != null) this.dialog.Maximum = value; }
        }

        public int StepValue
        {
            get { return this.dialog != null ? this.dialog.StepValue : this.stepValue; }
            set { this.stepValue = value; if (this.dialog != null) this.dialog.StepValue = value; }
        }

        public bool AbortButtonEnabled
        {
            get { return this.dialog != null ? this.dialog.AbortButtonEnabled : this.abortButtonEnabled; }
            set { this.abortButtonEnabled = value; if (this.dialog != null) this.dialog.AbortButtonEnabled = value; }
        }

        public string Caption
        {
            get { return this.dialog != null ? this.dialog.Caption : this.caption; }
            set { this.caption = value; if (this.dialog != null) this.dialog.Caption = value; }
        }

        public int Delay
        {
            get { return this.delay; }
            set { this.delay = value; }
        }

        public int MinDisplayTime
        {
            get { return this.minDisplayTime; }
            set { this.minDisplayTime = value; }
        }

        public string StatusText
        {
            get { return this.dialog != null ? this.dialog.StatusText : this.statusText; }
            set { this.statusText = value; if (this.dialog != null) this.dialog.StatusText = value; }
        }

        public int StatusTextLinesCount
        {
            get { return this.statusTextLinesCount; }
            set { this.statusTextLinesCount = value; }
        }

        public void AdaptToSkin(Skin currentSkin)
        {
            this.skin = currentSkin;
        }

        public void PerformStep()
        {
            if (this.dialog != null)
            {
                this.dialog.PerformStep();
            }
            else
            {
                this.stepValue++;
            }
        }

        public void Start(Form parent, List<Assembly> skinAssemblies)
        {
            this.Start(parent, skinAssemblies, null);
        }

        public void Start(Form parent, List<Assembly> skinAssemblies, EventHandler abortHandler)
        {
            if (this.thread != null)
            {
                return;
            }
            var culture = Thread.CurrentThread.CurrentUICulture;
            var created = new ManualResetEventSlim();
            this.thread = new Thread(() =>
            {
                var progress = new RALVAZAProgressDialog(parent, skinAssemblies, culture)
                {
                    Abortable = abortHandler != null,
                    Delay = this.delay,
                    MinDisplayTime = this.minDisplayTime,
                    StatusTextLinesCount = this.statusTextLinesCount,
                };
                progress.Maximum = this.maximum;
                progress.StepValue = Math.Min(this.stepValue, Math.Max(this.maximum, 0));
                progress.Caption = this.caption;
                progress.StatusText = this.statusText;
                progress.AbortButtonEnabled = this.abortButtonEnabled;
                if (abortHandler != null)
                {
                    progress.Abort += abortHandler;
                }
                if (this.skin != null)
                {
                    progress.AdaptToSkin(this.skin);
                }
                // The window handles let the other thread call in before the dialog is shown.
                GC.KeepAlive(progress.Handle);
                var marshal = new Control();
                GC.KeepAlive(marshal.Handle);
                this.invoker = marshal;
                this.dialog = progress;
                created.Set();
                progress.Start();
                // The thread's message loop; it ends when the dialog is released.
                while (!this.released)
                {
                    Application.DoEvents();
                    Thread.Sleep(15);
                }
                progress.Dispose();
                marshal.Dispose();
            });
            this.thread.Name = "Progress dialog";
            this.thread.IsBackground = true;
            this.thread.SetApartmentState(ApartmentState.STA);
            this.thread.CurrentUICulture = culture;
            this.thread.Start();
            created.Wait();
        }

        /// <summary>
        /// Closes the dialog (after its minimum display time) and lets the next caller acquire one.
        /// </summary>
        public void ReleaseInstance()
        {
            if (this.dialog != null)
            {
                var progress = this.dialog;
                this.dialog = null;
                this.invoker.Invoke(new MethodInvoker(progress.Stop));
                this.released = true;
                this.thread.Join();
                this.thread = null;
            }
            lock (Gate)
            {
                if (current == this)
                {
                    current = null;
                }
            }
        }
    }
}
