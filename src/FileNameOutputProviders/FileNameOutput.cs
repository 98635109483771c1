/*
 * Exposes a file-name build rule as an output provider. GetData passes the sheet and the start row
 * to the rule and returns the full name the rule builds.
 */
using NPOI.SS.UserModel;
using CalraZo.Core.RuleInterface;
using CalraZo.Core.Rules;

namespace FileNameOutputProviders;

internal class FileNameOutput(FileNameBuildRule rule) : IFileNameOutputProvider
{
    public FileNameBuildRule Rule { get; private set; } = rule;

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public string GetData(ISheet sht, int startRow)
    {
        return Rule.GetFileFullName(sht, startRow);
    }
}
