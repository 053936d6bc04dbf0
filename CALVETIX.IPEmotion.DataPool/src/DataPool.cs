/*
 * Keeps the top-level list of data groups and hands out their ids from one shared IDServer, which
 * also numbers the pool itself and its operation results group. Structural edits raise
 * ContentChanging first and FireNodeChange afterwards. While SuspendConfigurationChange is in
 * force, FireNodeChange only marks a pending change, and the matching ResumeConfigurationChange
 * sends it through the group hierarchy. CreateVirtualDataPool builds a second pool in which
 * time-based signals and test-drive vectors become indirect-indexed channels at a requested
 * storage rate over a time or index range; all other channels are added unchanged. Reset and
 * conversion commands can be recorded as VBScript through the script recorder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.GarleVia.Wrapper;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Acquisition.Base;

namespace CALVETIX.IPEmotion.DataPool
{
	/// <summary>
	/// A DataPool node containing 1..N groups. DataGroup should be used as name.
	/// </summary>
	public class DataPool : DataNode, IEnumerable<DataGroup>, IEnumerable<DataGroupBase>, IMacroRecording, IDisposable
	{
        /// <summary>
        /// Command name that callers pass to RecordCommand. CommandToVBScriptCode matches it and
        /// reads a BlockSignal, a label, a TrafficType and an endianness value from the parameter
        /// array, in that order.
        /// </summary>
        public const string CONVERT_TRAFFIC_TO_SIGNAL_COMMAND = "TrafficToSignal";

        /// <summary>
        /// Same parameter layout as the previous command plus a fifth entry, an
        /// ActiveImporterSignalMap, whose keys and values are written out as a VBScript string
        /// array.
        /// </summary>
        public const string CONVERT_TRAFFIC_TO_SELECTED_SIGNALS_COMMAND = "TrafficToSelectedSignals";

		/// <summary>
		/// Groups in creation order; GetGroup and GetDefaultSourceFile index into this order. The
		/// operation results group is held separately and never stored here.
		/// </summary>
		private readonly DataGroupList groupIdArray = new DataGroupList();

		private bool sharedTimeComponentView = false;

        /// <summary>
        /// Emptied by Clear. The setter swaps the list without any change notification.
        /// </summary>
        private PropertyList userPropertyList = new PropertyList();

        /// <summary>
        /// Re-initialized with this pool on every FireNodeChange that is not suspended, and cleared
        /// by Clear.
        /// </summary>
        private readonly DataFormulaWorkspace dataFormulaWorkspace = new DataFormulaWorkspace();

        private bool isTimeDisplayTypeRelative = true;

        private TimeZoneDisplayType timeZoneDisplayType = TimeZoneDisplayType.Local;

        /// <summary>
        /// One id source for the pool, its operation results group and every group from CreateGroup
        /// or CreateGroupTime, counting from 1.
        /// </summary>
        private readonly IDServer idServer = new IDServer(1);

		/// <summary>
		/// Raised last in FireNodeChange, and the two handler lists below run only when this event
		/// has at least one subscriber.
		/// </summary>
		public event ContentChangedEventHandler ContentChanged;

		/// <summary>
		/// Raised through FireContentChanging before groups are added, deleted or reset; suppressed
		/// while FireNodeChange is dispatching.
		/// </summary>
		private ContentChangingEventHandler contentChanging;
		public event ContentChangingEventHandler ContentChanging
		{
			add	{contentChanging += value;}
			remove	{contentChanging -= value;}
		}

		/// <summary>
		/// Invoked first in FireNodeChange, before the view configuration handlers and
		/// ContentChanged.
		/// </summary>
		private ContentChangedEventHandler contentChangedForOperations;
		public event ContentChangedEventHandler ContentChangedForOperations
		{
			add { contentChangedForOperations += value; }
			remove { contentChangedForOperations -= value; }
		}

		/// <summary>
		/// Invoked second in FireNodeChange, after the operations handlers and before
		/// ContentChanged.
		/// </summary>
		private ContentChangedEventHandler contentChangedForViewConfiguration;
		public event ContentChangedEventHandler ContentChangedForViewConfiguration
		{
			add { contentChangedForViewConfiguration += value; }
			remove { contentChangedForViewConfiguration -= value; }
		}

        public Operations Operations
        {
            get { return operations; }
        }

		public DataPool()
		{
			// The pool takes its id first and the operation results group takes the next one.
			// Reset relies on this order when it restarts numbering just above the results group's
			// id.
			InitId(idServer);
            operations = new Operations(this);
		    groupOperationsResults = new DataGroupOperationResults(this);
            groupOperationsResults.InitId(idServer);
            // The group list is still empty at this point, so only the pool's own flag is set;
            // CreateGroup later copies the flag into each new group.
            EnableChangeTracking();
		    TrafficMappings = new List<TrafficDescriptionFileMapping>();
		}

		#region PROPERTIES AND PUBLIC METHODS

        public PropertyList UserPropertyList
        {
            get { return userPropertyList; }
            set	{ userPropertyList = value;}
        }


		/// <summary>
		/// Counts only created groups; the operation results group is not included.
		/// </summary>
		public int GroupCount
		{
			get { return groupIdArray.Count; }
		}

		public int ChannelCount
		{
			get
			{
				int count = 0;
				// Sums channels of created groups only, so channels in the operation results group
				// are not counted.
				foreach (var dataGroup in groupIdArray)
				{
					count += dataGroup.ChannelCount;
				}
				return count;
			}
		}

        /// <summary>
        /// Gets or sets the list with the Trc mapping descriptions.
        /// </summary>
        public List<TrafficDescriptionFileMapping> TrafficMappings { get; set; }

        /// <summary>
        /// Resets completely this data pool (i.e. all data groups, all data objects and all user properties).
        /// </summary>
        public void Reset()
        {
            // Recording is switched off while the reset runs, so nothing called inside it records
            // commands of its own. The earlier state is restored in finally even if a step throws.
            bool recorderActive = ScriptRecorder.RecorderActive;
            ScriptRecorder.RecorderActive = false;
            try
            {
                // Listeners are told before any group is closed.
                FireContentChanging();
                Clear();
                // Collection runs after Clear has closed and detached the groups, so their memory
                // can be reclaimed before the large object cleanup.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                MemoryManagement.DoLargeObjectCleanup();
                // If the pool is suspended, FireNodeChange only marks the change as pending;
                // ForceConfigurationChange then drops every suspension level and flushes it.
                RegisterChangeForNotification(DataNode.Change.CreateForReset());
                FireNodeChange();
                ForceConfigurationChange();
                // The next ids restart just above the operation results group's id, so new groups are numbered as
                // in a fresh pool.
                this.idServer.SetStartId(this.groupOperationsResults.Id + 1);
            }
            finally
            {
                ScriptRecorder.RecorderActive = recorderActive;
            }
            // Runs after the recorder flag is restored, so a Reset command is recorded only when
            // the recorder was active before the call.
            this.RecordCommand("Reset", null);
        }

	    public void MarkFileAsTemporary(string filename)
	    {
            // Delegates to the shared file reference handler; the pool keeps no state of its own
            // for this.
            FileReferenceHandler.Instance.MarkFileAsTemporary(filename);
	    }


		/// <summary>
		/// Creates a virtual data pool based on the the given <paramref name="dataPool"/>. Each data group will be replaced by a new created virtual data group with the same name and user properties. 
		/// <para>Each signal (except for plain text signals and traffic channels) and each numeric vector of a test drive measurement in the interval <paramref name="startRelativeTime"/> to <paramref name="endRelativeTime"/>
		///       in the <paramref name="dataPool"/> will be replaced by an associated indirect indexed variant with the determined <paramref name="virtualStorageRate"/> and <paramref name="processingType"/>.</para>
		/// <para>If <paramref name="startRelativeTime"/> is not defined it will be set to <c>0s</c> relative to each source group. </para>
		/// <para>If <paramref name="endRelativeTime"/> is not defined it will be ignored. Thus it is legal to create a virtual data pool with open end. </para>
		/// <para>If <paramref name="endAbsoluteTime"/> is not defined it will be set to the <seealso cref="DataGroupBase.StopTime"/> of the source data pool group for which the virtual data pool group is created. </para>
		/// </summary>
		/// <param name="dataPool">The data pool to create a virtual data pool from. </param>
		/// <param name="virtualStorageRate">The requested storage rate</param>
		/// <param name="processingType">The desired processing type</param>
		/// <param name="startRelativeTime">Defines the lower bound of the region of data which should be included within the virtual data pool</param>
		/// <param name="endRelativeTime">Defines the upper bound of the region of data which should be included within the virtual data pool</param>
		/// <param name="startAbsoluteTime">See also previous <paramref name="startRelativeTime"/></param>
		/// <param name="endAbsoluteTime">See also previous <paramref name="endRelativeTime"/></param>
		/// <returns>Returns a new created <see cref="DataPool"/> containing virtual data pool groups with virtual indirect indexed variants of the signals and numeric vectors.</returns>
		public static DataPool CreateVirtualDataPool(DataPool dataPool, double virtualStorageRate, ProcessingType processingType,
			double? startRelativeTime, double? endRelativeTime, DateTime? startAbsoluteTime, DateTime? endAbsoluteTime)
		{
			// Kept because startAbsoluteTime is overwritten per group; each pass of the group loop
			// restarts from the caller's value.
			var requestedStartAbsoluteTime = startAbsoluteTime;
			// For an invalid rate the source pool itself is returned, not a copy, so the caller
			// gets back the same instance.
			if (!DataProcessingExtension.IsStorageRateValid(virtualStorageRate))
			{
				return dataPool;
			}

			// Only display settings are copied here; each group is rebuilt inside the suspended
			// block below.
			var virtualDataPool = new DataPool
			{
			    Name = dataPool.Name,
                Reference = dataPool.Reference,
                SharedTimeComponentView = dataPool.SharedTimeComponentView,
				IsTimeDisplayTypeRelative = dataPool.IsTimeDisplayTypeRelative,
				TimeZoneDisplayType = dataPool.TimeZoneDisplayType
			};
			try
			{
				// Suspend configuration change because otherwise graphs could raise an exception, while we are still assembling the object structure
				virtualDataPool.SuspendConfigurationChange();

				// AsEnumerable also yields the operation results group when it holds channels, so
				// those channels are carried over too.
				foreach (DataGroupBase dataGroup in dataPool.AsEnumerable())
				{
					var virtualGroup = virtualDataPool.CreateGroup(dataGroup.Name);
					// The virtual group's Reference is set to the source group's name.
					virtualGroup.Reference = dataGroup.Name;
					virtualGroup.SourceTimeUtcOffset = dataGroup.SourceTimeUtcOffset;
					virtualGroup.StartTime = dataGroup.StartTime;
					virtualGroup.StopTime = dataGroup.StopTime;
					virtualGroup.UserPropertyList = dataGroup.UserPropertyList;
					int portion;
					startAbsoluteTime = requestedStartAbsoluteTime;
				    try
				    {
				        double tmpCount;
				        // A relative start and end pair wins over an absolute pair. A lone start
				        // of either kind runs to the group's StopTime, and no start covers the
				        // whole group. Example: 2 s to 4.5 s at 10 Hz gives 2.5 × 10 + 0.5 = 25.5,
				        // which Math.Round rounds to even, giving 26.
				        if (startRelativeTime != null && endRelativeTime != null)
				        {
				            // Nullable.Value throws InvalidOperationException when the group has
				            // no StartTime; the catch below turns that into a portion of 0.
				            startAbsoluteTime = dataGroup.StartTime.Value.AddTicks((long) (TimeSpan.TicksPerSecond * startRelativeTime.Value));
				            double diff = endRelativeTime.Value - startRelativeTime.Value;
				            tmpCount = Math.Round(diff*virtualStorageRate + 0.5);
				        }
				        else if (startAbsoluteTime != null && endAbsoluteTime != null)
				        {
				            // The caller's absolute start is used unchanged as the virtual start
				            // time.
				            tmpCount = Math.Round((endAbsoluteTime.Value - startAbsoluteTime.Value).TotalSeconds*
				                                         virtualStorageRate + 0.5);
				        }

				        else if (startAbsoluteTime != null || startRelativeTime != null)
				        {
				            // A given absolute start is kept; otherwise the relative start is
				            // added to the group's StartTime.
				            if (startAbsoluteTime == null)
				            {
				                startAbsoluteTime =
				                    ((DateTime) dataGroup.StartTime).AddTicks((long) (TimeSpan.TicksPerSecond * (double) startRelativeTime));
				            }
				            // Casting a null StartTime or StopTime throws
				            // InvalidOperationException, which is handled by the same catch.
				            double diff = ((DateTime) dataGroup.StopTime - (DateTime) startAbsoluteTime).TotalSeconds;
				            tmpCount = Math.Round(diff*virtualStorageRate + 0.5);
				        }
				        else
				        {
				            startAbsoluteTime = ((DateTime) dataGroup.StartTime);
				            double diff = ((DateTime) dataGroup.StopTime - (DateTime) startAbsoluteTime).TotalSeconds;
				            tmpCount = Math.Round(diff*virtualStorageRate + 0.5);
				        }
				        // Guards the int cast. A NaN, infinite, negative (end before start) or too
				        // large count sets portion to 0, so every channel of the group is copied
				        // unchanged.
				        if (double.IsNaN(tmpCount) || double.IsInfinity(tmpCount) || tmpCount < 0 || tmpCount > int.MaxValue)
				        {
				            IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base,
				                "CreateVirtualDataPool", "Calculated count of sample points {0} leads to an overflow.", tmpCount);
				            portion = 0;
				        }
				        else
				        {
				            portion = (int) tmpCount;
				        }
				    }
				    catch (InvalidOperationException e)
				    {
				        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base,
				                "CreateVirtualDataPool",
				                "No enough valid time information for creating vitual data pool: {0}", e.Message);
				        portion = 0;
				    }
				    // Tick length of one virtual sample: 100 Hz gives 10,000,000 / 100 = 100,000
				    // ticks, i.e. 10 ms. The value is a TimeSpan despite its name.
				    var implicitTickIncrementInMs = TimeSpan.FromTicks((long) (TimeSpan.TicksPerSecond/virtualStorageRate));

					NumericVector relativeTimeChannel = null;
					NumericVector absoluteTimeChannel = null;
					double startRelativeTimeOfChannel = double.NaN;
				    // Shared by all objects of the group, so a rate measured for one channel stays
				    // in force for later channels until something overwrites it.
				    double localSourceStorageRate = virtualStorageRate;
					foreach (var dataObject in dataGroup)
					{
                        // Without a usable sample count, channels are added as they are instead of
                        // as virtual variants.
                        if (portion == 0)
                        {
                            virtualGroup.AddChannel(dataObject.Name, dataObject);
                            continue;
                        }
                        // Start, if source channel DataObject is dump / implicit signal (e.g. generated by CSV import)
					    NumericVector vectorTimeChannel = null;
					    var vector = dataObject as IVector;
                        // Only a Signal or BlockSignal whose X vector is in time format is turned
                        // into a virtual signal here; everything else goes on to the NumericVector
                        // check or is added unchanged.
                        if (dataObject is Signal && (dataObject as Signal).X.IsTimeFormat)
                            vectorTimeChannel = (dataObject as Signal).X;
                        else if (dataObject is BlockSignal && (dataObject as BlockSignal).X.IsTimeFormat)
					        vectorTimeChannel = (dataObject as BlockSignal).X;
					    
                        if (vectorTimeChannel != null && vector != null)
					    {
					        int localCount = portion;
					        // For non-implicit time channels localCount stays at portion.
					        if (vectorTimeChannel.IsImplicit)
					        {
					            // local sampling rate
					            localSourceStorageRate =
					                (int) (TimeSpan.TicksPerSecond/vectorTimeChannel.GetValueAsTimeSpan(vectorTimeChannel.ImplicitDeltaValue).Ticks);
					            if (virtualStorageRate < localSourceStorageRate)
					            {
					                // Downsampling caps the count at what the source covers. With
					                // 5000 source samples at 1000 Hz and 100 Hz virtual: 5000 / 10
					                // + 1 = 501, and the smaller of that and portion is used.
					                localCount = Math.Min(portion,
					                                      (int) (vector.Count/(localSourceStorageRate/virtualStorageRate)) + 1);
					            }
					            else if (virtualStorageRate.Equals(localSourceStorageRate))
					            {
					                // Equal rates take the source vector's own sample count.
					                localCount = vector.Count;
					            }
					            // The search starts at the last index of the time channel with
					            // CrossingPrevious; an index in range supplies the time used as
					            // the actual end below.
					            int tmpStartIndex = MonotonIndexFinder.GetBorderingValidValue(vectorTimeChannel,
					                                                                          vectorTimeChannel.Count - 1,
					                                                                          SearchType.CrossingPrevious);
					            if (tmpStartIndex >= 0 && tmpStartIndex < vectorTimeChannel.Count)
					            {
					                // adapt to less valid source channel data for creating full virtual signal with correct local count of samples in virtual signal
					                var expectedEndTime = startAbsoluteTime.Value.AddTicks((localCount - 1) * implicitTickIncrementInMs.Ticks);
					                var actualEndTime = vectorTimeChannel.GetValueAsDateTime(tmpStartIndex);
					                if (actualEndTime < expectedEndTime)
					                {
					                    // Example: start plus 500 steps of 10 ms is an expected
					                    // end at 5.0 s; an actual end at 4.9 s is 1,000,000 ticks
					                    // short, which is 10 steps, so 501 becomes 491.
					                    localCount -=
					                        (int) ((expectedEndTime - actualEndTime).Ticks/
					                               implicitTickIncrementInMs.Ticks);
					                }
					            }
					        }
					        // The start time is the group-level value computed above, not one
					        // taken from this channel.
					        CreateAndAddVirtualSignal(processingType, localCount, startAbsoluteTime.Value,
					            implicitTickIncrementInMs,
					            vectorTimeChannel, virtualGroup, dataObject);
					        continue;
					    }
                        // End, if dataObject is dump / implicit signal
                        else if (dataObject is NumericVector)
						{
							var numericVector = dataObject as NumericVector;

							// NumericVectors are replaced only in test-drive measurements; in
							// other groups they fall through to the unchanged add at the end of
							// the loop.
							if (TestDriveHelper.IsTestDriveMeasurement(dataGroup))
							{
								// The relative time channel is looked up once per group from the
								// first NumericVector and reused for every later vector.
								if (relativeTimeChannel == null)
								{
                                    relativeTimeChannel = TestDriveHelper.GetRelativeTimeChannel(dataGroup, numericVector);
									startRelativeTimeOfChannel = 0;
									// Without a requested relative start the loop is skipped, so
									// the channel start stays 0 and the storage rate keeps its
									// previous value.
									if (startRelativeTime != null)
									{
										for (int i = 0; i < relativeTimeChannel.Count - 1; i++)
										{
											// Pairs where both samples have no value are skipped.
											// The rate comes from the current pair (0.00 s and
											// 0.01 s gives 100 Hz), and the loop stops at the
											// first sample at or after the requested start.
											if (relativeTimeChannel.IsNoValue(i) && relativeTimeChannel.IsNoValue(i + 1)) continue;
											localSourceStorageRate = 1.0 / (relativeTimeChannel[i + 1] - relativeTimeChannel[i]);
											if (relativeTimeChannel[i] >= (double) startRelativeTime)
											{
												startRelativeTimeOfChannel = relativeTimeChannel[i];
												break;
											}
										}
									}
								}
								if (absoluteTimeChannel == null)
								{
                                    absoluteTimeChannel = TestDriveHelper.GetAbsoluteTimeChannel(dataGroup, numericVector);
								}

								var localCount = portion;
                                // Example: 6000 relative samples at 100 Hz downsampled to 10 Hz
                                // gives 6000 / 10 + 1 = 601, and the smaller of that and portion
                                // is used.
                                if (virtualStorageRate < localSourceStorageRate)
								{
                                    localCount = Math.Min(portion, (int) (relativeTimeChannel.Count / 
                                        (localSourceStorageRate / virtualStorageRate)) + 1);
								}
                                else if (virtualStorageRate.Equals(localSourceStorageRate))
								{
									localCount = relativeTimeChannel.Count;
								}
								CreateAndVirtualNumericVector(processingType, localCount, startAbsoluteTime.Value, implicitTickIncrementInMs,
                                    relativeTimeChannel, virtualGroup, startRelativeTimeOfChannel, numericVector, absoluteTimeChannel, dataObject);

								continue;
							}
						}
						// Reached for objects with no time-format X and for NumericVectors outside
						// test-drive groups; the source object itself is added.
						virtualGroup.AddChannel(dataObject.Name, dataObject);
					}
				}
			}
			finally
			{
				// Runs even on an exception, so the suspension level drops again and any pending
				// notifications are sent.
				virtualDataPool.ResumeConfigurationChange();
			}
			return virtualDataPool;
		}


		/// <summary>
		/// Index variant, reached only through the public dispatcher. startIndex and endIndex are
		/// sample positions in each channel, with endIndex inclusive and null meaning up to the
		/// last sample.
		/// </summary>
		private static DataPool CreateVirtualDataPool(DataPool dataPool, double virtualStorageRate, ProcessingType processingType,  int startIndex, int? endIndex)
		{
			if (!DataProcessingExtension.IsStorageRateValid(virtualStorageRate))
			{
				return dataPool;
			}
		
			var virtualDataPool = new DataPool
			{
			    Name = dataPool.Name,
                Reference = dataPool.Reference,
                SharedTimeComponentView = dataPool.SharedTimeComponentView,
                IsTimeDisplayTypeRelative = dataPool.IsTimeDisplayTypeRelative,
				TimeZoneDisplayType = dataPool.TimeZoneDisplayType
			};
			try
			{
				// Suspend configuration change because otherwise graphs could raise an exception, while we are still assembling the object structure
				virtualDataPool.SuspendConfigurationChange();

				foreach (DataGroupBase dataGroup in dataPool.AsEnumerable())
				{
					var virtualGroup = virtualDataPool.CreateGroup(dataGroup.Name);
					virtualGroup.Reference = dataGroup.Name;
					virtualGroup.SourceTimeUtcOffset = dataGroup.SourceTimeUtcOffset;
					virtualGroup.StartTime = dataGroup.StartTime;
					virtualGroup.StopTime = dataGroup.StopTime;
					virtualGroup.UserPropertyList = dataGroup.UserPropertyList;

					// With endIndex below startIndex the group is still created with its times and
					// properties but receives no channels.
					if (endIndex != null && ((int) endIndex < startIndex)) continue;

					var implicitTickIncrement = TimeSpan.FromTicks((long)(TimeSpan.TicksPerSecond / virtualStorageRate)); 

					NumericVector relativeTimeChannel = null;
					NumericVector absoluteTimeChannel = null;
					// Set per group by each qualifying channel, so later channels see the value
					// left by earlier ones.
					DateTime? startAbsoluteTime = null;
					double startRelativeTime = double.NaN;
				    double localSourceStorageRate = virtualStorageRate;
					foreach (var dataObject in dataGroup)
					{
						// Start, if source channel DataObject is dump / implicit signal (e.g. generated by CSV import)
                        NumericVector vectorTimeChannel = null;
					    var vector = dataObject as IVector;
                        if (dataObject is Signal && ((Signal)dataObject).X.IsTimeFormat)
                            vectorTimeChannel = ((Signal)dataObject).X;
                        else if (dataObject is BlockSignal && ((BlockSignal)dataObject).X.IsTimeFormat)
                            vectorTimeChannel = ((BlockSignal)dataObject).X;

                        if (vectorTimeChannel != null && vector != null)
                        {
							// A signal whose time channel is not longer than startIndex gets no
							// add at all, not even the unchanged source object.
							if (startIndex < vectorTimeChannel.Count)
							{
								// Inclusive range clipped to the last sample. Example: startIndex
								// 10, endIndex 99, 50 samples gives min(99, 49) − 10 + 1 = 40;
								// with no endIndex, 50 − 10 = 40.
								var localCount = endIndex != null ? Math.Min((int)endIndex, vectorTimeChannel.Count - 1) - startIndex + 1 : vectorTimeChannel.Count - startIndex;
								if (localCount >= 1)
								{
									// The virtual signal starts at the source time of sample
									// startIndex.
									startAbsoluteTime = vectorTimeChannel.GetValueAsDateTime(startIndex);
									if (vectorTimeChannel.IsImplicit)
									{
										// local sampling rate
										localSourceStorageRate =
											(int)
											(TimeSpan.TicksPerSecond /
											 vectorTimeChannel.GetValueAsTimeSpan(vectorTimeChannel.ImplicitDeltaValue).Ticks);
										// Rescales the span to the virtual rate: 40 samples at
										// 1000 Hz taken to 100 Hz gives 39 × 0.1 + 1 = 4.9, which
										// the int cast truncates to 4.
										var tmpLocalCount = (localCount - 1) * (virtualStorageRate / localSourceStorageRate) + 1.0;
										if (virtualStorageRate.Equals(localSourceStorageRate) == false)
										{
											if (double.IsNaN(tmpLocalCount) || double.IsInfinity(tmpLocalCount) || tmpLocalCount < 0 ||
											    tmpLocalCount > int.MaxValue)
											{
												IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base,
												               "CreateVirtualDataPool",
												               "Calculated count of sample points {0} leads to an overflow.", tmpLocalCount);
												// A count that cannot be represented drops the
												// channel; it is not added to the virtual group.
												continue;
											}
											localCount = (int) tmpLocalCount;
										}
									}
									CreateAndAddVirtualSignal(processingType, localCount, (DateTime) startAbsoluteTime, implicitTickIncrement,
										vectorTimeChannel, virtualGroup, dataObject);
								}
							}
							continue;
						}
						// End, if dataObject is dump / implicit signal

                        if (dataObject is NumericVector)
					    {
					        var numericVector = dataObject as NumericVector;

					        if (TestDriveHelper.IsTestDriveMeasurement(dataGroup))
					        {
					            if (relativeTimeChannel == null)
					            {
					                relativeTimeChannel = TestDriveHelper.GetRelativeTimeChannel(dataGroup, numericVector);
					                // If no absolute time channel is found below, the current time
					                // remains the start.
					                startAbsoluteTime = DateTime.Now;
					                startRelativeTime = 0;
					                // Picks the relative time at the first index at or above
					                // startIndex whose pair is not entirely without value; the
					                // rate comes from that pair.
					                for (int i = 0; i < relativeTimeChannel.Count - 1; i++)
					                {
					                    if (relativeTimeChannel.IsNoValue(i) && relativeTimeChannel.IsNoValue(i + 1)) continue;
					                    localSourceStorageRate = 1.0/(relativeTimeChannel[i + 1] - relativeTimeChannel[i]);
					                    if (i >= startIndex)
					                    {
					                        startRelativeTime = relativeTimeChannel[i];
					                        break;
					                    }
					                }
					            }
					            if (absoluteTimeChannel == null)
					            {
					                absoluteTimeChannel = TestDriveHelper.GetAbsoluteTimeChannel(dataGroup, numericVector);
					            }
					            if (absoluteTimeChannel != null)
					            {
					                // Example: first valid absolute time 12:00:00 and first valid
					                // relative value 1.5 give a start of 12:00:01.5.
					                for (int i = 0; i < absoluteTimeChannel.Count; i++)
					                {
					                    if (absoluteTimeChannel.IsNoValue(i)) continue;
					                    startAbsoluteTime = absoluteTimeChannel.GetValueAsDisplayDateTime(i);
					                    break;
					                }
					                // add start offset from relative channel
					                for (int i = 0; i < relativeTimeChannel.Count; i++)
					                {
					                    if (relativeTimeChannel.IsNoValue(i)) continue;
					                    startAbsoluteTime = ((DateTime) startAbsoluteTime).AddTicks((long) ((TimeSpan.TicksPerSecond)*relativeTimeChannel[i]));
					                    break;
					                }
					            }

					            // Same inclusive, clipped count as for signals, taken from the
					            // vector's own length.
					            var localCount = endIndex != null
					                                 ? Math.Min((int) endIndex, numericVector.Count - 1) - startIndex + 1
					                                 : numericVector.Count - startIndex;
                                // The count is rescaled only when the rates differ; equal rates
                                // keep the index count.
                                if (virtualStorageRate.Equals(localSourceStorageRate) == false)
					            {
    					            double tmpLocalCount = (localCount - 1)*(virtualStorageRate/localSourceStorageRate) + 1.0;
					                if (double.IsNaN(tmpLocalCount) || double.IsInfinity(tmpLocalCount) || tmpLocalCount < 0 ||
					                    tmpLocalCount > int.MaxValue)
					                {
					                    IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base,
					                                   "CreateVirtualDataPool",
					                                   "Calculated count of sample points {0} leads to an overflow.", tmpLocalCount);
					                    // As for signals, a count that cannot be represented
					                    // leaves this vector out of the virtual group.
					                    continue;
					                }
					                localCount = (int) tmpLocalCount;
					            }
					            CreateAndVirtualNumericVector(processingType, localCount, (DateTime) startAbsoluteTime,
					                                          implicitTickIncrement, relativeTimeChannel, virtualGroup,
					                                          startRelativeTime, numericVector, absoluteTimeChannel, dataObject);

					            continue;
					        }
					    }
					    // Objects that are not time-based signals, and NumericVectors outside
					    // test-drive groups, are added unchanged.
					    virtualGroup.AddChannel(dataObject.Name, dataObject);
					}
				}
			}
			finally
			{
				// Brings the suspension level back even if building fails, and sends any changes
				// left pending.
				virtualDataPool.ResumeConfigurationChange();
			}
			return virtualDataPool;
		}

		/// <summary>
		/// Builds an implicit time vector of localCount samples, starting at startAbsoluteTime and
		/// stepping by implicitIncrement, and gives it the relative time channel's name, comment
		/// and unit. The source vector is then wrapped as an indirect-indexed vector over both
		/// source time channels and added under the source object's name.
		/// </summary>
		private static void CreateAndVirtualNumericVector(ProcessingType processingType, int localCount,
									DateTime startAbsoluteTime, TimeSpan implicitIncrement, NumericVector relativeTimeChannel, 
									DataGroup virtualGroup, double startRelativeTime, NumericVector numericVector, 
									NumericVector absoluteTimeChannel, DataObject dataObject)
		{
			// create virtual time channel
			var virtualVector = new NumericVector(localCount, startAbsoluteTime, implicitIncrement)
			{
			    Name = relativeTimeChannel.Name,
			    Comment = relativeTimeChannel.Comment,
			    Unit = relativeTimeChannel.Unit,
			    DataGroup = virtualGroup,
			    SourceTimeUtcOffset = virtualGroup.SourceTimeUtcOffset
			};
            // Moves the zero point back by startRelativeTime seconds; for 2.0 it lies 2 s earlier.
            // UpdateFormatString runs after this change.
            virtualVector.RelativeTimeZeroPoint = virtualVector.RelativeTimeZeroPoint.AddSeconds(-1 * startRelativeTime);
            virtualVector.UpdateFormatString();

			// create virtual vector
			var tmpIndirect = IndirectIndexedNumericVector.CreateIndirectIndexedNumericVector(virtualVector, numericVector,
                relativeTimeChannel, absoluteTimeChannel, true, processingType);
			virtualGroup.AddChannel(dataObject.Name, tmpIndirect);
		}

		/// <summary>
		/// Only ever given a Signal or BlockSignal whose X is a time vector. The virtual X keeps
		/// the source X's relative zero point and name.
		/// </summary>
		private static void CreateAndAddVirtualSignal(ProcessingType processingType, int localCount,
									DateTime startAbsoluteTime, TimeSpan implicitIncrement, NumericVector xVector, 
									DataGroup virtualGroup, DataObject dataObject)
		{
			var virtualXVector = new NumericVector(localCount, startAbsoluteTime, implicitIncrement)
			{
                Name = xVector.Name,
			    DataGroup = virtualGroup,
                SourceTimeUtcOffset = virtualGroup.SourceTimeUtcOffset,
                RelativeTimeZeroPoint = xVector.RelativeTimeZeroPoint
			};
		    virtualXVector.UpdateFormatString();
		    if (dataObject is Signal)
			{
				virtualGroup.AddChannel(dataObject.Name, IndirectIndexedSignal.CreateIndirectIndexedSignal(virtualXVector, dataObject as Signal, true, processingType));
			}
			else if (dataObject is BlockSignal)
			{
				var blockSignal = dataObject as BlockSignal;

				// Text and traffic block signals are added as the source object, with no virtual
				// variant.
				if (blockSignal.DataFormatType.IsText() || blockSignal.DataFormatType.IsTraffic())
				{
					virtualGroup.AddChannel(dataObject.Name, dataObject);
				}
				else
				{
					IndirectIndexedBlockSignal tmpBlockSignal;
					if (blockSignal.DataFormatType == DataType.MOTION)
					{
                        // The two-argument constructor is used when the virtual step is shorter
                        // than the source step (for example 1 ms against 10 ms); otherwise the
                        // three-argument form with true is used. Motion and other block signals
                        // follow the same rule.
                        tmpBlockSignal = virtualXVector.ImplicitDeltaValue < xVector.ImplicitDeltaValue
							? new IndirectIndexedMotionSignal(virtualXVector, blockSignal)
							: new IndirectIndexedMotionSignal(virtualXVector, blockSignal, true);
					}
					else
					{
                        tmpBlockSignal = virtualXVector.ImplicitDeltaValue < xVector.ImplicitDeltaValue
							? new IndirectIndexedBlockSignal(virtualXVector, blockSignal)
							: new IndirectIndexedBlockSignal(virtualXVector, blockSignal, true);
					}
					virtualGroup.AddChannel(dataObject.Name, tmpBlockSignal);
				}
			}
		}


		/// <summary>
		/// Dispatches to the time or index variant. A start time of either kind takes precedence,
		/// and index arguments are then ignored.
		/// </summary>
		public static DataPool CreateVirtualDataPool(DataPool dataPool, double virtualStorageRate, ProcessingType processingType,
			double? startRelativeTime, double? endRelativeTime, DateTime? startAbsoluteTime, DateTime? endAbsoluteTime,
			int? startIndex, int? endIndex)
		{
			// With no start of any kind the whole range from 0 s relative with an open end is
			// used; any end values given are dropped.
			if (startRelativeTime == null && startAbsoluteTime == null && startIndex == null)
			{
				startRelativeTime = 0;
				endRelativeTime = null;
				endAbsoluteTime = null;
			}
			if (startRelativeTime != null || startAbsoluteTime != null)
			{
				return CreateVirtualDataPool(dataPool, virtualStorageRate, processingType, startRelativeTime, endRelativeTime, startAbsoluteTime, endAbsoluteTime);
			}
			// startIndex is never null here: had it been null along with both start times,
			// startRelativeTime would have been set above and the time variant returned.
			return CreateVirtualDataPool(dataPool, virtualStorageRate, processingType, (int) startIndex, endIndex);
		}

		/// <summary>
		/// Creates a DataGroup as stable DataNode.
		/// </summary>
		/// <param name="groupName">name of group</param>
		/// <returns>new DataGroup</returns>
		public DataGroup CreateGroup(string groupName)
		{
			// Listeners are told before the group exists. Unlike DeleteGroup, no FireNodeChange
			// follows, so the caller triggers the change notification.
			FireContentChanging();
            // New groups copy the pool's current change-tracking flag.
            var newGroup = new DataGroup{IsChangeTrackingEnabled = IsChangeTrackingEnabled};
			newGroup.Parent = this;
			newGroup.Name = groupName;
			// Takes the next id from the shared server, after the pool and results group ids.
			newGroup.InitId(idServer);
			groupIdArray.Add(newGroup);
			return newGroup;
		}

		/// <summary>
		/// Creates a DataGroup as stable DataNode.
		/// </summary>
		/// <param name="groupName">name of group</param>
		/// <returns>new TimeDataGroup</returns>
		public DataGroupTime CreateGroupTime(string groupName)
		{
			FireContentChanging();
            // Same steps as CreateGroup, but creates a DataGroupTime.
            var newGroup = new DataGroupTime{IsChangeTrackingEnabled = IsChangeTrackingEnabled};
			newGroup.Parent = this;
			newGroup.Name = groupName;
			newGroup.InitId(idServer);
			groupIdArray.Add(newGroup);
			return newGroup;
		}

		/// <summary>
		/// Removes a DataGroup from groupLIst and releases DataGroup.
		/// </summary>
		/// <param name="dataGroup">Group which will be removed</param>
		public void DeleteGroup(DataGroup dataGroup)
		{
			// The group is removed, detached and closed before listeners hear of the change, so
			// handlers no longer find it in the pool.
			FireContentChanging();
			groupIdArray.Remove(dataGroup);
			dataGroup.Parent = null;
            dataGroup.Close();
			FireNodeChange();
		}

		/// <summary>
		/// Returns a DataGroup from groupList.
		/// </summary>
		/// <param name="groupIndex">Index of group</param>
		/// <returns>a DataGroup</returns>
		public DataGroup GetGroup(int groupIndex)
		{
			// Positions follow creation order; the operation results group cannot be reached by
			// index.
			return groupIdArray.ElementAt(groupIndex);
		}

		/// <summary>
		/// Returns all groups of DataPool as IEnumerator.
		/// </summary>
		/// <returns>IEnumerator of list</returns>
		public IEnumerator<DataGroup> GetEnumerator()
		{
			// Enumerates a ToList copy, so groups can be created or deleted while a caller is
			// still iterating.
			return groupIdArray.ToList().GetEnumerator();
		}

	    /// <summary>
	    /// Returns all groups of DataPool as List.
	    /// </summary>
	    /// <returns>List of DataGroupBase</returns>
	    public List<DataGroupBase> GetGroupList()
	    {
	        // Returns a new list each call; changing it does not change the pool.
	        return groupIdArray.ToList<DataGroupBase>();
	    }

	    /// <summary>
	    /// Returns all groups of DataPool, the operation results group included while it holds channels.
	    /// </summary>
	    public IEnumerable<DataGroupBase> AsEnumerable()
	    {
	        // Returning this as IEnumerable<DataGroupBase> makes foreach use the explicit
	        // enumerator below, which also yields the results group.
	        return this;
	    }


		IEnumerator<DataGroupBase> IEnumerable<DataGroupBase>.GetEnumerator()
		{
            foreach (DataGroup dataGroup in groupIdArray)
			{
				yield return dataGroup;
			}

			// The results group comes last, and only while it holds at least one channel.
			if (OperationResultsGroup != null && OperationResultsGroup.ChannelCount > 0)
			{
				yield return OperationResultsGroup;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			// The non-generic enumerator runs over the live list and leaves out the results group.
			return groupIdArray.GetEnumerator();
		}

		public bool SharedTimeComponentView
		{
			get { return sharedTimeComponentView; }
			set
			{
				// Setting the same value again fires no notification.
				if (sharedTimeComponentView == value) return;

				sharedTimeComponentView = value;
				FireNodeChange();
			}
		}

		public bool IsTimeDisplayTypeRelative
		{
			get { return isTimeDisplayTypeRelative; }
			set
			{
				if (isTimeDisplayTypeRelative == value) return;

				isTimeDisplayTypeRelative = value;

				// Refreshes the format string of each time vector: a NumericVector itself and the
				// X of a Signal or BlockSignal. Enumerating this yields only created groups, so
				// the results group is not refreshed.
				foreach (var dataGroup in this)
				{
					foreach (var dataObject in dataGroup)
					{
						if (dataObject is NumericVector)
						{
							(dataObject as NumericVector).UpdateFormatString();
						}
						else if (dataObject is Signal)
						{
							(dataObject as Signal).X.UpdateFormatString();
						}
						else if(dataObject is BlockSignal)
						{
							(dataObject as BlockSignal).X.UpdateFormatString();
						}
					}
				}
				FireNodeChange();
			}
		}

		public TimeZoneDisplayType TimeZoneDisplayType
		{
			get { return timeZoneDisplayType; }
			set
			{
				// As with the other display settings, only a real change fires FireNodeChange.
				if (timeZoneDisplayType == value) return;

				timeZoneDisplayType = value;
				FireNodeChange();
			}
		}


	    /// <summary>
	    /// Gets a (numeric) DataObject (i.e. NumericVector, or NumericVector from MotionBlockChannel or MotionChannel).
	    /// </summary>
        /// <param name="searchIndex">index of required DataObject (only numeric DataObjects would be counted for this index</param>
	    /// <returns>A DataObject - or null, if no DataObject could be found</returns>
		public DataObject GetNumericDataObject(int searchIndex)
		{
			// The index counts every DataObject across groups in order, not only numeric ones.
			// Example: groups [Signal, text object] and [NumericVector] with searchIndex 2 return
			// the NumericVector, while searchIndex 1 lands on the text object, matches no case and
			// ends in null.
			var currentIndex = -1;

			if (GroupCount <= 0)
			{
				return null;
			}
			foreach (var dataGroup in groupIdArray)
			{
				if (dataGroup.ChannelCount < 0)
				{
					continue;
				}
				var dataObjectEnumerator = dataGroup.GetEnumerator();
				while (dataObjectEnumerator.MoveNext())
				{
					if (!(dataObjectEnumerator.Current is DataObject))
					{
						continue;
					}
					currentIndex++;
					var currentDataObject = dataObjectEnumerator.Current;
					NumericVector numericVectorFound = null;
					if (currentDataObject is NumericVector)
					{
						numericVectorFound = currentDataObject as NumericVector;
						if (searchIndex != currentIndex)
						{
							continue;
						}
					}
					if (currentDataObject is Signal)
					{
						numericVectorFound = (currentDataObject as Signal).Y;
						if (searchIndex != currentIndex)
						{
							continue;
						}
					}
					// A shared time component object matches at the search index only if it holds
					// at least one vector.
					if (currentDataObject is SharedTimeComponentObject)
					{
						var sharedTime = currentDataObject as SharedTimeComponentObject;
						foreach (var vector in sharedTime.Vectors)
						{
							if (searchIndex == currentIndex)
							{
								numericVectorFound = (NumericVector) vector;
								break;
							}
						}
					}
					if (numericVectorFound != null)
					{
						// Returns the containing object (for example the Signal), not the
						// NumericVector found inside it.
						return currentDataObject;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Collects each NumericVector, each Signal's Y and every vector of shared time component
		/// objects, group by group in creation order.
		/// </summary>
		public List<NumericVector> GetNumericVectors()
		{
			var numericVectors = new List<NumericVector>();
			if (GroupCount <= 0)
			{
				return numericVectors;
			}
			foreach (var dataGroup in groupIdArray)
			{
				if (dataGroup.ChannelCount < 0)
				{
					continue;
				}
				var dataObjectEnumerator = dataGroup.GetEnumerator();
				while (dataObjectEnumerator.MoveNext())
				{
					if (!(dataObjectEnumerator.Current is DataObject))
					{
						continue;
					}
					var currentDataObject = dataObjectEnumerator.Current;
					if (currentDataObject is NumericVector)
					{
						numericVectors.Add(currentDataObject as NumericVector);
					}
					if (currentDataObject is Signal)
					{
						numericVectors.Add((currentDataObject as Signal).Y);
					}
					if (currentDataObject is SharedTimeComponentObject)
					{
						var sharedTime = currentDataObject as SharedTimeComponentObject;
						numericVectors.AddRange(sharedTime.Vectors.Select(vector => vector as NumericVector));
					}
				}
			}
			return numericVectors;
		}

		public SourceInfo GetDefaultSourceFile()
		{
			// The default source is that of the first created group; an empty pool returns null.
			if (GroupCount > 0)
				return GetGroup(0).SourceInfo;

			return null;
		}

		/// <summary>
		/// Clears this DataPool removing all DataGroups.
		/// </summary>
		private void Clear()
		{
            // The formula workspace is emptied first, then each group is closed and detached. The
            // operation results group is not part of this list and is left untouched.
            this.DataFormulaWorkspace.Clear();
			foreach (var dataGroup in groupIdArray)
			{
                dataGroup.Close();
				dataGroup.Parent = null;
			}
			groupIdArray.Clear();
			UserPropertyList.Clear();
		}

		#region IDisposable Member

		public void Dispose()
		{
			// SuppressFinalize follows the standard dispose pattern after Dispose(true) has
			// cleared the pool.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Groups are cleared only on an explicit Dispose call.
			if (disposing)
			{
				Clear();
			}
		}

		#endregion

		#endregion

		#region Changed EventHandling

        /// <summary>
        /// Fires that the content of a DataPool is about to change.
        /// </summary>
		public void FireContentChanging()
		{
            // Suppressed while FireNodeChange dispatches, so a handler that changes the pool does
            // not raise ContentChanging again.
            if (contentChanging != null && blockReentryNodeChange == false)
            {
                contentChanging(this, new EventArgs());
            }
        }

        /// <summary>
        /// Fires that the content of a DataPool changed.
        /// </summary>
        /// <seealso cref="DataNode.FireNodeChange"/>
        public override void FireNodeChange()
        {
            // While suspended, the change is remembered and sent later by
            // ResumeConfigurationChange.
            if (IsConfigurationChangeSuspended())
            {
                isContentChangedPending = true;
                return;
            }

            // Runs on every unsuspended call, even when no handler is subscribed.
            DataFormulaWorkspace.Init(this);

            if (ContentChanged != null && blockReentryNodeChange == false)
            {
                // Set before the handlers run, so a FireNodeChange or FireContentChanging started
                // from inside a handler returns silently. It is cleared in finally.
                blockReentryNodeChange = true;
                try
                {
                    if (contentChangedForOperations != null)
                    {
                        contentChangedForOperations(this, new EventArgs());
                    }
                    if (contentChangedForViewConfiguration != null)
                    {
                        contentChangedForViewConfiguration(this, new EventArgs());
                    }
                    ContentChanged(this, new EventArgs());
                }
                finally
                {
                    blockReentryNodeChange = false;
                }
            }
        }

        public DataFormulaWorkspace DataFormulaWorkspace
        {
            get { return dataFormulaWorkspace; }
        }

        #endregion

        #region IConfigurationChange methods for multiple ADD/REMOVE/CHANGE

		/// <summary>
		/// Some container objects will extend interface IConfigurationChange for collecting additional data out of the hierarchie.
		/// Because of this additional data collection an update of the required variables will be restricted during new configuration.
		/// </summary>
		protected int suspendedStackCounter;

        /// <summary>
        /// Ignore (nested) event handles while working for a notification.
        /// </summary>
        protected bool blockReentry;
        /// <summary>
        /// True only while FireNodeChange is invoking its three handler lists.
        /// </summary>
        private bool blockReentryNodeChange;

        /// <summary>
        /// Set when FireNodeChange is called during suspension; cleared after
        /// ResumeConfigurationChange has flushed.
        /// </summary>
        private bool isContentChangedPending;

        /// <summary>
        /// Defines if an update of the required variables might be restricted during new configuration.
        /// </summary>
        /// <returns><c>true</c> - only last INotifyChange of a delivery chain performs an update due to a changed node.
        ///          <c>false</c> - default case where every INotifyChange of a delivery chain performs an update due to a changed node</returns>
        public override bool IsConfigurationChangeSuspended()
        {
            // Any positive nesting level counts as suspended.
            return suspendedStackCounter > 0;
        }

        /// <summary>
        /// Set the internal stack counter to the number of the next expected configuration changes. 
        /// </summary>
        public override void SuspendConfigurationChange()
        {
            // Each call adds one level, and each ResumeConfigurationChange removes one. Two
            // suspends followed by one resume still leave the pool suspended.
            suspendedStackCounter++;
        }

        /// <summary>
        /// Force additional configuration change after evaluate a pending call to FireNodeChange(). All expected notifications will be sent again.
        /// </summary>
        public virtual void ForceConfigurationChange()
        {
            // Drops every nesting level at once. From 3, the counter goes to 0, Resume takes it to
            // −1, resets it to 0 and flushes pending changes.
            suspendedStackCounter = 0;
            ResumeConfigurationChange();
        }

        /// <summary>
        /// Decrease the internal stack counter with each configuration change. If the internal value is zero confiugration is usual.
        /// </summary>
        public override void ResumeConfigurationChange()
        {
            // Only the call that brings the level down to zero or below flushes; the counter is
            // then clamped to 0.
            suspendedStackCounter--;
            if (suspendedStackCounter > 0)
                return;

            suspendedStackCounter = 0;

            // A resume started by a handler during the flush does not flush a second time.
            if (!blockReentry)
            {
                blockReentry = true;
                try
                {
                    // Pending changes of the pool and its groups go out first; a deferred
                    // pool-level FireNodeChange follows.
                    NotifyPendingChangesRecursively();

                    // If new node changes are pending internally an additional FireNodeChange() is necessary
                    if (isContentChangedPending)
                    {
                        this.FireNodeChange();
                    }
                    // Cleared even when nothing was pending, so a later resume starts clean.
                    isContentChangedPending = false;
                }
                finally
                {
                    blockReentry = false;
                }
            }
        }
        #endregion

        internal override void NotifyPendingChangesRecursively()
        {
            base.NotifyPendingChangesRecursively();

            // Goes through AsEnumerable, so the results group is included while it holds channels.
            foreach (DataGroupBase dataGroup in AsEnumerable())
            {
                if (dataGroup != null)
                {
                    dataGroup.NotifyPendingChangesRecursively();
                }
            }
        }

        protected internal override ModifiedEntityType ModifiedEntitiesTypes
        {
            get
            {
                ModifiedEntityType modifiedEntityType = base.ModifiedEntitiesTypes;
                // Combines the pool's own flags with each created group's flags by bitwise OR; the
                // results group is not included.
                return groupIdArray.Aggregate(modifiedEntityType, (current, pair) => current | pair.ModifiedEntitiesTypes);
            }
        }

        internal override bool IsChangeTrackingEnabled
        {
             set
            {
                // Pushes the flag to existing groups; groups created later copy it in CreateGroup.
                base.IsChangeTrackingEnabled = value;
                foreach (var dataGroup in groupIdArray)
                {
                    dataGroup.IsChangeTrackingEnabled = value;
                }
            }
        }

        public override void MarkAsUnmodified()
        {
            // Clears the modified state of the pool and of each created group.
            base.MarkAsUnmodified();
            foreach (var dataGroup in groupIdArray)
            {
                dataGroup.MarkAsUnmodified();
            }
        }

		#region Calculation of Funktions with dynamic data exchange

		public void EnableChangeTracking()
		{
			IsChangeTrackingEnabled = true;
		}

        public void DisableChangeTracking()
        {
            IsChangeTrackingEnabled = false;
        }

		/// <summary>
		/// Created in the constructor with this pool as its argument.
		/// </summary>
		private readonly Operations operations;
        private readonly DataGroupOperationResults groupOperationsResults;
        public DataGroupOperationResults OperationResultsGroup { get { return groupOperationsResults; } }

		#endregion

		#region support for IMacroRecording interface

		public System.Collections.Generic.Dictionary<string, string> KnownProperties
		{
			// The pool reports no known properties.
			get { return null; }
		}

		public void RecordCommand(string command, object[] parameter)
		{
			// Nothing is built while the recorder is inactive.
			if (ScriptRecorder.RecorderActive == false)
				return;

			string pathPrefix = HierarchieToScriptCode();
			switch (ScriptRecorder.Language)
			{
				case ScriptLanguage.VBScript:
					{
						string resultScriptCode = CommandToVBScriptCode(command, parameter, pathPrefix);
						// Commands the switch does not know produce an empty string, so nothing is
						// added.
						if (resultScriptCode.Length < 1) return;
						ScriptRecorder.AddScriptCode(resultScriptCode);
						break;
					}
				// Any language other than VBScript records nothing.
				default: return;
			}
		}

		public string HierarchieToScriptCode()
		{
			string pathPrefix = string.Empty;
			switch (ScriptRecorder.Language)
			{
				case ScriptLanguage.VBScript:
					// Prefix that every recorded pool command starts with; other languages get an
					// empty prefix.
					pathPrefix = "AnalysisWorkspace.DataPool";
					break;
			}
			return pathPrefix;
		}

		public string RecordSetParameter(string key, object obj)
		{
			// Property setting is not recorded for the pool; SupportsSetPropertyValue below is
			// false to match.
			return string.Empty;
		}

		public bool SupportsSetPropertyValue { get { return false; }}

		private static string EscapeScriptString(string value)
		{
			// Doubling quotes is how VBScript escapes them inside a string literal: a"b becomes
			// a""b.
			return value == null ? null : value.Replace("\"", "\"\"");
		}

		private string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			var autoScriptingCommand = string.Empty;
			switch (command)
			{
				case "Reset":
					// Produces: Call AnalysisWorkspace.DataPool.Reset()
					autoScriptingCommand = "Call " + hier + ".Reset()";
					break;

				case "ImportData":
					// parameter[0] must be the file name as a string.
					autoScriptingCommand = "Call " + hier + ".ImportData(\"" + EscapeScriptString((string)parameter[0]) + "\")";
					break;

				case "ExportData":
					autoScriptingCommand = "Call " + hier + ".ExportData(\"" + EscapeScriptString((string)parameter[0]) + "\", \"" + EscapeScriptString((string)parameter[1]) + "\")";
					break;
                case CONVERT_TRAFFIC_TO_SIGNAL_COMMAND:
			        // The TrafficType is written as its integer value, and the endianness value is
			        // written through ToString, so a bool appears as True or False.
			        var tmpSignal = parameter[0] as BlockSignal;
			        var signalHier = tmpSignal.HierarchieToScriptCode();
			        var label1 = EscapeScriptString(parameter[1].ToString());
			        var trafficType = ((int) ((TrafficType) parameter[2])).ToString();
                    var isBigEndian = parameter[3].ToString();
			        autoScriptingCommand = "Call " + hier + ".ConvertTrafficChannel(" + signalHier + ", \"" + label1 + "\", " + trafficType + ", " + isBigEndian + ")";
                    break;
                case CONVERT_TRAFFIC_TO_SELECTED_SIGNALS_COMMAND:
			        var tmpSignal2 = parameter[0] as BlockSignal;
			        var signalHier2 = tmpSignal2.HierarchieToScriptCode();
			        var label2 = EscapeScriptString(parameter[1].ToString());
			        var trafficType2 = ((int) ((TrafficType) parameter[2])).ToString();
                    var isBigEndian2 = parameter[3].ToString();
			        var selection = (ActiveImporterSignalMap) parameter[4];
			        var signals = string.Empty;
			        var counter = 0;
			        // Each key and its values are joined with semicolons into one array element.
			        // Example: key A with values x and y becomes signals(0) = "A;x;y".
			        foreach (var key in selection.Keys)
			        {
			            var line = key;
                        foreach (var value in selection[key])
			            {
                            line += ";" + value;
                        }
			            signals += "signals(" + counter + ") = \"" + EscapeScriptString(line) + "\"\r\n";
			            counter++;
			        }
			        // The redim with upper bound counter − 1 is put in front of the element
			        // assignments so the array is declared before it is filled.
			        signals = "redim signals(" + (counter-1) + ")\r\n" + signals;
					autoScriptingCommand = signals + "Call " + hier + ".ConvertTrafficChannelSignals(" + signalHier2 + ", \"" + label2 + "\", " + trafficType2 + ", " + isBigEndian2 + ", VbScriptArrayToStringArray(signals))";
                    break;
			}
			return autoScriptingCommand;
		}

		#endregion
	}
}
