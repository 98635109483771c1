using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalraZo.Editor
{
    /// <summary>
    /// 文件选择编辑器，提供单文件选择
    /// </summary>
    [ToolboxItem(false)]
    public class FileSelectEditor : UITypeEditor
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // 编辑样式：按钮 + 模态对话框
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Video types are listed first, so they are the default filter. All files can still be
        /// picked with the second filter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object? EditValue(ITypeDescriptorContext context,
                                          IServiceProvider provider,
                                          object value)
        {
            // 创建文件选择对话框
            using OpenFileDialog dlg = new()
            {
                Filter = "视频文件|*.mp4;*.avi;*.mkv;*.mov;*.wmv;*.flv;*.webm;*.m4v|所有文件 (*.*)| *.*",
                Title = "选择视频文件",
                Multiselect = false,
                InitialDirectory = value is string { Length: > 0 } file ? Path.GetDirectoryName(file) : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)
            };

            // On cancel a string value is kept. Any other value, including null, becomes an empty
            // string.
            return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : (value as string) ?? string.Empty;
        }
    }
}
