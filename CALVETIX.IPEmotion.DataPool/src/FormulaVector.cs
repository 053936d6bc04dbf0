using System;
using System.IO;
using System.Collections.Generic;

using CALVETIX.GarleVia.Wrapper;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using System.Threading;
using System.Drawing;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Base;
using System.Linq;
using CALVETIX.IPEmotion.DataPool.Properties;

namespace CALVETIX.IPEmotion.DataPool
{
	/// <summary>
	/// Used to hold values calculated by a formula.
	/// </summary>
	public class FormulaVector : NumericVector
	{

		#region Private Data
		/// <summary>
		/// Helper reference for calculating values of the associated formula.
		/// </summary>
		protected Formula formula;

		/// <summary>
		/// The formatted formula expression.
		/// </summary>
		protected string formulaText = string.Empty;

		/// <summary>
		/// Variables found in the parsed formula, in element order; rebuilt from scratch on every
		/// InitFormula call.
		/// </summary>
		private List<FormulaVariableInfo> formulaVariableInfos = new List<FormulaVariableInfo>();
		#endregion



		#region Dependencies
		protected DataFormulaWorkspace dataFormulaWorkspace;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the <see cref="FormulaText"/> associated with the instance.
		/// </summary>
		/// <value>The formula text which is used by the FormulaVector.</value>
		public string FormulaText
		{
			get { return formulaText; }
			set
			{
				if (formulaText == value)
					return;
			    string oldFormulaText = formulaText;
			    formulaText = value;
			    InitFormula();
                RegisterChangeForNotification(
                    Change.CreateForModification(
                        new PropertyModificationDetails("FormulaText", oldFormulaText)
                    )
                );				
                FireNodeChange();
			}
		}
		#endregion

		/// <summary>
		/// True while values are computed on demand per index; false once InitFormula has
		/// precomputed them into numericValueStore.
		/// </summary>
		bool isRuntimeCalculation = true;

		/// <summary>
		/// Number of values this vector exposes: the smallest count among the numeric vectors the
		/// formula uses, 1 for a formula with no vector inputs, and 0 when nothing could be set up.
		/// </summary>
		private int valueCount;

		public DataFormulaWorkspace DataFormulaWorkspace
		{
			get { return dataFormulaWorkspace; }
			set
			{
				dataFormulaWorkspace = value;
				InitFormula();
			}
		}

		/// <summary>
		/// Rebuilds the formula, its variable list and the value count from FormulaText and the
		/// workspace. When the result cannot be computed on demand, it also calculates every value
		/// once and stores it.
		/// </summary>
		public void InitFormula()
		{
			// reset all things
			bool isCalculation = false;
			bool containsUnitOrFormat = false;
			bool containsAggregate = false;
			// Added for a special case with FCALC that relies on relative seconds being calculated
			bool containsRelativeSeconds = false;
			// Starts as true before Parse; its value after the call is not used further in this
			// method.
			bool containsTimeStamp = true;
			isRuntimeCalculation = true;
			FormulaVariableInfos.Clear();
			formula = null;
			// int.MaxValue is a sentinel that means no vector input has been seen yet; the first
			// vector's Count always replaces it.
			valueCount = int.MaxValue;

			// do we have enough to make a formula and run it?
			if (dataFormulaWorkspace != null && dataFormulaWorkspace.FormulaWorkspace != null && !string.IsNullOrEmpty(formulaText))
			{
				////////////
				// Set up //
				////////////
				dataFormulaWorkspace.Parse(formulaText, ref containsUnitOrFormat, ref containsAggregate, ref isCalculation, ref containsRelativeSeconds, ref containsTimeStamp);

				// set up formula
				formula = new Formula();
				// The results of parse and build are not checked; only isOk gates the single-value
				// fallback below.
				bool parse = formula.Parse(dataFormulaWorkspace.FormulaWorkspace, formulaText);
				bool build = formula.BuildElements();
				bool isOk = formula.Prepare();

				// search through variables
				for (int i = 0; i < formula.GetElementCount(); i++)
				{
					VariableDouble var = formula.GetElement(i) as VariableDouble;
					if (var != null)
					{
						// try to find it in our variable list;
						FormulaVariableInfo variableInfo = dataFormulaWorkspace.GetVariableInfoById(var.Id);
						if (variableInfo != null)
						{
							FormulaVariableInfos.Add(variableInfo);

							// is it an INumericVector? if so, update the value
							// count to be the min value amongst all used in the calculation
							if (variableInfo.DataObject is INumericVector)
							{
								INumericVector numVector = variableInfo.DataObject as INumericVector;
								// Inputs of unequal length shrink the result to the shortest one.
								// For example, inputs of 500 and 480 values give 480.
								if (numVector.Count < valueCount)
									valueCount = numVector.Count;
							}

							// A variable from another data group forces precomputation, so later
							// reads do not depend on that group's data at read time.
							if (variableInfo.DataObject != null && variableInfo.DataObject.DataGroup != this.DataGroup)
							{
								isRuntimeCalculation = false;
							}
						}
					}
				}

				// A formula made only of constants or single values still yields one value instead
				// of an empty vector.
				if (isOk == true && valueCount == int.MaxValue && formula.GetElementCount() > 0)
					valueCount = 1;
			}

			// backup plan; no data is available, reset the valueCount to 0
			if (valueCount == int.MaxValue)
				valueCount = 0;

			// Calculations and relative-second formulas are always precomputed, even when every
			// input is in the same group.
			if (isCalculation || containsRelativeSeconds)
				isRuntimeCalculation = false;

			// now actually calculate all the values and store it
			if (!isRuntimeCalculation)
			{
				// Use an alternate way of storing, but only if the value count is over 100k
				// the performance hit seems to arise when you hit this amount
				bool useUnmanagedValueStore = false;
				FileStream fs = null;
				BufferedStream bs = null;
				BinaryWriter bw = null;

				// Results above 100000 values go to a temporary file instead of a managed array.
				// For example, 200000 values take 1.6 MB as 8-byte doubles.
				if (valueCount > 100000)
					useUnmanagedValueStore = true;

				///////////////
				// Allocated //
				///////////////

				if (!useUnmanagedValueStore)
				{
					numericValueStore = new ArrayDoubleValueStore(valueCount);
				}

					///////////////
					// Unmanaged //
					///////////////
				else
				{
					string filename = Path.GetTempFileName();
					fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
					// A 10 MB buffer in front of the temp file keeps the one-double-per-iteration
					// writes from hitting the disk each time.
					bs = new BufferedStream(fs, 10 * 1024 * 1024);
					bw = new BinaryWriter(bs);
				}

				NumericVector timeStampVector = null;
				// Relative seconds are taken from the first variable's data group, and only when
				// that group is a test-drive measurement; otherwise the workspace timestamp is
				// left untouched.
				if (containsRelativeSeconds && this.FormulaVariableInfos.Count > 0 && this.FormulaVariableInfos[0].DataObject != null)
				{
					// order reference
					DataGroup dg = (DataGroup)this.FormulaVariableInfos[0].DataObject.DataGroup;

					// try to check the actual time
					if (TestDriveHelper.IsTestDriveMeasurement(dg))
					{
						timeStampVector = TestDriveHelper.GetRelativeTimeChannel(dg, this.FormulaVariableInfos[0].DataObject as NumericVector);
					}
				}

			    int valueCountToUse = valueCount;

                for (int valueIndex = 0; valueIndex < valueCountToUse; valueIndex++)
                {
                    double value = double.NaN;

                    // this value needs to exist during multithreaded calculation, therefore it is declared here
                    DataFormulaWorkspace local = null;                        
                        // update EACH variable
                        bool gotLock = false;
                        try
                        {
                            // We lock on a per execution basis; if we were
                            // to lock on a per formula basis there is a scenario
                            // where we end up locked and nothing proceeds because
                            // a format query is trying to lock while the formula
                            // itself is locked.
                            Monitor.Enter(local = dataFormulaWorkspace, ref gotLock);
                            foreach (FormulaVariableInfo variableInfo in FormulaVariableInfos)
                            {
                                double currentValue = double.NaN;
                                if (variableInfo.DataObject is INumericVector)
                                {
                                    // Every vector input is read at the same index. This relies on
                                    // valueCount being no larger than the shortest input.
                                    currentValue = (variableInfo.DataObject as INumericVector)[valueIndex];
                                }
                                else if (variableInfo.DataObject is INumericSingleValue)
                                {
                                    currentValue = (variableInfo.DataObject as INumericSingleValue).Value;
                                }
                                variableInfo.VariableDouble.ActualValue = currentValue;
                            }

                            // manual update the relative seconds value
                            if (containsRelativeSeconds && timeStampVector != null)
                            {
                                // The timestamp has to be set before Calculate, because the
                                // formula reads it as an input for this index.
                                dataFormulaWorkspace.FormulaWorkspace.TimeStamp = timeStampVector[valueIndex];
                            }

                            // calculate a formula, if a value cannot be evaluated,
                            // it will return NaN.
                            formula.Calculate(ref value);
                        }
                        finally
                        {
                            if (gotLock)
                                Monitor.Exit(local);
                        }



				    // The file receives the values in index order with no header, so value i sits
				    // at byte offset i * 8.
				    if (useUnmanagedValueStore)
						bw.Write(value);
					else
					{
						numericValueStore[valueIndex] = value;
					}
				}

				if (useUnmanagedValueStore)
				{
					////////////////
					// Flush Data //
					////////////////
					bs.Flush();
					bs.Close();
					fs.Close();
					bw.Close();

					// now that we've stored the values, map them back as 8-byte numbers
					Stream stream = FileReferenceHandler.Instance.CreateFileMapping(fs.Name, true);
					// The arguments are count, start offset 0 and an 8-byte stride, which matches
					// the raw doubles written above.
					numericValueStore = new StreamDoubleValueStore(valueCount, 0, 8, stream);
				}
			}
		}

		/// <summary>
		/// Precomputed vectors keep their stored values, and only on-demand vectors rebuild when
		/// workspace items change.
		/// </summary>
		public override void UpdateFormulaWorkspaceItems()
		{
			if (!isRuntimeCalculation)
				return;
		
			InitFormula();
		}

		#region Additional Drag/Drop methods (from editing)
		
		public override bool CanEditProperties()
		{
			// is this in op results?
			if (this.DataGroup is DataGroupOperationResults)
				return false;
			return true;
		}
		
		#endregion

		#region Protected layer

		protected override Image DefaultSymbol
		{
			get { return CachedBitmapResources.Formula16; }
		}

		public override bool IsImplicit
		{
			get
			{
				return false;
			}
		}

		public override double ImplicitStartValue
		{
			get
			{
				return double.NaN;
			}
		}

		public override double ImplicitDeltaValue
		{
			get
			{
				return double.NaN;
			}
		}

		public override DataType DataFormatType
		{
			get { return DataType.FLOAT64; }
		}

		public override double GetUnscaledNoValueValue()
		{
			return double.NaN;
		}

		public override double GetUnscaledValue(int index)
		{
			return this[index];
		}

		/// <summary>
		/// An on-demand vector evaluates the formula for each read under the workspace lock; a
		/// precomputed vector reads from the base store. Writing always throws.
		/// </summary>
		public override double this[int index]
		{
			get
			{
			    if (isRuntimeCalculation && formula != null)
			    {
			        double returnValue = double.NaN;

                    // update EACH variable
			        if (formula != null)
			        {
                        // this value needs to exist during multithreaded calculation, therefore it is declared here
                        DataFormulaWorkspace local = null;
			            bool gotLock = false;
			            try
			            {
                            // We lock on a per execution basis; if we were
                            // to lock on a per formula basis there is a scenario
                            // where we end up locked and nothing proceeds because
                            // a format query is trying to lock while the formula
                            // itself is locked.
                            Monitor.Enter(local = dataFormulaWorkspace, ref gotLock);
                            foreach (FormulaVariableInfo variableInfo in FormulaVariableInfos)
                            {
                                double currentValue = double.NaN;
                                if (variableInfo.DataObject is INumericVector)
                                {
                                    // No bounds check is made against valueCount here; the index
                                    // goes straight to each input vector.
                                    currentValue = (variableInfo.DataObject as INumericVector)[index];
                                }
                                else if (variableInfo.DataObject is INumericSingleValue)
                                {
                                    currentValue = (variableInfo.DataObject as INumericSingleValue).Value;
                                }
                                variableInfo.VariableDouble.ActualValue = currentValue;
                            }
                            // calculate a formula, if a value cannot be evaluated,
                            // it will return NaN.
                            formula.Calculate(ref returnValue);
                        }
                        finally
                        {
                            if (gotLock)
                                Monitor.Exit(local);
                        }
			        }

			        return returnValue;
			    }
			    return base[index];
			}
			set
			{
				throw new InvalidOperationException();
			}
		}

	    public override int GetValueCount()
		{
			return valueCount;
		}

		public override bool IsFixedSize
		{
			get
			{
				return true;
			}
		}

		public override bool IsReadOnly
		{
            get { return (DataGroup == null || DataGroup.IsReadOnly == false || true); }
		}


        public override bool IsThreadedAccessQualified
        {
            get
            {
                // aggregates, handled like calculations, will never be qualified
                if (isRuntimeCalculation || numericValueStore == null)
                    return false;

                return base.IsThreadedAccessQualified;
            }
        }

        public override byte[] GetBinaryElement(int index)
        {
            double value = this[index];
            return BitConverter.GetBytes(value);
        }

		public override void RemoveAt(int index)
		{
			throw new InvalidOperationException();
		}

		public override bool IsNoValueUsed
		{
			get
			{
				return true;
			}
		}

		public List<FormulaVariableInfo> FormulaVariableInfos
		{
			get { return formulaVariableInfos; }
		}

		/// <summary>
		/// NaN is the no-value marker because Calculate returns NaN when a value cannot be
		/// evaluated.
		/// </summary>
		public override bool IsNoValue(int index)
		{
			return double.IsNaN(this[index]);
		}

		public override void SetNoValue(int index)
		{
			throw new InvalidOperationException();
		}

		public override void SetBinaryNoValueValue(byte[] binaryNoValueValue)
		{
			throw new InvalidOperationException();
		}

		public override byte[] GetBinaryNoValueValue()
		{
            // we asked for the nan, so give the nan
            if (isRuntimeCalculation)
                return BitConverter.GetBytes(double.NaN);
            return base.GetBinaryNoValueValue();
		}

		/// <summary>
		/// The count is reset and the variable list dropped before the base store is cleared. The
		/// formula object itself is kept.
		/// </summary>
		public override void Clear()
		{
            // clears the actual vector
			valueCount = 0;

            // and remove resources that went into setting up the formula variable infos
		    FormulaVariableInfos.Clear();
            
            base.Clear();
		}
		#endregion

		#region Public layer

		public override bool CanEditValues
		{
			get
			{
				return false;
			}
		}

		public override bool CanInsertDeleteValues
		{
			get
			{
				return false;
			}
		}

		public override int IndexOf(double item)
		{
			throw new InvalidOperationException();
		}

		public override void Insert(int index, double item)
		{
			throw new InvalidOperationException();
		}
		#endregion
	}
}
