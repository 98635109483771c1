/*
 * Holds the settings of an output table whose sheets are merged. The row end string is an
 * observable property produced by the MVVM toolkit's source generator, and the output column rules
 * are shown in the property grid. The remaining merge settings are hidden from the grid.
 * CanSheetMerge checks that a merge sheet name and at least one compare field are set before
 * merging.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.Other;

/// <summary>
/// 合并表输出参数
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject, DisplayName("合并表输出参数")]
public partial class MergeOutputTable : OutputTable
{
    /// <summary>
    /// 行结束字符串
    /// </summary>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "RowEndStr"), Category("操作参数"), PropertyOrder(2)]
    [property: DefaultValue("合计"), DisplayName("行结束字符"), Browsable(true)]
    [property: Description("设置连续读取行数据的结束字符串。")]
    private string rowEndStr = "合计";

    /// <summary>
    /// 内容列读取规则
    /// </summary>
    [Description("为当前输出数据表添加输出字段列表，系统依据设置的规则输出Excel工作表，不设置规则将按默认结果输出。")]
    [Category("操作参数"), Browsable(true), Editor("CalraZo.Editor.MergeReadRulesCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [JsonConverter(typeof(CollectionJsonConvert<List<OutputColumnBaseRule>>))]
    [DisplayName("输出列"), PropertyOrder(7)]
    public List<OutputColumnBaseRule> ValueReadDataRules { get; set; } = new List<OutputColumnBaseRule>();

    /// <summary>
    /// 输出显示
    /// </summary>
    /// <returns></returns>
    [Browsable(false)]
    public Enums.TableMergeWay MergeWay { get; set; }

    /// <summary>
    /// Starts empty, so CanSheetMerge reports it as unset until fields are added.
    /// </summary>
    [Browsable(false)]
    public List<MergeReadRules.MergeReadRule> CompareFields { get; set; } = [];

    /// <summary>
    /// Nullable, so it has a third state besides true and false.
    /// </summary>
    [Browsable(false)]
    public bool? SkipOffsetRow { get; set; }

    [Browsable(false)]
    public int SkipRows { get; set; }

    /// <summary>
    /// Null by default; CanSheetMerge treats null, empty or whitespace as unset.
    /// </summary>
    [Browsable(false)]
    public string MergeSheetName { get; set; }

    [Browsable(false)]
    public string WriteCol { get; set; }

    /// <summary>
    /// 设置了合并表名和比较字段时才能合并子表。
    /// </summary>
    public bool CanSheetMerge(out string message)
    {
        // The sheet name is checked first, so with both the name and the fields missing only
        // "未设置合并表名。" is returned.
        message = string.IsNullOrWhiteSpace(MergeSheetName) ? "未设置合并表名。" : CompareFields.Count == 0 ? "未设置比较字段。" : string.Empty;
        // An empty message means both checks passed.
        return message.Length == 0;
    }

    public override string ToString() => base.ToString();
}
