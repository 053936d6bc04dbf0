using System;
using System.Collections;

namespace CALVETIX.Shared.Types {

    /// <summary>
    /// Base interface for all classes which shall be serializable.
    /// </summary>
    public interface ISerializable : ITraversable {

        /// <summary>
        /// Serialize the object from a flatten serializable object (containing the ID, attributes, parameters and child nodes).
        /// </summary>
        /// <param name="ID">ID of the object.</param>
        /// <param name="attributeList">Serialized attribute properties.</param>
        /// <param name="paramList">Serialized directly modifiable properties.</param>
        /// <param name="optChildren">Object children (optional).</param>
        void ReadObject(int ID,
                        Hashtable attributeList,
                        Hashtable paramList,
                        ISerializable[] optChildren);

        /// <summary>
        /// Serializes the object into a flatten serializable object (containting the ID, attributes, parameters and child nodes).
        /// </summary>
        /// <param name="ID">ID of the object.</param>                
        /// <param name="attributeList">Serialized attribute properties.</param>
        /// <param name="paramList">Serialized directly modifiable properties.</param>
        /// <param name="optChildren">Object children (optional).</param>
        void WriteObject(out int ID,
                            out Hashtable attributeList,
                            out Hashtable paramList,
                            out ISerializable[] optChildren);
    }
}
