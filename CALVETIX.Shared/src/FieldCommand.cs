using System.Collections.Generic;

namespace CALVETIX.Shared
{
    /// <summary>
    /// A field command: a placeholder like %DATETIME;yyyy-MM-dd% in a report text that is
    /// replaced by data when the text is shown.
    /// </summary>
    public class FieldCommand : IFieldCommandDisplay
    {
        public FieldCommand(string name, FieldCommandType commandType, string displayName, string description, int parameterCount)
        {
            Name = name;
            CommandType = commandType;
            DisplayName = displayName;
            Description = description;
            ParameterCount = parameterCount;
            FieldParameters = new List<FieldParameter>();
        }

        /// <summary>A command with one parameter (true) or none.</summary>
        public FieldCommand(string name, FieldCommandType commandType, string displayName, string description, bool hasParameter)
            : this(name, commandType, displayName, description, hasParameter ? 1 : 0)
        {
        }

        /// <summary>The identifier of the command in the text.</summary>
        public string Name { get; private set; }

        public FieldCommandType CommandType { get; private set; }

        public int ParameterCount { get; private set; }

        public List<FieldParameter> FieldParameters { get; set; }

        public string DisplayName { get; private set; }

        public string Description { get; private set; }

        public string GetFieldCommandFormatted(string parameter)
        {
            string text = FieldCommandConstants.FIELD_IDENTIFIER + Name;
            if (!string.IsNullOrEmpty(parameter))
            {
                text += FieldCommandConstants.PARAMETER_SEPARATOR + parameter;
            }
            return text + FieldCommandConstants.FIELD_IDENTIFIER;
        }
    }
}
