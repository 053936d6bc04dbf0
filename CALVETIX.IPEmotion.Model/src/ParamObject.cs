/*
 * Holds one node of an object tree. Each node has a keyed parameter table, a keyed attribute
 * table, an ordered child list and a parent link that is set by whoever adds the child. Parameter
 * and child changes look for an UndoManager by walking up the parent chain. If one is found, the
 * change is wrapped in a command and passed to its Do; if not, the collections are changed in
 * place. Attributes never go through undo. Enum keys are stored under their name strings.
 * WriteObject and ReadObject move the whole state out and in, and Clone builds deep copies of the
 * child tree through them. Parameter changes can also be turned into VBScript lines for the script
 * recorder.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Linq;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model
{
	/// <summary>
	/// Instances of this class and its derivatives form the object tree. Parents are responsible
	/// for providing unique keys in AddChild.
	/// ParamObject doesn't know anything about its position in the tree. Its parents are responsible for this.
	/// </summary>
	public abstract class ParamObject : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject, IReceiver
	{
		#region private consts
		/// <summary>
		/// Members are used only by name: the accessors convert enum keys with ToString, so
		/// Key.name addresses the same entry as the string "name".
		/// </summary>
		public enum Key
		{
			name = 0,
			type,
		}

		#endregion
		#region private fields
		/// <summary>
		/// Marked NonSerialized, yet WriteObject still hands out id and attributeList explicitly
		/// alongside the other state.
		/// </summary>
		[NonSerialized]
		protected int id;
		/// <summary>
		/// Optional display text. It is not among the values that WriteObject hands out or that
		/// ReadObject takes in.
		/// </summary>
		protected string  text;
		[NonSerialized]
		protected IParamObject parent;
		/// <summary>
		/// Keys are name strings for enum keys and are otherwise whatever object the caller passes.
		/// Stored values may be null.
		/// </summary>
		protected Hashtable paramList;
		[NonSerialized]
		protected Hashtable attributeList;
		/// <summary>
		/// The add paths accept any object, but the direct paths set Parent only on ParamObject
		/// children.
		/// </summary>
		protected ArrayList childList;
		#endregion

		#region public properties

		/// <summary>
		/// Zero after the parameterless constructor until ReadObject or Copy assigns an id.
		/// </summary>
		public int ID
		{
			get
			{
				return id;
			}
		}


		/// <summary>
		/// Plain setter with no checks. The child-list methods keep it in step with the parent's
		/// list, and UndoManager follows it upward.
		/// </summary>
		public IParamObject Parent
		{
			get
			{
				return parent;
			}
			set
			{
				parent = value;
			}
		}


		/// <summary>
		/// The setter uses SetValue, which throws KeyNotExists unless a "type" entry already
		/// exists. Name uses SetOrAddValue and so can create its entry.
		/// </summary>
		public string Type
		{
			get
			{
				return (string)GetValue(Key.type);
			}
			set
			{
				SetValue(Key.type, value);
			}
		}


		/// <summary>
		/// Quasi-virtual, overridden in derived classes
		/// </summary>
		public virtual string Name
		{
			get
			{
				return (string)GetValue(Key.name);
			}
			set
			{
				SetOrAddValue(Key.name, value);
			}
		}

		public string Text
		{
			get
			{
				// Null or empty text falls back to Name, so ToString shows the name until a
				// separate text is set.
				if (!string.IsNullOrEmpty(text))
					return text;
				else
					return Name;
			}
			set
			{
				text = value;
			}
		}

		/// <summary>
		/// Replacing the list changes no child's Parent and bypasses undo.
		/// </summary>
		public ArrayList ChildList
		{
			get
			{
				return childList;
			}
			set
			{
				childList = value;
			}
		}


		/// <summary>
		/// Replaced as a whole without undo; all parameter accessors then work on the new table.
		/// </summary>
		public Hashtable ParamList
		{
			get
			{
				return paramList;
			}
			set
			{
				paramList = value;
			}
		}

		public Hashtable AttributeList
		{
			get
			{
				return attributeList;
			}
			set
			{
				attributeList = value;
			}
		}

		#endregion


		#region constructors / destructor

		protected ParamObject()
		{
			//for framework instantiation
			InitInternals();
		}


		/// <summary>
		/// this() runs InitInternals first, so the tables exist before the id is drawn from the
		/// server.
		/// </summary>
		protected ParamObject(IDServer idServer): this()
		{
			id = idServer.GetNextId();
		}


		#endregion

		#region private methods

		/// <summary>
		/// Initialises ParamList, AttributeList and ChildList
		/// </summary>
		private void InitInternals()
		{
			// Every constructor runs this, so the collections start empty rather than null.
			paramList = new Hashtable();
			attributeList = new Hashtable();
			childList = new ArrayList();
		}

		#endregion


		#region public methods
		/**************IDataObject attribute-related methods*******************/
		public void SetAttribute(object key, object value)
		{
			// Attributes bypass the UndoManager, unlike parameters, so attribute changes are never
			// wrapped in commands or recorded.
			if(key.GetType().IsEnum)
				key = key.ToString();
			attributeList[key] = value;
		}

		public bool HasAttribute(object key)
		{
			// Like the other attribute accessors, this converts enum keys to their name string.
			if(key.GetType().IsEnum)
				key = key.ToString();
			return attributeList.ContainsKey(key);
		}

		public object GetAttribute(object key)
		{
			if(key.GetType().IsEnum)
				key = key.ToString();
			// The Hashtable indexer gives null for a missing key, so a missing attribute cannot be
			// told apart from one stored as null; the overload below can.
			return attributeList[key];
		}

		public object GetAttribute(object key, object defaultValue)
		{
			if(key.GetType().IsEnum)
				key = key.ToString();
			// Only an absent key returns defaultValue; a stored null is returned as null.
			if (!attributeList.Contains(key))
				return defaultValue;
			return attributeList[key];
		}

		public void RemoveAttribute(object key)
		{
			if(key.GetType().IsEnum)
				key = key.ToString();
			if (!AttributeList.Contains(key))
				return;
			attributeList.Remove(key);
		}

		/**************IDataObject parameter-related methods*******************/
		public void SetValue(object key, object value)
		{
			// SetValue needs the key to exist and AddValue needs it absent. Otherwise the two
			// behave the same and both go through SetOrAddValue, and so through undo.
			if(!HasValue(key))
				throw new ExtendedApplicationException(ErrorCode.KeyNotExists).AddInfo(AddInfoKey.VALUE, key).AddInfo(AddInfoKey.PARENT, this);
			SetOrAddValue(key, value);
		}

		public void AddValue(object key, object value)
		{
			if(HasValue(key))
				throw new ExtendedApplicationException(ErrorCode.KeyAlreadyExists).AddInfo(AddInfoKey.VALUE, key).AddInfo(AddInfoKey.PARENT, this);
			SetOrAddValue(key, value);
		}


		public void SetOrAddValue(object key, object value)
		{
			if(key.GetType().IsEnum)
				key = key.ToString();
			// When a manager exists, the old value travels in an UpdateCommand, or a new key
			// becomes an AddValueCommand. This branch does not write paramList itself.
			if (UndoManager != null)
			{
				ICommand command;
					if (paramList.Contains(key))
					{
						command = new UpdateCommand(this, key, paramList[key], value);
						UndoManager.Do(command);
					}
					else
					{
						command = new AddValueCommand(this, key, value);
						UndoManager.Do(command);
					}
			}
			else
				paramList[key] = value;
		}


		public object GetValue(object key)
		{
			if(key.GetType().IsEnum)
				key = key.ToString();
			return paramList[key];
		}

		public object GetValue(object key, object defaultValue)
		{
			if(key.GetType().IsEnum)
				key = key.ToString();
			// Unlike GetAttribute with a default, a stored null also yields defaultValue.
			if (!HasValue(key))
				return defaultValue;
			if (paramList[key] == null)
				return defaultValue;
			return paramList[key];
		}

		public bool HasValue(object key)
		{
			if(key.GetType().IsEnum)
				key = key.ToString();
			return paramList.ContainsKey(key);
		}


		public void RemoveValue(object key)
		{
			if(key.GetType().IsEnum)
				key = key.ToString();
			// A missing key is a silent no-op. Otherwise the RemoveValueCommand is given the
			// current value along with the key.
			if (!ParamList.Contains(key))
				return;

			if (UndoManager != null)
			{
				ICommand command = new RemoveValueCommand(this, key, paramList[key]);
				UndoManager.Do(command);
			}
			else
				paramList.Remove(key);
		}

		/**************IDataObject child-related methods*******************/
		public void AddChild(object child)
		{
			if (UndoManager != null)
			{
				ICommand command = new AddCommand(this, child);
				UndoManager.Do(command);
			}
			else
			{
				// The direct branch does not check for duplicates, so adding the same child twice
				// lists it twice.
				childList.Add(child);
				if (child is ParamObject)
					(child as ParamObject).Parent = this;
			}
		}


		public void InsertChildAt(int index, object child)
		{
			if (UndoManager != null)
			{
				ICommand command = new InsertCommand(this, child, index);
				UndoManager.Do(command);
			}
			else
			{
				// A negative index appends; for example, with 3 children InsertChildAt(-1, c) puts
				// c at index 3. An index above Count makes ArrayList.Insert throw
				// ArgumentOutOfRangeException.
				if (index >= 0)
				{
					childList.Insert(index, child);
				}
				else
				{
					childList.Add(child);
				}

				if (child is ParamObject)
					(child as ParamObject).Parent = this;
			}
		}

		/// <summary>
		/// Overwrites the child at the end of List if the index is greater than the
		/// number of children in the List(1 out of range).
		/// </summary>
		/// <param name="child">The node that shall be written.</param>
		/// <param name="index">The position where the value shall be written.</param>
		public void SetChildAt(ITraversable child, int index)
		{
			// Example with 3 children: index 1 removes child 1 and inserts the new child at 1.
			// Index 3 skips the removal, and the insert appends at the end.
			if (index < childList.Count)
			{
				RemoveChild(GetChildAt(index));
			}

			InsertChildAt(index, child);
		}

		public void RemoveChild(object child)
		{
			if (UndoManager != null)
			{
				// Hier wird versucht die Parameter Parent und Index zu bekommen. Über den Parent
				// soll der Del Befehl iniziert werden.
				if (child is IParamObject)
				{
					// The index is looked up through the child's own Parent, so that Parent must
					// be set. Other objects get a DelCommand without an index.
					IParamObject paramObject = child as IParamObject;
					int index = paramObject.Parent.GetChildIndex(paramObject);
					ICommand command = new DelCommand(this, child, index);
					UndoManager.Do(command);
				}
				else
				{
					ICommand command = new DelCommand(this, child);
					UndoManager.Do(command);
				}
				
			}
			else
				DelWithoutUndo(child);
		}


		public void RemoveChildAt(int index)
		{
			// On an empty list GetChildAt returns null, but RemoveAt in the direct branch then
			// throws for any index.
			ITraversable child = GetChildAt(index);

			if (UndoManager != null)
			{
				ICommand command = new DelCommand(this, child, index);
				UndoManager.Do(command);
			}
			else
			{
				childList.RemoveAt(index);
				if (child is ParamObject)
					(child as ParamObject).Parent = null;
			}
		}



		public bool HasChildrenOfType(Type type)
		{
			// Each child is cast to ParamObject by the foreach. Only the exact class or a subclass
			// matches; an interface type never matches, because IsSubclassOf does not consider
			// implemented interfaces.
			foreach (ParamObject paramObject in ChildList)
				if (paramObject.GetType().IsSubclassOf(type) || paramObject.GetType() == type)
					return true;
			return false;
		}


		public void RemoveChildrenOfType(Type type)
		{
			// Walks from the end so that a removal only shifts entries that have already been
			// checked.
			for (int i = childList.Count - 1; i >= 0; i--)
				if (ChildList[i].GetType().IsSubclassOf(type)
					|| ChildList[i].GetType() == type)
				{
					this.RemoveChild(ChildList[i]);
				}
		}


		public void ClearChildList()
		{
			// Removes the first child repeatedly, each time through undo when a manager exists,
			// and relies on every RemoveChild shrinking ChildList.
			while (ChildList.Count > 0)
				RemoveChild(ChildList[0]);
		}


		/// <summary>
		/// Searches through all ancestors to find the first one that is of the specified type
		/// </summary>
		/// <param name="ancestor"></param>
		/// <returns>null if none was found, else the first ancestor</returns>
		public IParamObject GetAncestorWithType(Type ancestor)
		{
			// Starts at Parent, so the object itself is never returned. IsInstanceOfType also
			// matches base classes and interfaces.
			for (IParamObject searched = Parent; searched != null; searched = searched.Parent)
			{
				if (ancestor.IsInstanceOfType(searched) || searched == null)
					return searched;
			}
			return null;
		}

		public IParamObjectList GetAllAncestor()
		{
			ParamObjectList list = new ParamObjectList();

			// Nearest first: the parent is at index 0 and the root is last.
			for (IParamObject searched = Parent; searched != null; searched = searched.Parent)
			{
				list.Add(searched as ParamObject);
			}
			return list;
		}


		public IParamObject GetChildWithType(Type childType)
		{
			return GetChildWithType(this, childType, true);	// start the depth-first search
		}


		public IParamObject GetChildWithType(Type childType, bool withDescendant)
		{
			return GetChildWithType(this, childType, withDescendant);
		}



		/// <summary>
		/// Private, recursive part (because of client, which isn't allowed to provide parent object)
		/// of GetChildWithType.
		/// </summary>
		/// <param name="parent">Object whose children will now be searched through</param>
		/// <param name="childType">type to search</param>
		/// <returns>null if the type couldn't be found, else one of parent's children</returns>
		private IParamObject GetChildWithType(IParamObject parent, Type childType, bool withDescendant)
		{
			// Depth-first pre-order search. A matching child wins before its own descendants are
			// searched, and an earlier sibling's whole subtree is searched before the next
			// sibling. The order follows GetEnumerator, which derived classes may override.
			foreach (IParamObject child in (IEnumerable)parent)
			{
				//found the key
				if (childType.IsInstanceOfType(child))
					return child;
				
				//Search child for key.
				if (withDescendant)
				{
					IParamObject found = GetChildWithType(child, childType, true);
					if (found != null)
						return found;
				}
			}
			return null;
		}

		public IParamObjectList GetChildListWithType(Type childType, bool withDescendant)
		{
			ParamObjectList list = new ParamObjectList();
			GetChildListWithType(this, ref list, childType, withDescendant);
			return list;
		}

		private void GetChildListWithType(ParamObject parent, ref ParamObjectList list, Type childType, bool withDescendant)
		{
			// A null childType collects every node visited. For example, tree A(B(C), D) searched
			// from A with descendants gives B, C, D. The break ends the loop if the enumerator
			// yields the parent itself.
			foreach (ParamObject child in parent)
			{				
				if(child == parent)break;

				if (null != childType)
				{
					//found the key
					if (childType.IsInstanceOfType(child))
						list.Add(child);
				}
				else
				{
					list.Add(child);
				}


				//Search child for key.
				if (withDescendant)
				{
					GetChildListWithType(child, ref list, childType, true);
				}
			}
		}


		/// <summary>
		/// Compares parameter tables after dropping the excluded keys, then compares children
		/// pairwise in order. Attributes, id, text and parent are ignored. Keys are cast to string,
		/// so a non-string key throws InvalidCastException. For example, tables {name: "a", x: 1}
		/// and {name: "b", x: 1} match when "name" is excluded.
		/// </summary>
		private bool CompareObjects(ParamObject object1, ParamObject object2, string[] excludedKeys)
		{
			Func<DictionaryEntry, string> getEntryKey = entry => (string)entry.Key;
			Func<DictionaryEntry, object> getEntryValue = entry => entry.Value;
			Func<DictionaryEntry, bool> isKeyAllowed = entry => !excludedKeys.Contains((string)entry.Key);

			Dictionary<string, object> filteredParamList1 = object1.ParamList.Cast<DictionaryEntry>()
																			  .Where(isKeyAllowed)
																			  .ToDictionary(getEntryKey, getEntryValue);
			Dictionary<string, object> filteredParamList2 = object2.ParamList.Cast<DictionaryEntry>()
																			  .Where(isKeyAllowed)
																			  .ToDictionary(getEntryKey, getEntryValue);

			if (filteredParamList1.Count != filteredParamList2.Count)
				return false;

			// Values are matched with Equals, so arrays match only when they are the same
			// instance. With equal counts, this check also proves that the key sets are equal.
			if (filteredParamList1.Any(keyValuePair => !filteredParamList2.Contains(keyValuePair)))
				return false;

			if (object1.ChildList.Count != object2.ChildList.Count)
				return false;

			for (int i = 0; i < object1.ChildList.Count; i++)
				if (!CompareObjects(object1.ChildList[i] as ParamObject, object2.ChildList[i] as ParamObject, excludedKeys))
					return false;

			return true;
		}


		public bool Compare(ParamObject compareObject, string[] excludedKeys)
		{
			return CompareObjects(this, compareObject, excludedKeys);
		}


		public bool IsRooted
		{
			// True when any ancestor, or an override on this object, supplies a manager.
			get { return UndoManager != null; }
		}


		public override string ToString()
		{
			return Text;
		}
		#endregion

		#region virtual methods

		/// <summary>
		/// Search recursively for the first UndoManager up the parent hierarchy.
		/// Returns null if there is none.
		/// </summary>
		public virtual UndoManager UndoManager
		{
			get
			{
				// Each parent is cast to ParamObject, so a parent that is another IParamObject
				// implementation throws InvalidCastException. The setter in this class ignores
				// assignments.
				if (parent != null)
				{
					return ((ParamObject)parent).UndoManager;
				}
				else
					return null;
			}
			set
			{
				// overwritten in Model class
			}
		}

		protected virtual Type ParamKeyEnum
		{
			get { return null; }
		}

		/// <summary>
		/// You can implement an enumerator for your containment framework here.
		/// </summary>
		public virtual IEnumerator GetEnumerator()
		{
			// returning the child list's enumerator as default
			return childList.GetEnumerator();
		}

		/// <summary>
		/// The type must be creatable through Assembly.CreateInstance by its full name, and every
		/// child must implement ICloneableWithID. The copy gets a fresh id and no parent. Its
		/// tables are shallow Hashtable clones, so stored values are shared, while children are
		/// cloned recursively with their own new ids.
		/// </summary>
		public virtual object Clone(IDServer idServer)
		{
			//new object of same type
			Type type = GetType();
			ParamObject newObj = (ParamObject)type.Assembly.CreateInstance(type.FullName);

			//copy own data
			int id;
			Hashtable attributeList, paramList;
			ISerializable[] children;

			WriteObject(out id, out attributeList, out paramList, out children);
			// WriteChildList here always returns a new array, so replacing its entries with clones
			// leaves this object's childList untouched.
			if (children == null)
				children = new ISerializable[0];

			//clone children as well
			for (int i=0; i < children.Length; i++)
			{
				children[i] = (ISerializable)((ICloneableWithID)children[i]).Clone(idServer);
			}

			//parent not copied; there's no use for it
			Hashtable attributeListClone = (Hashtable) attributeList.Clone();
			Hashtable paramListClone = (Hashtable) paramList.Clone();
			//attribueListClone and paramListClone distinct as we don't know whether children
			//and params are defined 
			//results in a lot of copying and unnecessary iterations
			
			//pass child objects to new object
			newObj.ReadObject(idServer.GetNextId(), attributeListClone, paramListClone,
				children);

			return newObj;
		}

		/// <summary>
		/// Runs in the order id, attributes, parameters, children. The tables are adopted by
		/// reference, so later changes through either reference show in both.
		/// </summary>
		public virtual void ReadObject(int id, Hashtable attributeList, 
			Hashtable paramList, ISerializable[] children)
		{
			this.id = id;
			ReadAttributeList(attributeList);
			ReadParamList(paramList);
			ReadChildList(children);
		}

		protected virtual void ReadAttributeList(Hashtable attributeList)
		{
			this.attributeList = attributeList;
		}

		protected virtual void ReadParamList(Hashtable paramList)
		{
			this.paramList = paramList;
		}

		/// <summary>
		/// Builds a fresh list, and every IParamObject child gets this as its Parent.
		/// </summary>
		protected virtual void ReadChildList(ISerializable[] children)
		{
			//add all children without knowledge of the other child types
			childList = new ArrayList();
			foreach (object child in children)
			{
				childList.Add(child);
				IParamObject paramChild = child as IParamObject;
				if (paramChild != null)
					paramChild.Parent = this;	
			}
		}

		/// <summary>
		/// Hands out the live attribute and parameter tables; only the child array is new.
		/// </summary>
		public virtual void WriteObject(out int id, out Hashtable attributeList, 
			out Hashtable paramList, out ISerializable[] children)
		{
			id = this.id;
			WriteAttributeList(out attributeList);
			WriteParamList(out paramList);
			WriteChildList(out children);
		}

		protected virtual void WriteAttributeList(out Hashtable attributeList)
		{
			attributeList = this.attributeList;
		}

		protected virtual void WriteParamList(out Hashtable parameterList)
		{
			parameterList = paramList;
		}

		protected virtual void WriteChildList(out ISerializable[] children)
		{
			// CopyTo throws InvalidCastException if a child does not implement ISerializable.
			children = new CALVETIX.Shared.Types.ISerializable[childList.Count];
			childList.CopyTo(children);
		}

		public int GetParamCount()
		{
			return paramList.Count;
		}

		public ITraversable GetParent()
		{
			return parent;
		}

		public int GetChildCount()
		{
			return childList.Count;
		}

		public IEnumerable GetChildList()
		{
			return childList;
		}

		public int GetChildIndex(ITraversable node)
		{
			// IndexOf returns -1 when the node is not a direct child.
			return childList.IndexOf(node);
		}

		public bool IsChildOfAncestor(ITraversable ancestor)
		{
			// True when ancestor is anywhere on the parent chain, including the direct parent;
			// false for the object itself.
			for (IParamObject child = parent; child != null; child = child.Parent)
			{
				if (child == ancestor)
					return true;
			}
			return false;
		}

		public bool IsLeaf()
		{
			return GetChildCount() <= 0;
		}

		public ITraversable GetChildAt(object enumIndex)
		{
			// Only enum values are accepted, so even a boxed int gives null. The unboxing cast
			// works for int-based enums and throws InvalidCastException for other underlying
			// types.
			if(!enumIndex.GetType().IsEnum)
				return null;
			int index = (int)enumIndex;
			return GetChildAt(index);
		}

		public ITraversable GetChildAt(int index)
		{
			// An empty list gives null for any index. Otherwise an out-of-range index throws, and
			// a child that is not ITraversable gives null.
			if (childList.Count <= 0)
				return null;
			return childList[index] as ITraversable;
		}

		public IEnumerable GetParamList()
		{
			return paramList;
		}



		/// <summary>
		/// Virtual implementations for all Redo/Undo operations. Overload in derivatives for specific operations.
		/// </summary>
		public virtual void AddWithoutUndo(object child)
		{
			// Unlike AddChild's direct branch, this casts to IParamObject, so a child that is not
			// an IParamObject throws InvalidCastException before anything is added.
			IParamObject paramChild = (IParamObject)child;
			paramChild.Parent = this;
			childList.Add(paramChild);
		}

		public virtual void InsertWithoutUndo(int index, object child)
		{
			IParamObject paramChild = (IParamObject)child;
			paramChild.Parent = this;
			// Negative index appends, matching InsertChildAt.
			if (index < 0)
			{
				childList.Add(paramChild);
			}
			else
			{
				childList.Insert(index, paramChild);
			}
		}

		public virtual void UpdateWithoutUndo(object key, object obj)
		{
			// Writes the key as given, with no enum conversion or existence check, so the caller
			// must pass the stored key form.
			paramList[key] = obj;
		}

		public virtual void RemoveWithoutUndo(object key, object obj)
		{
			paramList.Remove(key);
		}

		public virtual void DelWithoutUndo(object child)
		{
			// Removes only the first occurrence. Parent is cleared only if it still points here,
			// so a child already moved elsewhere keeps its new parent.
			childList.Remove(child);

			if ((child is ParamObject) && (((ParamObject)child).Parent == this))
			{
				((ParamObject)child).Parent = null;
			}
		}

		#endregion

		#region IReceiver Members

		public virtual void NotifyUndoRedo(ICommand command)
		{
		}

		#endregion


		/// <summary>
		/// Kopiert alle relevanten  Werte des übergebenen Objektes in das derzeitige Parameterobjekt
		/// </summary>
		/// <param name="paramObject">ParamObj Referenz der Daten beinhaltet, aus denen dieses ParamObj aufgebaut werden soll</param>
		/// <returns>Das übergebene ParamObj als Referenz</returns>
		public  ParamObject Copy(ParamObject paramObject)
		{
			// This object ends up sharing the same paramList and childList instances as
			// paramObject, and those children's Parent still points to paramObject. attributeList
			// and text keep their previous values.
			id = paramObject.ID;
			paramList = paramObject.ParamList;
			childList = paramObject.ChildList;
			parent = paramObject.Parent;
			return this;
		}

		protected virtual IEnumerable<string> GetKeyNames()
		{
			// In this class the names are "name" and "type"; being virtual, derived classes can
			// return others.
			return Enum.GetNames(typeof(Key));
		}



		public void SetRecordableValue(object key, object value)
		{
			// Same guard as SetValue, with the write then going through the recording path.
			if (!HasValue(key))
				throw new ExtendedApplicationException(ErrorCode.KeyNotExists).AddInfo(AddInfoKey.VALUE, key).AddInfo(AddInfoKey.PARENT, this);
			SetOrAddRecordableValue(key, value);
		}



		public void SetOrAddRecordableValue(object key, object value)
		{
			// With the recorder off, this behaves exactly like SetOrAddValue. Otherwise old and
			// new values are compared before the write to decide whether a script line is
			// recorded; a key not yet present always counts as changed.
			if (!ScriptRecorder.RecorderActive)
			{
				SetOrAddValue(key, value);
				return;
			}
			bool valueChanged = true;
			bool byteArray = false;
			if (paramList.Contains(key))
			{
				object oldValue = paramList[key];
				if ((oldValue == null) && (value == null))
				{
					valueChanged = false;
				}
				else if (((oldValue is byte[]) || (oldValue == null))
					&& ((value is byte[]) || (value == null)))
				{
					// Reached when both sides are byte arrays or one of them is null. A null
					// against an array stays changed, arrays of different length count as changed,
					// and arrays of equal length are changed only if some byte differs.
					byteArray = true;
					if ((value != null) && (oldValue != null))
					{
						byte[] oldBuffer = (byte[])oldValue;
						byte[] newBuffer = (byte[])value;
						int count = oldBuffer.Length;
						if (count == newBuffer.Length)
						{
							valueChanged = false;
							for (int i = 0; i < count; i++)
							{
								if (oldBuffer[i] != newBuffer[i])
								{
									valueChanged = true;
									// value has changed, go ahead
									break;
								}
							}
						}
					}
				}
				else if ((oldValue != null) && (value != null) && oldValue.ToString().Equals(value.ToString()))
				{
					// Other values compare by ToString. For example, int 5 replaced by string "5"
					// is not recorded, although the new value is still stored.
					valueChanged = false;
				}
			}
			// The write always happens; only the recording depends on valueChanged.
			SetOrAddValue(key, value);
			if (valueChanged)
			{
				if (value == null)
				{
					// A null that replaces a byte array is recorded as an empty array.
					// ValueToVBScriptCode would render that as CreateByteArray("") rather than
					// Nothing.
					if (byteArray)
					{
						RecordSetValue(key, new byte[0]);
					}
					else
					{
						RecordSetValue(key, null);
					}
				}
				else
				{
					RecordSetValue(key, value);
				}
			}
		}



		public void RecordSetValue(object key, object obj)
		{
			if (!ScriptRecorder.RecorderActive)
				return;
			// Objects that do not implement IMacroRecording record nothing, and an empty result is
			// not passed to the recorder.
			IMacroRecording mi = this as IMacroRecording;
			if (mi != null)
			{
				string s = mi.RecordSetParameter(key.ToString(), obj);
				if (s != string.Empty)
				{
					ScriptRecorder.AddScriptCode(s);
				}
			}
		}

		protected string ConvertParameterToScriptCode(string keyString, object obj)
		{
			string s = string.Empty;
			// Only VBScript is produced; any other recorder language, or an object without
			// IMacroRecording, yields an empty string.
			if (this is IMacroRecording)
			{
				ScriptLanguage language = ScriptRecorder.Language;
				if (language == ScriptLanguage.VBScript)
				{
					s = ParameterToVBScriptCode(keyString, obj);
				}
			}
			return s;
		}


		protected virtual string ParameterToVBScriptCode(string keyString, object obj)
		{
			string s;
			IMacroRecording mi = (IMacroRecording)this;
			bool useSetParameterValue = false;
			// A key listed in KnownProperties becomes "<property> = <value>", and an empty mapping
			// suppresses the line. Any other key becomes SetParameterValue("key", <value>), but
			// only if SupportsSetPropertyValue allows it. For example, an unlisted key "Gain" with
			// value 2.5 gives SetParameterValue("Gain", 2.5).
			if (mi.KnownProperties != null && mi.KnownProperties.ContainsKey(keyString))
			{
				s = mi.KnownProperties[keyString];
				if (s.Length < 1)
					return string.Empty;
				s += " = ";
			}
			else
			{
				if (! mi.SupportsSetPropertyValue)
				{
					return string.Empty;
				}
				s = "SetParameterValue(\"" + keyString + "\", ";
				useSetParameterValue = true;
			}
			// A value that is itself IMacroRecording is referenced through its
			// HierarchieToScriptCode text rather than formatted, and an empty text drops the line.
			if (obj is IMacroRecording)
			{
				string v = ((IMacroRecording)obj).HierarchieToScriptCode();
				if (string.IsNullOrEmpty(v))
					return string.Empty;
				s += v;
			}
			else
			{
				string v = ValueToVBScriptCode(keyString, obj);
				if (v.Length < 1)
					return string.Empty;
				s += v;
			}
			if (useSetParameterValue)
				s += ')';
			return s;
		}


		protected virtual string ValueToVBScriptCode(string keyString, object obj)
		{
			// A null value becomes the VBScript literal Nothing.
			if (obj == null)
			{
				return "Nothing";
			}

			string value = string.Empty;
			Type objType = obj.GetType();

			if (objType.IsEnum)
			{
				// An enum member with underlying value 3 becomes "3". An enum with a non-int
				// underlying type throws InvalidCastException at the unboxing cast.
				value += (int)obj;
			}
			else if ((objType == typeof(byte)) || (objType == typeof(short))
				|| (objType == typeof(ushort)) || (objType == typeof(int)) || (objType == typeof(uint))
				|| (objType == typeof(long)))
			{
				value = obj.ToString();
			}
			else if (objType == typeof(ulong))
			{
				ulong val = (ulong)obj;
				// Larger values leave the result empty, which ParameterToVBScriptCode treats as
				// nothing to record.
				if (val <= long.MaxValue)
				{
					value = val.ToString();
				}
			}
			else if (objType == typeof(double))
			{
				// we have to avoid local specific number format
				value = ((double)obj).ToString("g", CultureInfo.InvariantCulture);
			}
			else if (objType == typeof(float))
			{
				value = ((float)obj).ToString("g", CultureInfo.InvariantCulture);
			}
			else if (objType == typeof(string))
			{
				string s = (string)obj;
				// VBScript escapes a quote inside a literal by doubling it, so a"b becomes "a""b".
				s = s.Replace("\"", "\"\"");	// double quotations
				value = "\"" + s + "\"";
			}
			else if (objType == typeof(bool))
			{
				value = (bool)obj ? "true" : "false";
			}
			else if (objType == typeof(System.TimeSpan))
			{
				System.TimeSpan ts = (System.TimeSpan)obj;
				// Written as total seconds, so 1.5 minutes becomes 90.
				value = ts.TotalSeconds.ToString("g", CultureInfo.InvariantCulture);
			}
			else if (objType == typeof(byte[]))
			{
				byte[] buffer = (byte[])obj;
				StringBuilder sb = new StringBuilder();
				foreach (byte c in buffer)
				{
					// Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives
					// CreateByteArray("0AFF").
					sb.Append(c.ToString("X2"));
				}
				value = "CreateByteArray(\"" + sb + "\")";
			}
			else
			{
				// Any type not handled above, such as decimal or char, throws with the key name in
				// the message.
				throw new NotImplementedException(string.Format(
					"ValueToVBScriptCode called for unsupported data type of parameter \"{0}\".", keyString));
			}
			return value;
		}
	} // class ParamObject

} // namespace
