/*
 * Wraps a native scope in RtKernel.dll that samples a list of channels with a time base, block
 * factor and trigger formula. While the handle is negative no native scope exists, so setters and
 * channel changes only store their values; once Transfer has created the scope, changing time
 * base, block factor, trigger formula or channels calls Reset then Transfer to rebuild it.
 * Transfer lays out each channel in a memory-mapped file and starts a background thread that
 * raises DataPresent whenever a named event is signalled. Reset removes the native scope, stops
 * that thread and closes the mapped file.
 */
namespace CALVETIX.IPEmotion.Acquisition
{
    using CALVETIX.IPEmotion.Acquisition.Base;
    using CALVETIX.IPEmotion.Acquisition.Model;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Base.ErrorHandling;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Threading;

    public class Scope : IpeMotionNode, IScope
    {
        /// <summary>
        /// The native functions return 0 on success; every caller here turns any other value into a
        /// RuntimeException. RtAddScope writes the new scope handle through the ref parameter.
        /// </summary>
        [DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
        protected static extern uint RtAddScope(ref int scopeHandle, double timeBase, double blockFactor, string triggerFormula, int channelCount, int[] channelIds);

        [DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
        protected static extern uint RtSetScopeState(int scopeHandle, uint newState);

        [DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
        protected static extern uint RtRemoveScope(int scopeHandle);

        /// <summary>
        /// State codes passed to RtSetScopeState by Freeze, Unfreeze and Transfer.
        /// </summary>
        private const uint stateInactive = 0x01;
        private const uint stateActive      = 0x01;
        private const uint stateFrozen      = 0x03;
        private const uint stateUnfrozen    = 0x01;


        private bool active;
        private TimeSpan timeBase;
        private double blockFactor;
        private ChannelFormula triggerFormulaChannel;
        private List<IScopeChannel> channelList;
        /// <summary>
        /// A value of -1 means no native scope exists; most members test the sign before calling
        /// into RtKernel.dll.
        /// </summary>
        private int scopeHandle;
        /// <summary>
        /// Index 0 is the named event that signals new data, index 1 is the stop event that Reset
        /// sets to end the receive thread.
        /// </summary>
        private readonly EventWaitHandle[] dataReceiveThreadHandles;
        private Thread dataReceiveThread;
        private MemoryMappedFile dataMmf;

        public Scope()
        {
            // A new scope has no native counterpart until Transfer runs.
            this.scopeHandle = -1;
            this.dataReceiveThreadHandles = new EventWaitHandle[2];
            this.triggerFormulaChannel = new ChannelFormula();
            // The default trigger formula is "1".
            this.triggerFormulaChannel.Formula = "1";
            this.blockFactor = 1.0;
            this.channelList = new List<IScopeChannel>();
        }


        public ChannelFormula TriggerFormulaChannel
        {
            get { return this.triggerFormulaChannel; }
        }

        public event EventHandler DataPresent;

        public bool Active
        {
            get { return this.active; }

            set
            {
                if (this.active == value)
                {
                    return;
                }

                // The field is updated before the handle check, so a value set before Transfer is
                // stored here and sent when the scope is created.
                this.active = value;
                if (this.scopeHandle < 0)
                {
                    return;
                }

                // The native state is 1 for active and 0 for inactive.
                uint state = this.active ? 1u : 0u;
                uint ret = Scope.RtSetScopeState(this.scopeHandle, state);
                if (ret != 0)
                {
                    throw new RuntimeException();
                }
            }
        }

        public TimeSpan TimeBase
        {
            get { return this.timeBase; }

            set
            {
                if (this.timeBase == value)
                {
                    return;
                }

                this.timeBase = value;
                if (this.scopeHandle < 0)
                {
                    return;
                }

                // Transfer returns early while a handle exists, so Reset must run first for the
                // new time base to reach a rebuilt scope.
                this.Reset();
                this.Transfer();
            }
        }

        public double BlockFactor
        {
            get { return this.blockFactor; }

            set
            {
                if (this.blockFactor == value)
                {
                    return;
                }

                this.blockFactor = value;
                if (this.scopeHandle < 0)
                {
                    return;
                }

                this.Reset();
                this.Transfer();
            }
        }

        public string TriggerFormula
        {
            get { return this.triggerFormulaChannel.Formula; }

            set
            {
                if (this.triggerFormulaChannel.Formula == value)
                {
                    return;
                }

                this.triggerFormulaChannel.Formula = value;
                if (this.scopeHandle < 0)
                {
                    return;
                }

                this.Reset();
                this.Transfer();
            }
        }

        // change channel list
        public void AddChannel(IScopeChannel channel)
        {
            // Channels added before Transfer are kept in the list and included when Transfer
            // builds the ID array.
            this.channelList.Add(channel);
            if (this.scopeHandle < 0)
            {
                return;
            }

            this.Reset();
            this.Transfer();
        }

        public void RemoveChannel(IScopeChannel channel)
        {
            this.channelList.Remove(channel);
            if (this.scopeHandle < 0)
            {
                return;
            }

            this.Reset();
            this.Transfer();
        }

        public void Freeze()
        {
            if (this.scopeHandle < 0)
            {
                return;
            }

            // Freeze and Unfreeze do nothing before Transfer has created the scope.
            uint ret = Scope.RtSetScopeState(this.scopeHandle, Scope.stateFrozen);
            if (ret != 0)
            {
                throw new RuntimeException();
            }
        }

        public void Unfreeze()
        {
            if (this.scopeHandle < 0)
            {
                return;
            }

            uint ret = Scope.RtSetScopeState(this.scopeHandle, Scope.stateUnfrozen);
            if (ret != 0)
            {
                throw new RuntimeException();
            }
        }

        public void Transfer()
        {
            // Calling Transfer again while the scope exists has no effect.
            if (this.scopeHandle >= 0)
            {
                return;
            }

            int channelCount = this.channelList.Count;
            int[] channelIds = new int[channelCount];
            for (int i = 0; i < channelCount; i++)
            {
                // Each scope channel's Channel must be a Channel; IDs are passed in list order.
                channelIds[i] = ((Channel)this.channelList[i].Channel).ID;
            }

            // The time base is passed in seconds, for example 20 ms gives 20 / 1000.0 = 0.02.
            uint ret = Scope.RtAddScope(
                ref this.scopeHandle, 
                this.timeBase.TotalMilliseconds / 1000.0, 
                this.blockFactor,
                this.triggerFormulaChannel.Formula,
                channelCount,
                channelIds);
            if (ret != 0)
            {
                // Restores the "no scope" marker so later calls do not use a failed handle.
                this.scopeHandle = -1;
                throw new RuntimeException();
            }

            // For process 1234 and handle 5 this gives "Scope_1234_5", which is used with the
            // "Mmf_" and "Event_" prefixes below.
            string name = string.Format("Scope_{0}_{1}", Process.GetCurrentProcess().Id, this.scopeHandle);
            this.dataMmf = new MemoryMappedFile();
            // Starts at 8; each InitAcquisition advances the offset by reference, so after the
            // loop it holds the total size handed to Open.
            int scopeDataMmfOffset = 8;
            foreach (var item in this.channelList)
            {
                var channel = ((ScopeChannel)item);
                channel.InitAcquisition(this.dataMmf, ref scopeDataMmfOffset, this.TimeBase);
            }
            // The file is opened only after every channel has been laid out, because only then is
            // the size known.
            this.dataMmf.Open("Mmf_" + name, scopeDataMmfOffset);

            this.dataReceiveThreadHandles[0] = new EventWaitHandle(
                false,
                EventResetMode.ManualReset,
                "Event_" + name);
            // The stop event is unnamed and only set by Reset.
            this.dataReceiveThreadHandles[1] = new EventWaitHandle(
                false,
                EventResetMode.ManualReset);

            // A background thread does not keep the process alive.
            this.dataReceiveThread = new Thread(this.DataReceiveThread)
            {
                Name = "Acquisition.Scope.DataReceiveThread",
                IsBackground = true,
                Priority = ThreadPriority.BelowNormal
            };
            this.dataReceiveThread.Start();

            // A stored Active state is sent to the newly created scope.
            if (this.active)
            {
                ret = Scope.RtSetScopeState(this.scopeHandle, Scope.stateActive);
                if (ret != 0)
                {
                    throw new RuntimeException();
                }
            }
        }


        private void DataReceiveThread()
        {
            while (true)
            {
                // WaitAny returns the lowest index among signalled handles, so pending data is
                // handled before a stop request.
                int handle = EventWaitHandle.WaitAny(this.dataReceiveThreadHandles);
                if (handle == 0)
                {
                    if (this.DataPresent != null)
                    {
                        // Handlers run on the receive thread, not on the thread that created the
                        // scope.
                        this.DataPresent(this, null);
                    }
                    // The data event is manual-reset, so without this reset WaitAny would return 0
                    // again at once.
                    this.dataReceiveThreadHandles[0].Reset();
                }
                else if (handle == 1)
                {
                    break;
                }
            }

            // The thread closes and clears both handles itself when it leaves the loop.
            if (this.dataReceiveThreadHandles[0] != null)
            {
                this.dataReceiveThreadHandles[0].Close();
            }
            this.dataReceiveThreadHandles[0] = null;

            if (this.dataReceiveThreadHandles[1] != null)
            {
                this.dataReceiveThreadHandles[1].Close();
            }
            this.dataReceiveThreadHandles[1] = null;
        }

        public void Reset()
        {
            if (this.scopeHandle < 0)
            {
                return;
            }

            uint ret = Scope.RtRemoveScope(this.scopeHandle);
            // The handle is cleared before the result is checked, so the scope counts as removed
            // even when RtRemoveScope reports an error and the exception skips the rest of Reset.
            this.scopeHandle = -1;

            if (ret != 0)
            {
                throw new RuntimeException();
            }

            // The stop event is null when the thread has already exited and cleared the handles.
            if (this.dataReceiveThreadHandles[1] != null)
            {
                if (!this.dataReceiveThreadHandles[1].Set())
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "ACQUISITION", "Scope handle not set");
                }

                // Polls the thread every 100 ms and calls Abort once 500 ms have passed.
                int waitSum = 0;
                while (this.dataReceiveThread.IsAlive)
                {
                    Thread.Sleep(100);
                    waitSum += 100;
                    if (waitSum >= 500) // [ms]
                    {
                        this.dataReceiveThread.Abort();
                        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "ACQUISITION", "Scope thread aborted");
                    }
                }
                this.dataReceiveThread = null;
            }

            // The mapped file is closed after the receive thread has been stopped.
            this.dataMmf.Close();
        }
    }
}
