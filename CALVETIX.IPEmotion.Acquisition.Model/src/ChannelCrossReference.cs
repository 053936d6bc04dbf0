namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System.Collections.Generic;
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.IPEmotion.Model;

    /// <summary>
    /// Class for storing cross reference information.
    /// </summary>
    public class ChannelCrossReference : IMalChannelCrossReference
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ChannelCrossReference class.
        /// </summary>
        /// <param name="sourceChannel">Source channel.</param>
        public ChannelCrossReference(Channel sourceChannel)
        {
            // Name, reference and connection info are all read live from this source channel.
            this.SourceChannel = sourceChannel;
            this.CrossReferenceList = new List<CrossReference>();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the source channel.
        /// </summary>
        public Channel SourceChannel { get; private set; }

        /// <summary>
        /// Gets the name of cross reference.
        /// </summary>
        public string Name { get { return this.SourceChannel.Name; } }

        /// <summary>
        /// Gets the reference of cross reference.
        /// </summary>
        public string Reference { get { return this.SourceChannel.Reference; } }

        /// <summary>
        /// Gets the connection info of cross reference.
        /// </summary>
        public string ConnectionInfo { get { return this.SourceChannel.ConnectionInfo; } }

        /// <summary>
        /// Gets the list of cross references.
        /// </summary>
        public List<CrossReference> CrossReferenceList { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Add a cross reference to list.
        /// </summary>
        /// <param name="crossReference">Cross reference.</param>
        public void AddCrossReference(CrossReference crossReference)
        {
            // No duplicate check: the same reference can be added more than once.
            this.CrossReferenceList.Add(crossReference);
        }

        /// <summary>
        /// Check whether target ipemotion domain node contained.
        /// </summary>
        /// <param name="targetNode">Target ipemotion domain node.</param>
        /// <returns>True if target ipemotion domain node contained,
        /// otherwise returns false.</returns>
        public bool IsTargetIncluded(IpeMotionNode targetNode)
        {
            // Compares target nodes by reference; the first match ends the search.
            foreach (CrossReference oneReference in this.CrossReferenceList)
            {
                if (oneReference.TargetNode == targetNode)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Add one cross reference information.
        /// </summary>
        /// <param name="targetMalNode">Target mal node.</param>
        /// <param name="type">Type.</param>
        /// <param name="task">Task.</param>
        /// <param name="additionalInformation">Additional information.</param>
        public void AddCrossReference(IMalNode targetMalNode, string type, string task, string additionalInformation)
        {
            CrossReference oneReference = new CrossReference();
            // Targets that are not IpeMotionNode instances, and null targets, are dropped without
            // adding anything.
            oneReference.TargetNode = targetMalNode as IpeMotionNode;

            if (oneReference.TargetNode == null)
            {
                return;
            }

            oneReference.Type = type;
            oneReference.Task = task;
            oneReference.AdditionalInformation = additionalInformation;

            this.AddCrossReference(oneReference);
        }

        #endregion Methods
    }
}
