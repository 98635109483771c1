using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentValidateRule
{
    /// <summary>
    /// 字段值一致性验证规则
    /// </summary>
    [DisplayName("字段值一致性验证(&E)")]
    [TypeConverter(typeof(ParamExpandableConverter))]
    [JsonObject]
    public partial class FieldValueEqualValidateRule : FieldValidateRule
    {
        /// <summary>
        /// 字段取值关键字
        /// </summary>
        [ObservableProperty]
        [property: JsonProperty("KeyWord")]
        [property: Category("取值参数")]
        [property: DefaultValue("")]
        [property: Browsable(true)]
        [property: Description("用于定位字段的关键字，多个关键字可以使用'|'进行分隔。")]
        [property: PropertyOrder(4)]
        [property: DisplayName("字段关键字")]
        private string _keyWord = string.Empty;
    }
}
