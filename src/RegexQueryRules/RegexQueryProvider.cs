using CalraZo.Core.Rules.QueryRules;
using RegexQueryProviders;

namespace RegexQueryRules;

/// <summary>
/// 表格规则匹配检索实现(远正则表达式)。
/// </summary>
internal class RegexQueryProvider(RegexQueryRule rule) : RegexQueryBaseProvider<RegexQueryRule>(rule);
