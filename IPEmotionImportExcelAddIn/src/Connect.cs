/*
 * Connects an Excel add-in to the host and imports data files into new workbooks. The host
 * constructs Connect, which sets up application settings, and then calls OnConnection, which
 * stores the application object, traces the environment and registers global exception handlers
 * that OnDisconnection removes. The ribbon XML comes from an embedded resource, and both the
 * button image and the click handler are chosen by control id. LoadFiles creates one
 * IPEmotionImportExcelAddIn on first use, asks it for file names and a file type, and for each
 * file opens a new workbook, runs the import and writes parameter and data sheets. Excel screen
 * updating and events are switched off during the import and restored in a finally block.
 */
using System;
using Extensibility;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Reflection;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared;

namespace IPEmotionImportExcelAddIn
{
    /// <summary>
    /// The host finds and creates this COM class through these identifiers, so changing them
    /// changes the add-in's registered identity.
    /// </summary>
    [GuidAttribute("A3A7BAD6-2953-4A6A-B4E4-4D0E499907F3"), ProgId("IPEmotionImportExcelAddIn.Connect")]
    public class Connect : Object, Extensibility.IDTExtensibility2, IRibbonExtensibility
    {
        /// <summary>
        /// The stored object is cast on every access; the result is null when no application has
        /// been stored or the object is not an Excel _Application, which LoadFiles checks before
        /// touching the host.
        /// </summary>
        public Microsoft.Office.Interop.Excel._Application ExcelApplication
        {
            get
            {
                return applicationObject as Microsoft.Office.Interop.Excel._Application;
            }
        }

        /// <summary>
        /// LoadFiles and GetImage compare control.Id against this value with an ordinal,
        /// case-sensitive comparison, so the ribbon control id must match it exactly.
        /// </summary>
        public const string IPE_LOAD_BUTTON = "ipeLoadButton";
        public const string NODE_NAME_TRACE_DIRECTORY = "Trace";

        /// <summary>
        /// Set in OnConnection and read only through ExcelApplication.
        /// </summary>
        private object applicationObject;
        private object addInInstance;

        /// <summary>
        /// Created on the first LoadFiles call and then reused for every later call, with Close
        /// called after each file.
        /// </summary>
        private IPEmotionImportExcelAddIn ipeMotionImportExcelAddIn;

        /// <summary>
        /// Constructor
        /// </summary>
        public Connect()
        {
            // Runs when the host instantiates the class, which is before OnConnection, so the
            // settings exist before any ribbon callback arrives.
            ApplicationSettings.SetWorkspaceFile("Workspace.bin");
            ApplicationSettings.Init();
        }

        /// <summary>
        /// Implements the OnConnection method of the IDTExtensibility2 interface.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="connectMode"></param>
        /// <param name="addInInst"></param>
        /// <param name="custom"></param>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            // Stored first because the trace calls below read the host's name, version and
            // operating system through ExcelApplication.
            applicationObject = application;
            addInInstance = addInInst;
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "******* Start IPEmotionImportExcelAddIn {0}", ExcelApplication.Name);
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "ExcelApplication.Version {0}", ExcelApplication.Version);
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "ExcelApplication.OperatingSystem {0}", ExcelApplication.OperatingSystem);
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "Environment.OSVersion {0}", System.Environment.OSVersion.ToString());
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "Environment CLR Version {0}", System.Environment.Version.ToString());
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "Environment.Is64BitOperatingSystem {0}", System.Environment.Is64BitOperatingSystem);
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "Environment.Is64BitProcess {0}", System.Environment.Is64BitProcess);
            Assembly ass = Assembly.GetExecutingAssembly();
            // The version is traced with all four parts, along with the assembly file's last write
            // time as day.month.year and hour:minute:second.
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "Version IPEmotionImportExcelAddIn: {0}  {1}", ass.GetName().Version.ToString(4), System.IO.File.GetLastWriteTime(ass.Location).ToString("dd.MM.yyyy HH:mm:ss"));
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "Path IPEmotionImportExcelAddIn {0}", ass.Location);
            // A new delegate for the same static method compares equal to this one, so the -= in
            // OnDisconnection removes these handlers.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledException);
            System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(ThreadException);
        }

        /// <summary>
        /// Implements the OnDisconnection method of the IDTExtensibility2 interface.
        /// </summary>
        /// <param name="disconnectMode"></param>
        /// <param name="custom"></param>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
            AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(UnhandledException);
            System.Windows.Forms.Application.ThreadException -= new ThreadExceptionEventHandler(ThreadException);
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "IPEmotionImportExcelAddIn:OnDisconnection()");
        }

        /// <summary>
        /// Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. 
        /// </summary>
        /// <param name="custom"></param>
        public void OnAddInsUpdate(ref System.Array custom)
        {
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "IPEmotionImportExcelAddIn:OnAddInsUpdate()");
        }

        /// <summary>
        /// Implements the OnStartupComplete method of the IDTExtensibility2 interface. 
        /// </summary>
        /// <param name="custom"></param>
        public void OnStartupComplete(ref System.Array custom)
        {
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "IPEmotionImportExcelAddIn:OnStartupComplete()");
        }

        /// <summary>
        /// Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
        /// </summary>
        /// <param name="custom"></param>
        public void OnBeginShutdown(ref System.Array custom)
        {
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "IPEmotionImportExcelAddIn:OnBeginShutdown()");
        }

        /// <summary>
        /// Implements the GetCustomUI method of the IRibbonExtensibility interface.
        /// </summary>
        /// <param name="ribbonId"></param>
        /// <returns></returns>
        public string GetCustomUI(string ribbonId)
        {
            // ribbonId is ignored, so every ribbon gets the same XML; the result is null if no
            // embedded resource has this name.
            return GetResourceText("IPEmotionImportExcelAddIn.CustomUI.xml");
        }

        /// <summary>
        /// loads one or more iPEmotion files
        /// </summary>
        /// <param name="control"></param>
        public void LoadFiles(IRibbonControl control)
        {
            // The control id is traced before the check, so clicks from other controls are logged
            // as well.
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "IPEmotionImportExcelAddIn:LoadFiles Begin {0}", control.Id);

            // This early return comes before the Excel flags are changed, so there is nothing to
            // restore.
            if ((string.Equals(control.Id, IPE_LOAD_BUTTON) == false) || (ExcelApplication == null))
            {
                return;
            }
            // The user's current settings are saved so that finally puts them back as they were,
            // rather than forcing them on.
            bool savedScreenUpdating = ExcelApplication.ScreenUpdating;
            bool savedEnableEvents = ExcelApplication.EnableEvents;
            ExcelApplication.ScreenUpdating = false;
            ExcelApplication.EnableEvents = false;

            try
            {
                if (this.ipeMotionImportExcelAddIn == null )
                {
                    this.ipeMotionImportExcelAddIn = new IPEmotionImportExcelAddIn();
                }

                // Passed by ref so OpenFile can report the chosen file type; if it stays 0,
                // GetFormatId falls back to the first format.
                int filterIndex = 0;
                string[] fileNames = this.ipeMotionImportExcelAddIn.OpenFile(Properties.Resources.FILE_OPEN_DIALOG, ref filterIndex);

                // A null result ends the call here; the finally block still runs and restores the
                // flags.
                if(fileNames == null)
                {
                    return;
                }

                foreach (string iPEmotionFileName in fileNames)
                {
                    // Missing.Value lets Excel use its default for the new workbook; the new
                    // workbook becomes active, so Sheets below refers to its sheets.
                    this.ExcelApplication.Workbooks.Add(System.Reflection.Missing.Value);
                    // All sheets but the first are deleted, from the last one down: the host
                    // refuses to delete a workbook's last sheet, and the first one takes the
                    // project parameters.
                    for (int i = this.ExcelApplication.Sheets.Count; i > 1; i--)
                    {
                        Worksheet currentSheet = (Worksheet)this.ExcelApplication.Sheets[i];
                        currentSheet.Delete();
                    }

                    // The file type is chosen once per dialog, so every file in the selection is
                    // imported with the same format.
                    string formatId = GetFormatId(filterIndex);
                    // When the import fails, nothing is written, and the new workbook is left with
                    // its single remaining sheet.
                    bool importSuccess = this.ipeMotionImportExcelAddIn.DoImport(iPEmotionFileName, formatId);
                    if (importSuccess)
                    {
                        ipeMotionImportExcelAddIn.WriteProjectParameterSheet(ExcelApplication);
                        ipeMotionImportExcelAddIn.WriteData(ExcelApplication);
                    }
                    // Close runs after every file, whether or not its import succeeded.
                    this.ipeMotionImportExcelAddIn.Close();
                }

            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, and because the loop is inside the try,
                // any files after the failing one are not imported.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Test, "EXCEPTION", "IPEmotionImportExcelAddIn::LoadFiles(): Unerwartete Exception: {0}", e.ToString());
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Test, "EXCEPTION", "IPEmotionImportExcelAddIn::LoadFiles(): Unerwartete Exception Message: {0}", e.Message);
            }
            finally
            {
                // This also closes the importer when an exception left the loop partway through a
                // file; after a normal run it is a second Close following the last file's.
                if (this.ipeMotionImportExcelAddIn != null)
                {
                    this.ipeMotionImportExcelAddIn.Close();
                }

                // Restored even after an exception or the early return for a cancelled selection.
                ExcelApplication.ScreenUpdating = savedScreenUpdating;
                ExcelApplication.EnableEvents = savedEnableEvents;
            }
            IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "IPEmotionImportExcelAddIn:LoadFiles End");
        }

        /// <summary>
        /// Gets the image bitmaps for the ribbon buttons.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public Bitmap GetImage(IRibbonControl control)
        {
            switch (control.Id)
            {
                // A new Bitmap is built from the resource on each call, and any other control id
                // gets null.
                case IPE_LOAD_BUTTON: return new Bitmap(Properties.Resources.AcquisitionDataImport);
                default:
                    return null;
            }
        }

        /// <summary>
        /// unhandled exceptions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        static void UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            // The empty catch keeps a failure while logging, including a non-Exception
            // ExceptionObject that makes the cast throw, from raising again inside the handler.
            try
            {
                System.Exception e = (System.Exception)args.ExceptionObject;
                // The full text is traced at SUCCESS severity, and the message alone is traced at
                // Error.
                IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "IPEmotionImportExcelAddIn:UnhandledException(): Exception: {0}", e.ToString());
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "IPEmotionImportExcelAddIn:UnhandledException(): {0}", e.Message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// thread exceptions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        static void ThreadException(object sender, ThreadExceptionEventArgs args)
        {
            // As in UnhandledException, logging failures are swallowed so the handler itself never
            // throws.
            try
            {
                System.Exception e = args.Exception;
                IpeTrace.Trace(IpeTrace.Severity.SUCCESS, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "IPEmotionImportExcelAddIn:ThreadException(): Exception: {0}", e.ToString());
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Test, "IPEmotionImportExcelAddIn", "IPEmotionImportExcelAddIn:ThreadException(): {0}", e.Message);

            }
            catch
            {
            }
        }

        #region private

        /// <summary>
        /// returns the requested resource
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        private static string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            // Names are compared case-insensitively, and the first match is read to its end and
            // returned.
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (String.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Maps the data file format identifier from the file type selector in the file open dialog to the data file alias
        /// </summary>
        /// <param name="filterIndex">an index from the file type selector in file open dialog</param>
        /// <returns></returns>
        private string GetFormatId(int filterIndex)
        {
            string importFormatId;
            // filterIndex is 1-based, so 1 maps to AllowedFormats[0] and Length to the last
            // entry; 0, negative values and indexes beyond Length fall back to entry 0.
            if(filterIndex > 0 && filterIndex <= IPEmotionImportExcelAddIn.AllowedFormats.Length)
            {
                // For example, with three formats, index 2 gives AllowedFormats[1], while index 0
                // or 4 gives AllowedFormats[0].
                importFormatId = IPEmotionImportExcelAddIn.AllowedFormats[filterIndex - 1];
            }
            else
            {
                // The fallback needs AllowedFormats to have at least one entry.
                importFormatId = IPEmotionImportExcelAddIn.AllowedFormats[0];
            }
            return importFormatId;
        }
        #endregion

    }
}
