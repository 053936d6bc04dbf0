using System.Collections.Generic;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Base class for all child templates.
    /// </summary>
    public class PluginTemplateChild : PluginObjectWithType
    {
        #region Constants

        /// <summary>
        /// Constant for minimum count.
        /// </summary>
        private const int minCountMin = 0;

        /// <summary>
        /// Constant for maximum count.
        /// </summary>
        public const int maxCountMax = 65535;

        /// <summary>
        /// Parameter constant for the child minimum count.
        /// </summary>
        public const string PARAMETER_MIN_COUNT = "minCount";

        /// <summary>
        /// Parameter constant for the child maximum count.
        /// </summary>
        public const string PARAMETER_MAX_COUNT = "maxCount";

        /// <summary>
        /// Parameter constant for the default count.
        /// </summary>
        public const string PARAMETER_DEFAULT_COUNT = "defaultCount";

        /// <summary>
        /// Parameter constant of the child visible state.
        /// </summary>
        public const string PARAMETER_VISIBLE = "visible";

        /// <summary>
        /// Parameter constant of the child begin group state.
        /// </summary>
        public const string PARAMETER_BEGIN_GROUP = "beginGroup";

        /// <summary>
        /// Parameter constant of the validation.
        /// </summary>
        public const string PARAMETER_VALIDATION = "validation";

        #endregion // Constants

        #region Fields

        /// <summary>
        /// The reference to the template.
        /// </summary>
        protected PluginTemplate malTemplate = null;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Gets or sets the minimum count.
        /// </summary>
        /// <value>The minimum count.</value>
        public int MinCount
        {
            get
            {
                // When no minCount parameter is stored, the getter falls back to 0, so a child is
                // optional unless the template sets a minimum.
                return (int)GetValue(PARAMETER_MIN_COUNT, minCountMin);
            }                 
            set
            {
                ChangeValue(PARAMETER_MIN_COUNT, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum count.
        /// </summary>
        public int MaxCount
        {
            get
            {
                // Falls back to 65535 when no maxCount is stored, which is the same upper bound
                // the child list uses.
                return (int)GetValue(PARAMETER_MAX_COUNT, maxCountMax);
            }
            set
            {
                ChangeValue(PARAMETER_MAX_COUNT, value);
            }
        }

        public int DefaultCount
        {
            get
            {
                // The default count falls back to the current MinCount rather than to a constant,
                // so changing MinCount also moves an unset default count.
                return (int)GetValue(PARAMETER_DEFAULT_COUNT, MinCount);
            }
            set
            {
                ChangeValue(PARAMETER_DEFAULT_COUNT, value);
            }
        }

        /// <summary>
        /// Gets or sets the visible state.
        /// </summary>
        public bool Visible
        {
            get
            {
                // Children are visible unless a visible parameter is stored as false.
                return (bool)GetValue(PARAMETER_VISIBLE, true);
            }
            set
            {
                ChangeValue(PARAMETER_VISIBLE, value);
            }
        }

        /// <summary>
        /// Gets or sets the begin group state. If this node shall have a new group behavior TRUE shall be set.
        /// </summary>
        public bool BeginGroup
        {
            get
            {
                return (bool)GetValue(PARAMETER_BEGIN_GROUP, false);
            }
            set
            {
                ChangeValue(PARAMETER_BEGIN_GROUP, value);
            }
        }

        /// <summary>
        /// Gets or sets the validation.
        /// </summary>
        public string Validation
        {
            get { return (string)GetValue(PARAMETER_VALIDATION, string.Empty); }
            set { ChangeValue(PARAMETER_VALIDATION, value); }
        }

        /// <summary>
        /// The reference to the template. May be null in case of a failure.
        /// </summary>
        public PluginTemplate Template
        {
            get { return malTemplate; }
            // The setter dereferences the assigned template, so assigning null throws even though
            // the getter may return null.
            set 
            { 
                malTemplate = value;
                // The type id and name are copied at assignment time and are not updated if the
                // template changes them later.
                TypeId = malTemplate.TypeId;
                TypeName = malTemplate.TypeName; 
            }
        }

        #endregion // Properties

        #region Public methods

		/// <summary>
		/// Looks up the template of this child in the specified description.
		/// </summary>
		/// <param name="description">The description holding the templates.</param>
		/// <returns>True in case of success or otherwise false.</returns>
        public bool Init(PluginDescription description)
        {
            // Only the first template whose TypeId matches wins, and the comparison ignores case.
            foreach (PluginTemplate child in description.TemplateList)
            {
                if (string.Compare(TypeId, child.TypeId, true) == 0)
                {
                    // Init stores the field directly and does not copy TypeId or TypeName the way
                    // the Template setter does.
                    malTemplate = child;
                    
                    return true;
                }
            }

            // Fault handling
            IpeTrace.Trace(IpeTrace.Severity.Critical, IpeTrace.Filter.Configuration, "MAL_POOL", "PluginTemplateChild {0} ({1}) not found", this.TypeId, this.TypeName);

            return false;
        }

        /// <summary>
        /// Returns TRUE if the template of this child has to be shown in the settings tree
        /// </summary>
        public bool ShowInSettingsTree()
        {
            // Each check below is a reason to keep the template out of the settings tree; a
            // missing template or child list counts as hidden.
            if (malTemplate == null || malTemplate.TemplateChildList == null)
            {
                return false;
            }

            if (!malTemplate.CanClassTypeHavePriority())
            {
                return false;
            }

            if (!malTemplate.Visible)
            {
                return false;
            }

            if (string.IsNullOrEmpty(malTemplate.ComponentCaption))
            {
                return false;
            }

            // Only optional children (minimum count 0) appear in the settings tree.
            return (this.MinCount == 0);
        }

        /// <summary>
        /// add templates into settings tree
        /// </summary>
        public void AddTemplatesForSettings(List<PluginTemplate> list, Dictionary<PluginTemplate, PluginTemplate> map)
        {
            // Unresolved children add nothing.
            if (malTemplate == null)
            {
                return;
            }

            // The map guards against duplicates, so a template reached through several children is
            // listed once, in first-seen order.
            if (ShowInSettingsTree()
                && !map.ContainsKey(malTemplate))
            {
                map.Add(malTemplate, malTemplate);
                list.Add(malTemplate);                
            }
        }

        public bool IsAddable(IPluginNodeIPEmotion ipeNode)
        {
            // Whether or not a validation is present, the method returns true.
            if (Validation != string.Empty)
            {
               return true;
            }

            return true;
        }
        #endregion // Public methods
    }
}
