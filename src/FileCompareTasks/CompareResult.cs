namespace FileCompareTasks;

/// <summary>
/// 一处比较结果：目标文件中与原始文件不一致的单元格，或没有原始文件的目标文件（备注说明）。
/// </summary>
internal class CompareResult
{
    public string FileName { get; set; }

    public string SheetName { get; set; }

    /// <summary>
    /// A cell address such as "B1".
    /// </summary>
    public string Cell { get; set; }

    public string OriginalValue { get; set; }

    public string NewValue { get; set; }

    /// <summary>
    /// Set only for a target file that has no original of the same name; the sheet, cell and value
    /// fields stay empty then.
    /// </summary>
    public string Remark { get; set; }
}
