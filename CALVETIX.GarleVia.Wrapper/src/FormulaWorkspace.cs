/*
 * Wraps a native formula library through P/Invoke. Each FormulaWorkspace owns one native workspace
 * whose index, kept in id, is obtained in the constructor, passed to the instance's native calls
 * for parsing formulas and binding variables, and released by Clear or the finalizer. Static
 * members keep one shared list of user operations read from XML description files, register each
 * with the native library, and describe built-in operators and constants by index, with user
 * operations numbered after OPERATOR_COUNT. ExportOperatorInfo writes built-in operators in the
 * same XML layout that the readers load. Native calls return 0 for success; the wrappers turn
 * other codes into -1, NaN, false or empty strings, pass them on, or drop them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;

namespace CALVETIX.GarleVia.Wrapper
{
	/// <summary>
	/// The class implements no interface, so the native workspace is released only by an explicit
	/// Clear call or by the finalizer; code that needs prompt release calls Clear itself.
	/// </summary>
	public class FormulaWorkspace
	{
		#region DLL imports
		/// <summary>
		/// Each import here returns a status word that the wrappers treat as success only when it
		/// is 0, and CharSet.Unicode sends strings and chars as UTF-16. AddWorkspace writes the new
		/// workspace's index through its ref argument, and the constructor stores that index in id.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "AddWorkspace")]
		protected static extern uint AddWorkspace(
			ref int index		// out
			);

		/// <summary>
		/// Clear calls this only after ClearVariablesOfWorkspace, then sets id to -1, so it runs at
		/// most once for a given workspace.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "DeleteWorkspace")]
		protected static extern uint DeleteWorkspace(
			int index // In
			);

		/// <summary>
		/// This and ChangeSystemRateOfWorkspace each take a workspace index plus one double; their
		/// wrappers discard the returned status.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "ChangeNoValueValueOfWorkspace")]
		protected static extern uint ChangeNoValueValueOfWorkspace(
			int workspaceIndex, // In
			double newValue // In
			);

		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "ChangeSystemRateOfWorkspace")]
		protected static extern uint ChangeSystemRateOfWorkspace(
			int workspaceIndex, // In
			double newValue // In
			);

		/// <summary>
		/// The time stamp setter; the matching getter reports through a ref double that the
		/// TimeStamp property fills with NaN before the call.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "SetTimeStampOfWorkspace")]
		protected static extern uint SetTimeStampOfWorkspace(
			int workspaceIndex, // In
			double newValue // In
			);

		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "GetTimeStampOfWorkspace")]
		protected static extern uint GetTimeStampOfWorkspace(
			int workspaceIndex, // In
			ref double actualValue		// out
			);

		/// <summary>
		/// The bool uses default P/Invoke marshalling, a 4-byte Win32 BOOL, here and in the
		/// matching getter below.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "SetAddUnknownVariablesToWorkspace")]
		protected static extern uint SetAddUnknownVariablesToWorkspace(
			int workspaceIndex, // In
			bool addUnknownVariables // In
			);

		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "GetAddUnknownVariablesToWorkspace")]
		protected static extern uint GetAddUnknownVariablesToWorkspace(
			int workspaceIndex, // In
			ref bool addUnknownVariables //out
			);

		/// <summary>
		/// The strings go as LPTStr, which under CharSet.Unicode is a UTF-16 pointer. The last
		/// argument is a raw pointer to a double taken from the VariableDouble, which is why the
		/// declaration is unsafe and SetVariableDouble needs an unsafe context.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "SetVariableDoubleInWorkspaceExEx")]
		unsafe protected static extern uint SetVariableDoubleInWorkspaceExEx(
			int workspaceIndex, // In
			int id, // In
			[MarshalAs(UnmanagedType.LPTStr)] String name, // In
			[MarshalAs(UnmanagedType.LPTStr)] String reference, // In
			[MarshalAs(UnmanagedType.LPTStr)] String description, // In
			double sampleRate, // In
			double* pActualValue // out (pointer)
			);

		/// <summary>
		/// Removes one variable by its id from the workspace given first; DeleteVariableDouble
		/// supplies both from this instance and the VariableDouble.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "DeleteVariableDoubleFromWorkspace")]
		protected static extern uint DeleteVariableDoubleFromWorkspace(
			int workspaceId, // In
			int varId // In
			);

		/// <summary>
		/// Takes only the workspace index; Clear uses it to drop every variable before the
		/// workspace itself is deleted.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "ClearVariablesOfWorkspace")]
		protected static extern uint ClearVariablesOfWorkspace(
			int workspaceIndex // In
			);

		/// <summary>
		/// This and ChangeThousandsSeparator take no workspace index, so their setting is not bound
		/// to any FormulaWorkspace instance; the char goes as one UTF-16 code unit.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "ChangeDecimalSeparator")]
		protected static extern uint ChangeDecimalSeparator(
			char separator); // In

		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "ChangeThousandsSeparator")]
		protected static extern uint ChangeThousandsSeparator(
			char separator); // In

		/// <summary>
		/// Registers a plain user operation. AppendUserFunction passes FunctionName, the text with
		/// argument slots such as FOO(;), as name and the bare OperationName as searchName, then
		/// the library path and the three entry point names.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "AddUserFunction")]
		protected static extern uint AddUserFunction(
			string name,
			string searchName,
			string description,
			string dllName,
			string initializeFunction,
			string deInitializeFunction,
			string executeFunction
			);

		/// <summary>
		/// Like AddUserFunction but with create, dispose and reset entry points too. The order here
		/// is create, dispose, init, deinit, execute, reset, and AppendUserFunction must pass the
		/// UserObject properties in exactly that sequence.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "AddUserObject")]
		protected static extern uint AddUserObject(
			string name,
			string searchName,
			string description,
			string dllName,
			string createFunction,
			string disposeFunction,
			string initializeFunction,
			string deInitializeFunction,
			string executeFunction,
			string resetFunction
			);

		/// <summary>
		/// Names no operator, so AppendUserFunction sends parameters straight after the matching
		/// AddUserFunction or AddUserObject call, one call per parameter carrying its parameter
		/// type code, data type code and double value.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "AddParameterToExternalOperator")]
		protected static extern uint AddParameterToExternalOperator(
			int lType,
			int lDataType,
			double dValue
			);

		/// <summary>
		/// Removes all registered external operations on the native side; ClearUserFunctions calls
		/// it before emptying the managed list.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "DeleteExternalOperations")]
		protected static extern uint DeleteExternalOperations();

		/// <summary>
		/// Fills the caller's StringBuilder as an output buffer. GetVisibleFormulaFromFormula gives
		/// the builder a capacity of 1000 and passes that same 1000 as maxNameLength.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll",
			CharSet = CharSet.Unicode,
			EntryPoint = "GetVisibleFormulaFromFormulaOfWorkspace")]
		protected static extern uint GetVisibleFormulaFromFormulaOfWorkspace(
			int workspaceIndex,
			String formula,
			[MarshalAs(UnmanagedType.LPTStr)] StringBuilder visibleFormula,
			uint maxNameLength
			);

		/// <summary>
		/// Parses a formula against the workspace and, on failure, reports a position through the
		/// 16-bit errorPosition.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "ParseFormulaOfWorkspace")]
		protected static extern uint ParseFormulaOfWorkspace(
			int workspaceId, // In
			String formula, // In
			ref UInt16 errorPosition //out
			);

		/// <summary>
		/// Adds variableCount and variableIndexes as outputs. variableIndexes is a ref to a single
		/// Int32, so the native side receives its address; a caller passing ref to an array element
		/// passes that element's address.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "ParseFormulaOfWorkspaceEx")]
		protected static extern uint ParseFormulaOfWorkspaceEx(
			int workspaceId, // In
			String formula, // In
			ref UInt16 errorPosition, //out
			ref UInt16 variableCount,
			ref Int32 variableIndexes
			);

		/// <summary>
		/// As the Ex form, plus an isConstant flag returned through a ref bool.
		/// </summary>
		[DllImport("CALVETIX.SolroVikV12.02.dll", CharSet = CharSet.Unicode, EntryPoint = "ParseFormulaOfWorkspaceCheckConstant")]
		protected static extern uint ParseFormulaOfWorkspaceCheckConstant(
			int workspaceId, // In
			String formula, // In
			ref UInt16 errorPosition, //out
			ref UInt16 variableCount,
			ref Int32 variableIndexes,
			ref bool isConstant
			);

		#endregion

		#region Instance members
		/// <summary>
		/// Allocates a native workspace at construction. If AddWorkspace fails, id is forced to -1
		/// so that Clear skips the native delete; the other members still pass -1 to their native
		/// calls.
		/// </summary>
		public FormulaWorkspace()
		{
			uint result = AddWorkspace(ref this.id);
			if (result != 0)
				this.id = -1;
		}

		/// <summary>
		/// Runs Clear so a workspace that was never cleared is still released when the object is
		/// collected; after an explicit Clear, id is -1 and this does nothing.
		/// </summary>
		~FormulaWorkspace()
		{
			Clear();
		}

		/// <summary>
		/// Passes the value straight to the native workspace and ignores the status, so a failed
		/// change goes unreported; ChangeSystemRate below works the same way.
		/// </summary>
		public void ChangeNoValueValue(double newValue)
		{
			ChangeNoValueValueOfWorkspace(this.id, newValue);
		}

		public void ChangeSystemRate(double newSystemRate)
		{
			ChangeSystemRateOfWorkspace(this.id, newSystemRate);
		}

		/// <summary>
		/// -1 when the constructor's AddWorkspace failed or after Clear has run.
		/// </summary>
		public int Id
		{
			get
			{
				return this.id;
			}
		}

		/// <summary>
		/// Reading gives NaN when the native call fails, otherwise the value the workspace reports;
		/// writing drops the status.
		/// </summary>
		public double TimeStamp
		{
			get
			{
				double timeStamp = double.NaN;
				// The NaN start value is returned as-is on failure by the check below.
				uint result = GetTimeStampOfWorkspace(this.id, ref timeStamp);
				if (result != 0)
					return double.NaN;
				return timeStamp;
			}
			set
			{
				SetTimeStampOfWorkspace(this.id, value);
			}
		}

		/// <summary>
		/// Reading gives false when the native call fails, so a failure cannot be told apart from a
		/// workspace set to false; writing drops the status.
		/// </summary>
		public bool AddUnknownVariables
		{
			get
			{
				bool result = false;
				if (GetAddUnknownVariablesToWorkspace(this.id, ref result) != 0)
					return false;
				else
					return result;

			}
			set
			{
				SetAddUnknownVariablesToWorkspace(this.id, value);
			}
		}

		/// <summary>
		/// Binds or updates a variable in this workspace using the VariableDouble's id, name,
		/// reference, description, sample rate and value pointer; returns true only when the status
		/// is 0.
		/// </summary>
		unsafe public bool SetVariableDouble(VariableDouble variable)
		{
			uint result = SetVariableDoubleInWorkspaceExEx(this.id, variable.Id, variable.Name, variable.Reference, variable.Description, variable.SampleRate, variable.pActualValue);
			return (result == 0);
		}

		/// <summary>
		/// Removes by variable.Id alone; the other VariableDouble fields are not consulted.
		/// </summary>
		public bool DeleteVariableDouble(VariableDouble variable)
		{
			uint result = DeleteVariableDoubleFromWorkspace(id, variable.Id);
			return (result == 0);
		}

		/// <summary>
		/// Drops the variables, then the workspace, then resets id to -1. The -1 check makes
		/// repeated calls, and the finalizer after an explicit call, do nothing, and it skips both
		/// native calls when construction failed.
		/// </summary>
		public void Clear()
		{
			if (id != -1)
			{
				ClearVariablesOfWorkspace(id);
				DeleteWorkspace(id);
				id = -1;
			}
		}

		/// <summary>
		/// Asks the native side for the visible form of a formula into a 1000-character buffer. Any
		/// non-zero status gives an empty string, so an empty result can also mean failure.
		/// </summary>
		public string GetVisibleFormulaFromFormula(String formula)
		{
			StringBuilder visibleFormula = new StringBuilder(1000);
			uint result = GetVisibleFormulaFromFormulaOfWorkspace(this.id, formula, visibleFormula, 1000);
			if (result != 0)
				return string.Empty;
			return visibleFormula.ToString();
		}
		#endregion
		#region Static members
		/// <summary>
		/// Returns the raw native status, 0 for success; SetThousandsSeparator below works the same
		/// way.
		/// </summary>
		public static uint SetDecimalSeparator(char separator)
		{
			return ChangeDecimalSeparator(separator);
		}

		public static uint SetThousandsSeparator(char separator)
		{
			return ChangeThousandsSeparator(separator);
		}

		/// <summary>
		/// Counts built-in operators plus registered user operations. The integer value of
		/// OPERATOR_COUNT, taken through GetHashCode, serves as the number of built-ins. With, say,
		/// 70 built-ins and 3 registered operations the result is 73; with no list yet it is 70.
		/// </summary>
		public static uint GetAvailableOperatorTypeCount()
		{
			if (FormulaWorkspace.userFunctionList != null)
				return (uint)((uint)OperatorType.OPERATOR_COUNT.GetHashCode() + FormulaWorkspace.userFunctionList.Count);
			else
				return (uint)OperatorType.OPERATOR_COUNT.GetHashCode();
		}

		/// <summary>
		/// Convenience overload that discards the time-used flag.
		/// </summary>
		public static void GetAvailableOperatorTypeInfo(uint index, ref string name, ref string description)
		{
			bool dummy = false;
			GetAvailableOperatorTypeInfo(index, ref name, ref description, ref dummy);
		}

		/// <summary>
		/// Indices below OPERATOR_COUNT are cast to OperatorType and described by the switch;
		/// higher indices select user operations by index minus OPERATOR_COUNT. Names show call
		/// syntax, with ';' separating argument slots, so IF(;;) shows three. timeUsed is only ever
		/// set to true, never reset, so callers start it at false.
		/// </summary>
		public static void GetAvailableOperatorTypeInfo(uint index, ref string name, ref string description, ref bool timeUsed)
		{
			if (index < (uint)OperatorType.OPERATOR_COUNT.GetHashCode())
			{
				OperatorType type = (OperatorType)index;
				switch (type)
				{
					case OperatorType.OPERATOR_BRACKET_OPEN:
						name = "(";
						description = Properties.Resources.DESCRIPTION_BRACKET_OPEN;
						break;
					case OperatorType.OPERATOR_BRACKET_CLOSE:
						name = ")";
						description = Properties.Resources.DESCRIPTION_BRACKET_CLOSE;
						break;
					case OperatorType.OPERATOR_ADD:
						name = "+";
						description = Properties.Resources.DESCRIPTION_ADD;
						break;
					case OperatorType.OPERATOR_SUBSTRACT:
						name = "-";
						description = Properties.Resources.DESCRIPTION_SUBSTRACT;
						break;
					case OperatorType.OPERATOR_MULPTIPLY:
						name = "*";
						description = Properties.Resources.DESCRIPTION_MULTIPLY;
						break;
					case OperatorType.OPERATOR_RAISE:
						name = "^";
						description = Properties.Resources.DESCRIPTION_POW;
						break;
					case OperatorType.OPERATOR_DIVIDE:
						name = "/";
						description = Properties.Resources.DESCRIPTION_DIVIDE;
						break;
					case OperatorType.OPERATOR_MODULO:
						name = "MOD";
						description = Properties.Resources.DESCRIPTION_MODULO;
						break;
					case OperatorType.OPERATOR_ABS:
						name = "ABS()";
						description = Properties.Resources.DESCRIPTION_ABS;
						break;
					case OperatorType.OPERATOR_SIGN:
						name = "SIGN()";
						description = Properties.Resources.DESCRIPTION_SIGN;
						break;
					case OperatorType.OPERATOR_NEGATE:
						name = "NEG()";
						description = Properties.Resources.DESCRIPTION_NEGATE;
						break;
					case OperatorType.OPERATOR_PREV:
						name = "PREV()";
						description = Properties.Resources.DESCRIPTION_PREV;
						break;
					case OperatorType.OPERATOR_PREVN:
						name = "PREVN(;)";
						description = Properties.Resources.DESCRIPTION_PREVN;
						break;
					case OperatorType.OPERATOR_NOT:
						name = "NOT()";
						description = Properties.Resources.DESCRIPTION_NOT;
						break;
					case OperatorType.OPERATOR_EQUAL:
						name = "=";
						description = Properties.Resources.DESCRIPTION_EQUAL;
						break;
					case OperatorType.OPERATOR_UNEQUAL:
						name = "<>";
						description = Properties.Resources.DESCRIPTION_UNEQUAL;
						break;
					case OperatorType.OPERATOR_LESS:
						name = "<";
						description = Properties.Resources.DESCRIPTION_LESS;
						break;
					case OperatorType.OPERATOR_LESS_OR_EQUAL:
						name = "<=";
						description = Properties.Resources.DESCRIPTION_LESS_OR_EQUAL;
						break;
					case OperatorType.OPERATOR_LARGER:
						name = ">";
						description = Properties.Resources.DESCRIPTION_LARGER;
						break;
					case OperatorType.OPERATOR_LARGER_OR_EQUAL:
						name = ">=";
						description = Properties.Resources.DESCRIPTION_LARGER_OR_EQUAL;
						break;
					case OperatorType.OPERATOR_AND:
						name = "AND";
						description = Properties.Resources.DESCRIPTION_AND;
						break;
					case OperatorType.OPERATOR_OR:
						name = "OR";
						description = Properties.Resources.DESCRIPTION_OR;
						break;
					case OperatorType.OPERATOR_XOR:
						name = "XOR";
						description = Properties.Resources.DESCRIPTION_XOR;
						break;
					case OperatorType.OPERATOR_SHIFT_LEFT:
						name = "SHL";
						description = Properties.Resources.DESCRIPTION_SHIFT_LEFT;
						break;
					case OperatorType.OPERATOR_SHIFT_RIGHT:
						name = "SHR";
						description = Properties.Resources.DESCRIPTION_SHIFT_RIGHT;
						break;
					case OperatorType.OPERATOR_SINE:
						name = "SIN()";
						description = Properties.Resources.DESCRIPTION_SINE;
						break;
					case OperatorType.OPERATOR_COSINE:
						name = "COS()";
						description = Properties.Resources.DESCRIPTION_COSINE;
						break;
					case OperatorType.OPERATOR_TANGENS:
						name = "TAN()";
						description = Properties.Resources.DESCRIPTION_TANGENS;
						break;
					case OperatorType.OPERATOR_SINEH:
						name = "SINH()";
						description = Properties.Resources.DESCRIPTION_SINEH;
						break;
					case OperatorType.OPERATOR_COSINEH:
						name = "COSH()";
						description = Properties.Resources.DESCRIPTION_COSINEH;
						break;
					case OperatorType.OPERATOR_TANGENSH:
						name = "TANH()";
						description = Properties.Resources.DESCRIPTION_TANGENSH;
						break;
					case OperatorType.OPERATOR_ASINE:
						name = "ASIN()";
						description = Properties.Resources.DESCRIPTION_ASINE;
						break;
					case OperatorType.OPERATOR_ACOSINE:
						name = "ACOS()";
						description = Properties.Resources.DESCRIPTION_ACOSINE;
						break;
					case OperatorType.OPERATOR_ATANGENS:
						name = "ATAN()";
						description = Properties.Resources.DESCRIPTION_ATANGENS;
						break;
					case OperatorType.OPERATOR_EXP:
						name = "EXP()";
						description = Properties.Resources.DESCRIPTION_EXP;
						break;
					case OperatorType.OPERATOR_LOG:
						name = "LOG()";
						description = Properties.Resources.DESCRIPTION_LOG;
						break;
					case OperatorType.OPERATOR_LN:
						name = "LN()";
						description = Properties.Resources.DESCRIPTION_LN;
						break;
					case OperatorType.OPERATOR_SQRT:
						name = "SQRT()";
						description = Properties.Resources.DESCRIPTION_SQRT;
						break;
					case OperatorType.OPERATOR_FLOOR:
						name = "FLOOR()";
						description = Properties.Resources.DESCRIPTION_FLOOR;
						break;
					case OperatorType.OPERATOR_CEIL:
						name = "CEIL()";
						description = Properties.Resources.DESCRIPTION_CEIL;
						break;
					case OperatorType.OPERATOR_ROUND:
						name = "ROUND()";
						description = Properties.Resources.DESCRIPTION_ROUND;
						break;
					case OperatorType.OPERATOR_IF:
						name = "IF(;;)";
						description = Properties.Resources.DESCRIPTION_IF;
						break;
					case OperatorType.OPERATOR_ANDB:
						name = "ANDB";
						description = Properties.Resources.DESCRIPTION_ANDB;
						break;
					case OperatorType.OPERATOR_ORB:
						name = "ORB";
						description = Properties.Resources.DESCRIPTION_ORB;
						break;
					case OperatorType.OPERATOR_XORB:
						name = "XORB";
						description = Properties.Resources.DESCRIPTION_XORB;
						break;
					case OperatorType.OPERATOR_NOTB:
						name = "NOTB()";
						description = Properties.Resources.DESCRIPTION_NOTB;
						break;
					case OperatorType.OPERATOR_TESTBIT:
						name = "TESTBIT(;)";
						description = Properties.Resources.DESCRIPTION_TESTBIT;
						break;
					case OperatorType.OPERATOR_TESTMASK:
						name = "TESTMASK()";
						description = Properties.Resources.DESCRIPTION_TESTMASK;
						break;
					case OperatorType.OPERATOR_TESTMASKS:
						name = "TESTMASKS(;)";
						description = Properties.Resources.DESCRIPTION_TESTMASKS;
						break;
					case OperatorType.OPERATOR_TIMER:
						name = "TIMER(;)";
						description = Properties.Resources.DESCRIPTION_TIMER;
						break;
					case OperatorType.OPERATOR_MIN:
						name = "MIN()";
						description = Properties.Resources.DESCRIPTION_MIN;
						break;
					case OperatorType.OPERATOR_MAX:
						name = "MAX()";
						description = Properties.Resources.DESCRIPTION_MAX;
						break;
					case OperatorType.OPERATOR_MEAN:
						name = "MEAN()";
						description = Properties.Resources.DESCRIPTION_MEAN;
						break;
					case OperatorType.OPERATOR_INTEGRAL:
						name = "INT()";
						description = Properties.Resources.DESCRIPTION_INTEGRAL;
						// INT, INT_ADD, INT_UP, DIFF, TIME, MF and TIMEDIFF are the cases in this
						// switch that set timeUsed.
						timeUsed = true;
						break;
					case OperatorType.OPERATOR_ADD_INTEGRAL:
						name = "INT_ADD()";
						description = Properties.Resources.DESCRIPTION_ADD_INTEGRAL;
						timeUsed = true;
						break;
					case OperatorType.OPERATOR_UPPER_INTEGRAL:
						name = "INT_UP()";
						description = Properties.Resources.DESCRIPTION_UPPER_INTEGRAL;
						timeUsed = true;
						break;
					case OperatorType.OPERATOR_DIFFERENTIAL:
						name = "DIFF()";
						description = Properties.Resources.DESCRIPTION_DIFFERENTIAL;
						timeUsed = true;
						break;
					case OperatorType.OPERATOR_TIME:
						name = "TIME()";
						description = Properties.Resources.DESCRIPTION_TIME;
						timeUsed = true;
						break;
					case OperatorType.OPERATOR_LIN:
						name = "LIN(;;;;)";
						description = Properties.Resources.DESCRIPTION_LIN;
						break;
					case OperatorType.OPERATOR_POS_EDGE:
						name = "EDGE_POS()";
						description = Properties.Resources.DESCRIPTION_POS_EDGE;
						break;
					case OperatorType.OPERATOR_NEG_EDGE:
						name = "EDGE_NEG()";
						description = Properties.Resources.DESCRIPTION_NEG_EDGE;
						break;
					case OperatorType.OPERATOR_MINOR:
						name = "MINOR(;)";
						description = Properties.Resources.DESCRIPTION_MINOR;
						break;
					case OperatorType.OPERATOR_MAJOR:
						name = "MAJOR(;)";
						description = Properties.Resources.DESCRIPTION_MAJOR;
						break;
					case OperatorType.OPERATOR_VALID:
						name = "VALID()";
						description = Properties.Resources.DESCRIPTION_VALID;
						break;
					case OperatorType.OPERATOR_FLIPFLOPT:
						name = "TFF()";
						description = Properties.Resources.DESCRIPTION_FLIPFLOPT;
						break;
					case OperatorType.OPERATOR_FLIPFLOPD:
						name = "DFF(;)";
						description = Properties.Resources.DESCRIPTION_FLIPFLOPD;
						break;
					case OperatorType.OPERATOR_MONOFLOP:
						name = "MF(;)";
						description = Properties.Resources.DESCRIPTION_MONOFLOP;
						timeUsed = true;
						break;
					case OperatorType.OPERATOR_COUNTER:
						name = "COUNT(;)";
						description = Properties.Resources.DESCRIPTION_COUNTER;
						break;
					case OperatorType.OPERATOR_TIMEDIFF:
						name = "TIMEDIFF(;)";
						description = Properties.Resources.DESCRIPTION_TIMEDIFF;
						timeUsed = true;
						break;
					case OperatorType.OPERATOR_SECOND:
						name = "SECOND()";
						description = Properties.Resources.DESCRIPTION_SECOND;
						break;
					case OperatorType.OPERATOR_MINUTE:
						name = "MINUTE()";
						description = Properties.Resources.DESCRIPTION_MINUTE;
						break;
					case OperatorType.OPERATOR_HOUR:
						name = "HOUR()";
						description = Properties.Resources.DESCRIPTION_HOUR;
						break;
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_HP:
						name = "FILT_BW_HP(;;;)";
						description = Properties.Resources.DESCRIPTION_FILTER_BUTTERWORTH_HP;
						break;
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_LP:
						name = "FILT_BW_LP(;;;)";
						description = Properties.Resources.DESCRIPTION_FILTER_BUTTERWORTH_LP;
						break;
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BP:
						name = "FILT_BW_BP(;;;;)";
						description = Properties.Resources.DESCRIPTION_FILTER_BUTTERWORTH_BP;
						break;
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BS:
						name = "FILT_BW_BS(;;;;)";
						description = Properties.Resources.DESCRIPTION_FILTER_BUTTERWORTH_BS;
						break;
					case OperatorType.OPERATOR_ANGLE:
						name = "ANGLE(;)";
						description = Properties.Resources.DESCRIPTION_ANGLE;
						break;
					case OperatorType.OPERATOR_RADIUS:
						name = "RADIUS(;)";
						description = Properties.Resources.DESCRIPTION_RADIUS;
						break;
					case OperatorType.OPERATOR_IS_NOVALUE:
						name = "IS_NOVALUE()";
						description = Properties.Resources.DESCRIPTION_IS_NOVALUE;
						break;
					// An in-range value with no case gives an empty name and description.
					default:
						name = string.Empty; ;
						description = string.Empty;
						break;
				}
			}
			else if (FormulaWorkspace.userFunctionList != null)
			{
				// The subtraction cannot wrap because this branch runs only when index is at least
				// OPERATOR_COUNT. Example with 70 built-ins: index 72 selects list entry 2, while
				// index 75 with three entries falls to the empty result below.
				uint userFunctionIndex = index - (uint)OperatorType.OPERATOR_COUNT.GetHashCode();
				if (userFunctionIndex < FormulaWorkspace.userFunctionList.Count)
				{
					// The user entry supplies its slotted FunctionName, such as FOO(;), as the
					// name, and timeUsed is left as passed.
					name = FormulaWorkspace.userFunctionList[(int)userFunctionIndex].FunctionName;
					description = FormulaWorkspace.userFunctionList[(int)userFunctionIndex].Description;
				}
				else
				{
					name = string.Empty;
					description = string.Empty;
				}
			}
			else
			{
				name = string.Empty;
				description = string.Empty;
			}
		}

		/// <summary>
		/// Classifies built-ins as Function or Object. Brackets, infix arithmetic, comparisons,
		/// logical and bitwise operators have no case, and neither does any index at or past
		/// OPERATOR_COUNT, including user operations; all of these leave typeName untouched, and
		/// ExportOperatorInfo, which starts it empty, skips them.
		/// </summary>
		public static void GetAvailableOperatorTypeTypeInfo(uint index, ref string typeName)
		{
			if (index < (uint)OperatorType.OPERATOR_COUNT.GetHashCode())
			{
				OperatorType type = (OperatorType)index;
				switch (type)
				{
					// In the export, Function entries get only init, deinit and execute names,
					// while Object entries also get create, reset and dispose names.
					case OperatorType.OPERATOR_ABS:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_SIGN:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_NEGATE:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_PREV:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_PREVN:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_NOT:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_SINE:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_COSINE:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_TANGENS:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_SINEH:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_COSINEH:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_TANGENSH:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_ASINE:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_ACOSINE:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_ATANGENS:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_EXP:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_LOG:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_LN:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_SQRT:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_FLOOR:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_CEIL:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_ROUND:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_IF:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_TESTBIT:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_TESTMASK:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_TESTMASKS:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_TIMER:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_MIN:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_MAX:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_MEAN:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_INTEGRAL:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_ADD_INTEGRAL:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_UPPER_INTEGRAL:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_DIFFERENTIAL:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_TIME:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_LIN:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_POS_EDGE:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_NEG_EDGE:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_MINOR:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_MAJOR:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_VALID:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_FLIPFLOPT:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_FLIPFLOPD:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_MONOFLOP:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_COUNTER:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_TIMEDIFF:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_SECOND:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_MINUTE:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_HOUR:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_HP:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_LP:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BP:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BS:
						typeName = "Object";
						break;
					case OperatorType.OPERATOR_ANGLE:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_RADIUS:
						typeName = "Function";
						break;
					case OperatorType.OPERATOR_IS_NOVALUE:
						typeName = "Function";
						break;
				}
			}
		}

		/// <summary>
		/// Gives the operand count that ExportOperatorInfo writes as Operand elements; operators
		/// without a case give 0. The counts need not match the slots in the display name:
		/// LIN(;;;;) shows five slots but has one operand here and sixteen init parameters.
		/// </summary>
		public static uint GetAvailableOperatorTypeOperandCountInfo(uint index)
		{
			uint result = 0;
			if (index < (uint)OperatorType.OPERATOR_COUNT.GetHashCode())
			{
				OperatorType type = (OperatorType)index;
				switch (type)
				{
					case OperatorType.OPERATOR_ABS:
						result = 1;
						break;
					case OperatorType.OPERATOR_SIGN:
						result = 1;
						break;
					case OperatorType.OPERATOR_NEGATE:
						result = 1;
						break;
					case OperatorType.OPERATOR_PREV:
						result = 1;
						break;
					case OperatorType.OPERATOR_PREVN:
						result = 1;
						break;
					case OperatorType.OPERATOR_NOT:
						result = 1;
						break;
					case OperatorType.OPERATOR_SINE:
						result = 1;
						break;
					case OperatorType.OPERATOR_COSINE:
						result = 1;
						break;
					case OperatorType.OPERATOR_TANGENS:
						result = 1;
						break;
					case OperatorType.OPERATOR_SINEH:
						result = 1;
						break;
					case OperatorType.OPERATOR_COSINEH:
						result = 1;
						break;
					case OperatorType.OPERATOR_TANGENSH:
						result = 1;
						break;
					case OperatorType.OPERATOR_ASINE:
						result = 1;
						break;
					case OperatorType.OPERATOR_ACOSINE:
						result = 1;
						break;
					case OperatorType.OPERATOR_ATANGENS:
						result = 1;
						break;
					case OperatorType.OPERATOR_EXP:
						result = 1;
						break;
					case OperatorType.OPERATOR_LOG:
						result = 1;
						break;
					case OperatorType.OPERATOR_LN:
						result = 1;
						break;
					case OperatorType.OPERATOR_SQRT:
						result = 1;
						break;
					case OperatorType.OPERATOR_FLOOR:
						result = 1;
						break;
					case OperatorType.OPERATOR_CEIL:
						result = 1;
						break;
					case OperatorType.OPERATOR_ROUND:
						result = 1;
						break;
					// IF is the only built-in with three operands.
					case OperatorType.OPERATOR_IF:
						result = 3;
						break;
					case OperatorType.OPERATOR_TESTBIT:
						result = 2;
						break;
					case OperatorType.OPERATOR_TESTMASK:
						result = 1;
						break;
					case OperatorType.OPERATOR_TESTMASKS:
						result = 2;
						break;
					case OperatorType.OPERATOR_TIMER:
						result = 2;
						break;
					case OperatorType.OPERATOR_MIN:
						result = 1;
						break;
					case OperatorType.OPERATOR_MAX:
						result = 1;
						break;
					case OperatorType.OPERATOR_MEAN:
						result = 1;
						break;
					case OperatorType.OPERATOR_INTEGRAL:
						result = 1;
						break;
					case OperatorType.OPERATOR_ADD_INTEGRAL:
						result = 1;
						break;
					case OperatorType.OPERATOR_UPPER_INTEGRAL:
						result = 1;
						break;
					case OperatorType.OPERATOR_DIFFERENTIAL:
						result = 1;
						break;
					case OperatorType.OPERATOR_TIME:
						result = 1;
						break;
					case OperatorType.OPERATOR_LIN:
						result = 1;
						break;
					case OperatorType.OPERATOR_POS_EDGE:
						result = 1;
						break;
					case OperatorType.OPERATOR_NEG_EDGE:
						result = 1;
						break;
					case OperatorType.OPERATOR_MINOR:
						result = 2;
						break;
					case OperatorType.OPERATOR_MAJOR:
						result = 2;
						break;
					case OperatorType.OPERATOR_VALID:
						result = 2;
						break;
					case OperatorType.OPERATOR_FLIPFLOPT:
						result = 1;
						break;
					case OperatorType.OPERATOR_FLIPFLOPD:
						result = 2;
						break;
					case OperatorType.OPERATOR_MONOFLOP:
						result = 2;
						break;
					case OperatorType.OPERATOR_COUNTER:
						result = 2;
						break;
					case OperatorType.OPERATOR_TIMEDIFF:
						result = 2;
						break;
					case OperatorType.OPERATOR_SECOND:
						result = 1;
						break;
					case OperatorType.OPERATOR_MINUTE:
						result = 1;
						break;
					case OperatorType.OPERATOR_HOUR:
						result = 1;
						break;
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_HP:
						result = 1;
						break;
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_LP:
						result = 1;
						break;
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BP:
						result = 1;
						break;
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BS:
						result = 1;
						break;
					case OperatorType.OPERATOR_ANGLE:
						result = 2;
						break;
					case OperatorType.OPERATOR_RADIUS:
						result = 2;
						break;
					case OperatorType.OPERATOR_IS_NOVALUE:
						result = 1;
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// Fills only optional, and only for MF's second operand, operandIndex 1. nameInfo is never
		/// written and optional is never reset, so callers pass in their defaults.
		/// </summary>
		public static void GetAvailableOperatorTypeOperandInfo(uint operatorIndex, uint operandIndex, ref string nameInfo, ref bool optional)
		{
			if (operatorIndex < (uint)OperatorType.OPERATOR_COUNT.GetHashCode())
			{
				OperatorType type = (OperatorType)operatorIndex;
				switch (type)
				{
					case OperatorType.OPERATOR_MONOFLOP:
						if (operandIndex == 1)
							optional = true;
						break;
				}
			}
		}

		/// <summary>
		/// Number of InitParam entries per operator; 0 for every operator not listed.
		/// </summary>
		public static uint GetAvailableOperatorTypeInitParamCountInfo(uint index)
		{
			uint result = 0;
			if (index < (uint)OperatorType.OPERATOR_COUNT.GetHashCode())
			{
				OperatorType type = (OperatorType)index;
				switch (type)
				{
					case OperatorType.OPERATOR_PREV:
						result = 1;
						break;
					case OperatorType.OPERATOR_PREVN:
						result = 2;
						break;
					case OperatorType.OPERATOR_MIN:
						result = 1;
						break;
					case OperatorType.OPERATOR_MAX:
						result = 1;
						break;
					case OperatorType.OPERATOR_MEAN:
						result = 1;
						break;
					// GetAvailableOperatorTypeInitParamInfo reads LIN's 16 values as 8 alternating
					// X and Y pairs.
					case OperatorType.OPERATOR_LIN:
						result = 16;
						break;
					case OperatorType.OPERATOR_MONOFLOP:
						result = 1;
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// Fills the name, data type text and default value of one init parameter. Indices outside
		/// an operator's range, and operators without a case, leave the caller's values as they
		/// came in; ExportOperatorInfo starts them at name, FLOAT64 and 0.
		/// </summary>
		public static void GetAvailableOperatorTypeInitParamInfo(uint operatorIndex, uint initParamIndex, ref string nameInfo, ref string typeInfo, ref string valueInfo)
		{
			if (operatorIndex < (uint)OperatorType.OPERATOR_COUNT.GetHashCode())
			{
				OperatorType type = (OperatorType)operatorIndex;
				switch (type)
				{
					case OperatorType.OPERATOR_PREV:
						if (initParamIndex == 0)
						{
							nameInfo = "initialValue";
							typeInfo = "FLOAT64";
							valueInfo = "NaN";
						}
						break;
					case OperatorType.OPERATOR_PREVN:
						if (initParamIndex == 0)
						{
							nameInfo = "depth";
							typeInfo = "UINT32";
							valueInfo = "1";
						}
						else if (initParamIndex == 1)
						{
							nameInfo = "initialValue";
							typeInfo = "FLOAT64";
							valueInfo = "NaN";
						}
						break;
					case OperatorType.OPERATOR_MIN:
						if (initParamIndex == 0)
						{
							nameInfo = "valueCount";
							typeInfo = "UINT32";
							valueInfo = "0";
						}
						break;
					case OperatorType.OPERATOR_MAX:
						if (initParamIndex == 0)
						{
							nameInfo = "valueCount";
							typeInfo = "UINT32";
							valueInfo = "0";
						}
						break;
					case OperatorType.OPERATOR_MEAN:
						if (initParamIndex == 0)
						{
							nameInfo = "valueCount";
							typeInfo = "UINT32";
							valueInfo = "0";
						}
						break;
					// Even indices are X, odd ones Y, and the pair number is index / 2. Example:
					// index 5 is odd and 5 / 2 is 2, giving valueY2; index 4 gives valueX2.
					case OperatorType.OPERATOR_LIN:
						if (initParamIndex % 2 == 0)
						{
							nameInfo = "valueX" + (initParamIndex / 2).ToString();
						}
						else
						{
							nameInfo = "valueY" + (initParamIndex / 2).ToString();
						}
						typeInfo = "FLOAT64";
						// The first two pairs, indices 0 to 3, get an empty default, so index 3 is
						// valueY1 with ""; from index 4 on, the default is NaN.
						if (initParamIndex < 4)
							valueInfo = "";
						else
							valueInfo = "NaN";
						break;
					case OperatorType.OPERATOR_MONOFLOP:
						if (initParamIndex == 0)
						{
							nameInfo = "retrigger";
							typeInfo = "UINT8";
							valueInfo = "0";
						}
						break;
				}
			}
		}

		/// <summary>
		/// Writes the built-in operators into an XML file laid out like the files ReadUserFunctions
		/// loads: a root named by userOperationFile, one ExternDllImport with its ParamList/name,
		/// and one Operation per exported operator with Operand and InitParam children. Any
		/// exception gives false.
		/// </summary>
		public static bool ExportOperatorInfo(String fileName)
		{
			try
			{
				// The old file is deleted before the new document is built, so if building or
				// saving throws, no file is left at that path.
				if (File.Exists(fileName))
					File.Delete(fileName);

				// One counter numbers every element that gets an id attribute, in document order
				// with an underscore prefix: the import node is _1, the first Operation _2, then
				// its operands and init params, then the next Operation.
				int id = 1;
				XmlDocument doc = new XmlDocument();
				XmlNode sectionNode = doc.CreateElement((FormulaWorkspace.userOperationFile));
				XmlNode root = doc.AppendChild(sectionNode);
				root.Attributes.Append(doc.CreateAttribute("version")).InnerText = "0";
				root.Attributes.Append(doc.CreateAttribute("docType")).InnerText = "XmlRepresentation";

				XmlNode child = root.AppendChild(doc.CreateElement("ExternDllImport"));
				child.Attributes.Append(doc.CreateAttribute("vendor")).InnerText = "CALVETIX";
				child.Attributes.Append(doc.CreateAttribute("id")).InnerText = "_" + id.ToString();
				++id;
				child.Attributes.Append(doc.CreateAttribute("modelObject")).InnerText = "CALVETIX.Shared.ExternCalcDll";
				XmlNode paramListNode = child.AppendChild(doc.CreateElement("ParamList"));

				XmlNode childChild = paramListNode.AppendChild(doc.CreateElement("name"));
				// The library name is the export file's own name with a .dll extension; for
				// C:\out\ops.xml it is ops.dll.
				childChild.InnerText = Path.ChangeExtension(Path.GetFileName(fileName), ".dll");
				childChild.Attributes.Append(doc.CreateAttribute("type")).InnerText = "string";

				// The loop also covers user operation indices, but they get no type from
				// GetAvailableOperatorTypeTypeInfo and are never written.
				uint count = GetAvailableOperatorTypeCount();
				for (uint i = 0; i < count; ++i)
				{
					String name = string.Empty;
					String description = string.Empty;
					GetAvailableOperatorTypeInfo(i, ref name, ref description);

					String type = string.Empty;
					GetAvailableOperatorTypeTypeInfo(i, ref type);

					// Only operators classified as Function or Object are exported; the rest keep
					// the empty type and are skipped.
					if (!string.IsNullOrEmpty(type))
					{
						// Strips the argument slots: PREVN(;) becomes PREVN and TIME() becomes
						// TIME.
						name = name.Split(new Char[] { '(' })[0];
						if (!string.IsNullOrEmpty(name))
						{
							XmlNode child2 = child.AppendChild(doc.CreateElement("Operation"));
							child2.Attributes.Append(doc.CreateAttribute("vendor")).InnerText = "CALVETIX";
							child2.Attributes.Append(doc.CreateAttribute("id")).InnerText = "_" + id.ToString();
							++id;
							child2.Attributes.Append(doc.CreateAttribute("modelObject")).InnerText = "CALVETIX.Shared.ExternCalcDll";
							paramListNode = child2.AppendChild(doc.CreateElement("ParamList"));

							XmlNode childChild2 = paramListNode.AppendChild(doc.CreateElement("name"));
							childChild2.InnerText = name;
							childChild2.Attributes.Append(doc.CreateAttribute("type")).InnerText = "string";

							childChild2 = paramListNode.AppendChild(doc.CreateElement("description"));
							childChild2.InnerText = description;
							childChild2.Attributes.Append(doc.CreateAttribute("type")).InnerText = "string";

							childChild2 = paramListNode.AppendChild(doc.CreateElement("type"));
							childChild2.InnerText = type;
							childChild2.Attributes.Append(doc.CreateAttribute("type")).InnerText = "string";

							// Object operators also list Create, Reset and Dispose entry names,
							// while every exported operator lists Init, DeInit and Execute. The
							// readers choose UserObject or UserFunction from this type text.
							if (String.Compare(type, "Object") == 0)
							{
								childChild2 = paramListNode.AppendChild(doc.CreateElement("createFuncName"));
								childChild2.InnerText = "Create";
								childChild2.Attributes.Append(doc.CreateAttribute("type")).InnerText = "string";
								childChild2 = paramListNode.AppendChild(doc.CreateElement("resetFuncName"));
								childChild2.InnerText = "Reset";
								childChild2.Attributes.Append(doc.CreateAttribute("type")).InnerText = "string";
								childChild2 = paramListNode.AppendChild(doc.CreateElement("disposeFuncName"));
								childChild2.InnerText = "Dispose";
								childChild2.Attributes.Append(doc.CreateAttribute("type")).InnerText = "string";
							}
							childChild2 = paramListNode.AppendChild(doc.CreateElement("initFuncName"));
							childChild2.InnerText = "Init";
							childChild2.Attributes.Append(doc.CreateAttribute("type")).InnerText = "string";
							childChild2 = paramListNode.AppendChild(doc.CreateElement("deInitFuncName"));
							childChild2.InnerText = "DeInit";
							childChild2.Attributes.Append(doc.CreateAttribute("type")).InnerText = "string";
							childChild2 = paramListNode.AppendChild(doc.CreateElement("executeFuncName"));
							childChild2.InnerText = "Execute";
							childChild2.Attributes.Append(doc.CreateAttribute("type")).InnerText = "string";

							childChild2 = paramListNode.AppendChild(doc.CreateElement("resultDataType"));
							childChild2.InnerText = "FLOAT64";
							childChild2.Attributes.Append(doc.CreateAttribute("type")).InnerText = "DataType";

							// Each operand is written with dataType FLOAT64, and optional is true
							// only where GetAvailableOperatorTypeOperandInfo says so, which is
							// MF's operand 1.
							uint operandCount = GetAvailableOperatorTypeOperandCountInfo(i);

							for (uint j = 0; j < operandCount; ++j)
							{
								String nameInfo = "name";
								bool optional = false;
								GetAvailableOperatorTypeOperandInfo(i, j, ref nameInfo, ref optional);

								XmlNode childChild3 = child2.AppendChild(doc.CreateElement("Operand"));
								childChild3.Attributes.Append(doc.CreateAttribute("id")).InnerText = "_" + id.ToString();
								++id;

								paramListNode = childChild3.AppendChild(doc.CreateElement("ParamList"));
								XmlNode childChildChild = paramListNode.AppendChild(doc.CreateElement("dataType"));
								childChildChild.InnerText = "FLOAT64";
								childChildChild.Attributes.Append(doc.CreateAttribute("type")).InnerText = "DataType";
								childChildChild = paramListNode.AppendChild(doc.CreateElement("type"));
								childChildChild.InnerText = "Operand";
								childChildChild = paramListNode.AppendChild(doc.CreateElement("optional"));
								if (optional)
									childChildChild.InnerText = "true";
								else
									childChildChild.InnerText = "false";
								childChildChild.Attributes.Append(doc.CreateAttribute("type")).InnerText = "Boolean";
							}

							// Init params are numbered right after the operands of the same
							// operator; if PREVN's Operation were _10, its operand would be _11
							// and its two init params _12 and _13.
							uint initParamCount = GetAvailableOperatorTypeInitParamCountInfo(i);

							for (uint k = 0; k < initParamCount; ++k)
							{
								XmlNode childChild3 = child2.AppendChild(doc.CreateElement("InitParam"));
								paramListNode = childChild3.AppendChild(doc.CreateElement("ParamList"));
								childChild3.Attributes.Append(doc.CreateAttribute("id")).InnerText = "_" + id.ToString();
								++id;

								// These defaults survive for any field
								// GetAvailableOperatorTypeInitParamInfo leaves untouched.
								String nameInfo = "name";
								String typeInfo = "FLOAT64";
								String valueInfo = "0";
								GetAvailableOperatorTypeInitParamInfo(i, k, ref nameInfo, ref typeInfo, ref valueInfo);

								XmlNode childChildChild = paramListNode.AppendChild(doc.CreateElement("dataType"));
								childChildChild.InnerText = typeInfo;
								childChildChild.Attributes.Append(doc.CreateAttribute("type")).InnerText = "DataType";
								childChildChild = paramListNode.AppendChild(doc.CreateElement("name"));
								childChildChild.InnerText = nameInfo;
								childChildChild = paramListNode.AppendChild(doc.CreateElement("type"));
								childChildChild.InnerText = "InitParam";
								childChildChild = paramListNode.AppendChild(doc.CreateElement("value"));
								childChildChild.InnerText = valueInfo;
								// The value element is tagged Double whatever the dataType, so
								// PREVN's UINT32 depth default 1 is written as text 1 with type
								// Double.
								childChildChild.Attributes.Append(doc.CreateAttribute("type")).InnerText = "Double";
							}
						}
					}
				}

				// Saved with XmlDocument's default formatting, unlike the merge file in
				// ReadUserFunctionsFromPath, which goes through an indented writer.
				doc.Save(fileName);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The constant count is CONSTANT_COUNT's integer value, read through GetHashCode the same
		/// way as OPERATOR_COUNT.
		/// </summary>
		public static uint GetAvailableConstantTypeCount()
		{
			return (uint)ConstantType.CONSTANT_COUNT.GetHashCode();
		}

		public static void GetAvailableConstantTypeInfo(uint index, ref string name, ref string description)
		{
			bool dummy = false;
			GetAvailableConstantTypeInfo(index, ref name, ref description, ref dummy);
		}

		/// <summary>
		/// Describes built-in constants and variable parameters by index. isOperand is true only
		/// for SAMPLERATE() and SAMPLETIME(); an index with no case leaves all three outputs
		/// unchanged.
		/// </summary>
		public static void GetAvailableConstantTypeInfo(uint index, ref string name, ref string description, ref bool isOperand)
		{
			if (index < (uint)ConstantType.CONSTANT_COUNT.GetHashCode())
			{
				ConstantType type = (ConstantType)index;
				switch (type)
				{
					case ConstantType.CONSTANT_PI:
						name = "PI";
						description = Properties.Resources.DESCRIPTION_PI;
						isOperand = false;
						break;
					case ConstantType.OPERAND_SYSTEMRATE:
						name = "SYSTEMRATE";
						description = Properties.Resources.DESCRIPTION_SYSTEMRATE;
						isOperand = false;
						break;
					case ConstantType.OPERAND_SYSTEMTIME:
						name = "SYSTEMTIME";
						description = Properties.Resources.DESCRIPTION_SYSTEMTIME;
						isOperand = false;
						break;
					case ConstantType.OPERAND_LOCALTIME:
						name = "LOCALTIME";
						description = Properties.Resources.DESCRIPTION_LOCALTIME;
						isOperand = false;
						break;
					case ConstantType.VARIABLE_PARAMETER_SAMPLERATE:
						name = "SAMPLERATE()";
						description = Properties.Resources.DESCRIPTION_SAMPLE_RATE;
						isOperand = true;
						break;
					case ConstantType.VARIABLE_PARAMETER_SAMPLETIME:
						name = "SAMPLETIME()";
						description = Properties.Resources.DESCRIPTION_SAMPLE_TIME;
						isOperand = true;
						break;
				}
			}
		}

		/// <summary>
		/// Returns -1 on success, -2 when the status is
		/// PARSE_FORMULA_ERROR_USER_FUNCTION_NOT_FOUND, and otherwise the error position. A failure
		/// at position 0 returns 0, so callers test for negative values, not zero. errorDescription
		/// is written only on failure and keeps its previous text after a -1.
		/// </summary>
		public int ParseFormula(String formula, ref string errorDescription)
		{
			UInt16 errorPosition = 0;
			uint result = ParseFormulaOfWorkspace(this.id, formula, ref errorPosition);
			if (result != 0)
			{
				// The description is built from the status, the formula and the position together.
				errorDescription = Formula.GetErrorDescriptionForParseResult(result, formula, errorPosition);
				if (result == (uint)Formula.PARSE_FORMULA_RESULT.PARSE_FORMULA_ERROR_USER_FUNCTION_NOT_FOUND)
					return -2;
				else
					return errorPosition;
			}
			else
				return -1;
		}

		/// <summary>
		/// Same result rules as ParseFormula; variableCount and variableIndexes go straight to the
		/// native call and hold whatever it writes, on failure as well.
		/// </summary>
		public int ParseFormulaEx(String formula, ref string errorDescription, ref UInt16 variableCount, ref Int32 variableIndexes)
		{
			UInt16 errorPosition = 0;
			uint result = ParseFormulaOfWorkspaceEx(this.id, formula, ref errorPosition, ref variableCount, ref variableIndexes);
			if (result != 0)
			{
				errorDescription = Formula.GetErrorDescriptionForParseResult(result, formula, errorPosition);
				if (result == (uint)Formula.PARSE_FORMULA_RESULT.PARSE_FORMULA_ERROR_USER_FUNCTION_NOT_FOUND)
					return -2;
				else
					return errorPosition;
			}
			else
				return -1;
		}

		/// <summary>
		/// Same result rules again, with isConstant passed through by ref like the variable
		/// outputs.
		/// </summary>
		public int ParseFormulaCheckConstant(String formula, ref string errorDescription, ref UInt16 variableCount, ref Int32 variableIndexes, ref bool isConstant)
		{
			UInt16 errorPosition = 0;
			uint result = ParseFormulaOfWorkspaceCheckConstant(this.id, formula, ref errorPosition, ref variableCount, ref variableIndexes, ref isConstant);
			if (result != 0)
			{
				errorDescription = Formula.GetErrorDescriptionForParseResult(result, formula, errorPosition);
				if (result == (uint)Formula.PARSE_FORMULA_RESULT.PARSE_FORMULA_ERROR_USER_FUNCTION_NOT_FOUND)
					return -2;
				else
					return errorPosition;
			}
			else
				return -1;
		}

		/// <summary>
		/// Loads every *.xml file directly in pathName through the private reader, with the library
		/// check and the FLOAT64-only operand filter on. A file that yields a library path adds it
		/// to binFileList; one that does not adds its errorInfo, which stays empty when an
		/// exception ended the read. With mergeXmlFileName, each successful file's ExternDllImport
		/// is copied under one root and saved there. Returns true only if errorInfoList is empty at
		/// the end.
		/// </summary>
		public static bool ReadUserFunctionsFromPath(string pathName, string binFileExtension, string mergeXmlFileName, ref List<String> binFileList, ref List<String> errorInfoList)
		{
			try
			{
				XmlDocument doc = null;
				XmlNode root = null;
				// Without a merge file name, doc and root stay null, so the reader gets no target
				// and copies nothing.
				if (!string.IsNullOrEmpty(mergeXmlFileName))
				{
					doc = new XmlDocument();
					XmlNode sectionNode = doc.CreateElement((FormulaWorkspace.userOperationFile));
					root = doc.AppendChild(sectionNode);
				}

				// binFileList is emptied first but errorInfoList is not, so entries the caller
				// left in it also make the result false.
				binFileList.Clear();
				string[] files = Directory.GetFiles(pathName, "*.xml");
				foreach (String file in files)
				{
					string errorInfo = string.Empty;
					// root is passed as the target for every file; reads that fail on a missing
					// header node or library return before anything is appended to it.
					string binFile = ReadUserFunctions(file, binFileExtension, true, true, ref errorInfo, root);
					if (!string.IsNullOrEmpty(binFile))
						binFileList.Add(binFile);
					else
						errorInfoList.Add(errorInfo);
				}
				// The merge file is written only if at least one file succeeded; it is UTF-8 with
				// two-space indentation and replaces any file of that name.
				if ((doc != null) && (binFileList.Count > 0))
				{
					XmlTextWriter writer = new XmlTextWriter(mergeXmlFileName, System.Text.Encoding.UTF8);
					writer.Formatting = Formatting.Indented;
					writer.Indentation = 2;
					doc.Save(writer);
					writer.Close();
				}

				return (errorInfoList.Count <= 0);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads one file with no operand type filter and no merge target; the error text is
		/// dropped.
		/// </summary>
		public static string ReadUserFunctions(string xmlFile, string binFileExtension, bool checkBinFileExists)
		{
			string errorInfo = string.Empty;
			return ReadUserFunctions(xmlFile, binFileExtension, checkBinFileExists, false, ref errorInfo, null);
		}

		/// <summary>
		/// Same, with the FLOAT64-only filter selectable and the error text returned.
		/// </summary>
		public static string ReadUserFunctions(string xmlFile, string binFileExtension, bool checkBinFileExists, bool doubleOnly, ref string errorInfo)
		{
			return ReadUserFunctions(xmlFile, binFileExtension, checkBinFileExists, doubleOnly, ref errorInfo, null);
		}

		/// <summary>
		/// Checks the import header, resolves the library path, then builds and registers one
		/// UserFunction or UserObject per Operation through AppendUserFunction. A missing header
		/// node or library ends the read with errorInfo set and an empty return. A broken Operation
		/// or InitParam only sets errorInfo and is skipped, and the path is still returned, so
		/// callers checking only the return treat the file as read. An exception returns empty, but
		/// operations already registered stay registered.
		/// </summary>
		private static string ReadUserFunctions(string xmlFile, string binFileExtension, bool checkBinFileExists, bool doubleOnly, ref string errorInfo, XmlNode targetNode)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, external resources such as a referenced DTD are not fetched
				// during Load.
				doc.XmlResolver = null;
				doc.Load(xmlFile);
				// The root element must carry the userOperationFile name, the same name used when
				// exporting and merging.
				XmlNode root = doc.SelectSingleNode(FormulaWorkspace.userOperationFile);
				if (root == null)
				{
					errorInfo = "Missing node: " + FormulaWorkspace.userOperationFile;
					return (string.Empty);
				}
				XmlNode externDllImport = root.SelectSingleNode("ExternDllImport");
				if (externDllImport == null)
				{
					errorInfo = "Missing node: " + "ExternDllImport";
					return (string.Empty);
				}
				XmlNode paramListNode = externDllImport.SelectSingleNode("ParamList");
				if (paramListNode == null)
				{
					errorInfo = "Missing node: " + "ParamList";
					return (string.Empty);
				}
				XmlNode nameNode = paramListNode.SelectSingleNode("name");
				if (nameNode == null)
				{
					errorInfo = "Missing node: " + "name";
					return (string.Empty);
				}
				// The library path is the XML file's folder plus the "name" text, with its
				// extension replaced. For example, "C:\ops\a.xml" with name "calc.dll" and
				// extension ".dlm" gives "C:\ops\calc.dlm". Without an extension (null or empty),
				// the name keeps its own.
				string binFileName = System.IO.Path.GetDirectoryName(xmlFile);
				// GetDirectoryName gives no trailing separator except for a root: C:\a.xml yields
				// C:\, which already ends in one, while C:\ops\a.xml yields C:\ops and gets one
				// added.
				if (!binFileName.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
					binFileName += System.IO.Path.DirectorySeparatorChar.ToString();
				binFileName += nameNode.InnerText;
				if (!string.IsNullOrEmpty(binFileExtension))
					binFileName = System.IO.Path.ChangeExtension(binFileName, binFileExtension);
				// The existence check uses the path after the extension change, so with .dlm as
				// the extension a .dll file alone does not satisfy it.
				if (checkBinFileExists && !System.IO.File.Exists(binFileName))
				{
					errorInfo = binFileName + " does not exist";
					return (string.Empty);
				}

				XmlNodeList items = externDllImport.SelectNodes("Operation");
				if (items == null)
				{
					errorInfo = "Missing node: " + "Operation";
					return (string.Empty);
				}

				foreach (XmlNode node in items)
				{
					paramListNode = node.SelectSingleNode("ParamList");
					if (paramListNode == null)
					{
						errorInfo = "Missing node for operation: " + "ParamList";
						continue;
					}
					nameNode = paramListNode.SelectSingleNode("name");
					if (nameNode == null)
					{
						errorInfo = "Missing node for operation: " + "name";
						continue;
					}
					UserFunction userFunction;
					XmlNode typeNode = paramListNode.SelectSingleNode("type");
					// Only the exact text Object makes a UserObject; any other or missing type
					// gives a plain UserFunction. Missing create, reset or dispose nodes leave
					// those properties unset by this code.
					if ((typeNode != null) && (typeNode.InnerText == "Object"))
					{
						userFunction = new UserObject();
						XmlNode createFuncNode = paramListNode.SelectSingleNode("createFuncName");
						if (createFuncNode != null)
						{
							(userFunction as UserObject).CreateFunctionName = createFuncNode.InnerText;
						}
						createFuncNode = paramListNode.SelectSingleNode("resetFuncName");
						if (createFuncNode != null)
						{
							(userFunction as UserObject).ResetFunctionName = createFuncNode.InnerText;
						}
						createFuncNode = paramListNode.SelectSingleNode("disposeFuncName");
						if (createFuncNode != null)
						{
							(userFunction as UserObject).DisposeFunctionName = createFuncNode.InnerText;
						}
					}
					else
					{
						userFunction = new UserFunction();
					}
					// Every operation in the file shares the resolved library path; OperationName
					// keeps the bare name, while FunctionName gets the slotted form built below.
					userFunction.DllName = binFileName;
					userFunction.OperationName = nameNode.InnerText;
					XmlNode descriptionNode = paramListNode.SelectSingleNode("description");
					if (descriptionNode != null)
					{
						userFunction.Description = descriptionNode.InnerText;
					}
					XmlNode childNode = paramListNode.SelectSingleNode("initFuncName");
					if (childNode != null)
					{
						userFunction.InitializeFunctionName = childNode.InnerText;
					}
					childNode = paramListNode.SelectSingleNode("deInitFuncName");
					if (childNode != null)
					{
						userFunction.DeInitializeFunctionName = childNode.InnerText;
					}
					childNode = paramListNode.SelectSingleNode("executeFuncName");
					if (childNode != null)
					{
						userFunction.ExecuteFunctionName = childNode.InnerText;
					}
					XmlNode resultDataTypeNode = paramListNode.SelectSingleNode("resultDataType");
					if (resultDataTypeNode != null)
					{
						userFunction.ResultDataType = GetDataTypeFromString(resultDataTypeNode.InnerText);
					}

					// The display name gets one ';' per operand after the first: three operands
					// turn FOO into FOO(;;), while one or none give FOO().
					XmlNodeList operandList = node.SelectNodes("Operand");
					String functionName = nameNode.InnerText + "(";
					bool ok = true;

					if (operandList != null)
					{
						for (int i = 1; i < operandList.Count; ++i)
						{
							functionName += ";";
						}

						foreach (XmlNode operandNode in operandList)
						{
							UserFunctionOperand operand = new UserFunctionOperand();
							paramListNode = operandNode.SelectSingleNode("ParamList");
							if (paramListNode != null)
							{
								resultDataTypeNode = paramListNode.SelectSingleNode("dataType");
								if (resultDataTypeNode != null)
								{
									// With doubleOnly, the first operand whose declared dataType
									// is not FLOAT64 stops the loop and leaves ok false, so the
									// whole operation is not registered. Operands without a
									// dataType node are not checked.
									if (doubleOnly && (resultDataTypeNode.InnerText != "FLOAT64"))
									{
										ok = false;
										break;
									}
									operand.DataType = GetDataTypeFromString(resultDataTypeNode.InnerText);
								}
								XmlNode optionalNode = paramListNode.SelectSingleNode("optional");
								if ((optionalNode != null) && (String.Compare(optionalNode.InnerText, "true", true) == 0))
								{
									operand.Optional = true;
								}
							}
							// Operands enter the parameter list before any init parameters, and
							// AppendUserFunction sends them to the native side in that order.
							userFunction.AddParameter(operand);
						}
					}
					functionName += ")";
					if (ok)
					{
						userFunction.FunctionName = functionName;

						// Init parameters are read only for operations that passed the operand
						// filter.
						XmlNodeList initParameters = node.SelectNodes("InitParam");
						if (initParameters != null)
						{
							foreach (object initParamNodeObject in initParameters)
							{
								XmlNode initParamNode = (XmlNode)initParamNodeObject;
								paramListNode = initParamNode.SelectSingleNode("ParamList");
								// An init parameter without ParamList or value is skipped with
								// errorInfo set; one without dataType is skipped silently.
								if (paramListNode == null)
								{
									errorInfo = "Missing node for init parameter: " + "ParamList";
									continue;
								}
								resultDataTypeNode = paramListNode.SelectSingleNode("dataType");
								if (resultDataTypeNode != null)
								{
									XmlNode valueNode = paramListNode.SelectSingleNode("value");
									if (valueNode == null)
									{
										errorInfo = "Missing node for init parameter: " + "value";
										continue;
									}
									UserFunctionInitParameter initParam;
									// Only the exact text TEXT makes a string parameter; every
									// other dataType, including unknown ones, is parsed as a
									// double.
									if (resultDataTypeNode.InnerText == "TEXT")
									{
										initParam = new UserFunctionInitParameterString();
										(initParam as UserFunctionInitParameterString).InitValue = valueNode.InnerText;
									}
									else
									{
										// Double.Parse uses the invariant culture, so the value
										// needs '.' as decimal point, and it accepts NaN as the
										// invariant culture writes it. Text that does not parse,
										// including an empty value, throws and ends the whole file
										// read through the catch below.
										initParam = new UserFunctionInitParameterDouble();
										(initParam as UserFunctionInitParameterDouble).InitValue = Double.Parse(valueNode.InnerText, System.Globalization.CultureInfo.InvariantCulture);
									}
									initParam.DataType = GetDataTypeFromString(resultDataTypeNode.InnerText);
									userFunction.AddParameter(initParam);
								}
							}
							// The status from AppendUserFunction is ignored, so an operation the
							// native side rejects sets no errorInfo.
							AppendUserFunction(userFunction);
						}
					}
				}
				// append import node containing operation definitions to target document
				if (targetNode != null)
				{
					XmlNode importNode = targetNode.AppendChild(targetNode.OwnerDocument.CreateElement("ExternDllImport"));
					// Copies the children of the source ExternDllImport, not its attributes, and
					// includes every Operation, even those the operand filter skipped.
					importNode.InnerXml = externDllImport.InnerXml;
					// extract dll name from import statement
					XmlNode importNameNode = importNode.SelectSingleNode("ParamList/name");
					if (importNameNode != null && !string.IsNullOrEmpty(binFileExtension))
						importNameNode.InnerText = Path.ChangeExtension(importNameNode.InnerText, binFileExtension);
				}
				// The resolved library path, after the extension change, is the success value.
				return (binFileName);
			}
			catch (Exception)
			{
				return (string.Empty);
			}
		}

		/// <summary>
		/// A standalone reader with no error reporting: a missing header node returns empty, broken
		/// operations and init parameters are skipped silently, and there is no library existence
		/// check or operand filter.
		/// </summary>
		public static string ReadUserFunctions(string xmlFile)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(xmlFile);
				XmlNode root = doc.SelectSingleNode(FormulaWorkspace.userOperationFile);
				if (root == null)
					return (string.Empty);
				XmlNode externDllImport = root.SelectSingleNode("ExternDllImport");
				if (externDllImport == null)
					return (string.Empty);
				XmlNode paramListNode = externDllImport.SelectSingleNode("ParamList");
				if (paramListNode == null)
					return (string.Empty);
				XmlNode nameNode = paramListNode.SelectSingleNode("name");
				if (nameNode == null)
					return (string.Empty);
				// DllName gets the name text exactly as written, not joined with the XML file's
				// folder.
				string binFileName = nameNode.InnerText;
				XmlNodeList items = externDllImport.SelectNodes("Operation");
				if (items == null)
					return (string.Empty);

				foreach (XmlNode node in items)
				{
					paramListNode = node.SelectSingleNode("ParamList");
					if (paramListNode == null)
						continue;
					nameNode = paramListNode.SelectSingleNode("name");
					if (nameNode == null)
						continue;
					UserFunction userFunction;
					XmlNode typeNode = paramListNode.SelectSingleNode("type");
					if ((typeNode != null) && (typeNode.InnerText == "Object"))
					{
						userFunction = new UserObject();
						XmlNode createFuncNode = paramListNode.SelectSingleNode("createFuncName");
						if (createFuncNode != null)
						{
							(userFunction as UserObject).CreateFunctionName = createFuncNode.InnerText;
						}
						createFuncNode = paramListNode.SelectSingleNode("resetFuncName");
						if (createFuncNode != null)
						{
							(userFunction as UserObject).ResetFunctionName = createFuncNode.InnerText;
						}
						createFuncNode = paramListNode.SelectSingleNode("disposeFuncName");
						if (createFuncNode != null)
						{
							(userFunction as UserObject).DisposeFunctionName = createFuncNode.InnerText;
						}
					}
					else
					{
						userFunction = new UserFunction();
					}
					userFunction.DllName = binFileName;
					userFunction.OperationName = nameNode.InnerText;
					XmlNode descriptionNode = paramListNode.SelectSingleNode("description");
					if (descriptionNode != null)
					{
						userFunction.Description = descriptionNode.InnerText;
					}
					XmlNode childNode = paramListNode.SelectSingleNode("initFuncName");
					if (childNode != null)
					{
						userFunction.InitializeFunctionName = childNode.InnerText;
					}
					childNode = paramListNode.SelectSingleNode("deInitFuncName");
					if (childNode != null)
					{
						userFunction.DeInitializeFunctionName = childNode.InnerText;
					}
					childNode = paramListNode.SelectSingleNode("executeFuncName");
					if (childNode != null)
					{
						userFunction.ExecuteFunctionName = childNode.InnerText;
					}
					XmlNode resultDataTypeNode = paramListNode.SelectSingleNode("resultDataType");
					if (resultDataTypeNode != null)
					{
						userFunction.ResultDataType = GetDataTypeFromString(resultDataTypeNode.InnerText);
					}
					XmlNodeList operandList = node.SelectNodes("Operand");
					String functionName = nameNode.InnerText + "(";
					if (operandList != null)
					{
						for (int i = 1; i < operandList.Count; ++i)
						{
							functionName += ";";
						}

						foreach (XmlNode operandNode in operandList)
						{
							UserFunctionOperand operand = new UserFunctionOperand();
							paramListNode = operandNode.SelectSingleNode("ParamList");
							if (paramListNode != null)
							{
								resultDataTypeNode = paramListNode.SelectSingleNode("dataType");
								if (resultDataTypeNode != null)
								{
									operand.DataType = GetDataTypeFromString(resultDataTypeNode.InnerText);
								}
								XmlNode optionalNode = paramListNode.SelectSingleNode("optional");
								if ((optionalNode != null) && (String.Compare(optionalNode.InnerText, "true", true) == 0))
								{
									operand.Optional = true;
								}
							}
							userFunction.AddParameter(operand);
						}
					}
					functionName += ")";
					userFunction.FunctionName = functionName;

					XmlNodeList initParameters = node.SelectNodes("InitParam");
					if (initParameters != null)
					{
						foreach (object initParamNodeObject in initParameters)
						{
							XmlNode initParamNode = (XmlNode)initParamNodeObject;
							paramListNode = initParamNode.SelectSingleNode("ParamList");
							if (paramListNode != null)
							{
								resultDataTypeNode = paramListNode.SelectSingleNode("dataType");
								if (resultDataTypeNode != null)
								{
									XmlNode valueNode = paramListNode.SelectSingleNode("value");
									if (valueNode != null)
									{
										UserFunctionInitParameter initParam;
										if (resultDataTypeNode.InnerText == "TEXT")
										{
											initParam = new UserFunctionInitParameterString();
											(initParam as UserFunctionInitParameterString).InitValue = valueNode.InnerText;
										}
										else
										{
											initParam = new UserFunctionInitParameterDouble();
											(initParam as UserFunctionInitParameterDouble).InitValue = Double.Parse(valueNode.InnerText, System.Globalization.CultureInfo.InvariantCulture);
										}
										initParam.DataType = GetDataTypeFromString(resultDataTypeNode.InnerText);
										userFunction.AddParameter(initParam);
									}
								}
							}
						}
						AppendUserFunction(userFunction);
					}
				}
				// Returns the name lowercased with every .dll replaced by .dlm, so Calc.DLL gives
				// calc.dlm, while the registered DllName keeps the original text.
				return (binFileName.ToLower().Replace(".dll", ".dlm"));
			}
			catch (Exception)
			{
				return (string.Empty);
			}
		}

		/// <summary>
		/// Registers each Operation under importNode with the given dllName. It always builds a
		/// plain UserFunction, even for Object entries, so create, reset and dispose names are not
		/// read. Returns false only when SelectNodes yields null.
		/// </summary>
		private static bool ReadUserObjects(XmlNode importNode, String dllName)
		{
			XmlNodeList objectList = importNode.SelectNodes("Operation");
			if (objectList == null)
				return (false);

			foreach (XmlNode node in objectList)
			{
				XmlNode paramListNode = node.SelectSingleNode("ParamList");
				if (paramListNode == null)
					continue;
				XmlNode nameNode = paramListNode.SelectSingleNode("name");
				if (nameNode == null)
					continue;

				UserFunction userObject = new UserFunction();
				userObject.DllName = dllName;

				userObject.OperationName = nameNode.InnerText;
				XmlNode descriptionNode = paramListNode.SelectSingleNode("description");
				if (descriptionNode != null)
				{
					userObject.Description = descriptionNode.InnerText;
				}
				XmlNode childNode = paramListNode.SelectSingleNode("initFuncName");
				if (childNode != null)
				{
					userObject.InitializeFunctionName = childNode.InnerText;
				}
				childNode = paramListNode.SelectSingleNode("deInitFuncName");
				if (childNode != null)
				{
					userObject.DeInitializeFunctionName = childNode.InnerText;
				}
				childNode = paramListNode.SelectSingleNode("executeFuncName");
				if (childNode != null)
				{
					userObject.ExecuteFunctionName = childNode.InnerText;
				}
				XmlNode resultDataTypeNode = paramListNode.SelectSingleNode("resultDataType");
				if (resultDataTypeNode != null)
				{
					userObject.ResultDataType = GetDataTypeFromString(resultDataTypeNode.InnerText);
				}

				XmlNodeList operandList = node.SelectNodes("Operand");
				String functionName = nameNode.InnerText + "(";
				if (operandList != null)
				{
					for (int i = 1; i < operandList.Count; ++i)
					{
						functionName += ";";
					}

					foreach (XmlNode operandNode in operandList)
					{
						UserFunctionOperand operand = new UserFunctionOperand();
						paramListNode = operandNode.SelectSingleNode("ParamList");
						if (paramListNode != null)
						{
							resultDataTypeNode = paramListNode.SelectSingleNode("dataType");
							if (resultDataTypeNode != null)
							{
								operand.DataType = GetDataTypeFromString(resultDataTypeNode.InnerText);
							}
							XmlNode optionalNode = paramListNode.SelectSingleNode("optional");
							if ((optionalNode != null) && (String.Compare(optionalNode.InnerText, "true", true) == 0))
							{
								operand.Optional = true;
							}
						}
						userObject.AddParameter(operand);
					}
				}
				functionName += ")";
				userObject.FunctionName = functionName;

				XmlNodeList initParameters = node.SelectNodes("InitParam");
				if (initParameters != null)
				{
					foreach (object initParamNodeObject in initParameters)
					{
						XmlNode initParamNode = (XmlNode)initParamNodeObject;
						paramListNode = initParamNode.SelectSingleNode("ParamList");
						if (paramListNode != null)
						{
							resultDataTypeNode = paramListNode.SelectSingleNode("dataType");
							if (resultDataTypeNode != null)
							{
								XmlNode valueNode = paramListNode.SelectSingleNode("value");
								if (valueNode != null)
								{
									UserFunctionInitParameter initParam;
									if (resultDataTypeNode.InnerText == "TEXT")
									{
										initParam = new UserFunctionInitParameterString();
										(initParam as UserFunctionInitParameterString).InitValue = valueNode.InnerText;
									}
									else
									{
										initParam = new UserFunctionInitParameterDouble();
										(initParam as UserFunctionInitParameterDouble).InitValue = Double.Parse(valueNode.InnerText, System.Globalization.CultureInfo.InvariantCulture);
									}
									initParam.DataType = GetDataTypeFromString(resultDataTypeNode.InnerText);
									userObject.AddParameter(initParam);
								}
							}
						}
					}
					AppendUserFunction(userObject);
				}
			}
			return (true);
		}

		/// <summary>
		/// Maps a data type name to the numeric code handed to the native side. Matching is exact
		/// and case-sensitive; anything else, including null and spellings without the underscore
		/// such as UINT32 or UINT8, falls to the FLOAT64 code.
		/// </summary>
		private static int GetDataTypeFromString(String typeName)
		{
			switch (typeName)
			{
				case "BIT":
					return (0);
				case "U_INT8":
					return (1);
				case "INT8":
					return (2);
				case "U_INT16":
					return (3);
				case "INT16":
					return (4);
				// Here the unsigned type gets the higher code of its pair, 6 against 5, while the
				// 8, 16 and 64 bit pairs give the unsigned type the lower one.
				case "U_INT32":
					return (6);
				case "INT32":
					return (5);
				case "U_INT64":
					return (7);
				case "INT64":
					return (8);
				case "FLOAT32":
					return (9);
				case "FLOAT64":
					return (10);
				case "FLOAT96":
					return (11);
				case "TEXT":
					// TEXT maps to 4097, apart from the numeric codes.
					return (4096 + 1);
				default:
					return (10);
			}
		}

		/// <summary>
		/// Registers the operation natively, then its parameters, then adds it to the shared list.
		/// On the first non-zero native status it returns that status and the operation is not
		/// added to userFunctionList, so GetAvailableOperatorTypeCount does not count it.
		/// </summary>
		public static uint AppendUserFunction(UserFunction function)
		{
			uint result;
			if (function is UserObject)
			{
				// The as casts cannot yield null here because the is check above has passed.
				result = AddUserObject(function.FunctionName, function.OperationName, function.Description, function.DllName, (function as UserObject).CreateFunctionName, (function as UserObject).DisposeFunctionName, function.InitializeFunctionName, function.DeInitializeFunctionName, function.ExecuteFunctionName, (function as UserObject).ResetFunctionName);
			}
			else
			{
				result = AddUserFunction(function.FunctionName, function.OperationName, function.Description, function.DllName, function.InitializeFunctionName, function.DeInitializeFunctionName, function.ExecuteFunctionName);
			}
			if (result != 0)
				return (result);
			// Operands and init parameters are sent in list order, each with its parameter type,
			// data type and double value. The first text init parameter stops the loop, so it and
			// every parameter after it are not sent, yet the operation is still added to the list.
			foreach (UserFunctionParameter param in function.ParameterList)
			{
				if (param.GetParameterType() == (int)UserFunctionInitParameter.Type.PARAMETER_TYPE_INITPARAM_TEXT)
				{
					break;
				}
				result = AddParameterToExternalOperator(param.GetParameterType(), param.GetDataType(), param.GetDoubleValue());
				if (result != 0)
					return (result);
			}
			// The shared list is created on first use, here or in the UserFunctionList property.
			if (FormulaWorkspace.userFunctionList == null)
			{
				FormulaWorkspace.userFunctionList = new UserFunctionList();
			}
			// The position in this list fixes the operator index: OPERATOR_COUNT plus the number
			// of operations registered before it.
			FormulaWorkspace.userFunctionList.Add(function);
			return (0);
		}

		/// <summary>
		/// Never returns null, since it creates the shared list on first access; every workspace
		/// sees the same list.
		/// </summary>
		public static UserFunctionList UserFunctionList
		{
			get
			{
				if (FormulaWorkspace.userFunctionList == null)
					FormulaWorkspace.userFunctionList = new UserFunctionList();
				return (FormulaWorkspace.userFunctionList);
			}
		}

		/// <summary>
		/// The native operations are removed first; if that fails, the status is returned and the
		/// managed list is left as it was, so the two stay in step.
		/// </summary>
		public static uint ClearUserFunctions()
		{
			uint result = DeleteExternalOperations();
			if (result != 0)
				return (result);
			if (FormulaWorkspace.userFunctionList != null)
				FormulaWorkspace.userFunctionList.Clear();
			return (0);
		}
		#endregion

		#region Static attributes
		/// <summary>
		/// Root element name for exported, merged and loaded operation files; ReadUserFunctions
		/// rejects a file whose root differs.
		/// </summary>
		const string userOperationFile = "CALVETIX-Configuration-File";
		/// <summary>
		/// Static, so every FormulaWorkspace and every static helper shares the same registered
		/// operations; it stays null until the first registration or property access.
		/// </summary>
		static UserFunctionList userFunctionList;
		#endregion
		#region Instance attributes
		/// <summary>
		/// Index of this instance's native workspace; -1 means none, either because AddWorkspace
		/// failed or because Clear has already run.
		/// </summary>
		int id = -1;
		#endregion
	}
}
