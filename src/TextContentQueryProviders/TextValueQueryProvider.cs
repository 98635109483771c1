using CalraZo.Core;
using CalraZo.Core.Rules.QueryRules;

namespace TextContentQueryProviders;

/// <summary>
/// 普通文本搜索：单元格文本与查询内容相等、不相等、包含或不包含（可忽略大小写），再由子规则细化。
/// </summary>
internal class TextValueQueryProvider(TextValueQueryRule rule) : TextContentQueryBaseProvider<TextValueQueryRule>(rule)
{
    public override bool MatchResult(object? value)
    {
        // A null value counts as empty text, so Equal with an empty query matches an empty cell.
        var text = Text(value) ?? string.Empty;
        var comparison = Rule!.IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        // A null query counts as empty. An empty query is found in any text, so Contain always
        // matches and the default arm never does.
        var query = Rule.Value ?? string.Empty;
        var matched = Rule.Condition switch
        {
            QueryRuleTextCondition.Equal => string.Equals(text, query, comparison),
            QueryRuleTextCondition.NotEqual => !string.Equals(text, query, comparison),
            QueryRuleTextCondition.Contain => text.IndexOf(query, comparison) >= 0,
            _ => text.IndexOf(query, comparison) < 0
        };
        // The text result is passed on so that sub-rules can narrow it further.
        return MatchQueryContent(value, matched);
    }
}
