namespace CalraZo.Core.Rules.MergeReadRules;

/// <summary>
/// 数据输入列读取规则的基类。
/// </summary>
public class InputColumnDataRule : DataRule
{
}
