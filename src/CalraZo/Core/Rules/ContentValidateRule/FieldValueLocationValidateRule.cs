/*
 * Describes a value check tied to one exact worksheet cell: the RowIndex field becomes an
 * observable property through the CommunityToolkit generator and, with the ColIndex it inherits,
 * picks the cell.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.ContentValidateRule;

/// <summary>
/// 字段内容定位方式验证：行：EXCEL工作表行索引；列：EXCEL的列索引
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject(MemberSerialization.OptOut)]
[DisplayName("字段内容行列定位验证(&L)")]
public partial class FieldValueLocationValidateRule : FieldValueValidateRule
{
    public FieldValueLocationValidateRule()
    {
        // The base constructor has already run, so the validation mode is NotNull and ConstValue
        // is empty. Row 0 is the starting row.
        RowIndex = 0;
        // ColIndex starts as an empty string here. The base class leaves it unset.
        ColIndex = "";
    }

    /// <summary>
    /// 获取或设置工作表行号
    /// </summary>
    [property: PropertyOrder(3)]
    [property: DefaultValue(0)]
    [property: Category("查询条件")]
    [property: DisplayName("取值行")]
    [property: JsonProperty(PropertyName = "RowIndex")]
    [ObservableProperty]
    [property: Description("设置工作表行号用于精确查询工作表中指定行，与列号组合形成精确定位单元格。")]
    [property: Browsable(true)]
    private int _rowIndex;
}
