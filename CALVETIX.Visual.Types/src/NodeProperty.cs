using System;
using System.Collections;

namespace CALVETIX.Visual.Types
{
	/// <summary>
	/// Structure of a node from a property tree
	/// </summary>
	public class NodeProperty
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeProperty"/> class.
		/// </summary>
		/// <param name="fieldName">An internal field name</param>
		/// <param name="caption">Caption for this node</param>
		public NodeProperty(string fieldName, string caption)
			: this(fieldName, fieldName, caption)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeProperty"/> class.
		/// </summary>
		/// <param name="name">Name, possibly translated, of this field</param>
		/// <param name="fieldName">An internal field name</param>
		/// <param name="caption">Caption for this node</param>
		public NodeProperty(string name, string fieldName, string caption)
		{
			// Name and FieldName are the same string when the two-argument constructor is used.
			Name = name;
			FieldName = fieldName;
			Caption = caption;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeProperty"/> class.
		/// </summary>
		/// <param name="name">Name, possibly translated, of this field</param>
		/// <param name="fieldName">An internal field name</param>
		/// <param name="caption">Caption for this node</param>
		/// <param name="controlType">Type of control to use with this node</param>
		public NodeProperty(string name, string fieldName, string caption, NodeControlType controlType)
			: this(name, fieldName, caption)
		{
			// Constructors without this argument leave ControlType at Label, its zero value.
			ControlType = controlType;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeProperty"/> class.
		/// </summary>
		/// <param name="name">Name, possibly translated, of this field</param>
		/// <param name="fieldName">An internal field name</param>
		/// <param name="caption">Caption for this node</param>
		/// <param name="controlType">Type of control to use with this node</param>
		/// <param name="hidden">wether to hide that node in the table or not</param>
		public NodeProperty(string name, string fieldName, string caption, NodeControlType controlType, bool hidden)
			: this(name, fieldName, caption, controlType)
		{
			Hidden = hidden;
		}

        /// <summary>
        /// The hidden flag without a control type leaves ControlType at its default, Label.
        /// </summary>
        public NodeProperty(string name, string fieldName, string caption, bool hidden)
			: this(name, fieldName, caption)
		{
			Hidden = hidden;
		}


		#endregion Construction

		#region Properties

		/// <summary>
		/// Name, possibly translated, of this field
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Internal name of this field
		/// </summary>
		public string FieldName { get; private set; }

		/// <summary>
		/// Caption for this node
		/// </summary>
		public string Caption { get; private set; }

		/// <summary>
		/// Description of this node
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Determines whether the node will be hidden
		/// </summary>
		public bool Hidden { get; private set; }

		/// <summary>
		/// Determines the type of control we deal with
		/// </summary>
		public NodeControlType ControlType { get; private set; }

		/// <summary>
		/// Action list of possible values
		/// </summary>
		public IList ValueList { get; protected set; }

		/// <summary>
		/// Base nodes are display only; NodePropertySetable overrides this to true, and the type
		/// alone decides it, not any constructor argument.
		/// </summary>
		public virtual bool Setable => false;

		#endregion Properties
	}

	/// <summary>
	/// Structure of a node from a property tree which is setable
	/// </summary>
	public class NodePropertySetable : NodeProperty
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="NodePropertySetable"/> class.
		/// </summary>
		/// <param name="fieldName">An internal field name</param>
		/// <param name="caption">Caption for this node</param>
		public NodePropertySetable(string fieldName, string caption)
			: base(fieldName, caption)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodePropertySetable"/> class.
		/// </summary>
		/// <param name="name">Name, possibly translated, of this field</param>
		/// <param name="fieldName">An internal field name</param>
		/// <param name="caption">Caption for this node</param>
		public NodePropertySetable(string name, string fieldName, string caption)
			: base(name, fieldName, caption)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodePropertySetable"/> class.
		/// </summary>
		/// <param name="name">Name, possibly translated, of this field</param>
		/// <param name="fieldName">An internal field name</param>
		/// <param name="caption">Caption for this node</param>
		/// <param name="controlType">Type of control to use with this node</param>
		public NodePropertySetable(string name, string fieldName, string caption, NodeControlType controlType)
			: base(name, fieldName, caption, controlType)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodePropertySetable"/> class.
		/// </summary>
		/// <param name="name">Name, possibly translated, of this field</param>
		/// <param name="fieldName">An internal field name</param>
		/// <param name="caption">Caption for this node</param>
		/// <param name="controlType">Type of control to use with this node</param>
		/// <param name="valueList">value list for DropDown and DropEdit controls</param>
		public NodePropertySetable(string name, string fieldName, string caption, NodeControlType controlType, IList valueList)
			: base(name, fieldName, caption, controlType)
		{
			// Only this constructor sets ValueList; every other one leaves it null, so readers of
			// a DropDown or DropEdit node must handle a missing list.
			ValueList = valueList;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodePropertySetable"/> class.
		/// </summary>
		/// <param name="name">Name, possibly translated, of this field</param>
		/// <param name="fieldName">An internal field name</param>
		/// <param name="caption">Caption for this node</param>
		/// <param name="controlType">Type of control to use with this node</param>
		/// <param name="hidden">wether to hide that node in the table or not</param>
		public NodePropertySetable(string name, string fieldName, string caption, NodeControlType controlType, bool hidden)
			: base(name, fieldName, caption, controlType, hidden)
		{
		}

		/// <summary>
		/// Mirrors the base constructor that sets Hidden while keeping ControlType at Label.
		/// </summary>
		public NodePropertySetable(string name, string fieldName, string caption, bool hidden)
			: base(name, fieldName, caption, hidden)
		{
		}


		#endregion Construction

		#region Properties

		/// <summary>
		/// Determines whether the node can be set
		/// </summary>
		public override bool Setable => true;

		#endregion Properties
	}
}
