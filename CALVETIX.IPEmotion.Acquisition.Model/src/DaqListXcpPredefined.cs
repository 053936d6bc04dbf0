/*
 * A predefined XCP DAQ list that holds its ODTs as child nodes. AddOdt and RemoveOdt wrap the
 * child-list calls with ODT set-up and tear-down. Both OdtList views build a new list from the
 * current children on every read, so editing a returned list does not add or remove children.
 */
#region ZalteTra General namespace import

using System;
using System.Collections.Generic;

using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.MalApi;
#endregion ZalteTra General namespace import


namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Predefined XCP DAQ list.
    /// </summary>
    [Serializable]
    public class DaqListXcpPredefined : DaqListXcp, CALVETIX.Acquisition.Model.IXcpPredefinedDaqList, CALVETIX.IPEmotion.Acquisition.MalApi.IMalDaqListXcpPredefined
    {
        #region constructors

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public DaqListXcpPredefined()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DaqListXcpPredefined(IDServer idServer)
            : base(idServer)
        {
        }

        /// <summary>
        /// The argument must be an Odt, or the casts throw. Parent is set and InitAfterCreation
        /// runs before the ODT joins the child list. The Created change fires only after AddChild.
        /// </summary>
        public void AddOdt(IOdt odt)
        {
            odt.Parent = this;
            ((Odt)odt).InitAfterCreation();
            base.AddChild(odt);
            ((Odt)odt).FireNodeChange(ConfigurationActions.Created);
        }

        public IOdtList OdtList
        {
            get 
            {
                // A fresh collection on each read, filled in child order.
                OdtCollection result = new OdtCollection();
                foreach(Odt odt in GetChildListWithType(typeof(Odt),true))
                {
                    result.Add(odt);
                }
                return result;
            }
        }

        /// <summary>
        /// The argument must be an Odt. PrepareRemove runs while the ODT is still a child, before
        /// RemoveChild detaches it.
        /// </summary>
        public void RemoveOdt(IOdt odt)
        {
            ((Odt)odt).PrepareRemove();
            RemoveChild(odt);
        }
        #endregion constructor
        #region IMalDaqListXcp Member
        /// <summary>
        /// An explicit implementation for the MAL API. It filters childList by the runtime type Odt
        /// and keeps child order.
        /// </summary>
        List<CALVETIX.IPEmotion.Acquisition.MalApi.IMalOdt> CALVETIX.IPEmotion.Acquisition.MalApi.IMalDaqListXcpPredefined.OdtList
        {
            get
            {
                List<CALVETIX.IPEmotion.Acquisition.MalApi.IMalOdt> list = new List<CALVETIX.IPEmotion.Acquisition.MalApi.IMalOdt>();
                foreach (AcquisitionNode child in childList)
                {
                    if (child is Odt) list.Add((child as Odt));
                }
                return list;
            }
        }

        #endregion
    }
}
