/*
 * A marker channel: a text variable channel that sends a timestamped byte payload to the running
 * acquisition through Channel.RtSetMarkerValue, and traces any failure instead of passing it on.
 * It adds no properties of its own and produces no macro code.
 */
using System.Collections.Generic;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using System;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelMarker : ChannelVariableText
    {
        public void SetMarkerValue(Int64 fileTime, UInt16 dataSize, byte[] data) {
            try
            {
                // Any exception from this call is caught below and traced as an error with the
                // marker's name, so callers never see the failure and get no result to check.
                Channel.RtSetMarkerValue((UInt32)this.ID, fileTime, dataSize, data);
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error,
                               IpeTrace.Filter.Base,
                               "SYSTEM", "Marker {0}: {1} not set", Name, ex.ToString());
            }
        }

        static private Dictionary<string, string> commands;
        public override Dictionary<string, string> KnownProperties {
            get {
                if (commands != null)
                    return commands;

                commands = new Dictionary<string, string>(base.KnownProperties);

                return commands;
            }
        }

        /// <summary>
        /// HierarchieToScriptCode
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            return string.Empty;
        }
    }
}
