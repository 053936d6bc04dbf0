using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Popup;

namespace CALVETIX.Visual.Controls
{
	/// <summary>
	/// The IPEServerIpPopupListFormHelper overrides DevExpress.XtraEditors.Popup.PopupListFormHelper,
	/// supplies the editor with additional helper functions which deal with relations between the control and its 
	/// popup list form. Our version sets the width to textOffset + measured text length, rather to entire 
	/// combobox edit width.
	/// </summary>
	public class IPEServerIpPopupListFormHelper : PopupListFormHelper
	{
		IPEServerIpPopupListBoxForm parent;
		
		public IPEServerIpPopupListFormHelper(IPEServerIpPopupListBoxForm listBoxForm) : base(listBoxForm.ListBox)
		{
			parent = listBoxForm;
		}

		/// <summary>
		/// Defines the width of a specified item in a combo box drop-down list
		/// </summary>
		/// <param name="gInfo"></param>
		/// <param name="item"></param>
		/// <param name="recommendedWidth"></param>
		/// <returns>Returns width of the item</returns>
		public override int CalcComboItemWidth(GraphicsInfo gInfo, object item, int recommendedWidth)
		{
			IPEServerDef sDef = item as IPEServerDef;

			int width;
			// Items that are not IPEServerDef, or a helper without a parent form, fall back to the
			// default width.
			if (parent != null && sDef != null)
			{
				Size proposedSize = new Size(2048, 2048);
				int serverNameWidth = TextRenderer.MeasureText(sDef.ServerName, ListBox.Font, proposedSize,
					TextFormatFlags.NoClipping | TextFormatFlags.SingleLine).Width;
				// Sum of fixed padding, the shared IP column and the measured name, e.g.
				// 2+2+90+60+1 = 155 pixels.
				width = 2 + 2 + parent.TextOffset + serverNameWidth + 1;
			}
			else
				width = base.CalcComboItemWidth(gInfo, item, recommendedWidth);

			// Never wider than the recommended width, even for long server names.
			return Math.Min(width, recommendedWidth);
		}
	}
}
