using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;

namespace CALVETIX.Visual.Controls
{
	/// <summary>
	/// Inherits PopupListBoxForm to show IPEServerDef items (server IP and server name)
	/// and to keep the owner's item tooltip up to date.
	/// </summary>
	public class IPEServerIpPopupListBoxForm : PopupListBoxForm
	{
		private int textOffset = 0;

		public IPEServerIpPopupListBoxForm(IPEServerIpEdit ownerEdit) : base(ownerEdit) { }

		protected override DevExpress.XtraEditors.Popup.PopupListBox CreateListBox()
		{
			// Calculation of the maximum size occupied by IP text
			Size proposedSize = new Size(2048, 2048);
			// IP's are '.' and blank, so "255.255.255.255 " need to be measured,
			textOffset = TextRenderer.MeasureText(@"255.255.255.255 ", Font, proposedSize,
				TextFormatFlags.NoClipping | TextFormatFlags.SingleLine).Width;
			// The IP column width is fixed here, once per list box, from the current Font; IPs are
			// right-aligned to it and names start at it, so a font change needs a new list box.
			return new IPEServerIpPopupListBox(this, textOffset);
		}
		public override void HidePopupForm()
		{
			((IPEServerIpEdit)this.OwnerEdit).UpdateItemToolTip(-1);
			base.HidePopupForm();
		}
		public void UpdateItemToolTip(int index)
		{
			((IPEServerIpEdit)this.OwnerEdit).UpdateItemToolTip(index);
		}
		/// <summary>
		/// Returns width of the IP's text measured during the form creation
		/// </summary>
		internal int TextOffset { get { return textOffset; } }

		protected override PopupListFormHelper CreatePopupListFormHelper()
		{
			// Supplies the helper that sizes items to IP column plus server name instead of the
			// full editor width.
			return new IPEServerIpPopupListFormHelper(this);
		}
	}
}
