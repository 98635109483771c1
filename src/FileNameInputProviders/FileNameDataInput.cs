using NPOI.SS.UserModel;
using CalraZo.Core.RuleInterface;
using CalraZo.Core.Rules.Files;

namespace FileNameInputProviders;

/// <summary>
/// 输入规则实现
/// </summary>
/// <param name="rule">文件名输入规则</param>
internal class FileNameDataInput(FileNameInputRule? rule) : IExcelDataInputProvider
{
    /// <summary>
    /// 文件名输入规则。
    /// </summary>
    public FileNameInputRule? Rule { get; set; } = rule;

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public object? ExtractValue(IRow row, int colNum)
    {
        // Returns null when no rule is set, so callers must treat null as "no value" rather than
        // an error.
        return Rule?.Read(row, colNum);
    }
}
