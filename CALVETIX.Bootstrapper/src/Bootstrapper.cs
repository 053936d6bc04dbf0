// Burn's managed host creates the bootstrapper application that this attribute names.
[assembly: Microsoft.Tools.WindowsInstallerXml.Bootstrapper.BootstrapperApplication(typeof(CALVETIX.Bootstrapper.Bootstrapper))]

namespace CALVETIX.Bootstrapper
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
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
        /// Next of every page (its parameter): shows the page that the root model's flow names, or
        /// closes the window when the setup ends there.
        /// </summary>
        public static ICommand NextCommand { get; } = new RelayCommand(p => Show((Page)p, RootModel.NextPage((SetupPage)Enum.Parse(typeof(SetupPage), p.GetType().Name))));

        public static ICommand BackCommand { get; } = new RelayCommand(p => ((Page)p).NavigationService.GoBack(), p => p != null && ((Page)p).NavigationService != null && ((Page)p).NavigationService.CanGoBack);

        /// <summary>
        /// Cancel of the progress page: the engine's next callback is answered with Cancel.
        /// </summary>
        public static ICommand CancelCommand { get; } = new RelayCommand(p => RootModel.Canceled = true);

        public static ICommand ExitCommand { get; } = new RelayCommand(p => Show((Page)p, null));

        private static void Show(Page page, SetupPage? next)
        {
            if (next == null)
            {
                Window.GetWindow(page).Close();
            }
            else
            {
                page.NavigationService.Navigate(Activator.CreateInstance(Type.GetType(typeof(Bootstrapper).Namespace + "." + next)));
            }
        }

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
                window.Navigate(RootModel.IsInstallSequence ? new LanguageSelection() : new RepairUninstall());
                window.Show();
            }

            Dispatcher.Run();
            this.Engine.Quit(Model.Result);
        }
    }
}
