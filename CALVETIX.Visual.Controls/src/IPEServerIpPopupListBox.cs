using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;

namespace CALVETIX.Visual.Controls
{
	/// <summary>
	/// The IPEServerIpPopupListBox overrides DevExpress.XtraEditors.Popup.PopupListBox, 
	/// which is a container class that manages a list box.
	/// </summary>
	public class IPEServerIpPopupListBox : PopupListBox
	{
		readonly int textOffset;
		
		public IPEServerIpPopupListBox(IPEServerIpPopupListBoxForm ownerForm, int offset) : base(ownerForm)
		{
			textOffset = offset;
		}

		protected override bool RaiseCustomDraw(ListBoxDrawItemEventArgs e)
		{
			IPEServerDef item = (e.Item as IPEServerDef);
			
			if(item != null)
			{
				Rectangle textRect = e.Bounds;

				// DevExpress buggy way of drawing, don't know why,
				// but if the under line drawn when the item is selected,
				// paint the e.Bounds Rectangle ???!!!
				if(e.State == DrawItemState.Selected)
				{
					// Repaints the item background for the selected state before the texts are
					// drawn on top.
					SolidBrush brush = new SolidBrush(e.Appearance.BackColor);
					e.Graphics.FillRectangle(brush, e.Bounds);
					e.Graphics.FillRectangle(brush, textRect);
				}

				Size proposedSize = new Size(e.Bounds.Width, 2048);
				int ipWidth = TextRenderer.MeasureText(item.ServerIP, Font, proposedSize,
					TextFormatFlags.NoClipping | TextFormatFlags.SingleLine).Width;
				// find ip marginal x-shift to the right
				int ipXpoint = textOffset - ipWidth;
				// serverName measured width
				int nameWidth = TextRenderer.MeasureText(item.ServerName, Font, proposedSize,
					TextFormatFlags.NoClipping | TextFormatFlags.SingleLine).Width;

				textRect.Location = new Point(e.Bounds.Left + ipXpoint, textRect.Top);
				textRect.Width = ipWidth + 2;

				// the text to draw the IP and serverName
				SolidBrush textBrush = (e.State != DrawItemState.Selected ?
					new SolidBrush(e.Appearance.ForeColor) :
					new SolidBrush(((IPEServerIpEdit)OwnerEdit).HighlightForeColor));

				e.Graphics.DrawString(item.ServerIP, Font, textBrush, textRect);

				// server name
				textRect.Location = new Point(e.Bounds.Left + textOffset, textRect.Top);
				textRect.Width = nameWidth + 2;
				e.Graphics.DrawString(item.ServerName, Font, textBrush, textRect);

				// Marks the item as drawn so default text painting does not overwrite it.
				e.Handled = true;
			}

			if(e.State == DrawItemState.Selected)
			{
				// update ToolTIp, prevent server name cut and appearance of 2 different tooltips under the parent
				if(this.RectangleToScreen(this.Bounds).Contains(Control.MousePosition))
				{
					((IPEServerIpPopupListBoxForm)this.OwnerForm).UpdateItemToolTip(e.Index);
				}
			}
			return base.RaiseCustomDraw(e);
		}
	}
}
