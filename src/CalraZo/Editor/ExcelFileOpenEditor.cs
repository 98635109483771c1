using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CalraZo;

namespace CalraZo.Editor
{
    [ToolboxItem(false)]
    public class ExcelFileOpenEditor : UITypeEditor
    {
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override UITypeEditorEditStyle GetEditStyle(
            ITypeDescriptorContext context)
        {
            // 编辑样式：按钮 + 模态对话框
            return UITypeEditorEditStyle.Modal;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object? EditValue(
            ITypeDescriptorContext context,
            IServiceProvider provider,
            object value)
        {
            var path = value as string;
            
            string result;

            // A missing workbook lets the user pick one. An existing workbook is opened instead,
            // and the stored path stays as it is.
            if(!File.Exists(path))
            {
                // 如果文件不存在，则使用 OpenFileDialog 选择 Excel 文件
                using OpenFileDialog dlg = new()
                {
                    Filter = "Excel Workbook|*.xlsx;*.xlsm;*.xls"
                };
                if(dlg.ShowDialog() != DialogResult.OK)
                {
                    // On cancel the current path is returned.
                    return path;
                }
                result = dlg.FileName;
            }
            else
            {
                // 如果文件已存在，则使用默认应用程序打开该文件
                RemoteOperate.LaunchFile(path);
                // The file is only launched here. The path returned is the same one that was
                // already stored.
                return path;
            }

            // 返回选中的文件路径
            return result;
        }
    }
}
