/*
 * Gives each page view model the root view model passed in at construction, the static
 * bootstrapper model with its engine, and PropertyChanged notification for bindings.
 */
namespace CALVETIX.Bootstrapper
{
    using System.ComponentModel;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// Base of the page view models: the shared root model, the engine and change notification.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        protected RootViewModel root;

        public BaseViewModel(RootViewModel root)
        {
            this.root = root;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public RootViewModel Root
        {
            get { return this.root; }
        }

        protected BootstrapperApplicationModel Model
        {
            // Bootstrapper.Model is set in Bootstrapper.Run, so these getters see null before Run
            // has started.
            get { return Bootstrapper.Model; }
        }

        protected Engine Engine
        {
            get { return Bootstrapper.Model.Engine; }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local first means a subscriber removed between the check
            // and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
