/*
 * Keeps the Storage children of a node in order: AddStorage inserts one at a given position
 * through InsertChildAt, and StorageList returns that same ChildList. For macro recording it adds
 * no path segment and no commands of its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	public class StorageArray : AcquisitionNode
	{
		#region ctor
		public StorageArray()
		{}

		public StorageArray(IDServer idServer)
			 : base(idServer)
		{}
		#endregion

		#region AcquisitionNode Interface	

		public override AcquisitionNodeType AcquisitionNodeType 
		{
			get {return AcquisitionNodeType.NODE_TYPE_STORAGE_ARRAY;}
		}
		#endregion
		
		#region public functions

		/// <summary>
		/// grading the overloaded AddChild method
		/// </summary>
		public void AddStorage(Storage newStorage, Int32 insertIndex = -1)
		{
			InsertChildAt(insertIndex, newStorage);
		}

		#endregion	
		#region public properties
		public IList StorageList
		{
			get{return ChildList;}
		}
		#endregion public properties

		#region ImplementMacroRecording
		
		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				// No property table is offered for this node; callers get null, not an empty
				// dictionary.
				return null;
			}
		}

		public override String HierarchieToScriptCode()
		{
			String parentPath = String.Empty;
			IParamObject parentNode = Parent;
			if (parentNode != null)
			{
				switch (ScriptRecorder.Language)
				{
					case ScriptLanguage.VBScript :
						// The parent's path is returned unchanged, so this level adds nothing to
						// the script path; Storage appends .StorageObjects.Item(index) to it.
						parentPath = ((IMacroRecording)parentNode).HierarchieToScriptCode();
						break;
					default:
						break;
				}
			}
			return parentPath;
		}
	  
		protected override String CommandToVBScriptCode(
			String command, Object[] parameter, String hier)
		{
			// No command of this node produces script text.
			return String.Empty;
		}
		
		#endregion	
	}
}
