/*
 * Holds trouble code DOPs as its children, added one at a time with AddDtcDop and removed together
 * with ClearDtcDops.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class DiagnosticTroubleCodeDopList : ValueObjectEx
    {
        #region IMalDtcDopList Implementation

        /// <summary>
        /// Returns a fresh list on each read; each child is cast to DiagnosticTroubleCodeDop, so a
        /// child of another type throws.
        /// </summary>
        public IList<IDtcDop> DiagnosticTroubleCodeDops
        {
            get
            {
            List < IDtcDop> dopList = new List<IDtcDop>();
                foreach (DiagnosticTroubleCodeDop dop in childList)
                {
                    dopList.Add(dop);
                }
                return dopList;
            }
        }

        public void ClearDtcDops()
        {
            childList.Clear();
        }

        public void AddDtcDop(IDtcDop dtcDop)
        {
            AddChild(dtcDop);
        }

        #endregion
    }
}
