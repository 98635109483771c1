using CalraZo.Base;
using CalraZo.Base.Attributes;
using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Runtime.Serialization;
using ExpandableConverters;

namespace CalraZo.Core.Rules;

/// <summary>
/// 提供一个公式计算规则
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[DisplayName("计算公式字段(&F)")]
[JsonObject]
public partial class FormulaDataRule : ValueDataColumnRule
{
	/// <summary>
	/// 计算报表公式。
	/// </summary>
	[IgnoreDataMember]
	[Browsable(false)]
	[JsonIgnore]
	public override FieldValueType ValueType { get; } = FieldValueType.FORMULA;

	/// <summary>
	/// 设置字段的Excel计算公式。
	/// </summary>
	[ObservableProperty]
	[property: Browsable(true)]
	[property: Description("设置字段的Excel计算公式。")]
	[property: DefaultValue("")]
	[property: Category("公式")]
	[property:JsonProperty(PropertyName = "Formula")]
	[property: DisplayName("计算公式")]
	[property:PropertyOrder(3)]
	private string _formula;

	/// <inheridoc/>
	public override string ToString() => $"公式：{Formula}";
}
