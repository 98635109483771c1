using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalraZo.Editor
{
    [ToolboxItem(false)]
    public class WordFileOpenEditor : UITypeEditor
    {
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override UITypeEditorEditStyle GetEditStyle(
            ITypeDescriptorContext context)
        {
            // 编辑样式：按钮 + 模态对话框
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// The dialog opens every time, whatever the current value is. Only the chosen file name is
        /// returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object? EditValue(
            ITypeDescriptorContext context,
            IServiceProvider provider,
            object value)
        {
            // 使用 OpenFileDialog 选择 Word 文件
            using OpenFileDialog dlg = new()
            {
                Filter = "Word 文档|*.docx;*.docm;*.doc"
            };
            // Cancelling returns the original value, so the property does not change.
            if(dlg.ShowDialog() != DialogResult.OK)
            {
                return value;
            }

            // 返回选中的文件路径
            return dlg.FileName;
        }
    }
}
