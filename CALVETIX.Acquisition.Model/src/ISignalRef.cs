using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Encapsulates a Signal with the name 
    /// </summary>
    public interface ISignalRef : IParamObject
    {
        /// <summary>
        /// Clones the object
        /// </summary>
        /// <returns>Cloned object</returns>
        object Clone();

        /// <summary>
        /// Checks if the object is equal to another object
        /// </summary>
        /// <param name="obj">Object to check</param>
        /// <returns>True, if the object is equal, false otherwise</returns>
        bool Equals(object obj);

        /// <summary>
        /// Calculates a hashcode for this object
        /// </summary>
        /// <returns>Hashcode</returns>
        int GetHashCode();

        /// <summary>
        /// Reference to signal in signal list
        /// </summary>
        ISignal OptRefSignal
        {
            // Resolved signal, which may be unset while only RefID and RefName are known.
            get;
            set;
        }

        /// <summary>
        /// Reference index of signal
        /// </summary>
        int RefID
        {
            get;
            set;
        }

        /// <summary>
        /// Reference name of signal
        /// </summary>
        string RefName
        {
            get;
            set;
        }
    }
}
