/*
 * Contract for a logger's per-bus wakeup settings. The add method takes a bus name and both flags
 * and returns the new entry, which is what the remove method takes back. BusName has no setter,
 * while both flags stay writable.
 */
using System.Collections.Generic;

namespace CALVETIX.Visual.Types
{
	public interface ILoggerWakeupConfiguration
	{
		List<ILoggerWakeupOnBusConfiguration> BusConfigurations { get; }
		ILoggerWakeupOnBusConfiguration AddWakeupOnBusConfiguration(string busName, bool wakeUpOnBus, bool noMessageLost);
		void RemoveWakeupOnBusConfiguration(ILoggerWakeupOnBusConfiguration busConfig);
		bool SupportsWakeOnBus { get; set; }
		bool SupportsNml { get; set; }
	}

	public interface ILoggerWakeupOnBusConfiguration
	{
		string BusName { get; }
		bool WakeUpOnBus { get; set; }
		bool NoMessageLost { get; set; }
	}
}
