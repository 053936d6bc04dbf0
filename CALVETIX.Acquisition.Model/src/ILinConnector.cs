using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;


namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// LIN connector that also exposes its signals.
	/// </summary>
	public interface ILinConnector : IBusConnector, ISignalList
	{
        /// <summary>
        /// LIN Module Index usually: 0x00 .. 0x09
        /// </summary>
        uint LinIndex
        {
            // Usually 0x00 to 0x09; the uint type does not limit it.
            get;
            set;
        }

        /// <summary>
        /// containing the version Major.Minor
        /// </summary>
        double Version
        {
            // Major.Minor held as a double, so 2.1 means version 2.1.
            get;
            set;
        }
	}
}
