/*
 * Holds the settings for splitting an Excel sheet's data rows into groups by the contents of one
 * or more key columns. The groups are written either as several sheets in one file or as several
 * files with one sheet each. It also holds title and content background colours and a list of
 * output column rules. The fields marked ObservableProperty become generated public properties
 * that raise change notifications. The rule list is written by hand with SetProperty so it can
 * carry its own JSON converter and collection editor. The JsonProperty attributes fix the key
 * names used when the settings are saved and loaded, and the Category, DisplayName and Description
 * attributes shape how each value appears in a property grid.
 */
namespace CalraZo.Core.Params;

using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

/// <summary>
/// 内容拆分输出配置信息。
/// </summary>
[JsonObject]
[TypeConverter(typeof(ParamExpandableConverter))]
public partial class ContentSplitParam : MultiFileOutputQueryParam
{
    /// <summary>
    /// Excel工作表位置。
    /// </summary>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "SheetIndex")]
    [property: Category("操作参数"), DefaultValue(0)]
    [property: Description("设置Excel工作表位置，用于操作时精确定位表格，注意：位置从0开始计数。")]
    [property: PropertyOrder(2)]
    [property: Browsable(true), DisplayName("工作表位置")]
    int sheetIndex;

    /// <summary>
    /// 表头内容结束行。
    /// </summary>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "StartRow")]
    [property: Category("操作参数"), DefaultValue(2)]
    [property: Browsable(true), DisplayName("表头结束行")]
    [property:PropertyOrder(3)]
    [property: Description("设置Excel工作表表头结束行，用于操作时精确定位表格内容，如：表头在第一行，则表头结束行为2。")]
    int startRow;

    /// <summary>
    /// 用于分割拆分的关键列序号。
    /// </summary>
    /// <remarks>如存在多个关键列使用" | "分割，如："id | type"。</remarks>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "SplitColIndex")]
    [property: DefaultValue(false)]
    [property: Category("操作参数"), Browsable(true), DisplayName("拆分数据关键列"), Description("拆分文件时将依据此列内容进行内容分隔。")]
    [property: PropertyOrder(6)]
    string splitColIndex = "";

    /// <summary>
    /// 拆分模式。
    /// </summary>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "SplitMode")]
    [property: DefaultValue(SplitMode.OneFileMultiSheet)]
    [property: Category("输出参数"), Browsable(true), DisplayName("拆分模式"), Description("Excel文件内容拆分模式。0：拆分至一个文件多个工作表，1： 折分至多个文件一个工作表")]
    [property: PropertyOrder(5)]
    SplitMode splitMode;

    /// <summary>
    /// 标题背景色。
    /// </summary>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "TitltBackgroundColor")]
    [property: JsonConverter(typeof(JsonColorConvert))]
    [property: DefaultValue(typeof(Color), "#FFD3D3D3")]
    [property: Editor("System.Drawing.Design.ColorEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [property: Category("输出样式"), Browsable(true), DisplayName("标题背景颜色"), Description("输出表格的标题文字背景颜色。")]
    [property: PropertyOrder(9)]
    Color? titleBackgroundColor;

    /// <summary>
    /// 内容背景色。
    /// </summary>
    [ObservableProperty]
    [property: JsonProperty(PropertyName = "ConttenBackgroundColor")]
    [property: JsonConverter(typeof(JsonColorConvert))]
    [property: DefaultValue(typeof(Color), "#FFFFFFFF")]
    [property: Editor("System.Drawing.Design.ColorEditor, System.Windows.Forms.Design, PublicKeyToken=b77a5c561934e089", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [property: Category("输出样式"), Browsable(true), DisplayName("内容背景颜色"), Description("输出表格的内容文字背景颜色。")]
    [property: PropertyOrder(10)]
    Color? contentBackgroundColor;

    /// <summary>
    /// 处理规则描述文本，主要用于界面展示。
    /// </summary>
    /// <returns>处理规则描述文本。</returns>
    public override string GetDescription()
    {
        // A null list and an empty list are treated the same, since the property is nullable and
        // its setter accepts null; both produce the text saying the result is kept unchanged.
        if (ValueReadDataRules == null || ValueReadDataRules.Count == 0)
        {
            return "保持原结果不变";
        }
        // Only the number of rules is reported, not what they do; for example, three rules give a
        // sentence containing the count 3.
        return $"使用{ValueReadDataRules.Count}个规则修改输出结果";
    }


    /// <summary>
    /// 输出数据字段修改规则集合。
    /// </summary>
    private List<OutputColumnBaseRule>? valueReadDataRules = [];

    /// <summary>
    /// 输出数据字段修改规则集合。
    /// </summary>
    [JsonProperty(PropertyName = "ValueReadDataRules")]
    [JsonConverter(typeof(CollectionJsonConvert<List<OutputColumnBaseRule>>))]
    [Editor("CalraZo.Editor.SplitOutColRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [Category("操作参数"), Browsable(true), DisplayName("输出结果"), Description("为当前输出数据表添加输出字段列表，系统依据设置的规则输出Excel工作表，不设置规则将按默认结果输出。")]
    [PropertyOrder(7)]
    public List<OutputColumnBaseRule>? ValueReadDataRules { get => valueReadDataRules; set => this.SetProperty(ref valueReadDataRules, value); }

    /// <summary>
    /// 检查参数的合法性并返回。
    /// </summary>
    /// <param name="OnError">日志输出方法委托。</param>
    /// <returns>校验是否通过。</returns>
    public override bool CheckParam(Action<string> OnError)
    {
        // Returns true for any values, so the sheet index, header end row, key column text and
        // rules are not inspected here, and the inherited check is not called from this override.
        return true;
    }
}
