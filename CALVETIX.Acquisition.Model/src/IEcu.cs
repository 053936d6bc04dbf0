using System;
using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	public interface IEcu : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject, ISignalList
    {
        /// <summary>
        /// Path of the A2L file the ECU description was imported from.
        /// </summary>
        string A2LFile { get; set; }

        /// <summary>
        /// ECU type code. Its meaning is set by the code that consumes it, not by this contract, so
        /// treat values as opaque when passing them on. Protocols attached here are the ones the
        /// ECU is reached through; removing a protocol drops its signals from this ECU's signal
        /// list. Epk, compared against EpkAddress on the ECU, is used to check that the connected
        /// ECU matches this description.
        /// </summary>
        short EcuType { get; set; }

        /// <summary>
        /// method to add a connector protocol definition like CAN, ETH or FLEXRAY
        /// </summary>
        /// <param name="protocol"></param>
        void AddProtocol(IProtocol protocol);

        /// <summary>
        /// method to remove a connector protocol definition like CAN, ETH or FLEXRAY
        /// </summary>
        /// <param name="protocol"></param>
        void RemoveProtocol(IProtocol protocol);

        /// <summary>
        /// list of MIfo0k4001 containers
        /// </summary>
        IParamObjectList Protocols { get; }

        /// <summary>
        /// the ECU electronical part number
        /// </summary>
        string Epk { get; set; }

        /// <summary>
        /// ECU ROM address for EPK
        /// </summary>
        uint EpkAddress { get; set; }

        /// <summary>
        /// ODX Path and filename that was imported
        /// </summary>
        string Sgbd { get; set; }

        /// <summary>
        /// Stored date of Source data (XML Date Timeformat)
        /// </summary>
        DateTime SourceDate { get; set; }

        /// <summary>
        /// Path to original source file
        /// </summary>
        string SourcePath { get; set; }

        /// <summary>
        /// Version of the HW-Configurator/ODX suite
        /// </summary>
        string Version { get; set; }

        /// <summary>
        /// ECU nickname 
        /// </summary>
        string EcuKey { get; set; }
    }
}
