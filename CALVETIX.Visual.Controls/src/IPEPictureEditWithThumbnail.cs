/*
 * Extends a picture edit with an optional separate full-size image: when one is set, the control
 * shows a zoom-in cursor, and a click opens a tool-window preview of that image. The click handler
 * fills the nested preview form with the image and the screen point of the click, shows it, and
 * pumps messages until the preview loses focus, then disposes it. The preview form's setter first
 * sizes the form to the image's native size. Its OnLoad then shrinks that size to fit the working
 * area of the screen under the click and centres the window there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using DevExpress.Utils;
using DevExpress.Skins;
using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    public class IPEPictureEditWithThumbnail : IPEPictureEdit
    {
        /// <summary>
        /// The image setter and MouseClickLocation must both be assigned before Show, because
        /// OnLoad reads the picture size and the click point.
        /// </summary>
        protected class IPEPicturePreviewForm : XtraForm
        {
            readonly PictureEdit _pictureEdit1;

            public IPEPicturePreviewForm()
            {
                _pictureEdit1 = new PictureEdit();
                ((System.ComponentModel.ISupportInitialize)(this._pictureEdit1.Properties)).BeginInit();
                this.SuspendLayout();
                // 
                // _pictureEdit1
                // 
                this._pictureEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
                this._pictureEdit1.Location = new System.Drawing.Point(0, 0);
                this._pictureEdit1.Name = "_pictureEdit1";
                this._pictureEdit1.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                this._pictureEdit1.Properties.ReadOnly = true;
                this._pictureEdit1.Properties.ShowMenu = false;
                this._pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
                this._pictureEdit1.Size = new Size(300, 200);
                this._pictureEdit1.TabIndex = 0;
                // 
                // IPEPicturePreviewForm
                // 
                this.AutoSize = true;
                this.ClientSize = new System.Drawing.Size(300, 200);
                this.ControlBox = false;
                this.Controls.Add(this._pictureEdit1);
                this.FormBorderEffect = FormBorderEffect.Default;
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
                this.Name = "IPEPicturePreviewForm";
                this.ShowInTaskbar = false;
                ((System.ComponentModel.ISupportInitialize)(this._pictureEdit1.Properties)).EndInit();
                this.ResumeLayout(false);
            }
            
            public Image FullImage
            {
                get
                {
                    return _pictureEdit1.Image;
                }

                set
                {
                    _pictureEdit1.Image = value;
                    // The form takes the image's native pixel size here, and OnLoad later reads it
                    // back from the picture control to decide whether to scale down.
                    _pictureEdit1.Size = value.Size;
                    ClientSize = value.Size;
                }
            }

            /// <summary>
            /// This is a screen coordinate; GetScreenBounds compares it against Screen.Bounds.
            /// </summary>
            public Point MouseClickLocation { get; set; }

            protected override void OnLoad(EventArgs e)
            {
                Rectangle screenBounds = GetScreenBounds();

                // SizeFromClientSize returns the outer window size for a given client size.
                // Subtracting the area itself leaves the border and title thickness, so
                // maximumImageBoundsSize is the largest client area that fits.
                Size totalDecoration = SizeFromClientSize(screenBounds.Size);
                Size decorationExcessSize = new Size(totalDecoration.Width - screenBounds.Width,
                    totalDecoration.Height - screenBounds.Height);
                Size maximumImageBoundsSize = new Size(screenBounds.Size.Width - decorationExcessSize.Width,
                    screenBounds.Size.Height - decorationExcessSize.Height);

                int imageWidth = _pictureEdit1.Size.Width;
                int imageHeight = _pictureEdit1.Size.Height;
                // Each factor exceeds 1 only when that side overflows. For example, a 1600x900
                // image in 1200x800 bounds gives 1.333 and 1.125, so the larger one is used and
                // the image becomes 1200x675, keeping its aspect ratio.
                double coefWidth = imageWidth > maximumImageBoundsSize.Width ? (double)imageWidth / maximumImageBoundsSize.Width : 1;
                double coefHeight = imageHeight > maximumImageBoundsSize.Height ? (double)imageHeight / maximumImageBoundsSize.Height : 1;
                double coef = Math.Max(coefWidth, coefHeight);
                if (coef > 1)
                {
                    imageWidth = (int)Math.Round(imageWidth / coef, 0, MidpointRounding.AwayFromZero);
                    imageHeight = (int)Math.Round(imageHeight / coef, 0, MidpointRounding.AwayFromZero);
                }

                SetClientSizeCore(imageWidth, imageHeight);

                // This centres the client-sized area within the usable bounds, offset by the
                // chosen screen's working-area origin.
                int fromLeft = screenBounds.Left + (maximumImageBoundsSize.Width - imageWidth) / 2;
                int fromTop = screenBounds.Top + (maximumImageBoundsSize.Height - imageHeight) / 2;
                SetDesktopLocation(fromLeft, fromTop);
                base.OnLoad(e);
            }

            /// <summary>
            /// Returns the working area of the first screen containing the click point that is at
            /// least 800x600. The width of 32768 acts as a marker meaning no screen matched.
            /// </summary>
            Rectangle GetScreenBounds()
            {
                int width = 32768;
                int height = 32768;

                int minLeft = 0;
                int minTop = 0;

                foreach (Screen scr in Screen.AllScreens)
                    if (scr.Bounds.Left <= MouseClickLocation.X)
                        if (scr.Bounds.Right > MouseClickLocation.X)
                            if (scr.Bounds.Top <= MouseClickLocation.Y)
                                if (scr.Bounds.Bottom > MouseClickLocation.Y)
                                    if (scr.WorkingArea.Width >= 800)
                                        if (scr.WorkingArea.Height >= 600)
                                        {
                                            minLeft = scr.WorkingArea.X;
                                            minTop = scr.WorkingArea.Y;
                                            width = Math.Min(width, scr.WorkingArea.Width);
                                            height = Math.Min(height, scr.WorkingArea.Height);
                                            break;
                                        }

                // If no screen qualified, this falls back to an 800x600 area at the origin.
                if (width > 32000)
                {
                    width = 800;
                    height = 600;
                }

                return new Rectangle(minLeft, minTop, width, height);
            }
        }

        Image _fullImage = null;
        /// <summary>
        /// This is the cursor reported while a full image is set. The click handler switches it to
        /// the default cursor while the preview is open.
        /// </summary>
        Cursor _activeCursor = DragCursors.ZoomInCursor;

        public IPEPictureEditWithThumbnail()
        {
        }

        public override void AdaptToSkin(Skin currentSkin)
        {
        }

        public Image FullImage
        {
            get
            {
                return _fullImage;
            }

            set
            {
                _fullImage = value;
            }
        }

        /// <summary>
        /// The setter discards every assignment. The getter reports the default cursor when there
        /// is no full image, and otherwise the current active cursor.
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                if (_fullImage == null)
                    return Cursors.Default;
                else
                    return _activeCursor;
            }

            set
            {
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (FullImage == null)
            {
                return;
            }

            try
            {
                // Writing through base.Cursor is needed here because this class's own setter
                // ignores values.
                _activeCursor = Cursors.Default;
                base.Cursor = _activeCursor;

                using (IPEPicturePreviewForm f = CreatePreviewForm())
                {
                    f.FullImage = FullImage;
                    f.MouseClickLocation = PointToScreen(e.Location);
                    f.Show(this);
                    f.Focus();

                    // This acts as a hand-made modal wait. Every 100 ms, DoEvents lets the preview
                    // and the rest of the UI process messages. Once focus leaves the preview, the
                    // loop ends and the using block disposes the form.
                    while (f.ContainsFocus)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }
            }
            finally
            {
                // The finally block restores the zoom-in cursor even if showing the preview
                // throws; the Cursor getter picks it up on the next read.
                _activeCursor = DragCursors.ZoomInCursor;
            }
        }

        /// <summary>
        /// A derived control can override this to supply a subclass of the preview form.
        /// </summary>
        protected virtual IPEPicturePreviewForm CreatePreviewForm()
        {
            return new IPEPicturePreviewForm();
        }
    }
}
