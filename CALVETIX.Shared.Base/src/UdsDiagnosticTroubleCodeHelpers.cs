/*
 * Callback type that maps a numeric trouble code to descriptive text.
 */
namespace CALVETIX.Shared.Base
{
	public delegate string UdsDiagnosticTroubleCodeToTextDelegate(int udsDiagnosticTroubleCode);
}
