using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Parameter container class for PluginTemplateChild of template nodes.
    /// </summary>
    public class PluginTemplateChildList : PluginObject
    {
        #region Constants

        /// <summary>
        /// Parameter constant for the child maximum count.
        /// </summary>
        public const string PARAMETER_MAX_COUNT = "maxCount";

        /// <summary>
        /// Parameter constant for the child minimum count.
        /// </summary>
        public const string PARAMETER_MIN_COUNT = "minCount";

        /// <summary>
        /// Parameter constant for the maximum channel count.
        /// </summary>
        public const string PARAMETER_MAX_CHANNEL_COUNT = "maxChannelCount";

        /// <summary>
        /// Parameter constant of the change component notification.
        /// </summary>
        public const string PARAMETER_CHANGE_COMPONENT_NOTIFICATION = "changeComponentNotification";
        #endregion // Constants

        #region Properties

        /// <summary>
        /// Gets or sets the minimum child node count.
        /// </summary>
        /// <value>The minimum child node count.</value>
        public int MinChildNodeCount
        {
            get
            {
                // An unset minimum gives 0 and an unset maximum gives 65535, the same defaults as
                // PluginTemplateChild.
                return (int)GetValue(PARAMETER_MIN_COUNT, 0);
            }
            set
            {
                ChangeValue(PARAMETER_MIN_COUNT, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum child node count.
        /// </summary>
        /// <value>The maximum child node count.</value>
        public int MaxChildNodeCount
        {
            get
            {
                return (int) GetValue(PARAMETER_MAX_COUNT, PluginTemplateChild.maxCountMax);
            }
            set
            {
                ChangeValue(PARAMETER_MAX_COUNT, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum channel count.
        /// </summary>
        /// <value>The maximum channel count.</value>
        public int MaxChannelCount
        {
            get
            {
                // An unset channel limit also falls back to the shared 65535 bound.
                return (int)GetValue(PARAMETER_MAX_CHANNEL_COUNT, PluginTemplateChild.maxCountMax);
            }


            set
            {
                ChangeValue(PARAMETER_MAX_CHANNEL_COUNT, value);
            }
        }

        /// <summary>
        /// Gets the change component notification.
        /// </summary>
        /// <value>The change component notification.</value>
        public string ChangeComponentNotification
        {
            get
            {
                return (string)GetValue(PARAMETER_CHANGE_COMPONENT_NOTIFICATION, string.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_CHANGE_COMPONENT_NOTIFICATION, value);
            }
        }

        /// <summary>
        /// Gets the complete template child list.
        /// </summary>
        /// <returns>The complete child nodes.</returns>
        public List<PluginTemplateChild> GetCompleteTemplateChildList()
        {
            List<PluginTemplateChild> list = new List<PluginTemplateChild>();

            // Only direct children of type PluginTemplateChild are collected; other kinds of child
            // are skipped and nested groups are not searched.
            foreach (PluginObject child in childList)
            {
                if (child is PluginTemplateChild)
                {
                    list.Add(child as PluginTemplateChild);
                }
            }

            return list;
        }

        /// <summary>
        /// Appends the template children of the given group to the list, keeping their order and
        /// not clearing the list first.
        /// </summary>
        private void AddTemplateChildListOfGroup(ICollection<PluginTemplateChild> list, ParamObject group)
        {
            foreach (PluginObject child in group.ChildList)
            {
                if (child is PluginTemplateChild)
                {
                    list.Add(child as PluginTemplateChild);
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the channel link template.
        /// </summary>
        /// <returns>The channel link template. May be null.</returns>
        public PluginTemplate GetChannelLinkTemplate()
        {            
            // A fresh list is built on each call, so callers may change it without affecting the
            // container.
            List<PluginTemplateChild> childList = GetCompleteTemplateChildList();

            foreach (PluginTemplateChild childNode in childList)
            {
                // A child whose Init failed leaves Template null; such a child is skipped.
                if (childNode.Template != null && childNode.Template.IsChannelLink())
                {
                    // The first child in list order that has a channel link template is returned.
                    return childNode.Template;
                }
            }

            return null;
        }

        #endregion

    }
}
