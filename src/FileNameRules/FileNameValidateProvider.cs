/*
 * Derives a project name from the file name and compares it with each value that the rule's
 * keywords locate in the selected sheets. Each mismatch is reported, and so is finding no keyword
 * at all.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Utils.Utils;
using CalraZo.Core.Rules.ContentValidateRule;
using SheetRules;

namespace FileNameRules;

/// <summary>
/// 关键字所定位的项目名称须与文件名（去掉替换内容、按分割字符分割后取值索引处的部分）相同。
/// </summary>
internal class FileNameValidateProvider : SheetValidateProvider<FileNameValidateRule>
{
    public FileNameValidateProvider(FileNameValidateRule rule) : base(rule)
    {
    }

    public override bool Validate(IWorkbook workbook, string filePath)
    {
        base.Validate(workbook, filePath);
        string fileName = Path.GetFileNameWithoutExtension(filePath);
        // Replacement texts and split characters are both '|'-separated lists.
        foreach (var text in Split(Rule.FileNameReplaceText))
            fileName = fileName.Replace(text, string.Empty);
        var parts = Rule.FileNameSplitChar is { Length: > 0 } ? fileName.Split(Split(Rule.FileNameSplitChar), StringSplitOptions.None) : [fileName];
        // Example: the name "Plan_North" split on "_" with ValueSplitIndex 1 gives "North". An
        // index out of range falls back to the whole cleaned name.
        var projectName = Rule.ValueSplitIndex >= 0 && Rule.ValueSplitIndex < parts.Length ? parts[Rule.ValueSplitIndex].Trim() : fileName;

        var found = false;
        foreach (ISheet sheet in GetSheets(workbook))
        {
            foreach (var (key, value) in FindFields(sheet, Rule.KeyWord, Rule.ColIndex, string.Empty, true,
                         Rule.EndRowIndex > 0 ? Rule.EndRowIndex - 1 : int.MaxValue))
            {
                found = true;
                if (value?.ToString()?.Trim() != projectName)
                    AddResult(sheet.SheetName, value ?? key, $"项目名称与文件名'{projectName}'不一致");
            }
        }

        if (!found)
            AddResult(string.Empty, null, $"未找到关键字'{Rule.KeyWord}'所定位的项目名称");
        return Results.Count == 0;
    }

    private static string[] Split(string text) => (text ?? string.Empty).Split(['|'], StringSplitOptions.RemoveEmptyEntries);
}
