using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Accessibility;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

using CALVETIX.Shared.Base;
using CALVETIX.Visual.Controls.Properties;

namespace CALVETIX.Visual.Controls
{
    #region Editor + view info

    /// <summary>
    /// Represents the <see cref="IPEIPNumberEdit"/> control.
    /// </summary>
    public class IPEIPNumberEdit : IPEIPNumberEditBase
    {
        #region Constructors

        /// <summary>
        /// Initializes static members of the <see cref="IPEIPNumberEdit"/> class.
        /// </summary>
        static IPEIPNumberEdit ( )
        {
            // The editor type is registered with the DevExpress editor registry before the first
            // instance is created, so designers and containers can resolve it by name.
            IPERepositoryItemIPNumberEdit.RegisterIPNumberEdit();
        }//cctor


        /// <summary>
        /// Initializes a new instance of the <see cref="IPEIPNumberEdit"/> class.
        /// </summary>
        public IPEIPNumberEdit ( )
        {
        }//ctor

        #endregion


        #region Public methods

        /// <summary>
        /// Returns the minimum size that the current <see cref="IPEIPNumberEdit"/> control can be resized to.
        /// </summary>
        /// <returns>Minimum size required for displaying an IP number.</returns>
        public int CalculateMinimumWidth ( )
        {
            // The measuring bounds are large enough that the address sample never wraps or clips
            // while being measured.
            var actualSize = new Size(4096, 2048);
            // Eights serve as wide digits, so four three-digit groups give the widest IPv4 text
            // the mask allows.
            var textWidth = TextRenderer.MeasureText("888.888.888.888", Font, actualSize, TextFormatFlags.TextBoxControl).Width;
            var viewInfo = GetViewInfo() as TextEditViewInfo;
            int marginWidth;
            if (viewInfo != null)
            {
                marginWidth = viewInfo.Item.MaskBoxPadding.Horizontal;
                if (viewInfo.LookAndFeel.ActiveStyle != ActiveLookAndFeelStyle.Skin)
                    marginWidth += 2;
                else
                {
                    var skin = EditorsSkins.GetSkin(viewInfo.LookAndFeel)[EditorsSkins.SkinTextBox];
                    // This falls back to the 2-pixel margin when the skin has no text-box element.
                    marginWidth += skin != null ? skin.ContentMargins.Width : 2;
                }
            }
            else
                marginWidth = (WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 8 : 1) * 2;
            // When no view info exists, the margin falls back to 16 in touch mode and 2 otherwise.
            // For example, a 90-pixel text gives 90 + 2 + 2 = 94.
            return textWidth + 2 + marginWidth;
        }//CalculateMinimumWidth

        #endregion


        #region Overrides

        /// <inheritdoc/>
        protected override void OnValidating ( CancelEventArgs e )
        {
            var val = EditValue;
            // A non-empty string left in EditValue means DoParseEditValue rejected the text,
            // because valid input is always replaced by a long. Cancelling here keeps focus until
            // the user corrects it.
            if (!(val as long?).HasValue && !string.IsNullOrEmpty(val as string))
            {
                ErrorText = Resources.ERROR_INVALID_IP_NUMBER;
                e.Cancel = true;
                return;
            }//if
            // The error text is cleared before the base validation runs, so the next check can
            // tell whether base set its own message.
            ErrorText = string.Empty;
            base.OnValidating(e);
            // When base cancels without a message, this gives the user a generic rejection text
            // rather than an empty tooltip.
            if (e.Cancel && string.IsNullOrEmpty(ErrorText))
                ErrorText = Resources.ERROR_REJECTED_IP_NUMBER;
        }//OnValidating

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string EditorTypeName
        {
            get { return IPERepositoryItemIPNumberEdit.IPNumberEditName; }
        }//EditorTypeName

        #endregion


        #region Masked overrides

        /// <summary>
        /// Gets the repository item that allows to customize the settings of the editor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new IPERepositoryItemIPNumberEdit Properties
        {
            get { return base.Properties as IPERepositoryItemIPNumberEdit; }
        }//Properties

        #endregion


        #region Data

        /// <summary>
        /// Gets or sets a numeric value specifying the IPv4 address. -1 represents an empty IP entry.
        /// </summary>
        [Category("Data")]
        [Description("Gets or sets a numeric value specifying the IPv4 address. -1 represents an empty IP entry.")]
        [DefaultValue(-1)]
        [Browsable(true)]
        public long IP4Number
        {
            get
            {
                // Null means an empty entry. A string means text that DoParseEditValue could not
                // turn into a number. Both map to -1, so callers never see partial input.
                if (EditValue == null)
                    return -1L;

                if (EditValue is string)
                    return -1L;

                return (long)EditValue;
            }//get
            set
            {
                // 4294967295 is 0xFFFFFFFF, the largest 32-bit address. Anything outside
                // 0..0xFFFFFFFF clears the editor instead of throwing, and the getter then reports
                // -1.
                if (value < 0 || value > 4294967295U)
                {
                    EditValue = null;
                    return;
                }//if
                EditValue = value;
            }//set
        }//IP4Number

        /// <summary>
        /// Determines whether a supplied IP-number is a private IP-v4 network address.
        /// </summary>
        /// <returns><c>true</c> if it is a private IP-v4 address, <c>false</c> otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public virtual bool IsPrivateIP4NetworkAddress ( )
        {
            var num = IP4Number;
            if (num < 0)
                return false;
            if (num >= 0x0A000000 && num <= 0x0AFFFFFF)
                return true;
            // This range is the same one IsApipaAddress checks, so APIPA addresses also count as
            // private here.
            if (num >= 0xA9FE0000 && num <= 0xA9FEFFFF)
                return true;
            if (num >= 0xAC100000 && num <= 0xAC1FFFFF)
                return true;
            if (num >= 0xC0A80000 && num <= 0xC0A8FFFF)
                return true;
            return false;
        }//IsPrivateIP4NetworkAddress

        /// <summary>
        /// Determines whether a supplied IP-number is a reserved IP-v4 network address.
        /// </summary>
        /// <returns><c>true</c> if it is a reserved IP-v4 address, <c>false</c> otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public virtual bool IsReservedIP4NetworkAddress ( )
        {
            var num = IP4Number;
            if (num < 0)
                return false;
            if (num >= 0x80000000 && num <= 0x8000FFFF)
                return true;
            if (num >= 0xBFFF0000 && num <= 0xBFFFFFFF)
                return true;
            if (num >= 0xC0000000 && num <= 0xC00000FF)
                return true;
            if (num >= 0xDFFFFF00 && num <= 0xDFFFFFFF)
                return true;
            if (num >= 0xF0000000 && num <= 0xFFFFFFFF)
                return true;
            return false;
        }//IsReservedIP4NetworkAddress

        /// <summary>
        /// Determines whether a supplied IP-number is a special IP-v4 network address.
        /// </summary>
        /// <returns><c>true</c> if it is a special IP-v4 address, <c>false</c> otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public virtual bool IsSpecialIP4NetworkAddress ( )
        {
            var num = IP4Number;
            // The private and reserved checks run first and already return false for a negative
            // number, so the range checks below only need num >= 0.
            if (IsPrivateIP4NetworkAddress())
                return true;
            if (IsReservedIP4NetworkAddress())
                return true;
            if (num < 0)
                return false;
            if (num >= 0x00000000 && num <= 0x00FFFFFF)
                return true;
            if (num >= 0x7F000000 && num <= 0x7FFFFFFF)
                return true;
            if (num >= 0xC0000200 && num <= 0xC00002FF)
                return true;
            if (num >= 0xC0586300 && num <= 0xC05863FF)
                return true;
            if (num >= 0xC6120000 && num <= 0xC613FFFF)
                return true;
            if (num >= 0xE0000000 && num <= 0xEFFFFFFF)
                return true;
            if (num >= 0xF0000000 && num <= 0xFFFFFFFF)
                return true;
            return false;
        }//IsSpecialIP4NetworkAddress

        /// <summary>
        /// Determines whether a supplied IP-number is a broadcast IP-v4 network address.
        /// </summary>
        /// <returns><c>true</c> if it is a broadcast IP-v4 address, <c>false</c> otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public virtual bool IsBroadcastIP4NetworkAddress ( )
        {
            var num = IP4Number;
            if (num < 0)
                return false;

            // The cast is lossless because IP4Number never exceeds 0xFFFFFFFF, and negative values
            // were returned above.
            return IsBroadcastIP4NetworkAddress((uint)num);
        }//IsBroadcastIP4NetworkAddress

        #endregion


        #region Static helpers

        /// <summary>
        /// Determines whether a supplied IP-number is a broadcast IP-v4 network address.
        /// </summary>
        /// <param name="num">IP number to check.</param>
        /// <returns><c>true</c> if it is a broadcast IP-v4 address, <c>false</c> otherwise.</returns>
        public static bool IsBroadcastIP4NetworkAddress ( uint num )
        {
            // Classful split on the top bits: below 0x80000000 the host part is the low 24 bits,
            // below 0xC0000000 the low 16, otherwise the low 8. For example, 0x0AFFFFFF gives
            // 0x0AFFFFFF & 0x0FFFFFF == 0x0FFFFFF, so it is true.
            if (num < 0x80000000)
                return ( num & 0x0FFFFFF ) == 0x0FFFFFF;
            else if (num < 0xC0000000)
                return ( num & 0x0FFFF ) == 0x0FFFF;
            else
                return ( num & 0x0FF ) == 0x0FF;
        }//IsBroadcastIP4NetworkAddress

        /// <summary>
        /// Determines whether a supplied IP-number is the lowest IP-v4 network address.
        /// </summary>
        /// <param name="num">IP number to check.</param>
        /// <returns><c>true</c> if it is the lowest IP-v4 network address, <c>false</c> otherwise.</returns>
        public static bool IsLowestIP4NetworkAddress ( uint num )
        {
            // This uses the same classful split as IsBroadcastIP4NetworkAddress, but tests for an
            // all-zero host part, so 0x0A000000 and 0xC0A80100 are both true.
            if (num < 0x80000000)
                return ( num & 0x0FFFFFF ) == 0;
            else if (num < 0xC0000000)
                return ( num & 0x0FFFF ) == 0;
            else
                return ( num & 0x0FF ) == 0;
        }//IsLowestIP4NetworkAddress

        /// <summary>
        /// Determines whether a supplied IP-number is in the APIPA range (169.254.0.0 - 169.254.255.255).
        /// </summary>
        /// <param name="num">IP number to check.</param>
        /// <returns><c>true</c> if it is an APIPA IP address, <c>false</c> otherwise.</returns>
        public static bool IsApipaAddress ( uint num )
        {
            return 0xA9FE0000 <= num && num <= 0xA9FEFFFF;
        }//IsApipaAddress

        #endregion
    }//class IPEIPNumberEdit
    #endregion


    #region Editor + repository item
    /// <summary>
    /// Represents a repository item that allows to customize and initialize editors that edit IP-numbers.
    /// </summary>
    [UserRepositoryItem("RegisterIPNumberEdit")]
    public class IPERepositoryItemIPNumberEdit : IPERepositoryItemIPNumberEditBase
    {
        #region Constructors

        /// <summary>
        /// Initializes static members of the <see cref="IPERepositoryItemIPNumberEdit"/> class.
        /// </summary>
        static IPERepositoryItemIPNumberEdit ( )
        {
            // The repository item registers itself as well, so the registration also exists when
            // only the repository item type is touched first.
            RegisterIPNumberEdit();
        }//cctor

        /// <summary>
        /// Initializes a new instance of the <see cref="IPERepositoryItemIPNumberEdit"/> class.
        /// </summary>
        public IPERepositoryItemIPNumberEdit ( )
        {
            // The mask is set in the constructor so every new repository item starts with IPv4
            // input rules.
            SetupIPv4EditMask();
        }//ctor

        #endregion


        #region Constants

        /// <summary>
        /// This name ties the editor, the repository item and the registry entry together. Changing
        /// it breaks lookup of existing designer-serialized items.
        /// </summary>
        public const string IPNumberEditName = "IPEIPNumberEdit";

        #endregion


        /// <inheritdoc/>
        public override string EditorTypeName
        {
            get { return IPERepositoryItemIPNumberEdit.IPNumberEditName; }
        }//EditorTypeName

        /// <summary>
        /// Registers the editor with the specified name.
        /// </summary>
        public static void RegisterIPNumberEdit ( )
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
                IPERepositoryItemIPNumberEdit.IPNumberEditName,
                typeof(IPEIPNumberEdit),
                typeof(IPERepositoryItemIPNumberEdit),
                typeof(TextEditViewInfo),
                new TextEditPainter(),
                true,
                null,
                typeof(TextEditAccessible)));
        }//RegisterIPNumberEdit

        #region Overrides

        /// <inheritdoc/>
        public override void Assign ( RepositoryItem item )
        {
            // BeginUpdate and EndUpdate batch the copied settings into a single change
            // notification. The finally block keeps the update count balanced even if Assign
            // throws.
            BeginUpdate();
            try
            {
                base.Assign(item);
                var editor = item as IPERepositoryItemIPNumberEdit;
                if (editor == null)
                    return;
                // base.Assign copies the source's mask too, so the IPv4 mask is applied again
                // afterwards. This only happens when the source is the same item type.
                SetupIPv4EditMask();
            }//try
            finally
            {
                EndUpdate();
            }//finally
        }//Assign

        /// <inheritdoc/>
        public override string GetDisplayText ( object editValue )
        {
            return IPv4NumberValueToString(editValue);
        }//GetDisplayText

        /// <inheritdoc/>
        public override string GetDisplayText ( FormatInfo format, object editValue )
        {
            return IPv4NumberValueToString(editValue);
        }//GetDisplayText

        #endregion


        #region Masked overrides

        /// <inheritdoc/>
        protected override ConvertEditValueEventArgs DoParseEditValue ( object val )
        {
            var asString = val as string;
            // Will return null unless this is really an IP number
            var ipNum = ValueToIPv4Number(val);
            var args = base.DoParseEditValue(val);
            // If the value is either empty or could not be converted, leave it as is => editor will revert it
            if (!ipNum.HasValue && !string.IsNullOrEmpty(asString))
                return args;
            // Otherwise, the value will become either a valid IP or an empty one
            args.Value = ipNum;
            return args;
        }//DoParseEditValue

        #endregion


        #region Helpers

        private void SetupIPv4EditMask ( )
        {
            // The mask allows one to three digits per group with a leading 0-2, so it accepts
            // values up to 299. Limiting each group to 255 is left to the string conversion.
            Mask.EditMask = @"([0-2]?[0-9]?[0-9][.]){3}[0-2]?[0-9]?[0-9]";
            Mask.MaskType = MaskType.RegEx;
            Mask.AutoComplete = AutoCompleteType.Strong;
            Mask.UseMaskAsDisplayFormat = true;
        }//SetupIPv4EditMask

        private string IPv4NumberValueToString ( object value )
        {
            // Strings are shown as they stand, so text that failed to parse stays visible for
            // correction instead of disappearing.
            var str = value as string;
            if (str != null)
                return str;

            uint? unumVal = value as uint?;
            if (unumVal.HasValue)
                return CALVETIX.Shared.Base.NetworkHelper.IPv4NumberToString(unumVal);

            long? numVal = value as long?;
            // Null, negative or over-32-bit numbers display as null, which matches the -1 "empty"
            // convention of IP4Number.
            if (!numVal.HasValue || numVal.GetValueOrDefault() < 0 || numVal.GetValueOrDefault() > 0xFFFFFFFF)
                return null;

            unumVal = (uint?)( numVal.GetValueOrDefault() & 0xFFFFFFFF );
            return CALVETIX.Shared.Base.NetworkHelper.IPv4NumberToString(unumVal);
        }//IPv4NumToString

        private long? ValueToIPv4Number ( object value )
        {
            // The checks run in order uint, then long, then string. A boxed uint is widened to
            // long so every numeric result uses the single long form that IP4Number casts back.
            uint? uVal = value as uint?;
            if (uVal.HasValue)
            {
                return uVal.GetValueOrDefault();
            }//if uint conversion successful

            var nVal = value as long?;
            if (nVal.HasValue)
                return nVal;

            var str = value as string;
            if (str == null)
                return null;

            // Text is converted only through StringToIPv4Number. A null result marks the text as
            // unparseable, and DoParseEditValue relies on that.
            uVal = CALVETIX.Shared.Base.NetworkHelper.StringToIPv4Number(str);
            if (!uVal.HasValue)
                return null;
            return uVal.GetValueOrDefault();
        }//ValueToIPv4Number

        #endregion
    }//class IPERepositoryItemIPNumberEdit
    #endregion


    #region Base
    /// <summary>
    /// Hides unwanted inherited members of <see cref="RepositoryItemTextEdit"/>.
    /// </summary>
    public abstract class IPERepositoryItemIPNumberEditBase : RepositoryItemTextEdit
    {
        #region Masked other

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override FormatInfo DisplayFormat
        {
            // Here and below, these members are hidden from the designer and IntelliSense because
            // the IP mask controls input and display.
            get { return base.DisplayFormat; }
        }//DisplayFormat

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override FormatInfo EditFormat
        {
            get { return base.EditFormat; }
        }//EditFormat

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override CharacterCasing CharacterCasing
        {
            get { return base.CharacterCasing; }
            set { base.CharacterCasing = value; }
        }//CharacterCasing

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override MaskProperties Mask
        {
            get { return base.Mask; }
        }//Mask

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override int MaxLength
        {
            get { return base.MaxLength; }
            set { base.MaxLength = value; }
        }//MaxLength

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(true)]
        [Browsable(true)]
        public override DefaultBoolean AllowNullInput
        {
            // Null input stays exposed, since null is how an empty address is stored.
            get { return base.AllowNullInput; }
            set { base.AllowNullInput = value; }
        }//AllowNullInput

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(true)]
        [Browsable(true)]
        public override bool ValidateOnEnterKey
        {
            get { return base.ValidateOnEnterKey; }
            set { base.ValidateOnEnterKey = value; }
        }//ValidateOnEnterKey

        #endregion
    }//class IPERepositoryItemIPNumberEditBase
    #endregion





    #region Editor + view info
    /// <summary>
    /// Represents the <see cref="IPEIPv6NumberEdit"/> control.
    /// </summary>
    public class IPEIPv6NumberEdit : IPEIPNumberEditBase
    {
        #region Constructors

        /// <summary>
        /// Initializes static members of the <see cref="IPEIPv6NumberEdit"/> class.
        /// </summary>
        static IPEIPv6NumberEdit ( )
        {
            IPERepositoryItemIPv6NumberEdit.RegisterIPv6NumberEdit();
        }//cctor

        /// <summary>
        /// Initializes a new instance of the <see cref="IPEIPv6NumberEdit"/> class.
        /// </summary>
        public IPEIPv6NumberEdit ( )
        {
        }//ctor

        #endregion


        #region Public methods

        /// <summary>
        /// Returns the minimum size that the current <see cref="IPEIPv6NumberEdit"/> control can be resized to.
        /// </summary>
        /// <returns>Minimum size required for displaying an IP number.</returns>
        public int CalculateMinimumWidth ( )
        {
            var actualSize = new Size(4096, 2048);
            // Eight four-digit F groups form the longest uncompressed address text.
            var textWidth = TextRenderer.MeasureText("FFFF:FFFF:FFFF:FFFF:FFFF:FFFF:FFFF:FFFF", Font, actualSize, TextFormatFlags.TextBoxControl).Width;
            var viewInfo = GetViewInfo() as TextEditViewInfo;
            int marginWidth;
            if (viewInfo != null)
            {
                marginWidth = viewInfo.Item.MaskBoxPadding.Horizontal;
                if (viewInfo.LookAndFeel.ActiveStyle != ActiveLookAndFeelStyle.Skin)
                    marginWidth += 2;
                else
                {
                    var skin = EditorsSkins.GetSkin(viewInfo.LookAndFeel)[EditorsSkins.SkinTextBox];
                    marginWidth += skin != null ? skin.ContentMargins.Width : 2;
                }
            }
            else
                marginWidth = (WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 8 : 1) * 2;
            return textWidth + 2 + marginWidth;
        }//CalculateMinimumWidth

        #endregion


        #region Overrides

        /// <inheritdoc/>
        protected override void OnValidating ( CancelEventArgs e )
        {
            var val = EditValue;
            // The IPv6 editor has no own format check. The mask and the EditValue normalisation
            // carry that, and only base rejections get a message here.
            ErrorText = string.Empty;
            base.OnValidating(e);
            if (e.Cancel && string.IsNullOrEmpty(ErrorText))
                ErrorText = Resources.ERROR_REJECTED_IP_NUMBER;
        }//OnValidating

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string EditorTypeName
        {
            get { return IPERepositoryItemIPv6NumberEdit.IPv6NumberEditName; }
        }//EditorTypeName

        /// <inheritdoc/>
        public override object EditValue
        {
            // Readers always get a string. An empty string stands for no address.
            get { return ( base.EditValue as string ) ?? string.Empty; }
            set
            {
                // Every assigned string is parsed and formatted again, so EditValue always holds
                // the normalised form of the address.
                var asString = value as string;
                // When the value is set to null, set empty string to make sure empty editor result
                if (string.IsNullOrEmpty(asString))
                {
                    // Null and empty are stored as an empty string, so the getter below never
                    // returns null.
                    base.EditValue = string.Empty;
                    return;
                }//if
                var ip = CALVETIX.Shared.Base.NetworkHelper.StringToIPv6Number(asString);
                base.EditValue = CALVETIX.Shared.Base.NetworkHelper.IPv6NumberToString(ip);
            }//set
        }//EditValue
        #endregion


        #region Masked overrides

        /// <summary>
        /// Gets the repository item that allows to customize the settings of the editor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new IPERepositoryItemIPv6NumberEdit Properties
        {
            get { return base.Properties as IPERepositoryItemIPv6NumberEdit; }
        }//Properties

        #endregion


        #region Data

        /// <summary>
        /// Gets or sets a byte array specifying an IPv6 address.
        /// </summary>
        [Category("Data")]
        [Description("Gets or sets a byte array specifying an IPv6 address.")]
        [DefaultValue(-1)]
        [Browsable(true)]
        public byte [] IPv6Address
        {
            get
            {
                // This reads base.EditValue directly so it works on the stored normalised text
                // rather than going through the overridden getter.
                var value = base.EditValue as string;
                if (value == null)
                    return null;
                return CALVETIX.Shared.Base.NetworkHelper.StringToIPv6Number(value);
            }//get
            // This bypasses the EditValue setter because the value is already formatted by
            // IPv6NumberToString and needs no second normalisation.
            set { base.EditValue = CALVETIX.Shared.Base.NetworkHelper.IPv6NumberToString(value); }//set
        }//IPv6Address
        #endregion        
    }//class IPEIPv6NumberEdit
    #endregion


    #region Editor + repository item

    /// <summary>
    /// Represents a repository item that allows to customize and initialize editors that edit IPv6-numbers.
    /// </summary>
    [UserRepositoryItem("RegisterIPv6NumberEdit")]
    public class IPERepositoryItemIPv6NumberEdit : IPERepositoryItemIPNumberEditBase
    {
        #region Constructors

        /// <summary>
        /// Initializes static members of the <see cref="IPERepositoryItemIPv6NumberEdit"/> class.
        /// </summary>
        static IPERepositoryItemIPv6NumberEdit ( )
        {
            // This registers the IPv6 editor under its name whenever the repository item type is
            // first touched.
            RegisterIPv6NumberEdit();
        }//cctor

        /// <summary>
        /// Initializes a new instance of the <see cref="IPERepositoryItemIPv6NumberEdit"/> class.
        /// </summary>
        public IPERepositoryItemIPv6NumberEdit ( )
        {
            SetupIPv6EditMask();
        }//ctor

        #endregion


        #region Constants

        public const string IPv6NumberEditName = "IPEIPv6NumberEdit";

        #endregion


        /// <inheritdoc/>
        public override string EditorTypeName
        {
            get { return IPv6NumberEditName; }
        }//EditorTypeName

        /// <summary>
        /// Registers the editor with the specified name.
        /// </summary>
        public static void RegisterIPv6NumberEdit ( )
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
                IPERepositoryItemIPv6NumberEdit.IPv6NumberEditName,
                typeof(IPEIPv6NumberEdit),
                typeof(IPERepositoryItemIPv6NumberEdit),
                typeof(TextEditViewInfo),
                new TextEditPainter(),
                true,
                null,
                typeof(TextEditAccessible)));
        }//RegisterIPv6NumberEdit

        #region Overrides

        /// <inheritdoc/>
        public override void Assign ( RepositoryItem item )
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                var editor = item as IPERepositoryItemIPv6NumberEdit;
                if (editor == null)
                    return;
                // This reapplies the IPv6 mask after base.Assign has copied the source's mask
                // settings.
                SetupIPv6EditMask();
            }//try
            finally
            {
                EndUpdate();
            }//finally
        }//Assign
        #endregion


        #region Helpers

        private void SetupIPv6EditMask ( )
        {
            // The alternatives cover the full eight-group form and each position of a single "::"
            // compression, including a leading "::" and a trailing "::".
            Mask.EditMask = @"([0-9a-fA-F]{1,4}[:]){7}[0-9a-fA-F]{1,4}" +
                @"|([0-9a-fA-F]{1,4}[:]){1,7}[:]" +
                @"|([0-9a-fA-F]{1,4}[:]){1,6}[:][0-9a-fA-F]{1,4}" +
                @"|([0-9a-fA-F]{1,4}[:]){5}[:]([0-9a-fA-F]{1,4}[:]){1}[0-9a-fA-F]{1,4}" +
                @"|([0-9a-fA-F]{1,4}[:]){4}[:]([0-9a-fA-F]{1,4}[:]){1,2}[0-9a-fA-F]{1,4}" +
                @"|([0-9a-fA-F]{1,4}[:]){3}[:]([0-9a-fA-F]{1,4}[:]){1,3}[0-9a-fA-F]{1,4}" +
                @"|([0-9a-fA-F]{1,4}[:]){2}[:]([0-9a-fA-F]{1,4}[:]){1,4}[0-9a-fA-F]{1,4}" +
                @"|([0-9a-fA-F]{1,4}[:]){1}[:]([0-9a-fA-F]{1,4}[:]){1,5}[0-9a-fA-F]{1,4}" +
                @"|[:]{2}([0-9a-fA-F]{1,4}[:]){0,6}[0-9a-fA-F]{1,4}";
            Mask.MaskType = MaskType.RegEx;
            Mask.AutoComplete = AutoCompleteType.Strong;
            Mask.UseMaskAsDisplayFormat = true;
        }//SetupIPv6EditMask
        #endregion
    }//class IPERepositoryItemIPv6NumberEdit
    #endregion
}
