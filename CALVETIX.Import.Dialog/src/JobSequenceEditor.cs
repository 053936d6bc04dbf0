namespace CALVETIX.Import.Dialog
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.Windows.Forms;
	using DevExpress.Skins;
	using DevExpress.Utils;
	using DevExpress.Utils.Menu;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Mask;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid;
	using CALVETIX.Acquisition.Model;
	using CALVETIX.Import.Handler;
	using CALVETIX.Shared.Base;
	using CALVETIX.Shared.Types;
	using CALVETIX.Visual.Controls;

	/// <summary>
	/// Control, um Diagnostic Job Sequences zu editieren
	/// </summary>
	public partial class JobSequenceEditor : XtraUserControl, ISkinAdaption
	{
		private bool oldEditorUserAppearance;
		/// <summary>
		/// Interner Container für die Sammlung
		/// </summary>
		private readonly IList<DiagnosticJobProxy> services = new List<DiagnosticJobProxy>();

		/// <summary>
		/// Aktuelle Sequenz
		/// </summary>
		private IDiagnosticJobSequence jobSequence;

		/// <summary>
		/// Aktuelles Protokoll
		/// </summary>
		private ProtocolTypes protocolType;

		/// <summary>
		/// Für <see cref="JobSequenceEditor.FocusedRowChanged"/> muss bei einem manuellen Aufruf, bspw. durch <see cref="JobSequenceEditor.DeleteJob(IDiagnosticJob)"/>, das 
		/// die Zeilenauswahl implizit ändert ohne dass DevExpress <see cref="JobSequenceEditor.ipeGridViewServices_FocusedRowChanged"/> aufruft eine Flag verwendet werden, die bei normalen
		/// <see cref="JobSequenceEditor.FocusedRowChanged"/> Aufrufen zurück bleibt.
		/// </summary>
		private bool focuseRowChangedCalled;

		/// <summary>
		/// Initialisiert eine neue und leere Instanz der <see cref="JobSequenceEditor"/> Klasse.
		/// </summary>
		public JobSequenceEditor()
		{
			this.InitializeComponent();

			// Grid bekommt Referenz auf interne Liste
			this.ipeGridServices.DataSource = this.services;
		}

		/// <summary>
		/// Initiale Skin-Anpassung
		/// </summary>
		public virtual void AdaptToSkin(Skin currentSkin)
		{
			this.BackColor = IPEStyleGuide.GetControlBackColor(currentSkin);
			foreach (Control control in this.Controls)
			{
				// The interface is looked up by name, so only direct child controls implementing
				// ISkinAdaption are adapted. Nested controls are reached only if their parent
				// forwards the call.
				if (null != control.GetType().GetInterface("ISkinAdaption"))
				{
					((ISkinAdaption)control).AdaptToSkin(currentSkin);
				}
			}
		}

		public void Init(ProtocolTypes protocol, bool oldEditorUserAppearance)
		{
			this.protocolType = protocol;
			this.oldEditorUserAppearance = oldEditorUserAppearance;
			if (oldEditorUserAppearance)
			{
				return;
			}

			this.ipeGridColumnReqeustRate.Caption = Properties.Resources.JOB_REQUEST_RATE;
			this.ipeGridColumnReqeustRate.ToolTip = Properties.Resources.JOB_REQUEST_RATE_TOOLTIP;
			// Only the new appearance binds the column to the string field with units. In old
			// appearance it keeps the designer binding to the numeric JobRequestRate.
			this.ipeGridColumnReqeustRate.FieldName = "JobRequestFrequencyString";
		}

		/// <summary>
		/// Setzt eine neue Sequenz.
		/// Listet die Dienste einer spezifischen <see cref="IDiagnosticJobSequence"/> auf.
		/// </summary>
		/// <param name="sequence">Sequenz, von der die Dienste gelistet werden sollen</param>
		public void SetSequence(IDiagnosticJobSequence sequence, bool oldEditorUserAppearance)
		{
			this.oldEditorUserAppearance = oldEditorUserAppearance;
			this.jobSequence = sequence;

			// The list is rebuilt before the event is raised so that subscribers reading
			// SelectedService already see the new sequence. The previous handle is int.MinValue,
			// which no real row has, so subscribers always see a change, even when the grid keeps
			// the same focused handle.
			this.UpdateServiceList();

			// Selection manuell ändern, um FocusedRowChanged vom aufrufer aufrufen zu lassen. 
			this.FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(int.MinValue, this.ipeGridViewServices.FocusedRowHandle));
		}

		/// <summary>
		/// Aktualisiert die interne List der Dienste
		/// </summary>
		private void UpdateServiceList()
		{
			this.ipeGridViewServices.BeginDataUpdate();
			try
			{
				// Internen Container leeren
				this.services.Clear();

				// Wenn keine Sequenz eingestellt wurde, nichts tun
				if (null == this.jobSequence)
				{
					return;
				}

				// Dienste der aktuellen Sequenz zum Container hinzufügen
				foreach (IDiagnosticJob service in this.jobSequence.JobList)
				{
					this.services.Add(new DiagnosticJobProxy(service, this.protocolType, this.oldEditorUserAppearance));
				}
			}
			finally
			{
				// This runs in finally, so the grid is refreshed even on the early return for a
				// null sequence and then shows the cleared, empty list.
				this.ipeGridViewServices.RefreshData();
				this.ipeGridViewServices.EndDataUpdate();
			}
		}

		/// <summary>
		/// Gibt den aktuell ausgewählten Diagnosedienst zurück.
		/// </summary>
		public IDiagnosticJob SelectedService
		{
			get
			{
				var selectedRows = this.ipeGridViewServices.GetSelectedRows();
				IDiagnosticJob job = null;

				// A value is returned only for exactly one selected data row. Multi-selection, no
				// selection, or the filter row with a negative handle all give null. The row
				// handle is mapped to a data-source index because the auto-filter can hide rows.
				if (1 == selectedRows.Length && selectedRows[0] >= 0)
				{
					int rowIndex = this.ipeGridViewServices.GetDataSourceRowIndex(selectedRows[0]);
					job = this.services[rowIndex].Service;
				}

				return job;
			}
		}

		/// <summary>
		/// Fügt der aktuellen Sequenz einen Dienst hinzu.
		/// Das Hinzufügen in die Sequenz wird von der Sequenz angestoßen.
		/// Das Hinzufügen in die Sequenzen-Liste übernimmt das Ereignis aus der Sequenz.
		/// </summary>
		/// <param name="job"></param>
		public void AddJob(IDiagnosticJob job)
		{
			if (null == this.jobSequence)
			{
				return;
			}

			// A new job takes the rate and mode of the first existing job, so the shared-value
			// rule from ipeGridViewServices_CellValueChanged still holds after adding. With an
			// empty sequence the job keeps its own values. In old appearance no copying happens.
			if (!this.oldEditorUserAppearance && this.jobSequence.JobList.Count > 0)
			{
				// Bei neuen Diensten die einfügung in die SPS Sequenz soll die Request Rate bzw. Mode erhalten, die alle anderen Dienste bereits haben. 
				job.JobRequestRate = this.jobSequence.JobList[0].JobRequestRate;
				job.Mode = this.jobSequence.JobList[0].Mode;
			}

			// Sequenz fügt neuen Dienst hinzu, Sequenz löst Ereignis aus
			this.jobSequence.AddJob(job);

			// Interne Dienste updaten
			this.UpdateServiceList();

			// Neu eingefügten Dienst selektieren
			int lastRow = this.ipeGridViewServices.GetRowHandle(this.jobSequence.JobList.Count - 1);
			// A negative handle means no data row matches the last index. Focus then goes to the
			// auto-filter row instead of staying on a stale row.
			if (lastRow < 0)
			{
				this.ipeGridViewServices.FocusedRowHandle = GridControl.AutoFilterRowHandle;
			}
			else
			{
				this.ipeGridViewServices.FocusedRowHandle = lastRow;
			}
		}

		/// <summary>
		/// Löscht einen Dienst von der aktuellen Sequenz
		/// </summary>
		/// <param name="job"></param>
		public void DeleteJob(IDiagnosticJob job)
		{
			if (null == this.jobSequence)
			{
				return;
			}

			// Sequenz löscht, Sequenz löst Ereignis aus
			this.jobSequence.RemoveJob(job);

			// Interne Dienste updaten
			this.UpdateServiceList();
		}

		/// <summary>
		/// Ereignis wird ausgelöst bei Änderungen an der Zeilenauswahl <see cref="ipeGridViewServices"/>.
		/// </summary>
		public event EventHandler<FocusedRowChangedEventArgs> FocusedRowChanged;

		/// <summary>
		/// Ereignisbehandlung für Auswahl von Löschen.
		/// Löscht den selektierten Dienst.
		/// </summary>
		private void ipeGridViewServices_DeleteSelection(object sender, EventArgs e)
		{
			if (0 > this.ipeGridViewServices.FocusedRowHandle)
			{
				return;
			}

			// Löschen anstoßen
			int rowIndex = this.ipeGridViewServices.GetDataSourceRowIndex(this.ipeGridViewServices.FocusedRowHandle);
			if (0 > rowIndex)
			{
				return;
			}
			// This indexes JobList with a data-source index of the proxy list. That works because
			// UpdateServiceList builds services in the same order as JobList.
			IDiagnosticJob service = this.jobSequence.JobList[rowIndex];

			// The flag is cleared before deleting. ipeGridViewServices_FocusedRowChanged sets it
			// again if the grid moves focus during the rebuild. If it stays false, the event is
			// raised by hand below, so subscribers learn about the deletion even when no rows
			// remain.
			this.focuseRowChangedCalled = false;
			this.DeleteJob(service);

			// Die Prüfung ist notwendig, falls FocusedRowChanged nicht aufgerufen wurde. 
			// Dies ist bspw. der Fall, wenn der letzte Dienst der Tabelle gelöscht wird. Es sind dann keine Zeilen in der Tabelle mehr, wodurch FocusedRowChanged nicht erreicht wird. 
			if (!this.focuseRowChangedCalled)
			{
				this.FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(GridControl.AutoFilterRowHandle, this.ipeGridViewServices.FocusedRowHandle));
			}
		}

		/// <summary>
		/// Ereignisbehandlung, wenn sich die Auswahl in <see cref="ipeGridViewServices"/> ändert.
		/// Gibt Ereignis weiter an die Implementierung des dienstes.
		/// </summary>
		private void ipeGridViewServices_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			if (null == this.FocusedRowChanged)
			{
				return;
			}

			// The flag is set before forwarding so that ipeGridViewServices_DeleteSelection can
			// tell whether the grid already reported the focus change. It is only set when someone
			// is subscribed, and the manual raise there also does nothing without subscribers.
			this.focuseRowChangedCalled = true;
			this.FocusedRowChanged(this, e);
		}

		/// <summary>
		/// Ereignisbehandlung beim Überprüfen des Editors für den Wert in der Servicetabelle
		/// </summary>
		private void ipeGridViewServices_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			if (0 > this.ipeGridViewServices.FocusedRowHandle)
			{
				return;
			}

			if (this.ipeGridViewServices.FocusedColumn != this.ipeGridColumnReqeustRate)
			{
				return;
			}

			var rate = e.Value.ToString();
			if (this.oldEditorUserAppearance)
			{
				uint rateValue;
				// In old appearance the cell holds a plain unsigned integer. Any text that parses
				// as uint passes, including 0, matching the 0 to uint.MaxValue range in the error
				// text.
				if (!string.IsNullOrEmpty(rate) && uint.TryParse(rate, out rateValue))
				{
					return;
				}

				e.Valid = false;
				e.ErrorText = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ERROR_TEXT_JOB_REQUEST_RATE_INVALID, 0, uint.MaxValue);
			}
			else
			{
				try
				{
					var rateValueAsUnit = new ValueWithUnit(rate, PhysicalDimensionTypes.Frequency);
					// In frequency mode the accepted range is greater than 0 and up to 1000 Hz.
					// For example, 0 Hz is rejected and 1000 Hz is accepted. Text that
					// ValueWithUnit cannot parse ends in the ApplicationException branch, whose
					// message becomes the error text.
					e.Valid = rateValueAsUnit.Value > 0 && rateValueAsUnit.Value <= 1000;
					e.ErrorText = e.Valid ? string.Empty : string.Format(CultureInfo.CurrentCulture, Properties.Resources.ERROR_TEXT_JOB_REQUEST_RATE_IN_HZ_INVALID, new ValueWithUnit(0, PhysicalDimensionTypes.Frequency), new ValueWithUnit(1000, PhysicalDimensionTypes.Frequency));
				}
				catch (ApplicationException exception)
				{
					e.Valid = false;
					e.ErrorText = exception.Message;
				}
			}
		}

		/// <summary>
		/// Ereignisbehandlung wenn Editor Typ für eine Zelle geladen wird.
		/// Setz spezialisierte Repositories.
		/// </summary>
		private void ipeGridViewServices_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			// Die Jobart enthält
			// 0. Leer, vor protokollumstellung
			// 1. P2Only
			// 2. P2& P2* Only
			// 3. P2* bzw. UDS-Dienste only
			if (this.ipeGridColumnJobMode == e.Column)
			{
				if (0 > e.RowHandle)
				{
					return;
				}

				// A new combo box is built on every call, because the mode list depends on the job
				// in that row.
				var reposModeEditor = CreateRepositoryComboBoxEdit("repositoryItemCheckEditJobMode");
				int index = this.ipeGridViewServices.GetDataSourceRowIndex(e.RowHandle);
				if (0 > index || index >= this.services.Count)
				{
					return;
				}

				var jobModes = this.services[index].JobModes;
				foreach (string jobMode in jobModes.Values)
				{
					reposModeEditor.Items.Add(jobMode);
				}

				reposModeEditor.TextEditStyle = TextEditStyles.HideTextEditor;
				e.RepositoryItem = reposModeEditor;
			}

			// je Zelle in der Spalte <see cref="this.ipeGridColumnReqeustRate"> einen anderen Repository anbieten, abh. vom Dienst.
			// Es sollen entweder nur zyklische Dienste diesen Editor bekommen, oder keine (im Cncl Falle).
			if (this.ipeGridColumnReqeustRate == e.Column)
			{
				// In old appearance the column keeps its default editor, so any row may edit a
				// numeric rate.
				if (0 > e.RowHandle || oldEditorUserAppearance)
				{
					return;
				}

				// Index der Datenquelle abfragen, zugehörigen Container holen und feststellen ob zyklisch ist.
				int gridDataSourceIndex = this.ipeGridViewServices.GetDataSourceRowIndex(e.RowHandle);
				if (0 > gridDataSourceIndex || gridDataSourceIndex >= this.services.Count)
				{
					return;
				}

				// Non-cyclic jobs get no editor here, and ipeGridViewServices_ShowingEditor also
				// cancels editing for them. Both are needed to keep their rate read-only.
				if (!this.services[gridDataSourceIndex].IsCyclic())
				{
					// Die Repository Komponente wird auf null gesetzt. Dadurch kann die Request Rate nicht mehr editiert werden.
					e.RepositoryItem = null;
					return;
				}

				// Zu füllendes Repository anlegen und mit dem Inhalt füllen.
				var repositoryItemFreq = CreateRepositoryComboBoxEdit("repositoryItemCheckEditJobRequestRate");
				foreach (var freqSelection in DiagnosticJobProxy.JobFrequencyList)
				{
					repositoryItemFreq.Items.Add(freqSelection.ToString());
				}

				e.RepositoryItem = repositoryItemFreq;
			}
		}

		/// <summary>
		/// Hilfsfunktion, um ein ComboBox-Repository für Zelleneditoren zu erstellen
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private static RepositoryItemComboBox CreateRepositoryComboBoxEdit(string name)
		{
			var textEdit = new RepositoryItemComboBox();
			textEdit.AutoHeight = false;
			textEdit.Name = name;
			textEdit.ValidateOnEnterKey = true;
			return textEdit;
		}

		/// <summary>
		/// Ereignisbehandlung für Anzeigen des Kontextmenüs
		/// </summary>
		private void ipeGridViewServices_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
		{
			// Eventhandling in Zeilen unterscheiden
			if (!e.HitInfo.InRow || e.HitInfo.RowHandle < 0)
			{
				return;
			}

			// Den Menüpunkt "Löschen" im Kontextmenü hinzufügen.
			var deleteSelectionMenu = new DXMenuItem(Properties.Resources.DELETE_GRID_ENTRY, this.ipeGridViewServices_DeleteSelection, Properties.Resources.Delete16);
			e.Menu.Items.Add(deleteSelectionMenu);
		}

		private void ipeGridViewServices_ShowingEditor(object sender, CancelEventArgs e)
		{
			if (this.oldEditorUserAppearance)
			{
				return;
			}

			// Das Editieren in der Spalte RequestRate soll nur für zyklische Dienste ermögliche werden.
			// Versucht man in der Spalte RequestRate bei einem nicht-zyklischen Dienst in den Editmode zu gehen, so wird dieser canceled.
			int gridDataSourceIndex = this.ipeGridViewServices.GetDataSourceRowIndex(this.ipeGridViewServices.FocusedRowHandle);
			if (0 > gridDataSourceIndex || gridDataSourceIndex >= this.services.Count)
			{
				return;
			}

			if (this.ipeGridViewServices.FocusedColumn != this.ipeGridColumnReqeustRate)
			{
				return;
			}

			// Together with CustomRowCellEdit, this keeps the rate of non-cyclic jobs from being
			// edited in the new appearance.
			e.Cancel = !this.services[gridDataSourceIndex].IsCyclic();
		}

		private void ipeGridViewServices_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (this.oldEditorUserAppearance)
			{
				return;
			}

			// Bei Änderungen der Jobmode/der Request Rate soll diese automatisch für alle anderen Dienste in der Jobsequenz geändert werden
			int gridDataSourceIndex = this.ipeGridViewServices.GetDataSourceRowIndex(this.ipeGridViewServices.FocusedRowHandle);
			if (0 > gridDataSourceIndex || gridDataSourceIndex >= this.services.Count)
			{
				return;
			}

			// Rate and mode are kept equal across the whole sequence. The values of the edited row
			// are copied to every other proxy. The list is then rebuilt from the sequence, so the
			// grid shows the stored values rather than the old proxies.
			if (e.Column == this.ipeGridColumnReqeustRate || e.Column == this.ipeGridColumnJobMode)
			{
				UInt32 currentRequestRate = this.services[gridDataSourceIndex].JobRequestRate;
				JobMode currentJobMode = this.services[gridDataSourceIndex].JobMode;
				foreach (var proxy in this.services)
				{
					if (proxy != this.services[gridDataSourceIndex])
					{
						proxy.JobRequestRate = currentRequestRate;
						proxy.JobMode = currentJobMode;
					}
				}

				this.UpdateServiceList();
			}
		}

		/// <summary>
		/// HACK Gibt das Baumelement der aktuellen Sequenz wieder.
		/// Die View ist nötig, damit der Dialog die Ansicht speichern/-laden kann.
		/// </summary>
		internal IPEGridView GridView
		{
			get
			{
				return this.ipeGridViewServices;
			}
		}

		/// <summary>
		/// HACK Wird vor <see cref="DevExpress.XtraGrid.Views.Base.BaseView.RestoreLayoutFromStream(System.IO.Stream)"/> vom Dialog aufgerufen, um 
		/// die abgespeicherte Ansicht für die Kontrollierte Spalten etc. auf die hier bekannten Standardwerte 
		/// zurückzusetzen.
		/// </summary>
		internal void PrepareForRestoreDialogLayout()
		{
			// The defaults are set before a layout is restored. Columns that the stored layout
			// does not mention then stay hidden instead of keeping their current state.
			this.ipeGridViewServices.OptionsView.ShowGroupPanel = false;
			this.ipeGridViewServices.OptionsView.ShowRowNumbersInIndicatorColumn = false;
			
			// Clientgrößenverändernde Spalten sind defaultmässig ausgeblendet
			this.ipeGridColumnServiceId.Visible = false;
			this.ipeGridColumnSidName.Visible = false;
			this.ipeGridColumnJobMode.Visible = false;
			this.ipeGridColumnReqeustRate.Visible = false;
			this.ipeGridColumnComment.Visible = false;
		}

		/// <summary>
		/// HACK Wird vor <see cref="DevExpress.XtraGrid.Views.Base.BaseView.SaveLayoutToStream(System.IO.Stream)"/> vom Dialog aufgerufen um zu verhindern dass 
		/// Filter in die gespeicherte Ansicht geschrieben werden.
		/// </summary>
		internal void PrepareForRestoreSaveLayout()
		{
			// Active and recently used filters are cleared so that they are not written into the
			// saved layout.
			this.ipeGridViewServices.ActiveFilter.Clear();
			this.ipeGridViewServices.MRUFilters.Clear();
		}

		/// <summary>
		/// Ereignisbehandlung für DragDrop.
		/// Fügt einen Dienst in die Sequenz.
		/// </summary>
		private void ipeGridServices_DragDrop(object sender, DragEventArgs e)
		{
			// GetData returns null when the drag carries no DiagnosticJobProxy, so the cast does
			// not throw for foreign data.
			DiagnosticJobProxy proxy = (DiagnosticJobProxy)e.Data.GetData(typeof(DiagnosticJobProxy));
			if (null == proxy)
			{
				return;
			}

			// The dropped proxy's job is wrapped in a new ImportedDiagnosticJob, so each drop adds
			// its own entry rather than the source object.
			var job = new ImportedDiagnosticJob(proxy.Service, true);
			this.AddJob(job);
		}

		/// <summary>
		/// Ereignisbehandlung für DragEnter.
		/// Färbt das Grid mit dem Effekt ein.
		/// </summary>
		private void ipeGridServices_DragEnter(object sender, DragEventArgs e)
		{
			DiagnosticJobProxy proxy = (DiagnosticJobProxy)e.Data.GetData(typeof(DiagnosticJobProxy));
			if (null == proxy)
			{
				// Data that is not a proxy shows the "no drop" cursor, and
				// ipeGridServices_DragDrop ignores it as well.
				e.Effect = DragDropEffects.None;
				return;
			}

			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Ereignisbehandlung für DragOver.
		/// Markiert das Grid mit dem Effekt.
		/// </summary>
		private void ipeGridServices_DragOver(object sender, DragEventArgs e)
		{
			DiagnosticJobProxy proxy = (DiagnosticJobProxy)e.Data.GetData(typeof(DiagnosticJobProxy));
			if (null == proxy)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			e.Effect = DragDropEffects.Copy;
		}
	}
}
