/*
 * For each source workbook, writes one output table per entry in Param.Tables, each holding the
 * rows of one sheet that match that table's query rules. Both layouts run through EachFile, which
 * reports progress, opens a file and stores its sheet in the source field before calling back.
 * WriteOutputTable reads that field, so it must only run inside an EachFile callback.
 */
using System;
using System.Collections.Generic;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core.Params;
using CalraZo.Core.Rules.Other;
using NPOI.SS.UserModel;
using CalraZo.Core.Tasks;
using CalraZo.Core;
using CalraZo.Core.Rules;
using CalraZo.Utils.IO;
using NPOI.SS.Util;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ContentMatchRules;

namespace ColumnSplitTasks;

internal class ColumnGroupSplitTask : OutMultiFileDataTask<SplitColumnsParam>, IDataAnalysisTask<SplitColumnsParam>, IDataAnalysisTask
{
    public ColumnGroupSplitTask(IRuleDocument ruleDocument, string[] srcFiles) : base(ruleDocument, srcFiles)
    {
    }

    public override bool Start(Func<ReportProgress, bool> progress)
    {
        // OneFileMultiSheet gives one workbook per source with a sheet per table; every other mode
        // gives one workbook per table.
        return Param.SplitMode == SplitMode.OneFileMultiSheet ? SplitToSheets(progress) : SplitToFiles(progress);
    }

    /// <summary>The source sheet being split and the first data row.</summary>
    private ISheet source;
    /// <summary>
    /// StartRow is 1-based: StartRow 3 gives index 2, and 0 or less gives 0; the rows above it are
    /// header rows.
    /// </summary>
    private int DataStart => Math.Max(Param.StartRow - 1, 0);

    /// <summary>
    /// Opens each file and hands its sheet to write (file index, workbook).
    /// </summary>
    private bool EachFile(Func<ReportProgress, bool> progress, Action<int, IWorkbook> write)
    {
        for (int i = 0; i < SrcFiles.Length; i++)
        {
            // A false return from the callback stops the run and makes Start return false.
            if (!progress(new ReportProgress(SrcFiles.Length, i + 1, SrcFiles[i]))) return false;
            var book = ExcelReaderHelper.OpenExcel(SrcFiles[i]);
            source = book.GetSheetAt(Param.SheetIndex);
            write(i, book);
        }
        return true;
    }

    /// <summary>
    /// A blank sheet name falls back to the 1-based position: table index 2 becomes "Sheet3".
    /// </summary>
    private static string TableName(SplitOutputTable table, int index) => string.IsNullOrWhiteSpace(table.SheetName) ? "Sheet" + (index + 1) : table.SheetName;

    private bool SplitToFiles(Func<ReportProgress, bool> progress)
    {
        return EachFile(progress, (i, book) =>
        {
            for (int t = 0; t < Param.Tables.Count; t++)
            {
                var (output, extension) = NewWorkbookLike(book);
                var name = TableName(Param.Tables[t], t);
                WriteOutputTable(output, output.CreateSheet(WorkbookUtil.CreateSafeSheetName(name)), Param.Tables[t]);
                // The name is the source name, an underscore, the table name and the extension
                // returned by NewWorkbookLike, e.g. sales.xlsx with table East gives sales_East.
                WriteTargetFile(output, OutputPath(SrcFiles[i], $"{Path.GetFileNameWithoutExtension(SrcFiles[i])}_{name}{extension}"));
            }
        });
    }

    private bool SplitToSheets(Func<ReportProgress, bool> progress)
    {
        return EachFile(progress, (i, book) =>
        {
            var (output, extension) = NewWorkbookLike(book);
            for (int t = 0; t < Param.Tables.Count; t++)
            {
                var name = WorkbookUtil.CreateSafeSheetName(TableName(Param.Tables[t], t));
                // A name already used gets the table index appended, so two tables named Data
                // become Data and Data1.
                WriteOutputTable(output, output.CreateSheet(output.GetSheet(name) == null ? name : name + t), Param.Tables[t]);
            }
            // With no tables the workbook still receives one empty sheet before it is written.
            if (output.NumberOfSheets == 0) output.CreateSheet();
            WriteTargetFile(output, OutputPath(SrcFiles[i], Path.GetFileNameWithoutExtension(SrcFiles[i]) + extension));
        });
    }

    private void WriteOutputTable(IWorkbook workbook, ISheet sheet, SplitOutputTable table)
    {
        // The rows of the source sheet that match the table's query rules; without output columns
        // they are copied whole under the header rows.
        var rows = source.GetRowIter(DataStart)
            .Where(row => RuleMatchHelper.MatchContent(table.QueryRules ?? [], row)).ToList();
        if (table.OutpuColumns?.Count > 0)
        {
            // Titles come from the row just above DataStart, or from row 0 when data starts at the
            // top.
            var fields = GetTableFields(table, source.GetRow(Math.Max(DataStart - 1, 0)));
            var data = rows.Select(row => FieldValues(fields, table.OutpuColumns.Select(c => c switch
            {
                SplitOutputColumnRule s => ColumnValue(row, s.ColIndex, s.DefaultValue),
                OuputOrgColumnRule o => ColumnValue(row, o.ColIndex, o.DefaultValue),
                _ => null
            }))).ToList();
            FillSheet(sheet, data, fields, true, true, table);
            return;
        }
        // Header rows keep their positions, and a missing header row still advances pos; matched
        // rows then follow without gaps.
        int pos = 0;
        for (int h = 0; h < DataStart; h++, pos++)
        {
            if (source.GetRow(h) is { } head) CopyRow(head, sheet.CreateRow(pos));
        }
        foreach (var row in rows) CopyRow(row, sheet.CreateRow(pos++));
    }

    private List<TableFieldInfo> GetTableFields(SplitOutputTable table, IRow headerRow)
    {
        return CreateFieldListWithTitles(table.OutpuColumns, headerRow);
    }
}
