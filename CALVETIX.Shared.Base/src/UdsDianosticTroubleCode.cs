/*
 * Wraps one trouble code: a 16-bit code, a failure type byte and a status byte. These are combined
 * into a single integer value and formatted as a letter, four hex digits and the failure type.
 */
namespace CALVETIX.Shared.Base
{
	public class UdsDianosticTroubleCode : IUdsDiagnosticTroubleCode
	{
		private readonly ushort _internalValue;
		private readonly int _vehicleArea;
		private IUdsDiagnosticTroubleCodeStatus _extendedStatus;

		private  UdsDiagnosticTroubleCodeToTextDelegate _dtcToText;
		public UdsDianosticTroubleCode(ushort value, byte failureType, byte status, UdsDiagnosticTroubleCodeToTextDelegate dtcToText)
		{
			_internalValue = value;
			_dtcToText = dtcToText;
			// The code is shifted left eight bits and the failure type is added, so 0x4123 and
			// 0x07 give 0x412307. This combined value is what the text callback receives.
			Value = (value << 8) + failureType;
			FailureType = failureType;
			Status = status;
			// Top two bits of the 16-bit code, so the value is always 0 to 3.
			_vehicleArea = _internalValue >> 14;
		}

		public int Value { get; }

		public string DisplayText => _dtcToText != null ? _dtcToText.Invoke(Value) : string.Empty;

		public byte FailureType { get; }

		public byte Status { get; }

		/// <summary>
		/// Decoded from Status on first access and then cached.
		/// </summary>
		public IUdsDiagnosticTroubleCodeStatus ExtendedStatus => _extendedStatus ?? (_extendedStatus = new UdsDiagnosticTroubleCodeStatus(Status));

		public string DisplayValue
		{
			get
			{
				string result;
				switch (_vehicleArea)
				{
					case 0:
						result = "P";
						break;
					case 1:
						result = "C";
						break;
					case 2:
						result = "B";
						break;
					case 3:
						result = "U";
						break;
					default:
						return string.Empty;
				}
				// A letter is chosen from the top two bits, followed by the low 14 bits as four
				// hex digits and the failure type. Example: 0x4123 with failure type 0x07 gives
				// 'C0123-07'.
				result += (_internalValue & 0x3FFF).ToString("X4");
				result += "-";
				result += FailureType.ToString("X2");
				return result;
			}
		}
	}
}
