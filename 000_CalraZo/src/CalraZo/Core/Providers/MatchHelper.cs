using NPOI.SS.Util;

namespace CalraZo.Core.Providers;

/// <summary>
/// 单元格定位帮助类。
/// </summary>
public static class MatchHelper
{
    /// <summary>
    /// 列字母转为从0开始的列号，如 "A" 为 0，"B" 为 1，"AA" 为 26；数字文本按从1开始的列号处理；空值为 -1。
    /// </summary>
    public static int LetterToNumber(string column)
    {
        if (string.IsNullOrWhiteSpace(column)) return -1;
        column = column.Trim();
        if (int.TryParse(column, out var number)) return number - 1;
        return CellReference.ConvertColStringToIndex(column.ToUpperInvariant());
    }
}
