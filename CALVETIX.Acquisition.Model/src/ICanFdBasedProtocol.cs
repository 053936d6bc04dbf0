using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Base class for CAN FD based signals.
    /// </summary>
    public interface ICanFdBasedProtocol : ICanBasedProtocol
    {
        #region Data Rate
        /// <summary>
        /// Gets/sets the data rate. The data rate is a value between 50000 and 100000000. The value range is defined in the class <see cref="CALVETIX.Shared.Base.LongValueRange"/>.
        /// Default: 500000
        /// </summary>
        /// <example>XSD: <br/>
        /// &lt;xs:element name="CarFD_Datenrate"  type="tBaseOptionInt" minOccurs="1" maxOccurs="1"/&gt; <br/>
        /// </example>
        double Datarate { get; set; }
        #endregion

        #region Use CAN FD
        /// <summary>
        /// If true FD is used.
        /// Default: false
        /// </summary>
        /// <example>XSD: <br/>
        /// &lt;xs:element name="Car_FD" type="tOptionFlag" minOccurs="0" maxOccurs="1"/&gt; <br/>
        /// </example>
        bool UseFd { get; set; }
        #endregion

        #region Frame sample point
        /// <summary>
        /// gets/sets the sample point for FD frames. The sample point is a percentage value defined with 3 decimal places and describes when the data of a bus node is read. The entered value is rounded to the next available sample point.
        /// Available sample points:
        /// *80.000%*75.000%*70.000%*81.250%*68.750%*62.500%*60.000%*66.667%*53.333%*40.000%*26.667%*73.333%
        /// *50.000%*33.333%*20.000%*6.667%*56.250%*55.000%*55.556%*60.000%*63.333%*76.667%*96.667%*99.375%*99.687%
        /// Default: 75.000
        /// </summary>
        /// <example>XSD: <br/>
        /// &lt;xs:element name="CarFD_Empf_Abtastpunkt" type="tBaseOptionInt" minOccurs="1" maxOccurs="1"/&gt; <br/>
        /// </example>
        byte FdReceiverSamplePoint { get; set; }
        #endregion

        /// <summary>
        /// FD counterpart of ICanBasedProtocol.BtlCycles, which is documented as 4 to 25 with
        /// default 13. No range of its own is stated here. As a byte it can hold 0 to 255.
        /// </summary>
        byte FdBtlCycles { get; set; }

        #region Synchronization jump width
        /// <summary>
        /// Gets/sets the synchronization jump width. The value is within range 0..3.
        /// Default: 2
        /// </summary>
        /// <example>XSD: <br/>
        /// &lt;xs:element name="CarFD_Synchr_Sprungweite" type="tBaseOptionInt" minOccurs="1" maxOccurs="1"/&gt; <br/>
        /// </example>
        byte FdSjw { get; set; }
        #endregion

        #region Sync edge
        /// <summary>
        /// Gets/sets the sync edge. Valid values are 0 - 3.
        /// 0 equals "Hard synchronization only on recessive falling edges"
        /// 1 equals "Hard synchronization on any edge" 
        /// 2 equals "Hard synchronization only on recessive rising edges"
        /// 3 equales "Soft synchronization on any edge"
        /// Default: 1
        /// </summary>
        /// <example>XSD: <br/>
        /// &lt;xs:element name="CarFD_Sync_Edge" type="tBaseOptionSYNC_EDGE" minOccurs="0" maxOccurs="1"/&gt; <br/>
        /// </example>
        byte FdSyncEdge { get; set; }
        #endregion

        #region Transitting sample point
        /// <summary>
        /// gets/sets the sample point for transitting. The sample point is a percentage value defined with 3 decimal places and describes when the data of a bus node is read. The entered value is rounded to the next available sample point.
        /// Available sample points:
        /// *80.000%*75.000%*70.000%*81.250%*68.750%*62.500%*60.000%*66.667%*53.333%*40.000%*26.667%*73.333%
        /// *50.000%*33.333%*20.000%*6.667%*56.250%*55.000%*55.556%*60.000%*63.333%*76.667%*96.667%*99.375%*99.687%
        /// Default: 75.000
        /// </summary>
        /// <example>XSD: <br/>
        /// &lt;xs:element name="CarFD_Sendeabtastpunkt" type="tBaseOptionInt" minOccurs="1" maxOccurs="1"/&gt; <br/>
        /// </example>
        byte FdSenderSamplePoint { get; set; }
        #endregion

        #region Transitting sample point

        /// <summary>
        /// Gets/sets the secondary sample point mode. true=secondary sampling point position is on, false= secondary sampling point position is off. Default is true.
        /// </summary>
        bool FdTransceiverDelayCompensation { get; set; }
        #endregion
    }
}
