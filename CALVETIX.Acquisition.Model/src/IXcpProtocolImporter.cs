using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Model interface for a temporary XCP protocol for import purposes
    /// </summary>
    /// <seealso cref="IXcpProtocol" />
    public interface IXcpProtocolImporter : IXcpProtocol
    {
        /// <summary>
        /// Copies the imported properties and child objects into an existing protocol instance,
        /// which replaces this temporary importer.
        /// </summary>
        void TransferPropertiesAndChildrenToProtocol(IXcpProtocol destinationProtocol);
    }
}
