using System;
using System.Linq;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// mal class which can be filled with public available mal properties from the MAL pool.
    /// </summary>
    /// <seealso cref="MalPropertyList"/>
    /// <seealso cref="MalProperty"/>
    public class MalClass
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="classType">The type of the MalClass</param>
        /// <param name="propertyList">The PropertyList of this MalClass</param>
        public MalClass(MalClassType classType, MalPropertyList propertyList)
        {
            // Both values are fixed for the lifetime of the class. FindProperty expects a non-null
            // property list.
            this.classType = classType;
            this.propertyList = propertyList;
        }

        private readonly MalClassType classType;

        /// <summary>
        /// Read-Only Property to get this class' type.
        /// </summary>
        /// <returns>The MalClass's type.</returns>
        public MalClassType ClassType
        {
            get { return classType; }
        }
        
        /// <summary>
        /// Method to find the MalProperty by its name inside this MalClass.
        /// </summary>
        /// <param name="propertyName">The name of the MalProperty to be searched for</param>
        /// <returns>A MalProperty if found, null otherwise</returns>
        public MalProperty FindProperty(String propertyName)
        {
            // Linear search that returns the first match, so a later property with the same name
            // cannot be reached.
            foreach (MalProperty prop in propertyList.ChildList)
            {
                // String.Compare here is case-sensitive, so "Name" and "name" are different
                // properties.
                if (String.Compare(propertyName, prop.Name) == 0)
                {
                    return prop;
                }
            }
            return null;
        }

        /// <summary>
        /// All MalProperties of this MalClass
        /// </summary>
        private readonly MalPropertyList propertyList;

        /// <summary>
        /// Read-Only Property to get this class' propertyList.
        /// </summary>
        /// <returns>The PropertyList of this MalClass.</returns>
        public MalPropertyList PropertyList
        {
            get { return propertyList; }
        }
    }
}
