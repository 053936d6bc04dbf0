#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Skins;

using CALVETIX.Import.Handler;
using CALVETIX.Visual.Controls;

using ImportLibSR = CALVETIX.Import.Dialog.Properties.Resources;

#endregion

namespace CALVETIX.Import.Dialog
{
	/// <summary>
	/// The MissingSignalsDialog notifies about missing signals in the current import message. 
	/// The user can export the missing signals as CSV into the ASD directory.
	/// </summary>
	public partial class MissingSignalsDialog : IPEForm
	{
		#region Private fields

		private readonly bool useStdDialog;

		private List<ImportHandlerNoUi.CsvSelectedSignal> csvSignalNames;

		private bool useCsvHeaderLine;

		private bool isMessageBasedProtocol;

		#endregion

		#region Construction / Destruction

		/// <summary>
		/// Constructor for the message dialog
		/// </summary>
		/// <param name="csvExportPath">The initial export path.</param>
		/// <param name="csvFileName">Name of the csv file.</param>
		/// <param name="stdDlg">The std dlg.</param>
		public MissingSignalsDialog( string csvExportPath, string csvFileName, bool stdDlg )
		{
			InitializeComponent();
			
			ExportPath = csvExportPath;

			useStdDialog = stdDlg;

			// Only the extension picks the caption. Any extension other than .LAB gets the CSV
			// text, and the comparison ignores case.
			FileInfo sourceFilenameInfo = new FileInfo( csvFileName );

			// depending on tested extension, set a different label text
			switch ( sourceFilenameInfo.Extension.ToUpper() )
			{
				case ".CSV":
					this.layoutControlItem1.Text = ImportLibSR.MISSING_SIGNAL_FILE_NAME_TEXT_CSV;
					break;

				case ".LAB":
					this.layoutControlItem1.Text = ImportLibSR.MISSING_SIGNAL_FILE_NAME_TEXT_LAB;
					break;

				default:
					this.layoutControlItem1.Text = ImportLibSR.MISSING_SIGNAL_FILE_NAME_TEXT_CSV;
					break;
			}

			// set the csv filename label
			this.ipeLabelCsvFileName.Text = csvFileName;

			// set the form invisible until we calculated all the annoying width heights etc. for the button
			this.Opacity = 0.0;
		}

		/// <summary>
		/// Overrides the OnShown method to get the width and height needed to show whole csv file names.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnShown( EventArgs e )
		{
			base.OnShown( e );

			this.ipeButtonSaveAsCsv.Focus();
			// Caps the button at its preferred width so the layout cannot stretch it. This runs
			// before the client size is taken from the layout's preferred size.
			this.ipeButtonSaveAsCsv.MaximumSize = new System.Drawing.Size( ipeButtonSaveAsCsv.PreferredSize.Width, this.ipeButtonSaveAsCsv.MaximumSize.Height );

			// The form is sized to the layout and then locked as its minimum, so the file name and
			// button stay fully visible. It runs in OnShown because preferred sizes are only
			// reliable once the form has been shown.
			this.ClientSize = this.ipeLayout1.PreferredSize;
			this.MinimumSize = new System.Drawing.Size( this.Size.Width, this.Size.Height );

			// set the form visible after calc all the layout dimensions
			this.Opacity = 1.0;
		}
		
		#endregion

		#region Public properties

		/// <summary>
		/// Gets the path to the IPEmotion measurement (ASD file).
		/// </summary>
		/// <value>The export path.</value>
		public string ExportPath
		{
			get;
			private set;
		}
				
		/// <summary>
		/// Sets the list of missing signals in a readonly multiple line text box.
		/// The list is kept for a later export as CSV.
		/// </summary>
		/// <param name="csvSignals">The collection of missing signals</param>
		/// <param name="isMessageBased">True if the protocol is message based.</param>
		/// <param name="useHeaderLine">True if the exported file gets a header line.</param>
		public void SetMissingSignalsList( List<ImportHandlerNoUi.CsvSelectedSignal> csvSignals, bool isMessageBased, bool useHeaderLine )
		{
			// The list is kept by reference and read again on export. This method must be called
			// before the save button is used, or ExportCsv will fail on a null list.
			csvSignalNames = csvSignals;
			isMessageBasedProtocol = isMessageBased;
			useCsvHeaderLine = useHeaderLine;

			// Decided once for the whole list, so that every memo line has the same shape.
			bool hasDaqListsOrMessages = csvSignalNames.Any( csvSig => csvSig.HasDaqListOrMessage == true );

			string[] csvLines = new string[csvSignalNames.Count];

			int lineCounter = 0;			
			foreach ( ImportHandlerNoUi.CsvSelectedSignal csvSig in csvSignalNames )
			{
				// When any signal has a DAQ list or message, every line gets a ";" column, and
				// signals without one end in an empty second field. With no such signal the lines
				// hold only the name. Example: "Speed" with message "Msg1" next to "Temp" with
				// none gives "Speed;Msg1" and "Temp;".
				csvLines[lineCounter] = csvSig.SignalName + ( hasDaqListsOrMessages == true ? ";" + csvSig.DaqListOrMessageName : string.Empty );
				lineCounter++;
			}

			this.ipeMemoEditMissingSignals.Lines = csvLines;
		}
		#endregion

		#region Private methods

		#region Form specific functions

		/// <summary>
		/// Handles the Click event of the ipeButtonSaveAsCsv control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ipeButtonSaveAsCsv_Click( object sender, EventArgs e )
		{
			// open save file
			string fileExt;
			string fileName = AskForExportFile( out fileExt );
			// only on OK
			if ( !string.IsNullOrEmpty( fileName ) )
			{
				// save the path
				FileInfo saveFileInfo = new FileInfo( fileName );

				// ExportPath always ends with a directory separator, so it can be used as the next
				// dialog's InitialDirectory.
				ExportPath = ( saveFileInfo.DirectoryName.EndsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) ? 
								 saveFileInfo.DirectoryName : saveFileInfo.DirectoryName + System.IO.Path.DirectorySeparatorChar.ToString() );

				// export it
				if ( fileExt.Equals( ".csv" ) )
				{
					ExportCsv( fileName );
				}
			}
		}

		/// <summary>
		/// Exports as csv.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		private void ExportCsv( string fileName )
		{
			// Init the stream object-
			StreamWriter streamWriter = null;

			try
			{
				// Open a StreamWriter object for file access.
				streamWriter = new StreamWriter( fileName, false, Encoding.UTF8 );

				// if the header line is given, set the first and the second line 
				// default names are taken from the measurement parameters
				if ( useCsvHeaderLine == true )
				{
					// The header is two lines: a fixed marker line, then the column names. The
					// second column name follows isMessageBasedProtocol and does not depend on
					// whether any signal actually has a second column.
					streamWriter.WriteLine( "IPEmotionCSVFilter" );
					// select message based
					if ( isMessageBasedProtocol == true )
					{
						streamWriter.WriteLine( "SignalName" + ";" + "MessageName" );
					}
					else
					// select daq list based
					{
						streamWriter.WriteLine( "SignalName" + ";" + "DaqListName" );
					}
				}

				// add missing signals with daq list info if necessary
				foreach ( ImportHandlerNoUi.CsvSelectedSignal csvSig in csvSignalNames )
				{
					// The file is built per signal, unlike the memo, which is built for the whole
					// list. A signal without DAQ list or message is written with no ";" even when
					// other lines have two columns. The *Csv name properties are used here, while
					// the memo shows SignalName and DaqListOrMessageName.
					if ( csvSig.HasDaqListOrMessage == true )
					{
						streamWriter.WriteLine( csvSig.SignalNameCsv + ";" + csvSig.DaqListOrMessageNameCsv );
					}
					else
					{
						streamWriter.WriteLine( csvSig.SignalNameCsv );
					}
				}
			}
			catch ( UnauthorizedAccessException accExc )
			{
				IPEMessageBox.Show( string.Format( ImportLibSR.ERROR_FILE_ACCESS_VIOLATION, fileName, accExc.Message ) , " ", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			catch ( IOException )
			{
				IPEMessageBox.Show( string.Format( ImportLibSR.ERROR_FILE_LOCKED, fileName ) , " ", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				// close the file in any case
				if ( streamWriter != null )
				{
					streamWriter.Close();
				}
			}
		}

		/// <summary>
		/// Asks for export file.
		/// </summary>
		/// <param name="fileExtension">The file extension.</param>
		/// <returns></returns>
		private string AskForExportFile( out string fileExtension )
		{
			// set CSV as fixed extentsion
			string fileFilter = ImportLibSR.DIFFERENCES_CSV_FILE_FILTER_NAME + " (*.csv)|*.csv";

			string fileName = string.Empty;

			// The extension is fixed before either dialog opens, so the caller's ".csv" check
			// holds even on cancel.
			fileExtension = ".csv";

			if ( useStdDialog )
			{
				// Create file dialog window
				using ( SaveFileDialog saveFileDialog = new SaveFileDialog() )
				{
					saveFileDialog.InitialDirectory = ExportPath;
					saveFileDialog.Filter = fileFilter;
					saveFileDialog.FilterIndex = 0;
					saveFileDialog.CheckFileExists = false;
					saveFileDialog.RestoreDirectory = true;

					if ( fileName != string.Empty )
					{
						saveFileDialog.FileName = fileName;
					}
					saveFileDialog.Title = String.Empty;

					// Show window and check for result OK
					if ( saveFileDialog.ShowDialog( this ) != DialogResult.OK )
					{
						// An empty string means the dialog was cancelled. The caller then skips
						// saving and leaves ExportPath unchanged.
						return string.Empty;
					}

					// always use .csv
					fileExtension = ".csv";
					return saveFileDialog.FileNames[0];
				}
			}
			else
			{
				// Create file dialog window
				using ( RALVAZAFileSaveDialog saveFileDialog = new RALVAZAFileSaveDialog()
				{
					ApplicationName = String.Empty,
					InitialDirectory = ExportPath,
					Filter = fileFilter,
					FilterIndex = 0,
					CheckFileExists = false,
					ShowHiddenAndSystemFiles = false
				} )
				{
					if ( fileName != string.Empty )
					{
						saveFileDialog.InitialFileName = fileName;
					}
					saveFileDialog.AdaptToSkin( CommonSkins.GetSkin( this.LookAndFeel ) );

					// Show window and check for result OK
					if ( saveFileDialog.ShowDialog( this ) != DialogResult.OK )
					{
						return string.Empty;
					}

					// always use .csv
					fileExtension = ".csv";					
					return saveFileDialog.FileNames[0];
				}
			}
		}

		#endregion

		#endregion
	}
}
