/*
 * Abstract base for checks on a field's value. It adds a column selector, a validation mode and a
 * constant to FieldValidateRule. Subclasses supply the rest of the location details.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.ContentValidateRule;

/// <summary>
/// 字段内容验证
/// </summary>
[JsonObject(MemberSerialization.OptOut)]
[TypeConverter(typeof(ParamExpandableConverter))]
public abstract partial class FieldValueValidateRule : FieldValidateRule
{
    /// <summary>
    /// The constructor is protected, so only subclasses can create an instance.
    /// </summary>
    protected FieldValueValidateRule()
    {
        // A rule that never has its mode set still checks that the value is present rather than
        // doing no check.
        ValidateMode = FieldValueValidate.NotNull;
        // ColIndex is not set here. It is a plain virtual auto-property, so changing it raises no
        // change notification, and it stays null unless a subclass assigns it.
        ConstValue = "";
    }

    /// <summary>
    /// 获取或设置工作表列号
    /// </summary>
    [DefaultValue("")]
    [Category("查询条件")]
    [DisplayName("取值列")]
    [PropertyOrder(3)]
    [JsonProperty(PropertyName = "ColIndex")]
    [Browsable(true)]
    [Description("设置工作表列号用于精确查询工作表中指定列，为空则查询所有列。")]
    public virtual string ColIndex { get; set; }

    /// <summary>
    /// 获取或设置数据验证类型
    /// </summary>
    [property: Category("验证规则")]
    [property: DisplayName("验证模式")]
    [ObservableProperty]
    [property: PropertyOrder(10)]
    [property: JsonProperty(PropertyName = "ValidateMode")]
    [property: Description("设置字段值验证模式：非空验证、常量值验证。")]
    [property: Browsable(true)]
    [property: DefaultValue(FieldValueValidate.NotNull)]
    private FieldValueValidate _validateMode;

    /// <summary>
    /// 关联的常量值
    /// </summary>
    [property: Category("验证规则")]
    [property: DisplayName("常量值")]
    [ObservableProperty]
    [property: DefaultValue("")]
    [property: PropertyOrder(11)]
    [property: JsonProperty(PropertyName = "ConstValue")]
    [property: Description("用于设置字段值验证模式的常量。")]
    [property: Browsable(true)]
    private string _constValue;
}
