/*
 * Abstract base for channel-like nodes in the data pool: it holds comment, unit, user-defined key
 * values and other channel properties, and reports their changes. Each property setter registers a
 * change notification, fires a node change and, for most properties, records a VBScript statement
 * through the script recorder. The recording methods combine the subclass's script path from
 * HierarchieToScriptCode with a property or command turned into VBScript text. Disposal follows
 * the dispose pattern and calls the subclass's Clear at most once.
 */
using CALVETIX;
using CALVETIX.Shared;
using CALVETIX.Shared.Types;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.IPEmotion.Model;
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.DataPool
{
	public abstract class DataObject : DataNode, IDataObject, IMacroRecording, System.IDisposable
	{
		#region construction

		/// <summary>
		///  Default ctor() does nothing special.
		/// </summary>
		protected DataObject() { }

		// <summary>
		// performs destructor, calls virtual dispose pattern
		// </summary>
		~DataObject() 
		{
			// The finalizer passes false, but Dispose still calls Clear on this path unless it
			// already ran.
			Dispose(false);
		}

		#endregion

		public override string Name
		{
            set
            {
                // Setting an unchanged name does nothing; an empty or null name throws before
                // anything is changed or recorded.
                if (this.Name == value)
                    return;

                if (string.IsNullOrEmpty(value))
                {
                    throw new ParameterValueInvalidException(Resources.NAME_EMPTY);
                }

                base.Name = value;
                RecordSetValue("Name", value);
            }
		}

		#region channel properties

		string comment = string.Empty;
		public virtual string Comment
		{
			get
			{
				return comment;
			}
			set
			{
                // Handles null on both sides: null to null returns early, and a null old value
                // always counts as a change.
                if (comment == null && value == null)
                    return;

                if (comment != null && comment.Equals(value))
                    return;

                string oldValue = comment;
                comment = value;

                // The notification carries the old value, so listeners can see what the comment
                // was before.
                RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails("Comment", oldValue)));
                FireNodeChange();

                this.RecordSetValue("Comment", value);
            } 
        }

		string unit = string.Empty;
		public virtual string Unit
		{
			get
			{
				return unit;
			}
			set
			{
				if( unit == value )
					return;
				
                string oldValue = unit;
				unit = value;
                RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails("Unit", oldValue)));
                FireNodeChange();
                RecordSetValue("Unit", value);
			} 
		}

		protected PropertyList userPropertyList = new PropertyList();
		public virtual PropertyList UserPropertyList
		{
			get
			{
				return userPropertyList;
			}
			set
			{
				userPropertyList = value;
			}
		}

		internal object Tag { get; set; }

		string displayInfo = string.Empty;
		public string DisplayInfo
		{
			get 
			{
				return displayInfo; 
			}
		    set
		    {
		        displayInfo = value;
		    }
		}

	    public object SourceTag { get; set; }

		string GetUserDefinedValue(string key) 
		{
			// A missing key and a null stored value both read as an empty string.
			string val;
			if( !userPropertyList.TryGetValue(key, out val) )
				val = null;

			return val == null ? string.Empty : val;
		}

		public string UserDefinedKeyValue1
		{
			get
			{
				return GetUserDefinedValue(UserDefinedKeyValueView.GetUserDefinedKeyName(0));
			}
			set
			{
				// The old value is read through the getter, so an unset key is reported as an
				// empty string. There is no equality check here, so each set registers a change,
				// and nothing is recorded to scripts.
				var oldValue = UserDefinedKeyValue1;

                userPropertyList.AddOrSet(UserDefinedKeyValueView.GetUserDefinedKeyName(0), value);
                RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails("UserDefinedKeyValue1", oldValue)));            
                FireNodeChange();
            }
		}

		public string UserDefinedKeyValue2
		{
			get
			{
				return GetUserDefinedValue(UserDefinedKeyValueView.GetUserDefinedKeyName(1));
			}
			set
			{
                var oldValue = UserDefinedKeyValue2;

                userPropertyList.AddOrSet(UserDefinedKeyValueView.GetUserDefinedKeyName(1), value);
                RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails("UserDefinedKeyValue2", oldValue)));
                FireNodeChange();
            }
		}

		public string UserDefinedKeyValue3
		{
			get
			{
				return GetUserDefinedValue(UserDefinedKeyValueView.GetUserDefinedKeyName(2));
			}
			set
			{
                var oldValue = UserDefinedKeyValue3;

                userPropertyList.AddOrSet(UserDefinedKeyValueView.GetUserDefinedKeyName(2), value);
                RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails("UserDefinedKeyValue3", oldValue)));
                FireNodeChange();
            }
		}

		#endregion channel properties

		#region dispose method

		protected DataGroup dataGroup;
			
		/// <summary>
		/// returns all system resources, if possible
		/// </summary>
		public abstract void Clear();

		private bool disposed = false;
		protected virtual void Dispose(bool disposing)
		{
			// The disposed flag ensures Clear runs at most once, whether Dispose or the finalizer
			// comes first.
			if (!disposed)
			{
				Clear();
				disposed = true;
			}
		}

	    public override bool CanDelete()
	    {
	        // Deletable only while the object belongs to a group that allows deletion.
	        return (DataGroup != null) && DataGroup.CanDelete();
	    }

		public override void EditDelete()
		{
			if (DataGroup != null)
			{
				// The object is disposed only after the group has removed it by name and reported
				// success.
				if( DataGroup.DeleteChannel( Name ) == true)
				{
                    this.Dispose();
                    System.GC.Collect();
				}
			}
		}

		bool visibleInGrid = true;
		public virtual bool VisibleInGrid
		{
			get
			{
				return visibleInGrid;
			}
            set
            {
                visibleInGrid = value;
            }
		}

		public void Dispose()
		{
			// After a deterministic dispose the finalizer is suppressed, so the disposed flag and
			// finalizer do not both handle this object.
			Dispose(true); // true indicates a deterministic call
			GC.SuppressFinalize(this);
		}

		public virtual void DisposeWithStore()
		{
			Dispose();
		}

		#endregion dispose method

		#region virtual property override

		#region change tracking and notification

        internal void RegisterAddedToDataGroup()
        {
            RegisterChangeForNotification(DataNode.Change.CreateForAddition());
        }

        internal void RegisterRemovedFromDataGroup()
        {
            RegisterChangeForNotification(DataNode.Change.CreateForRemoval());
        }

		#endregion

		#endregion virtual property override

		#region commands

        public virtual ExtendedPhysicalDimension ExtendedPhysicalDimension { get; set; }

        private SpecialTask specialTask;
        public virtual SpecialTask SpecialTask
        {
            get
            {
                return specialTask;
            }
            set
            {
                if (specialTask == value)
                    return;

                SpecialTask oldValue = specialTask;
                specialTask = value;
                RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails("SpecialTask", oldValue)));
                FireNodeChange();
                RecordSetValue("SpecialTask", value);
            }
        }

        public virtual string StorageRateInfo { get { return string.Empty; } }
        public virtual string CountString { get { return string.Empty; } }

		public virtual void UpdateFormulaWorkspaceItems()
		{
			// null implementation
		}


		public virtual DataGroupBase DataGroup
		{
			get
			{
                // The group is the parent node; a parent that is not a DataGroupBase reads as
                // null.
                return this.Parent as DataGroupBase;
			}
            set
            {
                this.Parent = value;
            }
		}

		#endregion commands

		#region IMacroRecording Members

		public abstract string HierarchieToScriptCode();

		protected abstract string CommandToVBScriptCode(string command, object[] parameter, string hierarchie);

		/// <summary>
		/// Returns an empty string when the property has no script form or the object has no script
		/// path. A VBScript SetParameterValue call gets "Call " in front, and an assignment gets
		/// only the path; for example, a known Comment becomes the path plus ".Description = " and
		/// the quoted text. This method does not check whether the recorder is active;
		/// RecordSetValue does.
		/// </summary>
		public string RecordSetParameter(string key, object obj)
		{
			string parameterCode = ConvertParameterToScriptCode(key, obj);
			if (parameterCode.Length < 1) return string.Empty;

			string hier = HierarchieToScriptCode();
			if (hier.Length < 1) return string.Empty;

			ScriptLanguage language = ScriptRecorder.Language;
			
			switch(language)
			{
				case ScriptLanguage.VBScript:
					if (parameterCode.StartsWith("SetParameterValue(\""))
						parameterCode = "Call " + hier + "." + parameterCode;
					else
						parameterCode = hier + "." + parameterCode;
					break;
				default:
					parameterCode = string.Empty;
					break;
			}

			return parameterCode;

		}

		public void RecordCommand(string command, object[] parameter)
		{
			// Nothing is recorded while the recorder is off, without a script path, or for a
			// language other than VBScript.
			if (!ScriptRecorder.RecorderActive ) return;

			string hier = HierarchieToScriptCode();
			if (hier.Length < 1) return;


			ScriptLanguage language = ScriptRecorder.Language;
			string commandCode;
			
			switch(language)
			{
				case ScriptLanguage.VBScript:
					commandCode = CommandToVBScriptCode(command, parameter, hier);
					break;
				default:
					return;
			}

			if (commandCode.Length < 1)
				 return;

			ScriptRecorder.AddScriptCode(commandCode);
		
		}

		public virtual bool SupportsSetPropertyValue
		{
			get
			{
				return false;
			}
		}

		protected string ConvertParameterToScriptCode(string keyString, object obj)
		{
			string parameterCode = string.Empty;
			// Only VBScript produces code; any other language returns an empty string.
			if (this != null)
			{
				ScriptLanguage language = ScriptRecorder.Language;

				switch(language)
				{
					case ScriptLanguage.VBScript:
						parameterCode = ParameterToVBScriptCode(keyString, obj);
						break;
				}
			}

			return parameterCode;
		}

		public void RecordSetValue(object key, object obj)
		{
			if (!ScriptRecorder.RecorderActive) return;

			if (this != null)
			{
				string parameterCode = ((IMacroRecording)this).RecordSetParameter(key.ToString(), obj);
				if (parameterCode != string.Empty)
				{
					ScriptRecorder.AddScriptCode(parameterCode);
				}
			}
		}

		protected virtual string ParameterToVBScriptCode(string keyString, object obj)
		{
			string code;
			bool isSetParameterValue = false;

			// Known property keys become an assignment to their script name, for example
			// "Description = "; an "Item" key takes its index from the key of a KeyValuePair.
			if (((IMacroRecording)this).KnownProperties != null && ((IMacroRecording)this).KnownProperties.ContainsKey(keyString))
			{
				switch (keyString)
				{
					case "Item":
						KeyValuePair<int, object> kvp = (KeyValuePair<int, object>)obj;
						code = "Item(" + kvp.Key + ")";
						break;
					default:
						code = ((IMacroRecording)this).KnownProperties[keyString];
						break;
				}

				if (code.Length < 1)
					return string.Empty;

				code += " = ";
			}
			else
			{
				// Unknown keys are recorded as a SetParameterValue call only if the object
				// supports it, which this base class does not.
				if (!((IMacroRecording)this).SupportsSetPropertyValue)
					return string.Empty;

				code = "SetParameterValue(\"" + keyString + "\", ";
				isSetParameterValue = true;
			}

			string val;

			// An object that can record itself is written as its script path; any other value is
			// formatted, and a value without a script form cancels the whole statement.
			if (obj is IMacroRecording)
			{
				code += ((IMacroRecording)obj).HierarchieToScriptCode();
			}
			else
			{
				val = ValueToVBScriptCode(keyString, (obj is KeyValuePair<int, object>) ? ((KeyValuePair<int, object>)obj).Value : obj);
				if (val.Length < 1)
					return string.Empty;

				code += val;

			}

			if (isSetParameterValue)
				code += ")";

			return code;

		}

		protected virtual string ValueToVBScriptCode(string keyString, object obj)
		{
			// A null value becomes Nothing; types not listed below give an empty string, which the
			// callers treat as nothing to record.
			if (obj == null)
				return "Nothing";

			string code = string.Empty;
			Type type = obj.GetType();

			if (type.IsEnum)
			{
				code += (int)obj;
			}
			else
			{
				switch (type.FullName)
				{
					case "System.Byte":
					case "System.Int16":
					case "System.UInt16":
					case "System.Int32":
					case "System.UInt32":
						code = obj.ToString();
						break;
					case "System.Double":
						// Invariant "g" formatting keeps a dot as decimal separator; a TimeSpan is
						// written in total seconds, so 1.5 seconds becomes 1.5.
						code = ((double)obj).ToString("g", CultureInfo.InvariantCulture);
						break;
					case "System.Int64":
						code = obj.ToString();
						break;
					case "System.TimeSpan":
						code = ((TimeSpan)obj).TotalSeconds.ToString("g", CultureInfo.InvariantCulture);
						break;
					case "System.String":
						// Quotes are doubled for VBScript; He said "hi" becomes "He said ""hi""".
						string text = ((string)obj).Replace("\"", "\"\"");
						code = "\"" + text + "\"";
						break;
					case "System.Boolean":
						code = (bool)obj ? "true" : "false";
						break;
					case "System.Byte[]":
						StringBuilder hex = new StringBuilder();
						// Each byte becomes two uppercase hex digits; bytes 0x0A and 0xFF give
						// CreateByteArray("0AFF").
						foreach (byte b in (byte[])obj)
						{
							hex.Append(b.ToString("X2"));
						}
						code = "CreateByteArray(\"" + hex + "\")";
						break;
					case "System.DateTime":
						code = "CDate(\"" + ((DateTime)obj).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "\")";
						break;
				}
			}

			return code;
		}

		public abstract Dictionary<string, string> KnownProperties
		{
			get;
		}


		#endregion
	}
}
