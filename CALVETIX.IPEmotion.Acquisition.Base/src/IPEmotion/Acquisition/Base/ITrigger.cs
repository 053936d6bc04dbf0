namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Trigger handed out by IScopeWorkspace.AddScope. Check ConfigurationStatusType and
    /// ConfigurationStatus before relying on the scope, since an invalid Formula is reported there.
    /// </summary>
    public interface ITrigger
    {
        /// <summary>
        /// Gets the formula.
        /// </summary>
        string Formula { get; }

        /// <summary>
        /// Gets the configuration status type.
        /// </summary>
        StatusType ConfigurationStatusType { get; }

        /// <summary>
        /// Gets the configuration status message.
        /// </summary>
        ConfigurationStatus ConfigurationStatus { get; }
    }
}
