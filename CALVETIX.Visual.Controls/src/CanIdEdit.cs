using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using DevExpress.Accessibility;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using CALVETIX.Visual.Controls.Properties;

namespace CALVETIX.Visual.Controls
{
  #region Event Handler Declarations
  /// <summary>
  /// Event handler for <see cref="RALVAZARepositoryItemCanIdEdit.DisplayBaseChanged"/> event.
  /// </summary>
  /// <param name="sender">Source of the event.</param>
  /// <param name="e">Event data.</param>
  public delegate void DisplayBaseChangedEventHandler (object sender, DisplayBaseChangedEventArgs e);
  /// <summary>
  /// Event handler for <see cref="RALVAZARepositoryItemCanIdEdit.ExtendedChanging"/> event.
  /// </summary>
  /// <param name="sender">Source of the event.</param>
  /// <param name="e">Event data.</param>
  public delegate void ExtendedChangingEventHandler (object sender, ExtendedChangingEventArgs e);
  /// <summary>
  /// Event handler for <see cref="RALVAZARepositoryItemCanIdEdit.ExtendedChanged"/> event.
  /// </summary>
  /// <param name="sender">Source of the event.</param>
  /// <param name="e">Event data.</param>
  public delegate void ExtendedChangedEventHandler (object sender, ExtendedChangedEventArgs e);
  /// <summary>
  /// Event handler for <see cref="RALVAZARepositoryItemCanIdEdit.CanFdChanged"/> event.
  /// </summary>
  /// <param name="sender">Source of the event.</param>
  /// <param name="e">Event data.</param>
  public delegate void CanFdChangedEventHandler (object sender, CanFdChangedEventArgs e);
  #endregion

  #region Repository Item
  /// <summary>
  /// Repository item for <see cref="IPECanIdEdit"/> control.
  /// </summary>
  [UserRepositoryItem ("RegisterCanIdEdit")]
  public class RALVAZARepositoryItemCanIdEdit : RepositoryItemButtonEdit, ISkinAdaption {
    // Holds supported numeric base for CAN id edit.
    private bool supportsBinary;
    // Holds supported numeric base for CAN id edit.
    private bool supportsOctal;
    // Holds supported CAN-FD flag for CAN id edit.
    private bool supportsCanFd;

    /// <summary>
    /// Maximum value of 32-bit extended CAN id (except the flag's).
    /// </summary>
    public const uint MaxExtendedCanId = 0x1FFFFFFF;
    /// <summary>
    /// Maximum value of 11-bit standard CAN id (except the flag's).
    /// </summary>
    public const uint MaxStandardCanId = 0x000007FF;
    /// <summary>
    /// Flag of extended CAN id.
    /// </summary>
    public const uint ExtendedCanIdFlag = 0x80000000;
    /// <summary>
    /// Flag of CAN-FD id.
    /// </summary>
    public const uint CanFdFlag = 0x40000000;

    /// <summary>
    /// Edit mask for extended CAN id in binary mode.
    /// </summary>
    public const string ExtendedBinEditMask = "[01]{0,29}";
    /// <summary>
    /// Edit mask for extended CAN id in octal mode.
    /// </summary>
    public const string ExtendedOctEditMask = "[0-3]{0,1}[0-7]{0,9}";
    /// <summary>
    /// Edit mask for extended CAN id in decimal mode.
    /// </summary>
    public const string ExtendedDecEditMask = "[0-5]{0,1}[0-9]{0,8}";
    /// <summary>
    /// Edit mask for extended CAN id in hexadecimal mode.
    /// </summary>
    public const string ExtendedHexEditMask = "[01]{0,1}[0-9a-fA-F]{0,7}";
    /// <summary>
    /// Edit mask for standard CAN id in binary mode.
    /// </summary>
    public const string StandardBinEditMask = "[01]{0,11}";
    /// <summary>
    /// Edit mask for standard CAN id in octal mode.
    /// </summary>
    public const string StandardOctEditMask = "[0-3]{0,1}[0-7]{0,3}";
    /// <summary>
    /// Edit mask for standard CAN id in decimal mode.
    /// </summary>
    public const string StandardDecEditMask = "[0-2]{0,1}[0-9]{0,3}";
    /// <summary>
    /// Edit mask for standard CAN id in hexadecimal mode.
    /// </summary>
    public const string StandardHexEditMask = "[0-7]{0,1}[0-9a-fA-F]{0,2}";

    /// <summary>
    /// Button positions are fixed by the order SetupButton adds them: base, then extended/standard,
    /// then CAN-FD. All Buttons[...] lookups depend on this order.
    /// </summary>
    private const int NumButtonIndex = 0;
    internal const int ExtButtonIndex = 1;
    internal const int FdButtonIndex = 2;

    // Holds skin selected by application for skinning the button.
    private Skin currentSkin;
    // The registered name of the CanIdEdit class. The Editors are registered with their
    // names through the XtraEditors.EditorRegistrationInfo.Default.Editors collection.
    /// <summary>
    /// Registered name of <see cref="IPECanIdEdit"/> control.
    /// </summary>
    public const string CanIdEditName = "RALVAZACanIdEdit";

    // Holds flag indicating that button caption is currently changing.
    private bool buttonCaptionChanging;

    internal bool DisplayExtendedCanId {
      get;
      set;
    }

    internal bool IsCanFd {
      get;
      set;
    }

    /// <summary>
    /// Registers the editor once per AppDomain, before the first instance is created.
    /// </summary>
    static RALVAZARepositoryItemCanIdEdit () {
      RegisterCanIdEdit ();
    }

    // Holds the current numeric base.
    private int numericBase = 10;
    // Holds the flag signaling that hexadecimal values should be offered (a user can change its value if true)
    private bool supportsHex = true;

    /// <summary>
    /// Default constructor. 
    /// </summary>
    public RALVAZARepositoryItemCanIdEdit () {
      DisplayExtendedCanId = false;
      IsCanFd = false;

      SetupEditMask ();
      SetupButton ();

      // Attach handlers to the base events.
      ButtonClick += new ButtonPressedEventHandler (RepositoryItemCanIdEditButtonClick);
      ParseEditValue += new ConvertEditValueEventHandler (RepositoryItemCanIdEditParseEditValue);
      FormatEditValue += new ConvertEditValueEventHandler (RepositoryItemCanIdEditFormatEditValue);
    }

    /// <summary>
    /// Setup control for current skin.
    /// </summary>
    /// <param name="skin">Currently used skin.</param>
    public void AdaptToSkin (Skin skin) {
      currentSkin = skin;
      SetupButtonsTexColor ();
    }

    /// <summary>
    /// Gets an editor type name.
    /// </summary>
    public override string EditorTypeName {
      get { return CanIdEditName; }
    }

    // Registers the editor.
    /// <summary>
    /// Registers control - should be called in static constructor.
    /// </summary>
    public static void RegisterCanIdEdit () {
      Image img = null;
      EditorRegistrationInfo.Default.Editors.Add (new EditorClassInfo (CanIdEditName, typeof (IPECanIdEdit),
          typeof (RALVAZARepositoryItemCanIdEdit), typeof (ButtonEditViewInfo), new ButtonEditPainter (), true, img, typeof (ButtonEditAccessible)));
    }

    // Assigns the properties from other RepositoryItem.
    /// <summary>
    /// Assign given properties to this repository item.
    /// </summary>
    /// <param name="item">Item with properties.</param>
    public override void Assign (RepositoryItem item) {
      BeginUpdate ();
      try {
        base.Assign (item);
        RALVAZARepositoryItemCanIdEdit material = item as RALVAZARepositoryItemCanIdEdit;
        if (material == null)
          return;

        // Copies the fields directly and not through the properties, so NumericBase's check for
        // supported bases and its change notification are skipped. The mask and buttons are then
        // rebuilt once.
        numericBase = material.NumericBase;
        supportsBinary = material.SupportsBinary;
        supportsHex = material.SupportsHex;
        supportsOctal = material.SupportsOctal;
        supportsCanFd = material.SupportsCanFd;
        IsCanFd = material.IsCanFd;
        DisplayExtendedCanId = material.DisplayExtendedCanId;
        currentSkin = material.currentSkin;

        SetupEditMask ();
        SetupButton ();
      }
      finally {
        EndUpdate ();
      }
    }

    /// <summary>
    /// Gets or sets a numeric base.
    /// </summary>
    [EditorBrowsable (EditorBrowsableState.Always)]
    [Browsable (true)]
    [DefaultValue (10)]
    [Category ("Appearance")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Visible)]
    [Description ("Gets or sets numeric base.")]
    public int NumericBase {
      get { return numericBase; }
      set {
        // Setting the same base again does nothing. Any value other than 2, 8, 10 or 16 throws. A
        // base that is not supported is ignored silently rather than rejected.
        if (numericBase != value) {
          switch (value) {
            case 2:
            case 8:
            case 10:
            case 16:
              break;
            default:
              throw new Exception ("INTERNAL ERROR: The numeric base must be 2, 8, 10 or 16");
          }
          // Do not allow to change base if it is unsupported.
          if (value == 2 && !supportsBinary)
            return;
          if (value == 8 && !supportsOctal)
            return;
          if (value == 16 && !supportsHex)
            return;

          numericBase = value;
          SetupEditMask ();
          SetupButton ();

          OnPropertiesChanged ();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether to support binary numbers.
    /// </summary>
    [EditorBrowsable (EditorBrowsableState.Always)]
    [Browsable (true)]
    [DefaultValue (false)]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Visible)]
    [Category ("Behavior")]
    [Description ("Gets or sets whether to control supports binary numbers.")]
    [RefreshProperties (RefreshProperties.All)]
    public bool SupportsBinary {
      get { return supportsBinary; }
      set {
        supportsBinary = value;
        // Turning off the base that is currently shown falls back to decimal. This keeps
        // numericBase always a supported base.
        if (!supportsBinary && numericBase == 2) 
          numericBase = 10;
        SetupButton ();
      }
    }

    /// <summary>
    /// Gets or sets whether to support hexadecimal numbers. Even if set to false, 
    /// hexadecimal numbers will be editable. This properties sets which of the numeric bases will be offered.
    /// </summary>
    [EditorBrowsable (EditorBrowsableState.Always)]
    [Browsable (true)]
    [DefaultValue (true)]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Visible)]
    [Category ("Behavior")]
    [Description ("Gets or sets whether to control supports hexadecimal numbers.")]
    [RefreshProperties (RefreshProperties.All)]
    public bool SupportsHex {
      get { return supportsHex; }
      set {
        supportsHex = value;
        if (!supportsHex && numericBase == 16)
          numericBase = 10;
        SetupButton ();
      }
    }

    /// <summary>
    /// Gets or sets whether to support octal numbers.
    /// </summary>
    [EditorBrowsable (EditorBrowsableState.Always)]
    [Browsable (true)]
    [DefaultValue (false)]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Visible)]
    [Category ("Behavior")]
    [Description ("Gets or sets whether to control supports octal numbers.")]
    [RefreshProperties (RefreshProperties.All)]
    public bool SupportsOctal {
      get { return supportsOctal; }
      set {
        supportsOctal = value;
        if (!supportsOctal && numericBase == 8)
          numericBase = 10;
        SetupButton ();
      }
    }

    /// <summary>
    /// Gets or sets whether to support CAN-FD flag.
    /// </summary>
    [EditorBrowsable (EditorBrowsableState.Always)]
    [Browsable (true)]
    [DefaultValue (false)]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Visible)]
    [Category ("Behavior")]
    [Description ("Gets or sets whether to control supports CAN-FD identifiers.")]
    [RefreshProperties (RefreshProperties.All)]
    public bool SupportsCanFd {
      get { return supportsCanFd; }
      set {
        supportsCanFd = value;
        SetupButton ();
      }
    }
    /// <summary>
    /// Occurs when the numeric base used to display the number has been changed by the user.
    /// </summary>
    [EditorBrowsable (EditorBrowsableState.Always)]
    [Browsable (true)]
    [Category ("Events")]
    [Description ("Occurs when the numeric base used to display the number has been changed by the user.")]
    public event DisplayBaseChangedEventHandler DisplayBaseChanged;

    /// <summary>
    /// Occurs when the extended flag of the CAN id is to be changed by the user.
    /// </summary>
    [EditorBrowsable (EditorBrowsableState.Always)]
    [Browsable (true)]
    [Category ("Events")]
    [Description ("Occurs when the extended flag of the CAN id is to be changed by the user.")]
    public event ExtendedChangingEventHandler ExtendedChanging;

    /// <summary>
    /// Occurs when the extended flag of the CAN id has been changed by the user.
    /// </summary>
    [EditorBrowsable (EditorBrowsableState.Always)]
    [Browsable (true)]
    [Category ("Events")]
    [Description ("Occurs when the extended flag of the CAN id has been changed by the user.")]
    public event ExtendedChangedEventHandler ExtendedChanged;

    /// <summary>
    /// Occurs when the CAN-FD flag of the CAN id has been changed by the user.
    /// </summary>
    [EditorBrowsable (EditorBrowsableState.Always)]
    [Browsable (true)]
    [Category ("Events")]
    [Description ("Occurs when the CAN-FD flag of the CAN id has been changed by the user.")]
    public event CanFdChangedEventHandler CanFdChanged;

    // This method formats the edit value and passes it to the editor to display.
    private void RepositoryItemCanIdEditFormatEditValue (object sender, ConvertEditValueEventArgs e) {
      // In design mode the value is passed through unformatted.
      if (IsDesignMode)
        return;

      if (e.Value == null) {
        e.Value = string.Empty;
        return;
      }

      // Only a value that is not a string (a stored uint) updates the flag state. Text passes
      // through unchanged, so typing does not reset the buttons.
      string stringVal = e.Value as string;
      if (stringVal == null) {
        // The stored value's own flags are shown, not the current buttons' flags.
        uint i = (uint) e.Value;
        DisplayExtendedCanId = ((i & ExtendedCanIdFlag) != 0);
        IsCanFd = ((i & CanFdFlag) != 0);
        // The buttons may not exist yet during construction. This guard keeps the three-button
        // indexing below in range.
        if (Buttons.Count > 1)
          UpdateButtons (Buttons[NumButtonIndex], Buttons[ExtButtonIndex], Buttons[FdButtonIndex]);
      }

      e.Value = stringVal ?? ValueToString (e.Value);
    }

    // This method handles control of the parsed edit value. The edit value is parsing after the user is typed something in.
    private void RepositoryItemCanIdEditParseEditValue (object sender, ConvertEditValueEventArgs e) {
      IPECanIdEdit control = sender as IPECanIdEdit;
      if (control == null)
        return;

      if (e.Value == null) {
        DisplayExtendedCanId = false;
        IsCanFd = false;
        UpdateButtons (control.Properties.Buttons[NumButtonIndex], control.Properties.Buttons[ExtButtonIndex], control.Properties.Buttons[FdButtonIndex]);
        UpdateEditMask (control.Properties.Mask);
        e.Handled = true;
        return;
      }

      // A value that is not a string is cast straight to uint. The flag buttons take their state
      // from bits 31 and 30 of that value.
      if (!(e.Value is string)) {
        uint value = (uint) e.Value;
        DisplayExtendedCanId = ((value & ExtendedCanIdFlag) != 0);
        IsCanFd = ((value & CanFdFlag) != 0);
        UpdateButtons (control.Properties.Buttons[NumButtonIndex], control.Properties.Buttons[ExtButtonIndex], control.Properties.Buttons[FdButtonIndex]);
        UpdateEditMask (control.Properties.Mask);
        e.Value = value;
        e.Handled = true;
        return;
      }

      // When the text is out of range, e.Value keeps the raw text and only ErrorText is set.
      // e.Handled is still set, so no default parsing runs.
      uint? val = ConvertObject2CanId (e.Value);
      if (IsCanIdValid (val)) {
        if (DisplayExtendedCanId)
          val = val | ExtendedCanIdFlag;
        if (IsCanFd)
          val = val | CanFdFlag;
        e.Value = val;
      }
      else
        control.ErrorText = GetErrorText ();
      e.Handled = true;
    }

    // This method handles the change of base from user clicking on button. It is important that all necessary calculation needs to be done before
    // the event is processed.
    private void RepositoryItemCanIdEditButtonClick (object sender, ButtonPressedEventArgs e) {
      IPECanIdEdit control = sender as IPECanIdEdit;
      if (control == null)
        return;
      // Ignore the extended and CAN-FD buttons in the read-only editor.
      if (control.ReadOnly && e.Button.Index > NumButtonIndex)
        return;
      
      uint? val = ConvertObject2CanId (control.EditValue);
      if (val.HasValue) {
        // Clears bit 31, the extended flag; the next line clears bit 30, the CAN-FD flag. Only the
        // bare identifier is left, so the range checks below compare it against the 11- or 29-bit
        // maximum and not against the flags.
        val = val & 0x7FFFFFFF;
        val = val & 0xBFFFFFFF;
      }

      if (!control.ReadOnly && val.HasValue) {
        control.ErrorText = String.Empty;
        // An edited value that is out of range blocks every button. This keeps the base or the
        // flags from changing under an invalid entry.
        if (control.IsEditorActive && !control.ReadOnly && control.IsModified && !IsCanIdValid (val)) {
          control.ErrorText = GetErrorText ();
          return;
        }
        // Handle extended flag switch if an application wants to handle this.
        if (e.Button.Index == ExtButtonIndex) {
          // Switching from extended to standard is refused while the identifier is above 0x7FF,
          // because the value would fall outside the standard range.
          if (DisplayExtendedCanId && val > MaxStandardCanId ) {
            control.ErrorText = ErrorTextStandardCan ();
            return;
          }
          // Subscribers may cancel the switch. When they give no error text of their own, the
          // standard-range message is shown instead.
          if (ExtendedChanging != null) {
            ExtendedChangingEventArgs extArgs = new ExtendedChangingEventArgs (DisplayExtendedCanId);
            ExtendedChanging (this, extArgs);
            if (extArgs.Cancel) {
              control.ErrorText = string.IsNullOrEmpty (extArgs.ErrorText) ? ErrorTextStandardCan () : extArgs.ErrorText;
              return;
            }
          }
        }
      }

      // Records the old value before the flags or the base change. The control can then compare
      // against the value from before this click.
      control.SetOldValue (ConvertObject2CanId (control.OldEditValue));

      switch (e.Button.Index) {
        case NumButtonIndex:
          int newBase = numericBase;
          // Cycles the bases in the order 10 → 16 → 2 → 8 → 10 and skips any base that is not
          // supported. Decimal is always reachable. If no other base is supported, clicking leaves
          // the base at 10.
          switch (numericBase) {
            case 2:
              newBase = supportsOctal ? 8 : 10;
              break;
            case 8:
              newBase = 10;
              break;
            case 10:
              if (supportsHex)
                newBase = 16;
              else if (supportsBinary)
                newBase = 2;
              else if (supportsOctal)
                newBase = 8;
              break;
            case 16:
              if (supportsBinary)
                newBase = 2;
              else if (supportsOctal)
                newBase = 8;
              else
                newBase = 10;
              break;
          }
          // Both the field and the control's copy are set here. The later ValueToString calls and
          // UpdateEditMask read numericBase, so it has to hold the new base before they run.
          int oldDisplayBase = NumericBase;
          numericBase = newBase;
          control.NumericBase =  newBase;
          // When a handler is attached, the value is written back with its flags so the handler
          // sees a value whose flags match the new display base.
          if (DisplayBaseChanged != null) {
            if (val.HasValue) {
              if (DisplayExtendedCanId)
                val = val | ExtendedCanIdFlag;
              if (IsCanFd)
                val = val | CanFdFlag;
              control.EditValue = val;
            }
            DisplayBaseChanged (this, new DisplayBaseChangedEventArgs (oldDisplayBase, newBase));
          }
          break;
        case ExtButtonIndex:
          DisplayExtendedCanId = !DisplayExtendedCanId;
          control.Properties.DisplayExtendedCanId = DisplayExtendedCanId;
          break;
        case FdButtonIndex:
          IsCanFd = !IsCanFd;
          control.Properties.IsCanFd = IsCanFd;
          break;
      }

      BeginUpdate ();
      try {
        // With no value to convert, only the buttons and the mask follow the new state. The
        // finally block still raises ExtendedChanged or CanFdChanged.
        if (control.EditValue == null || !val.HasValue) {
          UpdateButtons (control.Properties.Buttons[NumButtonIndex], control.Properties.Buttons[ExtButtonIndex], control.Properties.Buttons[FdButtonIndex]);
          UpdateEditMask (control.Properties.Mask);
          return;
        }

        if (DisplayExtendedCanId)
          val = val | ExtendedCanIdFlag;
        if (IsCanFd)
          val = val | CanFdFlag;

        if (!control.IsModified) {
          control.EditValue = ValueToString (val);
        }
        control.EditValue = ValueToString (val);

        UpdateButtons (control.Properties.Buttons[NumButtonIndex], control.Properties.Buttons[ExtButtonIndex], control.Properties.Buttons[FdButtonIndex]);
        UpdateEditMask (control.Properties.Mask);
      }
      finally {
        EndUpdate ();
        // The changed events are raised after EndUpdate and also on the early return. Handlers
        // therefore see the updated buttons and the new flag state.
        if (e.Button.Index == ExtButtonIndex && ExtendedChanged != null)
          ExtendedChanged (this, new ExtendedChangedEventArgs(DisplayExtendedCanId));
        if (e.Button.Index == FdButtonIndex && CanFdChanged != null)
          CanFdChanged (this, new CanFdChangedEventArgs (IsCanFd));
      }
    }

    /// <summary>
    /// A null value counts as valid, so an empty field is accepted. The limit depends on the
    /// current extended setting: 0x7FF for standard, 0x1FFFFFFF for extended.
    /// </summary>
    internal bool IsCanIdValid (uint? val) {
      if (!val.HasValue)
        return true;
      // Strips the extended flag (bit 31) and the CAN-FD flag (bit 30) first. Otherwise a flagged
      // value such as 0x80000123 would always exceed MaxExtendedCanId and fail.
      val = val & 0x7FFFFFFF;
      val = val & 0xBFFFFFFF;
      return val <= (DisplayExtendedCanId ? MaxExtendedCanId : MaxStandardCanId);
    }

    internal string GetErrorText () {
      // The limit in the message is the first value that is not allowed, shown in the current
      // base. For standard identifiers that is 0x800; in decimal it shows as 2048.
      return !DisplayExtendedCanId ? ErrorTextStandardCan () : string.Format (Properties.Resources.ERROR_INVALID_EXTENDED_CAN_ID, ValueToString (MaxExtendedCanId + 1));
    }

    private string ErrorTextStandardCan () {
      return string.Format (Properties.Resources.ERROR_INVALID_STANDARD_CAN_ID, ValueToString (MaxStandardCanId + 1));
    }

    internal uint? ConvertObject2CanId (object val) {
      if (val == null) 
        return null;
      
      uint returned = 0;
      string s = val as string;
      if (s != null) {
        if (string.IsNullOrEmpty (s)) 
          return null;
          
        switch (numericBase) {
          case 2:
            // fall-through
          case 8:
            try {
              // Convert.ToUInt32 throws on bad digits or overflow, and any such exception is
              // turned into null, the same as empty text.
              returned = Convert.ToUInt32(s, numericBase);
            }
            catch {
              return null;
            }
            break;
          case 10:
            // Decimal accepts surrounding whitespace. Hexadecimal takes digits only, with no "0x"
            // prefix. Both return null on overflow above uint.MaxValue.
            if (!uint.TryParse(s, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.CurrentUICulture, out returned)) 
              return null;
            break;
          case 16:
            if (!uint.TryParse(s, NumberStyles.AllowHexSpecifier, CultureInfo.CurrentUICulture, out returned)) 
              return null;
            break;
        }
      }
      else
        returned = (uint) val;
      // Adds the flags from the current button state to every parsed value, including values that
      // already had flags. The result always matches what the buttons show, not what the input
      // carried.
      if (DisplayExtendedCanId)
        returned |= ExtendedCanIdFlag;
      if (IsCanFd)
        returned |= CanFdFlag;
      return returned;
    }

    // This function updates the edit mask according to the current numeric base.
    private void SetupEditMask () {
      UpdateEditMask (Mask);
    }

    // Updates the edit mask according to the current numeric base.
    private void UpdateEditMask (MaskProperties mask) {
      string maskStr = string.Empty;
      switch (numericBase) {
        case 2:
          maskStr = DisplayExtendedCanId ? ExtendedBinEditMask : StandardBinEditMask;
          break;
        case 8:
          maskStr = DisplayExtendedCanId ? ExtendedOctEditMask : StandardOctEditMask;
          break;
        case 10:
          maskStr = DisplayExtendedCanId ? ExtendedDecEditMask : StandardDecEditMask;
          break;
        case 16:
          maskStr = DisplayExtendedCanId ? ExtendedHexEditMask : StandardHexEditMask;
          break;
      }
      mask.EditMask = maskStr;
      mask.MaskType = MaskType.RegEx;
    }

    // Setups the button.
    private void SetupButton () {
      BeginUpdate ();
      try {
        // The buttons are rebuilt on every change of supported base or the CAN-FD option. The
        // CAN-FD button always exists, so the indexes stay stable; it is only hidden.
        Buttons.Clear ();
        EditorButton currButton = new EditorButton (ButtonPredefines.Glyph, "", -1, true, true, false, HorzAlignment.Center, null) { ToolTip = "" };
        EditorButton extStdButton = new EditorButton (ButtonPredefines.Glyph, "", -1, true, true, true, HorzAlignment.Center, null) { ToolTip = "" };
        EditorButton canFdButton = new EditorButton (ButtonPredefines.Glyph, "", -1, true, true, true, HorzAlignment.Center, null) { ToolTip = "" };
        UpdateButtons (currButton, extStdButton, canFdButton);
        Buttons.AddRange (new[] { currButton });
        Buttons.AddRange (new[] { extStdButton, canFdButton });
        canFdButton.Visible = supportsCanFd;

        // The skin is resolved here only when none was set yet, because SetupButtonsTexColor
        // dereferences currentSkin.
        if (currentSkin == null)
          currentSkin = CommonSkins.GetSkin (LookAndFeel);
        SetupButtonsTexColor ();
      }
      finally {
        EndUpdate ();
      }
    }

    // The button's tex color need special handling when the current skin has been changed.
    private void SetupButtonsTexColor () {
      if (Buttons == null)
        return;

      Color textColor = currentSkin.TranslateColor (SystemColors.ControlText);
      // Skins whose name starts with "HUD-" keep their own button text color. All other skins get
      // the skin-translated control text color.
      if (!(currentSkin.Name.StartsWith ("HUD-"))) {
        foreach (EditorButton button in Buttons) {
          button.Appearance.ForeColor = textColor;
        }
      }
      else {
        foreach (EditorButton button in Buttons) {
          button.Appearance.Options.UseForeColor = false;
        }
      }
    }

    private void UpdateButtons (EditorButton hexDecButton, EditorButton extStdButton, EditorButton canFdButton) {
      string caption = string.Empty;
      string tooltip = string.Empty;

      switch (numericBase) {
        case 2:
          caption = "b";
          tooltip = supportsOctal ? Properties.Resources.BINDECHEXOCTEDIT_TOOLTIP_OCT : Properties.Resources.BINDECHEXOCTEDIT_TOOLTIP_DEC;
          break;
        case 8:
          caption = "o";
          tooltip = Properties.Resources.BINDECHEXOCTEDIT_TOOLTIP_DEC;
          break;
        case 10:
          caption = "d";
          if (supportsHex)
            tooltip = Properties.Resources.BINDECHEXOCTEDIT_TOOLTIP_HEX;
          else if (supportsBinary)
            tooltip = Properties.Resources.BINDECHEXOCTEDIT_TOOLTIP_BIN;
          else if (supportsOctal)
            tooltip = Properties.Resources.BINDECHEXOCTEDIT_TOOLTIP_OCT;
          else
            tooltip = string.Empty;
          break;
        case 16:
          caption = "h";
          if (supportsBinary)
            tooltip = Properties.Resources.BINDECHEXOCTEDIT_TOOLTIP_BIN;
          else if (supportsOctal)
            tooltip = Properties.Resources.BINDECHEXOCTEDIT_TOOLTIP_OCT;
          else
            tooltip = Properties.Resources.BINDECHEXOCTEDIT_TOOLTIP_DEC;
          break;
      }

      string extStdCaption;
      string extStdTooltip;
      if (DisplayExtendedCanId) {
        extStdCaption = "ext";
        extStdTooltip = string.Format (Properties.Resources.TOOLTIP_EXTENDED_CAN_ID, ValueToString (MaxExtendedCanId));
      }
      else {
        extStdCaption = "std";
        extStdTooltip = string.Format (Properties.Resources.TOOLTIP_STANDARD_CAN_ID, ValueToString (MaxStandardCanId));
      }

      // Each caption and tooltip is assigned only when it differs, which avoids raising change
      // notifications that aren't needed.
      if (!hexDecButton.Caption.Equals (caption))
        hexDecButton.Caption = caption;

      if (!hexDecButton.ToolTip.Equals (tooltip))
        hexDecButton.ToolTip = tooltip;

      string canFdCaption;
      string canFdTooltip;
      if (IsCanFd) {
        canFdCaption = "FD";
        canFdTooltip = Properties.Resources.TOOLTIP_CAN_FD;
      }
      else {
        canFdCaption = "CAN";
        canFdTooltip = Properties.Resources.TOOLTIP_CAN_20;
      }

      try {
        // Set while captions and tooltips change, so OnButtons_CollectionChanged skips the base
        // handler during this time. The finally block clears it even on the early return when
        // CAN-FD is not supported.
        buttonCaptionChanging = true;

        if (!extStdButton.Caption.Equals (extStdCaption))
          extStdButton.Caption = extStdCaption;

        if (!extStdButton.ToolTip.Equals (extStdTooltip))
          extStdButton.ToolTip = extStdTooltip;

        if (!supportsCanFd)
          return;

        if (!canFdButton.Caption.Equals (canFdCaption))
          canFdButton.Caption = canFdCaption;

        if (!canFdButton.ToolTip.Equals (canFdTooltip))
          canFdButton.ToolTip = canFdTooltip;
      }
      finally {
        buttonCaptionChanging = false;
      }
    }

    // Workaround for DevExpress infinite recursion bug if the button's caption is changed
    protected override void OnButtons_CollectionChanged (object sender, CollectionChangeEventArgs e)
    {
      if (buttonCaptionChanging)
        return;

      base.OnButtons_CollectionChanged(sender, e);
    }

    internal string ValueToString (object value) {
      if (value == null)
        return string.Empty;

      string stringValue = value as string;
      if (stringValue != null)
        return stringValue;

      uint useValue = Convert.ToUInt32(value);
      // Masks off the extended and CAN-FD flag bits so only the identifier is shown. For example
      // 0xC0000123 in hexadecimal mode displays as "123".
      useValue = useValue & 0x7FFFFFFF;
      useValue = useValue & 0xBFFFFFFF;
      
      switch (numericBase) {
        case 2:
          // fall-through
        case 8:
          // fall-through
        case 10:
          return Convert.ToString (useValue, numericBase);
        case 16:
          return Convert.ToString(useValue, numericBase).ToUpper();
        default:
          return string.Empty;
      }
    }
  }
  #endregion
}
