/*
 * Extends the J1939 signal with one byte value, kept in the node's parameter store under the key
 * "fmi". Everything else, including CAN identifier lookup, data filters and the property set, is
 * inherited from SignalJ1939.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

using IMalSignalJ1939DiagnosticFmi = CALVETIX.IPEmotion.Acquisition.MalApi.IMalSignalJ1939DiagnosticFmi;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	/// <summary>
	/// SignalJ1939DiagnosticFmi
	/// </summary>
	public class SignalJ1939DiagnosticFmi : SignalJ1939, IJ1939SpnStatusFMISignal, IMalSignalJ1939DiagnosticFmi
	{
		/// <summary>
		/// SignalJ1939DiagnosticFmi
		/// </summary>
		public SignalJ1939DiagnosticFmi()
		{
			;
		}

		/// <summary>
		/// SignalJ1939DiagnosticFmi
		/// </summary>
		/// <param name="idServer"></param>
		public SignalJ1939DiagnosticFmi(IDServer idServer)
			: base(idServer)
		{
			;
		}


		public byte FMI
		{
			// Yields 0 until a value has been stored under "fmi".
			get { return (byte)GetValue("fmi", (byte)0); }
			// Unlike the base CanID and SPN setters, this stores the value without calling
			// FireNodeChange and without skipping unchanged values.
			set { SetOrAddValue("fmi", value); }
		}
	} // class SignalJ1939DiagnosticFmi
}
