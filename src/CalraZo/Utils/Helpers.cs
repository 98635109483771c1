using CalraZo.Utils.IO;
using NPOI.SS.Util;

namespace CalraZo.Utils;

/// <summary>
/// 文件名常量。
/// </summary>
public static class StringHelper
{
    /// <summary>程序自身结果文件名的结尾，添加要搜索的文件时跳过。</summary>
    public const string SpecialFileName = "_搜索结果.xlsx";
}

/// <summary>
/// 单元格地址换算。
/// </summary>
public static class NumberHelper
{
    /// <summary>单元格地址文本（如 "B3"）转为行号与列号（行2、列1）。</summary>
    public static ExcelAddress ExcelAddressLabelToNum(string label)
    {
        var reference = new CellReference(label);
        return new ExcelAddress(reference.Row, reference.Col);
    }
}
