namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using System;

    /// <summary>
    /// This interface allows to add a scope to the workspace.
    /// </summary>
    public interface IScope
    {
        /// <summary>
        /// The new data analysis result event.
        /// </summary>
        event EventHandler DataPresent;

        /// <summary>
        /// Gets or sets a value indicating whether analysis is active.
        /// </summary>
        bool Active { get; set; }

        /// <summary>
        /// Gets or sets the time base of the analysis (timeframe).
        /// </summary>
        TimeSpan TimeBase { get; set; }

        /// <summary>
        /// Gets or sets the trigger formula. Empty string is allowed to clear trigger.
        /// </summary>
        string TriggerFormula { get; set; }

        /// <summary>
        /// Gets or sets the block factor.
        /// </summary>
        double BlockFactor { get; set; }

        /// <summary>
        /// Adds a channel to the analyzer.
        /// </summary>
        /// <param name="channel">The channel to add.</param>
        void AddChannel(IScopeChannel channel);

        /// <summary>
        /// Removes a channel from the analyzer.
        /// </summary>
        /// <param name="channel">The channel to remove.</param>
        void RemoveChannel(IScopeChannel channel);

        /// <summary>
        /// Freeze channel data. Needed when scope window is handled in main thread (DevExpress)
        /// </summary>
        void Freeze();

        /// <summary>
        /// Unfreeze channel data. Needed when scope window is handled in main thread (DevExpress)
        /// </summary>
        void Unfreeze();
    }
}
