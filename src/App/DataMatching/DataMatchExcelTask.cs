/*
 * Matches rows of the source workbooks against a lookup workbook named by Param.InputFile and
 * writes the results to TargetFile. It opens the lookup file, then every source file with a
 * progress check per file, and keeps them all open. For each output rule it builds one sheet:
 * header fields come from the first source and the lookup sheet, and each source row is matched by
 * the rule's provider.
 */
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.ContentMatchRules;
using CalraZo.Core.Tasks;
using CalraZo.Utils;
using System;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Collections.Generic;
using CalraZo.Utils.IO;

namespace App.DataMatching
{
    /// <summary>
    /// 数据匹配自定义任务
    /// </summary>
    internal class DataMatchExcelTask : ExcelOutSingFileTask<DataMatchParam>
    {
        public DataMatchExcelTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        public override bool Start(Func<ReportProgress, bool> callback)
        {
            // The lookup workbook is opened before the progress loop, so a bad InputFile fails
            // before any file is reported.
            var lookup = ExcelReaderHelper.OpenExcel(Param.InputFile);
            var sources = new List<IWorkbook>();
            for (int i = 0; i < SrcFiles.Length; i++)
            {
                // Returning false here ends the run before the output workbook exists, so no
                // target file is written.
                if (!callback(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
                sources.Add(ExcelReaderHelper.OpenExcel(SrcFiles[i]));
            }
            // A target ending in .xls gets an HSSF (binary) workbook, and any other extension gets
            // XSSF.
            IWorkbook book = FileHelper.GetFileNameExtension(TargetFile) == ".xls" ? new HSSFWorkbook() : new XSSFWorkbook();
            foreach (var rule in Param.OutputRules ?? [])
            {
                // Every source row gives one output row: its own columns and those of the lookup row
                // whose key column holds the same value (empty when no row matches).
                var target = lookup.GetSheetAt(rule.TargetSheetIndex);
                // Start rows are 1-based and the header is taken as the row just above:
                // OrgStartRow 3 gives 0-based row 1. Values of 1 or less clamp to row 0. Only the
                // first source supplies the header, and with no sources the header row is null.
                var fields = GetOutputFields(rule, sources.FirstOrDefault()?.GetSheetAt(rule.OrgSheetIndex).GetRow(Math.Max(rule.OrgStartRow - 2, 0)), target.GetRow(Math.Max(rule.TargetStartRow - 2, 0)));
                // For OrgStartRow 3 and LastRowNum 9, the range starts at 2 with count 9 - 2 + 1 =
                // 8, covering rows 2 to 9. A negative count clamps to 0, and rows missing from the
                // sheet are skipped. The provider's result is used as a List<object>.
                var rows = sources.Select(s => s.GetSheetAt(rule.OrgSheetIndex))
                    .SelectMany(sheet => Enumerable.Range(Math.Max(rule.OrgStartRow - 1, 0), Math.Max(sheet.LastRowNum - Math.Max(rule.OrgStartRow - 1, 0) + 1, 0))
                        .Select(r => (Index: r, Row: sheet.GetRow(r))))
                    .Where(x => x.Row != null)
                    .Select(x => FieldValues(fields, (List<object>)rule.Provider.MatchValues(x.Row, target)))
                    .ToList();
                // A blank SheetName gets a numbered default: with two sheets already made, the
                // name is "Sheet3".
                var sheetName = string.IsNullOrWhiteSpace(rule.SheetName) ? "Sheet" + (book.NumberOfSheets + 1) : rule.SheetName;
                FillSheet(book.CreateSheet(sheetName), rows, fields, true, true, rule);
            }
            // With no output rules the workbook would have no sheets, so one empty sheet is added
            // before saving.
            if (book.NumberOfSheets == 0) book.CreateSheet();
            WriteTargetFile(book, TargetFile);
            return true;
        }


        /// <summary>
        /// Either header row may be null. The base CreateFieldListWithTitles builds the field list
        /// from the rule's OutputColumns and those titles.
        /// </summary>
        private List<TableFieldInfo> GetOutputFields(TableMatchOutputRule outputRule, IRow headerRow, IRow matchHeaderRow)
        {
            return CreateFieldListWithTitles(outputRule.OutputColumns, headerRow, matchHeaderRow);
        }
    }
}
