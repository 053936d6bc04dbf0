/*
 * Runs long configuration and hardware operations on background threads, relays their progress to
 * listeners, keeps a per-user object pool saved as XML, turns workspace commands into VBScript
 * lines for macro recording, and exposes the workspace events. CheckConfiguration is the one
 * caller shown: it suspends configuration changes, raises a progress event, starts a worker, and
 * polls it every 500 ms while pumping the message loop. When the worker ends, it resumes changes,
 * raises a closing event and throws if the shared ThreadExchangeData holds a nonzero Result. The
 * other workers run through RunWorkerStep, which turns cancellation and exceptions into Result
 * codes; kernel-backed steps go through CallKernel, which passes the saved configuration to a
 * kernel entry point in a temporary file. Event subscriptions use compare-exchange loops, so
 * adding and removing handlers needs no lock.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.Properties;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.ViewOnline.Model;
using CALVETIX.IPEmotion.ViewBase.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.IPEmotion.License;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

namespace CALVETIX.IPEmotion.Acquisition
{
    public partial class AcquisitionWorkspace : IAcquisitionWorkspace, IScopeWorkspace, ITrafficAnalyzerWorkspace, ITrafficGeneratorWorkspace, IMacroRecording
    {
        #region public members

        /// <summary>
        /// Blocks the calling thread until the worker ends, but keeps its message loop running
        /// through Application.DoEvents. One OperationProgressEventArgs instance is changed and
        /// raised again for every event, so a listener that keeps the reference sees later changes.
        /// A nonzero Result, from the worker or from this method's own catch, ends in a
        /// RuntimeException.
        /// </summary>
        public void CheckConfiguration()
        {
            #region Local Variables

            StringBuilder curStep;
            OperationProgressEventArgs progress;
            string newStep;
            Thread thrdCheckConfiguration;
            ThreadExchangeData exchangeData;
            #endregion

            // The capacity of 256 matches the maxLength passed to GetCurrentOperation in the
            // polling loop.
            curStep = new StringBuilder(256);
            progress = new OperationProgressEventArgs(Resources.CHECK_CONFIGURATION, Resources.CHECK_CONFIGURATION);
            thrdCheckConfiguration = new Thread(new ParameterizedThreadStart(CheckConfigurationThread));

            thrdCheckConfiguration.Name = "Acquisition.Workspace.CheckConfigurationThread";
            // A background thread does not keep the process alive if the application exits during
            // the check.
            thrdCheckConfiguration.IsBackground = true;
            // Shared with the worker, which writes a failure code into Result. It is read only in
            // the finally block, after the polling loop has seen the thread end or an exception
            // has stopped the loop.
            exchangeData = new ThreadExchangeData();
            
            try
            {
                // Paired with ResumeConfigurationChange in the finally block, so every path that
                // enters the try resumes configuration changes again.
                AcquisitionConfiguration.SuspendConfigurationChange();
                // The first event carries the constructor's initial state with CHECK_CONFIGURATION
                // as both title and step. Only after that is the state switched to running for the
                // step updates.
                if (null != operationProgressEvent)
                {
                    operationProgressEvent(this, progress);
                }
                progress.State = OperationProgressStates.OPERATION_RUNNING;

                MemoryManagement.DoLargeObjectCleanup();
                thrdCheckConfiguration.Start(exchangeData);
                // A step event is raised only when GetCurrentOperation returns 0 and the text is
                // non-empty and differs from the last step sent. Example: the step starts as
                // CHECK_CONFIGURATION; if the worker publishes that same text, nothing is raised;
                // if it publishes "B", an event with step "B" is raised once, and later polls that
                // still read "B" raise nothing. A step that starts and ends between two polls is
                // never reported.
                while (thrdCheckConfiguration.IsAlive)
                {
                    Thread.Sleep(500);
                    Application.DoEvents();
                    if (GetCurrentOperation(curStep, 256) == 0 &&
                        (curStep.ToString() != progress.Step &&
                         curStep.ToString() != String.Empty))
                    {
                        newStep = curStep.ToString();
                        progress.Step = newStep;
                        if (null != operationProgressEvent)
                        {
                            operationProgressEvent(this, progress);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "ACQUISITION", "AcquisitionWorkspace: CheckConfigurtion: {0}", ex.ToString());
                exchangeData.Result = 0x80004005;
            }
            finally
            {
                AcquisitionConfiguration.ResumeConfigurationChange();
                // The closing event carries an empty title and the ACQUISITION_MODE_OFF state; listeners can rely
                // on it being raised once per call, whether the check succeeded or not.
                progress.Title = String.Empty;
                // This finished event is raised on every path through the try, so a progress
                // display opened by the first event can close.
                progress.State = OperationProgressStates.OPERATION_FINISHED;
                if (null != operationProgressEvent)
                {
                    operationProgressEvent(this, progress);
                }
                // The exception is raised only after configuration changes are resumed and the
                // ACQUISITION_MODE_OFF event is sent, so callers never see a suspended configuration or a progress
                // display left open.
                if (exchangeData.Result != 0)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, "ACQUISITION", "AcquisitionWorkspace: CheckConfiguration failed: {0}", exchangeData.Result);
                    // Details of the thrown exception come from errorMessage, the buffer that the
                    // kernel calls in this class fill.
                    ThrowRtRuntimeException(Resources.ERROR_CHECKING_CONFIGURTION);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread that CheckConfiguration starts. With no configuration it
        /// returns without touching Result, which CheckConfiguration then treats as success. The UI
        /// culture is set so that resource strings used on this thread follow the application
        /// culture. Publishing the operation name lets the polling loop show it.
        /// </summary>
        public void CheckConfigurationThread(object args)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(ApplicationSettings.ApplicationCulture);
                isInRtKernel = false;
                if (null == AcquisitionConfiguration)
                {
                    return;
                }
                AcquisitionConfiguration.SetCurrentOperation(Resources.CHECK_CONFIGURATION);
                AcquisitionConfiguration.CheckConfiguration();
            }
            catch (Exception ex)
            {
                // Exceptions are kept on the worker side and reported only through Result, because
                // an exception left unhandled on a worker thread would not reach
                // CheckConfiguration.
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "SYSTEM", "CheckConfigurationThread: {0} ({1})", ex.ToString(), ex.StackTrace);
                ((ThreadExchangeData)args).Result = 0x80004005;
            }
        }

        /// <summary>
        /// Runs one step of a worker thread as CheckConfigurationThread does: the step returns true
        /// when the operation was canceled; an exception becomes the failure code in Result.
        /// </summary>
        private void RunWorkerStep(object args, string operation, Func<bool> step)
        {
            // Unlike CheckConfigurationThread, there is no null check: a missing configuration
            // throws in SetCurrentOperation and ends as the failure code. When the step returns
            // true, Result is overwritten with OperationCanceled even if a kernel call had set it.
            // When the step returns false, the step's own Result stays.
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(ApplicationSettings.ApplicationCulture);
                isInRtKernel = false;
                AcquisitionConfiguration.SetCurrentOperation(operation);
                if (step())
                {
                    ((ThreadExchangeData)args).Result = OperationCanceled;
                }
            }
            catch (Exception ex)
            {
                // The trace text begins with the localized operation name, so each worker's
                // failures can be told apart in the log.
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "SYSTEM", "{0}: {1} ({2})", operation, ex.ToString(), ex.StackTrace);
                ((ThreadExchangeData)args).Result = 0x80004005;
            }
        }

        /// <summary>
        /// Hands the configuration to the kernel in a temporary file, as a node's commands do; the
        /// kernel's result goes to the caller in Result. True when the kernel succeeded.
        /// </summary>
        private bool CallKernel(object args, Func<string, StringBuilder, ushort, uint> kernelEntry)
        {
            // Path.GetTempFileName creates an empty file and returns its path. The finally block
            // deletes the file whether saving or the kernel call succeeds or throws; an exception
            // still propagates to RunWorkerStep's catch.
            string fileName = Path.GetTempFileName();
            try
            {
                SaveAcquisitionConfiguration(fileName, true, false);
                ((ThreadExchangeData)args).Result = kernelEntry(fileName, errorMessage, 500);
            }
            finally
            {
                File.Delete(fileName);
            }
            // Returning false short-circuits the post-step in each caller and makes the step
            // return false. Example: the kernel returns 5, so the post-step does not run and
            // Result stays 5 instead of becoming OperationCanceled.
            return ((ThreadExchangeData)args).Result == 0;
        }

        private void DetectHardwareThread(object args)
        {
            // The step counts as canceled only when the kernel returns 0 and PostDetectHardware
            // then returns true. A kernel failure leaves the kernel's code in Result.
            RunWorkerStep(args, Resources.HARDWARE_DETECTION, () => CallKernel(args, RtDetectHardware) && AcquisitionConfiguration.PostDetectHardware(cancelOperationHandle));
        }

        private void InitHardwareThread(object args)
        {
            // The memory-mapped file must be sized before it is opened, so InitAcquisition runs
            // first and grows onlineDataMmfSize by what each node reserves.
            RunWorkerStep(args, Resources.HARDWARE_INIT, () =>
            {
                // The online data: the acquisition time (see GetAcquisitionTime), then the block of
                // each node that takes part, as its InitAcquisition reserves it.
                onlineDataMmfSize = 16;
                // onlineDataMmfSize is passed by ref and comes back as the total. Example: 16
                // bytes for the time, plus node blocks of 64 and 32 bytes, gives 112, which Open
                // then uses.
                AcquisitionConfiguration.InitAcquisition(onlineDataMmf, ref onlineDataMmfSize);
                // The mapping name includes the current process id, so processes running at the
                // same time open different mappings.
                onlineDataMmf.Open(string.Format("Mmf_Online_{0}", System.Diagnostics.Process.GetCurrentProcess().Id), onlineDataMmfSize);
                // If PreInitHardware returns true, the step counts as canceled and the kernel is
                // not called. Otherwise the kernel runs, and PostInitHardware runs only if the
                // kernel returns 0. The mapping is already open on every one of these paths.
                return AcquisitionConfiguration.PreInitHardware(cancelOperationHandle) || (CallKernel(args, RtInitHardware) && AcquisitionConfiguration.PostInitHardware(cancelOperationHandle));
            });
        }

        private void ResetHardwareThread(object args)
        {
            // Same kernel-then-post pattern as hardware detection, using the reset entry point and
            // PostResetHardware.
            RunWorkerStep(args, Resources.HARDWARE_RESET, () => CallKernel(args, RtResetHardware) && AcquisitionConfiguration.PostResetHardware(cancelOperationHandle));
        }

        private void SyncConfigurationThread(object args)
        {
            // Same kernel-then-post pattern as hardware detection, using the sync entry point and
            // PostSyncHardware.
            RunWorkerStep(args, Resources.HARDWARE_SYNC, () => CallKernel(args, RtSyncHardware) && AcquisitionConfiguration.PostSyncHardware(cancelOperationHandle));
        }

        private void MapHardwareThread(object args)
        {
            // No kernel call is made here. The step works on the MappingConfiguration carried in
            // args, so args must be a ThreadExchangeDataMapHardware; any other type throws inside
            // RunWorkerStep and ends as the failure code. The operation name is still published on
            // AcquisitionConfiguration.
            RunWorkerStep(args, Resources.HARDWARE_MAPPING, () => ((ThreadExchangeDataMapHardware)args).MappingConfiguration.PostDetectHardware(cancelOperationHandle));
        }

        /// <summary>
        /// Sets the kernel to the mode in args around the configuration's start steps.
        /// </summary>
        private void StartAcquisitionThread(object args)
        {
            // The step returns false, so this worker never reports cancellation. Result keeps the
            // kernel's code for the requested Mode, and PostStartAcquisition runs only when that
            // code is 0.
            RunWorkerStep(args, Resources.ACQUISITION_START, () =>
            {
                AcquisitionConfiguration.PreStartAcquisition();
                ThreadExchangeData data = (ThreadExchangeData)args;
                data.Result = RtSetAcquisitionMode(data.Mode, errorMessage, 500);
                if (data.Result == 0)
                {
                    AcquisitionConfiguration.PostStartAcquisition();
                }
                return false;
            });
        }

        /// <summary>
        /// Sets the kernel to the idle mode around the configuration's stop steps.
        /// </summary>
        private void StopAcquisitionThread(object args)
        {
            // Unlike the start worker, PostStopAcquisition runs whatever the kernel returns.
            // Result still carries the kernel's code for switching to the off mode.
            RunWorkerStep(args, Resources.ACQUISITION_STOP, () =>
            {
                AcquisitionConfiguration.PreStopAcquisition();
                ThreadExchangeData data = (ThreadExchangeData)args;
                data.Result = RtSetAcquisitionMode((ushort)AcquisitionMode.ACQUISITION_MODE_OFF, errorMessage, 500);
                AcquisitionConfiguration.PostStopAcquisition();
                return false;
            });
        }

        private void RunOffsetAdjustThread(object args)
        {
            // args must be a ThreadExchangeDataRunOffsetAdjust. The cast runs before
            // RunWorkerStep, outside its exception handling.
            var channels = ((ThreadExchangeDataRunOffsetAdjust)args).GroupedChannels;
            RunWorkerStep(args, Resources.HARDWARE_RUN_OFFSET_ADJUST, () =>
            {
                AcquisitionConfiguration.PreRunOffsetAdjust(channels);
                AcquisitionConfiguration.PostRunOffsetAdjust(channels);
                // Cancellation is checked only after both adjust steps have run. WaitOne(0) tests
                // the handle without blocking and returns true once OnOperationCanceled has set
                // it.
                return cancelOperationHandle.WaitOne(0);
            });
        }

        private void RunShuntCheckThread(object args)
        {
            // args must be a ThreadExchangeDataRunShuntCheck. The cast runs before RunWorkerStep,
            // outside its exception handling.
            var channels = ((ThreadExchangeDataRunShuntCheck)args).GroupedChannels;
            RunWorkerStep(args, Resources.HARDWARE_RUN_SHUNT_CHECK, () =>
            {
                AcquisitionConfiguration.PreRunShuntCheck(channels);
                AcquisitionConfiguration.PostRunShuntCheck(channels);
                // As with the offset adjust, cancellation is tested only after both shunt-check
                // steps.
                return cancelOperationHandle.WaitOne(0);
            });
        }

        private void AdjustConfigurationToSensorDatabaseThread(object args)
        {
            // Does no adjusting of its own: it publishes the operation name and reports whether
            // cancellation has been requested.
            RunWorkerStep(args, Resources.ADJUST_TO_SENSOR_DATABASE, () => cancelOperationHandle.WaitOne(0));
        }

        /// <summary>
        /// Shuts the configuration down in the kernel, between the configuration's exit steps.
        /// </summary>
        private void ExitConfiguration()
        {
            // Before the first configuration is made there is none to tell.
            AcquisitionConfiguration?.PreExitConfiguration();
            // The kernel is told to exit even when there is no configuration. Its return value is
            // not checked, so errorMessage may keep the kernel's text for a later exception.
            RtExitConfiguration(errorMessage, 500);
            AcquisitionConfiguration?.PostExitConfiguration();
        }

        /// <summary>
        /// The progress of a worker is read from the configuration, which the workers update.
        /// </summary>
        private uint GetCurrentOperation(StringBuilder message, ushort maxLength)
        {
            // A return of 0 is what CheckConfiguration takes as a readable step. This call has no
            // null check, unlike the exit steps.
            return AcquisitionConfiguration.GetCurrentOperation(message, maxLength);
        }

        /// <summary>
        /// Resets the hardware before it is initialized, as the reset worker does.
        /// </summary>
        private void ForceSystemReset()
        {
            // Runs on the caller's thread and makes no kernel call or temporary file, unlike
            // ResetHardwareThread. The cancel result of PostResetHardware is discarded.
            AcquisitionConfiguration.PreResetHardware();
            AcquisitionConfiguration.PostResetHardware(cancelOperationHandle);
        }

        private void ThrowRtRuntimeException(string description)
        {
            // Details takes the text that the last kernel call wrote into errorMessage.
            throw new RuntimeException(description) { Details = errorMessage.ToString() };
        }

        private void FireAcquisitionModeChanging(object sender, AcquisitionModeChangeEventArgs e)
        {
            // ?.Invoke reads the field once; with no subscriber nothing is raised.
            acquisitionModeChangedStartEvent?.Invoke(sender, e);
        }

        private void FireAcquisitionModeChanged(object sender, AcquisitionModeChangeEventArgs e)
        {
            acquisitionModeChangedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Each accessor reads the current list, builds a new combined or reduced delegate, and
        /// stores it only if the field still holds what was read; otherwise it retries with the
        /// newer value. Example: A reads null and builds h1 while B stores h2; A's compare-exchange
        /// returns h2, which is not null, so A retries and stores h2+h1.
        /// </summary>
        public event OperationProgressEventHandler OperationProgress
        {
            add
            {
                OperationProgressEventHandler eventHandler = this.operationProgressEvent;
                OperationProgressEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    OperationProgressEventHandler updated = (OperationProgressEventHandler)Delegate.Combine(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<OperationProgressEventHandler>(ref this.operationProgressEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
            // Delegate.Remove drops the last occurrence of the handler. Removing a handler that is
            // not subscribed leaves the list unchanged, and the loop ends on its first pass.
            remove
            {
                OperationProgressEventHandler eventHandler = this.operationProgressEvent;
                OperationProgressEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    OperationProgressEventHandler updated = (OperationProgressEventHandler)Delegate.Remove(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<OperationProgressEventHandler>(ref this.operationProgressEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
        }

        /// <summary>
        /// Backs FireAcquisitionModeChanging with the same lock-free add and remove loop.
        /// </summary>
        public event AcquisitionModeChangeEventHandler AcquisitionModeChanging
        {
            add
            {
                AcquisitionModeChangeEventHandler eventHandler = this.acquisitionModeChangedStartEvent;
                AcquisitionModeChangeEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    AcquisitionModeChangeEventHandler updated = (AcquisitionModeChangeEventHandler)Delegate.Combine(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<AcquisitionModeChangeEventHandler>(ref this.acquisitionModeChangedStartEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
            remove
            {
                AcquisitionModeChangeEventHandler eventHandler = this.acquisitionModeChangedStartEvent;
                AcquisitionModeChangeEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    AcquisitionModeChangeEventHandler updated = (AcquisitionModeChangeEventHandler)Delegate.Remove(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<AcquisitionModeChangeEventHandler>(ref this.acquisitionModeChangedStartEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
        }

        /// <summary>
        /// Backs FireAcquisitionModeChanged with the same lock-free add and remove loop.
        /// </summary>
        public event AcquisitionModeChangeEventHandler AcquisitionModeChanged
        {
            add
            {
                AcquisitionModeChangeEventHandler eventHandler = this.acquisitionModeChangedEvent;
                AcquisitionModeChangeEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    AcquisitionModeChangeEventHandler updated = (AcquisitionModeChangeEventHandler)Delegate.Combine(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<AcquisitionModeChangeEventHandler>(ref this.acquisitionModeChangedEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
            remove
            {
                AcquisitionModeChangeEventHandler eventHandler = this.acquisitionModeChangedEvent;
                AcquisitionModeChangeEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    AcquisitionModeChangeEventHandler updated = (AcquisitionModeChangeEventHandler)Delegate.Remove(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<AcquisitionModeChangeEventHandler>(ref this.acquisitionModeChangedEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
        }

        /// <summary>
        /// Private: only RegisterConfigurationChanged adds to and removes from this list.
        /// </summary>
        private event AcquisitionConfigurationChangedEventHandler AcquisitionConfigurationChanged
        {
            add
            {
                AcquisitionConfigurationChangedEventHandler eventHandler = this.acquisitionConfigurationChangedEvent;
                AcquisitionConfigurationChangedEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    AcquisitionConfigurationChangedEventHandler updated = (AcquisitionConfigurationChangedEventHandler)Delegate.Combine(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<AcquisitionConfigurationChangedEventHandler>(ref this.acquisitionConfigurationChangedEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
            remove
            {
                AcquisitionConfigurationChangedEventHandler eventHandler = this.acquisitionConfigurationChangedEvent;
                AcquisitionConfigurationChangedEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    AcquisitionConfigurationChangedEventHandler updated = (AcquisitionConfigurationChangedEventHandler)Delegate.Remove(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<AcquisitionConfigurationChangedEventHandler>(ref this.acquisitionConfigurationChangedEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
        }

        /// <summary>
        /// Stored in channelStatusChangedEvent, with the same compare-exchange loop as the other
        /// events.
        /// </summary>
        public event ConfigurationStatusChangedEventHandler ConfigurationStatusChanged
        {
            add
            {
                ConfigurationStatusChangedEventHandler eventHandler = this.channelStatusChangedEvent;
                ConfigurationStatusChangedEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    ConfigurationStatusChangedEventHandler updated = (ConfigurationStatusChangedEventHandler)Delegate.Combine(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<ConfigurationStatusChangedEventHandler>(ref this.channelStatusChangedEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
            remove
            {
                ConfigurationStatusChangedEventHandler eventHandler = this.channelStatusChangedEvent;
                ConfigurationStatusChangedEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    ConfigurationStatusChangedEventHandler updated = (ConfigurationStatusChangedEventHandler)Delegate.Remove(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<ConfigurationStatusChangedEventHandler>(ref this.channelStatusChangedEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
        }

        /// <summary>
        /// Loaded once, the first time it is read, and cached in objectPool afterwards. The file
        /// name is appended to the directory string without a separator, so that string must end
        /// with one. A missing file gives an empty pool. A failed read, including one caused by a
        /// null AcquisitionConfiguration through Factory, is traced and also leaves an empty pool
        /// cached.
        /// </summary>
        public ObjectPool ObjectPool
        {
            get
            {
                if (objectPool != null)
                    return objectPool;
                
                try
                {
                    string sFile = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
                    sFile += "ObjectPool.xml";
                    if (!File.Exists(sFile))
                    {
                        objectPool = new ObjectPool();
                        return objectPool;
                    }
                    else
                    {
                        XmlModelReader r = new XmlModelReader(sFile, IO_BUFFER_SIZE);
                        objectPool = (ObjectPool)r.Read(AcquisitionConfiguration.Factory);
                        return objectPool;
                    }
                }
                catch (Exception ex)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "CONFIGURATION", "Error loading channel pool: {0}", ex.ToString());
                    return objectPool = new ObjectPool();
                }
            }
        }

        /// <summary>
        /// Returns true at the first channel found in the pool, and false for an empty list. An
        /// element that is not a Channel throws in the foreach; the exception is traced and the
        /// method returns false.
        /// </summary>
        public bool IsChannelInChannelPool(IList channelList)
        {
            try
            {
                foreach (Channel channel in channelList)
                {
                    if (ObjectPool.IsChannelInChannelPool(channel))
                        return true;
                }
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "CONFIGURATION", "IsChannelInChannelPool: {0}", ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Same rules as the channel check: the first match returns true, an empty list or an
        /// exception gives false.
        /// </summary>
        public bool IsLimitInLimitPool(IList limitList)
        {
            try
            {
                foreach (Limit limit in limitList)
                {
                    if (ObjectPool.IsLimitInLimitPool(limit))
                        return true;
                }
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "CONFIGURATION", "IsLimitInLimitPool: {0}", ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Each call adds the channels, then rewrites the whole pool file. Failures are traced, not
        /// rethrown, and channels added before a failure stay in the in-memory pool.
        /// </summary>
        public void AddChannelToChannelPool(IList channelList)
        {
            try
            {
                foreach (Channel channel in channelList)
                {
                    ObjectPool.AddChannelToChannelPool(channel);
                }
                
                string sFile = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
                sFile += "ObjectPool.xml";
                XmlModelWriter w = new XmlModelWriter(sFile, DocumentType.ObjectPool, IO_BUFFER_SIZE);
                // Written through the getter, which loads the pool when an empty list left it unread.
                w.Write(ObjectPool);
                w.Close();
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "CONFIGURATION", "Error saving channel pool: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Same add-then-rewrite steps as for channels, applied to limits.
        /// </summary>
        public void AddLimitToLimitPool(IList limitList)
        {
            try
            {
                foreach (Limit limit in limitList)
                {
                    ObjectPool.AddLimitToLimitPool(limit);
                }

                string sFile = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
                sFile += "ObjectPool.xml";
                XmlModelWriter w = new XmlModelWriter(sFile, DocumentType.ObjectPool, IO_BUFFER_SIZE);
                w.Write(ObjectPool);
                w.Close();
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "CONFIGURATION", "Error saving limit pool: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// The getter call below loads objectPool first, so writing the field directly afterwards
        /// writes the loaded pool.
        /// </summary>
        public void RemoveFromObjectPool(System.Collections.IList nodeList)
        {
            try
            {
                ObjectPool.RemoveFromPool(nodeList);

                string sFile = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
                sFile += "ObjectPool.xml";
                XmlModelWriter w = new XmlModelWriter(sFile, DocumentType.ObjectPool, IO_BUFFER_SIZE);
                w.Write(objectPool);
                w.Close();
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Error, "CONFIGURATION", "Error saving object pool: {0}", ex.ToString());
            }
        }

        // name, content of channel, description
        public bool GetChannelPoolElement(int index, ref String name, ref String content, ref String description)
        {
            if (ObjectPool.GetChannelPoolChannelList().Count <= index)
                return false;

            ChannelFormula cf = ObjectPool.GetChannelPoolChannelList()[index] as ChannelFormula;

            if (cf == null)
                return false;

            name = cf.Name;
            content = cf.Formula;
            description = cf.Comment;

            return true;
        }

        public void FireOnlineViewConfigurationLoaded()
        {
            // The event is raised with null arguments, so handlers must not read them.
            if (operationFinishedEvent != null)
            {
                operationFinishedEvent(this, null);// notify views
            }
            OnlineViewConfiguration.ClearSuspendedChangeEvents();// remove all suspended events, because they should not be fired after the configuration is loaded
        }

        #endregion public members

        #region AcquisitionImpl implements IPropertySet

        /// <summary>
        /// Built on first read with only the "name" key, then the same dictionary instance is
        /// returned each time, so any change a caller makes is seen by later callers.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!acquisitionWorkspaceCommandListInited)
                {
                    acquisitionWorkspaceCommands = new System.Collections.Generic.Dictionary<string, string>();
                    acquisitionWorkspaceCommands.Add("name", String.Empty);
                    acquisitionWorkspaceCommandListInited = true;
                }
                return acquisitionWorkspaceCommands;
            }
        }

        #endregion IPropertySet implementation

        #region IMacroRecording implementation

        /// <summary>
        /// Records nothing: every key gives an empty script line.
        /// </summary>
        public string RecordSetParameter(string key, Object obj)
        {
            return String.Empty;
        }

        /// <summary>
        /// Records only while the recorder is active and set to VBScript. Commands that
        /// CommandToVBScriptCode does not know give an empty string and are skipped.
        /// </summary>
        public void RecordCommand(String command, Object[] parameter)
        {
            // convert the method name command to vbscript code
            if (!ScriptRecorder.RecorderActive)
                return;

            String scriptCode;

            // use the vbscript syntax
            ScriptLanguage scriptLang = ScriptRecorder.Language;
            if (scriptLang != ScriptLanguage.VBScript)
                return;

            scriptCode = CommandToVBScriptCode(command, parameter, String.Empty);
            if (scriptCode.Length < 1)
                return;

            ScriptRecorder.AddScriptCode(scriptCode);
        }

        /// <summary>
        /// For any language other than VBScript the object name is empty.
        /// </summary>
        public string HierarchieToScriptCode()
        {
            String ret = String.Empty;

            // use the vbscript syntax
            ScriptLanguage scriptLang = ScriptRecorder.Language;
            if (scriptLang == ScriptLanguage.VBScript)
            {
                ret = "AcquisitionWorkspace";
            }
            return ret;
        }

        public bool SupportsSetPropertyValue
        {
            get { return false; }
        }

        #endregion public members

        #region IMacroRecording protected methods

        // name a VB script snippet to represent data access
        // command is the function name, params are the function parameters
        //
        protected string CommandToVBScriptCode(string command, Object[] parameter, string hier)
        {
            // Path arguments are placed as they are between double quotes. Example:
            // LoadAcquisitionConfiguration with a.xml gives Call
            // AcquisitionWorkspace.LoadAcquisitionConfiguration("a.xml"). StartAcquisition needs a
            // boxed Int32 in parameter[0], or the cast throws. Unknown commands return an empty
            // string.
            String script = String.Empty;
            switch (command)
            {
                case "DetectHardware":
                    script = "Call AcquisitionWorkspace.DetectHardware()";
                    break;
                case "NewAcquisitionConfiguration":
                    script = "Call AcquisitionWorkspace.NewAcquisitionConfiguration()";
                    break;
                case "LoadAcquisitionConfiguration":
                    script = "Call AcquisitionWorkspace.LoadAcquisitionConfiguration(\"" + parameter[0] + "\")";
                    break;
                case "LoadMeasurementConfiguration":
                    script = "Call AcquisitionWorkspace.LoadMeasurementConfiguration(\"" + parameter[0] + "\")";
                    break;
                case "InitHardware":
                    script = "Call AcquisitionWorkspace.InitHardware()";
                    break;
                case "ResetHardware":
                    script = "Call AcquisitionWorkspace.ResetHardware()";
                    break;
                case "SyncHardware":
                    script = "Call AcquisitionWorkspace.SyncHardware()";
                    break;
                case "SaveAcquisitionConfiguration":
                    script = "Call AcquisitionWorkspace.SaveAcquisitionConfiguration(\"" + parameter[0] + "\")";
                    break;
                case "SaveMeasurementConfiguration":
                    script = "Call AcquisitionWorkspace.SaveMeasurementConfiguration(\"" + parameter[0] + "\")";
                    break;
                case "StartAcquisition":
                    script = "Call AcquisitionWorkspace.StartAcquisition(" + (Int32)parameter[0] + ")";
                    break;
                case "StopAcquisition":
                    script = "Call AcquisitionWorkspace.StopAcquisition()";
                    break;
                case "NewOnlineViewConfiguration":
                    script = "Call AcquisitionWorkspace.NewOnlineViewConfiguration()";
                    break;
                case "LoadOnlineViewConfiguration":
                    script = "Call AcquisitionWorkspace.LoadOnlineViewConfiguration(\"" + parameter[0] + "\")";
                    break;
                case "SaveOnlineViewConfiguration":
                    script = "Call AcquisitionWorkspace.SaveOnlineViewConfiguration(\"" + parameter[0] + "\")";
                    break;
                case "NewProjectConfiguration":
                    script = "Call AcquisitionWorkspace.NewProjectConfiguration()";
                    break;
                case "LoadProjectConfiguration":
                    script = "Call AcquisitionWorkspace.LoadProjectConfiguration(\"" + parameter[0] + "\")";
                    break;
                case "SaveProjectConfiguration":
                    script = "Call AcquisitionWorkspace.SaveProjectConfiguration(\"" + parameter[0] + "\")";
                    break;
                default:
                    break;
            }
            return script;
        }

        #endregion IMacroRecording protected members

        /// <summary>
        /// Removing and then adding the handler keeps a handler that is registered again from
        /// appearing twice. With no configuration, only the local list changes, and nothing is
        /// wired.
        /// </summary>
        public void RegisterConfigurationChanged(
            AcquisitionConfigurationChangedEventHandler changedHandler)
        {
            AcquisitionConfigurationChangedEventHandler oldHandlers = acquisitionConfigurationChangedEvent;
            AcquisitionConfigurationChanged -= changedHandler;
            AcquisitionConfigurationChanged += changedHandler;
            if (acquisitionDocument.Configuration != null)
            {
                // The configuration event is wired straight to this workspace's own handler list,
                // so it reaches every registered handler directly; the list wired before this
                // registration is removed first.
                acquisitionDocument.Configuration.ConfigurationChanged -= oldHandlers;
                // Delegates are immutable, so the configuration holds the list as it was when
                // wired. Wiring the new list is what lets the handler just added receive
                // configuration changes.
                acquisitionDocument.Configuration.ConfigurationChanged += acquisitionConfigurationChangedEvent;
            }
        }

        private void OnOperationCanceled(object sender, EventArgs args)
        {
            // Setting the handle is how cancellation reaches the workers, which test it with
            // WaitOne(0).
            cancelOperationHandle.Set();
        }

        #region protected members

        /// <summary>
        /// 2 &lt;&lt; 15 is 65536 bytes, used as the buffer size for reading and writing the object
        /// pool file.
        /// </summary>
        private const int IO_BUFFER_SIZE = 2 << 15;

        #endregion protected members

        /// <summary>
        /// Static, so handlers are shared by every workspace instance and stay subscribed until
        /// they are removed.
        /// </summary>
        public static event HardwareChangeEventHandler HardwareChange
        {
            add
            {
                HardwareChangeEventHandler eventHandler = hardwareChangeEvent;
                HardwareChangeEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    HardwareChangeEventHandler updated = (HardwareChangeEventHandler)Delegate.Combine(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<HardwareChangeEventHandler>(ref hardwareChangeEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
            remove
            {
                HardwareChangeEventHandler eventHandler = hardwareChangeEvent;
                HardwareChangeEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    HardwareChangeEventHandler updated = (HardwareChangeEventHandler)Delegate.Remove(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<HardwareChangeEventHandler>(ref hardwareChangeEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
        }

        /// <summary>
        /// Raised by FireOnlineViewConfigurationLoaded through operationFinishedEvent.
        /// </summary>
        public event OperationFinishedEventHandler OnlineViewConfigurationLoaded
        {
            add
            {
                OperationFinishedEventHandler eventHandler = this.operationFinishedEvent;
                OperationFinishedEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    OperationFinishedEventHandler updated = (OperationFinishedEventHandler)Delegate.Combine(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<OperationFinishedEventHandler>(ref this.operationFinishedEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
            remove
            {
                OperationFinishedEventHandler eventHandler = this.operationFinishedEvent;
                OperationFinishedEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    OperationFinishedEventHandler updated = (OperationFinishedEventHandler)Delegate.Remove(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<OperationFinishedEventHandler>(ref this.operationFinishedEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
        }

        /// <summary>
        /// Same lock-free add and remove loop, stored in projectConfigurationChangedEvent.
        /// </summary>
        public event ProjectConfigurationChangedEventHandler ProjectConfigurationChanged
        {
            add
            {
                ProjectConfigurationChangedEventHandler eventHandler = this.projectConfigurationChangedEvent;
                ProjectConfigurationChangedEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    ProjectConfigurationChangedEventHandler updated = (ProjectConfigurationChangedEventHandler)Delegate.Combine(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<ProjectConfigurationChangedEventHandler>(ref this.projectConfigurationChangedEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
            remove
            {
                ProjectConfigurationChangedEventHandler eventHandler = this.projectConfigurationChangedEvent;
                ProjectConfigurationChangedEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    ProjectConfigurationChangedEventHandler updated = (ProjectConfigurationChangedEventHandler)Delegate.Remove(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<ProjectConfigurationChangedEventHandler>(ref this.projectConfigurationChangedEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
        }

        /// <summary>
        /// Same lock-free add and remove loop, stored in viewConfigurationChangedEvent.
        /// </summary>
        public event ViewConfigurationChangedEventHandler OnlineViewConfigurationChanged
        {
            add
            {
                ViewConfigurationChangedEventHandler eventHandler = this.viewConfigurationChangedEvent;
                ViewConfigurationChangedEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    ViewConfigurationChangedEventHandler updated = (ViewConfigurationChangedEventHandler)Delegate.Combine(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<ViewConfigurationChangedEventHandler>(ref this.viewConfigurationChangedEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
            remove
            {
                ViewConfigurationChangedEventHandler eventHandler = this.viewConfigurationChangedEvent;
                ViewConfigurationChangedEventHandler snapshot;
                do
                {
                    snapshot = eventHandler;
                    ViewConfigurationChangedEventHandler updated = (ViewConfigurationChangedEventHandler)Delegate.Remove(snapshot, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<ViewConfigurationChangedEventHandler>(ref this.viewConfigurationChangedEvent, updated, snapshot);
                }
                while (eventHandler != snapshot);
            }
        }
    }
}
