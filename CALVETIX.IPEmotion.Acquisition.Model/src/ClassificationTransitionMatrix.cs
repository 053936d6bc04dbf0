namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System.Collections.Generic;
    using CALVETIX.IPEmotion.Acquisition.Model.Properties;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// The class represents a classification for transition matrix.
    /// </summary>
    public class ClassificationTransitionMatrix : Classification
    {
        #region Fields
        /// <summary>
        /// Holds one set of command names for all transition matrix objects. It is filled once,
        /// from base.KnownProperties plus the hysteresis key.
        /// </summary>
        private static Dictionary<string, string> commands = null;
        private static bool commandListInited = false;
        #endregion
        #region constructors
        /// <summary>
        /// Creates a new transition matrix classification.
        /// </summary>
        public ClassificationTransitionMatrix()
        {
        }

        /// <summary>
        /// The constructor of the ClassificationTransitionMatrix class used by the setup system.
        /// </summary>
        /// <param name="idServer">The ID-server for creating object IDs</param>
        public ClassificationTransitionMatrix(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion
        #region interface
        public override int ShownInSetupTree()
        {
            return ((int)BaseType.CLASSIFICATION_TRANSITION_MATRIX);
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
                return Resources.CLASSIFICATION_TRANSITION_MATRIX;
            }
        }

        /// <summary>
        /// Property classification type.
        /// </summary>
        override public ClassificationType ClassificationType
        {
            get { return ClassificationType.TransitionMatrix; }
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
        /// Limits the number of classes to 1000. The same limit applies to rainflow, the other
        /// matrix classification.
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
                if (!ClassificationTransitionMatrix.commandListInited)
                {
                    ClassificationTransitionMatrix.commands = new Dictionary<string, string>(base.KnownProperties);
                    // The indexer adds or overwrites this key, so the line works whether the base
                    // list has it or not. The empty value keeps the parameter out of scripts.
                    ClassificationTransitionMatrix.commands[PARAMETER_USE_OPEN_BOUNDARY_CLASSES] = "";
                    ClassificationTransitionMatrix.commands.Add(PARAMETER_HYSTERESIS, "Hysteresis");

                    ClassificationTransitionMatrix.commandListInited = true;
                }

                return ClassificationTransitionMatrix.commands;
            }
        }

        #endregion
        #region methods
        /// <summary>
        /// Returns parent path + ".TransitionMatrixClassifications.Item(n)" for VBScript, and an
        /// empty string otherwise, when there is no parent, or when the parent's path is empty.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string output = string.Empty;
            IParamObject parent = Parent;
            if (parent != null)
            {
                IParamObjectList childs = parent.GetChildListWithType(typeof(ClassificationTransitionMatrix), false);
                int index = childs.GetChildIndex(this);
                ScriptLanguage language = ScriptRecorder.Language;
                if (language == ScriptLanguage.VBScript)
                {
                    output = parent.HierarchieToScriptCode();
                    if (output.Length > 0)
                    {
                        output += ".TransitionMatrixClassifications.Item(" + index + ")";
                    }
                }
            }
            return (output);
        }

        #endregion
    }
}
