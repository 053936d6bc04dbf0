using CALVETIX.IPEmotion.Base.Properties;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>Base skin.</summary>
    /// <date>2008-06-25</date>
    public class BaseSkin
    {
        #region public

        /// <summary>Gets or sets the name.</summary>
        public string Name
        {
            // No checks are made, so null is a valid name.
            get { return name; }
            set { name = value; }
        }

        /// <summary>Gets or sets the caption.</summary>
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        /// <summary>Gets or sets the hudSkin.</summary>
        public string HudSkin
        {
            get { return hudSkin; }
            set { hudSkin = value; }
        }

        #endregion public

        #region private

        private string name;
        private string caption;
        private string hudSkin;

        #endregion private
    }
}
