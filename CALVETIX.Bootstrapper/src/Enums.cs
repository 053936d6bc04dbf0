namespace CALVETIX.Bootstrapper
{
    public enum InstallationTypeEnum
    {
        Full,
        Typical,
        Custom
    }

    public enum UninstallationTypeEnum
    {
        Modify,
        Repair,
        Remove,
        Exit
    }

    /// <summary>
    /// Named like the WiX InstallScope values, which the scope variable receives.
    /// </summary>
    public enum InstallationScopeEnum
    {
        perUser,
        perMachine
    }

    public enum InstallationState
    {
        Initializing,
        Applying,
        Applied,
        Failed
    }

    /// <summary>
    /// The pages of the full UI, named like their classes.
    /// </summary>
    public enum SetupPage
    {
        LanguageSelection,
        LicenceInstall,
        InstallationType,
        InstallPaths,
        RepairUninstall,
        ProgressWithText
    }
}
