using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using System;
using CALVETIX.IPEmotion.DataPool.Properties;
using System.IO;

namespace CALVETIX.IPEmotion.DataPool
{
    #region enumerations
    /// <summary>
    /// Available traffic Types.
    /// Needed for TrafficDescriptionFileMapping.
    /// </summary>
    public enum TrafficType
    {
        /// <summary>
        /// CAN signal.
        /// </summary>
        Can = 0x01,
        /// <summary>
        /// Lin signal. 
        /// </summary>
        Lin
    }
    #endregion

    /// <summary>
    /// Definition of mapping information for a special signal in traffic description file.
    /// </summary>
    public class TrafficDescriptionFileMapping
    {
        #region members
        /// <summary>
        /// Private copy of current type of traffic which is handled with the description file (CAN or LIN).
        /// </summary>
        private TrafficType trafficType = TrafficType.Can;
        /// <summary>
        /// Private copy of current traffic description file.
        /// </summary>
        private string descriptionFile = string.Empty;
        /// <summary>
        /// Private copy of current interface index.
        /// </summary>
        private int interfaceIndex = 0;
        /// <summary>
        /// Private copy of current information if the signal is the description file.
        /// </summary>
        private bool isSignalInDescriptionFile = false;
        #endregion

        #region properties
        /// <summary>
        /// Defines the interface index in the description file.
        /// </summary>
        public int InterfaceIndex
        {
            get { return this.interfaceIndex; }
            set { this.interfaceIndex = value; }
        }

        /// <summary>
        /// Information if the signal is in the traffic description file (true)
        /// or not (false). 
        /// </summary>
        public bool IsSignalInDescriptionFile
        {
            get { return this.isSignalInDescriptionFile; }
            set { this.isSignalInDescriptionFile = value; }
        }

        /// <summary>
        /// Gets or sets the type of the traffic.
        /// </summary>
        /// <value>The type of the traffic.</value>
        /// <exception cref="ParameterValueInvalidException">Is thrown, if CAN is set while the description file is an LDF file.</exception>
        public TrafficType TrafficType
        {
            get { return this.trafficType; }
            set
            {
                // The extension check is case-insensitive, so "A.LDF" and "a.ldf" both lock the
                // type against CAN.
                if (".ldf".Equals(Path.GetExtension(this.descriptionFile), StringComparison.CurrentCultureIgnoreCase))
                {
                    if (value == TrafficType.Can)
                    {
                        // With an LDF file assigned, only Lin passes. Any value other than Can is
                        // accepted without a check.
                        throw new ParameterValueInvalidException(Resources.CAN_NOT_ALLOWED_FOR_LDF);
                    }
                }
                // Without an LDF file any value is stored, including Can for a file of any other
                // extension.
                this.trafficType = value;
            }
        }

        /// <summary>
        /// Gets or sets the description file.
        /// </summary>
        /// <value>The description file.</value>
        /// <exception cref="ParameterValueInvalidException">Is thrown, if description file not exists. No exception is thrown, if value is null or string.empty.</exception>
        public string DescriptionFile
        {
            get 
            {
                return this.descriptionFile; 
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    // An existing file is required only for a non-empty value. If the check fails,
                    // the old file and traffic type stay unchanged.
                    if (!File.Exists(value))
                    {
                        throw new ParameterValueInvalidException(Resources.INVALID_TRAFFIC_DESCRIPTION);
                    }

                    // The file has to be stored before the type is switched, because the
                    // TrafficType setter checks the stored file's extension.
                    this.descriptionFile = value;

                    // Only an LDF file changes the type. A different file leaves the previous type
                    // in place, so switching from an LDF file to another file keeps Lin.
                    if (Path.GetExtension(this.descriptionFile).Equals(".ldf", StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.TrafficType = TrafficType.Lin;
                    }
                }
                else
                {
                    // Null is stored as given, not normalized to string.Empty, so the getter can
                    // return null. The traffic type is not reset here.
                    this.descriptionFile = value;
                }
            }
        }
        #endregion
    }
}
