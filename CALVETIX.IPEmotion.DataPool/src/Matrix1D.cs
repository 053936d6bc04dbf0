/*
 * Models one-dimensional matrices made of NumericVector columns plus a reference vector, in three
 * forms: an abstract base, a classification matrix, and an FFT matrix. The classification matrix
 * also exposes a Signal built over its reference vector and last column. The base's setters push
 * name, data group, grid visibility, change tracking, display range and digits down to the columns
 * and reference vector, so they stay consistent with the matrix. Constructors that pass file
 * layout data to MatrixBase first use X as the reference vector. The classification constructor
 * and those FFT constructors then replace it with an implicit vector built from their own
 * parameters.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using ClassificationType = CALVETIX.Shared.Types.ClassificationType;
using DataType = CALVETIX.Shared.Types.DataType;

namespace CALVETIX.IPEmotion.DataPool
{
	/// <summary>
	/// Base for matrices whose reference vector may be X itself or a separate vector passed in or
	/// built by a subclass.
	/// </summary>
	public abstract class Matrix1D : MatrixBase, IMatrix, IMatrixBase
	{
		/// <summary>
		/// Static cache shared by every instance. It is filled once from base.KnownProperties and
		/// then returned as the same dictionary object.
		/// </summary>
		private static Dictionary<string, string> commands;
		private static bool commandListInited;

		/// <summary>
		/// Takes the reference vector as given, so it can differ from X.
		/// </summary>
		protected Matrix1D(NumericVector referenceVector, NumericVector xVector, DataType dataType)
			: base(dataType)
		{
			ReferenceVector = referenceVector;
			X = xVector;
		}

		protected Matrix1D(DataType dataType, int valueCountX, DateTime startTimeX, TimeSpan cycleTimeX,
						   int columnCountZ, string fileNameZ, ushort blockSizeZ, long offsetFirstBlockZ, long offsetDeltaNextBlockZ, DataType dataTypeZ)
			: base(dataType, valueCountX, startTimeX, cycleTimeX, columnCountZ, fileNameZ, blockSizeZ, offsetFirstBlockZ, offsetDeltaNextBlockZ, dataTypeZ)
		{
			// X is built by MatrixBase from the time-based parameters; a subclass constructor may
			// overwrite this default afterwards.
			ReferenceVector = X;
		}

		protected Matrix1D(DataType dataType, int valueCount, double startValueX, double cycleValueX,
						   string fileNameZ, ushort blockSizeZ, long offsetFirstBlockZ, long offsetDeltaNextBlockZ, DataType dataTypeZ)
			: base(dataType, valueCount, startValueX, cycleValueX, fileNameZ, blockSizeZ, offsetFirstBlockZ, offsetDeltaNextBlockZ, dataTypeZ)
		{
			ReferenceVector = X;
		}

		protected Matrix1D(DataType dataType, int valueCountX, DataType dataTypeX, string fileNameX, ushort elementSizeX, long offsetFirstElementX, long offsetDeltaNextElementX,
						   int columnCountZ, DataType dataTypeZ, string fileNameZ, ushort blockSizeZ, long offsetFirstBlockZ, long offsetDeltaNextBlockZ)
			: base(dataType, valueCountX, dataTypeX, fileNameX, elementSizeX, offsetFirstElementX, offsetDeltaNextElementX,
					columnCountZ, dataTypeZ, fileNameZ, blockSizeZ, offsetFirstBlockZ, offsetDeltaNextBlockZ)
		{
			ReferenceVector = X;
		}

		public NumericVector ReferenceVector
		{
			get; 
			protected set; 
		}

		/// <summary>
		/// Renaming to "Mat" names the columns "Mat.Y0", "Mat.Y1", … in enumeration order and the
		/// reference vector "Mat.X". Configuration-change notifications are suspended during the
		/// renames, and the finally block resumes them even if a rename throws. The early return
		/// skips all of this when the name is unchanged.
		/// </summary>
		public override string Name
		{
			set
			{
				if(value == Name)
				{
					return;
				}
				SuspendConfigurationChange();
				try
				{
					int index = 0;
					foreach(NumericVector vector in Columns)
					{
						vector.Name = value + String.Format(".Y{0}", index);
						index++;
					}
					ReferenceVector.Name = value + ".X";
					base.Name = value;
				}
				finally
				{
					ResumeConfigurationChange();
				}
			}
		}

		/// <summary>
		/// X and ReferenceVector both receive the group; when the reference vector is X, the same
		/// vector is assigned twice.
		/// </summary>
		public override DataGroupBase DataGroup
		{
			set
			{
				base.DataGroup = value;
				X.DataGroup = value;
				ReferenceVector.DataGroup = value;
			}
		}

		/// <summary>
		/// Only the reference vector is updated here; columns keep whatever MatrixBase does with
		/// the value.
		/// </summary>
		public override bool VisibleInGrid
		{
			set
			{
				base.VisibleInGrid = value;
				ReferenceVector.VisibleInGrid = value;
			}
		}

		internal override bool IsChangeTrackingEnabled
		{
			set
			{
				base.IsChangeTrackingEnabled = value;
				ReferenceVector.IsChangeTrackingEnabled = value;
			}
		}

		internal override void NotifyPendingChangesRecursively()
		{
			base.NotifyPendingChangesRecursively();
			ReferenceVector.NotifyPendingChangesRecursively();
		}

		public override void MarkAsUnmodified()
		{
			base.MarkAsUnmodified();
			ReferenceVector.MarkAsUnmodified();
		}

		/// <summary>
		/// Compares against the backing field rather than the getter, then sets the base value and
		/// every vector the matrix enumerates.
		/// </summary>
		public override int DigitsAfterDecimalPoint
		{
			set
			{
				if (digitsAfterDecimalPoint == value)
				{
					return;
				}
				base.DigitsAfterDecimalPoint = value;
				foreach (NumericVector vector in this)
				{
					vector.DigitsAfterDecimalPoint = value;
				}
			}
		}

		/// <summary>
		/// double.Equals treats NaN as equal to NaN, so setting NaN while the value is already NaN
		/// returns early.
		/// </summary>
		public override double DisplayMin
		{
			set
			{
				if(value.Equals(DisplayMin))
				{
					return;
				}
				base.DisplayMin = value;
				foreach(NumericVector vector in this)
				{
					vector.DisplayMin = value;
				}
			}
		}

		public override double DisplayMax
		{
			set
			{
				if(value.Equals(DisplayMax))
				{
					return;
				}
				base.DisplayMax = value;
				foreach(NumericVector vector in this)
				{
					vector.DisplayMax = value;
				}
			}
		}

		/// <summary>
		/// Unlike the other overrides, this one tolerates a null reference vector.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			if (ReferenceVector != null)
			{
				ReferenceVector.Clear();	
			}
		}

		/// <summary>
		/// When ReferenceVector is X, InitId runs twice on the same vector.
		/// </summary>
		public override void InitId(IDServer idServer)
		{
			base.InitId(idServer);
			X.InitId(idServer);
			ReferenceVector.InitId(idServer);
		}

		/// <summary>
		/// Subclasses call this through base.KnownProperties to seed their own caches.
		/// </summary>
		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				if (!commandListInited)
				{
					commands = new Dictionary<string, string>(base.KnownProperties);
					commandListInited = true;
				}
				return commands;
			}
		}

		/// <summary>
		/// Produces no script path, so script recording yields nothing for this level.
		/// </summary>
		public override string HierarchieToScriptCode()
		{
			return string.Empty;
		}

		protected override string CommandToVBScriptCode(string command, object[] parameter, string hierarchie)
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Its X axis is time-based, and it has valueCount columns read from file blocks as FLOAT64.
	/// </summary>
	public class MatrixClassification : Matrix1D
	{
		readonly Signal classificationSignal;
		readonly ClassificationType classificationType;
		private static Dictionary<string, string> commands;
		private static bool commandListInited;

		public MatrixClassification(int valueCount, DateTime startTimeX, TimeSpan cycleTimeX,
									int classCountY, double lowerLimitY, double upperLimitY, ClassificationType classificationType,
									string fileNameZ, ushort blockSizeZ, long offsetFirstBlockZ, long offsetDeltaNextBlockZ)
			: base(DataType.CLASSIFICATION_1D, valueCount, startTimeX, cycleTimeX,
					valueCount, fileNameZ, blockSizeZ, offsetFirstBlockZ, offsetDeltaNextBlockZ, DataType.FLOAT64)
		{
			this.classificationType = classificationType;
			// Class axis: classCountY=10, lowerLimitY=0, upperLimitY=100 gives 10 entries starting
			// at 0 with step (100-0)/10 = 10.
			ReferenceVector = new NumericVector(classCountY, lowerLimitY, ((upperLimitY - lowerLimitY) / classCountY));
			// Pairs the class axis as the signal's X with the last column as its values.
			classificationSignal = new Signal(ReferenceVector, this[Count-1]);
			classificationSignal.ExtendedPhysicalDimension = ExtendedPhysicalDimension.Classification;
		}

		public override ExtendedPhysicalDimension ExtendedPhysicalDimension
		{
			get
			{
				return ExtendedPhysicalDimension.Classification;
			}
		}

		public ClassificationType ClassificationType
		{
			get
			{
				return classificationType;
			}
		}

		/// <summary>
		/// The classification icon is chosen only when the format is CLASSIFICATION_1D; types
		/// without a case here fall back to the base symbol.
		/// </summary>
		protected override System.Drawing.Image DefaultSymbol
		{
			get
			{
				if (DataFormatType == DataType.CLASSIFICATION_1D)
				{
					switch(ClassificationType)
					{
						// Order is irrelevant
						case ClassificationType.RandomSample:
							return CachedBitmapResources.ClassificationSampleCount;

						case ClassificationType.TimeAtLevel:
							return CachedBitmapResources.ClassificationTimeAtLevel;

						case ClassificationType.LevelCrossing:
							return CachedBitmapResources.ClassificationLevelCrossing;

						case ClassificationType.EdgeCounting:
							return CachedBitmapResources.ClassificationFromToCount;

						case ClassificationType.TransitionMatrix:
							return CachedBitmapResources.ClassificationTransitionMatrix;

						case ClassificationType.Rainflow:
							return CachedBitmapResources.ClassificationRainflow;
					}
				}
				return base.DefaultSymbol;
			}
		}

		/// <summary>
		/// base.VisibleInGrid runs the Matrix1D setter, so the reference vector is updated as well
		/// as the signal.
		/// </summary>
		public override bool VisibleInGrid
		{
			get
			{
				return base.VisibleInGrid;
			}
			set
			{
				base.VisibleInGrid = value;
				PrimaryDataChannel.VisibleInGrid = value;
			}
		}

		public Signal PrimaryDataChannel
		{
			get { return classificationSignal; }
		}

		/// <summary>
		/// base.Name renames the columns and reference vector with suffixes; the signal gets the
		/// plain matrix name.
		/// </summary>
		public override string Name
		{
			set
			{
				if(value == Name)
				{
					return;
				}
				base.Name = value;
				PrimaryDataChannel.Name = value;
			}
		}

		public override DataGroupBase DataGroup
		{
			set
			{
				base.DataGroup = value;
				PrimaryDataChannel.DataGroup = value;
			}
		}

		internal override bool IsChangeTrackingEnabled
		{
			set
			{
				base.IsChangeTrackingEnabled = value;
				PrimaryDataChannel.IsChangeTrackingEnabled = value;
			}
		}

		internal override void NotifyPendingChangesRecursively()
		{
			base.NotifyPendingChangesRecursively();
			PrimaryDataChannel.NotifyPendingChangesRecursively();
		}

		public override void MarkAsUnmodified()
		{
			base.MarkAsUnmodified();
			PrimaryDataChannel.MarkAsUnmodified();
		}

		/// <summary>
		/// Does not call the Matrix1D setter, so the columns keep their digits; only the signal and
		/// the backing field change.
		/// </summary>
		public override int DigitsAfterDecimalPoint
		{
			set
			{
				if (digitsAfterDecimalPoint == value)
				{
					return;
				}
				PrimaryDataChannel.DigitsAfterDecimalPoint = value;
				digitsAfterDecimalPoint = value;
			}
		}

		/// <summary>
		/// As with digits, only the signal and the backing field change; columns are left alone.
		/// </summary>
		public override double DisplayMin
		{
			set
			{
				if(value.Equals(DisplayMin))
				{
					return;
				}
				PrimaryDataChannel.DisplayMin = value;
				displayMin = value;
			}
		}

		public override double DisplayMax
		{
			set
			{
				if(value.Equals(DisplayMax))
				{
					return;
				}
				PrimaryDataChannel.DisplayMax = value;
				displayMax = value;
			}
		}

		/// <summary>
		/// Separate static cache from Matrix1D's, copied from the Matrix1D dictionary on first
		/// read.
		/// </summary>
		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				if (!commandListInited)
				{
					commands = new Dictionary<string, string>(base.KnownProperties);
					commandListInited = true;
				}
				return commands;
			}
		}

		public override string HierarchieToScriptCode()
		{
			return string.Empty;
		}

		protected override string CommandToVBScriptCode(string command, object[] parameter, string hierarchie)
		{
			return string.Empty;
		}
	}

	public class MatrixFFT : Matrix1D
	{
		private static Dictionary<string, string> commands;
		private static bool commandListInited;

		/// <summary>
		/// Uses the given reference and X vectors unchanged.
		/// </summary>
		public MatrixFFT(NumericVector referenceVector, NumericVector xVector)
			: base(referenceVector, xVector, DataType.FFT)
		{
			// Columns of this form are stored as FLOAT32.
			ColumnDataFormatType = DataType.FLOAT32;
		}

		public MatrixFFT(int valueCountX, DateTime startTimeX, TimeSpan cycleTimeX,
						  double implicitStartReference, double implicitIncrementReference,
						  int valueCountZ, string fileNameZ, ushort blockSizeZ, long offsetFirstBlockZ, long offsetDeltaNextBlockZ, DataType dataTypeZ)
			: base(DataType.FFT, valueCountX, startTimeX, cycleTimeX,
					valueCountZ, fileNameZ, blockSizeZ, offsetFirstBlockZ, offsetDeltaNextBlockZ, dataTypeZ)
		{
			// The length uses integer division: blockSizeZ=4096 gives 512 points, and 100 gives
			// 12. The points start at implicitStartReference and step by
			// implicitIncrementReference.
			ReferenceVector = new NumericVector(blockSizeZ / 8, implicitStartReference, implicitIncrementReference);
		}

		public MatrixFFT(int valueCount, double startValueX, double cycleValueX,
						  double implicitStartReference, double implicitIncrementReference,
						  string fileNameZ, ushort blockSizeZ, long offsetFirstBlockZ, long offsetDeltaNextBlockZ, DataType dataTypeZ)
			: base(DataType.FFT, valueCount, startValueX, cycleValueX,
					fileNameZ, blockSizeZ, offsetFirstBlockZ, offsetDeltaNextBlockZ, dataTypeZ)
		{
			ReferenceVector = new NumericVector(blockSizeZ / 8, implicitStartReference, implicitIncrementReference);
		}

		public MatrixFFT(int columnCount,
							DataType dataFormatTypeX, string fileNameX, ushort elementSizeX, long offsetFirstElementX, long offsetDeltaNextElementX,
							double implicitStartReference, double implicitIncrementReference,
							int valueCountZ, string fileNameZ, ushort blockSizeZ, long offsetFirstBlockZ, long offsetDeltaNextBlockZ, DataType dataTypeZ)
			: base(DataType.FFT, columnCount,
					dataFormatTypeX, fileNameX, elementSizeX, offsetFirstElementX, offsetDeltaNextElementX,
					valueCountZ, dataTypeZ, fileNameZ, blockSizeZ, offsetFirstBlockZ, offsetDeltaNextBlockZ)
		{
			ReferenceVector = new NumericVector(blockSizeZ / 8, implicitStartReference, implicitIncrementReference);
		}

		public override ExtendedPhysicalDimension ExtendedPhysicalDimension
		{
			get
			{
				return ExtendedPhysicalDimension.Fft;
			}
		}

		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				if (!commandListInited)
				{
					commands = new Dictionary<string, string>(base.KnownProperties);
					commandListInited = true;
				}
				return commands;
			}
		}

		/// <summary>
		/// Yields a path only for VBScript recording and only when the parent group itself has a
		/// path. Otherwise, or if this matrix is not found in the group, it returns an empty
		/// string.
		/// </summary>
		public override string HierarchieToScriptCode()
		{
			if (ScriptRecorder.Language == Shared.ScriptLanguage.VBScript)
			{
				if (DataGroup != null)
				{
					string result = DataGroup.HierarchieToScriptCode();
					if (String.IsNullOrEmpty(result))
					{
						return string.Empty;
					}
					// Counts only MatrixFFT siblings, starting at -1 so the first match gets index
					// 0. For a group [Signal, FFT A, FFT B], B becomes ".FftMatrices.Item(1)".
					int counter = -1;
					foreach (object dataNode in DataGroup)
					{
						MatrixFFT matrix = dataNode as MatrixFFT;
						if (matrix != null)
						{
							counter++;
							if(matrix == this)
							{
								return result + ".FftMatrices.Item(" + counter + ")";
							}
						}
					}
				}
			}
			return string.Empty;
		}

		protected override string CommandToVBScriptCode(string command, object[] parameter, string hierarchie)
		{
			return string.Empty;
		}
	}
}
