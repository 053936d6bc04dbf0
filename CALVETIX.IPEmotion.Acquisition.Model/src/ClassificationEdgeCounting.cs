/*
 * Edge-counting classification: it fixes the type, display name, setup-tree position and
 * open-boundary flag, reports its classes as vectors, and sets its class-count limit to 1000. Its
 * script path is the parent's path plus its index among sibling nodes of this exact type in the
 * EdgeCountingClassifications collection.
 */
using System;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	public class ClassificationEdgeCounting : Classification
	{
        public ClassificationEdgeCounting()
		{
		}

		public ClassificationEdgeCounting(IDServer idServer)
			: base(idServer)
		{
		}

		#region ParamObject

		public override int ShownInSetupTree()
		{
			return 17;
		}

        #endregion ParamObject

        public override string ClassificationTypeName
        {
            get { return Properties.Resources.CLASSIFICATION_EDGE_COUNTING; }
        }

        public override ClassificationType ClassificationType
        {
            get
            {
                return ClassificationType.EdgeCounting;
            }
        }

        public override bool UseOpenBoundaryClassesFlag
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Tell whether the single classes are vectors or single values.
        /// </summary>
        /// <returns>True if the classes are vectors</returns>
        public override bool IsMatrix()
        {
            return true;
        }

        // maximum class count of a matrix classification
        protected override int ClassCountMax
        {
            // Fixed class-count limit of 1000 for this classification type.
            get { return 1000; }
        }


        public override String HierarchieToScriptCode()
        {
            String strCodePrefix = String.Empty;
            IParamObject parentNode = Parent;
            if (parentNode != null)
            {
                // The index counts only siblings of this type, so it matches the position in the
                // type-specific script collection.
                IParamObjectList childList = parentNode.GetChildListWithType(typeof(ClassificationEdgeCounting), false);
                Int32 index = childList.GetChildIndex(this);

                ScriptLanguage acqControlScriptLanguage = ScriptRecorder.Language;
                // Only VBScript produces a path; any other language returns an empty string.
                switch (acqControlScriptLanguage)
                {
                    case ScriptLanguage.VBScript:
                        strCodePrefix = ((IMacroRecording)parentNode).HierarchieToScriptCode();
                        if (strCodePrefix.Length > 0)
                        {
                            // Example: a parent path "C" and index 1 give
                            // "C.EdgeCountingClassifications.Item(1)"; an empty parent path leaves
                            // the result empty.
                            strCodePrefix += ".EdgeCountingClassifications.Item(" + index + ")";
                        }
                        break;
                }

            }
            return strCodePrefix;

        }		
	}


}
