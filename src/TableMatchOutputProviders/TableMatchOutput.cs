/*
 * Adapts a table output rule to the match output provider interface. Both methods pass the row,
 * the row number and the sheet unchanged to the rule, which builds either the keyed data or the
 * list of values.
 */
using NPOI.SS.UserModel;
using CalraZo.Core.RuleInterface;
using CalraZo.Core.Rules.ContentMatchRules;

namespace TableMatchOutputProviders;

/// <summary>
/// Excel表格数据输出规则实现类
/// </summary>
/// <param name="rule">表格数据输出规则</param>
internal class TableMatchOutput(TableMatchOutputRule rule) : IMatchOutputRuleProvider
{
    /// <summary>
    /// Excel表格数据输出规则
    /// </summary>
    public TableMatchOutputRule Rule { get; private set; } = rule;

    /// <summary>
    ///<inheritdoc/>
    /// </summary> 
    public Dictionary<string, object?> MatchData(IRow row, int rowNum, ISheet sheet)
    {
        return Rule.MatchData(row, rowNum, sheet);
    }

    /// <summary>
    ///<inheritdoc/>
    /// </summary>
    public List<object?> MatchValues(IRow row, ISheet sheet) => Rule.MatchValues(row, sheet);
}
