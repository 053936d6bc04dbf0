using System;
using CALVETIX.IPEmotion.Model.Properties;

// ReSharper disable once CheckNamespace
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    ///  Defines the priority of configuration calls
    /// </summary>
    public static class ConfigurationPriorityHelper
    {
        /// <summary>
        /// Converts a string to ConfigurationPriority enum.
        /// </summary>
        /// <param name="value">String typed configuration priority.</param>
        /// <returns>Returns a ConfigurationPriority enum.</returns>
        public static ConfigurationPriority GetPriority(string value)
        {
            // The keys are the literal resource names as text, not localized values; matching is
            // case-sensitive.
            if (string.Compare(value, "Properties.Resources.CONFIGURATION_PRIORITY_STANDARD") == 0)
            {
                return ConfigurationPriority.Standard;
            }
            if (string.Compare(value, "Properties.Resources.CONFIGURATION_PRIORITY_HIGH") == 0)
            {
                return ConfigurationPriority.High;
            }
            if (string.Compare(value, "Properties.Resources.CONFIGURATION_PRIORITY_LOW") == 0)
            {
                return ConfigurationPriority.Low;
            }
            if (string.Compare(value, "Properties.Resources.CONFIGURATION_PRIORITY_NOT_USED") == 0)
            {
                return ConfigurationPriority.NotUsed;
            }
            // Unknown text or null falls back to Standard, so a round trip of any priority is
            // stable.
            return ConfigurationPriority.Standard;
        }
        
        /// <summary>
        /// Converts a ConfigurationPriority to a string.
        /// </summary>
        /// <param name="priority">Enum typed configuration priority.</param>
        /// <returns>Returns a string.</returns>
        public static string GetPriorityString(ConfigurationPriority priority)
        {
            switch (priority)
            {
                case ConfigurationPriority.High:   return "Properties.Resources.CONFIGURATION_PRIORITY_HIGH";
                case ConfigurationPriority.Low:    return "Properties.Resources.CONFIGURATION_PRIORITY_LOW";
                case ConfigurationPriority.NotUsed:return "Properties.Resources.CONFIGURATION_PRIORITY_NOT_USED";
                // Standard and any undefined enum value map to the standard key.
                default:                           return "Properties.Resources.CONFIGURATION_PRIORITY_STANDARD";
            }
        }
    }
}
