using CalraZo.Base.Attributes;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using ExpandableConverters;

namespace CalraZo.Core.Rules;

/// <summary>
/// 输出字段规则，表示某个输出的字段。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[DisplayName("输出字段(&C)")]
[JsonObject]
public partial class SplitOutputColumnRule : OutputColumnRule
{
	/// <inheridoc/>
	public override string ToString() => $"列索引:{ColIndex}，红偏色：{IsAlert}";

	/// <summary>
	/// 指定源表列的索引，输出时将取该列数据。
	/// </summary>
	[ObservableProperty]
	[property: Browsable(true)]
	[property: Description("指定源表列的索引，输出时将取该列数据。")]
	[property: Category("取值参数")]
	[property: DisplayName("列索引")]
	[property: JsonProperty(PropertyName = "ColIndex")]
	[property:PropertyOrder(4)]
	private string _colIndex;

	/// <summary>
	/// 输出时是否以红色标出。
	/// </summary>
	[Browsable(false)]
	[JsonIgnore]
	public bool IsAlert { get; set; }
}
