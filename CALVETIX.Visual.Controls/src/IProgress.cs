/*
 * Describes a progress dialog that a caller configures, starts over a parent form and then drives
 * while work runs. According to their attribute descriptions, Maximum, Caption, Delay,
 * MinDisplayTime and StatusTextLinesCount should be set before Start, while StepValue, StatusText
 * and PerformStep update the dialog once it is running. AdaptToSkin and the skin assembly list
 * passed to Start tie the dialog to DevExpress skins.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using DevExpress.Skins;

namespace CALVETIX.Visual.Controls
{
    public interface IProgress
    {
        #region Public Properties  

        /// <summary>
        /// The DefaultValue attributes only document designer defaults and set nothing themselves,
        /// so an implementing class must initialise its own fields to match them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), DefaultValue(100)]
        [Description("Setzt das Maximum des Progressbalkens im Progressdialogs. Sollte nur vor der Start Funktion aufgerufen werden.")]
        Int32 Maximum { get; set; }

        /// <summary>
        /// StepValue is the bar's current position, and it can be read or set directly as well as
        /// advanced through PerformStep.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), DefaultValue(0)]
        [Description("Liefert bzw. setzt die aktuelle Position des Progressbalkens im Progressdialogs.")]
        Int32 StepValue { get; set; }

        [EditorBrowsable(EditorBrowsableState.Always), DefaultValue(true)]
        [Description("Aktiviert bzw. deaktiviert den Abbrechenknopf im Progressdialog.")]
        Boolean AbortButtonEnabled { get; set; }

        [EditorBrowsable(EditorBrowsableState.Always), DefaultValue("")]
        [Description("Setzt die Überschrift des Progressdialogs. Sollte nur vor der Start Funktion erfolgen.")]
        String Caption { get; set; }

        [EditorBrowsable(EditorBrowsableState.Always), DefaultValue(500)]
        [Description("Setzt die Anzeigeverzögerung des Progressdialogs. Wirkt nur wenn der Aufruf vor der Start Funktion erfolgt.")]
        Int32 Delay { get; set; }

        [EditorBrowsable(EditorBrowsableState.Always), DefaultValue(500)]
        [Description("Setzt die Mindestanzeigedauer des Progressdialogs. Wirkt nur wenn der Aufruf vor der Start Funktion erfolgt.")]
        Int32 MinDisplayTime { get; set; }

        [EditorBrowsable(EditorBrowsableState.Always), DefaultValue("")]
        [Description("Setzt den Statustext im Progressdialog.")]
        String StatusText { get; set; }

        [EditorBrowsable(EditorBrowsableState.Always), DefaultValue(1)]
        [Description("Setzt die Anzahl der anzeigbaren Statustextzeilen. Sollte nur vor dem Aufruf der Start Funktion genutzt werden.")]
        Int32 StatusTextLinesCount { get; set; }

        #endregion

        void AdaptToSkin(Skin currentSkin);

        #region Public Methods        

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Schaltet die Progressbalkenanzeige um einen Schritt weiter.")]
        void PerformStep();

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Startet den Progressdialog.")]
        void Start(Form parent, List<Assembly> skinAssemblies);

        /// <summary>
        /// This overload matches the two-argument Start and adds an EventHandler named
        /// abortHandler; the Description attribute is identical for both overloads.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Startet den Progressdialog.")]
        void Start(Form parent, List<Assembly> skinAssemblies, EventHandler abortHandler);

        void ReleaseInstance();

        #endregion
    }   
}
