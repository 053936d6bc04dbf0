namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System;
    using CALVETIX.IPEmotion.Acquisition.Model.Properties;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// The class represents a classification for counting the samples in classes.
    /// </summary>
    public class ClassificationRandomSample : Classification
    {
        #region constructors
        /// <summary>
        /// Creates a new sample count classification.
        /// </summary>
        public ClassificationRandomSample()
        {
        }

        /// <summary>
        /// The constructor of the ClassificationRandomSample class used by the setup system.
        /// </summary>
        /// <param name="idServer">The ID-server for creating object IDs</param>
        public ClassificationRandomSample(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion
        #region interface
        /// <summary>
        /// Returns the ini. tree in the setup tree
        /// </summary>
        /// <returns>Ini. tree level</returns>
        public override int ShownInSetupTree()
        {
            return ((int)IPEmotion.Model.BaseType.CLASSIFICATION_RANDOM_SAMPLE);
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
                return IPEmotion.Acquisition.Model.Properties.Resources.CLASSIFICATION_RANDOM_SAMPLE_COUNT;
            }
        }

        /// <summary>
        /// Property classification type.
        /// </summary>
        override public ClassificationType ClassificationType
        {
            get { return ClassificationType.RandomSample; }
        }

        /// <summary>
        /// Open boundary classes are allowed for sample counting. The classes that return an empty
        /// script name for this parameter do not allow them.
        /// </summary>
        override public Boolean UseOpenBoundaryClassesFlag
        {
            get { return true; }
        }
        #endregion
        #region methods
        /// <summary>
        /// Builds the VBScript path of this object. For example, as the second sample count child
        /// it appends ".SampleCountClassifications.Item(1)" if GetChildIndex counts from zero. The
        /// result is empty without a parent, for any language other than VBScript, or when the
        /// parent's path is empty.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string output = string.Empty;
            IParamObject parent = Parent;
            if (parent != null)
            {
                // Only children of this exact type are counted, so other classification types
                // under the same parent do not change the item index.
                IParamObjectList childs = parent.GetChildListWithType(typeof(ClassificationRandomSample), false);
                int index = childs.GetChildIndex(this);
                ScriptLanguage language = ScriptRecorder.Language;
                if (language == ScriptLanguage.VBScript)
                {
                    output = parent.HierarchieToScriptCode();
                    if (output.Length > 0)
                    {
                        output += ".SampleCountClassifications.Item(" + index + ")";
                    }
                }
            }
            return (output);
        }
        #endregion
    }
}
