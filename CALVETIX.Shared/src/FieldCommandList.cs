/*
 * Defines the built-in field commands as static FieldCommand instances and hands them out as a
 * list. Each command pairs an identifier string and a FieldCommandType with a localized display
 * name and description from Resources. A final number or flag is passed on to FieldCommand as it
 * stands. GetFieldCommandList builds a new list on every call, but the elements are the same
 * shared instances each time.
 */
using CALVETIX.Shared.Properties;
using System;
using System.Collections;
using System.Collections.Generic;

namespace CALVETIX.Shared
{
    public static class FieldCommandList
    {
        /// <summary>
        /// The list order (DateTime, GroupProp, DataProp, ProjPara, ScriInvo, MeaWnd, SingleValue)
        /// differs from the declaration order, and code that depends on positions sees this order.
        /// The list is returned as a non-generic IList, so callers cast the elements to
        /// FieldCommand.
        /// </summary>
        public static IList GetFieldCommandList()
        {
            return new List<FieldCommand>
            {
                DateTime,
                GroupProp,
                DataProp,
                ProjPara,
                ScriInvo,
                MeaWnd,
                SingleValue
            };
        }

        /// <summary>
        /// Resource strings are read only once, when these static fields are initialized, so a
        /// later change of UI culture leaves the names and descriptions unchanged. Inside this
        /// class the name DateTime refers to this field, not to System.DateTime.
        /// </summary>
        private static readonly FieldCommand DateTime = new FieldCommand("DATETIME",
                                                                          FieldCommandType.DATETIME,
                                                                          Resources.FIELD_COMMAND_DATE_TIME,
                                                                          Resources.FIELD_COMMAND_DATE_TIME_DESCRIPTION, 1);
        private static readonly FieldCommand DataProp = new FieldCommand("DATAPROPERTY",
                                                                         FieldCommandType.DATA_PROPERTY,
                                                                         Resources.FIELD_COMMAND_DATA_PROPERTY,
                                                                         Resources.FIELD_COMMAND_DATA_PROPERTY_DESCRIPTION, 2);
        private static readonly FieldCommand ProjPara = new FieldCommand("PROJECTPARAM",
                                                                         FieldCommandType.PROJECT_PARAM,
                                                                         Resources.FIELD_COMMAND_PROJECT_PARAMETER,
                                                                         Resources.FIELD_COMMAND_PROECT_PARAMETER_DESCRIPTION, 1);
        private static readonly FieldCommand ScriInvo = new FieldCommand("SCRIPTINVOKE",
                                                                         FieldCommandType.SCRIPT_INVOKE,
                                                                         Resources.FIELD_COMMAND_SCRIPT,
                                                                         Resources.FIELD_COMMAND_SCRIPT_DESCRIPTION, 2);
        private static readonly FieldCommand GroupProp = new FieldCommand("GROUPPROPERTY",
                                                                          FieldCommandType.GROUP_PROPERTY,
                                                                          Resources.FIELD_COMMAND_GROUP_PROPERTY,
                                                                          Resources.FIELD_COMMAND_GROUP_PROPERTY_DESCRIPTION, 2);
        private static readonly FieldCommand MeaWnd = new FieldCommand("MEAWNDPROPERTY",
                                                                       FieldCommandType.MEA_WND_PROPERTY,
                                                                       Resources.FIELD_COMMAND_MEASUREMENT_WINDOW,
                                                                       Resources.FIELD_COMMAND_MEASUREMENT_WINDOW_DESCRIPTION, 2);
        /// <summary>
        /// Uses the FieldCommand constructor that takes a bool, unlike the int that the other
        /// commands pass.
        /// </summary>
        private static readonly FieldCommand SingleValue = new FieldCommand("SINGLEVALUE",
                                                                       FieldCommandType.SINGLE_VALUE,
                                                                       Resources.FIELD_COMMAND_SINGLE_VALUE,
                                                                       Resources.FIELD_COMMAND_SINGLE_VALUE_DESCRIPTION, true);
    }
}
