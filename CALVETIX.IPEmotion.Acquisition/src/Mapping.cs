/*
 * Pairs one source configuration tree with one target configuration tree under a display name, and
 * passes the mapping steps on to the target side. InitMapping must run before ExecuteMapping.
 * ExecuteMapping changes only the nodes left Mapped, either by InitMapping or by later calls to
 * MappingTargetNode.Map.
 */
namespace CALVETIX.IPEmotion.Acquisition
{
    public class Mapping
    {
        #region Constructor
        public Mapping(Model.MalConfiguration sourceConfiguration, Model.MalConfiguration targetConfiguration)
        {
            // The name comes from the source's connection when it has one, and otherwise from the
            // source configuration itself.
            if (sourceConfiguration.MalConnection != null)
            {
                Name = sourceConfiguration.MalConnection.Name;
            }
            else
            {
                Name = sourceConfiguration.Name;
            }
            Source = new MappingSource(sourceConfiguration);
            Target = new MappingTarget(targetConfiguration);
        }
        #endregion Constructor

        #region Properties
        public string Name
        {
            get;
            set;
        }

        public MappingSource Source
        {
            get;
            set;
        }

        public MappingTarget Target
        {
            get;
            set;
        }
        #endregion Properties

        #region Methods
        public void InitMapping()
        {
            Target.InitMapping(Source);
        }

        public void ExecuteMapping()
        {
            Target.ExecuteMapping();
        }
        #endregion Methods
    }
}
