using System;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Model interface for an XCP calibration page associated with the corresponding XCP protocol.
	/// </summary>
	public interface IXcpCalibrationPage : ICalibrationPage
	{
		/// <summary>
		/// An enumeration describing the allowed types for XCP read accesses.
		/// </summary>
		MemorySegmentReadAccessType ReadAccess { get; set; }

		/// <summary>
		/// An enumeration describing the allowed types for XCP write accesses.
		/// </summary>
		MemorySegmentWriteAccessType WriteAccess { get; set; }

		/// <summary>
		/// An enumeration describing the program type.
		/// </summary>
		MemorySegmentPrgType PrgType { get; set; }

		/// <summary>
		/// Gets or sets the memory segment attribute.
		/// </summary>
		/// <value>
		/// The attribute.
		/// </value>
		MemorySegmentAttribute Attribute { get; set; }

		/// <summary>
		/// Gets or sets the index of the segment.
		/// </summary>
		/// <value>
		/// The index of the segment.
		/// </value>
		byte SegmentNumber { get; set; }

		/// <summary>
		/// Adds the signal.
		/// </summary>
		/// <param name="sig">The sig.</param>
		/// <param name="signalAlreadyExists">if set to <c>true</c> [signal already exists].</param>
		void AddSignal(IXcpSignal sig, bool signalAlreadyExists);

		/// <summary>
		/// Removes the signal.
		/// </summary>
		/// <param name="sig">The sig.</param>
		/// <param name="signalWillBeReused">if set to <c>true</c> [signal will be reused].</param>
		void RemoveSignal(IXcpSignal sig, bool signalWillBeReused);
	}
}
