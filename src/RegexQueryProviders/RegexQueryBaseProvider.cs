/*
 * Generic regex query: a cell matches when its text contains a match of the rule's regex, and
 * child rules then combine with that result via MatchQueryContent. CheckArgument rejects an empty
 * pattern.
 */
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.Utils;
using CalraZo.Utils.Utils;
using TextContentQueryProviders;

namespace RegexQueryProviders;

/// <summary>
/// 表格规则匹配检索实现。
/// </summary>
internal class RegexQueryBaseProvider<T> : TextContentQueryBaseProvider<T> where T : RegexQueryBaseRule, new()
{
    public RegexQueryBaseProvider(T rule) : base(rule)
    {
    }

    protected override void CheckArgument()
    {
        base.CheckArgument();
        if (string.IsNullOrEmpty(Rule!.GetRegexText()))
            throw new ArgumentException("规则表达式为空。");
    }

    /// <summary> 匹配结果：内容含有规则表达式的匹配 </summary>
    public override bool MatchResult(object? value)
    {
        var text = Text(value);
        // A value with null text counts as not matched, though an Or child rule can still make the
        // result true.
        return MatchQueryContent(value, text != null && Regex.IsMatch(text, Rule!.GetRegexText()));
    }
}
