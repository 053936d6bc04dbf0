namespace CALVETIX.Acquisition.Model.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("CALVETIX.Acquisition.Model.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ADDRESSING_TYPE_DIRECT
        {
            get { return ResourceManager.GetString("ADDRESSING_TYPE_DIRECT", resourceCulture); }
        }

        internal static string ADDRESSING_TYPE_PBYTE
        {
            get { return ResourceManager.GetString("ADDRESSING_TYPE_PBYTE", resourceCulture); }
        }

        internal static string ADDRESSING_TYPE_PLONG
        {
            get { return ResourceManager.GetString("ADDRESSING_TYPE_PLONG", resourceCulture); }
        }

        internal static string ADDRESSING_TYPE_PLONGLONG
        {
            get { return ResourceManager.GetString("ADDRESSING_TYPE_PLONGLONG", resourceCulture); }
        }

        internal static string ADDRESSING_TYPE_PWORD
        {
            get { return ResourceManager.GetString("ADDRESSING_TYPE_PWORD", resourceCulture); }
        }

        internal static string ADDRESSING_TYPE_UNKNOWN
        {
            get { return ResourceManager.GetString("ADDRESSING_TYPE_UNKNOWN", resourceCulture); }
        }

        internal static string AXIS_TYPE_COM
        {
            get { return ResourceManager.GetString("AXIS_TYPE_COM", resourceCulture); }
        }

        internal static string AXIS_TYPE_CURVE
        {
            get { return ResourceManager.GetString("AXIS_TYPE_CURVE", resourceCulture); }
        }

        internal static string AXIS_TYPE_FIX
        {
            get { return ResourceManager.GetString("AXIS_TYPE_FIX", resourceCulture); }
        }

        internal static string AXIS_TYPE_RES
        {
            get { return ResourceManager.GetString("AXIS_TYPE_RES", resourceCulture); }
        }

        internal static string AXIS_TYPE_STD
        {
            get { return ResourceManager.GetString("AXIS_TYPE_STD", resourceCulture); }
        }

        internal static string AXIS_TYPE_UNDEFINED
        {
            get { return ResourceManager.GetString("AXIS_TYPE_UNDEFINED", resourceCulture); }
        }

        internal static string BUS_LOAD_NOT_CALCULABLE
        {
            get { return ResourceManager.GetString("BUS_LOAD_NOT_CALCULABLE", resourceCulture); }
        }

        internal static string BYTES
        {
            get { return ResourceManager.GetString("BYTES", resourceCulture); }
        }

        internal static string CALIBRATION_ACCESS_CALIBRATION
        {
            get { return ResourceManager.GetString("CALIBRATION_ACCESS_CALIBRATION", resourceCulture); }
        }

        internal static string CALIBRATION_ACCESS_NO_CALIBRATION
        {
            get { return ResourceManager.GetString("CALIBRATION_ACCESS_NO_CALIBRATION", resourceCulture); }
        }

        internal static string CALIBRATION_ACCESS_NOT_IN_MCD_SYSTEM
        {
            get { return ResourceManager.GetString("CALIBRATION_ACCESS_NOT_IN_MCD_SYSTEM", resourceCulture); }
        }

        internal static string CALIBRATION_ACCESS_OFFLINE_CALIBRATION
        {
            get { return ResourceManager.GetString("CALIBRATION_ACCESS_OFFLINE_CALIBRATION", resourceCulture); }
        }

        internal static string CALIBRATION_ACCESS_UNKNOWN
        {
            get { return ResourceManager.GetString("CALIBRATION_ACCESS_UNKNOWN", resourceCulture); }
        }

        internal static string DAQ_LIST_FILL_LEVEL_NOT_INCALCULABLE
        {
            get { return ResourceManager.GetString("DAQ_LIST_FILL_LEVEL_NOT_INCALCULABLE", resourceCulture); }
        }

        internal static string DEPOSIT_TYPE_ABSOLUTE
        {
            get { return ResourceManager.GetString("DEPOSIT_TYPE_ABSOLUTE", resourceCulture); }
        }

        internal static string DEPOSIT_TYPE_DIFFERENCE
        {
            get { return ResourceManager.GetString("DEPOSIT_TYPE_DIFFERENCE", resourceCulture); }
        }

        internal static string DEPOSIT_TYPE_UNKNOWN
        {
            get { return ResourceManager.GetString("DEPOSIT_TYPE_UNKNOWN", resourceCulture); }
        }

        internal static string FILL_LEVEL_DYNAMIC_DAQ_LIST_FORMAT
        {
            get { return ResourceManager.GetString("FILL_LEVEL_DYNAMIC_DAQ_LIST_FORMAT", resourceCulture); }
        }

        internal static string INDEX_MODE_ALTERNATE_CURVES
        {
            get { return ResourceManager.GetString("INDEX_MODE_ALTERNATE_CURVES", resourceCulture); }
        }

        internal static string INDEX_MODE_ALTERNATE_WITH_X
        {
            get { return ResourceManager.GetString("INDEX_MODE_ALTERNATE_WITH_X", resourceCulture); }
        }

        internal static string INDEX_MODE_ALTERNATE_WITH_Y
        {
            get { return ResourceManager.GetString("INDEX_MODE_ALTERNATE_WITH_Y", resourceCulture); }
        }

        internal static string INDEX_MODE_COLUMN_DIR
        {
            get { return ResourceManager.GetString("INDEX_MODE_COLUMN_DIR", resourceCulture); }
        }

        internal static string INDEX_MODE_ROW_DIR
        {
            get { return ResourceManager.GetString("INDEX_MODE_ROW_DIR", resourceCulture); }
        }

        internal static string INDEX_MODE_UNKNOWN
        {
            get { return ResourceManager.GetString("INDEX_MODE_UNKNOWN", resourceCulture); }
        }

        internal static string MONOTONY_DECREASE
        {
            get { return ResourceManager.GetString("MONOTONY_DECREASE", resourceCulture); }
        }

        internal static string MONOTONY_INCREASE
        {
            get { return ResourceManager.GetString("MONOTONY_INCREASE", resourceCulture); }
        }

        internal static string MONOTONY_MONOTONOUS
        {
            get { return ResourceManager.GetString("MONOTONY_MONOTONOUS", resourceCulture); }
        }

        internal static string MONOTONY_NOT_MONOTON
        {
            get { return ResourceManager.GetString("MONOTONY_NOT_MONOTON", resourceCulture); }
        }

        internal static string MONOTONY_STRICT_DECREASE
        {
            get { return ResourceManager.GetString("MONOTONY_STRICT_DECREASE", resourceCulture); }
        }

        internal static string MONOTONY_STRICT_INCREASE
        {
            get { return ResourceManager.GetString("MONOTONY_STRICT_INCREASE", resourceCulture); }
        }

        internal static string MONOTONY_STRICT_MONOTON
        {
            get { return ResourceManager.GetString("MONOTONY_STRICT_MONOTON", resourceCulture); }
        }

        internal static string MONOTONY_UNKNOWN
        {
            get { return ResourceManager.GetString("MONOTONY_UNKNOWN", resourceCulture); }
        }

        internal static string OF
        {
            get { return ResourceManager.GetString("OF", resourceCulture); }
        }

        internal static string SIGNALS
        {
            get { return ResourceManager.GetString("SIGNALS", resourceCulture); }
        }
    }
}
