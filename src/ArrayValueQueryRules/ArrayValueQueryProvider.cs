/*
 * Decides whether a cell value passes a text query against an array of values, then lets child
 * rules combine with that result through MatchQueryContent. The condition picks the test
 * (whole-text equality for Equal/NotEqual, substring otherwise) and its sense (Equal/Contain need
 * a hit, the others need none).
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.Utils;
using CalraZo.Utils.Utils;
using TextContentQueryProviders;

namespace ArrayValueQueryRules;

internal class ArrayValueQueryProvider : TextContentQueryBaseProvider<ArrayValueQueryRule>
{
    public ArrayValueQueryProvider(ArrayValueQueryRule rule) : base(rule)
    {
    }

    protected override void CheckArgument()
    {
        base.CheckArgument();
        if (Rule!.Values == null || Rule.Values.Length == 0)
            throw new ArgumentException("待匹配数组为空。");
    }

    /// <summary>
    /// 等于/包含：数组中有元素与内容相等/被内容包含；不等于/不包含：没有这样的元素。
    /// </summary>
    public override bool MatchResult(object? value)
    {
        var text = Text(value) ?? string.Empty;
        var comparison = Rule!.IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        var equal = Rule.Condition is QueryRuleTextCondition.Equal or QueryRuleTextCondition.NotEqual;
        var found = Rule.Values.Any(p => !string.IsNullOrEmpty(p) && (equal ? string.Equals(text, p, comparison) : text.IndexOf(p, comparison) >= 0));
        var positive = Rule.Condition is QueryRuleTextCondition.Equal or QueryRuleTextCondition.Contain;
        // found == positive applies the sense. For example, NotContain with text "abc" and Values
        // {"x"} gives found false and positive false, so the value matches.
        return MatchQueryContent(value, found == positive);
    }
}
