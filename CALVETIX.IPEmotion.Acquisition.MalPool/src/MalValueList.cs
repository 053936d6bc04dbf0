using System.Collections;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I represent a value list of a data type. Each list contains a list of value elements.
    /// </summary>
    public class MalValueList : MalPoolObject
    {
        /// <summary>
        /// Gets the list of defined values.
        /// </summary>
        public IList ValueList
        {
            get { return this.childList; }
        }


        /// <summary>
        /// Returns the MalValue with the same value as <paramref>valueToFind</paramref>
        /// </summary>
        /// <param name="valueToFind">Value to be looked for</param>
        /// <returns>Returns the MalValue if it belongs to the MalValueList, otherwise it returns null</returns>
        public MalValue FindValue(MalValue valueToFind)
        {          
            foreach (MalValue mi in childList)
            {
                // valueToFind must be non-null and have a value, otherwise this throws.
                if (valueToFind.Value.ToString() == mi.Value.ToString())
                    return mi;
            }

            return null;
        }
    }
}
