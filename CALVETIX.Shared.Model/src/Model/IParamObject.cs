/*
 * Declares the contract for tree-shaped parameter objects: each has an ID, a parent, a name and
 * text. Each can be enumerated, serialized, traversed and cloned with an IDServer, and can look up
 * its ancestors and children by type.
 */
using System;
using System.Collections;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.Model
{
	public interface IParamObject : IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject {
		int ID { get; }
		IParamObject Parent { get; set; }
		string Type { get; }
		string Text { get; set; }
		IParamObject GetAncestorWithType(System.Type ancestor);
		IParamObjectList GetAllAncestor();
		IParamObject GetChildWithType(System.Type childType);
		IParamObject GetChildWithType(System.Type childType, bool withDescendant);
		IParamObjectList GetChildListWithType(System.Type childType, bool withDescendant);
		bool HasChildrenOfType(System.Type type);
		bool IsRooted { get; }
	}

	public interface IParamObjectList : IParamObject, ICollection, IList {
		// Support for faster filling
		void AddRange(IParamObjectList list);
	}
}
