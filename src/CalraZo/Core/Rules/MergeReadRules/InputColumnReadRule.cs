/*
 * Describes an input rule that reads one worksheet column named by ColIndex. The toolkit generates
 * an observable ColIndex property from the field, saved under that JSON name. The rule derives
 * from InputColumnDataRule rather than ColumnReadRule, and its RuleProvider attribute names the
 * paired merge provider type.
 */
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;

namespace CalraZo.Core.Rules.MergeReadRules;

/// <summary>
/// 一列读取数据的规则。
/// </summary>
[JsonObject]
[DisplayName("数据输入列读取规则(&I)")]
[TypeConverter(typeof(ParamExpandableConverter))]
[RuleProvider(typeof(Ledger.Merge.Inputs.InputColumnMergeProvider))]
public partial class InputColumnReadRule : InputColumnDataRule
{

    /// <summary>
    /// 获取或则设置取值列索引。
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("取值列号")]
    [property: Category("工作表参数")]
    [property: Description("设置工作表列号可用于精确读取工作表中指定列，必须指定工作表列号。")]
    [property: DefaultValue("")]
    [property: PropertyOrder(2)]
    [property: JsonProperty(PropertyName = "ColIndex")]
    [property: Browsable(true)]
    private string? _colIndex;


    /// <summary>
    /// 转换为字符串。
    /// </summary>
    /// <returns><see cref="string"/>类型的实例。</returns>
    public override string ToString()
    {
        // ColIndex "C" gives 『一列读取』。列索引列:(C), and a null ColIndex leaves the parentheses empty.
        return "『一列读取』。列索引列:(" + this.ColIndex + ")";
    }


}
