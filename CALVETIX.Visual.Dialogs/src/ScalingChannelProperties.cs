/*
 * Edits the sensor side of a scaling channel. The device-mode combo filters the source channel's
 * measurement ranges into the range combo. The chosen ISensorRange sets the limits of the min and
 * max output editors and decides which of them are enabled. A unit list and a conversion button
 * handle the physical unit. Init fills the modes, sets the unit and mode, then UpdateRanges
 * rebuilds actualRanges, and range selection runs through the SelectedRange setter, which clamps
 * the editor values into the range. isSensorRangeChanging suppresses SelectedRangeChanged while a
 * batch of changes runs, so the outer caller can raise it once at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using DevExpress.Skins;
using DevExpress.XtraEditors;

using CALVETIX.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;

namespace CALVETIX.Visual.Dialogs
{
	public partial class ScalingChannelProperties : DevExpress.XtraEditors.XtraUserControl, ISkinAdaption, IToolTipController
	{
		/// <summary>
		/// Set only by Init; its SourceChannel supplies the MeasurementRanges used for mode
		/// switching, and deviceMode_SelectedIndexChanged does nothing while it is still null.
		/// </summary>
		ScalingChannelSettings sourceChannel;
		/// <summary>
		/// Ranges of every mode of the source channel, as returned by MeasurementRanges;
		/// UpdateRanges filters them by selectedMode into actualRanges. May be null when the source
		/// has no ranges.
		/// </summary>
		List<ISensorRange> rangeList;
		/// <summary>
		/// Kept by AdaptToSkin so the UnitChangeDialog opened by the convert button can take on the
		/// same skin.
		/// </summary>
		Skin actualSkin;
		/// <summary>
		/// Assigned through SelectedChannel; its range and scaling give physMin and physMax, and
		/// its SelectedMode is passed on in PhysicalUnitAndRangeChanged.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		ScalingChannelSettings selectedChannel;
		/// <summary>
		/// Physical limits handed to UnitChangeDialog as Min and Max; derived in the
		/// SelectedChannel setter or overwritten by SetPhysicalRange.
		/// </summary>
		double physMin;
		double physMax;

		/// <summary>
		/// Device mode whose ranges are currently in actualRanges; an empty string means no mode,
		/// which makes the SelectedRange setter clear the range and disable the editors.
		/// </summary>
		string selectedMode = string.Empty;
		/// <summary>
		/// Index into actualRanges last applied by the SelectedRange setter, -1 for none;
		/// sensorRanges_SelectedIndexChanged compares the combo index against it to skip changes
		/// the setter made itself.
		/// </summary>
		int selectedRangeIndex = -1;
		/// <summary>
		/// Ranges of the selected mode, in the same order as the items of RALVAZA_sensorRanges, so
		/// combo index i always stands for actualRanges[i].
		/// </summary>
		readonly List<ISensorRange> actualRanges = new List<ISensorRange>();
		/// <summary>
		/// Currently applied range; until one is chosen it is a placeholder with an empty mode and
		/// unit, which UpdateModes and UpdateRanges also restore.
		/// </summary>
		ISensorRange actualRange = new SensorRange("", PhysicalDimensionTypes.DT_ALL_PHYSICALS, "", 0d);
		/// <summary>
		/// Physical dimension that decides which units the unit list offers; changed by
		/// PhysicalUnitType and by edits in the unit list.
		/// </summary>
		PhysicalDimensionTypes dimensionType = PhysicalDimensionTypes.DT_ALL_PHYSICALS;

		// SensorRangeMin/Max (13.Nov.2018): Die Werte der Eingabefelder sensorRangeMin bzw. sensorRangeMax werden bei Änderungen
		//                        während der Anzeige der Dialogelemente nicht validiert (im Gegensatz zur Anpassung yb/ya, bei der die Quantisierung
		//                        berücksichtigt wird), daher werden diesen Eigenschaften die Werte der Eingabefelder zur späteren
		//                        Validierung gesichert.

		private double sensorOutputMin;
		/// <summary>
		/// Last value of the min editor accepted in sensorRangeMin_Validated, after quantization;
		/// NaN while no range is active. The SelectedRange setter starts from it so that a user
		/// limit survives a range switch when it still fits.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
		public double SensorOutputMin { get { return sensorOutputMin; } }
		/// <summary>
		/// Counterpart of sensorOutputMin for the max editor, stored by sensorRangeMax_Validated.
		/// </summary>
		private double sensorOutputMax;
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
		public double SensorOutputMax { get { return sensorOutputMax; } }

		/// <summary>
		/// Set while SelectedRange, SetBestMatchingRange or BestMatchingSymetricRange runs; nested
		/// setter calls and the Validated handlers then stay silent, and the outer caller decides
		/// whether to raise SelectedRangeChanged.
		/// </summary>
		private bool isSensorRangeChanging = false;

		/// <summary>
		/// Raised from the unit list's Validating handler; the handler receives its arguments by
		/// ref and can set Cancel and ErrorText to keep the user in the field.
		/// </summary>
		public event PhysicalUnitCancelEventHandler PhysicalUnitValidating = null;
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		public delegate void PhysicalUnitCancelEventHandler(object sender, ref PhysicalUnitCancelEventArgs e);

		public ScalingChannelProperties()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs after the designer layout: it sizes the convert button from the text height,
		/// centres it vertically next to the unit list, widens the unit labels and pins the
		/// control's height.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// A throwaway button with one character is measured only for its preferred height; the
			// convert button then gets that height and a width 4 pixels larger.
			var btn = new IPEButton { Text = "M" };
			int ht = btn.PreferredSize.Height;
			this.ralvazaButtonUnitConvert.MinimumSize = new Size(ht + 4, ht);

			// Height the unit list exceeds the button by. It is split between top and bottom
			// padding with the odd pixel at the bottom, e.g. 26 - 21 = 5 gives +2 on top and +3
			// below.
			int nv = this.scalingPhysicalUnitList.Size.Height - this.ralvazaButtonUnitConvert.Size.Height;

			// Left and right padding stay as item 6 had them; top and bottom start from item 5's
			// padding so the button lines up with the unit list.
			this.layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(
				this.layoutControlItem6.Padding.Left,
				this.layoutControlItem6.Padding.Right,
				this.layoutControlItem5.Padding.Top + nv / 2,
				this.layoutControlItem5.Padding.Bottom + nv / 2 + nv % 2);

			// Width left to the right of the unit list item, minus 4, with a floor of 13; e.g. 248
			// - 208 - 4 = 36. Both editors get the same width so their value fields line up.
			var wt = Math.Max(13, this.Size.Width - this.layoutControlItem5.Size.Width - 4);
			this.sensorRangeMin.UnitDisplayWidth = wt;
			this.sensorRangeMax.UnitDisplayWidth = this.sensorRangeMin.UnitDisplayWidth;

			// Minimum and maximum height both become the layout's preferred height, so the control
			// cannot be stretched vertically; the width limits are left as they were.
			this.MinimumSize = new Size(this.MinimumSize.Width, this.ralvazaLayout1.PreferredSize.Height);
			this.MaximumSize = new Size(this.MaximumSize.Width, this.ralvazaLayout1.PreferredSize.Height);
		}

		#region ISkinAdaption

		/// <summary>
		/// Translates the system Control colour through the skin for the background, then passes
		/// the skin to direct children that implement ISkinAdaption. The designer adds only the
		/// layout control to Controls, so the editors are reached only through it.
		/// </summary>
		public virtual void AdaptToSkin(Skin currentSkin)
		{
			this.actualSkin = currentSkin;
			var color = currentSkin.TranslateColor(SystemColors.Control);
			this.BackColor = color;

			// The interface is looked up by its name string, so any type whose interface is named
			// ISkinAdaption passes the test before the cast.
			foreach (Control c in this.Controls)
				if (c.GetType().GetInterface("ISkinAdaption") != null)
					((ISkinAdaption)c).AdaptToSkin(currentSkin);
		}

		#endregion

		#region IToolTipController

		/// <summary>
		/// Passes the controller to direct children that implement IToolTipController, using the
		/// same lookup by interface name as AdaptToSkin.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void InitToolTipController(IPEToolTipController controller)
		{
			foreach (Control c in this.Controls)
				if (c.GetType().GetInterface("IToolTipController") != null)
					((IToolTipController)c).InitToolTipController(controller);
		}

		#endregion

		#region Standard-Methoden

#pragma warning disable 0108, 0109

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new System.ComponentModel.IContainer Container
		{
			get { return base.Container; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override System.ComponentModel.ISite Site
		{
			get { return base.Site; }
			set { base.Site = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new string AccessibleDefaultActionDescription
		{
			get { return base.AccessibleDefaultActionDescription; }
			set { base.AccessibleDefaultActionDescription = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new string AccessibleDescription
		{
			get { return base.AccessibleDescription; }
			set { base.AccessibleDescription = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new string AccessibleName
		{
			get { return base.AccessibleName; }
			set { base.AccessibleName = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new AccessibleRole AccessibleRole
		{
			get { return base.AccessibleRole; }
			set { base.AccessibleRole = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override bool AllowDrop
		{
			get { return base.AllowDrop; }
			set { base.AllowDrop = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Point AutoScrollOffset
		{
			get { return base.AutoScrollOffset; }
			set { base.AutoScrollOffset = value; }
		}

		/// <summary>
		/// AdaptToSkin writes through this override, so hiding it from the designer does not stop
		/// skin colours from being applied.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override ImageLayout BackgroundImageLayout
		{
			get { return base.BackgroundImageLayout; }
			set { base.BackgroundImageLayout = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override BindingContext BindingContext
		{
			get { return base.BindingContext; }
			set { base.BindingContext = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool CanFocus
		{
			get { return base.CanFocus; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool CanSelect
		{
			get { return base.CanSelect; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool CausesValidation
		{
			get { return base.CausesValidation; }
			set { base.CausesValidation = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new Rectangle ClientRectangle
		{
			get { return base.ClientRectangle; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new Size ClientSize
		{
			get { return base.ClientSize; }
			set { base.ClientSize = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new string CompanyName
		{
			get { return base.CompanyName; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool ContainsFocus
		{
			get { return base.ContainsFocus; }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override ContextMenu ContextMenu
		{
			get { return base.ContextMenu; }
			set { base.ContextMenu = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override ContextMenuStrip ContextMenuStrip
		{
			get { return base.ContextMenuStrip; }
			set { base.ContextMenuStrip = value; }
		}

		/// <summary>
		/// AdaptToSkin and InitToolTipController iterate this re-declared collection, which is the
		/// same base collection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new ControlCollection Controls
		{
			get { return base.Controls; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool Created
		{
			get { return base.Created; }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Cursor Cursor
		{
			get { return base.Cursor; }
			set
			{
				base.Cursor = value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new ControlBindingsCollection DataBindings
		{
			get { return base.DataBindings; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Rectangle DisplayRectangle
		{
			get { return base.DisplayRectangle; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool Disposing
		{
			get { return base.Disposing; }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Font Font
		{
			get { return base.Font; }
			set { base.Font = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new IntPtr Handle
		{
			get { return base.Handle; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool HasChildren
		{
			get { return base.HasChildren; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new ImeMode ImeMode
		{
			get { return base.ImeMode; }
			set { base.ImeMode = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool IsAccessible
		{
			get { return base.IsAccessible; }
			set { base.IsAccessible = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool IsDisposed
		{
			get { return base.IsDisposed; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool IsHandleCreated
		{
			get { return base.IsHandleCreated; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool IsMirrored
		{
			get { return base.IsMirrored; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
		{
			get { return base.LayoutEngine; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new Padding Padding
		{
			get { return base.Padding; }
			set { base.Padding = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new Size PreferredSize
		{
			get { return base.PreferredSize; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new string ProductName
		{
			get { return base.ProductName; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new string ProductVersion
		{
			get { return base.ProductVersion; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool RecreatingHandle
		{
			get { return base.RecreatingHandle; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new Region Region
		{
			get { return base.Region; }
			set { base.Region = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override RightToLeft RightToLeft
		{
			get { return base.RightToLeft; }
			set { base.RightToLeft = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new object Tag
		{
			get { return base.Tag; }
			set { base.Tag = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new Control TopLevelControl
		{
			get { return base.TopLevelControl; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new bool UseWaitCursor
		{
			get { return base.UseWaitCursor; }
			set { base.UseWaitCursor = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set { base.AutoSize = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new AutoSizeMode AutoSizeMode
		{
			get { return base.AutoSizeMode; }
			set { base.AutoSizeMode = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override AutoValidate AutoValidate
		{
			get { return base.AutoValidate; }
			set { base.AutoValidate = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new BorderStyle BorderStyle
		{
			get { return base.BorderStyle; }
			set { base.BorderStyle = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new DevExpress.Utils.AppearanceObject Appearance
		{
			get { return base.Appearance; }
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		 Browsable(false),
		 System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel
		{
			get { return base.LookAndFeel; }
		}

		/// <summary>
		/// Every event re-declared below throws on add and on remove. Since new hides only for the
		/// static type, code subscribing through a ScalingChannelProperties reference gets the
		/// exception, while subscribing through a base-class reference reaches the base event.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler BackColorChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the BackColorChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the BackColorChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler BackgroundImageChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the BackgroundImageChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the BackgroundImageChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler BackgroundImageLayoutChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the BackgroundImageLayoutChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the BackgroundImageLayoutChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler BindingContextChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the BindingContextChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the BindingContextChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler CausesValidationChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the CausesValidationChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the CausesValidationChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event UICuesEventHandler ChangeUICues
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the ChangeUICues Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the ChangeUICues Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler Click
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the Click Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the Click Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler ClientSizeChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the ClientSizeChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the ClientSizeChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler ContextMenuChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the ContextMenuChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the ContextMenuChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler ContextMenuStripChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the ContextMenuStripChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the ContextMenuStripChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event ControlEventHandler ControlAdded
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the ControlAdded Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the ControlAdded Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event ControlEventHandler ControlRemoved
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the ControlRemoved Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the ControlRemoved Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler CursorChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the CursorChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the CursorChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler DockChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the DockChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the DockChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler DoubleClick
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the DoubleClick Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the DoubleClick Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event DragEventHandler DragDrop
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the DragDrop Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the DragDrop Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event DragEventHandler DragEnter
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the DragEnter Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the DragEnter Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler DragLeave
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the DragLeave Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the DragLeave Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event DragEventHandler DragOver
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the DragOver Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the DragOver Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler EnabledChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the EnabledChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the EnabledChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler Enter
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the Enter Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the Enter Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler FontChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the FontChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the FontChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler ForeColorChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the ForeColorChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the ForeColorChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event GiveFeedbackEventHandler GiveFeedback
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the GiveFeedback Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the GiveFeedback Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler GotFocus
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the GotFocus Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the GotFocus Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler HandleCreated
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the HandleCreated Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the HandleCreated Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler HandleDestroyed
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the HandleDestroyed Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the HandleDestroyed Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event HelpEventHandler HelpRequested
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the HelpRequested Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the HelpRequested Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler ImeModeChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the ImeModeChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the ImeModeChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event InvalidateEventHandler Invalidated
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the Invalidated Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the Invalidated Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event KeyEventHandler KeyDown
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the KeyDown Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the KeyDown Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event KeyPressEventHandler KeyPress
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the KeyPress Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the KeyPress Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event KeyEventHandler KeyUp
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the KeyUp Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the KeyUp Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event LayoutEventHandler Layout
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the Layout Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the Layout Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler Leave
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the Leave Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the Leave Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler LocationChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the LocationChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the LocationChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler LostFocus
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the LostFocus Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the LostFocus Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler MarginChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the MarginChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the MarginChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler MouseCaptureChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the MouseCaptureChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the MouseCaptureChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseClick
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the MouseClick Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the MouseClick Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseDoubleClick
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the MouseDoubleClick Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the MouseDoubleClick Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseDown
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the MouseDown Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the MouseDown Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler MouseEnter
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the MouseEnter Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the MouseEnter Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler MouseHover
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the MouseHover Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the MouseHover Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler MouseLeave
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the MouseLeave Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the MouseLeave Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseMove
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the MouseMove Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the MouseMove Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseUp
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the MouseUp Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the MouseUp Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseWheel
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the MouseWheel Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the MouseWheel Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler Move
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the Move Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the Move Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler PaddingChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the PaddingChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the PaddingChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event PaintEventHandler Paint
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the Paint Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the Paint Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler ParentChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the ParentChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the ParentChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event PreviewKeyDownEventHandler PreviewKeyDown
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the PreviewKeyDown Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the PreviewKeyDown Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the QueryAccessibilityHelp Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the QueryAccessibilityHelp Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event QueryContinueDragEventHandler QueryContinueDrag
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the QueryContinueDrag Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the QueryContinueDrag Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler RegionChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the RegionChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the RegionChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler Resize
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the Resize Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the Resize Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler RightToLeftChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the RightToLeftChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the RightToLeftChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler StyleChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the StyleChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the StyleChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler SystemColorsChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the SystemColorsChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the SystemColorsChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler TabIndexChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the TabIndexChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the TabIndexChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler TabStopChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the TabStopChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the TabStopChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler TextChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the TextChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the TextChanged Event."); }
		}

		/// <summary>
		/// The control-level Validated and Validating events are blocked; the editors' own
		/// Validating and Validated events, wired in the designer, are separate and still work.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler Validated
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the Validated Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the Validated Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event CancelEventHandler Validating
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the Validating Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the Validating Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler VisibleChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the VisibleChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the VisibleChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event ScrollEventHandler Scroll
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the Scroll Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the Scroll Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler AutoSizeChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the AutoSizeChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the AutoSizeChanged Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler AutoValidateChanged
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the AutoValidateChanged Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the AutoValidateChanged Event."); }
		}

		/// <summary>
		/// Load is blocked as well; start-up work belongs in the OnLoad override above.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new event EventHandler Load
		{ //@DevExpress
			add { throw new Exception("The ScalingChannelProperties does not support the Load Event."); }
			remove { throw new Exception("The ScalingChannelProperties does not support the Load Event."); }
		}

#pragma warning restore

		#endregion

		#region Events

		#region SelectedRangeChanged
		/// <summary>
		/// Raised when the applied range or an editor limit changes, but not while
		/// isSensorRangeChanging is set; the batch methods raise it once after clearing the flag.
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		public event EventHandler SelectedRangeChanged;
		#endregion

		#region PhysicalUnitChanged
		/// <summary>
		/// Raised by the PhysicalUnit setter, by edits in the unit list and by Init when the unit
		/// was already the requested one.
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		public event EventHandler PhysicalUnitChanged;
		#endregion

		#region SensorModeChanged
		/// <summary>
		/// Raised only by deviceMode_SelectedIndexChanged, after the mode text has actually changed
		/// and the ranges were rebuilt.
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		public event EventHandler SensorModeChanged;
		#endregion

		#endregion

		#region Properties

		#region SelectedMode
		/// <summary>
		/// Read-only; changed internally by Init, the mode combo handler and the mode-choosing
		/// helpers.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
		public string SelectedMode
		{
			get { return selectedMode; }
		}
		#endregion

		#region SelectedRange
		/// <summary>
		/// The getter returns the applied range; the setter looks up the requested range in
		/// actualRanges by its limits, applies it to the combo and the editors, and raises
		/// SelectedRangeChanged only when it was not called from inside another range change.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
		public ISensorRange SelectedRange
		{
			get { return actualRange; }
			set
			{
				// The flag is saved and restored rather than cleared, so a nested call leaves it
				// set for its caller; when it was already set on entry, this call raises no event.
				var onEntry = this.isSensorRangeChanging;
				try
				{
					this.isSensorRangeChanging = true;
					// ist die Eigenschaft SelectedMode nicht definiert, dann soll auch der Messbereich nicht aktiv sein und alle nutzlosen Daten
					// gelöscht werden
					if (string.IsNullOrEmpty(this.selectedMode))
					{
						// ist der vom Anwender geforderte SelectedMode gegenüber der internen Vorbelegung abweichend, so wird der SelectedMode
						// entsprechend gesetzt.
						if (value.Mode != this.selectedMode)
							sensorDeviceModes.SelectedItem = value.Mode;

						// With no mode selected, the range and editors are reset: lists cleared,
						// index -1, editors disabled and shown as NaN without a unit.
						this.actualRanges.Clear();
						this.actualRange = new SensorRange("", PhysicalDimensionTypes.DT_ALL_PHYSICALS, "", double.NaN);
						this.RALVAZA_sensorRanges.Items.Clear();
						this.RALVAZA_sensorRanges.SelectedIndex = -1;
						this.selectedRangeIndex = -1;
						this.sensorRangeMin.TabStop = this.sensorRangeMin.Enabled = false;
						this.sensorRangeMax.TabStop = this.sensorRangeMax.Enabled = false;
						this.sensorRangeMin.Unit = string.Empty;
						this.sensorRangeMax.Unit = string.Empty;
						this.sensorRangeMin.Value = double.NaN;
						this.sensorRangeMax.Value = double.NaN;
						// Clearing the stored outputs makes the next range that is applied start
						// from the range's own limits.
						sensorOutputMin = double.NaN;
						sensorOutputMax = double.NaN;

						// falls das Ereignis nicht durch einen internen Methodenaufruf ausgelöst wurde, soll das Ereignis erzeugt werden.
						if (!onEntry)
							SelectedRangeChanged?.Invoke(this, new EventArgs());
					}
					else
					{
						// ist der vom Anwender geforderte SelectedMode gegenüber der internen Vorbelegung abweichend, so wird der SelectedMode
						// entsprechend gesetzt.
						if( value.Mode != this.selectedMode)
						{
							// Setting SelectedItem raises SelectedIndexChanged, wired to
							// deviceMode_SelectedIndexChanged, which may change selectedMode and
							// rebuild actualRanges while the flag is still set. If the mode is not
							// in the combo, the first available item is taken instead.
							sensorDeviceModes.SelectedItem = value.Mode;
							// wurde kein SelectedMode gesetzt, so wird der erste verfügbare SelectedMode benutzt.
							if (sensorDeviceModes.SelectedIndex < 0 && sensorDeviceModes.Items.Count > 0)
								sensorDeviceModes.SelectedItem = sensorDeviceModes.Items[ 0];

							// aktualisieren der Range-Items im Bereich Sensor-Outputs in Abhängigkeit des Device Modes.
							UpdateRanges();
						}

						// die Range muss im Menu Sensor-Outputs gelistet sein, um als gefordert zu gelten.
						// die Suche erfolgt nur nach dem Bereich, ohne Berücksichtigung des Device Modes.
						int idx = FindMatchingSensorRange(value);
						// falls wir den Bereich nicht gefunden haben, soll der größte verfügbare Bereich genommen werden.
						if (idx < 0)
							idx = LargestActualRange;

						// wurde kein Match gefunden, so muss der Bereich für die Eingabe deaktiviert werden.
						if (idx < 0)
						{
							// No range fits and there is none to fall back on: the combo shows
							// nothing and both editors are disabled and NaN, using the
							// placeholder's unit.
							this.RALVAZA_sensorRanges.SelectedIndex = idx;
							selectedRangeIndex = idx;
							this.sensorRangeMax.Value = this.sensorRangeMin.Value = double.NaN;
							this.sensorRangeMax.Enabled = this.sensorRangeMax.TabStop = this.sensorRangeMin.Enabled = this.sensorRangeMin.TabStop = false;
							this.sensorRangeMin.Unit = actualRange.Unit;
							this.sensorRangeMax.Unit = actualRange.Unit;

							// falls das Ereignis nicht durch einen internen Methodenaufruf ausgelöst wurde, soll das Ereignis erzeugt werden.
							if (!onEntry)
								SelectedRangeChanged?.Invoke(this, new EventArgs());
						}
						else if (selectedRangeIndex != idx || selectedMode != actualRange.Mode)
						{
							// This branch runs only when the index or the mode differs from what
							// is applied, so assigning the range that is already active changes
							// nothing and raises no event.
							actualRange = actualRanges[idx];

							this.RALVAZA_sensorRanges.SelectedIndex = idx;
							selectedRangeIndex = idx;

							// Start from the last accepted editor values so a user's limits are
							// kept when they still fit the new range.
							var outputMin = this.sensorOutputMin;
							var outputMax = this.sensorOutputMax;

							// For bipolar ranges with both outputs set, the larger magnitude,
							// clamped to MaxValueMin..MaxValueMax, becomes ±a; e.g. -3 and 7 with
							// limits 1..5 give ±5. For other ranges each bound is clamped into its
							// own span, and a NaN bound takes MinValueMin or MaxValueMax.
							if (actualRange.BipolarFixed)
							{
								// sind Min (sensorOutputMin) und Max (sensorOutputMax) belegt, so wird daraus der symmetrische Wert gebildet.
								if ((!double.IsNaN(this.sensorOutputMin)) && (!double.IsNaN(this.sensorOutputMax)))
								{
									// wir übernehmen den symmetrischen Wert aus dem jeweils aktuellen Wert, aber prüfen, ob der in der min-max-Range liegt.
									double a = Math.Max(Math.Abs(this.sensorOutputMin), Math.Abs(this.sensorOutputMax));
									if (a < actualRange.MaxValueMin)
										a = actualRange.MaxValueMin;
									else if (a > actualRange.MaxValueMax)
										a = actualRange.MaxValueMax;
									outputMax = a;
									outputMin = -a;
								}
								else
								{
									// andernfalls soll die max. Wertespanne genommen werden.
									outputMax = actualRange.MaxValueMax;
									outputMin = actualRange.MaxValueMin;
								}
							}
							else
							{
								// aktuellen Messwert prüfen, wenn leer bzw. nicht innerhalb der min-max-Range, dann eigene Startwerte für Min und Max nehmen.
								if( double.IsNaN(outputMin))
									outputMin = actualRange.MinValueMin;
								else if( outputMin < actualRange.MinValueMin)
                                    outputMin = actualRange.MinValueMin;
								else if( outputMin > actualRange.MinValueMax)
                                    outputMin = actualRange.MinValueMax;

								// aktuellen Messwert prüfen, wenn leer bzw. nicht innerhalb der min-max-Range, dann eigene Startwerte für Min und Max nehmen.
								if( double.IsNaN( outputMax))
									outputMax = actualRange.MaxValueMax;
								else if( outputMax < actualRange.MaxValueMin)
                                    outputMax = actualRange.MaxValueMin;
								else if( outputMax > actualRange.MaxValueMax)
                                    outputMax = actualRange.MaxValueMax;
							}

							// wenn Min denselben Wert wie Max hat, dann kann irgendwas sonderbar gränkeln
							// ein Sensor kann u.a. keinen (brauchbaren) Min-Wert haben
							if (outputMin == outputMax)
							{
								// min entweder den darunter möglichen Wert nehmen
								if (outputMin == actualRange.MinValueMin)
									outputMax = actualRange.MaxValueMax;
								else if (outputMax == actualRange.MaxValueMax)
									outputMin = actualRange.MinValueMin;
								else
									outputMin = actualRange.MinValueMin;
							}

							// Just above, equal outputs are pulled apart: if min sits on
							// MinValueMin, max moves to MaxValueMax; if max sits on MaxValueMax,
							// min moves to MinValueMin; otherwise min moves to MinValueMin.
							this.sensorRangeMin.Unit = actualRange.Unit;
							this.sensorRangeMax.Unit = actualRange.Unit;
							// An editor is rewritten only when its value differs from the stored
							// output, in the editor's own unit.
							if (outputMax != this.sensorOutputMax)
								this.sensorRangeMax.SetValueWithUnit(new ValueWithUnit(outputMax, this.sensorRangeMax.Unit));
							if (outputMin != this.sensorOutputMin)
								this.sensorRangeMin.SetValueWithUnit(new ValueWithUnit(outputMin, this.sensorRangeMin.Unit));
							// An editor is enabled only when its limit span is not a single value;
							// the min editor also stays disabled for bipolar ranges, where
							// sensorRangeMax_Validated mirrors it from the max editor.
							this.sensorRangeMax.Enabled = actualRange.MaxValueMax != actualRange.MaxValueMin;
							this.sensorRangeMax.TabStop = actualRange.MaxValueMax != actualRange.MaxValueMin;
							this.sensorRangeMin.Enabled = actualRange.MinValueMax != actualRange.MinValueMin && !actualRange.BipolarFixed;
							this.sensorRangeMin.TabStop = actualRange.MinValueMax != actualRange.MinValueMin && !actualRange.BipolarFixed;

							// falls das Ereignis nicht durch einen internen Methodenaufruf ausgelöst wurde, soll das Ereignis erzeugt werden.
							if (!onEntry)
								SelectedRangeChanged?.Invoke(this, new EventArgs());
						}
					}
				}
				finally
				{
					// Restores the state found on entry, so nested calls never clear a flag set by
					// an outer batch.
					this.isSensorRangeChanging = onEntry;
				}
			}
		}
		#endregion

		#region PhysicalUnit
		/// <summary>Die Maßeinheit aus der Liste |Skalierung| - Maßeinheit.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
		public string PhysicalUnit
		{
			get
			{
				// The unit is whatever text the unit list shows, even if it is not one of its
				// entries.
				return scalingPhysicalUnitList.Text;
			}
			set
			{
				// Only a real change has an effect: the text is set, PhysicalUnitType follows the
				// selected unit's dimension (which can reload the unit list), and
				// PhysicalUnitChanged is raised.
				if (!scalingPhysicalUnitList.Text.Equals(value))
				{
					scalingPhysicalUnitList.Text = value;
					this.PhysicalUnitType = scalingPhysicalUnitList.SelectedUnitsPhysicalDimensionType;
					PhysicalUnitChanged?.Invoke(this, new EventArgs());
				}
			}
		}
		#endregion

		#region PhysicalUnitType
		/// <summary>
		/// Gets or sets the physical unit type.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
		public PhysicalDimensionTypes PhysicalUnitType
		{
			get { return dimensionType; }
			set
			{
				// Assigning the current dimension again loads the unit list only if it has no
				// units yet, so repeated assignment does not reset the list.
				if (dimensionType == value)
				{
					if( scalingPhysicalUnitList.Units == null)
						switch(dimensionType)
						{
						case PhysicalDimensionTypes.DT_ALL_PHYSICALS:
							scalingPhysicalUnitList.Units = UnitConverter.AllUnits();
							break;
						default:
							scalingPhysicalUnitList.Units = UnitConverter.Units( dimensionType);
							break;
						}
				}
				else
				{
					// A new dimension reloads the list: Undefined empties it, DT_ALL_PHYSICALS
					// offers every unit, any other value offers that dimension's units.
					dimensionType = value;
					switch (dimensionType)
					{
					// Undefined clears the unit list altogether.
					case PhysicalDimensionTypes.Undefined:
						scalingPhysicalUnitList.Units = null;
						break;
					case PhysicalDimensionTypes.DT_ALL_PHYSICALS:
						scalingPhysicalUnitList.Units = UnitConverter.AllUnits();
						break;
					default:
						scalingPhysicalUnitList.Units = UnitConverter.Units( dimensionType);
						break;
					}
				}
			}
        }

		#endregion

		#region BestMatchingSymetricRange
		/// <summary>
		/// Write-only. It looks for a range able to hold ±value, switching range if needed, then
		/// writes value into the max editor and, for non-bipolar ranges, -value into the min
		/// editor. With no ranges it does nothing.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
		public double BestMatchingSymetricRange
		{
			set
			{
				if (actualRanges.Count < 1)
					return;

				// Only the magnitude counts: -5 is handled like 5.
				if (value < 0) value = -value;

				// Here onEntry means that SelectedRangeChanged is to be raised at the end, unlike
				// its use in the SelectedRange setter.
				bool onEntry = false;
				try
				{
					// Set so that the nested SelectedRange assignment stays silent; the finally
					// block clears it to false rather than restoring an earlier value.
					this.isSensorRangeChanging = true;
					// die rohen Sensor-Outputs müssen die gewünschte Range enthalten - ist dies momentan nicht der Fall, so wird ein anderer Sensor-Mode als der
					// anfäglich gesetztegewählt, damit eine bessere Range verfügbar ist.
					if ((SelectedRange.MaxValueMax < value) || (SelectedRange.MaxValueMin > value) || (SelectedRange.MinValueMin > -value) || (SelectedRange.MinValueMax < -value))
					{
						// hier deklarieren wir die Range, die in der Reserve benutzt werden soll, falls die zuletzt gültige Range den geforderten Wertebereich
						// nicht hält.
						var range = new SensorRange(actualRanges[ 0].Mode, actualRanges[0].PhysicalDimension, actualRanges[0].Unit, value);
						// The current range cannot hold ±value, so a probe range is built from the
						// first entry's mode, dimension and unit plus the requested value. The
						// best enclosing range is looked up, with the largest range as fallback.
						var targetIndex = FindMatchingSensorRange(range);
						// falls es keine akzeptable Range direkt gibt, da soll der größte verfügbare sinnvolle Wert angewendet werden.
						if (targetIndex < 0)
							targetIndex = LargestActualRange;
						// The range is switched only when the target index differs from the
						// applied one; a switch alone is enough to raise the event at the end.
						if (this.selectedRangeIndex != targetIndex)
						{
							this.SelectedRange = actualRanges[targetIndex];
							onEntry = true;
						}
					}

					// die Grenzen Minimum und Maximum werden nur geändert, falls sie nicht auf den gleichen Wert liegen.
					var selectedRange = this.SelectedRange;
					// Limits are written only when both the minimum and the maximum can vary
					// within the selected range; otherwise the range's own fixed values stay.
					if ((selectedRange.MinValueMin != selectedRange.MinValueMax) && (selectedRange.MaxValueMin != selectedRange.MaxValueMax))
					{
                        // der von uns gewählte symmetrische Wert muss im rohen Sensor-Wertebereich ausgewählt sein.
                        if (value < selectedRange.MaxValueMin)
							value = selectedRange.MaxValueMin;
						// After value is clamped into MaxValueMin..MaxValueMax it is rounded away
						// from zero to the quantization grid, e.g. 7.3 with step 0.5 becomes 7.5.
						if (value > selectedRange.MaxValueMax)
							value = selectedRange.MaxValueMax;
					
						if (actualRange.Quantization > 0)
							value = this.GetQuantizedRangeValue(value);

						this.sensorRangeMax.SetValueWithUnit(new ValueWithUnit(value, this.sensorRangeMax.Unit));

						// falls wir nicht bipolar sind, so soll der Wert für Minimum auch gesetzt werden.
						if (!selectedRange.BipolarFixed)
						{
							// The minimum mirrors the maximum and is clamped into
							// MinValueMin..MinValueMax, e.g. value 5 with MinValueMin -2 gives -2.
							value *= -1;
							// auch hier muss der neue Wert innerhalb des rohen Sensor-Wertebereich sein
							if (value > selectedRange.MinValueMax)
								value = selectedRange.MinValueMax;
							if (value < selectedRange.MinValueMin)
								value = selectedRange.MinValueMin;

							// Both editors are written in the max editor's unit; the SelectedRange
							// setter gives both editors the range's unit.
							this.sensorRangeMin.SetValueWithUnit(new ValueWithUnit(value, this.sensorRangeMax.Unit));
						}
						
						onEntry = true;
					}
				}
				finally
				{
					this.isSensorRangeChanging = false;
				}
				// Raised only after the flag is cleared, so subscribers see the final state.
				if (onEntry)
					SelectedRangeChanged?.Invoke(this, new EventArgs());
			}
		}
		#endregion

		#region Accuracy
		/// <summary>
		/// An absolute accuracy is returned as it is. A relative one is multiplied by the larger
		/// magnitude of the two editor values, doubled when the range's MinValueMin and MaxValueMax
		/// have opposite signs; e.g. 0.001 with editors -5..5 and range -10..10 gives 0.001 × 10 =
		/// 0.01.
		/// </summary>
		[Browsable(false)]
		public double Accuracy
		{
			get
			{
				if (actualRange.AccuracyAbsolute) return actualRange.Accuracy;
				// Both editor values are read through a ValueWithUnit built in the max editor's
				// unit and then read back in that same unit.
				var unitValue = new ValueWithUnit(1.0, this.sensorRangeMax.Unit);
				unitValue.Value = this.sensorRangeMin.Value;
				var min = unitValue.ValueAs( this.sensorRangeMax.Unit);
				unitValue.Value = this.sensorRangeMax.Value;
				var max = unitValue.ValueAs( this.sensorRangeMax.Unit);
                double end = Math.Max( Math.Abs( min), Math.Abs( max));
				if ((this.actualRange.MaxValueMax < 0 && this.actualRange.MinValueMin > 0) ||
					(this.actualRange.MaxValueMax > 0 && this.actualRange.MinValueMin < 0))
                	end *= 2;
				return actualRange.Accuracy * end;
			}
		}
		#endregion

		#endregion

		#region internal Properties

		#region SelectedChannel
		/// <summary>
		/// Assigning a channel derives the physical limits as sensor limit × ScalingFactor +
		/// ScalingOffset; e.g. sensor 0..10 with factor 2 and offset 1 gives 1..21. The value is
		/// dereferenced right away, so it must not be null.
		/// </summary>
		internal ScalingChannelSettings SelectedChannel
		{
			get { return selectedChannel; }
			set
			{
				selectedChannel = value;
				physMin = selectedChannel.SensorRangeMinValue * selectedChannel.ScalingFactor + selectedChannel.ScalingOffset;
				physMax = selectedChannel.SensorRangeMaxValue * selectedChannel.ScalingFactor + selectedChannel.ScalingOffset;
			}
		}
		#endregion

		#endregion

		#region internal Methods

		/// <summary>
		/// Ignored until SelectedChannel has been assigned, so the limits always belong to a
		/// channel.
		/// </summary>
		internal void SetPhysicalRange(double min, double max)
		{
			if (selectedChannel != null)
			{
				physMin = min;
				physMax = max;
			}
		}

		/// <summary>
		/// The unit list is disabled only for FLOATING; the convert button is enabled for every
		/// listed mode, FLOATING included, and disabled for any other mode.
		/// </summary>
		internal void ScalingModeChanged(ScalingMode selectedScalingMode)
		{
			scalingPhysicalUnitList.Enabled = (selectedScalingMode != ScalingMode.FLOATING);

			switch (selectedScalingMode)
			{
				case ScalingMode.LINEAR_FIXED:
				case ScalingMode.TABLE_FIXED_POINT:
				case ScalingMode.TABLE_FLOATING_POINT:
				case ScalingMode.LINEAR_DERIVATION:
				case ScalingMode.POLYNOMIAL:
				case ScalingMode.FLOATING:
				case ScalingMode.COUNTER_DECREMENT_CONTINUOUS:
					ralvazaButtonUnitConvert.Enabled = true;
					break;
				case ScalingMode.LINEAR_DERIVATION_VARIABLE:
				case ScalingMode.LINEAR_INTEGRATION_LOW_PASS_FILTER:
					ralvazaButtonUnitConvert.Enabled = true;
					break;
				default:
					ralvazaButtonUnitConvert.Enabled = false;
					break;
			}
		}

		#endregion

		#region Public Methods

		#region Init
		/// <summary>
		/// Order matters: UpdateModes fills the mode combo and resets the ranges, PhysicalUnitType
		/// loads matching units before PhysicalUnit is set, the mode is chosen, and UpdateRanges
		/// rebuilds the range list for it. The channel and its SourceChannel must not be null.
		/// </summary>
		public void Init(ScalingChannelSettings channel)
		{
			this.sourceChannel = channel;
			UpdateModes(this.sourceChannel.SourceChannel);
			this.PhysicalUnitType = this.sourceChannel.SourceChannel.PhysicalUnits;

			// wird die Maßeinheit nicht geändert, so wird das Ereignis hier erzeugt.
			string previousUnit = this.PhysicalUnit;
			// When the unit actually changes the setter raises PhysicalUnitChanged; otherwise it
			// is raised just below, so subscribers get the event either way.
			this.PhysicalUnit = this.sourceChannel.PhysicalUnit;
			if (previousUnit.Equals(this.PhysicalUnit))
				PhysicalUnitChanged?.Invoke(this, new EventArgs());

			if (this.selectedMode != this.sourceChannel.DeviceMode)
			{
				this.selectedMode = this.sourceChannel.DeviceMode;
				// The field is set before the combo, so the combo's change handler sees no mode
				// change and neither rebuilds ranges nor raises SensorModeChanged; UpdateRanges
				// below does the rebuild.
				this.sensorDeviceModes.SelectedItem = this.selectedMode;
			}

			// With exactly one range for the mode, UpdateRanges also applies it through
			// SelectedRange.
			UpdateRanges();
		}
		#endregion

		#endregion

		#region Private Methods

		#region FindBestPositiveRange
		/// <summary>
		/// Picks the range that best covers max, for requests dominated by the positive side;
		/// actualRanges must not be empty. While the candidate's maximum is below max, a larger
		/// maximum replaces it; once max is covered, a smaller maximum that still covers it is
		/// preferred. E.g. maxima 1, 10 and 100 with max 5 end on 10.
		/// </summary>
		private int FindBestPositiveRange(double min, double max)
		{
			int result = 0;
			double maxValue = this.actualRanges[ result].MaxValueMax;
			double minValue = this.actualRanges[ result].MinValueMin;

			for (int i = 1; i < this.actualRanges.Count; i++)
			{
				double tempMaxValue = this.actualRanges[ i].MaxValueMax;
				double tempMinValue = this.actualRanges[ i].MinValueMin;

				if (maxValue < max)
				{
					if (tempMaxValue > maxValue)
					{
						result = i;
						maxValue = tempMaxValue;
						minValue = tempMinValue;
					}
					else if (tempMaxValue == maxValue)
					{
						// When maxima tie, the candidate with the higher minimum that still lies
						// at or below min wins.
						if (tempMinValue <= min)
						{
							if (tempMinValue >= minValue)
							{
								result = i;
								maxValue = tempMaxValue;
								minValue = tempMinValue;
							}
						}
					}
				}
				else if (tempMaxValue >= max)
				{
					if (tempMaxValue < maxValue)
					{
						result = i;
						maxValue = tempMaxValue;
						minValue = tempMinValue;
					}
					else if (tempMaxValue == maxValue)
					{
						if (tempMinValue < min)
						{
							if (tempMinValue >= minValue)
							{
								result = i;
								maxValue = tempMaxValue;
								minValue = tempMinValue;
							}
						}
					}
				}
			}

			return result;
		}
		#endregion

		#region FindBestNegativeRange
		/// <summary>
		/// Mirror of FindBestPositiveRange for requests dominated by the negative side, keyed on
		/// MinValueMin. While the candidate's minimum lies above min, a lower minimum replaces it;
		/// once min is covered, a covering candidate with an even lower minimum still replaces it.
		/// </summary>
		private int FindBestNegativeRange(double min, double max)
		{
			int result = 0;
			double maxValue = this.actualRanges[ result].MaxValueMax;
			double minValue = this.actualRanges[ result].MinValueMin;

			for (int i = 1; i < this.actualRanges.Count; i++)
			{
				double tempMaxValue = this.actualRanges[ i].MaxValueMax;
				double tempMinValue = this.actualRanges[ i].MinValueMin;

				if (minValue > min)
				{
					if (tempMinValue < minValue)
					{
						result = i;
						maxValue = tempMaxValue;
						minValue = tempMinValue;
					}
					else if (tempMinValue == minValue)
					{
						// When minima tie, the candidate with the lower maximum that still lies
						// above max wins.
						if (tempMaxValue > max)
						{
							if (tempMaxValue <= maxValue)
							{
								result = i;
								maxValue = tempMaxValue;
								minValue = tempMinValue;
							}
						}
					}
				}
				else if (tempMinValue <= min)
				{
					if (tempMinValue < minValue)
					{
						result = i;
						maxValue = tempMaxValue;
						minValue = tempMinValue;
					}
					else if (tempMinValue == minValue)
					{
						if (tempMaxValue > max)
						{
							if (tempMaxValue <= maxValue)
							{
								result = i;
								maxValue = tempMaxValue;
								minValue = tempMinValue;
							}
						}
					}
				}
			}

			return result;
		}
		#endregion

		#region SetBestMatchingRange
		public void SetBestMatchingRange(PhysicalDimensionTypes unitType, double min, double max)
		{
			// Same as the four-argument overload without preferred modes, so the mode is chosen by
			// physical dimension alone.
			SetBestMatchingRange(unitType, min, max, null);
		}

		/// <summary>
		/// Chooses a mode that offers unitType, then a range covering min..max, then writes the
		/// limits into the editors. SelectedRangeChanged is raised once if any step changed
		/// something; with no ranges loaded the call does nothing.
		/// </summary>
		public void SetBestMatchingRange(PhysicalDimensionTypes unitType, double min, double max, IList<string> preferedSensorModes)
		{
			if (actualRanges.Count < 1)
				return;

			bool onEntry = false;
			try
			{
				this.isSensorRangeChanging = true;
				// Without preferences the mode follows the dimension, and the range is searched
				// only when the applied range cannot hold min..max or the mode has just changed.
				if (preferedSensorModes == null || preferedSensorModes.Count < 1)
				{
					onEntry = SetSensorModeForPhysicalDimension(unitType);
					// die rohen Sensor-Outputs müssen die gewünschte Range enthalten - ist dies momentan nicht der Fall, so wird ein anderer Sensor-Mode als der
					// anfäglich gesetztegewählt, damit eine bessere Range verfügbar ist.
					if ((SelectedRange.MaxValueMax < max) || (SelectedRange.MaxValueMin > max) || (SelectedRange.MinValueMin > min) || (SelectedRange.MinValueMax < min) || onEntry)
						onEntry |= SetBestMatchingRangeFromSensorMode(min, max);
				}
				else
				{
					// With preferences the mode comes from the list, and the range search always
					// runs.
					onEntry = SetSensorModeFromPreferedList(unitType, min, max, preferedSensorModes);
					onEntry |= SetBestMatchingRangeFromSensorMode(min, max);
				}

				// Writes quantized, clamped limits into the editors; this alone counts as a change
				// when both limits are adjustable.
				onEntry |= this.SetSelectedRangeMinMax(min, max);
			}
			finally
			{
				this.isSensorRangeChanging = false;
			}

			// Raised after the flag is cleared; nested setter calls were silent.
			if (onEntry)
				SelectedRangeChanged?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Returns true when it (re)selects a mode. It returns false when the applied range already
		/// has unitType, or when no range of the source offers it.
		/// </summary>
		private bool SetSensorModeForPhysicalDimension(PhysicalDimensionTypes unitType)
		{
			// ist die zuletzt ausgewählte Range selber für den gewünschten physikalischen Fall geeignet, so muss der Device-Mode nicht gewechselt werden!
			if (unitType == SelectedRange.PhysicalDimension)
				return false;

			// der erste gefundene gewünschte Device-Mode-Wechsel wird verwendet.
			int index = -1;
			var modes = this.sourceChannel.SourceChannel.MeasurementRanges;
			for (int i = 0; i < modes.Count; i++)
			{
				if (modes[i].PhysicalDimension == unitType)
				{
					// wir bevorzugen unseren zuletzt eingestellten Device-Mode, falls dieser auch den gewünschten physikalischen Wertebereich anbietet.
					if (this.selectedMode.Equals(modes[ i].Mode))
					{
						// The current mode is preferred when it offers the dimension; it is still
						// re-applied, which rebuilds actualRanges and returns true.
						this.selectedMode = modes[ i].Mode;
						this.sensorDeviceModes.SelectedItem = this.selectedMode;
						this.UpdateRanges();
						return true;
					}

					// das wird obsolet, sobald wir einen Device-Mode im Device-Mode-Pool finden, der auch den zuletzt gesetzten Device-Mode anbietet.
					if (index < 0)
						index = i;
				}
			}

			// wir nehmen den ersten akzeptablen im Pool vorhandenen Device-Mode.
			if (index >= 0)
			{
				// Otherwise the first mode offering the dimension, in MeasurementRanges order, is
				// taken.
				this.selectedMode = modes[ index].Mode;
				this.sensorDeviceModes.SelectedItem = this.selectedMode;
				this.UpdateRanges();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Walks the preferred modes in order and collects that mode's ranges with the right
		/// dimension: ranges covering min..max go to goodRange, the rest to okayRange. It stops at
		/// the first preference that yields a full cover, while okayRange gathers ranges from every
		/// preference tried.
		/// </summary>
		private bool SetSensorModeFromPreferedList(PhysicalDimensionTypes unitType, double min, double max, IList<string> preferedSensorModes)
		{
			// hier sammeln wir alle für den physikalischen Wertebereich verfügbaren Device-Modes Dies bleibt leer, falls der Device-Mode den übergebenen
			// physikalischen Wertebereich nicht anbietät.
			var goodRange = new List<ISensorRange>();

			// das Backup wird genutzt, sollte der jeweils verwendende Device-Mode den übergebenen physikalischen Wertebereich (teilweise bzw. gänzlich) nicht
			// bieten.
			var okayRange = new List<ISensorRange>();

			// dieses Array enthält die Device-Modes, unsortiert, wie sie sourceChannel.SourceChannel.MeasurementRanges enthält.
			var modes = this.sourceChannel.SourceChannel.MeasurementRanges;

			// wir betrachten die vorzuziehenden Device-Modes der Reihe nach.
			for (int i = 0; i < preferedSensorModes.Count; i++)
			{
				var mode = preferedSensorModes[ i];

				// wir müssen alle Device-Modes durchsuchen, damit am Ende alle aktuell vom Device-Mode angebotenen Werte für Positiv und Negativ verfügbar sind.
				for (int j = 0; j < modes.Count; j++)
				{
					// der aktuelle Device-Mode wird von uns gemieden, wenn der physikalischen Wertebereich nicht der zu reservierende ist.
					if (unitType != modes[ j].PhysicalDimension)
						continue;

					// werden die Device-Modes nicht gefunden, dann läuft es hier wieder ins Leere und wir betrachten den nächsten Device-Mode aus der Tabelle
					// in der Methode | preferedSensorModes |.
					if (modes[ j].Mode.Equals(mode))
					{
						// hier gucken wir, ob der aktuelle Device-Mode den aktuell verlangten Wertebereich als einzigen Parameter oder als eine Teilmenge in sich trägt.
						if (modes[ j].MaxValueMax >= max && modes[ j].MinValueMin <= min)
							goodRange.Add(modes[ j]);
						else
							okayRange.Add(modes[ j]);
					}
				}

				// falls wir hier einen bevorzugten Device-Mode gefunden haben, der den geforderten physikalischen Wertebreich voll abdeckt, so sind wir fertig.
				if (goodRange.Count > 0)
				{
					// A full cover from an earlier preference wins over any later one.
					break;
				}
			}

			// None of the preferred modes offers the dimension, so the choice falls back to the
			// plain dimension search.
			if (goodRange.Count < 1 && okayRange.Count < 1)
				return SetSensorModeForPhysicalDimension(unitType);

			if (goodRange.Count < 1)
			{
				// Starting from double.MaxValue and double.MinValue lets the first item (with
				// finite limits) pass; a later item replaces it only if it encloses it on both
				// sides. E.g. [-1,1], [-5,5], [-10,2] end on [-5,5], since 2 < 5.
				ISensorRange found = null;
				double minValue = double.MaxValue;
				double maxValue = double.MinValue;

				foreach (var item in okayRange)
				{
					if (item.MaxValueMax >= maxValue && item.MinValueMin <= minValue)
					{
						found = item;
						maxValue = item.MaxValueMax;
						minValue = item.MinValueMin;
					}
				}

				if (found != null)
					goodRange.Add(found);
			}

			// goodRange[0] is the first covering range, in MeasurementRanges order, of the first
			// preference that had one. The mode is switched only when it differs from the applied
			// range's mode.
			if (goodRange[ 0].Mode != SelectedRange.Mode)
			{
				selectedMode = goodRange[ 0].Mode;
				sensorDeviceModes.SelectedItem = selectedMode;
				UpdateRanges();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Looks in the current mode for a range holding min..max, by exact match or smallest
		/// enclosing range. Failing that, it picks by the dominant sign; returns true when
		/// SelectedRange was assigned.
		/// </summary>
		private bool SetBestMatchingRangeFromSensorMode(double min, double max)
		{
			// The probe takes mode, dimension and unit from the first actual range, so
			// FindMatchingSensorRange does not skip entries over dimension or unit.
			var range = new SensorRange(actualRanges[ 0].Mode, actualRanges[ 0].PhysicalDimension, actualRanges[ 0].Unit, min, max);

			// wir suchen erst einmal, ob wir für min-max bereits in den gewünschten Bereich gefunden werden
			int index = FindMatchingSensorRange(range);

			// Math.Max(|min|, |max|) equals max only when max is the larger magnitude and not
			// negative: min -2, max 5 uses the positive search; min -8, max 3 or min -1, max -0.5
			// use the negative one.
			if (index < 0)
			{
				// da ein exaktes Match nicht gefunden wurde, muss jetzt ein Bereich gewählt werden, der mindestens die geforderte Range enthält - hierbei
				// wird auch die Fehlersituation ausgeklammert, dass der gewünschte Wert in keinem Range-Wert enthalten ist.
				index = Math.Max( Math.Abs( min), Math.Abs( max)) == max ?
					this.FindBestPositiveRange( min, max) :
					this.FindBestNegativeRange( min, max);
			}

			// The range is reassigned when the index differs or when the range at that index is a
			// different object after a mode change; in both cases the caller learns that something
			// changed.
			if (selectedRangeIndex != index)
			{
				SelectedRange = actualRanges[ index];
				return true;
			}
			else if (!SelectedRange.Equals(actualRanges[ index]))
			{
				SelectedRange = actualRanges[ index];
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes min and max into the editors after quantizing them, clamping them into the
		/// selected range and rounding to 9 decimals. Returns false without writing when either
		/// limit of the range is fixed.
		/// </summary>
		private bool SetSelectedRangeMinMax(double min, double max)
		{
			var selectedRange = SelectedRange;

			// die Grenzen Minimum und Maximum werden nur geändert, falls sie nicht auf den gleichen Wert liegen.
			if ((selectedRange.MinValueMin != selectedRange.MinValueMax) && (selectedRange.MaxValueMin != selectedRange.MaxValueMax))
			{
				if (actualRange.Quantization > 0)
				{
					// Quantization happens before clamping. E.g. step 0.5 turns -2.3 into -2.5 and
					// 4.1 into 4.5.
					min = GetQuantizedRangeValue( min);
					max = GetQuantizedRangeValue( max);
				}

				if (selectedRange.BipolarFixed)
				{
					// Bipolar ranges get ±m, where m is the larger magnitude clamped into
					// MaxValueMin..MaxValueMax; e.g. -2.5 and 4.5 give ±4.5.
					max = Math.Max(Math.Abs(max), Math.Abs(min));
                    // Rounding to 9 decimals removes binary residue from the quantization product,
                    // e.g. 0.1 × 3 = 0.30000000000000004 becomes 0.3.
                    max = Math.Round( max, 9);
					if (max < selectedRange.MaxValueMin)
						max = selectedRange.MaxValueMin;
					if (max > selectedRange.MaxValueMax)
						max = selectedRange.MaxValueMax;

					// Both editors are written in the max editor's unit, as in
					// BestMatchingSymetricRange.
					sensorRangeMax.SetValueWithUnit(new ValueWithUnit(max, sensorRangeMax.Unit));
					sensorRangeMin.SetValueWithUnit(new ValueWithUnit(-max, sensorRangeMax.Unit));
				}
				else
				{
					if (max < selectedRange.MaxValueMin)
						max = selectedRange.MaxValueMin;
					if (max > selectedRange.MaxValueMax)
						max = selectedRange.MaxValueMax;

					if (min < selectedRange.MinValueMin)
						min = selectedRange.MinValueMin;
					if (min > selectedRange.MinValueMax)
						min = selectedRange.MinValueMax;

					max = Math.Round( max, 9);
					min = Math.Round( min, 9);

					sensorRangeMax.SetValueWithUnit(new ValueWithUnit(max, sensorRangeMax.Unit));
					sensorRangeMin.SetValueWithUnit(new ValueWithUnit(min, sensorRangeMax.Unit));
				}

				return true;
			}

			return false;
		}
		#endregion

		#region UpdateModes
		/// <summary>
		/// Rebuilds the mode combo from the source's ranges after clearing the range state. Without
		/// ranges, every input is disabled and shows empty or NaN values.
		/// </summary>
		private void UpdateModes(IScalableChannel source)
		{
			this.actualRanges.Clear();
			this.actualRange = new SensorRange("", PhysicalDimensionTypes.DT_ALL_PHYSICALS, "", double.NaN);
			this.RALVAZA_sensorRanges.Items.Clear();
			this.sensorDeviceModes.Items.Clear();
			this.rangeList= source.MeasurementRanges;

			if( this.rangeList == null || this.rangeList.Count < 1)
			{
				this.sensorDeviceModes.EditValue = string.Empty;
				this.RALVAZA_sensorRanges.EditValue = string.Empty;
				this.sensorDeviceModes.Enabled = this.RALVAZA_sensorRanges.Enabled = false;
				this.sensorRangeMin.TabStop = this.sensorRangeMin.Enabled = false;
				this.sensorRangeMax.TabStop = this.sensorRangeMax.Enabled = false;
				this.sensorRangeMin.Unit = string.Empty;
				this.sensorRangeMax.Unit = string.Empty;
				this.sensorRangeMin.Value = double.NaN;
				this.sensorRangeMax.Value = double.NaN;
			}
			else
			{
				// Each element is cast to SensorRange, so MeasurementRanges must hold SensorRange
				// instances. Modes appear once each, in the order first seen.
				foreach (SensorRange range in this.rangeList)
				{
					string mode = range.Mode;
					if (!this.sensorDeviceModes.Items.Contains(mode))
						this.sensorDeviceModes.Items.Add(mode);
				}

				// The mode combo is enabled only when there is a real choice, i.e. more than one
				// mode.
				var enabled = (this.sensorDeviceModes.Items.Count > 1);
				this.sensorDeviceModes.Enabled = enabled;
			}
		}

		/// <summary>
		/// Fills actualRanges and the range combo with the ranges of selectedMode, in parallel, and
		/// returns true when there is more than one range to choose from. The applied range is
		/// reset first.
		/// </summary>
		private bool UpdateRanges()
		{
			this.actualRanges.Clear();
			// Resetting actualRange to a placeholder with an empty mode makes the next
			// SelectedRange assignment re-apply, even when the index equals selectedRangeIndex,
			// because selectedMode then differs from actualRange.Mode.
			this.actualRange = new SensorRange("", PhysicalDimensionTypes.DT_ALL_PHYSICALS, "", double.NaN);
			this.RALVAZA_sensorRanges.Items.Clear();

			// No ranges at all: the combo stays empty and disabled.
			if (this.rangeList == null)
			{
				this.RALVAZA_sensorRanges.Enabled = false;
				return false;
			}

			foreach (var range in this.rangeList)
			{
				if (this.selectedMode == range.Mode)
				{
					string rangeText;

					// Bipolar entries show the MaxValueMin..MaxValueMax span when the minimum can
					// vary, otherwise only MaxValueMax.
					if (range.BipolarFixed)
					{
						rangeText = range.MinValueMin != range.MinValueMax ?
							string.Format(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_RANGE_BIPOLAR_FIXED,
							range.MaxValueMin, range.MaxValueMax, range.Unit) :
							string.Format(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_RANGE_BIPOLAR_FIXED_SIMPLE,
							range.MaxValueMax, range.Unit);
					}
					else
					{
						string minRange, maxRange;

						// When the minimum's limits equal the maximum's limits, a single part is
						// shown. A part is a span when its two limits differ and a single number
						// otherwise; the min side uses MinValueMin, the max side MaxValueMax.
						if (range.MinValueMin == range.MaxValueMin && range.MinValueMax == range.MaxValueMax)
						{
							minRange = range.MinValueMin != range.MinValueMax ?
								string.Format(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_RANGE_PART,
								range.MinValueMin, range.MinValueMax) :
								range.MinValueMin.ToString();

							rangeText = string.Format(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_RANGE_SIMPLE,
								minRange, range.Unit);
						}
						else
						{
							minRange = range.MinValueMin != range.MinValueMax ?
								string.Format(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_RANGE_PART,
								range.MinValueMin, range.MinValueMax) :
								range.MinValueMin.ToString();

							maxRange = range.MaxValueMin != range.MaxValueMax ?
								string.Format(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_RANGE_PART,
									range.MaxValueMin, range.MaxValueMax) :
								range.MaxValueMax.ToString();

							rangeText = string.Format(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_RANGE_COMPLEX,
								minRange, maxRange, range.Unit);
						}
					}

					actualRanges.Add(range);
					// Added right after the range so that item index and actualRanges index stay
					// equal.
					this.RALVAZA_sensorRanges.Items.Add(rangeText);
				}
			}

			var sr_enabled = (this.RALVAZA_sensorRanges.Items.Count > 1);
			this.RALVAZA_sensorRanges.Enabled = sr_enabled;
			// A single range is applied at once, since the combo is disabled and the user could
			// not pick it.
			if (this.RALVAZA_sensorRanges.Items.Count == 1)
				this.SelectedRange = this.actualRanges[0];

			return sr_enabled;
		}
		#endregion

		#region Range search
		/// <summary>
		/// Ermittelt den größten verfügbaren Messbereich.
		/// </summary>
		/// <remarks>
		/// Der Messbereich hat als Eigenschaften Minimum und Maximum, so dass sich der größte Messbereich
		/// aus dem  kleinsten Minimum und dem größten Maximum ergibt.
		/// </remarks>
		private int LargestActualRange
		{
			// Index of the range with the highest MaxValueMax, with ties going to the lower
			// MinValueMin; -1 when actualRanges is empty. E.g. [0,10], [-10,10], [0,5] give 1.
			get
			{
				var minValue = double.MaxValue;
				var maxValue = double.MinValue;
				int idx = -1;
				for (int i = 0; i < actualRanges.Count; i++)
				{
					var tempMaxValue = actualRanges[i].MaxValueMax;
					if (tempMaxValue > maxValue)
					{
						idx = i;
						maxValue = tempMaxValue;
						minValue = actualRanges[i].MinValueMin;
					}
					else if (tempMaxValue == maxValue)
					{
						tempMaxValue = actualRanges[i].MinValueMin;
						if (tempMaxValue < minValue)
						{
							idx = i;
							minValue = tempMaxValue;
						}
					}
				}

				return (idx);
			}
		}

		/// <summary>
		/// Sucht innerhalb der verfügbaren Messbereiche einen Messbereich, der den übergebenen Wert
		/// enthält.
		/// </summary>
		/// <remarks>
		/// Die Suche liefert den Index des exakt passenden Messbereichs bzw. des kleinsten Messbereichs,
		/// der den übergebenen Messbereich enthält. Steht kein solcher Messbereich zur Verfügung, so wird
		/// -1 geliefert.
		/// </remarks>
		///<param name="value">Der zu suchende Messbereich.</param>
		///<returns>Der Index des Messbereichs.</returns>
		private int FindMatchingSensorRange(ISensorRange value)
		{
			// Ranges of another dimension are skipped, and for DT_ALL_PHYSICALS the unit must also
			// match ordinally; the mode is not compared. An exact match on all four limits and the
			// bipolar flag ends the search. Otherwise, each range enclosing value replaces the
			// best so far when it lies inside it. E.g. request [-3,3] over [-10,10], [-5,5],
			// [-1,1] returns 1.
			int directIndex = -1;
			int includeIndex = -1;
			// The starting best is a probe built from double.MaxValue; each enclosing range that
			// fits inside it becomes the new best.
			ISensorRange range = new SensorRange(value.Mode, value.PhysicalDimension, value.Unit, double.MaxValue);

			for (int i = 0; i < this.actualRanges.Count; i++)
			{
				var tempRange = this.actualRanges[i];
				if ((value.PhysicalDimension != tempRange.PhysicalDimension) ||
					((value.PhysicalDimension == PhysicalDimensionTypes.DT_ALL_PHYSICALS) && (!value.Unit.Equals(tempRange.Unit, StringComparison.Ordinal))))
					continue;

				if ((value.MinValueMin == tempRange.MinValueMin) &&
					(value.MinValueMax == tempRange.MinValueMax) &&
					(value.MaxValueMin == tempRange.MaxValueMin) &&
					(value.MaxValueMax == tempRange.MaxValueMax) &&
					(value.BipolarFixed == tempRange.BipolarFixed))
				{
					directIndex = i;
					break;
				}

				if ((tempRange.MinValueMin <= value.MinValueMin) && (tempRange.MaxValueMax >= value.MaxValueMax))
					if ((range.MinValueMin <= tempRange.MinValueMin) && (range.MaxValueMax >= tempRange.MaxValueMax))
					{
						range = tempRange;

						includeIndex = i;
					}
			}

			// Without an exact match, the tightest enclosing index is returned, or -1 when nothing
			// encloses the request.
			if (directIndex < 0)
				directIndex = includeIndex;

			return directIndex;
		}
		#endregion

		#region GetQuantizedRangeValue
		private double GetQuantizedRangeValue(double value)
		{
			// Uses the step of the applied range; a placeholder range leaves values unchanged only
			// if its quantization is not positive.
			return GetQuantizedRangeValue( value, actualRange.Quantization);
		}

		/// <summary>
		/// Rounds away from zero to the next multiple of quantization unless the value is already
		/// within 1e-7 multiples of one. E.g. step 0.5: 7.3 → 14.6 multiples, remainder 0.4 → 15 →
		/// 7.5; -7.3 → -7.5; 7.5 stays. Zero and non-positive steps return the value unchanged; the
		/// Validated handlers screen out NaN and infinity before calling.
		/// </summary>
		public static double GetQuantizedRangeValue(double value, double quantization)
		{
			if (quantization <= 0) return value;
			// verhindert unter anderem eine Division durch 0
			if (value == 0) return value;

			var multiple = Math.Abs(value / quantization);
			// IEEERemainder against 1 gives the signed distance to the nearest integer, e.g. 14.6
			// → -0.4, so its absolute value measures how far the value is from the grid.
			double reminder = Math.Abs(Math.IEEERemainder(multiple, 1.0));

			if (reminder < 0.0000001) return value;

			double newMultiple = Math.Sign(value) > 0 ? Math.Ceiling(multiple) : -Math.Ceiling(multiple);
			return newMultiple * quantization;
		}
		#endregion

		#endregion

		#region Private Controls Events

		/// <summary>
		/// Ignored until Init has set sourceChannel. The selected text is mapped to a mode present
		/// in rangeList, or to an empty string when it is not there.
		/// </summary>
		private void deviceMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (sourceChannel != null)
			{
				string tempMode = this.sensorDeviceModes.SelectedItem.ToString();
				string textValue = string.Empty;
				foreach (var range in this.rangeList)
				{
					if (range.Mode.Equals(tempMode))
					{
                        textValue = range.Mode;
						break;
					}
				}

				if (selectedMode != textValue)
				{
					this.selectedMode = textValue;
					// Rebuilding the ranges tells whether the user has more than one range to
					// choose from.
					var boolValue = UpdateRanges();

					// gab es einen Device-Mode?
					if (!string.IsNullOrEmpty(this.selectedMode))
					{
						// With several ranges the largest is applied. With one, UpdateRanges has
						// already applied it, so this assignment finds nothing changed.
						if (boolValue)
							// finden wir ein weiteres anwählbares Item, so nehmen wir das Range mit dem größten physikalischen Bereich, wie wir ihn bisher auch immer
							// genommen haben
							this.SelectedRange = this.actualRanges[LargestActualRange];
						else
							// andernfalls nehmen wir das einzig mögliche Item.
							this.SelectedRange = this.actualRanges[0];
					}

					// Raised after the ranges are rebuilt, including when the mode became empty.
					SensorModeChanged?.Invoke(this, new EventArgs());
				}
			}
		}

		private void physicalUnit_EditValueChanged(object sender, EventArgs e)
		{
			// dimensionType is updated directly, not through PhysicalUnitType, so the offered unit
			// list is not reloaded while the user edits it.
			dimensionType = scalingPhysicalUnitList.SelectedUnitsPhysicalDimensionType;
			PhysicalUnitChanged?.Invoke(this, new EventArgs());
		}

		private void scalingPhysicalUnitList_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Without subscribers every unit is accepted. A cancel keeps focus in the list, and
			// ErrorText is replaced only when the handler supplies one.
			if (PhysicalUnitValidating != null)
			{
				var arg = new PhysicalUnitCancelEventArgs();
				this.PhysicalUnitValidating(this, ref arg);
				e.Cancel = arg.Cancel;
				if (arg.Cancel)
				{
					if (!string.IsNullOrEmpty(arg.ErrorText))
						scalingPhysicalUnitList.ErrorText = arg.ErrorText;
				}
			}
		}

		private void sensorRanges_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changes matching selectedRangeIndex come from the SelectedRange setter itself and
			// are ignored, as is -1 or any index outside actualRanges.
			if (RALVAZA_sensorRanges.SelectedIndex != this.selectedRangeIndex) 
			{
				if( RALVAZA_sensorRanges.SelectedIndex >= 0 && RALVAZA_sensorRanges.SelectedIndex < actualRanges.Count)
				{
					this.SelectedRange = actualRanges[RALVAZA_sensorRanges.SelectedIndex];
				}
			}
		}

		private void sensorRangeMin_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The minimum is checked against MinValueMin..MinValueMax only while its editor is
			// enabled. NaN fails both comparisons, so an empty editor passes.
			if (sensorRangeMin.Enabled)
			{
				var uv1 = new ValueWithUnit(1.0, sensorRangeMin.Unit);
				uv1.Value = this.sensorRangeMin.Value;
				double value = uv1.ValueAs(sensorRangeMin.Unit);
				if (value < 	actualRange.MinValueMin ||
    							actualRange.MinValueMax < value)
				{
					sensorRangeMin.ErrorText = Resources.ERROR_TEXT_VALUE_EXCEEDS_SENSOR_RANGE;
					e.Cancel = true;
				}
			}
		}

		private void sensorRangeMax_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The maximum is checked against MaxValueMin..MaxValueMax whether or not the editor is
			// enabled.
			var uv1 = new ValueWithUnit(1.0, sensorRangeMax.Unit);
            uv1.Value = this.sensorRangeMax.Value;
			double value = uv1.ValueAs(sensorRangeMax.Unit);
			if (value < actualRange.MaxValueMin || actualRange.MaxValueMax < value)
			{
				sensorRangeMax.ErrorText = Resources.ERROR_TEXT_VALUE_EXCEEDS_SENSOR_RANGE;
				e.Cancel = true;
			}
		}

		private void sensorRangeMin_Validated(object sender, EventArgs e)
		{
			// The editor value is read back through a ValueWithUnit in the editor's own unit
			// before it is compared with the stored output.
			var uv1 = new ValueWithUnit(1.0, this.sensorRangeMin.Unit);
			uv1.Value = this.sensorRangeMin.Value;
			var s_op = uv1.ValueAs(this.sensorRangeMin.Unit);

            // NaN and infinite values leave the stored output unchanged and raise nothing.
            if (double.IsNaN(s_op) || double.IsInfinity(s_op))
				return;
			if (this.sensorOutputMin != s_op)
			{
                // The stored value is quantized, and the editor shows the quantized value when it
                // moved, e.g. step 0.1 turns a typed 1.23 into 1.3.
                this.sensorOutputMin = GetQuantizedRangeValue( s_op);
                if (sensorOutputMin != s_op)
                    sensorRangeMin.Value = sensorOutputMin;

				// Raised only for user edits, not while a range change is writing the editors.
				if (!this.isSensorRangeChanging)
					SelectedRangeChanged?.Invoke(this, new EventArgs());
			}
		}

		private void sensorRangeMax_Validated(object sender, EventArgs e)
		{
			var uv1 = new ValueWithUnit(1.0, sensorRangeMax.Unit);
			uv1.Value = this.sensorRangeMax.Value;
			var s_ol = uv1.ValueAs(this.sensorRangeMax.Unit);

            if (double.IsNaN(s_ol) || double.IsInfinity(s_ol))
				return;
			if (this.sensorOutputMax != s_ol)
			{
                // Same steps as sensorRangeMin_Validated: ignore NaN and infinity, store the
                // quantized value and show it if it moved.
                this.sensorOutputMax = GetQuantizedRangeValue( s_ol);
                if( sensorOutputMax != s_ol)
                    sensorRangeMax.Value = sensorOutputMax;

                // ist unser akt, gerade angezeigte Sensor-Output bipolar-fix, so muss nach der Maximal-Eingabe dafür gesorgt, dass auch der Minimum-Wert gesetzt wird.
				if (actualRange.BipolarFixed)
					if (this.sensorOutputMin != -this.sensorOutputMax)
						this.sensorRangeMin.SetValueWithUnit(new ValueWithUnit(-this.sensorOutputMax, this.sensorRangeMin.Unit));

				// Raised only for user edits, after the mirrored minimum has been written; for
				// bipolar ranges, e.g. max 4.5 sets the min editor to -4.5.
				if (!this.isSensorRangeChanging)
					SelectedRangeChanged?.Invoke(this, new EventArgs());
			}
		}

		#endregion

		#region Controls-Events

		private void ralvazaButtonUnitConvert_Click(object sender, EventArgs e)
		{
			// The dialog starts from the unit text and the physical limits of the channel, and
			// takes the parent form's icon and the stored skin.
			var dlg = new UnitChangeDialog
			{
				UnitString = this.scalingPhysicalUnitList.Text,
				Min = physMin,
				Max = physMax
			};
			if (this.ParentForm != null)
				dlg.Icon = this.ParentForm.Icon;
			dlg.AdaptToSkin(this.actualSkin);

			// The dialog result is used only when a PhysicalUnitAndRangeChanged subscriber exists,
			// and selectedChannel must then be set. The handler runs before the unit list is
			// updated; setting EditValue then reaches physicalUnit_EditValueChanged through the
			// list's EditValueChanged.
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				if (PhysicalUnitAndRangeChanged != null)
				{
					var args = new PhysicalUnitAndRangeChangedEventArgs {
						Unit = dlg.UnitString, SelectedMode = selectedChannel.SelectedMode };
					PhysicalUnitAndRangeChanged?.Invoke( this,ref  args);

					this.scalingPhysicalUnitList.EditValue = dlg.UnitString;
				}
			}
		}

		#endregion

		#region internal Events

		/// <summary>
		/// Raised by the convert button with the dialog's unit and the channel's SelectedMode; the
		/// arguments are passed by ref.
		/// </summary>
		internal event PhysicalUnitAndRangeChangedEventHandler PhysicalUnitAndRangeChanged;
		internal delegate void PhysicalUnitAndRangeChangedEventHandler(object sender, ref PhysicalUnitAndRangeChangedEventArgs e);

		#endregion
	}
}
