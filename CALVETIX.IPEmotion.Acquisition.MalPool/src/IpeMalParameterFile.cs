using System;
using System.IO;
using CALVETIX.Shared;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using System.Drawing.Design;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Parameter File
    /// </summary>
    public class MalParameterFile : MalParameter
    {
        /// <summary>
        /// Parameter Filter
        /// </summary>
        public const string PARAMETER_FILTER = "filter";

        #region public properties

        /// <summary>
        /// Parameter Type
        /// </summary>
        public override MalParameterType ParameterType
        {
            get { return MalParameterType.FILE; }
        }

        /// <summary>
        /// Init Value
        /// </summary>
        public override object InitValue
        {
            // With no stored init value this falls back to an empty string.
            get { return GetValue(PARAMETER_INIT_VALUE, string.Empty); }
            set { ChangeValue(PARAMETER_INIT_VALUE, value.ToString()); }
        }

        #endregion public properties

        #region public urs functions

        /// <summary>
        /// Harmonisieren
        /// </summary>
        /// <param name="malMember">Mal Element</param>
        /// <param name="malNode">Mal Node</param>
        /// <returns>Harmonisiert?</returns>
	    public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
	    {
            // Validation must be equal
            if (!base.Harmonize(malMember, malNode)) return false;

            // Filter must be equal!
            MalParameterFile fileMember = (MalParameterFile)malMember;
            // Harmonisation requires equal filters; the value itself is not compared.
            return (fileMember.Filter == this.Filter);
	    }

        /// <summary>
        /// Wert von out nach in überetragen
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="errorDescription">Error Description</param>
        /// <returns>Wert</returns>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            // Any value is accepted as text; no format or existence check is made here.
            string val = value.ToString();
            return val;
        }

        /// <summary>
        /// XML-Filter 
        /// </summary>
        public string Filter
        {
            // If no filter is stored, the default is *.*.
            get { return GetValue(PARAMETER_FILTER, "*.*"); }
            set { ChangeValue(PARAMETER_FILTER, value); }
        }

        #endregion public urs functions
    }

    /// <summary>
    /// IP-Adresse im Format UInt32
    /// (Hostname wird nicht unterstuetzt, und soll auch nicht unterstuetzt werden!)
    /// </summary>
    public class MalParameterIpAddress : MalParameterUInt32
    {
        /// <summary>
        /// Parameter Type
        /// </summary>
        public override MalParameterType ParameterType
        {
            get { return MalParameterType.IP_ADDRESS; }
        }

        /// <summary>
        /// Formatted Value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object GetFormattedValue(object value)
        {
            // The value is widened to Int64, so addresses above Int32.MaxValue keep a non-negative
            // value.
            return Convert.ToInt64(value); // Formatierung als Int64
        }
    }
}
