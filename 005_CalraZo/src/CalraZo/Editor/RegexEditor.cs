using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using CalraZo;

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
        /// The style above is Modal, so the grid shows a button. Pressing it opens no dialog, and
        /// the value is returned unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object? EditValue(ITypeDescriptorContext context,
                                          IServiceProvider provider,
                                          object value)
        {
            return value;
        }
    }
}
