/*
 * Abstract base for imported configuration nodes. Each object keeps an untyped child list and a
 * parent reference, and AddChild, InsertChildAt and RemoveChild keep the two in step by setting or
 * clearing Parent on children that are IParamObject. Enumeration, GetChildAt and GetChildList all
 * read that same list rather than a copy. GetAncestorWithType climbs through the Parent chain that
 * these methods build.
 */
#region

using System.Collections;
using System.Diagnostics.CodeAnalysis;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

#endregion

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// This class implements a basic param object.
    /// All param objects in the system inherit from this class. It is a mandatory 
    /// super class of all objects in the configuration structure.
    /// For details see: Technical Design Specification - Chapter 5.2. Basic class: IParamObject
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly",
                     Justification = "This type does not require a dispose.")]
    public abstract class ImportedParamObject : IParamObject
    {
        /// <summary>
        /// Can hold any object, not only param objects. It is protected, and subclasses that write
        /// to it directly skip the Parent handling done in AddChild and RemoveChild.
        /// </summary>
        protected ArrayList childList = new ArrayList();
        /// <summary>
        /// Only emitted by WriteObject; ImportedParamObjectList sets it to -1.
        /// </summary>
        protected int id = 0;
        private string name = string.Empty;

        private IParamObject parent;

        #region IParamObject Members
        public IEnumerator GetEnumerator()
        {
            return childList.GetEnumerator();
        }

        /// <summary>
        /// The cast happens on access, so a child that AddChild accepted but that is not
        /// ITraversable throws InvalidCastException here.
        /// </summary>
        public ITraversable GetChildAt(int index)
        {
            return (ITraversable)childList[index];
        }

        public int GetChildCount()
        {
            return childList.Count;
        }

        public int GetChildIndex(ITraversable node)
        {
            return 0;
        }

        /// <summary>
        /// Returns the live list, so changes made through it do not update any child's Parent.
        /// </summary>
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
            return false;
        }

        public IParamObjectList GetAllAncestor()
        {
            return null;
        }

        /// <summary>
        /// Starts at the direct parent, not at this object, and returns the nearest ancestor that
        /// is an instance of the given type or a subtype, or null once the root is passed. A null
        /// type throws only when a parent exists, since the loop body never runs otherwise.
        /// </summary>
        public IParamObject GetAncestorWithType(System.Type ancestor)
        {
            for (var cur = Parent; cur != null; cur = cur.Parent)
            {
                if (ancestor.IsInstanceOfType(cur))
                {
                    return cur;
                }
            }
            return null;
        }

        public IParamObjectList GetChildListWithType(System.Type t, bool b)
        {
            return null;
        }

        public IParamObject GetChildWithType(System.Type t, bool b)
        {
            return null;
        }

        public IParamObject GetChildWithType(System.Type t)
        {
            return null;
        }

        public bool HasChildrenOfType(System.Type t)
        {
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

        /// <summary>
        /// Virtual, so an override sees every assignment made by AddChild, InsertChildAt and
        /// RemoveChild.
        /// </summary>
        public virtual IParamObject Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public string Text
        {
            get { return string.Empty; }
            set { }
        }
        #endregion

        public void ReadObject(int i, Hashtable attributeList, Hashtable paramList, ISerializable[] optChildren)
        {
        }

        public void WriteObject(out int i, out Hashtable attributeList, out Hashtable paramList,
                                out ISerializable[] optChildren)
        {
            i = id;
            attributeList = null;
            paramList = null;
            optChildren = null;
        }

        public string Type { get; set; }

        #region ICloneableWithID Members

        public object Clone(IDServer server)
        {
            return null;
        }

        #endregion

        #region INamedObject Members

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        #endregion

        /// <summary>
        /// A child that is not an IParamObject is stored but gets no Parent; adding the same object
        /// twice stores it twice.
        /// </summary>
        public void AddChild(object child)
        {
            childList.Add(child);
            if (child is IParamObject)
            {
                (child as IParamObject).Parent = this;
            }
        }

        public void InsertChildAt(int index, object child)
        {
            childList.Insert(index, child);
            if (child is IParamObject)
            {
                (child as IParamObject).Parent = this;
            }
        }

        /// <summary>
        /// ArrayList.Remove drops only the first occurrence. Parent is cleared only if it still
        /// points here, so a child already moved under another parent keeps that link.
        /// </summary>
        public void RemoveChild(object child)
        {
            childList.Remove(child);
            var paramObject = child as IParamObject;
            if (paramObject != null && paramObject.Parent == this)
            {
                paramObject.Parent = null;
            }
        }
    }
}
