// A stand-in for the online view assembly (not shipped), written from the acquisition workspace's callers:
// an online view configuration with no views, its change events and its factory.
using System;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.ViewBase.Model
{
    /// <summary>
    /// Handles a change of a view configuration.
    /// </summary>
    public delegate void ViewConfigurationChangedEventHandler(object sender, EventArgs e);
}

namespace CALVETIX.IPEmotion.ViewOnline.Model
{
    using CALVETIX.IPEmotion.ViewBase.Model;

    /// <summary>
    /// The configuration of the online views.
    /// </summary>
    public class OnlineViewConfiguration : ParamObject, IDisposable
    {
        private int suspendCounter;

        public OnlineViewConfiguration() { }

        public OnlineViewConfiguration(IDServer idServer) : base(idServer) { }

        /// <summary>Creates the objects of an online view file.</summary>
        public static IFactory Factory { get; } = new OnlineViewFactory();

        public UndoManager UndoManager { get; set; }
        public bool Modified { get; set; }
        public IScopeWorkspace AcquisitionWorkspace { get; set; }
        public ITrafficAnalyzerWorkspace AcquisitionTrafficAnalyzerWorkspace { get; set; }
        public ITrafficGeneratorWorkspace AcquisitionTrafficGeneratorWorkspace { get; set; }
        public AcquisitionConfiguration AcquisitionConfiguration { get; set; }
        public IApplicationData ApplicationData { get; set; }

        public event ViewConfigurationChangedEventHandler ConfigurationChanged;

        public void Initialize(IDServer idServer) { }

        public void InitAfterLoad() { }

        public void SuspendConfigurationChange() { suspendCounter++; }

        /// <summary>Ends one level of suspension; the stand-in holds no views, so no change is held back.</summary>
        public void ResumeConfigurationChange() { if (suspendCounter > 0) suspendCounter--; }

        public void ClearSuspendedChangeEvents() { }

        public void Dispose() { }

        private class OnlineViewFactory : IFactory
        {
            public ISerializable CreateObject(string typePrefix, string classIdentifier)
            {
                return classIdentifier == nameof(OnlineViewConfiguration) ? new OnlineViewConfiguration() : null;
            }

            public Type GetEnumType(string typePrefix, string enumIdentifier) { return null; }
        }
    }
}
