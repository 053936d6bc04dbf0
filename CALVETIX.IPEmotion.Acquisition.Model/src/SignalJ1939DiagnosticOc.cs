/*
 * Extends the J1939 signal with one byte count, kept in the node's parameter store under the key
 * "occuranceCount". Everything else, including CAN identifier lookup, data filters and the
 * property set, is inherited from SignalJ1939.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

using IMalSignalJ1939DiagnosticOc = CALVETIX.IPEmotion.Acquisition.MalApi.IMalSignalJ1939DiagnosticOc;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	/// <summary>
	/// SignalJ1939DiagnosticOc
	/// </summary>
	public class SignalJ1939DiagnosticOc : SignalJ1939, IJ1939SpnStatusOccuranceCountSignal, IMalSignalJ1939DiagnosticOc
	{
		/// <summary>
		/// SignalJ1939DiagnosticOc
		/// </summary>
		public SignalJ1939DiagnosticOc()
		{
			;
		}

		/// <summary>
		/// SignalJ1939DiagnosticOc
		/// </summary>
		/// <param name="idServer"></param>
		public SignalJ1939DiagnosticOc(IDServer idServer)
			: base(idServer)
		{
			;
		}


		public byte OccuranceCount
		{
			// Yields 0 until a count has been stored under "occuranceCount".
			get { return (byte)GetValue("occuranceCount", (byte)0); }
			// Unlike the base CanID and SPN setters, this stores the value without calling
			// FireNodeChange and without skipping unchanged values.
			set { SetOrAddValue("occuranceCount", value); }
		}
	} // class SignalJ1939DiagnosticOc
}
