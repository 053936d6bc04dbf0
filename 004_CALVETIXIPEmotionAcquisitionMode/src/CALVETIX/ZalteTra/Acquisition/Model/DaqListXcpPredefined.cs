#region ZalteTra General namespace import

using System;
using System.Collections.Generic;

using CALVETIX.Acquisition.Model;
using CALVETIX.ZalteTra.DataPool;
using CALVETIX.ZalteTra.Model;
using Ipe = CALVETIX.ZalteTra.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types.Database;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.ZalteTra.Acquisition.MalPool;
using CALVETIX.ZalteTra.Acquisition.MalApi;
using CALVETIX.ZalteTra.Acquisition.MalPoolEx;
#endregion ZalteTra General namespace import


namespace CALVETIX.ZalteTra.Acquisition.Model
{
    /// <summary>
    /// Predefined XCP DAQ list.
    /// </summary>
    [Serializable]
    public class DaqListXcpPredefined : DaqListXcp, CALVETIX.Acquisition.Model.IXcpPredefinedDaqList, CALVETIX.ZalteTra.Acquisition.MalApi.IMalDaqListXcpPredefined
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
        /// The order matters: set the parent, initialise, attach, and only then fire Created, so
        /// listeners see a linked ODT.
        /// </summary>
        public void AddOdt(IOdt odt)
        {
            odt.Parent = this;
            ((Odt)odt).InitAfterCreation();
            base.AddChild(odt);
            ((Odt)odt).FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// Returns a new snapshot on each call, so adding to it does not change the DAQ list; use
        /// AddOdt and RemoveOdt for that.
        /// </summary>
        public IOdtList OdtList
        {
            get 
            {
                OdtCollection result = new OdtCollection();
                foreach(Odt odt in GetChildListWithType(typeof(Odt),true))
                {
                    result.Add(odt);
                }
                return result;
            }
        }

        /// <summary>
        /// PrepareRemove runs while the ODT is still attached, before it is detached.
        /// </summary>
        public void RemoveOdt(IOdt odt)
        {
            ((Odt)odt).PrepareRemove();
            RemoveChild(odt);
        }
        #endregion constructor
        #region IMalDaqListXcp Member
        /// <summary>
        /// Scans only direct children, unlike OdtList, which passes true to GetChildListWithType.
        /// </summary>
        List<CALVETIX.ZalteTra.Acquisition.MalApi.IMalOdt> CALVETIX.ZalteTra.Acquisition.MalApi.IMalDaqListXcpPredefined.OdtList
        {
            get
            {
                List<CALVETIX.ZalteTra.Acquisition.MalApi.IMalOdt> list = new List<CALVETIX.ZalteTra.Acquisition.MalApi.IMalOdt>();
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
