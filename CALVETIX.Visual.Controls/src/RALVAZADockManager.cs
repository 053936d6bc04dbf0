using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
	/// <summary>
	/// DevExpress DockManager with defaults settings on new docked DockPanels.
	/// </summary>
	public class RALVAZADockManager : DockManager
	{
		// Default settings of new docked dockpanels.
		private readonly DockPanelOptions defaultOptions = new DockContainerPanelDefaultOptions();

		// Special handling of captions on mouse hovering.
		private bool showCaptionOnMouseHover = false;

		/// <summary>
		/// Constructor of the DockManager.
		/// </summary>
		public RALVAZADockManager()
		{
			// Every constructor must call InitEvents, or the docking rules, option resets and
			// caption hover handling never take effect for that instance.
			this.InitEvents();
		}

		/// <summary>
		/// Constructor of the DockManager.
		/// </summary>
		/// <param name="form">A RALVAZARibbonForm instance.</param>
		public RALVAZADockManager(ContainerControl form)
			: base(form)
		{
			// Same wiring as the parameterless constructor; the base constructor has already
			// attached the manager to the form.
			this.InitEvents();
		}

		/// <summary>
		/// Constructor of the DockManager.
		/// </summary>
		/// <param name="container">The component that will be this RALVAZADockManager instance's container.</param>
		public RALVAZADockManager(IContainer container)
			: base(container)
		{
			// Same wiring as the other constructors; the base constructor has already added the
			// manager to the container.
			this.InitEvents();
		}

		/// <summary>
		/// Sets the events for the RALVAZADockManager.
		/// </summary>
		private void InitEvents()
		{
			// Cancelling here suppresses the whole panel popup menu, not single items, so no menu
			// command can auto-hide, close or maximize a panel.
			this.PopupMenuShowing += (s, e) =>
			{
				// Prevent AutoHide-button, Close-button and Maximize-button from showing.
				e.Cancel = true;
			};
			// Subscription goes through base because this class hides EndDocking with accessors
			// that throw; writing this.EndDocking here would throw at construction.
			base.EndDocking += this.RALVAZADockManager_EndDocking;
			// Also through base, since the hiding Docking event throws on add.
			base.Docking += this.RALVAZADockManager_Docking;
			// Also through base, since the hiding VisibilityChanged event throws on add.
			base.VisibilityChanged += this.RALVAZADockManager_VisibilityChanged;
		}

		/// <summary>
		/// Handles resettings of panel properties after a drag'n'drop operation.
		/// </summary>
		/// <param name="sender">The DockManager.</param>
		/// <param name="e">Payload or parameter data.</param>
		private void RALVAZADockManager_EndDocking(object sender, EndDockingEventArgs e)
		{
			// ParentPanel is null when the dropped panel is not inside a container panel, for
			// example when it is docked alone on a side; then nothing is reset.
			DockPanel parentpanel = e.Panel.ParentPanel;
			if (parentpanel != null)
			{
				// A container holding more than two controls is left untouched, so only containers
				// with at most two child controls get their options reset.
				if (parentpanel.Controls.Count > 2)
				{
					// Floating dockpanels only contain two controls: itself and a autohide button.
					return;
				}

				// Floating containers keep their options; only containers docked to a side or
				// filled are reset to the defaults.
				if (parentpanel.Dock != DockingStyle.Float)
				{
					// Only fix dockpanel-options if dragged outside a tab box.
					this.FixPanelOptions(parentpanel);
				}
			}
		}

		/// <summary>
		/// Fixes the options of a panel.
		/// </summary>
		/// <param name="parentpanel">The panel to be edited (via reference).</param>
		private void FixPanelOptions(DockPanel parentpanel)
		{
			// Every option is copied one by one from defaultOptions. An option added to
			// DockContainerPanelDefaultOptions has no effect on containers until a matching line
			// is added here.
			parentpanel.Options.AllowDockAsTabbedDocument = this.defaultOptions.AllowDockAsTabbedDocument;
			parentpanel.Options.AllowDockBottom = this.defaultOptions.AllowDockBottom;
			parentpanel.Options.AllowDockFill = this.defaultOptions.AllowDockFill;
			parentpanel.Options.AllowDockLeft = this.defaultOptions.AllowDockLeft;
			parentpanel.Options.AllowDockRight = this.defaultOptions.AllowDockRight;
			parentpanel.Options.AllowDockTop = this.defaultOptions.AllowDockTop;
			parentpanel.Options.AllowFloating = this.defaultOptions.AllowFloating;
			parentpanel.Options.FloatOnDblClick = this.defaultOptions.FloatOnDblClick;
			parentpanel.Options.ShowAutoHideButton = this.defaultOptions.ShowAutoHideButton;
			parentpanel.Options.ShowCloseButton = this.defaultOptions.ShowCloseButton;
			parentpanel.Options.ShowMaximizeButton = this.defaultOptions.ShowMaximizeButton;
		}

		/// <summary>
		/// Handles allow or restrict docking of the panels.
		/// </summary>
		/// <param name="sender">The DockManager.</param>
		/// <param name="e">Payload or parameter data.</param>
		private void RALVAZADockManager_Docking(object sender, DockingEventArgs e)
		{
			// Check if the dock is allowed.
			switch (e.Dock)
			{
				// Each side is checked against the shared default options, so one setting governs
				// the whole manager, not the individual panel.
				case DockingStyle.Top:
					if (!this.defaultOptions.AllowDockTop)
					{
						// Do not allow docking.
						e.Cancel = true;
					}

					break;
				case DockingStyle.Left:
					if (!this.defaultOptions.AllowDockLeft)
					{
						// Do not allow docking.
						e.Cancel = true;
					}

					break;
				case DockingStyle.Bottom:
					if (!this.defaultOptions.AllowDockBottom)
					{
						// Do not allow docking.
						e.Cancel = true;
					}

					break;
				case DockingStyle.Right:
					if (!this.defaultOptions.AllowDockRight)
					{
						// Do not allow docking.
						e.Cancel = true;
					}

					break;
				case DockingStyle.Fill:
					// Fill is refused only when both tabbed-document and fill docking are
					// disallowed; either one alone is enough to allow it.
					if (!this.defaultOptions.AllowDockAsTabbedDocument && !this.defaultOptions.AllowDockFill)
					{
						// Do not allow docking.
						e.Cancel = true;
					}

					// Fill and Float return right away, so the one-panel-per-side rules below
					// never apply to them, even when docking is allowed.
					return;
				case DockingStyle.Float:
					// Floating is never cancelled here, whatever AllowFloating says; that option
					// only reaches containers through FixPanelOptions.
					return;
			}

			// Reached only for the four side styles and for any style the switch does not list; a
			// refusal from the switch ends the check.
			if (e.Cancel)
			{
				// Dock action already denied.
				return;
			}

			// Add only panels of same type in tabbed view.
			if (e.Dock == DockingStyle.Top ||
				e.Dock == DockingStyle.Left ||
				e.Dock == DockingStyle.Bottom ||
				e.Dock == DockingStyle.Right)
			{
				// TargetPanel is null when the drop goes to a form edge instead of onto another
				// panel; then only the visible-panel scan below decides.
				if (e.TargetPanel != null)
				{
					// Dropping onto a panel that is itself docked to a side would merge the two,
					// so it is always refused; side panels get tabbed only through
					// CorrectDockProperty.
					if (e.TargetPanel.Dock == DockingStyle.Bottom ||
						e.TargetPanel.Dock == DockingStyle.Left ||
						e.TargetPanel.Dock == DockingStyle.Right ||
						e.TargetPanel.Dock == DockingStyle.Top)
					{
						// Do not allow docking if panel with same docking target exists.
						e.Cancel = true;
						return;
					}
					else if (e.TargetPanel.Dock == DockingStyle.Float && e.Dock != DockingStyle.Fill)
					{
						// Do not allow docking as tabbed document if panel from other container exists.
						e.Cancel = true;
						return;
					}
					else if (e.TargetPanel.Dock == DockingStyle.Fill && e.TargetPanel.ParentPanel != null &&
						e.TargetPanel.Dock != DockingStyle.Float)
					{
						// Do not allow docking as tabbed document if panel from other container exists.
						e.Cancel = true;
						return;
					}
				}

				// At most one visible panel per side: a second panel may not be dragged onto a
				// side that already shows a different visible panel.
				foreach (DockPanel panel in this.Panels)
				{
					// The dragged panel itself is skipped, so redocking a panel to the side it
					// already occupies is still allowed.
					if (panel != e.Panel && panel.Visible && panel.Dock == e.Dock)
					{
						// Do not allow panels of same type to be shown united like tabbed documents.
						e.Cancel = true;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Handles corrections of Dock-Properties or handling of special mouse effects of captions after a dock operation.
		/// </summary>
		/// <param name="sender">The DockManager.</param>
		/// <param name="e">Payload or parameter data.</param>
		private void RALVAZADockManager_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
		{
			// Tabbing runs first because DockTo changes which panels are visible; the hover state
			// is then recomputed from the final layout.
			this.CorrectDockProperty(e.Panel, e.Visibility);
			this.CorrectShowCaptionOnMouseHover();
		}

		/// <summary>
		/// Loads the layout from an given xml file.
		/// </summary>
		/// <param name="file">The file the layout is stored in (absolut path).</param>
		public override void RestoreLayoutFromXml(string file)
		{

			// Hover effects are switched off while the base restores the layout, so captions do
			// not react while panels are being rebuilt. The cast holds because CreateLayoutManager
			// always returns a RALVAZADockLayoutManager.
			if (this.showCaptionOnMouseHover)
			{
				((RALVAZADockLayoutManager)this.LayoutManager).EnableMouseHovering(false);
			}

			// Restoring may show and hide panels, which raises VisibilityChanged and runs the
			// tabbing and hover handlers during the load.
			base.RestoreLayoutFromXml(file);

			if (this.showCaptionOnMouseHover)
			{
				// Re-enables hovering only if at least one panel is visible after the restored
				// layout.
				this.CorrectShowCaptionOnMouseHover();
			}
		}

		/// <summary>
		/// Corrects the properties of a dockpanel, inlusive Tabbed.
		/// </summary>
		/// <param name="panel">The panel to be edited (via reference).</param>
		/// <param name="visibility">The visibility of the panel.</param>
		private void CorrectDockProperty(DockPanel panel, DockVisibility visibility)
		{
			// Hidden, floating and filled panels are left as they are; only panels docked to a
			// side are merged.
			if (visibility == DockVisibility.Hidden ||
				panel.Dock == DockingStyle.Float ||
				panel.Dock == DockingStyle.Fill)
			{
				// Only edit normal dock-state panels.
				return;
			}

			// Auto-hidden panels are also left alone, since they are not shown on the side itself.
			if (visibility == DockVisibility.AutoHide)
			{
				return;
			}

			// Add only panels of same type (Dock-Property) as to Tabbed-Panel.
			DockPanel targetpanel = null;
			// Takes the first other visible panel on the same side; with several candidates, the
			// collection order of Panels decides the target.
			foreach (DockPanel panelInHashtable in this.Panels)
			{
				if (panelInHashtable != panel && panelInHashtable.Visible && panelInHashtable.Dock == panel.Dock)
				{
					targetpanel = panelInHashtable;
					break;
				}
			}

			// No other visible panel on this side: the panel stays on its own and no container is
			// created.
			if (targetpanel == null)
			{
				return;
			}

			// DockTo puts both panels into one container panel, which becomes panel.ParentPanel;
			// that is why the next line can use ParentPanel without a null check.
			panel.DockTo(targetpanel);
			// The container is switched to tabs so the panels show as tab pages, not split side by
			// side.
			panel.ParentPanel.Tabbed = true;

			// The new container gets the manager's default options instead of whatever options the
			// container panel was given when it was created.
			this.FixPanelOptions(panel.ParentPanel);
		}

		/// <summary>
		/// Handles special mouse effects of captions.
		/// </summary>
		private void CorrectShowCaptionOnMouseHover()
		{
			// The flag is read from DockingOptions only once, in EndInit; if hovering was off at
			// that point, this method never changes anything.
			if (!this.showCaptionOnMouseHover)
			{
				return;
			}

			// Stays false when Panels is empty or every panel is hidden, which turns hovering off.
			bool existsVisiblePanel = false;
			foreach (DockPanel panel in this.Panels)
			{
				if (panel.Visible)
				{
					// The caption tooltip should not be shown if all panels are closed.
					existsVisiblePanel = true;
					break;
				}
			}

			// The docking option and the layout manager's helper are always set to the same value,
			// so the two never disagree.
			this.DockingOptions.ShowCaptionOnMouseHover = existsVisiblePanel;
			((RALVAZADockLayoutManager)this.LayoutManager).EnableMouseHovering(existsVisiblePanel);
		}

		#region DockingEvents
		/// <summary>
		/// RALVAZADockManager does not support the ActiveChildChanged Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event DockPanelEventHandler ActiveChildChanged
		{
			add
			{
				// Both add and remove throw, so even removing a handler fails. Code inside this
				// class must use base.<event> to subscribe to any of the hidden events below.
				throw new Exception("The RALVAZADockManager does not support the ActiveChildChanged Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the ActiveChildChanged Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the BeforeLoadLayout Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event DevExpress.Utils.LayoutAllowEventHandler BeforeLoadLayout
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the BeforeLoadLayout Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the BeforeLoadLayout Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the ClosingPanel Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event DockPanelCancelEventHandler ClosingPanel
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the ClosingPanel Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the ClosingPanel Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the CreateAutoHideContainer Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event AutoHideContainerEventHandler CreateAutoHideContainer
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the CreateAutoHideContainer Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the CreateAutoHideContainer Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the DestroyAutoHideContainer Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event AutoHideContainerEventHandler DestroyAutoHideContainer
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the DestroyAutoHideContainer Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the DestroyAutoHideContainer Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the Docking Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event DockingEventHandler Docking
		{
			add
			{
				// The manager handles this event itself through base.Docking, and outside handlers
				// cannot subscribe, so they cannot override its docking rules.
				throw new Exception("The RALVAZADockManager does not support the Docking Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the Docking Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the EndDocking Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event EndDockingEventHandler EndDocking
		{
			add
			{
				// Handled internally through base.EndDocking to reset container options.
				throw new Exception("The RALVAZADockManager does not support the EndDocking Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the EndDocking Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the EndSizing Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event EndSizingEventHandler EndSizing
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the EndSizing Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the EndSizing Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the Load Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler Load
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the Load Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the Load Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the RegisterDockPanel Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event DockPanelEventHandler RegisterDockPanel
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the RegisterDockPanel Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the RegisterDockPanel Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the StartDocking Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event DockPanelCancelEventHandler StartDocking
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the StartDocking Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the StartDocking Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the StartSizing Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event StartSizingEventHandler StartSizing
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the StartSizing Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the StartSizing Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the TabbedChanged Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event DockPanelEventHandler TabbedChanged
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the TabbedChanged Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the TabbedChanged Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the TabsPositionChanged Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event TabsPositionChangedEventHandler TabsPositionChanged
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the TabsPositionChanged Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the TabsPositionChanged Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the TabsScrollChanged Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event DockPanelEventHandler TabsScrollChanged
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the TabsScrollChanged Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the TabsScrollChanged Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the UnregisterDockPanel Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event DockPanelEventHandler UnregisterDockPanel
		{
			add
			{
				throw new Exception("The RALVAZADockManager does not support the UnregisterDockPanel Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the UnregisterDockPanel Event.");
			}
		}

		/// <summary>
		/// RALVAZADockManager does not support the VisibilityChanged Event.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new event VisibilityChangedEventHandler VisibilityChanged
		{
			add
			{
				// Handled internally through base.VisibilityChanged for tabbing and hover
				// handling.
				throw new Exception("The RALVAZADockManager does not support the VisibilityChanged Event.");
			}

			remove
			{
				throw new Exception("The RALVAZADockManager does not support the VisibilityChanged Event.");
			}
		}
		#endregion

		#region DockingMethods
		/// <summary>
		/// Creates an adds a new dockpanel to the RALVAZADockManager, and floats it at the given location.
		/// </summary>
		/// <param name="floatLocation">The point at which to float the panel.</param>
		/// <returns>The created DockPanel.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new DockPanel AddPanel(Point floatLocation)
		{
			// This and the following pass-through members only change how the member shows up in
			// the editor; they behave exactly like the base member.
			return base.AddPanel(floatLocation);
		}

		/// <summary>
		/// Creates and adds a new panel to the RALVAZADockManager, and docks it to the given style.
		/// </summary>
		/// <param name="dock">Panel's Dock State.</param>
		/// <returns>The created DockPanel.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new DockPanel AddPanel(DockingStyle dock)
		{
			return base.AddPanel(dock);
		}

		/// <summary>
		/// Signalizes the start of the initialization (loading) of the RALVAZADockManager.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void BeginUpdate()
		{
			// Pass-through, hidden from IntelliSense only.
			base.BeginUpdate();
		}

		/// <summary>
		/// Closes and removes all the DocumentPanels created as part of this DockManager.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// Creates an object that contains the information required to generate a proxy for this object.
		/// </summary>
		/// <param name="requestedType">Fully qualified name of the object to be serialized.</param>
		/// <returns>The ObjRef of the base implementation.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override System.Runtime.Remoting.ObjRef CreateObjRef(Type requestedType)
		{
			return base.CreateObjRef(requestedType);
		}

		/// <summary>
		/// Retrieves the current lifetime service object.
		/// </summary>
		/// <returns>The lifetime service object.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new object GetLifetimeService()
		{
			return base.GetLifetimeService();
		}

		/// <summary>
		/// Obtains a lifetime service object to control the lifetime policy.
		/// </summary>
		/// <returns>The lifetime service object.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override object InitializeLifetimeService()
		{
			return base.InitializeLifetimeService();
		}

		/// <summary>
		/// Releases all resources used by the RALVAZADockManager.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Returns a string that represents the RALVAZADockManager.
		/// </summary>
		/// <returns>The string representation.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string ToString()
		{
			return base.ToString();
		}

		/// <summary>
		/// Protected override for CreateDockingOptions to create a custom container docking options class.
		/// </summary>
		/// <returns>A DockingOptions instance.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override DockingOptions CreateDockingOptions()
		{
			// Makes the DockingOptions property return a IPEDockingOptions instance; EndInit
			// reads ShowCaptionOnMouseHover from it.
			return new IPEDockingOptions();
		}

		/// <summary>
		/// Protected override for CreateSerializationOptions to create a custom container layout serialization options class.
		/// </summary>
		/// <returns>A LayoutSerializationOptions instance.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override LayoutSerializationOptions CreateSerializationOptions()
		{
			// Supplies the custom serialization options used when a layout is saved and restored.
			return new IPELayoutSerializationOptions();
		}

		/// <summary>
		/// Creates topZIndexControls, including DevExpress.XtraBars.Ribbon.Ribbon and
		/// DevExpress.XtraBars.Ribbon.RibbonStatusBar so the rendering with ribbons working properly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override DevExpress.XtraBars.Docking.Helpers.StringUniqueCollection CreateTopZIndexControls()
		{
			// Extends the base list rather than replacing it, so the default top z-order controls
			// are kept.
			var collection = base.CreateTopZIndexControls();
			// Entries are full type names; renaming or moving the ribbon types changes the string
			// that gets registered.
			collection.Add(typeof(RALVAZARibbon).FullName);
			collection.Add(typeof(RALVAZARibbonStatusBar).FullName);
			return collection;
		}

		/// <summary>
		/// Creates visualizers for VS2005 Dock-style.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new void CreateVs2005DockStyleVisualizers()
		{
			base.CreateVs2005DockStyleVisualizers();
		}

		/// <summary>
		/// Signalizes the end of the initialization (loading) of the RALVAZADockManager.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void EndUpdate()
		{
			base.EndUpdate();
		}

		/// <summary>
		/// Signalizes the end of the initialization (loading) of the RALVAZADockManager and stores mouse hovering settings.
		/// </summary>
		public override void EndInit()
		{
			base.EndInit();
			// Must run after base.EndInit so the value set by the designer or the initializer is
			// the one stored; changes to the option after this point are not picked up by the
			// flag.
			this.showCaptionOnMouseHover = this.DockingOptions.ShowCaptionOnMouseHover;
		}

		/// <summary>
		/// Fully initializes the DockManager, creates panels and their child controls.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ForceInitialize()
		{
			base.ForceInitialize();
		}

		/// <summary>
		/// Calculates a dock panel at the specified position.
		/// </summary>
		/// <param name="ptScreen">The position in screen coordinates.</param>
		/// <returns>The dock panel if found, null otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new DockPanel GetDockPanelAtPos(Point ptScreen)
		{
			return base.GetDockPanelAtPos(ptScreen);
		}

		/// <summary>
		/// Removes a Panel from the RALVAZADockManager.
		/// </summary>
		/// <param name="panel">The RALVAZADockPanel instance to be removed.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new void RemovePanel(DockPanel panel)
		{
			base.RemovePanel(panel);
		}

		/// <summary>
		/// Restores the DockManager from the Windows Registry.
		/// </summary>
		/// <param name="path">Windows Registry path (ECO Path, i.e. Software\\MyApp\.UserSettings\Dock).</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void RestoreFromRegistry(string path)
		{
			base.RestoreFromRegistry(path);
		}

		/// <summary>
		/// Restores the DockManager from a Stream.
		/// </summary>
		/// <param name="stream">The Stream hold the DockManager layout.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void RestoreFromStream(Stream stream)
		{
			base.RestoreFromStream(stream);
		}

		/// <summary>
		/// Restores the DockManager from an Xml file.
		/// </summary>
		/// <param name="xmlFile">The name of the XML file with the DockManager's layout (absolute path).</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void RestoreFromXml(string xmlFile)
		{
			base.RestoreFromXml(xmlFile);
		}

		/// <summary>
		/// Restores user's layout from the Windows Registry.
		/// </summary>
		/// <param name="path">Windows Registry path (ECO Path, i.e. Software\\MyApp\.UserSettings\Dock).</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void RestoreLayoutFromRegistry(string path)
		{
			base.RestoreLayoutFromRegistry(path);
		}

		/// <summary>
		/// Restores user's layout from a Stream.
		/// </summary>
		/// <param name="stream">The Stream hold the DockManager's user's layout.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void RestoreLayoutFromStream(Stream stream)
		{
			base.RestoreLayoutFromStream(stream);
		}

		/// <summary>
		/// Stores dockpanel layout in the Windows Registry.
		/// </summary>
		/// <param name="path">Windows Registry path (ECO Path, i.e. Software\\MyApp\.UserSettings\Dock).</param>
		/// <returns>true if ok, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool SaveLayoutToRegistry(string path)
		{
			return base.SaveLayoutToRegistry(path);
		}

		/// <summary>
		/// Stores dockpanel layout to a Stream.
		/// </summary>
		/// <param name="stream">The Stream where to store the DockManager's user's layout.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SaveLayoutToStream(Stream stream)
		{
			base.SaveLayoutToStream(stream);
		}

		/// <summary>
		/// Stores full DockManger layout in the Windows Registry.
		/// </summary>
		/// <param name="path">Windows Registry path (ECO Path, i.e. Software\\MyApp\.UserSettings\Dock).</param>
		/// <returns>true if ok, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool SaveToRegistry(string path)
		{
			return base.SaveToRegistry(path);
		}

		/// <summary>
		/// Stores full DockManger layout in a Stream.
		/// </summary>
		/// <param name="stream">The Stream where to store the DockManager layout.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SaveToStream(Stream stream)
		{
			base.SaveToStream(stream);
		}

		/// <summary>
		/// Stores full DockManager layout in an Xml file.
		/// </summary>
		/// <param name="xmlFile">The name of the XML file where to store the DockManager layout (absolute path).</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SaveToXml(string xmlFile)
		{
			base.SaveToXml(xmlFile);
		}
		#endregion

		#region protectedMethods
		/// <summary>
		/// Creates a RALVAZADockPanel instance of the DockManager.
		/// </summary>
		/// <param name="dock">DockStyle of the panel.</param>
		/// <param name="createControlContainer">Whether to create a control container.</param>
		/// <returns>The DockPanel.</returns>
		protected override DockPanel CreateDockPanel(DockingStyle dock, bool createControlContainer)
		{
			// Every panel created by this manager is a RALVAZADockPanel, including the container
			// panels made during DockTo.
			return new RALVAZADockPanel(createControlContainer, dock, this);
		}

		/// <summary>
		/// Overrided for focusing the new panel on changing active panel.
		/// </summary>
		/// <param name="newPanel">The new active DockPanel.</param>
		/// <param name="oldPanel">The previous active DockPanel.</param>
		protected override void OnActivePanelChanged(DockPanel newPanel, DockPanel oldPanel)
		{
			// Only focuses when nothing was active before, so switching between panels does not
			// move focus a second time.
			if (oldPanel == null && newPanel != null)
			{
				newPanel.Select();
			}

			// The base notification runs after Select, so anything it triggers sees the new panel
			// already focused.
			base.OnActivePanelChanged(newPanel, oldPanel);
		}
		#endregion

		#region overridedProperties
		/// <summary>
		/// Hide the "Container"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new IContainer Container
		{
			get
			{
				return base.Container;
			}
		}

		/// <summary>
		/// Hide the "Site"-property in the PropertyGrid in VS2010 and conceal it for the user.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override ISite Site
		{
			get
			{
				return base.Site;
			}

			set
			{
				base.Site = value;
			}
		}

		/// <summary>
		/// Hide the "ActivePanel"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always), Browsable(false)]
		public new DockPanel ActivePanel
		{
			// Unlike the other hidden properties, ActivePanel stays visible in IntelliSense and is
			// only hidden from the property grid.
			get
			{
				return base.ActivePanel;
			}

			set
			{
				base.ActivePanel = value;
			}
		}

		/// <summary>
		/// Hide the "ActivePanelID"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new int ActivePanelID
		{
			get
			{
				return base.ActivePanelID;
			}

			set
			{
				base.ActivePanelID = value;
			}
		}

		/// <summary>
		/// Hide the "AutoHideContainers"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new AutoHideContainerCollection AutoHideContainers
		{
			get
			{
				return base.AutoHideContainers;
			}
		}

		/// <summary>
		/// Hide the "AutoHideSpeed"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override int AutoHideSpeed
		{
			get
			{
				return base.AutoHideSpeed;
			}

			set
			{
				base.AutoHideSpeed = value;
			}
		}

		/// <summary>
		/// Hide the "Controller"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new BarAndDockingController Controller
		{
			get
			{
				return base.Controller;
			}

			set
			{
				base.Controller = value;
			}
		}

		/// <summary>
		/// Hide the "Count"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new int Count
		{
			get
			{
				return base.Count;
			}
		}

		/// <summary>
		/// Hide the "DockMode"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new DevExpress.XtraBars.Docking.Helpers.DockMode DockMode
		{
			get
			{
				return base.DockMode;
			}

			set
			{
				base.DockMode = value;
			}
		}

		/// <summary>
		/// Hide the "DockModeVS2005FadeFramesCount"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new int DockModeVS2005FadeFramesCount
		{
			get
			{
				return base.DockModeVS2005FadeFramesCount;
			}

			set
			{
				base.DockModeVS2005FadeFramesCount = value;
			}
		}

		/// <summary>
		/// Hide the "DockModeVS2005FadeSpeed"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new int DockModeVS2005FadeSpeed
		{
			get
			{
				return base.DockModeVS2005FadeSpeed;
			}

			set
			{
				base.DockModeVS2005FadeSpeed = value;
			}

		}

		/// <summary>
		/// Hide the "Form"-property in the PropertyGrid in VS2010.
		/// </summary>
		[Browsable(false)]
		public new ContainerControl Form
		{
			get
			{
				return base.Form;
			}

			set
			{
				base.Form = value;
			}
		}

		/// <summary>
		/// Hide the "HiddenPanels"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new DockPanelCollection HiddenPanels
		{
			get
			{
				return base.HiddenPanels;
			}
		}

		/// <summary>
		/// Hide the "IsDeserializing"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new bool IsDeserializing
		{
			get
			{
				return base.IsDeserializing;
			}
		}

		/// <summary>
		/// Hide the "IsInitialized"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new bool IsInitialized
		{
			get
			{
				return base.IsInitialized;
			}
		}

		/// <summary>
		/// Hide the "LayoutVersion"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override string LayoutVersion
		{
			get
			{
				return base.LayoutVersion;
			}

			set
			{
				base.LayoutVersion = value;
			}
		}

		/// <summary>
		/// Hide the "Panels"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new ReadOnlyPanelCollection Panels
		{
			get
			{
				return base.Panels;
			}
		}

		/// <summary>
		/// Hide the "ToolTipController"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override DevExpress.Utils.ToolTipController ToolTipController
		{
			get
			{
				return base.ToolTipController;
			}

			set
			{
				base.ToolTipController = value;
			}
		}

		/// <summary>
		/// Hide the "TopZIndexControls"-property in the PropertyGrid in VS2010.
		/// </summary>
		[Browsable(false)]
		public new DevExpress.XtraBars.Docking.Helpers.StringUniqueCollection TopZIndexControls
		{
			get
			{
				return base.TopZIndexControls;
			}
		}

		/// <summary>
		/// Hide the "ValidateFloatFormChildrenOnDeactivate"-property in the PropertyGrid in VS2010.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override bool ValidateFloatFormChildrenOnDeactivate
		{
			get
			{
				return base.ValidateFloatFormChildrenOnDeactivate;
			}

			set
			{
				base.ValidateFloatFormChildrenOnDeactivate = value;
			}
		}

		/// <summary>
		/// Gets the default panel settings.
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.SimpleCollection)]
		[Category("Behavior")]
		[Description("Specifies the default options of the container panel of tabbed panels.")]
		public DockPanelOptions DefaultContainerOptions
		{
			get
			{
				// Returns the live instance, not a copy; changing it changes the docking checks
				// and container resets of this manager immediately.
				return this.defaultOptions;
			}
		}
		#endregion

		/// <summary>
		/// Creates a new DockLayoutManager instance for managing the layout of panels within a DockManager.
		/// </summary>
		/// <returns>A DockLayoutManager instance.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override DevExpress.XtraBars.Docking.Helpers.DockLayoutManager CreateLayoutManager()
		{
			// The casts in RestoreLayoutFromXml and CorrectShowCaptionOnMouseHover rely on this
			// always being a RALVAZADockLayoutManager.
			return new RALVAZADockLayoutManager(this);
		}
	}
}
