/*
 * Extends the XCP DAQ list with a CAN identifier kept as a recordable parameter under the key
 * "canId". The key ties three paths together: the CanID property, the copy made on paste, and the
 * scripting entry in KnownProperties. A real change to the value fires a ConfiguredRtInit node
 * change.
 */
#region ZalteTra General namespace import

using System;
using System.Collections.Generic;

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
    /// XCP DAQ list on CAN.
    /// </summary>
    public partial class DaqListXcpCan : DaqListXcp, CALVETIX.Acquisition.Model.IXcpDaqCan, CALVETIX.IPEmotion.Acquisition.MalApi.IMalDaqListXcpCan
    {
        /// <summary>
        /// Used both as the storage key in GetValue and SetOrAddRecordableValue and as the
        /// KnownProperties key, so renaming it changes both lookups together.
        /// </summary>
        public const string PARAMETER_CAN_ID = "canId";

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public DaqListXcpCan()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DaqListXcpCan(IDServer idServer)
            : base(idServer)
        {
        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base paste runs first, so the base settings are copied even when the source is
            // not a DaqListXcpCan and the method returns early.
            base.EditPaste(sourceNode, insertIndex);
            DaqListXcpCan _sourceNode = sourceNode as DaqListXcpCan;
            if (_sourceNode == null) return;

            // A failure while copying the CAN ID is only traced as a configuration warning, so the
            // base part of the paste is kept.
            try
            {
                this.CanID = _sourceNode.CanID;
            }
            catch (Exception e)
            {
                CALVETIX.Shared.Base.ErrorHandling.IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.CONFIGURATION,
                    "CONFIGURATION","Paste-DaqListXcp {0}: {1}",this.Name, e.ToString());
            }
        }

        #region IMalDaqListXcpCan Members

        public uint CanID
        {
            get
            {
                // A list whose CAN ID was never set reads as 0.
                return (uint)GetValue(PARAMETER_CAN_ID, (uint)0);
            }
            set
            {
                // An equal value returns early without firing a node change, so setting 0x100
                // twice fires only once.
                if (value == CanID) return;
                SetOrAddRecordableValue(PARAMETER_CAN_ID, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        #endregion

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The map is built once from the base map plus the CAN ID entry and then reused,
                // so later changes to the base map do not reach it.
                if (commands == null)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands.Add(PARAMETER_CAN_ID, "GetInterface(\"IDaqListXCPonCAN\").CanId");
                }
                return commands;
            }
        }

    }
}
