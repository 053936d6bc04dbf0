using System.Collections.Generic;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Model interface for an XCP FlexRay transport layer related to an XCP Protocol.
	/// </summary>
	public interface IXcpProtocolFlexRay : IXcpProtocolTransLayer
	{
		/// <summary>
		/// Gets or sets the minimum delay time (T1) for the first FlexRay cycle in microseconds.
		/// If the XCP frame can be sent with the very first cycle always, this value should be set to 0.
		/// </summary>
		ushort T1 { get; set; }

		/// <summary>
		/// This can be the the fibex file for this protocol to derive the slot and cycle data from. Is only needed when
		/// not all information is given within this Xcp layer.
		/// </summary>
		string FibexFileName { get; set; }

		/// <summary>
		/// A user defined string identifying a certain FlexRay cluster.
		/// </summary>
		string ClusterId { get; set; }

		/// <summary>
		/// Maximum frame length [byte].
		/// </summary>
		byte Nax { get; set; }

		/// <summary>
		/// Header Format
		/// </summary>
		XcpOnFlexRayHeaderFormatType HeaderFormat { get; set; }

		/// <summary>
		/// Packet alignment
		/// </summary>
		PacketAlignmentType PacketAlignment { get; set; }

		/// <summary>
		/// Gets the buffer for initial XCP comman frame.
		/// </summary>
		IXcpProtocolFlexRayBuffer InitialCmdBuffer { get; }

		/// <summary>
		/// Gets the buffer for initial XCP command response or error frame.
		/// </summary>
		IXcpProtocolFlexRayBuffer InitialCmdResponseOrErrorBuffer { get; }

		/// <summary>
		/// Gets the pool of buffers.
		/// </summary>
		IList<IXcpProtocolFlexRayBuffer> PoolBuffer { get; }

		/// <summary>
		/// Sets the initial XCP comman frame buffer.
		/// </summary>
		void SetInitialCmdBuffer(IXcpProtocolFlexRayBuffer bufferToSet);

		/// <summary>
		/// Sets the initial XCP command response or error frame buffer.
		/// </summary>
		void SetInitialCmdResponseOrErrorBuffer(IXcpProtocolFlexRayBuffer bufferToSet);

		/// <summary>
		/// Add a buffer for XCP Event, Daq, Stim etc. frames to the frame buffer pool.
		/// </summary>
		void AddPoolBuffer(IXcpProtocolFlexRayBuffer bufferToAdd);

		/// <summary>
		/// Remove a buffer from the frame buffer pool.
		/// </summary>
		void RemovePoolBuffer(IXcpProtocolFlexRayBuffer bufferToRemove);
	}

	/// <summary>
	/// Model interface for an FlexRay buffer for a XCP-on-Flexray protocol instance.
	/// </summary>
	public interface IXcpProtocolFlexRayBuffer
	{
		/// <summary>
		/// The physical flexray communication controller buffer index in the recording unit.
		/// </summary>
		byte BufferId { get; set; }

		/// <summary>
		/// The fixed size of the recording unit FlexRay buffer in bytes. The frame content in the FlexRay protocol
		/// is always fixed size! This means that the packets can be shortened by the Protocol Data Unit in case of
		/// short XCP frames.
		/// </summary>
		bool BufferLenFixed { get; set; }

		/// <summary>
		/// The fixed size of the recording unit FlexRay buffer in bytes.
		/// </summary>
		byte BufferLen { get; set; }

		/// <summary>
		/// True, if the device (LpduSlotId in <see cref="IXcpProtocolFlexRayBuffer"/>) is determined by this
		/// specification. False, if the slot id should be determined by the information in the loaded fibex file.
		/// </summary>
		bool LpduSlotIdFixed { get; set; }

		/// <summary>
		/// The FlexRay slot to set up for the XCP frames. The value includes the frame port information.
		/// </summary>
		ushort LpduSlotId { get; set; }

		/// <summary>
		/// True, if the device (LpduOffset in <see cref="IXcpProtocolFlexRayBuffer"/>) is determined by this
		/// specification. False, if the offset should be determined by the information in the loaded fibex file.
		/// </summary>
		bool LpduOffsetFixed { get; set; }

		/// <summary>
		/// The offset in the FlexRay static segment. Only for segmented frames with the same frame id.
		/// </summary>
		byte LpduOffset { get; set; }

		/// <summary>
		/// True, if the device (LpduCycleRepetition in <see cref="IXcpProtocolFlexRayBuffer"/>) is determined by this
		/// specification. False, if the cycle repetition should be determined by the information in the loaded fibex file.
		/// </summary>
		bool LpduCycleRepetitionFixed { get; set; }

		/// <summary>
		/// The cycle in which the frames should be sent.
		/// The time gap between frames sent should be considered by the ECU side.
		/// </summary>
		byte LpduCycleRepetition { get; set; }

		/// <summary>
		/// True, if the device (LpduChannel in <see cref="IXcpProtocolFlexRayBuffer"/>) is determined by this
		/// specification. False, if the cycle repetition should be determined by the information in the loaded fibex file.
		/// </summary>
		bool LpduChannelFixed { get; set; }

		/// <summary>
		/// The channel of the flexray cluster for sending XCP Frames.
		/// </summary>
		LpduChannelType LpduChannel { get; set; }

		/// <summary>
		/// The content of the buffer, initial XCP command.
		/// </summary>
		PacketAssignmentType XcpPacketCmd { get; set; }

		/// <summary>
		/// The content of the buffer, XCP command response or error.
		/// </summary>
		PacketAssignmentType XcpPacketCmdResponseOrError { get; set; }

		/// <summary>
		/// The content of the buffer, XCP event or service request.
		/// </summary>
		PacketAssignmentType XcpPacketEventOrServiceRequest { get; set; }

		/// <summary>
		/// The content of the buffer, XCP Daq.
		/// </summary>
		PacketAssignmentType XcpPacketDaq { get; set; }

		/// <summary>
		/// The content of the buffer, XCP Stim.
		/// </summary>
		PacketAssignmentType XcpPacketStim { get; set; }
	}
}
