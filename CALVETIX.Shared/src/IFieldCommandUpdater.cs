namespace CALVETIX.Shared
{
    /// <summary>
    /// Interface for Field Commands.
    /// Use Interface to allow the framework DEVECS to use this functionality.
    /// </summary>
    public interface IFieldCommandUpdater
    {
        /// <summary>
        /// Copy of the original content that may contain field commands
        /// Useful for save-operations where resolved field commands might cause
        /// unexpected behavior.
        /// </summary>
        string TextBuffer
        {
            // Keeps the unresolved text so saving writes the commands, not their resolved values.
            get; set;
        }

        /// <summary>
        /// Is the Framework running in field command mode.
        /// </summary>
        bool IsFieldCommandUpdaterActive
        {
            // When false, updates of field commands are not expected to take effect.
            get;
        }

        /// <summary>
        /// Update Field Commands should be called occasionally to ensure that the
        /// field commands in the text edit view are updated...
        /// </summary>
        void UpdateFieldCommands(bool showFieldCommandContent, bool isTextEdited);
    }
}
