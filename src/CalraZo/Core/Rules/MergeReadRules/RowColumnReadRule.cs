/*
 * Describes an output rule that reads one cell fixed by a column letter and an optional row
 * number. Unlike the header and column-location rules, it derives directly from OutputColumnRule,
 * so it takes no StartRow from ColumnReadRule and does not declare IDynamicDataRule. RowIndex is
 * nullable with a declared default of null, which suits tables whose row count is fixed.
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
/// 行列精确定位读取规则，通过设置行列索引能精确的读取工作表位置。
/// </summary>
[JsonObject]
[DisplayName("行列精确定位读取(&L)")]
[TypeConverter(typeof(ParamExpandableConverter))]
[RuleProvider(typeof(Ledger.Merge.Rows.RowColumnMergeProvider))]
public partial class RowColumnReadRule : OutputColumnRule
{

    /// <summary>
    /// 获取或则设置列标记。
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
    /// 获取或则设置行的索引。
    /// </summary>
    [ObservableProperty]
    [property: DisplayName("取值行号")]
    [property: Category("工作表参数")]
    [property: Description("用于设置读取数据工作表行号，如果读取的表格行数固定可以设置此参数。")]
    [property: DefaultValue(null)]
    [property: PropertyOrder(3)]
    [property: JsonProperty(PropertyName = "RowIndex")]
    [property: Browsable(true)]
    private int? _rowIndex;




    /// <summary>
    /// 转换为字符串。
    /// </summary>
    /// <returns><see cref="string"/>类型的实例。</returns>
    public override string ToString()
    {
        // RowIndex 5 and ColIndex "B" give 『行列定位』[5#B]。, and a null RowIndex prints as empty,
        // giving [#B].
        return "『行列定位』[" + this.RowIndex + "#" + this.ColIndex + "]。";
    }
}
