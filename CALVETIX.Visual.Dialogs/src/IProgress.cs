namespace CALVETIX.Visual.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using DevExpress.Skins;
    using System.ComponentModel;

    /// <summary>
    /// Interface to manage the progress dialog.
    /// </summary>
    public interface IProgress
    {
        /// <summary>
        /// Sets the maximum of the progress slider inside a progress dialog. Should be set before call the start function.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(100)]
        [Description("Setzt das Maximum des Progressbalkens im Progressdialogs. Sollte nur vor der Start Funktion aufgerufen werden.")]
        int Maximum { get; set; }

        /// <summary>
        /// Gets or sets the actual step value of the progress dialog.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(0)]
        [Description("Liefert bzw. setzt die aktuelle Position des Progressbalkens im Progressdialogs.")]
        int StepValue { get; set; }

        /// <summary>
        /// Gets or sets the visibility of the abort button.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(true)]
        [Description("Aktiviert bzw. deaktiviert den Abbrechenknopf im Progressdialog.")]
        bool AbortButtonEnabled { get; set; }

        /// <summary>
        /// Sets the caption text of the progress dialog. Should be set before call the start function.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue("")]
        [Description("Setzt die Überschrift des Progressdialogs. Sollte nur vor der Start Funktion erfolgen.")]
        string Caption { get; set; }

        /// <summary>
        /// Sets the delay time of the progress dialog. Should be set before call the start function.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(500)]
        [Description("Setzt die Anzeigeverzögerung des Progressdialogs. Wirkt nur wenn der Aufruf vor der Start Funktion erfolgt.")]
        int Delay { get; set; }

        /// <summary>
        /// Sets the minimum display time of the progress dialog. Will be use after the dialog display. Should be set before call the start function.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(500)]
        [Description("Setzt die Mindestanzeigedauer des Progressdialogs. Wirkt nur wenn der Aufruf vor der Start Funktion erfolgt.")]
        int MinDisplayTime { get; set; }

        /// <summary>
        /// Sets the status text of the progress dialog.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue("")]
        [Description("Setzt den Statustext im Progressdialog.")]
        string StatusText { get; set; }

        /// <summary>
        /// Sets the number of text lines inside the status area of the progress dialog. Should be set before call the start function.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(1)]
        [Description("Setzt die Anzahl der anzeigbaren Statustextzeilen. Sollte nur vor dem Aufruf der Start Funktion genutzt werden.")]
        int StatusTextLinesCount { get; set; }

        /// <summary>
        /// Adapts the progress dialog to the current skin.
        /// </summary>
        /// <param name="currentSkin">Current skin object.</param>
        void AdaptToSkin(Skin currentSkin);

        /// <summary>
        /// Performs a step in the progress bar display.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Schaltet die Progressbalkenanzeige um einen Schritt weiter.")]
        void PerformStep();
        
        /// <summary>
        /// Starts the progress dialog.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Startet den Progressdialog.")]
        void Start(System.Windows.Forms.Form parent, List<Assembly> skinAssemblies);

        /// <summary>
        /// Starts the progress dialog.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Startet den Progressdialog.")]
        void Start(System.Windows.Forms.Form parent, List<Assembly> skinAssemblies, EventHandler abortHandler);

        /// <summary>
        /// Releases the current progress dialog instance.
        /// </summary>
        void ReleaseInstance();
    }
}
