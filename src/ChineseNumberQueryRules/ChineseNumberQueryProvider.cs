/*
 * Applies the shared regex query of RegexQueryBaseProvider to ChineseNumberQueryRule and adds no
 * behaviour of its own.
 */
using CalraZo.Core.Rules.QueryRules;
using RegexQueryProviders;

namespace ChineseNumberQueryRules;

/// <summary>
/// 表格规则匹配检索实现(正则表达式)。
/// </summary>
internal class ChineseNumberQueryProvider : RegexQueryBaseProvider<ChineseNumberQueryRule>
{
    public ChineseNumberQueryProvider(ChineseNumberQueryRule rule) : base(rule)
    {
    }
}
