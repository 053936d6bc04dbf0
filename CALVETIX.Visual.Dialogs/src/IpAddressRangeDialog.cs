/*
 * Runs a modal dialog where the user picks a network interface, an address assignment method, a
 * system IPv4 range, a DHCP server range (DHCP mode only) and an optional custom subnet mask.
 * Callers set properties such as the system name, range sizes, addresses, mask, method and
 * interface list before showing it. OnLoad fills and preselects the interface combo, applies the
 * stored method and mask, and fixes all column widths. OnShown sizes the form to its layout and
 * makes it visible. After that, the event handlers and property setters keep the system address,
 * server address, mask checkbox and mask combo consistent and put validation messages on the
 * edits. Addresses are held as uint with the first octet in the high byte.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;
using System.Net.NetworkInformation;
using CancelEventHandler = System.ComponentModel.CancelEventHandler;
using System.Linq;
using System.ComponentModel;

#endregion

namespace CALVETIX.Visual.Dialogs
{
    public partial class IpAddressRangeDialog : IPEForm
    {
        #region Constants

        #region Private Constants

        private const long ApipaInitialStartNum = 169L * 256 * 256 * 256 + 254 * 256 * 256 + 1 * 256 + 1;

        #endregion

        #endregion

        #region Members

        /// <summary>
        /// Holds the first nonzero value assigned through NetworkMask, and is never overwritten
        /// after that. OnLoad copies it back into networkMask, because events fired during loading
        /// can replace networkMask.
        /// </summary>
        private uint initialNetworkMask;
        private string systemName = "X-System";
        private int systemIpRangeSize = 40;
        private int dhcpServerIpRangeSize = 5;
        /// <summary>
        /// Holds the custom mask. It takes effect only while the use-mask checkbox is checked;
        /// until something sets it, it is 255.0.0.0.
        /// </summary>
        private uint networkMask = 0xFF000000;
        private const long initialIp4AddessSystem = 192L * 256 * 256 * 256 + 168 * 256 * 256 + 232 * 256 + 1;
        private const long initialIp4AddessServer = 192L * 256 * 256 * 256 + 168 * 256 * 256 + 232 * 256 + 250;

        /// <summary>
        /// Only the Ip4AddessSystem setter writes this field, and it reads it only to compare old
        /// and new classful masks. It starts at 0, so the first comparison is against 255.0.0.0.
        /// </summary>
        private uint ip4AddessSystem;
        /// <summary>
        /// Before OnLoad the assignment combo has no selection. This value is applied to it there
        /// as an index, so the enum order must match the combo item order.
        /// </summary>
        private IpAddressAssignmentMethod initialAssignmentMethod = IpAddressAssignmentMethod.DHCP;

        /// <summary>
        /// Runs parallel to the items of comboBoxEditNetworkInterface: entry i describes combo item
        /// i. Every index-based lookup in this class relies on adding to both lists together.
        /// </summary>
        private readonly List<NetworkInterfaceDescription> supportedInterfaces = new List<NetworkInterfaceDescription>();

        #endregion

        #region Constructors

        /// <summary>
        /// Starts the form fully transparent. OnShown makes it visible only after it has been
        /// resized, so the user does not see the layout jump.
        /// </summary>
        public IpAddressRangeDialog()
        {
            this.InitializeComponent();

            this.ipeipNumberEditIpAddressSystem.HAlignment = HorzAlignment.Far;

            this.ipeipNumberEditIpAddressServer.HAlignment = HorzAlignment.Far;

            this.ipeipNumberEditIpAddressSystem.IP4Number = initialIp4AddessSystem;

            this.ipeipNumberEditIpAddressServer.IP4Number = initialIp4AddessServer;

            this.ipeipNumberEditIpAddressSystem.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.ipeipNumberEditIpAddressServer.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;

            this.Opacity = 0.0;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The order here matters. The assignment method is selected first, so the interface
        /// selection that follows can see the method in its SelectedIndexChanged handler. The mask
        /// is restored and applied last, after widths and captions are set.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Callers may inject their own adapter list. Otherwise every adapter on the machine is
            // queried.
            if (this.NetworkInterfaces == null)
                this.NetworkInterfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

            // By default only the Ethernet-family interface types are offered. Any other type is
            // left out of both the combo and supportedInterfaces.
            if (this.SupportedNetworkInterfaceTypes == null)
                this.SupportedNetworkInterfaceTypes = new List<NetworkInterfaceType>()
                {
                    System.Net.NetworkInformation.NetworkInterfaceType.Ethernet,
                    System.Net.NetworkInformation.NetworkInterfaceType.Ethernet3Megabit,
                    System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetFx,
                    System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetT,
                    System.Net.NetworkInformation.NetworkInterfaceType.GigabitEthernet,
                };

            // Setting the index fires comboBoxEditIpAddressAssignmentMethod_SelectedIndexChanged.
            // That handler enables or disables the server fields and can replace the system
            // address when the method is APIPA.
            this.comboBoxEditIpAddressAssignmentMethod.SelectedIndex = (int)this.initialAssignmentMethod;

            // setup width (NetworkInterfaces combo will grow with longest item name)
            var minComboBoxWidth = this.comboBoxEditNetworkInterface.CalculateMinimumComboBoxWidth(16);

            // setup available interfaces - filtered by the supported ones
            if ((this.NetworkInterfaces != null) && (this.NetworkInterfaces.Length > 0))
            {
                // Each supported adapter is added to supportedInterfaces and to the combo in the
                // same step, so the two stay index-aligned.
                foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in this.NetworkInterfaces)
                {
                    if (this.SupportedNetworkInterfaceTypes.Contains(networkInterface.NetworkInterfaceType))
                    {
                        NetworkInterfaceDescription description = new NetworkInterfaceDescription(networkInterface);

                        this.supportedInterfaces.Add(description);
                        this.comboBoxEditNetworkInterface.Items.Add(description.Name);
                    }
                }

                int selectedNetworkInterface = -1;
                for (int index = 0; index < this.supportedInterfaces.Count; index++)
                {
                    NetworkInterfaceDescription description = this.supportedInterfaces[index];
                    uint myMask = description.NetworkMaskValue;
                    if ((description.Ip4AddressValue & myMask) == (Ip4AddessSystem & myMask))
                    {
                        selectedNetworkInterface = index;
                        break;
                    }
                }

                // Setting a non-negative index fires
                // comboBoxEditNetworkInterface_SelectedIndexChanged, which fills the MAC and
                // own-IP labels and, in Static mode, pulls the address and mask from the adapter.
                this.comboBoxEditNetworkInterface.SelectedIndex = selectedNetworkInterface;

                // When no adapter matches, the labels are cleared here. This happens only when the
                // adapter list is non-empty.
                if (selectedNetworkInterface < 0)
                {
                    this.ipeLabelMacAddress.Text = String.Empty;
                    this.ipeLabelOwnIpAddress.Text = String.Empty;
                }
            }

            // system ip address range
            this.ipeLabelIpAddressSystem.Text =
                NetworkInterfaceDescription.Ip4NumberToString((uint)(this.ipeipNumberEditIpAddressSystem.IP4Number + this.SystemIpRangeSize - 1));

            // server ip address range
            this.ipeLabelIpAddressServer.Text =
                NetworkInterfaceDescription.Ip4NumberToString((uint)(this.Ip4AddessServer + this.DhcpServerIpRangeSize - 1));

            // network Mask
            this.ipeComboBoxEditSystemMask.Text =
                NetworkInterfaceDescription.Ip4NumberToString(this.NetworkMask);

            // Avoids button resizing at load-time
            this.ipeButtonOK.MinimumSize = this.ipeButtonOK.Size;
            this.ipeButtonOK.MaximumSize = this.ipeButtonOK.Size;
            this.ipeButtonCancel.MinimumSize = this.ipeButtonCancel.Size;
            this.ipeButtonCancel.MaximumSize = this.ipeButtonCancel.Size;


            // Sets a large bound so that MeasureText returns the width of the sample text on a
            // single line, unconstrained by the bound.
            Size proposedSize = new Size(2048, 2048);

            int textPadding = 6;

            // setup minimum width (NetworkInterface combo width may shrink to not too small values)
            int minInterfaceComboWidth = this.comboBoxEditNetworkInterface.CalculateMinimumComboBoxWidth(textPadding);
            // Takes the smaller of the two computed widths, so the interface combo's share of the
            // column is capped by the smaller of the two results.
            minInterfaceComboWidth = Math.Min(minComboBoxWidth, minInterfaceComboWidth);

            // Measures a full-length MAC string in the label font, so the MAC label column is
            // never narrower than a complete address.
            int minMacLabelWidth =
                TextRenderer.MeasureText("AA-AA-AA-AA-AA-AA", this.ipeLabelMacAddress.Appearance.Font, proposedSize, TextFormatFlags.Default).Width;

            int minIpAddressRangeLabelWidth =
                TextRenderer.MeasureText("288.288.288.288", this.ipeLabelMacAddress.Appearance.Font, proposedSize, TextFormatFlags.Default).Width;


            textPadding = 6;

            // setup minimum width (assignment method combo width may shrink to not too small values)
            int assignmentMethodComboWidth = this.comboBoxEditIpAddressAssignmentMethod.CalculateMinimumComboBoxWidth(textPadding);

            // setup minimum width (system ip edit width may shrink to not too small values)
            int systemIpEditWidth = this.ipeipNumberEditIpAddressSystem.CalculateMinimumWidth();

            // setup minimum width (system mask combo box width may shrink to not too small values)
            int systemMaskComboBoxWidth = this.ipeComboBoxEditSystemMask.CalculateMinimumComboBoxWidth("255.255.255.255".Length);


            // take biggest width for calculation
            int minColumnWidth = Math.Max(minInterfaceComboWidth, minMacLabelWidth);
            // The widest of all the candidate widths becomes the common width of the left column.
            minColumnWidth = Math.Max(minColumnWidth, minIpAddressRangeLabelWidth);
            minColumnWidth = Math.Max(minColumnWidth, assignmentMethodComboWidth);
            minColumnWidth = Math.Max(minColumnWidth, systemIpEditWidth);
            minColumnWidth = Math.Max(minColumnWidth, systemMaskComboBoxWidth);

            // update minimum width
            this.comboBoxEditNetworkInterface.MinimumSize = new Size(minColumnWidth, this.comboBoxEditNetworkInterface.MinimumSize.Height);
            // Gives every left-column control the same minimum width, so the column lines up
            // regardless of which control asked for the most space.
            this.ipeLabelMacAddress.MinimumSize = new Size(minColumnWidth, this.ipeLabelMacAddress.MinimumSize.Height);
            this.ipeLabelOwnIpAddress.MinimumSize = new Size(minColumnWidth, this.ipeLabelOwnIpAddress.MinimumSize.Height);
            this.comboBoxEditIpAddressAssignmentMethod.MinimumSize = new Size(minColumnWidth, this.comboBoxEditIpAddressAssignmentMethod.MinimumSize.Height);
            this.ipeipNumberEditIpAddressSystem.MinimumSize = new Size(minColumnWidth, this.ipeipNumberEditIpAddressSystem.MinimumSize.Height);
            this.ipeipNumberEditIpAddressServer.MinimumSize = new Size(minColumnWidth, this.ipeipNumberEditIpAddressServer.MinimumSize.Height);
            this.ipeComboBoxEditSystemMask.MinimumSize = new Size(minColumnWidth, this.ipeComboBoxEditSystemMask.MinimumSize.Height);

            // fix minimum width (do not let size shrink)
            this.comboBoxEditNetworkInterface.MaximumSize = new Size(minColumnWidth, 0);
            // Setting the maximum width equal to the minimum fixes the width. A height of 0 in
            // MaximumSize means the height is not limited.
            this.ipeLabelMacAddress.MaximumSize = new Size(minColumnWidth, 0);
            this.ipeLabelOwnIpAddress.MaximumSize = new Size(minColumnWidth, 0);
            this.comboBoxEditIpAddressAssignmentMethod.MaximumSize = new Size(minColumnWidth, 0);
            this.ipeipNumberEditIpAddressSystem.MaximumSize = new Size(minColumnWidth, 0);
            this.ipeipNumberEditIpAddressServer.MaximumSize = new Size(minColumnWidth, 0);
            this.ipeComboBoxEditSystemMask.MaximumSize = new Size(minColumnWidth, 0);

            // Update appearance
            this.ipeLabelIpAddressSystem.MinimumSize = new Size(minIpAddressRangeLabelWidth, this.ipeipNumberEditIpAddressSystem.Size.Height);
            // The two range-end labels take the measured address width and the height of the
            // system edit, so each lines up with its edit row.
            this.ipeLabelIpAddressServer.MinimumSize = new Size(minIpAddressRangeLabelWidth, this.ipeipNumberEditIpAddressSystem.Size.Height);
            this.ipeLabelIpAddressSystem.MaximumSize = new Size(minIpAddressRangeLabelWidth, 0);
            this.ipeLabelIpAddressServer.MaximumSize = new Size(minIpAddressRangeLabelWidth, 0);

            // Inserts SystemName into the resource format strings. SystemName must therefore be
            // set before the dialog loads for the captions and tooltips to show it.
            this.layoutControlItemIpAddressSystem.Text = String.Format(Resources.CAPTION_ADDRESS_SYSTEM_ADDRESS_RANGE, this.SystemName);
            this.layoutControlItemIpAssignmentMethod.OptionsToolTip.ToolTip = String.Format(Resources.TOOLTIP_IP_ADDRESS_ASSIGNMENT_METHOD, this.SystemName);
            this.comboBoxEditIpAddressAssignmentMethod.ToolTip = String.Format(Resources.TOOLTIP_IP_ADDRESS_ASSIGNMENT_METHOD, this.SystemName);
            this.layoutControlItemIpAddressSystem.OptionsToolTip.ToolTip = String.Format(Resources.TOOLTIP_IP_ADDRESS_SYSTEM_ADDRESS_RANGE, this.SystemName);
            this.ipeipNumberEditIpAddressSystem.ToolTip = String.Format(Resources.TOOLTIP_IP_ADDRESS_SYSTEM_ADDRESS, this.SystemName);
            this.layoutControlItemIpAddressServer.OptionsToolTip.ToolTip = String.Format(Resources.TOOLTIP_IP_ADDRESS_SERVER_ADDRESS_RANGE, this.SystemName);
            this.ipeipNumberEditIpAddressServer.ToolTip = String.Format(Resources.TOOLTIP_IP_ADDRESS_SERVER_ADDRESS, this.SystemName);
            this.layoutControlItemUseNetworkMask.OptionsToolTip.ToolTip = String.Format(Resources.TOOLTIP_IP_ADDRESS_NETWORK_MASK, this.SystemName);

            try
            {
                // update item width - since appearance may be scaled
                this.layoutControlItemUseNetworkMask.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
                // Computes the checkbox caption width as the server caption width minus the
                // checkbox width, less 5 more in touch UI mode. This keeps the mask row aligned
                // with the captions above it at any scaling.
                int textWidth = this.layoutControlItemIpAddressServer.TextSize.Width - this.checkEditUseNetworkMask.Size.Width -
                    (DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? 5 : 0);

                this.layoutControlItemUseNetworkMask.TextSize = new Size(textWidth, this.layoutControlItemUseNetworkMask.TextSize.Height);

                this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
                // Pins the spacer beside the mask row to that row's height, so the right column
                // does not stretch the row.
                this.emptySpaceItem3.MinSize = new Size(this.emptySpaceItem3.MinSize.Width, this.layoutControlItemUseNetworkMask.Size.Height);
                this.emptySpaceItem3.MaxSize = new Size(0, this.layoutControlItemUseNetworkMask.Size.Height);


                // precheck for first time checkbox setup
                if (this.initialNetworkMask != 0)
                    this.networkMask = this.initialNetworkMask;

                if (this.comboBoxEditNetworkInterface.SelectedIndex >= 0 && this.SelectedIpAssignmentMethod == IpAddressAssignmentMethod.Static)
                    SetStaticIPAddressAndMaskFromEthernetInterface(this.supportedInterfaces[this.comboBoxEditNetworkInterface.SelectedIndex]);
                else if (this.SelectedIpAssignmentMethod == IpAddressAssignmentMethod.APIPA)
                {
                    this.checkEditUseNetworkMask.Checked = false;
                    this.checkEditUseNetworkMask.Enabled = false;

                    // In APIPA mode NetworkMask returns 255.255.0.0. This call stores that mask
                    // and rebuilds the combo items for the system address.
                    SetupNetworkMask(this.NetworkMask, Ip4AddessSystem);
                    this.ipeComboBoxEditSystemMask.Text = NetworkInterfaceDescription.Ip4NumberToString(this.NetworkMask);
                }
                else if (this.networkMask > DefaultNetworkMask(this.Ip4AddessSystem) ||
                    (this.AllowAllStandardMasks && this.networkMask != DefaultNetworkMask(this.Ip4AddessSystem)))
                {
                    //set by NetworkMask-Property

                    var mask = this.networkMask;
                    // Checking the box fires CheckedChanged, which resets networkMask to the
                    // classful default when they differ. The mask captured just above is reapplied
                    // by SetupNetworkMask right after.
                    this.checkEditUseNetworkMask.Checked = true;
                    SetupNetworkMask(mask, this.Ip4AddessSystem);
                    this.ipeComboBoxEditSystemMask.Text = NetworkInterfaceDescription.Ip4NumberToString(this.NetworkMask);


                }
            }
            finally
            {
            }

        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            try
            {
                // Fits the client area to the layout's preferred size plus the form padding. That
                // size then becomes the minimum, so the user can only enlarge the form.
                this.ClientSize = new Size(this.ipeLayout1.PreferredSize.Width + this.Padding.Size.Width, this.ipeLayout1.PreferredSize.Height + this.Padding.Size.Height);

                this.MinimumSize = this.Size;
            }
            finally
            {
                // Runs in the finally block, so the form becomes visible even if the sizing above
                // throws.
                this.Opacity = 1.0;
            }

            // perform validation after all resizing is done
            string validationResult;
            // The system address is checked first. The server range is checked only in DHCP mode
            // and only when the system address passed.
            validationResult = this.IsSystemAddressValid(Ip4AddessSystem);
            if (!String.IsNullOrEmpty(validationResult))
            {
                this.ipeipNumberEditIpAddressServer.ErrorText = validationResult;
                this.ipeipNumberEditIpAddressServer.Focus();
            }
            else if(this.SelectedIpAssignmentMethod == IpAddressAssignmentMethod.DHCP)
            {
                validationResult = this.IsServerAddressValid(Ip4AddessSystem, Ip4AddessServer);
                if (!String.IsNullOrEmpty(validationResult))
                {
                    this.ipeipNumberEditIpAddressServer.ErrorText = validationResult;
                    this.ipeipNumberEditIpAddressServer.Focus();
                }
            }
        }
        #endregion

        #region Properties

        public string SystemName
        {
            get
            {
                return this.systemName;
            }

            set
            {
                // Rejects null, empty and whitespace-only names with
                // ParameterValueInvalidException.
                if (String.IsNullOrEmpty(value) || String.IsNullOrEmpty(value.Trim()))
                    throw new ParameterValueInvalidException();

                this.systemName = value;
            }
        }

        public System.Net.NetworkInformation.NetworkInterface[] NetworkInterfaces
        {
            // Outside code can only assign the adapter list. When it is left null, OnLoad fills
            // it.
            private get;
            set;
        }

        /// <summary>
        /// When left null, OnLoad assigns the Ethernet-family default list. Setting it after load
        /// has no effect on the combo.
        /// </summary>
        public IList<NetworkInterfaceType> SupportedNetworkInterfaceTypes
        {
            get;
            set;
        }

        public int SystemIpRangeSize
        {
            get
            {
                return this.systemIpRangeSize;
            }

            set
            {
                // A range must contain at least one address, because the end address is computed
                // as start + size - 1.
                if (value < 1)
                    throw new ParameterValueInvalidException();

                this.systemIpRangeSize = value;
            }
        }

        public int DhcpServerIpRangeSize
        {
            get
            {
                return this.dhcpServerIpRangeSize;
            }

            set
            {
                if (value < 1)
                    throw new ParameterValueInvalidException();

                this.dhcpServerIpRangeSize = value;
            }
        }

        /// <summary>
        /// Returns null when no adapter list was set, no adapter is supported, or nothing is
        /// selected. Otherwise the combo index is used directly on supportedInterfaces.
        /// </summary>
        public NetworkInterfaceDescription SelectedNetworkInterfaceDescription
        {
            get
            {
                if (this.NetworkInterfaces == null || this.supportedInterfaces.Count < 1 || this.comboBoxEditNetworkInterface.SelectedIndex < 0)
                    return null;

                return this.supportedInterfaces[this.comboBoxEditNetworkInterface.SelectedIndex];
            }
        }

        public IpAddressAssignmentMethod SelectedIpAssignmentMethod
        {
            get
            {
                // The combo index maps directly to the enum. This relies on the item order DHCP,
                // APIPA, Static.
                return (IpAddressAssignmentMethod)this.comboBoxEditIpAddressAssignmentMethod.SelectedIndex;
            }
            // Only records the wanted method. The combo is set from it in OnLoad, so setting this
            // after load does not change the selection.
            set
            {
                this.initialAssignmentMethod = value;
            }
        }

        public uint NetworkMask
        {
            get
            {
                // APIPA always reports the APIPA default of 255.255.0.0. Otherwise a custom mask
                // applies only while the checkbox is checked; if not, the classful default of the
                // system address is used.
                if (this.SelectedIpAssignmentMethod == IpAddressAssignmentMethod.APIPA)
                    return DefaultNetworkMask((uint)ApipaInitialStartNum);
                else
                    return this.checkEditUseNetworkMask.Checked ? this.networkMask : DefaultNetworkMask(this.Ip4AddessSystem);
            }
            set
            {
                // Only the first nonzero assignment is remembered. Later assignments pass through
                // but leave initialNetworkMask unchanged.
                if (this.initialNetworkMask == 0)
                {
                    this.initialNetworkMask = value;
                }

                // Before OnLoad the assignment combo has no selection, so the mask is stored
                // directly. After that, it only sticks while the custom-mask checkbox is checked
                // and the method is not APIPA.
                if ((int)this.SelectedIpAssignmentMethod < 0 ||
                    (this.checkEditUseNetworkMask.Checked && this.SelectedIpAssignmentMethod != IpAddressAssignmentMethod.APIPA))
                    this.SetupNetworkMask(value, Ip4AddessSystem);

                //update combobox
                this.ipeComboBoxEditSystemMask.Text = NetworkInterfaceDescription.Ip4NumberToString(NetworkMask);
            }
        }

        public uint Ip4AddessSystem
        {
            get
            {
                // The edit stores a long. A negative value, which is outside the IPv4 range, is
                // read as UInt32.MaxValue.
                return this.ipeipNumberEditIpAddressSystem.IP4Number < 0 ? UInt32.MaxValue : (uint)this.ipeipNumberEditIpAddressSystem.IP4Number;
            }

            set
            {
                // Compares the classful masks of the previous and new addresses. When the class
                // changes after load, the mask is reset to the new class's default through the
                // NetworkMask setter. That reset sticks only if the custom-mask checkbox is
                // checked.
                uint oldm = DefaultNetworkMask(this.ip4AddessSystem);
                uint newm = DefaultNetworkMask(value);

                if ((int)this.SelectedIpAssignmentMethod >= 0 && oldm != newm)
                {
                    this.NetworkMask = newm;
                }

                this.ip4AddessSystem = value;
                this.ipeipNumberEditIpAddressSystem.IP4Number = value;

                if (value <= UInt32.MaxValue - this.SystemIpRangeSize)
                    this.ipeLabelIpAddressSystem.Text = NetworkInterfaceDescription.Ip4NumberToString(value + (uint)this.SystemIpRangeSize - 1);

                var newIp = this.Ip4AddessSystem;
                var oldIp = this.Ip4AddessServer;
                // When the system address has moved to another subnet, the server address moves
                // with it and keeps its host part.
                if ((newIp & this.NetworkMask) != (oldIp & this.NetworkMask))
                {
                    uint serverIp = (newIp & this.NetworkMask) | (oldIp & ~this.NetworkMask);
                    if ((serverIp & ~this.NetworkMask) == 0)
                        serverIp = 1;
                    else if (((serverIp & ~this.NetworkMask) > (~this.NetworkMask - this.DhcpServerIpRangeSize)))
                        serverIp = (serverIp & 0xFFFFFF00) + 255 - (uint)this.DhcpServerIpRangeSize;
                    // Going through the server property also refreshes the server range-end label.
                    this.Ip4AddessServer = serverIp;
                }
                // Only DHCP uses the server range, so only DHCP revalidates it here. The other
                // modes clear any leftover error.
                if (SelectedIpAssignmentMethod == IpAddressAssignmentMethod.DHCP)
                {
                    string validationResult = IsServerAddressValid(newIp, Ip4AddessServer);
                    this.ipeipNumberEditIpAddressServer.ErrorText = validationResult;
                }
                else
                {
                    //independent settings
                    this.ipeipNumberEditIpAddressServer.ErrorText = String.Empty;
                }
            }
        }

        public uint Ip4AddessServer
        {
            get
            {
                return this.ipeipNumberEditIpAddressServer.IP4Number < 0 ? UInt32.MaxValue : (uint)this.ipeipNumberEditIpAddressServer.IP4Number;
            }

            set
            {
                this.ipeipNumberEditIpAddressServer.IP4Number = value;
                this.ipeLabelIpAddressServer.Text = NetworkInterfaceDescription.Ip4NumberToString(value + (uint)this.DhcpServerIpRangeSize - 1);
            }
        }

        /// <summary>
        /// When set, the mask combo offers all three standard masks for any address, and OnLoad
        /// also checks the box for a stored mask wider than the classful default.
        /// </summary>
        public bool AllowAllStandardMasks
        {
            get;
            set;
        }
        #endregion
        #region Event Handling

        /// <summary>
        /// Fires whenever the selection changes, including the programmatic selection in OnLoad. A
        /// negative index clears the adapter labels and turns off the custom mask.
        /// </summary>
        private void comboBoxEditNetworkInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = this.comboBoxEditNetworkInterface.SelectedIndex;

            if (selectedIndex < 0)
            {
                this.ipeLabelMacAddress.Text = String.Empty;
                this.ipeLabelOwnIpAddress.Text = String.Empty;
                this.checkEditUseNetworkMask.Checked = false;
            }
            else
            {
                // The combo index is valid for supportedInterfaces because both lists were filled
                // in the same loop.
                NetworkInterfaceDescription description = this.supportedInterfaces[selectedIndex];

                this.ipeLabelMacAddress.Text = description.MacAddressString;
                this.ipeLabelOwnIpAddress.Text = description.Ip4AddressString;

                // In Static mode the system address and mask follow the chosen adapter. In the
                // other modes the custom mask is turned off instead.
                if (this.SelectedIpAssignmentMethod == IpAddressAssignmentMethod.Static)
                    SetStaticIPAddressAndMaskFromEthernetInterface(description);
                else
                    this.checkEditUseNetworkMask.Checked = false;
            }
        }

        private void SetStaticIPAddressAndMaskFromEthernetInterface(NetworkInterfaceDescription desc)
        {
            // if ip is out of range set it to new subnet
            if (Ip4AddessSystem < 1 || Ip4AddessSystem < (desc.Ip4AddressValue & desc.NetworkMaskValue) || Ip4AddessSystem > ((desc.Ip4AddressValue | ~desc.NetworkMaskValue)))
                Ip4AddessSystem = (desc.Ip4AddressValue & desc.NetworkMaskValue) + (Ip4AddessSystem & ~desc.NetworkMaskValue);

            this.checkEditUseNetworkMask.Checked = desc.NetworkMaskValue != this.DefaultNetworkMask(Ip4AddessSystem);

            // Checking the box above reset the mask to the classful default. This assignment then
            // applies the adapter's mask, which sticks because the box is now checked.
            if (this.checkEditUseNetworkMask.Checked)
                this.NetworkMask = desc.NetworkMaskValue;
        }

        private void comboBoxEditIpAddressAssignmentMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            string validationResult;
            // The combo index selects the method: 0 is DHCP, 1 is APIPA and 2 is Static. Any other
            // index is handled like Static.
            switch (this.comboBoxEditIpAddressAssignmentMethod.SelectedIndex)
            {
                case 0: // DHCP
                    this.layoutControlItemIpAddressServer.Enabled = true;
                    this.layoutControlItemIpRangeEndServer.Enabled = true;

                    // DHCP always starts without a custom mask, and the server range is
                    // revalidated against the classful mask.
                    this.checkEditUseNetworkMask.Enabled = true;

                    this.checkEditUseNetworkMask.Checked = false;

                    validationResult = IsServerAddressValid(Ip4AddessSystem, Ip4AddessServer);

                    this.ipeipNumberEditIpAddressServer.ErrorText = validationResult;
                    break;

                case 1: // Automatic IP Address (AutoIP)
                    this.layoutControlItemIpAddressServer.Enabled = false;
                    this.layoutControlItemIpRangeEndServer.Enabled = false;

                    // APIPA disables the server fields and the mask checkbox, because the mask is
                    // fixed at 255.255.0.0.
                    this.checkEditUseNetworkMask.Enabled = false;

                    this.checkEditUseNetworkMask.Checked = false;
                    this.ipeipNumberEditIpAddressServer.ErrorText = String.Empty;
                    // APIPA requires an APIPA system address, so any other address is replaced
                    // with the APIPA start.
                    if (!IPEIPNumberEdit.IsApipaAddress(Ip4AddessSystem))
                        Ip4AddessSystem = (uint)IpAddressRangeDialog.ApipaInitialStartNum;

                    break;

                case 2: // Static IP Address

                // Static shares this branch with any unexpected index. The server range is unused,
                // and the mask comes from the selected adapter when there is one.
                default:
                    this.layoutControlItemIpAddressServer.Enabled = false;
                    this.layoutControlItemIpRangeEndServer.Enabled = false;

                    this.checkEditUseNetworkMask.Enabled = true;
                    this.ipeipNumberEditIpAddressServer.ErrorText = String.Empty;

                    NetworkInterfaceDescription description = this.SelectedNetworkInterfaceDescription;

                    if (description == null)
                    {
                        this.checkEditUseNetworkMask.Checked = false;
                    }
                    else
                        this.SetStaticIPAddressAndMaskFromEthernetInterface(description);
                    break;
            }
        }

        /// <summary>
        /// Runs on focus loss and from ValidateChildren. Setting e.Cancel keeps focus on the edit
        /// and makes the OK button fail.
        /// </summary>
        private void ipeipNumberEditIpAddressSystem_Validating(object sender, CancelEventArgs e)
        {
            // IP4Number is a long, so values below 0 or above UInt32.MaxValue are rejected before
            // the cast.
            if (this.ipeipNumberEditIpAddressSystem.IP4Number < 0 || this.ipeipNumberEditIpAddressSystem.IP4Number > UInt32.MaxValue)
            {
                this.ipeipNumberEditIpAddressSystem.ErrorText = Resources.ERROR_IP_ADDRESS_INVALID;
                e.Cancel = true;
        }
            else
            {
                // The range-end label is updated before validation, so it shows the end of the
                // entered range even when the entry is rejected.
                uint systemAddress = (uint)this.ipeipNumberEditIpAddressSystem.IP4Number;

                this.ipeLabelIpAddressSystem.Text =
                    NetworkInterfaceDescription.Ip4NumberToString((uint)(systemAddress + this.SystemIpRangeSize - 1));

                // Validate new value (even dependent IP (server) may change)
                string validationResult = this.IsSystemAddressValid(systemAddress);

                // Only a valid address is committed through Ip4AddessSystem. That setter can also
                // move and revalidate the server address.
                if (!String.IsNullOrEmpty(validationResult))
                {
                    this.ipeipNumberEditIpAddressSystem.ErrorText = validationResult;
                    e.Cancel = true;
                }
                else
                    this.Ip4AddessSystem = systemAddress;
            }
        }

        private void ipeipNumberEditIpAddressServer_Validating(object sender, CancelEventArgs e)
        {
            // In APIPA and Static modes the server edit's layout item is disabled, so its value
            // is not validated.
            if (!this.ipeipNumberEditIpAddressServer.Enabled)
                return;

            if (this.ipeipNumberEditIpAddressServer.IP4Number < 0 || this.ipeipNumberEditIpAddressServer.IP4Number > UInt32.MaxValue)
            {
                this.ipeipNumberEditIpAddressServer.ErrorText = Resources.ERROR_IP_ADDRESS_INVALID;
                e.Cancel = true;
            }
            else
            {
                // Unlike the system edit, an accepted server value is not written back through
                // Ip4AddessServer. The edit already holds it, and the label is updated here.
                uint serverAddress = (uint)this.ipeipNumberEditIpAddressServer.IP4Number;

                this.ipeLabelIpAddressServer.Text =
                    NetworkInterfaceDescription.Ip4NumberToString((uint)(serverAddress + this.DhcpServerIpRangeSize - 1));

                // Validate new value (even dependent IP (system) may change)
                uint systemAddress = this.Ip4AddessSystem;
                // Validates against the committed system address, not against any uncommitted text
                // in the system edit.
                string validationResult = this.IsServerAddressValid(systemAddress, serverAddress);

                if (!String.IsNullOrEmpty(validationResult))
                {
                    this.ipeipNumberEditIpAddressServer.ErrorText = validationResult;
                    e.Cancel = true;
                }
            }
        }



        /// <summary>
        /// Fires both for user clicks and for programmatic changes to Checked made elsewhere in
        /// this class.
        /// </summary>
        private void checkEditUseNetworkMask_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkEditUseNetworkMask.Checked)
            {
                // Turning the custom mask on always starts from the classful default of the system
                // address and rebuilds the combo items for it.
                if (this.networkMask != this.DefaultNetworkMask(this.Ip4AddessSystem))
                    this.SetupNetworkMask(this.DefaultNetworkMask(this.Ip4AddessSystem), this.Ip4AddessSystem);
            }

            // The mask combo is editable only while the box is checked. The text shows
            // NetworkMask, so it shows the classful default when the box is unchecked.
            this.ipeComboBoxEditSystemMask.Enabled = this.checkEditUseNetworkMask.Checked;
            this.ipeComboBoxEditSystemMask.Text = NetworkInterfaceDescription.Ip4NumberToString(NetworkMask);

            if (SelectedIpAssignmentMethod == IpAddressAssignmentMethod.DHCP)
            {
                // Validate new value (even dependent IP (server) may change)
                var validationResult = IsServerAddressValid(Ip4AddessSystem, Ip4AddessServer);

                this.ipeipNumberEditIpAddressServer.ErrorText = validationResult;
            }
        }

        private void ipeComboBoxEditSystemMask_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes made while the combo is disabled are ignored.
            if (!this.ipeComboBoxEditSystemMask.Enabled)
                return;

            // Maps the three standard mask strings to their values. Assigning NetworkMask goes
            // through its setter, so it is applied only under the setter's conditions.
            switch (this.ipeComboBoxEditSystemMask.SelectedItem.ToString())
            {
                case "255.0.0.0":
                    this.NetworkMask = 0xFF000000;
                    break;
                case "255.255.0.0":
                    this.NetworkMask = 0xFFFF0000;
                    break;
                case "255.255.255.0":
                    this.NetworkMask = 0xFFFFFF00;
                    break;
            }

            if (SelectedIpAssignmentMethod == IpAddressAssignmentMethod.DHCP)
            {
                // Validate new value (even dependent IP (server) may change)
                var validationResult = IsServerAddressValid(Ip4AddessSystem, Ip4AddessServer);

                this.ipeipNumberEditIpAddressServer.ErrorText = validationResult;
            }

        }

        private void ipeButtonOK_Click(object sender, EventArgs e)
        {
            // ValidateChildren runs every child's Validating handler. If any of them cancels,
            // DialogResult stays None and the dialog stays open.
            this.DialogResult = ValidateChildren() ? DialogResult.OK : DialogResult.None;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Returns the system default network mask for a certain ip address.
        /// </summary>
        private uint DefaultNetworkMask(uint ipAddress)
        {
            if (ipAddress < 0x80000000)
                return 0xFF000000;
            if (ipAddress < 0xC0000000)
                return 0xFFFF0000;
            return 0xFFFFFF00;
        }

        /// <summary>
        /// Stores the mask and rebuilds the combo's choices. It selects no item, so callers set the
        /// combo text afterwards. The ip argument only decides which masks are offered.
        /// </summary>
        private void SetupNetworkMask(uint mask, uint ip)
        {
            this.networkMask = mask;

            this.ipeComboBoxEditSystemMask.Items.Clear();
            if (AllowAllStandardMasks)
            {
                this.ipeComboBoxEditSystemMask.Items.Add("255.0.0.0");
                this.ipeComboBoxEditSystemMask.Items.Add("255.255.0.0");
                this.ipeComboBoxEditSystemMask.Items.Add("255.255.255.0");
            }
            else
            {
                switch (DefaultNetworkMask(ip))
                {
                    case 0xFF000000:
                        this.ipeComboBoxEditSystemMask.Items.Add("255.0.0.0");
                        this.ipeComboBoxEditSystemMask.Items.Add("255.255.0.0");
                        this.ipeComboBoxEditSystemMask.Items.Add("255.255.255.0");
                        break;
                    case 0xFFFF0000:
                        this.ipeComboBoxEditSystemMask.Items.Add("255.255.0.0");
                        this.ipeComboBoxEditSystemMask.Items.Add("255.255.255.0");
                        break;
                    case 0xFFFFFF00:
                        this.ipeComboBoxEditSystemMask.Items.Add("255.255.255.0");
                        break;
                }
            }


        }


        /// <summary>
        /// Returns an empty string when the address passes, or else the first failing message. The
        /// checks run in order: broadcast address, lowest network address, outside the APIPA range
        /// in APIPA mode, then whether the range fits.
        /// </summary>
        private string IsSystemAddressValid(uint systemAddress)
        {
            // Check for network broadcast address (is not allowed)
            if (IPEIPNumberEdit.IsBroadcastIP4NetworkAddress(systemAddress))
                return Resources.ERROR_BROADCAST_IP_ADDRESS;

            if (IPEIPNumberEdit.IsLowestIP4NetworkAddress(systemAddress))
                return Resources.ERROR_FIRST_IP_ADDRESS_OF_NETWORK_CLASS;

            switch (this.SelectedIpAssignmentMethod)
            {
                case IpAddressAssignmentMethod.DHCP:
                    break;

                case IpAddressAssignmentMethod.APIPA:
                    if (!IPEIPNumberEdit.IsApipaAddress(systemAddress))
                    {
                        return String.Format(Resources.ERROR_IP_ADDRESS_OUTSIDE_APIPA_RANGE);
                    }
                    break;

                case IpAddressAssignmentMethod.Static:
                    break;
            }

            if ((systemAddress & ~this.NetworkMask) > (~this.NetworkMask - this.SystemIpRangeSize))
                return String.Format(Resources.ERROR_IP_ADDRESS_RANGE_START_TO_HIGH, (256 - this.SystemIpRangeSize));

            // In all other cases the validation is succesfull
            return String.Empty;
        }

        /// <summary>
        /// Checks run in order: broadcast, lowest address, different subnet from the system
        /// address, range does not fit, then overlap with the system range. Only the first failure
        /// is reported.
        /// </summary>
        private string IsServerAddressValid(uint systemAddress, uint serverAddress)
        {
            // Check for server broadcast address (is not allowed)
            if (IPEIPNumberEdit.IsBroadcastIP4NetworkAddress(serverAddress))
                return Resources.ERROR_BROADCAST_IP_ADDRESS;

            if (IPEIPNumberEdit.IsLowestIP4NetworkAddress(serverAddress))
                return Resources.ERROR_FIRST_IP_ADDRESS_OF_NETWORK_CLASS;

            if ((systemAddress & this.NetworkMask) != (serverAddress & this.NetworkMask))
                return String.Format(Resources.ERROR_DHCP_SERVER_ADDRESS_NOT_IN_SYSTEM_ADDRESS_CLASS,
                    NetworkInterfaceDescription.Ip4NumberToString((systemAddress & this.NetworkMask) + 1),
                    NetworkInterfaceDescription.Ip4NumberToString((systemAddress | ~this.NetworkMask) - 1));

            if ((serverAddress & ~this.NetworkMask) > (~this.NetworkMask - this.DhcpServerIpRangeSize))
                return String.Format(Resources.ERROR_IP_ADDRESS_RANGE_START_TO_HIGH, (256 - this.DhcpServerIpRangeSize));

            // This is a half-open interval test: [server, server+5) overlaps [system, system+40).
            // For example, system .1 covers .1–.40, so server .38 overlaps (.38 < .41 and .43 >
            // .1), while server .41 passes.
            if (serverAddress < systemAddress + this.SystemIpRangeSize && serverAddress + this.DhcpServerIpRangeSize > systemAddress)
                return String.Format(Resources.ERROR_DHCP_IP_ADDRESS_RANGE_OVERLAPS_SYSTEM_IP_ADDRESS_RANGE, this.SystemName);

            // In all other cases the validation is succesfull
            return String.Empty;
        }

        // The wrapping class ensures non-nullability, NetworkInterface cannot have no name or null interface
        private void comboBoxEditNetworkInterface_ItemToolTip(object sender, ref ComboBoxEditItemToolTipEventArgs e)
        {
            // Relies on combo items and supportedInterfaces having the same order and count. A
            // negative index means no item and produces no tooltip.
            Debug.Assert(e.Index >= 0 && e.Index < this.supportedInterfaces.Count, "IpAddressRangeDialog.comboBoxEditNetworkInterface_ItemToolTip: supportedInterfaces and comboBoxEditNetworkInterface aren't syncronized  !");
            if (e.Index < 0)
                return;

            // Builds the tooltip from the adapter's name, description, MAC address and own IPv4
            // address, in that order.
            NetworkInterfaceDescription description = this.supportedInterfaces[e.Index];

            e.ToolTip = String.Format(Resources.TOOLTIP_NETWORK_DESCRIPTION,
                description.Name, description.Description, description.MacAddressString, description.Ip4AddressString);
        }
        #endregion
    }
}
