/*
 * Records which node groups a configuration change touched and which actions it carried out, for
 * handlers of a configuration-changed event. Both values start empty, grow by bitwise OR through
 * Add, are replaced by Set and are reset by Clear. A single instance can therefore gather several
 * changes before handlers read the combined result through the two read-only properties.
 */
using System;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// AcquisitionConfigurationChangedEventArgs
    /// </summary>
    public class AcquisitionConfigurationChangedEventArgs : EventArgs
    {
        #region Private members
        /// <summary>
        /// Accumulated set of node groups touched by the change; starts at None and only widens
        /// through Add.
        /// </summary>
        private AcquisitionNodeGroups affectedGroups;
        private ConfigurationActions executedActions;
        #endregion // Private members

        #region Public construction
        /// <summary>
        /// Standardconstructor
        /// </summary>
        public AcquisitionConfigurationChangedEventArgs()
        {
            // The empty state here matches what Clear sets, so a reused instance looks the same as
            // a new one.
            affectedGroups = AcquisitionNodeGroups.None;
            executedActions = ConfigurationActions.Nothing;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public AcquisitionConfigurationChangedEventArgs(AcquisitionNodeGroups group, ConfigurationActions action)
        {
            this.affectedGroups = group;
            this.executedActions = action;
        }
        #endregion // Public construction
        #region Public methods
        /// <summary>
        /// Add
        /// </summary>
        /// <param name="group"></param>
        /// <param name="action"></param>
        public void Add(AcquisitionNodeGroups group, ConfigurationActions action)
        {
            // Bitwise OR merges the new flags with earlier ones; for example, ActivityChanged
            // added after NameChanged keeps both, and adding a flag twice changes nothing.
            this.affectedGroups |= group;
            this.executedActions |= action;
        }
        /// <summary>
        /// Set
        /// </summary>
        /// <param name="group"></param>
        /// <param name="action"></param>
        public void Set(AcquisitionNodeGroups group, ConfigurationActions action)
        {
            // Replaces both values outright, dropping anything gathered by earlier Add calls.
            this.affectedGroups = group;
            this.executedActions = action;
        }
        /// <summary>
        /// Clear everything
        /// </summary>
        public void Clear()
        {
            affectedGroups = AcquisitionNodeGroups.None;
            executedActions = ConfigurationActions.Nothing;
        }
        #endregion // Public methods
        #region Public properties
        /// <summary>
        /// AffectedGroups
        /// </summary>
        public AcquisitionNodeGroups AffectedGroups
        {
            get { return affectedGroups; }
        }
        /// <summary>
        /// ExecutedActions
        /// </summary>
        public ConfigurationActions ExecutedActions
        {
            get { return executedActions; }
        }
        #endregion // Public properties
    }
}
