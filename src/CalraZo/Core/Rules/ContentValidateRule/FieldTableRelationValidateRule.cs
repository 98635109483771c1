using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using ParamConverters;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentValidateRule
{
    /// <summary>
    /// 字段取值关联表验证规则
    /// </summary>
    [DisplayName("字段值与表关联验证(&R)")]
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    [RuleProvider(typeof(Ledger.Validate.Fields.FieldTableRelationValidator))]
    public partial class FieldTableRelationValidateRule : FieldValidateRule
    {

        /// <summary>
        /// 关联工作表名称
        /// </summary>
        [ObservableProperty]
        [property: JsonProperty("RelationSheetName")]
        [property: DefaultValue("")]
        [property: Description("用于定位字段值关联的工作表，为空将根据查询关键字自动定位表格。")]
        [property: DisplayName("关联表名")]
        [property: Category("关联工作表")]
        [property: Browsable(true)]
        [property: PropertyOrder(6)]
        private string _relationSheetName = string.Empty;

        /// <summary>
        /// 关联表查询关键字
        /// </summary>
        [ObservableProperty]
        [property: JsonProperty("RelationKeyWord")]
        [property: Category("关联工作表")]
        [property: DefaultValue("")]
        [property: Browsable(true)]
        [property: Description("用于定位关联表字段的关键字，多个关键字可以使用'|'进行分隔。")]
        [property: PropertyOrder(8)]
        [property: DisplayName("关联表查询关键字")]
        private string _relationKeyWord = string.Empty;

        /// <summary>
        /// 关联表取值列号
        /// </summary>
        [ObservableProperty]
        [property: JsonProperty("RelationColIndex")]
        [property: Category("关联工作表")]
        [property: Description("设置工作表列号用于精确查询关联工作表中指定列。")]
        [property: DisplayName("关联表取值列")]
        [property: DefaultValue("")]
        [property: Browsable(true)]
        [property: PropertyOrder(7)]
        private string _relationColIndex = string.Empty;

        /// <summary>
        /// 字段取值列号
        /// </summary>
        [ObservableProperty]
        [property: JsonProperty("ColIndex")]
        [property: Category("查询条件")]
        [property: Description("设置工作表列号用于精确查询工作表中指定列。")]
        [property: DisplayName("取值列")]
        [property: DefaultValue("")]
        [property: Browsable(true)]
        [property: PropertyOrder(3)]
        private string _colIndex = string.Empty;

        /// <summary>
        /// 字段关键字
        /// </summary>
        [ObservableProperty]
        [property: JsonProperty("KeyWord")]
        [property: Category("查询条件")]
        [property: DefaultValue("")]
        [property: Browsable(true)]
        [property: Description("用于定位字段的关键字，多个关键字可以使用'|'进行分隔。")]
        [property: PropertyOrder(4)]
        [property: DisplayName("关键字")]
        private string _keyWord = string.Empty;

        /// <summary>
        /// 是否模糊匹配
        /// </summary>
        [ObservableProperty]
        [property: JsonProperty("IsObscure")]
        [property: Category("查询条件")]
        [property: Description("是否启用模糊匹配取值。")]
        [property: DisplayName("模糊匹配")]
        [property: TypeConverter(typeof(CoverOutputConverter))]
        [property: Browsable(true)]
        [property: DefaultValue(false)]
        [property: PropertyOrder(5)]
        private bool _isObscure = true;
    }
}
