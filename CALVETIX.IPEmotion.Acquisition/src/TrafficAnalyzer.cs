/*
 * Collects CAN, J1939 and FlexRay bus traffic through a scope it adds to the given workspace, and
 * keeps two views of it: a rolling list of single frames and one aggregate per frame key. The
 * constructor creates the scope and subscribes to its DataPresent event. AddChannel then binds the
 * scope channel that scope_DataPresent reads from. On each DataPresent pass, the new frames are
 * grouped by key into identifier aggregates and get signals from the description file imports, and
 * the frame list is trimmed to BufferSize. When the workspace is an AcquisitionWorkspace, all
 * collected data is cleared before each acquisition start. Reset detaches the analyzer from the
 * workspace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base;

namespace CALVETIX.IPEmotion.Acquisition
{
    public class TrafficAnalyzer : IpeMotionNode, ITrafficAnalyzer
    {
        #region Constructor
        public TrafficAnalyzer(IScopeWorkspace acquisitionWorkspace)
        {
            scopeWorkspace = acquisitionWorkspace;
            ITrigger trigger;
            scope = acquisitionWorkspace.AddScope(out trigger);
            // The scope delivers data in 100 ms time-base steps.
            scope.TimeBase = new TimeSpan(0, 0, 0, 0, 100);
            scope.BlockFactor = 0;
            trafficDataList = new List<ICanData>();
            identifierDataMap = new Dictionary<ulong, ICanData>();
            identifierDataList = new List<ICanData>();
            // Every DataPresent raised by the scope runs scope_DataPresent, which is the only
            // place that fills the collections.
            scope.DataPresent += new EventHandler(scope_DataPresent);
            // Only an AcquisitionWorkspace offers the pre-start hook. With any other
            // IScopeWorkspace, data is cleared only by explicit calls.
            if (acquisitionWorkspace is AcquisitionWorkspace)
            {
                (acquisitionWorkspace as AcquisitionWorkspace).OnPreStartAcquisition += new AcquisitionWorkspace.OperationPreStartAcquisition(TrafficAnalyzer_OnPostStartAcquisition);
            }
        }

        /// <summary>
        /// A new delegate instance can be used to unsubscribe because delegate equality compares
        /// target and method. This method does not detach scope_DataPresent from the scope's
        /// DataPresent event.
        /// </summary>
        public void Reset()
        {
            if (scopeWorkspace is AcquisitionWorkspace)
            {
                (scopeWorkspace as AcquisitionWorkspace).OnPreStartAcquisition -= new AcquisitionWorkspace.OperationPreStartAcquisition(TrafficAnalyzer_OnPostStartAcquisition);
            }

            if (scopeWorkspace != null)
            {
                scopeWorkspace.RemoveScope(scope);
            }
        }

        /// <summary>
        /// Although named for post-start, this handler is attached to OnPreStartAcquisition. It
        /// clears old data and never cancels the start.
        /// </summary>
        void TrafficAnalyzer_OnPostStartAcquisition(out bool cancel, out string reason)
        {
            ClearData();
            cancel = false;
            reason = string.Empty;
        }
        #endregion

        #region Public methods
        public int BufferSize { get; set; }

        /// <summary>
        /// The field holds a single scope channel, so after several calls only the most recently
        /// added one is read in scope_DataPresent.
        /// </summary>
        public void AddChannel(IChannel channel)
        {
            scopeChannel = scopeWorkspace.CreateScopeChannel();
            scopeChannel.Channel = channel;
            scope.AddChannel(scopeChannel);
        }

        /// <summary>
        /// Removes whichever scope channel is current, whatever channel is passed in, and then
        /// discards all collected data.
        /// </summary>
        public void RemoveChannel(IChannel channel)
        {
            if (scopeChannel != null)
            {
                scope.RemoveChannel(scopeChannel);
                scopeChannel = null;
            }
            ClearData();
        }

        public List<DescriptionFileImport> DescriptionFileImports
        {
            get { return descriptionFileImports; }
            // Existing aggregates keep their identity. Their decoded signals are dropped and
            // rebuilt from the new imports, so already seen identifiers are decoded against the
            // new description files.
            set
            {
                if (identifierDataMap != null)
                {
                    foreach (IIDentifierData canIdData in identifierDataMap.Values.OfType<IIDentifierData>())
                    {
                        canIdData.ClearSignal();
                    }
                }
                descriptionFileImports = value;
                if (identifierDataMap != null)
                {
                    foreach (KeyValuePair<ulong, ICanData> pair in identifierDataMap)
                    {
                        if (pair.Value is IIDentifierData)
                            AddSignalToIdentifierMap(pair.Value.Identifier, pair.Value as IIDentifierData);
                    }
                }
            }
        }
        #endregion

        #region Private methods
        private void scope_DataPresent(object sender, EventArgs e)
        {
            // Only entries appended by this read are processed. For example, with 5 entries
            // already present and 3 appended, indices 5 to 7 are handled.
            int startIndex = trafficDataList.Count;
            if (scopeChannel != null)
            {
                scopeChannel.ReadDataTraffic(trafficDataList, EnableFiltering, filters);
            }

            for (int index = startIndex; index < trafficDataList.Count; index++)
            {
                ICanData trafficData = trafficDataList[index];
                // CAN and J1939 frames share CanIdentifierData aggregates, while FlexRay frames
                // use FlexrayIdentifierData. Frames of any other type stay in the list without an
                // aggregate.
                if(trafficData.DataType == Shared.Types.DataType.CAN_TRAFFIC || 
                    trafficData.DataType == Shared.Types.DataType.CanSymbolicData ||
                    trafficData.DataType == Shared.Types.DataType.J1939RawData || 
                    trafficData.DataType == Shared.Types.DataType.J1939SymbolicData)
                {
                    ICanData idData;
                    // The first frame with a given key creates the aggregate, adds it to both the
                    // map and the list, and attaches its signals once. Later frames only add to
                    // it, and the frame records the aggregate's running message count.
                    if (!identifierDataMap.TryGetValue(trafficData.Key, out idData))
                    {
                        idData = new CanIdentifierData(trafficData as CanTrafficData);
                        identifierDataMap.Add(trafficData.Key, idData);
                        identifierDataList.Add(idData);
                        AddSignalToIdentifierMap(trafficData.Identifier, idData as CanIdentifierData);
                    }
                    (idData as CanIdentifierData).AddFrame(trafficData as CanTrafficData);
                    (trafficData as CanTrafficData).MessageCount = idData.MessageCount;
                }
                else if (trafficData.DataType == Shared.Types.DataType.FLEXRAY_TRAFFIC || 
                    trafficData.DataType == Shared.Types.DataType.FlexraySymbolicData)
                {
                    ICanData idData;
                    if (!identifierDataMap.TryGetValue(trafficData.Key, out idData))
                    {
                        idData = new FlexrayIdentifierData(trafficData as FlexrayTrafficData);
                        identifierDataMap.Add(trafficData.Key, idData);
                        identifierDataList.Add(idData);
                        AddSignalToIdentifierMap(trafficData.Identifier, idData as FlexrayIdentifierData);
                    }
                    (idData as FlexrayIdentifierData).AddFrame(trafficData as FlexrayTrafficData);
                    (trafficData as FlexrayTrafficData).MessageCount = idData.MessageCount;
                }

                // Signals are also attached to the frame itself, if it implements IIDentifierData.
                if (trafficData is CanTrafficData)
                    SetCanDbName(trafficData as CanTrafficData);
                else if (trafficData is FlexrayTrafficData)
                    SetCanDbName(trafficData as FlexrayTrafficData);
            }
            // Trimming comes after processing, so each new frame is aggregated before it can be
            // dropped. For example, with BufferSize 1000 and 1003 entries, the 3 oldest are
            // removed. With BufferSize left at 0, the list is emptied after every pass, while the
            // aggregates remain.
            if(trafficDataList.Count > BufferSize)
            {
                trafficDataList.RemoveRange(0, trafficDataList.Count - BufferSize);
            }
        }

        /// <summary>
        /// Acts only when the frame also implements IIDentifierData, and chooses CAN database or
        /// FIBEX decoding by the frame's concrete type.
        /// </summary>
        private void SetCanDbName(ICanData trafficData)
        {
            if (trafficData == null)
                return;

            IIDentifierData canIdData = trafficData as IIDentifierData;
            if (canIdData != null && trafficData is CanTrafficData)
            {
                TrafficAnalzerHelper.AddSignalsFromCanDb(DescriptionFileImports, canIdData);
            }

            IIDentifierData fibexIdData = trafficData as IIDentifierData;
            if (fibexIdData != null && trafficData is FlexrayTrafficData)
            {
                TrafficAnalzerHelper.AddSignalsFromFibex(DescriptionFileImports, fibexIdData);
            }
        }

        /// <summary>
        /// Data types other than the CAN, J1939 and FlexRay ones listed here get no signals.
        /// </summary>
        private void AddSignalToIdentifierMap(uint identifier, IIDentifierData identifierData)
        {
            if (identifierData == null)
                return;

            switch (identifierData.DataType)
            {
                case Shared.Types.DataType.CAN_TRAFFIC:
                case Shared.Types.DataType.CanSymbolicData:
                case Shared.Types.DataType.J1939RawData:
                case Shared.Types.DataType.J1939SymbolicData:
                    TrafficAnalzerHelper.AddSignalsFromCanDb(DescriptionFileImports, identifierData);
                    break;

                case Shared.Types.DataType.FLEXRAY_TRAFFIC:
                case Shared.Types.DataType.FlexraySymbolicData:
                    TrafficAnalzerHelper.AddSignalsFromFibex(DescriptionFileImports, identifierData);
                    break;
            }
        }
        #endregion

        #region Public properties
        public IList<ICanData> TrafficDataList
        {
            get { return trafficDataList; }
        }

        public IList<ICanData> IdentifierDataList
        {
            get { return identifierDataList; }
        }

        public bool DataAsHex
        {
            set
            {
                // "X2" gives two-digit hex per byte and "D" gives decimal. The format is set only
                // on the first entry of each list, and nothing changes while a list is empty.
                string dataFormat = (value == true) ? "X2" : "D";
                if(trafficDataList.Count > 0)
                {
                    trafficDataList[0].DataFormat = dataFormat;
                }
                if(identifierDataList.Count > 0)
                {
                    identifierDataList[0].DataFormat = dataFormat;
                }
            }
        }

        /// <summary>
        /// The dictionary is passed unchanged to ReadDataTraffic, and it only applies while
        /// EnableFiltering is true.
        /// </summary>
        public Dictionary<int, IList<ICanIdFilter>> Filters
        {
            get { return filters; }
            set { filters = value; }
        }

        public bool EnableFiltering
        {
            get { return enableFiltering; }
            set
            {
                // Turning filtering on discards the frames collected so far before new reads are
                // filtered. Turning it off keeps the existing data.
                if (value == true)
                {
                    ClearData();
                }
                enableFiltering = value;
            }
        }

        /// <summary>
        /// All three collections are cleared together so that the key map and the aggregate list
        /// stay in step.
        /// </summary>
        public void ClearData()
        {
            if (trafficDataList != null)
                trafficDataList.Clear();
            if (identifierDataMap != null)
                identifierDataMap.Clear();
            if (identifierDataList != null)
                identifierDataList.Clear();
        }
        #endregion

        #region Private variables

        private IScopeWorkspace scopeWorkspace;
        private IScope scope;
        private IScopeChannel scopeChannel;
        /// <summary>
        /// Remains null until the DescriptionFileImports setter runs, and is handed to the helper
        /// as it is.
        /// </summary>
        private List<DescriptionFileImport> descriptionFileImports;
        private List<ICanData> trafficDataList;
        /// <summary>
        /// The map and identifierDataList hold the same aggregate objects. The map gives lookup by
        /// frame key, and the list keeps the order in which keys were first seen.
        /// </summary>
        private Dictionary<ulong, ICanData> identifierDataMap;
        private List<ICanData> identifierDataList;
        private Dictionary<int, IList<ICanIdFilter>> filters = new Dictionary<int, IList<ICanIdFilter>>();
        private bool enableFiltering;
        #endregion
    }
}
