using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using ParamConverters;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.DataExtractRules;

/// <summary>
/// 工作表读取字段值规则，对于数值型和文本型可以继承此抽象类扩展实现。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
public abstract partial class SheetReadValueRule : OutputColumnBaseRule
{
    /// <summary>
    /// 是否启用模糊匹配取值，如果指定了行号，则忽略此参数。
    /// </summary>
    [PropertyOrder(5)]
    [Category("匹配参数")]
    [DisplayName("模糊匹配")]
    [Browsable(true)]
    [TypeConverter(typeof(CoverOutputConverter))]
    [DefaultValue(false)]
    [Description("是否启用模糊匹配取值，如果指定了行号，则忽略此参数。")]
    [JsonProperty(PropertyName = nameof(IsObscure))]
    public virtual bool IsObscure { get; set; } = true;

    /// <summary>
    /// 用于设置读取数据的工作表名称。
    /// </summary>
    [property: PropertyOrder(1)]
    [property: Category("工作表参数")]
    [property: DisplayName("取值工作表")]
    [property: Browsable(true)]
    [property: DefaultValue("")]
    [property: Description("用于设置读取数据的工作表名称。")]
    [property: JsonProperty(PropertyName = nameof(SheetName))]
    [ObservableProperty]
    private string sheetName = string.Empty;

    /// <summary>
    /// 设置工作表列号可用于精确读取工作表中指定列。
    /// </summary>
    [property: PropertyOrder(2)]
    [property: Category("工作表参数")]
    [property: DisplayName("取值列号")]
    [property: Browsable(true)] 
    [property: DefaultValue("")]
    [property: Description("设置工作表列号可用于精确读取工作表中指定列，必须指定工作表列号。")]
    [property: JsonProperty(PropertyName = nameof(ColIndex))]
    [ObservableProperty]
    private string colIndex = string.Empty;

    /// <summary>
    /// 用于设置读取数据工作表行号，如果读取的表格行数固定可以设置此参数。
    /// </summary>
    [property: PropertyOrder(3)]
    [property: Category("工作表参数")]
    [property: DisplayName("取值行号")]
    [property: Browsable(true)]
    [property: DefaultValue(null)]   
    [property: Description("用于设置读取数据工作表行号，如果读取的表格行数固定可以设置此参数。")]
    [property: JsonProperty(PropertyName = nameof(Row))]
    [ObservableProperty]
    private int? row = null;
  
    /// <summary>
    /// 用于设置读取数据工作表取值起始行，合理的设置起始行可以提高读取效率。
    /// </summary>
    [property: PropertyOrder(6)]
    [property: Category("工作表参数")]
    [property: DisplayName("表头结束行")]
    [property: Browsable(true)]
    [property: DefaultValue(2)]
    [property: Description("用于设置读取数据工作表取值起始行，合理的设置起始行可以提高读取效率。")]
    [property: JsonProperty(PropertyName = nameof(StartRow))]
    [ObservableProperty]
    private int startRow = 2;

    /// <summary>
    /// 用于定位读取工作表数据行号的关键字，如果指定了行号，则忽略此参数。
    /// </summary>
    [property: PropertyOrder(4)]
    [property: Category("匹配参数")]
    [property: DisplayName("取值关键字")]
    [property: Browsable(true)]
    [property: DefaultValue("")]
    [property: Description("用于定位读取工作表数据行号的关键字，如果指定了行号，则忽略此参数。")]
    [property: JsonProperty(PropertyName = nameof(RowKeyword))]
    [ObservableProperty]
    private string rowKeyword = string.Empty;

    /// <summary>
    /// 对于定位读取工作表存在多行时是否循环累加数据。
    /// </summary>
    [property: PropertyOrder(6)]
    [property: Category("取值参数")]
    [property: DisplayName("是否循环累加")]
    [property: Browsable(true)]
    [property: TypeConverter(typeof(CoverOutputConverter))]
    [property: DefaultValue(false)]
    [property: Description("对于定位读取工作表存在多行时是否循环累加数据。")]
    [property: JsonProperty(PropertyName = nameof(AllowForValue))]
    [ObservableProperty]
    private bool allowForValue = true;

}
