/*
 * Compares each selected workbook cell by cell with the original of the same file name, marks
 * differing cells in a copy written to OutDir, and gathers every difference into one summary
 * workbook. Start pairs the files, CompareFiles walks sheets, rows and columns, CompareCell
 * colours and annotates each differing cell, and PrepareResultData with GetTableFields turn the
 * results into summary rows.
 */
using NPOI.SS.Formula.Functions;
using NPOI.SS.Formula.PTG;
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using CalraZo.Utils.IO;
using CalraZo.Utils.Utils;
using CalraZo.Styles;
using System;
using System.Collections.Generic;
using NPOI.SS.Util;

namespace FileCompareTasks
{
    /// <summary>
    /// 批量比较Excel文件内容
    /// </summary>
    class FileCompareTask : OutMultiFileDataTask<FileCompareParam>, IDataAnalysisTask<FileCompareParam>, IDataAnalysisTask
    {
        public FileCompareTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        /// <summary>
        /// The progress callback returns a bool, so any progress report made here yields a value
        /// the task can check before it continues.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> reportProgress)
        {
            // Each target is paired with the original of the same file name in DestFiles.
            var results = new List<CompareResult>();
            for (int i = 0; i < SrcFiles.Length; i++)
            {
                // A false answer from the progress callback stops the run before any summary is
                // written.
                if (!reportProgress(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
                var name = Path.GetFileName(SrcFiles[i]);
                // Pairing ignores folders and case, so a.XLSX matches A.xlsx; with duplicate names
                // the first DestFiles entry wins, and a null DestFiles counts as empty.
                var original = (Param.DestFiles ?? []).FirstOrDefault(f => string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase));
                // An unpaired file still gets one summary row, holding only its name and this
                // remark.
                if (original == null) results.Add(new CompareResult { FileName = name, Remark = "未找到同名的原始文件" });
                else results.AddRange(CompareFiles(SrcFiles[i], original));
            }
            return WriteFile(PrepareResultData(results), GetTableFields(), true, Path.Combine(OutDir, "比较结果.xlsx"), reportProgress);
        }

        /// <summary>
        /// 比较两个Excel文件
        /// </summary>
        /// <param name="file1"></param>
        /// <param name="file2"></param>
        /// <returns></returns>
        private List<CompareResult> CompareFiles(string file1, string file2)
        {
            // file1 is the target: its copy in OutDir gets the differing cells marked.
            IWorkbook target = ExcelReaderHelper.OpenExcel(file1), original = ExcelReaderHelper.OpenExcel(file2);
            var results = new List<CompareResult>();
            foreach (var sheet in ChosenSheets(target, Param.SheetIndex))
            {
                var source = original.GetSheet(sheet.SheetName);
                // Sheets pair by name, not position; a target sheet missing from the original is
                // skipped without a result row.
                if (source == null) continue;
                // LastRowNum is a zero-based index, hence the inclusive bound; taking the larger
                // of the two sheets visits rows that exist on only one side, with the missing row
                // read as null.
                for (int r = 0; r <= Math.Max(sheet.LastRowNum, source.LastRowNum); r++)
                {
                    var targetRow = sheet.GetRow(r);
                    var sourceRow = source.GetRow(r);
                    // LastCellNum is one past the last cell index: a target row ending at column C
                    // (3) and an original ending at E (5) give columns 0 to 4.
                    int columns = Math.Max(targetRow?.LastCellNum ?? 0, sourceRow?.LastCellNum ?? 0);
                    for (int c = 0; c < columns; c++)
                    {
                        var srcCell = sourceRow?.GetCell(c);
                        var targetCell = targetRow?.GetCell(c);
                        // Text maps a missing cell to an empty string, so an absent cell counts as
                        // equal to an empty one.
                        if (Text(srcCell) == Text(targetCell)) continue;
                        // Marking needs a real cell, so a missing row and cell are created here,
                        // before NewValue is read, which leaves NewValue empty for them.
                        targetCell ??= (targetRow ??= sheet.CreateRow(r)).CreateCell(c);
                        results.Add(new CompareResult
                        {
                            FileName = Path.GetFileName(file1), SheetName = sheet.SheetName,
                            Cell = new CellReference(r, c).FormatAsString(), OriginalValue = Text(srcCell), NewValue = Text(targetCell)
                        });
                        CompareCell(srcCell, targetCell);
                    }
                }
            }
            WriteTargetFile(target, Path.Combine(OutDir, Path.GetFileName(file1)));
            return results;
        }

        private static string Text(ICell cell) => cell?.ToString() ?? string.Empty;

        /// <summary>
        /// 比较 Excel文件 单个单元格，不一致则按设定的标注规则进行标记
        /// </summary>
        /// <param name="srcCell"></param>
        /// <param name="targetCell"></param>
        /// <returns></returns>
        private bool CompareCell(ICell srcCell, ICell targetCell)
        {
            if (Text(srcCell) == Text(targetCell)) return true;
            var color = Param.BackgroundColor ?? System.Drawing.Color.LightYellow;
            // The cloned style keeps the cell's format while changing only its fill; editing the
            // shared existing style would recolour every cell that uses it.
            var style = targetCell.Sheet.Workbook.CreateCellStyle();
            style.CloneStyleFrom(targetCell.CellStyle);
            targetCell.CellStyle = style.SetFillColor(color, targetCell.Sheet.Workbook);
            if (Param.IsAnnotations) targetCell.SetNote("原始内容：" + Text(srcCell));
            return false;
        }

        /// <summary>
        /// 准备成果数据
        /// </summary>
        /// <param name="results"></param>
        /// <returns></returns>
        private List<Dictionary<string, object>> PrepareResultData(List<CompareResult> results)
        {
            // Keys must match the GetTableFields names; rows for unpaired files leave all but file
            // name and remark null.
            return results.ConvertAll(r => new Dictionary<string, object>
            {
                ["文件名"] = r.FileName, ["工作表"] = r.SheetName, ["单元格"] = r.Cell,
                ["原始值"] = r.OriginalValue, ["新值"] = r.NewValue, ["备注"] = r.Remark
            });
        }

        /// <summary>
        /// 获取表达相关字段信息
        /// </summary>
        /// <returns></returns>
        private List<TableFieldInfo> GetTableFields()
        {
            return new[] { "文件名", "工作表", "单元格", "原始值", "新值", "备注" }.Select(name => new TableFieldInfo { Name = name }).ToList();
        }

    }
}
