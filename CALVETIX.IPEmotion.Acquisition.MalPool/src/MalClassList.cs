using System.Collections.Generic;
using System.Linq;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// MalClassList for the MalClasses found in the current Description. Each MalClass represents object type members and provides
    /// access to the information. Each mal class is supposed to have information provided by the MAL Pool to determine the public font,
    /// category or object type.
    /// </summary>
    public class MalClassList
    {
        /// <summary>
        /// List of MalClasses in the Description currently loaded from file
        /// </summary>
        private readonly List<MalClass> classList = new List<MalClass>();

        /// <summary>
        /// Adds a class to the classList.
        /// </summary>
        /// <param name="malClass">The MalClass to be added to the list</param>
        public void AddClass(MalClass malClass)
        {
            // Duplicates are not rejected, and FindClass only ever returns the first class added
            // for a type.
            classList.Add(malClass);
        }

        /// <summary>
        /// Method to find the MalClass for a given class type.
        /// </summary>
        /// <param name="classType">The type of the class to be searched for</param>
        /// <returns>A MalClass if found, null otherwise</returns>
        public MalClass FindClass(MalClassType classType)
        {
            // Linear search in insertion order.
            foreach (MalClass currentClass in classList)
            {
                if (currentClass.ClassType == classType)
                {
                    return currentClass;
                }
            }
            return null;
        }

        /// <summary>
        /// Read-Only Property to get this List of classes.
        /// </summary>
        /// <returns>A List of MalClass</returns>
        public List<MalClass> ClassList
        {
            // The live list is returned, so changes by callers affect later FindClass results.
            get { return classList; }
        }
    }
}
