/*
 * Groups trouble codes under a DOP with a name and a short name. The codes are the object's
 * children, added one at a time through AddDtc and removed all at once with ClearDtcList. Both
 * list properties build a new list from the children on every read, one typed for IDtcDop and one
 * for IMalDiagnosticTroubleCodeDop, so changing a returned list leaves the children untouched.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class DiagnosticTroubleCodeDop : ValueObjectEx, IDtcDop, IMalDiagnosticTroubleCodeDop
    {
        #region defines

        private const string PARAMETER_NAME = "name"; 
        private const string PARAMETER_SHORT_NAME = "shortName"; 

        #endregion


        #region IMalDtcDop Implementation

        public string Name
        {
            get
            {
                return (string)GetValue(PARAMETER_NAME, string.Empty);
            }
            set
            {
                if (Name == value) //name ist identisch, dann nix machen
                    return;

                SetOrAddValue(PARAMETER_NAME, value);
            }
        }

        public string ShortName
        {
            get
            {
                return (string)GetValue(PARAMETER_SHORT_NAME, string.Empty);
            }
            set
            {
                if (ShortName == value) //wert ist identisch, dann nix machen
                    return;

                SetOrAddValue(PARAMETER_SHORT_NAME, value);
            }
        }

        /// <summary>
        /// Reachable only through an IDtcDop reference. The foreach casts each child to
        /// DiagnosticTroubleCode, so a child of any other type throws InvalidCastException.
        /// </summary>
        IList<IDiagnosticTroubleCode> IDtcDop.DiagnosticTroubleCodeList
        {
            get
            {
                List<IDiagnosticTroubleCode> dtcList = new List<IDiagnosticTroubleCode>();
                foreach (DiagnosticTroubleCode dtc in childList)
                {
                    dtcList.Add(dtc);
                }
                return dtcList;
            }
        }

        /// <summary>
        /// Empties childList directly, dropping every code added so far.
        /// </summary>
        public void ClearDtcList()
        {
            childList.Clear();
        }

        public void AddDtc(IDiagnosticTroubleCode dtc)
        {
            AddChild(dtc);
        }
        #endregion

        #region IMalDiagnosticTroubleCodeDop Implementation

        /// <summary>
        /// Same children as the IDtcDop view, typed for the MAL interface; the same cast rule
        /// applies.
        /// </summary>
        public List<IMalDiagnosticTroubleCode> TroubleCodeList
        {
            get
            {
                List<IMalDiagnosticTroubleCode> retval = new List<IMalDiagnosticTroubleCode>();
                foreach (DiagnosticTroubleCode troubleCode in childList)
                    retval.Add(troubleCode);
                return retval;
            }
        }

        #endregion
    }
}
