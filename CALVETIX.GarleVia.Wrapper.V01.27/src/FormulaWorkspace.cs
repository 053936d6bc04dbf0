/*
 * Wraps a native formula library: each instance asks for one native workspace, identified by the
 * index AddWorkspace writes back, and uses it to register double variables, set the time stamp and
 * parse formulas. Static members hold state that is not tied to one workspace, namely the number
 * separators and a shared list of user functions. User functions are read from an XML
 * configuration and built into UserFunction or UserObject objects with their operands and init
 * parameters. AppendUserFunction registers each one natively and keeps it in the static list,
 * which extends the operator catalogue beyond the 79 built-in entries. A workspace is released by
 * Clear, which the finalizer also calls.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Xml;

namespace CALVETIX.GarleVia.Wrapper
{
	/// <summary>
	/// Holds one native workspace index per instance. Native calls report their status as UInt32
	/// codes, which the wrappers compare against Formula.NO_ERROR.
	/// </summary>
	public class FormulaWorkspace
	{
		/// <summary>
		/// Writes the new workspace's index into the caller's variable through the ref argument;
		/// the constructor passes its id field directly.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 AddWorkspace(ref System.Int32 index);

		/// <summary>
		/// Releases the workspace with the given index; Clear calls it only after clearing that
		/// workspace's variables, then sets the field to -1.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 DeleteWorkspace(System.Int32 index);

		/// <summary>
		/// These setters take the workspace index first; the instance wrappers pass id and do not
		/// hand the returned status code back to their callers.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 ChangeNoValueValueOfWorkspace(System.Int32 workspaceIndex, double newValue);

		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 ChangeSystemRateOfWorkspace(System.Int32 workspaceIndex, double newValue);

		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 SetTimeStampOfWorkspace(System.Int32 workspaceIndex, Double newValue);

		/// <summary>
		/// Returns the time stamp through the ref argument; the TimeStamp getter seeds it with NaN
		/// and ignores whatever was written if the status is not NO_ERROR.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 GetTimeStampOfWorkspace(System.Int32 workspaceIndex, ref Double actualValue);

		/// <summary>
		/// Static, so every workspace shares one list of appended user functions. It stays null
		/// until AppendUserFunction or the UserFunctionList property creates it, and its order
		/// fixes the operator indexes from 79 upward.
		/// </summary>
		private static UserFunctionList userFunctionList;

		/// <summary>
		/// The last argument is the address held in the variable's pActualValue, not a copy of the
		/// value, which is why this declaration and SetVariableDouble need an unsafe context.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected unsafe static extern UInt32 SetVariableDoubleInWorkspaceExEx(System.Int32 workspaceIndex, int id, string name, string reference, string description, double sampleRate, double* pActualValue);

		/// <summary>
		/// Identifies the variable by workspace index and the same Id that was passed when the
		/// variable was registered.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 DeleteVariableDoubleFromWorkspace(System.Int32 workspaceId, System.Int32 varId);

		/// <summary>
		/// Removes all variables of one workspace; Clear calls it before DeleteWorkspace.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 ClearVariablesOfWorkspace(System.Int32 workspaceIndex);

		/// <summary>
		/// The two separator setters take no workspace index, so they cannot target a single
		/// workspace.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 ChangeDecimalSeparator(char separator);

		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 ChangeThousandsSeparator(char separator);

		/// <summary>
		/// Registers a plain user function; AppendUserFunction passes FunctionName as name and
		/// OperationName as searchName, followed by description, library path and the three
		/// entry-point names.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 AddUserFunction(string name, string searchName, string description, string dllName, string initializeFunction, string deInitializeFunction, string executeFunction);

		/// <summary>
		/// AppendUserFunction matches this positional order, with create and dispose before init,
		/// deinit and execute, and reset last. All arguments are strings, so a reordering here
		/// compiles silently unless that call is changed to match.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 AddUserObject(string name, string searchName, string description, string dllName, string createFunction, string disposeFunction, string initializeFunction, string deInitializeFunction, string executeFunction, string resetFunction);

		/// <summary>
		/// Adds one parameter as type code, data type code and double value, naming no operator;
		/// AppendUserFunction sends these right after the add call for the function.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 AddParameterToExternalOperator(System.Int32 lType, System.Int32 lDataType, System.Double dValue);

		/// <summary>
		/// Removes all registered external operations; ClearUserFunctions empties the managed list
		/// only after this returns 0.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 DeleteExternalOperations();

		/// <summary>
		/// The StringBuilder is marshalled as an LPTStr buffer, which under CharSet.Unicode is
		/// UTF-16; GetVisibleFormulaFromFormula gives it a capacity of 1000 and passes 1000 as the
		/// limit.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 GetVisibleFormulaFromFormulaOfWorkspace(System.Int32 workspaceIndex, string formula, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder visibleFormula, UInt32 maxNameLength);

		/// <summary>
		/// The error position comes back as a UInt16, so it is never negative and cannot clash with
		/// the -1 and -2 results of ParseFormula.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 ParseFormulaOfWorkspace(System.Int32 workspaceId, string formula, ref System.UInt16 errorPosition);

		/// <summary>
		/// Also writes a variable count and, because variableIndexes is passed by ref, receives the
		/// address of the caller's int.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 ParseFormulaOfWorkspaceEx(System.Int32 workspaceId, string formula, ref System.UInt16 errorPosition, ref System.UInt16 variableCount, ref System.Int32 variableIndexes);

		/// <summary>
		/// As the Ex form, plus isConstant; a ref Boolean is marshalled as a 4-byte BOOL by
		/// default.
		/// </summary>
		[DllImport("CALVETIX.GarleViaV01.27.dll", CharSet = CharSet.Unicode)]
		protected static extern UInt32 ParseFormulaOfWorkspaceCheckConstant(System.Int32 workspaceId, string formula, ref System.UInt16 errorPosition, ref System.UInt16 variableCount, ref System.Int32 variableIndexes, ref System.Boolean isConstant);

		/// <summary>
		/// -1 marks that no native workspace is held: it stays -1 after a failed AddWorkspace and
		/// is set again by Clear.
		/// </summary>
		private System.Int32 id = -1;

		public FormulaWorkspace()
		{
			// On failure id is reset to -1; the object still exists, Clear treats it as empty, and
			// the other methods pass -1 to the native calls.
			if (AddWorkspace(ref id) != Formula.NO_ERROR)
				id = -1;
		}

		~FormulaWorkspace()
		{
			// Runs on the garbage collector's finalizer thread; after an explicit Clear this call
			// does nothing because id is already -1.
			Clear();
		}

		public void ChangeNoValueValue(double newValue)
		{
			// The native status code is not returned, so the caller cannot see whether the change
			// was accepted.
			ChangeNoValueValueOfWorkspace(id, newValue);
		}

		public void ChangeSystemRate(double newSystemRate)
		{
			// Sets the workspace's system rate; as with ChangeNoValueValue the status code is
			// dropped.
			ChangeSystemRateOfWorkspace(id, newSystemRate);
		}

		public Int32 Id
		{
			// Returns the native index, or -1 when the workspace was never created or has already
			// been cleared.
			get { return id; }
		}

		public double TimeStamp
		{
			get
			{
				// NaN is both the seed and the failure result, so a failed read cannot be told
				// apart from a stored NaN.
				Double actual = Double.NaN;

				if (GetTimeStampOfWorkspace(id, ref actual) != Formula.NO_ERROR)
					return Double.NaN;

				return actual;
			}
			set
			{
				// The status code of the native setter is dropped.
				SetTimeStampOfWorkspace(id, value);
			}
		}

		public unsafe bool SetVariableDouble(VariableDouble variable)
		{
			// Returns true only when the native call reports NO_ERROR; the variable's Id is what
			// DeleteVariableDouble later uses to remove it.
			return SetVariableDoubleInWorkspaceExEx(id, variable.Id, variable.Name, variable.Reference, variable.Description, variable.SampleRate, variable.pActualValue) == Formula.NO_ERROR;
		}

		public bool DeleteVariableDouble(VariableDouble variable)
		{
			// Removes the variable by the Id it was registered with; returns true only on
			// NO_ERROR.
			return DeleteVariableDoubleFromWorkspace(id, variable.Id) == Formula.NO_ERROR;
		}

		public void Clear()
		{
			// The -1 check makes Clear idempotent, so a second call or the finalizer after an
			// explicit Clear does nothing.
			if (id != -1)
			{
				// Variables are cleared before the workspace is deleted, and id is reset only
				// after both calls, whatever status they return.
				ClearVariablesOfWorkspace(id);
				DeleteWorkspace(id);
				id = -1;
			}
		}

		public string GetVisibleFormulaFromFormula(string formula)
		{
			// The buffer capacity and the limit passed to native code are both 1000; change them
			// together so the native side never writes past the buffer's size.
			StringBuilder stringBuilder = new StringBuilder(1000);

			// A failure and a genuinely empty visible formula both give String.Empty.
			if (GetVisibleFormulaFromFormulaOfWorkspace(id, formula, stringBuilder, 1000) != Formula.NO_ERROR)
				return String.Empty;

			return stringBuilder.ToString();
		}

		/// <summary>
		/// This function changes the decimal delimiter <br/>
		/// Default value is '.'
		/// </summary>
		/// <param name="separator">The new decimal delimiter</param>
		/// <returns>
		/// 0 => OK <br/>
		/// </returns>
		public static UInt32 SetDecimalSeparator(char separator)
		{
			// Returns the native status code unchanged.
			return ChangeDecimalSeparator(separator);
		}

		/// <summary>
		/// This function changes the thousands delimiter<br/>
		/// Default value is ','
		/// </summary>
		/// <param name="separator">The new thousands delimiter</param>
		/// <returns>
		/// 0 => OK <br/>
		/// </returns>
		public static UInt32 SetThousandsSeparator(char separator)
		{
			// Returns the native status code unchanged, like SetDecimalSeparator.
			return ChangeThousandsSeparator(separator);
		}

		/// <summary>
		/// Returns the number of all available operators.<br/>
		/// This number contains all default operators and all user functions.
		/// </summary>
		public static UInt32 GetAvailableOperatorTypeCount()
		{
			// The count is the 79 named cases of the switch in GetAvailableOperatorTypeInfo plus
			// one per appended user function; with 3 appended it is 82, and indexes 79 to 81 name
			// those three.
			if (FormulaWorkspace.userFunctionList != null)
				return (UInt32)(79 + FormulaWorkspace.userFunctionList.Count);

			return 79;
		}

		/// <summary>
		/// Returns the name and the description of an operator.
		/// </summary>
		/// <param name="index">The index of the operator (all available opertors: GetAvailableOperatorTypeCount())</param>
		/// <param name="name">output: the name of the operator <br/>in case of error an empty string will be returned</param>
		/// <param name="description">output: the description of the operator <br/>in case of error an empty string will be returned</param>
		public static void GetAvailableOperatorTypeInfo(UInt32 index, ref string name, ref string description)
		{
			Boolean timeUsedIndex = false;
			// timeUsed starts false here because the four-argument overload only ever sets it to
			// true and never resets it.
			GetAvailableOperatorTypeInfo(index, ref name, ref description, ref timeUsedIndex);
		}

		/// <summary>
		/// Returns the name and the description of an operator.
		/// </summary>
		/// <param name="index">The index of the operator (all available opertors: GetAvailableOperatorTypeCount())</param>
		/// <param name="name">output: the name of the operator <br/>in case of error an empty string will be returned</param>
		/// <param name="description">output: the description of the operator <br/>in case of error an empty string will be returned</param>
		/// <param name="timeUsed">output: Is the internal time base used by the function</param>
		public static void GetAvailableOperatorTypeInfo(UInt32 index, ref string name, ref string description, ref Boolean timeUsed)
		{
			// Indexes below 79 go to the built-in switch; any value in that range without a case
			// falls to default and gets empty strings.
			if (index < 79u)
			{

				// Names show their argument slots with one ';' per separator: 'IF(;;)' takes three
				// arguments and 'PREVN(;)' takes two; ReadUserFunctions builds user function names
				// the same way.
				switch ((OperatorType)index)
				{
					case OperatorType.OPERATOR_BRACKET_OPEN: { name = "("; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_BRACKET_OPEN; break; }
					case OperatorType.OPERATOR_BRACKET_CLOSE: { name = ")"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_BRACKET_CLOSE; break; }
					case OperatorType.OPERATOR_ADD: { name = "+"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_ADD; break; }
					case OperatorType.OPERATOR_SUBSTRACT: { name = "-"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_SUBSTRACT; break; }
					case OperatorType.OPERATOR_MULPTIPLY: { name = "*"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_MULTIPLY; break; }
					case OperatorType.OPERATOR_RAISE: { name = "^"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_POW; break; }
					case OperatorType.OPERATOR_DIVIDE: { name = "/"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_DIVIDE; break; }
					case OperatorType.OPERATOR_MODULO: { name = "MOD"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_MODULO; break; }
					case OperatorType.OPERATOR_ABS: { name = "ABS()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_ABS; break; }
					case OperatorType.OPERATOR_SIGN: { name = "SIGN()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_SIGN; break; }
					case OperatorType.OPERATOR_NEGATE: { name = "NEG()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_NEGATE; break; }
					case OperatorType.OPERATOR_PREV: { name = "PREV()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_PREV; break; }
					case OperatorType.OPERATOR_PREVN: { name = "PREVN(;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_PREVN; break; }
					case OperatorType.OPERATOR_NOT: { name = "NOT()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_NOT; break; }
					case OperatorType.OPERATOR_EQUAL: { name = "="; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_EQUAL; break; }
					case OperatorType.OPERATOR_UNEQUAL: { name = "<>"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_UNEQUAL; break; }
					case OperatorType.OPERATOR_LESS: { name = "<"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_LESS; break; }
					case OperatorType.OPERATOR_LESS_OR_EQUAL: { name = "<="; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_LESS_OR_EQUAL; break; }
					case OperatorType.OPERATOR_LARGER: { name = ">"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_LARGER; break; }
					case OperatorType.OPERATOR_LARGER_OR_EQUAL: { name = ">="; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_LARGER_OR_EQUAL; break; }
					case OperatorType.OPERATOR_AND: { name = "AND"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_AND; break; }
					case OperatorType.OPERATOR_OR: { name = "OR"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_OR; break; }
					case OperatorType.OPERATOR_XOR: { name = "XOR"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_XOR; break; }
					case OperatorType.OPERATOR_SHIFT_LEFT: { name = "SHL"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_SHIFT_LEFT; break; }
					case OperatorType.OPERATOR_SHIFT_RIGHT: { name = "SHR"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_SHIFT_RIGHT; break; }
					case OperatorType.OPERATOR_SINE: { name = "SIN()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_SINE; break; }
					case OperatorType.OPERATOR_COSINE: { name = "COS()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_COSINE; break; }
					case OperatorType.OPERATOR_TANGENS: { name = "TAN()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_TANGENS; break; }
					case OperatorType.OPERATOR_SINEH: { name = "SINH()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_SINEH; break; }
					case OperatorType.OPERATOR_COSINEH: { name = "COSH()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_COSINEH; break; }
					case OperatorType.OPERATOR_TANGENSH: { name = "TANH()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_TANGENSH; break; }
					case OperatorType.OPERATOR_ASINE: { name = "ASIN()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_ASINE; break; }
					case OperatorType.OPERATOR_ACOSINE: { name = "ACOS()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_ACOSINE; break; }
					case OperatorType.OPERATOR_ATANGENS: { name = "ATAN()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_ATANGENS; break; }
					case OperatorType.OPERATOR_EXP: { name = "EXP()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_EXP; break; }
					case OperatorType.OPERATOR_LOG: { name = "LOG()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_LOG; break; }
					case OperatorType.OPERATOR_LN: { name = "LN()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_LN; break; }
					case OperatorType.OPERATOR_SQRT: { name = "SQRT()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_SQRT; break; }
					case OperatorType.OPERATOR_FLOOR: { name = "FLOOR()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_FLOOR; break; }
					case OperatorType.OPERATOR_CEIL: { name = "CEIL()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_CEIL; break; }
					case OperatorType.OPERATOR_ROUND: { name = "ROUND()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_ROUND; break; }
					case OperatorType.OPERATOR_IF: { name = "IF(;;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_IF; break; }
					case OperatorType.OPERATOR_ANDB: { name = "ANDB"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_ANDB; break; }
					case OperatorType.OPERATOR_ORB: { name = "ORB"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_ORB; break; }
					case OperatorType.OPERATOR_XORB: { name = "XORB"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_XORB; break; }
					case OperatorType.OPERATOR_NOTB: { name = "NOTB()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_NOTB; break; }
					case OperatorType.OPERATOR_TESTBIT: { name = "TESTBIT(;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_TESTBIT; break; }
					case OperatorType.OPERATOR_TESTMASK: { name = "TESTMASK()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_TESTMASK; break; }
					case OperatorType.OPERATOR_TESTMASKS: { name = "TESTMASKS(;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_TESTMASKS; break; }
					case OperatorType.OPERATOR_TIMER: { name = "TIMER(;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_TIMER; break; }
					case OperatorType.OPERATOR_MIN: { name = "MIN()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_MIN; break; }
					case OperatorType.OPERATOR_MAX: { name = "MAX()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_MAX; break; }
					case OperatorType.OPERATOR_MEAN: { name = "MEAN()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_MEAN; break; }
					// timeUsed is set true only in the cases for INT, INT_ADD, INT_UP, DIFF, TIME,
					// MF and TIMEDIFF; every other case leaves the caller's value as passed.
					case OperatorType.OPERATOR_INTEGRAL: { name = "INT()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_INTEGRAL; timeUsed = true; break; }
					case OperatorType.OPERATOR_ADD_INTEGRAL: { name = "INT_ADD()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_ADD_INTEGRAL; timeUsed = true; break; }
					case OperatorType.OPERATOR_UPPER_INTEGRAL: { name = "INT_UP()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_UPPER_INTEGRAL; timeUsed = true; break; }
					case OperatorType.OPERATOR_DIFFERENTIAL: { name = "DIFF()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_DIFFERENTIAL; timeUsed = true; break; }
					case OperatorType.OPERATOR_TIME: { name = "TIME()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_TIME; timeUsed = true; break; }
					case OperatorType.OPERATOR_LIN: { name = "LIN(;;;;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_LIN; break; }
					case OperatorType.OPERATOR_POS_EDGE: { name = "EDGE_POS()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_POS_EDGE; break; }
					case OperatorType.OPERATOR_NEG_EDGE: { name = "EDGE_NEG()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_NEG_EDGE; break; }
					case OperatorType.OPERATOR_MINOR: { name = "MINOR(;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_MINOR; break; }
					case OperatorType.OPERATOR_MAJOR: { name = "MAJOR(;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_MAJOR; break; }
					case OperatorType.OPERATOR_VALID: { name = "VALID()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_VALID; break; }
					case OperatorType.OPERATOR_FLIPFLOPT: { name = "TFF()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_FLIPFLOPT; break; }
					case OperatorType.OPERATOR_FLIPFLOPD: { name = "DFF(;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_FLIPFLOPD; break; }
					case OperatorType.OPERATOR_MONOFLOP: { name = "MF(;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_MONOFLOP; timeUsed = true; break; }
					case OperatorType.OPERATOR_COUNTER: { name = "COUNT(;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_COUNTER; break; }
					case OperatorType.OPERATOR_TIMEDIFF: { name = "TIMEDIFF(;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_TIMEDIFF; timeUsed = true; break; }
					case OperatorType.OPERATOR_SECOND: { name = "SECOND()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_SECOND; break; }
					case OperatorType.OPERATOR_MINUTE: { name = "MINUTE()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_MINUTE; break; }
					case OperatorType.OPERATOR_HOUR: { name = "HOUR()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_HOUR; break; }
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_HP: { name = "FILT_BW_HP(;;;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_FILTER_BUTTERWORTH_HP; break; }
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_LP: { name = "FILT_BW_LP(;;;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_FILTER_BUTTERWORTH_LP; break; }
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BP: { name = "FILT_BW_BP(;;;;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_FILTER_BUTTERWORTH_BP; break; }
					case OperatorType.OPERATOR_FILTER_BUTTERWORTH_BS: { name = "FILT_BW_BS(;;;;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_FILTER_BUTTERWORTH_BS; break; }
					case OperatorType.OPERATOR_ANGLE: { name = "ANGLE(;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_ANGLE; break; }
					case OperatorType.OPERATOR_RADIUS: { name = "RADIUS(;)"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_RADIUS; break; }
					case OperatorType.OPERATOR_IS_NOVALUE: { name = "IS_NOVALUE()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_IS_NOVALUE; break; }
					default:
						{
							// Clears both outputs so a caller never keeps stale text from an
							// earlier index.
							name = String.Empty;
							description = String.Empty;
							break;
						}
				}
			}
			else
			{
				// Maps the index into the user-function list, so index 80 gives entry 1. Entries
				// follow append order, so after ClearUserFunctions and a new read the same index
				// can name another function.
				Int32 counterIndex = (Int32)index - 79;

				// An index past the end of the list yields empty strings instead of an exception.
				if (counterIndex < FormulaWorkspace.userFunctionList.Count)
				{
					name = FormulaWorkspace.userFunctionList[counterIndex].FunctionName;
					description = FormulaWorkspace.userFunctionList[counterIndex].Description;
				}
				else
				{
					name = String.Empty;
					description = String.Empty;
				}
			}
		}

		/// <summary>
		/// Returns how many system constants are defined.
		/// </summary>
		public static UInt32 GetAvailableConstantTypeCount()
		{
			// Fixed at 6, matching the six cases of GetAvailableConstantTypeInfo.
			return 6;
		}

		/// <summary>
		/// Returns the name and description of a constant.
		/// </summary>
		/// <param name="index">The index of the constant  (all available constants: GetAvailableConstantTypeCount()).</param>
		/// <param name="name">output: the name of the constant <br/>in case of error an empty string will be returned.</param>
		/// <param name="description">output: the description of the constant <br/>in case of error an empty string will be returned</param>
		public static void GetAvailableConstantTypeInfo(UInt32 index, ref String name, ref String description)
		{
			Boolean operand = false;
			// isOperand is seeded false here, and each of the six cases in the four-argument
			// overload sets it explicitly.
			GetAvailableConstantTypeInfo(index, ref name, ref description, ref operand);
		}


		/// <summary>
		/// Returns the name and description of a constant.
		/// </summary>
		/// <param name="index">The index of the constant  (all available constants: GetAvailableConstantTypeCount()).</param>
		/// <param name="name">output: the name of the constant <br/>in case of error an empty string will be returned.</param>
		/// <param name="description">output: the description of the constant <br/>in case of error an empty string will be returned</param>
		/// <param name="isOperand">output: is the ConstantTyp an operand</param>
		public static void GetAvailableConstantTypeInfo(UInt32 index, ref String name, ref String description, ref Boolean isOperand)
		{
			// For index 6 or more nothing is assigned, so name, description and isOperand keep
			// whatever values the caller passed in.
			if (index < 6u)
			{
				switch ((ConstantType)index)
				{
					case ConstantType.CONSTANT_PI: { name = "PI"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_PI; isOperand = false; break; }
					case ConstantType.OPERAND_SYSTEMRATE: { name = "SYSTEMRATE"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_SYSTEMRATE; isOperand = false; break; }
					case ConstantType.OPERAND_SYSTEMTIME: { name = "SYSTEMTIME"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_SYSTEMTIME; isOperand = false; break; }
					case ConstantType.OPERAND_LOCALTIME: { name = "LOCALTIME"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_LOCALTIME; isOperand = false; break; }
					// Only SAMPLERATE() and SAMPLETIME() report isOperand true, and only they
					// carry parentheses among the constants.
					case ConstantType.VARIABLE_PARAMETER_SAMPLERATE: { name = "SAMPLERATE()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_SAMPLE_RATE; isOperand = true; break; }
					case ConstantType.VARIABLE_PARAMETER_SAMPLETIME: { name = "SAMPLETIME()"; description = GarleVia.Wrapper.Properties.Resources.DESCRIPTION_SAMPLE_TIME; isOperand = true; break; }
				}
			}
		}

		/// <summary>
		/// Parses the formula
		/// </summary>
		/// <param name="formula">the formula</param>
		/// <param name="errorDescription">when an error occurs this string will describe the error, otherwise it will be empty</param>
		/// <returns>
		/// -1 => no error<br/>
		/// -2 => the formula uses no variable<br/>
		/// Index of the first parsing error otherwise
		/// </returns>
		public int ParseFormula(String formula, ref String errorDescription)
		{
			UInt16 errorPosition = 0;
			UInt32 result = FormulaWorkspace.ParseFormulaOfWorkspace(id, formula, ref errorPosition);

			// On success errorDescription is left exactly as the caller passed it; only a failure
			// fills it, through Formula.GetErrorDescriptionForParseResult.
			if (result != Formula.NO_ERROR)
			{
				errorDescription = Formula.GetErrorDescriptionForParseResult(result);

				// This one result code maps to -2 instead of a position. Any other failure returns
				// the unsigned position, so a failure at character 7 returns 7 and never collides
				// with -1 or -2.
				if (result == 0xE1000002u)
					return -2;

				return (int)errorPosition;
			}

			return -1;
		}

		/// <summary>
		/// Uses the same result mapping as ParseFormula; variableCount and variableIndexes are
		/// written by the native side through their references.
		/// </summary>
		public int ParseFormulaEx(String formula, ref String errorDescription, ref UInt16 variableCount, ref int variableIndexes)
		{
			UInt16 errorPosition = 0;
			UInt32 result = FormulaWorkspace.ParseFormulaOfWorkspaceEx(id, formula, ref errorPosition, ref variableCount, ref variableIndexes);

			if (result != Formula.NO_ERROR)
			{
				errorDescription = Formula.GetErrorDescriptionForParseResult(result);

				if (result == 0xE1000002u)
					return -2;

				return (int)errorPosition;
			}

			return -1;
		}

		/// <summary>
		/// Uses the same mapping again and also reports isConstant; the three Parse methods each
		/// repeat the special-code check, so change them together.
		/// </summary>
		public int ParseFormulaCheckConstant(String formula, ref String errorDescription, ref UInt16 variableCount, ref int variableIndexes, ref Boolean isConstant)
		{
			UInt16 errorPosition = 0;
			UInt32 result = FormulaWorkspace.ParseFormulaOfWorkspaceCheckConstant(id, formula, ref errorPosition, ref variableCount, ref variableIndexes, ref isConstant);

			if (result != Formula.NO_ERROR)
			{
				errorDescription = Formula.GetErrorDescriptionForParseResult(result);

				if (result == 0xE1000002u)
					return -2;

				return (int)errorPosition;
			}

			return -1;
		}

		/// <summary>
		/// Reads all user functions and user objects declared in a configuration (*.ipepar) file<br/>
		/// and they are appended to all available operators and constants.
		/// </summary>
		/// <param name="xmlFile">full path configuration file</param>
		/// <param name="binFileExtension">(optional) replace file extension '.dll' with given extension</param>
		/// <param name="checkBinFileExists">should the dll file (or binFileExtension) be checked for existence</param>
		/// <returns>String.Empty or full path of *.bin file</returns>
		public static String ReadUserFunctions(String xmlFile, String binFileExtension, Boolean checkBinFileExists)
		{
			String errorInfo = String.Empty;
			// Passes doubleOnly as false and discards errorInfo, so a caller of this overload only
			// ever sees String.Empty or the path.
			return ReadUserFunctions(xmlFile, binFileExtension, checkBinFileExists, false, ref errorInfo);
		}

		/// <summary>
		/// Works like ReadUserFunctions, but gives You more control and information.
		/// </summary>
		/// <param name="xmlFile">full path configuration file</param>
		/// <param name="binFileExtension">(optional) replace file extension '.dll' with given extension</param>
		/// <param name="checkBinFileExists">should the dll file (or binFileExtension) be checked for existence</param>
		/// <param name="doubleOnly">should the functions handle doubles only - not signed</param>
		/// <param name="errorInfo">ouput: possible error information like: "Missing node: ..." is returned as (possibly empty) text</param>
		/// <returns>Complete path of "compiled and optimized" user functions dll file</returns>
		public static String ReadUserFunctions(String xmlFile, String binFileExtension, Boolean checkBinFileExists, Boolean doubleOnly, ref String errorInfo)
		{

			// Any exception, such as a missing file, malformed XML or a Double.Parse failure, ends
			// in the empty catch and String.Empty; functions appended before the exception stay
			// registered natively and in the list.
			try
			{
				XmlDocument document = new XmlDocument();
				// With XmlResolver set to null, loading does not fetch external entities or DTDs
				// named in the file.
				document.XmlResolver = null;
				document.Load(xmlFile);

				// The walk is CALVETIX-Configuration-File, then ExternDllImport, whose
				// ParamList/name gives the library file and whose Operation children each declare
				// one function; any missing node among these sets errorInfo and returns before
				// anything is registered.
				XmlNode CALVETIX_Configuration_File = document.SelectSingleNode("CALVETIX-Configuration-File");
				if (CALVETIX_Configuration_File == null)
				{
					errorInfo = "Missing node: CALVETIX-Configuration-File";
					return String.Empty;
				}

				XmlNode ExternDllImport = CALVETIX_Configuration_File.SelectSingleNode("ExternDllImport");
				if (ExternDllImport == null)
				{
					errorInfo = "Missing node: ExternDllImport";
					return String.Empty;
				}

				XmlNode buildParamList = ExternDllImport.SelectSingleNode("ParamList");
				if (buildParamList == null)
				{
					errorInfo = "Missing node: ParamList";
					return String.Empty;
				}

				XmlNode buildName = buildParamList.SelectSingleNode("name");
				if (buildName == null)
				{
					errorInfo = "Missing node: name";
					return String.Empty;
				}

				// Create the complete path name.
				String dllName = System.IO.Path.GetDirectoryName(xmlFile);
				// Adds a separator only when the directory lacks one; xmlFile 'dir\a.ipepar' with
				// the name 'ops.dll' gives 'dir\ops.dll'.
				if (!dllName.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
					dllName += System.IO.Path.DirectorySeparatorChar;
				dllName += buildName.InnerText;

				// ChangeExtension replaces whatever extension the name node holds. Without a
				// binFileExtension (null or empty), the name keeps its own extension.
				if (!String.IsNullOrEmpty(binFileExtension))
					dllName = System.IO.Path.ChangeExtension(dllName, binFileExtension); // the result: change the file extension from .dll to .<binFileExtension>

				// The check runs on the final name, after any extension change, so with 'bin' it
				// tests 'dir\ops.bin'; a missing file returns String.Empty without setting
				// errorInfo and before any function is appended.
				if (checkBinFileExists && (!System.IO.File.Exists(dllName)))
					return String.Empty;

				// Each Operation is handled on its own: a problem sets errorInfo and skips that
				// operation with continue, so errorInfo ends up holding only the last such message
				// while the method still returns the path.
				XmlNodeList importNodeList = ExternDllImport.SelectNodes("Operation");
				if (importNodeList == null)
				{
					errorInfo = "Missing node: Operation";
					return String.Empty;
				}

				foreach (XmlNode importNode in importNodeList)
				{

					//operation data
					buildParamList = importNode.SelectSingleNode("ParamList");
					if (buildParamList == null)
					{
						errorInfo = "Missing node for operation: ParamList";
						continue;
					}

					buildName = buildParamList.SelectSingleNode("name");
					if (buildName == null)
					{
						errorInfo = "Missing node for operation: name";
						continue;
					}

					UserFunction function;

					XmlNode buildType = buildParamList.SelectSingleNode("type");

					// Exactly 'Object' (case-sensitive) builds a UserObject with its extra entry
					// points; a missing type node or any other text builds a plain UserFunction.
					switch (buildType == null ? "" : buildType.InnerText)
					{
						case "Object":
							{
								function = new UserObject();

								XmlNode objectNode;

								objectNode = buildParamList.SelectSingleNode("createFuncName");
								if (objectNode != null)
									((UserObject)function).CreateFunctionName = objectNode.InnerText;

								objectNode = buildParamList.SelectSingleNode("resetFuncName");
								if (objectNode != null)
									((UserObject)function).ResetFunctionName = objectNode.InnerText;

								objectNode = buildParamList.SelectSingleNode("disposeFuncName");
								if (objectNode != null)
									((UserObject)function).DisposeFunctionName = objectNode.InnerText;

								break;
							}
						default:
							{
								function = new UserFunction();
								break;
							}
					}


					// Every function from this file shares the resolved library path;
					// OperationName keeps the bare name, while FunctionName later receives the
					// argument template.
					function.DllName = dllName;
					function.OperationName = buildName.InnerText;

					XmlNode buildDescription = buildParamList.SelectSingleNode("description");
					if (buildDescription != null)
						function.Description = buildDescription.InnerText;

					XmlNode buildInitializeFunction = buildParamList.SelectSingleNode("initFuncName");
					if (buildInitializeFunction != null)
						function.InitializeFunctionName = buildInitializeFunction.InnerText;

					XmlNode buildDeInitializeFunction = buildParamList.SelectSingleNode("deInitFuncName");
					if (buildDeInitializeFunction != null)
						function.DeInitializeFunctionName = buildDeInitializeFunction.InnerText;

					XmlNode buildExecuteFunction = buildParamList.SelectSingleNode("executeFuncName");
					if (buildExecuteFunction != null)
						function.ExecuteFunctionName = buildExecuteFunction.InnerText;

					XmlNode buildResDataType = buildParamList.SelectSingleNode("resultDataType");
					if (buildResDataType != null)
						function.ResultDataType = GetDataTypeFromString(buildResDataType.InnerText);

					XmlNodeList buildOprdList = importNode.SelectNodes("Operand");
					// With three Operand nodes for 'FOO' the loop adds two ';' and the name
					// becomes 'FOO(;;)'; with none it stays 'FOO()'. The separators are counted
					// from the nodes alone, whether or not each operand has a ParamList.
					String functionName = buildName.InnerText + "(";
					Boolean success = true;
					if (buildOprdList != null)
					{

						for (int i = 1; i < buildOprdList.Count; i++)
							functionName += ";";

						foreach (XmlNode oprdNode in buildOprdList)
						{

							UserFunctionOperand oprdObj = new UserFunctionOperand();

							buildParamList = oprdNode.SelectSingleNode("ParamList");

							if (buildParamList != null)
							{
								buildResDataType = buildParamList.SelectSingleNode("dataType");

								if (buildResDataType != null)
								{
									// With doubleOnly, the first operand whose dataType is not
									// exactly 'FLOAT64' ends the operand loop and the operation is
									// not registered; an operand with no dataType node passes this
									// check.
									if (doubleOnly)
									{
										if (buildResDataType.InnerText != "FLOAT64")
										{
											success = false;
											break;
										}
									}
									oprdObj.DataType = GetDataTypeFromString(buildResDataType.InnerText);
								}

								XmlNode optionalNode = buildParamList.SelectSingleNode("optional");

								// 'true' is matched case-insensitively, so 'TRUE' also marks the
								// operand optional; any other text leaves Optional as the new
								// object set it.
								if (optionalNode != null && String.Compare(optionalNode.InnerText, "true", true) == 0)
									oprdObj.Optional = true;
							}

							// Operands are added in node order before any init parameters, so
							// ParameterList starts with the operands.
							function.AddParameter(oprdObj);
						}

					}

					functionName += ")";

					if (success)
					{
						function.FunctionName = functionName;

						// Init parameters follow the operands in ParameterList; a missing
						// ParamList or value sets errorInfo and skips only that parameter, while a
						// missing dataType skips it without a message.
						XmlNodeList buildInitParamList = importNode.SelectNodes("InitParam");
						if (buildInitParamList != null)
						{

							foreach (XmlNode initParamNode in buildInitParamList)
							{

								buildParamList = initParamNode.SelectSingleNode("ParamList");
								if (buildParamList == null)
								{
									errorInfo = "Missing node for init parameter: ParamList";
									continue;
								}

								buildResDataType = buildParamList.SelectSingleNode("dataType");

								if (buildResDataType != null)
								{
									XmlNode valueNode = buildParamList.SelectSingleNode("value");
									if (valueNode == null)
									{
										errorInfo = "Missing node for init parameter: value";
										continue;
									}

									UserFunctionInitParameter parameter;

									// Only exactly 'TEXT' keeps the value as a string; every other
									// type parses it with the invariant culture, so '2.5' reads as
									// 2.5 on any machine, and text that does not parse throws,
									// ending the whole read in the outer catch.
									if (buildResDataType.InnerText == "TEXT")
									{
										parameter = new UserFunctionInitParameterString();
										((UserFunctionInitParameterString)parameter).InitValue = valueNode.InnerText;
									}
									else
									{
										parameter = new UserFunctionInitParameterDouble();
										((UserFunctionInitParameterDouble)parameter).InitValue = Double.Parse(valueNode.InnerText, System.Globalization.CultureInfo.InvariantCulture);
									}

									// The type code comes from the same dataType text, so a 'TEXT'
									// parameter gets 0x1001 and an unknown name gets 10.
									parameter.DataType = GetDataTypeFromString(buildResDataType.InnerText);

									function.AddParameter(parameter);
								}
							}

							// Registration happens inside the InitParam branch and its status is
							// not checked; a function the native side rejects is simply absent
							// from the shared list.
							AppendUserFunction(function);

						} // if (buildInitParamList != null)

					} // if (success)

				} // foreach (XmlNode importNode in importNodeList)

				// The path is returned even when some operations were skipped or rejected, so
				// errorInfo is the only sign of them.
				return dllName;
			}

			catch (System.Exception) { }

			return String.Empty;
		}


		/// <summary>
		/// Reads all user functions and user objects declared in a configuration (*.ipepar) file<br/>
		/// and they are appended to all available operators and constants.
		/// </summary>
		/// <param name="xmlFile">full path configuration file</param>
		/// <returns>String.Empty or full path of *.dlm file</returns>
		public static String ReadUserFunctions(String xmlFile)
		{

			// Walks the same structure as the five-argument overload but skips incomplete
			// operations and init parameters silently, with no existence check and no doubleOnly
			// filter.
			try
			{
				XmlDocument document = new XmlDocument();
				document.XmlResolver = null;
				document.Load(xmlFile);

				XmlNode CALVETIX_Configuration_File = document.SelectSingleNode("CALVETIX-Configuration-File");
				if (CALVETIX_Configuration_File == null)
					return String.Empty;

				XmlNode ExternDllImport = CALVETIX_Configuration_File.SelectSingleNode("ExternDllImport");
				if (ExternDllImport == null)
					return String.Empty;

				XmlNode buildParamList = ExternDllImport.SelectSingleNode("ParamList");
				if (buildParamList == null)
					return String.Empty;

				XmlNode buildName = buildParamList.SelectSingleNode("name");
				if (buildName == null)
					return String.Empty;

				// The name is used as written, not joined with the configuration file's directory,
				// and that raw text is what every function here stores as DllName.
				String dllName = buildName.InnerText;

				XmlNodeList importNodeList = ExternDllImport.SelectNodes("Operation");
				if (importNodeList == null)
					return String.Empty;

				foreach (XmlNode importNode in importNodeList)
				{

					//operation data
					buildParamList = importNode.SelectSingleNode("ParamList");
					if (buildParamList != null)
					{

						buildName = buildParamList.SelectSingleNode("name");

						if (buildName != null)
						{

							UserFunction function;

							XmlNode buildType = buildParamList.SelectSingleNode("type");

							switch (buildType == null ? "" : buildType.InnerText)
							{
								case "Object":
									{
										function = new UserObject();

										XmlNode objectNode;

										objectNode = buildParamList.SelectSingleNode("createFuncName");
										if (objectNode != null)
											((UserObject)function).CreateFunctionName = objectNode.InnerText;

										objectNode = buildParamList.SelectSingleNode("resetFuncName");
										if (objectNode != null)
											((UserObject)function).ResetFunctionName = objectNode.InnerText;

										objectNode = buildParamList.SelectSingleNode("disposeFuncName");
										if (objectNode != null)
											((UserObject)function).DisposeFunctionName = objectNode.InnerText;

										break;
									}
								default:
									{
										function = new UserFunction();
										break;
									}
							}


							function.DllName = dllName;
							function.OperationName = buildName.InnerText;

							XmlNode buildDescription = buildParamList.SelectSingleNode("description");
							if (buildDescription != null)
								function.Description = buildDescription.InnerText;

							XmlNode buildInitializeFunction = buildParamList.SelectSingleNode("initFuncName");
							if (buildInitializeFunction != null)
								function.InitializeFunctionName = buildInitializeFunction.InnerText;

							XmlNode buildDeInitializeFunction = buildParamList.SelectSingleNode("deInitFuncName");
							if (buildDeInitializeFunction != null)
								function.DeInitializeFunctionName = buildDeInitializeFunction.InnerText;

							XmlNode buildExecuteFunction = buildParamList.SelectSingleNode("executeFuncName");
							if (buildExecuteFunction != null)
								function.ExecuteFunctionName = buildExecuteFunction.InnerText;

							XmlNode buildResDataType = buildParamList.SelectSingleNode("resultDataType");
							if (buildResDataType != null)
								function.ResultDataType = GetDataTypeFromString(buildResDataType.InnerText);

							XmlNodeList buildOprdList = importNode.SelectNodes("Operand");
							String functionName = buildName.InnerText + "(";

							if (buildOprdList != null)
							{

								for (int i = 1; i < buildOprdList.Count; i++)
									functionName += ";";

								foreach (XmlNode oprdNode in buildOprdList)
								{

									UserFunctionOperand oprdObj = new UserFunctionOperand();

									buildParamList = oprdNode.SelectSingleNode("ParamList");

									if (buildParamList != null)
									{
										buildResDataType = buildParamList.SelectSingleNode("dataType");

										if (buildResDataType != null)
											oprdObj.DataType = GetDataTypeFromString(buildResDataType.InnerText);

										XmlNode optionalNode = buildParamList.SelectSingleNode("optional");

										if (optionalNode != null && String.Compare(optionalNode.InnerText, "true", true) == 0)
											oprdObj.Optional = true;
									}

									function.AddParameter(oprdObj);
								}
							}

							functionName += ")";

							function.FunctionName = functionName;

							XmlNodeList buildInitParamList = importNode.SelectNodes("InitParam");
							if (buildInitParamList != null)
							{

								foreach (XmlNode initParamNode in buildInitParamList)
								{

									buildParamList = initParamNode.SelectSingleNode("ParamList");
									if (buildParamList != null)
									{

										buildResDataType = buildParamList.SelectSingleNode("dataType");

										if (buildResDataType != null)
										{
											XmlNode valueNode = buildParamList.SelectSingleNode("value");
											if (valueNode != null)
											{

												UserFunctionInitParameter parameter;

												if (buildResDataType.InnerText == "TEXT")
												{
													parameter = new UserFunctionInitParameterString();
													((UserFunctionInitParameterString)parameter).InitValue = valueNode.InnerText;
												}
												else
												{
													parameter = new UserFunctionInitParameterDouble();
													((UserFunctionInitParameterDouble)parameter).InitValue = Double.Parse(valueNode.InnerText, System.Globalization.CultureInfo.InvariantCulture);
												}

												parameter.DataType = GetDataTypeFromString(buildResDataType.InnerText);

												function.AddParameter(parameter);
											}
										}
									}
								}

								AppendUserFunction(function);

							} // if (buildInitParamList != null)

						} // if (buildName != null)

					} // if (buildParamList != null)

				} // foreach (XmlNode importNode in importNodeList)

				// Lower-cases the whole name and replaces each '.dll' with '.dlm', so 'Ops.DLL'
				// becomes 'ops.dlm'; the returned name therefore differs from the DllName given to
				// the registered functions.
				return dllName.ToLower().Replace(".dll", ".dlm");
			}

			catch (System.Exception) { }

			return String.Empty;

		}

		/// <summary>
		/// Registers every Operation child of the given node as a plain UserFunction, ignoring any
		/// type node, with the same operand and init-parameter handling as the one-argument
		/// ReadUserFunctions. It returns false only when SelectNodes yields null, otherwise true
		/// however many were appended, and a Double.Parse failure propagates because there is no
		/// try block here.
		/// </summary>
		static Boolean ReadUserObjects(XmlNode importNode, String dllName)
		{

			XmlNodeList importNodeList = importNode.SelectNodes("Operation");
			if (importNodeList == null)
				return false;

			foreach (XmlNode operationNode in importNodeList)
			{

				XmlNode buildParamList = operationNode.SelectSingleNode("ParamList");

				if (buildParamList != null)
				{

					XmlNode buildName = buildParamList.SelectSingleNode("name");

					if (buildName != null)
					{

						UserFunction function = new UserFunction();

						function.DllName = dllName;
						function.OperationName = buildName.InnerText;

						XmlNode buildDescription = buildParamList.SelectSingleNode("description");
						if (buildDescription != null)
							function.Description = buildDescription.InnerText;

						XmlNode buildInitializeFunction = buildParamList.SelectSingleNode("initFuncName");
						if (buildInitializeFunction != null)
							function.InitializeFunctionName = buildInitializeFunction.InnerText;

						XmlNode buildDeInitializeFunction = buildParamList.SelectSingleNode("deInitFuncName");
						if (buildDeInitializeFunction != null)
							function.DeInitializeFunctionName = buildDeInitializeFunction.InnerText;

						XmlNode buildExecuteFunction = buildParamList.SelectSingleNode("executeFuncName");
						if (buildExecuteFunction != null)
							function.ExecuteFunctionName = buildExecuteFunction.InnerText;

						XmlNode buildResDataType = buildParamList.SelectSingleNode("resultDataType");
						if (buildResDataType != null)
							function.ResultDataType = GetDataTypeFromString(buildResDataType.InnerText);

						XmlNodeList buildOprdList = operationNode.SelectNodes("Operand");
						String functionName = buildName.InnerText + "(";

						if (buildOprdList != null)
						{

							for (int i = 1; i < buildOprdList.Count; i++)
								functionName += ";";

							foreach (XmlNode oprdNode in buildOprdList)
							{

								UserFunctionOperand oprdObj = new UserFunctionOperand();

								buildParamList = oprdNode.SelectSingleNode("ParamList");

								if (buildParamList != null)
								{
									buildResDataType = buildParamList.SelectSingleNode("dataType");

									if (buildResDataType != null)
										oprdObj.DataType = GetDataTypeFromString(buildResDataType.InnerText);

									XmlNode optionalNode = buildParamList.SelectSingleNode("optional");

									if (optionalNode != null && String.Compare(optionalNode.InnerText, "true", true) == 0)
										oprdObj.Optional = true;
								}

								function.AddParameter(oprdObj);
							}
						}

						functionName += ")";

						function.FunctionName = functionName;

						XmlNodeList buildInitParamList = operationNode.SelectNodes("InitParam");
						if (buildInitParamList != null)
						{

							foreach (XmlNode initParamNode in buildInitParamList)
							{

								buildParamList = initParamNode.SelectSingleNode("ParamList");
								if (buildParamList != null)
								{

									buildResDataType = buildParamList.SelectSingleNode("dataType");

									if (buildResDataType != null)
									{
										XmlNode valueNode = buildParamList.SelectSingleNode("value");
										if (valueNode != null)
										{

											UserFunctionInitParameter parameter;

											if (buildResDataType.InnerText == "TEXT")
											{
												parameter = new UserFunctionInitParameterString();
												((UserFunctionInitParameterString)parameter).InitValue = valueNode.InnerText;
											}
											else
											{
												parameter = new UserFunctionInitParameterDouble();
												((UserFunctionInitParameterDouble)parameter).InitValue = Double.Parse(valueNode.InnerText, System.Globalization.CultureInfo.InvariantCulture);
											}

											parameter.DataType = GetDataTypeFromString(buildResDataType.InnerText);

											function.AddParameter(parameter);
										}
									}
								}
							}

							// The AppendUserFunction status is ignored, so a rejected function
							// does not change the true result.
							AppendUserFunction(function);

						} // if (buildInitParamList != null)

					} // if (buildName != null)

				} // if (buildParamList != null)

			} // foreach (XmlNode operationNode in importNodeList)

			return true;
		}

		/// <summary>
		/// Maps configuration type names to native numeric codes; matching is case-sensitive, and
		/// anything unrecognised, including an empty string, gets 10, the FLOAT64 code. The codes
		/// are not in list order: INT32 is 5 and U_INT32 is 6.
		/// </summary>
		static Int32 GetDataTypeFromString(String typeName)
		{
			switch (typeName)
			{
				case "BIT": return 0;
				case "U_INT8": return 1;
				case "INT8": return 2;
				case "U_INT16": return 3;
				case "INT16": return 4;
				case "U_INT32": return 6;
				case "INT32": return 5;
				case "U_INT64": return 7;
				case "INT64": return 8;
				case "FLOAT32": return 9;
				case "FLOAT64": return 10;
				case "FLOAT96": return 11;
				case "TEXT": return 0x1001;

				default: return 10;
			}

		}

		/// <summary>
		/// Appends a user function or user object.<br/>
		/// Keep in mind that usually at first a *.dll file has to be created
		/// by using the ToolChain supporting Inno Setup
		/// </summary>
		/// <param name="function"></param>
		public static UInt32 AppendUserFunction(UserFunction function)
		{
			UInt32 result;

			// UserObject is a UserFunction, so it must be tested first; anything else goes through
			// AddUserFunction without the create, dispose and reset names.
			if (function is UserObject)
			{
				UserObject obj = function as UserObject;

				result = AddUserObject(obj.FunctionName, obj.OperationName, obj.Description, obj.DllName,
					obj.CreateFunctionName, obj.DisposeFunctionName, obj.InitializeFunctionName,
					obj.DeInitializeFunctionName, obj.ExecuteFunctionName, obj.ResetFunctionName);

			}
			else
				result = AddUserFunction(function.FunctionName, function.OperationName, function.Description, function.DllName,
					function.InitializeFunctionName, function.DeInitializeFunctionName, function.ExecuteFunctionName);

			// On a failed add the function gets no parameters and is not listed, so the operator
			// count stays as it was.
			if (result != Formula.NO_ERROR)
				return result;

			// Parameters go out in ParameterList order right after the add call, since
			// AddParameterToExternalOperator names no function. Forwarding stops at the first
			// parameter whose type code is 1, so that one and all later ones are never sent, yet
			// the function is still listed.
			foreach (UserFunctionParameter parameter in function.ParameterList)
			{
				if (parameter.GetParameterType() == 1)
					break;

				result = AddParameterToExternalOperator(parameter.GetParameterType(), parameter.GetDataType(), parameter.GetDoubleValue());

				// Returning here leaves the function accepted natively but missing from the
				// managed list, so the indexes from 79 upward do not include it.
				if (result != Formula.NO_ERROR)
					return result;
			}

			if (FormulaWorkspace.userFunctionList == null)
				FormulaWorkspace.userFunctionList = new UserFunctionList();

			// Appending extends the catalogue: this function's operator index is 79 plus its
			// position in the list.
			FormulaWorkspace.userFunctionList.Add(function);

			return Formula.NO_ERROR;
		}

		public static UserFunctionList UserFunctionList
		{
			get
			{
				// Creates the shared list on first access so this never returns null; entries
				// added directly through it skip native registration.
				if (FormulaWorkspace.userFunctionList == null)
					FormulaWorkspace.userFunctionList = new UserFunctionList();

				return FormulaWorkspace.userFunctionList;
			}
		}

		/// <summary>
		/// Clears all user functions.
		/// </summary>
		/// <returns>0 or error number</returns>
		public static UInt32 ClearUserFunctions()
		{
			// The native side is cleared first, and on a nonzero code the managed list is left
			// intact so both keep the same contents; afterwards GetAvailableOperatorTypeCount
			// returns 79 again.
			UInt32 result = DeleteExternalOperations();

			if (result != 0)
				return result;

			if (FormulaWorkspace.userFunctionList != null)
				FormulaWorkspace.userFunctionList.Clear();

			return 0;
		}

	}
}
