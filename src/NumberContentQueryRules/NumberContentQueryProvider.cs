/*
 * Matches a value against the rule's number: numeric cells give their value directly, anything
 * else is parsed from its text, and Compare then checks the ordering under the rule's condition.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.Utils;
using RowQueryProviders;

namespace NumberContentQueryRules;

/// <summary>
/// 数据规则匹配检索实现(190103)。
/// </summary>
internal class NumberContentQueryProvider : RowQueryBase<NumberContentQueryRule>
{
    public NumberContentQueryProvider(NumberContentQueryRule rule) : base(rule)
    {
    }

    /// <summary>
    /// 单元格的数值（数值单元格或可转为数值的文本）与查询内容按查询条件比较。
    /// </summary>
    public override bool MatchResult(object? value)
    {
        double? number = value is ICell { CellType: CellType.Numeric } cell ? cell.NumericCellValue
            : double.TryParse(Text(value), out var parsed) ? parsed : null;
        // No match if either number is missing; 3 against a rule value of 5 passes a negative
        // CompareTo result.
        return number != null && Rule!.Value != null && Compare(number.Value.CompareTo(Rule.Value.Value), Rule.Condition);
    }
}
