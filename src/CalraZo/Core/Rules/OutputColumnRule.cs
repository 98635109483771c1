using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules;

/// <summary>
/// 输出列規則（抽象）
/// </summary>
[JsonObject]
[TypeConverter(typeof(ParamExpandableConverter))]
public abstract partial class OutputColumnRule : OutputColumnBaseRule
{
    /// <summary>
    /// 列默认值
    /// </summary>
    [ObservableProperty]
    [property: Category("取值参数")]
    [property: Description("指定输出列的默认值，指定了默认值则不会取源表数据值。")]
    [property: DisplayName("列默认值")]
    [property: Browsable(true)]
    [property: JsonProperty(PropertyName = "DefaultValue")]
    [property: PropertyOrder(6)]
    string? defaultValue;

    /// <summary>
    /// 输出列的数据类型
    /// </summary>
    [ObservableProperty]
    [property: Category("输出参数")]
    [property: JsonProperty(PropertyName = "ColumnField")]
    [property: Description("表示输出列的数据类型，注意：强制转换列数据将导致数据丢失或失去精度。")]
    [property: DefaultValue(ColumnFieldType.None)]
    [property: DisplayName("数据类型")]
    [property: Browsable(true)]
    [property: PropertyOrder(7)]
    ColumnFieldType columnField;

    /// <summary>
    /// 列标题
    /// </summary>
    [JsonProperty(IsReference = true)]
    [Description("指定输出列的标题，如果为空，则取原表标题。")]
    public override string? FieldName { get => base.FieldName; set => base.FieldName = value; }

    /// <summary>
    /// 数据类型所对应的Excel数据类型（未设置时为文本）。
    /// </summary>
    [Browsable(false), JsonIgnore]
    public override FieldValueType ValueType => ColumnField switch
    {
        ColumnFieldType.Number => FieldValueType.NUMERIC,
        ColumnFieldType.Date => FieldValueType.DATE,
        ColumnFieldType.Bool => FieldValueType.BOOLEAN,
        _ => FieldValueType.STRING
    };
}
