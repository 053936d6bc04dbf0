/*
 * Tests RALVAZAProgressDialog and the single shared IPEThreadedProgressDialog. In the direct tests
 * a Task.Run worker calls PerformStep and Stop while the test thread pumps messages through
 * RunUntil, so the dialog stays responsive. The threaded test instead steps from the test thread
 * while the dialog runs on its own thread. AcquireInstance gives out one instance until
 * ReleaseInstance is called. The abort test posts a click to the dialog and waits for the worker
 * to see the Abort event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;
using Xunit;

namespace CALVETIX.Tests.VisualControls
{
    [Collection("WinForms")]
    public class ProgressDialogTests
    {
        /// <summary>Pumps messages until the task has finished (at most 20 s).</summary>
        private static void RunUntil(Task task)
        {
            // The 20000 ms limit keeps a stuck task from hanging the run.
            var limit = System.Diagnostics.Stopwatch.StartNew();
            while (!task.IsCompleted && limit.ElapsedMilliseconds < 20000)
            {
                // Pumping messages here lets the UI thread carry out what the worker thread asks
                // of the dialog.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(task.IsCompleted, "the task did not end");
        }

        [Fact]
        public void ProgressDialogRunsTaskAndReportsProgressAndEnd()
        {
            // With Delay and MinDisplayTime at 0, Start shows the dialog at once and Stop can hide
            // it without waiting.
            using (var dialog = new RALVAZAProgressDialog(null) { Delay = 0, MinDisplayTime = 0, Caption = "Copying" })
            {
                dialog.Maximum = 5;
                dialog.Start();
                Assert.True(dialog.Visible);

                var seen = new List<int>();
                var task = Task.Run(() =>
                {
                    for (int i = 1; i <= 5; i++)
                    {
                        dialog.StatusText = "file " + i;
                        dialog.PerformStep();
                        // StepValue goes up by one per PerformStep, giving 1 to 5 for five steps.
                        seen.Add(dialog.StepValue);
                    }
                    dialog.Stop();
                });
                RunUntil(task);
                // An exception thrown on the worker would appear here rather than on the test
                // thread.
                Assert.Null(task.Exception);

                Assert.Equal(new[] { 1, 2, 3, 4, 5 }, seen);
                Assert.Equal("file 5", dialog.StatusText);
                Assert.Equal("Copying", dialog.Caption);
                Assert.False(dialog.Visible);
            }
        }

        [Fact]
        public void ProgressDialogMadeWithoutParentAppearsOnStart()
        {
            using (var dialog = new RALVAZAProgressDialog() { Delay = 0, MinDisplayTime = 0 })
            {
                dialog.Start();
                Assert.True(dialog.Visible);
                dialog.Stop();
            }
        }

        [Fact]
        public void ThreadedProgressDialogShowsProgressWhileCallerWorks()
        {
            // The second AcquireInstance must return null while this instance is held.
            IProgress progress = IPEThreadedProgressDialog.AcquireInstance();
            Assert.NotNull(progress);
            // Only one at a time.
            Assert.Null(IPEThreadedProgressDialog.AcquireInstance());
            try
            {
                progress.Caption = "Importing";
                progress.Delay = 0;
                progress.MinDisplayTime = 0;
                progress.Maximum = 4;
                progress.StatusText = "reading";
                // Both arguments are null here.
                progress.Start(null, null);

                var seen = new List<int>();
                for (int i = 0; i < 4; i++)
                {
                    // The caller's work, on its own thread; the dialog keeps its own.
                    Thread.Sleep(50);
                    // The steps come from the test thread, while the dialog keeps a thread of its
                    // own.
                    progress.PerformStep();
                    seen.Add(progress.StepValue);
                }
                progress.StatusText = "done";

                Assert.Equal(new[] { 1, 2, 3, 4 }, seen);
                Assert.Equal("done", progress.StatusText);
                Assert.Equal("Importing", progress.Caption);
                // Some open progress dialog is visible while the instance is held.
                Assert.Contains(Application.OpenForms.OfType<RALVAZAProgressDialog>(), f => f.Visible);
            }
            finally
            {
                // Released in finally, so a failed assertion doesn't block later tests from
                // acquiring the instance.
                progress.ReleaseInstance();
            }
            Assert.DoesNotContain(Application.OpenForms.OfType<RALVAZAProgressDialog>(), f => f.Visible);
            // After release, the instance can be acquired again.
            IProgress next = IPEThreadedProgressDialog.AcquireInstance();
            Assert.NotNull(next);
            next.ReleaseInstance();
        }

        [Fact]
        public void AbortButtonStopsTask()
        {
            using (var dialog = new RALVAZAProgressDialog(null) { Delay = 0, MinDisplayTime = 0 })
            {
                // The Abort handler sets this event, and the worker checks it before each step.
                var aborted = new ManualResetEventSlim();
                dialog.Abort += (s, e) => aborted.Set();
                dialog.Maximum = 100;
                dialog.Start();

                int steps = 0;
                var task = Task.Run(() =>
                {
                    // The loop ends on abort or after 100 steps, whichever comes first.
                    while (!aborted.IsSet && steps < 100)
                    {
                        dialog.PerformStep();
                        steps++;
                        // At step 3, BeginInvoke posts the click to the dialog's own thread
                        // instead of clicking from the worker. The first button in the dialog is
                        // the one pressed.
                        if (steps == 3)
                        {
                            // The user presses the abort button.
                            dialog.BeginInvoke(new MethodInvoker(() => Ui.All<IPEButton>(dialog).First().PerformClick()));
                        }
                        // The pause gives the UI thread time to handle the click before the 100
                        // steps run out.
                        Thread.Sleep(20);
                    }
                    dialog.Stop();
                });
                RunUntil(task);

                Assert.True(aborted.IsSet);
                // Fewer than 100 steps shows the abort took effect before the loop would have
                // ended by itself.
                Assert.True(steps < 100);
                // After the abort, the dialog reports its abort button as disabled.
                Assert.False(dialog.AbortButtonEnabled);
            }
        }
    }
}
