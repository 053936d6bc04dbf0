using System.Collections.Generic;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents an IP member inside a MAL-object. 
    /// </summary>
    public class PluginUiTabLink : PluginObjectWithType
    {
        /// <summary>
        /// The ui tab link.
        /// </summary>
        private PluginUiTab uiTab;

        #region properties

        /// <summary>
        /// The ui tab.
        /// </summary>
        public PluginUiTab UiTab
        {
            get { return uiTab; }
            set
            {
                uiTab = value;
                // Copying ID and name happens through the setters; a null tab throws a
                // NullReferenceException here.
                TypeId = uiTab.TypeId;
                TypeName = uiTab.TypeName;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Initializes the tab link by searching the ip member in the specified list.
        /// </summary>
        /// <param name="uiTabList">The ui tab list to search in.</param>
        /// <returns>True on success.</returns>
        public bool Init(List<PluginUiTab> uiTabList)
        {
            foreach (PluginUiTab uiTab in uiTabList)
            {
                // The first tab with a case-insensitively matching ID wins; the name is not
                // compared.
                if (string.Compare(TypeId, uiTab.TypeId, true) == 0)
                {
                    // Sets the field directly, so TypeId and TypeName are not recopied as the
                    // UiTab setter would.
                    this.uiTab = uiTab;
                    return true;
                }
            }
            // Failure is only traced; uiTab keeps its previous value.
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Configuration, "UIP", "MalUiTabLink {0} ({1}) not found", this.TypeId, this.TypeName);
            return false;
        }
        #endregion
    }
}
