/*
 * Wraps imported FlexRay signals, lets several signals share one time stream passed through a ref
 * variable, and makes display names unique when signals share a name.
 */
using CALVETIX.IPEmotion.Acquisition.Base;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CALVETIX.IPEmotion.DataPool
{
    public class FlexraySignalInfo : SignalInfo
    {
        private FlexraySignalInfo(ImporterSignal signal)
            : base(signal)
        {
        }

        private FlexraySignalInfo(ImporterSignal signal, FileStream timeStream)
            : base(signal, timeStream)
        {
        }

        /// <summary>
        /// The first call, with a null stream, builds an info with its own stream and publishes
        /// that stream through the ref. Later calls with the same variable reuse it. Unlike the CAN
        /// factory, there is no multiplexing check.
        /// </summary>
        public static SignalInfo CreateFlexRayInfo(ImporterSignal importerSignal, ref FileStream messageTimeStream)
        {
            SignalInfo signalInfo;
            if (messageTimeStream == null)
            {
                signalInfo = CreateFlexRayInfo(importerSignal);
                messageTimeStream = signalInfo.TimeStream;
            }
            else
                signalInfo = new FlexraySignalInfo(importerSignal, messageTimeStream);

            return signalInfo;
        }

        public static SignalInfo CreateFlexRayInfo(ImporterSignal importerSignal)
        {
            return new FlexraySignalInfo(importerSignal);
        }

        private ImporterFlexRaySignal FlexRaySignal
        {
            get { return Signal as ImporterFlexRaySignal; }
        }


        /// <summary>
        /// Same renaming as the CAN version, but it matches on FrameId and always uses the
        /// "FlexRay" prefix. For example, InterfaceNo 1 yields "/FlexRay 02". Only the last
        /// matching entry decides this signal's final name, because each match resets it to
        /// Reference.
        /// </summary>
        public override void CheckSignalName(List<SignalInfo> signalInfos)
        {
            foreach (var info in signalInfos.OfType<FlexraySignalInfo>())
            {
                if (info.Signal.Name != Signal.Name)
                    continue;

                info.SignalName = info.Signal.Reference;
                SignalName = Signal.Reference;

                if (info.FlexRaySignal.FrameId == FlexRaySignal.FrameId)
                {
                    string prefix = "FlexRay";
                    info.SignalName += string.Format("/{0} {1:00}", prefix, info.InterfaceNo + 1);
                    SignalName += string.Format("/{0} {1:00}", prefix, InterfaceNo + 1);
                }
            }

        }
    }
}
