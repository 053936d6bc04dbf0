using System;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginOptions class definition
	/// It inherits from PluginObject
	/// </summary>
    public class PluginOptions : PluginObject
    {
		/// <summary>
		/// This method returns the option list of the current plugin
		/// </summary>
		/// <value></value>
		public PluginOptionList OptionList
        {
            get
            {
                // search child with options
                foreach (var child in ChildList)
                {
                    if (child is PluginOptionList)
                    {
                        return child as PluginOptionList;
                    }
                }
                return null;
            }
        }

		/// <summary>
		/// This method returns the UI Control List of the current plugin
		/// </summary>
		/// <value></value>
		public PluginUiControlList UiControlList
        {
            get
            {
                foreach (var child in ChildList)
                {
                    if (child is PluginUiControlList)
                    {
                        return child as PluginUiControlList;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// returns the count of user interface controls
        /// </summary>
        /// <value></value>
        public int UiControlListCount
        {
            get
            {
                int counter = 0;
                foreach (var child in ChildList)
                {
                    // All UI control list children are counted, so GetUiControlList accepts
                    // indexes 0 to count - 1.
                    if(child is PluginUiControlList)
                    {
                        counter++;
                    }
                }
                return counter;
            }
        }

        /// <summary>
        /// This method returns PluginUiControlList with the given index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public PluginUiControlList GetUiControlList(int index)
        {
            int i = 0;
            // The index counts only UI control list children, in child order. An index out of
            // range gives null.
            foreach (var child in ChildList)
            {
                if (child is PluginUiControlList)
                {
                    if (i == index)
                    {
                        return child as PluginUiControlList;
                    }
                    i++;
                }
            }
            return null;
        }
        #region service methods

		/// <summary>
		/// This method searches for a Option with the given name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
        public PluginOption FindOption(string name)
        {
            // With no option list present, every name lookup gives null.
            if (OptionList == null)
            {
                return null;
            }
            foreach (PluginOption option in OptionList)
            {
                // Names are compared exactly and case-sensitively. The first match wins, and name
                // must not be null.
                if (name.Equals(option.Name))
                {
                    return option;
                }
            }
            return null;
        }
        #endregion service methods
    }
}
