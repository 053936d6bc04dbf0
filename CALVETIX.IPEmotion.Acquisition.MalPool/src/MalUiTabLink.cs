using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Class defines the UI-tab-link of MAL.
    /// </summary>
    public class MalUiTabLink : MalPoolObjectWithType
    {
        #region member data

        private MalUiTab uiTab;

        #endregion
        #region properties

        /// <summary>
        /// uiTab property
        /// </summary>
        public MalUiTab UiTab
        {
            get { return uiTab; }

            set
            {
                uiTab = value;
                // Setting the tab copies its type id and name into this link, so they stay matched
                // by Init and by the tab's rename handlers. A null tab throws here.
                TypeId = uiTab.TypeId;
                TypeName = uiTab.TypeName;
            }
        }

        #endregion
        #region public methods

        /// <summary>
        /// This function connect the MalUiTabLyink with its corresponding MalUiTab
        /// </summary>
        /// <param name="uiTabList">List containing all UiTabs</param>
        /// <returns>True if connect succeeded</returns>
        public bool Init(List<MalUiTab> uiTabList)
        {
            // look for corresponding Uitab
            foreach (MalUiTab malUiTab in uiTabList)
            {
                // Matching is by type id only, ignoring case, which is the same comparison
                // MalUiTab.TypeIdChanged uses. The first match wins.
                if (string.Compare(TypeId, malUiTab.TypeId, true) == 0)
                {
                    uiTab = malUiTab;
                    return true;
                }
            }

            // should not happen
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "MAL_POOL", "MalUiTabLink {0} ({1}) not found", TypeId, TypeName);
            // When no tab matches, uiTab keeps its previous value, possibly null, and only a trace
            // entry records the miss.
            return false;
        }
        #endregion
    }
}
