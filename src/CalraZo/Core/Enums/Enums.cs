namespace CalraZo.Core.Enums
{
    /// <summary>
    /// 输出列类型
    /// </summary>
    public enum OutputType
    {
        Column,
        AddRate,
        ComputeRate,
        SplitSheetName,
        FormattedText,
        CustomText
    }

    /// <summary>
    /// 子表合并方式
    /// </summary>
    public enum TableMergeWay
    {
        RowMerge,
        ColumnMerge
    }
}
