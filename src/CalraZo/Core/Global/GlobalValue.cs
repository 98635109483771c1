namespace CalraZo.Core.Global;

/// <summary>
/// 全局常量。
/// </summary>
public static class GlobalValue
{
    /// <summary>文件类型代码对应的格式名称。</summary>
    public static readonly IDictionary<string, string> FileTypeDict = new Dictionary<string, string>
    {
        [".xlsx"] = "Excel 工作簿(*.xlsx)",
        [".xls"] = "Excel 97-2003 工作簿(*.xls)",
        [".csv"] = "CSV(逗号分隔)(*.csv)",
    };
}
