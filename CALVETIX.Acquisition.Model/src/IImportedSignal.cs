using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Signal that was read from a description file and keeps its source identity and initial
    /// value.
    /// </summary>
    public interface IImportedSignal : ISignal
    {
        /// <summary>
        /// Identifier shown to users, separate from SignalKey, which matches the signal back to its
        /// source file.
        /// </summary>
        string DisplayIdentifier
        {
            get;
            set;
        }
        /// <summary>
        /// the signal's key, e.g the name the DBC file, or the FIBEX file
        /// </summary>
        string SignalKey
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only, so the signal type is fixed once the signal is created.
        /// </summary>
        ImportedSignalType SignalType { get; }

        bool Cyclic
        {
            get;
            set;
        }

        /// <summary>
        /// Initialisierungswert, section disabled for GmLan signals
        /// </summary>
        byte[] InitialValue
        {
            // Raw initial bytes. They are used only when UseInitialValue is true, and then take
            // precedence over the global device default.
            get;
            set;
        }

        /// <summary>
		/// global 'Default Config-Device configuration' is superseeded by the signal's initial value
        /// </summary>
        bool UseInitialValue
        {
            get;
            set;
        }

        /// <summary>
		/// Name of used compu method - in fibex pdu's, where not all signals have valid value ranges.
        ///                             For all other cases, it is currently unused. 
        /// </summary>
        string CompuMethod
        {
            get;
            set;
        }
    }
}
