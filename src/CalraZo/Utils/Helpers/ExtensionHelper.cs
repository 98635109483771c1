namespace CalraZo.Utils.Helpers;

/// <summary>
/// 可添加的文件扩展名。
/// </summary>
public static class ExtensionHelper
{
    public const string ExcelExtensions = ".xls;.xlsx";
}
