using CalraZo.Utils.IO;

namespace CalraZo.QueryReplace.Addin;

/// <summary>
/// 搜索文档添加文件时准备的数据：可搜索的文件、首个单元格与它在各工作表中的值。
/// </summary>
public class ContentQueryIndieParam
{
    public List<string> SourceList { get; set; }

    public ExcelAddress CellLabel { get; set; }

    public int ColumnCount { get; set; }

    public List<string> CellValueList { get; set; }

    public string ExcelOpenPwd { get; set; }

    public string WorksheetName { get; set; }
}
