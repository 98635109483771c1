/*
 * Holds the settings for a value check that finds its column by keyword instead of a fixed column.
 * It adds a keyword string, a fuzzy-match switch and a sub-field switch to the inherited column,
 * mode and constant settings. The RuleProvider attribute links the class to
 * FieldValueMatchRules.FieldValueMatchValidateProvider. The class has no logic of its own. The
 * generator turns each private field into an observable property, and the attributes control how
 * the property grid shows it and which JSON name it is saved under.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using ParamConverters;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.ContentValidateRule;

/// <summary>
/// 匹配列验证类(属性值匹配关键字获取对应列表头) 根据匹配到的字段获取其对应列的字段
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject(MemberSerialization.OptOut)]
[DisplayName("字段内容列定位验证(&L)")]
[RuleProvider(typeof(FieldValueMatchRules.FieldValueMatchValidateProvider))]
public partial class FieldValueMathcValidateRule : FieldValueValidateRule
{
    /// <summary>
    /// By the time this body runs, the base constructor has set the mode to NotNull and ConstValue
    /// to an empty string. KeyWord and ColIndex are not assigned, so they stay null until something
    /// sets them.
    /// </summary>
    public FieldValueMathcValidateRule()
    {
        // New instances start with fuzzy matching switched on. The DefaultValue attribute is only
        // metadata and does not set this value.
        IsObscure = true;
        // Sub-field values are not checked unless a user turns this on.
        IsQuerySubField = false;
    }

    /// <summary>
    /// 关键字
    /// </summary>
    [property: Category("取值参数")]
    [property: Description("用于定位字段的关键字，多个关键字可以使用'|'进行分隔。")]
    [property: DisplayName("关键字")]
    [ObservableProperty]
    [property: Browsable(true), PropertyOrder(4)]
    [property: DefaultValue("")]
    [property: JsonProperty(PropertyName = "KeyWord")]
    private string _keyWord;

    /// <summary>
    /// 是否启用模糊匹配
    /// </summary>
    [property: Category("取值参数")]
    [property: DisplayName("模糊匹配")]
    [ObservableProperty]
    [property: PropertyOrder(5)]
    [property: JsonProperty(PropertyName = "IsObscure")]
    [property: Description("是否启用模糊匹配取值。")]
    [property: DefaultValue(false)]
    [property: Browsable(true)]
    [property: TypeConverter(typeof(CoverOutputConverter))]
    private bool _isObscure;

    /// <summary>
    /// 是否查询子字段
    /// </summary>
    [property: Description("是否验证子字段值。")]
    [property: Category("取值参数")]
    [property: DefaultValue(false)]
    [property: PropertyOrder(6)]
    [ObservableProperty]
    [property: DisplayName("查询子字段")]
    [property: JsonProperty(PropertyName = "IsQuerySubField")]
    [property: Browsable(true)]
    [property: TypeConverter(typeof(CoverOutputConverter))]
    private bool _isQuerySubField;
}
