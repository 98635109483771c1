/*
 * Copies every sheet of each source workbook into a new workbook from NewWorkbookLike, written to
 * OutDir as source name, underscore, sheet name and extension. Formulas are kept unless a
 * ContentSheetSplitParam says otherwise.
 */
using System;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Tasks;
using NPOI.SS.UserModel;
using CalraZo.Utils.IO;

namespace SheetSplitTasks;

internal class SheetSplitTask : OutMultiFileDataTask, IExcelOutMultiFileTask, IDataAnalysisTask
{
    public SheetSplitTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    /// <summary>
    /// Null when Param holds another parameter type, which makes Start keep formulas.
    /// </summary>
    private ContentSheetSplitParam SplitParam
    {
        get
        {
            return Param as ContentSheetSplitParam;
        }
        set
        {
            Param = value;
        }
    }

    /// <summary>
    /// Each sheet of each workbook becomes its own workbook of the same format in OutDir.
    /// </summary>
    public override bool Start(Func<ReportProgress, bool> progress)
    {
        for (int i = 0; i < SrcFiles.Length; i++)
        {
            if (!progress(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
            var book = ExcelReaderHelper.OpenExcel(SrcFiles[i]);
            for (int s = 0; s < book.NumberOfSheets; s++)
            {
                var (output, extension) = NewWorkbookLike(book);
                CopySheet(book.GetSheetAt(s), output.CreateSheet(book.GetSheetName(s)), SplitParam?.KeepFormulas ?? true);
                // Sheet names go into the file name unchanged: sheet Jan of sales.xlsx gives
                // sales_Jan plus the extension.
                WriteTargetFile(output, Path.Combine(OutDir, $"{Path.GetFileNameWithoutExtension(SrcFiles[i])}_{book.GetSheetName(s)}{extension}"));
            }
        }
        return true;
    }
}
