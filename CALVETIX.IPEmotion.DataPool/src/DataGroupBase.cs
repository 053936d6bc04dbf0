using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.DataPool
{
	/// <summary>
	/// Interface member declarations for Shared/unified usage at Shared.Base, Formula, PorjektManager and Dialogs
	/// </summary>
	public abstract class DataGroupBase : DataNode, IDataGroupView, IDataObjectCollection, CALVETIX.Shared.IMacroRecording
	{

		#region Protected Members
		protected IDServer dataPoolIdServer;
		#endregion


		#region IDataObjectCollection
		public abstract int ChannelCount
		{
			get;
		}

		public abstract IEnumerator<DataObject> GetEnumerator();

		public abstract DataObject GetChannel(string channelName);

		public abstract bool TryGetChannel(string channelName, out DataObject channel);

		public abstract DataObject TryGetChannelByIdAndName(int id, string name, string reference = null);

		public abstract bool DeleteChannel(string channelName);

		public abstract bool DeleteChannel(DataObject dataObject);

		public abstract bool IsReadOnly
		{
			get;
		}
		#endregion


		#region IDataGroupView
		/// <summary>
		/// Gets or sets the start time (independent from shared global time component calculation, see GetSharedTimeComponetView)
		/// </summary>
		/// <value>
		/// The start time.
		/// </value>
		public DateTime? StartTime
		{
			// Computed lazily from the earliest valid time stamp of all time-format vectors and
			// cached; while no stamp is found it stays null and is recomputed on every read.
			get
			{
				if (this.startTime.HasValue == false)
				{
					DateTime startTime = DateTime.MaxValue;

					foreach (DataObject dataObject in this)
					{
						NumericVector timeNumericVector = dataObject as NumericVector;

						// Signals and block signals take their time from the X vector; a plain
						// numeric vector is used itself.
						if (dataObject is Signal)
						{
							timeNumericVector = (dataObject as Signal).X;
						}
						else if (dataObject is BlockSignal)
						{
							timeNumericVector = (dataObject as BlockSignal).X;
						}

						if (timeNumericVector != null && timeNumericVector.IsTimeFormat)
						{
							// Finds the first valid value from the start so leading invalid
							// samples are skipped; the index is range-checked because the search
							// may return an out-of-range index.
							int index = MonotonIndexFinder.GetBorderingValidValue(timeNumericVector, 0, SearchType.CrossingNext);

							if (index >= 0 && index < timeNumericVector.Count)
							{
								DateTime timeStamp = timeNumericVector.GetValueAsDateTime(index);

								if (timeStamp < startTime)
								{
									startTime = timeStamp;
								}
							}
						}
					}

					if (startTime != DateTime.MaxValue)
					{
						this.startTime = startTime;
					}
				}
				return this.startTime;
			}
			set
			{
				// Setting null discards the cached value and forces a new computation on the next
				// read.
				this.startTime = value;
			}
		}

		/// <summary>
		/// Gets or sets the stop time (independent from shared global time component calculation, see GetSharedTimeComponetView)
		/// </summary>
		/// <value>
		/// The stop time.
		/// </value>
		public DateTime? StopTime
		{
			// Mirror of StartTime: the latest valid stamp, found by searching backward from the
			// last index; an empty vector yields Count - 1 = -1, which the range check rejects.
			get
			{
				if (this.stopTime.HasValue == false)
				{
					DateTime stopTime = DateTime.MinValue;

					foreach (DataObject dataObject in this)
					{
						NumericVector timeNumericVector = dataObject as NumericVector;

						if (dataObject is Signal)
						{
							timeNumericVector = (dataObject as Signal).X;
						}
						else if (dataObject is BlockSignal)
						{
							timeNumericVector = (dataObject as BlockSignal).X;
						}

						if (timeNumericVector != null && timeNumericVector.IsTimeFormat)
						{
							int index = MonotonIndexFinder.GetBorderingValidValue(timeNumericVector, timeNumericVector.Count - 1, SearchType.CrossingPrevious);

							if (index >= 0 && index < timeNumericVector.Count)
							{
								DateTime timeStamp = timeNumericVector.GetValueAsDateTime(index);
								
								if (timeStamp > stopTime)
								{
									stopTime = timeStamp;
								}
							}
						}
					}

					if (stopTime != DateTime.MinValue)
					{
						this.stopTime = stopTime;
					}
				}
				return this.stopTime;
			}
			set
			{
				this.stopTime = value;
			}
		}

		/// <summary>
		/// The base group is its own view; derived groups can override this to provide a shared
		/// time component.
		/// </summary>
		public virtual IDataObjectCollection GetSharedTimeComponentView(bool refresh)
		{
			return this;
		}

		public SourceInfo SourceInfo
		{
			get { return this.sourceInfo; }
		}

		public TimeSpan SourceTimeUtcOffset
		{
			get { return this.sourceTimeUtcOffset; }
			set { this.sourceTimeUtcOffset = value; }
		}

		public PropertyList UserPropertyList
		{
			get { return userPropertyList; }
			set { userPropertyList = value; }
		}
		#endregion


		#region Overridden Methods
		public override void InitId(CALVETIX.Shared.Model.IDServer idServer)
		{
			base.InitId(idServer);
			this.dataPoolIdServer = idServer;
		}

		public CALVETIX.Shared.Model.IDServer IdServer
		{
			get { return this.dataPoolIdServer; }
		}
		#endregion


		#region IMacroRecording
		/// <summary>
		/// Gets the known properties (<example>Unit</example> or <example>Name</example> for example).
		/// </summary>
		/// <value>The known properties.</value>
		public Dictionary<string, string> KnownProperties
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Creates a string script snippet with specific key/value addition.
		/// </summary>
		/// <param name="key">The key of the parameter.</param>
		/// <param name="obj">The value to set.</param>
		/// <returns>
		/// String script snippet with specific key/value addition.
		/// </returns>
		public string RecordSetParameter(string key, object obj)
		{
			return string.Empty;
		}

		/// <summary>
		/// Gets a value indicating whether this class supports setting property values.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this class supports setting property values; otherwise, <c>false</c>.
		/// </value>
		public bool SupportsSetPropertyValue
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Records a command which changes object properties, which are child classes or which have IMacroRecording as baseclass.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <param name="parameter">The command parameters.</param>
		public virtual void RecordCommand(string command, object[] parameter)
		{
			// Nothing is recorded unless the recorder is on, and only VBScript is supported; other
			// languages record nothing.
			if (!CALVETIX.Shared.ScriptRecorder.RecorderActive) return;
			string myClassHierarchie = this.HierarchieToScriptCode();

			string code;
			switch (CALVETIX.Shared.ScriptRecorder.Language)
			{
				case CALVETIX.Shared.ScriptLanguage.VBScript:
					code = CommandToVBScriptCode(command, parameter, myClassHierarchie);
					break;

				default:
					return;
			}
			// An empty snippet is not added, so commands without a script form leave no trace.
			if (code.Length < 1) return;

			CALVETIX.Shared.ScriptRecorder.AddScriptCode(code);
		}

		/// <summary>
		/// Creates a string of the hierarchie info code in the used script language.
		/// </summary>
		/// <returns>String of the hierarchie info code in the used script language.</returns>
		public virtual string HierarchieToScriptCode()
		{
			string hierarchieCode = string.Empty;
			switch (CALVETIX.Shared.ScriptRecorder.Language)
			{
				case CALVETIX.Shared.ScriptLanguage.VBScript:
					// Returns an empty string when the group has no pool or the pool itself cannot
					// be scripted.
					if (this.DataPool != null)
					{
						string dataPoolHierarchieCode = this.DataPool.HierarchieToScriptCode();
						if (dataPoolHierarchieCode != string.Empty)
						{
							int postionInDataPool = -1;
							bool foundInDataPool = false;
							foreach (object dataGroup in this.DataPool)
							{
								postionInDataPool++;
								if (dataGroup == this)
								{
									foundInDataPool = true;
									break;
								}
							}
							// Addresses the group by its zero-based position in the pool
							// enumeration, so reordering groups changes the recorded path.
							if ((postionInDataPool >= 0) && (foundInDataPool != false))
							{
								hierarchieCode = dataPoolHierarchieCode + ".DataGroups.Item(" + postionInDataPool + ")";
							}
							else if (this == DataPool.OperationResultsGroup)
							{
								hierarchieCode = dataPoolHierarchieCode + ".OperationResultsGroup";
							}
						}
					}
					break;

				default:
					break;
			}
			return hierarchieCode;
		}

		/// <summary>
		/// Creates a code fragment for VBScript from the commandParameters.
		/// </summary>
		/// <param name="command">The commandsin "NameOfthe" function style e.g. GetChannelByGuid.</param>
		/// <param name="parameter">The commandParameter.</param>
		///<param name="hier">the VBScript code for finding the object in the hierarchie of the project</param>
		/// <returns>The VBScript code fragment.</returns>
		protected virtual string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			return string.Empty;
		}
		#endregion

		#region Protected Members
		/// <summary>
		/// Stores the negated local UTC offset at construction time, e.g. -01:00 for a UTC+1 zone.
		/// </summary>
		protected TimeSpan sourceTimeUtcOffset = -TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
		protected SourceInfo sourceInfo = new SourceInfo();
		protected DateTime? startTime=null;
		protected DateTime? stopTime=null;
		protected PropertyList userPropertyList = new PropertyList();
		#endregion
	}
}
