/*
 * Wraps the generic FIBEX reader for FlexRay files. ReadFromFile registers the FlexRay namespace
 * under the prefix "flexray" and reads the file with a FlexRayFactory. The properties then expose
 * the reader's project, clusters, ECUs, controllers and channels. Every property reads the
 * FibexImport created by ReadFromFile, so ReadFromFile must run first. FibexMessageMap is built
 * from the channels on first use and cached until the next ReadFromFile.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// Clas to read all FlexRay specific elements from file.
    /// </summary>
    public class FlexRayImport
    {
        private const string prefixFlexRay = "flexray";

        /// <summary>
        /// Replaced on each ReadFromFile, and every property reads from the latest one.
        /// </summary>
        FibexImport fibexImport;

        /// <summary>
        /// Cache behind FibexMessageMap, where null means it has not been built for the current
        /// file.
        /// </summary>
        Dictionary<uint, List<FibexFrameTriggering>> fibexMessageMap;

        /// <summary>
        /// Reads the FlexRay specific elements from file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void ReadFromFile(string fileName)
        {
            List<AdditionalNamespace> namespaceList          = new List<AdditionalNamespace>();
            AdditionalNamespace       flexRayAdditionalNamespace = new AdditionalNamespace();
            flexRayAdditionalNamespace.Name                  = prefixFlexRay;
            flexRayAdditionalNamespace.Uri                   = "http://www.asam.net/xml/fbx/flexray";
            namespaceList.Add(flexRayAdditionalNamespace);

            // Each call makes a new reader, so nothing read from an earlier file carries over.
            fibexImport = new FibexImport(new FlexRayFactory(), namespaceList);
            fibexImport.ReadFromFile(fileName);
            // The cached map belongs to the previous file, so it is dropped here and rebuilt on
            // the next FibexMessageMap get.
            if (fibexMessageMap != null)
            {
                fibexMessageMap.Clear();
            }
            fibexMessageMap = null;
        }

        /// <summary>
        /// Gets the project.
        /// </summary>
        /// <value>The project.</value>
        public FibexProject Project
        {
            get
            {
                return fibexImport.Project;
            }
        }

        /// <summary>
        /// Gets the clusters.
        /// </summary>
        /// <value>The clusters.</value>
        public IList Clusters
        {
            get
            {
                return fibexImport.Elements.Clusters;
            }
        }

        /// <summary>
        /// Gets the ECUs of the file.
        /// </summary>
        public IList Ecus
        {
            get
            {
                return fibexImport.Elements.Ecus;
            }
        }

        /// <summary>
        /// List of Ecus with controller element
        /// </summary>
        public IList EcuControllerList
        {
            get
            {
                // A new list is built on every get, holding the controllers of all ECUs, ECU by
                // ECU, in their list order.
                List<FibexObject> ecuControllerList = new List<FibexObject>();

                foreach (FibexEcu ecu in fibexImport.Elements.Ecus)
                {
                    foreach (FibexController controller in ecu.ControllerList)
                    {
                        ecuControllerList.Add(controller);
                    }
                }
                return ecuControllerList;
            }
        }
         
        /// <summary>
        /// The first cluster.
        /// </summary>
        public FlexRayCluster Cluster
        {
            get
            {
                // Returns null when the file has no cluster, and also when the first cluster is
                // not a FlexRayCluster, because "as" yields null.
                if (fibexImport.Elements.Clusters.Count < 1)
                {
                    return null;
                }
                return fibexImport.Elements.Clusters[0] as FlexRayCluster;
            }
        }

        /// <summary>
        /// Gets the channels.
        /// </summary>
        /// <value>The channels.</value>
        public IList Channels
        {
            get
            {
                return fibexImport.Elements.Channels;
            }
        }

        /// <summary>
        /// Gets The Fibex message( frametriggering( frame( signalinstance( signal )))) map. 
        /// <para>key = slotId</para>
        ///  <para>value = yhe FibexFrameTriggering list</para>
        /// </summary>
        /// <value>The FibexMessageMap.</value>
        public Dictionary<uint, List<FibexFrameTriggering>> FibexMessageMap
        {
            get
            {
                // Built on the first get after ReadFromFile by grouping the triggerings of all
                // channels by slot id. For example, slot 5 used on channels A and B gives one key
                // with two triggerings.
                if (fibexMessageMap == null)
                {
                    fibexMessageMap = new Dictionary<uint, List<FibexFrameTriggering>>();
                    if (Channels != null)
                    {
                        foreach (FlexRayChannel channel in Channels)
                        {
                            // Null channels, null triggerings and triggerings without a frame are
                            // left out of the map.
                            if (channel != null)
                            {
                                foreach (FlexRayFrameTriggering frameTriggering in channel.FrameTriggeringList)
                                {
                                    if (frameTriggering != null && frameTriggering.Frame != null)
                                    {
                                        // A slot id seen before gets the triggering appended to
                                        // its list, in channel order.
                                        if (fibexMessageMap.ContainsKey(frameTriggering.SlotId))
                                        {
                                            fibexMessageMap[frameTriggering.SlotId].Add(frameTriggering);
                                        }
                                        else
                                        {
                                            List<FibexFrameTriggering> frameList = new List<FibexFrameTriggering>();
                                            frameList.Add(frameTriggering);
                                            fibexMessageMap.Add(frameTriggering.SlotId, frameList);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return fibexMessageMap;
            }
        }
    }

    /// <summary>
    /// Fibex aggregation
    /// </summary>
    public class AdditionalNamespace
    {
        public string Name { get; set; }  //Aggregate name attribute, Namespace: http://www.asam.net/xml/fbx/aggr
        public string Uri { get; set; }   //Aggregate documentRef attribute, Namespace: http://www.asam.net/xml/fbx/aggr
    }
}
