/*
 * Converts each selected workbook into a new .xlsx. For every file, Start reports progress, opens
 * the source with ExcelReaderHelper.OpenExcel, creates a same-named target sheet for each source
 * sheet in index order, fills it with CopySheet, and writes the result under the source's base
 * name with .xlsx through OutputPath.
 */
using ExcelOutputTasks;
using NPOI.SS.Formula.Functions;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using CalraZo.Utils.IO;

namespace ExcelOutputTasks;

/// <summary>
/// XLS文件转XLSX文件类
/// </summary>
internal class ExcelOutputTask : OutMultiFileDataTask, IExcelOutMultiFileTask, IDataAnalysisTask
{
    public ExcelOutputTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    /// <summary>
    /// 逐个把添加的 .xls 文件的全部工作表（值、公式、样式、合并区域、列宽）复制为新的 .xlsx；回调返回 false 时停止。
    /// </summary>
    public override bool Start(Func<ReportProgress, bool> reportProgressEvent)
    {
        for (int i = 0; i < SrcFiles.Length; i++)
        {
            // A false reply from the callback stops the run before this file is opened and makes
            // Start return false.
            if (!reportProgressEvent(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
            var source = ExcelReaderHelper.OpenExcel(SrcFiles[i]);
            IWorkbook target = new XSSFWorkbook();
            for (int s = 0; s < source.NumberOfSheets; s++)
            {
                CopySheet(source.GetSheetAt(s), target.CreateSheet(source.GetSheetName(s)));
            }
            WriteTargetFile(target, OutputPath(SrcFiles[i], Path.GetFileNameWithoutExtension(SrcFiles[i]) + ".xlsx"));
        }
        return true;
    }
}
