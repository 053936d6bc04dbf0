/*
 * Represents a diagnostic job sequence with an active flag, comment, insertion order, key and a
 * list of jobs. The job list is created with the object and cannot be replaced. AddJob and
 * RemoveJob keep each job's Parent in step with whether it is in the list. The cloning constructor
 * copies the scalar fields and, when asked, copies each job through ImportedDiagnosticJob's own
 * cloning constructor.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    public class ImportedDiagnosticJobSequence : ImportedParamObject, IDiagnosticJobSequence
    {

        /// <summary>
        /// Creates a new ImportedDiagnosticJobSequence object.
        /// </summary>
        public ImportedDiagnosticJobSequence()
        {
            
        }

        /// <summary>
        /// Creates a new ImportedDiagnosticJobSequence object.
        /// </summary>
        /// <param name="src">Source job sequence to clone.</param>
        /// <param name="cloneChilds">Determines if child objects (jobs) of the source job sequence will be cloned as well.</param>
        public ImportedDiagnosticJobSequence(IDiagnosticJobSequence src, bool cloneChilds)
        {
            Active = src.Active;
            Comment = src.Comment;
            InsOrder = src.InsOrder;
            Name = src.Name;
            JobSequenceKey = src.JobSequenceKey;
            if (cloneChilds)
            {
                foreach (IDiagnosticJob job in src.JobList)
                {
                    // Passing true asks each job clone to copy its own children too. The clone is
                    // attached to this sequence through AddJob.
                    AddJob(new ImportedDiagnosticJob(job, true));
                }
            }
        }
        #region Public-methods     
        public void AddJob(IDiagnosticJob job)
        {
            // The job is added first, then pointed at this sequence as its Parent.
            jobList.Add(job);
            job.Parent = this;
        }

        public void RemoveJob(IDiagnosticJob job)
        {
            // Parent is cleared before removal, so a job that was never in the list still loses
            // its Parent.
            job.Parent = null;
            jobList.Remove(job);
        }
        #endregion
        #region Properties
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
            }
        }

        public string Comment
        {
            get
            {
                return comment;
            }
            set
            {
                comment = value;
            }
        }

        public int InsOrder
        {
            get
            {
                return insOrder;
            }
            set
            {
                insOrder = value;
            }
        }

        /// <summary>
        /// Assigning has no effect. Change the content through AddJob and RemoveJob so that Parent
        /// stays consistent.
        /// </summary>
        public IGenericParamObjectCollection<IDiagnosticJob> JobList
        {
            get
            {
                return jobList;
            }
            set
            {
            }
        }

        public string JobSequenceKey { get; set; }

        #endregion
        #region Attributes
        private bool active = false;
        private string comment = null;
        private int insOrder = 0;		
        private readonly IGenericParamObjectCollection<IDiagnosticJob> jobList = 
                          new GenericImportedParamObjectCollection<IDiagnosticJob>();
        #endregion
    }
}
