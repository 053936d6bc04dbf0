using System;

namespace CALVETIX.Shared
{
    /// <summary>
    /// Separator and delimiter characters shared by field command parsing and formatting.
    /// </summary>
    public static class FieldCommandConstants
    {
        /* ***********
         * Constants *
         * ***********/

        /// <summary>
        /// This char defines the parameter seperator for different parameters of a command.
        /// </summary>
        public const Char PARAMETER_SEPARATOR = ';';

        /// <summary>
        /// This char defines the fild identifier.
        /// </summary>
        public const Char FIELD_IDENTIFIER = '%';
    }
}
