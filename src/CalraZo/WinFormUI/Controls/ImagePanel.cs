/*
 * Shows an image in an inner PictureBox and resizes it with the mouse. Each wheel event scales it
 * by 10%, a plain click toggles between fitting the panel width and half that size, and a release
 * after a size change fits it again. The mouse-down handler records the width in clickZoom, and
 * the click and mouse-up handlers compare against that value, relying on WinForms raising
 * MouseDown, then MouseClick, then MouseUp. Fitting keeps the image's aspect ratio and centres the
 * box.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace CalraZo.WinFormUI.Controls
{
    public class ImagePanel : Panel
    {
        #region - Field -

        private Point mouseDownPoint;
        private PictureBox pictureBox;
        private bool _is_mouse_down;
        private int clickZoom;
        private Image image;

        #endregion

        #region - Constructor -

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImagePanel()
        {
        }

        #endregion

        #region - Property -

        public Image Image
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => image;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                image = value;

                // The box is set even for null, so the old picture is cleared. A non-null image
                // resets the box to its own pixel size, which undoes any zoom.
                pictureBox.Image = image;
                if (image == null) return;
                pictureBox.Width = image.Width;
                pictureBox.Height = image.Height;
            }
        }

        #endregion

        #region - On Event -

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPictureBoxMouseWheel(object sender, MouseEventArgs e)
        {
            var num = 0.0;
            // Only the sign of Delta counts, so each event scales by exactly 10%: a box 500 wide
            // becomes 550 when rolling up or 450 when rolling down, truncated to int.
            if (e.Delta > 0)
            {
                num++;
            }
            else
            {
                num--;
            }

            pictureBox.Width = (int)(pictureBox.Width * (1 + num / 10));
            pictureBox.Height = (int)(pictureBox.Height * (1 + num / 10));

            // The box is centred only while it is smaller than the panel in either dimension; a
            // larger box keeps its position.
            if (pictureBox.Width < Width || pictureBox.Height < Height)
            {
                pictureBox.Left = (int)(Width * 1.0 - pictureBox.Width) / 2;
                pictureBox.Top = (int)(Height * 1.0 - pictureBox.Height) / 2;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPictureBoxMouseDown(object sender, MouseEventArgs e)
        {
            clickZoom = pictureBox.Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPictureBoxMouseClick(object sender, MouseEventArgs e)
        {
            // A click with no size change toggles between two sizes. If the image is at its
            // fitted width (panel width minus 10) it is halved, otherwise it is fitted.
            if (clickZoom == pictureBox.Width)
            {
                if (clickZoom == Width - 10)
                {
                    pictureBox.Width /= 2;
                    pictureBox.Height /= 2;

                    pictureBox.Left = (int)(Width * 1.0 - pictureBox.Width) / 2;
                    pictureBox.Top = (int)(Height * 1.0 - pictureBox.Height) / 2;
                }
                else
                {
                    pictureBox.Width = (int)(Width - 10);
                    // Fitting sets the width to the panel width minus 10 and scales the height by
                    // the image's ratio: a 1000×500 image in a 510-wide panel becomes 500×250 and
                    // is then centred.
                    pictureBox.Height = (int)(1.0 * pictureBox.Width * (1.0 * pictureBox.Image.Height / pictureBox.Image.Width));

                    pictureBox.Left = (int)(Width * 1.0 - pictureBox.Width) / 2;
                    pictureBox.Top = (int)(Height * 1.0 - pictureBox.Height) / 2;
                }
                // The new width is recorded so the release that follows keeps this size.
                clickZoom = pictureBox.Width;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPictureBoxMouseUp(object sender, MouseEventArgs e)
        {
            // If the width changed between press and release, for example through a wheel turn
            // while the button is held, the image is fitted again on release.
            if (clickZoom != pictureBox.Width)
            {
                pictureBox.Width = (int)(Width - 10);
                pictureBox.Height = (int)(1.0 * pictureBox.Width * (1.0 * pictureBox.Image.Height / pictureBox.Image.Width));

                pictureBox.Left = (int)(Width * 1.0 - pictureBox.Width) / 2;
                pictureBox.Top = (int)(Height * 1.0 - pictureBox.Height) / 2;
            }
        }

        #endregion
    }
}
