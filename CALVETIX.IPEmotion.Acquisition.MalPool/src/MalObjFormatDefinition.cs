/*
 * Holds a template's priority in the inherited parameter store under the key "priority" and
 * converts it to and from localized caption strings. Priority reads the stored entry and falls
 * back to DefaultPriority when no entry exists. PriorityString goes through GetPriorityString for
 * reading and matches a caption back to an enum value for writing.
 */
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;
using System;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am params class type <see cref="IPEmotion.Model.ParamObject"/>.
    /// <para>I hold the settings of a template, such as its priority.</para>
    /// </summary>
    public class MalTemplateSettings : ParamObject
    {
        public const Int32 ModelVersion = 1;

        /// <summary>
        /// DefaultPriority is a plain auto-property, not an entry in the parameter store;
        /// Priority's getter returns it only while no "priority" entry has been set.
        /// </summary>
        public ConfigurationPriority DefaultPriority
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the current parameter. Parameter is the name of the value
        /// on which the adapter refers.
        /// </summary>
        public const string PARAMETER_PRIORITY = "priority";

        public ConfigurationPriority Priority
        {
            get
            {
                // GetValue receives DefaultPriority as the fallback, so an unset entry yields
                // DefaultPriority, and the result is cast to ConfigurationPriority.
                return (ConfigurationPriority)GetValue(PARAMETER_PRIORITY, DefaultPriority);
            }
            set
            {
                // SetOrAddValue creates the "priority" entry on the first write and overwrites it
                // afterwards.
                SetOrAddValue(PARAMETER_PRIORITY, value);
            }
        }

        public string PriorityString
        {
            get
            {
                return GetPriorityString(Priority);
            }
            set
            {
                // String.Compare is case-sensitive here, so a string must equal one of the four
                // resource captions exactly; a string matching none of them leaves Priority
                // unchanged and raises no error.
                if (String.Compare(value, Properties.Resources.CONFIGURATION_PRIORITY_STANDARD) == 0)
                {
                    Priority = ConfigurationPriority.Standard;
                }
                else if (String.Compare(value, Properties.Resources.CONFIGURATION_PRIORITY_HIGH) == 0)
                {
                    Priority = ConfigurationPriority.High;
                }
                else if (String.Compare(value, Properties.Resources.CONFIGURATION_PRIORITY_LOW) == 0)
                {
                    Priority = ConfigurationPriority.Low;
                }
                else if (String.Compare(value, Properties.Resources.CONFIGURATION_PRIORITY_NOT_USED) == 0)
                {
                    Priority = ConfigurationPriority.NotUsed;
                }
            }
        }


        public static string GetPriorityString(ConfigurationPriority priority)
        {
            switch (priority)
            {
                case ConfigurationPriority.High:
                    {
                        return Properties.Resources.CONFIGURATION_PRIORITY_HIGH;
                    }

                case ConfigurationPriority.Low:
                    {
                        return Properties.Resources.CONFIGURATION_PRIORITY_LOW;
                    }

                case ConfigurationPriority.NotUsed:
                    {
                        return Properties.Resources.CONFIGURATION_PRIORITY_NOT_USED;
                    }

                // Standard and any value not named above, such as an undefined integer cast to
                // ConfigurationPriority, both map to the standard caption.
                default:
                    {
                        return Properties.Resources.CONFIGURATION_PRIORITY_STANDARD;
                    }
            }
        }
    }
}
