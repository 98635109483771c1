/*
 * Reads the content with every occurrence of OrgText replaced by TargeText.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ContentReadRules;
using CalraZo.Utils.Utils;

namespace ValueReplaceReadRules;

internal class ValueReplaceReadProvider : TextMatchProvider<ValueReplaceReadRule>
{
    public ValueReplaceReadProvider(ValueReplaceReadRule rule) : base(rule)
    {
    }

    /// <summary>
    /// 把内容中的查找内容替换为目标文本。
    /// </summary>
    public override string? MatchResult(string content)
    {
        // string.Replace throws on an empty search text, so an empty OrgText returns the content
        // unchanged.
        if (content == null || string.IsNullOrEmpty(MatchRule.OrgText)) return content;
        // A null TargeText removes the occurrences.
        return content.Replace(MatchRule.OrgText, MatchRule.TargeText ?? string.Empty);
    }
}
