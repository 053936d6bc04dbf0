/*
 * Abstract base for data objects that hold one value but are handled like one-element vectors.
 * Index-taking members ignore the index and forward to their parameterless forms. Insert, remove
 * and set-by-index always throw InvalidOperationException. Editing flags and no-value checks
 * default to false for subclasses to override. KnownProperties exposes Name and Comment, the
 * latter under the value "Description".
 */
using System;
using System.Collections.Generic;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.IO;
using CALVETIX.IPEmotion.DataPool.Properties;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// The base abstract class for single values
    /// </summary>
    public abstract class SingleValue : DataObject, ISingleValue
    {
        #region constructor
        /// <summary>
        /// Initializes the single value and set unit to visible
        /// </summary>
        protected SingleValue() 
        {
            ShowUnit = true;
        }
        #endregion

        #region IValue Members
        /// <summary>
        /// Subclasses supply formatting, binary layout, data type and the no-value bytes. The
        /// vector-style members below forward to these.
        /// </summary>
        public abstract string GetFormattedValue();
        public abstract byte[] GetBinaryElement();
        public abstract DataType DataFormatType { get; }
        public abstract byte[] GetBinaryNoValueValue();
        public abstract object GetValueObject(int index);
        public virtual bool IsNoValueUsed
        {
            get { return false; }
        }
        /// <summary>
        /// Default for types without a no-value state; NumericSingleValue overrides it with a NaN
        /// check.
        /// </summary>
        public virtual bool IsNoValue()
        {
            return false;
        }
        #endregion

        #region IEditableValue Members
        public virtual bool CanEditValues
        {
            get { return false; }
        }
        #endregion
        #region IVector Members
        /// <summary>
        /// Fixed at 1, so callers iterating by Count make exactly one call with index 0.
        /// </summary>
        public int Count
        {
            get { return 1; }
        }
        public bool IsNoValue(int index)
        {
            return IsNoValue();
        }
        public byte[] GetBinaryElement(int index)
        {
            return GetBinaryElement();
        }
        public string GetFormattedValue(int index)
        {
            return GetFormattedValue();
        }
        public virtual bool CanInsertDeleteValues
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Throws even when a subclass reports CanInsertDeleteValues as true; the single value
        /// cannot change length.
        /// </summary>
        public void InsertAt(int index, object value)
        {
            throw new InvalidOperationException();
        }
        public void RemoveAt(int index)
        {
            throw new InvalidOperationException();
        }
        public void SetValueObject(int index, object value)
        {
            throw new InvalidOperationException();
        }
        #endregion

        #region properties
        public bool ShowUnit { get; set; }
        #endregion
        #region KnownProperties
        /// <summary>
        /// Private statics, so this cache is separate from the caches derived classes build by
        /// copying from it.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;
        /// <summary>
        /// Provides a dictionary of know properties of the signal. It initializes the dictionary generically.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("Name", "Name");
                    // The key is the property name Comment and the value is "Description".
                    commands.Add("Comment", "Description");
                    commandListInited = true;
                }
                return commands;
            }
        }
        #endregion
        #region CommandToVBScriptCode
        /// <summary>
        /// Returns no script code; derived classes here keep that behaviour.
        /// </summary>
        protected override string CommandToVBScriptCode(string command,
            object[] parameter, string hierarchie)
        {
            return string.Empty;
        }
        #endregion
    }
}
