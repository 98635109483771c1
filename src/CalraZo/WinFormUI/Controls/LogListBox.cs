/*
 * Shows log lines in a list box, each coloured by its level. The constructor switches the control
 * to owner drawing, so OnDrawItem paints every row. OnDrawItem casts each row to LogListBoxItem
 * and draws its Text with a brush in TextColor. LogListBoxItem stores the text, level and time.
 * Its label, colour and font style are computed from LogType on each read rather than stored, so
 * they always follow the current level.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

using CalraZo.WinFormUI.Controls.Enums;

namespace CalraZo.WinFormUI.Controls
{
    /// <summary>
    /// List box that draws each LogListBoxItem in the colour of its level. Every item must be a
    /// LogListBoxItem, or the cast fails.
    /// </summary>
    public class LogListBox : ListBox
    {
        #region - Constructor -

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogListBox()
        {
            // Fixed owner drawing makes the control call OnDrawItem for each row at one shared
            // item height instead of drawing the text itself; without it the override below would
            // not be used to paint rows.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        #endregion

        #region - On Event -

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Indexes outside the items, such as -1 for an empty list, are left to the base
            // drawing.
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                base.OnDrawItem(e);
                return;
            }

            LogListBoxItem item = (LogListBoxItem)Items[e.Index];
            // The background goes down first so the selected-row highlight sits behind the text;
            // painting it after DrawString would hide the string.
            e.DrawBackground();

            // Only Text is painted, so the level label and time appear in the row only if the
            // caller has put them into the text.
            string logText = item.Text;

            using SolidBrush solidBrush = new SolidBrush(item.TextColor);

            // GenericTypographic draws the text without the extra default padding.
            e.Graphics.DrawString(logText, e.Font, solidBrush, e.Bounds, StringFormat.GenericTypographic);
            // The base call comes after the custom painting and raises the DrawItem event, so any
            // attached handlers still run and draw over this row.
            base.OnDrawItem(e);
        }

        #endregion
    }

    /// <summary>
    /// One log line. When the time or level is not passed, it keeps the type's default value.
    /// </summary>
    public class LogListBoxItem
    {
        #region - Field -

        private DateTime time;
        private LogType logType;
        private string text;

        #endregion

        #region - Constructor -

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogListBoxItem(string text)
        {
            Text = text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogListBoxItem(string text, LogType logType)
        {
            Text = text;
            this.LogType = logType;
        }

        /// <summary>
        /// This is the only constructor that sets Time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogListBoxItem(string text, LogType logType, DateTime time)
        {
            this.Text = text;
            this.LogType = logType;
            this.Time = time;
        }

        #endregion

        #region - Property -

        public DateTime Time
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => time;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => time = value;
        }

        /// <summary>
        /// An undefined level value throws rather than showing a label, and TextColor and FontStyle
        /// do the same.
        /// </summary>
        public string LogTypeText
        {
            // Computed from the current level on each read, for example Warn gives "[警告]".
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => LogType switch
            {
                Enums.LogType.Debug => "[调试]",
                Enums.LogType.Info => "[信息]",
                Enums.LogType.Success => "[成功]",
                Enums.LogType.Warn => "[警告]",
                Enums.LogType.Error => "[错误]",
                Enums.LogType.Fatal => "[致命]",
                _ => throw new Exception($"Cannot find the {nameof(LogType)}."),
            };
        }

        public LogType LogType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => logType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => logType = value;
        }

        public string Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => text;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => text = value;
        }

        /// <summary>
        /// OnDrawItem reads this on every paint, so changing LogType after the item is added
        /// changes its colour only when that row is next redrawn.
        /// </summary>
        public Color TextColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => LogType switch
            {
                Enums.LogType.Debug => Color.Gray,
                Enums.LogType.Info => Color.Black,
                Enums.LogType.Success => Color.Green,
                Enums.LogType.Warn => Color.OrangeRed,
                Enums.LogType.Error => Color.DarkRed,
                Enums.LogType.Fatal => Color.DarkViolet,
                _ => throw new Exception($"Cannot find the {nameof(LogType)}."),
            };
        }

        public FontStyle FontStyle
        {
            // Flags can combine: Warn returns Bold and Italic together, while Success, Error and
            // Fatal return Bold alone.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => LogType switch
            {
                Enums.LogType.Debug => FontStyle.Italic,
                Enums.LogType.Info => FontStyle.Regular,
                Enums.LogType.Success => FontStyle.Bold,
                Enums.LogType.Warn => FontStyle.Bold | FontStyle.Italic,
                Enums.LogType.Error => FontStyle.Bold,
                Enums.LogType.Fatal => FontStyle.Bold,
                _ => throw new Exception($"Cannot find the {nameof(LogType)}."),
            };
        }

        #endregion
    }
}
