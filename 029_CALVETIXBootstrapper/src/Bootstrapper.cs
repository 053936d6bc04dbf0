// Burn's managed host creates the bootstrapper application that this attribute names.
[assembly: Microsoft.Tools.WindowsInstallerXml.Bootstrapper.BootstrapperApplication(typeof(CALVETIX.Bootstrapper.Bootstrapper))]

namespace CALVETIX.Bootstrapper
{
    using System;
    using System.Windows.Navigation;
    using System.Windows.Threading;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// The bootstrapper application that the Burn engine loads. Pages and view models reach the
    /// engine through the static Model and share the static RootModel.
    /// </summary>
    public class Bootstrapper : BootstrapperApplication
    {
        public static BootstrapperApplicationModel Model { get; private set; }

        public static RootViewModel RootModel { get; private set; }

        /// <summary>
        /// Detects, then either shows the pages (full UI) or plans and applies the command line's
        /// action at once (passive or quiet), and quits the engine with Model.Result.
        /// </summary>
        protected override void Run()
        {
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            Model = new BootstrapperApplicationModel(this);
            RootModel = new RootViewModel();
            RootModel.InstallationTypeViewModel.Refresh();

            this.DetectComplete += (s, e) =>
            {
                if (RootModel.IsPassiveUI)
                {
                    this.Engine.Plan(this.Command.Action);
                }
            };
            this.PlanComplete += (s, e) =>
            {
                if (e.Status >= 0)
                {
                    this.Engine.Apply(IntPtr.Zero);
                }
                else
                {
                    Model.Result = e.Status;
                    RootModel.State = InstallationState.Failed;
                    if (RootModel.IsPassiveUI)
                    {
                        dispatcher.InvokeShutdown();
                    }
                }
            };
            this.ApplyBegin += (s, e) => RootModel.State = InstallationState.Applying;
            this.ApplyComplete += (s, e) =>
            {
                Model.Result = e.Status;
                RootModel.State = e.Status >= 0 ? InstallationState.Applied : InstallationState.Failed;
                if (RootModel.IsPassiveUI)
                {
                    dispatcher.InvokeShutdown();
                }
            };

            this.Engine.Detect();

            if (this.Command.Display == Display.Full)
            {
                NavigationWindow window = new NavigationWindow();
                window.Closed += (s, e) => dispatcher.InvokeShutdown();
                window.Navigate(RootModel.IsInstallSequence ? (object)new LanguageSelection() : new RepairUninstall());
                window.Show();
            }

            Dispatcher.Run();
            this.Engine.Quit(Model.Result);
        }
    }
}
