/*
 * Keeps a project node's parameters as typed children and adds creation, copying and key-based
 * lookup. CreateParameter() builds a parameter, attaches it as a child and fires a configuration
 * change, all between a suspend and a resume of change notification. The copying overload builds
 * on it and then transfers the source's settings. Lookup by key scans the children in order and
 * matches only ParameterKey. The IProjectPropertyList methods expose count and positional access
 * through the base class's integer indexer.
 */
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Project.Model
{
    /// <summary>
    /// Projektparmeterliste
    /// </summary>
    public class ProjectParameterList : TypedChildsProjectNode<ProjectParameter>, IProjectPropertyList
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectParameterList()
            : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="idServer"></param>
        public ProjectParameterList(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion

        /// <summary>
        /// Erstellung eines neuen Parameters
        /// Hinzufügen zur Liste und Initialisierung des Parameters
        /// </summary>
        /// <returns></returns>
        public ProjectParameter CreateParameter()
        {
            // Declared outside the try block so the instance created inside it can still be
            // returned after the finally block has resumed notification.
            ProjectParameter parameter = null;
            try
            {
                SuspendConfigurationChange();

                parameter = new ProjectParameter();
                // AddChild wird aufgerufen, damit das Objekt von AssignTo und Initialize erfasst wird
                this.AddChild(parameter);
                // Dieser Aufruf ist optional, da AddChild bereits Initialize aufruft !
                this.Initialize(Configuration.IDServer);

                // Event senden an Sender
                this.FireConfigurationChange(true);
            }
            finally
            {
                // Runs even when AddChild or Initialize throws, so the suspend above is always
                // matched by a resume.
                this.ResumeConfigurationChange();
            }
            return parameter;
        }

        internal ProjectParameter CreateParameter(ProjectParameter sourceParameter)
        {
            ProjectParameter newParameter = null;
            try
            {
                SuspendConfigurationChange();

                // This call brings its own suspend/resume pair, nested inside the one opened here.
                // The fields below are copied only after the new child is attached and
                // initialized.
                newParameter = CreateParameter();
                newParameter.ParameterKey = sourceParameter.ParameterKey;
                newParameter.ParameterName = sourceParameter.ParameterName;
                newParameter.ParameterType = sourceParameter.ParameterType;
                newParameter.ParameterValue = sourceParameter.ParameterValue;
                newParameter.TableName = sourceParameter.TableName;
                newParameter.OverwriteOnLoading = sourceParameter.OverwriteOnLoading;
                newParameter.Sort = sourceParameter.Sort;
                newParameter.CaseInsensitive = sourceParameter.CaseInsensitive;

                // Event senden an Sender
                this.FireConfigurationChange(true);
            }
            finally
            {
                this.ResumeConfigurationChange();
            }
            return newParameter;
        }

        /// <summary>
        /// Prüft, ob ein gleichnamiger Parameter schon existiert
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool ContainsParameter(ProjectParameter parameter)
        {
            // Only ParameterKey is compared, so two parameters with equal keys count as duplicates
            // even if their name, value or type differ. An empty list yields false.
            foreach (ProjectParameter p in this)
            {
                if (p.ParameterKey == parameter.ParameterKey)
                    return true;
            }

            return false;
        }


        public int GetPropertyCount()
        {
            return this.Count;
        }

        public IProjectProperty GetProperty(int index)
        {
            return this[index];
        }

        /// <summary>
        /// Scans the children in order. With duplicate keys the first match wins, and an unknown
        /// key yields null rather than an exception.
        /// </summary>
        public ProjectParameter this[string key]
        {
            get
            {
                ProjectParameter result = null;
                foreach (ProjectParameter p in this)
                {
                    if (p.ParameterKey == key)
                    {
                        result = p;
                        break;
                    }
                }
                return result;
            }
        }
    }
}
