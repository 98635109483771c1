using CalraZo.Base;
using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using CalraZo.Core.Providers;

namespace CalraZo.Core.Rules;

/// <summary>
/// 提供 <see langword="abstract"/> 的数据规则，规则基类。
/// </summary>
[JsonObject]
public abstract partial class DataRule : MetaDataEntity
{
	/// <summary>
	/// 构造 <see cref="DataRule"/> 新实例。
	/// </summary>
	protected DataRule(string ruleName)
	{
		// A null name falls back to "DataRule", so ToString does not return null from
		// construction.
		_ruleName = ruleName ?? nameof(DataRule);
	}

	/// <summary>
	/// 构造 <see cref="DataRule"/> 新实例，以类型的显示名称为规则名称。
	/// </summary>
	protected DataRule() : this(null)
	{
		_ruleName = GetType().GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? GetType().Name;
	}

	/// <summary>
	/// 规则的名称。
	/// </summary>
	[ObservableProperty]
	[property: Browsable(false)]
	[property: JsonProperty(PropertyName = "RuleName")]
	private string _ruleName;

	/// <summary>
	/// 输出规则的简易记录。
	/// </summary>
	/// <returns>规则的名称 <see cref="RuleName"/>。</returns>
	/// <summary>
	/// 规则对应的Provider，由RuleMatchHelper.GetRuleProvider解析并以规则构造。
	/// </summary>
	[Browsable(false)]
	[JsonIgnore]
	public dynamic? Provider => RuleMatchHelper.GetRuleProvider(this) is { } type ? Activator.CreateInstance(type, this) : null;

	/// <summary>
	/// 规则的Provider集合，没有Provider时为空集合。
	/// </summary>
	[Browsable(false)]
	[JsonIgnore]
	public virtual List<dynamic> Providers => Provider is { } provider ? [provider] : [];

	public override string ToString() => RuleName;
}
