/*
 * Reads FIBEX XML for frame triggerings, frames, signal instances and signals, then links them to
 * each other by ID. Each class works in two passes: ReadObject parses its own XML node and keeps
 * only the ID-reference strings, and SetRefs later resolves those strings against the collections
 * in FibexElements, FibexProcessingInformation or FibexRequirements. SetRefs must therefore run
 * after every object has been read, and the reference properties (Frame, Signal, SignalGroup) stay
 * null until it does. FibexFrame owns its signal or PDU instances and passes both passes on to
 * them. Value properties such as SlotId or ByteLength call a lookup helper each time they are
 * read.
 */
using System.Collections;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using System.Xml;
using System;
using System.Globalization;

namespace CALVETIX.Import.FibexImporter
{
	/// <summary>
	/// Ties one frame to its FlexRay schedule: slot, base cycle, cycle repetition and an optional
	/// cyclic repetition time.
	/// </summary>
	public class FibexFrameTriggering : FibexObject
		{
		private const string frameRefNodeName = "FRAME-REF";
		/// <summary>
		/// Paths are relative to the triggering node, and their inner steps carry the "fx:"
		/// namespace prefix inline.
		/// </summary>
		private const string slotIdNodeName = "TIMINGS/fx:ABSOLUTELY-SCHEDULED-TIMING/fx:SLOT-ID";
		private const string baseCycleNodeName = "TIMINGS/fx:ABSOLUTELY-SCHEDULED-TIMING/fx:BASE-CYCLE";
		private const string cycleRepetitionNodeName = "TIMINGS/fx:ABSOLUTELY-SCHEDULED-TIMING/fx:CYCLE-REPETITION";
		private const string repeatingTimeRangeNodeName = "TIMINGS/fx:CYCLIC-TIMING/fx:REPEATING-TIME-RANGE/fx:VALUE";
		
		/// <summary>
		/// frameRef holds the ID-REF text from ReadObject, and frame is the object that SetRefs
		/// resolves from it.
		/// </summary>
		private string frameRef          = null;
		private FibexFrame frame         = null;
		
		public uint SlotId
			{
			// Uses the ushort lookup widened to uint, with 0 when the slot element is absent.
			get { return GetValueUshort(prefixFx, slotIdNodeName, 0); }
			}
		
	    public byte BaseCycle
            {
            get { return GetValueByte(prefixFx, baseCycleNodeName, 0); }
            }

	    public byte CycleRepetition
            {
            // The default of 1 matters because GetCycleFrequency's fallback divides by this value.
            get { return GetValueByte(prefixFx, cycleRepetitionNodeName, 1); }
            }

		/// <summary>
        /// Returns the Cycle Frequency in Hz or 0 on error
		/// </summary>
        /// <param name="baseCycleTimeInMicroSeconds">the fallback time in microseconds if no frequency can be calculated from the time string</param>
        public double GetCycleFrequency( double baseCycleTimeInMicroSeconds )
            {
           try
                {
                // Expects an ISO 8601 duration such as "PT0.005S", or an empty string when the
                // element is absent.
                string cycleTimeRepetitionString = GetValueString(prefixFx, repeatingTimeRangeNodeName, string.Empty);
         
                // Only strings longer than two characters that start with "PT" are parsed, and
                // anything else goes straight to the fallback formula.
                if ((!string.IsNullOrEmpty(cycleTimeRepetitionString)) && (cycleTimeRepetitionString.Length > 2) &&
                    (string.Compare(cycleTimeRepetitionString.Substring(0, 2), "PT") == 0))
                    {
                    cycleTimeRepetitionString = cycleTimeRepetitionString.Substring(2, cycleTimeRepetitionString.Length - 2);
                    
                    double cycleTimeSeconds = 0;
                    
                    // parse time string, e.g.  PT0.00001S, PT0.01H, PT10M1.1S, PT1H
                    // Hour
                    int checkIndex = cycleTimeRepetitionString.IndexOf("H");
                    // The test is > 0, so a unit letter needs at least one character before it
                    // ("PTH" is skipped). A part whose number fails to parse is still cut off but
                    // adds nothing.
                    if( checkIndex > 0 )
                        {
                        string hoursText = cycleTimeRepetitionString.Substring( 0, checkIndex );
                        double hours;
                        if (double.TryParse(hoursText, NumberStyles.Float, CultureInfo.InvariantCulture, out hours))
                            {
                            cycleTimeSeconds += 3600.0 * hours;
                            }
                        // Cutting the hour part off keeps the minute and second searches from
                        // seeing its digits.
                        cycleTimeRepetitionString = cycleTimeRepetitionString.Substring(  checkIndex + 1 );
                        }
                    // Minute
                    checkIndex = cycleTimeRepetitionString.IndexOf("M");
                    if( checkIndex > 0 )
                        {
                        string minutesText = cycleTimeRepetitionString.Substring( 0, checkIndex );
                        double minutes;
                        if (double.TryParse(minutesText, NumberStyles.Float, CultureInfo.InvariantCulture, out minutes))
                            {
                            cycleTimeSeconds += 60 * minutes;
                            }
                        cycleTimeRepetitionString = cycleTimeRepetitionString.Substring(  checkIndex + 1 );
                        }
                    // Seconds
                    checkIndex = cycleTimeRepetitionString.IndexOf("S");
                    if( checkIndex > 0 )
                        {
                        string secondsText = cycleTimeRepetitionString.Substring( 0, checkIndex );
                        double seconds;
                        if (double.TryParse(secondsText, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                            {
                            cycleTimeSeconds += seconds;
                            }
                        }
                       
                    // A zero total, when no part parsed or all were zero, falls through to the
                    // fallback instead of dividing by zero. Example: "PT0.005S" gives 1 / 0.005 =
                    // 200 Hz.
                    if( cycleTimeSeconds > 0 )
                    {
                        return 1.0 / cycleTimeSeconds;
                    }
                    }
                
                // Fallback from the base cycle time: 5000 µs with CycleRepetition 4 gives 1000000
                // / 5000 / 4 = 50 Hz.
                return 1000000.0 / baseCycleTimeInMicroSeconds / this.CycleRepetition;
                }

            catch (Exception e)
                {
                // Any exception in parsing or calculation is logged, and 0 is returned as the
                // documented error value.
                IpeTrace.Trace( IpeTrace.Severity.Error, IpeTrace.Filter.Error, "CONFIGURATION", "FibexImport: GetCycleFrequency: {0}", e.ToString());

                return 0;
                }
            }

        

	    public FibexFrame Frame
            { 
            get { return frame; } 
            }
	
		public override void ReadObject (XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
			{
			base.ReadObject( objectNode, namespaceManager, fibexFactory );
			
			// Without a FRAME-REF node, or without its ID-REF attribute, frameRef stays null and
			// SetRefs links nothing.
			XmlNode frameRefNode = GetFxNode( frameRefNodeName );
			if( frameRefNode == null )
				return;
			
			XmlAttribute attr = frameRefNode.Attributes[attributeIdRef];
			if( attr != null )
				frameRef = attr.InnerText;
			}

		public override void SetRefs (FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
			{
		    // Clearing frame first means a repeated call that finds no match leaves no stale link.
		    // The search is linear, and the first frame with an equal ID wins.
		    frame = null;
		    foreach( FibexFrame fibexFrame in elements.Frames )
		        {
                if( string.Compare( frameRef, fibexFrame.ID) == 0 )
                    {
                    frame = fibexFrame;
                    break;
                    }
		        }		
			}
		}

    /// <summary>
    /// Holds a frame's length and type and the signal or PDU instances placed in it.
    /// </summary>
    public class FibexFrame : FibexObject
        {
        private const string signalInstancesNodeName = "SIGNAL-INSTANCES";
        private const string signalInstanceNodeName = "SIGNAL-INSTANCE";
        private const string byteLengthNodeName = "BYTE-LENGTH";
        private const string frameTypeNodeName = "FRAME-TYPE";
		private const string pduInstancesNodeName = "PDU-INSTANCES";
		private const string pduInstanceNodeName = "PDU-INSTANCE";

        /// <summary>
        /// Both lists are null until ReadObject creates them, so ReadObject must run before SetRefs
        /// or the list properties are used.
        /// </summary>
        private IList signalInstanceList = null;
        private IList pduInstanceList = null;

        public ushort ByteLength
            {
            get { return GetValueUshort(prefixFx, byteLengthNodeName, 0); }
            }

        public FlexRayFrameType FrameType
            {
            get
                {
                try
                    {
                    // A missing FRAME-TYPE counts as "APPLICATION". Enum.Parse is case-sensitive
                    // here, and text that names no FlexRayFrameType member throws, which the catch
                    // maps to APPLICATION.
                    string type = GetValueString(prefixFx, frameTypeNodeName, "APPLICATION");
                    return (FlexRayFrameType)Enum.Parse(typeof(FlexRayFrameType), type);
                    }
                catch(Exception)
                    {
                    return FlexRayFrameType.APPLICATION;
                    }
                }
            }

        public IList SignalInstanceList
            {
            get { return signalInstanceList; }
            }
		
		public IList PduInstanceList
			{
			get { return pduInstanceList; }
			}

        public override void ReadObject (XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
            {
            base.ReadObject(objectNode, namespaceManager, fibexFactory);

            // Each read replaces both lists, and both are non-null afterwards even if nothing is
            // found.
            signalInstanceList = new System.Collections.Generic.List<FibexSignalInstance>();
			pduInstanceList = new System.Collections.Generic.List<FibexPduInstance>();
			
            XmlNode signalInstancesNode = GetFxNode(signalInstancesNodeName);
            // SIGNAL-INSTANCES takes precedence, and PDU-INSTANCES is read only when it is absent,
            // so at most one of the two lists is filled.
            if( signalInstancesNode != null )
                {
                XmlNodeList signalInstanceNodeList = GetFxNodeList(signalInstancesNode, signalInstanceNodeName);
                if (signalInstanceNodeList == null)
                    return;

                foreach (XmlNode node in signalInstanceNodeList)
                    {
                    FibexSignalInstance signalInstance = fibexFactory.CreateSignalInstance();
                    // A null from the factory stops reading the rest, and instances already added
                    // stay in the list.
                    if (signalInstance == null)
                        return;

                    signalInstance.ReadObject(node, namespaceManager, fibexFactory);

                    signalInstanceList.Add(signalInstance);
                    }
                }
				
			else
				{
				XmlNode pduInstancesNode = GetFxNode(pduInstancesNodeName);
				if( pduInstancesNode == null )
					return;
				
				XmlNodeList pduInstanceNodeList = GetFxNodeList(pduInstancesNode, pduInstanceNodeName);
				if( pduInstanceNodeList == null )
					return;
				
				foreach( XmlNode node in pduInstanceNodeList )
					{
					FibexPduInstance pduInstance = fibexFactory.CreatePduInstance();
					if( pduInstance == null )
						return;
					
					pduInstance.ReadObject(node, namespaceManager, fibexFactory);
					pduInstanceList.Add( pduInstance );
					}
				}
            }

		/// <summary>
		/// Passes resolution on to every child instance, and the lists are empty rather than null
		/// once ReadObject has run.
		/// </summary>
		public override void SetRefs (FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
			{
			foreach( FibexSignalInstance signalInstance in signalInstanceList )
				signalInstance.SetRefs(elements, processingInformation, requirements);
			
			foreach( FibexPduInstance pduInstance in pduInstanceList )
				pduInstance.SetRefs(elements, processingInformation, requirements);
			}
        }

    /// <summary>
    /// Places a signal or a signal group inside a frame at a bit position, with a byte-order flag.
    /// </summary>
    public class FibexSignalInstance : FibexObject
        {
        private const string signalRefNodeName = "SIGNAL-REF";
        private const string signalGroupRefNodeName = "SIGNAL-GROUP-REF";
        private const string bitPositionNodeName = "BIT-POSITION";
        private const string isHighLowByteOrderNodeName = "IS-HIGH-LOW-BYTE-ORDER";

        private string signalRef = null;
        private string signalGroupRef = null;
        private FibexSignal signal = null;
        private FibexSignalGroup signalGroup = null;

        public ushort BitPosition
            {
            get { return GetValueUshort(prefixFx, bitPositionNodeName, 0); }
            }

        public bool IsHighLowByteOrder
            {
            get { return GetValueBool(prefixFx, isHighLowByteOrderNodeName, false); }
            }

        public FibexSignal Signal
            {
            get { return signal; }
            }

        public FibexSignalGroup SignalGroup
            {
            get { return signalGroup; }
            }

        public override void ReadObject (XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
            {
            base.ReadObject (objectNode, namespaceManager, fibexFactory);

            // SIGNAL-REF wins, and SIGNAL-GROUP-REF is read only when it is absent, so at most one
            // reference string is set.
            XmlNode node = GetFxNode(signalRefNodeName);
            if( node == null )
                {
                XmlNode groupNode = GetFxNode(signalGroupRefNodeName);
                if( groupNode == null )
                    return;

                XmlAttribute groupAttr = groupNode.Attributes[attributeIdRef];
                if( groupAttr != null )
                    signalGroupRef = groupAttr.InnerText;

                return;
                }

            XmlAttribute attr = node.Attributes[attributeIdRef];
            if( attr != null )
                signalRef = attr.InnerText;
            }

        public override void SetRefs (FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
            {
            // Each reference is resolved only when its string is non-empty, so an instance
            // resolves at most one of signal and signalGroup.
            if( !String.IsNullOrEmpty(signalRef) )
                {
                foreach( FibexSignal fibexSignal in elements.Signals )
                    {
                    if( string.Compare(signalRef, fibexSignal.ID) == 0 )
                        {
                        signal = fibexSignal;
                        break;
                        }
                    }
                }

            if( !String.IsNullOrEmpty(signalGroupRef) )
                {
                // Signal groups are looked up in requirements.SignalGroups, not in elements like
                // signals are.
                foreach( FibexSignalGroup fibexSignalGroup in requirements.SignalGroups )
                    {
                    if( string.Compare(signalGroupRef, fibexSignalGroup.ID) == 0 )
                        {
                        signalGroup = fibexSignalGroup;

                        // Writes this instance's BitPosition into every ordered signal of the
                        // shared group object. If several instances name the same group, the
                        // offsets come from whichever SetRefs call ran last.
                        foreach( FibexOrderedSignal os in signalGroup.OrderedSignal )
                            os.BitOffset = BitPosition;
                        break;
                        }
                    }
                }
            }
        }

    /// <summary>
    /// A signal definition whose coding is resolved by ID against the processing information.
    /// </summary>
    public class FibexSignal : FibexObject
        {
        private const string codingRefNodeName = "CODING-REF";

        private string codingRef = null;
        /// <summary>
        /// Starts as a new default coding, which is kept when no coding ID matches in SetRefs.
        /// </summary>
        private FibexCoding coding = new FibexCoding();

        public FibexCoding Coding
            {
            get { return coding; }
            }

        public override void ReadObject (XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
            {
            base.ReadObject (objectNode, namespaceManager, fibexFactory);

            XmlNode codingRefNode = GetFxNode(codingRefNodeName);
            if( codingRefNode == null )
                return;

            XmlAttribute attr = codingRefNode.Attributes[attributeIdRef];
            if( attr != null )
                codingRef = attr.InnerText;
            }

        public override void SetRefs (FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
            {
            foreach( FibexCoding fibexCoding in processingInformation.Codings )
                {
                // The first coding with an equal ID replaces the default, found by a linear scan.
                if( string.Compare(codingRef, fibexCoding.ID) == 0 )
                    {
                    coding = fibexCoding;
                    break;
                    }
                }
            }
        }

	/// <summary>
	/// Adds no members, so reading and reference resolution come entirely from FibexObject.
	/// </summary>
	public class FibexFunction : FibexObject
		{
		}

	/// <summary>
	/// Likewise adds nothing to FibexObject.
	/// </summary>
	public class FibexUnit : FibexObject
		{
		}
    }
