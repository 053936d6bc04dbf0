/*
 * Provides a WinForms user control for entering a sensor supply voltage in a value-with-unit
 * editor, with a check box that marks the supply as symmetric. When the box is checked, a label
 * beside the editor shows half the absolute value as a ± figure. The editor, label and check box
 * sit in a layout control built in InitializeComponent. Their minimum and maximum sizes are
 * recomputed from the control's font and the current skin margins on load and on every later
 * layout pass. Edits to the value or the check box refresh the label and raise SupplyValueChanged,
 * and validation rejects supplies that are not positive or not numeric. Most inherited properties
 * and events are re-declared only to hide them from designers and IntelliSense, and the hidden
 * events throw when anyone subscribes to them through this type.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;

using CALVETIX.Visual.Controls;

#endregion

namespace CALVETIX.Visual.Dialogs
{
	/// <summary>
	/// A control to configure the sensor supply
	/// </summary>
	public class SensorSupply : XtraUserControl, ISkinAdaption, IToolTipController
	{
		// The minimum sizes of the required space
		private const int supplyMinWidth = 77;
		/// <summary>
		/// Floor for the supply editor's height before the skin height allowance is added, so the
		/// editor is at least 20 pixels plus that allowance tall.
		/// </summary>
		private const int supplyMinHeight = 20;
		/// <summary>
		/// Floors for the measured size of the ± label: it never gets less than 65 by 13 pixels,
		/// even with a very small font.
		/// </summary>
		private const int symetricSupplyMinWidth = 65;
		private const int symetricSupplyMinHeight = 13;
		/// <summary>
		/// The check box's minimum width is this fixed 100 rather than a measured value; its height
		/// floor is 17, compared against the measured label text height.
		/// </summary>
		private const int supplySymetricMinWidth = 100;
		private const int supplySymetricMinHeight = 17;
		/// <summary>
		/// Floors for the whole control's MinimumSize, applied after the layout root's own minimum
		/// is known: the control is never smaller than 200 by 40.
		/// </summary>
		private const int sensorSupplyMinWidth = 200;
		private const int sensorSupplyMinHeight = 40;
		
		// is the form already alive?
		private bool isLoaded;
		
		/// <summary>
		/// Check box whose Checked state is the only store of the Symetric property; its change
		/// handler refreshes the label and raises SupplyValueChanged.
		/// </summary>
		private IPECheckEdit supplySymetric;
		/// <summary>
		/// Read-only display of the halved supply; its text is written only by UpdateSupplyDisplay.
		/// </summary>
		private IPELabel symetricSupply;
		/// <summary>
		/// Value-with-unit editor holding the supply in volts; the Supply property reads and writes
		/// its Value directly, so there is no separate backing field.
		/// </summary>
		private IPEValueUnitEdit supply;
		/// <summary>
		/// Layout control that hosts all three editors and is the only child InitializeComponent
		/// adds directly to this control, so loops over Controls reach only this object.
		/// </summary>
		private IPELayout ipeLayout1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		/// <summary>
		/// Layout items wrapping the editors; the ± label's item has its top spacing recalculated
		/// in SetupControlsMinMaxSizes so the label lines up vertically with the editor.
		/// </summary>
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSupply;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSymetricSupply;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSymetric;
		/// <summary>
		/// Disposed by Dispose only when non-null; InitializeComponent does not assign it.
		/// </summary>
		private IContainer components = null;
		
		/// <summary>
		/// Only builds the child controls and wires their handlers; sizes that depend on the font
		/// and skin are set later, in OnLoad.
		/// </summary>
		public SensorSupply()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Computes the size limits once the control is loaded, then sets isLoaded so OnLayout may
		/// recompute them from then on. The flag is set only after the first computation, so layout
		/// passes triggered while it runs (for example by assigning MinimumSize) return early
		/// instead of re-entering.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			SetupControlsMinMaxSizes();
			
			isLoaded = true;
		}

		/// <summary>
		/// Layout passes before OnLoad, including the PerformLayout at the end of
		/// InitializeComponent, do nothing extra because the flag is still false; after load, every
		/// pass re-measures with the current font and skin.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);

			if (!isLoaded)
				return;
			
			SetupControlsMinMaxSizes();
		}
		
		/// <summary>
		/// Derives every child's size limits from text measured in the control's font, plus a
		/// border allowance from the active skin. It then fits the ± label to the editor's height
		/// and propagates the result up through the layout root to this control. Widths get a
		/// minimum and no maximum, so children stretch horizontally. Heights are pinned by setting
		/// the maximum equal to the minimum. Because it runs on every layout pass after load, it
		/// must remain idempotent: each assignment is computed fresh and never accumulates.
		/// </summary>
		private void SetupControlsMinMaxSizes()
		{
			// set the minimum size of the supply editor so that it fills the whole width
			// and only one line of text is displayed 
			Size proposedSize = new Size(2048,2048);
			
			// The sample number stands in for the widest expected value; because it is measured
			// with the Appearance font, a larger font gives a wider editor.
			Size textSize = TextRenderer.MeasureText("1.234E-56", Appearance.Font, proposedSize, TextFormatFlags.Default);
			// Two wide capitals approximate the space for the unit text; this width is also handed
			// to UnitDisplayWidth below, replacing the designer value of 13.
			Size unitSize = TextRenderer.MeasureText("MM", Appearance.Font, proposedSize, TextFormatFlags.Default);
			
			// reserve some space for the skin borders:
			var skin = DevExpress.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel.Painter.Header as SkinHeaderObjectPainter;
			// If the default look-and-feel's header painter is a skin painter, the skin element's
			// content margins give the width allowance, using the touch margins in touch UI mode.
			// Otherwise fixed fallbacks are used: 20 in touch mode and 10 otherwise.
			int widthOffset = skin != null ? (DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? skin.Element.ActualInfo.TouchContentMargins.Width : skin.Element.ActualInfo.ContentMargins.Width) : (DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? supplyMinHeight : 10);
			// Same choice for the height allowance, with fallbacks of 12 in touch mode and 6
			// otherwise.
			int heightOffset = skin != null ? (DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? skin.Element.ActualInfo.TouchContentMargins.Height : skin.Element.ActualInfo.ContentMargins.Height) : (DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? 12 : 6);
			
			// Worked example: text 55 wide, unit 20 wide and height 13, offsets 10 and 6, padding
			// 0. The width is max(55+10+20+2, 77) = 87 and the height is max(13+0, 20)+6 = 26.
			// With a small font giving text 40 and unit 15, the width falls back to the floor of
			// 77.
			supply.MinimumSize = new Size(Math.Max(textSize.Width + widthOffset + unitSize.Width + 2, supplyMinWidth),
			                              Math.Max(unitSize.Height + supply.Padding.Vertical, supplyMinHeight) + heightOffset);
			// A maximum width of 0 leaves the width unbounded so the editor can stretch across the
			// layout. The maximum height equals the minimum, so the editor never grows taller.
			supply.MaximumSize = new Size(0, supply.MinimumSize.Height);

			// set this width beforehand to improve alignment
			supply.UnitDisplayWidth = unitSize.Width;
			
			// Now we know the width, so we can give more space for the symetric Supply information
			textSize = TextRenderer.MeasureText("± 1.23E-45 V", Appearance.Font, proposedSize, TextFormatFlags.Default);
			// Measured against a sample ± text so the label can show such a value, with the 65 by
			// 13 floors applying only for very small fonts.
			symetricSupply.MinimumSize = new Size(Math.Max(textSize.Width, symetricSupplyMinWidth),
			                                      Math.Max(textSize.Height, symetricSupplyMinHeight));
			// As with the editor, the width may grow freely but the height stays at the measured
			// minimum.
			symetricSupply.MaximumSize = new Size(0, symetricSupply.MinimumSize.Height);
			
			// The check box height reuses the label's measured text height, so both rows follow
			// the same font.
			supplySymetric.MinimumSize = new Size(supplySymetricMinWidth,
			                                      Math.Max(textSize.Height, supplySymetricMinHeight));
			// The maximum height is the larger of the check box's preferred height and its
			// minimum, so a preferred height below 17 cannot pin it under its own minimum.
			supplySymetric.MaximumSize = new Size(0,
			                                      Math.Max(supplySymetric.PreferredSize.Height, supplySymetric.MinimumSize.Height));
			
			// resize the symetric layout group  so that it is centered to the supply editor
			int heightDiff = supply.Size.Height - symetricSupply.Size.Height;
			// Uses the controls' current heights, not their minimums. With the editor 26 high and
			// the label 13 high, the difference is 13, and integer division gives a top spacing of
			// 6, placing the label about mid-height beside the editor. Spacing is replaced, not
			// added to, on each pass.
			layoutControlItemSymetricSupply.Spacing = new DevExpress.XtraLayout.Utils.Padding(
				2,0,heightDiff / 2,0);
			
			// Done after all the child limits above are set, so the root group's MinSize is read
			// once they are in place and the layout control cannot be squeezed below them.
			ipeLayout1.MinimumSize = new Size(layoutControlGroup1.MinSize.Width,layoutControlGroup1.MinSize.Height);
			// The larger of the layout root's minimum and the 200 by 40 floors; for example, a
			// root minimum of 181 by 40 yields 200 by 40.
			MinimumSize = new Size(Math.Max(ipeLayout1.MinimumSize.Width,sensorSupplyMinWidth),
			                       Math.Max(ipeLayout1.MinimumSize.Height,sensorSupplyMinHeight));
			
			// we resort to this better than autosizing at this is hard to handle within the skin wrapper form
			this.MaximumSize = new Size(0, MinimumSize.Height);
		}
		
		#region ISkinAdaption
		/// <summary>
		/// Translates the system control colour through the given skin and uses it as this
		/// control's background, then passes the skin on to direct children that implement
		/// ISkinAdaption. The loop sees only direct children, which here means the layout control.
		/// The editors inside it are reached only through that child's own handling, if it has any.
		/// </summary>
		public virtual void AdaptToSkin(DevExpress.Skins.Skin currentSkin)
		{
			// TranslateColor maps SystemColors.Control to the skin's counterpart, so the
			// background follows the skin rather than the Windows colour scheme.
			Color controlColor = currentSkin.TranslateColor(SystemColors.Control);
			BackColor = controlColor; // this user control
			
			// all contained controls
			foreach (Control control in Controls) {
				// The interface is matched by its name through reflection before the cast;
				// children that do not implement it are left untouched.
				if(control.GetType().GetInterface("ISkinAdaption") != null){
					((ISkinAdaption)control).AdaptToSkin(currentSkin);
				}
			}
		}
		#endregion
		
		#region IToolTipController
		/// <summary>
		/// Hands the given tooltip controller to every direct child that implements
		/// IToolTipController. Like AdaptToSkin, it stops at the layout control, so passing the
		/// controller further down is that child's job. This control keeps no reference to the
		/// controller itself.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void InitToolTipController( IPEToolTipController controller ) {
			
			foreach(Control control in Controls) {
				if(control.GetType().GetInterface("IToolTipController") != null){
					((IToolTipController)control).InitToolTipController(controller);
				}
			}
		}
		#endregion
		
		#region not needed inherited properties
		/// <summary>
		/// Each member in this region re-declares an inherited one with a getter and setter that
		/// pass straight to base. Only the attributes are added: they hide the member from the
		/// property grid and IntelliSense and exclude it from coverage, and behaviour is unchanged.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new IContainer Container { get { return base.Container; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override ISite Site { get { return base.Site; } set { base.Site = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new String AccessibleDefaultActionDescription { get { return base.AccessibleDefaultActionDescription; } set { base.AccessibleDefaultActionDescription = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new String AccessibleDescription { get { return base.AccessibleDescription; } set { base.AccessibleDescription = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new String AccessibleName { get { return base.AccessibleName; } set { base.AccessibleName = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new AccessibleRole AccessibleRole { get { return base.AccessibleRole; } set { base.AccessibleRole = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override bool AllowDrop { get { return base.AllowDrop; } set { base.AllowDrop = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Point AutoScrollOffset { get { return base.AutoScrollOffset; } set { base.AutoScrollOffset = value; } }
		/// <summary>
		/// AdaptToSkin assigns the skin colour through this override, which stores it in the base
		/// property as usual.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Image BackgroundImage { get { return base.BackgroundImage; } set { base.BackgroundImage = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override ImageLayout BackgroundImageLayout { get { return base.BackgroundImageLayout; } set { base.BackgroundImageLayout = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override BindingContext BindingContext { get { return base.BindingContext; } set { base.BindingContext = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool CanFocus { get { return base.CanFocus; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool CanSelect { get { return base.CanSelect; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool Capture { get { return base.Capture; } set { base.Capture = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool CausesValidation { get { return base.CausesValidation; } set { base.CausesValidation = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new Rectangle ClientRectangle { get { return base.ClientRectangle; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new Size ClientSize { get { return base.ClientSize; } set { base.ClientSize = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new String CompanyName { get { return base.CompanyName; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool ContainsFocus { get { return base.ContainsFocus; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Windows.Forms.ContextMenu ContextMenu { get { return base.ContextMenu; } set { base.ContextMenu = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Windows.Forms.ContextMenuStrip ContextMenuStrip { get { return base.ContextMenuStrip; } set { base.ContextMenuStrip = value; } }
		/// <summary>
		/// Returns the base collection, so AdaptToSkin and InitToolTipController iterate the real
		/// children through it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Windows.Forms.Control.ControlCollection Controls { get { return base.Controls; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool Created { get { return base.Created; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Cursor Cursor { get { return base.Cursor; } set { base.Cursor = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Windows.Forms.ControlBindingsCollection DataBindings { get { return base.DataBindings; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Rectangle DisplayRectangle { get { return base.DisplayRectangle; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool Disposing { get { return base.Disposing; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Font Font { get { return base.Font; } set { base.Font = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new IntPtr Handle { get { return base.Handle; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool HasChildren { get { return base.HasChildren; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new ImeMode ImeMode { get { return base.ImeMode; } set { base.ImeMode = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool IsAccessible { get { return base.IsAccessible; } set { base.IsAccessible = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool IsDisposed { get { return base.IsDisposed; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool IsHandleCreated { get { return base.IsHandleCreated; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool IsMirrored { get { return base.IsMirrored; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine { get { return base.LayoutEngine; } }
		/// <summary>
		/// SetupControlsMinMaxSizes writes the computed floor through this override into the base
		/// property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Size MinimumSize { get { return base.MinimumSize; } set { base.MinimumSize = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new String Name { get { return base.Name; } set { base.Name = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Windows.Forms.Padding Padding { get { return base.Padding; } set { base.Padding = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new Size PreferredSize { get { return base.PreferredSize; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new String ProductName { get { return base.ProductName; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new String ProductVersion { get { return base.ProductVersion; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool RecreatingHandle { get { return base.RecreatingHandle; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new Region Region { get { return base.Region; } set { base.Region = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override RightToLeft RightToLeft { get { return base.RightToLeft; } set { base.RightToLeft = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new Object Tag { get { return base.Tag; } set { base.Tag = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new Control TopLevelControl { get { return base.TopLevelControl; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool UseWaitCursor { get { return base.UseWaitCursor; } set { base.UseWaitCursor = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new AutoSizeMode AutoSizeMode { get { return base.AutoSizeMode; } set { base.AutoSizeMode = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override AutoValidate AutoValidate { get { return base.AutoValidate; } set { base.AutoValidate = value; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new BorderStyle BorderStyle { get { return base.BorderStyle; } set { base.BorderStyle = value; } }		
		/// <summary>
		/// The font used for all text measurements in SetupControlsMinMaxSizes comes from this
		/// appearance object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new AppearanceObject Appearance { get { return base.Appearance; } }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel { get { return base.LookAndFeel; } }
		#endregion
		
		#region Events
		/// <summary>
		/// Specifies the sensor supply in Volt.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always),
		 Browsable(true),
		 DefaultValue(10),
		 Category("Data"),
		 Description("Specifies the sensor supply in Volt.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public double Supply
		{
			// Reads straight from the editor; the ApplicationException that supply_Validating
			// guards against when reading Value can surface here as well.
			get {
				return supply.Value;
			}
			set {
				// The editor is written first so that UpdateSupplyDisplay reads the new value; for
				// example, setting 12.5 with Symetric on shows ± 6.25 V.
				supply.Value = value;
				UpdateSupplyDisplay();
			}
		}
		
		/// <summary>
		/// Specifies whether the sensor supply is symetric or not.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always),
		 Browsable(true),
		 DefaultValue(true),
		 Category("Data"),
		 Description("Specifies whether the sensor supply is symetric or not.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Symetric
		{
			// The check box is the only store for this flag, so reading it always reflects what
			// the user sees.
			get { return supplySymetric.Checked; }
			set {
				// After the check box is set, the label is refreshed, so switching the flag off
				// clears the ± text at once.
				supplySymetric.Checked = value;
				UpdateSupplyDisplay();
			}
		}
		
		/// <summary>
		/// Sets the supply before the flag, so the label computed in the Symetric setter already
		/// uses the new supply; both setters refresh the label, and the second refresh wins.
		/// </summary>
		public void Init(double sensorSupply, bool symetric) {
			Supply = sensorSupply;
			Symetric = symetric;
		}
		
		#region Not inherited events
		/// <summary>
		/// Each hidden event in this region throws System.Exception on both add and remove, so any
		/// subscription through a SensorSupply reference fails at run time. Because they use new
		/// rather than override, code that holds the object as a Control or UserControl still
		/// reaches the base event.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler BackColorChanged {
			add { throw new Exception("The SensorSupply does not support the BackColorChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the BackColorChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler BackgroundImageChanged {
			add { throw new Exception("The SensorSupply does not support the BackgroundImageChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the BackgroundImageChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler BackgroundImageLayoutChanged {
			add { throw new Exception("The SensorSupply does not support the BackgroundImageLayoutChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the BackgroundImageLayoutChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler BindingContextChanged {
			add { throw new Exception("The SensorSupply does not support the BindingContextChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the BindingContextChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler CausesValidationChanged {
			add { throw new Exception("The SensorSupply does not support the CausesValidationChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the CausesValidationChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event UICuesEventHandler ChangeUICues {
			add { throw new Exception("The SensorSupply does not support the ChangeUICues Event."); }
			remove { throw new Exception("The SensorSupply does not support the ChangeUICues Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Click {
			add { throw new Exception("The SensorSupply does not support the Click Event."); }
			remove { throw new Exception("The SensorSupply does not support the Click Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler ClientSizeChanged {
			add { throw new Exception("The SensorSupply does not support the ClientSizeChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the ClientSizeChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler ContextMenuChanged {
			add { throw new Exception("The SensorSupply does not support the ContextMenuChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the ContextMenuChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler ContextMenuStripChanged  {
			add { throw new Exception("The SensorSupply does not support the ContextMenuStripChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the ContextMenuStripChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event ControlEventHandler ControlAdded {
			add { throw new Exception("The SensorSupply does not support the ControlAdded Event."); }
			remove { throw new Exception("The SensorSupply does not support the ControlAdded Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event ControlEventHandler ControlRemoved {
			add { throw new Exception("The SensorSupply does not support the ControlRemoved Event."); }
			remove { throw new Exception("The SensorSupply does not support the ControlRemoved Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler CursorChanged {
			add { throw new Exception("The SensorSupply does not support the CursorChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the CursorChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler DockChanged {
			add { throw new Exception("The SensorSupply does not support the DockChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the DockChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler DoubleClick {
			add { throw new Exception("The SensorSupply does not support the DoubleClick Event."); }
			remove { throw new Exception("The SensorSupply does not support the DoubleClick Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event DragEventHandler DragDrop {
			add { throw new Exception("The SensorSupply does not support the DragDrop Event."); }
			remove { throw new Exception("The SensorSupply does not support the DragDrop Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event DragEventHandler DragEnter {
			add { throw new Exception("The SensorSupply does not support the DragEnter Event."); }
			remove { throw new Exception("The SensorSupply does not support the DragEnter Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler DragLeave {
			add { throw new Exception("The SensorSupply does not support the DragLeave Event."); }
			remove { throw new Exception("The SensorSupply does not support the DragLeave Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event DragEventHandler DragOver {
			add { throw new Exception("The SensorSupply does not support the DragOver Event."); }
			remove { throw new Exception("The SensorSupply does not support the DragOver Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler EnabledChanged {
			add { throw new Exception("The SensorSupply does not support the EnabledChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the EnabledChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Enter {
			add { throw new Exception("The SensorSupply does not support the Enter Event."); }
			remove { throw new Exception("The SensorSupply does not support the Enter Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler FontChanged {
			add { throw new Exception("The SensorSupply does not support the FontChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the FontChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler ForeColorChanged {
			add { throw new Exception("The SensorSupply does not support the ForeColorChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the ForeColorChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event GiveFeedbackEventHandler GiveFeedback {
			add { throw new Exception("The SensorSupply does not support the GiveFeedback Event."); }
			remove { throw new Exception("The SensorSupply does not support the GiveFeedback Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler GotFocus {
			add { throw new Exception("The SensorSupply does not support the GotFocus Event."); }
			remove { throw new Exception("The SensorSupply does not support the GotFocus Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler HandleCreated {
			add { throw new Exception("The SensorSupply does not support the HandleCreated Event."); }
			remove { throw new Exception("The SensorSupply does not support the HandleCreated Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler HandleDestroyed {
			add { throw new Exception("The SensorSupply does not support the HandleDestroyed Event."); }
			remove { throw new Exception("The SensorSupply does not support the HandleDestroyed Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event HelpEventHandler HelpRequested {
			add { throw new Exception("The SensorSupply does not support the HelpRequested Event."); }
			remove { throw new Exception("The SensorSupply does not support the HelpRequested Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler ImeModeChanged {
			add { throw new Exception("The SensorSupply does not support the ImeModeChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the ImeModeChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event InvalidateEventHandler Invalidated {
			add { throw new Exception("The SensorSupply does not support the Invalidated Event."); }
			remove { throw new Exception("The SensorSupply does not support the Invalidated Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event KeyEventHandler KeyDown {
			add { throw new Exception("The SensorSupply does not support the KeyDown Event."); }
			remove { throw new Exception("The SensorSupply does not support the KeyDown Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event KeyPressEventHandler KeyPress {
			add { throw new Exception("The SensorSupply does not support the KeyPress Event."); }
			remove { throw new Exception("The SensorSupply does not support the KeyPress Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event KeyEventHandler KeyUp {
			add { throw new Exception("The SensorSupply does not support the KeyUp Event."); }
			remove { throw new Exception("The SensorSupply does not support the KeyUp Event."); }
		}

		/// <summary>
		/// Hiding the Layout event does not affect OnLayout, which is a protected override and
		/// keeps recalculating the size limits on each pass.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event LayoutEventHandler Layout {
			add { throw new Exception("The SensorSupply does not support the Layout Event."); }
			remove { throw new Exception("The SensorSupply does not support the Layout Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Leave {
			add { throw new Exception("The SensorSupply does not support the Leave Event."); }
			remove { throw new Exception("The SensorSupply does not support the Leave Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler LocationChanged {
			add { throw new Exception("The SensorSupply does not support the LocationChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the LocationChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler LostFocus {
			add { throw new Exception("The SensorSupply does not support the LostFocus Event."); }
			remove { throw new Exception("The SensorSupply does not support the LostFocus Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler MarginChanged {
			add { throw new Exception("The SensorSupply does not support the MarginChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the MarginChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler MouseCaptureChanged {
			add { throw new Exception("The SensorSupply does not support the MouseCaptureChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the MouseCaptureChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseClick {
			add { throw new Exception("The SensorSupply does not support the MouseClick Event."); }
			remove { throw new Exception("The SensorSupply does not support the MouseClick Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseDoubleClick {
			add { throw new Exception("The SensorSupply does not support the MouseDoubleClick Event."); }
			remove { throw new Exception("The SensorSupply does not support the MouseDoubleClick Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseDown {
			add { throw new Exception("The SensorSupply does not support the MouseDown Event."); }
			remove { throw new Exception("The SensorSupply does not support the MouseDown Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler MouseEnter {
			add { throw new Exception("The SensorSupply does not support the MouseEnter Event."); }
			remove { throw new Exception("The SensorSupply does not support the MouseEnter Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler MouseHover {
			add { throw new Exception("The SensorSupply does not support the MouseHover Event."); }
			remove { throw new Exception("The SensorSupply does not support the MouseHover Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler MouseLeave {
			add { throw new Exception("The SensorSupply does not support the MouseLeave Event."); }
			remove { throw new Exception("The SensorSupply does not support the MouseLeave Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseMove {
			add { throw new Exception("The SensorSupply does not support the MouseMove Event."); }
			remove { throw new Exception("The SensorSupply does not support the MouseMove Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseUp {
			add { throw new Exception("The SensorSupply does not support the MouseUp Event."); }
			remove { throw new Exception("The SensorSupply does not support the MouseUp Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseWheel {
			add { throw new Exception("The SensorSupply does not support the MouseWheel Event."); }
			remove { throw new Exception("The SensorSupply does not support the MouseWheel Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Move {
			add { throw new Exception("The SensorSupply does not support the Move Event."); }
			remove { throw new Exception("The SensorSupply does not support the Move Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler PaddingChanged {
			add { throw new Exception("The SensorSupply does not support the PaddingChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the PaddingChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event PaintEventHandler Paint {
			add { throw new Exception("The SensorSupply does not support the Paint Event."); }
			remove { throw new Exception("The SensorSupply does not support the Paint Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler ParentChanged {
			add { throw new Exception("The SensorSupply does not support the ParentChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the ParentChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event PreviewKeyDownEventHandler PreviewKeyDown {
			add { throw new Exception("The SensorSupply does not support the PreviewKeyDown Event."); }
			remove { throw new Exception("The SensorSupply does not support the PreviewKeyDown Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp {
			add { throw new Exception("The SensorSupply does not support the QueryAccessibilityHelp Event."); }
			remove { throw new Exception("The SensorSupply does not support the QueryAccessibilityHelp Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event QueryContinueDragEventHandler QueryContinueDrag {
			add { throw new Exception("The SensorSupply does not support the QueryContinueDrag Event."); }
			remove { throw new Exception("The SensorSupply does not support the QueryContinueDrag Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler RegionChanged {
			add { throw new Exception("The SensorSupply does not support the RegionChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the RegionChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Resize {
			add { throw new Exception("The SensorSupply does not support the Resize Event."); }
			remove { throw new Exception("The SensorSupply does not support the Resize Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler RightToLeftChanged {
			add { throw new Exception("The SensorSupply does not support the RightToLeftChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the RightToLeftChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler SizeChanged {
			add { throw new Exception("The SensorSupply does not support the SizeChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the SizeChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler StyleChanged {
			add { throw new Exception("The SensorSupply does not support the StyleChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the StyleChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler SystemColorsChanged {
			add { throw new Exception("The SensorSupply does not support the SystemColorsChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the SystemColorsChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler TabIndexChanged {
			add { throw new Exception("The SensorSupply does not support the TabIndexChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the TabIndexChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler TabStopChanged {
			add { throw new Exception("The SensorSupply does not support the TabStopChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the TabStopChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler TextChanged {
			add { throw new Exception("The SensorSupply does not support the TextChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the TextChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Validated {
			add { throw new Exception("The SensorSupply does not support the Validated Event."); }
			remove { throw new Exception("The SensorSupply does not support the Validated Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event CancelEventHandler Validating {
			add { throw new Exception("The SensorSupply does not support the Validating Event."); }
			remove { throw new Exception("The SensorSupply does not support the Validating Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler VisibleChanged {
			add { throw new Exception("The SensorSupply does not support the VisibleChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the VisibleChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event ScrollEventHandler Scroll {
			add { throw new Exception("The SensorSupply does not support the Scroll Event."); }
			remove { throw new Exception("The SensorSupply does not support the Scroll Event."); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler AutoSizeChanged  {
			add { throw new Exception("The SensorSupply does not support the AutoSizeChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the AutoSizeChanged Event."); }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler AutoValidateChanged {
			add { throw new Exception("The SensorSupply does not support the AutoValidateChanged Event."); }
			remove { throw new Exception("The SensorSupply does not support the AutoValidateChanged Event."); }
		}
		
		/// <summary>
		/// Likewise, OnLoad still runs and performs the first size calculation even though
		/// subscribing to Load through this type throws.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Load {
			add { throw new Exception("The SensorSupply does not support the Load Event."); }
			remove { throw new Exception("The SensorSupply does not support the Load Event."); }
		}
		
		/// <summary>
		/// Is raised whenever the sensor supply value changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always),
		 Browsable(true)]
		public event EventHandler SupplyValueChanged;
		#endregion
		#endregion
		
		#region Event handlers of controls
		/// <summary>
		/// Runs on each edit in the supply editor. It refreshes the ± label and then notifies
		/// subscribers. Reading the editor's value can throw ApplicationException while the entered
		/// text is not a usable number; that exception is swallowed here so typing can continue,
		/// and supply_Validating reports the problem later.
		/// </summary>
		private void supply_EditValueChanged(object sender, EventArgs e)
		{
			try {
				UpdateSupplyDisplay();
				// Raised after the label refresh; if the refresh throws ApplicationException, the
				// event is not raised for that edit.
				if(SupplyValueChanged != null) SupplyValueChanged(this,new EventArgs());
			} catch (ApplicationException) {
				// value correction
			}
		}
		
		/// <summary>
		/// Blocks leaving the editor unless it holds a finite positive supply. Cases: 10 passes; 0
		/// or -5 gets the invalid-supply text; an unreadable entry stays NaN and gets the
		/// numeric-value text; positive infinity gets the numeric-value text; negative infinity
		/// counts as not positive and gets the invalid-supply text.
		/// </summary>
		private void supply_Validating(object sender, CancelEventArgs e)
		{
			// Starting at NaN means that a failed read falls through to the numeric-value error
			// below rather than passing.
			double value = double.NaN;
			try {
				value = supply.Value;
			} catch (ApplicationException) {
				// value correction
			}
			if(value<=0 || double.IsNaN(value) || double.IsInfinity(value)){
				// NaN compares false against 0, so only real non-positive values, including
				// negative infinity, reach the invalid-supply text; NaN and positive infinity get
				// the numeric-value text.
				supply.ErrorText = value<=0 ? CALVETIX.Visual.Dialogs.Properties.Resources.ERROR_TEXT_INVALID_SUPPLY : CALVETIX.Visual.Dialogs.Properties.Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
				// Cancelling is the standard WinForms way to keep focus in the editor until a
				// valid supply is entered.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Flag changes are reported through the same SupplyValueChanged event as value edits, so
		/// subscribers cannot tell which input changed and should read both properties.
		/// </summary>
		private void supplySymetric_CheckedChanged(object sender, EventArgs e)
		{
			UpdateSupplyDisplay();
			if(SupplyValueChanged != null) SupplyValueChanged(this,new EventArgs());
		}
		#endregion
		
		/// <summary>
		/// Recomputes the ± label from the editor's current value and the check box, and is called
		/// from both property setters and both change handlers. With the flag on and a non-zero
		/// supply, the label shows half the absolute value; otherwise it is empty.
		/// </summary>
		private void UpdateSupplyDisplay()
		{
			// A zero supply leaves the label empty even when the flag is on.
			if(supplySymetric.Checked && supply.Value != 0) {
				// Half the absolute value is formatted with G3 in the current culture: 10 gives ±
				// 5 V, 3.1416 gives ± 1.57 V, -10 gives ± 5 V, and 2468 gives ± 1.23E+03 V.
				symetricSupply.Text = String.Format("± {0:G3} V",Math.Abs(supply.Value)/2);
			} else {
				// An empty label keeps its layout item's size, because the item's limits come from
				// the measured sample text rather than from the current text.
				symetricSupply.Text = String.Empty;
			}
		}
		
		/// <summary>
		/// Releases the components container when disposing and it exists, then defers to the base
		/// implementation.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			// Base disposal runs after the container; in WinForms it also disposes child controls
			// in the Controls collection, including the layout control and the editors inside it.
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds the check box, label, editor, layout control and its root group with three items:
		/// the editor at (0,0), the label at (114,0) to its right, and the check box at (0,20)
		/// spanning the full width of 181. It applies localized resources and wires the change and
		/// validation handlers, and the editor starts at 10 V. BeginInit and SuspendLayout calls
		/// are paired with EndInit and ResumeLayout at the end, so items are arranged once after
		/// everything is configured.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SensorSupply));
			this.supplySymetric = new IPECheckEdit();
			this.ipeLayout1 = new IPELayout();
			this.symetricSupply = new IPELabel();
			this.supply = new IPEValueUnitEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItemSupply = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemSymetricSupply = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemSymetric = new DevExpress.XtraLayout.LayoutControlItem();
			((ISupportInitialize)(this.ipeLayout1)).BeginInit();
			this.ipeLayout1.SuspendLayout();
			((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((ISupportInitialize)(this.layoutControlItemSupply)).BeginInit();
			((ISupportInitialize)(this.layoutControlItemSymetricSupply)).BeginInit();
			((ISupportInitialize)(this.layoutControlItemSymetric)).BeginInit();
			this.SuspendLayout();
			// 
			// supplySymetric
			// 
			resources.ApplyResources(this.supplySymetric, "supplySymetric");
			this.supplySymetric.Name = "supplySymetric";
			this.supplySymetric.StyleController = this.ipeLayout1;
			this.supplySymetric.CheckedChanged += new EventHandler(this.supplySymetric_CheckedChanged);
			// 
			// ipeLayout1
			// 
			resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
			this.ipeLayout1.Controls.Add(this.supplySymetric);
			this.ipeLayout1.Controls.Add(this.symetricSupply);
			this.ipeLayout1.Controls.Add(this.supply);
			this.ipeLayout1.Name = "ipeLayout1";
			this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(-1396, 149, 648, 564);
			this.ipeLayout1.Root = this.layoutControlGroup1;
			// 
			// symetricSupply
			// 
			this.symetricSupply.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
			this.symetricSupply.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.symetricSupply.Appearance.TextOptions.Trimming = Trimming.EllipsisPath;
			resources.ApplyResources(this.symetricSupply, "symetricSupply");
			this.symetricSupply.Name = "symetricSupply";
			this.symetricSupply.StyleController = this.ipeLayout1;
			// 
			// supply
			// 
			resources.ApplyResources(this.supply, "supply");
			this.supply.Digits = -1;
			this.supply.ErrorText = "";
			this.supply.Name = "supply";
			this.supply.PhysicalDimension = CALVETIX.Shared.Types.PhysicalDimensionTypes.Voltage;
			this.supply.TabStop = true;
			this.supply.Unit = "V";
			this.supply.UnitDisplayWidth = 13;
			this.supply.Value = 10D;
			this.supply.Validating += new CancelEventHandler(this.supply_Validating);
			this.supply.EditValueChanged += new EventHandler(this.supply_EditValueChanged);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				this.layoutControlItemSupply,
				this.layoutControlItemSymetricSupply,
				this.layoutControlItemSymetric});
			this.layoutControlGroup1.Location = new Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new Size(181, 40);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItemSupply
			// 
			this.layoutControlItemSupply.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItemSupply.AppearanceItemCaption.TextOptions.HAlignment = HorzAlignment.Far;
			this.layoutControlItemSupply.Control = this.supply;
			this.layoutControlItemSupply.Location = new Point(0, 0);
			this.layoutControlItemSupply.Name = "layoutControlItemSupply";
			this.layoutControlItemSupply.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
			this.layoutControlItemSupply.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItemSupply.Size = new Size(114, 20);
			resources.ApplyResources(this.layoutControlItemSupply, "layoutControlItemSupply");
			this.layoutControlItemSupply.TextSize = new Size(51, 13);
			// 
			// layoutControlItemSymetricSupply
			// 
			this.layoutControlItemSymetricSupply.Control = this.symetricSupply;
			this.layoutControlItemSymetricSupply.Location = new Point(114, 0);
			this.layoutControlItemSymetricSupply.Name = "layoutControlItemSymetricSupply";
			this.layoutControlItemSymetricSupply.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItemSymetricSupply.Size = new Size(67, 20);
			this.layoutControlItemSymetricSupply.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 0, 0, 0);
			this.layoutControlItemSymetricSupply.TextSize = new Size(0, 0);
			this.layoutControlItemSymetricSupply.TextVisible = false;
			// 
			// layoutControlItemSymetric
			// 
			this.layoutControlItemSymetric.Control = this.supplySymetric;
			this.layoutControlItemSymetric.Location = new Point(0, 20);
			this.layoutControlItemSymetric.Name = "layoutControlItemSymetric";
			this.layoutControlItemSymetric.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItemSymetric.Size = new Size(181, 20);
			resources.ApplyResources(this.layoutControlItemSymetric, "layoutControlItemSymetric");
			this.layoutControlItemSymetric.TextSize = new Size(51, 13);
			// 
			// SensorSupply
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.ipeLayout1);
			this.Name = "SensorSupply";
			((ISupportInitialize)(this.ipeLayout1)).EndInit();
			this.ipeLayout1.ResumeLayout(false);
			((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((ISupportInitialize)(this.layoutControlItemSupply)).EndInit();
			((ISupportInitialize)(this.layoutControlItemSymetricSupply)).EndInit();
			((ISupportInitialize)(this.layoutControlItemSymetric)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
