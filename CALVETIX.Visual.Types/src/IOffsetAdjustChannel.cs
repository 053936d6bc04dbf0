/*
 * Contract for one channel in offset adjustment that raises change notifications. Numeric physical
 * limits and offset sit beside their string forms. Group, TargetValue and the PhysMin and PhysMax
 * strings are the only writable members.
 */
using System.ComponentModel;
using CALVETIX.Shared.Types;

namespace CALVETIX.Visual.Types
{
	public interface IOffsetAdjustChannel : INotifyPropertyChanged
	{
		string PluginName { get; }
		string ChannelName { get; }
		IOffsetAdjustGroup Group { get; set; }
		int MaxGroupNum { get; }
		double PhysMin { get; }
		double PhysMax { get; }
		string Unit { get; }
		string TargetValue { get; set; }
		double Offset { get; }
		double AvailablePhysRangeMax { get; }
		double AvailablePhysRangeMin { get; }
		string AvailablePhysRange { get; }
        string MeasurementValue { get; }
		EResult Result { get; }
        string PhysMinString { get; set; }
        string PhysMaxString { get; set; }
        string OffsetString { get; }
    }
}
