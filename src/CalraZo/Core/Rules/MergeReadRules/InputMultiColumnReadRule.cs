/*
 * Describes an input rule that reads a span of worksheet columns from StartColIndex to
 * EndColIndex. Both fields become observable properties through the toolkit generator. Neither
 * carries a JsonProperty attribute, so Newtonsoft.Json saves them under the generated property
 * names StartColIndex and EndColIndex. The RuleProvider attribute names the merge provider type
 * paired with the rule.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CalraZo.Core.Rules.MergeReadRules;

/// <summary>
/// 多列读取数据的规则。
/// </summary>
[JsonObject]
[DisplayName("多列数据输入读取规则(&M)")]
[TypeConverter(typeof(ParamExpandableConverter))]
[RuleProvider(typeof(Ledger.Merge.MultiInputs.InputMultiColumnMergeProvider))]
public partial class InputMultiColumnReadRule : InputColumnDataRule
{
    /// <summary>
    /// 获取或则设置开始列索引。
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("取值开始列")]
    [property: Category("工作表参数")]
    [property: Description("设置工作表读取数据的开始列号，用于精确读取工作表中的数据范围，必须指定工作表开始列号。")]
    [property: DefaultValue("")]
    [property: PropertyOrder(2)]
    [property: Browsable(true)]
    private string? _startColIndex;

    /// <summary>
    /// 获取或则设置结束列索引。
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("取值结束列")]
    [property: Category("工作表参数")]
    [property: Description("设置工作表读取数据的结束列号，用于精确读取工作表中的数据范围，必须指定工作表结束列号。")]
    [property: DefaultValue("")]
    [property: PropertyOrder(2)]
    [property: Browsable(true)]
    private string? _endColIndex;


    /// <summary>
    /// 转换为字符串。
    /// </summary>
    /// <returns><see cref="string"/>类型的实例。</returns>
    public override string ToString()
    {
        // Start "B" and end "E" give 『多列读取』。起始列索引列:(B-E), and null ends print as empty around a
        // bare hyphen.
        return "『多列读取』。起始列索引列:(" + this.StartColIndex + "-" + this.EndColIndex + ")";
    }


}
