/*
 * Pool object types describe sub-plugins. A definition holds a mapping list; each mapping links a
 * parent id to a target id and may hold nested mappings and a parameter list. Parameters produce
 * values through GetActualValue: fixed ones return their init value, copy ones read a named
 * parameter from the node, and connector-index ones use the node's connector index. The copy and
 * connector-index kinds fall back to the init value. Child lists are found by scanning ChildList
 * for the first container of the matching type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	public class MalSubPlugInDefinition : MalPoolObject
	{
		/// <summary>
		/// Returns the children of the first MalSubPlugInMappingList child, or a new empty list
		/// when there is none, so callers can enumerate without a null check.
		/// </summary>
		public IList SubPlugInMappingList
		{
			get
			{
				foreach (ParamObject child in ChildList)
				{
					if (child is MalSubPlugInMappingList)
					{
						return child.ChildList;
					}
				}
				return new List<MalSubPlugInMapping>();
			}
		}
	}

	public class MalSubPlugInMapping : MalPoolObject
	{
		public const string PARAMETER_PARENT_ID = "parentId";
		public const string PARAMETER_TARGET_ID = "targetId";

		public string ParentId
		{
			get { return GetValue(PARAMETER_PARENT_ID, string.Empty); }
			set
			{
				SetOrAddValue(PARAMETER_PARENT_ID, value);
				SetModified();
			}
		}
		public string TargetId
		{
			get { return GetValue(PARAMETER_TARGET_ID, string.Empty); }
			set
			{
				SetOrAddValue(PARAMETER_TARGET_ID, value);
				SetModified();
			}
		}

		public MalClassType ClassType
		{
			get
			{
				// Derives the class type from the id part that MalPoolObjectWithType extracts from
				// TargetId.
				return MalPoolObjectWithType.GetClassTypeFromString(MalPoolObjectWithType.ExtractClassTypeId(TargetId));
			}
		}

		/// <summary>
		/// Unlike SubPlugInMappingList, this yields null when no mapping-list child exists, so
		/// callers must check.
		/// </summary>
		public IList ChildSubPlugInMappingList
		{
			get
			{
				foreach (ParamObject child in ChildList)
				{
					if (child is MalSubPlugInMappingList)
					{
						return child.ChildList;
					}
				}
				return null;
			}
		}

		public IList ParameterList
		{
			get
			{
				foreach (ParamObject child in ChildList)
				{
					if (child is MalSubPlugInParameterList)
					{
						return child.ChildList;
					}
				}
				return new List<MalSubPlugInParameter>();
			}
		}

	}

	public class MalSubPlugInMappingList : MalPoolObject
	{}

	public class MalSubPlugInParameter : MalPoolObject
	{
		public const string PARAMETER_INIT_VALUE = "initValue";

		public bool HasInitValue
		{
			get
			{
				return HasValue(PARAMETER_INIT_VALUE);
			}
		}

		public object InitValue
		{
			get
			{
				return GetValue(PARAMETER_INIT_VALUE);
			}
		}

		/// <summary>
		/// With no init value stored, the result is null.
		/// </summary>
		public virtual object GetActualValue(IMalNodeIPEmotion ipeNode)
		{
			if (HasInitValue)
				return InitValue;
			return null;
		}
	}

	public class MalSubPlugInParameterFixed : MalSubPlugInParameter
	{}

	public class MalSubPlugInParameterCopy : MalSubPlugInParameter
	{
		public const string PARAMETER_MEMBER = "member";
		public const string PARAMETER_DATA_TYPE = "dataType";

		public string MemberName
		{
			get { return GetValue(PARAMETER_MEMBER, string.Empty); }
			set { ChangeValue(PARAMETER_MEMBER, value); }
		}

		public DataType DataType
		{
			get { return (DataType)GetValue(PARAMETER_DATA_TYPE, DataType.UNDEFINED); }
			set { ChangeValue(PARAMETER_DATA_TYPE, (int)value); }
		}

		/// <summary>
		/// An empty MemberName, or a null value read from the node, falls back to the init value.
		/// Only INT8 is converted, to sbyte; Convert.ToSByte throws OverflowException outside
		/// -128..127, so a value such as 200 fails.
		/// </summary>
		public override object GetActualValue(IMalNodeIPEmotion ipeNode)
		{
			object val;

			if (!String.IsNullOrEmpty(MemberName))
			{
				val = ipeNode.GetParameterValue(MemberName, null);
				if (val != null)
				{
					DataType dataType = DataType;
					if (dataType == DataType.INT8)
					{
						return Convert.ToSByte(val);
					}
					return val;
				}
			}
			return base.GetActualValue(ipeNode);
		}
	}

	public class MalSubPlugInParameterConnectorIndex : MalSubPlugInParameter
	{
		public const string PARAMETER_DATA_TYPE = "dataType";

		public DataType DataType
		{
			get { return (DataType)GetValue(PARAMETER_DATA_TYPE, DataType.UNDEFINED); }
			set { ChangeValue(PARAMETER_DATA_TYPE, (int)value); }
		}
		/// <summary>
		/// A negative index falls back to the init value. With INT32, index 3 becomes 3u, as uint.
		/// With INT8, an index above 127 throws OverflowException. Other types return the plain
		/// int.
		/// </summary>
		public override object GetActualValue(IMalNodeIPEmotion ipeNode)
		{
			int connectorIndex = ipeNode.ConnectorIndex;
			if (connectorIndex < 0)
			{
				return base.GetActualValue(ipeNode);
			}
			DataType dataType = DataType;
			switch(dataType)
			{
				case DataType.INT8:
					return Convert.ToSByte(connectorIndex);
				case DataType.INT32:
					return Convert.ToUInt32(connectorIndex);
				default:
					return connectorIndex;
			}
		}
	}

	public class MalSubPlugInParameterList : MalPoolObject
	{}

	public class MalSubPlugIns : MalPoolObject
	{}
}
