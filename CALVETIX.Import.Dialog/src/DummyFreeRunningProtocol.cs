/*
 * Free-running protocol object whose ProtocolType is fixed to FreeRunning, storing CAN FD timing
 * values as plain properties.
 */
using System;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Dialog
{
	internal class DummyFreeRunningProtocol : DummyCanMsgBasedProtocol, IFreeRunningProtocol
	{
		public bool IsJ1939 { get; set; }

		/// <summary>
		/// Shares its storage with FdReceiverSamplePoint. Convert.ToByte rounds to the nearest
		/// whole number with ties to even, so 87.5 is stored and read back as 88, and values
		/// outside 0 to 255 throw an OverflowException.
		/// </summary>
		public double SamplePointFast
		{
			get { return FdReceiverSamplePoint; }
			set { FdReceiverSamplePoint = Convert.ToByte(value); }
		}

		public double Datarate { get; set; }

		public bool UseFd { get; set; }
		public byte FdReceiverSamplePoint { get; set; }
		public byte FdBtlCycles { get; set; }
		public byte FdSjw { get; set; }
		public byte FdSyncEdge { get; set; }
		public byte FdSenderSamplePoint { get; set; }
		public bool FdTransceiverDelayCompensation { get; set; }

		public override ProtocolTypes ProtocolType
		{
			get { return ProtocolTypes.FreeRunning; }
		}
	}
}
