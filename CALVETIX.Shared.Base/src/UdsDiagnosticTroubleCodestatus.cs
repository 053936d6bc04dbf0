/*
 * Turns a status byte into eight named bit objects, one per bit from 0x01 to 0x80. Each holds the
 * bit's state and the matching text from two description lists indexed by bit position.
 */
using System.Collections.Generic;

namespace CALVETIX.Shared.Base
{
	public class UdsDiagnosticTroubleCodeStatus : IUdsDiagnosticTroubleCodeStatus
	{
		/// <summary>
		/// Index n holds the text for bit n when clear, and BitStateOneDescriptions holds the text
		/// for when it is set. Both lists are public, static and mutable and are read at each
		/// construction, so edits change the descriptions of statuses built afterwards.
		/// </summary>
		public static List<string> BitStateZeroDescriptions =
		new List<string>	{
				{ "DTC is not failed at the time of the request" },
				{ "DTC never failed on the current monitoring cycle" },
				{ "DTC was not failed on the current or previous monitoring cycle" },
				{ "DTC is not confirmed at the time of the request" },
				{ "DTC test completed since the last code clear" },
				{ "DTC test never failed since last code clear" },
				{ "DTC test completed this monitoring cycle" },
				{ "DTC does not request warning indicatior" }
			};

		public static List<string> BitStateOneDescriptions =
			new List<string> {
				{ "DTC failed at the time of the request" },
				{ "DTC failed on the current monitoring cycle" },
				{ "DTC failed on the current or previous monitoring cycle" },
				{ "DTC is confirmed at the time of the request" },
				{ "DTC test not completed since the last code clear" },
				{ "DTC test failed at least once since last code clear" },
				{ "DTC test not completed this monitoring cycle" },
				{ "DTC does request warning indicatior" }
			};

		/// <summary>
		/// Each BitN uses mask 1 &lt;&lt; N and list entry N. Example: status 0x09 gives Bit0 and
		/// Bit3 state 1 and all others state 0.
		/// </summary>
		public UdsDiagnosticTroubleCodeStatus(byte status)
		{
			Bit0 = new UdsDiagnosticStatusBit(status, "testFailed", 0x01, BitStateZeroDescriptions[0], BitStateOneDescriptions[0]);
			Bit1 = new UdsDiagnosticStatusBit(status, "testFailedThisMonitoringCycle", 0x02, BitStateZeroDescriptions[1], BitStateOneDescriptions[1]);
			Bit2 = new UdsDiagnosticStatusBit(status, "pendingDTC", 0x04, BitStateZeroDescriptions[2], BitStateOneDescriptions[2]);
			Bit3 = new UdsDiagnosticStatusBit(status, "confirmedDTC", 0x08, BitStateZeroDescriptions[3], BitStateOneDescriptions[3]);
			Bit4 = new UdsDiagnosticStatusBit(status, "testNotCompletedSinceLastClear", 0x10, BitStateZeroDescriptions[4], BitStateOneDescriptions[4]);
			Bit5 = new UdsDiagnosticStatusBit(status, "testFailedSinceLastClear", 0x20, BitStateZeroDescriptions[5], BitStateOneDescriptions[5]);
			Bit6 = new UdsDiagnosticStatusBit(status, "testNotCompletedThisMonitoringCycle", 0x40, BitStateZeroDescriptions[6], BitStateOneDescriptions[6]);
			Bit7 = new UdsDiagnosticStatusBit(status, "warningIndicatorRequested", 0x80, BitStateZeroDescriptions[7], BitStateOneDescriptions[7]);
		}

		public IUdsDiagnosticStatusBit Bit0 { get; }

		public IUdsDiagnosticStatusBit Bit1 { get; }

		public IUdsDiagnosticStatusBit Bit2 { get; }

		public IUdsDiagnosticStatusBit Bit3 { get; }

		public IUdsDiagnosticStatusBit Bit4 { get; }

		public IUdsDiagnosticStatusBit Bit5 { get; }

		public IUdsDiagnosticStatusBit Bit6 { get; }

		public IUdsDiagnosticStatusBit Bit7 { get; }
	}

	public class UdsDiagnosticStatusBit : IUdsDiagnosticStatusBit
	{
		public UdsDiagnosticStatusBit(byte status, string name, byte mask, string bitZeroDescription, string bitOneDescprion)
		{
			// The state is 1 when any bit under the mask is set, and it picks which of the two
			// descriptions is kept.
			BitState = (byte)((status & mask) == 0 ? 0 : 1);
			Description = BitState == 0 ? bitZeroDescription : bitOneDescprion;
			Name = name;
		}

		public byte BitState { get; }

		public string Name { get; }

		public string Description { get; }
	}
}
