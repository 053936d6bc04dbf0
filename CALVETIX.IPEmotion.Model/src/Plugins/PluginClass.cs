/*
 * Pairs a class type with its property list, and finds a property by name by scanning the list's
 * children one by one.
 */
namespace CALVETIX.IPEmotion.Model.Plugins
{
    public class PluginClass
    {
        protected readonly PluginClassType _classType;
        protected readonly PluginPropertyList _propertyList;

        public PluginClassType ClassType { get { return _classType; } }
        public PluginPropertyList PropertyList { get { return _propertyList; } }

        public PluginClass(PluginClassType classType, PluginPropertyList propertyList)
        {
            _classType = classType;
            _propertyList = propertyList;
        }

        /// <summary>
        /// Try to find a property with the specified name.
        /// </summary>
        /// <param name="propertyName">Name of Property to find.</param>
        /// <returns></returns>
        public PluginProperty FindProperty(string propertyName)
        {
            foreach (PluginProperty property in _propertyList.ChildList)
            {
                // The comparison is case-sensitive and culture-aware; the first property with an
                // equal name wins, and null means there was no match.
                if (string.Compare(propertyName, property.Name) == 0)
                    return property;
            }
            return null;
        }
    }
}
