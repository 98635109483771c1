/*
 * Property-grid editor for a folder path held as a string. It shows a FolderBrowserDialog that
 * starts at the current value and returns the chosen folder on OK. Otherwise it returns the value
 * cast to string, so on cancel a value that is not a string comes back as null.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace CalraZo.Editor
{
    /// <summary>
    /// 文件夹选择编辑器，用于在属性网格中编辑字符串文件夹路径
    /// 使用 FolderBrowserDialog 对话框进行文件夹选择
    /// </summary>
    [ToolboxItem(false)]
    public class FolderSelectEditor : UITypeEditor
    {
        /// <summary>
        /// Modal makes the grid show a button, and pressing it calls EditValue.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // 编辑样式：按钮 + 模态对话框
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// 重写 EditValue 方法
        /// 此方法用于打开文件夹选择对话框，并将用户选择的路径返回给属性
        /// </summary>
        /// <param name="context">属性编辑上下文</param>
        /// <param name="provider">服务提供器</param>
        /// <param name="value">当前属性的值</param>
        /// <returns>用户选择的文件夹路径，如果用户取消则返回原始值</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object? EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // 确保传入值为字符串类型，使用初始目录
            using FolderBrowserDialog dlg = new () { SelectedPath = value as string };
            
            // 显示文件夹对话框
            return dlg.ShowDialog() == DialogResult.OK ? dlg.SelectedPath : value as string;
        }
    }
}
