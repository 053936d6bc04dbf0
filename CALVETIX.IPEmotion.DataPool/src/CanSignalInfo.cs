/*
 * Wraps imported CAN or LIN signals and makes their display names unique when several signals
 * share a name. Signals of one non-multiplexed message can share a single time stream. When the
 * ref-stream factory is called for each signal of a message with the same variable, the first call
 * creates the stream and later calls reuse it.
 */
using CALVETIX.IPEmotion.Acquisition.Base;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CALVETIX.IPEmotion.DataPool
{
    public class CanSignalInfo : SignalInfo
    {
        /// <summary>
        /// Selects the "LIN" prefix instead of "CAN" in CheckSignalName. The prefix is taken from
        /// this instance for both renamed signals.
        /// </summary>
        private readonly bool isLinFrame;

        private CanSignalInfo(ImporterSignal signal, bool isLinFrame)
            : base(signal)
        {
            this.isLinFrame = isLinFrame;
        }

        private CanSignalInfo(ImporterSignal signal, FileStream timeStream, bool isLinFrame)
           : base(signal, timeStream)
        {
            this.isLinFrame = isLinFrame;
        }

        /// <summary>
        /// When the stream is null or the message is multiplexed, a new info with its own stream is
        /// built and that stream is written back through the ref. For a multiplexed message, each
        /// call overwrites the ref, so none of its signals share a stream.
        /// </summary>
        public static SignalInfo CreateCanInfo(ImporterSignal importerSignal, bool isLinFrame, CanDbMessage canMessage, ref FileStream messageTimeStream)
        {
            SignalInfo signalInfo;
            // Because multiplexed signals are always in a single interface
            // timestream share can only be used if the message is not multiplexed.
            if (messageTimeStream == null || canMessage.ContainsMultiplexedSignals)
            {
                signalInfo = CreateCanInfo(importerSignal, isLinFrame);
                messageTimeStream = signalInfo.TimeStream;
            }
            else
                signalInfo = new CanSignalInfo(importerSignal, messageTimeStream, isLinFrame);

            return signalInfo;
        }

        public static SignalInfo CreateCanInfo(ImporterSignal importerSignal, bool isLinFrame)
        {
            return new CanSignalInfo(importerSignal, isLinFrame);
        }

        private CanDbSignal CanDbSignal
        {
            get { return Signal as CanDbSignal; }
        }


        /// <summary>
        /// For each CAN info with the same Signal.Name, both names are reset to their Reference. If
        /// the CAN IDs also match, each name gets a suffix built from InterfaceNo + 1; for example,
        /// InterfaceNo 0 on a LIN frame adds "/LIN 01". Because SignalName is reset on every match,
        /// the last matching entry decides this signal's name.
        /// </summary>
        public override void CheckSignalName(List<SignalInfo> signalInfos)
        {
            foreach (var info in signalInfos.OfType<CanSignalInfo>())
            {
                if (info.Signal.Name != Signal.Name)
                    continue;

                info.SignalName = info.Signal.Reference;
                SignalName = Signal.Reference;

                if (info.CanDbSignal.CanID == CanDbSignal.CanID)
                {
                    string prefix = "CAN";
                    if (isLinFrame)
                        prefix = "LIN";

                    info.SignalName += string.Format("/{0} {1:00}", prefix, info.InterfaceNo + 1);
                    SignalName += string.Format("/{0} {1:00}", prefix, InterfaceNo + 1);
                }
            }

        }

    }
}
