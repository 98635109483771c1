using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using CalraZo;

namespace CalraZo.Editor
{
    /// <summary>
    /// 用于 List&lt;string&gt; 文件列表编辑的类型编辑器
    /// </summary>
    [ToolboxItem(false)]
    public class FileListEditor : UITypeEditor
    {
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // 编辑样式：按钮 + 模态对话框
            return UITypeEditorEditStyle.Modal;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object? EditValue(ITypeDescriptorContext context,
                                          IServiceProvider provider,
                                          object value)
        {
            // A value that is not a List<string> is returned as passed in.
            if(value is not List<string> files)
            {
                return value; // 实例类型不符，直接返回原值
            }
            // FileListForm rewrites the same list instance on OK; Cancel leaves it as it was.
            using var form = new FileListForm(files);
            form.ShowDialog();
            return files;
        }
    }
}
