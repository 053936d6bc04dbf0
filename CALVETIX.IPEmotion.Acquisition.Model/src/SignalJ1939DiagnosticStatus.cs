/*
 * Extends the J1939 signal with one boolean flag, kept in the node's parameter store under the key
 * "status". Everything else, including CAN identifier lookup, data filters and the property set,
 * is inherited from SignalJ1939.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

using IMalSignalJ1939DiagnosticStatus = CALVETIX.IPEmotion.Acquisition.MalApi.IMalSignalJ1939DiagnosticStatus;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	/// <summary>
	/// SignalJ1939DiagnosticStatus
	/// </summary>
	public class SignalJ1939DiagnosticStatus : SignalJ1939, IJ1939SpnStatusSignal, IMalSignalJ1939DiagnosticStatus
	{
		/// <summary>
		/// SignalJ1939DiagnosticStatus
		/// </summary>
		public SignalJ1939DiagnosticStatus()
		{
			;
		}

		/// <summary>
		/// SignalJ1939DiagnosticStatus
		/// </summary>
		/// <param name="idServer"></param>
		public SignalJ1939DiagnosticStatus(IDServer idServer)
			: base(idServer)
		{
			;
		}


		public bool Status
		{
			// Yields false until a flag has been stored under "status".
			get { return (bool)GetValue("status", false); }
			// Unlike the base CanID and SPN setters, this stores the value without calling
			// FireNodeChange and without skipping unchanged values.
			set { SetOrAddValue("status", value); }
		}
	} // class SignalJ1939DiagnosticStatus
}
