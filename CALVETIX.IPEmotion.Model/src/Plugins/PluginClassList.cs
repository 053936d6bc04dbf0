using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Class registry guarded by a lock on the list.
    /// </summary>
    public class PluginClassList
    {
        protected readonly List<PluginClass> _classList = new List<PluginClass>();

        /// <summary>
        /// Hands out the list itself, so access through it bypasses the lock.
        /// </summary>
        public List<PluginClass> ClassList
        {
            get { return _classList; }
        }

        /// <summary>
        /// Adds a class to the class list
        /// </summary>
        /// <param name="malClass"></param>
        public void AddClass(PluginClass malClass)
        {
            // Duplicates are not rejected; FindClass returns the first one added.
            lock (_classList)
            {
                this._classList.Add(malClass);
            }
        }

        /// <summary>
        /// Try to find a class with the specified type.
        /// </summary>
        /// <param name="classType">Type of class to find.</param>
        /// <returns></returns>
        public PluginClass FindClass(PluginClassType classType)
        {
            // Same lock as AddClass so lookup does not run during an add.
            lock (_classList)
            {
                foreach (PluginClass malClass in _classList)
                {
                    if (malClass.ClassType == classType)
                        return malClass;
                }
            }
            return null;
        }
    }
}
