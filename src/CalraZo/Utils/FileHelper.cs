namespace CalraZo.Utils;

/// <summary>
/// 文件路径帮助类。
/// </summary>
public static class FileHelper
{
    /// <summary>
    /// 返回一个不与已有文件冲突的保存路径，如 "a.xlsx" 已存在则为 "a[1].xlsx"。
    /// </summary>
    public static string GetSaveFilePath(string targetFile)
    {
        var path = targetFile;
        for (int i = 1; System.IO.File.Exists(path) || Directory.Exists(path); i++)
        {
            path = $"{Path.ChangeExtension(targetFile, null)}[{i}]{Path.GetExtension(targetFile)}";
        }
        return path;
    }

    /// <summary>
    /// 文件扩展名（带点）。
    /// </summary>
    public static string GetFileNameExtension(string file) => Path.GetExtension(file);
}

/// <summary>
/// 结果文件的共享设置。
/// </summary>
public static class SharedConfig
{
    /// <summary>结果文件名中的日期格式。</summary>
    public static string ResultFileDateFormat { get; set; } = "yyyyMMdd";

    /// <summary>结果工作簿首个工作表的名称。</summary>
    public static string ResultSheetName { get; set; } = "Sheet1";

    public static System.Drawing.Color? TitleBorderColor { get; set; }

    public static System.Drawing.Color? ContentBorderColor { get; set; }
}
