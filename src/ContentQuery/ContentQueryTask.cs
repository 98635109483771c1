/*
 * Searches the source Excel files for rows matching the query rules and copies them into one
 * result workbook. Start runs DoQuery, then DoAfterAction. DoQuery appends each sheet's matching
 * rows to a result sheet, optionally preceded by a file-name title row and the copied header rows,
 * and highlights the cells that matched. DoAfterAction saves the workbook to TargetFile and
 * reports the row count. The fields result, matchStyle, outCount and currentSheet carry state
 * between these steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core.Tasks;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Utils;
using CalraZo.Utils.IO;
using NPOI.XSSF.UserModel;
using CalraZo.Core;
using CalraZo.Styles;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using CalraZo.Core.Providers;

namespace ContentQuery
{
    /// <summary>
    /// 条件查询任务
    /// </summary>
    internal class ContentQueryTask : ConditionExcelTask<FileContentQueryParam>, IDataAnalysisTask<FileContentQueryParam>
    {
        public ContentQueryTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
        {
        }

        /// <summary>结果工作簿与其中的查询结果样式、输出行数、正在搜索的工作表。</summary>
        private IWorkbook result;
        /// <summary>
        /// Created once from the result workbook and shared by every highlighted cell.
        /// </summary>
        private ICellStyle matchStyle;
        /// <summary>
        /// Counts copied data rows across all files; header and title rows are not counted.
        /// </summary>
        private int outCount;
        /// <summary>
        /// Read by GetSourceCellAddress, so it must be set to the sheet being searched before
        /// DataStart runs.
        /// </summary>
        private ISheet currentSheet;

        /// <summary>
        /// Runs DoQuery over every file, then DoAfterAction writes the result sheet.
        /// </summary>
        public override bool Start(Func<ReportProgress, bool> callback)
        {
            // The && skips DoAfterAction when DoQuery was cancelled, so no result file is written.
            return DoQuery(callback) && DoAfterAction(callback);
        }

        /// <summary>
        /// 查询每一个文件
        /// </summary>
        private bool DoQuery(Func<ReportProgress, bool> action)
        {
            // A TargetFile ending in ".xls" gives an HSSFWorkbook; any other extension gives an
            // XSSFWorkbook.
            result = FileHelper.GetFileNameExtension(TargetFile) == ".xls" ? new HSSFWorkbook() : new XSSFWorkbook();
            matchStyle = CreateCellStyle(result);
            // With CopyFirstHead, only the first sheet that has matching rows gets its header
            // rows. Sheets without matches skip ahead at the empty-rows check and leave the flag
            // unset.
            bool headCopied = false;
            for (int i = 0; i < SrcFiles.Length; i++)
            {
                // Cancellation is checked once per file, before it is opened.
                if (!action(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
                var book = ExcelReaderHelper.OpenExcel(SrcFiles[i]);
                var name = Path.GetFileNameWithoutExtension(SrcFiles[i]);
                foreach (var sheet in ChosenSheets(book, Param.SheetIndex))
                {
                    // Must come before GetSearchFileRows, which locates the header keyword through
                    // currentSheet.
                    currentSheet = sheet;
                    var rows = GetSearchFileRows(sheet);
                    if (rows.Count == 0) continue;
                    // One sheet holds all results, or each file gets its own sheet.
                    var sheetName = Param.ResultMode == ResultOutputMode.OneFileOneSheet ? "搜索结果" : WorkbookUtil.CreateSafeSheetName(name);
                    var target = result.GetSheet(sheetName) ?? result.CreateSheet(sheetName);
                    // Empty target gives 0; a target whose last row is 4 gives 5, so later files
                    // append below earlier ones.
                    var pos = GetAppendPos(target);
                    // The title row takes the current position, and the header and data rows
                    // follow it.
                    if (Param.IsFileNameRow) SetHeader(target, $"{name}[{sheet.SheetName}]", pos++);
                    if (Param.HeadCopyMode == TableHeadCopyMode.CopyAllHead || Param.HeadCopyMode == TableHeadCopyMode.CopyFirstHead && !headCopied)
                    {
                        for (int h = 0; h < DataStart(sheet); h++)
                        {
                            if (sheet.GetRow(h) is { } head) CopyRow(head, target.CreateRow(pos), Param.KeepFormulas);
                            // The position advances even for missing header rows, so the copied
                            // header keeps the source's row layout.
                            pos++;
                        }
                        headCopied = true;
                    }
                    foreach (var row in rows)
                    {
                        var copy = target.CreateRow(pos++);
                        CopyRow(row, copy, Param.KeepFormulas);
                        // A copied cell is highlighted when a query rule covers its column, with
                        // an empty Col or "*" covering every column, and one of that rule's
                        // providers matches the cell.
                        foreach (var cell in row.Cells.Where(c => Param.QueryRules.Any(q => (string.IsNullOrEmpty(q.Col) || q.Col == "*" || MatchHelper.LetterToNumber(q.Col) == c.ColumnIndex)
                                     && q.Providers.Any(p => (bool)p.MatchResult(c)))))
                            copy.GetCell(cell.ColumnIndex).CellStyle = matchStyle;
                        outCount++;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 数据起始行：找到表头关键字时为其下一行，否则为表头结束行。
        /// </summary>
        private int DataStart(ISheet sheet) => GetSourceCellAddress() is { } address ? address.Row + 1 : Math.Max(Param.StartRow - 1, 0);

        /// <summary>
        /// The rows after the header that match the query rules.
        /// </summary>
        private List<IRow> GetSearchFileRows(ISheet workSheet)
        {
            return workSheet.GetRowIter(DataStart(workSheet))
                .Where(row => RuleMatchHelper.MatchContent(Param.QueryRules, row)).ToList();
        }

        /// <summary>
        /// The address of the cell holding the header keyword, null when there is none.
        /// </summary>
        private ExcelAddress GetSourceCellAddress()
        {
            // The header ends at the first cell of the current sheet (in EndHeadColIndex when set)
            // holding EndHeadKeyword.
            if (string.IsNullOrWhiteSpace(Param.EndHeadKeyword) || currentSheet == null) return null;
            // When the result is negative, the keyword is searched in every column.
            var column = MatchHelper.LetterToNumber(Param.EndHeadColIndex);
            // Rows are scanned top to bottom and the first containing cell wins, so a keyword
            // repeated lower down is ignored.
            var cell = currentSheet.GetRowIter()
                .SelectMany(r => r.Cells).FirstOrDefault(c => (column < 0 || c.ColumnIndex == column) && c.ToString().Contains(Param.EndHeadKeyword));
            return cell == null ? null : new ExcelAddress(cell.RowIndex, cell.ColumnIndex);
        }

        private bool DoAfterAction(Func<ReportProgress, bool> action)
        {
            // A search with no matches still writes a workbook, holding one empty "搜索结果" sheet.
            if (result.NumberOfSheets == 0) result.CreateSheet("搜索结果");
            WriteTargetFile(result, TargetFile);
            // The callback's answer to this last report becomes the result of Start.
            return action(new ReportProgress(1, 1, IsDone(outCount) ? $"共搜索到{outCount}行" : "没有搜索到符合条件的内容"));
        }

        private void SetHeader(ISheet sheet, string title, int i)
        {
            var cell = sheet.CreateRow(i).CreateCell(0);
            cell.SetCellValue(title);
            cell.CellStyle = DefaultTitleCellStyle(sheet.Workbook);
            // The alignment is set on the style object returned by DefaultTitleCellStyle.
            cell.CellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
        }

        /// <summary>
        /// Reports whether any row was found.
        /// </summary>
        private bool IsDone(int outCnt)
        {
            return outCnt > 0;
        }

        private ICellStyle CreateCellStyle(IWorkbook workbook)
        {
            // LightYellow is used when BackgroundColor is null.
            return workbook.CreateCellStyle().SetFillColor(Param.BackgroundColor ?? System.Drawing.Color.LightYellow, workbook);
        }

        /// <summary>
        /// The first free row after what the sheet already holds.
        /// </summary>
        private int GetAppendPos(ISheet workSheet)
        {
            return workSheet.PhysicalNumberOfRows == 0 ? 0 : workSheet.LastRowNum + 1;
        }
    }
}
