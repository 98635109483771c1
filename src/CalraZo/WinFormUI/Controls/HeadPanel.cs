/*
 * A Panel subclass that adds no behaviour of its own; its constructor is empty.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace CalraZo.WinFormUI.Controls
{
    public class HeadPanel : Panel
    {
        #region - Constructor -

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HeadPanel()
        {
        }

        #endregion
    }
}
