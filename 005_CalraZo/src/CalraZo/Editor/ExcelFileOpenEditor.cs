using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using CalraZo;
using CalraZo.Mdgat;
using CalraZo.Public.Export;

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
            // Any value that is not a BaseMdgat is handed back unchanged, so the grid keeps what
            // it had.
            if(value is not BaseMdgat t)
            {
                return value;
            }
            
            string result;

            // A missing workbook lets the user pick one. An existing workbook is opened instead,
            // and the stored path stays as it is.
            if(!File.Exists(t.WorkbookPath))
            {
                // 如果文件不存在，则使用 OpenFileDialog 选择 Excel 文件
                OpenFileDialog dlg = new()
                {
                    Filter = "Excel Workbook|*.xlsx;*.xlsm"
                };
                if(dlg.ShowDialog() != DialogResult.OK)
                {
                    // On cancel the current workbook path is returned, not the value passed in.
                    return t.WorkbookPath;
                }
                result = dlg.FileName;
            }
            else
            {
                // 如果文件已存在，则使用默认应用程序打开该文件
                RemoteOperate.LaunchFile(t.WorkbookPath);
                // The file is only launched here. The path returned is the same one that was
                // already stored.
                return t.WorkbookPath;
            }

            // 返回选中的文件路径
            return result;
        }
    }
}
