/*
 * Provides a minimal tree node whose children live in an ArrayList. Enumerating the object yields
 * those children, and both type searches walk the tree through that enumeration. Most identity and
 * ancestry members return fixed values such as 0, false or null instead of looking anything up.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Dialog
{
	class DummyParamObject : IParamObject
	{
		/// <summary>
		/// Direct children in insertion order. Subclasses add to and remove from it directly, and
		/// GetEnumerator exposes it.
		/// </summary>
		protected readonly ArrayList childList = new ArrayList();

		#region Constructor

		public DummyParamObject()
		{
			Parent = null;
		}

		#endregion

		#region IParamObject Members

		public virtual object Clone(IDServer idServer)
		{
			return null;
		}

		public virtual string Name { get; set; }
		public IParamObject GetAncestorWithType(Type ancestor)
		{
			return null;
		}
		public IParamObjectList GetAllAncestor()
		{
			return null;
		}
		public IParamObjectList GetChildListWithType(Type childType, bool withDescendant)
		{
			IParamObjectList list = new DummyParamObjectList();

			GetChildListWithType(this, ref list, childType, withDescendant);

			return list;
		}
		public IParamObject GetChildWithType(Type childType)
		{
			return GetChildWithType(this, childType, true);
		}
		public IParamObject GetChildWithType(Type childType, bool withDescendant)
		{
			return GetChildWithType(this, childType, withDescendant);
		}
		/// <summary>
		/// Checks direct children only and matches the child's class or one of its base classes.
		/// Since IsSubclassOf ignores interfaces, passing an interface type finds no match.
		/// </summary>
		public bool HasChildrenOfType(Type childType)
		{
			foreach (IParamObject child in childList)
			{
				if (child.GetType().IsSubclassOf(childType) ||
					child.GetType() == childType)
					return true;
			}

			return false;
		}

		public int ID
		{
			get { return 0; }
		}
		public bool IsRooted
		{
			get { return false; }
		}
		public IParamObject Parent { get; set; }
		public string Text { get { return Name; } set { } }

		public virtual string Type
		{
			get { return "CONNECTOR"; }
			set { }
		}

		public virtual void ReadObject(int inId, Hashtable attributeList, Hashtable paramList, ISerializable[] children)
		{
			throw new NotImplementedException("ReadObject");
		}

		public virtual void WriteObject(out int outId, out Hashtable attributeList, out Hashtable paramList, out ISerializable[] children)
		{
			throw new NotImplementedException("WriteObject");
		}

		#endregion

		#region ITraversable Members

		/// <summary>
		/// Enum values are unboxed to int and used as positions; any other argument gives null.
		/// </summary>
		public ITraversable GetChildAt(object enumIndex)
		{
			if (enumIndex.GetType().IsEnum)
				return GetChildAt((int)enumIndex);
			else
				return null;
		}

		/// <summary>
		/// Returns null on an empty list. Otherwise an index outside the range throws from the
		/// ArrayList, and a child that is not ITraversable comes back as null.
		/// </summary>
		public ITraversable GetChildAt(int index)
		{
			if (childList.Count == 0)
				return null;
			return childList[index] as ITraversable;
		}

		public int GetChildCount()
		{
			return childList.Count;
		}

		public int GetChildIndex(ITraversable node)
		{
			return childList.IndexOf(node);
		}

		public IEnumerable GetChildList()
		{
			return childList;
		}

		public int GetParamCount()
		{
			return 0;
		}

		public IEnumerable GetParamList()
		{
			return null;
		}

		public ITraversable GetParent()
		{
			return null;
		}

		public bool IsChildOfAncestor(ITraversable ancestor)
		{
			return false;
		}

		public bool IsLeaf()
		{
			return GetChildCount() <= 0;
		}

		#endregion

		/// <summary>
		/// Searches depth-first in pre-order: each child is tested before its own subtree, and the
		/// first match wins. With children A (whose child X matches) and B (which matches), the
		/// result is X, because A's subtree is searched before B is tested.
		/// </summary>
		private IParamObject GetChildWithType(IParamObject parent, Type childType, bool withDescendant)
		{
			foreach (IParamObject child in parent)
			{
				if (childType.IsInstanceOfType(child))
					return child;
				if (withDescendant)
				{
					IParamObject result = GetChildWithType(child, childType, true);
					if (result != null)
						return result;
				}
			}
			return null;
		}

		/// <summary>
		/// Collects matches in the same pre-order, and a null type collects every node. If a node
		/// lists itself among its children, the walk of that node stops there, so it cannot recurse
		/// on the self-link, but its later siblings are skipped.
		/// </summary>
		private void GetChildListWithType(IParamObject parent, ref IParamObjectList list, Type childType, bool withDescendant)
		{
			foreach (IParamObject child in parent)
			{
				if (child == parent)
					return;
				if (null != childType)
				{
					if (childType.IsInstanceOfType(child))
                        list.Add(child);
				}
				else
                    list.Add(child);
				if (withDescendant)
					GetChildListWithType(child, ref list, childType, true);
			}
		}

		public virtual IEnumerator GetEnumerator()
		{
			return childList.GetEnumerator();
		}
	}
}
