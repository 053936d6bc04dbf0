using System;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>
    /// Event arguments used for OperationProgressStarted <seealso cref="IIpeObservable">ReportStarted</seealso>
    /// event.
    /// </summary>
    public class OperationProgressEventArgs : EventArgs
    {
        #region Fields (4) 

        /// <summary>
        /// Starts as the enum default unless a constructor sets it.
        /// </summary>
        private OperationProgressStates state;
        /// <summary>
        /// Title and step start empty, not null, so readers can use them without a null check.
        /// </summary>
        private string title = string.Empty;
        private string step = string.Empty;
        /// <summary>
        /// A public field, not a property, that a receiver can set so the operation can be aborted;
        /// it stays null unless someone assigns it.
        /// </summary>
        public System.EventHandler AbortHandler;
        #endregion Fields 

        #region Constructors (3) 

        /// <summary>
        /// Constructs OperationProgressEventArgs with operation step.
        /// </summary>
        /// <param name="currentStep">The current step of the operation progress.</param>
        public OperationProgressEventArgs(string currentStep)
        {
            // Both step constructors mark the operation as started.
            state = OperationProgressStates.OPERATION_STARTED;
            step = currentStep;
        }

        /// <summary>
        /// Constructs OperationProgressEventArgs with title and operation step.
        /// </summary>
        /// <param name="currentStep">The current step of the operation progress.</param>
        /// <param name="currentTitle">The current title of the operation progress.</param>
        /// <remarks>PRQA S 3146 1</remarks>
        public OperationProgressEventArgs(string currentStep, string currentTitle)
        {
            state = OperationProgressStates.OPERATION_STARTED;
            step = currentStep;
            title = currentTitle;
        }

        /// <summary>
        /// Constructs OperationProgressEventArgs with initial state.
        /// </summary>
        /// <param name="initialState">The initial state of the operation progress.</param>
        /// <remarks>PRQA S 3146 1</remarks>
        public OperationProgressEventArgs(OperationProgressStates initialState)
        {
            // Title and step keep their empty defaults here.
            state = initialState;
        }
        #endregion Constructors 

        #region Properties (3) 

        /// <summary>
        /// Gets the current state of the operation.
        /// </summary>
        public OperationProgressStates State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Gets the current title of the operation.
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Gets the current step of the operation progress.
        /// </summary>
        public string Step
        {
            get { return step; }
            set { step = value; }
        }
        #endregion Properties 
    }
}
