using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReplaceRules
{
    /// <summary>
    /// 日期精确内容替换规则
    /// </summary>
    [DisplayName("日期内容替换")]
    [TypeConverter(typeof(ExpandableConverters.ParamExpandableConverter))]
    [JsonObject(MemberSerialization.OptOut)]
    public partial class ExactDateColReplaceRule : ExactColReplaceRule<DateTime>
    {
        /// <summary>
        /// 获取或设置日期格式模式
        /// </summary>
        [ObservableProperty]
        [property: Browsable(true)]
        [property: DisplayName("日期格式")]
        [property: Category("替换结果")]
        [property: DefaultValue(DateTimeMode.YYYYMMDD)]
        [property: PropertyOrder(3)]
        [property: JsonProperty(PropertyName = "TargetDateFormat")]
        [property: Description("表示进行内容替换时日期取值格式。")]
        private DateTimeMode targetDateFormat;

        /// <summary>
        /// 目标值
        /// </summary>
        [PropertyOrder(7)]
        [JsonProperty(IsReference = true)]
        [Browsable(true)]
        [Category("替换结果")]
        [DefaultValue("")]
        [DisplayName("替换为")]
        [Description("将原始内容替换的结果。")]
        public override DateTime Target { get; set; } = default!;
    }
}
