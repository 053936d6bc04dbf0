namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System;

    /// <summary>
    /// Parameter für den IMalProjectSettings.ProjectTemplateChanged Handler
    /// </summary>
    public class ProjectTemplateChangedEventArgs : EventArgs
    {
        #region Public methods

        /// <summary>
        /// Gets/Sets Projektname
        /// </summary>
        public string ProjectName
        {
            // Null until assigned.
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets Liste der Templates
        /// </summary>
        public string[] TemplateList
        {
            // Null until assigned; handlers should allow for a missing list as well as an empty
            // one.
            get;
            set;
        }

        #endregion Public methods
    }

    /// <summary>
    /// Prototyp eines IMalProjectSettings.ProjectTemplateChanged Ereignisses
    /// </summary>
    public delegate void ProjectTemplateChangedEventHandler(object sender, ProjectTemplateChangedEventArgs e);
}
