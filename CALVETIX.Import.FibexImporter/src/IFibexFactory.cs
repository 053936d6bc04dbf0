namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// Factory for Fibex elements
    /// </summary>
    public interface IFibexFactory
    {
        /// <summary>
        /// Creates a Fibex project.
        /// A project contains all elements which are important, to describe an Fibex file.
        /// </summary>
        /// <returns>FibexProject</returns>
        FibexProject CreateProject();

        /// <summary>
        /// Creates a Fibex cluster.
        /// A cluster contains cycle time information and is connected to Fibex channels.
        /// </summary>
        /// <returns>FibexCluster</returns>
        FibexCluster CreateCluster();

        /// <summary>
        /// Creates a Fibex channel.
        /// A channel contains information about a connection between a cluster and a triggering frame.
        /// </summary>
        /// <returns>FibexChannel</returns>
        FibexChannel CreateChannel();

        /// <summary>
        /// Creates a Fibex frame triggering.
        /// A frame triggering describes physical parameters of the frame like CAN identifier, baudrate or communication direction (send/receive).
        /// </summary>
        /// <returns>FibexFrameTriggering</returns>
        FibexFrameTriggering CreateFrameTriggering();

        /// <summary>
        /// Creates a Fibex PDU (Partial Datagram Unit) triggering.
        /// A PDU triggering describes physical parameters of the pdu like PDU identifier, baudrate or communication direction (send/receive).
        /// </summary>
        /// <returns>FibexPduTriggering</returns>
        FibexPduTriggering CreatePduTriggering();
        
        /// <summary>
        /// Creates a Fibex ECU (Electronic Control Unit).
        /// An Ecu is present in the complete Fibex tree and needs to be present to have a valid Fibex schema.
        /// An Ecu is createn automatically by the autobuild feature of ZalteTra.
        /// </summary>
        /// <returns>FibexEcu</returns>
        FibexEcu CreateEcu();
        
        /// <summary>
        /// Creates a Fibex PDU.
        /// A fibex PDU (partial datagram unit) can contains a number of Fibex signal instances.
        /// </summary>
        /// <returns>FibexPdu</returns>
        FibexPdu CreatePdu();

        /// <summary>
        /// Creates a Fibex PDU instance.
        /// A fibex PDU instance is an instance of a Fibex PDU used e.g. in a Fibex connection frame triggering.
        /// </summary>
        /// <returns>FibexPduInstance</returns>
        FibexPduInstance CreatePduInstance();
        
        /// <summary>
        /// Creates a Fibex controller.
        /// A fibex controller is required when creating fibex ports in frame triggerings. 
        /// This controller describes ZalteTras usage of fibex ports, so usually it should not be changed.
        /// </summary>
        /// <returns>FibexController</returns>
        FibexController CreateController();
        
        /// <summary>
        /// Creates a Fibex frame.
        /// A fibex frame contains a pdu.
        /// </summary>
        /// <returns>FibexFrame</returns>
        FibexFrame CreateFrame();

        /// <summary>
        /// Creates a Fibex signal instance.
        /// A fibex signal instance is an instance of a Fibex signal and needs to be unique inside the complete Fibex file.
        /// </summary>
        /// <returns>FibexSignalInstance</returns>
        FibexSignalInstance CreateSignalInstance();

        /// <summary>
        /// Creates a Fibex signal.
        /// A fibex signal is used in a fibex signal instance and describes a single signal, e.g. a can signal.
        /// The result of the following formula (mask >> bit-position) must have a length equal, higher or smaller by one of the signal length.
        /// </summary>
        /// <returns>FibexSignal</returns>
        FibexSignal CreateSignal();

        /// <summary>
        /// Creates a Fibex unit.
        /// A fibex unit describes an unit, e.g. 'km/h', and is used to link an unit to a signal.
        /// </summary>
        /// <returns>FibexUnit</returns>
        FibexUnit CreateUnit();

        /// <summary>
        /// Creates a Fibex coding.
        /// A fibex coding describes factor, offset and data length which shall be used to calculate a signal.
        /// This is equal to scaling for can signals.
        /// If the fibex attribute encoding is set to hexadecimal, the fibex value is expected as this - not coded, similar to not-scaled values in DBC.
        /// </summary>
        /// <returns>FibexCoding</returns>
        FibexCoding CreateCoding();

        /// <summary>
        /// Creates a Fibex signal group.
        /// A signal group has multiple signal instances.
        /// </summary>
        /// <returns>FibexSignalGroup</returns>
        FibexSignalGroup CreateSignalGroup();

        /// <summary>
        /// Created a fibex ordered signal.
        /// A fibex ordered signal represents a signal instance inside a PDU, signal group, frame or frame triggering.
        /// An ordered signal is used, when it shall be possible to gain Channel data from a PDU.
        /// Base rate, base endianness, base position pattern is used to calculate the position of a signal inside the associated PDU.
        /// </summary>
        /// <returns>FibexOrderedSignal</returns>
        FibexOrderedSignal CreateOrderedSignal();
    }
}
