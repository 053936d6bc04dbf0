/*
 * Drives the progress page of the bootstrapper UI: it subscribes to the engine's plan, cache,
 * execute, progress and MSI-message events and folds cache and execute percentages into one
 * bindable Progress value. It derives its enabled/visible flags from the root view model's State,
 * Canceled and IsPassiveUI, and re-raises them whenever the root changes. A 100 ms timer rebuilds
 * Message from displayMessage plus an elapsed-time percentage estimated from the current package's
 * expected install duration. Engine callbacks and the timer share fields under lock(this), and
 * every engine handler that receives a result answers Cancel once root.Canceled is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Timers;

using CALVETIX.Bootstrapper.Resources;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WPFLocalizeExtension.Engine;

namespace CALVETIX.Bootstrapper
{
    public class ProgressViewModel : BaseViewModel
    {
        /// <summary>
        /// First line of Message; a single space when no duration is known, so the line never
        /// collapses to empty.
        /// </summary>
        private string displayMessage = " ";
        /// <summary>
        /// Starts in the same two-line shape the timer writes ("{0}\n{1}"), so the bound text keeps
        /// its height before the first tick.
        /// </summary>
        private string message = " \n ";
        /// <summary>
        /// Expected minutes for the package being shown; zero turns off the percentage estimate in
        /// GetProgressAnimation.
        /// </summary>
        int InstallDurationInMinutes;


        /// <summary>
        /// Timer ticks counted since the last reset; at the 100 ms interval each tick stands for
        /// 0.1 s of elapsed time.
        /// </summary>
        int progressAnimationindex;
        
        /// <summary>
        /// Maps each package id planned to execute to its position in the plan, starting at 0;
        /// rebuilt on every PlanBegin.
        /// </summary>
        private Dictionary<string, int> executingPackageOrderIndex;
        /// <summary>
        /// Overall value shown to the UI, the integer mean of cacheProgress and executeProgress.
        /// </summary>
        private int progress;
        private int cacheProgress;
        private int executeProgress;
        private string headline;
        private string text;

        
        /// <summary>
        /// Raises Elapsed on a thread-pool thread, which is why TimerElapsed takes the same lock as
        /// the engine handlers.
        /// </summary>
        System.Timers.Timer timer;

         /// <summary>
         /// Registers all engine event handlers and the root change handler, then fills Headline
         /// and Text once; the timer is created here but stays disabled until ProgressEnabled is
         /// read.
         /// </summary>
         public ProgressViewModel(RootViewModel root)
             : base(root)
        {
             executingPackageOrderIndex = new Dictionary<string, int>();

             this.root.PropertyChanged += RootPropertyChanged;
             Bootstrapper.Model.Bootstrapper.ExecuteMsiMessage += ExecuteMsiMessage;
             Bootstrapper.Model.Bootstrapper.ExecuteProgress += ApplyExecuteProgress;
             Bootstrapper.Model.Bootstrapper.PlanBegin += PlanBegin;
             Bootstrapper.Model.Bootstrapper.PlanPackageComplete += PlanPackageComplete;
             Bootstrapper.Model.Bootstrapper.Progress += ApplyProgress;
             Bootstrapper.Model.Bootstrapper.CacheAcquireProgress += CacheAcquireProgress;
             Bootstrapper.Model.Bootstrapper.CacheComplete += CacheComplete;

             // GetProgressAnimation reads Interval back to turn ticks into seconds, so changing
             // this value keeps the estimate consistent.
             this.timer = new System.Timers.Timer(100);
             this.timer.Elapsed += TimerElapsed;             

             UpdateDisplayedStrings();
         }

        private void StartTimer()
        {
            if (this.timer != null)
            {
                this.timer.Enabled = true;
            }
        }

        private void StopTimer()
        {
            if (this.timer != null)
            {
                this.timer.Enabled = false;
            }
        }

        /// <summary>
        /// Any failure disables the timer; it restarts only when something reads ProgressEnabled
        /// again while the installation is still running.
        /// </summary>
        private void TimerElapsed(Object sender, ElapsedEventArgs e)
        {
            try
            {
                lock (this)
                {
                    try
                    {
                        string progressAnimation = this.GetProgressAnimation();
                        this.Message = string.Format("{0}\n{1}", this.displayMessage, progressAnimation);
                    }
                    catch (Exception)
                    {
                        this.StopTimer();
                        Model.Engine.Log(LogLevel.Verbose, string.Format("Failed to display progress message."));
                    }
                }
            }
            catch (Exception)
            {
                this.StopTimer();
                Model.Engine.Log(LogLevel.Verbose, string.Format("Exception calling timer method -> disable display alive timer."));
            }
        }

        /// <summary>
        /// Clears duration, tick count and first line so the next package's estimate starts from
        /// zero; SetDisplayMessage does not reset the tick count itself.
        /// </summary>
        public void ResetAnimationAndDisplayMessage()
        {
            this.InstallDurationInMinutes = 0;
            this.progressAnimationindex = 0;
            this.displayMessage = " ";
        }

        /// <summary>
        /// Converts ticks to seconds and divides by the duration in seconds. Example: 300 ticks at
        /// 100 ms is 30 s; with 2 minutes (120 s) that gives 0.25, formatted "25.0%". Values are
        /// capped at 0.999 so "100.0%" is never shown while work continues. With no duration the
        /// result is empty, but the tick count still advances.
        /// </summary>
        private string GetProgressAnimation()
        {
            string progressAnimationString = string.Empty;
            double progressValue = 0;
            if (this.InstallDurationInMinutes > 0)
            {
                progressValue = ((progressAnimationindex * (((double)this.timer.Interval) * 0.001)) / (InstallDurationInMinutes * 60));

                if (progressValue > 0.999) { progressValue = 0.999; }
                progressAnimationString = string.Format("{0:0.0%}", progressValue);
            }

            progressAnimationindex++;
            return progressAnimationString;
        }


        /// <summary>
        /// Reading this getter starts or stops the timer, so it runs only while State is neither
        /// Applied nor Failed and something reads the value, as the binding does after
        /// RootPropertyChanged; CancelVisible also reads it.
        /// </summary>
        public bool ProgressEnabled
        {
            get
            {
                var val = this.root.State != InstallationState.Applied &&
                           this.root.State != InstallationState.Failed;

                if (val)
                {
                    StartTimer();
                }
                else
                {
                    StopTimer();
                }

                return val;
            }
        }

        /// <summary>
        /// Cancel stays possible only until the root has been canceled once.
        /// </summary>
        public bool CancelEnabled
        {
            get { return !this.root.Canceled; }
        }

        public bool CancelVisible
        {
            get { return !this.root.IsPassiveUI && this.ProgressEnabled; }
        }

        public bool ExitEnabled
        {
            get { return !this.root.Canceled; }
        }

        /// <summary>
        /// Exit is offered only after a successful apply, and never in the passive UI.
        /// </summary>
        public bool ExitVisible
        {
            get { return this.root.State == InstallationState.Applied && !this.root.IsPassiveUI; }
        }

        /// <summary>
        /// The setter raises PropertyChanged only on an actual change, so repeated equal
        /// percentages from the engine cause no UI updates.
        /// </summary>
        public int Progress
        {
            get
            { 
                return this.progress; 
            }
            set
            {
                if (this.progress != value)
                {
                    this.progress = value;
                    this.OnPropertyChanged("Progress");
                }
            }
        }

        public string Message
        {
            get
            {
                return this.message; 
            }
            set
            {
                if (this.message != value)
                {
                    this.message = value;
                    this.OnPropertyChanged("Message");
                }
            }
        }
        public string Headline
        {
            get
            {
                return this.headline;
            }
            set
            {
                if (this.headline != value)
                {
                    this.headline = value;
                    this.OnPropertyChanged("Headline");
                }
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                if (this.text != value)
                {
                    this.text = value;
                    this.OnPropertyChanged("Text");
                }
            }
        }

        /// <summary>
        /// Any change to State, Canceled or CloseRequested can affect every derived flag, so all of
        /// them are re-raised; raising ProgressEnabled makes the binding call its getter, which
        /// toggles the timer.
        /// </summary>
        private void RootPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ("State" == e.PropertyName || "Canceled" == e.PropertyName || "CloseRequested" == e.PropertyName)
            {
                this.OnPropertyChanged("ProgressEnabled");
                this.OnPropertyChanged("CancelEnabled");
                this.OnPropertyChanged("CancelVisible");
                this.OnPropertyChanged("ExitEnabled");
                this.OnPropertyChanged("ExitVisible");
                this.OnPropertyChanged("Headline");
                this.OnPropertyChanged("Text");
                this.OnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// Clearing here means a repeated plan numbers its packages from 0 again instead of failing
        /// on ids already added.
        /// </summary>
        private void PlanBegin(object sender, PlanBeginEventArgs e)
        {
            lock (this)
            {
                this.executingPackageOrderIndex.Clear();
            }
        }

        /// <summary>
        /// Only packages with an execute action get an index; the index is the count before adding,
        /// so the first is 0 and the next 1. Dictionary.Add throws if one id completes planning
        /// twice within a single plan.
        /// </summary>
        private void PlanPackageComplete(object sender, PlanPackageCompleteEventArgs e)
        {
            if (e.Execute != ActionState.None)
            {
                lock (this)
                {
                    this.executingPackageOrderIndex.Add(e.PackageId, this.executingPackageOrderIndex.Count);
                }
            }
        }

        /// <summary>
        /// If no feature matches, the package id itself is shown and the previous
        /// InstallDurationInMinutes is reused, so an unknown package inherits the last known
        /// duration.
        /// </summary>
        public void SetDisplayMessageForPackageId(string packageId)
        {
            string displayName = packageId;
            if (!string.IsNullOrEmpty(displayName))
            {
                var feature = this.Root.Configuration.GetFeatureById(packageId);
                if (feature != null)
                {
                    displayName = feature.DisplayName;
                    InstallDurationInMinutes = feature.InstallationDurationInMinutes;
                }
            }
            SetDisplayMessage(displayName, InstallDurationInMinutes);
        }


        /// <summary>
        /// Takes the duration from the caller and uses the feature only for its display name.
        /// </summary>
        private void SetDisplayMessageForPackageId(string packageId, int installDurationInMinutes)
        {
            string displayName = packageId;
            if (!string.IsNullOrEmpty(displayName))
            {
                var feature = this.Root.Configuration.GetFeatureById(packageId);
                if (feature != null)
                {
                    displayName = feature.DisplayName;
                }
            }

            SetDisplayMessage(displayName, installDurationInMinutes);
        }

        /// <summary>
        /// Stores the duration first so the timer uses it. Picks the action wording from the
        /// sequence and cancel state: a canceled install is worded as removing and a canceled
        /// removal as installing; Modify and Repair ignore cancel, and any other uninstall action
        /// falls back to installing.
        /// </summary>
        private void SetDisplayMessage(string packageDisplayName, int installDurationInMinutes)
        {
            InstallDurationInMinutes = installDurationInMinutes;
            if (installDurationInMinutes > 0)
            {
                string messageFormat = "{0}";


                if (root.IsInstallSequence)
                {
                    if (!root.Canceled)
                    {
                        messageFormat = Strings.ResourceManager.GetString("PROGRESS_HEADLINE_INSTALLING", LocalizeDictionary.Instance.Culture);
                    }
                    else
                    {
                        messageFormat = Strings.ResourceManager.GetString("PROGRESS_HEADLINE_REMOVING", LocalizeDictionary.Instance.Culture);
                    }
                }
                else
                {
                    switch (root.UninstallAction)
                    {
                        case UninstallationTypeEnum.Modify:
                            messageFormat = Strings.ResourceManager.GetString("PROGRESS_HEADLINE_MODIFYING", LocalizeDictionary.Instance.Culture);
                            break;
                        case UninstallationTypeEnum.Repair:
                            messageFormat = Strings.ResourceManager.GetString("PROGRESS_HEADLINE_REPAIRING", LocalizeDictionary.Instance.Culture);
                            break;
                        case UninstallationTypeEnum.Remove:
                            if (!root.Canceled)
                            {
                                messageFormat = Strings.ResourceManager.GetString("PROGRESS_HEADLINE_REMOVING", LocalizeDictionary.Instance.Culture);
                            }
                            else
                            {
                                messageFormat = Strings.ResourceManager.GetString("PROGRESS_HEADLINE_INSTALLING", LocalizeDictionary.Instance.Culture);
                            }
                            break;
                        default:
                            messageFormat = Strings.ResourceManager.GetString("PROGRESS_HEADLINE_INSTALLING", LocalizeDictionary.Instance.Culture);
                            break;
                    }
                }
                // Puts the package name into the chosen action format; the initial "{0}" only
                // matters if no branch replaces it.
                string featureMessage = string.Format(messageFormat, packageDisplayName);

                messageFormat = Strings.ResourceManager.GetString("MAY_TAKE_MORE_THAN_X_MINUTES_ON_SOME_MACHINES", LocalizeDictionary.Instance.Culture);
                // The duration in minutes fills the resource's placeholder.
                string instalationTimeMessage = string.Format(messageFormat, installDurationInMinutes);

                // Joins the action text and the duration hint with ". "; the timer then appends
                // the percentage on the next line.
                this.displayMessage = string.Format("{0}. {1}", featureMessage, instalationTimeMessage);
            }
            else
            {
                this.displayMessage = " ";
            }

        }

        /// <summary>
        /// Every non-empty message is logged except ActionData messages starting with "File", and
        /// empty messages are skipped; both are logged only when the LogAllMsiMessages switch is
        /// present.
        /// </summary>
        private void ExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
        {
            bool logMessage = true;

            lock (this)
            {
                if (!string.IsNullOrEmpty(e.Message))
                {
                    if (e.MessageType == InstallMessage.ActionData && !string.IsNullOrEmpty(e.Message) && (e.Message.StartsWith("File")))
                    {
                        logMessage = this.root.CommandLineSwitches.Contains("LogAllMsiMessages");
                    }
                }
                else
                {
                    logMessage = this.root.CommandLineSwitches.Contains("LogAllMsiMessages");
                }

                if (logMessage)
                {
                    string logMsg = string.Format("Package: {0} Message: {1}", e.PackageId, e.Message);
                    Model.Engine.Log(LogLevel.Verbose, logMsg);
                }

                // Setting e.Result tells the engine to stop; Model.Result keeps the same outcome
                // for the rest of the application.
                if (this.root.Canceled)
                {
                    e.Result = Result.Cancel;
                    Model.Result = (int)Result.Cancel;
                }
            }
        }

        /// <summary>
        /// Used only to pass a pending cancel back to the engine at each progress report.
        /// </summary>
        private void ApplyProgress(object sender, ProgressEventArgs e)
        {
            lock (this)
            {
                if (this.root.Canceled)
                {
                    e.Result = Result.Cancel;
                    Model.Result = (int)Result.Cancel;
                }
            }
        }

        /// <summary>
        /// Cache and execute each count for half. Example: cache 60, execute 0 gives 30; cache 99,
        /// execute 100 gives 199 / 2 = 99 because of integer division.
        /// </summary>
        private void CacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            lock (this)
            {
                this.cacheProgress = e.OverallPercentage;
                this.Progress = (this.cacheProgress + this.executeProgress) / 2;

                if (this.root.Canceled)
                {
                    e.Result = Result.Cancel;
                    Model.Result = (int)Result.Cancel;
                }
            }
        }

        /// <summary>
        /// Forces the cache half to 100 even if the last acquire report stopped below it, so
        /// Progress can reach 100 once execution finishes.
        /// </summary>
        private void CacheComplete(object sender, CacheCompleteEventArgs e)
        {
            lock (this)
            {
                this.cacheProgress = 100;
                this.Progress = (this.cacheProgress + this.executeProgress) / 2;
            }
        }

        /// <summary>
        /// Recomputes the combined value the same way as caching; when running embedded, the
        /// per-package percentage and the combined value are also passed to the parent process.
        /// </summary>
        private void ApplyExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            lock (this)
            {
                this.executeProgress = e.OverallPercentage;
                this.Progress = (this.cacheProgress + this.executeProgress) / 2;
                if (Model.Command.Display == Display.Embedded)
                {
                    Model.Engine.SendEmbeddedProgress(e.ProgressPercentage, this.Progress);
                }
                if (this.root.Canceled)
                {
                    e.Result = Result.Cancel;
                    Model.Result = (int)Result.Cancel;
                }
            }
        }

        /// <summary>
        /// Headline uses the short product name and Text the full name; an uninstall action other
        /// than Modify, Repair or Remove leaves both unchanged. These strings come from the Strings
        /// properties, while SetDisplayMessage looks them up with the LocalizeDictionary culture.
        /// </summary>
        public void UpdateDisplayedStrings()
        {
            if (this.Root.IsInstallSequence)
            {
                this.Headline = string.Format(Strings.PROGRESS_HEADLINE_INSTALLING, this.Root.UIProductShortName);
                this.Text = string.Format(Strings.PROGRESS_TEXT_INSTALLING, this.Root.UIProductName);
            }
            else
            {
                switch (this.Root.UninstallAction)
                {
                    case UninstallationTypeEnum.Modify:
                        this.Headline = string.Format(Strings.PROGRESS_HEADLINE_MODIFYING, this.Root.UIProductShortName);
                        this.Text = string.Format(Strings.PROGRESS_TEXT_MODIFYING, this.Root.UIProductName);
                        break;

                    case UninstallationTypeEnum.Repair:
                        this.Headline = string.Format(Strings.PROGRESS_HEADLINE_REPAIRING, this.Root.UIProductShortName);
                        this.Text = string.Format(Strings.PROGRESS_TEXT_REPAIRING, this.Root.UIProductName);
                        break;

                    case UninstallationTypeEnum.Remove:
                        this.Headline = string.Format(Strings.PROGRESS_HEADLINE_REMOVING, this.Root.UIProductShortName);
                        this.Text = string.Format(Strings.PROGRESS_TEXT_REMOVING, this.Root.UIProductName);
                        break;
                }
            }
        }
    }
}
