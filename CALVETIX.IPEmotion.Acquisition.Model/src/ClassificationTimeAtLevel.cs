namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System;
    using CALVETIX.IPEmotion.Acquisition.Model.Properties;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// The class represents a classification for counting the time in the classes.
    /// </summary>
    public class ClassificationTimeAtLevel : Classification
    {
        #region constructors
        /// <summary>
        /// Creates a new time at level classification.
        /// </summary>
        public ClassificationTimeAtLevel()
        {
        }

        /// <summary>
        /// The constructor of the ClassificationTimeAtLevel class used by the setup system.
        /// </summary>
        /// <param name="idServer">The ID-server for creating object IDs</param>
        public ClassificationTimeAtLevel(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion
        #region interface
        /// <summary>
        /// Maps to the BaseType entry named time in level, while the type enum and resource use
        /// "time at level".
        /// </summary>
        public override int ShownInSetupTree()
        {
            return ((int)IPEmotion.Model.BaseType.CLASSIFICATION_TIME_IN_LEVEL);
        }
        #endregion

        #region members
        /// <summary>
        /// Property for getting the name of the classification.
        /// </summary>
        override public string ClassificationTypeName
        {
            get
            {
                return Resources.CLASSIFICATION_TIME_AT_LEVEL;
            }
        }

        /// <summary>
        /// Property classification type.
        /// </summary>
        override public ClassificationType ClassificationType
        {
            get { return ClassificationType.TimeAtLevel; }
        }

        /// <summary>
        /// Open boundary classes are allowed here. This class does not override KnownProperties, so
        /// it keeps the base list of command names unchanged.
        /// </summary>
        override public Boolean UseOpenBoundaryClassesFlag
        {
            get { return (true); }
        }
        #endregion
    }
}
