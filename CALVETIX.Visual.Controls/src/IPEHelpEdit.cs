using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraRichEdit;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;


namespace CALVETIX.Visual.Controls
{
	/// <summary>
	/// Group control hosting a web browser that displays help text formatted as html
	/// </summary>
	public class IPEHelpEdit : GroupControl, ISkinAdaption
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="IPEHelpEdit"/> class.
		/// </summary>
		public IPEHelpEdit()
		{
			BorderStyle = BorderStyles.NoBorder;
			ShowCaption = false;
			SetupBrowserControl();
		}

		#endregion


		#region ISkinAdaption

		/// <summary>
		/// Skin changed
		/// </summary>
		/// <param name="currentSkin">The current skin.</param>
		public void AdaptToSkin(Skin currentSkin)
		{
			// a slightly different color than normal 3D color
			Color calculatedBackColor = CalcBackgroundColor(currentSkin.TranslateColor(SystemColors.Control));
			BackColor = calculatedBackColor;
			ForeColor = currentSkin.TranslateColor(SystemColors.WindowText);
			// The document exists only after a page has loaded; before that, the colors reach the
			// page through DocumentCompleted.
			if ((browserControl != null) && (browserControl.Document != null))
			{
				browserControl.Document.ForeColor = ForeColor;
				browserControl.Document.BackColor = BackColor;
			}
			// The size is rounded up to whole points, e.g. 8.25 becomes 9.
			Font = new Font(AppearanceObject.DefaultFont.Name, (float)Math.Ceiling(AppearanceObject.DefaultFont.Size), FontStyle.Regular);
		}


		/// <summary>
		/// Calculates the tab color.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <returns></returns>
		private static Color CalcBackgroundColor(Color color)
		{
			// Darkens each channel by 5% and truncates, e.g. 240 becomes 228; alpha is kept.
			var r = (int)(color.R * 0.95);
			var g = (int)(color.G * 0.95);
			var b = (int)(color.B * 0.95);
			return Color.FromArgb(color.A, r, g, b);
		}

		#endregion


		#region Overidden properties

		/// <summary>
		/// Gets the default minimum size.
		/// </summary>
		protected override System.Drawing.Size DefaultMinimumSize
		{
			get { return new Size(40, 52); }
		}


		/// <summary>
		/// Gets the appearance settings.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override AppearanceObject Appearance
		{
			get { return base.Appearance; }
		}

		#endregion


		#region Public properties

		/// <summary>
		/// Sets the text using a string, formatting it as html
		/// </summary>
		public string Text
		{
			// Returns the whole page, including the HTML wrapper, not the string that was
			// assigned.
			get { return browserControl.DocumentText; }
			set
			{
				// Each assignment builds a fresh browser and only then removes the old one, so the
				// panel is never left without a browser while the new document loads.
				WebBrowser oldControl = browserControl;
				if (oldControl != null)
				{
					// Unhooked so the old browser's late DocumentCompleted cannot recolor or lock
					// the new one, since the handler always reads the current field.
					oldControl.DocumentCompleted -= browserControl_DocumentCompleted;
				}
				SetupBrowserControl();
				if (oldControl != null)
				{
					browserControl.ScrollBarsEnabled = oldControl.ScrollBarsEnabled;
				}
				// The value goes through string.Format, so literal braces in the text must be
				// doubled or Format throws; the text is inserted as raw HTML, not escaped.
				browserControl.DocumentText = string.Format(HtmlFormat, value);
				browserControl.Visible = true;
				if (oldControl != null)
				{
					Controls.Remove(oldControl);
					oldControl.Dispose();
				}
			}
		}


		/// <summary>
		/// Gets or sets visibility of the vertical scrollbar.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[DefaultValue(true)]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Gets or sets visibility of the vertical scrollbar.")]
		public bool VerticalScrollbarVisibility
		{
			get { return browserControl.ScrollBarsEnabled; }
			set { browserControl.ScrollBarsEnabled = value; }
		}


		/// <summary>
		/// Loads the specified name of a document.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		public void LoadDocument(string fileName)
		{
			browserControl.Visible = true;
			// Pumps pending messages so the browser, just made visible, has its handle created
			// before the Url is set.
			Application.DoEvents();
			browserControl.AllowNavigation = true;
			browserControl.Url = new Uri("file:///" + fileName);
		}


		/// <summary>
		/// Loads the specified file.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="format">The format.</param>
		public void LoadDocument(string fileName, DocumentFormat format)
		{
			// Formats other than Html are ignored and nothing is loaded.
			if (format == DocumentFormat.Html)
			{
				LoadDocument(fileName);
			}
		}

		#endregion


		#region [Private] Methods

		/// <summary>
		/// Sets up the browser control.
		/// </summary>
		private void SetupBrowserControl()
		{
			browserControl = new WebBrowser
				{
					Visible = false,
					Dock = DockStyle.Fill,
					AllowNavigation = false,
					AllowWebBrowserDrop = false,
					IsWebBrowserContextMenuEnabled = false,
					MinimumSize = DefaultMinimumSize,
					WebBrowserShortcutsEnabled = false,
					ScrollBarsEnabled = true
				};
			browserControl.DocumentCompleted += browserControl_DocumentCompleted;
			browserControl.ForeColor = ForeColor;
			// A transparent back color is not passed to the browser; the color set during the
			// constructor, before any skin is applied, is usually transparent.
			if (BackColor.A != 0)
			{
				browserControl.BackColor = BackColor;
			}
			Controls.Add(browserControl);
		}


		/// <summary>
		/// Handles the DocumentCompleted event of the browserControl control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="WebBrowserDocumentCompletedEventArgs"/> instance containing the event data.</param>
		private void browserControl_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			if (browserControl.Document != null)
			{
				browserControl.Document.ForeColor = ForeColor;
				browserControl.Document.BackColor = BackColor;
				// Navigation is switched off again once a page has loaded, so links clicked in the
				// help text do not leave the page; LoadDocument turns it on only for its own load.
				browserControl.AllowNavigation = false;
			}
		}

		#endregion


		#region Data members

		private WebBrowser browserControl;

		#endregion


		#region Html Formatting

		private const string HtmlMargin = "margin:4pt 4pt 4pt 2pt;";
		private const string HtmlPadding = "padding:0pt 0pt 0pt 0pt;";
		private const string HtmlBodyStyle = "style=" + "\"font:normal 8.25pt Tahoma;" +
			"text-align:left;" +
			"text-indent:0pt;" +
			HtmlPadding +
			HtmlMargin + "\"";

		private const string HtmlParagraphStyle = "style=" + "\"line-height:1em;" +
			"margin-top:0em;" +
			"margin-bottom:0em" + "\"";

		private const string HtmlPrefix = "<HTML>" +
			"<BODY " + HtmlBodyStyle + ">" +
			"<P " + HtmlParagraphStyle + ">";

		private const string HtmlPostfix = "</P></BODY></HTML>";

		private const string HtmlFormat = HtmlPrefix + "{0}" + HtmlPostfix;

		#endregion
	}

}
