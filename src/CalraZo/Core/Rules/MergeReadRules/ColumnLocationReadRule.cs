/*
 * Describes a column-read rule that locates data rows through a column letter. The generated
 * ColIndex property is saved under the JSON name ColIndex and is read together with StartRow,
 * which it inherits from ColumnReadRule. The RuleProvider attribute names the merge provider type
 * paired with this rule.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using CalraZo.Core.RuleInterface;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CalraZo.Core.Rules.MergeReadRules;

/// <summary>
/// 列的行、列定位规则。
/// </summary>
[JsonObject]
[DisplayName("列定位读取(&C)")]
[TypeConverter(typeof(ParamExpandableConverter))]
[RuleProvider(typeof(Ledger.Merge.Locations.ColumnLocationMergeProvider))]
public partial class ColumnLocationReadRule : ColumnReadRule, IDynamicDataRule
{
    /// <summary>
    /// 获取或则设置列标记。
    /// </summary>
    [ObservableProperty]
    [property: Description("用于定位读取工作表数据行号的列。")]
    [property: DisplayName("列索引")]
    [property: DefaultValue("A")]
    [property: PropertyOrder(4)]
    [property: JsonProperty(PropertyName = "ColIndex")]
    [property: Browsable(true)]
    [property: Category("匹配参数")]
    private string? _colIndex;

    /// <summary>
    /// 转换为字符串。
    /// </summary>
    /// <returns><see cref="string"/>类型的实例。</returns>
    public override string ToString()
    {
        // With ColIndex "A" and StartRow 2 this yields 『列定位』(A#2)。, and a null ColIndex leaves
        // nothing before the #.
        return "『列定位』(" + ColIndex + "#" + StartRow + ")。";
    }

}
