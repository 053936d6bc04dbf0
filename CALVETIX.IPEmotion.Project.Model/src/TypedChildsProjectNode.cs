using System;
using System.Collections.Generic;
using System.Collections;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Project.Model
{
    /// <summary>
    /// ProjectNode-Klasse, die nur Childs einer bestimmten Klasse erlaubt.
    /// Erleichtert das Suchen nach bestimmten Objekten und das Durchlaufen der Liste ist DWIM in C#.
    /// Auswirkung auf Designer: keine
    /// </summary>
    public class TypedChildsProjectNode<T> : ProjectNode, IList<T>
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public TypedChildsProjectNode()
            : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="idServer"></param>
        public TypedChildsProjectNode(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion

        #region IList<T> Members

        /// <summary>
        /// Findet einen Child anhand einer ID
        /// </summary>       
        /// <returns></returns>
        public T GetChildById(int Id)
        {
            // Iterates through the typed enumerator, so every child is cast to T; a child of
            // another type throws InvalidCastException here instead of being skipped.
            foreach (T p in this)
            {
                // Children that are not ParamObject are skipped, since only ParamObject carries an
                // ID to compare.
                if ((p as ParamObject != null) && ((p as ParamObject).ID == Id))
                    return p;
            }
            // No match gives default(T), which is null for reference types, so callers must check
            // the result.
            return default(T);
        }

        /// <summary>
        /// Fügt einen ChildNode hinzu. Alarm wird bei nicht erlaubten Nodes ausgelöst.
        /// </summary>       
        public void Add(T item)
        {
            // Goes through AddChild so the base node handles the child the same way as any other
            // added node.
            AddChild(item);
        }

        /// <summary>
        /// Löscht alle Childs 
        /// </summary>  
        public void Clear()
        {
            // Uses the base ClearChildList rather than clearing ChildList directly, so removal
            // stays under base node control.
            ClearChildList();
        }

        /// <summary>
        /// gibt die Existenz des Childs zurück
        /// </summary>
        public bool Contains(T item)
        {
            return ChildList.Contains(item);
        }

        /// <summary>
        /// Kopiert Liste
        /// </summary>       
        public void CopyTo(T[] array, int arrayIndex)
        {
            ChildList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Anzahl der Childs
        /// </summary>
        public int Count
        {
            get { return ChildList.Count; }
        }

        /// <summary>
        /// ReadOnly-Flag
        /// </summary>
        public bool IsReadOnly
        {
            get { return ChildList.IsReadOnly; }
        }

        /// <summary>
        /// Löscht einen Child 
        /// </summary>  
        public bool Remove(T item)
        {
            // Always reports true, even when the item was not a child, unlike the usual IList
            // contract.
            RemoveChild(item);
            return true;
        }

        /// <summary>
        /// IEnumerable
        /// </summary>        
        public IEnumerator<T> GetEnumerator()
        {
            // Indexes by position on each step, so the loop reads the current Count; every element
            // is cast to T and a foreign type throws.
            for (int i = 0; i < ChildList.Count; ++i)
                yield return (T)ChildList[i];
        }

        /// <summary>
        /// gibt Index des Childs zurück
        /// </summary>
        public int IndexOf(T item)
        {
            return ChildList.IndexOf(item);
        }

        /// <summary>
        /// Fügt einen Child an bestimmter Position ein. 
        /// </summary>
        public void Insert(int index, T item)
        {
            InsertChildAt(index, item);
        }

        /// <summary>
        /// Löscht einen Child anhand des Index
        /// </summary>
        public void RemoveAt(int index)
        {
            RemoveChildAt(index);
        }

        /// <summary>
        /// Indexliste
        /// </summary>
        public T this[int index]
        {
            get
            {
                // Cast to T throws if ChildList holds an object of another type.
                return (T)ChildList[index];
            }
            set
            {
                // Writes straight into ChildList, bypassing AddChild and InsertChildAt, so the
                // base node logic for adding a child does not run for the new value.
                ChildList[index] = value;
            }
        }
        #endregion

        /// <summary>
        /// Properties
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // This node exposes no properties of its own; callers must handle a null
                // dictionary.
                return null;
            }
        }

        /// <summary>
        /// Erzeugt einen VB-Skriptcode der die Hierachie zum jeweiligen Objekt enthält.
        /// 
        /// z.B.: Diadem.Project.Configurations.Item(1).ParameterList(1).Connections.Item(1)
        /// </summary>        
        public override string HierarchieToScriptCode()
        {
            String result = String.Empty;

            // Only VBScript gets a path, taken from the parent; any other language yields an empty
            // string. Parent must implement IMacroRecording or the cast throws.
            if (ScriptRecorder.Language == ScriptLanguage.VBScript)
                result = ((IMacroRecording)Parent).HierarchieToScriptCode();

            return result;
        }

        /// <summary>
        /// Erstellt einen VB-Skriptcode des übergebenen Kommandos
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameter"></param>   
        /// <param name="hier"></param>   
        protected override String CommandToVBScriptCode(String command, Object[] parameter, String hier)
        {
            // The list itself records no command; only its position in the hierarchy is
            // contributed.
            return String.Empty;
        }
    }
}
