/*
 * Describes a column-read rule that finds its column by a header keyword. The generated TableHead
 * property is saved under the JSON name TableHead and shown with the match parameters. The
 * RuleProvider attribute names the merge provider type paired with this rule.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.RuleInterface;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CalraZo.Core.Rules.MergeReadRules;

/// <summary>
/// 列字段名称规则。
/// </summary>
[JsonObject]
[DisplayName("表头定位读取(&H)")]
[TypeConverter(typeof(ParamExpandableConverter))]
[RuleProvider(typeof(Ledger.Merge.Columns.ColumnFieldMergeProvider))]
public partial class ColumnFieldReadRule : ColumnReadRule, IDynamicDataRule
{
    /// <summary>
    /// 获取或则设置表头关键字。
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("表头关键字")]
    [property: Description("用于定位读取工作表数据表格的列关键字。")]
    [property: Category("匹配参数")]
    [property: DefaultValue("")]
    [property: PropertyOrder(4)]
    [property: JsonProperty(PropertyName = "TableHead")]
    [property: Browsable(true)]
    private string? _tableHead;


    /// <summary>
    /// 转换为字符串。
    /// </summary>
    /// <returns><see cref="string"/>类型的实例。</returns>
    public override string ToString()
    {
        // A null TableHead concatenates as empty, so "金额" gives 『字段名』金额。 and null gives 『字段名』。
        return "『字段名』" + TableHead + "。";
    }
}
