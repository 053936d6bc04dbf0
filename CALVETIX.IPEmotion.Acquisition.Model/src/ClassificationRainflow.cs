namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System.Collections.Generic;
    using CALVETIX.IPEmotion.Acquisition.Model.Properties;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// The class ClassificationRainflow.
    /// </summary>
    public class ClassificationRainflow : Classification
    {
        #region Fields
        /// <summary>
        /// Holds this type's own copy of the command names. It is kept apart from the other
        /// classification types so that each type can add its own keys.
        /// </summary>
        private static Dictionary<string, string> commands = null;
        /// <summary>
        /// Marks the dictionary as built. It is not thread safe: parallel first reads may build it
        /// twice.
        /// </summary>
        private static bool commandListInited = false;
        #endregion
        #region constructors
        /// <summary>
        /// Creates a new rainflow classification.
        /// </summary>
        public ClassificationRainflow()
        {
        }

        /// <summary>
        /// The constructor of the ClassificationRainflow class used by the setup system.
        /// </summary>
        /// <param name="idServer">The ID-server for creating object IDs</param>
        public ClassificationRainflow(IDServer idServer) : base(idServer)
        {
        }
        #endregion

        #region interface
        public override int ShownInSetupTree()
        {
            return ((int)BaseType.CLASSIFICATION_RAINFLOW);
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
                return Resources.CLASSIFICATION_RAINFLOW;
            }
        }

        /// <summary>
        /// Property classification type.
        /// </summary>
        override public ClassificationType ClassificationType
        {
            get { return ClassificationType.Rainflow; }
        }

        /// <summary>
        /// Returns if the classification is a matrix.
        /// </summary>
        override public bool IsMatrix()
        {
            return (true);
        }

        /// <summary>
        /// Returns if hysteresis flag can be used.
        /// </summary>
        override public bool UseHysteresisFlag
        {
            get { return (true); }
        }

        /// <summary>
        /// Returns if counting residues can be used.
        /// </summary>
        override public bool UseCountingResiduesFlag
        {
            get { return (true); }
        }

        /// <summary>
        /// Returns if UseFirstLastValueAsReversePointsFlag can be used.
        /// </summary>
        override public bool UseFirstLastValueAsReversePointsFlag
        {
            get { return (true); }
        }

        /// <summary>
        /// Upper limit on the number of classes for rainflow. The base class uses this value, and
        /// it applies to both axes of the matrix.
        /// </summary>
        protected override int ClassCountMax
        {
            get
            {
                return 1000;
            }
        }

        /// <summary>
        /// Property KnownProperties.
        /// </summary>
        override public Dictionary<string, string> KnownProperties
        {
            get
            {
                // The base list is copied only on the first call. The added keys must not already
                // exist in base.KnownProperties, or Add throws.
                if (!ClassificationRainflow.commandListInited)
                {
                    ClassificationRainflow.commands = new Dictionary<string, string>(base.KnownProperties);
                    // The open boundary key is kept with an empty script name, so it produces no
                    // script command for rainflow.
                    ClassificationRainflow.commands[PARAMETER_USE_OPEN_BOUNDARY_CLASSES] = "";
                    ClassificationRainflow.commands.Add(PARAMETER_HYSTERESIS, "Hysteresis");
                    ClassificationRainflow.commands.Add(PARAMETER_COUNT_RESIDUES, "CountResidues");
                    ClassificationRainflow.commands.Add(PARAMETER_USE_REVERSE_POINT_FIRST_LAST_VALUE, "UseFirstLastValueAsReversePoints");

                    ClassificationRainflow.commandListInited = true;
                }

                return ClassificationRainflow.commands;
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Produces the VBScript path of this object in the form parent path +
        /// ".RainflowClassifications.Item(n)", where n is the position among the parent's rainflow
        /// children. It returns an empty string when there is no parent, when another script
        /// language is selected, or when the parent's path is empty.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string output = string.Empty;
            IParamObject parent = Parent;
            if (parent != null)
            {
                IParamObjectList childs = parent.GetChildListWithType(typeof(ClassificationRainflow), false);
                int index = childs.GetChildIndex(this);
                ScriptLanguage language = ScriptRecorder.Language;
                if (language == ScriptLanguage.VBScript)
                {
                    output = parent.HierarchieToScriptCode();
                    if (output.Length > 0)
                    {
                        output += ".RainflowClassifications.Item(" + index + ")";
                    }
                }
            }
            return (output);
        }
        #endregion
    }
}
