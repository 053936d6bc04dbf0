/*
 * Models a GMLAN transmission class as a dialog DAQ list. The request rate and the DAQ type and
 * event number are derived from the transmission category. Every accepted RequestRate is mirrored
 * into SampleInterval, and values of 0 or below are ignored. The single-argument signal add and
 * remove methods delegate to base overloads, and validity is judged by DaqListFillLevelInfo.
 */
namespace CALVETIX.Import.Handler
{
    using System.Diagnostics.CodeAnalysis;

    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;


    [SuppressMessage("Microsoft.Naming", "CA1710")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class ImportedGmLanTransmissionClass : ImportedDialogDaqList, ITransmissionClass
    {
        /// <summary>
        /// Stays 0 until a positive rate is assigned, because the setter drops anything else.
        /// </summary>
        private int requestRate;

        /// <summary>
        /// Passes the list name, numbers and DAQ type straight to the base. TransmissionCategory
        /// keeps its default, and RequestRate stays 0.
        /// </summary>
        public ImportedGmLanTransmissionClass(string listName, uint eventNr, uint listNr, DaqType type) :
            base(listName, eventNr, listNr, type)
        {
        }

        /// <summary>
        /// Default rates per category: Fast 10, Medium 100, Slow and Polling 1000. Any other
        /// category leaves the rate at 0 and SampleInterval unset.
        /// </summary>
        public ImportedGmLanTransmissionClass(TransmissionCategory category)
        {
            TransmissionCategory = category;
            // Each case assigns through the RequestRate setter, so SampleInterval receives the
            // same value. For example, Medium sets both to 100.
            switch (TransmissionCategory)
            {
                case TransmissionCategory.Fast:
                    RequestRate = 10;
                    break;
                case TransmissionCategory.Medium:
                    RequestRate = 100;
                    break;
                case TransmissionCategory.Slow:
                    RequestRate = 1000;
                    break;
                case TransmissionCategory.Polling:
                    RequestRate = 1000;
                    break;
            }
        }

        /// <summary>
        /// Copies a class and maps its category to a DAQ type and event number. Slow, Medium and
        /// Fast become TimeSync with events 1, 2 and 3. NotAssigned and Polling get event 0. Any other
        /// category keeps the base defaults.
        /// </summary>
        public ImportedGmLanTransmissionClass(ITransmissionClass daqList)
        {
            Name = daqList.Name;
            // The copied rate goes through the setter, so a source rate of 0 leaves this rate at 0
            // and SampleInterval unassigned.
            RequestRate = daqList.RequestRate;
            TransmissionCategory = daqList.TransmissionCategory;
            switch (TransmissionCategory)
            {
                case TransmissionCategory.NotAssigned:
                    DaqType = DaqType.NotAssigned;
                    EventNumber = 0;
                    break;
                case TransmissionCategory.Slow:
                    DaqType = DaqType.TimeSync;
                    EventNumber = 1;
                    break;
                case TransmissionCategory.Medium:
                    DaqType = DaqType.TimeSync;
                    EventNumber = 2;
                    break;
                case TransmissionCategory.Fast:
                    DaqType = DaqType.TimeSync;
                    EventNumber = 3;
                    break;
                case TransmissionCategory.Polling:
                    DaqType = DaqType.Polling;
                    EventNumber = 0;
                    break;
            }
            
            // The source's parent is assigned last, after the category mapping has set the type
            // and event number.
            Parent = daqList.Parent;
        }

        public int RequestRate 
        {
            get
            {
                return requestRate;
            }

            set
            {
                // A rate of 0 or below leaves both values as they were. For example, assigning -5
                // keeps the previous rate, while assigning 250 sets both the rate and
                // SampleInterval to 250.
                if (value > 0)
                {
                    requestRate = value;
                    SampleInterval = requestRate;
                }
            }
        }

        public TransmissionCategory TransmissionCategory { get; private set; }

        public void AddSignal(ISignal sig)
        {
            // Passes false as the second argument of the base AddSignal overload. RemoveSignal
            // below does the same with its base overload.
            AddSignal(sig, false);
        }

        public void RemoveSignal(ISignal sig)
        {
            RemoveSignal(sig, false);
        }

        /// <summary>
        /// Validity is decided by the fill level of this list, through DaqListFillLevelInfo.
        /// </summary>
        public override bool IsValid => DaqListFillLevelInfo.IsValid(this);
    }
}
