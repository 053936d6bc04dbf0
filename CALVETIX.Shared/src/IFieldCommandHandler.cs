using System.Collections.Generic;

namespace CALVETIX.Shared
{
    /// <summary>
    /// Interface for exchange of Field Commants.
    /// </summary>
    public interface IFieldCommandHandler
    {
        /// <summary>
        /// Initial parsing of the content of the Textbuffer.
        /// </summary>
        /// <param name="text">The content of the text edit component.</param>
        /// <returns>True at least is one field command located in the text.</returns>
        bool DoParse(string text);

        /// <summary>
        /// Writes the resolved data into the textbuffer.
        /// </summary>
        /// <returns>A string with resolved data.</returns>
        string ResolveData();

        /// <summary>
        /// Group User Parameters.
        /// </summary>
        List<FieldParameter> GroupUserParameters
        {
            // Each list offers the selectable parameters of one field command kind; DoParse is
            // expected to run before ResolveData, which uses its result.
            get;
        }

        /// <summary>
        /// Group Properties.
        /// </summary>
        List<FieldParameter> GroupProperties
        {
            // Properties of the group, for the group property command.
            get;
        }

        /// <summary>
        /// Project parameter.
        /// </summary>
        List<FieldParameter> ProjectParameters
        {
            // Parameters of the project, for the project parameter command.
            get;
        }

        /// <summary>
        /// Script handling.
        /// </summary>
        List<FieldParameter> Scripts
        {
            // Named scripts that a field command can invoke.
            get;
        }

        /// <summary>
        /// DateTimeFormat handling.
        /// </summary>
        List<FieldParameter> DateTimeFormats
        {
            // Date and time patterns a field command can apply.
            get;
        }

        /// <summary>
        /// Measurement window parameters.
        /// </summary>
        List<FieldParameter> MeasurementWindowParameter
        {
            // Values taken from the measurement window, such as cursor positions and deltas.
            get;
        }

        /// <summary>
        /// Parameter lists for single values from the data pool, matching the SINGLE_VALUE command
        /// type.
        /// </summary>
        List<FieldParameter> DataPoolSingleValues
        {
            // Returns the single values that a field command can read from the data pool.
            get;
        }
    }
}
