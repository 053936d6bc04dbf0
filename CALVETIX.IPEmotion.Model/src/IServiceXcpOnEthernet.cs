using CALVETIX.Shared.Model;
using System;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Specific Xcp on Ethernet service interface.
    /// </summary>
    public interface IServiceXcpOnEthernet
    {
        /// <summary>
        /// Retrieves if an acquisition service is active.
        /// </summary>
        bool Active { get; }

        /// <summary>
        /// Name of the service instance.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Retrieves child objects with given type.
        /// </summary>
        /// <param name="childType">child type.</param>
        /// <param name="withDescendant">indicates that also childs of childs are retrieved.</param>
        /// <returns>child objects in a param object list.</returns>
        IParamObjectList GetChildListWithType( Type childType, bool withDescendant );

        /// <summary>
        /// Adds a status exclamation item to the status control for the given acquisition setup.
        /// </summary>
        /// <param name="message">text of the exclamation item.</param>
        void AddStatusExclamation( string message );

        /// <summary>
        /// Exports service xcp configuration (xcpvt files) to given fileName.
        /// </summary>
        /// <param name="fileName">file name for export.</param>
        void ExportServiceConfiguration( string fileName );
    }
}
