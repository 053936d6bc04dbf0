namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using System;

    using CALVETIX.Shared.Types;

    /// <summary>
    /// Per-identifier summary of bus traffic, keyed by InterfaceNo and Identifier. Name and
    /// Description are the only members a caller can change.
    /// </summary>
    public interface IIDentifierData
    {
        /// <summary>
        /// Clears the signal data held for this identifier; the identity members stay as they are.
        /// </summary>
        void ClearSignal();

        /// <summary>
        /// Gets set the Name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets set the Description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets the DataType.
        /// </summary>
        DataType DataType { get; }

        /// <summary>
        /// Gets the InterfaceNo.
        /// </summary>
        int InterfaceNo { get; }

        /// <summary>
        /// Gets the Identifier.
        /// </summary>
        UInt32 Identifier { get; }

        /// <summary>
        /// Gets the Cycle.
        /// </summary>
        byte Cycle { get; }
    }
}
