/*
 * Declares a numeric vector built from X and Y vectors that can also be indexed by an X value.
 */
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
	public interface ISignal : INumericVector
	{
		INumericVector X
		{
			get;
		}

		INumericVector Y
		{
			get;	
		}

		double this[double xValue]
		{
			get;
		}
	}
}
