/*
 * Property-grid editor that edits a regular-expression pattern as plain text in a small dialog
 * built on each call. Enter or OK returns the typed text. Esc, Cancel or closing the dialog
 * returns the original value object.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CalraZo;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    ///  属性窗口正则编辑器
    /// </summary>
    [ToolboxItem(false)]
    public class RegexEditor : UITypeEditor
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            => UITypeEditorEditStyle.Modal;

        /// <summary>
        /// The style above is Modal, so the grid shows a button. Pressing it opens a dialog to edit
        /// the pattern; Cancel returns the value unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object? EditValue(ITypeDescriptorContext context,
                                          IServiceProvider provider,
                                          object value)
        {
            // The form is disposed by the using declaration when the method returns, and its child
            // controls go with it.
            using var form = new Form { Text = "正则表达式", Size = new System.Drawing.Size(500, 160), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false };
            // A value that is not a string gives an empty box; Dock Top stretches the box across
            // the form's width.
            var text = new TextBox { Text = value as string, Dock = DockStyle.Top };
            var ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(300, 80) };
            var cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(390, 80) };
            form.Controls.AddRange([text, ok, cancel]);
            (form.AcceptButton, form.CancelButton) = (ok, cancel);
            // The result is read from the text box after the dialog closes but before the form is
            // disposed; the typed text is not checked here.
            return form.ShowDialog() == DialogResult.OK ? text.Text : value;
        }
    }
}
