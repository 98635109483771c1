/*
 * Holds the settings for deleting data from Excel sheets in batch: which sheet to work on, the row
 * where the header ends, and the query rules that find the data to delete. The sheet and row
 * fields become generated observable properties. The rule list is written by hand with SetProperty
 * so it can carry its own JSON converter and collection editor. No CheckParam override is declared
 * here, so validation is whatever the base class provides.
 */
namespace CalraZo.Core.Params;

using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules.QueryRules;
using CalraZo.Base;
using CommunityToolkit.Mvvm.ComponentModel;
using CalraZo.Utils;
using CalraZo.Core.Rules;
using ExpandableConverters;

/// <summary>
/// 批量内容删除配置信息。
/// </summary>
[JsonObject]
[DisplayName("批量删除数据规则")]
[TypeConverter(typeof(ParamExpandableConverter))]
public partial class DataDeleteParam : MultiFileOutputQueryParam
{
    /// <summary>
    /// Excel工作表位置。
    /// </summary>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "SheetIndex")]
    [property: Category("删除规则"), DefaultValue(0)]
    [property: Description("设置Excel工作表位置，用于删除数据时精确定位表格，注意：位置从0开始计数。")]
    [property: PropertyOrder(2)]
    [property: Browsable(true), DisplayName("工作表位置")]
    int sheetIndex;

    /// <summary>
    /// 表头内容结束行。
    /// </summary>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "StartRow")]
    [property: Category("删除规则"), DefaultValue(2)]
    [property: Browsable(true), DisplayName("表头结束行")]
    [property: PropertyOrder(3)]
    [property: Description("设置Excel工作表表头结束行，用于操作时精确定位表格内容，如：表头在第一行，则表头结束行为2。")]
    int startRow;

    /// <summary>
    /// 处理规则描述文本，主要用于界面展示。
    /// </summary>
    /// <returns>处理规则描述文本。</returns>
    public override string GetDescription()
    {
        // The text is fixed and does not change with the number or contents of the query rules.
        return "删除数据";
    }


    /// <summary>
    /// 结果优化替换规则集合。
    /// </summary>
    private List<ContentQueryRule>? queryRules = [];

    /// <summary>
    /// 结果优化替换规则集合。
    /// </summary>
    [JsonProperty(PropertyName = "QueryRules")]
    [JsonConverter(typeof(CollectionJsonConvert<List<ContentQueryRule>>))]
    [Editor("CalraZo.Editor.QueryRuleCollectionExtEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [Category("删除规则"), Browsable(true), DisplayName("搜索规则")] 
    [PropertyOrder(4)]
    [Description("为删除数据添加用于数据查询规则。")]
    public List<ContentQueryRule>? QueryRules { get => queryRules; set => this.SetProperty(ref queryRules, value); }
}
