using CalraZo.Core.Providers;
using CalraZo.Core.Rules.DataExtractRules;
using NPOI.SS.UserModel;
using CalraZo.Utils.IO;

namespace DataExtractProviders;

/// <summary>
/// 按工作表、列号与行号（或取值关键字）读取单元格值的Provider基类。
/// </summary>
public abstract class SheetReadValueProvider<T> : DataExtractProvider<T> where T : SheetReadValueRule, new()
{
    protected SheetReadValueProvider(T rule) : base(rule)
    {
    }

    /// <summary>
    /// 取值单元格的值（数值单元格与数值公式为 double，其余为文本）：设置了取值行号时为该行；否则为表头结束行起
    /// 含有取值关键字（模糊匹配时为包含，否则为相等）的各行，未设置关键字时为各数据行；不循环累加时只取第一行。
    /// </summary>
    protected List<object> ReadValues(IWorkbook workbook)
    {
        // A blank sheet name means the first sheet. An unknown name makes GetSheet return null, so
        // the method returns an empty list instead of failing.
        var sheet = string.IsNullOrWhiteSpace(ReadRule.SheetName) ? workbook.GetSheetAt(0) : workbook.GetSheet(ReadRule.SheetName);
        if (sheet == null) return [];
        // Row and StartRow are 1-based and NPOI rows are 0-based, so Row 1 reads the first row. A
        // StartRow of 0 or less is clamped to the first row.
        var rows = ReadRule.Row is { } row
            ? [sheet.GetRow(row - 1)]
            : sheet.GetRowIter(Math.Max(ReadRule.StartRow - 1, 0))
                .Where(r => string.IsNullOrWhiteSpace(ReadRule.RowKeyword) || r.Cells.Any(c => IsKeyword(c.ToString())))
                .Take(ReadRule.AllowForValue ? int.MaxValue : 1);
        // GetRow gives null for a row that was never written. Such rows are skipped here, as are
        // missing or blank cells in the value column.
        return rows.Where(r => r != null).Select(r => r.GetCell(MatchHelper.LetterToNumber(ReadRule.ColIndex)))
            .Where(c => c != null && !string.IsNullOrWhiteSpace(c.ToString()))
            .Select(FieldReadHelper.CellValue)
            .ToList();
    }

    /// <summary>
    /// Fuzzy matching checks the untrimmed text for containment. Exact matching trims first, so "
    /// 合计 " still equals "合计". A null cell text never matches.
    /// </summary>
    private bool IsKeyword(string text) =>
        ReadRule.IsObscure ? text?.Contains(ReadRule.RowKeyword) == true : text?.Trim() == ReadRule.RowKeyword;
}
