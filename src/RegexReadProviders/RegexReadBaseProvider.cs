/*
 * Reads text with the rule's regex. The first match is taken, and if the rule has child rules,
 * that match is passed to RuleMatchHelper.MatchContent for further extraction.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ContentReadRules;
using CalraZo.Utils;
using CalraZo.Utils.Utils;
using System.Text.RegularExpressions;

namespace RegexReadProviders;

/// <summary> 表达式规则匹配检索实现 </summary>
internal class RegexReadBaseProvider<T> : TextMatchProvider<T> where T : RegexReadBaseRule, new()
{
    public RegexReadBaseProvider(T rule) : base(rule)
    {
    }

    /// <summary>
    /// 规则表达式不能为空。
    /// </summary>
    protected override void CheckArgument()
    {
        if (string.IsNullOrEmpty(MatchRule.GetRegexText()))
            throw new ArgumentException("规则表达式为空。");
    }

    /// <summary> 根据规则获取到的文本：第一个匹配，再由子规则进一步提取 </summary>
    public override string? MatchResult(string content)
    {
        CheckArgument();
        // Null content is matched as empty text, so a pattern that can match empty still succeeds
        // on it.
        var match = Regex.Match(content ?? string.Empty, MatchRule.GetRegexText());
        if (!match.Success) return null;
        return MatchRule.ChildrenRules?.Count > 0 ? RuleMatchHelper.MatchContent(MatchRule.ChildrenRules, match.Value) : match.Value;
    }
}
