/*
 * Checks each workbook against the configured rules one rule at a time and writes every failure as
 * a row of a single result workbook at TargetFile. Start collects ValidateResult items,
 * PrepareResultData and GetTableFields shape them into columns for FillSheet, and rows whose rule
 * carries a background colour are then refilled with it.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using CalraZo.Styles;
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using CalraZo.Utils.IO;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using CalraZo.Core.Providers;

namespace FileValidateTasks
{
    /// <summary>
    /// Excel文件内容校验
    /// </summary>
    class FileValidateTask : ExcelOutSingFileTask<FileValidateParam>, IDataAnalysisTask<FileValidateParam>, IDataAnalysisTask
    {
        public FileValidateTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        /// <summary>
        /// Runs the rules in order on each workbook (a failed rule with IsBreak ends that file)
        /// and writes every failure as one row, coloured with its rule's background colour.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> reportProgress)
        {
            var results = new List<ValidateResult>();
            for (int i = 0; i < SrcFiles.Length; i++)
            {
                // A false answer from the progress callback ends the run with no result file
                // written.
                if (!reportProgress(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
                var book = ExcelReaderHelper.OpenExcel(SrcFiles[i]);
                foreach (var rule in Param.ValidateRules ?? [])
                {
                    // Each rule is run alone so the loop can stop right after an IsBreak rule
                    // fails; the break ends only this file's rules, and later files are still
                    // checked.
                    var failures = RuleMatchHelper.ValidateContent([rule], book, SrcFiles[i]);
                    // The full path is replaced by the bare file name in the report.
                    failures.ForEach(r => r.FileName = Path.GetFileName(SrcFiles[i]));
                    results.AddRange(failures);
                    if (failures.Count > 0 && rule.IsBreak) break;
                }
            }
            // The output format follows TargetFile's extension: .xls gets the older binary HSSF
            // workbook, anything else an XLSX workbook.
            IWorkbook output = FileHelper.GetFileNameExtension(TargetFile) == ".xls" ? new HSSFWorkbook() : new XSSFWorkbook();
            var sheet = output.CreateSheet(SharedConfig.ResultSheetName ?? "校验结果");
            FillSheet(sheet, PrepareResultData(results), GetTableFields(), true, true);
            // Result r sits on sheet row r + 1, one below the row of field names.
            for (int r = 0; r < results.Count; r++)
            {
                // Rows whose rule or colour is null keep FillSheet's styling.
                if (results[r].Rule?.BackgroundColor is not { } color) continue;
                foreach (var cell in sheet.GetRow(r + 1).Cells)
                {
                    // A new style per cell leaves the shared original style, and so the other
                    // rows, unchanged.
                    var style = output.CreateCellStyle();
                    style.CloneStyleFrom(cell.CellStyle);
                    cell.CellStyle = style.SetFillColor(color, output);
                }
            }
            WriteTargetFile(output, TargetFile);
            return true;
        }
        
        /// <summary>
        /// 准备成果数据
        /// </summary>
        /// <param name="results"></param>
        /// <returns></returns>
        private List<Dictionary<string, object>> PrepareResultData(List<ValidateResult> results)
        {
            return results.ConvertAll(r => new Dictionary<string, object>
            {
                ["文件名"] = r.FileName, ["校验规则"] = r.RuleName, ["工作表"] = r.SheetName,
                ["行号"] = r.RowIndex, ["列号"] = r.ColIndex, ["校验信息"] = r.InfoString
            });
        }

        /// <summary>
        /// 获取表达相关字段信息
        /// </summary>
        /// <returns></returns>
        private List<TableFieldInfo> GetTableFields()
        {
            return new[] { "文件名", "校验规则", "工作表", "行号", "列号", "校验信息" }.Select(name => new TableFieldInfo { Name = name }).ToList();
        }
    }
}
