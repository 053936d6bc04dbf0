using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Model;
using System.IO;
using CALVETIX.Shared.Base;
using System.Runtime.Remoting.Metadata;
using CALVETIX.GarleVia.Wrapper;
using System.Xml.Serialization;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	#region Events

	#region Delegates

	#endregion // Delegates

	#endregion // Events






	/// <summary>
	/// A %classification channel is a virtual channel, which contains 
	/// evaluation results of a classification. You can specify, which 
	/// measurement channel should be input for the classification and 
	/// how many classes should be used.
	/// </summary>

	public class ClassificationChannel : Channel
	{

		#region Constants

		/// <summary>
		/// Constant for name of the parameter: SourceChannel.
		/// </summary>
		public const String PARAMETER_SOURCE_CHANNEL = "sourceChannel";

		/// <summary>
		/// Constant for name of the parameter: SourceChannelName.
		/// </summary>
		public const String PARAMETER_SOURCE_CHANNEL_NAME = "sourceChannelName";

		/// <summary>
		/// Constant for name of the parameter: SourceChannelCompound.
		/// </summary>
		public const String PARAMETER_SOURCE_CHANNEL_COMPOUND = "sourceChannelCompound";

		/// <summary>
		/// Constant for name of the parameter: SourceChannelCompoundName.
		/// </summary>
		public const String PARAMETER_SOURCE_CHANNEL_COMPOUND_NAME = "sourceChannelCompoundName";

		/// <summary>
		/// Constant for name of a parameter with the same classification type as the parent classification.
		/// 
		/// This parameter is set in this class by Classification.
		/// </summary>
		public const String PARAMETER_CLASSIFICATION_TYPE = "classificationType";

		/// <summary>
		/// Constant for name of a parameter with the same classification lower limit as the parent classification.
		/// 
		/// This parameter is set in this class by Classification.
		/// </summary>
		public const String PARAMETER_CLASSIFICATION_LIMIT_LOWER = "classificationLimitLower";

		/// <summary>
		/// Constant for name of a parameter with the same classification upper limit as the parent classification.
		/// 
		/// This parameter is set in this class by Classification.
		/// </summary>
		public const String PARAMETER_CLASSIFICATION_LIMIT_UPPER = "classificationLimitUpper";

		/// <summary>
		/// Constant for name of a parameter with the same classification class count as the parent classification.
		/// 
		/// This parameter is set in this class by Classification.
		/// </summary>
		public const String PARAMETER_CLASSIFICATION_CLASS_COUNT = "classificationClassCount";

		/// <summary>
		/// Constant for name of a parameter with the same classification unit as the source channel.
		/// 
		/// This parameter is set in this class by Classification.
		/// </summary>
		public const String PARAMETER_CLASSIFICATION_UNIT = "classificationUnit";

		/// <summary>
		/// Constant for name of a parameter with the same compound classification lower limit 
		/// as the parent classification.
		/// 
		/// This parameter is set in this class by Classification.
		/// </summary>
		public const String PARAMETER_CLASSIFICATION_LIMIT_LOWER_COMPOUND = "classificationLimitLowerCompound";

		/// <summary>
		/// Constant for name of a parameter with the same compound classification upper limit as the parent classification.
		/// 
		/// This parameter is set in this class by Classification.
		/// </summary>
		public const String PARAMETER_CLASSIFICATION_LIMIT_UPPER_COMPOUND = "classificationLimitUpperCompound";

		/// <summary>
		/// Constant for name of a parameter with the same compound classification class count as the parent classification.
		/// 
		/// This parameter is set in this class by Classification.
		/// </summary>
		public const String PARAMETER_CLASSIFICATION_CLASS_COUNT_COMPOUND = "classificationClassCountCompound";

		/// <summary>
		/// Constant for name of a parameter with the same compound classification unit as the source channel.
		/// 
		/// This parameter is set in this class by Classification.
		/// </summary>
		public const String PARAMETER_CLASSIFICATION_UNIT_COMPOUND = "classificationUnitCompound";

		#endregion // Constants






		#region Fields

		#region Private Fields

		#region Configuration/Setup Parameters Fields

		#region Source Channel

		/// <summary>
		/// Cached source channel.
		/// </summary>
		private Channel sourceChannel;

		#endregion // Source Channel

		#region Source Channel Compound of Classification Compound

		/// <summary>
		/// Cached source channel compound of classification compounds.
		/// </summary>
		private Channel sourceChannelCompound;

		#endregion // Source Channel Compound of Classification Compound

		#endregion // Configuration/Setup Parameters Fields

		#region Local Helper Fields

		#region Script Recorder

		/// <summary>
		/// Supported commands of this class.
		/// </summary>
		private static Dictionary<String, String> commands;

		/// <summary>
		/// Indicates that the dictionary of supported commands is already made.
		/// </summary>
		private static Boolean commandListInited = false;

		#endregion // Script Recorder

		#endregion // Local Helper Fields

		#endregion // Private Fields

		#endregion // Fields






		#region Properties

		#region Private Properties

		#region Configuration/Setup Parameters Properties

		#region Source Channel

		/// <summary>
		/// Gets the input channel, Do not set it!
		/// </summary>
		public Channel SourceChannel
		{
			get
			{
				// The cache is filled lazily from the stored id. It stays null until a
				// configuration exists, and it stays null when the id does not resolve.
				if (sourceChannel == null && Configuration != null)
				{
					// not cached
					sourceChannel = Configuration.GetChannelById(SourceChannelId);
				}

				return sourceChannel;
			}

			set
			{
				// check all parameters
				if (Configuration == null)
				{
					// too early for setting parameter
					return;
				}
				// Both checks skip redundant assignments, so reassigning the same channel neither
				// records a script command nor fires a change.
				if (value == null && SourceChannelId == 0)
				{
					// no change
					return;
				}
				if (value != null && SourceChannelId == value.ID)
				{
					// no change
					return;
				}
				if (value != null)
				{
					// Only numeric channels can be classified. Other types are rejected before any
					// state changes.
					if (!value.IsNumber())
					{
						throw new ParameterValueInvalidException(
							Resources.CHANNEL_NOT_TYPE_NUMBER);
					}
				}

				// suppress script recorder possibly recording by child overloaded setter
				var recorderState = ScriptRecorder.RecorderActive;
				try
				{
					// The recorder is switched off so that the id setter below does not record its
					// own command. The finally block restores the previous state even if the
					// setter throws.
					ScriptRecorder.RecorderActive = false;

					// Null maps to id 0, which the rest of the class treats as unassigned.
					SourceChannelId = value == null ? 0 : value.ID;
				}
				finally
				{
					// restore state
					ScriptRecorder.RecorderActive = recorderState;
				}

				// record here because parent does not know what equation local variable maps to which channel
				// (which is not that good since it can destroy script transferability).
				RecordSetValue(PARAMETER_SOURCE_CHANNEL, value);
			}
		}

		#endregion // Source Channel

		#region Source Channel Compound of Classification Compound

		/// <summary>
		/// Gets the input channel of a classification compound, different underlying storage format. 
		/// Do not set it!
		/// </summary>
		public Channel SourceChannelCompound
		{
			get
			{
				// The cache is filled lazily from the compound id, in the same way as
				// SourceChannel.
				if (sourceChannelCompound == null && Configuration != null)
				{
					// not cached
					sourceChannelCompound = Configuration.GetChannelById(SourceChannelCompoundId);
				}

				return sourceChannelCompound;
			}

			set
			{
				// check all parameters
				if (Configuration == null)
				{
					// too early for setting parameter
					return;
				}
				// Unchanged assignments are skipped, so nothing is recorded and no change is
				// fired.
				if (value == null && SourceChannelCompoundId == 0)
				{
					// no change
					return;
				}
				if (value != null && SourceChannelCompoundId == value.ID)
				{
					// no change
					return;
				}
				if (value != null)
				{
					if (!value.IsNumber())
					{
						throw new ParameterValueInvalidException(
							Resources.CHANNEL_NOT_TYPE_NUMBER);
					}
				}

				// suppress script recorder possibly recording by child overloaded setter
				var recorderState = ScriptRecorder.RecorderActive;
				try
				{
					// The recorder is off so that only the command below is recorded. The finally
					// block restores the previous state.
					ScriptRecorder.RecorderActive = false;

					SourceChannelCompoundId = value == null ? 0 : value.ID;
				}
				finally
				{
					// restore state
					ScriptRecorder.RecorderActive = recorderState;
				}

				// record here because parent does not know what equation local variable maps to which channel
				// (which is not that good since it can destroy script transferability).
				RecordSetValue(PARAMETER_SOURCE_CHANNEL_COMPOUND, value);
			}
		}

		#endregion

		/// <summary>
		/// Selects the nearest parent node that can be selected.
		/// </summary>
		/// <returns></returns>
		public override int SelectNode()
		{
			int index = -1;

			// allow selection of parent node
			IpeMotionNode obj = parent as IpeMotionNode;
			// This walks up through the parents until one accepts selection, meaning it returns an
			// index other than -1. The result is -1 if no ancestor does.
			while (obj != null && (index = obj.SelectNode()) == -1)
			{
				obj = obj.Parent as IpeMotionNode;
			}

			return index;
		}

		#region XML Representation in Project File

		#region Source Channel Name (Naming Ambiguity)

		/// <summary>
		/// Sets or gets the name of the input channel (XML representation).
		/// </summary>
		public String SourceChannelName
		{
			get
			{
				// This reads the cached field rather than SourceChannel, so it returns empty until
				// the cache has been filled.
				if(sourceChannel == null)
				{
					return String.Empty;
				}

				return sourceChannel.Name;
			}

			set
			{
				if(value == SourceChannelName)
				{
					// no change
					return;
				}

				Channel newSourceChannel = null;

				// Names can be ambiguous. If several numeric channels share the name, the last one
				// in GlobalChannelArray wins.
				foreach(Channel tmpChannel in Configuration.GlobalChannelArray)
				{
					if(tmpChannel.Name == value &&
						tmpChannel.IsNumber())
					{
						newSourceChannel = tmpChannel;
					}
				}

				// An empty name is accepted and clears the input. Any other unknown name throws
				// and leaves the state unchanged.
				if(newSourceChannel == null &&
					value != String.Empty)
				{
					// source channel does not exist
					throw new ParameterValueInvalidException(
						Resources.CHANNEL_DOES_NOT_EXIST);
				}

				// The cache is set before the id. The id setter then compares, resubscribes and
				// refreshes it from the configuration.
				if(sourceChannel != null)
				{
					sourceChannel.NodeChanged -= OnSourceChannelChanged;
				}
				sourceChannel = newSourceChannel;

				// get the changes
				if(newSourceChannel != null)
				{
					// assign the acquisition node and copy the name
					SourceChannelId = newSourceChannel.ID;
				}
				else
				{
					SourceChannelId = 0;
					// Clearing the input also drops the stored name so it cannot be resolved again
					// later.
					RemoveValue(PARAMETER_SOURCE_CHANNEL_NAME);
				}
				SetStatus ();
			}
		}

		/// <summary>
		/// Sets or gets the name of the input channel (XML representation).
		/// </summary>
		public String SourceChannelCompoundName
		{
			get
			{
				if (sourceChannelCompound == null)
				{
					return String.Empty;
				}

				return sourceChannelCompound.Name;
			}

			set
			{
				if (value == SourceChannelCompoundName)
				{
					// no change
					return;
				}

				Channel newSourceChannel = null;

				// Matching works as for SourceChannelName: numeric channels only, and the last
				// match wins.
				foreach (Channel tmpChannel in Configuration.GlobalChannelArray)
				{
					if (tmpChannel.Name == value &&
						tmpChannel.IsNumber())
					{
						newSourceChannel = tmpChannel;
					}
				}

				// An empty name clears the compound input. An unknown name throws.
				if (newSourceChannel == null &&
					value != String.Empty)
				{
					// source channel does not exist
					throw new ParameterValueInvalidException(
						Resources.CHANNEL_DOES_NOT_EXIST);
				}

				if (sourceChannelCompound != null)
				{
					sourceChannelCompound.NodeChanged -= OnSourceChannelCompoundChanged;
				}
				sourceChannelCompound = newSourceChannel;

				// get the changes
				if (newSourceChannel != null)
				{
					// assign the acquisition node and copy the name
					SourceChannelCompoundId = newSourceChannel.ID;
				}
				else
				{
					SourceChannelCompoundId = 0;
					// The stale compound name is removed together with the id.
					RemoveValue(PARAMETER_SOURCE_CHANNEL_COMPOUND_NAME);
				}
				SetStatus();
			}
		}

		#endregion // Source Channel Name (Naming Ambiguity)

		#region Is the Input Channel of a Classification Compound Read-only?

		public Boolean IsChannelCompoundReadOnly
		{
			get
			{
				var classification = Classification;
				// The compound input can only be edited under a ClassificationCompound. In every
				// other case, including having no parent, it is read-only.
				if (classification != null && classification is ClassificationCompound)
				{
					return false;
				}
				return true;
			}
		}

		#endregion // Is the Input Channel of a Classification Compound Read-only?

		#endregion // XML Representation in Project File

		public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
		{
			foreach (ChannelCrossReference crossReference in channelCrossReferenceList)
			{
				// A cross reference is added once per entry that matches either input, pointing at
				// the parent classification.
				if ((SourceChannel != null && SourceChannel == crossReference.SourceChannel) || (SourceChannelCompound != null && SourceChannelCompound == crossReference.SourceChannel))
				{
					CrossReference reference = new CrossReference();
					reference.TargetNode = Classification;
					reference.Type = Classification.ClassificationTypeName;
					reference.Task = Resources.INPUT;
					crossReference.AddCrossReference(reference);

				}
			}
			// The base references are built after this class's own.
			base.BuildChannelCrossReference(channelCrossReferenceList);
		}

		#endregion // Configuration/Setup Parameters Properties

		#region Properties for Display

		public Int32 ClassCountVertical
		{
			get
			{
				var classification = Classification;
				if (classification == null)
				{
					return 1;
				}
				return classification.ClassCount;
			}
		}

		public Int32 ClassCountHorizontal
		{
			get
			{
				// A compound uses its own second axis. A plain matrix mirrors the vertical axis,
				// and a histogram has a single column.
				var classification = ClassificationCompound;
				if (classification != null)
				{
					return classification.ClassCountCompound;
				}
				if (IsMatrix)
				{
					return ClassCountVertical;
				}
				return 1;
			}
		}

		public Double LimitLowerVertical
		{
			get
			{
				var classification = Classification;
				if (classification == null)
				{
					// NaN marks missing limits when the channel is not under a classification.
					return Double.NaN;
				}
				return classification.LimitLower;
			}
		}

		public Double LimitUpperVertical
		{
			get
			{
				var classification = Classification;
				if (classification == null)
				{
					return Double.NaN;
				}
				return classification.LimitUpper;
			}
		}

		/// <summary>
		/// The horizontal limits follow the same rules as ClassCountHorizontal: compound, then
		/// plain matrix mirroring vertical, else NaN.
		/// </summary>
		public Double LimitLowerHorizontal
		{
			get
			{
				var classification = ClassificationCompound;
				if (classification != null)
				{
					return classification.LimitLowerCompound;
				}
				if (IsMatrix)
				{
					return LimitLowerVertical;
				}
				return Double.NaN;
			}
		}

		public Double LimitUpperHorizontal
		{
			get
			{
				var classification = ClassificationCompound;
				if (classification != null)
				{
					return classification.LimitUpperCompound;
				}
				if (IsMatrix)
				{
					return LimitUpperVertical;
				}
				return Double.NaN;
			}
		}

		public Boolean IsMatrix
		{
			get
			{
				var classification = Classification;
				if (classification == null)
				{
					return false;
				}
				return classification.IsMatrix();
			}
		}

		public List<String> GenerateClassCaptionsVertical()
		{
			// An empty list is returned when the horizontal count is below 1. In the non-matrix
			// case that count is 1, so captions are still built from the vertical values.
			return ClassCountHorizontal < 1 ? new List<String>() : GenerateClassCaptions(ClassCountVertical, LimitLowerVertical, LimitUpperVertical);
		}

		public List<String> GenerateClassCaptionsHorizontal()
		{
			// Histogram channels have only one axis, so they never get horizontal captions.
			if (!IsMatrix)
			{
				return new List<String>();
			}
			return ClassCountHorizontal < 1 ? new List<String>() : GenerateClassCaptions(ClassCountHorizontal, LimitLowerHorizontal, LimitUpperHorizontal);
		}

		private List<String> GenerateClassCaptions(Int32 count, Double lower, Double upper)
		{
			var captions = new List<String>();

			// Class width is the span divided evenly by the count; with lower 0, upper 100 and
			// count 10 each class is 10 wide.
			var classSize = (upper - lower) / count;
			// Digits after the point come from the class width, so that neighbouring bounds stay
			// apart when printed. A width of 0.25 gives ceil(log10(4)) = 1 digit, and a width of
			// 10 gives -1, which is then clamped to 0.
			var decimalPlacesAfter = (Int32) Math.Ceiling(Math.Log10(1/classSize));
			if (decimalPlacesAfter < 0)
			{
				decimalPlacesAfter = 0;
			}
			// Digits before the point come from the larger magnitude of the two limits. For 0 or
			// values below 1 the log is negative or infinite, so the clamp below keeps at least
			// one digit.
			var decimalPlacesBeforeLower = (Int32)Math.Floor(Math.Log10(Math.Abs(lower)) + 1);
			var decimalPlacesBeforeUpper = (Int32)Math.Floor(Math.Log10(Math.Abs(upper)) + 1);
			var decimalPlacesBefore = Math.Max(decimalPlacesBeforeLower, decimalPlacesBeforeUpper);
			if (decimalPlacesBefore < 1)
			{
				decimalPlacesBefore = 1;
			}

			// This builds one format string with placeholders {0} and {1} for the lower and upper
			// bound of a class. Two digits before and one after give "{0:##0.0#} ... {1:##0.0#}",
			// so a class prints like "10.0 ... 20.0".
			var sb = new StringBuilder();
			sb.Append("{0:");
			for (var i = 0; i < decimalPlacesBefore; i++)
			{
				sb.Append("#");
			}
			sb.Append("0.");
			for (var i = 0; i < decimalPlacesAfter; i++)
			{
				sb.Append("0");
			}
			sb.Append("#} ... {1:");
			for (var i = 0; i < decimalPlacesBefore; i++)
			{
				sb.Append("#");
			}
			sb.Append("0.");
			for (var i = 0; i < decimalPlacesAfter; i++)
			{
				sb.Append("0");
			}
			sb.Append("#}");

			var captionFormat = sb.ToString();

			// Bounds are computed from the index each time instead of being summed up, so rounding
			// does not build up across classes. Class i covers lower+(i-1)*width up to
			// lower+i*width, and the last upper bound lands on the upper limit.
			for (var i = 1; i <= count; i++)
			{
				captions.Add(String.Format(captionFormat, (i - 1)*classSize + lower, i*classSize + lower));
			}

			return captions;
		}

		#endregion // Properties for Display

		#region Export Properties

		#endregion // Export Properties



		#endregion // Private Properties

		#region Protected Properties (for proper override)

		#endregion // Protected Properties (for proper override)

		#endregion // Properties






		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public ClassificationChannel() : base()
		{
		}

		/// <summary>
		/// Constructor with Id server.
		/// </summary>
		public ClassificationChannel(IDServer idServer): base(idServer)
		{
		}

		#endregion // Constructors






		#region Public Methods

		#region Over-Ridden from AcquisitionNode

		/// <summary>
		/// Overridden from base class: Patches this object to be compatible with the latest IPEmotion version.
		/// </summary>
		/// <param name="versionNumber">The version number of the *.acp file from which this node has been loaded.</param>
		protected override void PatchAfterLoad(Int32 versionNumber)
		{
			base.PatchAfterLoad(versionNumber);

			// Files from this version onward already have the data type stored. Older files get it
			// derived from the shape of the classification.
			if (versionNumber >= 327936)
			{
				// Everything is ok -> Patch not necessary
				return;
			}

			DataType = Classification.IsMatrix() ? DataType.CLASSIFICATION_2D : DataType.FLOAT64;
		}

		/// <summary>
		/// Value of the key value pair with specified index.
		/// </summary>
		/// <param name="index">
		/// Index for the key value pair.
		/// </param>
		/// <returns>
		/// Value.
		/// </returns>
		public override String GetKeyValueValue(Int32 index)
		{
			// Only indexes 3 and 4 are answered, with the names of the grandparent and
			// great-grandparent nodes. Missing ancestors give an empty string.
			switch (index)
			{
				case 3:
					if (parent != null && parent.Parent != null)
					{
						return parent.Parent.Name;
					}
					return String.Empty;
				case 4:
					if (parent != null && parent.Parent != null && parent.Parent.Parent != null)
					{
						return parent.Parent.Parent.Name;
					}
					return String.Empty;
				default:
					return String.Empty;
			}
		}

		public override Bitmap Symbol
		{
			get
			{
				return Resources.Classification16;
			}
		}

		public override AcquisitionNodeGroups AcquisitionNodeGroup
		{
			get { return AcquisitionNodeGroups.Classification; }
		}

		public override AcquisitionNodeType AcquisitionNodeType
		{
			get
			{
				return AcquisitionNodeType.NODE_TYPE_CLASSIFICATION_CHANNEL;
			}
		}

		#region Pseudo Constructor

		/// <summary>
		/// Finalizes the initializing process of the new object. This method will be called, when the node is inserted 
		/// into the connection hierarchy.
		/// </summary>
		/// <returns></returns>
		public override void InitAfterLoad()
		{
			// Perform function of the base first.
			base.InitAfterLoad();

			// Subscribing here lets renames, deletions and activity changes of the inputs update
			// this channel's status.
			if (SourceChannel != null)
			{
				SourceChannel.NodeChanged += OnSourceChannelChanged;
			}

			if (SourceChannelCompound != null)
			{
				SourceChannelCompound.NodeChanged += OnSourceChannelCompoundChanged;
			}

			// The status is evaluated once after loading, because no change event has fired yet.
			SetStatus();
		}

		#endregion // Pseudo Constructor

		/// <summary>
		/// Resets the event handler, since it's possible to paste this node 
		/// into an other acquisition configuration.
		/// </summary>
		public void ResetEvents()
		{
			// remove previous event handler
			if (SourceChannel != null)
			{
				// Unhooking from the old inputs keeps a node pasted into another configuration
				// from reacting to channels it no longer uses.
				SourceChannel.NodeChanged -= OnSourceChannelChanged;
			}

			if (SourceChannelCompound != null)
			{
				SourceChannelCompound.NodeChanged -= OnSourceChannelCompoundChanged;
			}
		}

		#region Copy/Cut/Paste/Delete Other Acquisition Node

		/// <summary>
		/// Whether this node can be deleted.
		/// </summary>
		/// <returns>
		/// Always true.
		/// </returns>
		public override Boolean CanDelete()
		{
			return true;
		}

		/// <summary>
		/// Deletes this node.
		/// </summary>
		public override void EditDelete()
		{
			// Deletion goes through the parent classification so that its channel list stays
			// consistent.
			if (Classification != null)
			{
				// specific removal
				Classification.DeleteClassificationChannel(this);
			}
		}

		internal Classification Classification
		{
			get { 
				// The classification is the grandparent, reached through a
				// ClassificationChannelArray. Any other parent gives null.
				var parent1 = parent as ClassificationChannelArray;
				if (parent1 != null)
				{
					return parent1.Parent as Classification;
				}
				return null;
			}
		}

		internal ClassificationCompound ClassificationCompound
		{
			get
			{
				var parent1 = parent as ClassificationChannelArray;
				if (parent1 != null)
				{
					return parent1.Parent as ClassificationCompound;
				}
				return null;
			}
		}

		public override void EditPaste(IpeMotionNode sourceNode, Int32 insertIndex)
		{
			base.EditPaste(sourceNode, insertIndex);

			// don't copy the input channel
			if (sourceChannel == null)
			{
				RemoveValue(PARAMETER_SOURCE_CHANNEL);
				RemoveValue(PARAMETER_SOURCE_CHANNEL_NAME);
			}
			if (sourceChannelCompound == null)
			{
				RemoveValue(PARAMETER_SOURCE_CHANNEL_COMPOUND);
				RemoveValue(PARAMETER_SOURCE_CHANNEL_COMPOUND_NAME);
			}

			var sourceClassificationChannel = sourceNode as ClassificationChannel;

			if (sourceClassificationChannel != null)
			{
				// classification types differ -> don't use the locale channel, 
				// because of different values
				String sourceChannelName = (String) sourceClassificationChannel.GetValue(PARAMETER_SOURCE_CHANNEL_NAME, String.Empty);

				if (sourceChannel != null)
				{
					sourceChannel.NodeChanged -= OnSourceChannelChanged;
				}

				// The input is resolved by both id and name, so a paste into another configuration
				// only links a matching channel.
				sourceChannel = Configuration.GetChannelByIdAndName(
					sourceClassificationChannel.SourceChannelId, sourceChannelName, null);

				if (sourceChannel != null)
				{
					sourceChannel.NodeChanged += OnSourceChannelChanged;

					// save via public setter
					SourceChannel = sourceChannel;
				}

				// matrix channel
				if (sourceClassificationChannel.Classification is ClassificationCompound)
				{
					sourceChannelName = (String) sourceClassificationChannel.GetValue(PARAMETER_SOURCE_CHANNEL_COMPOUND_NAME, String.Empty);

					if (sourceChannelCompound != null)
					{
						sourceChannelCompound.NodeChanged -= OnSourceChannelCompoundChanged;
					}

					sourceChannelCompound = Configuration.GetChannelByIdAndName(
						sourceClassificationChannel.SourceChannelCompoundId, sourceChannelName, null);

					if (sourceChannelCompound != null)
					{
						sourceChannelCompound.NodeChanged += OnSourceChannelCompoundChanged;

						// save via public setter
						SourceChannelCompound = sourceChannelCompound;
					}
				}
			}

			SetStatus();

			// A paste changes the inputs and the layout, so the runtime has to be initialized
			// again.
			FireNodeChange(ConfigurationActions.ConfiguredRtInit);
		}

        public override IpeMotionNode GetParentForPaste
        {
            get
            {
                // Pasting onto a classification channel inserts into the classification itself
                // rather than into the channel array.
                if (parent is ClassificationChannelArray)
                {
                    return parent.Parent as IpeMotionNode;
                }
                return base.GetParentForPaste;
            }
        }


        #endregion // Copy/Cut/Paste/Delete Other Acquisition Node

        #endregion // Over-Ridden from AcquisitionNode

        #region Get/Set from Hash Table

        /// <summary>
        /// Gets the id of the input channel from the hash table.
        /// </summary>
        public Int32 SourceChannelId
		{
				get { return (Int32)GetValue(PARAMETER_SOURCE_CHANNEL, 0); }
				set
				{
					if(value == SourceChannelId)
					{
						// no change
						return;
					}

					// The id is stored even without a configuration. Resolving, naming and limit
					// syncing wait until a configuration exists.
					SetOrAddValue(PARAMETER_SOURCE_CHANNEL, value);

					if(Configuration != null)
					{
						if(sourceChannel != null)
						{
							// The handler is unhooked from the previous input before the cache is
							// replaced, so stale channels stop notifying this one.
							sourceChannel.NodeChanged -= OnSourceChannelChanged;
						}

						sourceChannel = Configuration.GetChannelById(SourceChannelId);

						if(sourceChannel != null)
						{
							sourceChannel.NodeChanged += OnSourceChannelChanged;

							// Copy name of the source channel to the classification channel
							SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, sourceChannel.Name);
							// Channels of a compound classification keep their own name. Others
							// are named after the classification and the input.
							if (!(Classification is ClassificationCompound))
							{
								Name = String.Format("{0} {1}", Classification.Name, sourceChannel.Name);
							}

							if (Parent != null)
							{
								// Only a classification with a single channel takes its limits and
								// working frequency from the input. With several channels this
								// would overwrite shared settings.
								if (((ClassificationChannelArray) Parent).ChannelList.Count == 1)
								{
									var myClassification = Classification;
									myClassification.LimitLower = sourceChannel.DisplayMin;
									myClassification.LimitUpper = sourceChannel.DisplayMax;
									myClassification.WorkingFrequency = sourceChannel.SampleRate;
								}
							}

						}
						SetStatus();
					}

					// A change is fired even when the configuration is null, so observers always
					// see a new id.
					FireNodeChange(ConfigurationActions.ConfiguredRtInit);
				}
		}

		public Int32 SourceChannelCompoundId
		{
			get { return (Int32)GetValue(PARAMETER_SOURCE_CHANNEL_COMPOUND, 0); }
			set
			{
				if (value == SourceChannelCompoundId)
				{
					// no change
					return;
				}

				SetOrAddValue(PARAMETER_SOURCE_CHANNEL_COMPOUND, value);

				if (Configuration != null)
				{
					if (sourceChannelCompound != null)
					{
						sourceChannelCompound.NodeChanged -= OnSourceChannelCompoundChanged;
					}

					sourceChannelCompound = Configuration.GetChannelById(SourceChannelCompoundId);

					if (sourceChannelCompound != null)
					{
						sourceChannelCompound.NodeChanged += OnSourceChannelCompoundChanged;

						// Copy name of the source channel to the classification channel
						SetOrAddValue(PARAMETER_SOURCE_CHANNEL_COMPOUND_NAME, sourceChannelCompound.Name);

						if (Parent != null)
						{
							if (((ClassificationChannelArray) Parent).ChannelList.Count == 1)
							{
								// The null check covers both a missing classification and one
								// that is not a compound.
								ClassificationCompound cc = Classification as ClassificationCompound;
								if (cc != null)
								{
									cc.LimitLowerCompound = sourceChannelCompound.DisplayMin;
									cc.LimitUpperCompound = sourceChannelCompound.DisplayMax;
								}
							}
						}
					}
					SetStatus();
				}

				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		#endregion // Over-Ridden from AcquisitionNode

		#endregion // Public Methods






		#region Protected Methods

		#region Over-Ridden from AcquisitionNode

		#region Event Handler from Acquisition Node

		/// <summary>
		/// Internal event handler for changes of the SourceChannel.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">The arguments of the changes.</param>
		private void OnSourceChannelChanged(Object sender,
										AcquisitionNodeChangedEventArgs e)
		{
			// Deleting the input or changing its scope breaks the link. The old id is kept as a
			// broken link so it can be resolved later, and then the id is cleared.
			if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted ||
				(e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
			{
				// May a broken link
				AddBrokenLink(this, SourceChannelId, BrokenLinkClassification.SourceChannel);

				// Broken link
				SourceChannelId = 0;
				sourceChannel = null;
				SetStatus();
				return;
			}

			// Status-related changes only need the warning to be refreshed.
			if ((e.ExecutedActions & ConfigurationActions.ActivityChanged) == ConfigurationActions.ActivityChanged ||
				(e.ExecutedActions & ConfigurationActions.StatusChanged) == ConfigurationActions.StatusChanged ||
				(e.ExecutedActions & ConfigurationActions.PhysicalRangeChanged) == ConfigurationActions.PhysicalRangeChanged)
			{
				SetStatus();
				return;
			}

			// Sync the xml-representation
			if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
			{
				// May sync the channel name representation
				if ((Channel)sender == SourceChannel)
				{
					// Allow renameing of referenced channel 
					SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, ((Channel)sender).Name);
				}
				SetStatus();
			}
		}

		/// <summary>
		/// Internal event handler for changes of the SourceChannelCompund.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">The arguments of the changes.</param>
		private void OnSourceChannelCompoundChanged(Object sender,
						AcquisitionNodeChangedEventArgs e)
		{
			// The compound input breaks in the same way as the main one: the link is remembered,
			// then the id is cleared.
			if ((e.ExecutedActions & ConfigurationActions.Deleted) == ConfigurationActions.Deleted ||
				(e.ExecutedActions & ConfigurationActions.GlobalLocalChanged) == ConfigurationActions.GlobalLocalChanged)
			{
				// May a broken link
				AddBrokenLink(this, SourceChannelCompoundId, BrokenLinkClassification.SourceChannelCompound);

				// Broken link
				SourceChannelCompoundId = 0;
				sourceChannelCompound = null;
				SetStatus();
				return;
			}

			if ((e.ExecutedActions & ConfigurationActions.ActivityChanged) == ConfigurationActions.ActivityChanged ||
				(e.ExecutedActions & ConfigurationActions.StatusChanged) == ConfigurationActions.StatusChanged ||
				(e.ExecutedActions & ConfigurationActions.PhysicalRangeChanged) == ConfigurationActions.PhysicalRangeChanged)
			{
				SetStatus();
				return;
			}

			// Sync the xml-representation
			if ((e.ExecutedActions & ConfigurationActions.NameChanged) == ConfigurationActions.NameChanged)
			{
				// May sync the channel name representation
				if ((Channel)sender == SourceChannelCompound)
				{
					// Allow renameing of referenced channel 
					SetOrAddValue(PARAMETER_SOURCE_CHANNEL_COMPOUND_NAME, ((Channel)sender).Name);
				}

				SetStatus();
			}
		}

		protected override void ResolveBrokenLink(IpeMotionNode node, Object extraInfo)
		{
			if (!(node is Channel))
			{
				return;
			}

			// Which id is restored depends on the tag given when the link was recorded in the
			// change handlers.
			switch ((BrokenLinkClassification)extraInfo)
			{
				case BrokenLinkClassification.SourceChannel:
					SourceChannelId = node.ID;
					sourceChannel = node as Channel;
					SetStatus();
					break;

				case BrokenLinkClassification.SourceChannelCompound:
					SourceChannelCompoundId = node.ID;
					sourceChannelCompound = node as Channel;
					SetStatus();
					break;
			}
		}

		#endregion // Event Handler from Acquisition Node

		#region Update state in tree

		/// <summary>
		///		Sets the configuration status of this element in the tree.
		/// </summary>
		public void SetStatus()
		{
			ConfigurationStatusInfo cs = null;
			// Warnings are checked in order of priority, and the main input is checked first. The
			// second input is only checked when the first has no warning, so one status is shown
			// at a time.
			if (SourceChannelName == string.Empty)
			{
				cs = new ConfigurationStatusInfo(
					StatusType.STATUS_WARNING,
					Name,
					String.Format(Resources.SOURCE_CHANNEL_NOT_ASSIGNED, 1),
					this);
			}
			else if (sourceChannel != null &&
					(!sourceChannel.Active))
			{
				cs = new ConfigurationStatusInfo(
					StatusType.STATUS_WARNING,
					Name,
					String.Format(Resources.SOURCE_CHANNEL_NOT_ACTIVE, 1),
					this);
			}
			else if (sourceChannel != null &&
					(!sourceChannel.ValidWithoutWarning))
			{
				cs = new ConfigurationStatusInfo(
					StatusType.STATUS_WARNING,
					Name,
					String.Format(Resources.SOURCE_CHANNEL_INVALID, 1),
					this);
			}

			if (cs == null)
			{
				// Only a compound classification has a second input that needs checking.
				if (Classification is ClassificationCompound)
				{
					if (SourceChannelCompoundName == string.Empty)
					{
						cs = new ConfigurationStatusInfo(
							StatusType.STATUS_WARNING,
							Name,
							String.Format(Resources.SOURCE_CHANNEL_NOT_ASSIGNED, 2),
							this);
					}
					else if (sourceChannelCompound != null &&
							(!sourceChannelCompound.Active))
					{
						cs = new ConfigurationStatusInfo(
							StatusType.STATUS_WARNING,
							Name,
							String.Format(Resources.SOURCE_CHANNEL_NOT_ACTIVE, 2),
							this);
					}
					else if (sourceChannelCompound != null &&
							(!sourceChannelCompound.ValidWithoutWarning))
					{
						cs = new ConfigurationStatusInfo(
							StatusType.STATUS_WARNING,
							Name,
							String.Format(Resources.SOURCE_CHANNEL_INVALID, 2),
							this);
					}
				}
			}

			// A null status clears any previous warning.
			SetConfigurationStatusInfo(cs);
		}

		#endregion // Update state in tree
		#endregion // Over-Ridden from AcquisitionNode

		#endregion // Protected Methods

		#region Protected Methods (for proper override)

		#region Over-Ridden from AcquisitionNode

		public override string DefaultName
		{
			get { return Resources.CHANNEL; }
		}

		#endregion // Over-Ridden from AcquisitionNode

		#region Over-Ridden from Channel

		public override Boolean IsReadOnlyMember(String fieldName)
		{
			switch (fieldName)
			{
				case "SourceChannelCompoundName":
					if (IsChannelCompoundReadOnly)
					{
						return true;
					}
					break;
			}

			return false;
		}

		public override Boolean HasOwnSampleRate()
		{
			return true;
		}

		#endregion // Over-Ridden from Channel

		#endregion // Protected Methods (for proper override)

		#region Other Methods

		/// <summary>
		/// Synchronizes necessary parameter of this classification channel to their input classification.
		/// </summary>
		public void UpdateChannelParameter()
		{
			if (Classification == null)
			{
				// Deletion in progress
				return;
			}

			// This copies the classification settings into the channel. It returns early when the
			// parent classification is gone.
			SampleRate = Classification.WorkingFrequency;

			var classCount = Classification.ClassCount;

			if (Classification.IsMatrix())
			{
				Int32 classCountCompound = 1;
				if (Classification is ClassificationCompound)
				{
					classCountCompound = ((ClassificationCompound)Classification).ClassCountCompound;
				}
				else
				{
					classCountCompound = Classification.ClassCount;
				}

				// A matrix stores vertical times horizontal classes. A plain matrix classification
				// uses its own class count for both axes.
				classCount *= classCountCompound;
			}
			// Each class holds one 8-byte value. A 10x10 matrix therefore gives 100 classes and
			// 800 bytes.
			DataSize = classCount * 8;

			var noValueValue = string.Empty;
			// The no-value pattern is one 16-hex-digit block per class, so its length follows
			// DataSize. It has to be rebuilt whenever the class count changes.
			for (var i = 0; i < classCount; i++)
			{
				noValueValue += @"FFFFFFFFFFFFFF7F";
			}
			NoValueValueString = noValueValue;

			// These parameters are mirrors of the parent classification. Other code reads them
			// from this channel, so they must be refreshed after every classification change.
			SetOrAddValue(PARAMETER_CLASSIFICATION_TYPE, Classification.ClassificationType);
			SetOrAddValue(PARAMETER_CLASSIFICATION_LIMIT_LOWER, Classification.LimitLower);
			SetOrAddValue(PARAMETER_CLASSIFICATION_LIMIT_UPPER, Classification.LimitUpper);
			SetOrAddValue(PARAMETER_CLASSIFICATION_CLASS_COUNT, Classification.ClassCount);
			// The unit is only written when the source has one, so an empty unit never overwrites
			// an earlier stored unit.
			if (SourceChannel != null && !String.IsNullOrEmpty(SourceChannel.PhysicalUnit))
			{
				SetOrAddValue(PARAMETER_CLASSIFICATION_UNIT, SourceChannel.PhysicalUnit);
			}
			if (Classification is ClassificationCompound)
			{
				SetOrAddValue(PARAMETER_CLASSIFICATION_LIMIT_LOWER_COMPOUND, ((ClassificationCompound)Classification).LimitLowerCompound);
				SetOrAddValue(PARAMETER_CLASSIFICATION_LIMIT_UPPER_COMPOUND, ((ClassificationCompound)Classification).LimitUpperCompound);
				SetOrAddValue(PARAMETER_CLASSIFICATION_CLASS_COUNT_COMPOUND, ((ClassificationCompound)Classification).ClassCountCompound);
				if (SourceChannelCompound != null && !String.IsNullOrEmpty(SourceChannelCompound.PhysicalUnit))
				{
					SetOrAddValue(PARAMETER_CLASSIFICATION_UNIT_COMPOUND, SourceChannelCompound.PhysicalUnit);
				}
			}
		}

		/// <summary>
		/// Specifies the data type of the channel (e.g. float, integer etc.). 
		/// In case of a vector type, the value refers to the entire vector.
		/// </summary>
		/// <value>
		/// The data type.
		/// </value>
		public override DataType DataType
		{
			get { return (DataType)GetValue(PARAMETER_DATA_TYPE, (Int32)DataType.UNDEFINED); }
			set
			{
				// no change?
				if (value == DataType)
				{
					return;
				}

				SetOrAddRecordableValue(PARAMETER_DATA_TYPE, (Int32)value);

				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		#region Script Recorder

		public override String RecordSetParameter(String key, Object obj)
		{
			String command = ConvertParameterToScriptCode(key, obj);

			// An empty result means the parameter is not recorded.
			if (command.Length < 1)
			{
				return String.Empty;
			}
			String hierarchy = HierarchieToScriptCode();

			if (hierarchy.Length < 1)
			{
				return String.Empty;
			}

			var language = ScriptRecorder.Language;

			switch (language)
			{
				case ScriptLanguage.VBScript:
				// In VBScript, calling a Sub with parenthesised arguments as a statement needs
				// Call. Plain assignments are left as they are.
				command = command.StartsWith("SetParameterValue(\"") ?
					"Call " + hierarchy + "." + command : hierarchy + "." + command;
				break;

				default:
				// Only VBScript is supported. Other languages record nothing.
				command = String.Empty;
				break;
			}

			return command;
		}

		public override String HierarchieToScriptCode()
		{
			String code = String.Empty;
			IParamObject parent = Parent;
			if (parent != null)
			{
				// The index is counted among ClassificationChannel siblings only, to match the
				// Item index of the script collection.
				IParamObjectList tmp = parent.GetChildListWithType(typeof(ClassificationChannel), false);
				Int32 index = tmp.GetChildIndex(this);
				ScriptLanguage language = ScriptRecorder.Language;
				switch (language)
				{
					case ScriptLanguage.VBScript:
						code = parent.HierarchieToScriptCode();
						// If the parent has no script path, nothing is recorded for this node
						// either.
						if (code.Length > 0)
						{
							code += ".ClassificationChannels.Item(" + index + ")";
						}
						break;
				}
			}
			return code;
		}

		protected override String CommandToVBScriptCode(String command,
												Object[] parameter, 
												String hier)
		{
			return String.Empty;
		}

		/// <summary>
		/// Supported properties of this class for the script recorder.
		/// </summary>
		public override Dictionary<String, String> KnownProperties
		{
			get
			{
				// This list is shared by all instances and built from the first instance's base
				// list. Entries with an empty command are treated as not recordable.
				if (!commandListInited)
				{
					commands = new Dictionary<String, String>(base.KnownProperties);
					commands[PARAMETER_SAMPLE_RATE] = "";
					commands[PARAMETER_DATA_TYPE] = "";
					commands[PARAMETER_SENSOR_MIN] = "";
					commands[PARAMETER_SENSOR_MAX] = "";
					commands[PARAMETER_SENSOR_UNIT] = "";
					commands[PARAMETER_SENSOR_MODE] = "";
					commands[PARAMETER_PHYSICAL_MIN] = "";
					commands[PARAMETER_PHYSICAL_MAX] = "";
					commands[PARAMETER_PHYSICAL_UNIT] = "";
					commands[PARAMETER_DISPLAY_MIN] = "";
					commands[PARAMETER_DISPLAY_MAX] = "";
					commands[PARAMETER_NO_VALUE_VALUE] = "";
					commands[PARAMETER_DATA_DIRECTION] = "";
					commands[PARAMETER_DIGITS_AFTER_DECIMAL] = "";
					commands[PARAMETER_SPECIAL_TASK] = "";
					commands[PARAMETER_TRANSFORMATION_MODE] = "";
					// Add throws if the base list already holds one of these keys. The inherited
					// keys above use the indexer instead, so they can overwrite.
					commands.Add(PARAMETER_SOURCE_CHANNEL, "SourceChannel");
					commands.Add(PARAMETER_SOURCE_CHANNEL_NAME, "");
					commands.Add(PARAMETER_SOURCE_CHANNEL_COMPOUND, "SourceChannelCompound");
					commands.Add(PARAMETER_SOURCE_CHANNEL_COMPOUND_NAME, "");
					commandListInited = true;
				}
				return commands;
			}
		}

		#endregion // Script Recorder

		#endregion // Other Methods





	}
}
