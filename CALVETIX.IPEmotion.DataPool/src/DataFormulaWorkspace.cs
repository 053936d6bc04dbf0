using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.GarleVia.Wrapper;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.DataPool
{
	/// <summary>
	/// Manages register of actual used variables in last parse action actual formula data workspace.
	/// </summary>
	public class DataFormulaWorkspace
	{
		#region Member
		protected FormulaWorkspace formulaWorkspace;

		/// <summary>
		/// Null until one of the Init overloads has run; Clear does not reset it.
		/// </summary>
		public FormulaWorkspace FormulaWorkspace
		{
			get { return this.formulaWorkspace; }
		}

		/// <summary>
		/// False before Init and while the workspace reports a negative Id.
		/// </summary>
		public bool Initialized
		{
			get
			{
				if (this.FormulaWorkspace == null)
				{
					return false;
				}
				else
				{
					if (this.FormulaWorkspace.Id < 0)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
			}
		}
		#endregion


		#region Construction / Destruction / Creation
		/// <summary>
		/// Rebuilds the workspace from scratch, registering every numeric vector and single value
		/// of every group as a formula variable with a fresh id from this instance's id server.
		/// </summary>
		public void Init(DataPool dataPool)
		{
			// Clear must run first so the previous variable infos are disposed before their ids
			// and workspace entries are replaced.
			this.Clear();
			this.formulaWorkspace = new FormulaWorkspace();

			foreach (DataGroupBase dataGroup in dataPool.AsEnumerable())
			{
				foreach (DataObject dataObject in dataGroup)
				{//Init all data objects for variable usage (also textual objet associations etc)
					if (dataObject is INumericVector || dataObject is INumericSingleValue)
					{
						FormulaVariableInfo info = new FormulaVariableInfo(dataObject, this.idServer.GetNextId());
						this.formulaVariables.Add(info.VariableDouble.Id, info);
						this.formulaWorkspace.SetVariableDouble(info.VariableDouble);
					}
					// Called for every data object, numeric or not, so non-numeric objects can
					// refresh their own workspace items too.
					dataObject.UpdateFormulaWorkspaceItems();
				}
			}
		}

		/// <summary>
		/// Same as the single-argument Init, but the primary group is registered first so its
		/// variables get the lowest ids from this run.
		/// </summary>
		public void Init(DataGroup primaryDataGroup, DataPool dataPool)
		{
			this.Clear();
			this.formulaWorkspace = new FormulaWorkspace();

			//Init primary datagroup
			foreach (DataObject dataObject in primaryDataGroup)
			{
				if (dataObject is INumericVector || dataObject is INumericSingleValue)
				{
					FormulaVariableInfo info = new FormulaVariableInfo(dataObject, this.idServer.GetNextId());
					this.formulaVariables.Add(info.VariableDouble.Id, info);
					this.formulaWorkspace.SetVariableDouble(info.VariableDouble);
				}
				dataObject.UpdateFormulaWorkspaceItems();		
			}

			//Init rest			
			foreach (DataGroup dataGroup in dataPool)
			{
				// Skips the primary group so its objects are not registered twice; a second Add
				// with the same id would throw.
				if (dataGroup != primaryDataGroup)
				{
					foreach (DataObject dataObject in dataGroup)
					{
						if (dataObject is INumericVector || dataObject is INumericSingleValue)
						{
							FormulaVariableInfo info = new FormulaVariableInfo(dataObject, this.idServer.GetNextId());
							this.formulaVariables.Add(info.VariableDouble.Id, info);
							this.formulaWorkspace.SetVariableDouble(info.VariableDouble);
						}
						dataObject.UpdateFormulaWorkspaceItems();
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no variable with this id is registered.
		/// </summary>
		public FormulaVariableInfo GetVariableInfoById(int id)
		{
			FormulaVariableInfo info;
			this.formulaVariables.TryGetValue(id, out info);
			return info;
		}

		/// <summary>
		/// Linear search; returns the first match by exact, case-sensitive name, or null.
		/// </summary>
		public FormulaVariableInfo GetVariableInfoByName(string name)
		{
			foreach (FormulaVariableInfo info in this.formulaVariables.Values)
			{
				if (info.VariableDouble.Name == name) return info;
			}
			return null;
		}

		/// <summary>
		/// Linear search by reference; returns null for objects that are not numeric or were added
		/// after Init.
		/// </summary>
		public FormulaVariableInfo GetVariableInfoByDataObject(DataObject dataObject)
		{
			foreach (FormulaVariableInfo info in this.formulaVariables.Values)
			{
				if (info.DataObject == dataObject) return info;
			}
			return null;
		}

		/// <summary>
		/// This method must be called BEFORE removing the objects used in the operation formulas because the info 
		/// for the GarleVia variable names is reset here!!
		/// Otherwise there is a real risk for memory leaks because of the InstanceHandle for each DataObject
		/// in the referenced AssociatedDataItems (e.g. thstill referenced DataObjects stored as AssociatedDataItems in 
		/// hdf5 files could then get inaccessible!).
		/// </summary>
		public void Clear()
		{
			// The workspace is null before the first Init, so this guard lets Init call Clear
			// safely.
			if (this.FormulaWorkspace != null)
			{
				this.FormulaWorkspace.Clear();
			}

			foreach (FormulaVariableInfo info in this.formulaVariables.Values)
			{
				info.Dispose();
			}
			this.formulaVariables.Clear();
		}

		/// <summary>
		/// Parses the specified formula text and determines if the parsed formula...
		/// - contains at least one DataObject having a time component to time align to
		/// - every DataObject having a time component involved has a shared time component
		/// - contains at least one history operator
		/// - contains at least one time sensitive operator
		/// - uses only singlevalues
		/// </summary>
		/// <param name="formulaText">The formula text.</param>
		/// <param name="containsTimeComponent">if set to <c>true</c> [contains time component].</param>
		/// <param name="hasSharedTimeComponent">if set to <c>true</c> [has shared time component].</param>
		/// <param name="hasHistoryOperators">if set to <c>true</c> [has history operators].</param>
		/// <param name="hasTimeSensitiveOperators">if set to <c>true</c> [has time sensitive operators].</param>
		/// <param name="hasOnlySingleValueOperands">if set to <c>true</c> [has only single value operands].</param>
		/// <returns></returns>
		public bool Parse(string formulaText, ref bool containsTimeComponent, ref bool hasSharedTimeComponent, ref bool hasHistoryOperators, ref bool hasTimeSensitiveOperators, ref bool hasOnlySingleValueOperands)
		{	
			// Shared and single-value flags start true and are only ever cleared, so a formula
			// with no variable operands reports them as true.
			containsTimeComponent = false;
			hasSharedTimeComponent = true;
			hasHistoryOperators = false;
			hasTimeSensitiveOperators = false;
			hasOnlySingleValueOperands = true;
			NumericVector timeX = null;

			Formula formula = new Formula();
			bool result = formula.Parse(this.FormulaWorkspace, formulaText);

			if (result == false)
			{
				return false;
			}

			result = formula.BuildElements();

			if (result == false)
			{
				return false;
			}

			result = formula.Prepare();

			if (result == false)
			{
				return false;
			}

			hasHistoryOperators = formula.HistoryUsed;
			hasTimeSensitiveOperators = formula.TimeUsed;

			// Only elements that are VariableDouble and registered here are inspected; constants
			// and operators do not affect the flags.
			for (int index = 0; index < formula.GetElementCount(); index++)
			{
				VariableDouble var = formula.GetElement(index) as VariableDouble;

				if (var != null)
				{
					FormulaVariableInfo fvi = this.GetVariableInfoById(var.Id);

					if (fvi != null)
					{
						if (fvi.DataObject is Signal)
						{
							hasOnlySingleValueOperands = false;

							if (containsTimeComponent == false)
							{
								containsTimeComponent = true;
								// The first signal's X vector becomes the reference timebase for
								// all later signals.
								timeX = (fvi.DataObject as Signal).X;
							}
							else
							{
								// Once sharing is false it stays false, so later signals are not
								// compared again.
								if (hasSharedTimeComponent && timeX != null)
								{
									hasSharedTimeComponent = false;
									NumericVector k = (fvi.DataObject as Signal).X;

									if (k != null)
									{
										// Two timebases count as shared only if both are implicit
										// with equal start and delta, e.g. start 0 and delta 0.01
										// on both; explicit time vectors are never treated as
										// shared, even if identical.
										if (k.IsImplicit == true && timeX.IsImplicit == true &&
											k.ImplicitStartValue == timeX.ImplicitStartValue &&
											k.ImplicitDeltaValue == timeX.ImplicitDeltaValue)
										{
											hasSharedTimeComponent = true;
										}
									}
								}
							}
						}
						else
						{
							// Any non-signal operand clears the shared flag; only numeric vectors
							// also clear the single-value flag.
							if (fvi.DataObject is NumericVector)
							{
								hasOnlySingleValueOperands = false;
							}

							hasSharedTimeComponent = false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Parses the formula.
		/// </summary>
		/// <param name="formulaText">The formula text.</param>
		/// <param name="errorDescription">The error description.</param>
		/// <returns>
		/// Character position of the first error in case of unsuccessful parsing or -1 in case of success.
		/// </returns>
		/// <remarks>
		/// In special cases identifers for not existing DataObjects can only be identified during parsing.
		/// In this cases errorDescription will contain the information characterizing the identified string.
		/// </remarks>
		public int ParseFormula(string formulaText, ref string errorDescription)
		{
			return ParseFormula(formulaText, ref errorDescription, false);
		}

		/// <summary>
		/// Parses the formula.
		/// </summary>
		/// <param name="formulaText">The formula text.</param>
		/// <param name="errorDescription">The error description.</param>
		/// <param name="extendedErrorDescription">if set to <c>true</c> errorDescription will contain a descriptive information
		/// about the character position of the first error (if the character position is accessible).</param>
		/// <returns>
		/// Character position of the first error in case of unsuccessful parsing or -1 in case of success.
		/// </returns>
		/// <remarks>
		/// In special cases identifers for not existing DataObjects can only be identified during parsing.
		/// In this cases errorDescription will contain the information characterizing the identified string.
		/// </remarks>
		public int ParseFormula(string formulaText, ref string errorDescription, bool extendedErrorDescription)
		{
			Formula formula = new Formula();

			// Filled in by the parser only when parsing fails.
			ushort charPosOfFirstError = 0;
			uint parseResult = formula.Parse(this.FormulaWorkspace, formulaText, ref charPosOfFirstError);
			if (parseResult != 0)
			{
				int characterPosition;
				if (parseResult == Formula.E_INVALID_VARIABLE)//FPR_VARIABLE_NOT_FOUND, special handling
				{
					// For an unknown variable the parser position is replaced by -2, which tells
					// callers that the position is not meaningful.
					characterPosition = -2;
				}
				else
				{
					characterPosition = charPosOfFirstError;
				}
				errorDescription = CALVETIX.GarleVia.Wrapper.Formula.GetErrorDescriptionForParseResult(parseResult, formulaText, characterPosition);
				if (extendedErrorDescription)
				{
					if (characterPosition == -2)
					{
						// Scans quoted names pair by pair, e.g. in "a" + "b" it checks a, then b,
						// and appends the first name that is not registered.
						int index1, index2 = 0;
						do
						{
							index1 = formulaText.IndexOf('\"', index2) + 1;
							// Stops when no further opening quote exists or it is the last
							// character.
							if (index1 == 0 || index1 + 1 > formulaText.Length) break;
							index2 = formulaText.IndexOf('\"', index1 + 1);
							if (index2 == -1) break;
							string name = formulaText.Substring(index1, index2 - index1);
							if (this.GetVariableInfoByName(name) == null)
							{
								errorDescription += String.Format(" (\"{0}\")", name);
								break;
							}
							// Moves past the closing quote so the next search finds the next
							// opening quote.
							index2 += 1;
						} while (index1 != -1);
					}
				}
				return characterPosition;
			}
			return -1;
		}

		/// <summary>
		/// Checks the datagroup affiliation of operands.
		/// </summary>
		/// <param name="dataGroup">The data gropu.</param>
		/// <param name="formulaText">The formula text.</param>
		/// <returns>True if all DataObjects involved in the parsed formulat text are directly belonging to the DataGroup specified by the dataGroup parameter, false otherwise.</returns>
		public bool CheckDatagroupAffiliationOfOperands(DataGroupBase dataGroup, string formulaText)
		{
			Formula formula = new Formula();
			bool result = formula.Parse(this.FormulaWorkspace, formulaText);

			if (result == false)
			{
				return false;
			}

			result = formula.BuildElements();

			if (result == false)
			{
				return false;
			}

			result = formula.Prepare();

			if (result == false)
			{
				return false;
			}

			for (int index = 0; index < formula.GetElementCount(); index++)
			{
				VariableDouble var = formula.GetElement(index) as VariableDouble;

				if (var != null)
				{
					FormulaVariableInfo fvi = this.GetVariableInfoById(var.Id);

					// Objects directly in the group pass; any registered operand with another
					// parent, including a parent that is not a DataGroup, makes the check fail.
					// Unregistered variables are ignored.
					if (fvi != null && fvi.DataObject != null && fvi.DataObject.GetParent<DataGroup>() != dataGroup)
					{
						return false;
					}
				}
			}

			return true;
		}
		#endregion


		#region Protected Members
		protected Dictionary<int, FormulaVariableInfo> formulaVariables = new Dictionary<int, FormulaVariableInfo>();
		protected CALVETIX.Shared.Model.IDServer idServer = new CALVETIX.Shared.Model.IDServer();
		#endregion
	}

}
