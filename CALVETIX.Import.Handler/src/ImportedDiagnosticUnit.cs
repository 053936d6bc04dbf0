/*
 * Holds the job sequences of a diagnostic unit, plus three separate references for the init,
 * deinit and sign-of-life sequences. Sequences added through AddDiagnosticJobSequence get this
 * unit as their Parent. The three named sequence properties are plain fields: they are not added
 * to the list and not re-parented.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    internal class ImportedDiagnosticUnit : ImportedParamObject, IDiagnostic
    {
        #region Public-methods
        public void AddDiagnosticJobSequence(IDiagnosticJobSequence sequence)
        {
            // The sequence is added first, then pointed at this unit as its Parent.
            jobSequenceList.Add(sequence);   
            sequence.Parent = this;
        }

        public void RemoveDiagnosticJobSequence(IDiagnosticJobSequence sequence)
        {
            // Parent is cleared even when the sequence was not in the list.
            sequence.Parent = null;
            jobSequenceList.Remove(sequence);
        }

        #endregion

        #region IDiagnostic Members

        /// <summary>
        /// Setting this neither adds the sequence to JobSequenceList nor sets its Parent; the same
        /// holds for InitSequence and SignOfLifeSequence.
        /// </summary>
        public IDiagnosticJobSequence DeinitSequence
        {
            get
            {
                return deinitSequence;
            }
            set
            {
                deinitSequence = value;
            }
        }

        public IDiagnosticJobSequence InitSequence
        {
            get
            {
                return initSequence;
            }
            set
            {
                initSequence = value;
            }
        }

        public IDiagnosticJobSequence SignOfLifeSequence
        {
            get
            {
                return signOfLifeSequence;
            }
            set
            {
                signOfLifeSequence = value;
            }
        }

        #endregion

        #region IJobSequenceContainer
        /// <summary>
        /// Assigning has no effect. The list is changed only through the add and remove methods.
        /// </summary>
        public IGenericParamObjectCollection<IDiagnosticJobSequence> JobSequenceList
        {
            get
            {
                return jobSequenceList;
            }
            set
            {
            }
        }

        public IGenericParamObjectCollection<IDiagnosticJobSequence> GetActiveJobSequenceList()
        {
            return null;
        }

        public IGenericParamObjectCollection<IDiagnosticJobSequence> GetJobSequenceList()
        {
            return null;
        }
        #endregion

        #region Attributes
        private readonly IGenericParamObjectCollection<IDiagnosticJobSequence> jobSequenceList
                                        = new GenericImportedParamObjectCollection                                                    <IDiagnosticJobSequence>();
        private IDiagnosticJobSequence       deinitSequence;
        private IDiagnosticJobSequence       initSequence;
        private IDiagnosticJobSequence       signOfLifeSequence;
        #endregion
    }
}
