using CalraZo.Base.Attributes;
using CalraZo.Utils;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using ExpandableConverters;

namespace CalraZo.Core.Rules;

/// <summary>
/// 该规则用于输出序号列，该类公开的属性仅针对表格导出字段，数据读取的时候忽略。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[DisplayName("序号列字段(&O)")]
[JsonObject]
public partial class OrderColumnRule : OutputColumnBaseRule
{
	/// <inheridoc/>
	public override string ToString() => $"序号排序：{SequenceMode switch
	{
		SequenceMode.Digit => "数字序号",
		SequenceMode.Alpha => "英文序号",
		SequenceMode.Ordinal => "中文序号",
		SequenceMode.RomanLower or SequenceMode.RomanCapital => "罗马数字",
		SequenceMode.Asian => "中文数字",
		_=> "",
	}}";

	/// <summary>
	/// 表示输出的序号生成模式。
	/// </summary>
	[ObservableProperty]
	[property: Description("表示输出的序号生成模式。")]
	[property: Browsable(true)]
	[property: DefaultValue(SequenceMode.Digit)]
	[property: Category("输出参数")]
	[property: DisplayName("序列类型")]
	[property: JsonProperty(PropertyName = "SequenceMode")]
	[property:PropertyOrder(7)]
	private SequenceMode sequenceMode;
}
