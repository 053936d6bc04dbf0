using CALVETIX.IPEmotion.Base.Properties;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>User template.</summary>
    /// <date>2008-08-21</date>
    public class UserTemplate
    {
        #region public

        /// <summary>Gets or sets the Name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the Comment.</summary>
        public string Comment { get; set; }

        /// <summary>Gets or sets the Reference.</summary>
        public string Reference { get; set; }

        #endregion public
    }
}
