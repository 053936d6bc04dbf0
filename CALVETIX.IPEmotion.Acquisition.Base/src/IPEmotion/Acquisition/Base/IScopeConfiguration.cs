namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using System;

    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// This interface describes a scope configuration.
    /// A scope configuration works both offline and online (when acquisition is running).
    /// </summary>
    public interface IScopeConfiguration
    {
        /// <summary>
        /// Gets the time base of the configuration (timeframe).
        /// </summary>
        TimeSpan TimeBase { get; }

        /// <summary>
        /// Gets the trigger formula. Empty string is allowed to clear trigger.
        /// </summary>
        string TriggerFormula { get; }

        /// <summary>
        /// Gets the scope channels.
        /// </summary>
        IScopeChannel[] Channels { get; }
    }
}
