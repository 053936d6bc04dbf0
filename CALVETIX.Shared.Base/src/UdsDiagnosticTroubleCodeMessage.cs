/*
 * Parses a diagnostic trouble code response from a byte buffer: three header bytes, then four-byte
 * records. Each record becomes a trouble code object that shares the text callback. ToString lists
 * the codes without text, and ToLongString adds the callback's description after each code.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CALVETIX.Shared.Base
{
	public class UdsDiagnosticTroubleCodeMessage : IUdsDiagnosticTroubleCodeMessage
	{
		private readonly UdsDiagnosticTroubleCodeToTextDelegate _dtcToText;

		public UdsDiagnosticTroubleCodeMessage(byte[] buffer, int offset, UdsDiagnosticTroubleCodeToTextDelegate dtcToText)
		{
			_dtcToText = dtcToText;
			TroubleCodes = new List<IUdsDiagnosticTroubleCode>();
			ServiceId = buffer[offset++];
			SubfunctionNumber = buffer[offset++];
			StatusAvailabilityMask = buffer[offset++];
			// Records are read until fewer than four bytes remain before the end of the whole
			// array, so a trailing partial record is skipped. The first two bytes are swapped
			// before BitConverter so that, on a little-endian host, the first byte becomes the
			// high byte. Example: bytes 41 23 07 2F give code 0x4123, failure type 0x07 and status
			// 0x2F.
			for (; offset + 4 <= buffer.Length; offset += 4)
			{
				byte[] tmp = new byte[2];
				Array.Copy(buffer, offset, tmp, 1, 1); //switch sequence
				Array.Copy(buffer, offset + 1, tmp, 0, 1); //switch sequence
				var value = BitConverter.ToUInt16(tmp, 0);
				TroubleCodes.Add(new UdsDianosticTroubleCode(value, buffer[offset + 2], buffer[offset + 3], dtcToText));
			}
		}

		public byte SubfunctionNumber { get; }

		public byte ServiceId { get; }

		public byte StatusAvailabilityMask { get; }

		public string SubFunctionName
		{
			get
			{
				// Subfunction numbers not listed here give an empty name.
				switch (SubfunctionNumber)
				{
					case 0x02:
						return "reportDTCByStatusMask";
					case 0x0A:
						return "reportSupportedDTCs";
					case 0x0B:
						return "reportFirstTestFailedDTC";
					case 0x0C:
						return "reportFirstConfirmedDTC";
					case 0x0D:
						return "reportMostRecentTestFailedDTC";
					case 0x0E:
						return "reportMostRecentConfirmedDTC";
					case 0x0F:
						return "reportMirrorMemoryDTCByStatusMask";
					case 0x13:
						return "reportEmissionsRelatedOBDDTCByStatusMask";
					default:
						return string.Empty;
				}
			}
		}

		public IList<IUdsDiagnosticTroubleCode> TroubleCodes { get; }

		public override string ToString()
		{
			return ToString(null);
		}

		public string ToLongString()
		{
			return ToString(_dtcToText);
		}

		private string ToString(UdsDiagnosticTroubleCodeToTextDelegate dtcToText)
		{
			// Output starts with the subfunction in unpadded hex. Each code then adds two spaces
			// and its display value, plus ': ' and the text when the callback returns non-empty
			// text, e.g. '2  C0123-07'.
			StringBuilder result = new StringBuilder();
			result.Append(SubfunctionNumber.ToString("X"));
			foreach (var dtc in TroubleCodes)
			{
				result.Append("  ");
				result.Append(dtc.DisplayValue);
				var desc = dtcToText != null ? dtcToText.Invoke(dtc.Value) : null;
				if (!string.IsNullOrEmpty(desc))
				{
					result.Append(": ");
					result.Append(dtcToText.Invoke(dtc.Value));
				}
			}

			return result.ToString();
		}
	}
}
