using System;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.Other;
using NPOI.SS.UserModel;
using CalraZo.Core.Tasks;
using CalraZo.Core.Providers;
using NPOI.XWPF.UserModel;
using CalraZo.Utils.IO;

namespace DocDataFillTasks;

/// <summary>
/// Task that fills one Word document for each spreadsheet row, using the DocDataFillParam settings.
/// </summary>
internal class DocDataFillTask : OutMultiFileDataTask<DocDataFillParam>, IDataAnalysisTask<DocDataFillParam>, IDataAnalysisTask
{
    public DocDataFillTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    /// <summary>
    /// For each data row of sheet SheetIndex after StartRow in each workbook, fills a copy of the
    /// template by the fill rules and saves it in OutDir under the name built by the file-name rules
    /// (the workbook name and row number when none are set).
    /// </summary>
    public override bool Start(Func<ReportProgress, bool> progress)
    {
        var template = File.ReadAllBytes(Param.TemplateFile);
        for (int i = 0; i < SrcFiles.Length; i++)
        {
            if (!progress(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
            var sheet = ExcelReaderHelper.OpenExcel(SrcFiles[i]).GetSheetAt(Param.SheetIndex);
            foreach (var row in sheet.GetRowIter(Math.Max(Param.StartRow - 1, 0)).Where(row => row.Cells.Any(c => !string.IsNullOrWhiteSpace(c.ToString()))))
            {
                var r = row.RowNum;
                var document = new XWPFDocument(new MemoryStream(template));
                if (!RuleMatchHelper.FillWordFile(Param.ValueFileRules ?? [], sheet, r, document))
                {
                    if (!progress(new ReportProgress(SrcFiles.Length, i + 1, $"{SrcFiles[i]} 第{r + 1}行填充失败"))) return false;
                    continue;
                }
                var name = RuleMatchHelper.OutputFileName(Param.FileNameOutputRules ?? [], sheet, r, SrcFiles[i]);
                if (string.IsNullOrWhiteSpace(name)) name = $"{Path.GetFileNameWithoutExtension(SrcFiles[i])}_{r + 1}";
                WriteTargetFile(document, Path.Combine(OutDir, name + ".docx"));
            }
        }
        return true;
    }
}
