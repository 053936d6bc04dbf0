namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// This is the base interface for all elements within the
    /// acquisition subsystem. Globals, Sensors, Outputs have
    /// a set of common properties that are defined by this interface.
    /// </summary>
    public interface IAcquisitionNode
    {
        /// <summary>
        /// ID of this AcquisitionNode. Is unique within an acquisition.
        /// </summary>
        int ID { get; }
        
        /// <summary>
        /// Returns the name of this AcquisitionNode.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Short name of the referenced item. This is used to reference
        /// an item within the Globals or IOBlocks element or in any
        /// contained script document tree.
        /// </summary>
        string Reference { get; }

        /// <summary>
        /// Source of this node. The source is either the user (in this
        /// case an empty string is returned) or a node that is defined
        /// within the SensorDatabase.xml.
        /// </summary>
        string Source { get; }
        
        /// <summary>
        /// Returns a comment about this channel. If no value was defined,
        /// an empty string will be returned.
        /// </summary>
        string Comment { get; }

        /// <summary>
        /// Returns true if this AcquisitionNode is a global parameter.
        /// </summary>
        bool IsGlobal { get; }

        /// <summary>
        /// Returns true if this Channel is of number type and therefore
        /// acts as a parameter or function.
        /// </summary>
        bool IsNumber();
    }
}
