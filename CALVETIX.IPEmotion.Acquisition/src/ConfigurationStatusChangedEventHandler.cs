using System;
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// Represents a method that handles IMeasurement.ConfigurationStatusChanged event.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">EventArgs instance. This parameter is always System.Empty.</param>
    public delegate void ConfigurationStatusChangedEventHandler(object sender, EventArgs e);
}
