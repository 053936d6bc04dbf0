using System;
using System.ComponentModel;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Panel of a passive sensor: the active sensor panel plus the sensor's supply, which the
    /// channel offers per device mode.
    /// </summary>
    public class SensorSettings : ActiveSensorSettings
    {
        private ScalingChannelSettings sourceChannel;

        /// <summary>
        /// Raised by Init before the panel loads the channel, so the owner can set the supply
        /// values of the current device mode.
        /// </summary>
        public event EventHandler SensorInitializing;

        [Browsable(false)]
        public new double SensorSupply { get; set; }
        [Browsable(false)]
        public new bool SensorSupplySymetric { get; set; }
        [Browsable(false)]
        public new bool SensorIsRatiometric { get; set; }
        [Browsable(false)]
        public new bool UnipolarSensorSupplySymetric { get; set; }

        /// <summary>
        /// Supply voltages the channel offers in the current mode; a negative value is a
        /// symmetric supply of that magnitude.
        /// </summary>
        [Browsable(false)]
        public double[] SensorSupplyValues { get; private set; } = new double[0];

        /// <summary>
        /// Like the active sensor panel, plus the supply data of the channel (of its source
        /// channel while it is unmodified).
        /// </summary>
        public new void Init(ScalingChannelSettings channel)
        {
            sourceChannel = channel;
            var settings = !channel.Modified ? (ISensorChannelSettings)channel.SourceChannel : channel;
            SensorSupply = settings.SensorSupply;
            SensorSupplySymetric = settings.SensorSupplySymetric;
            SensorIsRatiometric = settings.SensorIsRatiometric;
            UnipolarSensorSupplySymetric = settings.UnipolarSensorSupplySymetric;
            SensorInitializing?.Invoke(this, EventArgs.Empty);
            base.Init(channel);
        }

        /// <summary>
        /// Takes the supply values the channel offers in the mode. A supply that is not offered
        /// is replaced by the first offered one.
        /// </summary>
        internal void UpdateSensorSupplyValues(SensorMode mode)
        {
            var channel = sourceChannel == null ? null : sourceChannel.SourceChannel as ISensorChannelWithSupplyVoltage;
            SensorSupplyValues = (channel == null ? null : channel.GetSensorSupplyValues(mode, 0)) ?? new double[0];
            if (SensorSupplyValues.Length == 0)
                return;
            foreach (double value in SensorSupplyValues)
            {
                if (Math.Abs(value) == SensorSupply && value < 0 == SensorSupplySymetric)
                    return;
            }
            SensorSupply = Math.Abs(SensorSupplyValues[0]);
            SensorSupplySymetric = SensorSupplyValues[0] < 0;
        }
    }
}
