using System.Collections.Generic;


namespace CALVETIX.Shared
{
    /// <summary>
    /// Interface Class for Field command classes that allow Display and translation. Use
    /// Reflection to define communication parameters.
    /// </summary>
    public interface IFieldCommandDisplay
    {
        /// <summary>
        /// Field Parameter list.
        /// </summary>
        List<FieldParameter> FieldParameters
        {
            // Settable, so callers can replace the whole parameter list, not only add to it.
            get; set;
        }

        /// <summary>
        /// Display Name of the Field Command.
        /// </summary>
        string DisplayName
        {
            // Localized text meant for display, not the identifier used in the text buffer.
            get;
        }

        /// <summary>
        /// The description of the Field Command.
        /// </summary>
        string Description
        {
            // Describes the parameter the command expects.
            get;
        }

        /// <summary>
        /// This method does the formatting work for the field commands.
        /// </summary>
        /// <param name="parameter">The string of parameters or rather Identifier.</param>
        /// <returns>the formatted string.</returns>
        string GetFieldCommandFormatted(string parameter);
    }
}
