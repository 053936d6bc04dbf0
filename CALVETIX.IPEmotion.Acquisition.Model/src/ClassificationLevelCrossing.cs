namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System.Collections.Generic;
    using CALVETIX.IPEmotion.Acquisition.Model.Properties;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// The class represents a classification for level crossings.
    /// </summary>
    public class ClassificationLevelCrossing : Classification
    {
        #region Fields
        /// <summary>
        /// Shared by every instance of this class and built on the first read of KnownProperties,
        /// so it holds one copy of the script command names per type, not per object.
        /// </summary>
        private static Dictionary<string, string> commands = null;
        /// <summary>
        /// Set only after the dictionary is filled; there is no lock, so two threads reading
        /// KnownProperties at the same time may each build the dictionary.
        /// </summary>
        private static bool commandListInited = false;
        #endregion
        #region constructors
        /// <summary>
        /// Creates a new level crossing classification.
        /// </summary>
        public ClassificationLevelCrossing()
        {
        }

        /// <summary>
        /// The constructor of the ClassificationLevelCrossing class used by the setup system.
        /// </summary>
        /// <param name="idServer">The ID-server for creating object IDs</param>
        public ClassificationLevelCrossing(IDServer idServer) : base(idServer)
        {
        }
        #endregion

        #region interface
        /// <summary>
        /// Returns the setup tree level for this object, taken from the level crossing entry of
        /// BaseType.
        /// </summary>
        public override int ShownInSetupTree()
        {
            return ((int)BaseType.CLASSIFICATION_LEVEL_CROSSING);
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
                return Resources.CLASSIFICATION_LEVEL_CROSSING;
            }
        }

        /// <summary>
        /// Property classification type.
        /// </summary>
        override public ClassificationType ClassificationType
        {
            get { return ClassificationType.LevelCrossing; }
        }

        /// <summary>
        /// Returns if hysteresis flag can be used.
        /// </summary>
        override public bool UseHysteresisFlag
        {
            get { return (true); }
        }

        /// <summary>
        /// Returns if reference line flag can be used.
        /// </summary>
        override public bool UseReferenceLineFlag
        {
            get { return (true); }
        }

        /// <summary>
        /// Property KnownProperties.
        /// </summary>
        override public Dictionary<string, string> KnownProperties
        {
            get
            {
                // The copy is taken once. Later changes to base.KnownProperties do not reach this
                // dictionary after the first call.
                if (!ClassificationLevelCrossing.commandListInited)
                {
                    ClassificationLevelCrossing.commands = new Dictionary<string, string>(base.KnownProperties);
                    // The indexer is used here instead of Add, so this line works whether or not
                    // the base list already has the key. The empty value keeps the key but gives
                    // it no script name.
                    ClassificationLevelCrossing.commands[PARAMETER_USE_OPEN_BOUNDARY_CLASSES] = "";
                    // Add throws if the base list already contains this key, so the base class
                    // must not define the hysteresis or reference line parameters.
                    ClassificationLevelCrossing.commands.Add(PARAMETER_HYSTERESIS, "Hysteresis");
                    ClassificationLevelCrossing.commands.Add(PARAMETER_REFERENCE_LINE, "ReferenceLine");

                    ClassificationLevelCrossing.commandListInited = true;
                }

                return ClassificationLevelCrossing.commands;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Builds the script path of this object as the parent's path plus its position among the
        /// level crossing siblings. The result is empty when there is no parent, when the language
        /// is not VBScript, or when the parent has no path.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string output = string.Empty;
            IParamObject parent = Parent;
            if (parent != null)
            {
                IParamObjectList childs = parent.GetChildListWithType(typeof(ClassificationLevelCrossing), false);
                // The index counts only the level crossing children of the parent, so other
                // classification types under the same parent do not shift it.
                int index = childs.GetChildIndex(this);
                ScriptLanguage language = ScriptRecorder.Language;
                if (language == ScriptLanguage.VBScript)
                {
                    output = parent.HierarchieToScriptCode();
                    if (output.Length > 0)
                    {
                        output += ".LevelCrossingClassifications.Item(" + index + ")";
                    }
                }
            }
            return (output);
        }
        #endregion
    }
}
