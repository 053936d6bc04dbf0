/*
 * Keeps a logger's wake-up settings as a list of per-bus entries, each holding a bus name and two
 * flags that the entry keeps mutually exclusive. Entries are created only through
 * AddWakeupOnBusConfiguration, which builds the list on first use, and removal does nothing before
 * then.
 */
using CALVETIX.Visual.Types;
using System.Collections.Generic;

namespace CALVETIX.Visual.Dialogs {

    public class LoggerWakeupConfiguration : ILoggerWakeupConfiguration {

        private List<ILoggerWakeupOnBusConfiguration> busConfigurations;


        public LoggerWakeupConfiguration() {
        }


        /// <summary>
        /// Returns null until the first entry is added.
        /// </summary>
        public List<ILoggerWakeupOnBusConfiguration> BusConfigurations {
            get { return busConfigurations; }
        }

        public ILoggerWakeupOnBusConfiguration AddWakeupOnBusConfiguration(string busName, bool wakeUpOnBus, bool noMessageLost) {
            var c = new LoggerWakeupOnBusConfiguration(busName, wakeUpOnBus, noMessageLost);
            if (busConfigurations == null)
                busConfigurations = new List<ILoggerWakeupOnBusConfiguration>();
            busConfigurations.Add(c);
            return c;
        }

        public void RemoveWakeupOnBusConfiguration(ILoggerWakeupOnBusConfiguration busConfig) {
            if (busConfigurations != null) 
                busConfigurations.Remove(busConfig);
        }

        public bool SupportsWakeOnBus { get; set; }

        public bool SupportsNml { get; set; }

    }

    internal class LoggerWakeupOnBusConfiguration : ILoggerWakeupOnBusConfiguration {

        private bool wakeUpOnBus;
        private bool noMessageLost;


        /// <summary>
        /// Assigns through the properties, so passing both flags as true leaves only NoMessageLost
        /// set, because it is assigned last and clears WakeUpOnBus.
        /// </summary>
        internal LoggerWakeupOnBusConfiguration(string busName, bool wakeUpOnBus, bool noMessageLost) {
            this.BusName = busName;
            this.WakeUpOnBus = wakeUpOnBus;
            this.NoMessageLost = noMessageLost;
        }


        public string BusName { get; private set; }

        public bool WakeUpOnBus {
            get { return this.wakeUpOnBus; }
            // Setting true clears NoMessageLost, while setting false leaves it as it is.
            set {
                this.wakeUpOnBus = value;
                if (value && this.noMessageLost)
                    this.noMessageLost = false;
            }
        }

        public bool NoMessageLost {
            get { return this.noMessageLost; }
            // Mirrors WakeUpOnBus: a true value clears the wake-up flag.
            set {
                this.noMessageLost = value;
                if (value && this.wakeUpOnBus)
                    this.wakeUpOnBus = false;
            }
        }

    }

}
