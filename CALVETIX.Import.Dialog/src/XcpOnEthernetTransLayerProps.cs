/*
 * A modal form for editing the transport-layer settings of an XCP protocol over UDP or TCP: a
 * read-only version, the destination IPv4 or IPv6 address, the port, the host name and the address
 * type. The constructor picks captions by protocol type and fills the controls, either from the
 * protocol's transport layer or from fixed defaults, while the form is kept fully transparent.
 * OnLoad shows the address-type and IPv6 rows only when SupportsIPv6 is set, which must happen
 * before the form is shown. OnShown fixes the control and form sizes, then makes the form visible.
 * After the dialog closes, callers read the values back through the properties.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using CALVETIX.Acquisition.Model;

using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Import.Handler;

using CALVETIX.Shared.Types;

using CALVETIX.Visual.Controls;

namespace CALVETIX.Import.Dialog
{
   public partial class XcpOnEthernetTransLayerProps : IPEForm
   {
      /// <summary>
      /// Holds the packed version shown in the read-only version box; only the Version setter
      /// changes it.
      /// </summary>
      ushort version;
      /// <summary>
      /// Last port text that parsed as a UInt16; DestPort returns this, not the box's current text.
      /// </summary>
      ushort destPort;

      #region XcpOnEthernetTransLayerProps (XcpProtocolTypes)

      /// <summary>
      /// Any protocol type other than XCPonUDP or XCPonTCP throws NotSupportedException before
      /// proto is looked at.
      /// </summary>
      public XcpOnEthernetTransLayerProps(ProtocolTypes protoType, IProtocol proto)
      {
         InitializeComponent();

         switch (protoType)
         {
            case ProtocolTypes.XCPonUDP:
               layoutControlItemVersion.Text = Resources.XCP_ON_UDP_VERSION_LABEL;
               layoutControlItemVersion.OptionsToolTip.ToolTip = Resources.XCP_ON_UDP_VERSION_TOOLTIP;
               ipeTextEditVersion.ToolTip = Resources.XCP_ON_UDP_VERSION_TOOLTIP;
               Text = Resources.XCP_ON_UDP_SETTINGS_DIALOG_CAPTION;
               break;

            case ProtocolTypes.XCPonTCP:
               layoutControlItemVersion.Text = Resources.XCP_ON_TCP_VERSION_LABEL;
               layoutControlItemVersion.OptionsToolTip.ToolTip = Resources.XCP_ON_TCP_VERSION_TOOLTIP;
               ipeTextEditVersion.ToolTip = Resources.XCP_ON_TCP_VERSION_TOOLTIP;
               Text = Resources.XCP_ON_TCP_SETTINGS_DIALOG_CAPTION;
               break;

            default:
               throw new NotSupportedException();
         }

         // A TCP protocol supplies its transport layer through the TCP interface, and a UDP
         // protocol through the Ethernet one; if proto is neither type, or is null, ethProto is
         // null and the defaults below are used.
         IXcpProtocolEthernet ethProto =
            proto as ImportedProtocolXcpOnTcp != null
               ?  (proto as ImportedProtocolXcpOnTcp).TransportLayer as IXcpProtocolTcp
               :  (proto as ImportedProtocolXcpOnUdp)?.TransportLayer as IXcpProtocolEthernet;

         if (ethProto != null)
         {
            this.Version               = ethProto.TransportLayerVersion;
            this.DestIpAddress         = ethProto.DestIpAddress;
            this.DestPort              = ethProto.DestPort;
            this.HostName              = ethProto.HostName;
            this.IpAddressType         = ethProto.IpAddressType;
            this.DestIPv6Address       = ethProto.DestIPv6Address;
         }
         else
         {
            // Defaults: 256 shows as "1.0", the IPv4 row is selected and the port is 11000.
            this.Version               = 256;
            this.DestIpAddress         = "192.168.0.2";
            this.DestPort              = 11000;
            this.HostName              = String.Empty;
            this.IpAddressType         = IPAddressType.IPv4;
            this.DestIPv6Address       = String.Empty;
         }

         // Keeps the form invisible until OnShown has finished resizing, so the user never sees it
         // change size.
         Opacity = 0;
      }
      #endregion // XcpOnEthernetTransLayerProps (XcpProtocolTypes)

      /// <summary>
      /// <see cref="Form.OnLoad"/>
      /// </summary>
      protected override void OnLoad(EventArgs e)
      {
         // Exceptions from the base load are discarded, so the visibility setup below still runs.
         try
         {
            base.OnLoad(e);
         }
         catch
         {
         }

         // Without IPv6 support both of these rows are hidden and the IPv4 address row keeps its
         // designer visibility.
         this.layoutControlItemIpAddressType.Visibility = SupportsIPv6 ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
         this.layoutControlItemIPv6.Visibility = SupportsIPv6 ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

         // When IPv6 is supported, the dialog opens with the address type that the constructor
         // loaded, showing the matching address row.
         if (SupportsIPv6)
         {
            ipeCheckEditUsesIPv6_SelectedIndexChanged(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// <see cref="Form.OnShown"/>
      /// </summary>
      protected override void OnShown(EventArgs e)
      {
         // Sizing is done here rather than in OnLoad; it relies on the PreferredSize and MaskBox
         // widths that the controls report here.
         base.OnShown(e);

         // no focus on the edit controls
         ipeButtonOk.Focus();

         // Set the maximum size of 'OK' and 'Abort' buttons to the
         // larger value
         Int32 width  = Math.Max(ipeButtonOk.PreferredSize.Width,  ipeButtonAbort.PreferredSize.Width);
         // Both buttons are capped at the larger of the two preferred sizes, so they end up the
         // same size.
         Int32 height = Math.Max(ipeButtonOk.PreferredSize.Height, ipeButtonAbort.PreferredSize.Height);
         ipeButtonOk.MaximumSize    = new System.Drawing.Size(width, height);
         ipeButtonAbort.MaximumSize = new System.Drawing.Size(width, height);

         // Measure text with larger string
         System.Drawing.Size size = new System.Drawing.Size(2048, 2048);

         //Version
         System.Drawing.Size strSize = System.Windows.Forms.TextRenderer.MeasureText("1.2", base.Appearance.Font, size,
                                                                                     TextFormatFlags.WordBreak);
         // The extra width of each editor is its total width minus its text area (MaskBox). Adding
         // it to the measured sample text gives the width that editor needs to show that sample.
         width  = strSize.Width + (ipeTextEditVersion.Width - ipeTextEditVersion.MaskBox.Width);
         
         //Ipv4
         strSize = System.Windows.Forms.TextRenderer.MeasureText("255.255.255.255", base.Appearance.Font, size,
                                                                                     TextFormatFlags.WordBreak);
         // Each step keeps the largest width so far. All editors then share one width, normally
         // set by the long IPv6 sample.
         width   = Math.Max(width,strSize.Width + (ipeipNumberEditIpAddress.Width - ipeipNumberEditIpAddress.MaskBox.Width)) ;
         
         //Port
         strSize = System.Windows.Forms.TextRenderer.MeasureText("65535", base.Appearance.Font, size,
                                                                                     TextFormatFlags.WordBreak);
         width  = Math.Max(width,strSize.Width + (ipeTextEditPort.Width - ipeTextEditPort.MaskBox.Width));
         
         //Host Name
         strSize = System.Windows.Forms.TextRenderer.MeasureText("MMMMMMMMMMMMMMMM", base.Appearance.Font, size,
                                                                     TextFormatFlags.WordBreak);
         width  = Math.Max(width, strSize.Width + (ipeTextEditHostName.Width - ipeTextEditHostName.MaskBox.Width));
         
         //IPv6
         strSize = System.Windows.Forms.TextRenderer.MeasureText("MMMM:MMMM:MMMM:MMMM:MMMM:MMMM:MMMM:MMMM", base.Appearance.Font, size,
               TextFormatFlags.WordBreak);
         width = Math.Max(width, strSize.Width + (ipeipNumberEditIPv6.Width - ipeipNumberEditIPv6.MaskBox.Width));
        

         // Set minimum size of edit controls
         ipeTextEditVersion.MinimumSize        = new System.Drawing.Size(width, ipeTextEditVersion.PreferredSize.Height);
         // Setting the maximum equal to the minimum locks each editor's size, so the layout cannot
         // stretch or shrink it.
         ipeTextEditVersion.MaximumSize        = ipeTextEditVersion.MinimumSize;
         ipeipNumberEditIpAddress.MinimumSize  = new System.Drawing.Size(width, ipeipNumberEditIpAddress.PreferredSize.Height);
         ipeipNumberEditIpAddress.MaximumSize  = ipeipNumberEditIpAddress.MinimumSize;
         ipeTextEditPort.MinimumSize           = new System.Drawing.Size(width, ipeTextEditPort.PreferredSize.Height);
         ipeTextEditPort.MaximumSize           = ipeTextEditPort.MinimumSize;
         ipeTextEditHostName.MinimumSize       = new System.Drawing.Size(width, ipeTextEditHostName.PreferredSize.Height);
         ipeTextEditHostName.MaximumSize       = ipeTextEditHostName.MinimumSize;
         ipeipNumberEditIPv6.MinimumSize       = new System.Drawing.Size(width, ipeipNumberEditIPv6.PreferredSize.Height);
         ipeipNumberEditIPv6.MaximumSize       = ipeipNumberEditIPv6.MinimumSize;
        
         // Set the form sizes
         width = layoutControlGroup1.MinSize.Width + (base.Width - ClientSize.Width) + base.Padding.Horizontal;
         // The window border is found as the outer size minus the client size. Adding it and the
         // padding to the layout's minimum gives the smallest form that fits, and the form is then
         // locked to that size.
         height = layoutControlGroup1.MinSize.Height + (base.Height - ClientSize.Height) + base.Padding.Vertical;
         base.MinimumSize = new System.Drawing.Size(width, height);
         base.MaximumSize = base.MinimumSize;

         // set alignment of edit control
         ipeipNumberEditIpAddress.HAlignment   = DevExpress.Utils.HorzAlignment.Center;
         ipeipNumberEditIPv6.HAlignment        = DevExpress.Utils.HorzAlignment.Center;

         // Shows the form once every size is fixed.
         Opacity = 1;
      }

      #region Version

      /// <summary>
      /// The high byte is the major number and the low byte the minor, so 258 (0x0102) is shown as
      /// "1.2" and 256 as "1.0".
      /// </summary>
      public UInt16 Version
      {
         get { return this.version; }
         set
         {
            this.version = value;
            this.ipeTextEditVersion.Text = (this.version / 256) + "." + (this.version % 256);
         }
      }

      #endregion // Version

      #region DestIpAddress

      public String DestIpAddress
      {
         // Returns the editor's text as it stands, with no parsing or checks.
         get {  return ipeipNumberEditIpAddress.Text; }
         set  {  ipeipNumberEditIpAddress.Text = value; }
      }

      #endregion // DestIpAddress

      #region DestPort

      /// <summary>
      /// The getter can lag the text box. For example, if the user types "70000", the parse fails
      /// and the last valid port is still returned.
      /// </summary>
      public UInt16 DestPort
      {
         get
         {
            return this.destPort;
         }
         set
         {
            this.destPort = value;
            this.ipeTextEditPort.Text = this.destPort.ToString();
         }
      }

      #endregion // DestPort

      #region HostName

      public String HostName
      {
         get {  return ipeTextEditHostName.Text; }
         set  {  ipeTextEditHostName.Text = value; }
      }

      #endregion // HostName

      #region SupportsIPv6

      /// <summary>
      /// Read only in OnLoad, so changing it after the form has loaded has no effect on the layout.
      /// </summary>
      public Boolean SupportsIPv6
      {
         get; set;
      }

      #region UsesIPv6

      /// <summary>
      /// Maps the combo box index to an address type: 0 is IPv4 and 1 is IPv6. Any other index,
      /// such as -1 when nothing is selected, is read as IPv4, and any other value written selects
      /// index 0.
      /// </summary>
      public IPAddressType IpAddressType
      {
         set
         {
            switch (value)
            {
               case IPAddressType.IPv4:
                  this.ipeComboBoxEditUsesIPv6.SelectedIndex = 0;
                  break;
               case IPAddressType.IPv6:
                  this.ipeComboBoxEditUsesIPv6.SelectedIndex = 1;
                  break;

               default:
                  ipeComboBoxEditUsesIPv6.SelectedIndex = 0;
                  break;
            }
         }
         get
         {
            switch (this.ipeComboBoxEditUsesIPv6.SelectedIndex)
            {
               case 0:
                  return IPAddressType.IPv4;
               case 1:
                  return IPAddressType.IPv6;
               default:
                  return IPAddressType.IPv4;
            }
         }

      }
      #endregion // UsesIPv6

      #region IPv6Address

      public String DestIPv6Address
      {
         get { return ipeipNumberEditIPv6.Text; }
         set { ipeipNumberEditIPv6.Text = value; }
      }

      #endregion // IPv6Address

      #endregion // SupportsIPv6

      /// <summary>
      /// Keeps focus in the port box until its text is a whole number from 1 to 65535. Both "0" and
      /// "65536" fail here and show the invalid-port error text.
      /// </summary>
      void ipeTextEditPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
      {
         UInt16 port;
         if (UInt16.TryParse(this.ipeTextEditPort.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out port) == false)
         {
            this.ipeTextEditPort.ErrorText = Resources.ERROR_INVALID_TCP_PORT_NUMBER;
            e.Cancel = true;
            return;
         }
         if (port < 1)
         {
            this.ipeTextEditPort.ErrorText = Resources.ERROR_INVALID_TCP_PORT_NUMBER;
            e.Cancel = true;
            return;
         }
      }

      /// <summary>
      /// Runs on every edit. It clears the error and stores the port whenever the text parses;
      /// otherwise it sets the error and leaves destPort unchanged.
      /// </summary>
      void ipeTextEditPort_EditValueChanged(object sender, EventArgs e)
      {
         UInt16 port;
         if (UInt16.TryParse(this.ipeTextEditPort.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out port) == false)
         {
            this.ipeTextEditPort.ErrorText = Resources.ERROR_INVALID_TCP_PORT_NUMBER;
            return;
         }
         this.ipeTextEditPort.ErrorText = string.Empty;
         this.destPort = port;
      }

      /// <summary>
      /// Index 1 shows the IPv6 row and hides the IPv4 row (layoutControlItem2). Any other index,
      /// including -1, shows the IPv4 row instead, so exactly one address row is visible.
      /// </summary>
      private void ipeCheckEditUsesIPv6_SelectedIndexChanged(object sender, EventArgs e)
      {
         layoutControlItemIPv6.Visibility = ipeComboBoxEditUsesIPv6.SelectedIndex == 1 ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
         layoutControlItem2.Visibility = ipeComboBoxEditUsesIPv6.SelectedIndex != 1 ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      }
   }
}
