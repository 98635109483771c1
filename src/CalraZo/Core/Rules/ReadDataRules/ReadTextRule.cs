using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules.ContentReadRules;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ReadDataRules;

/// <summary>
/// 读取工作表读取文本规则
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
[DisplayName("文本读取规则(&T)")]
public class ReadTextRule : OutputColumnBaseRule
{
    /// <summary>
    /// 列索引
    /// </summary>
    [Category("读取参数"), JsonProperty(PropertyName = "ColIndex")]
    [DisplayName("工作表列号"), PropertyOrder(3)]
    [DefaultValue("A"), Browsable(true)]
    [Description("设置工作表列号可用于精确查询工作表中指定列，必须指定工作表列号。")]
    public string ColIndex { get; set; } = null;

    /// <summary>
    /// 内容列读取规则
    /// </summary>
    [JsonConverter(typeof(CollectionJsonConvert<List<ContentReadRule>>))]
    [DisplayName("读取规则"), PropertyOrder(4)]
    [Editor("CalraZo.Editor.ContentReadRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [Browsable(true), Category("读取参数"), Description("为当前读取参数添加用于匹配的规则列表，系统依据设置的规则读取数据。")]
    public List<ContentReadRule> ContentReadRules { get; set; } = new List<ContentReadRule>();

    /// <summary>
    /// 列数据类型值，默认输出为文本值 [2024.01.22 新增属性定义以标识列的输出数据类型]
    /// </summary>
    [JsonProperty(PropertyName = "ColumnField")]
    [Browsable(true), Category("输出参数"), Description("表示输出列的数据类型，注意：强制转换列数据将导致数据丢失或失去精度。")]
    [DisplayName("数据类型"), DefaultValue(ColumnFieldType.None), PropertyOrder(7)]
    public ColumnFieldType ColumnField { get; set; } = ColumnFieldType.None;

    /// <summary>
    /// 输出显示
    /// </summary>
    /// <returns></returns>
    public override string ToString() => base.ToString();
}
