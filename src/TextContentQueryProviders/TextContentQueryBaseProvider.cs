/*
 * Base for text query providers that folds a rule's own match result with each child rule's
 * result, left to right, using each child's And/Or logic.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Base.Model;
using CalraZo.Core;
using CalraZo.Core.Rules.ContentValidateRule;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.Utils;
using RowQueryProviders;
using System.Text.RegularExpressions;

namespace TextContentQueryProviders;

internal abstract class TextContentQueryBaseProvider<T> : RowQueryBase<T> where T : TextContentQueryRule, new()
{
    protected TextContentQueryBaseProvider(T rule) : base(rule)
    {
    }

    /// <summary>
    /// 当前规则的匹配结果依次按子规则的查询逻辑（并且/或者）与子规则的匹配结果组合。
    /// </summary>
    protected bool MatchQueryContent(object? value, bool matched)
    {
        // Null ChildRules means no children, so matched is returned as passed in.
        foreach (var child in Rule!.ChildRules ?? [])
        {
            bool childMatched = child.Providers.Any(p => (bool)p.MatchResult(value));
            // There is no precedence: own true, then child one Or false, then child two And false,
            // gives false.
            matched = child.RuleLogic == QueryRuleLogic.And ? matched && childMatched : matched || childMatched;
        }
        return matched;
    }
}
