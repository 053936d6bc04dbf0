/*
 * Shared base for importers that run a UI-free import handler against the connector a derived
 * class supplies. It collects the handler's messages in an import log and reports the outcome.
 * ImportFile opens the log, runs the import, checks that at least one signal arrived and calls
 * InitAfterImport. In its finally block it then reports pending warnings, unsubscribes the message
 * handler and closes the log. The flags and the log writer are instance state that
 * OpenImportLogFile resets and CloseImportLogFile ends.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Shared;
using CALVETIX.Shared.Types;
using CALVETIX.Import.Handler;
using CALVETIX.Acquisition.Model;
using System.Globalization;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    public abstract class DescriptionFileImporter
    {
        private const string importLogFileName = "ImportLog.Log";


        /// <summary>
        /// Set by the derived class before ImportFile, which hands it and its Factory to the import
        /// handler.
        /// </summary>
        protected ImporterConnector connector;

        /// <summary>
        /// Set when a warning arrives while the log is open; LogImportDone turns it into a single
        /// status entry that points to the log file.
        /// </summary>
        private bool importWarningsPending = false;

        private IpeLogTraceListener logFileWriter;

        /// <summary>
        /// Returns true only when the handler runs without exception and leaves at least one
        /// signal. A caught exception sets result and so yields false, and the no-signal check
        /// returns false directly. The finally block runs on each of these paths.
        /// </summary>
        protected bool ImportFile(string fileName, ProtocolTypes protocolTypes)
        {
            ImportHandlerNoUi importhandlerNoUI = new ImportHandlerNoUi();
            importhandlerNoUI.ErrorMessageHandler += new ImportHandlerNoUi.MessageEvent(importModuleHandler_ErrorMessageHandler);

            OpenImportLogFile();

            bool result = false;
            try
            {
                // The handler gets an empty list instead of null when no channels were chosen.
                if (ChannelsToImport == null)
                {
                    ChannelsToImport = new List<string>();
                }
                importhandlerNoUI.ImportSignalsFromFile(fileName, protocolTypes, "", ChannelsToImport, 1.0, connector, connector.Factory, false, false);

                // check at basic level if the import was successful
                if ((connector.EcuList == null) || (connector.EcuList.GetSignalList().Count < 1))
                {
                    return false;
                }

                // before the connector become useable for signal access and other functions we need to call that method
                // it is only required for CAN-DB, but does not break others
                connector.InitAfterImport();
            }
            catch (Exception e)
            {
                result = true;
                IpeTrace.Trace(IpeTrace.Severity.Normal, IpeTrace.Filter.Error, "IO", "{0}: ImportDbc: {1}", fileName, e.Message);
            }
            finally
            {
                LogImportDone();

                // Removing a newly built delegate works because delegates compare equal when their
                // target and method match.
                importhandlerNoUI.ErrorMessageHandler -= new ImportHandlerNoUi.MessageEvent(importModuleHandler_ErrorMessageHandler);

                // close log file
                CloseImportLogFile();
            }

            return (result == false);
        }

        public List<string> ChannelsToImport { get; set; }

        /// <summary>
        /// Set by the message handler on each Error message and reset when the log opens;
        /// ImportFile's return value does not depend on it.
        /// </summary>
        public bool ImportErrorHappend { get; private set; }

        /// <summary>
        /// Errors, and any message while no log is open, go to the output window; warnings with an
        /// open log only set the pending flag. Every message is also written to the log while it is
        /// open.
        /// </summary>
        protected void importModuleHandler_ErrorMessageHandler(object sender, Shared.Base.ErrorHandling.MessageEventArgs e)
        {
            if (e.Message.Type == Shared.Base.ErrorHandling.MessageType.Error)
            {
                ImportErrorHappend = true;
            }

            if (e.Message.Type == Shared.Base.ErrorHandling.MessageType.Error || logFileWriter == null)
            {
                LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, e.Message);
            }
            else if (e.Message.Type == MessageType.Warning)
            {
                importWarningsPending = true;
            }

            // Ticks Precision
            long ticksOffset = -((e.Message.Time.Ticks + 500) % 1000 - 500);

            // add offset
            DateTime tickAdjustedTime = e.Message.Time.AddTicks(ticksOffset);

            //  re-create datetime from adjusted ticks
            string dateTime = string.Format("{0}{1}{2:D3}", tickAdjustedTime.ToString("G"), CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, tickAdjustedTime.Millisecond);

            // The second column keeps the unrounded Time.Ticks, so the exact time stays in the log
            // beside the rounded, culture-formatted one.
            string message = string.Format("{0};{1};\"{2}\";\"{3}\";\"{4}\"", dateTime, e.Message.Time.Ticks, e.Message.Text, e.Message.Type.ToString(), e.Message.Source);
            if (logFileWriter != null)
            {
                logFileWriter.WriteLine(message);
            }
        }

        /// <summary>
        /// Resets both flags so each import reports only its own messages; the log file sits in the
        /// application's Trace data directory.
        /// </summary>
        protected void OpenImportLogFile()
        {
            this.importWarningsPending = false;
            this.ImportErrorHappend = false;
            string fileName = ApplicationSettings.GetApplicationDataDirectory("Trace") + importLogFileName;
            logFileWriter = new IpeLogTraceListener(fileName, 10 * 1024 * 1024, 3);
        }

        /// <summary>
        /// The flag is cleared whether or not a status entry was posted.
        /// </summary>
        protected void LogImportDone()
        {
            if (importWarningsPending == true)
            {
                string logPath = ApplicationSettings.GetApplicationDataDirectory("Trace") + importLogFileName;
                string text = string.Format(Properties.Resources.WARNING_IMPORT_WARNINGS_IN_LOG, logPath);
                ConfigurationStatusInfo statusInfo = new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Properties.Resources.CANDB_IMPORT, text);

                ObjectStatusHandler.AddConfigurationStatusInfo(statusInfo);
            }
            importWarningsPending = false;
        }

        /// <summary>
        /// Needs a prior OpenImportLogFile, since the writer is used without a null check. Setting
        /// it to null afterwards sends any later handler messages to the output window.
        /// </summary>
        protected void CloseImportLogFile()
        {
            logFileWriter.WriteLine("--------------------------------------------------------------------------------");
            logFileWriter.Flush();
            logFileWriter = null;
        }
    }
}
