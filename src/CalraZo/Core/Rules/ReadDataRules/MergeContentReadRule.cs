using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using ParamConverters;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ReadDataRules;

/// <summary>
/// 内容合并的读取规则
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
public partial class MergeContentReadRule : ReadRule
{
    /// <summary>
    /// Excel表格源位置
    /// </summary>
    [ObservableProperty]
    [property: Description("设置工作表列号用于精确匹配工作表列用于内容合并，必须指定工作表列号。")]
    [property: PropertyOrder(2)]
    [property: Category("合并参数")]
    [property: Browsable(true)]
    [property: DisplayName("工作表列号")]
    [property: DefaultValue("A")]
    [property: JsonProperty(PropertyName = "ColIndex")]
    string colIndex;

    /// <summary>
    /// 数据合并主键，是否作为关键索引判断记录是否匹配。
    /// </summary>
    [ObservableProperty]
    [property: Description("用于数据内容合并时的关键列，依据此列更新数据。")]
    [property: PropertyOrder(3)]
    [property: Category("合并参数")]
    [property: DefaultValue(false)]
    [property: Browsable(true)]
    [property: DisplayName("合并关键列")]
    [property: JsonProperty(PropertyName = "IsPrimaryKey")]
    [property: TypeConverter(typeof(CoverOutputConverter))]
    bool isPrimaryKey;

    /// <summary>
    /// 创建内容合并的读取规则
    /// </summary>
    public MergeContentReadRule() : base(null)
    {
    }
}
