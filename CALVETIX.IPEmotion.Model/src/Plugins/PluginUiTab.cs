using System;
using System.Collections;
using System.IO;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui tab.
    /// </summary>
    public class PluginUiTab : PluginObjectWithType
    {
        /// <summary>
        /// The UI tab model version.
        /// </summary>
        public const int ModelVersion = 1;

        #region PARAMETERS
        /// <summary>
        /// The persistent local index of this tab.
        /// </summary>
        public const string PARAMETER_TAB_INDEX = "tabIndex";

        /// <summary>
        /// The caption of this tab.
        /// </summary>
        public const string PARAMETER_CAPTION = "caption";

        /// <summary>
        /// The description of this tab.
        /// </summary>
        public const string PARAMETER_DESCRIPTION = "description";
        #endregion

        #region members
        /// <summary>
        /// The MAL-description reference.
        /// </summary>
        private PluginDescription malDescription;

        #endregion

        #region properties
        /// <summary>
        /// The MAL-description reference.
        /// </summary>
        public PluginDescription MalDescription
        {
            set { malDescription = value; }
            get { return malDescription; }
        }

        #endregion

        #region methods
        /// <summary>
        /// Called if TypeId changed.
        /// </summary>
        /// <param name="oldTypeId">The old TypeId.</param>
        /// <param name="newTypeId">The new TypeId.</param>
        protected override void TypeIdChanged(string oldTypeId, string newTypeId)
        {
            // all MAL files must be set
            if (malDescription == null) { return; }

            // for every template
            foreach(PluginTemplate pluginTemplate in malDescription.TemplateList)
            {
                // if this tab is used
                if(pluginTemplate.UiLinkList != null)
                {
                    // change TypeId (because we're attached there)
                    foreach (PluginUiTabLink tabLink in pluginTemplate.UiLinkList)
                    {
                        // modify TypeId
                        if (string.Compare(oldTypeId, tabLink.TypeId, true) == 0)
                        {
                            // Type IDs match case-insensitively, while type names below match
                            // case-sensitively.
                            tabLink.TypeId = newTypeId;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called whenever the type name has changed.
        /// </summary>
        /// <param name="oldTypeName">Previous type name.</param>
        /// <param name="newTypeName">New type name.</param>
        protected override void TypeNameChanged(string oldTypeName, string newTypeName)
        {
            // all MAL files must be set
            if (malDescription == null) { return; }

            // for every template
            foreach (PluginTemplate pluginTemplate in malDescription.TemplateList)
            {
                // if this tab is used
                if (pluginTemplate.UiLinkList != null)
                {
                    // change TypeName (because we're attached there)
                    foreach (PluginUiTabLink tabLink in pluginTemplate.UiLinkList)
                    {
                        // modify TypeName
                        if (string.Compare(oldTypeName, tabLink.TypeName) == 0)
                        {
                            // A case-sensitive compare, unlike the ID match above.
                            tabLink.TypeName = newTypeName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the current setting.
        /// </summary>
        /// <returns>True if syntax is ok, otherwise false.</returns>
        public override bool Validate()
        {
            bool retVal = base.Validate();
            return retVal;
        }

        /// <summary>
        /// Saves this measurement object.
        /// </summary>
        /// <param name="newPathName">The path of the new file.</param>
        /// <returns>True on success.</returns>
        public bool Save(string newPathName)
        {
            // validate path name
            if (!newPathName.EndsWith(Path.DirectorySeparatorChar.ToString())) { newPathName += Path.DirectorySeparatorChar; }

            // open document
            XmlModelWriter document = new XmlModelWriter(newPathName + TypeName + ".IUT", DocumentType.MalUiTab, ModelVersion);
            document.Write(this);

            // close document
            document.Close();
            // Always true; write failures appear as exceptions rather than as false.
            return true;
        }
        #endregion        

        #region properties

        /// <summary>
        /// The local index of this tab dialog.
        /// </summary>
        public int LocalTabDialogIndex
        {
            // Unset tabs sort last because they default to int.MaxValue.
            get { return (int)GetValue(PARAMETER_TAB_INDEX, int.MaxValue); }
            set { ChangeValue(PARAMETER_TAB_INDEX, value); }
        }

        /// <summary>
        /// The global tab index.
        /// </summary>
        public int GlobalTabDialogIndex
        {
            get { return globalTabDialogIndex; }
            // A runtime field at -1 until assigned, not persisted through the parameter store.
            set { globalTabDialogIndex = value; }
        }

        /// <summary>
        /// The caption of this tab.
        /// </summary>
        public string Caption
        {
            get { return (String)GetValue(PARAMETER_CAPTION, string.Empty); }
            set { ChangeValue(PARAMETER_CAPTION, value); }
        }

        /// <summary>
        /// The description of this tab.
        /// </summary>
        public string Description
        {
            get { return (String)GetValue(PARAMETER_DESCRIPTION, string.Empty); }
            set { ChangeValue(PARAMETER_DESCRIPTION, value); }
        }

        /// <summary>
        /// Returns the actual ui control list.
        /// </summary>
        public IList UiControlList
        {
            get
            {
                // look for list, if no one is defined add new ui control list
                foreach (var childObject in ChildList)
                {
                    if (childObject is PluginUiControlList)
                    {
                        // Returns the child list of the first control list found, not the list
                        // object itself.
                        return childObject.ChildList;
                    }                    
                }

                // no list found, therefor add a new one
                var uiControlList = new PluginUiControlList();
                // AddChild, unlike the direct childList.Add in UiCondition, may run the base
                // class's add logic.
                AddChild(uiControlList);
                return uiControlList.ChildList;
            }
        }

        /// <summary>
        /// Returns the actual ui control list.
        /// </summary>
        public PluginUiCondition UiCondition
        {
            get
            {
                // look for condition, if no one is defined simply return 'true'
                foreach (var childObject in ChildList)
                {
                    if (childObject is PluginUiCondition)
                    {
                        return (PluginUiCondition)childObject;
                    }
                }

                // no ui condition found, therefor add a new one
                var uiCondition = new PluginUiCondition();
                // Reading adds a condition if none exists, so the getter never returns null.
                childList.Add(uiCondition);
                return uiCondition;
            }
            set
            {
                // first remove potential existing condition
                if (UiCondition != null)
                {
                    // Always true since the getter never returns null; the getter may create the
                    // condition being removed.
                    childList.Remove(UiCondition);
                }

                // add new condition
                childList.Add(value);

                SetModified();
            }
        }

        #endregion

        #region members
        /// <summary>
        /// The index of the tab dialog in the overall tab dialog list.
        /// </summary>
        private int globalTabDialogIndex = -1;
        #endregion        
    }
}
