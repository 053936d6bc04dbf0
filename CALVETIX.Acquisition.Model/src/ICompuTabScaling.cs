using System.Collections.Generic;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Table scaling that maps raw values to physical values through the dictionary, with the
	/// inherited factor and offset alongside.
	/// </summary>
	public interface ICompuTabScaling : IFactorOffsetScaling,IDictionary<double, double>
	{
		/// <summary>
		/// The value to return if no match is found
		/// </summary>
		string DefaultText { get; set; }
	}
}
