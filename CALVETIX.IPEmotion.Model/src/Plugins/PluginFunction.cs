using System;
using System.Drawing;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Parameter container class for the function node of plugin.xml.
    /// </summary>
    public class PluginFunction : PluginMember
    {
        #region Constants

        /// <summary>
        /// Parameter name constant for the caption parameter.
        /// </summary>
		public const string PARAMETER_CAPTION = "caption";   
     
        /// <summary>
        /// Parameter name constant for the description parameter.
        /// </summary>
		public const string PARAMETER_DESCRIPTION = "description";

        /// <summary>
        /// Parameter name constant for the symbol parameter.
        /// </summary>
		public const string PARAMETER_SYMBOL = "symbol";

        /// <summary>
        /// Parameter name constant for the visible parameter.
        /// </summary>
		public const string PARAMETER_VISIBLE = "visible";        

        /// <summary>
        /// Parameter name constant for the begin group parameter.
        /// </summary>
        public const string PARAMETER_BEGIN_GROUP = "beginGroup";

        /// <summary>
        /// Parameter name constant for the configuration parameter.
        /// </summary>
        public const string PARAMETER_CONFIGURATION = "configuration";

        /// <summary>
        /// Parameter name constant for the acquistion parameter.
        /// </summary>
        public const string PARAMETER_ACQUISITION = "acquisition";
        #endregion

        #region Properties

        /// <summary>
        /// Gets the member type.
        /// </summary>
        public override PluginMemberType MemberType
        {
            get { return PluginMemberType.Function; }
        }

        /// <summary>
        /// Gets the caption.
        /// </summary>
		public string Caption
        {
			get
			{
                return (string) GetValue(PARAMETER_CAPTION, string.Empty);
			}
            set
            {
                ChangeValue(PARAMETER_CAPTION, value);
            }
        }

        /// <summary>
        /// Gets the functions description.
        /// </summary>
		public string Description
		{
            get { return (string)GetValue(PARAMETER_DESCRIPTION, string.Empty); }
            set { ChangeValue(PARAMETER_DESCRIPTION, value); }
		}

        /// <summary>
        /// Gets the symbol of the function.
        /// </summary>
        public byte[] Symbol
        {
            // Null means no symbol is stored.
            get { return (byte[])GetValue(PARAMETER_SYMBOL, null); }
            set { ChangeValue(PARAMETER_SYMBOL, value); }
        }

        /// <summary>
        /// Gets the symbol as string.
        /// </summary>
        public string SymbolString
        {
            get
            {
               // A missing symbol becomes an empty string, so the getter never returns null.
               if (Symbol == null)
               {
                  return string.Empty;
               }
               return Convert.ToBase64String(Symbol);
            }
            set
            {
               // The value must be valid Base64; null or a malformed string throws. An empty
               // string yields an empty array, not null.
               Symbol = Convert.FromBase64String(value);
            }
        }

        /// <summary>
        /// Gets the small symbol.
        /// </summary>
        public Bitmap SmallSymbol
        {
            // The small glyph is scaled to 16 pixels, while the large glyph uses the stored image
            // as it is.
            get { return PluginHelper.GetStretchedGlyph(Symbol, 16); }
        }
         
        /// <summary>
        /// Gets the large symbol.
        /// </summary>
        public Bitmap LargeSymbol
        {
            get { return GetGlyph(Symbol); }
        }

        /// <summary>
        /// Gets a value indicating whether to be displayed in the toolbox..
        /// </summary>
        public bool Visible
        {
            // Functions are hidden by default, unlike template children, which are visible by
            // default.
            get { return (bool)GetValue(PARAMETER_VISIBLE, false); }
            set { ChangeValue(PARAMETER_VISIBLE, value); }
        }

        /// <summary>
        /// Gets the begin group value. In case of TRUE the function begins a new group.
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
        /// Gets a value indicating whether the confiuration is to be performed.
        /// </summary>
        public bool Configuration
        {
            // Configuration defaults to true and acquisition defaults to false when the parameter
            // is absent.
            get { return (bool)GetValue(PARAMETER_CONFIGURATION, true); }
            set { ChangeValue(PARAMETER_CONFIGURATION, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the acquistion is to be performed.
        /// </summary>
        public bool Acquisition
        {
            get { return (bool)GetValue(PARAMETER_ACQUISITION, false); }
            set { ChangeValue(PARAMETER_ACQUISITION, value); }
        }
        #endregion // Properties        
    }

     /// <summary>
    /// Parameter container class for a script function node of plugin.xml.
    /// </summary>
    public class PluginFunctionScript : PluginFunction
    {

    }

    /// <summary>
    /// Parameter container class for function nodes of plugin.xml.
    /// </summary>
    public class PluginFunctionList : PluginObject
    {

    }

    /// <summary>
    /// Settings of an IPEmotion template.
    /// </summary>
public class PluginTemplateSettings : ParamObject
   {
      #region Constants

      /// <summary>
      /// Version of the used ipeConfig model for the signal pool and screen layout. 
      /// This has to be increased with every change to the model.
      /// Backwards or forwards compatibility is not validated.
      /// </summary>
      public const int ModelVersion = 1;

      /// <summary>
      /// Parameter name constant for the priority parameter.
      /// </summary>
      public const string PARAMETER_PRIORITY = "priority";
        #endregion
       
        #region Fields

        /// <summary>
        /// Gets or sets the default priority.
        /// </summary>
        public ConfigurationPriority DefaultPriority { get; set; }

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Gets the priority.
        /// </summary>
        public ConfigurationPriority Priority
        {
            // A stored priority takes precedence; DefaultPriority is only the fallback and is
            // never written back.
            get { return (ConfigurationPriority)GetValue(PARAMETER_PRIORITY, DefaultPriority); }
            // SetOrAddValue creates the parameter if it is missing, so the first assignment also
            // stores it.
            set { SetOrAddValue(PARAMETER_PRIORITY, value); }
        }

        /// <summary>
        /// gets or sets the priority as string.
        /// </summary>
        public string PriorityString
        {
            get { return ConfigurationPriorityHelper.GetPriorityString(Priority); }
            // String round trips depend on ConfigurationPriorityHelper mapping both ways.
            set { Priority = ConfigurationPriorityHelper.GetPriority(value); }
        }
        #endregion // Properties        
    }
}
