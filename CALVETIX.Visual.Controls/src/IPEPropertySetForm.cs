/*
 * Shows a nav bar with one group per property group, each holding a property grid that edits the
 * same list of nodes, and keeps the window's position and size in a per-user settings file.
 * Callers construct the form, call InitFromPropertySet to build the groups and fit the height,
 * then show it. Load reads the stored position and size. FormClosing runs validation and, only if
 * it passes, writes the current values back. Escape closes the form, and tooltips show a row's
 * description or a group's hint.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraNavBar;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Shared;
using CALVETIX.Visual.Types;


namespace CALVETIX.Visual.Controls
{
  /// <summary>
  /// PropertyGrid.
  /// </summary>
  public class IPEPropertySetForm : IPEForm
  {
    #region Members and properties

    /// <summary>
    /// All four geometry values live in the one "Main" section of the settings file, so loading and
    /// saving must use these same keys.
    /// </summary>
    private const string SETTINGS_MAIN = "Main";
    private const string SETTINGS_POSITION_X = "positionX";
    private const string SETTINGS_POSITION_Y = "positionY";
    private const string SETTINGS_WIDTH = "width";
    private const string SETTINGS_HEIGHT = "height";
    
    private readonly string settingsFileName;
    /// <summary>
    /// The parameterless constructor leaves this null, and it is only reached after the empty-name
    /// checks in LoadSettings and SaveSettings have returned.
    /// </summary>
    private CommonSettings settings;
    private readonly int defaultWidth;
    /// <summary>
    /// A single text editor instance is shared by every row that falls to the default control type.
    /// </summary>
    private readonly RepositoryItemTextEdit textEdit;

    /// <summary>
    /// Kept so that every group's grid can be given the same node list.
    /// </summary>
    private IList nodeList;
   
    #endregion

    #region Constructors/Destructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public IPEPropertySetForm() : base()
    {
      // For the Visual Studio form designer to find the right class constructor.
      
      InitializeComponent();
      this.textEdit = new RepositoryItemTextEdit();
      this.textEdit.BorderStyle = BorderStyles.Flat;
      // With an empty settings file name, loading and saving of position and size do nothing.
      this.settingsFileName = string.Empty;
    }
    
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="settingsFile">Name of settings file.</param>
    public IPEPropertySetForm(string settingsFile) : base()
    {
      InitializeComponent();
      this.textEdit = new RepositoryItemTextEdit();
      this.textEdit.BorderStyle = BorderStyles.Flat;
      this.settingsFileName = settingsFile;
      // Zero means there is no fallback width when no settings file exists yet.
      this.defaultWidth = 0;
      settings = new CommonSettings();
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="settingsFile">Name of settings file.</param>
    /// <param name="defaultWidth">Default width.</param>
    public IPEPropertySetForm(string settingsFile, int defaultWidth)
      : base()
    {
      InitializeComponent();
      this.textEdit = new RepositoryItemTextEdit();
      this.textEdit.BorderStyle = BorderStyles.Flat;
      this.settingsFileName = settingsFile;
      // A positive value is applied only when no settings file exists yet; a stored width takes
      // its place once the form has been saved.
      this.defaultWidth = defaultWidth;
      settings = new CommonSettings();
    }

    #endregion
    #region Private methods

    /// <summary>
    /// Form.Load event handling.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void IPEPropertySetForm_Load(object sender, EventArgs e)
    {
      // Position and size are read here rather than in the constructor, so they replace the
      // designer defaults just before the form is shown.
      LoadSettings();
    }

    /// <summary>
    /// Loads the application settings.
    /// </summary>
    private void LoadSettings()
    {
      // Any error while reading leaves the form at whatever geometry had been set before it, and
      // the form still opens.
      try
      {
        if (string.IsNullOrEmpty(settingsFileName))
        {
          return;
        }

        string configDir = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
        // The directory and file name are joined as plain text, so the directory string must
        // already end with a separator.
        string settingsFile = configDir + this.settingsFileName;

        // Load only if file exists.
        if (!File.Exists(settingsFile))
        {
          // This is the first run for this file name; the default width applies only when it is
          // positive.
          if (defaultWidth > 0)
          {
            Width = defaultWidth;
          }
          return;
        }

        settings.Load(settingsFile);

        // Position values.
        int x = settings.GetIntEntry(SETTINGS_MAIN, SETTINGS_POSITION_X, -1);
        int y = settings.GetIntEntry(SETTINGS_MAIN, SETTINGS_POSITION_Y, -1);

        // The default of -1 for a missing key leaves the designer's CenterParent start position.
        // StartPosition must be Manual, or the stored Location would be ignored when the form is
        // shown.
        if (x >= 0 && y >= 0)
        {
          StartPosition = FormStartPosition.Manual;
          Location = new Point(x, y);
        }

        // Width and height.
        int width = settings.GetIntEntry(SETTINGS_MAIN, SETTINGS_WIDTH, 0);
        int height = settings.GetIntEntry(SETTINGS_MAIN, SETTINGS_HEIGHT, 0);

        // Both values must be positive. A file holding width 500 and height 0 keeps the current
        // size.
        if (width > 0 && height > 0)
        {
          Width = width;
          Height = height;
        }
        
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Save application settings.
    /// </summary>
    private void SaveSettings()
    {
      try
      {
        if (string.IsNullOrEmpty(settingsFileName))
        {
          return;
        }

        string configDir = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
        string settingsFile = configDir + this.settingsFileName;

        settings.MakeEntry(SETTINGS_MAIN, SETTINGS_POSITION_X, Location.X);
        settings.MakeEntry(SETTINGS_MAIN, SETTINGS_POSITION_Y, Location.Y);
        settings.MakeEntry(SETTINGS_MAIN, SETTINGS_WIDTH, Width);
        settings.MakeEntry(SETTINGS_MAIN, SETTINGS_HEIGHT, Height);
        // Entries are written back in full on every successful close. Any failure is swallowed so
        // the form still closes.
        settings.Save(settingsFile, 1);
      }
      catch (Exception)
      {
      }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Initialize the property grid control.
    /// </summary>
    /// <param name="nodeList">To edit.</param>
    /// <param name="propertySet">Properties of nodes.</param>
    public void InitFromPropertySet(IList nodeList, NodePropertySet propertySet)
    {
      this.nodeList = nodeList;
      // Old groups are cleared first so that calling this again rebuilds the groups instead of
      // adding to them. A null or empty node list leaves the bar empty.
      ipeNavBarProperties.Groups.Clear();
      if (this.nodeList == null || this.nodeList.Count <= 0)
      {
        return;
      }

      // Starts from the non-client height (title bar and borders), so the total below is a height
      // for the whole window.
      int height = this.Height - this.ClientSize.Height;

      foreach (NodePropertyGroup group in propertySet.GroupList)
      {
        // Add a grid below each group.
        IPEPropertyGrid propertyGrid = new IPEPropertyGrid();
        propertyGrid.ScrollVisibility = PGridScrollVisibility.None;
        propertyGrid.ToolTipController = ipeToolTipControllerPropertySet;
        // Headers keep a fixed width instead of being resized by the user.
        propertyGrid.OptionsBehavior.ResizeHeaderPanel = false;

        // Add lines.
        int groupHeight = 0;
        foreach (NodeProperty nodeProperty in group.NodeList)
        {
          // Hidden properties get no row and add nothing to the group height.
          if (!nodeProperty.Hidden)
          {
            groupHeight += AddNodeProperty(propertyGrid, null, nodeProperty);
          }
        }

        // A group with no visible properties gets no nav bar group, and its grid is never placed
        // on the form.
        if (propertyGrid.Rows.Count > 0)
        {
          // Now add a nav bar group.
          NavBarGroup navBarGroup = new NavBarGroup();
          
          NavBarGroupControlContainer navBarGroupControl = new NavBarGroupControlContainer();
          ipeNavBarProperties.Controls.Add(navBarGroupControl);
          ipeNavBarProperties.Groups.Add(navBarGroup);
          navBarGroup.Caption = group.Caption;
          
          if (!string.IsNullOrEmpty(group.Description))
          {
            navBarGroup.Hint = group.Description;
          }
          else
          {
            navBarGroup.Hint = group.Caption;
          }
          
          navBarGroup.ControlContainer = navBarGroupControl;
          navBarGroup.Expanded = true;
          // The client height is the sum of the row heights from AddNodeProperty plus 2. Rows for
          // a check box (19), a drop-down (25) and a text field (21) give 65 + 2 = 67.
          navBarGroup.GroupClientHeight = groupHeight + 2;
          navBarGroup.GroupStyle = NavBarGroupStyle.ControlContainer;
          
          navBarGroupControl.Controls.Add(propertyGrid);
          propertyGrid.BorderStyle = BorderStyles.NoBorder;
          propertyGrid.ShowButtonMode = ShowButtonModeEnum.ShowForFocusedRow;
          propertyGrid.Appearance.ModifiedRecordValue.Options.UseTextOptions = true;
          propertyGrid.Appearance.ModifiedRecordValue.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
          propertyGrid.Appearance.ModifiedRow.Options.UseTextOptions = true;
          propertyGrid.Appearance.ModifiedRow.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
          propertyGrid.Appearance.RowHeaderPanel.Options.UseTextOptions = true;
          propertyGrid.Appearance.RowHeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
          // Copying the header panel colours makes the selected row of an unfocused grid look like
          // the header panel instead of showing a highlight.
          propertyGrid.Appearance.HideSelectionRow.BackColor = propertyGrid.ViewInfo.PaintAppearance.RowHeaderPanel.BackColor;
          propertyGrid.Appearance.HideSelectionRow.ForeColor = propertyGrid.ViewInfo.PaintAppearance.RowHeaderPanel.ForeColor;
          propertyGrid.OptionsBehavior.AutoSelectAllInEditor = false;
          propertyGrid.OptionsView.ShowHorzLines = false;
          propertyGrid.OptionsView.ShowVertLines = false;
          propertyGrid.CustomizationFormBounds = new Rectangle(0, 0, 0, 0);
          propertyGrid.Dock = DockStyle.Fill;

          // Initialize the proeperty grid with the selected nodes.
          object[] selectedObjects = new object[this.nodeList.Count];
          
          for (int i = 0; i < this.nodeList.Count; i++)
          {
            // SelectedObjects takes an array, so the IList is copied element by element; each grid
            // receives every node.
            selectedObjects[i] = this.nodeList[i];
          }
          
          propertyGrid.SelectedObjects = selectedObjects;
          height += propertyGrid.Size.Height;
          height += navBarGroup.GroupClientHeight;
        }

      } // For each group.

      // Size may be to high if long texts are to be shown (unknown property group - 
      // large count of properties and tool tip texts are drawn).
      if (height < this.Size.Height)
      {
        // The window is only ever shrunk to the computed height, never grown, so the designer
        // height acts as an upper starting size.
        this.Size = new Size(this.Size.Width, height);
      }

      // Set to maximum to big.
      this.MaximumSize = new Size(1024, height);
    }

    #endregion

    #region Private helpers

    /// <summary>
    /// Adds a property to the property grid.
    /// </summary>
    /// <param name="vGrid"></param>
    /// <param name="category"></param>
    /// <param name="property"></param>
    private int AddNodeProperty(IPEPropertyGrid vGrid, BaseRow category, NodeProperty property)
    {
      int height = 0;

      // The returned height is 19 pixels for the row plus a per-editor extra: 0 for a check box, 6
      // for either combo box, 2 for a text field. InitFromPropertySet adds these up to size each
      // group.
      EditorRow row = new EditorRow();
      row.Name = property.Name;
      row.Properties.Caption = property.Caption;
      // A caption such as "Width" becomes "Width:", and one that already ends with a colon is left
      // unchanged.
      if (!row.Properties.Caption.EndsWith(":"))
      {
        row.Properties.Caption += ":";
      }      
      row.Properties.UnboundType = DevExpress.Data.UnboundColumnType.Bound;
      row.Properties.FieldName = property.FieldName;
      
      // Control type.
      row.Properties.ReadOnly = !property.Setable;
      row.Properties.OptionsFilter.AllowFilter = false;

      switch (property.ControlType)
      {
        case NodeControlType.CheckBox:
          RepositoryItemCheckEdit checkEditItem = new RepositoryItemCheckEdit();
          checkEditItem.Caption = string.Empty;
          checkEditItem.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
          row.Properties.RowEdit = checkEditItem;
          break;
        case NodeControlType.DropDown:
          RepositoryItemComboBox comboItem = new RepositoryItemComboBox();
          // The user can only pick from the list. If there is no value list, the combo is made
          // read-only, since nothing could be chosen.
          comboItem.TextEditStyle = TextEditStyles.DisableTextEditor;
          comboItem.ValidateOnEnterKey = true;
          if (property.ValueList != null)
          {
            foreach(object val in property.ValueList)
            {
              comboItem.Items.Add(val);
            }
          }
          else
          {
            comboItem.ReadOnly = true;
          }
          comboItem.BorderStyle = BorderStyles.Flat;
          row.Properties.RowEdit = comboItem;
          height += 6;
          break;
        case NodeControlType.DropEdit:
          RepositoryItemComboBox editComboItem = new RepositoryItemComboBox();
          // Unlike DropDown, text can be typed, and a missing value list just leaves the list
          // empty.
          editComboItem.ValidateOnEnterKey = true;
          if (property.ValueList != null)
          {
            foreach (object val in property.ValueList)
            {
              editComboItem.Items.Add(val);
            }
          }
          editComboItem.BorderStyle = BorderStyles.Flat;
          row.Properties.RowEdit = editComboItem;
          height += 6;
          break;
        default:
          // Every other control type, including unknown values, falls back to the shared plain
          // text editor.
          row.Properties.RowEdit = this.textEdit;
          height += 2;
          break;
      }

      // Append to grid.
      if (category == null)
      {
        // InitFromPropertySet always passes null, so rows are added at the top level of the grid.
        vGrid.Rows.Add(row);
      }
      else
      {
        category.ChildRows.Add(row);
      }

      height += 19;

      if (!string.IsNullOrEmpty(property.Description))
      {
        // The description stored in Tag is what the tooltip handler shows for this row.
        row.Tag = property.Description;
      }
      
      return height;
    }
    #endregion

    #region Eventhandling

    /// <summary>
    /// KeyDown event handling.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ipeNavBarProperties_KeyDown(object sender, KeyEventArgs e)
    {
      // Only a bare Escape closes the form; Escape with a modifier, or a key already handled by an
      // editor, is ignored.
      if (e.Handled || (e.Modifiers != Keys.None))
      {
        return;
      }

      if (e.KeyCode == Keys.Escape)
      {
        this.Close();
        e.Handled = true;
      }
    }

    /// <summary>
    /// FormClosing event handling.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void IPEPropertySetForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Permit close only if data are valid.
      if (!this.Validate())
      {
        // A failed validation keeps the form open and also skips saving the settings.
        e.Cancel = true;
        return;
      }

      SaveSettings();
    }

    /// <summary>
    /// Event handling.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ipeToolTipControllerPropertySet_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
    {
      try
      {
        // The hit test has to be done in whichever control is under the mouse: a grid row gives
        // its description, and a nav bar group gives its Hint.
        if (e.SelectedControl is IPEPropertyGrid)
        {
          // Get data for row or group under mouse.
          VGridHitInfo hitInfo = (e.SelectedControl as IPEPropertyGrid).CalcHitInfo(e.ControlMousePosition);
          
          // Rows without a description have no Tag, so no tooltip is shown for them.
          if (hitInfo.Row != null && hitInfo.Row.Tag != null && hitInfo.Row.Tag is string)
          {
            string toolTipText = hitInfo.Row.Tag as string;
            e.Info = new DevExpress.Utils.ToolTipControlInfo(hitInfo.Row, toolTipText);
          } 
        }
        else if (e.SelectedControl is IPENavBar)
        {
          // Get data for row or group under mouse.
          NavBarHitInfo hitInfo = (e.SelectedControl as IPENavBar).CalcHitInfo(e.ControlMousePosition);

          if (hitInfo.Group != null)
          {
            // Hint holds the group description, or the caption when there is no description, as
            // set in InitFromPropertySet.
            e.Info = new DevExpress.Utils.ToolTipControlInfo(hitInfo.Group, hitInfo.Group.Hint);
          } 
        }
      }
      catch
      {
      }
      
    }

    #endregion

    #region Autogenerated

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private IPENavBar ipeNavBarProperties;
    private IPEToolTipController ipeToolTipControllerPropertySet;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // The components container owns the tooltip controller, so disposing it releases that
      // controller.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.ipeNavBarProperties = new IPENavBar();
      this.ipeToolTipControllerPropertySet = new IPEToolTipController(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.ipeNavBarProperties)).BeginInit();
      this.SuspendLayout();
      // 
      // ipeNavBarProperties
      // 
      this.ipeNavBarProperties.ActiveGroup = null;
      this.ipeNavBarProperties.ContentButtonHint = null;
      this.ipeNavBarProperties.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ipeNavBarProperties.Location = new System.Drawing.Point(3, 3);
      this.ipeNavBarProperties.Name = "ipeNavBarProperties";
      this.ipeNavBarProperties.OptionsNavPane.ExpandedWidth = 392;
      this.ipeNavBarProperties.Size = new System.Drawing.Size(386, 510);
      this.ipeNavBarProperties.TabIndex = 6;
      this.ipeNavBarProperties.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ipeNavBarProperties_KeyDown);
      // 
      // ipeToolTipControllerPropertySet
      // 
      this.ipeToolTipControllerPropertySet.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ipeToolTipControllerPropertySet_GetActiveObjectInfo);
      // 
      // IPEPropertySetForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(392, 516);
      this.Controls.Add(this.ipeNavBarProperties);
      this.MinimumSize = new System.Drawing.Size(0, 0);
      this.Name = "IPEPropertySetForm";
      this.Opacity = 0.85;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "IPEPropertySetForm";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IPEPropertySetForm_FormClosing);
      this.Load += new System.EventHandler(this.IPEPropertySetForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.ipeNavBarProperties)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion Component Designer generated code

    #endregion
  }
}
