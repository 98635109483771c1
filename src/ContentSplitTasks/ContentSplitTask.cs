/*
 * Splits one sheet of each source workbook into groups of rows sharing the values of the key
 * columns. Each group is written to its own workbook, or in OneFileMultiSheet mode to its own
 * sheet of one workbook per source. Groups builds the groups, WriteGroup turns one group into a
 * new sheet, and the two Split methods place the sheets and write the files.
 */
using System;
using System.Collections.Generic;
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.Other;
using CalraZo.Core.Tasks;
using CalraZo.Core;
using CalraZo.Core.Rules;
using CalraZo.Utils.IO;
using NPOI.SS.Util;
using CalraZo.Core.Providers;

namespace ContentSplitTasks;

internal class ContentSplitTask : OutMultiFileDataTask<ContentSplitParam>, IDataAnalysisTask<ContentSplitParam>, IDataAnalysisTask
{
    public ContentSplitTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    public override bool Start(Func<ReportProgress, bool> progress)
    {
        return Param.SplitMode == SplitMode.OneFileMultiSheet ? SplitToSheets(progress) : SplitToFiles(progress);
    }

    /// <summary>
    /// The data rows of the chosen sheet grouped by the text of the key column(s) ("A|B"), in the
    /// order the keys first appear, with the sheet and its header end.
    /// </summary>
    private IEnumerable<(ISheet Sheet, string Key, List<IRow> Rows)> Groups(IWorkbook book)
    {
        var sheet = book.GetSheetAt(Param.SheetIndex);
        // SplitColIndex holds column letters separated by '|', such as "A|C"; entries
        // LetterToNumber maps below 0 are dropped, and with none left every row gets the empty key
        // and forms one group.
        var columns = (Param.SplitColIndex ?? string.Empty).Split('|').Select(c => MatchHelper.LetterToNumber(c.Trim())).Where(c => c >= 0).ToList();
        // Key values join with '_': A=North and C=X1 give North_X1, and missing cells count as
        // empty; GroupBy keeps the order in which keys first appear.
        return sheet.GetRowIter(DataStart)
            .GroupBy(r => string.Join("_", columns.Select(c => r.GetCell(c)?.ToString().Trim() ?? string.Empty)))
            .Select(g => (sheet, g.Key, g.ToList()));
    }

    private int DataStart => Math.Max(Param.StartRow - 1, 0);

    /// <summary>
    /// Writes one group into a new sheet: all its columns under the header rows, or only the
    /// output fields.
    /// </summary>
    private void WriteGroup(IWorkbook book, (ISheet Sheet, string Key, List<IRow> Rows) group)
    {
        // An empty key gives the sheet name 空; a name already taken gets the current sheet count
        // appended, so a clash with one sheet present yields name + "1".
        var name = WorkbookUtil.CreateSafeSheetName(string.IsNullOrEmpty(group.Key) ? "空" : group.Key);
        var target = book.CreateSheet(book.GetSheet(name) == null ? name : name + book.NumberOfSheets);
        var rules = Param.ValueReadDataRules ?? [];
        // With value-read rules only those fields are written, under titles from the row above
        // DataStart; rules other than SplitOutputColumnRule give null values.
        if (rules.Count > 0)
        {
            var fields = GetOutputFields(group.Sheet);
            var rows = group.Rows.Select(row => FieldValues(fields, rules.Select(r => r is SplitOutputColumnRule s ? ColumnValue(row, s.ColIndex, s.DefaultValue) : null))).ToList();
            FillSheet(target, rows, fields, true, true);
            return;
        }
        // Header rows 0 to DataStart-1 go first; with DataStart 0 the range is empty and only data
        // rows are copied.
        CopyRows(group.Sheet, target, 0, DataStart - 1, group.Key);
        foreach (var row in group.Rows) CopyRows(group.Sheet, target, row.RowNum, row.RowNum, group.Key);
        // Column widths follow the source for as many columns as the group's first row has cells.
        for (int c = 0; c < (group.Rows.FirstOrDefault()?.LastCellNum ?? 0); c++) target.SetColumnWidth(c, group.Sheet.GetColumnWidth(c));
    }

    private bool SplitToFiles(Func<ReportProgress, bool> progress)
    {
        for (int i = 0; i < SrcFiles.Length; i++)
        {
            if (!progress(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
            var source = ExcelReaderHelper.OpenExcel(SrcFiles[i]);
            foreach (var group in Groups(source))
            {
                var (book, extension) = NewWorkbookLike(source);
                WriteGroup(book, group);
                WriteTargetFile(book, OutputPath(SrcFiles[i], $"{Path.GetFileNameWithoutExtension(SrcFiles[i])}_{group.Key}{extension}"));
            }
        }
        return true;
    }

    private bool SplitToSheets(Func<ReportProgress, bool> progress)
    {
        for (int i = 0; i < SrcFiles.Length; i++)
        {
            if (!progress(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
            var source = ExcelReaderHelper.OpenExcel(SrcFiles[i]);
            var (book, extension) = NewWorkbookLike(source);
            foreach (var group in Groups(source)) WriteGroup(book, group);
            // A source with no groups still yields a workbook holding one empty sheet.
            if (book.NumberOfSheets == 0) book.CreateSheet();
            WriteTargetFile(book, OutputPath(SrcFiles[i], Path.GetFileNameWithoutExtension(SrcFiles[i]) + extension));
        }
        return true;
    }

    private void CopyRows(ISheet source, ISheet target, int startRow, int endRow, string name)
    {
        for (int r = startRow; r <= endRow; r++)
        {
            var row = source.GetRow(r);
            // Rows are appended after the last one. The row count tells an empty sheet apart,
            // since LastRowNum is 0 both for an empty sheet and for one holding only row 0. A
            // missing source row still leaves an empty row.
            var copy = target.CreateRow(target.PhysicalNumberOfRows == 0 ? 0 : target.LastRowNum + 1);
            if (row != null) CopyRow(row, copy);
        }
    }

    private List<TableFieldInfo> GetOutputFields(ISheet sheet)
    {
        return CreateFieldListWithTitles(Param.ValueReadDataRules ?? [], sheet.GetRow(Math.Max(DataStart - 1, 0)));
    }

    public void SplitSheetAt(ISheet sheet, int rowIndex)
    {
        // Keeps the rows above rowIndex and removes the rest.
        for (int r = sheet.LastRowNum; r >= rowIndex; r--)
        {
            if (sheet.GetRow(r) is { } row) sheet.RemoveRow(row);
        }
    }
}
