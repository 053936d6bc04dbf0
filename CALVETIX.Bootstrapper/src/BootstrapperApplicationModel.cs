namespace CALVETIX.Bootstrapper
{
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// The engine side of the installer: the bootstrapper application (whose events the view
    /// models handle), its engine and command line, and the exit code passed to Engine.Quit.
    /// </summary>
    public class BootstrapperApplicationModel
    {
        public BootstrapperApplicationModel(BootstrapperApplication bootstrapper)
        {
            this.Bootstrapper = bootstrapper;
        }

        public BootstrapperApplication Bootstrapper { get; private set; }

        public Engine Engine
        {
            get { return this.Bootstrapper.Engine; }
        }

        public Command Command
        {
            get { return this.Bootstrapper.Command; }
        }

        public int Result { get; set; }
    }
}
