/*
 * Defines a row conversion rule that is stored with Newtonsoft.Json and edited in a property grid.
 * It holds a list of ContentQueryRule conditions, a column to take a value from, and a column to
 * fill. The condition list goes through a collection JSON converter and a custom editor type. The
 * two column fields are plain strings with explicit JSON keys, so renaming those keys changes the
 * saved format. ToString summarises the rule by its conditions alone, without its columns.
 */
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.Utils;
using System.Collections.Generic;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using ExpandableConverters;

namespace CalraZo.Core.Rules;

/// <summary>
/// 单行数据转换规则。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[DisplayName("行列数据转换规则")]
[JsonObject]
public partial class RowDataConvertRule : DataRule
{
	/// <summary>
	/// 创建 <see cref="RowDataConvertRule"/> 类的新实例。
	/// </summary>
	public RowDataConvertRule() : base(nameof(RowDataConvertRule))
	{
	}

	/// <inheridoc/>
	public override string ToString() => $"{isRightToolTip(QueryRules)}";

	/// <summary>
	/// QueryRules has a public setter and may be null, so null and an empty list both give (无条件).
	/// Otherwise each rule's ToString is joined with single spaces; for example, rules showing A
	/// and B give "A B".
	/// </summary>
	private static string isRightToolTip(List<ContentQueryRule> rules) => rules == null || rules.Count == 0 ? "(无条件)" : string.Join(" ", rules);

	/// <summary>
	/// 为当前规则添加用于匹配的规则列表，规则列表之间可以相互设置关系进行综合匹配。
	/// </summary>
	[Description("为当前规则添加用于匹配的规则列表，规则列表之间可以相互设置关系进行综合匹配。")]
	[Editor("CalraZo.Editor.QueryRuleCollectionExtEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
	[Category("查询条件")]
	[JsonConverter(typeof(CollectionJsonConvert<List<ContentQueryRule>>))]
	[Browsable(true)]
	[DisplayName("搜索规则")]
	[PropertyOrder(2)]
	public List<ContentQueryRule> QueryRules { get; set; } = [];

	/// <summary>
	/// 满足转换规则时，需要取值用于填充数据的列。
	/// </summary>
	[ObservableProperty]
	[property: Description("满足转换规则时，需要取值用于填充数据的列。")]
	[property: Browsable(true)]
	[property: DisplayName("数据取值列")]
	[property: Category("转换规则")]
	[property: JsonProperty(PropertyName = "GetValueColIndex")]
	[property: PropertyOrder(5)]
	private string _getValueColIndex;

	/// <summary>
	/// 满足转换规则时，需要填充的数据列。
	/// </summary>
	[ObservableProperty]
	[property: Description("满足转换规则时，需要填充的数据列。")]
	[property: Browsable(true)]
	[property: DisplayName("数据填充列")]
	[property: Category("转换规则")]
	[property: JsonProperty(PropertyName = "FillColIndex")]
	[property: PropertyOrder(6)]
	private string? fillColIndex;
}
