/*
 * Checks a cell's text against the rule's Values array. CheckArgument throws when the array is
 * empty. MatchResult then keeps the non-empty elements that equal the text (Equal condition) or
 * occur inside it (any other condition), using ordinal or case-insensitive comparison, and joins
 * them with commas.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.ContentReadRules;
using CalraZo.Utils;
using CalraZo.Utils.Utils;

namespace ArrayReadRules;

/// <summary>
/// Reads cells on other rows relative to the current cell and returns their text.
/// </summary>
internal class ArrayReadProvider : TextMatchProvider<ArrayReadRule>
{
    public ArrayReadProvider(ArrayReadRule rule) : base(rule)
    {
    }

    protected override void CheckArgument()
    {
        if (MatchRule.Values == null || MatchRule.Values.Length == 0)
            throw new ArgumentException("待匹配数组为空。");
    }

    /// <summary>
    /// 取数组中与内容相等（精确）或被内容包含（模糊）的元素，多个以逗号连接；没有时为 null。
    /// </summary>
    public override string? MatchResult(string content)
    {
        CheckArgument();
        if (content == null) return null;
        var comparison = MatchRule.IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        // Example: Values {"A","B",""} with a non-Equal condition and content "ABC" give "A,B".
        // Empty elements are skipped because they would occur in every text.
        var cellValues = MatchRule.Values
            .Where(p => !string.IsNullOrEmpty(p) && (MatchRule.Condition == QueryRuleCondition.Equal
                ? string.Equals(content, p, comparison)
                : content.IndexOf(p, comparison) >= 0))
            .ToList();

        if (cellValues.Count == 0)
            return null;

        return string.Join(",", cellValues);
    }
}
