namespace CalraZo.Core.RuleInterface;

/// <summary>
/// 标记其值在运行时由数据动态决定的规则。
/// </summary>
public interface IDynamicDataRule
{
}
