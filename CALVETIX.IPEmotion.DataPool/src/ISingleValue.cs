/*
 * Declares a single data value with no-value checks, formatted and binary output, and an
 * editability flag.
 */
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
	public interface ISingleValue : IDataObject
	{
		bool IsNoValue();

        bool IsNoValueUsed
        {
            get;
        }

		string GetFormattedValue();

		byte[] GetBinaryElement();

        bool CanEditValues
        {
            get;
        }
	}
}
