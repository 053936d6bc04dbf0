using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Defines the grid setup tree of MAL
    /// </summary>
    public class MalUiColumnConfigurationSetupTree : MalPoolObject
    {
        #region properties

        /// <summary>
        /// Container column list property
        /// </summary>
        public MalUiColumnList UiColumnList
        {
            get
            {
                foreach (ParamObject pObj in ChildList)
                {
                    MalUiColumnList malUiColumnList = pObj as MalUiColumnList;
                    if (malUiColumnList != null)
                    {
                        return malUiColumnList;
                    }
                }
                // Unlike the UI-control lists, a missing column list is not created here. Callers
                // must handle null.
                return null;
            }
        }

        #endregion
    }

    /// <summary>
    /// Defines the grid setup tree of MAL
    /// </summary>
    public class MalUiColumnConfigurationChannelGrid : MalPoolObject
    {
        #region properties

        /// <summary>
        /// Container column list property
        /// </summary>
        public MalUiColumnList UiColumnList
        {
            get
            {
                foreach (ParamObject pObj in ChildList)
                {
                    MalUiColumnList malUiColumnList = pObj as MalUiColumnList;
                    if (malUiColumnList != null)
                    {
                        return malUiColumnList;
                    }
                }
                // Returns null when there is no column list child; nothing is added.
                return null;
            }
        }

        #endregion
    }

    /// <summary>
    /// class defines the UI-Configuration-node
    /// </summary>
    public class MalUiColumnConfiguration : MalPoolObject
    {
        #region properties

        /// <summary>
        /// Container column list property
        /// </summary>
        public MalUiColumnList UiColumnList
        {
            get
            {
                foreach (ParamObject pObj in ChildList)
                {
                    MalUiColumnList malUiColumnList = pObj as MalUiColumnList;
                    if (malUiColumnList != null)
                    {
                        return malUiColumnList;
                    }
                }
                // Returns null when there is no column list child. This is the same rule as the
                // other configuration nodes.
                return null;
            }
        }

        #endregion
    }
}
