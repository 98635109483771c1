/*
 * Abstract base for Excel read rules, holding the column name used as the output header and the
 * horizontal alignment as plain auto-properties serialized under fixed JSON names. Unlike the
 * output column rules, setting them goes through no SetProperty call.
 */
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CalraZo.Core.Rules.ReadDataRules;

/// <summary>
/// 读取规则（抽象）
/// </summary>
[JsonObject]
[TypeConverter(typeof(ParamExpandableConverter))]
public abstract class ReadRule : MetaDataEntity
{
    /// <summary>
    /// 以表格列名创建读取规则
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected ReadRule(string? fieldName)
    {
        // ReadDataRule and MergeContentReadRule both pass null, so FieldName starts null rather
        // than the empty string named in its DefaultValue attribute.
        FieldName = fieldName;
    }

    /// <summary>
    /// 表格列名
    /// </summary>
    [Description("设置Excel文件读取后保存的字段，将用于生成文件的表头。")]
    [DisplayName("表格列名")]
    [PropertyOrder(1), Category("输出参数")]
    [DefaultValue("")]
    [JsonProperty(PropertyName = "FieldName")]
    [Browsable(true)]
    public string? FieldName { get; set; }

    /// <summary>
    /// 水平对齐方式（单元格中字符的左右排列）
    /// </summary>
    [DefaultValue(HAlignment.General)]
    [Category("输出参数")]
    [Description("表示生成的Excel文件中列的水平对齐方式。")]
    [DisplayName("水平对齐")]
    [JsonProperty(PropertyName = "HAlignment")]
    [PropertyOrder(11)]
    [Browsable(true)]
    public HAlignment HAlignment { get; set; }
}
