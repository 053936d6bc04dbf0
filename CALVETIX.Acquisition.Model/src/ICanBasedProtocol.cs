using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Base class for CAN based signals.
    /// </summary>
    public interface ICanBasedProtocol : IProtocol
    {
        #region Baudrate
        /// <summary>
        /// Get/sets the baudrate.
        /// </summary>
        uint Baudrate { get; set; }
        #endregion

        #region SamplePoint
        /// <summary>
        /// Gets/sets the sample point for CAN signals. The sample point is a percentage value defined with 3 decimal places and describes when
        /// the data of a bus node is read. The entered value is rounded to the next available sample point.
        /// Available sample points:
        /// *80.000%*87.500%*75.000%*77.500%*70.000%*72.500%*81.250%*68.750%*62.500%*60.000%*66.667%*53.333%
        /// *40.000%*26.667%*73.333%*50.000%*33.333%*20.000%*6.667%*65.000%*66.250%*65.625%*56.250%*55.000%
        /// *50.625%*46.875%*41.667%*42.143%*38.750%*37.500%*36.250%*31.250%*25.000%*21.250%*18.750%*12.500%
        /// *80.625%*80.313%*78.000%*75.625%*75.313%*75.156%*87.500%*85.000%*83.333%*77.914%*77.829%*77.586%
        /// *77.456%*77.375%*77.270%*77.240%*77.200%*77.188%*77.176%*77.143%*77.090%*77.056%*77.036%*76.974%
        /// *76.840%*76.807%*76.724%*76.662%*76.579%*76.548%*76.464%*76.387%*76.333%*76.240%*76.168%*76.150%
        /// *76.087%*76.004%*75.914%*75.829%*75.770%*75.743%*75.690%*75.627%*75.600%*75.598%*75.510%*75.479%
        /// *75.310%*75.122%*74.990%
        /// Default: 75.000
        /// </summary>
        /// <example>XSD: CAN_SEL *= <br/>
        /// &lt;xs:element name="Abtastpunkt"  type="tBaseOptionFloat" minOccurs="1" maxOccurs="1"/&gt; <br/>
        /// </example>
        double SamplePoint { get; set; }
        #endregion

        #region Btl cycles
        /// <summary>
        /// Gets/sets the BTL cycles for CAN signals. The BTL cycles is a value defined from 4 to 25 in the class <see cref="Shared.Base.ByteValueRange"/>.
        /// Default: 13
        /// </summary>
        ///<example>XSD: CAN_SEL *= <br/>
        ///&lt;xs:element name="Abtastpunkt"  type="tBaseOptionFloat" minOccurs="1" maxOccurs="1"/&gt; <br/>
        ///</example>
        byte BtlCycles { get; set; }
        #endregion

        #region Synchronization jump width
        /// <summary>
        /// Gets/sets the synchronization jump width for CAN signals. The synchronization jump width value is within range 0 .. 3.
        /// Default: 2
        /// </summary>
        ///<example>XSD: CAN_SEL *= <br/>
        ///&lt;xs:element name="Synchr_Sprungweite"  type="tBaseOptionInt" minOccurs="1" maxOccurs="1"/&gt; <br/>
        ///</example>
        byte Sjw { get; set; }
        #endregion
    }
}
