/*
 * Reads either the whole content or just the rule's Value when the content contains it.
 */
using NPOI.SS.UserModel;
using CalraZo.Base;
using CalraZo.Core.Providers;
using CalraZo.Core.Rules.ContentReadRules;
using CalraZo.Utils.Utils;

namespace ValueReadRules;

internal class ValueReadProvider : TextMatchProvider<ValueReadRule>
{
    public ValueReadProvider(ValueReadRule rule) : base(rule)
    {
    }

    /// <summary>
    /// '*' 或空取整个内容，否则内容含有待匹配文本时取该文本。
    /// </summary>
    public override string? MatchResult(string content)
    {
        if (string.IsNullOrEmpty(MatchRule.Value) || MatchRule.Value == "*") return content;
        // Containment is ordinal and case-sensitive; null content gives null.
        return content?.Contains(MatchRule.Value) == true ? MatchRule.Value : null;
    }
}
