/*
 * Query provider that compares a cell's date with the rule's date through the base Compare helper
 * and the rule's condition.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.Utils;
using CalraZo.Utils.Utils;
using RowQueryProviders;
using CalraZo.Styles;

namespace DateContentQueryRules;

/// <summary>
/// 单元格的日期（日期单元格或可转为日期的文本）按日期格式的精度与查询内容比较。
/// </summary>
internal class DateContentQueryProvider : RowQueryBase<DateContentQueryRule>
{
    public DateContentQueryProvider(DateContentQueryRule rule) : base(rule)
    {
    }

    public override bool MatchResult(object? value)
    {
        // Numeric cells are read as dates directly; anything else is parsed from its text, and a
        // failed parse leaves null so the match is false.
        DateTime? date = value is ICell { CellType: CellType.Numeric } cell ? cell.DateCellValue
            : DateTime.TryParse(Text(value), out var parsed) ? parsed : null;
        if (date == null || Rule!.Value == null) return false;
        var format = DateTimeConst.Format(Rule.DateFormat);
        // Both dates are formatted with the rule's format and compared ordinally, so only the
        // parts the format shows count: with only year and month shown, two days in the same month
        // compare equal.
        return Compare(string.CompareOrdinal(date.Value.ToString(format), Rule.Value.Value.ToString(format)), Rule.Condition);
    }
}
