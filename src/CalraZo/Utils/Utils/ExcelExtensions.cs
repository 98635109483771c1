using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace CalraZo.Utils.Utils;

/// <summary>
/// 读取范围。
/// </summary>
public enum ReadScopeType
{
    All,
    SpecificCharacter
}

/// <summary>
/// 列名与工作表的扩展方法。
/// </summary>
public static class ExcelExtensions
{
    /// <summary>中文列名（如 "第三列" 中的中文数字）转为列字母，其它文本去掉空白后原样返回。</summary>
    public static string ChineseAphabet(this string column)
    {
        if (string.IsNullOrWhiteSpace(column)) return column;
        const string digits = "零一二三四五六七八九";
        var text = column.Trim().Replace("第", string.Empty).Replace("列", string.Empty);
        if (text.Length > 0 && text.All(c => digits.IndexOf(c) >= 0 || c == '十'))
        {
            var tens = text.IndexOf('十');
            var number = tens < 0 ? text.Aggregate(0, (n, c) => n * 10 + digits.IndexOf(c))
                : (tens == 0 ? 1 : digits.IndexOf(text[0])) * 10 + (tens == text.Length - 1 ? 0 : digits.IndexOf(text[tens + 1]));
            return CellReference.ConvertNumToColString(number - 1);
        }
        return text;
    }

    /// <summary>转为小写。</summary>
    public static string ToLowerWord(this string text) => text?.ToLowerInvariant();

    /// <summary>列字母（不区分大小写）转为从0开始的列号；无效时为 null。</summary>
    public static int? ToNumber(this string column)
    {
        if (string.IsNullOrWhiteSpace(column) || !column.All(char.IsLetter)) return null;
        return CellReference.ConvertColStringToIndex(column.ToUpperInvariant());
    }

    /// <summary>行中的单元格，行为空或单元格不存在时为 null。</summary>
    public static ICell GetCellOrDefaultValue(this IRow row, int index) => index < 0 ? null : row?.GetCell(index);

    /// <summary>单元格的文本值，不存在时为 null。</summary>
    public static string GetCellValue(this IRow row, int index) => row.GetCellOrDefaultValue(index)?.ToString();

    /// <summary>给单元格加上批注（替换已有的批注），批注框从该单元格起向右下展开。</summary>
    public static void SetNote(this ICell cell, string text)
    {
        var helper = cell.Sheet.Workbook.GetCreationHelper();
        var anchor = helper.CreateClientAnchor();
        anchor.Col1 = cell.ColumnIndex;
        anchor.Row1 = cell.RowIndex;
        anchor.Col2 = cell.ColumnIndex + 3;
        anchor.Row2 = cell.RowIndex + 4;
        cell.RemoveCellComment();
        var comment = (cell.Sheet.DrawingPatriarch ?? cell.Sheet.CreateDrawingPatriarch()).CreateCellComment(anchor);
        comment.String = helper.CreateRichTextString(text);
        cell.CellComment = comment;
    }

    /// <summary>删除 keep 不保留的工作表。</summary>
    public static void FilterSheet(this IWorkbook workbook, Func<ISheet, bool> keep)
    {
        for (int i = workbook.NumberOfSheets - 1; i >= 0; i--)
        {
            if (!keep(workbook.GetSheetAt(i))) workbook.RemoveSheetAt(i);
        }
    }
}
