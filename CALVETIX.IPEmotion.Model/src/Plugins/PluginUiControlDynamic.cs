using System;
using CALVETIX.IPEmotion.Model.Plugins;
using CALVETIX.Shared.Base.ErrorHandling;


namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
    /// Represents a plugin user ui control with dynamic size.
	/// </summary>
    public class PluginUiControlDynamic : PluginUiControl
	{
        /// <summary>
        /// The ui control member.
        /// </summary>
        public const string PARAMETER_MEMBER = "member";

        /// <summary>
        /// The ui control X location on the panel.
        /// </summary>
        public const string PARAMETER_LOCATION_X = "locationX";

        /// <summary>
        /// The ui control Y location on the panel.
        /// </summary>
        public const string PARAMETER_LOCATION_Y = "locationY";

        /// <summary>
        /// The ui control vertical size.
        /// </summary>
        public const string PARAMETER_SIZE_X = "sizeX";

        /// <summary>
        /// The ui control horizontal size.
        /// </summary>
        public const string PARAMETER_SIZE_Y = "sizeY";

        /// <summary>
        /// The ui control line count.
        /// </summary>
        public const string PARAMETER_LINE_COUNT = "lineCount";

        /// <summary>
        /// The default vertical size.
        /// </summary>
        public const int defaultSizeY = 19;

        #region properties
        /// <summary>
        /// The ui control X location on the panel.
        /// </summary>
        public int LocationX
        {
            // Falls back to defaultPosX, which derived constructors overwrite, so the default
            // differs per control type.
            get { return (int)GetValue(PARAMETER_LOCATION_X, defaultPosX); }
            set { ChangeValue(PARAMETER_LOCATION_X, value); }
        }

        /// <summary>
        /// The ui control Y location on the panel.
        /// </summary>
        public int LocationY
        {
            // Six is the default Y offset when no location is stored.
            get { return (int)GetValue(PARAMETER_LOCATION_Y, 6); }
            set { ChangeValue(PARAMETER_LOCATION_Y, value); }
        }

        /// <summary>
        /// The ui control horizontal size.
        /// </summary>
        public int SizeX
        {
            get { return (int)GetValue(PARAMETER_SIZE_X, defaultSizeX); }
            set { ChangeValue(PARAMETER_SIZE_X, value); }
        }

        /// <summary>
        /// The ui control vertical size.
        /// </summary>
        public virtual int SizeY
        {
            // Fixed height; the setter discards writes, and subclasses that need other heights
            // override this.
            get { return defaultSizeY; }
            set { /* do nothing */ }
        }

        /// <summary>
        /// The ui control line count.
        /// </summary>
        public virtual int LineCount
        {
            // The fallback reads defaultLineCount when called, so a value a subclass constructor
            // sets takes effect.
            get { return (int)GetValue(PARAMETER_LINE_COUNT, defaultLineCount); }
            set { ChangeValue(PARAMETER_LINE_COUNT, value); }
        }

        /// <summary>
        /// The name of the associated member.
        /// </summary>
        public override string MemberName
        {
            // This override keeps the member name in the parameter store instead of the base class
            // field, so the base field stays unused here.
            get { return (String)GetValue(PARAMETER_MEMBER, String.Empty); }
            set { ChangeValue(PARAMETER_MEMBER, value); }
        }
        #endregion

        #region members
        /// <summary>
        /// The recommended default horizontal size when using IPMembers.
        /// </summary>
        protected int defaultSizeX = 100;

        /// <summary>
        /// The recommended default X-position when using IPmembers
        /// </summary>
        protected int defaultPosX = 150;

        /// <summary>
        /// The default line count.
        /// </summary>
        public int defaultLineCount = 1;

        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlDynamic()
            :base()
		{
		}
		#endregion
	}
}
