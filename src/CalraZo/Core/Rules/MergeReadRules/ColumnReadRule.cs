using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using CalraZo.Core.RuleInterface;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CalraZo.Core.Rules.MergeReadRules;

/// <summary>
/// 列值读取规则。
/// </summary>
[JsonObject]
[TypeConverter(typeof(ParamExpandableConverter))]
public abstract partial class ColumnReadRule : OutputColumnRule, IDynamicDataRule
{
    /// <summary>
    /// 获取或则设置表头结束行。
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("表头结束行")]
    [property: Description("用于设置读取数据工作表取值起始行，设置起始行可以精确定位列。")]
    [property: Category("匹配参数")]
    [property: DefaultValue(2)]
    [property: PropertyOrder(6)]
    [property: JsonProperty(PropertyName = "StartRow")]
    [property: Browsable(true)]
    private int _startRow;

}
